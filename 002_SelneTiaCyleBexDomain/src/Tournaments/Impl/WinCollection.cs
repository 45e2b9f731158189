/*
 * Keeps a set of tournament wins in which no two share a TournamentWinId. Newly added wins are
 * announced through WinsAdded, and consumed wins are removed without any event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelneTia.CyleBex.DataContracts.Tournaments;

namespace SelneTia.CyleBex.Domain.Tournaments.Impl
{
    internal class WinCollection : IWinCollection
    {
        /// <summary>
        /// Identity is the TournamentWinId. A null win equals nothing, not even another null, and
        /// hashes to 0.
        /// </summary>
        private class WinComparer : EqualityComparer<ITournamentWin>
        {
            public override bool Equals(ITournamentWin x, ITournamentWin y)
            {
                if (x == null || y == null)
                    return false;

                if (ReferenceEquals(x, y))
                    return true;

                return x.TournamentWinId == y.TournamentWinId;
            }

            public override int GetHashCode(ITournamentWin obj)
            {
                return obj != null
                    ? obj.TournamentWinId
                    : 0;
            }
        }

        private readonly ICollection<ITournamentWin> _winCache =
            new HashSet<ITournamentWin>(new WinComparer());

        public IEnumerator<ITournamentWin> GetEnumerator()
        {
            return _winCache.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private bool AddWin(ITournamentWin win)
        {
            if (win == null) return false;

            var isNew = !_winCache.Contains(win);

            if (isNew)
                _winCache.Add(win);

            return isNew;
        }

        public bool TryAddWin(ITournamentWin win)
        {
            var added = AddWin(win);

            if (added)
                WinsAdded?.Invoke(new[] {win});

            return added;
        }

        public void AddWins(IEnumerable<ITournamentWin> wins)
        {
            // ToList runs the AddWin filter, which changes the cache, exactly once per win, so the
            // event carries only wins new to the cache. A later win in the same batch with an id
            // already seen is dropped.
            var addedWins = wins.Where(AddWin).ToList();

            if (addedWins.Any())
                WinsAdded?.Invoke(addedWins);
        }

        /// <summary>
        /// Removal matches by TournamentWinId, so any instance with the same id consumes the cached
        /// one.
        /// </summary>
        public bool TryConsumeWin(ITournamentWin win)
        {
            return _winCache.Remove(win);
        }

        public void ConsumeWins(IEnumerable<ITournamentWin> wins)
        {
            foreach (var win in wins)
                TryConsumeWin(win);
        }

        public event Action<IEnumerable<ITournamentWin>> WinsAdded;
    }
}
