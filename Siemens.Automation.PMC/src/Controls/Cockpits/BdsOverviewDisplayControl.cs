using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// Cockpit control of a BdsOverviewDisplay: lists the breakers the shown BDS device reports,
    /// refreshed whenever its breaker map changes.
    /// </summary>
    public class BdsOverviewDisplayControl : DisplayControl
    {
        private readonly DataGridView m_Grid;
        private PollBreakerData m_PollBreakerData;

        public BdsOverviewDisplayControl(BdsOverviewDisplay display, bool configurationMode)
            : base(display, configurationMode)
        {
            m_Grid = new DataGridView
            {
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                Bounds = ContentRectangle,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            Controls.Add(m_Grid);
        }

        public override void ShowItem(ProjectItem item)
        {
            ClosePolling();
            var bdsDevice = item as BDSDevice;
            if (bdsDevice == null || ConfigurationMode)
            {
                return;
            }
            m_PollBreakerData = new PollBreakerData(this, bdsDevice);
            m_PollBreakerData.DataChanged += OnDataChanged;
        }

        private void OnDataChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke((System.Action)delegate { OnDataChanged(sender, e); });
                return;
            }
            if (m_PollBreakerData != null)
            {
                m_Grid.DataSource = m_PollBreakerData.Data.ToList();
            }
        }

        public override IEnumerable<IRuntimeInfo> GetCheckedInChannels(out bool firstIsKeepAliveChannel)
        {
            firstIsKeepAliveChannel = false;
            return m_PollBreakerData == null ? Enumerable.Empty<IRuntimeInfo>() : m_PollBreakerData.GetCheckedInChannels().Where(x => x != null).ToList();
        }

        public override void Close()
        {
            ClosePolling();
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClosePolling();
            }
            base.Dispose(disposing);
        }

        private void ClosePolling()
        {
            if (m_PollBreakerData != null)
            {
                m_PollBreakerData.Dispose();
                m_PollBreakerData = null;
            }
        }
    }
}
