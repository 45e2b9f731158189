using System;

namespace SelneTia.CyleBex.Core.Async
{
    public static class GenericDeferredCall
    {
        /// <summary>
        /// Runs the action after the delay; with repeat it is re-armed after each run until aborted.
        /// </summary>
        public static IDeferredCall Execute(TimeSpan time, Action action, bool repeat, bool executeOnMainThread)
        {
            if (!repeat)
            {
                return new SystemDeferredCall(time, action, executeOnMainThread);
            }
            return new Repeater(time, action, executeOnMainThread);
        }

        /// <summary>
        /// Keeps its own abort flag, because the inner call counts as complete while the action runs
        /// and an Abort made then, by the action itself or by another thread, would be lost.
        /// </summary>
        private sealed class Repeater : IDeferredCall
        {
            private readonly Action _action;
            private readonly SystemDeferredCall _call;
            private bool _aborted;

            public Repeater(TimeSpan time, Action action, bool executeOnMainThread)
            {
                _action = action;
                // Held while the call is created, so a first run that comes at once waits for it.
                lock (this)
                {
                    _call = new SystemDeferredCall(time, Run, executeOnMainThread);
                }
            }

            public bool IsAborted
            {
                get { return _aborted; }
            }

            public bool IsComplete
            {
                get { return _call.IsComplete; }
            }

            public void Reset()
            {
                lock (this)
                {
                    _aborted = false;
                    _call.Reset();
                }
            }

            public void Abort()
            {
                lock (this)
                {
                    _aborted = true;
                    _call.Abort();
                }
            }

            private void Run()
            {
                _action();
                lock (this)
                {
                    if (!_aborted)
                    {
                        _call.Reset();
                    }
                }
            }
        }
    }
}
