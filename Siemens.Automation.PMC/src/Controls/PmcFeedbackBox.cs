using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// The program's message box (FeedbackHandler): icon, message, the button set asked for,
    /// optional details shown on demand and, for a dialog with an id, a "do not show again" box
    /// that stores the answer in KernelSettings.Default.DialogsToIgnore. The online wizard button
    /// closes with Cancel and sets IsRunWizard.
    /// </summary>
    public class PmcFeedbackBox : Form
    {
        private readonly PictureBox m_Icon;
        private readonly Label m_Message;
        private readonly TextBox m_Details;
        private readonly CheckBox m_DoNotShowAgain;
        private readonly FlowLayoutPanel m_Buttons;
        private DialogId m_DialogId;

        public PmcFeedbackBox()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Text = Application.ProductName;
            var root = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(8) };
            m_Icon = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize };
            m_Message = new Label { AutoSize = true, MaximumSize = new Size(480, 0) };
            m_Details = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Size = new Size(480, 120), Visible = false };
            m_DoNotShowAgain = new CheckBox { Text = "Do not show this message again", AutoSize = true, Visible = false };
            m_Buttons = new FlowLayoutPanel { AutoSize = true, Anchor = AnchorStyles.Right };
            root.Controls.Add(m_Icon, 0, 0);
            root.Controls.Add(m_Message, 1, 0);
            root.Controls.Add(m_Details, 1, 1);
            root.Controls.Add(m_DoNotShowAgain, 1, 2);
            root.Controls.Add(m_Buttons, 1, 3);
            Controls.Add(root);
        }

        public bool IsRunWizard { get; private set; }

        public void SetIcon(PmcFeedbackBoxIcon icon)
        {
            switch (icon)
            {
                case PmcFeedbackBoxIcon.Error:
                case PmcFeedbackBoxIcon.Stop:
                    m_Icon.Image = SystemIcons.Error.ToBitmap();
                    break;
                case PmcFeedbackBoxIcon.Warning:
                    m_Icon.Image = SystemIcons.Warning.ToBitmap();
                    break;
                case PmcFeedbackBoxIcon.Question:
                    m_Icon.Image = SystemIcons.Question.ToBitmap();
                    break;
                default:
                    m_Icon.Image = SystemIcons.Information.ToBitmap();
                    break;
            }
        }

        public void SetMessage(string message)
        {
            m_Message.Text = message;
        }

        public void SetDetails(string details)
        {
            m_Details.Text = details;
            // a set without a Details button shows the details at once
            m_Details.Visible = !string.IsNullOrEmpty(details) && !m_Buttons.Controls.ContainsKey("Details");
        }

        public void SetDialogId(DialogId dialogId)
        {
            m_DialogId = dialogId;
            m_DoNotShowAgain.Visible = !dialogId.Equals(DialogId.Undefined);
        }

        public void SetButtons(PmcFeedbackBoxButton buttons)
        {
            string name = buttons.ToString();
            if (name.StartsWith("OnlineWizard"))
            {
                AddButton("Online wizard", DialogResult.Cancel).Click += (s, e) => IsRunWizard = true;
            }
            if (name.Contains("Yes"))
            {
                AddButton("Yes", DialogResult.Yes);
                AddButton("No", DialogResult.No);
            }
            if (name.StartsWith("OK") || name.Contains("WizardOK"))
            {
                AddButton("OK", DialogResult.OK);
            }
            if (name.Contains("Retry"))
            {
                AddButton("Retry", DialogResult.Retry);
            }
            if (name.StartsWith("Install"))
            {
                AddButton("Install", DialogResult.OK);
            }
            if (name.Contains("Append"))
            {
                AddButton("Append", DialogResult.OK);
            }
            if (name.Contains("Overwrite"))
            {
                AddButton("Overwrite", DialogResult.Yes);
            }
            if (name.Contains("Openlink"))
            {
                AddButton("Open link", DialogResult.Yes);
            }
            if (name.Contains("Cancel"))
            {
                AddButton("Cancel", DialogResult.Cancel);
            }
            if (name.Contains("Details"))
            {
                var details = new Button { Name = "Details", Text = "Details", Enabled = !name.EndsWith("Dimmed") };
                details.Click += (s, e) => m_Details.Visible = !m_Details.Visible;
                m_Buttons.Controls.Add(details);
            }
        }

        public void SetAcceptButton(PmcFeedbackBoxAcceptButton acceptButton)
        {
            AcceptButton = FindButton((DialogResult)System.Enum.Parse(typeof(DialogResult), acceptButton.ToString()));
            // the accept button has the focus, so Enter gives its answer
            if (AcceptButton != null)
            {
                ActiveControl = (Control)AcceptButton;
            }
        }

        /// <summary>
        /// Escape answers Cancel where the set has it, else No, else the only button.
        /// </summary>
        public void SetCancelButton(PmcFeedbackBoxButton buttons)
        {
            CancelButton = FindButton(DialogResult.Cancel) ?? FindButton(DialogResult.No) ?? FindButton(DialogResult.OK);
        }

        /// <summary>
        /// The feedback box shown at the moment, null while none is open.
        /// </summary>
        public static PmcFeedbackBox Actual { get; private set; }

        protected override void OnShown(System.EventArgs e)
        {
            Actual = this;
            base.OnShown(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (Actual == this)
            {
                Actual = null;
            }
            if (m_DoNotShowAgain.Visible && m_DoNotShowAgain.Checked && DialogResult != DialogResult.Cancel)
            {
                KernelSettings.Default.DialogsToIgnore.Set(m_DialogId, new DialogState(DialogResult));
            }
            base.OnFormClosed(e);
        }

        private Button AddButton(string text, DialogResult result)
        {
            var button = new Button { Text = text, DialogResult = result };
            m_Buttons.Controls.Add(button);
            return button;
        }

        private Button FindButton(DialogResult result)
        {
            foreach (Control control in m_Buttons.Controls)
            {
                var button = control as Button;
                if (button != null && button.DialogResult == result && button.Text != "Online wizard")
                {
                    return button;
                }
            }
            return null;
        }
    }
}
