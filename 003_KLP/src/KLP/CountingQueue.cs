using System.Collections.Generic;

namespace KLP
{
    /// <summary>
    /// FIFO queue with a capacity that callers check through IsFull. Not thread-safe; Dequeue on an
    /// empty queue gives default(T).
    /// </summary>
    public class CountingQueue<T>
    {
        private Queue<T> queue = new Queue<T>();

        public CountingQueue(int maxCount)
        {
            MaxCount = maxCount;
        }

        public int MaxCount { get; set; }

        public int Count
        {
            get { return queue.Count; }
        }

        public bool IsFull
        {
            get { return queue.Count >= MaxCount; }
        }

        public void Clear()
        {
            queue.Clear();
        }

        public T Dequeue()
        {
            if (queue.Count == 0)
                return default(T);
            return queue.Dequeue();
        }

        public void Enqueue(T item)
        {
            queue.Enqueue(item);
        }
    }
}
