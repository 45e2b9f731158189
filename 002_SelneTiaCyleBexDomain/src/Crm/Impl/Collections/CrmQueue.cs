/*
 * Shows CRM items one at a time in their sorted order. Add inserts an item by comparison, trims
 * the queue to the limit and tries to show. Show makes the first due item with listeners current;
 * otherwise it reschedules itself for the nearest scheduled delivery time. Removing the current
 * item starts an interval wait, after which ShowAfterDelay clears the timing flag and shows the
 * next item. Expired items are purged before each pick and before trimming.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.Domain.Crm.Impl.Items;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.Domain.Crm.Impl.Collections
{
    internal class CrmQueue : ICrmCollection
    {
        private readonly int _limit;
        private readonly TimeSpan _interval;
        private readonly List<CrmItem> _queue;
        private readonly ICrmDeferredCall _deferredCall;

        private CrmItem _current;
        private bool _isTiming;
        private bool _isEnabled;

        public CrmQueue(int limit, int interval, bool isEnabled, ICrmDeferredCall deferredCall)
        {
            if (limit <= 0)
                throw new ArgumentException("Crm queue limit should be greater than zero.");
            if (interval < 0)
                throw new ArgumentException("Crm queue interval time should not be less than zero.");

            _limit = limit;
            _interval = TimeSpan.FromSeconds(interval);
            _isEnabled = isEnabled;
            _deferredCall = deferredCall;

            _queue = new List<CrmItem>();
        }

        public void Add(CrmItem item)
        {
            Log.Debug(this, "Queueing crm, offer ID: {0}", item.Crm.OfferId);
            // When no equal item exists, BinarySearch returns the complement of the insertion
            // point: for example, -2 for slot 1, so ~position inserts in order. This requires that
            // no equal item is already queued, because a match gives a non-negative index whose
            // complement Insert rejects.
            var position = _queue.BinarySearch(item);
            _queue.Insert(~position, item);

            Limit();
            Show();
        }

        private void Show()
        {
            HasSuspendedItems = false;

            if (_current != null || _isTiming || _queue.Count == 0)
                return;

            var currentTime = DateTime.UtcNow;
            RemoveExpired(currentTime);

            var noListeners = false;
            var closestTimeToScheduledDelivery = TimeSpan.MaxValue;

            foreach (var item in _queue)
            {
                if (currentTime < item.ScheduledDeliveryTime)
                {
                    var difference = item.ScheduledDeliveryTime - currentTime;
                    if (closestTimeToScheduledDelivery > difference)
                    {
                        closestTimeToScheduledDelivery = difference;
                    }
                    continue;
                }

                // The first due item with listeners ends the scan and is shown if enabled; later
                // due items wait for its removal and the interval that follows.
                if (item.HasListeners)
                {
                    if (_isEnabled)
                    {
                        _current = item;
                        item.Show();
                    }
                    else
                    {
                        HasSuspendedItems = true;
                    }

                    return;
                }

                // A due item without listeners is skipped, so a lower-sorted item with listeners
                // can still be shown.
                noListeners = true;
            }

            HasSuspendedItems = noListeners;

            // Show, not ShowAfterDelay: this call must not end a pending interval wait.
            if (closestTimeToScheduledDelivery < TimeSpan.MaxValue)
            {
                // Each pass that finds a not-yet-due item schedules a callback; extra callbacks do
                // no harm, because Show returns early while an item is current or an interval
                // runs.
                _deferredCall.Execute(closestTimeToScheduledDelivery, Show);
            }
        }

        private void ScheduleShow(TimeSpan delay)
        {
            _deferredCall.Execute(delay, ShowAfterDelay);
        }

        private void ShowAfterDelay()
        {
            _isTiming = false;
            Show();
        }

        public void Suspend(CrmItem item)
        {
            HasSuspendedItems = true;
            // The current item is released only while disabled; it stays queued, so enabling runs
            // Show, which can pick it again.
            if (!_isEnabled && item == _current)
            {
                _current = null;
            }
        }

        public void CheckItemsWithoutListeners()
        {
            Show();
        }

        public void Remove(CrmItem item)
        {
            // Removing any item other than the current one is ignored, and that item stays queued.
            if (item != _current)
                return;

            _queue.Remove(item);
            _current = null;

            Start();
        }

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
                if (_isEnabled)
                {
                    Show();
                }
            }
        }

        private void Limit()
        {
            var count = _queue.Count;
            if (count <= _limit)
                return;

            // Expired items are purged before trimming, so they do not push live items out. The
            // count is above the limit, which is at least 1, so index 0 exists.
            RemoveExpired(DateTime.UtcNow);

            count = _queue.Count;
            if (count > _limit)
            {
                // Example: with limit 3 and 5 items left, indexes 0 to 2 are kept and the last 2
                // are dropped.
                _queue.RemoveRange(_limit, count - _limit);
            }
        }

        private void RemoveExpired(DateTime currentTime)
        {
            // The item on display is never expired here, wherever an item sorted before it has put
            // it. This reads index 0, so the queue must not be empty.
            var index = _current == _queue[0] ? 1 : 0;
            var offset = index;

            for (; index < _queue.Count; index++)
            {
                if (_queue[index] != _current && currentTime > _queue[index].DeliveryDeadline)
                {
                    _queue[index].Expire();
                }
                else
                {
                    // Compacts in place, with offset as the next write slot. Example: [current A,
                    // expired B, C] starts at index 1, skips B, copies C into slot 1 and trims to
                    // [A, C].
                    _queue[offset++] = _queue[index];
                }
            }

            if (offset < _queue.Count)
            {
                _queue.RemoveRange(offset, _queue.Count - offset);
            }
        }

        private void Start()
        {
            if (_isTiming)
                return;

            // Set before scheduling, so further Removes during the wait do not start a second
            // interval.
            _isTiming = true;
            ScheduleShow(_interval);
        }

        public bool HasSuspendedItems { get; private set; }
    }
}
