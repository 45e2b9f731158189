/*
 * Exposes one privately owned BonusStore through the reader and writer interfaces, forwarding
 * every call and event subscription to it unchanged. Writers fill the store with Populate, which
 * replaces all content, or with Update, which merges by bonus type. Vault updates only adjust
 * prizes of bonuses already stored. Readers query by BonusType or by CLR interface and can
 * subscribe to BonusDataUpdated, which fires after bonus updates.
 */
using SelneTia.CyleBex.Core.Assertions;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.Bonuses.v2.Impl;
using System;
using System.Collections.Generic;

namespace SelneTia.CyleBex.Domain.Bonuses.v2
{
    public class BonusManager : IBonusStoreWriter, IBonusStoreReader
    {
        /// <summary>
        /// Created with the manager and never replaced, so every reader and writer using this
        /// manager sees the same data.
        /// </summary>
        private readonly BonusStore _bonusStore = new BonusStore();
        public void UpdateStore(IEnumerable<IBonus> bonuses)
        {
            _bonusStore.Update(bonuses);
        }

        public void UpdateStore(IEnumerable<IVaultInstance> vaultInstances)
        {
            _bonusStore.Update(vaultInstances);
        }

        public void PopulateStore(IEnumerable<IBonus> bonuses)
        {
            _bonusStore.Populate(bonuses);
        }

        public TBonus GetBonusWithType<TBonus>() where TBonus : class, IBonus
        {
            return _bonusStore.GetBonusWithType<TBonus>();
        }

        public IBonus GetBonus(BonusType type)
        {
            return _bonusStore.GetBonus(type);
        }

        public IEnumerable<TBonus> EnumerateBonusWithType<TBonus>() where TBonus : class, IBonus
        {
            return _bonusStore.EnumerateBonusWithType<TBonus>();
        }

        public TBonus GetClaimedBonusWithType<TBonus>() where TBonus : class, IBonus
        {
            return _bonusStore.GetClaimedBonusWithType<TBonus>();
        }

        public bool HasBonusOfType<TBonus>() where TBonus : class, IBonus
        {
            return _bonusStore.HasBonusOfType<TBonus>();
        }

        public bool IsBonusReady<TBonus>() where TBonus : class, IScheduledBonus, IBonus
        {
            return _bonusStore.IsBonusReady<TBonus>();
        }

        public bool IsBonusClaimed<TBonus>() where TBonus : class, IBonus
        {
            return _bonusStore.IsBonusClaimed<TBonus>();
        }

        /// <summary>
        /// Subscriptions are stored on the inner store, which is the object that raises the event.
        /// </summary>
        public event Action BonusDataUpdated
        {
            add { _bonusStore.BonusDataUpdated += value; }
            remove { _bonusStore.BonusDataUpdated -= value; }
        }
    }
}
