/*
 * A fixed-size warning dialog with a caption, a message and two button texts, each set through a
 * property that writes straight into the form or its controls. The five-argument constructor runs
 * the designer setup, then fills those texts and keeps a help reference. Continue ends a modal
 * showing with DialogResult.Yes and Cancel with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
    public partial class BootloaderWarningDialog : Form
    {
        /// <summary>
        /// Help page reference, set only by the five-argument constructor and left null with the
        /// parameterless one; it is read only when help is requested.
        /// </summary>
        private OnlineHelpInfo bootloaderHelpPageInfo;

        public string Caption
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public string Message
        {
            get { return this.bootloaderMessage_Lbl.Text; }
            set { this.bootloaderMessage_Lbl.Text = value; }
        }
        
        public string ContinueText
        {
            get { return this.continue_Btn.Text; }
            set { this.continue_Btn.Text = value; }
        }

        public string CancelText
        {
            get { return this.cancel_Btn.Text; }
            set { this.cancel_Btn.Text = value; }
        }

        public BootloaderWarningDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the controls exist before the property
        /// setters write to them.
        /// </summary>
        public BootloaderWarningDialog(string message, string caption, string continueText, string cancelText, OnlineHelpInfo info)
            : this()
        {
            this.Message                                        = message;
            this.Caption                                        = caption;
            this.ContinueText                                   = continueText;
            this.CancelText                                     = cancelText;
            this.bootloaderHelpPageInfo                         = info;
        }

        private void continue_Btn_Click(object sender, EventArgs e)
        {
            // This is Yes, not OK, so a caller has to compare the result of ShowDialog against
            // DialogResult.Yes.
            DialogResult = DialogResult.Yes;
        }

        private void cancel_Btn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void help_Btn_Click(object sender, EventArgs e)
        {
            PconfHelpManager.Instance().ShowHelp(bootloaderHelpPageInfo);
        }

    }
}
