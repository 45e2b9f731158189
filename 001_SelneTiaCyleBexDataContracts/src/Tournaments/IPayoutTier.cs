/*
 * Payout tier with its name, user count, and fixed and variable prize parts.
 */
namespace SelneTia.CyleBex.DataContracts.Tournaments
{
    public interface IPayoutTier
    {
        int Tier { get; }
        string TierName { get; }
        int UsersCount { get; }
        long FixedPrize { get; }
        long VariablePrize { get; }
    }
}
