/*
 * Holds the compiled configuration as one list per kind of block. ConfigBuilder fills each list
 * from the nodes of that kind, in the order the parser returned them. A kind that never appears in
 * the file therefore gives an empty list, not null. Every property is get-only and set once in the
 * constructor.
 */
using System.Collections.Generic;

using Ntp.Analyzer.Config.Node;
using Ntp.Analyzer.Config.Node.Page;

namespace Ntp.Analyzer.Config
{
    public sealed class Configuration
    {
        public Configuration(
            IReadOnlyList<ReadingBulkConfiguration> readings,
            IReadOnlyList<PermissionConfiguration> permissions,
            IReadOnlyList<HostPageConfiguration> hostPages,
            IReadOnlyList<PeerPageConfiguration> peerPages,
            IReadOnlyList<HostGraphPageConfiguration> hostGraphPages,
            IReadOnlyList<PeerGraphPageConfiguration> peerGraphPages)
        {
            Readings = readings;
            Permissions = permissions;
            HostPages = hostPages;
            PeerPages = peerPages;
            HostGraphPages = hostGraphPages;
            PeerGraphPages = peerGraphPages;
        }

        public IReadOnlyList<ReadingBulkConfiguration> Readings { get; }
        public IReadOnlyList<PermissionConfiguration> Permissions { get; }
        public IReadOnlyList<HostPageConfiguration> HostPages { get; }
        public IReadOnlyList<PeerPageConfiguration> PeerPages { get; }
        public IReadOnlyList<HostGraphPageConfiguration> HostGraphPages { get; }
        public IReadOnlyList<PeerGraphPageConfiguration> PeerGraphPages { get; }
    }
}
