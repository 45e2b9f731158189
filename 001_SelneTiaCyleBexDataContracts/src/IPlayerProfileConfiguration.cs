namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Read-only view of profile limits and profile endpoint URLs.
    /// </summary>
    public interface IPlayerProfileConfiguration
    {
        int PlayerNameMaxChar { get; }

        string GetPlayerProfileUrl { get; }
        string SetPlayerProfilBadgeUrl { get; }
        string SetPlayerProfileNameUrl { get; }
    }
}
