/*
 * Sets up the communication settings for this device type as a serial interface, with RS485 and
 * RS232 entries for address, baud rate, bit settings and protocol.
 */
using System;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DeviceInterfaceSettingsATC5300 : DeviceInterfaceSettings
    {
        /// <summary>
        /// The Modbus address limit, and with it the edit mask, comes from the maximum of this
        /// type's RS485_Address parameter.
        /// </summary>
        internal override int ModbusAddressMaxValue => Convert.ToInt32(((Property)TypeId.ATC5300.GetParameterSet().DictionaryProperties["RS485_Address"]).MaxValue);

        internal DeviceInterfaceSettingsATC5300(IProjectItemHandle handle, Communication.InterfaceKind pcInterface)
            : base(handle)
        {
            if (pcInterface == InterfaceKind.Ethernet)
            {
                IsGatewayRequired = true;
            }
            InterfaceKind = InterfaceKind.Serial;

            AddProperty("RS485_Address");
            AddProperty("RS485_BaudRate");
            AddProperty("RS485_BitSettings");

            AddProperty("RS485_Protocol");

            AddProperty("RS232_Address");
            AddProperty("RS232_BaudRate");
            AddProperty("RS232_BitSettings");

            AddProperty("RS232_Protocol");
        }
    }
}
