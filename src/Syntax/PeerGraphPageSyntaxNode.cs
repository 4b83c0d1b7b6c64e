/*
 * Turns a parsed peer graph page block of the configuration into a PeerGraphPageConfiguration.
 * Validation reports duplicate, missing, wrongly typed and unresolvable settings, and the
 * referenced page must be a peer page. ValidateReferences parses the optional link into location,
 * and InternalResolve stores the referenced peer page node. InternalCompile uses both fields, so
 * it relies on those steps running first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ntp.Analyzer.Config.Node.Page;
using Ntp.Analyzer.Config.Table;
using Ntp.Analyzer.Config.Syntax;
using Ntp.Analyzer.Config.Syntax.Setting;

namespace Ntp.Analyzer.Config.Syntax
{
	public sealed class PeerGraphPageSyntaxNode : SyntaxNode<PeerGraphPageConfiguration>
	{
		private Uri location;
		private PeerPageSyntaxNode pageNode;

		public PeerGraphPageSyntaxNode(string name, int line)
			: base(Symbol.KeywordPeerGraphPage, name, line, true)
		{

		}
		/// <summary>
		/// Settings are looked up by keyword and cast with as, so an absent or wrongly typed
		/// setting reaches the configuration as null. A keyword given twice makes SingleOrDefault
		/// throw; CheckIsUnique reports that case.
		/// </summary>
		protected override PeerGraphPageConfiguration InternalCompile()
		{
			IntegerSettingNode frequency = Nodes.SingleOrDefault(
				n => n.Symbol == Symbol.KeywordFrequency) as IntegerSettingNode;
			BooleanSettingNode initialRun = Nodes.SingleOrDefault(
				n => n.Symbol == Symbol.KeywordInitialRun) as BooleanSettingNode;
			BooleanSettingNode fixedRun = Nodes.SingleOrDefault(
				n => n.Symbol == Symbol.KeywordFixedRun) as BooleanSettingNode;
			IntegerSettingNode linkIndex = Nodes.SingleOrDefault(
				n => n.Symbol == Symbol.KeywordLinkIndex) as IntegerSettingNode;
			DirDestinationSyntaxNode dirDest = Nodes.SingleOrDefault(
				n => n.Symbol == Symbol.KeywordDestinations) as DirDestinationSyntaxNode;


		
			// pageNode is compiled unconditionally, so InternalResolve must have bound it to a
			// peer page. location stays null when no link was given.
			return new PeerGraphPageConfiguration(
				Name,
				frequency != null ? frequency.Value : null,
				initialRun != null ? initialRun.Value : null,
				fixedRun != null ? fixedRun.Value : null,
				linkIndex != null ? linkIndex.Value : null,
				pageNode.Compile(),
				dirDest != null ? dirDest.Compile() : null,
				location);
		}
		protected override void InternalResolve(SymbolTable table)
		{
			StringSettingNode name = Nodes.SingleOrDefault(
				n => n.Symbol == Symbol.KeywordGraphPage) as StringSettingNode;

			// A name bound to a node that is not a peer page leaves pageNode null here; the type
			// error for it comes from ValidateReferences.
			if (name != null)
				this.pageNode = table.Lookup(name.Value) as PeerPageSyntaxNode;
				
		}
		protected override void ValidateMandatories()
		{
			List<Symbol> uniqueSettings = new List<Symbol>();
			uniqueSettings.AddRange(
				new Symbol[] 
                { 
					Symbol.KeywordFrequency,
					Symbol.KeywordInitialRun, 
					Symbol.KeywordFixedRun,
					Symbol.KeywordLinkIndex,
					Symbol.KeywordGraphPage, 
					Symbol.KeywordLink,
					Symbol.KeywordDestinations,
                });

			// Link is included so a second link line is reported, even though only
			// ValidateReferences reads it.
			CheckIsUnique(uniqueSettings);

			List<Symbol> forceSettings = new List<Symbol>();

			forceSettings.AddRange(
				new Symbol[] 
                { 
					Symbol.KeywordGraphPage,
					Symbol.KeywordDestinations,
                });

			// Only the graph page reference and destinations must be present; the other settings
			// are optional.
			CheckAllIsPresent(forceSettings);
		}


		protected override void ValidateReferences(SymbolTable table)
		{
			StringSettingNode name = Nodes.SingleOrDefault(
				n => n.Symbol == Symbol.KeywordGraphPage) as StringSettingNode;
			if (name != null)
			{
				string type = Keyword.Find(Symbol.KeywordGraphPage).Name;
				ISyntaxNode node = table.Lookup(name.Value);
				// A missing symbol gives a name error; a symbol of another kind gives a type error
				// naming the peer page keyword.
				if (node == null)
				{
					AddReferenceNameError(name, type, name.Value);
				} 
				else
				{
					if (!(node is PeerPageSyntaxNode))
					{
						string expected = Keyword.Find(Symbol.KeywordPeerPage).Name;
						AddReferenceTypeError(name, type, expected, name.Value);
					}
				}
			}
			StringSettingNode link = Nodes.SingleOrDefault(
				n => n.Symbol == Symbol.KeywordLink) as StringSettingNode;
			// No link leaves location null, and the configuration is built without one.
			if(link == null)
			{
				return;
			}
			string settingName = Keyword.Find(Symbol.KeywordLink).Name;
			location = CheckLink(link.Value, settingName);
			
		}
		protected override void ValidateTypes()
		{
			CheckTypeIs<IntegerSettingNode>(Symbol.KeywordFrequency);
			CheckTypeIs<BooleanSettingNode>(Symbol.KeywordInitialRun);
			CheckTypeIs<BooleanSettingNode>(Symbol.KeywordFixedRun);
			CheckTypeIs<IntegerSettingNode>(Symbol.KeywordLinkIndex);
			CheckTypeIs<StringSettingNode>(Symbol.KeywordGraphPage);
			CheckTypeIs<StringSettingNode>(Symbol.KeywordLink);
		}


	}
}
