/*
 * Runs a stored action when a subclass calls OnTimeout, optionally handing it to a shared
 * scheduler so it runs on the main thread. The abort and completion flags block execution, and the
 * base Reset clears them so the call can fire again. Initialise must set the scheduler before any
 * main-thread instance is constructed.
 */
using System;

namespace SelneTia.CyleBex.Core.Async
{
    public abstract class BaseDeferredCall : IDeferredCall, IDisposable
    {
        /// <summary>
        /// Static, so one scheduler serves every instance; the constructor throws if main-thread
        /// execution is requested while it is null.
        /// </summary>
        protected static IScheduler Scheduler;
        protected readonly TimeSpan BaseTimeout;

        private readonly bool _executeOnMainThread;
        private readonly Action _func;

        protected BaseDeferredCall(TimeSpan baseTimeout,Action action, bool executeOnMainThread)
        {
            if (Scheduler == null && executeOnMainThread)
            {
                throw new ApplicationException("Scheduler Not Initialized");
            }

            BaseTimeout = baseTimeout;
            _func = action;
            _executeOnMainThread = executeOnMainThread;
        }

        public static void Initialise(IScheduler scheduler)
        {
            Scheduler = scheduler;
        }

        public virtual void Reset(TimeSpan timeout)
        {
            IsAborted = false;
            IsComplete = false;
        }
        
        protected void OnTimeout()
        {
            if (IsAborted || IsComplete)
                return;

            if (_executeOnMainThread && !Scheduler.IsMainThread)
            {
                // Execute rechecks the flags because Abort may run between submission and the
                // scheduled run.
                Scheduler.SubmitAction(Execute);
            }
            else
            {
                Execute();
            }
        }

        private void Execute()
        {
            if (IsAborted || IsComplete)
                return;
            // Set before invoking, so a reentrant OnTimeout skips.
            IsComplete = true;
            _func();
        }

        #region IDeferredCall
        public bool IsAborted { get; private set; }
        public bool IsComplete { get; private set; }

        public void Reset()
        {
            Reset(BaseTimeout);
        }

        public void Abort()
        {
            // Abort after completion is ignored, leaving IsAborted false.
            if (IsComplete)
                return;
            if (!IsAborted)
            {
                IsAborted = true;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Abort();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
