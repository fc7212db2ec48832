/*
 * Holds a device's parsed values in a dictionary keyed by parameter name, one value per name. Add
 * uses Dictionary.Add, so a second value for the same name throws ArgumentException; the parser
 * checks Contains first. TryGet returns false and default(T) when the name is absent. When the
 * name is present but its value is not a T, it throws InvalidDataException through
 * Parameter.GetValue instead of returning false.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Automation.PMC.Business.SimarisImport
{
    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "d")]
    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "i")]
    internal class SimarisParameters : ISimarisParameters
    {
        protected readonly Dictionary<SimarisParameterNames, Parameter> m_Parameters =
            new Dictionary<SimarisParameterNames, Parameter>();

        public int Count { get { return m_Parameters.Count; } }

        public bool Contains(SimarisParameterNames parameterName)
        {
            return m_Parameters.ContainsKey(parameterName);
        }

        public bool TryGet<T>(SimarisParameterNames parameterName, out T foundValue)
        {
            Parameter value;
            if (m_Parameters.TryGetValue(parameterName, out value))
            {
                foundValue = value.GetValue<T>();
                return true;
            }
            foundValue = default(T);
            return false;
        }

        public void Add(SimarisParameterNames parameterName, object value)
        {
            m_Parameters.Add(parameterName, new Parameter(parameterName, value));
        }
    }
}
