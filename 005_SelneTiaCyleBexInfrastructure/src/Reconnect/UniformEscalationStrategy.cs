/*
 * Returns the period given at construction for every retry count, so the delay never grows.
 */
using System;

namespace SelneTia.CyleBex.Infrastructure.Reconnect
{
    public class UniformEscalationStrategy : IEscalationStrategy
    {
        private TimeSpan _period;

        public UniformEscalationStrategy(TimeSpan period)
        {
            _period = period;
        }

        public TimeSpan TimeForRetry(int numRetries)
        {
            return _period;
        }
    }
}
