/*
 * Sets up the communication settings for a family of device types. Every type gets serial settings
 * for COM1 and COM2 plus Ethernet settings for COM2. ATC6300 also gets Ethernet settings for COM1,
 * and ATC6500 gets a full COM3 set. The interface kind is taken from the PC interface, except over
 * a gateway. Serial protocol choices are limited to two Modbus variants.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DeviceInterfaceSettingsATC6x00 : DeviceInterfaceSettings
    {
        internal DeviceInterfaceSettingsATC6x00(IProjectItemHandle handle, Communication.InterfaceKind pcInterface)
            : base(handle)
        {
            // With Ethernet and a gateway parent, the kind becomes Serial; with Ethernet and no
            // gateway parent, or with any other kind, the PC interface is used as it is.
            InterfaceKind = pcInterface == InterfaceKind.Ethernet && handle.GetGatewayParent() != null ? InterfaceKind.Serial : pcInterface;

            AddProperty("COM1_Address", false);
            AddProperty("COM1_BaudRate", false);
            AddProperty("COM1_DataFormat", false);
            AddProperty("COM1_StopBits", false);
            AddProperty("COM1_Protocol", false);

            AddProperty("COM2_Address", false);
            AddProperty("COM2_BaudRate", false);
            AddProperty("COM2_DataFormat", false);
            AddProperty("COM2_StopBits", false);
            AddProperty("COM2_Protocol", false);

            AddProperty("COM2_IPAddress", false);
            AddProperty("COM2_SubnetMask", false);
            AddProperty("COM2_IPPort", false);
            AddProperty("COM2_ClientServer", false);

            if (handle.TypeId == TypeId.ATC6300)
            {
                AddProperty("COM1_IPAddress", false);
                AddProperty("COM1_SubnetMask", false);
                AddProperty("COM1_IPPort", false);
                AddProperty("COM1_ClientServer", false);
            }
            if (handle.TypeId == TypeId.ATC6500)
            {
                AddProperty("COM3_Address", false);
                AddProperty("COM3_BaudRate", false);
                AddProperty("COM3_DataFormat", false);
                AddProperty("COM3_StopBits", false);
                AddProperty("COM3_Protocol", false);

                AddProperty("COM3_IPAddress", false);
                AddProperty("COM3_SubnetMask", false);
                AddProperty("COM3_IPPort", false);
                AddProperty("COM3_ClientServer", false);
            }
        }

        /// <summary>
        /// overModule is ignored; only the ModbusRTU and ModbusAscii entries are offered.
        /// </summary>
        internal override IEnumerable<Tuple<string, SerialProtocolType>> GetProtocols(bool overModule = false)
        {
            return GetDropDownEntries<SerialProtocolType>("SerialProtocol", SerialProtocolType.ModbusRTU, SerialProtocolType.ModbusAscii);
        }

        /// <summary>
        /// Every type in this family takes its limit from ATC6500's COM1_Address maximum.
        /// </summary>
        internal override int ModbusAddressMaxValue => Convert.ToInt32(((Property)TypeId.ATC6500.GetParameterSet().DictionaryProperties["COM1_Address"]).MaxValue);
    }
}
