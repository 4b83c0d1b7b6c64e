/*
 * Compiles a reading block into a ReadingBulkConfiguration from its name, frequency, initial-run,
 * fixed-run and time-stamp settings. ValidateMandatories and ValidateTypes fix which keywords are
 * allowed, which are required, and what node type each must have. InternalCompile then collects
 * the settings by symbol and passes any that are absent as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ntp.Analyzer.Config.Node;
using Ntp.Analyzer.Config.Syntax.Option;
using Ntp.Analyzer.Config.Syntax.Setting;
using Ntp.Analyzer.Config.Table;

namespace Ntp.Analyzer.Config.Syntax
{
    public sealed class ReadingSyntaxNode : SyntaxNode<ReadingBulkConfiguration>
    {
        #region Constructor

        public ReadingSyntaxNode(string name, int line)
            : base(Symbol.KeywordReading, name, line, false)
        { }

        #endregion
        #region ISyntaxNode Members

        protected override ReadingBulkConfiguration InternalCompile()
        {
            // Name is the block's own name from the constructor, while this node is the separate
            // name setting inside the block; both are passed on.
            StringSettingNode nameNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordName) as StringSettingNode;
            IntegerSettingNode frequencyNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordFrequency) as IntegerSettingNode;
            BooleanSettingNode initialRunNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordInitialRun) as BooleanSettingNode;
            BooleanSettingNode fixedRunNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordFixedRun) as BooleanSettingNode;
            TimeStampNode timeStampNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordTimeStamp) as TimeStampNode;

            return new ReadingBulkConfiguration
            (
                Name,
                nameNode?.Value,
                frequencyNode?.Value,
                initialRunNode?.Value,
                fixedRunNode?.Value,
                timeStampNode?.DateTimeKind
            );
        }

        #endregion
        #region SyntaxNode<ReadingBulkConfiguration> Members

        protected override void ValidateMandatories()
        {
            // None of the five settings may repeat, which keeps the SingleOrDefault lookups in
            // InternalCompile from finding two matches.
            List<Symbol> uniques = new List<Symbol>();
            uniques.Add(Symbol.KeywordName);
            uniques.Add(Symbol.KeywordFrequency);
            uniques.Add(Symbol.KeywordInitialRun);
            uniques.Add(Symbol.KeywordFixedRun);
            uniques.Add(Symbol.KeywordTimeStamp);
            CheckIsUnique(uniques);

            // Only name and frequency are required, so the other three settings may reach
            // InternalCompile as null.
            List<Symbol> mandatories = new List<Symbol>();
            mandatories.Add(Symbol.KeywordName);
            mandatories.Add(Symbol.KeywordFrequency);
            CheckAllIsPresent(mandatories);
        }
        protected override void ValidateTypes()
        {
            // Each keyword takes exactly one node type here, matching the as casts in
            // InternalCompile.
            CheckTypeIs<StringSettingNode>(Symbol.KeywordName);
            CheckTypeIs<IntegerSettingNode>(Symbol.KeywordFrequency);
            CheckTypeIs<BooleanSettingNode>(Symbol.KeywordInitialRun);
            CheckTypeIs<BooleanSettingNode>(Symbol.KeywordFixedRun);
            CheckTypeIs<TimeStampNode>(Symbol.KeywordTimeStamp);
        }

        #endregion
    }
}
