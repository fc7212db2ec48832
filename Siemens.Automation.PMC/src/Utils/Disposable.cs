using System;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// Runs the given action once, on the first Dispose.
    /// </summary>
    public class Disposable : IDisposable
    {
        private Action m_OnDispose;

        public Disposable(Action onDispose)
        {
            m_OnDispose = onDispose;
        }

        public void Dispose()
        {
            Action onDispose = m_OnDispose;
            m_OnDispose = null;
            if (onDispose != null)
            {
                onDispose();
            }
        }
    }
}
