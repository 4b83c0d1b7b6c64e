/*
 * Setting node holding a string value. It keeps the ISyntaxNode defaults, so it is no table entry
 * and never validates, resolves or reports errors itself.
 */
using Ntp.Analyzer.Config.Table;

namespace Ntp.Analyzer.Config.Syntax.Setting
{
    public sealed class StringSettingNode : ISyntaxNode
    {
        public StringSettingNode(Symbol symbol, string name, int line, string value)
        {
            Symbol = symbol;
            Name = name;
            Line = line;
            Value = value;
        }

        public Symbol Symbol { get; }
        public string Name { get; }
        public int Line { get; }
        public string Value { get; }
    }
}
