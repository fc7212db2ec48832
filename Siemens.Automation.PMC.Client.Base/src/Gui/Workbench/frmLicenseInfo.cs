/*
 * Shows a fixed-size licence warning dialog built from resources, holding a read-only multiline
 * text box, a close button and a checkbox. A caller can set MessageText and, after the dialog
 * closes, read ShowNever, which tracks the checkbox. On load the form joins the workbench's visual
 * style manager when a workbench view exists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    /// <summary>
    /// Licence warning dialog. Its only button returns DialogResult.OK and is the AcceptButton, so
    /// pressing Enter closes it the same way.
    /// </summary>
    public class frmLicenseInfo : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        #region windows generated code

        /// <summary>
        /// InitializeComponent never assigns components, so it can stay null and the null check
        /// keeps disposal from throwing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        Janus.Windows.EditControls.UIGroupBox uiGroupBoxBackground;
        Janus.Windows.GridEX.EditControls.EditBox viewBox;
        private Janus.Windows.EditControls.UIButton uiCloses;
        private string messageText = "";
        private Janus.Windows.EditControls.UICheckBox cbDisableWarning;
        private bool showNever = false;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLicenseInfo));
            this.uiGroupBoxBackground = new Janus.Windows.EditControls.UIGroupBox();
            this.cbDisableWarning = new Janus.Windows.EditControls.UICheckBox();
            this.uiCloses = new Janus.Windows.EditControls.UIButton();
            this.viewBox = new Janus.Windows.GridEX.EditControls.EditBox();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBoxBackground)).BeginInit();
            this.uiGroupBoxBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiGroupBoxBackground
            // 
            this.uiGroupBoxBackground.Controls.Add(this.cbDisableWarning);
            this.uiGroupBoxBackground.Controls.Add(this.uiCloses);
            this.uiGroupBoxBackground.Controls.Add(this.viewBox);
            resources.ApplyResources(this.uiGroupBoxBackground, "uiGroupBoxBackground");
            this.uiGroupBoxBackground.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.uiGroupBoxBackground.MinimumSize = new System.Drawing.Size(200, 200);
            this.uiGroupBoxBackground.Name = "uiGroupBoxBackground";
            // 
            // cbDisableWarning
            // 
            resources.ApplyResources(this.cbDisableWarning, "cbDisableWarning");
            this.cbDisableWarning.Name = "cbDisableWarning";
            this.cbDisableWarning.CheckedChanged += new System.EventHandler(this.cbDisableWarning_CheckedChanged);
            // 
            // uiCloses
            // 
            this.uiCloses.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.uiCloses, "uiCloses");
            this.uiCloses.Name = "uiCloses";
            // 
            // viewBox
            // 
            this.viewBox.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            resources.ApplyResources(this.viewBox, "viewBox");
            this.viewBox.MinimumSize = new System.Drawing.Size(100, 100);
            this.viewBox.Multiline = true;
            this.viewBox.Name = "viewBox";
            this.viewBox.ReadOnly = true;
            this.viewBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            // 
            // frmLicenseInfo
            // 
            this.AcceptButton = this.uiCloses;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uiGroupBoxBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLicenseInfo";
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBoxBackground)).EndInit();
            this.uiGroupBoxBackground.ResumeLayout(false);
            this.uiGroupBoxBackground.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        public frmLicenseInfo()
        {
            // Must run first, since every control field stays null until it has built them.
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Base call first, so Load handlers run before the workbench style is applied.
            base.OnLoad(e);
            // The workbench view can be null, for example before the main window exists; the
            // dialog then keeps its default look instead of the application style.
            if (WorkbenchSingleton.Instance.WorkbenchView != null)
            {
                WorkbenchSingleton.Instance.WorkbenchView.visualStyleManager.AddControl(this, true);
            }
        }

        public string MessageText
        {
            set
            {
                messageText = value;
            }
        }

        public bool ShowNever
        {
            get
            {
                return showNever;
            }
        }

        /// <summary>
        /// ShowNever only changes here, so it stays false unless the user ticks the box.
        /// </summary>
        private void cbDisableWarning_CheckedChanged(object sender, EventArgs e)
        {
            // The value is copied on every change, so unticking the box sets ShowNever back to
            // false.
            showNever = cbDisableWarning.Checked;
        }
    }
}
