/*
 * Loyalty contracts: a read side exposes whether loyalty is enabled, the user's progress, the
 * level and bonus tables, and change events. A write side feeds player data and configuration in,
 * and because it extends the reader, one writer instance can be handed out wherever only reads are
 * wanted.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Loyalty
{
	public interface ILoyaltyProgress
	{
		int LoyaltyLevelPosition { get; }
		long LoyaltyPoints { get; }
		ILoyaltyLevel LoyaltyLevel { get; }
		bool HasLevelledUp { get; }
		float PercentComplete { get; }
	}
	
	public interface ILoyaltyStoreReader
	{
		bool IsEnabled { get; }
		ILoyaltyProgress UserLevel { get; }

		IEnumerable<ILoyaltyLevel> Levels { get; }
		IEnumerable<ILoyaltyBonus> BonusTable { get; }

		event Action<ILoyaltyProgress> LoyaltyLevelUpdated;
		event Action LoyaltyMetaDataUpdated;
	}

	public interface ILoyaltyStoreWriter : ILoyaltyStoreReader
	{
		void UpdateLoyaltyLevel(IPlayer player);

		void UpdateLoyaltyMetaData(ILoyaltyConfiguration loyaltyConfiguration, IEnumerable<ILoyaltyLevel> loyaltyLevel, IEnumerable<ILoyaltyBonus> loyaltyBonus);
	}
}
