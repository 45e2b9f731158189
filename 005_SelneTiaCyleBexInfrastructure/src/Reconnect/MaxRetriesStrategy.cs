/*
 * Allows a retry while the count is at most the configured maximum.
 */
namespace SelneTia.CyleBex.Infrastructure.Reconnect
{
    public class MaxRetriesStrategy : IRetryStrategy
    {
        private readonly int _maxRetries;

        public MaxRetriesStrategy(int maxRetries)
        {
            _maxRetries = maxRetries;
        }

        public bool ShouldRetry(int numRetries)
        {
            // The bound is inclusive: with a maximum of 3, counts up to 3 pass and 4 fails.
            return numRetries <= _maxRetries;
        }
    }
}
