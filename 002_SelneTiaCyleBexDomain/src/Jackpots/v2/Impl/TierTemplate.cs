/*
 * A plain settable data holder implementing IJackpotTier, with no validation or behaviour of its
 * own.
 */
using System;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Jackpots.v2.Impl
{
    internal class TierTemplate : IJackpotTier
    {
        public long MaxJackpotAmount { get; set; }
        public string Name { get; set; }
        public bool NotifyWins { get; set; }
        public int Position { get; set; }
        public long QualifyingBet { get; set; }
        public JackpotTemplateType Type { get; set; }
    }
}
