using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Siemens.Automation.PMC.Controls.Dialogs
{
    /// <summary>
    /// Dialog that switches digital outputs on or off. The states are written back into the given
    /// outputs when the user confirms.
    /// </summary>
    public class ChangingDigitalOutputs : XtraForm, IChangingDigitalOutputsDialog
    {
        private readonly List<DigitalOutputInstance> m_DigitalOutputs;
        private readonly List<CheckBox> m_OutputBoxes;

        public ChangingDigitalOutputs(IList<DigitalOutputInstance> bitCrumbs)
        {
            m_DigitalOutputs = bitCrumbs.ToList();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 50 + 28 * m_DigitalOutputs.Count);

            m_OutputBoxes = m_DigitalOutputs.Select((output, i) => new CheckBox
            {
                Text = output.Text,
                Checked = output.Value,
                Location = new Point(12, 12 + 28 * i),
                Size = new Size(276, 22)
            }).ToList();
            Controls.AddRange(m_OutputBoxes.ToArray());

            var okButton = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(132, ClientSize.Height - 34), Size = new Size(75, 23) };
            var cancelButton = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(213, ClientSize.Height - 34), Size = new Size(75, 23) };
            okButton.Click += (sender, e) =>
            {
                for (int i = 0; i < m_DigitalOutputs.Count; i++)
                {
                    m_DigitalOutputs[i].Value = m_OutputBoxes[i].Checked;
                }
            };
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// The outputs with the states the user chose.
        /// </summary>
        public List<DigitalOutputInstance> DigitalOutputCollection
        {
            get { return m_DigitalOutputs; }
        }
    }
}
