/*
 * Supplies communication parameters for a breaker that is reached through a gateway such as BDS,
 * TD500, TD400 or UDC. Identity values come from the breaker's IM0 and IM1 parameters, and
 * firmware data from the communication accessory. The front-interface address and baud rate depend
 * on whether the gateway parent is a TD400. IsPinned is set on the gateway parent while this body
 * is loaded. The slave checks tie the expected DeviceInterface to the gateway type.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business
{
    internal class CommunicationParametersSentron3VA : CommunicationParameters
    {
        private static readonly List<PropertyMapping> s_PropertyMappings = new List<PropertyMapping>
        {
            //DatSheet, DISC, PacPeakPwrDemand
            new PropertyMapping("Handle.Name","Name"),
            new PropertyMapping("TpfDeviceReference","TpfDeviceReference"),
            new PropertyMapping("Firmware", "Firmware"),
            new PropertyMapping("FirmwareRevision", "IDENT_BREAKER_IM0_DATA_ORIG_FirmwareRevision"),
            new PropertyMapping("FirmwareCom", "FirmwareCom"),
            new PropertyMapping("FirmwareComRevision", "COM_ACC_IM0_DATA_FirmwareRevision"),
            new PropertyMapping("EtuType","EtuType"),
            new PropertyMapping("DeviceInterface", "DeviceInterface"),

            new PropertyMapping("OrderNumber", "IDENT_BREAKER_IM0_DATA_ORIG_OrderNumber"), // TD500 Identification data - Catalog number // PmConfiguration,PacParameters
            new PropertyMapping("SerialNumber", "IDENT_BREAKER_IM0_DATA_ORIG_SerialNumber"),     // PmConfiguration, PacParameters
            new PropertyMapping("PlantIdentifier", "IDENT_BREAKER_IM1_DATA_IM1_DATA_TAG_FUNKTION"), // PmConfiguration,PacParameters
            new PropertyMapping("LocationIdentifier", "IDENT_BREAKER_IM1_DATA_IM1_DATA_TAG_LOCATION")   // PmConfiguration,PacParameters
        };

        internal override int FrontInterfaceSerialAddress
        {
            get
            {
                // With a TD400 gateway parent the front address is 4; with any other parent, no
                // parent or no handle it is 11.
                IProjectItemHandle gatewayHandle = Handle?.GetGatewayParent();
                if (gatewayHandle != null && gatewayHandle.TypeId == TypeId.TD400)
                {
                    return 4;
                }
                else
                {
                    return 11;
                }
            }
        }

        internal override BaudRate FrontIntefaceBaudRate
        {
            get
            {
                // Uses the same TD400 test as the address: 9600 baud behind a TD400, 38400
                // otherwise.
                IProjectItemHandle gatewayHandle = Handle?.GetGatewayParent();
                if (gatewayHandle != null && gatewayHandle.TypeId == TypeId.TD400)
                {
                    return BaudRate.BaudRate9600;  // Front port has 9600 baud rate
                }
                else
                {
                    return BaudRate.BaudRate38400;
                }
            }
        }

        /// <summary>
        /// The frame format stays 8E1 whichever gateway is used.
        /// </summary>
        internal override Format FrontIntefaceFormat => Format.Format8E1;

        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }

        // Relevant only for Sentron3VA_27/TD500 case
        internal override void OnBodyLoaded(ProjectItem body)
        {
            // The gateway parent is pinned after the base load and unpinned after the base unload,
            // so loads and unloads must come in pairs.
            base.OnBodyLoaded(body);
            IProjectItemHandle gatewayHandle = Handle.GetGatewayParent();
            if (gatewayHandle.IsNotNull())
            {
                gatewayHandle.IsPinned = true;
            }
        }

        // Relevant only for Sentron3VA_27/TD500 case
        internal override void OnBodyUnloading(ProjectItem body)
        {
            base.OnBodyUnloading(body);
            IProjectItemHandle gatewayHandle = Handle.GetGatewayParent();
            if (gatewayHandle.IsNotNull())
            {
                gatewayHandle.IsPinned = false;
            }
        }

        /// <summary>
        /// Only BDS gateways restrict slaves here: they need EtuType 7 or higher, so an EtuType of
        /// -1 is refused, unlike in IsConfiguredAsSlave. Any other gateway type is accepted.
        /// </summary>
        protected override bool CanBeConfiguredAsSlave(out Func<string> errorMsg, TypeId gatewayType)
        {
            errorMsg = () => { return ""; };
            if (gatewayType.IsBds())
            {
                if (EtuType >= 7)
                {
                    return true;
                }
                else
                {
                    errorMsg = () => Resource.ErrorMsgETU3xxIsNotSupportedViaBDS_CAT_MESSAGE;
                    return false;
                }
            }
            return true;
        }

        protected override bool IsConfiguredAsSlave(out string errorMsg)
        {
            errorMsg = "";
            TypeId gatewayType = Handle.GetGatewayParent().ToNotNull().TypeId;
            // Behind a BDS gateway an EtuType below 7 is an error unless it is -1, which skips the
            // error and falls through to the DeviceInterface test.
            if (gatewayType.IsBds())
            {
                if (EtuType < 7 && EtuType != -1)
                {
                    errorMsg = Resource.ErrorMsgETU3xxIsNotSupportedViaBDS_CAT_MESSAGE;
                    return false;
                }
                return DeviceInterface == (int)ModuleSlotType.SlotBDS;  // device interface for internal BDS
            }
            else if (gatewayType == TypeId.TD500)
            {
                // TD500CB and RS485TD400 are the values the TD500 and TD400 gateways write into a
                // slave's DeviceInterface in AddSlave, so a slave added that way passes.
                return DeviceInterface == (int)ModuleSlotType.SlotTD500CB;  // TD500 communication board
            }
            else if (gatewayType == TypeId.TD400)
            {
                return DeviceInterface == (int)ModuleSlotType.SlotRS485TD400;  // TD400 gateway module with RS485 interface
            }
            else if (gatewayType == TypeId.UDC)
            {
                return DeviceInterface == (int)ModuleSlotType.SlotUDC;  // UDC with TD1500 firmware and AP_VM which provide RS485/Ethernet Modbus gateway
            }
            else
            {
                // Under any other gateway type the slave counts as configured whatever its
                // DeviceInterface.
                return true;
            }
        }
    }
}
