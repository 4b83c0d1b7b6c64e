/*
 * Setting node holding a bool value. It relies on the ISyntaxNode defaults: no table entry, no
 * errors, and nothing to validate or resolve.
 */
using Ntp.Analyzer.Config.Table;

namespace Ntp.Analyzer.Config.Syntax.Setting
{
    public sealed class BooleanSettingNode : ISyntaxNode
    {
        public BooleanSettingNode(Symbol symbol, string name, int line, bool value)
        {
            Symbol = symbol;
            Name = name;
            Line = line;
            Value = value;
        }

        public Symbol Symbol { get; }
        public string Name { get; }
        public int Line { get; }
        public bool Value { get; }
    }
}
