/*
 * Wraps a reward bonus so its prize list can change after it is stored. The constructor copies the
 * prizes into a private list, and TryUpdateVaultPrize replaces a matching vault prize in that list
 * with a VaultPrize carrying the new value. Every other member reads through to the wrapped bonus.
 */
using SelneTia.CyleBex.DataContracts;
using System;
using System.Collections.Generic;

namespace SelneTia.CyleBex.Domain.Bonuses.v2.Impl
{
    // Wrapper class for rewards bonuses that allows us to store mutable vault amount with bonus
    internal abstract class RewardBonus<TBonus> : Bonus<TBonus>, IMutableRewardBonus 
        where TBonus : IRewardBonus
    {
        /// <summary>
        /// Owned copy of the wrapped prizes; entries are replaced here, not in the source
        /// collection.
        /// </summary>
        private IList<ICoinRewardPrizeValue> _prizes;

        public RewardBonus(TBonus bonus) : base(bonus)
        {
            // The setter builds a new List, so a null Prizes on the wrapped bonus makes
            // construction throw.
            Prizes = _bonus.Prizes;
        }

        public IEnumerable<ICoinRewardPrizeValue> CollectedPrizes
        {
            get
            {
                return _bonus.CollectedPrizes;
            }
        }

        public IEnumerable<ICoinRewardPrizeValue> Prizes
        {
            get
            {
                return _prizes;
            }
            private set 
            {
                _prizes = new List<ICoinRewardPrizeValue>(value);
            }
        }

        public int RecurrenceInterval
        {
            get
            {
                return _bonus.RecurrenceInterval;
            }
        }

        public int? TimeLeft
        {
            get
            {
                return _bonus.TimeLeft;
            }
        }

        public DateTime ReceivedAt
        {
            get
            {
                return _bonus.ReceivedAt;
            }
        }

        public DateTime ExpirationDate
        {
            get
            {
                return _bonus.ExpirationDate;
            }
        }

        /// <summary>
        /// Immutable replacement prize: it takes the new Value and the current UTC time as
        /// ReceivedAt, and copies every other field from the prize it replaces.
        /// </summary>
        class VaultPrize : IVaultRewardPrizeValue
        {
            public VaultPrize(IVaultRewardPrizeValue oldPrize, long newValue)
            {
                ReceivedAt = DateTime.UtcNow;
                Value = newValue;

                Id = oldPrize.Id;
                IncrementPerMinuteMin = oldPrize.IncrementPerMinuteMin;
                MaxBalance = oldPrize.MaxBalance;
                MultipliedValue = oldPrize.MultipliedValue;
                Type = oldPrize.Type;
                ShowWinPopup = oldPrize.ShowWinPopup;
            }

            public int Id { get; private set; }
            public long IncrementPerMinuteMin { get; private set; }
            public long MaxBalance { get; private set; }
            public long MultipliedValue { get; private set; }
            public DateTime ReceivedAt { get; private set; }
            public RewardPrizeType Type { get; private set; }
            public bool ShowWinPopup { get; private set; }
            public long Value { get; private set; }
        }

        /// <summary>
        /// Only the first vault prize with the vault's Id is replaced. Example: prizes [coin Id 1,
        /// vault Id 7] and a vault with Id 7 and Value 500 leave the coin untouched, swap in a
        /// VaultPrize of 500 and return true; no match returns false.
        /// </summary>
        public bool TryUpdateVaultPrize(IVaultInstance vault)
        {
            for (int i = 0; i < _prizes.Count; i++)
            {
                IVaultRewardPrizeValue vaultPrize = _prizes[i] as IVaultRewardPrizeValue;
                if (vaultPrize != null && vaultPrize.Id == vault.Id)
                {
                    _prizes[i] = new VaultPrize(vaultPrize, vault.Value);
                    return true;
                }
            }

            return false;
        }
    }
}
