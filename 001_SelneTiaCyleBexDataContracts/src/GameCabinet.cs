namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Mirrors the backend type Game_Model::CABINET
    /// </summary>
    public enum GameCabinet
    {
        /// <summary>
        /// E.g. "Unknown".
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// E.g. "Viridian".
        /// </summary>
        Viridian,

        /// <summary>
        /// E.g. "Helix".
        /// </summary>
        Helix,

        /// <summary>
        /// E.g. "Verve".
        /// </summary>
        Verve,

        /// <summary>
        /// E.g. "Double arc".
        /// </summary>
        DoubleArc
    }
}
