/*
 * Reads player-profile settings from optional keys: the maximum name length and three URLs for
 * fetching the profile and setting its badge and name.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    public class PlayerProfileConfiguration : IPlayerProfileConfiguration, IJSonReadable
    {
        /// <summary>
        /// JSON key names differ from the property names: name_max_char feeds PlayerNameMaxChar,
        /// get_player_profile_url feeds GetPlayerProfileUrl, and the two set_profile_* keys feed
        /// the badge and name URL properties.
        /// </summary>
        private const string NameMaxCharKey = "name_max_char";
        private const string PlayerProfileUrlKey = "get_player_profile_url";
        private const string ProfileBadgeUrlKey = "set_profile_badge_url";
        private const string ProfileNameUrlKey = "set_profile_name_url";

        public PlayerProfileConfiguration()
        {}

        public int PlayerNameMaxChar { get; private set; }
        public string GetPlayerProfileUrl { get; private set; }
        public string SetPlayerProfilBadgeUrl { get; private set; }
        public string SetPlayerProfileNameUrl { get; private set; }

        /// <summary>
        /// Absent keys leave 0 or null on a fresh instance.
        /// </summary>
        public void Read(IJSonObject input)
        {
            if (input.Contains(NameMaxCharKey))
            {
                PlayerNameMaxChar = input[NameMaxCharKey].Int32Value;
            }

            if (input.Contains(PlayerProfileUrlKey))
            {
                GetPlayerProfileUrl = input[PlayerProfileUrlKey].StringValue;
            }

            if (input.Contains(ProfileBadgeUrlKey))
            {
                SetPlayerProfilBadgeUrl = input[ProfileBadgeUrlKey].StringValue;
            }

            if (input.Contains(ProfileNameUrlKey))
            {
                SetPlayerProfileNameUrl = input[ProfileNameUrlKey].StringValue;
            }
        }
    }
}
