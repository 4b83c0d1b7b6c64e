using System;
using System.IO;
using System.Linq;

using Ntp.Analyzer.Config.Compiler;
using Ntp.Analyzer.Config.Node.Page;
using Xunit;

namespace Ntp.Analyzer.Config.Tests
{
    public class ConfigBuilderTests
    {
        /// <summary>
        /// A minimal valid destination, appended to the page blocks in these tests.
        /// </summary>
        private const string Destinations = "Destinations { Directory /var/www }\n";

        /// <summary>
        /// Execute has closed the file before it returns, so it can be deleted here.
        /// </summary>
        private static ConfigBuilder Builder(string text, out Configuration configuration)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, text);
            var builder = new ConfigBuilder(file);
            configuration = builder.Execute();
            File.Delete(file);
            return builder;
        }

        private static Configuration Build(string text)
        {
            Configuration configuration;
            // Asserting no errors first makes a failing test show the messages.
            Assert.Empty(Builder(text, out configuration).Errors);
            return configuration;
        }

        [Fact]
        public void CompilesReading()
        {
            // The block keyword is lowercase here, so keyword case is ignored. "yes" and 0 map to
            // booleans for InitialRun and FixedRun.
            var reading = Build("reading hourly {\n Name readings\n Frequency 60\n InitialRun yes\n FixedRun 0\n TimeStamp utc\n}")
                .Readings.Single();

            Assert.Equal(("hourly", "readings", 60), (reading.Name, reading.ReadingName, reading.Frequency));
            Assert.Equal((true, false, DateTimeKind.Utc), (reading.InitialRun, reading.FixedRun, reading.TimeStamp));
        }

        [Fact]
        public void CompilesPermissionWithSystemIds()
        {
            // Depends on the host's accounts: root must have id 0, and no-such-user must not
            // exist.
            var permission = Build("Permission {\n ExecUser root\n User no-such-user\n Group root\n Mode 644\n}")
                .Permissions.Single();

            Assert.Equal((0u, "root"), (permission.AppUserId, permission.ExecUser));
            Assert.Equal((null, "no-such-user"), (permission.FileUserId, permission.User));
            Assert.Equal((0u, "root", 644u), (permission.GroupId, permission.Group, permission.Mode));
        }

        [Fact]
        public void CompilesPeerPageUnderEitherSpelling()
        {
            // The two blocks use the alternative spellings Title/PageTitle and PageTime/TimeStamp.
            // Values such as bootstrap and Local are read regardless of case.
            var pages = Build("PeerPage peers {\n Title \"Peers\"\n PageTemplate bootstrap\n PageTime Local\n" +
                " Link http://ntp.example.org/\n GraphSet offset { }\n GraphSet delay { }\n" +
                " Destinations {\n Directory /a\n Directory /b\n }\n}\n" +
                "PeerPage other {\n PageTitle Other\n TimeStamp Utc\n " + Destinations + "}").PeerPages;

            Assert.Equal(("peers", "Peers", PageTheme.Bootstrap, DateTimeKind.Local),
                (pages[0].Name, pages[0].Title, pages[0].Theme, pages[0].PageTime));
            Assert.Equal("http://ntp.example.org/", pages[0].Link.ToString());
            Assert.Equal(new[] { "offset", "delay" }, pages[0].GraphSets.Select(g => g.Name));
            Assert.Equal(new[] { "/a", "/b" }, pages[0].Destination.Directories);
            // A page without Link keeps a null Link.
            Assert.Equal(("Other", DateTimeKind.Utc, null), (pages[1].Title, pages[1].PageTime, pages[1].Link));
        }

        [Fact]
        public void CompilesHostGraphPageWithItsHostPage()
        {
            var page = Build("HostPage ntp1 { }\nHostGraphPage graphs {\n GraphPage ntp1\n LinkIndex 2\n " + Destinations + "}")
                .HostGraphPages.Single();

            Assert.Equal(("graphs", 2, "ntp1"), (page.Name, page.LinkIndex, page.Page.Name));
            Assert.Equal("/var/www", page.Destination.Directories.Single());
        }

        [Fact]
        public void CompilesPeerGraphPageWithItsPeerPage()
        {
            var page = Build("PeerPage peers {\n Title Peers\n " + Destinations + "}\n" +
                "PeerGraphPage graphs {\n GraphPage peers\n Frequency 5\n " + Destinations + "}").PeerGraphPages.Single();

            // Page is the resolved PeerPage block itself, so its Title is visible here.
            Assert.Equal(("graphs", 5, "Peers"), (page.Name, page.Frequency, page.Page.Title));
        }

        [Theory]
        [InlineData("Reading r {\n\tFrequency 3.5\n}", "Line 2, column 12: a value was expected.")]
        [InlineData("Reading r {\n Frequency # hourly\n}", "Line 3, column 1: a value was expected.")]
        [InlineData("Reading r {\n Name a\n Frequency 1\n Frequency 2\n}", "Line 4: Frequency is given more than once.")]
        [InlineData("Reading r {\n Name a\n}", "Line 1: Reading lacks Frequency.")]
        [InlineData("PeerPage p {\n Title a\n PageTitle b\n " + Destinations + "}", "Line 1: PeerPage may give only one of Title, PageTitle.")]
        [InlineData("Permission {\n Mode yes\n}", "Line 2: Mode has a value of the wrong type.")]
        [InlineData("PeerPage p {\n Link peers.html\n " + Destinations + "}", "Line 1: Link peers.html is not an absolute address.")]
        [InlineData("HostGraphPage g {\n GraphPage none\n " + Destinations + "}", "Line 2: GraphPage none names no block.")]
        [InlineData("HostPage h { }\nPeerGraphPage g {\n GraphPage h\n " + Destinations + "}", "Line 3: GraphPage h is not a PeerPage.")]
        [InlineData("HostPage h { }\nPeerPage h {\n " + Destinations + "}", "Line 2: the name h is used twice.")]
        public void ReportsMistakeAndCompilesNothing(string text, string error)
        {
            Configuration configuration;

            // Each mistake yields exactly one error and no configuration at all.
            Assert.Equal(new[] { error }, Builder(text, out configuration).Errors);
            Assert.Null(configuration);
        }
    }
}
