using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Dialog in which the user ticks the energy counters that are reset.
    /// </summary>
    public class RestoreEnergyCountersForm : XtraForm
    {
        private readonly List<CheckBox> m_CounterBoxes;

        private RestoreEnergyCountersForm(List<Tuple<string, bool, ushort>> energyCounters)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 50 + 28 * energyCounters.Count);

            m_CounterBoxes = energyCounters.Select((counter, i) => new CheckBox
            {
                Text = counter.Item1,
                Checked = counter.Item2,
                Location = new Point(12, 12 + 28 * i),
                Size = new Size(276, 22)
            }).ToList();
            Controls.AddRange(m_CounterBoxes.ToArray());

            var okButton = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(132, ClientSize.Height - 34), Size = new Size(75, 23) };
            var cancelButton = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(213, ClientSize.Height - 34), Size = new Size(75, 23) };
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// Shows the counters (text, ticked, value); on OK the ticked states are written back.
        /// </summary>
        public static DialogResult Show(ref List<Tuple<string, bool, ushort>> energyCounters)
        {
            using (var form = new RestoreEnergyCountersForm(energyCounters))
            {
                var result = form.ShowDialog();
                if (result == DialogResult.OK)
                {
                    energyCounters = energyCounters.Select((counter, i) => Tuple.Create(counter.Item1, form.m_CounterBoxes[i].Checked, counter.Item3)).ToList();
                }
                return result;
            }
        }
    }
}
