/*
 * Setting node that carries a PageTheme value. It keeps the ISyntaxNode defaults, so it never
 * enters the SymbolTable, adds no errors and has nothing to validate or resolve.
 */
using Ntp.Analyzer.Config.Node.Page;
using Ntp.Analyzer.Config.Table;

namespace Ntp.Analyzer.Config.Syntax.Option
{
    public sealed class PageThemeNode : ISyntaxNode
    {
        public PageThemeNode(Symbol symbol, string name, int line, PageTheme value)
        {
            Symbol = symbol;
            Name = name;
            Line = line;
            PageTheme = value;
        }

        public Symbol Symbol { get; }
        public string Name { get; }
        public int Line { get; }
        public PageTheme PageTheme { get; }
    }
}
