/*
 * Read-only query surface over a store of bonuses, looked up either by a BonusType value or by a
 * generic bonus type, with a parameterless BonusDataUpdated event.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Bonuses.v2
{
    public interface IBonusStoreReader
    {
        TBonus GetBonusWithType<TBonus>() where TBonus : class, IBonus;
        IBonus GetBonus(BonusType type);
        IEnumerable<TBonus> EnumerateBonusWithType<TBonus>() where TBonus : class, IBonus;
        TBonus GetClaimedBonusWithType<TBonus>() where TBonus : class, IBonus;
        bool HasBonusOfType<TBonus>() where TBonus : class, IBonus;
        /// <summary>
        /// The constraint admits only types that are both IScheduledBonus and IBonus, so readiness
        /// can be asked only of scheduled bonuses.
        /// </summary>
        bool IsBonusReady<TBonus>() where TBonus : class, IScheduledBonus, IBonus;
        bool IsBonusClaimed<TBonus>() where TBonus : class, IBonus;
        event Action BonusDataUpdated;
    }
}
