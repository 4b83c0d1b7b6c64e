/*
 * Turns a parsed host graph page block of the configuration into a HostGraphPageConfiguration.
 * ValidateMandatories, ValidateTypes and ValidateReferences report duplicate, missing, wrongly
 * typed and unresolvable settings. ValidateReferences also parses the optional link into the
 * location field, and InternalResolve stores the referenced host page node. InternalCompile reads
 * both fields, so it depends on those steps having run first.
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
	public sealed class HostGraphPageSyntaxNode : SyntaxNode<HostGraphPageConfiguration>
	{
		private Uri location;
		private HostPageSyntaxNode pageNode;

		public HostGraphPageSyntaxNode(string name, int line)
			: base(Symbol.KeywordHostGraphPage, name, line, true)
		{

		}
		/// <summary>
		/// Each setting is found by its keyword and cast with as. A setting that is missing or has
		/// the wrong node type becomes null, and is passed on as null. SingleOrDefault throws if a
		/// keyword occurs twice, which is the case CheckIsUnique reports.
		/// </summary>
		protected override HostGraphPageConfiguration InternalCompile()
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


		
			// pageNode must already hold the host page found by InternalResolve. location is null
			// unless ValidateReferences parsed a link.
			return new HostGraphPageConfiguration(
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

			// The cast yields null when the name is bound to a node that is not a host page;
			// ValidateReferences reports that case as a type error.
			if (name != null)
				this.pageNode = table.Lookup(name.Value) as HostPageSyntaxNode;
				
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

			// Link is checked for uniqueness here, but its value is read in ValidateReferences
			// rather than in InternalCompile.
			CheckIsUnique(uniqueSettings);

			List<Symbol> forceSettings = new List<Symbol>();

			forceSettings.AddRange(
				new Symbol[] 
                { 
					Symbol.KeywordGraphPage,
					Symbol.KeywordDestinations,
                });

			// Only the graph page reference and destinations are required; frequency, both run
			// flags, link index and link may be omitted.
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
				// An unknown name and a name bound to a node that is not a host page give separate
				// errors; the latter names the expected keyword.
				if (node == null)
				{
					AddReferenceNameError(name, type, name.Value);
				} 
				else
				{
					if (!(node is HostPageSyntaxNode))
					{
						string expected = Keyword.Find(Symbol.KeywordHostPage).Name;
						AddReferenceTypeError(name, type, expected, name.Value);
					}
				}
			}
			StringSettingNode link = Nodes.SingleOrDefault(
				n => n.Symbol == Symbol.KeywordLink) as StringSettingNode;
			// Without a link setting, location keeps its default of null.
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
