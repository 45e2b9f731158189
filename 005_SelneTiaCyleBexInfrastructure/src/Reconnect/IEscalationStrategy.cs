/*
 * Maps a retry count to the delay to wait before that retry.
 */
using System;

namespace SelneTia.CyleBex.Infrastructure.Reconnect
{
    public interface IEscalationStrategy
    {
        TimeSpan TimeForRetry(int numRetries);
    }
}
