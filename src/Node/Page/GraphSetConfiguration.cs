/*
 * Compiled graph set block, which carries nothing but its name.
 */
namespace Ntp.Analyzer.Config.Node.Page
{
    public sealed class GraphSetConfiguration
    {
        public GraphSetConfiguration(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
