/*
 * Tests CoroutineBatch against a TestScheduler installed through Factory.Initialise, so a batch
 * resolves only when the test pumps. _resolutions counts how often the Then callback runs, which
 * shows the batch resolves exactly once.
 */
using System;
using SelneTia.CyleBex.Infrastructure.Utility;
using Xunit;

namespace SelneTia.CyleBex.Tests
{
    public class CoroutineBatchTests
    {
        private static readonly TimeSpan Patience = TimeSpan.FromSeconds(5);
        private readonly TestScheduler _scheduler = new TestScheduler();
        private readonly CoroutineBatch _batch = new CoroutineBatch();
        private int _resolutions;

        public CoroutineBatchTests()
        {
            Infrastructure.Factory.Initialise(_scheduler);
            // xUnit builds a new instance for each test, so every test gets a fresh batch with
            // exactly one callback.
            _batch.Then(() => _resolutions++);
        }

        [Fact]
        public void BatchResolvesOnceEveryJobIsReleasedAfterTheTransaction()
        {
            _batch.Begin();
            _batch.Add();
            _batch.Add();
            _batch.Release();
            _batch.Release();
            // Inside Begin/End, releasing every job still leaves the batch pending for the whole
            // 100 ms of pumping.
            Assert.False(_scheduler.PumpUntil(() => _batch.Resolved, TimeSpan.FromMilliseconds(100)));

            _batch.End();
            Assert.True(_scheduler.PumpUntil(() => _batch.Resolved, Patience));
            Assert.Equal(1, _resolutions);
            // Once the batch has resolved, adding a job is refused.
            Assert.Throws<InvalidOperationException>(() => _batch.Add());
        }

        [Fact]
        public void AddBeforeTheDeferredDispatchKeepsTheBatchPending()
        {
            // The count drops to zero here, but the second Add comes before any pump, so the
            // deferred resolution must not fire.
            _batch.Add();
            _batch.Release();
            _batch.Add();
            Assert.False(_scheduler.PumpUntil(() => _batch.Resolved, TimeSpan.FromMilliseconds(100)));

            _batch.Release();
            Assert.True(_scheduler.PumpUntil(() => _batch.Resolved, Patience));
        }

        [Fact]
        public void UnbalancedTransactionsThrow()
        {
            // End without Begin, and a nested Begin, are both rejected.
            Assert.Throws<InvalidOperationException>(() => _batch.End());
            _batch.Begin();
            Assert.Throws<InvalidOperationException>(() => _batch.Begin());
        }
    }
}
