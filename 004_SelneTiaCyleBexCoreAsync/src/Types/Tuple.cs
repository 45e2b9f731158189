/*
 * An immutable pair: Create returns an ITuple backed by a private class, so callers can only read
 * First and Second.
 */
namespace SelneTia.CyleBex.Core.Types
{
    public interface ITuple<T1, T2>
    {
        T1 First { get; }
        T2 Second { get; }
    }

    public static class Tuple
    {
        public static ITuple<T1, T2> Create<T1, T2>(T1 first, T2 second)
        {
            return new Pair<T1, T2>(first, second);
        }

        /// <summary>
        /// The setters are private and set only in the constructor, so a pair never changes after
        /// Create.
        /// </summary>
        private sealed class Pair<T1, T2> : ITuple<T1, T2>
        {
            public Pair(T1 first, T2 second)
            {
                First = first;
                Second = second;
            }

            public T1 First { get; private set; }
            public T2 Second { get; private set; }
        }
    }
}
