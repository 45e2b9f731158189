namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Mirrors the backend type Game_Model::SUBSTATUS.
    /// </summary>
    public enum GameSubstatus
    {
        /// <summary>
        /// Unknown substatus.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// E.g. "Secret".
        /// </summary>
        Secret = 1,

        /// <summary>
        /// E.g. "Early access".
        /// </summary>
        EarlyAccess = 2,

        /// <summary>
        /// E.g. "Coming soon".
        /// </summary>
        ComingSoon = 3
    }
}
