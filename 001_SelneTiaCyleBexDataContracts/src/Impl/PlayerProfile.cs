/*
 * Builds a player profile from JSON. The nested badges and stats objects are each handed to their
 * own readers, and the profile name is optional.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// A player profile
    /// </summary>
    internal class PlayerProfile : IPlayerProfile, IJSonReadable
    {
        private const string ProfileNameKey = "profile_name";
        private const string BadgesKey = "badges";
        private const string StatsKey = "stats";

        public PlayerProfile()
        {
        }

        public string ProfileName { get; private set; }

        public IBadges Badges { get; private set; }

        public IStats Stats { get; private set; }

        public void Read(IJSonObject input)
        {
            // "badges" and "stats" are indexed without a Contains check, unlike "profile_name".
            Badges = Json.ToObject<Badges>(input[BadgesKey]);
            Stats = Json.ToObject<Stats>(input[StatsKey]);

            if (input.Contains(ProfileNameKey))
            {
                ProfileName = input[ProfileNameKey].StringValue;
            }
        }
    }
}
