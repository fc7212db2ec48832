/*
 * Builds Serial settings from four RS485 properties, without a protocol entry, and attaches the
 * RS485 interface. An Ethernet request only sets IsGatewayRequired.
 */
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DeviceInterfaceSettingsPAC3120 : DeviceInterfaceSettings
    {
        internal DeviceInterfaceSettingsPAC3120(IProjectItemHandle handle, InterfaceKind pcInterface)
            : base(handle)
        {
            if (pcInterface == InterfaceKind.Ethernet)
            {
                IsGatewayRequired = true;
            }

            // The kind is Serial whatever pcInterface was, so the Ethernet check above never
            // changes which properties are added.
            this.InterfaceKind = InterfaceKind.Serial;

            AddProperty("RS485_Address", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("RS485_BaudRate", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("RS485_BitSettings", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("RS485_ResponseTime", false, false, PropertyCategoryEnum.UseParent);

            AddDeviceInterfaceRS485();
        }
    }
}
