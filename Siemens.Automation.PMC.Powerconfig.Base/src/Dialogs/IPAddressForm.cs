/*
 * A modal dialog for entering an IP address, netmask and gateway in three masked text boxes. The
 * three properties convert between the box text and System.Net.IPAddress through PconfConvert in
 * both directions, so a caller can set them before showing the form and read them back once it
 * closes with OK. The OK button carries DialogResult.OK, but its click handler runs
 * ValidateIPAdress and resets the result to None when any field does not parse, which keeps the
 * form open. Cancel closes the form with DialogResult.Cancel without any check, and Help opens the
 * help topic for the IP assignment dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;

using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Powerconfig.Base;

using log4net;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Powerconfig.Base.Dialogs
{
    /// <summary>
    /// Form to enter IP address, netmask and gateway for a device
    /// </summary>
    public class IPAddressForm : Form
    {

        #region private instance attributes
        private System.ComponentModel.IContainer components;
        private Label lblLine1;
        private Label lblIPAddress;
        private MaskedTextBox txtIPAddress;
        private Button btnHelp;
        private Button btnCancel;
        private Button btnOk;
        private Label lblIPNetmask;
        private MaskedTextBox txtIPNetmask;
        private Label lblIPGateway;
        private MaskedTextBox txtIPGateway;
        #endregion //private instance attributes
        #region public instance attributes
        public System.Net.IPAddress IPAddress
        {
            get
            {
                // The value comes straight from PconfConvert.GetIPAddress, which ValidateIPAdress
                // treats as null for text it cannot parse, so this getter can return null unless
                // the form was closed through a successful OK.
                return PconfConvert.GetIPAddress(txtIPAddress.Text);
            }
            set
            {
                txtIPAddress.Text = PconfConvert.ConvertIPAddressToString(value);
            }
        }

        public System.Net.IPAddress Netmask
        {
            get
            {
                return PconfConvert.GetIPAddress(txtIPNetmask.Text);
            }
            set
            {
                txtIPNetmask.Text = PconfConvert.ConvertIPAddressToString(value);
            }
        }

        public System.Net.IPAddress Gateway
        {
            get
            {
                return PconfConvert.GetIPAddress(txtIPGateway.Text);
            }
            set
            {
                txtIPGateway.Text = PconfConvert.ConvertIPAddressToString(value);
            }
        }
        #endregion // public instance attributes
        #region constructors
        /// <summary>
        /// ctor
        /// </summary>
        public IPAddressForm()
        {
            InitializeComponent();

            // These handlers are attached after InitializeComponent because the buttons exist only
            // once it has run; the Shown handler is wired inside InitializeComponent instead.
            btnOk.Click += new EventHandler(btnOk_Click);
            btnHelp.Click +=new EventHandler(btnHelp_Click);
        }
        #endregion // constructors
        #region private methods

        /// <summary>
        /// Checks, if the mask fields for the ip addresses have correct values!
        /// </summary>
        /// <returns>true, if the ip address is correct</returns>
        private bool ValidateIPAdress()
        {
            // The fields are checked in the order address, gateway, netmask, and the first failure
            // returns at once, so one click on OK shows at most one message box; all three use the
            // same text and do not say which field was wrong.
            if (PconfConvert.GetIPAddress(txtIPAddress.Text) == null)
            {
                MessageBox.Show(Resources.IncorrectIPAddressMsg, Resources.MessageBoxErrorCaption);
                return false;
            }

            if (PconfConvert.GetIPAddress(txtIPGateway.Text) == null)
            {
                MessageBox.Show(Resources.IncorrectIPAddressMsg, Resources.MessageBoxErrorCaption);
                return false;
            }

            if (PconfConvert.GetIPAddress(txtIPNetmask.Text) == null)
            {
                MessageBox.Show(Resources.IncorrectIPAddressMsg, Resources.MessageBoxErrorCaption);
                return false;
            }

            return true;
        }
        #endregion

        #region eventhandler
        /// <summary>
        /// eventhandler for help button
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            PconfHelpManager help = PconfHelpManager.Instance();
            help.ShowHelp(HelpSupplierEnum.AssignIPDialog);
        }

        /// <summary>
        /// Eventhandler for ok button
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Button.OnClick copies btnOk.DialogResult (OK) to the form before this Click handler
            // runs, so setting None here afterwards is what cancels the close when validation
            // fails.
            if (!ValidateIPAdress())
            {
                // close must be aborted, when the form is not filled by the user in a correct way!
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Set focus to text field for IP-Address.
        /// </summary>
        private void IPAddressForm_Shown(object sender, EventArgs e)
        {
            // Shown is raised once, the first time the form is displayed, so this puts the caret
            // in the address box when the dialog opens.
            this.txtIPAddress.Focus();
        }
        #endregion //eventhandler
        #region disposing
        /// <summary>
        /// to dispose all used resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Component
        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IPAddressForm));
            this.lblLine1 = new System.Windows.Forms.Label();
            this.lblIPAddress = new System.Windows.Forms.Label();
            this.txtIPAddress = new System.Windows.Forms.MaskedTextBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblIPNetmask = new System.Windows.Forms.Label();
            this.txtIPNetmask = new System.Windows.Forms.MaskedTextBox();
            this.lblIPGateway = new System.Windows.Forms.Label();
            this.txtIPGateway = new System.Windows.Forms.MaskedTextBox();
            this.SuspendLayout();
            // 
            // lblLine1
            // 
            resources.ApplyResources(this.lblLine1, "lblLine1");
            this.lblLine1.Name = "lblLine1";
            // 
            // lblIPAddress
            // 
            resources.ApplyResources(this.lblIPAddress, "lblIPAddress");
            this.lblIPAddress.Name = "lblIPAddress";
            // 
            // txtIPAddress
            // 
            resources.ApplyResources(this.txtIPAddress, "txtIPAddress");
            this.txtIPAddress.Name = "txtIPAddress";
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // lblIPNetmask
            // 
            resources.ApplyResources(this.lblIPNetmask, "lblIPNetmask");
            this.lblIPNetmask.Name = "lblIPNetmask";
            // 
            // txtIPNetmask
            // 
            resources.ApplyResources(this.txtIPNetmask, "txtIPNetmask");
            this.txtIPNetmask.Name = "txtIPNetmask";
            // 
            // lblIPGateway
            // 
            resources.ApplyResources(this.lblIPGateway, "lblIPGateway");
            this.lblIPGateway.Name = "lblIPGateway";
            // 
            // txtIPGateway
            // 
            resources.ApplyResources(this.txtIPGateway, "txtIPGateway");
            this.txtIPGateway.Name = "txtIPGateway";
            // 
            // IPAddressForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.txtIPGateway);
            this.Controls.Add(this.lblIPGateway);
            this.Controls.Add(this.txtIPNetmask);
            this.Controls.Add(this.lblIPNetmask);
            this.Controls.Add(this.txtIPAddress);
            this.Controls.Add(this.lblIPAddress);
            this.Controls.Add(this.lblLine1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IPAddressForm";
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.IPAddressForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion //Component

    }
}
