using System;

namespace SelneTia.CyleBex.Core.Async
{
    /// <summary>
    /// Creates deferred calls; handed in by the caller so that the host decides how they are timed.
    /// </summary>
    public interface IDeferredCallFactory
    {
        IDeferredCall Execute(TimeSpan time, Action action, bool repeat, bool executeOnMainThread);
    }
}
