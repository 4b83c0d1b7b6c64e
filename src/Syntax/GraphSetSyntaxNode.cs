using Ntp.Analyzer.Config.Node.Page;
using Ntp.Analyzer.Config.Table;

namespace Ntp.Analyzer.Config.Syntax
{
    /// <summary>
    /// A block with no settings of its own; it only gives a name.
    /// </summary>
    public sealed class GraphSetSyntaxNode : SyntaxNode<GraphSetConfiguration>
    {
        public GraphSetSyntaxNode(string name, int line)
            : base(Symbol.KeywordGraphSet, name, line, false)
        { }

        protected override GraphSetConfiguration InternalCompile()
        {
            return new GraphSetConfiguration(Name);
        }

        protected override void ValidateTypes()
        { }
    }
}
