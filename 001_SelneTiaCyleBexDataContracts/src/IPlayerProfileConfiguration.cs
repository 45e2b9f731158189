/*
 * Read-only contract for player-profile settings: the maximum name length and the URLs for getting
 * the profile and setting its badge and name.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IPlayerProfileConfiguration
    {
        int PlayerNameMaxChar { get; }

        string GetPlayerProfileUrl { get; }
        string SetPlayerProfilBadgeUrl { get; }
        string SetPlayerProfileNameUrl { get; }
    }
}
