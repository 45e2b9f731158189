/*
 * Exposes the loyalty data held by one LoyaltyStore that it creates itself, both for writing and
 * for reading. Each update method, property and event forwards straight to that store, so the
 * manager keeps no state of its own beyond the reference, and event handlers attach directly to
 * the store.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.Loyalty.Impl;

namespace SelneTia.CyleBex.Domain.Loyalty
{
    public class LoyaltyManager : ILoyaltyStoreWriter, ILoyaltyStoreReader
	{
        public LoyaltyManager()
	    {
            _loyaltyStore = new LoyaltyStore();
	    }

        /// <summary>
        /// Returns the store itself as the reader, so callers who read through it see the same data
        /// that this manager's own properties return.
        /// </summary>
        public ILoyaltyStoreReader LoyaltyStoreReader { get { return _loyaltyStore; } }

        public void UpdateLoyaltyLevel(IPlayer player)
        {
            // Only the player's level position and point count reach the store; nothing else on
            // the player is read.
            _loyaltyStore.UpdateLoyaltyLevel(player.LoyaltyLevelPosition, player.LoyaltyPoints);
        }

        public void UpdateLoyaltyMetaData(ILoyaltyConfiguration loyaltyConfiguration, IEnumerable<ILoyaltyLevel> loyaltyLevel, IEnumerable<ILoyaltyBonus> loyaltyBonus)
        {
            _loyaltyStore.UpdateLoyaltyMetaData(loyaltyConfiguration, loyaltyLevel, loyaltyBonus);
        }

        public bool IsEnabled { get { return _loyaltyStore.IsEnabled; } }

        public ILoyaltyProgress UserLevel { get { return _loyaltyStore.UserLevel; } }

        public IEnumerable<ILoyaltyLevel> Levels { get { return _loyaltyStore.Levels; } }

        public IEnumerable<ILoyaltyBonus> BonusTable { get { return _loyaltyStore.BonusTable; } }

        public event Action<ILoyaltyProgress> LoyaltyLevelUpdated
        {
            add { _loyaltyStore.LoyaltyLevelUpdated += value; }

            remove { _loyaltyStore.LoyaltyLevelUpdated -= value; }
        }

        public event Action LoyaltyMetaDataUpdated
        {
            add { _loyaltyStore.LoyaltyMetaDataUpdated += value; }

            remove { _loyaltyStore.LoyaltyMetaDataUpdated -= value; }
        }

        private LoyaltyStore _loyaltyStore;
	}
}
