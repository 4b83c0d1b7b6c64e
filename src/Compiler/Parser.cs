namespace Ntp.Analyzer.Config.Compiler
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Ntp.Analyzer.Config.Node.Page;
	using Ntp.Analyzer.Config.Syntax;
	using Ntp.Analyzer.Config.Syntax.Option;
	using Ntp.Analyzer.Config.Syntax.Setting;
	using Ntp.Analyzer.Config.Table;

	/// <summary>
	/// Reads blocks and settings from the tokenizer. A syntax error throws a FormatException
	/// whose message names the line and column.
	/// </summary>
	public sealed class Parser
	{
		/// <summary>
		/// These keywords open a block. Any other keyword inside a block is read as a setting, and
		/// only these are allowed at the top level.
		/// </summary>
		private static readonly Symbol[] BlockWords =
		{
			Symbol.KeywordReading, Symbol.KeywordPermission, Symbol.KeywordHostPage, Symbol.KeywordPeerPage,
			Symbol.KeywordHostGraphPage, Symbol.KeywordPeerGraphPage, Symbol.KeywordDestinations, Symbol.KeywordGraphSet,
		};

		private readonly Tokenizer tokenizer;
		private int line;
		private int column;

		public Parser (Tokenizer tokenizer)
		{
			this.tokenizer = tokenizer;
		}

		public List<ISyntaxNode> Parse ()
		{
			var nodes = new List<ISyntaxNode> ();
			Token token;
			// Every top-level item must be a block, so a stray setting or symbol throws.
			while (!IsSymbol (token = this.Next (), Symbol.EndOfFile))
			{ nodes.Add (this.ParseBlock (token)); }

			return nodes;
		}

		private static bool IsSymbol (Token token, Symbol symbol)
		{
			// A token that is not a SymbolToken compares false.
			return (token as SymbolToken)?.Symbol == symbol;
		}

		/// <summary>
		/// Returns the text of tokens that can serve as a name or value. A keyword counts too, so a
		/// value may spell a keyword. Integers, fractions and symbols give null.
		/// </summary>
		private static string TextOf (Token token)
		{
			switch (token)
			{
			case LiteralToken literal:
				return literal.Text;
			case QuotedIdentToken quoted:
				return quoted.Text;
			case KeywordToken keyword:
				return keyword.Text;
			default:
				return null;
			}
		}

		private static ISyntaxNode Fill<T> (SyntaxNode<T> node, List<ISyntaxNode> children)
		{
			children.ForEach (node.Add);
			return node;
		}

		/// <summary>
		/// ParseBlock admits only BlockWords, and each of them has a case here.
		/// </summary>
		private static ISyntaxNode CreateBlock (Symbol symbol, string name, int line, List<ISyntaxNode> children)
		{
			switch (symbol)
			{
			case Symbol.KeywordReading:
				return Fill (new ReadingSyntaxNode (name, line), children);
			case Symbol.KeywordPermission:
				return Fill (new PermissionSyntaxNode (name, line), children);
			case Symbol.KeywordHostPage:
				return Fill (new HostPageSyntaxNode (name, line), children);
			case Symbol.KeywordPeerPage:
				return Fill (new PeerPageSyntaxNode (name, line), children);
			case Symbol.KeywordHostGraphPage:
				return Fill (new HostGraphPageSyntaxNode (name, line), children);
			case Symbol.KeywordPeerGraphPage:
				return Fill (new PeerGraphPageSyntaxNode (name, line), children);
			case Symbol.KeywordDestinations:
				return Fill (new DirDestinationSyntaxNode (name, line), children);
			case Symbol.KeywordGraphSet:
				return Fill (new GraphSetSyntaxNode (name, line), children);
			default:
				return null;
			}
		}

		/// <summary>
		/// The position is recorded after Consume and before the token is read, so an error names
		/// where that token starts.
		/// </summary>
		private Token Next ()
		{
			this.tokenizer.Consume ();
			this.line = this.tokenizer.LineNumber;
			this.column = this.tokenizer.ColumnNumber;
			return this.tokenizer.GetNext ();
		}

		private FormatException Error (string message)
		{
			return new FormatException ($"Line {this.line}, column {this.column}: {message}");
		}

		/// <summary>
		/// Recursive, so nested blocks become children. The name is optional: a text token right
		/// after the keyword becomes the name, as in "PeerPage peers {", while "Permission {" has
		/// none.
		/// </summary>
		private ISyntaxNode ParseBlock (Token token)
		{
			var keyword = (token as KeywordToken)?.Keyword;
			// Saved before Next moves this.line, so the node reports the line of its keyword.
			int blockLine = this.line;
			if (keyword == null || !BlockWords.Contains (keyword.Symbol))
			{ throw this.Error ("a block keyword was expected."); }

			var next = this.Next ();
			var name = TextOf (next);
			// With no name, the token already read must itself be '{'.
			if (name != null)
			{ next = this.Next (); }

			if (!IsSymbol (next, Symbol.OpeningBrace))
			{ throw this.Error ("'{' was expected."); }

			var children = new List<ISyntaxNode> ();
			while (!IsSymbol (next = this.Next (), Symbol.ClosingBrace))
			{
				var child = (next as KeywordToken)?.Keyword;
				if (child == null)
				{ throw this.Error ("a keyword or '}' was expected."); }

				children.Add (BlockWords.Contains (child.Symbol) ? this.ParseBlock (next) : this.ParseSetting (child));
			}

			return CreateBlock (keyword.Symbol, name, blockLine, children);
		}

		/// <summary>
		/// Reads exactly one value token after the keyword and turns it into a setting node.
		/// </summary>
		private ISyntaxNode ParseSetting (Keyword keyword)
		{
			// Kept separately because this.line is overwritten below with the position of the
			// value.
			int settingLine = this.line;
			this.tokenizer.ConsumeWhiteSpaces ();
			this.line = this.tokenizer.LineNumber;
			this.column = this.tokenizer.ColumnNumber;
			var token = this.tokenizer.GetNext ();
			var symbol = (token as SymbolToken)?.Symbol;
			var text = TextOf (token);

			switch (keyword.Symbol)
			{
			case Symbol.KeywordPageTemplate:
				PageTheme theme;
				// Case is ignored. Null text, as from a number, fails the parse.
				if (!Enum.TryParse (text, true, out theme))
				{ throw this.Error ("Default or Bootstrap was expected."); }
				return new PageThemeNode (keyword.Symbol, keyword.Name, settingLine, theme);
			case Symbol.KeywordPageTime:
			case Symbol.KeywordTimeStamp:
				// PageTime and TimeStamp take the same values, with case ignored.
				switch (text?.ToLower ())
				{
				case "utc":
					return new TimeStampNode (keyword.Symbol, keyword.Name, settingLine, DateTimeKind.Utc);
				case "local":
					return new TimeStampNode (keyword.Symbol, keyword.Name, settingLine, DateTimeKind.Local);
				default:
					throw this.Error ("Utc or Local was expected.");
				}
			}

			// Only InitialRun and FixedRun read 0 and 1 as false and true. For other settings they
			// stay integers 0 and 1.
			var boolean = keyword.Symbol == Symbol.KeywordInitialRun || keyword.Symbol == Symbol.KeywordFixedRun;
			switch (symbol)
			{
			case Symbol.BooleanTrue:
			case Symbol.BooleanFalse:
				return new BooleanSettingNode (keyword.Symbol, keyword.Name, settingLine, symbol == Symbol.BooleanTrue);
			case Symbol.Zero:
			case Symbol.One:
				return boolean ?
					(ISyntaxNode)new BooleanSettingNode (keyword.Symbol, keyword.Name, settingLine, symbol == Symbol.One) :
					new IntegerSettingNode (keyword.Symbol, keyword.Name, settingLine, symbol == Symbol.One ? 1 : 0);
			}

			if (token is IntegerToken integer)
			{ return new IntegerSettingNode (keyword.Symbol, keyword.Name, settingLine, integer.Value); }

			// Symbols and fractional numbers have no text. Example: "Frequency 3.5" ends here.
			if (text == null)
			{ throw this.Error ("a value was expected."); }

			// Any other token with text, including a keyword, becomes a string value.
			return new StringSettingNode (keyword.Symbol, keyword.Name, settingLine, text);
		}
	}
}
