using System;

namespace SelneTia.CyleBex.Core.Promises
{
    /// <summary>
    /// A promise without a value. Handlers attached after it settled still run; the attaching
    /// methods return the promise itself.
    /// </summary>
    public interface IPromise : IBasePromise
    {
        bool Aborted { get; }
        void Dispatch();
        IPromise Then(Action onResolved);
        IPromise Fail(Action<Exception> onFailed);
        IPromise Progress(Action<float> onProgress);
        IPromise Finally(Action onDone);
    }

    public interface IPromise<T> : IBasePromise
    {
        void Dispatch(T value);
        IPromise<T> Then(Action<T> onResolved);
        IPromise<T> Fail(Action<Exception> onFailed);
    }

    public interface IPromise<T, U> : IBasePromise
    {
        void Dispatch(T a, U b);
    }

    public interface IPromise<T, U, V> : IBasePromise
    {
        void Dispatch(T a, U b, V c);
    }
}
