/*
 * A promise that dispatches once a counter of outstanding items falls back to zero. Add raises the
 * counter and Release lowers it. When Release reaches zero outside a Begin/End pair, it schedules
 * a zero-delay SystemDeferredCall, and that call dispatches only if the counter is still zero.
 * Begin holds one extra count so that Releases cannot finish the batch while items are still being
 * added, and End gives that count back.
 */
using System;
using SelneTia.CyleBex.Core;
using SelneTia.CyleBex.Core.Async;
using SelneTia.CyleBex.Core.Promises;

namespace SelneTia.CyleBex.Infrastructure.Utility
{
    public class CoroutineBatch : Promise
    {
        private bool _isTransacted;
        private int _counter;
        private SystemDeferredCall _callback;

        public CoroutineBatch() : base(null)
        {
        }

        public void Add()
        {
            if (Resolved)
            {
                throw new System.InvalidOperationException("Already resolved");
            }
            _counter++;
        }

        public void Release()
        {
            _counter--;
            if (_counter == 0 && !_isTransacted)
            {
                _callback = new SystemDeferredCall(TimeSpan.Zero, () =>
                {
                    // This is checked again because an Add may run between scheduling and this
                    // call. In that case dispatch waits until a later Release brings the counter
                    // back to zero.
                    if (_counter == 0)
                    {
                        base.Dispatch();
                    }
                }, true);
            }
        }

        public void Begin()
        {
            if (_isTransacted)
            {
                throw new InvalidOperationException("Double call");
            }
            // The extra count keeps the counter above zero during the transaction, even if every
            // added item is released inside it.
            Add();
            _isTransacted = true;
        }

        public void End()
        {
            if (!_isTransacted)
            {
                throw new InvalidOperationException("Not in transaction");
            }
            // The flag is cleared before Release so that Release can schedule the dispatch when
            // this was the last outstanding count.
            _isTransacted = false;
            Release();
        }
    }
}
