using System;

namespace Siemens.Automation.PMC.Utils
{
    public static class Disposer
    {
        /// <summary>
        /// Disposes every item that is not null.
        /// </summary>
        public static void DisposeAll<T>(System.Collections.Generic.IEnumerable<T> values) where T : IDisposable
        {
            if (values == null)
            {
                return;
            }
            foreach (T value in new System.Collections.Generic.List<T>(values))
            {
                Dispose(value);
            }
        }

        public static Disposer<T> Create<T>(T value) where T : IDisposable
        {
            return new Disposer<T>(value);
        }

        /// <summary>
        /// Disposes the value unless it is null.
        /// </summary>
        public static void Dispose(IDisposable value)
        {
            if (value != null)
            {
                value.Dispose();
            }
        }
    }

    /// <summary>
    /// Disposes the value at the end of a using block unless Detach was called.
    /// </summary>
    public class Disposer<T> : IDisposable where T : IDisposable
    {
        private bool m_Detached;

        public Disposer(T value)
        {
            Value = value;
        }

        public T Value { get; }

        public void Detach()
        {
            m_Detached = true;
        }

        public void Dispose()
        {
            if (!m_Detached && Value != null)
            {
                Value.Dispose();
            }
        }
    }
}
