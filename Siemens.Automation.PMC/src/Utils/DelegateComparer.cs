using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// Equality comparer built from an equality and a hash function, e.g. for Distinct by a key.
    /// </summary>
    public class DelegateComparer<T> : IEqualityComparer<T>
    {
        private readonly Func<T, T, bool> m_Equals;
        private readonly Func<T, int> m_GetHashCode;

        public DelegateComparer(Func<T, T, bool> equals, Func<T, int> getHashCode)
        {
            m_Equals = equals;
            m_GetHashCode = getHashCode;
        }

        public bool Equals(T x, T y)
        {
            return m_Equals(x, y);
        }

        public int GetHashCode(T obj)
        {
            return m_GetHashCode(obj);
        }
    }
}
