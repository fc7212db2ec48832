/*
 * Reads five security-related properties from the PAC4200 one by one, stores each raw value and
 * lets the device adjust it, then raises the security-settings-updated event. A property whose
 * read fails is skipped, but a broken network stops the loop and suppresses the event.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
  public class UploadSecuritySettings : PAC4200DeviceAction
  {
    private readonly string[] m_SecurityPropertiesToBeRead = new[]
    {
      "CommunicationPassword",
      "SubnetFirewallProtection",
      "PasswordProtection",
      "DHCP",
      "Port"
    };

    public UploadSecuritySettings(Device device, string actionText) : base(device, actionText) {}

    public override void Execute() {
      foreach (var propertyName in m_SecurityPropertiesToBeRead) {
        var prop = Device.ParameterSetProperties.Get<Properties.IDeviceProperty>(propertyName);

        ushort[] result;
        if (!ReceiveFromDevice(prop, out result)) {
          if (Status.Error.Is<NetworkBrokenError>()) {
            break;
          }
          else continue;
        }

        prop.TransportValue = result;
        Device.AdjustProperty(prop);
      }

      if (!Status.Error.Is<NetworkBrokenError>()) {
        Device.InvokeSecuritySettingsUpdated();
      }
    }
  }
}
