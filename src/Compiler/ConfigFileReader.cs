/*
 * Wraps a StreamReader over the file and tracks a one-based line and column. Read advances the
 * column, but the line moves only when the caller calls NextLine, which also resets the column to
 * 1. End of input reads as '\0'.
 */
namespace Ntp.Analyzer.Config.Compiler
{
	using System;
	using System.IO;

	public sealed class ConfigFileReader : IDisposable
	{
		private readonly StreamReader reader;

		public ConfigFileReader (string file)
		{
			this.reader = new StreamReader (file);
			this.Line = 1;
			this.Position = 1;
		}

		public int Line { get; private set; }

		public int Position { get; private set; }

		public char Peek ()
		{
			var c = this.reader.Peek ();
			return c < 0 ? '\0' : (char)c;
		}

		public char Read ()
		{
			var c = this.reader.Read ();
			if (c < 0)
			{ return '\0'; }

			this.Position++;
			return (char)c;
		}

		public void NextLine ()
		{
			this.Line++;
			this.Position = 1;
		}

		public void Dispose ()
		{
			this.reader.Dispose ();
		}
	}
}
