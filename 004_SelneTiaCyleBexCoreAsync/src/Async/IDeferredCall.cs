namespace SelneTia.CyleBex.Core.Async
{
    /// <summary>
    /// A call that runs once its time has come, unless it is aborted first.
    /// </summary>
    public interface IDeferredCall
    {
        bool IsAborted { get; }
        bool IsComplete { get; }
        void Reset();
        void Abort();
    }
}
