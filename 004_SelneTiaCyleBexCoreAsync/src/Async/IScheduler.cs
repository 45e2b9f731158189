using System;

namespace SelneTia.CyleBex.Core.Async
{
    /// <summary>
    /// The host's main loop: handed in through Infrastructure.Factory.Initialise.
    /// </summary>
    public interface IScheduler
    {
        bool IsMainThread { get; }
        void SubmitAction(Action action);
    }
}
