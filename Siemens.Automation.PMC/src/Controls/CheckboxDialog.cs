using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Question with OK/Cancel and one check box (e.g. "do not ask again", "take the PC's time
    /// zone"); the check box state is handed back through the ref argument.
    /// </summary>
    public class CheckboxDialog : XtraForm
    {
        private readonly CheckBox m_CheckBox;

        private CheckboxDialog(string text, string checkboxText, bool isChecked, string caption, bool isWarning, bool isQuestion)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 150);

            int left = 12;
            if (isWarning || isQuestion)
            {
                var icon = new PictureBox { Image = (isWarning ? SystemIcons.Warning : SystemIcons.Question).ToBitmap(), Location = new Point(12, 12), Size = new Size(32, 32) };
                Controls.Add(icon);
                left = 56;
            }
            var label = new Label { Text = text, Location = new Point(left, 12), Size = new Size(408 - left, 70) };
            m_CheckBox = new CheckBox { Text = checkboxText, Checked = isChecked, Location = new Point(left, 86), Size = new Size(408 - left, 24), Visible = !string.IsNullOrEmpty(checkboxText) };
            var okButton = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(252, 118), Size = new Size(75, 23) };
            var cancelButton = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 118), Size = new Size(75, 23) };
            Controls.Add(label);
            Controls.Add(m_CheckBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// The check box state is taken over whatever button closes the dialog.
        /// </summary>
        public static DialogResult Show(string text, string checkboxText, ref bool isChecked, string caption = "", bool isWarning = false, bool isQuestion = false)
        {
            using (var dialog = new CheckboxDialog(text, checkboxText, isChecked, caption, isWarning, isQuestion))
            {
                DialogResult result = dialog.ShowDialog();
                isChecked = dialog.m_CheckBox.Checked;
                return result;
            }
        }
    }
}
