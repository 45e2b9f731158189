/*
 * Holds at most one bonus per BonusType and answers lookups by type or by CLR interface. Incoming
 * bonuses pass through Decorations, which wraps cashback and reward bonuses in wrappers built on
 * Bonus<T>, so later vault updates can replace prize values in place. Update merges and then
 * raises BonusDataUpdated, Populate clears first, and the vault overload edits stored wrappers
 * without raising the event.
 */
using SelneTia.CyleBex.Core.Assertions;
using SelneTia.CyleBex.DataContracts;
using System;
using System.Collections.Generic;

namespace SelneTia.CyleBex.Domain.Bonuses.v2.Impl
{
    /// <summary>
    /// Base for the wrappers: every IBonus member reads straight through to the wrapped bonus, and
    /// subclasses add their own state on top.
    /// </summary>
    internal abstract class Bonus<T> : IBonus where T : IBonus
    {
        protected T _bonus;

        public Bonus(T bonus)
        {
            _bonus = bonus;   
        }

        public long Amount
        {
            get { return _bonus.Amount; }
        }

        public string BannerText
        {
            get { return _bonus.BannerText; }
        }

        public string DisplayName
        {
            get { return _bonus.DisplayName; }
        }

        public int Id
        {
            get { return _bonus.Id; }
        }

        public bool IsCollected
        {
            get { return _bonus.IsCollected; }
        }

        public IEnumerable<ILoyaltyMultiplier> LoyaltyMultipliers
        {
            get { return _bonus.LoyaltyMultipliers; }
        }

        public string NotificationProfile
        {
            get { return _bonus.NotificationProfile; }
        }

        public string NotificationRef
        {
            get { return _bonus.NotificationRef; }
        }

        public string NotificationText
        {
            get { return _bonus.NotificationText; }
        }

        public string NotificationTitle
        {
            get { return _bonus.NotificationTitle; }
        }

        public BonusType Type
        {
            get { return _bonus.Type; }
        }

        public string TypeString
        {
            get { return _bonus.TypeString; }
        }
    }

    internal class BonusStore : IBonusStoreReader
    {
        /// <summary>
        /// Keyed by BonusType, so a newer bonus of the same type replaces the stored one.
        /// </summary>
        private readonly IDictionary<BonusType, IBonus> _bonuses = new Dictionary<BonusType, IBonus>();

        public event Action BonusDataUpdated;

        /// <summary>
        /// Returns the first stored value castable to TBonus, or null if none is. When several
        /// match, which one wins depends on the dictionary's enumeration order.
        /// </summary>
        public TBonus GetBonusWithType<TBonus>() where TBonus : class, IBonus
        {
            foreach (var kvp in _bonuses)
            {
                var tBonus = kvp.Value as TBonus;
                if (tBonus != null)
                    return tBonus;
            }
            return null;
        }

        /// <summary>
        /// Lazy iterator over the live dictionary; changing the store while a caller is still
        /// enumerating makes the Dictionary enumerator throw.
        /// </summary>
        public IEnumerable<TBonus> EnumerateBonusWithType<TBonus>() where TBonus : class, IBonus
        {
            foreach (var kvp in _bonuses)
            {
                var tBonus = kvp.Value as TBonus;
                if (tBonus != null)
                    yield return tBonus;
            }
        }

        /// <summary>
        /// A stored but uncollected bonus yields null, the same as a missing one.
        /// </summary>
        public TBonus GetClaimedBonusWithType<TBonus>() where TBonus : class, IBonus
        {
            var bonus = GetBonusWithType<TBonus>();
            return (bonus != null && bonus.IsCollected) ? bonus : null;
        }

        public bool HasBonusOfType<TBonus>() where TBonus : class, IBonus
        {
            return GetBonusWithType<TBonus>() != null;
        }

        public bool IsBonusClaimed<TBonus>() where TBonus : class, IBonus
        {
            return (GetClaimedBonusWithType<TBonus>() != null);
        }

        public bool IsBonusReady<TBonus>() where TBonus : class, IScheduledBonus, IBonus
        {
            var bonus = GetBonusWithType<TBonus>();
            return bonus != null && bonus.GetIsReady();
        }

        /// <summary>
        /// Bonuses are applied in order, so with two entries of the same Type the later one is
        /// kept. The event fires once after the loop, even for an empty sequence.
        /// </summary>
        public void Update(IEnumerable<IBonus> bonuses)
        {
            Assert.IsNotNull(bonuses);

            foreach (var bonus in bonuses)
            {
                // The previously stored bonus of this type is passed along so the cashback factory
                // can carry over its loyalty multipliers.
                _bonuses[bonus.Type] = Decorations.Apply(bonus, _bonuses.ContainsKey(bonus.Type) ? _bonuses[bonus.Type] : null);
            }

            // The handler is read into a local so the null check and the call use the same
            // delegate.
            var changeEvent = BonusDataUpdated;
            if (changeEvent != null)
                changeEvent();
        }

        /// <summary>
        /// A null sequence is ignored, and no BonusDataUpdated event is raised here. Each vault is
        /// offered to every stored reward wrapper, and a wrapper changes only a prize whose Id
        /// matches.
        /// </summary>
        public void Update(IEnumerable<IVaultInstance> vaultInstances)
        {
            if (vaultInstances == null)
                return;

            foreach (IBonus bonus in _bonuses.Values)
            {
                IMutableRewardBonus rewardBonus = bonus as IMutableRewardBonus;
                if (rewardBonus != null)
                {
                    foreach (IVaultInstance vaultInstance in vaultInstances)
                    {
                        rewardBonus.TryUpdateVaultPrize(vaultInstance);
                    }
                }
            }
        }

        /// <summary>
        /// Clearing first means types missing from the new set disappear, and no existing bonus is
        /// passed to the cashback factory.
        /// </summary>
        public void Populate(IEnumerable<IBonus> bonuses)
        {
            _bonuses.Clear();
            Update(bonuses);
        }

        public IBonus GetBonus(BonusType type)
        {
            return _bonuses.ContainsKey(type) ? _bonuses[type] : null;
        }

        private static class Decorations
        {
            /// <summary>
            /// Maps an interface to a factory taking the incoming bonus and the previously stored
            /// one.
            /// </summary>
            private static IDictionary<Type, Func<IBonus, IBonus, IBonus>> Factories;

            static Decorations()
            {
                Factories = new Dictionary<Type, Func<IBonus, IBonus, IBonus>>();
                // Example: an update whose cashback has null LoyaltyMultipliers, replacing one
                // that had two, keeps those two on the new wrapper.
                Factories[typeof(ICashbackBonus)] = (bonus, existing) =>
                {
                    var cashbackBonus = new CashbackBonus(bonus as ICashbackBonus);
                    if (existing != null && cashbackBonus.LoyaltyMultipliers == null && existing.LoyaltyMultipliers != null)
                    {
                        cashbackBonus.LoyaltyMultipliers = existing.LoyaltyMultipliers;
                    }
                    return cashbackBonus;
                };
                Factories[typeof(IInstantRewardBonus)] = (bonus, existing) => new InstantRewardBonus(bonus as IInstantRewardBonus);
                Factories[typeof(ITurboRewardBonus)] = (bonus, existing) => new TurboRewardBonus(bonus as ITurboRewardBonus);
                Factories[typeof(IDailyRewardBonus)] = (bonus, existing) => new DailyRewardBonus(bonus as IDailyRewardBonus);
            }

            /// <summary>
            /// Uses the first factory whose interface the bonus implements, in dictionary
            /// enumeration order; a bonus matching none is stored unchanged.
            /// </summary>
            public static IBonus Apply(IBonus bonus, IBonus existing = null)
            {
                foreach (var kvp in Factories)
                {
                    if (kvp.Key.IsInstanceOfType(bonus))
                        return kvp.Value(bonus, existing);
                }

                return bonus;
            }
        }
    }
}
