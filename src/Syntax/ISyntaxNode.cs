using System.Collections.Generic;
using System.Linq;

using Ntp.Analyzer.Config.Table;

namespace Ntp.Analyzer.Config.Syntax
{
    /// <summary>
    /// A block or a setting. Settings have nothing to validate or resolve, so they keep the
    /// defaults.
    /// </summary>
    public interface ISyntaxNode
    {
        Symbol Symbol { get; }
        string Name { get; }
        int Line { get; }
        bool SymbolTableEntry => false;
        IEnumerable<string> Errors => Enumerable.Empty<string>();

        void Validate(SymbolTable table)
        { }

        void Resolve(SymbolTable table)
        { }
    }
}
