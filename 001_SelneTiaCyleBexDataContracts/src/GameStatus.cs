namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Mirrors the backend type Game_Model::STATUS.
    /// </summary>
    public enum GameStatus
    {
        /// <summary>
        /// Unknown status.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// E.g. "Enabled" and "Early access".
        /// </summary>
        Enabled = 1,

        /// <summary>
        /// E.g. "Disabled".
        /// </summary>
        Disabled = 2,

        /// <summary>
        /// E.g. "Coming soon".
        /// </summary>
        ComingSoon = 3,

        /// <summary>
        /// E.g. "Locked", "Secret" and "VIP exclusive".
        /// </summary>
        Locked = 4,

        /// <summary>
        /// E.g. "Level locked".
        /// </summary>
        LevelLocked = 5,

        /// <summary>
        /// E.g. "Secret".
        /// </summary>
        Secret = 6
    }
}
