namespace SelneTia.CyleBex.DataContracts
{
    public interface IPlayerProfileConfiguration
    {
        /// <summary>
        /// PlayerNameMaxChar is a count; the three string members are endpoint URLs.
        /// </summary>
        int PlayerNameMaxChar { get; }
        string GetPlayerProfileUrl { get; }
        string SetPlayerProfilBadgeUrl { get; }
        string SetPlayerProfileNameUrl { get; }
    }
}
