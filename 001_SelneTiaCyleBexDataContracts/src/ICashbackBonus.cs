namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Defines a basic cash back bonus.
    /// </summary>
    public interface ICashbackBonus : IBonus
    {
        /// <summary>
        /// Gets the minimum collect value.
        /// </summary>
        /// <value>The minimum collect value.</value>
        long MinCollectValue { get; }

        /// <summary>
        /// Gets the maximum collect value.
        /// </summary>
        /// <value>The maximum collect value.</value>
        long MaxCollectValue { get; }
    }
}
