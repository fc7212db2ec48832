/*
 * Holds an ordered list of parameter values. Add appends another collection's values to this one,
 * and reads by index return a default value when the index is past the end.
 */
using System.Collections.Generic;
using System.Linq;

using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.MassOperations
{
    internal class MassOperationParameterCollection
    {
        private List<object> m_Values;

        private List<object> Values
        {
            get { return m_Values; }
        }

        internal MassOperationParameterCollection(params object[] values)
        {
            m_Values = values.ToList();
        }

        internal void Add(MassOperationParameterCollection toAdd)
        {
            m_Values.AddRange(toAdd.Values);
        }

        /// <summary>
        /// An out-of-range index gets false as the fallback value, and a null value also converts
        /// to false.
        /// </summary>
        internal bool GetBool(int index)
        {
            return System.Convert.ToBoolean(m_Values.ToArray().Get(index, false));
        }

        /// <summary>
        /// Returns null past the end, and also when the stored value is not a T.
        /// </summary>
        internal T GetValueAt<T>(int i) where T : class
        {
            return i < m_Values.Count ? m_Values[i] as T : null;
        }
    }
}
