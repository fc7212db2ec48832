using System;

namespace Siemens.Automation.PMC.Utils
{
    public static class Disposer
    {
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
