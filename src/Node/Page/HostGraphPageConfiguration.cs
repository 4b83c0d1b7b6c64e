/*
 * Holds a compiled host graph page; every value is set once through the constructor and exposed
 * read-only, and the nullable ones may be absent. Page ties the graph to a HostPageConfiguration
 * and Destination to a DirDestinationConfiguration, both compiled objects and not names.
 */
using System;

using Ntp.Analyzer.Config.Node.Destination;

namespace Ntp.Analyzer.Config.Node.Page
{
    public sealed class HostGraphPageConfiguration
    {
        public HostGraphPageConfiguration(string name, int? frequency, bool? initialRun, bool? fixedRun,
            int? linkIndex, HostPageConfiguration page, DirDestinationConfiguration destination, Uri link)
        {
            Name = name;
            Frequency = frequency;
            InitialRun = initialRun;
            FixedRun = fixedRun;
            LinkIndex = linkIndex;
            Page = page;
            Destination = destination;
            Link = link;
        }

        public string Name { get; }
        public int? Frequency { get; }
        public bool? InitialRun { get; }
        public bool? FixedRun { get; }
        public int? LinkIndex { get; }
        public HostPageConfiguration Page { get; }
        public DirDestinationConfiguration Destination { get; }
        public Uri Link { get; }
    }
}
