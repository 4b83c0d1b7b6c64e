/*
 * Turns a permission block into a PermissionConfiguration holding a user to run as, a file owner,
 * a group and a mode. Each of the three identity keywords may be written as a name or a number.
 * InternalResolve converts whichever form is present into a numeric id through the Permission
 * lookups and keeps it in a field. InternalCompile later hands those ids over together with the
 * written names and the mode. No keyword is mandatory, so every value may end up null.
 */
using System.Collections.Generic;
using System.Linq;

using Ntp.Analyzer.Config.Node;
using Ntp.Analyzer.Config.Syntax.Setting;
using Ntp.Analyzer.Config.Table;
using Ntp.Common.IO;

namespace Ntp.Analyzer.Config.Syntax
{
    public sealed class PermissionSyntaxNode : SyntaxNode<PermissionConfiguration>
    {
        #region Fields
        /// <summary>
        /// Filled only by InternalResolve; if compile runs without it, all three ids stay null.
        /// </summary>
        private uint? appUserId = null;
        private uint? fileUserId = null;
        private uint? groupId = null;

        #endregion
        #region Constructor

        public PermissionSyntaxNode(string name, int line)
            : base(Symbol.KeywordPermission, name, line, false)
        { }

        #endregion
        #region ISyntaxNode Members

        protected override PermissionConfiguration InternalCompile()
        {
            // These casts only match string nodes, so a user or group given as a number passes a
            // null name while its id still comes from the fields.
            StringSettingNode execUserNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordExecUser) as StringSettingNode;
            StringSettingNode userNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordUser) as StringSettingNode;
            StringSettingNode groupNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordGroup) as StringSettingNode;
            // The mode is converted to uint? in the constructor call, so a missing mode stays null
            // rather than becoming zero.
            IntegerSettingNode modeNode = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordMode) as IntegerSettingNode;

            return new PermissionConfiguration
            (
                Name,
                appUserId,
                execUserNode?.Value,
                fileUserId,
                userNode?.Value,
                groupId,
                groupNode?.Value,
                (uint?)modeNode?.Value
            );
        }
        protected override void InternalResolve(SymbolTable table)
        {
            // Both casts are tried on the same node, and at most one can succeed. A name takes
            // precedence and is looked up through Permission.GetUserId, while a number is used as
            // the id directly. For example, an exec user written as 1000 yields appUserId 1000
            // with no lookup.
            IntegerSettingNode appUserNodeValue = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordExecUser) as IntegerSettingNode;
            StringSettingNode appUserNodeName = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordExecUser) as StringSettingNode;
            if (appUserNodeName != null)
                appUserId = Permission.GetUserId(appUserNodeName.Value);
            else if (appUserNodeValue != null)
                appUserId = (uint)appUserNodeValue.Value;

            // Same name-or-number rule as above, here for the file owner.
            IntegerSettingNode fileUserNodeValue = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordUser) as IntegerSettingNode;
            StringSettingNode fileUserNodeName = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordUser) as StringSettingNode;
            if (fileUserNodeName != null)
                fileUserId = Permission.GetUserId(fileUserNodeName.Value);
            else if (fileUserNodeValue != null)
                fileUserId = (uint)fileUserNodeValue.Value;

            // Group names go through GetGroupId rather than GetUserId.
            IntegerSettingNode fileGroupNodeValue = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordGroup) as IntegerSettingNode;
            StringSettingNode fileGroupNodeName = Nodes.SingleOrDefault(n => n.Symbol == Symbol.KeywordGroup) as StringSettingNode;
            if (fileGroupNodeName != null)
                groupId = Permission.GetGroupId(fileGroupNodeName.Value);
            else if (fileGroupNodeValue != null)
                groupId = (uint)fileGroupNodeValue.Value;
        }

        #endregion
        #region SyntaxNode<PermissionConfiguration> Members

        protected override void ValidateMandatories()
        {
            List<Symbol> uniques = new List<Symbol>();
            uniques.Add(Symbol.KeywordExecUser);
            uniques.Add(Symbol.KeywordUser);
            uniques.Add(Symbol.KeywordGroup);
            uniques.Add(Symbol.KeywordMode);
            CheckIsUnique(uniques);
        }
        protected override void ValidateTypes()
        {
            // Identity keywords accept either node type, matching the two casts tried in
            // InternalResolve; the mode must be a number.
            CheckTypeIs<IntegerSettingNode, StringSettingNode>(Symbol.KeywordExecUser);
            CheckTypeIs<IntegerSettingNode, StringSettingNode>(Symbol.KeywordUser);
            CheckTypeIs<IntegerSettingNode, StringSettingNode>(Symbol.KeywordGroup);
            CheckTypeIs<IntegerSettingNode>(Symbol.KeywordMode);
        }

        #endregion
    }
}
