using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Ipc
{
    /// <summary>
    /// PROFIBUS ident number 0x80C0 stands for a 3VL and a 3WL alike: the user tells which breaker the
    /// TPF device is. OK gives Tpf.DeviceId3VL or Tpf.DeviceId3WL in TpfDeviceId.
    /// </summary>
    public class FormChooseBreakerType : Form
    {
        private readonly RadioButton m_RadioButton3VL;
        private readonly RadioButton m_RadioButton3WL;

        public FormChooseBreakerType(string identNumber, string label)
        {
            Text = label;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 130);
            Controls.Add(new Label { Text = label + " (" + identNumber + ")", Location = new Point(12, 12), AutoSize = true });
            m_RadioButton3VL = new RadioButton { Text = "SENTRON 3VL", Location = new Point(12, 36), AutoSize = true, Checked = true };
            m_RadioButton3WL = new RadioButton { Text = "SENTRON 3WL", Location = new Point(12, 60), AutoSize = true };
            var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(132, 95) };
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(213, 95) };
            Controls.AddRange(new Control[] { m_RadioButton3VL, m_RadioButton3WL, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        public int TpfDeviceId
        {
            get { return m_RadioButton3WL.Checked ? Tpf.DeviceId3WL : Tpf.DeviceId3VL; }
        }
    }
}
