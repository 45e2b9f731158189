/*
 * Holds at most one active Meter and replaces it when an update brings a different meter id;
 * same-id updates and increments are forwarded to the active meter. This class's events are handed
 * to each new Meter as callbacks. A private Full handler records when the meter has filled, so
 * that the meter's later removal or replacement raises Completed. Rewards are registered into one
 * collection, which is exposed as Rewards.
 */
using System;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.ProgressionMeter.Impl;

namespace SelneTia.CyleBex.Domain.ProgressionMeter
{
    public class Manager : IMeterWriter, IMeterReader
    {
        private readonly RewardCollection _rewards = new RewardCollection();
        private readonly IExpirationTimerFactory TimerFactory;

        public Manager(IExpirationTimerFactory timerFactory)
        {
            TimerFactory = timerFactory;

            // This subscription also keeps Full non-null, so every Meter receives a working full
            // callback.
            Full += () => { _meterFull = true; };
        }

        private bool _meterFull;
        private IProgressionMeter _previousMetadata;
        private Meter _activeMeter;

        public IProgressionMeter Metadata { get { return _activeMeter != null ? _activeMeter.Inner : null; } }

        public TimeSpan TimeLeft { get { return _activeMeter != null ? _activeMeter.TimeRemaining : TimeSpan.Zero; } }

        public double Progress { get { return _activeMeter != null ? _activeMeter.Progress : 0; } }

        public IRewardsProvider Rewards { get { return _rewards; } }

        public long CurrentValue { get { return _activeMeter != null ? _activeMeter.AccumulatedValue : 0; } }

        public event Action Completed;

        public event Action Expired;

        public event Action Full;

        public event Action<IProgressionMeter> New;

        public event Action<IProgressionMeter> Disabled;

        public void Increment(TargetTrigger trigger, long value)
        {
            if (_activeMeter == null)
            {
                Core.Logging.Log.Info(this, "Attempting to increment when there is not an active meter.");
                return;
            }

            _activeMeter.Increment(trigger, value);
        }

        public void Update(IProgressionMeter meter)
        {
            // The full flag is captured before the first two branches below clear it.
            var wasFull = _meterFull;
            _previousMetadata = Metadata;

            if (meter == null)
            {
                if (_activeMeter != null) _activeMeter.Release();
                _activeMeter = null;
                _meterFull = false;

                // A meter that filled before it disappeared counts as completed. Otherwise,
                // listeners are told that the previous meter was disabled.
                if (Completed != null && wasFull) Completed();
                else if (Disabled != null && _previousMetadata != null) Disabled(_previousMetadata);
            }
            else if (_activeMeter == null || _activeMeter.Inner.Id != meter.Id)
            {
                if (_activeMeter != null) _activeMeter.Release();
                // Completed, Full and Expired are passed as their current delegates, so handlers
                // added later reach only meters created after that point.
                _activeMeter = new Meter(meter, Completed, Full, Expired, TimerFactory);
                _meterFull = false;

                if (Completed != null && wasFull) Completed();
                // New receives the metadata of the meter just activated.
                if (New != null) New(Metadata);
                // A meter that is already complete when it arrives raises Completed here, because
                // Meter itself calls it only on a status change.
                if (Metadata.Status == ProgressionMeterStatus.Complete && Completed != null) Completed();
            }
            else
            {
                _activeMeter.Update(meter);
            }
        }

        public void Update(IProgressionMeterReward reward)
        {
            _rewards.Register(reward);
        }
    }
}
