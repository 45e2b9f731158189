using System;
using System.Collections.Generic;
using System.Threading;

namespace SelneTia.CyleBex.Core.Async
{
    /// <summary>
    /// A deferred call armed by a system timer as soon as it is created. Callers may drop the
    /// handle, so every armed call is kept referenced until its timer fires or it is disposed.
    /// </summary>
    public class SystemDeferredCall : BaseDeferredCall
    {
        private static readonly HashSet<SystemDeferredCall> Armed = new HashSet<SystemDeferredCall>();

        private Timer _timer;
        private int _generation;

        public SystemDeferredCall(TimeSpan delay, Action action, bool executeOnMainThread)
            : base(delay, action, executeOnMainThread)
        {
            Arm(delay);
        }

        public override void Reset(TimeSpan timeout)
        {
            base.Reset(timeout);
            Arm(timeout);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            lock (Armed)
            {
                Disarm();
            }
        }

        private void Arm(TimeSpan delay)
        {
            lock (Armed)
            {
                Disarm();
                // The generation tells a superseded timer that fires late to do nothing.
                _timer = new Timer(OnTimer, ++_generation, delay, Timeout.InfiniteTimeSpan);
                Armed.Add(this);
            }
        }

        private void Disarm()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
            Armed.Remove(this);
        }

        private void OnTimer(object generation)
        {
            lock (Armed)
            {
                if ((int)generation != _generation || _timer == null)
                    return;
                Disarm();
            }
            OnTimeout();
        }
    }
}
