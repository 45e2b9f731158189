/*
 * Typed promises built on BasePromise. Each one stores its dispatched values inside the closure it
 * passes to Resolve, and the handlers it registers through OnResolved read those values back. The
 * attaching methods return this, so calls can chain, as in Download(...).Then(...).Fail(...). Only
 * the no-value and one-value promises accept an abort action. The two-value and three-value
 * promises offer Then and Fail on the class alone, because their interfaces declare only Dispatch.
 */
using System;

namespace SelneTia.CyleBex.Core.Promises
{
    /// <summary>
    /// A promise without a value.
    /// </summary>
    public class Promise : BasePromise, IPromise
    {
        public Promise() : base(null)
        {
        }

        /// <summary>
        /// onAbort is passed to BasePromise, and the parameterless constructor passes null in its
        /// place.
        /// </summary>
        public Promise(Action onAbort) : base(onAbort)
        {
        }

        public void Dispatch()
        {
            // Resolve gets an empty action because there is no value to store, and settling is
            // left to BasePromise.
            Resolve(() => { });
        }

        public IPromise Then(Action onResolved)
        {
            OnResolved(onResolved);
            return this;
        }

        public IPromise Fail(Action<Exception> onFailed)
        {
            OnFailed(onFailed);
            return this;
        }

        public IPromise Progress(Action<float> onProgress)
        {
            OnProgress(onProgress);
            return this;
        }

        public IPromise Finally(Action onDone)
        {
            OnFinally(onDone);
            return this;
        }
    }

    /// <summary>
    /// A promise of one value.
    /// </summary>
    public class Promise<T> : BasePromise, IPromise<T>
    {
        private T _value;

        public Promise() : base(null)
        {
        }

        public Promise(Action onAbort) : base(onAbort)
        {
        }

        public void Dispatch(T value)
        {
            // The assignment is wrapped in the action given to Resolve rather than done here, so
            // the value is stored along BasePromise's resolve path.
            Resolve(() => _value = value);
        }

        public IPromise<T> Then(Action<T> onResolved)
        {
            // _value is read when the wrapper runs, not when Then is called, so the handler gets
            // whatever Dispatch stored.
            OnResolved(() => onResolved(_value));
            return this;
        }

        public IPromise<T> Fail(Action<Exception> onFailed)
        {
            OnFailed(onFailed);
            return this;
        }

        public IPromise<T> Progress(Action<float> onProgress)
        {
            OnProgress(onProgress);
            return this;
        }
    }

    /// <summary>
    /// A promise of two values.
    /// </summary>
    public class Promise<T, U> : BasePromise, IPromise<T, U>
    {
        private T _a;
        private U _b;

        public Promise() : base(null)
        {
        }

        public void Dispatch(T a, U b)
        {
            Resolve(() =>
            {
                // Both values are stored inside one Resolve action, so the wrapper in Then reads
                // them together as a pair.
                _a = a;
                _b = b;
            });
        }

        public Promise<T, U> Then(Action<T, U> onResolved)
        {
            OnResolved(() => onResolved(_a, _b));
            return this;
        }

        public Promise<T, U> Fail(Action<Exception> onFailed)
        {
            OnFailed(onFailed);
            return this;
        }
    }

    /// <summary>
    /// A promise of three values.
    /// </summary>
    public class Promise<T, U, V> : BasePromise, IPromise<T, U, V>
    {
        private T _a;
        private U _b;
        private V _c;

        public Promise() : base(null)
        {
        }

        public void Dispatch(T a, U b, V c)
        {
            Resolve(() =>
            {
                _a = a;
                _b = b;
                _c = c;
            });
        }

        public Promise<T, U, V> Then(Action<T, U, V> onResolved)
        {
            // The wrapper reads all three fields when it runs, in the same order Dispatch stored
            // them.
            OnResolved(() => onResolved(_a, _b, _c));
            return this;
        }

        public Promise<T, U, V> Fail(Action<Exception> onFailed)
        {
            OnFailed(onFailed);
            return this;
        }
    }
}
