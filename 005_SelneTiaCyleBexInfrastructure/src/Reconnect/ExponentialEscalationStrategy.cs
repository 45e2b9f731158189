/*
 * Gives a retry delay that doubles with each retry, starting at the base time in seconds and
 * growing no further once the retry count passes the clamp.
 */
using System;

namespace SelneTia.CyleBex.Infrastructure.Reconnect
{
    public class ExponentialEscalationStrategy : IEscalationStrategy
    {
        private readonly double _timeConstant;
        private readonly int _clamp;

        public ExponentialEscalationStrategy(double baseTimeSec, int clamp)
        {
            _timeConstant = baseTimeSec;
            _clamp = clamp;
        }

        public TimeSpan TimeForRetry(int numRetries)
        {
            if(numRetries > _clamp)
            {
                numRetries = _clamp;
            }
            // With base 1.5 and clamp 4, retries 1, 2 and 3 give 1.5, 3 and 6 seconds, retry 6 is
            // clamped to 4 and gives 12, and zero or negative counts give 0.
            return TimeSpan.FromSeconds(numRetries <= 0 ? 0 : (Math.Pow(2, numRetries - 1) * _timeConstant));
        }
    }
}
