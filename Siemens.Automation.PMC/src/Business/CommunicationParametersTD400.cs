/*
 * Makes a TD400 a fixed RS-485 gateway for Sentron3VA, Sentron3WL and Sentron3WT slaves, with
 * identification data mapped from the TD IM0 parameters. AddSlave attaches a slave to this gateway
 * and copies the slave's own front-interface settings into its serial parameters.
 */
using System.Collections.Generic;
using Resources = Siemens.Automation.PMC.Properties.Resource;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business
{
    internal class CommunicationParametersTD400 : CommunicationParameters
    {
        private static readonly List<PropertyMapping> s_PropertyMappings = new List<PropertyMapping>
        {
            new PropertyMapping("Handle.Name","Name"),
            new PropertyMapping("Firmware", "Firmware"),
            new PropertyMapping("FirmwareRevision", "TD_IM0_DATA_FirmwareRevision"), // Identification Data 
            new PropertyMapping("DeviceInterface", "DeviceInterface"),
            new PropertyMapping("OrderNumber", "TD_IM0_DATA_OrderNumber"),  // Identification Data
            new PropertyMapping("SerialNumber", "TD_IM0_DATA_SerialNumber"),      // Identification Data
        };

        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }

        protected override void AddSlave(IProjectItemHandle slaveHandle, bool isForce)
        {
            // Parameter dependencies stay suspended until the using block ends, covering the whole
            // set of writes. GatewayParentId is set before the front-interface values are read.
            // Sentron3VA derives those values from its gateway parent's type, giving address 4,
            // 9600 baud and 8E1 behind a TD400.
            using (new SuspendParameterDependencies(slaveHandle))
            {
                slaveHandle.GatewayParentId = Handle.ObjectId;
                slaveHandle.IsAdjusted = false;           // dirty, needs updating
                slaveHandle.Communication.PCInterface = "OverTD400";
                slaveHandle.Communication.DeviceInterface = (int)ModuleSlotType.SlotRS485TD400;   // RS485 serial port of TD400 device
                // For the slaves that are being created the baud rate/format need to be adjusted to TD400
                slaveHandle.Communication.Rs485.BaudRate = slaveHandle.Communication.FrontIntefaceBaudRate;
                slaveHandle.Communication.Rs485.Format = slaveHandle.Communication.FrontIntefaceFormat;
                slaveHandle.Communication.ModbusAddress = slaveHandle.Communication.FrontInterfaceSerialAddress;
                // The slave takes over the gateway's BluetoothLeDeviceId.
                slaveHandle.Communication.BluetoothLeDeviceId = Handle.Communication.BluetoothLeDeviceId;
            }
        }
        protected override bool IsConfiguredAsGateway()
        {
            return true;     // TD400 does not support any other interface but RS485
        }

        protected override bool IsValidGatewayFor(TypeId typeId)
        {
            return typeId == TypeId.Sentron3VA || typeId == TypeId.Sentron3WL || typeId == TypeId.Sentron3WT;
        }
    }
}
