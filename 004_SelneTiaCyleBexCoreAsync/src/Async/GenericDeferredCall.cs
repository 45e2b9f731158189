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
            return new Repeater(time, action, executeOnMainThread).Call;
        }

        private sealed class Repeater
        {
            private readonly Action _action;

            public Repeater(TimeSpan time, Action action, bool executeOnMainThread)
            {
                _action = action;
                // Held while the call is created, so a first run that comes at once waits for Call.
                lock (this)
                {
                    Call = new SystemDeferredCall(time, Run, executeOnMainThread);
                }
            }

            public SystemDeferredCall Call { get; private set; }

            private void Run()
            {
                _action();
                lock (this)
                {
                    if (!Call.IsAborted)
                    {
                        Call.Reset();
                    }
                }
            }
        }
    }
}
