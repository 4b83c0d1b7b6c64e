/*
 * Holds a compiled reading block. It has its own Name, a separate ReadingName string, and nullable
 * Frequency, InitialRun, FixedRun and TimeStamp values, all fixed at construction.
 */
using System;

namespace Ntp.Analyzer.Config.Node
{
    public sealed class ReadingBulkConfiguration
    {
        public ReadingBulkConfiguration(string name, string readingName, int? frequency, bool? initialRun,
            bool? fixedRun, DateTimeKind? timeStamp)
        {
            Name = name;
            ReadingName = readingName;
            Frequency = frequency;
            InitialRun = initialRun;
            FixedRun = fixedRun;
            TimeStamp = timeStamp;
        }

        public string Name { get; }
        public string ReadingName { get; }
        public int? Frequency { get; }
        public bool? InitialRun { get; }
        public bool? FixedRun { get; }
        public DateTimeKind? TimeStamp { get; }
    }
}
