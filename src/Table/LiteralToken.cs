/*
 * Token for other bare text, such as /x or 1e3.
 */
namespace Ntp.Analyzer.Config.Table
{
    public sealed class LiteralToken : Token
    {
        public LiteralToken(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
