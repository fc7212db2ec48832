using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// Shared part of the cockpit displays that watch a few channels of the shown device: checks
    /// the channels in while the runtime runs and draws one line "channel text: value" each.
    /// </summary>
    public class ChannelValuesDisplayControl : DisplayControl
    {
        private readonly ParameterSetItem[] m_Items;
        private readonly bool m_DoNotCareOfCommunicationState;
        private readonly List<IRuntimeInfo> m_Channels = new List<IRuntimeInfo>();
        private readonly Dictionary<string, double> m_Values = new Dictionary<string, double>();

        protected ChannelValuesDisplayControl(Display display, bool configurationMode, bool doNotCareOfCommunicationState, params ParameterSetItem[] items)
            : base(display, configurationMode)
        {
            m_Items = items.Where(x => x != null).ToArray();
            m_DoNotCareOfCommunicationState = doNotCareOfCommunicationState;
        }

        public override void ShowItem(ProjectItem item)
        {
            CheckOut();
            var device = item as Device;
            if (device == null || ConfigurationMode)
            {
                return;
            }
            foreach (ParameterSetItem parameterSetItem in m_Items)
            {
                var channel = device.ParameterSetChannels.Get<IRuntimeInfo>(parameterSetItem.Name);
                if (channel != null)
                {
                    m_Channels.Add(channel);
                    channel.CheckIn(OnChannelValue, m_DoNotCareOfCommunicationState);
                }
            }
        }

        public override IEnumerable<IRuntimeInfo> GetCheckedInChannels(out bool firstIsKeepAliveChannel)
        {
            firstIsKeepAliveChannel = false;
            return m_Channels.ToList();
        }

        public override void Close()
        {
            CheckOut();
            base.Close();
        }

        private void CheckOut()
        {
            foreach (IRuntimeInfo channel in m_Channels)
            {
                channel.CheckOut(OnChannelValue);
            }
            m_Channels.Clear();
            m_Values.Clear();
        }

        private void OnChannelValue(object sender, ChannelValueEventArgs e)
        {
            if (e.Channel == null)
            {
                return;
            }
            lock (m_Values)
            {
                m_Values[e.Channel.Name] = e.Value;
            }
            if (IsHandleCreated)
            {
                BeginInvoke((System.Action)delegate { CheckCommunicationError(); Invalidate(); });
            }
        }

        protected override void Draw(PaintEventArgs e)
        {
            base.Draw(e);
            int y = ContentY + 2;
            foreach (ParameterSetItem item in m_Items)
            {
                double value;
                string text;
                lock (m_Values)
                {
                    text = m_Values.TryGetValue(item.Name, out value) ? value.ToString(CultureInfo.CurrentCulture) : "-";
                }
                TextRenderer.DrawText(e.Graphics, item.Text + ": " + text, Font, new Rectangle(ContentX + 4, y, ContentWidth - 8, Font.Height + 2), ForeColor, TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                y += Font.Height + 4;
            }
        }
    }
}
