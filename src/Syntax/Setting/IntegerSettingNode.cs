/*
 * Setting node holding an int value. Through the ISyntaxNode defaults it is never a table entry,
 * reports no errors and skips validation and resolution.
 */
using Ntp.Analyzer.Config.Table;

namespace Ntp.Analyzer.Config.Syntax.Setting
{
    public sealed class IntegerSettingNode : ISyntaxNode
    {
        public IntegerSettingNode(Symbol symbol, string name, int line, int value)
        {
            Symbol = symbol;
            Name = name;
            Line = line;
            Value = value;
        }

        public Symbol Symbol { get; }
        public string Name { get; }
        public int Line { get; }
        public int Value { get; }
    }
}
