/*
 * Holds a user's loyalty level position and points. After RefreshLevelData it also holds the
 * matching level and progress toward the next one. Level data is not computed at construction, so
 * LoyaltyLevel stays null and PercentComplete stays 0 until a level list is supplied.
 */
using System.Collections.Generic;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Loyalty.Impl
{
    internal class LoyaltyProgress : ILoyaltyProgress
    {
        public LoyaltyProgress(int loyaltyLevelPosition, long loyaltyPoints, bool hasLevelledUp = false)
        {
            LoyaltyLevelPosition = loyaltyLevelPosition;
            LoyaltyPoints = loyaltyPoints;
            HasLevelledUp = hasLevelledUp;
        }

        public int LoyaltyLevelPosition { get; private set; }
        public long LoyaltyPoints { get; private set; }
        public ILoyaltyLevel LoyaltyLevel { get; private set; }
        public bool HasLevelledUp { get; private set; }
        public float PercentComplete { get; private set; }

        public void RefreshLevelData(IList<ILoyaltyLevel> levels)
        {
            // A position past the end falls back to the last level. The list must be non-empty and
            // ordered by PointsToUnlock, as LoyaltyStore sorts it.
            LoyaltyLevel = LoyaltyLevelPosition < levels.Count ? levels[LoyaltyLevelPosition] : levels[levels.Count - 1];
            PercentComplete = CalculatePercentComplete(levels);
        }

        private  float CalculatePercentComplete(IList<ILoyaltyLevel> levels)
        {
            // The last level, or any position beyond it, reports 1.
            if (LoyaltyLevelPosition >= levels.Count - 1)
            {
                //We are at the final loyalty level.
                return 1;
            }

            ILoyaltyLevel currentLevel = levels[LoyaltyLevelPosition];
            ILoyaltyLevel nextLevel = levels[LoyaltyLevelPosition + 1];

            // Example: current level unlocks at 100, next at 300, points 250 gives
            // (250-100)/(300-100) = 0.75. Points outside that range give values below 0 or above
            // 1, because nothing clamps the result.
            return (float) (LoyaltyPoints - currentLevel.PointsToUnlock) / (nextLevel.PointsToUnlock - currentLevel.PointsToUnlock);
        }
    }
}
