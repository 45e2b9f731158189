/*
 * Gives a payout tier's total prize as the sum of its fixed and variable parts; for example, 500
 * and 250 give 750.
 */
using SelneTia.CyleBex.Core.Assertions;
using SelneTia.CyleBex.DataContracts.Tournaments;

namespace SelneTia.CyleBex.Domain.Tournaments.Extensions
{
    public static class PayoutTierExtensions
    {
        public static long GetTotalPrize(this IPayoutTier payout)
        {
            return payout.FixedPrize + payout.VariablePrize;
        }
    }
}
