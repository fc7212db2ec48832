/*
 * Makes a TD500 a fixed gateway whose only slave type is Sentron3VA, with identification data
 * mapped from the TD IM0 parameters. AddSlave sets the slave's PC interface to "OverTD" and its
 * DeviceInterface to the communication-board value that Sentron3VA's IsConfiguredAsSlave expects
 * behind a TD500. It also sets the gateway parent, all while parameter dependencies are suspended,
 * and marks the slave for updating.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business
{
    internal class CommunicationParametersTD500 : CommunicationParameters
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
            // Unlike TD400, no baud rate, format or Modbus address is copied to the slave.
            using (new SuspendParameterDependencies(slaveHandle))
            {
                slaveHandle.Communication.PCInterface = "OverTD";
                slaveHandle.Communication.DeviceInterface = (int)ModuleSlotType.SlotTD500CB;       // TD500 communication board
                slaveHandle.GatewayParentId = Handle.ObjectId;
                slaveHandle.IsAdjusted = false;           // dirty, needs updating
            }
        }

        protected override bool IsConfiguredAsGateway()
        {
            return true;     // TD500 does not support any other interface but TD500 communication board
        }

        protected override bool IsValidGatewayFor(TypeId typeId)
        {
            return typeId == TypeId.Sentron3VA;
        }
    }
}
