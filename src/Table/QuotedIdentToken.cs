/*
 * Token for a quoted name; Text lacks the quotes, so "a b" gives a b.
 */
namespace Ntp.Analyzer.Config.Table
{
    public sealed class QuotedIdentToken : Token
    {
        public QuotedIdentToken(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
