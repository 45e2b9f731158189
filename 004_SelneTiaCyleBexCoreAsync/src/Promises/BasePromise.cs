/*
 * Keeps the handler lists and the settled state behind one lock, and gives derived classes Resolve
 * plus the OnResolved, OnFailed, OnProgress and OnFinally helpers for attaching handlers. Each
 * settling path marks the promise settled under the lock and takes its handler list and the
 * finally list. It runs them after releasing the lock, resolve or fail handlers first and finally
 * handlers last. Abort finishes through ReportFail, so an aborted promise fails with an
 * OperationCanceledException.
 */
using System;
using System.Collections.Generic;

namespace SelneTia.CyleBex.Core.Promises
{
    /// <summary>
    /// The settling rules every promise shares: the first settle wins, a settled promise keeps its
    /// outcome for handlers attached later, and handlers run synchronously outside the lock. The
    /// optional action given to the constructor runs when the promise is aborted.
    /// </summary>
    public abstract class BasePromise : IBasePromise
    {
        private readonly Action _onAbort;
        private readonly object _lock = new object();
        /// <summary>
        /// Each list collects handlers only until the promise settles; Settle then sets them to
        /// null, which is why every add below checks _settled first.
        /// </summary>
        private List<Action> _resolved = new List<Action>();
        private List<Action<Exception>> _failed = new List<Action<Exception>>();
        private List<Action<float>> _progress = new List<Action<float>>();
        private List<Action> _finally = new List<Action>();
        /// <summary>
        /// Turns true once, under _lock, and is never cleared; Resolved and Aborted are never
        /// cleared either.
        /// </summary>
        private bool _settled;
        /// <summary>
        /// Kept so that a Fail handler attached after the failure still receives the same
        /// exception.
        /// </summary>
        private Exception _error;

        protected BasePromise(Action onAbort)
        {
            _onAbort = onAbort;
        }

        public bool Resolved { get; private set; }
        public bool Aborted { get; private set; }

        public void ReportProgress(float progress)
        {
            Action<float>[] handlers;
            lock (_lock)
            {
                if (_settled)
                    return;
                // Copied under the lock so a handler attached meanwhile cannot disturb the loop;
                // progress reported after settling is dropped.
                handlers = _progress.ToArray();
            }
            foreach (var handler in handlers)
                handler(progress);
        }

        /// <summary>
        /// Stores the value through setValue and runs the resolve and finally handlers; ignored
        /// once settled or aborted.
        /// </summary>
        private protected void Resolve(Action setValue)
        {
            List<Action> resolved, done;
            lock (_lock)
            {
                // Aborted is checked besides _settled because Abort marks the promise before its
                // ReportFail settles it, so a resolve arriving in between loses to the
                // cancellation.
                if (_settled || Aborted)
                    return;
                setValue();
                Resolved = true;
                resolved = _resolved;
                done = Settle();
            }
            foreach (var handler in resolved)
                handler();
            foreach (var handler in done)
                handler();
        }

        public void ReportFail(Exception error)
        {
            List<Action<Exception>> failed;
            List<Action> done;
            lock (_lock)
            {
                // Only _settled is checked, not Aborted, because Abort itself ends by calling this
                // method.
                if (_settled)
                    return;
                _error = error;
                failed = _failed;
                done = Settle();
            }
            foreach (var handler in failed)
                handler(error);
            foreach (var handler in done)
                handler();
        }

        /// <summary>
        /// Marks a pending promise aborted, calls OnAbort, then fails it so that Fail and Finally
        /// handlers run; ignored once settled or aborted.
        /// </summary>
        public void Abort(string message, Exception innerException)
        {
            lock (_lock)
            {
                if (_settled || Aborted)
                    return;
                Aborted = true;
            }
            OnAbort(message, innerException);
            ReportFail(new OperationCanceledException(message, innerException));
        }

        protected virtual void OnAbort(string message, Exception innerException)
        {
            if (_onAbort != null)
                _onAbort();
        }

        private protected void OnResolved(Action handler)
        {
            lock (_lock)
            {
                if (!_settled)
                {
                    _resolved.Add(handler);
                    return;
                }
            }
            // Settled already, and Resolved no longer changes, so it is read outside the lock:
            // Then attached after Dispatch runs at once, but after a failure it is dropped.
            if (Resolved)
                handler();
        }

        private protected void OnFailed(Action<Exception> handler)
        {
            lock (_lock)
            {
                if (!_settled)
                {
                    _failed.Add(handler);
                    return;
                }
            }
            // A failure handler attached after a successful resolve never runs.
            if (!Resolved)
                handler(_error);
        }

        private protected void OnProgress(Action<float> handler)
        {
            lock (_lock)
            {
                // A progress handler attached after settling is dropped, as no further progress is
                // reported.
                if (!_settled)
                    _progress.Add(handler);
            }
        }

        private protected void OnFinally(Action handler)
        {
            lock (_lock)
            {
                if (!_settled)
                {
                    _finally.Add(handler);
                    return;
                }
            }
            // Already settled either way, so the finally handler runs at once on the attaching
            // thread.
            handler();
        }

        private List<Action> Settle()
        {
            // Called only with _lock held; returning the finally list lets the caller run it after
            // the lock is released.
            var done = _finally;
            _settled = true;
            _resolved = null;
            _failed = null;
            _progress = null;
            _finally = null;
            return done;
        }
    }
}
