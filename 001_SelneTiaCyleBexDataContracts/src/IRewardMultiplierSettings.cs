/*
 * Multiplier tables: loyalty multipliers and XP multipliers, each an enumerable of entries.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IRewardMultiplierSettings
    {
        IEnumerable<ILoyaltyMultiplier> LoyaltyMultipliers { get; }
        IEnumerable<IXpMultiplier> XpMultipliers { get; }
    }
}
