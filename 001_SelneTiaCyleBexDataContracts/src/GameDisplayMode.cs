namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Defines the display mode of a game.
    /// </summary>
    public enum GameDisplayMode
    {
        /// <summary>
        /// Unknown display mode.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// E.g. "Landscape".
        /// </summary>
        Landscape,

        /// <summary>
        /// E.g. "Portrait".
        /// </summary>
        Portrait
    }
}
