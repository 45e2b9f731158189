/*
 * Tracks one tournament's lifecycle state from the latest server data, using server-adjusted time
 * and timers that recheck the state at each time boundary. Update stores the data and pushes its
 * groups into the GroupCollection, which supplies payout tiers, eligibility and the top pot. It
 * then cancels earlier timers, schedules one for each future boundary and recomputes the state at
 * once. State changes, data updates, group updates and game assignment changes are announced
 * through events. Equality depends on the template id alone.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.Core.Async;
using SelneTia.CyleBex.Core.Time;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.DataContracts.Tournaments;

namespace SelneTia.CyleBex.Domain.Tournaments.Impl
{
    internal class Tournament : ITournamentWritable, ITournament, IDisposable, IEquatable<ITournament>
    {
        private readonly ITime _time;

        private readonly IDictionary<int, IGameConfiguration> _assignedGames =
            new Dictionary<int, IGameConfiguration>();

        private readonly GroupCollection _groups = new GroupCollection();
        private ITournamentTemplate _template;

        private readonly IDeferredCallFactory _deferredCallFactory;

        /// <summary>
        /// Null until the first Update. Every Until* and run-time property reads it, so they need
        /// Update to have run first.
        /// </summary>
        private ITournamentData _tournamentData;

        /// <summary>
        /// Added to local time so countdowns follow the server clock; it is set through
        /// UpdateServerTimeOffset.
        /// </summary>
        private TimeSpan _serverTimeOffset;

        private IDeferredCall _startDeferredCall, _endDeferredCall, _graceDeferredCall, _nextStartDeferredCall;
        private TournamentState _state;

        public Tournament(ITime time, ITournamentTemplate template, IDeferredCallFactory deferredCallFactory)
        {
            #region Parameter Validation

            if (time == null) throw new ArgumentNullException("time");
            if (template == null) throw new ArgumentNullException("template");
            if (deferredCallFactory == null) throw new ArgumentNullException("deferredCallFactory");

            #endregion

            _time = time;
            _template = template;
            _deferredCallFactory = deferredCallFactory;
        }

        #region Events

        public event Action<IGameConfiguration> GameRemoved;
        public event Action<IGameConfiguration> GameAdded;

        public event Action<TournamentState> StateChanged;
        public event Action Updated;

        public event Action<IEnumerable<IGroup>> GroupsUpdated;

        #endregion

        #region ITournament Members

        public IEnumerable<IGameConfiguration> AssignedGames
        {
            get { return _assignedGames.Values; }
        }

        public IEnumerable<IGroup> ActiveGroups
        {
            get { return _groups; }
        }

        public IEnumerable<IPayoutTier> UserPayoutTiers
        {
            get { return _groups.UserPayoutTiers; }
        }

        public long HighestPotAmount
        {
            get { return _groups.HighestPotAmount; }
        }

        public bool UserEligibleForPayout
        {
            get { return _groups.UserEligibleForPayout; }
        }


        public ContributionType Contribution
        {
            get { return _template.Contribution; }
        }

        public bool HasQualified { get; private set; }

        private DateTime Now
        {
            get { return _time.Now + _serverTimeOffset; }
        }

        public TimeSpan UntilStart
        {
            get { return _tournamentData.StartTime - Now; }
        }

        public TimeSpan UntilEnd
        {
            get { return _tournamentData.EndTime - Now; }
        }

        public TimeSpan UntilGracePeriodEnd
        {
            get { return _tournamentData.GracePeriodEnd - Now; }
        }

        public TimeSpan? UntilNextStart
        {
            get { return _tournamentData.NextStartTime - Now; }
        }

        public TimeSpan TotalRunTime
        {
            get { return _tournamentData.EndTime - _tournamentData.StartTime; }
        }

        public TimeSpan CurrentRunTime
        {
            get { return -UntilStart; }
        }

        /// <summary>
        /// Fraction of the run that has passed: start 10:00, end 12:00 and now 10:30 give 0.25. It
        /// is negative before the start and above 1 after the end. With a zero total run time the
        /// float division gives infinity or NaN rather than throwing.
        /// </summary>
        public float RunTimePercentage
        {
            get { return (float) CurrentRunTime.Ticks/TotalRunTime.Ticks; }
        }

        public TournamentState State
        {
            get { return _state; }
            // Raises StateChanged only when the value actually changes, so repeated refreshes
            // raise no event.
            private set
            {
                if (_state == value)
                    return;

                _state = value;

                if (StateChanged != null)
                    StateChanged(value);
            }
        }
        
        /// <summary>
        /// Timers are cancelled first so that a pending RefreshState cannot move the state away
        /// from Disqualified.
        /// </summary>
        public void Disqualify()
        {
            TeardownStateEvents();
            HasQualified = false;
            State = TournamentState.Disqualified;
        }

        public int TemplateId
        {
            get { return _template.TemplateId; }
        }

        public void Update(ITournamentData update)
        {
            if (update == null)
                return;

            // Any data update counts as qualification and undoes an earlier Disqualify.
            HasQualified = true;
            _tournamentData = update;

            UpdateGroups(_tournamentData.Groups);

            // Timers from the previous data are cancelled before new ones are scheduled, so old
            // boundaries don't fire. RefreshState then sets the state at once instead of waiting
            // for a timer.
            TeardownStateEvents();
            ScheduleStateChangeEvents();
            RefreshState();

            if (Updated != null)
                Updated();
        }

        private void ScheduleStateChangeEvents()
        {
            // Only boundaries still in the future get a timer. Each timer just calls RefreshState,
            // which works out the new state from the clock.
            if (UntilStart > TimeSpan.Zero)
            {
                _startDeferredCall = _deferredCallFactory.Execute(
                    UntilStart, RefreshState, false, true);
            }

            if (UntilEnd > TimeSpan.Zero)
            {
                _endDeferredCall = _deferredCallFactory.Execute(
                    UntilEnd, RefreshState, false, true);
            }

            if (UntilGracePeriodEnd > TimeSpan.Zero)
            {
                _graceDeferredCall = _deferredCallFactory.Execute(
                    UntilGracePeriodEnd, RefreshState, false, true);
            }

            if (UntilNextStart != null && UntilNextStart > TimeSpan.Zero)
            {
                _nextStartDeferredCall = _deferredCallFactory.Execute(
                    UntilNextStart.Value, RefreshState, false, true);
            }
        }

        /// <summary>
        /// Checks boundaries in time order and picks the first one not yet passed: before the start
        /// it is Pending, before the end Running, and before the grace end Grace. Once all of these
        /// have passed, a next start already reached gives Limbo, a future next start gives
        /// Pending, and no next start gives Completed. For example, with the end and grace end
        /// passed and the next start one hour away, the state is Pending.
        /// </summary>
        private void RefreshState()
        {
            if (UntilStart > TimeSpan.Zero)
            {
                State = TournamentState.Pending;
                return;
            }

            if (UntilEnd > TimeSpan.Zero)
            {
                State = TournamentState.Running;
                return;
            }

            if (UntilGracePeriodEnd > TimeSpan.Zero)
            {
                State = TournamentState.Grace;
                return;
            }

            if (UntilNextStart != null && UntilNextStart <= TimeSpan.Zero)
            {
                State = TournamentState.Limbo;
                return;
            }

            State = _tournamentData.NextStartTime != null
                ? TournamentState.Pending
                : TournamentState.Completed;
        }

        private void TeardownStateEvents()
        {
            if (_startDeferredCall != null)
                _startDeferredCall.Abort();

            if (_endDeferredCall != null)
                _endDeferredCall.Abort();

            if (_graceDeferredCall != null)
                _graceDeferredCall.Abort();

            if (_nextStartDeferredCall != null)
                _nextStartDeferredCall.Abort();
        }

        #endregion

        #region ITournamentWritable Members

        /// <summary>
        /// Only changes later reads of Now; timers already scheduled keep their delays until the
        /// next Update.
        /// </summary>
        public void UpdateServerTimeOffset(TimeSpan offset)
        {
            _serverTimeOffset = offset;
        }

        public void UpdateTemplate(ITournamentTemplate template)
        {
            _template = template;
        }

        public void UpdateGroups(IEnumerable<IGroup> groups)
        {
            // GroupsUpdated fires only when the collection accepted the groups, so a null list is
            // ignored without any event.
            if (_groups.TryUpdateGroups(groups))
            {
                if (GroupsUpdated != null)
                    GroupsUpdated(groups);
            }
        }

        public void AssignToGame(IGameConfiguration game)
        {
            // Assigning a known game id again replaces the stored configuration, but GameAdded is
            // raised only for an id not seen before.
            var existing = _assignedGames.ContainsKey(game.GameId);

            _assignedGames[game.GameId] = game;

            if (!existing && GameAdded != null)
                GameAdded(game);
        }

        public void RemoveFromGame(int gameId)
        {
            if (!_assignedGames.ContainsKey(gameId))
                return;

            var game = _assignedGames[gameId];
            _assignedGames.Remove(gameId);

            if (GameRemoved != null)
                GameRemoved(game);
        }

        #endregion

        #region Implementation of IEquatable<ITournament>

        public bool Equals(ITournament tournament)
        {
            // Only writable tournaments can be equal, and then only by template id.
            var other = tournament as ITournamentWritable;

            return other != null && other.TemplateId == TemplateId;
        }

        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
            TeardownStateEvents();
        }

        #endregion
    }
}
