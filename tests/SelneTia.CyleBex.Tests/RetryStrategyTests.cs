/*
 * Checks the reconnect strategies: how long each escalation strategy waits before retry n, and
 * whether each retry-count strategy allows another attempt.
 */
using System;
using System.Linq;
using SelneTia.CyleBex.Infrastructure.Reconnect;
using Xunit;

namespace SelneTia.CyleBex.Tests
{
    public class RetryStrategyTests
    {
        [Fact]
        public void StrategiesDecideRetriesAndBackoff()
        {
            // Retry 0 waits nothing; for n ≥ 1 the wait is 1.5 × 2^(n−1) seconds (1.5, 3, 6, 12),
            // and it stays at 12 from n = 4 on.
            var exponential = new ExponentialEscalationStrategy(1.5, 4);
            Assert.Equal(new[] { 0, 1.5, 3, 6, 12, 12 },
                         Enumerable.Range(0, 6).Select(n => exponential.TimeForRetry(n).TotalSeconds));
            // The uniform strategy returns the same wait for any retry number, here 7 s at retry
            // 9.
            Assert.Equal(TimeSpan.FromSeconds(7), new UniformEscalationStrategy(TimeSpan.FromSeconds(7)).TimeForRetry(9));

            var max = new MaxRetriesStrategy(3);
            // The limit is inclusive: with 3, retry 3 is allowed and retry 4 is not.
            Assert.True(max.ShouldRetry(3));
            Assert.False(max.ShouldRetry(4));
            Assert.True(new InfiniteRetriesStrategy().ShouldRetry(int.MaxValue));
            Assert.False(new NoRetriesStrategy().ShouldRetry(0));
        }
    }
}
