/*
 * Holds the current set of groups and works out from them the user's payout tiers, whether the
 * user has any, and the largest pot. TryUpdateGroups is the only way in. It clears the tier that
 * each old group recorded through SetUserTier and swaps in the new groups. It then recomputes the
 * pot maximum and, for each group, the tier the user's rank falls into, which it records on that
 * group again.
 */
using SelneTia.CyleBex.DataContracts.Tournaments;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SelneTia.CyleBex.Domain.Tournaments.Impl
{
    internal class GroupCollection : IEnumerable<IGroup>
    {
        private IEnumerable<IGroup> _activeGroups = Enumerable.Empty<IGroup>();
        public IEnumerable<IPayoutTier> UserPayoutTiers { get; private set; }
        public long HighestPotAmount { get; private set; }
        public bool UserEligibleForPayout { get; private set; }

        public GroupCollection()
        {
            UserPayoutTiers = Enumerable.Empty<IPayoutTier>();
            // -1 means no groups have been seen yet, and it stays -1 after an update with an empty
            // group list.
            HighestPotAmount = -1;
        }

        public IEnumerator<IGroup> GetEnumerator()
        {
            return _activeGroups.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns the tier number the user's rank lands in. It returns -1 when the group is null,
        /// the rank is not positive, the tiers are missing, or the rank is past the last seat of
        /// all tiers.
        /// </summary>
        private int FindUserTier(IGroup group)
        {
            var userTier = -1;

            if (group == null || group.UserRank <= 0 || group.PayoutTiers == null)
                return userTier;

            var payoutTiers = new SortedList<int, int>(); // payout tiers of the group, key=tier#, value=totalsize of tier
            var totalUsersInTiers = 0;

            // populate the payout tier sorted list of the group and count the users across all tiers
            foreach (var payoutTier in group.PayoutTiers)
            {
                // The SortedList walks tiers in ascending tier number whatever the input order,
                // and a repeated tier number makes Add throw.
                payoutTiers.Add(payoutTier.Tier, payoutTier.UsersCount);
                totalUsersInTiers += payoutTier.UsersCount;
            }

            var userRank = group.UserRank;

            if (userRank > totalUsersInTiers)
                return userTier;

            // find the user's tier number
            foreach (var tierEntry in payoutTiers)
            {
                // Each tier uses up its seat count from the rank. For example, tiers 1:3 and 2:5
                // with rank 6 leave 3 after tier 1 and -2 after tier 2, so tier 2 is chosen.
                userRank -= tierEntry.Value;

                if (userRank <= 0)
                {
                    userTier = tierEntry.Key;

                    break; // end of loop. user found
                }
            }

            return userTier;
        }

        private void CalculateUserPayoutTiers()
        {
            var payoutTiers = new List<IPayoutTier>();

            foreach (var activeGroup in _activeGroups)
            {
                var tierNumber = FindUserTier(activeGroup);

                if (tierNumber == -1) continue;

                var selectedTier = activeGroup.PayoutTiers.First(t => t.Tier == tierNumber);

                activeGroup.SetUserTier(selectedTier);
                payoutTiers.Add(selectedTier);
            }

            UserEligibleForPayout = payoutTiers.Any();
            UserPayoutTiers = payoutTiers;
        }

        private void CalculateHighestPotAmount()
        {
            var highestPotAmount = -1L;

            foreach (var group in _activeGroups)
                highestPotAmount = highestPotAmount < group.PotAmount ? group.PotAmount : highestPotAmount;

            HighestPotAmount = highestPotAmount;
        }

        public bool TryUpdateGroups(IEnumerable<IGroup> groups)
        {
            if (groups == null)
                return false;

            // Old groups drop their recorded tiers first, so the shared tier union no longer holds
            // tiers from groups that have been replaced.
            foreach (var activeGroup in _activeGroups)
                activeGroup.SetUserTier(null);

            _activeGroups = groups; // can be empty enum

            CalculateHighestPotAmount();
            CalculateUserPayoutTiers();

            return true;
        }
    }
}
