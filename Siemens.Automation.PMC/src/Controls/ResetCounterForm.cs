using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Dialog in which the user ticks the process energy counters of a device that are reset.
    /// </summary>
    public class ResetCounterForm : XtraForm
    {
        private readonly CheckedListBox m_CounterList;

        public ResetCounterForm(List<IChannel> resetCounterCollection, Device device)
        {
            Text = device.Text;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 200);

            m_CounterList = new CheckedListBox { CheckOnClick = true, FormattingEnabled = true, Location = new Point(12, 12), Size = new Size(336, 142) };
            // a channel's Text is an explicit interface member, which a display member does not reach
            m_CounterList.Format += (sender, e) => e.Value = ((IChannel)e.ListItem).Text;
            m_CounterList.Items.AddRange(resetCounterCollection.Cast<object>().ToArray());
            var okButton = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 166), Size = new Size(75, 23) };
            var cancelButton = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 166), Size = new Size(75, 23) };
            Controls.Add(m_CounterList);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// The ticked counters.
        /// </summary>
        public List<IChannel> CounterCollection
        {
            get { return m_CounterList.CheckedItems.Cast<IChannel>().ToList(); }
        }
    }
}
