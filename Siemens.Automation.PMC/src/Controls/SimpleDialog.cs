using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Base of the small dialogs the device actions show: rows of labelled fields above an OK and a
    /// Cancel button, sized to their content.
    /// </summary>
    public class SimpleDialog : Form
    {
        private readonly TableLayoutPanel m_Table;
        private readonly Button m_Ok;
        private readonly Button m_Cancel;

        public SimpleDialog(DialogResult okResult = DialogResult.OK, DialogResult cancelResult = DialogResult.Cancel)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            var root = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            m_Table = new TableLayoutPanel { AutoSize = true, ColumnCount = 2 };
            m_Ok = new Button { Text = "OK", DialogResult = okResult };
            m_Cancel = new Button { Text = "Cancel", DialogResult = cancelResult };
            var buttons = new FlowLayoutPanel { AutoSize = true, Anchor = AnchorStyles.Right };
            buttons.Controls.Add(m_Ok);
            buttons.Controls.Add(m_Cancel);
            root.Controls.Add(m_Table);
            root.Controls.Add(buttons);
            Controls.Add(root);
            AcceptButton = m_Ok;
            CancelButton = m_Cancel;
        }

        protected Button OkButton
        {
            get { return m_Ok; }
        }

        protected Button CancelDialogButton
        {
            get { return m_Cancel; }
        }

        protected TextBox AddTextBox(string label, bool password = false)
        {
            var textBox = new TextBox { UseSystemPasswordChar = password, Width = 180 };
            AddRow(label, textBox);
            return textBox;
        }

        protected T AddRow<T>(string label, T control) where T : Control
        {
            int row = m_Table.RowCount++;
            m_Table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            m_Table.Controls.Add(control, 1, row);
            return control;
        }

        protected T AddRow<T>(T control) where T : Control
        {
            int row = m_Table.RowCount++;
            m_Table.Controls.Add(control, 0, row);
            return control;
        }
    }
}
