/*
 * Loyalty bonus cell kinds; implicit numbering makes Unknown the default.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public enum LoyaltyBonusCellType
    {
        Unknown,
        X,
        Tick,
        Star,
        Percent,
        String
    }
}
