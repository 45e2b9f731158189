/*
 * Tracks one progression meter locally. It copies the accumulated value from each server update,
 * counts it up on matching triggers, and times expiry from the remaining seconds. The three
 * callbacks passed in stay fixed for the meter's life. Update replaces the inner data and restarts
 * the expiry timer, Release cancels the timer, and Increment calls the full callback when the
 * target is reached.
 */
using System;
using SelneTia.CyleBex.Core.Async;
using SelneTia.CyleBex.Core.Logging;
using SelneTia.CyleBex.DataContracts;

// ReSharper disable CheckNamespace
namespace SelneTia.CyleBex.Domain.ProgressionMeter.Impl
{
    internal class Meter
    {
        public Meter(IProgressionMeter meter, Action onComplete, Action onFull, Action onExpired, IExpirationTimerFactory timerFactory = null)
        {
            OnComplete = onComplete;
            OnFull = onFull;
            OnExpired = onExpired;
            TimerFactory = timerFactory;

            Update(meter);
        }

        private readonly Action OnComplete;
        private readonly Action OnExpired;
        private readonly Action OnFull;

        private DateTime _lastUpdate;
        private DateTime _expirationDate;
        private IDeferredCall _expirationTimer;

        public long AccumulatedValue { get; private set; }

        public double Progress
        {
            // Gives the fraction of the target reached; for example, 30 of 120 gives 0.25. Because
            // this is double division, a zero target gives infinity or NaN instead of throwing.
            get { return (double)AccumulatedValue / Inner.TargetValue; }
        }

        public IProgressionMeter Inner { get; private set; }

        public TimeSpan TimeRemaining
        {
            get
            {
                var now = DateTime.UtcNow;
                // Counts down from the local time of the last update plus the server's remaining
                // seconds, and is clamped at zero once that time has passed.
                return now >= _expirationDate ? TimeSpan.Zero : _expirationDate - now;
            }
        }

        public IExpirationTimerFactory TimerFactory { get; private set; }

        public void Update(IProgressionMeter update)
        {
            if (Inner != null && update.Id != Inner.Id)
            {
                Log.Warn(this, "Unable to update current meter as Id has changed");
                throw new ArgumentException(string.Format("Expected meter id {0}, but meter id update is {1}", Inner.Id, update.Id));
            }

            Release();

            _lastUpdate = DateTime.UtcNow;
            _expirationDate = _lastUpdate.AddSeconds(update.TimeRemaining);

            AccumulatedValue = update.AccumulatedTargetValue;

            // Captured before Inner is replaced so that a status change can be detected.
            // OnComplete fires only on a move from InProgress to Complete, not for a meter first
            // seen as already complete.
            var previousStatus = Inner != null ? Inner.Status : ProgressionMeterStatus.Unknown;
            Inner = update;

            if (Inner.Status == ProgressionMeterStatus.Complete)
            {
                if (OnComplete != null && previousStatus == ProgressionMeterStatus.InProgress)
                {
                    OnComplete();
                }
            }
            else if (TimerFactory != null && update.TimeRemaining > 0)
            {
                // No timer is started for a complete meter, when there is no factory, or when zero
                // or negative seconds remain.
                _expirationTimer = TimerFactory.Create(TimeSpan.FromSeconds(update.TimeRemaining), OnExpired);
            }
        }

        /// <summary>
        /// Cancels the expiration timer, so its deadline cannot fire OnExpired. Runs on each update
        /// and when the Manager lets the meter go.
        /// </summary>
        public void Release()
        {
            if (_expirationTimer != null)
            {
                _expirationTimer.Abort();
            }
        }

        public void Increment(TargetTrigger trigger, long value)
        {
            if (trigger == Inner.TargetTrigger)
            {
                // Clamped at the target. At 90 of 100, adding 25 gives 100 and calls OnFull. A
                // later matching increment leaves the value at 100 and calls OnFull again.
                AccumulatedValue = Math.Min(AccumulatedValue + value, Inner.TargetValue);
                if (AccumulatedValue == Inner.TargetValue && OnFull != null)
                {
                    OnFull();
                }
            }
        }
    }
}
