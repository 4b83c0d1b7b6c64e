/*
 * Token standing for one Symbol, such as a brace, a boolean word, Zero or One.
 */
namespace Ntp.Analyzer.Config.Table
{
    public sealed class SymbolToken : Token
    {
        public SymbolToken(Symbol symbol)
        {
            Symbol = symbol;
        }

        public Symbol Symbol { get; }
    }
}
