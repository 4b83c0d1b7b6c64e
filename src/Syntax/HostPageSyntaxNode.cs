using Ntp.Analyzer.Config.Node.Page;
using Ntp.Analyzer.Config.Table;

namespace Ntp.Analyzer.Config.Syntax
{
    /// <summary>
    /// A block with no settings of its own; it only gives a name.
    /// </summary>
    public sealed class HostPageSyntaxNode : SyntaxNode<HostPageConfiguration>
    {
        public HostPageSyntaxNode(string name, int line)
            : base(Symbol.KeywordHostPage, name, line, true)
        { }

        protected override HostPageConfiguration InternalCompile()
        {
            return new HostPageConfiguration(Name);
        }

        protected override void ValidateTypes()
        { }
    }
}
