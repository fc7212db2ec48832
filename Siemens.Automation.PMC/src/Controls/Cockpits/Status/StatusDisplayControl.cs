using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.Status
{
    /// <summary>
    /// Cockpit control showing the service states of a device (created by a ControlDisplay).
    /// </summary>
    public class StatusDisplayControl : DisplayControl
    {
        private readonly ServiceStatusControl m_ServiceStatusControl;
        private StatusOverviewLogic m_Logic;

        public StatusDisplayControl()
        {
            m_ServiceStatusControl = new ServiceStatusControl { Dock = DockStyle.Fill };
            Controls.Add(m_ServiceStatusControl);
        }

        public StatusDisplayControl(Business.Properties.Display display, bool configurationMode)
            : base(display, configurationMode)
        {
            m_ServiceStatusControl = new ServiceStatusControl { Location = new System.Drawing.Point(ContentX, ContentY), Size = new System.Drawing.Size(ContentWidth, ContentHeight), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            Controls.Add(m_ServiceStatusControl);
        }

        public override void ShowItem(ProjectItem item)
        {
            m_Logic = new StatusOverviewLogic(this, m_ServiceStatusControl, (Device)item);
            Runtime.Runtime.Instance.AfterRuntimeModeChanged += OnAfterRuntimeModeChanged;
        }

        public override IEnumerable<IRuntimeInfo> GetCheckedInChannels(out bool firstIsKeepAliveChannel)
        {
            firstIsKeepAliveChannel = false;
            return m_Logic != null ? ((IStatusControl)m_Logic).GetCheckedInChannels().Where(x => x != null).ToList() : Enumerable.Empty<IRuntimeInfo>();
        }

        public override void Close()
        {
            Runtime.Runtime.Instance.AfterRuntimeModeChanged -= OnAfterRuntimeModeChanged;
            if (m_Logic != null)
            {
                m_Logic.Close();
                m_Logic = null;
            }
            base.Close();
        }

        private void OnAfterRuntimeModeChanged(object sender, RuntimeEventArgs e)
        {
            if (m_Logic != null)
            {
                ((IStatusControl)m_Logic).RuntimeModeChanged(e.Running);
            }
        }
    }
}
