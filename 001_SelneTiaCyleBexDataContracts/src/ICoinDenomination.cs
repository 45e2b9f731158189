namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Represents an instance of the backend Slot_Model::Coins model.
    /// </summary>
    public interface ICoinDenomination
    {
        /// <summary>
        /// Gets the amount.
        /// </summary>
        int Amount { get; }

        /// <summary>
        /// Gets the AvailableFrom
        /// </summary>
        int AvailableFrom { get; }

        /// <summary>
        /// Gets the AvailableTo
        /// </summary>
        int AvailableTo { get; }

        /// <summary>
        /// Gets the IsVisble
        /// </summary>
        bool IsVisble { get; }

        /// <summary>
        /// Gets the BetMultiplier
        /// </summary>
        int? BetMultiplier { get; }

        /// <summary>
        /// Gets the BetUpIndex
        /// </summary>
        int? BetUpIndex { get; }
    }
}
