/*
 * Builds RS485 settings from the Slot1 RS485 parameters. The kind is forced to Serial whatever
 * interface was requested, and the RS485 interface is added after the four slot properties.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DeviceInterfaceSettingsPAC1500 : DeviceInterfaceSettings
    {

        internal DeviceInterfaceSettingsPAC1500(Business.IProjectItemHandle handle, InterfaceKind pcInterface)
            : base(handle)
        {
            // Ethernet only sets IsGatewayRequired; the kind stays Serial.
            if (pcInterface == InterfaceKind.Ethernet)
            {
                IsGatewayRequired = true;
            }

            this.InterfaceKind = InterfaceKind.Serial;

            AddProperty("Slot1_PacRS485_Address", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("Slot1_PacRS485_BaudRate", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("Slot1_PacRS485_BitSettings", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("Slot1_PacRS485_Protocol", false, false, PropertyCategoryEnum.UseParent);

            AddDeviceInterfaceRS485();
        }
    }
}
