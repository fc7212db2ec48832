/*
 * Supplies expression values from a device: each name is read as a property of its parameter set
 * at call time and converted to double.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Utils
{
    public class ExpressionValueProviderDevice : IExpressionValueProvider
    {
        private readonly Device m_Device;
        internal ExpressionValueProviderDevice(Device device)
        {
            m_Device = device;
        }

        double IExpressionValueProvider.GetValue(string name)
        {
            return m_Device.ParameterSetProperties.Get<IProperty>(name).Value.ToDouble();
        }
    }
}
