/*
 * Keeps a user's pending jackpot wins in one list per win type, each list in the order the wins
 * were added, so index 0 is always the oldest. AddWins appends and raises WinsUpdated once per
 * call, and ConsumeWin raises it only when a win was really removed. Readers are keyed by the
 * requested interface: IInGameProgressiveJackpotWin covers the Sap, Wap and Fixed lists together,
 * while IJackpotSingleWin and IJackpotMultiTierWin are mapped through BoltOnsTypeMap to the Single
 * and Multi lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Jackpots.v2.Impl
{
    internal class JackpotWinCollection : IJackpotWinCollection
    {
        /// <summary>
        /// A type's list is created on its first win and is never removed, so a list can exist but
        /// be empty after every win in it has been consumed.
        /// </summary>
        private readonly IDictionary<JackpotWinType, IList<IJackpotWin>> _wins = new Dictionary<JackpotWinType, IList<IJackpotWin>>();

        public event Action WinsUpdated;

        public void AddWins(IEnumerable<IJackpotWin> wins)
        {
            foreach (var win in wins)
            {
                if (!_wins.ContainsKey(win.Type))
                {
                    _wins[win.Type] = new List<IJackpotWin>();
                }

                _wins[win.Type].Add(win);
            }

            // WinsUpdated is raised even when wins is empty, because the check does not depend on
            // how many wins were added.
            if (WinsUpdated != null)
            {
                WinsUpdated();
            }
        }

        /// <summary>
        /// Removes by the list's equality check on the win instance and raises WinsUpdated; a win
        /// whose type has no list, or that is not in the list, is ignored without error.
        /// </summary>
        public void ConsumeWin<T>(T win) where T : IJackpotWin
        {
            if (_wins.ContainsKey(win.Type) && _wins[win.Type].Remove(win) && WinsUpdated != null)
            {
                WinsUpdated();
            }
        }

        /// <summary>
        /// Each win goes through ConsumeWin, so subscribers get one WinsUpdated per removed win,
        /// not one per call.
        /// </summary>
        public void ConsumeWins<T>(IEnumerable<T> wins) where T : IJackpotWin
        {
            foreach (var win in wins)
            {
                ConsumeWin(win);
            }
        }

        public ICollection<T> GetJackpotWins<T>() where T : IJackpotWin
        {
            if (IsInGameType<T>())
            {
                // The three in-game lists are merged in the dictionary's enumeration order, which
                // the code does not fix. The result is a new list, so changing it does not change
                // the collection. Cast throws if a stored win does not implement T.
                return _wins.Where(arg => arg.Key == JackpotWinType.Sap || arg.Key == JackpotWinType.Wap || arg.Key == JackpotWinType.Fixed)
                            .SelectMany(arg => arg.Value)
                            .Cast<T>()
                            .ToList();
            }

            // For a T that is neither the in-game interface nor one of the two mapped interfaces,
            // this dictionary lookup throws KeyNotFoundException.
            var boltonType = BoltOnsTypeMap[typeof(T)];
            var winList = _wins.ContainsKey(boltonType) ? _wins[boltonType].Cast<T>().ToList() : null;
            return winList ?? new List<T>();
        }

        public bool HasWins<T>() where T : IJackpotWin
        {
            if (IsInGameType<T>())
            {
                // Count is checked as well as the key, because a list stays in the dictionary
                // after its last win is consumed.
                return _wins.ContainsKey(JackpotWinType.Sap) && _wins[JackpotWinType.Sap].Count > 0 ||
                       _wins.ContainsKey(JackpotWinType.Wap) && _wins[JackpotWinType.Wap].Count > 0 ||
                       _wins.ContainsKey(JackpotWinType.Fixed) && _wins[JackpotWinType.Fixed].Count > 0;
            }

            var boltonType = BoltOnsTypeMap[typeof(T)];
            return _wins.ContainsKey(boltonType) && _wins[boltonType].Count > 0;
        }

        private bool TryGetWinOfType(JackpotWinType type, out IJackpotWin win)
        {
            win = null;

            if (!_wins.ContainsKey(type) || _wins[type].Count <= 0) return false;

            // Returns the first element, which is the earliest win added for that type.
            win = _wins[type][0];
            return true;
        }

        /// <summary>
        /// The current win is the oldest pending one. For in-game wins the types are checked in
        /// order Sap, Wap, Fixed, so a Sap win hides Wap and Fixed wins until it is
        /// consumed.
        /// </summary>
        public bool TryGetCurrentWin<T>(out T win) where T : IJackpotWin
        {
            win = default(T);
            IJackpotWin foundWin;

            if (IsInGameType<T>())
            {
                var found = TryGetWinOfType(JackpotWinType.Sap, out foundWin) || TryGetWinOfType(JackpotWinType.Wap, out foundWin) ||
                            TryGetWinOfType(JackpotWinType.Fixed, out foundWin);
                // When nothing is found foundWin is null and the cast yields default(T).
                win = (T)foundWin;
                return found;
            }

            // Bolt-on wins have no priority between types: only the one list mapped from T is
            // read.
            var boltonType = BoltOnsTypeMap[typeof(T)];
            var isAvailable = TryGetWinOfType(boltonType, out foundWin);
            win = (T)foundWin;
            return isAvailable;
        }

        private static bool IsInGameType<T>() where T : IJackpotWin
        {
            return (typeof(T) == typeof(IInGameProgressiveJackpotWin));
        }

        /// <summary>
        /// Keys are compared by exact type, so a type that only derives from one of these
        /// interfaces is not found.
        /// </summary>
        private static readonly IDictionary<Type, JackpotWinType> BoltOnsTypeMap = new Dictionary<Type, JackpotWinType>
            {{typeof(IJackpotSingleWin), JackpotWinType.Single}, {typeof(IJackpotMultiTierWin), JackpotWinType.Multi}};
    }
}
