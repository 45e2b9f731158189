/*
 * Reads a player's badge data: an optional profile badge id, the account badges through
 * Json.ToArray, and lists of badge ids grouped by season name.
 */
using SelneTia.CyleBex.DataContracts.Impl;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    public class Badges : IBadges, CodeTitans.JSon.IJSonReadable
    {
        const string ProfileBadgeIdKey = "profile_badge_id";
        const string AccountBadgesKey = "account_badges";
        const string BadgesKey = "badges";
        const string SeasonBadgesKey = "season_badges";
        const string NameKey = "name";

        public int? ProfileBadgeId { get; private set; }

        public ICollection<IBadge> AccountBadges { get; private set; }

        public IDictionary<string, ICollection<int>> SeasonBadges { get; private set; }

        public void Read(CodeTitans.JSon.IJSonObject input)
        {
            // Both checks are needed. An absent key, or a key whose value has a null ObjectValue,
            // leaves ProfileBadgeId null instead of reading Int32Value.
            if (input.Contains(ProfileBadgeIdKey) && input[ProfileBadgeIdKey].ObjectValue != null)
                ProfileBadgeId = input[ProfileBadgeIdKey].Int32Value;

            AccountBadges = Json.ToArray<ICollection<IBadge>, IBadge, Badge>(AccountBadgesKey, input);

            // When season_badges is missing or is not an array, SeasonBadges is not assigned and
            // stays null rather than becoming an empty dictionary.
            if (input.Contains(SeasonBadgesKey)
                && input[SeasonBadgesKey].IsArray)
            {
                var seasonBadges = new Dictionary<string, ICollection<int>>();
                foreach (var seasonBadgeData in input[SeasonBadgesKey].ArrayItems)
                {
                    var seasonName = seasonBadgeData[NameKey].StringValue;
                    var seasonsBadgeIds = Json.ToArrayPrimitive<ICollection<int>, int>(BadgesKey, seasonBadgeData);
                    // The indexer is used instead of Add. A season name that appears twice keeps
                    // the badge ids of its last entry and does not throw.
                    seasonBadges[seasonName] = seasonsBadgeIds;
                }

                SeasonBadges = seasonBadges;
            }
        }
    }
}
