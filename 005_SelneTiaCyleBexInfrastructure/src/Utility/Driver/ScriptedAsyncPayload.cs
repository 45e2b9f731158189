/*
 * A payload hierarchy that carries zero to three values, or an error, for a scripted promise
 * result. ApplyTo fails the promise with the stored error. Otherwise it calls the virtual
 * Dispatch, which each subclass overrides to cast the promise to the IPromise interface with its
 * own number of type arguments and pass all its values. Any exception thrown while dispatching is
 * reported to the promise as a failure, not rethrown.
 */
using System;
using SelneTia.CyleBex.Core.Promises;

namespace SelneTia.CyleBex.Infrastructure.Utility.Driver
{
    public class ScriptedAsyncPayload<T, U, V> : ScriptedAsyncPayload<T, U>
    {
        protected V P3;

        public ScriptedAsyncPayload(T p1, U p2, V p3, string channel = null) : base(p1, p2, channel)
        {
            P3 = p3;
        }

        /// <summary>
        /// The as cast yields null when the promise has another shape. The exception that follows
        /// is caught in ApplyTo and reported as a failure.
        /// </summary>
        protected override void Dispatch<TPromise>(TPromise promise)
        {
            (promise as IPromise<T, U, V>).Dispatch(P1, P2, P3);
        }
    }

    public class ScriptedAsyncPayload<T, U> : ScriptedAsyncPayload<T>
    {
        protected U P2;

        public ScriptedAsyncPayload(T p1, U p2, string channel = null) : base(p1, channel)
        {
            P2 = p2;
        }

        protected override void Dispatch<TPromise>(TPromise promise)
        {
            (promise as IPromise<T, U>).Dispatch(P1, P2);
        }
    }

    public class ScriptedAsyncPayload<T> : ScriptedAsyncPayload
    {
        protected T P1;

        public ScriptedAsyncPayload(T p1, string channel = null) : base(channel)
        {
            P1 = p1;
        }

        protected override void Dispatch<TPromise>(TPromise promise)
        {
            (promise as IPromise<T>).Dispatch(P1);
        }
    }

    public class ScriptedAsyncPayload
    {
        /// <summary>
        /// A null value lets any PromiseResultDriver queue this payload. A non-null value limits it
        /// to the driver with the same channel.
        /// </summary>
        public readonly string Channel;

        /// <summary>
        /// Passing a null error here gives a success payload that dispatches with no values.
        /// </summary>
        public ScriptedAsyncPayload(Exception error, string channel = null)
        {
            Error = error;
            Channel = channel;
        }

        public ScriptedAsyncPayload(string channel = null)
        {
            Channel = channel;
        }

        public bool IsSuccess
        {
            get { return Error == null; }
        }

        public Exception Error
        {
            get;
            private set;
        }

        public void ApplyTo<TPromise>(TPromise promise) where TPromise : IBasePromise
        {
            if (IsSuccess)
            {
                try
                {
                    // This virtual call reaches the most derived override, so every value the
                    // payload carries is dispatched.
                    Dispatch(promise);
                }
                catch (Exception e)
                {
                    promise.ReportFail(e);
                }
            }
            else
            {
                promise.ReportFail(Error);
            }
        }

        protected virtual void Dispatch<TPromise>(TPromise promise) where TPromise : IBasePromise
        {
            (promise as IPromise).Dispatch();
        }
    }
}
