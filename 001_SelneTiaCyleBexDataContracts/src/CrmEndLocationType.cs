namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// CRM end location target type.
    /// </summary>
    public enum CrmEndLocationType
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Lobby mobile.
        /// </summary>
        LobbyEndLocation = 1,

        /// <summary>
        /// Specific game.
        /// </summary>
        GameEndLocation = 2,

        /// <summary>
        /// Game category.
        /// </summary>
        GameCategoryEndLocation = 3,
    }
}
