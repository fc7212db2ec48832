using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Dialog listing the counters of a device: each one can be ticked and given the value it is
    /// set to. Only the ticked counters are written.
    /// </summary>
    public class SetCountersForm : XtraForm
    {
        private readonly List<IChannel> m_Counters;
        private readonly List<CheckBox> m_ActiveBoxes = new List<CheckBox>();
        private readonly List<TextBox> m_ValueBoxes = new List<TextBox>();

        /// <param name="counters">the counters shown</param>
        /// <param name="allActive">whether every counter starts ticked</param>
        public SetCountersForm(List<IChannel> counters, bool allActive)
        {
            m_Counters = counters ?? new List<IChannel>();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 50 + 28 * m_Counters.Count);

            for (int i = 0; i < m_Counters.Count; i++)
            {
                var counter = m_Counters[i];
                var activeBox = new CheckBox { Text = counter.Text, Checked = allActive, Location = new Point(12, 12 + 28 * i), Size = new Size(260, 22) };
                var lastValue = ((IRuntimeInfo)counter).LastValueEventArgs;
                var valueBox = new TextBox { Text = lastValue != null && lastValue.DataTransfer == DataTransfer.ValidData ? lastValue.Value.ToString(CultureInfo.CurrentCulture) : "0", Location = new Point(280, 12 + 28 * i), Size = new Size(90, 22) };
                var unitLabel = new Label { Text = counter.Unit, Location = new Point(374, 15 + 28 * i), Size = new Size(40, 22) };
                m_ActiveBoxes.Add(activeBox);
                m_ValueBoxes.Add(valueBox);
                Controls.Add(activeBox);
                Controls.Add(valueBox);
                Controls.Add(unitLabel);
            }

            var okButton = new SimpleButton { Text = "OK", Location = new Point(252, ClientSize.Height - 34), Size = new Size(75, 23) };
            var cancelButton = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, ClientSize.Height - 34), Size = new Size(75, 23) };
            okButton.Click += OnOkButtonClick;
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// The ticked counters with the value each one is set to.
        /// </summary>
        public List<Tuple<IChannel, double>> CounterCollection
        {
            get
            {
                var counters = new List<Tuple<IChannel, double>>();
                for (int i = 0; i < m_Counters.Count; i++)
                {
                    if (m_ActiveBoxes[i].Checked)
                    {
                        counters.Add(Tuple.Create(m_Counters[i], ParseValue(m_ValueBoxes[i].Text)));
                    }
                }
                return counters;
            }
        }

        /// <summary>
        /// Sets every counter's value to 0.
        /// </summary>
        public void ResetAllCounters()
        {
            m_ValueBoxes.ForEach(x => x.Text = "0");
        }

        public void SetAllActive(bool active)
        {
            m_ActiveBoxes.ForEach(x => x.Checked = active);
        }

        private static double ParseValue(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : double.NaN;
        }

        /// <summary>
        /// Closes with OK only when every ticked counter holds a number.
        /// </summary>
        private void OnOkButtonClick(object sender, EventArgs e)
        {
            var invalid = m_ValueBoxes.Where((box, i) => m_ActiveBoxes[i].Checked && double.IsNaN(ParseValue(box.Text))).FirstOrDefault();
            if (invalid != null)
            {
                invalid.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
