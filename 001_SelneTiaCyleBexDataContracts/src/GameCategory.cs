namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Mirrors the backend types Game_Model::CATEGORY_TABLE and Game_Model::CATEGORY
    /// </summary>
    public enum GameCategory
    {
        /// <summary>
        /// Unknown category.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// LOBBY_CATEGORY_DEFAULT / TYPE_DEFAULT.
        /// </summary>
        Default,

        /// <summary>
        /// LOBBY_CATEGORY_HIGHROLLER / TYPE_HIGH_ROLLER_ROOM.
        /// </summary>
        HighRollerRoom,

        /// <summary>
        /// LOBBY_CATEGORY_JACKPOTS / TYPE_JACKPOTS.
        /// </summary>
        Jackpots,

        /// <summary>
        /// Defines the featured games category
        /// </summary>
        Featured
    }
}
