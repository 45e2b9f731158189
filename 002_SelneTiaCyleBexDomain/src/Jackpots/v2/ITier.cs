/*
 * Read-only contract for one jackpot tier, covering its display, link and template type, position,
 * starting fund, current value and requirements, plus bet-dependent queries for qualification,
 * top-up, scaling and total value.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Jackpots.v2
{
    public interface ITier
    {
        JackpotDisplayType DisplayType { get; }
        bool IsScalable { get; }
        LinkType LinkType { get; }
        JackpotTemplateType Type { get; }
        int Position { get; }
        string Name { get; }
        long StartingFund { get; }
		long CurrentValue { get; }
        INotificationThreshold CurrentNotificationThreshold { get; }
        bool DoesQualify(long totalBet);
        /// <summary>
        /// Each bet query takes a per-line bet that defaults to long.MaxValue when omitted, and an
        /// optional game id that callers may leave null.
        /// </summary>
        long GetTopupForBet(long betPerLine = long.MaxValue, int? gameId = null);
        long GetScaledValueForBet(long betPerLine = long.MaxValue, int? gameId = null);
        long GetScalingFactorForBet(long betPerLine = long.MaxValue, int? gameId = null);
        long GetTotalCurrentValueForBet(long betPerLine = long.MaxValue, int? gameId = null);
        ICollection<IRequirement> Requirements { get; }
		bool HasValidStatus { get; }
        string Hash { get; }
        bool IsLinked { get; }

        /// <summary>
        /// Indicates if this tier was a lightning link jackpot. Use LinkType instead when checking if this tier can be linked.
        /// </summary>
        [Obsolete("Use LinkType")]
		bool IsLightningLink { get; }
    }
}
