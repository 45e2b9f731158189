using System.Collections.Generic;
using System.Linq;
using SelneTia.CyleBex.DataContracts.Tournaments;

namespace SelneTia.CyleBex.Domain.Tournaments.Impl
{
    /// <summary>
    /// Static state shared by every tournament, keyed by group and tier object identity or equality
    /// as the contract types define it.
    /// </summary>
    public static class GroupPayoutTier
    {
        private static readonly IDictionary<IGroup, IPayoutTier> UserPayoutMap =
            new Dictionary<IGroup, IPayoutTier>();

        // unioned user tiers
        private static readonly ICollection<IPayoutTier> UserTiers =
            new HashSet<IPayoutTier>();

        public static bool IsUserInTier(this IPayoutTier tier)
        {
            return UserTiers.Contains(tier);
        }

        public static IEnumerable<IPayoutTier> GetUserPayoutTier(this IGroup group)
        {
            return UserPayoutMap.ContainsKey(group)
                ? new[] {UserPayoutMap[group]}
                : Enumerable.Empty<IPayoutTier>();
        }

        internal static void SetUserTier(this IGroup group, IPayoutTier tier)
        {
            if (tier != null)
            {
                // A tier the group held before leaves the union first.
                group.SetUserTier(null);
                UserPayoutMap[group] = tier;
                UserTiers.Add(tier);
            }
            else
            {
                // The tier is removed from the union before the map entry, because the map lookup
                // is needed to find it, and only when no other group holds it.
                if (UserPayoutMap.ContainsKey(group) && UserPayoutMap.Values.Count(t => Equals(t, UserPayoutMap[group])) == 1)
                    UserTiers.Remove(UserPayoutMap[group]);
                
                UserPayoutMap.Remove(group);
            }
        }
    }
}
