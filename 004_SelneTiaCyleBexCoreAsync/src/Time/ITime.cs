using System;

namespace SelneTia.CyleBex.Core.Time
{
    /// <summary>
    /// The host's clock: Now plus the offset gives server time.
    /// </summary>
    public interface ITime
    {
        DateTime Now { get; }
        TimeSpan GetTimeOffset(DateTime serverTime);
    }
}
