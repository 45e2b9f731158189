/*
 * Allows a retry for every count, so retrying never stops here.
 */
namespace SelneTia.CyleBex.Infrastructure.Reconnect
{
    public class InfiniteRetriesStrategy : IRetryStrategy
    {
        public bool ShouldRetry(int numRetries)
        {
            return true;
        }
    }
}
