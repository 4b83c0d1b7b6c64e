/*
 * Base for block nodes that compile to a T. A block owns the child nodes given to Add. Validate
 * first validates each child, then runs the subclass's type checks and mandatory checks. Only if
 * none of these left an error does it check references against the SymbolTable. Errors is
 * recomputed on each read from the children's errors plus the block's own, and Resolve likewise
 * goes children-first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ntp.Analyzer.Config.Table;

namespace Ntp.Analyzer.Config.Syntax
{
    public abstract class SyntaxNode<T> : ISyntaxNode
    {
        #region Fields

        /// <summary>
        /// Children in the order added; the Check helpers and subclasses find settings here by
        /// Symbol.
        /// </summary>
        private readonly List<ISyntaxNode> nodes = new List<ISyntaxNode>();
        private readonly List<string> errors = new List<string>();

        #endregion
        #region Constructor

        protected SyntaxNode(Symbol symbol, string name, int line, bool symbolTableEntry)
        {
            Symbol = symbol;
            Name = name;
            Line = line;
            SymbolTableEntry = symbolTableEntry;
        }

        #endregion
        #region ISyntaxNode Members

        public Symbol Symbol { get; }
        public string Name { get; }
        public int Line { get; }
        public bool SymbolTableEntry { get; }
        public IEnumerable<ISyntaxNode> Nodes => nodes;
        /// <summary>
        /// Children's errors come first, then this block's own, each already carrying its line
        /// prefix.
        /// </summary>
        public IEnumerable<string> Errors => nodes.SelectMany(n => n.Errors).Concat(errors);

        public void Add(ISyntaxNode node)
        {
            nodes.Add(node);
        }

        /// <summary>
        /// References are checked only when nothing else was found, since the nodes read their
        /// settings with SingleOrDefault.
        /// </summary>
        public void Validate(SymbolTable table)
        {
            foreach (ISyntaxNode node in nodes)
                node.Validate(table);

            ValidateTypes();
            ValidateMandatories();

            if (!Errors.Any())
                ValidateReferences(table);
        }

        public void Resolve(SymbolTable table)
        {
            foreach (ISyntaxNode node in nodes)
                node.Resolve(table);

            InternalResolve(table);
        }

        public T Compile()
        {
            return InternalCompile();
        }

        #endregion
        #region SyntaxNode<T> Members

        protected abstract T InternalCompile();

        /// <summary>
        /// ValidateTypes is abstract, so each block must state its type rules; the other hooks
        /// default to doing nothing.
        /// </summary>
        protected abstract void ValidateTypes();

        protected virtual void ValidateMandatories()
        { }

        protected virtual void InternalResolve(SymbolTable table)
        { }

        protected virtual void ValidateReferences(SymbolTable table)
        { }

        protected void CheckIsUnique(IEnumerable<Symbol> symbols)
        {
            foreach (Symbol symbol in symbols)
            {
                ISyntaxNode repeat = nodes.Where(n => n.Symbol == symbol).Skip(1).FirstOrDefault();
                if (repeat != null)
                    AddError(repeat.Line, $"{Keyword.Find(symbol).Name} is given more than once.");
            }
        }

        /// <summary>
        /// Adds one error per missing symbol at the block's own line, because there is no setting
        /// line to point to.
        /// </summary>
        protected void CheckAllIsPresent(IEnumerable<Symbol> symbols)
        {
            foreach (Symbol symbol in symbols.Where(s => nodes.All(n => n.Symbol != s)))
                AddError(Line, $"{Keyword.Find(Symbol).Name} lacks {Keyword.Find(symbol).Name}.");
        }

        /// <summary>
        /// Counts kinds, not occurrences. Two settings of the same symbol pass here, while one each
        /// of two listed symbols gives a single error naming both.
        /// </summary>
        protected void CheckOnlyOneIsPresent(IEnumerable<Symbol> symbols)
        {
            List<Symbol> present = symbols.Where(s => nodes.Any(n => n.Symbol == s)).ToList();
            if (present.Count > 1)
            {
                string names = string.Join(", ", present.Select(s => Keyword.Find(s).Name));
                AddError(Line, $"{Keyword.Find(Symbol).Name} may give only one of {names}.");
            }
        }

        /// <summary>
        /// Each setting with this symbol whose node is not a TNode gets its own error at its line;
        /// an absent symbol passes.
        /// </summary>
        protected void CheckTypeIs<TNode>(Symbol symbol)
        {
            CheckType(symbol, n => n is TNode);
        }

        protected void CheckTypeIs<T1, T2>(Symbol symbol)
        {
            CheckType(symbol, n => n is T1 || n is T2);
        }

        protected Uri CheckLink(string link, string setting)
        {
            Uri uri;
            if (Uri.TryCreate(link, UriKind.Absolute, out uri))
                return uri;

            AddError(Line, $"{setting} {link} is not an absolute address.");
            return null;
        }

        /// <summary>
        /// Both reference errors point at the referring setting's line, not the block's.
        /// </summary>
        protected void AddReferenceNameError(ISyntaxNode node, string type, string name)
        {
            AddError(node.Line, $"{type} {name} names no block.");
        }

        protected void AddReferenceTypeError(ISyntaxNode node, string type, string expected, string name)
        {
            AddError(node.Line, $"{type} {name} is not a {expected}.");
        }

        private void CheckType(Symbol symbol, Func<ISyntaxNode, bool> fits)
        {
            foreach (ISyntaxNode node in nodes.Where(n => n.Symbol == symbol && !fits(n)))
                AddError(node.Line, $"{Keyword.Find(symbol).Name} has a value of the wrong type.");
        }

        private void AddError(int line, string message)
        {
            errors.Add($"Line {line}: {message}");
        }

        #endregion
    }
}
