/*
 * Decides from the retry count whether another retry is allowed.
 */
namespace SelneTia.CyleBex.Infrastructure.Reconnect
{
    public interface IRetryStrategy
    {
        bool ShouldRetry(int numRetries);
    }
}
