/*
 * Configures a device that hosts a pluggable communication module in Slot1. It acts as a gateway
 * for one slave type and can also be a slave itself. AddSlave sets a slave's Com module choice,
 * routes its communication through this handle and, when a UDC root exists, also enables a cloud
 * flag, assigns an external identifier and re-parents the slave. CanBeConfiguredAsSlave and
 * IsConfiguredAsSlave check the slot modules and device interface against the gateway type.
 * ConfigureModule places a module in Slot1, or throws GatewayConflictException when Slot1 already
 * holds a different module and the call is not forced.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Devices.UDC;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business
{
    internal class CommunicationParametersCOM800 : CommunicationParameters
    {
        /// <summary>
        /// Conditioned entries depend on the current state. With IsProfinet false, Tcp.MacAddress
        /// pairs with MACAddress. With IsProfinet true and Slot1 holding Profinet, MAC, gateway and
        /// subnet pair with the scratchpad parameters. FirmwareSlot1 is conditioned on Slot1 not
        /// being NotConfigured.
        /// </summary>
        private static readonly List<PropertyMapping> s_PropertyMappings;

        static CommunicationParametersCOM800()
        {
            s_PropertyMappings = new List<PropertyMapping>
            {
                new PropertyMapping("Handle.Name", "Name"),
                new PropertyMapping("TpfDeviceReference", "TpfDeviceReference"),
                new PropertyMapping("Firmware", "Firmware"),
                new PropertyMapping("FirmwareRevision", "BDS_ID_IM0_DATA_FirmwareRevision"),
                new PropertyMapping("DeviceInterface", "DeviceInterface"),
                new PropertyMapping("Slot1", "Slot1_PluggedModule"),
                new PropertyMapping("FirmwareSlot1", "BDS_ACC_IM0_DATA_MODULE_0_FirmwareRevision" ,p => p.Slot1 != (int)ComModuleProtocol.NotConfigured),
                new PropertyMapping("OrderNumber", "BDS_ID_IM0_DATA_OrderNumber"),
                new PropertyMapping("SerialNumber", "BDS_ID_IM0_DATA_SerialNumber"),
                new PropertyMapping("PlantIdentifier", "BDS_ID_IM1_DATA_IM1_DATA_TAG_FUNKTION"),
                new PropertyMapping("LocationIdentifier", "BDS_ID_IM1_DATA_IM1_DATA_TAG_LOCATION"),
                new PropertyMapping("Tcp.MacAddress", "MACAddress", p=> !p.IsProfinet), 
                new PropertyMapping("Tcp.MacAddress", "SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_MAC_ADDRESS_1_MAC_ADDR", p=> p.IsProfinet), 
                new PropertyMapping("Tcp.Gateway", "SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_GATEWAY_IPV4_ADDR", p=> p.IsProfinet && p.Slot1 == (int) ComModuleProtocol.Profinet), 
                new PropertyMapping("Tcp.SubnetMask", "SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_SUBNET_IPV4_ADDR", p=> p.IsProfinet && p.Slot1 == (int) ComModuleProtocol.Profinet)
            };
        }

        protected override void AddSlave(IProjectItemHandle slaveHandle, bool isForce)
        {
            // The slave's "Configuration/Com" parameter is fetched before dependencies are
            // suspended and is then set to the Can module entry inside the block.
            var slaveID = slaveHandle.GetBody<MCCBDevice>().ParameterSetProperties.Get<IProperty>("Configuration/Com");

            // A null root means no UDC ancestor was found. In that case the cloud flag, the
            // external identifier and the re-parenting below are all skipped.
            var root = GetRootUDCHandle(Handle);
            // The Com choice, cloud flag and communication changes are made while parameter
            // dependencies are suspended. The using block ends the suspension even if one of these
            // steps throws.
            using (new SuspendParameterDependencies(slaveHandle))
            {
                slaveID.SetDropDownValue("DDC_ComModule/Can");
                if (root != null)
                {
                    var cc = slaveHandle.GetRawBody().ParameterSetProperties.Get<IProperty>("IsCloudCockpitEnabled");
                    // A slave without an IsCloudCockpitEnabled parameter is left as it is.
                    if (cc != null)
                    {
                        cc.SetValueRaw(1);
                    }
                }

                slaveHandle.Communication.PCInterface = "OverBDS";
                slaveHandle.Communication.DeviceInterface = 5;

                slaveHandle.GatewayParentId = Handle.ObjectId;

                slaveHandle.IsAdjusted = false;
            }
            // This runs after the suspension has ended. The external identifier is produced by the
            // root's communication from the slave's NameAndObjId.
            if (root != null)
            {
                slaveHandle.Communication.ExternalIdentifier = root.Communication.SetExtModbusAddress(
                    slaveHandle.NameAndObjId);
                // GatewayParentId was set to this handle above, so a slave whose parent differs is
                // moved under its gateway parent.
                if (slaveHandle.ParentId != slaveHandle.GatewayParentId)
                {
                    slaveHandle.Parent = slaveHandle.GatewayParent;
                }
            }
        }

        protected override bool CanBeConfiguredAsSlave(out System.Func<string> errorMsg, TypeId gatewayType)
        {
            errorMsg = () => "";
            // For a UDC gateway, device interface Ethernet or 2 returns true before any slot
            // check, so the plugged modules do not matter in that case.
            if (gatewayType == TypeId.UDC)
            {
                if (DeviceInterface == DeviceInterfaceProtocol.Ethernet || DeviceInterface == 2)
                {
                    // no Slot pluged modul check, see SkuiBug 149
                    return true;
                }
            }
            // In every other case, a DisplayInterface or Profinet module in either slot refuses
            // the slave role. For example, Slot2 = Profinet fails even when Slot1 is
            // NotConfigured.
            if (Slot1 == (int)ComModuleProtocol.DisplayInterface ||
                Slot1 == (int)ComModuleProtocol.Profinet ||
                Slot2 == (int)ComModuleProtocol.DisplayInterface ||
                Slot2 == (int)ComModuleProtocol.Profinet)
            {
                errorMsg = () => Resource.ErrorMsgOtherCommunicationModule_CAT_MESSAGE;
                return false;
            }

            return true;
        }
        protected override void ConfigureModule(int module, bool isForce)
        {
            // A request for NotConfigured on an Ethernet device leaves Slot1 unchanged.
            if (module == (int)ComModuleProtocol.NotConfigured && DeviceInterface == DeviceInterfaceProtocol.Ethernet)
            {
                return;
            }
            // firmware 1.xx has only one pluggable Slot, later have some
            if (Slot1 == module || Slot1 == (int)ComModuleProtocol.NotConfigured  || isForce)
            {
                // Slot1 is replaced when it already holds this module, is empty, or the call is
                // forced. For example, with Slot1 = RS485 and a request for Profinet, only isForce
                // avoids the exception.
                Slot1 = module;
            }
            else
            {
                throw new GatewayConflictException();
            }
        }

        protected override bool IsConfiguredAsGateway()
        {
            return true;
        }

        protected override bool IsConfiguredAsSlave(out string errorMsg)
        {
            errorMsg = "";

            // ToNotNull lets the code read TypeId without a separate null check on the gateway
            // parent.
            TypeId gatewayType =  Handle.GetGatewayParent().ToNotNull().TypeId;
            // Only these two gateway types add a rule: the device counts as a slave only over
            // RS485_Bus. Any other gateway type passes.
            if (gatewayType == TypeId.PAC4200 || gatewayType == TypeId.UMG)
            {
                return DeviceInterface == DeviceInterfaceProtocol.RS485_Bus;
            }

            return true;
        }

        protected override bool IsValidGatewayFor(TypeId typeId)
        {
            // Exactly one slave type is accepted; every other TypeId returns false.
            return typeId == TypeId.Sentron3VA;
        }

        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }

    }
}
