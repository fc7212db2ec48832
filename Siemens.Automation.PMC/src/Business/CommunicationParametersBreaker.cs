/*
 * Handles communication for a device with numbered slots and an RS485 module. The static table
 * pairs the slots, ETU type and TCP network values with slot parameters, and the slave address
 * entry is conditioned on PCInterface being "OverGateway". ConfigureModule marks Slot2 as 1 and,
 * unless the interface is already RS485_Bus, copies address, baud rate and bit format from the
 * device parameters into the handle's communication. IsConfiguredAsSlave depends on that Slot2
 * value. Ethernet setup then pins the Modbus address to 1.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business
{
    internal class CommunicationParametersBreaker : CommunicationParameters
    {
        /// <summary>
        /// Shared by all instances. AddMapping appends to this same list, so an added mapping shows
        /// up for every instance of this class and of any subclass that does not override
        /// GetPropertyMappings.
        /// </summary>
        private static readonly List<PropertyMapping> s_PropertyMappings;

        static CommunicationParametersBreaker()
        {
            s_PropertyMappings = new List<PropertyMapping>
                                     {
                                            new PropertyMapping("Handle.Name", "Name"),
                                            new PropertyMapping("Firmware", "Firmware"),
                                            new PropertyMapping("DeviceInterface", "DeviceInterface"),
                                            new PropertyMapping("Slot1", "ModbusSlot"),
                                            new PropertyMapping("Slot2", "RS485Slot"),
                                            new PropertyMapping("Slot3", "ProfibusSlot"),
                                            new PropertyMapping("EtuType", "EtuType"),
                                            new PropertyMapping("Tcp.MacAddress", "SlotModbus_MACAddress"),
                                            new PropertyMapping("Tcp.SubnetMask", "SlotModbusActual_SubnetMask"),
                                            new PropertyMapping("Tcp.Gateway", "SlotModbusActual_Gateway"),
                                            new PropertyMapping("ModbusAddress", "SlotRS485_SlaveAddress", p => p.PCInterface == "OverGateway")
                                     };
        }

        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }

        protected static void AddMapping(PropertyMapping mapping)
        {
            s_PropertyMappings.Add(mapping);
        }

        /// <summary>
        /// The same constant 3 for every instance, whatever the other settings are.
        /// </summary>
        internal override int FrontInterfaceSerialAddress
        {
            get { return 3; }
        }

        protected override void ConfigureModule(int module , bool isForce)
        {
            // Slot2 is set before the early return, so a device already on RS485_Bus still ends
            // with Slot2 = 1, which is the value IsConfiguredAsSlave requires.
            Slot2 = 1;
            if (DeviceInterface == DeviceInterfaceProtocol.RS485_Bus)
            {
                return;
            }
            // Only a request for module 2 keeps the current device interface; any other module
            // number switches it to RS485_Bus.
            if(module != 2)
            {
                DeviceInterface = DeviceInterfaceProtocol.RS485_Bus;
            }
            // With no handle, only Slot2 and DeviceInterface change. With a handle, each value is
            // read from the named slot parameter of the device body and converted into the
            // matching address, baud rate or format type before being stored on the handle's
            // communication.
            if (Handle != null)
            {
                // SkuiBug 1277: slave address 0 can not be changed back to 255, because the GUI has no influence on it

                Handle.Communication.ModbusAddress = (Handle.GetBody<Device>()
                                                              .ParameterSetProperties.Get<IProperty>("SlotRS485_SlaveAddress")
                                                              .Value.ToUShort());
                Handle.Communication.Rs485.BaudRate = (Handle.GetBody<Device>()
                                                             .ParameterSetProperties.Get<IProperty>("SlotRS485_BaudRate")
                                                             .Value.ToBaudRate());
                Handle.Communication.Rs485.Format = (Handle.GetBody<Device>()
                                                            .ParameterSetProperties.Get<IProperty>("SlotRS485_BitSetting")
                                                            .Value.ToBitSettings());
                
            }
        }

        protected override bool IsConfiguredAsSlave(out string errorMsg)
        {
            errorMsg = "";

            // The check below fails only when the gateway parent's TypeId is not Empty and Slot2
            // is not 1. For example, Slot2 = 1 passes whatever the parent is, and an Empty parent
            // type passes with any Slot2.
            var parent = Handle.GetGatewayParent().ToNotNull();
            if ((parent).TypeId != TypeId.Empty && Slot2 != 1)
            {
                errorMsg = Resource.ErrMsg3WL10RTUModuleUnconfigured;
                return false;
            }
            return true;
        }

        protected override void SetDeviceModbusAddressAndPortForEthernet()
        {
            // The base step runs first, so the ModbusAddress assigned after it replaces any value
            // the base may have set.
            base.SetDeviceModbusAddressAndPortForEthernet();
            
            // SkuiBug 1281 : modbus address set too 1 for default ethernet communication
            ModbusAddress = 1;
        }
    }
}
