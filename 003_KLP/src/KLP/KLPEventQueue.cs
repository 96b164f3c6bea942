/*
 * Wraps a CountingQueue of events that has a changeable capacity. It takes no locks itself;
 * KLPClient makes every call under its eventQueueLock and uses IsFull to block producers.
 */
using System.Collections.Generic;

namespace KLP
{
    public class KLPEventQueue
    {
        private delegate void InitEventFunc(IKLPEvent e);
        private CountingQueue<IKLPEvent> queue;
        private static Queue<IKLPEvent> eventRecyclingPool = new Queue<IKLPEvent>();
        private static object recyclingPoolLock = new object();

        public int MaxKlpCount
        {
            get
            {
                return queue.MaxCount;
            }
            set
            {
                queue.MaxCount = value;
            }
        }
        public int KlpCount
        {
            get
            {
                return queue.Count;
            }
        }

        public bool IsFull
        {
            get
            {
                return queue.IsFull;
            }
        }

        public KLPEventQueue(int maxKlpCount)
        {
            queue = new CountingQueue<IKLPEvent>(maxKlpCount);
            this.MaxKlpCount = maxKlpCount;
        }

        public void Clear()
        {
            queue.Clear();
        }

        /// <summary>
        /// Returns whatever CountingQueue.Dequeue gives; KLPClient.PopEvent treats null as an empty
        /// queue.
        /// </summary>
        public IKLPEvent Dequeue()
        {
            return queue.Dequeue();
        }

        public void Enqueue(IKLPEvent e)
        {
            queue.Enqueue(e);
        }

    }
}
