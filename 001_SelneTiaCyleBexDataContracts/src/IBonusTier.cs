namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Defines a lightning bonus tier
    /// </summary>
    public interface IBonusTier
    {
        /// <summary>
        /// Gets the start.
        /// </summary>
        /// <value>The start.</value>
        long Start { get; }


        /// <summary>
        /// Gets the end.
        /// </summary>
        /// <value>The end.</value>
        long? End { get; }

        /// <summary>
        /// Gets the total.
        /// </summary>
        /// <value>The total.</value>
        long? Total { get; }

        /// <summary>
        /// Gets the per unit.
        /// </summary>
        /// <value>The per unit.</value>
        long? PerUnit { get; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="IBonusTier"/> is current.
        /// </summary>
        /// <value><c>true</c> if current; otherwise, <c>false</c>.</value>
        bool Current { get; }

        /// <summary>
        /// Gets the number.
        /// </summary>
        /// <value>The number.</value>
        int Number { get; }
    }
}
