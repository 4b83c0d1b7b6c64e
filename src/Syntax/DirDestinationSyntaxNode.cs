/*
 * Validation requires at least one directory setting and requires each one to hold a string;
 * compiling then gathers their values in file order.
 */
using System.Collections.Generic;
using System.Linq;

using Ntp.Analyzer.Config.Node.Destination;
using Ntp.Analyzer.Config.Syntax.Setting;
using Ntp.Analyzer.Config.Table;

namespace Ntp.Analyzer.Config.Syntax
{
    /// <summary>
    /// Compiles a destinations block, one or more directory entries, into a
    /// DirDestinationConfiguration.
    /// </summary>
    public sealed class DirDestinationSyntaxNode : SyntaxNode<DirDestinationConfiguration>
    {
        /// <summary>
        /// Passing false keeps the block out of the SymbolTable, so its name is never checked for
        /// duplicates.
        /// </summary>
        public DirDestinationSyntaxNode(string name, int line)
            : base(Symbol.KeywordDestinations, name, line, false)
        { }

        protected override DirDestinationConfiguration InternalCompile()
        {
            // Every directory node is a StringSettingNode here, because ConfigBuilder compiles
            // only after validation, type check included, found no error.
            IEnumerable<string> directories = Nodes
                .Where(n => n.Symbol == Symbol.KeywordDirectory)
                .Select(n => ((StringSettingNode)n).Value);

            // ToList fixes the directory list at compile time instead of keeping a deferred query
            // over Nodes.
            return new DirDestinationConfiguration(Name, directories.ToList());
        }

        protected override void ValidateMandatories()
        {
            CheckAllIsPresent(new List<Symbol> { Symbol.KeywordDirectory });
        }

        protected override void ValidateTypes()
        {
            CheckTypeIs<StringSettingNode>(Symbol.KeywordDirectory);
        }
    }
}
