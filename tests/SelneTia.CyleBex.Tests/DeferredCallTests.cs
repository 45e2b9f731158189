/*
 * Tests the deferred call types by pumping a TestScheduler by hand and checking how many times an
 * action ran. The tests sleep past a call's delay and pump again to show that calls do not run
 * extra times. They also cover the aborted and complete flags, Reset and the error thrown when no
 * scheduler is installed.
 */
using System;
using System.Threading;
using SelneTia.CyleBex.Core.Async;
using SelneTia.CyleBex.Infrastructure.Utility;
using Xunit;

// BaseDeferredCall keeps its scheduler in a static field that every test here sets.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelneTia.CyleBex.Tests
{
    public class DeferredCallTests
    {
        private static readonly TimeSpan Patience = TimeSpan.FromSeconds(5);
        private readonly TestScheduler _scheduler = new TestScheduler();
        /// <summary>
        /// Counts runs of the action under test; it is per instance, so each test starts at zero.
        /// </summary>
        private int _runs;

        public DeferredCallTests()
        {
            // Every test installs its own scheduler in the static slot before creating calls.
            Infrastructure.Factory.Initialise(_scheduler);
        }

        [Fact]
        public void StaticDeferredCallRunsOnceWhenTheHostPumpsAfterTheDelay()
        {
            var ranOnMain = false;
            StaticDeferredCall.Execute(TimeSpan.FromMilliseconds(50), () =>
            {
                _runs++;
                ranOnMain = _scheduler.IsMainThread;
            });

            // Nothing is due yet because the 50 ms delay has not passed, so the first pump runs no
            // actions.
            Assert.Equal(0, _scheduler.Pump());
            Assert.True(_scheduler.PumpUntil(() => _runs == 1, Patience));
            // Sleeping two delays' worth and pumping again shows the call does not run a second
            // time.
            Thread.Sleep(100);
            _scheduler.Pump();
            Assert.Equal(1, _runs);
            // IsMainThread is true only inside Pump, so this shows the action ran from the pump on
            // the test thread.
            Assert.True(ranOnMain);
        }

        [Fact]
        public void AbortBeforeTheDelayStopsTheCall()
        {
            var call = new SystemDeferredCall(TimeSpan.FromMilliseconds(50), () => _runs++, true);
            call.Abort();

            // 150 ms is three times the delay, ample time for the call to have fired if Abort had
            // not stopped it.
            Thread.Sleep(150);
            _scheduler.Pump();
            Assert.Equal(0, _runs);
            Assert.True(call.IsAborted);
            // Aborted and complete are separate states: an aborted call never reports completion.
            Assert.False(call.IsComplete);
        }

        [Fact]
        public void ResetRearmsACompletedCall()
        {
            var call = new SystemDeferredCall(TimeSpan.FromMilliseconds(20), () => _runs++, true);
            Assert.True(_scheduler.PumpUntil(() => _runs == 1, Patience));
            Assert.True(call.IsComplete);

            // Reset clears completion and schedules the same action again, which takes the run
            // count to 2.
            call.Reset();
            Assert.False(call.IsComplete);
            Assert.True(_scheduler.PumpUntil(() => _runs == 2, Patience));
        }

        [Fact]
        public void RepeatingCallRunsAgainUntilAborted()
        {
            // With a 10 ms delay, three runs need only about 30 ms, well inside the 5 s limit.
            var call = GenericDeferredCall.Execute(TimeSpan.FromMilliseconds(10), () => _runs++, true, true);
            Assert.True(_scheduler.PumpUntil(() => _runs >= 3, Patience));

            call.Abort();
            // After Abort the count is captured, and ten more intervals of sleeping and pumping
            // must leave it unchanged.
            var runs = _runs;
            Thread.Sleep(100);
            _scheduler.Pump();
            Assert.Equal(runs, _runs);
        }

        [Fact]
        public void RepeatingCallStopsWhenItsOwnActionAborts()
        {
            // Declaring call before assigning it lets the lambda capture it; the action only runs
            // after Execute has returned, so call is set by then.
            IDeferredCall call = null;
            call = GenericDeferredCall.Execute(TimeSpan.FromMilliseconds(20), () =>
            {
                if (++_runs == 2)
                    call.Abort();
            }, true, true);
            Assert.True(_scheduler.PumpUntil(() => _runs == 2, Patience));

            Thread.Sleep(150);
            _scheduler.Pump();
            Assert.Equal(2, _runs);
            Assert.True(call.IsAborted);
        }

        [Fact]
        public void MainThreadCallWithoutSchedulerThrows()
        {
            // Clearing the scheduler makes a main-thread call impossible, and Execute is expected
            // to throw ApplicationException.
            Infrastructure.Factory.Initialise(null);
            try
            {
                Assert.Throws<ApplicationException>(() => StaticDeferredCall.Execute(TimeSpan.Zero, () => _runs++));
            }
            finally
            {
                // The scheduler slot is static, so it is restored even if the assertion fails.
                Infrastructure.Factory.Initialise(_scheduler);
            }
        }
    }
}
