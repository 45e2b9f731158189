/*
 * Multi-tier jackpot win: a cap on the number of wins, the possible tier and fixed wins, and the
 * TierWins and FixedWins lists.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IJackpotMultiTierWin : IJackpotWin
    {
        int MaxNumberOfWins { get; }
        ICollection<IPossibleTierWin> PossibleTierWins { get; }
        ICollection<MultiTierType> TierWins { get; }
        ICollection<IPossibleFixedWin> PossibleFixedWins { get; }
        ICollection<int> FixedWins { get; }
    }
}
