/*
 * State of one tier by position: the starting fund, value, qualified flag and name.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IJackpotTierStatus
    {
        int Position { get; }
        long StartingFund { get; }
        long Value { get; }
        bool IsQualified { get; }
        string TierName { get; }
    }
}
