/*
 * Holds a compiled peer page. It has the Frequency, InitialRun and FixedRun values it shares with
 * the graph pages, and a DateTimeKind in PageTime. It also has its theme and title, and the graph
 * sets it groups as compiled objects. Every value is set once in the constructor, and the nullable
 * ones may be absent. GraphSets keeps whatever sequence the constructor was handed.
 */
using System;
using System.Collections.Generic;

using Ntp.Analyzer.Config.Node.Destination;

namespace Ntp.Analyzer.Config.Node.Page
{
    public sealed class PeerPageConfiguration
    {
        public PeerPageConfiguration(string name, int? frequency, bool? initialRun, bool? fixedRun,
            DateTimeKind? pageTime, PageTheme? theme, string title, IEnumerable<GraphSetConfiguration> graphSets,
            DirDestinationConfiguration destination, Uri link)
        {
            Name = name;
            Frequency = frequency;
            InitialRun = initialRun;
            FixedRun = fixedRun;
            PageTime = pageTime;
            Theme = theme;
            Title = title;
            GraphSets = graphSets;
            Destination = destination;
            Link = link;
        }

        public string Name { get; }
        public int? Frequency { get; }
        public bool? InitialRun { get; }
        public bool? FixedRun { get; }
        public DateTimeKind? PageTime { get; }
        public PageTheme? Theme { get; }
        public string Title { get; }
        public IEnumerable<GraphSetConfiguration> GraphSets { get; }
        public DirDestinationConfiguration Destination { get; }
        public Uri Link { get; }
    }
}
