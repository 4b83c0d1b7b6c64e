/*
 * Builds its list once from every Symbol whose name starts with "Keyword". The rest of the name
 * becomes Name, and the lower-case form becomes LowerText. KeywordPeerPage gives Name "PeerPage"
 * and LowerText "peerpage". Find throws for a symbol that is not a keyword.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ntp.Analyzer.Config.Table
{
    public sealed class Keyword
    {
        private const string Prefix = "Keyword";

        public static readonly IReadOnlyList<Keyword> Keywords = Enum.GetValues<Symbol>()
            .Where(s => s.ToString().StartsWith(Prefix))
            .Select(s => new Keyword(s))
            .ToList();

        private Keyword(Symbol symbol)
        {
            Symbol = symbol;
            Name = symbol.ToString().Substring(Prefix.Length);
            LowerText = Name.ToLower();
        }

        public Symbol Symbol { get; }
        public string Name { get; }
        public string LowerText { get; }

        public static Keyword Find(Symbol symbol)
        {
            return Keywords.Single(k => k.Symbol == symbol);
        }
    }
}
