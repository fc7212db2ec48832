/*
 * Attaches each device handle of a creator command to a gateway. For each handle it sets the
 * gateway parent id, resets the device interface to 0, assigns the given Modbus address and writes
 * the handle's id into the device lookup. Do returns Success once the loop ends.
 */
using System;
using Siemens.Automation.PMC.Controls.Cockpits;

namespace Siemens.Automation.PMC.Business.Commands
{
    public class CommandSyncCdcEndDevice: CommandMacro
    {
        private readonly ICreatorCommand m_CreateCommand;
        private readonly IProjectItemHandle m_GatewayParent;
        private readonly IDeviceLookup m_DeviceLookup;
        private readonly ushort m_ModbusAddress;

        /// <summary>
        /// Wraps one existing handle in a CreatorCommand, so both constructors feed the same loop.
        /// </summary>
        public CommandSyncCdcEndDevice(IProjectItemHandle handle, IProjectItemHandle gatewayParent, IDeviceLookup deviceLookup, ushort modbusAddress) : this(new CreatorCommand(handle), gatewayParent, deviceLookup, modbusAddress)
        {
        }

        public CommandSyncCdcEndDevice(ICreatorCommand createCommand, IProjectItemHandle gatewayParent, IDeviceLookup deviceLookup, ushort modbusAddress) : base(() => Resources.CommandSyncBdsBreaker_Text, CommandType.Normal)
        {
            m_DeviceLookup = deviceLookup;
            m_ModbusAddress = modbusAddress;
            m_CreateCommand = createCommand;
            m_GatewayParent = gatewayParent;
        }

        protected override CommandResult Do()
        {
            // The lookup holds a single DeviceId, so with several handles it ends with the id of
            // the last one; a null handle sets it to Guid.Empty instead.
            foreach (var handle in m_CreateCommand.Handles)
            {
                if (handle.IsNotNull())
                {
                    handle.GatewayParentId = m_GatewayParent.ObjectId;
                    handle.GetRawBody();
                    handle.Communication.DeviceInterface = 0;
                    handle.Communication.ModbusAddress = m_ModbusAddress;
                    m_DeviceLookup.DeviceId = handle.ObjectId.ToGuid();
                }
                else
                {
                    m_DeviceLookup.DeviceId = Guid.Empty;
                }
            }

            return CommandResult.Success;
        }
    }
}
