using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    /// The security cockpit (created by a ControlDisplay): the security panels of the device, each
    /// driven by its logic. A UDC shows the status and firewall of its internal and external
    /// interfaces, a 3WA the IP whitelist of its COM190 modules, a 3WL its subnet protection and IP
    /// whitelist, a meter its TCP/IP settings, subnet protection, password and write protection.
    /// </summary>
    public class SecurityDisplayControl : DisplayControl
    {
        private readonly FlowLayoutPanel m_Panels;
        private readonly List<ISecurityLogic> m_Logics = new List<ISecurityLogic>();
        private readonly List<Action> m_Closes = new List<Action>();

        public SecurityDisplayControl()
        {
            m_Panels = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoScroll = true, WrapContents = false, Dock = DockStyle.Fill };
            Controls.Add(m_Panels);
        }

        public SecurityDisplayControl(Business.Properties.Display display, bool configurationMode)
            : base(display, configurationMode)
        {
            m_Panels = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoScroll = true, WrapContents = false, Location = new System.Drawing.Point(ContentX, ContentY), Size = new System.Drawing.Size(ContentWidth, ContentHeight), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            Controls.Add(m_Panels);
        }

        public override void ShowItem(ProjectItem item)
        {
            var device = (Device)item;
            TypeId typeId = device.Handle.TypeId;
            if (typeId == TypeId.UDC)
            {
                var internalStatus = new InternalStatusOverviewLogic(this, Add(new InternalStatusOverviewControl()), device);
                Use(internalStatus, internalStatus.Close);
                var externalStatus = new ExternalStatusOverviewLogic(this, Add(new ExternalStatusOverviewControl()), device);
                Use(externalStatus, externalStatus.Close);
                var internalFirewall = new InternalFirewallLogic(this, Add(new InternalFirewallSettingsControl()), device);
                Use(internalFirewall, internalFirewall.Close);
                var externalFirewall = new ExternalFirewallLogic(this, Add(new ExternalFirewallSettingsControl()), device);
                Use(externalFirewall, externalFirewall.Close);
            }
            else if (typeId == TypeId.Sentron3WA)
            {
                var whitelist = new IPWhitelistingLogicV2(this, Add(new IPWhitelistingV2()), device);
                Use(whitelist, whitelist.Close);
            }
            else if (typeId == TypeId.Sentron3WL)
            {
                var subnet = new SubnetProtectionLogic(this, Add(new SubnetProtectionControl()), device);
                Use(subnet, subnet.Close);
                var whitelist = new IPWhitelistingLogic(this, Add(new IPwhitelisting()), device);
                Use(whitelist, whitelist.Close);
            }
            else
            {
                var tcpIp = new TcpIpSettingsLogic(this, Add(new TcpIpSettingsControl()), device);
                Use(tcpIp, tcpIp.Close);
                var subnet = new SubnetProtectionLogic(this, Add(new SubnetProtectionControl()), device);
                Use(subnet, subnet.Close);
                var password = new PasswordProtectionLogic(this, Add(new ProtectionControl("PasswordProtection")), device);
                Use(password, password.Close);
                var write = new WriteProtectionLogic(this, Add(new ProtectionControl("WriteProtection")), device);
                Use(write, write.Close);
            }
            Runtime.Runtime.Instance.AfterRuntimeModeChanged += OnAfterRuntimeModeChanged;
            m_Logics.ForEach(x => x.RuntimeModeChanged(Runtime.Runtime.Running));
        }

        public override IEnumerable<IRuntimeInfo> GetCheckedInChannels(out bool firstIsKeepAliveChannel)
        {
            firstIsKeepAliveChannel = false;
            return m_Logics.SelectMany(x => x.GetCheckedInChannels()).Where(x => x != null).ToList();
        }

        public override void Close()
        {
            Runtime.Runtime.Instance.AfterRuntimeModeChanged -= OnAfterRuntimeModeChanged;
            m_Closes.ForEach(x => x());
            m_Closes.Clear();
            m_Logics.Clear();
            base.Close();
        }

        private void Use(ISecurityLogic logic, Action close)
        {
            m_Logics.Add(logic);
            m_Closes.Add(close);
        }

        private T Add<T>(T panel) where T : Control
        {
            m_Panels.Controls.Add(panel);
            return panel;
        }

        private void OnAfterRuntimeModeChanged(object sender, RuntimeEventArgs e)
        {
            m_Logics.ForEach(x => x.RuntimeModeChanged(e.Running));
        }
    }
}
