using System;
using System.Collections.Generic;

namespace Assets.Libs.Core
{
    /// <summary>
    /// Double buffer: producers on any thread push into one queue; the one consumer calls Switch
    /// and then drains the other with Empty and Pop.
    /// </summary>
    public class SwitchQueue<T>
    {
        private readonly object _lock = new object();
        private Queue<T> _produceQueue;
        private Queue<T> _consumeQueue;

        public SwitchQueue(int capacity)
        {
            _produceQueue = new Queue<T>(capacity);
            _consumeQueue = new Queue<T>(capacity);
        }

        public void Push(T item)
        {
            lock (_lock)
            {
                _produceQueue.Enqueue(item);
            }
        }

        /// <summary>
        /// Keeps only the newest unread item; the ones it replaces go to onDropped.
        /// </summary>
        public void PushKeepOneCount(T item, Action<T> onDropped)
        {
            lock (_lock)
            {
                while (_produceQueue.Count > 0)
                {
                    onDropped(_produceQueue.Dequeue());
                }
                _produceQueue.Enqueue(item);
            }
        }

        /// <summary>
        /// Swaps only once the consumer has drained its queue, so items keep their order.
        /// </summary>
        public void Switch()
        {
            lock (_lock)
            {
                if (_consumeQueue.Count > 0)
                {
                    return;
                }
                Queue<T> drained = _consumeQueue;
                _consumeQueue = _produceQueue;
                _produceQueue = drained;
            }
        }

        public bool Empty()
        {
            return _consumeQueue.Count == 0;
        }

        public T Pop()
        {
            return _consumeQueue.Dequeue();
        }

        public void Clear()
        {
            lock (_lock)
            {
                _produceQueue.Clear();
                _consumeQueue.Clear();
            }
        }
    }
}
