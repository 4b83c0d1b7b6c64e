/*
 * Splits a configuration file into tokens, reading one character at a time from a
 * ConfigFileReader: Peek chooses the path and Read consumes. GetNext stores the result of
 * GetNextToken in Token, which yields line ends, single whitespace characters, braces, quoted
 * identifiers, and otherwise a word classed as boolean, number, keyword or plain literal. Consume
 * and ConsumeWhiteSpaces let a caller skip blanks and '#' comments (Consume also skips line ends)
 * without producing tokens, updating Token as they go. A '\0' from Peek is treated as end of input
 * throughout. The tokenizer owns the reader and disposes it.
 */
namespace Ntp.Analyzer.Config.Compiler
{
	using System;
	using System.Globalization;
	using System.Linq;
	using System.Text;
	using Ntp.Analyzer.Config.Table;

	public sealed class Tokenizer : IDisposable
	{
		#region Fields

		/// <summary>
		/// Owned by this instance and released in Dispose(true).
		/// </summary>
		private readonly ConfigFileReader reader;
		private bool disposedValue = false;

		#endregion Fields

		#region Constructors

		public Tokenizer (string file)
		{
			this.reader = new ConfigFileReader (file);
			// Token stays Undefined until a call to Consume, ConsumeWhiteSpaces or GetNext sets
			// it.
			this.Token = Token.Undefined;
		}

		#endregion Constructors

		#region Properties

		public Token Token { get; private set; }

		/// <summary>Gets the line number for the current token.</summary>
		public int LineNumber
		{
			get { return this.reader.Line; }
		}

		public int ColumnNumber
		{
			get { return this.reader.Position; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Skips any run of spaces, tabs, comments and line ends, leaving Token as the kind of the
		/// last item skipped; if the next character is none of these, nothing is read and Token is
		/// unchanged.
		/// </summary>
		public void Consume ()
		{
			var token_found = true;
			do
			{
				switch (this.reader.Peek ())
				{
				case ' ':
				case '\t':
					this.reader.Read ();
					this.Token = Token.Whitespace;
					break;
				case '#':
					this.ConsumeComment ();
					break;
				case '\n':
					this.reader.Read ();
					this.reader.NextLine ();
					this.Token = Token.NewLine;
					break;
				// "\r\n" and a lone "\r" each count as one line end, so NextLine is called once
				// either way.
				case '\r':
					{
						this.reader.Read ();
						if (this.reader.Peek () == '\n')
						{ this.reader.Read (); }
						this.reader.NextLine ();
						this.Token = Token.NewLine;
						break;
					}
				default:
					token_found = false;
					break;
				}
			}
			while (token_found);
		}

		/// <summary>
		/// Line ends stop this loop, except a comment's own line end, which ConsumeComment reads;
		/// so in "  # x\n  a" everything up to 'a' is skipped across the line break.
		/// </summary>
		public void ConsumeWhiteSpaces ()
		{
			while (this.reader.Peek () == ' ' || this.reader.Peek () == '\t' || this.reader.Peek () == '#')
			{
				this.Token = Token.Whitespace;

				if (this.reader.Peek () == '#')
				{ this.ConsumeComment (); }
				else
				{ this.reader.Read (); }
			}
		}

		public Token GetNext ()
		{
			this.Token = this.GetNextToken ();
			return this.Token;
		}

		/// <summary>
		/// Classifies the next character without reading it; '#', braces and words all give
		/// Undefined.
		/// </summary>
		public Token PeekNext ()
		{
			if (reader.Peek () == '\0')
			{
				return Token.EndOfFile;
			}
			else
			{
				switch (reader.Peek ())
				{
				case '\r':
				case '\n':
					return Token.NewLine;
				case ' ':
				case '\t':
					return Token.Whitespace;
				default:
					return Token.Undefined;
				}
			}
		}

		/// <summary>
		/// Reads from '#' through the line end; at end of input Token is left as it was.
		/// </summary>
		private void ConsumeComment ()
		{
			if (this.reader.Peek () != '#')
			{ return; }
			this.reader.Read ();

			while (this.reader.Peek () != '\r' && this.reader.Peek () != '\n' && this.reader.Peek () != '\0')
			{ this.reader.Read (); }

			switch (this.reader.Peek ())
			{
			case '\n':
				this.reader.Read ();
				this.reader.NextLine ();
				this.Token = Token.NewLine;
				break;
			case '\r':
				{
					this.reader.Read ();
					if (this.reader.Peek () == '\n')
					{ this.reader.Read (); }
					this.reader.NextLine ();
					this.Token = Token.NewLine;
					break;
				}
			default:
				break;
			}
		}

		private Token GetNextToken ()
		{
			while (this.reader.Peek () != '\0')
			{
				var c = this.reader.Peek ();
				switch (c)
				{
				case '\n':
					this.reader.Read ();
					this.reader.NextLine ();
					return Token.NewLine;
				case '\r':
					this.reader.Read ();
					if (this.reader.Peek () == '\n')
					{ this.reader.Read (); }
					this.reader.NextLine ();
					return Token.NewLine;
				default:
					// Acts as an if: one whitespace character is read and returned as a Whitespace
					// token, so a run of blanks yields one token per character.
					while (Char.IsWhiteSpace (this.reader.Peek ()))
					{
						this.reader.Read ();
						return Token.Whitespace;
					}

					if (this.reader.Peek () == '\0')
					{ return new SymbolToken (Symbol.EndOfFile); }

					switch (this.reader.Peek ())
					{
					case '{':
						this.reader.Read ();
						return new SymbolToken (Symbol.OpeningBrace);
					case '}':
						this.reader.Read ();
						return new SymbolToken (Symbol.ClosingBrace);
					default:
						// ParseQuotedIdent returns null unless the character is '"', so anything
						// else is read as a bare word.
						return this.ParseQuotedIdent () ?? this.ParseLiteral ();
					}
				}
			}

			return new SymbolToken (Symbol.EndOfFile);
		}

		private static Token ParseBoolean (string text)
		{
			// "0" and "1" are matched here first, so they become Zero and One rather than
			// integers.
			var keyword_value = text.ToLower ();
			switch (keyword_value)
			{
			case "0":
				return new SymbolToken (Symbol.Zero);
			case "1":
				return new SymbolToken (Symbol.One);

			case "no":
			case "off":
			case "false":
				return new SymbolToken (Symbol.BooleanFalse);

			case "on":
			case "yes":
			case "true":
				return new SymbolToken (Symbol.BooleanTrue);
			}

			return null;
		}

		/// <summary>
		/// Example: "42" gives IntegerToken(42) and "00" parses to 0, giving Zero. "3.5" fails int
		/// parsing but passes the digit and single-dot checks, giving NumericToken(3.5). "-3.5" and
		/// "1.2.3" give null.
		/// </summary>
		private static Token ParseDigitValue (string text)
		{
			int value;
			if (int.TryParse (text, out value))
			{
				switch (value)
				{
				case 0:
					return new SymbolToken (Symbol.Zero);
				case 1:
					return new SymbolToken (Symbol.One);
				default:
					return new IntegerToken (value);
				}
			}

			if (text.ToCharArray ().Count (c => "0123456789.".Contains (c)) != text.Length)
			{ return null; }

			if (text.ToCharArray ().Count (c => c == '.') > 1)
			{ return null; }

			double d;
			if (double.TryParse (text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
			{ return new NumericToken (d); }

			return null;
		}

		private Token ParseLiteral ()
		{
			var builder = new StringBuilder ();
			// A word ends only at whitespace or end of input, so "a{" is read as one word that
			// includes the brace.
			while (!Char.IsWhiteSpace (this.reader.Peek ()) &&
				this.reader.Peek () != '\r' &&
				this.reader.Peek () != '\n' &&
				this.reader.Peek () != '\0')
			{
				builder.Append (this.reader.Read ());
			}

			var text = builder.ToString ();

			// Precedence is boolean, then number, then keyword, then plain literal; keyword
			// matching ignores case, but the token keeps the original spelling.
			var result = ParseBoolean (text) ?? ParseDigitValue (text);
			if (result != null)
			{ return result; }

			var search = text.ToLower ();
			var keyword = Keyword.Keywords.FirstOrDefault (k => k.LowerText == search);
			return keyword != null ? new KeywordToken (keyword, text) : new LiteralToken (text);
		}

		private Token ParseQuotedIdent ()
		{
			if (this.reader.Peek () != '"')
			{ return null; }
			this.reader.Read ();

			var token = new StringBuilder ();
			// An unclosed quote reads to end of input; line ends inside quotes are appended
			// without NextLine, so LineNumber does not count them.
			while (this.reader.Peek () != '\0' && this.reader.Peek () != '"')
			{ token.Append (this.reader.Read ()); }

			if (this.reader.Peek () == '"')
			{ this.reader.Read (); }

			return new QuotedIdentToken (token.ToString ());
		}

		private void Dispose(bool disposing)
		{
			if(!this.disposedValue)
			{
				if(disposing)
				{
					this.reader.Dispose ();
				}

				this.disposedValue = true;
			}
		}

		/// <summary>
		/// Passes false so the reader, a managed object, is not touched from the finalizer.
		/// </summary>
		~Tokenizer() 
		{
		   this.Dispose(false);
		}

		#region IDisposable Support

		// Dispose() calls Dispose(true)
		public void Dispose()
		{
		   this.Dispose(true);
		   // Finalization is skipped because the reader has already been released.
		   GC.SuppressFinalize(this);
		}

		#endregion IDisposable support

		#endregion Methods
	}
}
