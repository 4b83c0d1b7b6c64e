/*
 * Token for a keyword whose Text keeps the spelling as written, e.g. "peerPAGE" for
 * KeywordPeerPage.
 */
namespace Ntp.Analyzer.Config.Table
{
    public sealed class KeywordToken : Token
    {
        public KeywordToken(Keyword keyword, string text)
        {
            Keyword = keyword;
            Text = text;
        }

        public Keyword Keyword { get; }
        public string Text { get; }
    }
}
