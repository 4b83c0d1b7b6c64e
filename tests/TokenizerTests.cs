/*
 * Checks the Tokenizer by writing text to a temporary file and reading tokens until the next one
 * is end of file. Each token is compared as a compact description in the form kind:text@line.
 */
using System.Collections.Generic;
using System.IO;

using Ntp.Analyzer.Config.Compiler;
using Ntp.Analyzer.Config.Table;
using Xunit;

namespace Ntp.Analyzer.Config.Tests
{
    public class TokenizerTests
    {
        /// <summary>
        /// Each round calls Consume, then records GetNext with the current line number. End of file
        /// is never recorded, because the loop tests PeekNext before the next round.
        /// </summary>
        private static List<string> Tokenize(string text)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, text);
            var tokens = new List<string>();
            using (var tokenizer = new Tokenizer(file))
            {
                do
                {
                    tokenizer.Consume();
                    tokens.Add($"{Describe(tokenizer.GetNext())}@{tokenizer.LineNumber}");
                }
                while (tokenizer.PeekNext() != Token.EndOfFile);
            }
            File.Delete(file);
            return tokens;
        }

        private static string Describe(Token token)
        {
            switch (token)
            {
                case KeywordToken keyword: return $"{keyword.Keyword.Symbol}:{keyword.Text}";
                case SymbolToken symbol: return symbol.Symbol.ToString();
                case IntegerToken integer: return $"int:{integer.Value}";
                case NumericToken numeric: return $"num:{numeric.Value}";
                case QuotedIdentToken quoted: return $"quoted:{quoted.Text}";
                // Anything not matched above is taken as a LiteralToken; the cast throws for any
                // other kind.
                default: return $"literal:{((LiteralToken)token).Text}";
            }
        }

        [Fact]
        public void GivesEachKindOfToken()
        {
            // Shows that a keyword keeps its written case and that the text after # is dropped.
            // Both CRLF and LF advance the line. The words 0, 1, yes and Off come out as symbols,
            // not as numbers or text.
            var tokens = Tokenize("peerPAGE \"a b\" {  # note\r\n  Frequency 42 2.5 0 1 yes Off /x\n}");

            Assert.Equal(new[]
            {
                "KeywordPeerPage:peerPAGE@1", "quoted:a b@1", "OpeningBrace@1", "KeywordFrequency:Frequency@2",
                "int:42@2", "num:2.5@2", "Zero@2", "One@2", "BooleanTrue@2", "BooleanFalse@2", "literal:/x@2",
                "ClosingBrace@3",
            }, tokens);
        }

        [Fact]
        public void ReadsNumbersByTheirForm()
        {
            // An exponent form stays literal text, and 99999999999, too large for an int, becomes
            // a num token.
            Assert.Equal(new[] { "int:-5@1", "num:3.5@1", "literal:1e3@1", "num:99999999999@1" },
                Tokenize("-5 3.5 1e3 99999999999"));
        }
    }
}
