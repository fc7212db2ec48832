using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// Settings the cockpit controls keep across being closed and reopened in the workspace: one
    /// bag of keyed values per control type.
    /// </summary>
    public class TypedPropertyBag
    {
        private readonly Dictionary<Type, PropertyBag> m_Bags = new Dictionary<Type, PropertyBag>();

        public PropertyBag GetBag(Type type)
        {
            PropertyBag bag;
            if (!m_Bags.TryGetValue(type, out bag))
            {
                bag = new PropertyBag();
                m_Bags.Add(type, bag);
            }
            return bag;
        }

        public void Clear()
        {
            m_Bags.Clear();
        }

        public class PropertyBag
        {
            private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

            /// <summary>
            /// The value stored under the key, or default when there is none of that type.
            /// </summary>
            public T GetValue<T>(string key)
            {
                object value;
                return m_Values.TryGetValue(key, out value) && value is T ? (T)value : default(T);
            }

            public void SetValue(string key, object value)
            {
                m_Values[key] = value;
            }

            public void Clear(string key)
            {
                m_Values.Remove(key);
            }
        }
    }
}
