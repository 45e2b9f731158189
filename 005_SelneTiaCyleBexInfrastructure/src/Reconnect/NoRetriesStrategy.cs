/*
 * Refuses a retry for every count passed in.
 */
namespace SelneTia.CyleBex.Infrastructure.Reconnect
{
    public class NoRetriesStrategy : IRetryStrategy
    {
        public bool ShouldRetry(int numRetries)
        {
            return false;
        }
    }
}
