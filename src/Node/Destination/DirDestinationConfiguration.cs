/*
 * Names a destination and its directories. DirDestinationSyntaxNode fills Directories in file
 * order, one entry per directory setting.
 */
using System.Collections.Generic;

namespace Ntp.Analyzer.Config.Node.Destination
{
    public sealed class DirDestinationConfiguration
    {
        public DirDestinationConfiguration(string name, IEnumerable<string> directories)
        {
            Name = name;
            Directories = directories;
        }

        public string Name { get; }
        public IEnumerable<string> Directories { get; }
    }
}
