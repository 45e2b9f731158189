using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.Bonuses.v2.Impl;

namespace SelneTia.CyleBex.Domain.Bonuses.v2
{
    /// <summary>
    /// This extension class provides methods to get and set the balance of a League cash cashback bonus.
    /// </summary>
    public static class CashbackBonusExtensions
    {
        /// <summary>
        /// Returns the league cash balance.
        /// </summary>
        /// <param name="bonus">The League Cash Cashback Bonus</param>
        /// <returns>The League Cash Cashback Bonus Balance</returns>
        public static long GetBalance(this ICashbackBonus bonus)
        {
            // Only the store's wrapper keeps a separate balance; any other implementation reports
            // its server Amount.
            CashbackBonus cashback = bonus as CashbackBonus;
            return cashback != null ? cashback.Balance : bonus.Amount;
        }

        /// <summary>
        /// Sets the balance on the League Cash Bonus
        /// </summary>
        /// <param name="bonus">The League Cash Bonus</param>
        /// <param name="balance">The Balance to set on the bonus</param>
        public static void SetBalance(this ICashbackBonus bonus, long balance)
        {
            // Silently does nothing for bonuses that are not the store's wrapper, so GetBalance
            // keeps returning Amount for those.
            CashbackBonus cashback = bonus as CashbackBonus;
            if (cashback != null)
            {
                cashback.Balance = balance;
            }
        }

        /// <summary>
        /// returns true if the League Cash Balance is greater than the MinCollectValue
        /// </summary>
        public static bool GetCanCollect(this ICashbackBonus bonus)
        {
            // Uses GetBalance, so it also works for bonuses that were never wrapped. Equal to the
            // minimum is not enough.
            return bonus.GetBalance() > bonus.MinCollectValue;
        }
    }
}
