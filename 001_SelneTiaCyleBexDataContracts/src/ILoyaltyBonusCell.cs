namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Cell of a loyalty bonus: level id, string value and cell type.
    /// </summary>
    public interface ILoyaltyBonusCell
    {
        int LoyaltyLevelId { get; }
        string Value { get; }
        LoyaltyBonusCellType Type { get; }
    }
}
