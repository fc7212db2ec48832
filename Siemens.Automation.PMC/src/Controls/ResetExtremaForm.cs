using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Lets the user pick the extreme values (minima/maxima) to reset, or all of them.
    /// </summary>
    public class ResetExtremaForm : SimpleDialog
    {
        private readonly List<ResetExtremaData> m_Channels;
        private readonly CheckedListBox m_List;
        private readonly CheckBox m_ResetAll;

        public ResetExtremaForm(List<ResetExtremaData> channels)
        {
            m_Channels = channels;
            Text = "Reset extreme values";
            m_List = AddRow(new CheckedListBox { Width = 320, Height = 200, CheckOnClick = true });
            foreach (ResetExtremaData channel in channels)
            {
                m_List.Items.Add(channel.Name, channel.Selected);
            }
            m_ResetAll = AddRow(new CheckBox { Text = "Reset all", AutoSize = true });
            m_ResetAll.CheckedChanged += (s, e) => m_List.Enabled = !m_ResetAll.Checked;
        }

        public bool ResetAll
        {
            get { return m_ResetAll.Checked; }
        }

        /// <summary>
        /// The checked channels, marked Selected.
        /// </summary>
        public List<ResetExtremaData> SelectedChannels
        {
            get
            {
                for (int i = 0; i < m_Channels.Count; i++)
                {
                    m_Channels[i].Selected = ResetAll || m_List.GetItemChecked(i);
                }
                return m_Channels.Where(x => x.Selected).ToList();
            }
        }
    }
}
