/*
 * Per-request cache settings: resumability, a priority, and retry and backoff strategies from the
 * reconnect infrastructure.
 */
using SelneTia.CyleBex.Infrastructure.Reconnect;

namespace SelneTia.CyleBex.Domain.Cache
{
    /// <summary>
    /// Underlying values run from High at -1 to Low at +1.
    /// </summary>
    public enum Priority : int
    {
        High = -1,
        Normal = 0,
        Low = +1
    }

    public interface ICacheOptions
    {
        bool IsResumable { get; set; }
        Priority Priority { get; set; }
        IRetryStrategy RetryStrategy { get; }
        IEscalationStrategy BackoffStrategy { get; }
    }
}
