/*
 * Turns a configuration file into a Configuration in stages. The Tokenizer and Parser build a list
 * of syntax nodes, and named nodes flagged as table entries go into a SymbolTable. Every node is
 * then validated against that table. Only when no error was gathered are references resolved and
 * the six kinds of block compiled. A parse error stops at once, while later errors are all
 * collected in Errors before Execute gives up.
 */
namespace Ntp.Analyzer.Config.Compiler
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Ntp.Analyzer.Config.Node;
	using Ntp.Analyzer.Config.Node.Page;
	using Ntp.Analyzer.Config.Syntax;
	using Ntp.Analyzer.Config.Table;

	public sealed class ConfigBuilder
	{
		private readonly string file;
		private readonly List<string> errors = new List<string> ();

		public ConfigBuilder (string file)
		{
			this.file = file;
		}

		public IEnumerable<string> Errors
		{
			get { return this.errors; }
		}

		/// <summary>
		/// Returns null when the file has errors; Errors then lists them.
		/// </summary>
		public Configuration Execute ()
		{
			List<ISyntaxNode> nodes;
			using (var tokenizer = new Tokenizer (this.file))
			{
				try
				{ nodes = new Parser (tokenizer).Parse (); }
				catch (FormatException e)
				{
					this.errors.Add (e.Message);
					return null;
				}
			}

			var table = new SymbolTable ();
			// When two nodes share a name, the first keeps the table slot and the second is
			// reported.
			foreach (var node in nodes.Where (n => n.SymbolTableEntry && n.Name != null))
			{
				if (!table.Add (node))
				{ this.errors.Add ($"Line {node.Line}: the name {node.Name} is used twice."); }
			}

			foreach (var node in nodes)
			{
				node.Validate (table);
				this.errors.AddRange (node.Errors);
			}

			// Resolve and Compile run only on files that validated with no error at all.
			if (this.errors.Count > 0)
			{ return null; }

			nodes.ForEach (n => n.Resolve (table));

			return new Configuration (
				Compile<ReadingBulkConfiguration> (nodes),
				Compile<PermissionConfiguration> (nodes),
				Compile<HostPageConfiguration> (nodes),
				Compile<PeerPageConfiguration> (nodes),
				Compile<HostGraphPageConfiguration> (nodes),
				Compile<PeerGraphPageConfiguration> (nodes));
		}

		/// <summary>
		/// Picks the nodes whose compiled type is exactly T. A DirDestinationSyntaxNode is a
		/// SyntaxNode&lt;DirDestinationConfiguration&gt;, so none of the six calls in Execute picks
		/// it.
		/// </summary>
		private static List<T> Compile<T> (IEnumerable<ISyntaxNode> nodes)
		{
			return nodes.OfType<SyntaxNode<T>> ().Select (n => n.Compile ()).ToList ();
		}
	}
}
