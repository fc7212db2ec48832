/*
 * Form that shows text in a multiline edit box with both scroll bars, next to the button uiCloses,
 * laid out from resources. On load it adopts the workbench visual style.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
	public class frmLogFileView : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBoxBackground;
        private Janus.Windows.GridEX.EditControls.EditBox viewBox;
        private Janus.Windows.EditControls.UIButton uiCloses;

        /// <summary>
        /// Disposes the designer component container only on explicit disposal, not when called
        /// from a finalizer.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLogFileView));
            this.uiGroupBoxBackground = new Janus.Windows.EditControls.UIGroupBox();
            this.uiCloses = new Janus.Windows.EditControls.UIButton();
            this.viewBox = new Janus.Windows.GridEX.EditControls.EditBox();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBoxBackground)).BeginInit();
            this.uiGroupBoxBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiGroupBoxBackground
            // 
            this.uiGroupBoxBackground.Controls.Add(this.uiCloses);
            this.uiGroupBoxBackground.Controls.Add(this.viewBox);
            resources.ApplyResources(this.uiGroupBoxBackground, "uiGroupBoxBackground");
            this.uiGroupBoxBackground.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.uiGroupBoxBackground.MinimumSize = new System.Drawing.Size(200, 200);
            this.uiGroupBoxBackground.Name = "uiGroupBoxBackground";
            // 
            // uiCloses
            // 
            resources.ApplyResources(this.uiCloses, "uiCloses");
            this.uiCloses.Name = "uiCloses";
            // 
            // viewBox
            // 
            resources.ApplyResources(this.viewBox, "viewBox");
            this.viewBox.MinimumSize = new System.Drawing.Size(100, 100);
            this.viewBox.Multiline = true;
            this.viewBox.Name = "viewBox";
            this.viewBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            // 
            // frmLogFileView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uiGroupBoxBackground);
            this.Name = "frmLogFileView";
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBoxBackground)).EndInit();
            this.uiGroupBoxBackground.ResumeLayout(false);
            this.uiGroupBoxBackground.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        public frmLogFileView()
		{
            InitializeComponent();			
		}

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // The workbench view is looked up at load time rather than stored, so a form loaded
            // before the view exists keeps its default style.
            if (WorkbenchSingleton.Instance.WorkbenchView != null)
            {
                WorkbenchSingleton.Instance.WorkbenchView.visualStyleManager.AddControl(this, true);                
            }
        }
	}
}
