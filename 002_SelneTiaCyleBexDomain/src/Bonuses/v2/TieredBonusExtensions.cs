/*
 * Reads tier data of a tiered bonus: the tier flagged as current and the tier totals ordered by
 * tier number.
 */
using SelneTia.CyleBex.DataContracts;
using System.Collections.Generic;

namespace SelneTia.CyleBex.Domain.Bonuses.v2
{
    public static class TieredBonusExtensions
    {
        public static IBonusTier GetCurrentTier<TBonus>(this TBonus bonus) where TBonus : ITieredBonus
        {
            // Returns the first tier marked Current in Tiers order, or null when none is.
            foreach (IBonusTier tier in bonus.Tiers)
            {
                if (tier.Current)
                {
                    return tier;
                }
            }

            return null;
        }

        public static bool GetHasCurrentTier<TBonus>(this TBonus bonus) where TBonus : ITieredBonus
        {
            return bonus.GetCurrentTier() != null;
        }

        public static IList<long> GetRewards<TBonus>(this TBonus bonus)
            where TBonus : ITieredBonus
        {
            SortedList<int, long> rewards = new SortedList<int, long>();
            foreach (IBonusTier tier in bonus.Tiers)
            {
                // Add throws on a duplicate tier Number. Example: tiers numbered 3, 1, 2 with
                // totals 30, 10, 20 give [10, 20, 30].
                rewards.Add(tier.Number, tier.Total.Value);
            }

            //SortedList values method returns the values in the same order as the comparing key values.
            return rewards.Values;
        }
    }
}
