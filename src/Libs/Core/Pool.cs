using System.Collections.Generic;

namespace Assets.Libs.Core
{
    /// <summary>
    /// Thread-safe pool of reused objects: Get and Recycle may be called from any thread.
    /// </summary>
    public class Pool<T> where T : new()
    {
        private readonly Stack<T> _pool = new Stack<T>();

        public T Get()
        {
            lock (_pool)
            {
                return _pool.Count > 0 ? _pool.Pop() : new T();
            }
        }

        public virtual void Recycle(T item)
        {
            lock (_pool)
            {
                _pool.Push(item);
            }
        }
    }
}
