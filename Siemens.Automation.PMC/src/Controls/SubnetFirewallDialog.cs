using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Switches the subnet firewall of a device: shows the protection state read from the device
    /// and on OK writes the chosen state as the command { 0, level } to the command register.
    /// </summary>
    public class SubnetFirewallDialog : SimpleDialog
    {
        private readonly DeviceAction m_DeviceAction;
        private readonly ushort m_CommandAddress;
        private readonly CheckBox m_Protection;

        public SubnetFirewallDialog(DeviceAction deviceAction, IDeviceProperty protection, ushort commandAddress)
            : this(deviceAction, protection, commandAddress, "Allow access only from the own subnet")
        {
        }

        protected SubnetFirewallDialog(DeviceAction deviceAction, IDeviceProperty protection, ushort commandAddress, string protectionText)
        {
            m_DeviceAction = deviceAction;
            m_CommandAddress = commandAddress;
            Text = deviceAction.Text;
            m_Protection = AddRow(new CheckBox { Text = protectionText, AutoSize = true });
            ushort[] data;
            if (protection != null && deviceAction.ReceiveFromDevice(protection, out data) && data != null && data.Length > 0)
            {
                m_Protection.Checked = data[data.Length - 1] != 0;
            }
            OkButton.Click += (s, e) => m_DeviceAction.SendToDevice(new Address(m_CommandAddress), new ActionCommand(new ushort[] { 0, m_Protection.Checked ? (ushort)1 : (ushort)0 }));
        }
    }

    /// <summary>
    /// Switches the IP whitelisting of a breaker in the same way.
    /// </summary>
    public class IPwhitelistingDialog : SubnetFirewallDialog
    {
        public IPwhitelistingDialog(DeviceAction deviceAction, IDeviceProperty whitelisting, ushort commandAddress)
            : base(deviceAction, whitelisting, commandAddress, "Allow access only from the whitelisted IP addresses")
        {
        }
    }
}
