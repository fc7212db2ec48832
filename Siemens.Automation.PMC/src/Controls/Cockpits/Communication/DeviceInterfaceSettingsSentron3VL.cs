/*
 * Maps the PC interface to Profibus, Bluetooth or Serial and registers the module and address
 * properties for the Profibus and Serial cases. It takes the Modbus address upper limit from the
 * device type's parameter set instead of a fixed value.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;
using System;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DeviceInterfaceSettingsSentron3VL : DeviceInterfaceSettings
    {
        /// <summary>
        /// Looks up the "ModbusAddress" entry in the parameter set of Handle.TypeId, casts it to
        /// Property and converts its MaxValue to an int.
        /// </summary>
        internal override int ModbusAddressMaxValue => Convert.ToInt32(((Property)Handle.TypeId.GetParameterSet().DictionaryProperties["ModbusAddress"]).MaxValue);

        internal DeviceInterfaceSettingsSentron3VL(IProjectItemHandle handle, InterfaceKind pcInterface) : base(handle)
        {
            // A gateway is set as required only for an Ethernet PC interface. Other interfaces
            // leave IsGatewayRequired as the base class set it.
            if (pcInterface == InterfaceKind.Ethernet)
                IsGatewayRequired = true;

            // Profibus and Step7 both become Profibus and Bluetooth stays Bluetooth. Everything
            // else, including Ethernet, becomes Serial.
            InterfaceKind = pcInterface == InterfaceKind.Profibus || pcInterface == InterfaceKind.Step7
                                ? InterfaceKind.Profibus
                                : pcInterface == InterfaceKind.Bluetooth
                                      ? InterfaceKind.Bluetooth
                                      : InterfaceKind.Serial;

            // Bluetooth registers no properties.
            switch (InterfaceKind)
            {
                case InterfaceKind.Profibus:
                    AddDeviceInterfaceCOM1020();
                    AddProperty("ProfibusAddress", false);
                    break;
                case InterfaceKind.Serial:
                    AddDeviceInterfaceCOM1121();
                    AddProperty("ModbusAddress", false);
                    AddProperty("CommunicationBaudRate", false);
                    AddProperty("CommunicationBitSettings", false);
                    break;
            }
        }
    }
}
