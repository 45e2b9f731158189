using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneTia.CyleBex.Core.Types
{
    /// <summary>
    /// Lowest key first, first in first out within a key. Not thread-safe: the caller locks.
    /// </summary>
    public class PriorityQueue<T>
    {
        private readonly SortedDictionary<int, Queue<T>> _queues = new SortedDictionary<int, Queue<T>>();

        public int Count { get; private set; }

        public void Enqueue(int priority, T item)
        {
            Queue<T> queue;
            if (!_queues.TryGetValue(priority, out queue))
            {
                queue = new Queue<T>();
                _queues.Add(priority, queue);
            }
            queue.Enqueue(item);
            Count++;
        }

        /// <summary>
        /// The key of the item Dequeue would return next; throws when empty.
        /// </summary>
        public int PeekPriority()
        {
            if (Count == 0)
                throw new InvalidOperationException("Queue empty");
            return _queues.Keys.First();
        }

        public T Dequeue()
        {
            var priority = PeekPriority();
            var queue = _queues[priority];
            var item = queue.Dequeue();
            if (queue.Count == 0)
                _queues.Remove(priority);
            Count--;
            return item;
        }
    }
}
