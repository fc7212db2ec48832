/*
 * Error dialog that shows a short message in a scrolling pager and, on request, a read-only detail
 * text. Callers set ErrorMsg and DetailedErrorMsg before the form loads. On Load the error icon is
 * drawn, adaptDialog sizes the window, and the form is registered with the workbench visual style
 * manager when a workbench view exists. The Details button flips ShowDetails and re-runs
 * adaptDialog, which picks one of two fixed heights and rewrites the button caption.
 */
namespace Siemens.Automation.PMC.Client.Base
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

    /// <summary>
    /// Summary description for frmExceptions.
    /// </summary>
    public class frmExceptions : System.Windows.Forms.Form
    {
        /// <summary>
        /// Form height when the detail box is hidden or there is no detail text.
        /// </summary>
        private const int HEIGHTMIN = 180;

        /// <summary>
        /// Form height when the detail text is expanded.
        /// </summary>
        private const int HEIGHTMAX = 450;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        internal  Janus.Windows.EditControls.UIGroupBox grbBackground;
        internal  Janus.Windows.EditControls.UIButton btnDetails;
        internal  Janus.Windows.EditControls.UIButton btnOK;
        private  Janus.Windows.GridEX.EditControls.EditBox edtDetailedErrorMsg;
		private System.Windows.Forms.PictureBox LogoBitmap;
        private bool showDetails;

        /// <summary>
        /// Details button caption as loaded from resources, kept as the base text for the appended
        /// arrows.
        /// </summary>
        private string detailtxt;
        private Janus.Windows.UI.Dock.UIPager uiMsgPager;
        private System.Windows.Forms.Label lblErrorMsg;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExceptions));
			this.grbBackground = new Janus.Windows.EditControls.UIGroupBox();
			this.uiMsgPager = new Janus.Windows.UI.Dock.UIPager();
			this.lblErrorMsg = new System.Windows.Forms.Label();
			this.LogoBitmap = new System.Windows.Forms.PictureBox();
			this.edtDetailedErrorMsg = new Janus.Windows.GridEX.EditControls.EditBox();
			this.btnDetails = new Janus.Windows.EditControls.UIButton();
			this.btnOK = new Janus.Windows.EditControls.UIButton();
			((System.ComponentModel.ISupportInitialize)(this.grbBackground)).BeginInit();
			this.grbBackground.SuspendLayout();
			this.uiMsgPager.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.LogoBitmap)).BeginInit();
			this.SuspendLayout();
			// 
			// grbBackground
			// 
			this.grbBackground.BackgroundStyle = Janus.Windows.EditControls.BackgroundStyle.Panel;
			this.grbBackground.Controls.Add(this.uiMsgPager);
			this.grbBackground.Controls.Add(this.LogoBitmap);
			this.grbBackground.Controls.Add(this.edtDetailedErrorMsg);
			this.grbBackground.Controls.Add(this.btnDetails);
			this.grbBackground.Controls.Add(this.btnOK);
			resources.ApplyResources(this.grbBackground, "grbBackground");
			this.grbBackground.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.grbBackground.Name = "grbBackground";
			this.grbBackground.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VisualStudio2005;
			// 
			// uiMsgPager
			// 
			this.uiMsgPager.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(226)))), ((int)(((byte)(233)))));
			this.uiMsgPager.ChildControl = this.lblErrorMsg;
			this.uiMsgPager.Controls.Add(this.lblErrorMsg);
			this.uiMsgPager.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.Control;
			resources.ApplyResources(this.uiMsgPager, "uiMsgPager");
			this.uiMsgPager.MinSize = new System.Drawing.Size(340, 75);
			this.uiMsgPager.Name = "uiMsgPager";
			this.uiMsgPager.ScrollMode = Janus.Windows.UI.Dock.ScrollMode.Vertical;
			this.uiMsgPager.ScrollStep = 3;
			// 
			// lblErrorMsg
			// 
			this.lblErrorMsg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(226)))), ((int)(((byte)(233)))));
			resources.ApplyResources(this.lblErrorMsg, "lblErrorMsg");
			this.lblErrorMsg.Name = "lblErrorMsg";
			// 
			// LogoBitmap
			// 
			this.LogoBitmap.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.LogoBitmap, "LogoBitmap");
			this.LogoBitmap.Name = "LogoBitmap";
			this.LogoBitmap.TabStop = false;
			// 
			// edtDetailedErrorMsg
			// 
			this.edtDetailedErrorMsg.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
			resources.ApplyResources(this.edtDetailedErrorMsg, "edtDetailedErrorMsg");
			this.edtDetailedErrorMsg.Multiline = true;
			this.edtDetailedErrorMsg.Name = "edtDetailedErrorMsg";
			this.edtDetailedErrorMsg.ReadOnly = true;
			this.edtDetailedErrorMsg.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			// 
			// btnDetails
			// 
			resources.ApplyResources(this.btnDetails, "btnDetails");
			this.btnDetails.Name = "btnDetails";
			this.btnDetails.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
			this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
			// 
			// frmExceptions
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grbBackground);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmExceptions";
			this.Load += new System.EventHandler(this.frmExceptions_Load);
			((System.ComponentModel.ISupportInitialize)(this.grbBackground)).EndInit();
			this.grbBackground.ResumeLayout(false);
			this.grbBackground.PerformLayout();
			this.uiMsgPager.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.LogoBitmap)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

        public frmExceptions()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
            // Captured before adaptDialog first edits the caption, so each toggle appends one
            // arrow to the base text instead of stacking them.
            this.detailtxt = this.btnDetails.Text;
        }

        private void frmExceptions_Load(object sender, System.EventArgs e)
        {
            this.LogoBitmap.Image = System.Drawing.SystemIcons.Error.ToBitmap();
            this.adaptDialog();
            if ( WorkbenchSingleton.Instance.WorkbenchView != null )
                WorkbenchSingleton.Instance.WorkbenchView.visualStyleManager.AddControl( this, true );
        }

        private void btnDetails_Click(object sender, System.EventArgs e)
        {
            this.ShowDetails = !this.ShowDetails;
            this.adaptDialog();
        }

        /// <summary>
        /// Setting this only stores the flag; the layout changes on the next adaptDialog run, which
        /// happens on Load or on a Details click.
        /// </summary>
        public bool ShowDetails
        {
            get
            {
                return this.showDetails;
            }
            set
            {
                this.showDetails = value;
            }
        }

        public string ErrorMsg
        {
            set
            {
                this.lblErrorMsg.Text = value;
                // The pager's minimum height is derived from the label's one-line width; for
                // example, a preferred width of 1000 gives a minimum height of 50.
                this.uiMsgPager.MinSize = new System.Drawing.Size(344,this.lblErrorMsg.PreferredWidth / 20);
            }
        }

        public string DetailedErrorMsg
        {
            set
            {
                this.edtDetailedErrorMsg.Text = value;
            }
        }

        private void adaptDialog()
        {
            // Empty detail text disables Details and keeps the short height whatever ShowDetails
            // holds.
            if ( this.edtDetailedErrorMsg.Text == string.Empty )
            {
                this.btnDetails.Enabled = false;
                this.Height = HEIGHTMIN;
            }
            else if ( this.ShowDetails )
            {
                this.btnDetails.Enabled = true;
                this.btnDetails.Text = this.detailtxt + " <<";
                this.Height = HEIGHTMAX;
            }
            else
            {
                this.btnDetails.Enabled = true;
                this.btnDetails.Text = this.detailtxt + " >>";
                this.Height = HEIGHTMIN;
            }
        }

        private void label1_Click(object sender, System.EventArgs e)
        {
        
        }
	}
}
