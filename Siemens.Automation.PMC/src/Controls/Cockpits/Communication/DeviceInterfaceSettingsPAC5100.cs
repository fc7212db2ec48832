/*
 * Builds Ethernet-only settings: the kind is set to Ethernet, the IP, port access and supervision
 * properties are added, and the Ethernet interface is attached. The TCP protocol list is also
 * narrowed for this device.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DeviceInterfaceSettingsPAC5100 : DeviceInterfaceSettings
    {
        internal DeviceInterfaceSettingsPAC5100(IProjectItemHandle handle)
            : base(handle)
        {
            this.InterfaceKind = InterfaceKind.Ethernet;

            AddProperty("IPAddress", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("SubnetMask", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("Gateway", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("Protocol", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("MACAddress", true, false, PropertyCategoryEnum.UseParent);
            // The port 502 access rights and the user port entries are added unconditionally, so
            // both port settings appear for every device of this type.
            AddProperty("AccessRightsForPort502", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("UseAnUserPortNumber", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("UserPortNumber", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("AccessRightsForUserPort", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("KeepAliveTime", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("CommunicationSupervisionTime", false, false, PropertyCategoryEnum.UseParent);

            AddDeviceInterfaceEthernet();
        }

        /// <summary>
        /// With forParameterSection true, which is the default, the list holds ModbusTcp and None.
        /// With false it holds only None, so Modbus TCP is offered only in the parameter section.
        /// </summary>
        internal override IEnumerable<Tuple<string, EthernetProtocol>> GetTcpProtocols(bool forParameterSection = true)
        {
            if (forParameterSection)
            {
                return GetDropDownEntries("TcpProtocol", EthernetProtocol.ModbusTcp, EthernetProtocol.None);
            }
            else
            {
                return GetDropDownEntries("TcpProtocol", EthernetProtocol.None);
            }
        }
    }
}
