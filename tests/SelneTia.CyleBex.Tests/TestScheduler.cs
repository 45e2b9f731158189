using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using SelneTia.CyleBex.Core.Async;

namespace SelneTia.CyleBex.Tests
{
    /// <summary>
    /// Stands in for the host's main loop (IScheduler is the host's): submitted actions wait until a
    /// test pumps them, and only the pumping thread counts as the main thread.
    /// </summary>
    public sealed class TestScheduler : IScheduler
    {
        [ThreadStatic]
        private static bool _pumping;
        private readonly Queue<Action> _actions = new Queue<Action>();

        public bool IsMainThread
        {
            get { return _pumping; }
        }

        public void SubmitAction(Action action)
        {
            lock (_actions)
            {
                _actions.Enqueue(action);
            }
        }

        /// <summary>Runs every action queued so far; returns how many ran.</summary>
        public int Pump()
        {
            var ran = 0;
            _pumping = true;
            try
            {
                while (true)
                {
                    Action action;
                    lock (_actions)
                    {
                        if (_actions.Count == 0)
                            return ran;
                        action = _actions.Dequeue();
                    }
                    action();
                    ran++;
                }
            }
            finally
            {
                _pumping = false;
            }
        }

        /// <summary>Pumps until the condition holds or the timeout passes; returns the condition.</summary>
        public bool PumpUntil(Func<bool> condition, TimeSpan timeout)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed > timeout)
                    return false;
                Pump();
                Thread.Sleep(5);
            }
            return true;
        }
    }
}
