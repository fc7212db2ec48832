using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Waits until the user has confirmed a protection change on the device: polls the check once a
    /// second until it reports Finished or Failed or the deadline passes, then shows the success or
    /// failure text and closes with OK. Cancel closes with DialogResult.Cancel.
    /// </summary>
    internal class WaitingDialog : Form
    {
        private readonly Func<WaitingDialogResult> m_Check;
        private readonly DateTime m_Deadline;
        private readonly Label m_Message;
        private readonly PictureBox m_Image;
        private readonly Button m_Button;
        private readonly Timer m_Timer;
        private string m_SuccessText;
        private string m_FailedText;

        public WaitingDialog(TypeId typeId, Func<WaitingDialogResult> check, DateTime deadline)
        {
            m_Check = check;
            m_Deadline = deadline;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            var panel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            m_Image = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize, Visible = false };
            m_Message = new Label { AutoSize = true, MaximumSize = new Size(400, 0) };
            m_Button = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            panel.Controls.Add(m_Image);
            panel.Controls.Add(m_Message);
            panel.Controls.Add(m_Button);
            Controls.Add(panel);
            CancelButton = m_Button;
            m_Timer = new Timer { Interval = 1000 };
            m_Timer.Tick += OnTick;
            Shown += (s, e) => m_Timer.Start();
        }

        public void Init(string caption, string message, string successText, string failedText)
        {
            Text = caption;
            m_Message.Text = message;
            m_SuccessText = successText;
            m_FailedText = failedText;
        }

        /// <summary>
        /// Shows the picture of the device whose parameter set has this name, when there is one.
        /// </summary>
        public void InitImage(string parameterSetName)
        {
            var image = Properties.Resource.ResourceManager.GetObject(parameterSetName) as Image;
            m_Image.Image = image;
            m_Image.Visible = image != null;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_Timer.Stop();
            m_Timer.Dispose();
            base.OnFormClosed(e);
        }

        private void OnTick(object sender, EventArgs e)
        {
            WaitingDialogResult result = m_Check();
            if (result == WaitingDialogResult.Running && DateTime.Now < m_Deadline)
            {
                return;
            }
            m_Timer.Stop();
            m_Message.Text = result == WaitingDialogResult.Finished ? m_SuccessText : m_FailedText;
            m_Button.Text = "Close";
            m_Button.DialogResult = DialogResult.OK;
            CancelButton = null;
            AcceptButton = m_Button;
        }
    }
}
