namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// and item can expire after some period, or not expire ever
    /// </summary>
    public enum ExpirationType
    {
        /// <summary>
        /// not defined
        /// </summary>
        None = 0,

        /// <summary>
        /// will expire after some period
        /// </summary>
        WithinPeriod = 1,

        /// <summary>
        /// not expire
        /// </summary>
        Never = 2
    }
}
