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
    /// Dialog that switches the status bits and output module outputs of a 3WL on or off. The
    /// current states are read from the device; the chosen ones are written back into the crumbs
    /// (1 on, 0 off) when the user confirms.
    /// </summary>
    public class ChangingDigitalOutputs3WL : XtraForm
    {
        private readonly List<ICompoundElement> m_BitCrumbs;
        private readonly List<CheckBox> m_OutputBoxes;

        public ChangingDigitalOutputs3WL(DeviceAction deviceAction, List<ICompoundElement> bitCrumbs)
        {
            m_BitCrumbs = bitCrumbs;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 50 + 28 * m_BitCrumbs.Count);

            // A crumb whose compound cannot be read keeps the state the project holds.
            foreach (var compound in m_BitCrumbs.Select(x => x.Compound).Distinct())
            {
                ushort[] data;
                if (deviceAction.ReceiveFromDevice(compound, out data))
                {
                    compound.TransportValue = data;
                }
            }

            m_OutputBoxes = m_BitCrumbs.Select((crumb, i) => new CheckBox
            {
                Text = crumb.Text,
                Checked = crumb.Value.IsValueValid && (crumb.Value.ToString() == @"1" || crumb.Value.ToString() == @"True"),
                Location = new Point(12, 12 + 28 * i),
                Size = new Size(276, 22)
            }).ToList();
            Controls.AddRange(m_OutputBoxes.ToArray());

            var okButton = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(132, ClientSize.Height - 34), Size = new Size(75, 23) };
            var cancelButton = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(213, ClientSize.Height - 34), Size = new Size(75, 23) };
            okButton.Click += (sender, e) =>
            {
                for (int i = 0; i < m_BitCrumbs.Count; i++)
                {
                    m_BitCrumbs[i].SetValueRaw(m_OutputBoxes[i].Checked ? 1 : 0);
                }
            };
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// The crumbs with the states the user chose.
        /// </summary>
        public List<ICompoundElement> BitCrumbCollection
        {
            get { return m_BitCrumbs; }
        }
    }
}
