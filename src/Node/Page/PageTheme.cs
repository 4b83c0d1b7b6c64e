/*
 * Themes a peer page can take through its Theme value.
 */
namespace Ntp.Analyzer.Config.Node.Page
{
    public enum PageTheme
    {
        Default,
        Bootstrap
    }
}
