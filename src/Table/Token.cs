/*
 * Shared SymbolToken instances for four structural symbols, so code can compare a token with them
 * by reference, as the tests do with EndOfFile.
 */
namespace Ntp.Analyzer.Config.Table
{
    public abstract class Token
    {
        public static readonly Token Undefined = new SymbolToken(Symbol.Undefined);
        public static readonly Token Whitespace = new SymbolToken(Symbol.Whitespace);
        public static readonly Token NewLine = new SymbolToken(Symbol.NewLine);
        public static readonly Token EndOfFile = new SymbolToken(Symbol.EndOfFile);
    }
}
