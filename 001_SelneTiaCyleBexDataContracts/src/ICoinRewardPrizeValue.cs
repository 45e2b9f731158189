namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Defines an interface for a specific prize value for a specific prize item.
    /// </summary>
    public interface ICoinRewardPrizeValue
    {
        /// <summary>
        /// Gets the current denomination
        /// </summary>
        long Value { get; }

        /// <summary>
        /// Gets the value after we use the multiplier.
        /// </summary>
        long MultipliedValue { get; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        RewardPrizeType Type { get; }

        /// <summary>
        /// Gets a value indicating whether the win popup should be shown for this win
        /// </summary>
        bool ShowWinPopup { get;  }
    }
}
