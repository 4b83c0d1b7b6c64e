/*
 * Maps block names to their nodes. Add refuses a name already present and returns false, keeping
 * the first node. Lookup gives null for an unknown name.
 */
using System.Collections.Generic;

using Ntp.Analyzer.Config.Syntax;

namespace Ntp.Analyzer.Config.Table
{
    public sealed class SymbolTable
    {
        private readonly Dictionary<string, ISyntaxNode> entries = new Dictionary<string, ISyntaxNode>();

        public bool Add(ISyntaxNode node)
        {
            return entries.TryAdd(node.Name, node);
        }

        public ISyntaxNode Lookup(string name)
        {
            return entries.GetValueOrDefault(name);
        }
    }
}
