/*
 * Attaches each device handle from the creator command to a gateway parent and fills in its
 * communication and identification data from a device lookup. A null handle instead removes the
 * relation that the lookup remembers. The lookup is shared state between the two paths: linking
 * writes the handle's object id into DeviceId, and unlinking reads that id back to find the
 * relation, then clears it.
 */
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Commands
{
    public class CommandSyncBdsBreaker : CommandMacro
    {
        private readonly ICreatorCommand m_CreateCommand;
        private readonly IProjectItemHandle m_GatewayParent;
        private readonly IDeviceLookup m_DeviceLookup; 
        private readonly ushort m_ModbusAddress;

        /// <summary>
        /// Wraps a single handle in a new CreatorCommand, so Do visits exactly one entry.
        /// </summary>
        public CommandSyncBdsBreaker(IProjectItemHandle handle, IProjectItemHandle gatewayParent, IDeviceLookup deviceLookup, ushort modbusAddress) : 
            this((ICreatorCommand)new CreatorCommand(new [] { handle }), gatewayParent, deviceLookup, modbusAddress)
        {
        }

        public CommandSyncBdsBreaker(ICreatorCommand createCommand, IProjectItemHandle gatewayParent, IDeviceLookup deviceLookup, ushort modbusAddress) : base(() => Resources.CommandSyncBdsBreaker_Text, CommandType.Normal)
        {
            m_DeviceLookup = deviceLookup;
            m_ModbusAddress = modbusAddress;
            m_CreateCommand = createCommand;
            m_GatewayParent = gatewayParent;
        }

        protected override CommandResult Do()
        {
            foreach (var handle in m_CreateCommand.Handles)
            {
                if (handle.IsNotNull())
                {
                    handle.GatewayParentId = m_GatewayParent.ObjectId;
                    var properties = handle.GetRawBody();
                    properties.ParameterSetProperties.Get<Business.Properties.IProperty>("Configuration/Com").SetValue(2);
                    handle.Communication.DeviceInterface = DeviceInterface.BD_COM_CAN;
                    handle.Communication.ModbusAddress = m_ModbusAddress;
                    // Order and serial numbers for the ComCan and Etu parts come from the lookup
                    // and go into the matching identification parameters of the raw body.
                    properties.ParameterSetProperties.Get<Business.Properties.IProperty>("COM_ACC_IM0_DATA_OrderNumber").SetValue(m_DeviceLookup.OrderNumberComCan);
                    properties.ParameterSetProperties.Get<Business.Properties.IProperty>("COM_ACC_IM0_DATA_SerialNumber").SetValue(m_DeviceLookup.SerialNumberComCan);
                    properties.ParameterSetProperties.Get<Business.Properties.IProperty>("IDENT_BREAKER_IM0_DATA_ORIG_OrderNumber").SetValue(m_DeviceLookup.OrderNumberEtu);
                    properties.ParameterSetProperties.Get<Business.Properties.IProperty>("IDENT_BREAKER_IM0_DATA_ORIG_SerialNumber").SetValue(m_DeviceLookup.SerialNumberEtu);

                    // Points the MappingCOM800 relation at the gateway parent, then saves this
                    // handle's id so a later call with a null handle can find and remove that
                    // relation.
                    handle.Links.Update(m_GatewayParent.ObjectId, RelationId.MappingCOM800);
                    m_DeviceLookup.DeviceId = handle.ObjectId.ToGuid();
                }
                else
                {
                    // Drops the relation from the gateway side using the id saved by an earlier
                    // link, then resets DeviceId to Guid.Empty to mark that no device is linked.
                    m_GatewayParent.Links.Remove(ObjectId.FromGuid(m_DeviceLookup.DeviceId), RelationId.MappingCOM800);
                    m_DeviceLookup.DeviceId = System.Guid.Empty;
                }
            }

            return CommandResult.Success;
        }
    }
}
