using SelneTia.CyleBex.DataContracts;
using System.Collections.Generic;

namespace SelneTia.CyleBex.Domain.Bonuses.v2.Impl
{
    /// <summary>
    /// Keeps a Balance that can be changed locally, starting from the server Amount, so it can
    /// differ from the wrapped data.
    /// </summary>
    internal class CashbackBonus : Bonus<ICashbackBonus>, ICashbackBonus
    {
        public CashbackBonus(ICashbackBonus bonus) : base(bonus)
        {
            Balance = bonus.Amount;
            // Copied here so the store can fill in earlier multipliers when a refresh arrives
            // without them.
            LoyaltyMultipliers = bonus.LoyaltyMultipliers;
        }

        public IEnumerable<ILoyaltyMultiplier> LoyaltyMultipliers { get; set; }

        public long MinCollectValue
        {
            get { return _bonus.MinCollectValue; }
        }

        public long MaxCollectValue
        {
            get { return _bonus.MaxCollectValue; }
        }

        /// <summary>
        /// returns true if the League Cash Balance is greater than the MinCollectValue
        /// </summary>
        public bool CanCollect
        {
            // Strictly greater: a balance equal to MinCollectValue cannot be collected.
            get { return Balance > MinCollectValue; }
        }
        /// <summary>
        /// returns the League Cash Balance
        /// </summary>
        public long Balance { get; set; }
    }
}
