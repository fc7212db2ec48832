/*
 * Maps the PC interface to Serial, SerialTD400 or Bluetooth. It always marks a gateway as required
 * and adds the Modbus address only for Ethernet or Serial PC interfaces. The Modbus address upper
 * limit is fixed at 126.
 */
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DeviceInterfaceSettingsSentron3VA : DeviceInterfaceSettings
    {
        internal DeviceInterfaceSettingsSentron3VA(IProjectItemHandle handle, InterfaceKind pcInterface) : base(handle)
        {
            IsGatewayRequired = true;

            // Ethernet and every other kind fall to Serial here. Bluetooth is corrected just
            // below.
            InterfaceKind = pcInterface == InterfaceKind.SerialTD400 ? InterfaceKind.SerialTD400 : InterfaceKind.Serial;

            if (pcInterface == InterfaceKind.Bluetooth)
            {
                InterfaceKind = InterfaceKind.Bluetooth;
            }

            // This tests pcInterface, not InterfaceKind. An Ethernet PC interface therefore gets
            // the Modbus address even though its InterfaceKind is Serial.
            if (pcInterface == InterfaceKind.Ethernet || pcInterface == InterfaceKind.Serial)
            {
                AddProperty("ModbusAddress", false);
            }
        }

        internal override int ModbusAddressMaxValue => 126;
    }
}
