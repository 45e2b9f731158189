namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Float multiplier value tied to one loyalty level id.
    /// </summary>
    public interface ILoyaltyMultiplier
    {
        int LoyaltyLevelId { get; }
        float Value { get; }
    }
}
