namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Defines the type of an allocated item.
    /// </summary>
    public enum AllocatedItemType
    {
        /// <summary>
        /// Unknown item type.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Defines an unlock for a game.
        /// </summary>
        GameUnlock = 1,

        /// <summary>
        /// Defines a multiplier on the player's current class of comps.
        /// </summary>
        XpMultiplier = 2,

        /// <summary>
        /// Defines a label allocated to the user
        /// </summary>
        Label = 3,
    }
}
