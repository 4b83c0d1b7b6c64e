/*
 * Builds a PeerPageConfiguration from the setting nodes collected under a peer-page block.
 * ValidateMandatories and ValidateTypes limit which keywords may appear, how often, and with what
 * node type. ValidateReferences turns the optional link setting into a Uri and keeps it in the
 * location field. InternalCompile then picks each setting by its symbol, accepting either of two
 * alternative keywords for the title and for the time stamp, and passes absent settings on as
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ntp.Analyzer.Config.Node.Destination;
using Ntp.Analyzer.Config.Node.Page;
using Ntp.Analyzer.Config.Syntax.Option;
using Ntp.Analyzer.Config.Syntax.Setting;
using Ntp.Analyzer.Config.Table;

namespace Ntp.Analyzer.Config.Syntax
{
    public sealed class PeerPageSyntaxNode : SyntaxNode<PeerPageConfiguration>
    {
        #region Fields
        /// <summary>
        /// Stays null unless ValidateReferences finds a link setting; InternalCompile passes it on
        /// unchanged, so null here means the page has no link.
        /// </summary>
        private Uri location = null;

        #endregion
        #region Constructor

        public PeerPageSyntaxNode(string name, int line)
            : base(Symbol.KeywordPeerPage, name, line, true)
        { }

        #endregion
        #region ISyntaxNode Members

        protected override PeerPageConfiguration InternalCompile()
        {
            // SingleOrDefault yields null when the keyword is absent and throws if two nodes
            // match. The as cast also yields null for a node of another type, so every optional
            // setting reaches the constructor as null rather than failing here.
            IntegerSettingNode frequencyNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordFrequency) as IntegerSettingNode;
            BooleanSettingNode initialRunNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordInitialRun) as BooleanSettingNode;
            BooleanSettingNode fixedRunNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordFixedRun) as BooleanSettingNode;

            StringSettingNode titleNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordTitle) as StringSettingNode;

            // The title may be written with either keyword. The first one is read, and
            // ValidateMandatories keeps both from appearing together.
            if (titleNode == null)
                titleNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordPageTitle) as StringSettingNode;

            PageThemeNode themeNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordPageTemplate) as PageThemeNode;

            TimeStampNode timeStampNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordPageTime) as TimeStampNode;

            if (timeStampNode == null)
                timeStampNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordTimeStamp) as TimeStampNode;

            // Graph sets are not in the uniqueness list, so any number may appear. The Select
            // below is lazy, so each graph set is compiled only when the configuration enumerates
            // the sequence.
            IEnumerable<GraphSetSyntaxNode> graphSetNodes = Nodes.Where(n => n.Symbol == Symbol.KeywordGraphSet).Cast<GraphSetSyntaxNode>();
            DirDestinationSyntaxNode destinationNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordDestinations) as DirDestinationSyntaxNode;

            return new PeerPageConfiguration(
                Name,
                frequencyNode?.Value,
                initialRunNode?.Value,
                fixedRunNode?.Value,
                timeStampNode?.DateTimeKind,
                themeNode?.PageTheme,
                titleNode?.Value,
                graphSetNodes.Select(g => g.Compile()),
                destinationNode?.Compile(),
                location
            );
        }

        #endregion
        #region SyntaxNode<PeerPageConfiguration> Members

        protected override void ValidateMandatories()
        {
            List<Symbol> uniques = new List<Symbol>();
            uniques.Add(Symbol.KeywordFrequency);
            uniques.Add(Symbol.KeywordInitialRun);
            uniques.Add(Symbol.KeywordFixedRun);
            uniques.Add(Symbol.KeywordTitle);
            uniques.Add(Symbol.KeywordPageTitle);
            uniques.Add(Symbol.KeywordLink);
            uniques.Add(Symbol.KeywordPageTemplate);
            uniques.Add(Symbol.KeywordPageTime);
            uniques.Add(Symbol.KeywordTimeStamp);
            uniques.Add(Symbol.KeywordDestinations);
            CheckIsUnique(uniques);

            // Title and page-title name the same setting, as do page-time and time-stamp below,
            // which is why InternalCompile reads whichever one is present.
            List<Symbol> exclusives = new List<Symbol>();
            exclusives.Add(Symbol.KeywordTitle);
            exclusives.Add(Symbol.KeywordPageTitle);
            CheckOnlyOneIsPresent(exclusives);

            exclusives = new List<Symbol>();
            exclusives.Add(Symbol.KeywordPageTime);
            exclusives.Add(Symbol.KeywordTimeStamp);
            CheckOnlyOneIsPresent(exclusives);

            // Destinations is the only required keyword; every other setting may be left out.
            List<Symbol> mandatories = new List<Symbol>();
            mandatories.Add(Symbol.KeywordDestinations);
            CheckAllIsPresent(mandatories);
        }
        protected override void ValidateReferences(SymbolTable table)
        {
            StringSettingNode linkNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordLink) as StringSettingNode;

            // Without a link setting, location keeps its null default.
            if (linkNode == null)
                return;

            string kwName = Keyword.Find(Symbol.KeywordLink).Name;
            location = CheckLink(linkNode.Value, kwName);
        }
        protected override void ValidateTypes()
        {
            CheckTypeIs<IntegerSettingNode>(Symbol.KeywordFrequency);
            CheckTypeIs<BooleanSettingNode>(Symbol.KeywordInitialRun);
            CheckTypeIs<BooleanSettingNode>(Symbol.KeywordFixedRun);
            CheckTypeIs<StringSettingNode>(Symbol.KeywordTitle);
            CheckTypeIs<StringSettingNode>(Symbol.KeywordPageTitle);
            CheckTypeIs<StringSettingNode>(Symbol.KeywordLink);
            CheckTypeIs<PageThemeNode>(Symbol.KeywordPageTemplate);
            CheckTypeIs<TimeStampNode>(Symbol.KeywordPageTime);
            CheckTypeIs<TimeStampNode>(Symbol.KeywordTimeStamp);
        }

        #endregion
    }
}
