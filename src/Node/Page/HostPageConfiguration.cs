/*
 * Compiled host page block; it holds only the block's name.
 */
namespace Ntp.Analyzer.Config.Node.Page
{
    public sealed class HostPageConfiguration
    {
        public HostPageConfiguration(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
