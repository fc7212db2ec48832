/*
 * Maps this device type's name and device interface to device parameters through a shared static
 * table, and works out which serial or undefined channel it uses. GetCommunicationType checks the
 * PC-side interface string first and looks at DeviceInterface only when that string is neither
 * "---" nor "OverGateway".
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// The communication parameters for ATC5300.
    /// </summary>
    internal class CommunicationParametersATC5300 : CommunicationParameters
    {
        /// <summary>
        /// Built once by the static constructor and returned to every instance, so all objects of
        /// this class share the same list object.
        /// </summary>
        private static readonly List<PropertyMapping> s_PropertyMappings;

        static CommunicationParametersATC5300()
        {
            s_PropertyMappings = new List<PropertyMapping>
                                     {
                                            new PropertyMapping("Handle.Name", "Name"),
                                            new PropertyMapping("DeviceInterface", "DeviceInterface")
                                     };
        }
       
        /// <summary>
        /// Gets the property mappings.
        /// </summary>
        /// <returns>List of the property mapping.</returns>
        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }

        internal override ComInterfaceEnum GetCommunicationType()
        {

            // "OverGateway" yields SerialRS485 whatever DeviceInterface holds.
            switch (PCInterface)
            {
                case "---": return ComInterfaceEnum.Undefined;
                case "OverGateway": return ComInterfaceEnum.SerialRS485;
                default:
                    {
                        switch (DeviceInterface)
                        {
                            case DeviceInterfaceProtocol.RS485_Bus: return ComInterfaceEnum.SerialRS485;
                            case DeviceInterfaceProtocol.RS232: return ComInterfaceEnum.SerialRS232;
                            // Only RS485_Bus and RS232 have their own cases here, so any other
                            // device interface value, Ethernet included, also ends up as
                            // SerialRS485.
                            default:
                                return ComInterfaceEnum.SerialRS485;
                        }
                    }
            }
        }
    }
}
