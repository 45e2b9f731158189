/*
 * Jackpot display kinds with explicit values; the zero default is Unknown.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public enum JackpotDisplayType
    {
        Unknown = 0,
        Normal = 1,
        Wap = 2,
        Sap = 3,
        Super = 4,
        MultiTier = 5,
        MysteryGift = 6
    }
}
