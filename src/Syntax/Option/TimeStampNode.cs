/*
 * Setting node that carries a DateTimeKind. It keeps the ISyntaxNode defaults, so it is never a
 * table entry and never validates, resolves or reports anything.
 */
using System;

using Ntp.Analyzer.Config.Table;

namespace Ntp.Analyzer.Config.Syntax.Option
{
    public sealed class TimeStampNode : ISyntaxNode
    {
        public TimeStampNode(Symbol symbol, string name, int line, DateTimeKind value)
        {
            Symbol = symbol;
            Name = name;
            Line = line;
            DateTimeKind = value;
        }

        public Symbol Symbol { get; }
        public string Name { get; }
        public int Line { get; }
        public DateTimeKind DateTimeKind { get; }
    }
}
