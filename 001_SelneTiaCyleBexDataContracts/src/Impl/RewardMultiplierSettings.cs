using System.Collections.Generic;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// Contains settings for the relation between Loyalty points and XP, as well as the multiplier that relate to the corespondent xp for a specific multiplier.
    /// </summary>
    public class RewardMultiplierSettings : IRewardMultiplierSettings, IJSonReadable
    {
        /// <summary>
        /// Gets the list of LoyaltyMultipliers for the current settings object.
        /// </summary>
        public IEnumerable<ILoyaltyMultiplier> LoyaltyMultipliers { get; private set; }
        /// <summary>
        /// Gets the list of XpMultipliers for the current settings object.
        /// </summary>
        public IEnumerable<IXpMultiplier> XpMultipliers { get; private set; }

        /// <summary>
        /// Reads the data from the specified JSON object for this class
        /// </summary>
        /// <param name="input"></param>
        public void Read(IJSonObject input)
        {
            // Both lists are always set, empty when their keys are absent, and exposed read-only.
            var loyaltyMultipliers = new List<ILoyaltyMultiplier>();
            if (input.Contains("loyalty_multipliers"))
            {
                foreach (var item in input["loyalty_multipliers"].ArrayItems)
                {
                    loyaltyMultipliers.Add(Json.ToObject<LoyaltyMultiplier>(item));
                }
            }
            LoyaltyMultipliers = loyaltyMultipliers.AsReadOnly();

            var xpMultipliers = new List<IXpMultiplier>();
            if (input.Contains("xp_multipliers"))
            {
                foreach (var item in input["xp_multipliers"].ArrayItems)
                {
                    xpMultipliers.Add(Json.ToObject<XpMultiplier>(item));
                }
            }
            XpMultipliers = xpMultipliers.AsReadOnly();
        }
    }
}
