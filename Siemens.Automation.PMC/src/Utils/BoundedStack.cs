using System.Collections;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// Stack holding at most a given number of items; a push onto a full stack drops the oldest.
    /// Enumerates from the top.
    /// </summary>
    public class BoundedStack<T> : IEnumerable<T>
    {
        private readonly LinkedList<T> m_Items = new LinkedList<T>();

        private readonly int m_MaxSize;

        public BoundedStack(int maxSize)
        {
            m_MaxSize = maxSize;
        }

        public int Count => m_Items.Count;

        public void Push(T item)
        {
            m_Items.AddFirst(item);
            if (m_Items.Count > m_MaxSize)
            {
                m_Items.RemoveLast();
            }
        }

        public T Pop()
        {
            T item = Peek();
            m_Items.RemoveFirst();
            return item;
        }

        public T Peek()
        {
            return m_Items.First.Value;
        }

        public void Clear()
        {
            m_Items.Clear();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
