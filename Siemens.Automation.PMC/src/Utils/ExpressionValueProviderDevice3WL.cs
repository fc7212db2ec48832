/*
 * Value provider for devices with derived variables: names prefixed "v:" resolve through a
 * variable's conditional candidate values, and all other names are read from the device's
 * parameter properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Utils
{
    public class ExpressionValueProviderDevice3WL : IExpressionValueProvider
    {
        private readonly Device m_Device;
        private readonly Dictionary<string, Sentron3WLVariable> m_Variables;

        internal ExpressionValueProviderDevice3WL(Device device, IEnumerable<Sentron3WLVariable> variables)
        {
            m_Device = device;
            // The "v:" prefix makes the keys equal the names the evaluator extracts; duplicate
            // variable names make ToDictionary throw.
            m_Variables = variables.ToDictionary(x => "v:" + x.Name, x => x);
        }

        double IExpressionValueProvider.GetValue(string name)
        {
            if (name.StartsWith("v:"))
            {
                // Candidates are tried in order, and the first whose IfExpression is nonzero wins;
                // conditions are evaluated with this provider, so they may refer to other
                // variables. If none matches, the name goes on to the property lookup below, and
                // an unknown "v:" name throws KeyNotFoundException.
                foreach (var value in m_Variables[name].Values)
                {
                    if (Convert.ToBoolean(ExpressionEvaluator.Evaluate(value.IfExpression, this)))
                    {
                        return value.Content;
                    }
                }
            }
            return m_Device.ParameterSetProperties.Get<IProperty>(name).Value.ToDouble();
        }
    }
}
