namespace SelneTia.CyleBex.DataContracts
{
    public interface IRewardMultiplierInfo
    {
        /// <summary>
        /// Multiplier is a float and pairs with the Xp threshold noted below.
        /// </summary>
        float Multiplier { get; }
        long Xp { get; } // Xp of player required to get current multiplier
    }
}
