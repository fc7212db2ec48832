/*
 * Shows a modal WinForms dialog with an exclamation icon, a message, an optional collapsible
 * detail text and a chosen set of buttons. The static Show overloads build the form, fill in the
 * texts and show the Detail button only when there is detail text. They then return ShowDialog's
 * result and dispose the form. The Detail button switches the client height between the OK
 * button's bottom and the detail group box's bottom, and the Layout handler right-aligns the
 * visible buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Base.Util
{
    public class PmcMessageBox : Form
    {
        /// <summary>
        /// Tracks whether the detail area is currently expanded; SetLayout overwrites it on every
        /// call.
        /// </summary>
        private bool m_ShowDetail = true;

        public PmcMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each button is visible only when its flag is set in buttons; for example, OK | Cancel
        /// shows just those two.
        /// </summary>
        public PmcMessageBox(PmcMessageBoxButton buttons)
        {
            InitializeComponent();
            this.buttonOK.Visible = ((buttons & PmcMessageBoxButton.OK) == PmcMessageBoxButton.OK);
            this.buttonYes.Visible = ((buttons & PmcMessageBoxButton.Yes) == PmcMessageBoxButton.Yes);
            this.buttonNo.Visible = ((buttons & PmcMessageBoxButton.No) == PmcMessageBoxButton.No);
            this.buttonCancel.Visible = ((buttons & PmcMessageBoxButton.Cancel) == PmcMessageBoxButton.Cancel);
            this.buttonDetail.Visible = ((buttons & PmcMessageBoxButton.Detail) == PmcMessageBoxButton.Detail);
        }

        /// <summary>
        /// A null detail hides the Detail button, but an empty string still shows it.
        /// </summary>
        public static DialogResult Show(string message, string detail)
        {
            using (PmcMessageBox msgBox = new PmcMessageBox())
            {
                msgBox.textBoxMessage.Text = message;
                msgBox.textBoxDetail.Text = detail;
                // Changing this visibility raises VisibleChanged, whose handler collapses the
                // detail area.
                msgBox.buttonDetail.Visible = (detail != null);
                return msgBox.ShowDialog();
            }
        }

        public static DialogResult Show(string message, string detail, PmcMessageBoxButton buttons)
        {
            using (PmcMessageBox msgBox = new PmcMessageBox(buttons))
            {
                msgBox.textBoxMessage.Text = message;
                msgBox.textBoxDetail.Text = detail;
                msgBox.buttonDetail.Visible = (detail != null);
                return msgBox.ShowDialog();
            }
        }

        /// <summary>
        /// Shows a message with no detail; the Detail button stays hidden.
        /// </summary>
        public static DialogResult Show(string message)
        {
            using (PmcMessageBox msgBox = new PmcMessageBox())
            {
                msgBox.textBoxMessage.Text = message;
                msgBox.textBoxDetail.Text = "";
                msgBox.buttonDetail.Visible = false;
                return msgBox.ShowDialog();
            }
        }

        /// <summary>
        /// Expands only if the Detail button is visible and expansion is requested; otherwise
        /// collapses. The client width is kept and the height becomes the chosen bottom plus 5 px.
        /// For example, an OK bottom of 120 gives a height of 125. ResumeLayout(true) re-runs
        /// layout, which fires PmcMessageBox_Layout to re-place the buttons.
        /// </summary>
        private void SetLayout(bool showDetail)
        {
            this.SuspendLayout();
            Size size = this.ClientSize;
            int height = 0;
            if (this.buttonDetail.Visible && showDetail)
            {
                m_ShowDetail = true;
                this.groupBox1.Visible = true;
                this.textBoxDetail.Visible = true;
                height = this.groupBox1.Bottom;
            }
            else
            {
                m_ShowDetail = false;
                this.groupBox1.Visible = false;
                this.textBoxDetail.Visible = false;
                height = this.buttonOK.Bottom;
            }
            this.ClientSize = new Size(size.Width, height + 5);
            this.ResumeLayout(true);
        }

        private void buttonDetail_VisibleChanged(object sender, EventArgs e)
        {
            SetLayout(false);
        }

        private void buttonDetail_Click(object sender, EventArgs e)
        {
            // Each click flips between the expanded and collapsed states.
            SetLayout(!m_ShowDetail);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // OK returns DialogResult.OK from ShowDialog, while Cancel (which shares this handler)
            // returns Cancel from its designer setting.
            if (sender == buttonOK)
                DialogResult = DialogResult.OK;
            Close();
        }

        private void PmcMessageBox_Load(object sender, EventArgs e)
        {
            // The system exclamation icon is assigned at load time, not in the designer code.
            pictureBox1.Image = SystemIcons.Exclamation.ToBitmap();
        }

        private void buttonYes_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form already ends ShowDialog with this value; Close
            // follows the same path as the other handlers.
            DialogResult = DialogResult.Yes;
            Close();
        }

        private void buttonNo_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            Close();
        }

        /// <summary>
        /// Places visible buttons right to left from groupBox1's right edge in the order Cancel,
        /// No, Yes, OK, Detail, with 5 px gaps, keeping each button's Y. For example, with a right
        /// edge of 400 and 75-px Cancel and OK buttons, Cancel goes to x 325 and OK to x 245.
        /// Hidden buttons take no space.
        /// </summary>
        private void PmcMessageBox_Layout(object sender, LayoutEventArgs e)
        {
            int right = groupBox1.Right;
            int x = 0;
            if (buttonCancel.Visible == true)
            {
                x = right - buttonCancel.Width;
                buttonCancel.Location = new Point(x, buttonCancel.Location.Y);
                right -= (5 + buttonCancel.Width);
            }
            if (buttonNo.Visible == true)
            {
                x = right - buttonNo.Width;
                buttonNo.Location = new Point(x, buttonNo.Location.Y);
                right -= (5 + buttonNo.Width);
            }
            if (buttonYes.Visible == true)
            {
                x = right - buttonYes.Width;
                buttonYes.Location = new Point(x, buttonYes.Location.Y);
                right -= (5 + buttonYes.Width);
            }
            if (buttonOK.Visible == true)
            {
                x = right - buttonOK.Width;
                buttonOK.Location = new Point(x, buttonOK.Location.Y);
                right -= (5 + buttonOK.Width);
            }
            if (buttonDetail.Visible == true)
            {
                x = right - buttonDetail.Width;
                buttonDetail.Location = new Point(x, buttonDetail.Location.Y);
                right -= (5 + buttonDetail.Width);
            }
        }

        #region Generated code

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing && (components != null)))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated setup: sizes, texts and positions come from the form's resources.
        /// Enter triggers OK and Escape triggers Cancel, which returns DialogResult.Cancel.
        /// ControlBox is off, so the dialog has no title-bar close box.
        /// </summary>
        private void InitializeComponent()
        {
        	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PmcMessageBox));
        	this.buttonDetail = new System.Windows.Forms.Button();
        	this.buttonOK = new System.Windows.Forms.Button();
        	this.textBoxDetail = new System.Windows.Forms.TextBox();
        	this.textBoxMessage = new System.Windows.Forms.TextBox();
        	this.groupBox1 = new System.Windows.Forms.GroupBox();
        	this.buttonYes = new System.Windows.Forms.Button();
        	this.buttonNo = new System.Windows.Forms.Button();
        	this.buttonCancel = new System.Windows.Forms.Button();
        	this.pictureBox1 = new System.Windows.Forms.PictureBox();
        	this.groupBox1.SuspendLayout();
        	((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
        	this.SuspendLayout();
        	// 
        	// buttonDetail
        	// 
        	resources.ApplyResources(this.buttonDetail, "buttonDetail");
        	this.buttonDetail.Name = "buttonDetail";
        	this.buttonDetail.UseVisualStyleBackColor = true;
        	this.buttonDetail.VisibleChanged += new System.EventHandler(this.buttonDetail_VisibleChanged);
        	this.buttonDetail.Click += new System.EventHandler(this.buttonDetail_Click);
        	// 
        	// buttonOK
        	// 
        	resources.ApplyResources(this.buttonOK, "buttonOK");
        	this.buttonOK.Name = "buttonOK";
        	this.buttonOK.UseVisualStyleBackColor = true;
        	this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
        	// 
        	// textBoxDetail
        	// 
        	this.textBoxDetail.BackColor = System.Drawing.SystemColors.Window;
        	resources.ApplyResources(this.textBoxDetail, "textBoxDetail");
        	this.textBoxDetail.HideSelection = false;
        	this.textBoxDetail.Name = "textBoxDetail";
        	this.textBoxDetail.ReadOnly = true;
        	// 
        	// textBoxMessage
        	// 
        	resources.ApplyResources(this.textBoxMessage, "textBoxMessage");
        	this.textBoxMessage.BackColor = System.Drawing.SystemColors.Control;
        	this.textBoxMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
        	this.textBoxMessage.Name = "textBoxMessage";
        	this.textBoxMessage.ReadOnly = true;
        	// 
        	// groupBox1
        	// 
        	this.groupBox1.Controls.Add(this.textBoxDetail);
        	resources.ApplyResources(this.groupBox1, "groupBox1");
        	this.groupBox1.Name = "groupBox1";
        	this.groupBox1.TabStop = false;
        	// 
        	// buttonYes
        	// 
        	resources.ApplyResources(this.buttonYes, "buttonYes");
        	this.buttonYes.Name = "buttonYes";
        	this.buttonYes.UseVisualStyleBackColor = true;
        	this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
        	// 
        	// buttonNo
        	// 
        	resources.ApplyResources(this.buttonNo, "buttonNo");
        	this.buttonNo.Name = "buttonNo";
        	this.buttonNo.UseVisualStyleBackColor = true;
        	this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
        	// 
        	// buttonCancel
        	// 
        	resources.ApplyResources(this.buttonCancel, "buttonCancel");
        	this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        	this.buttonCancel.Name = "buttonCancel";
        	this.buttonCancel.UseVisualStyleBackColor = true;
        	this.buttonCancel.Click += new System.EventHandler(this.buttonOK_Click);
        	// 
        	// pictureBox1
        	// 
        	this.pictureBox1.InitialImage = null;
        	resources.ApplyResources(this.pictureBox1, "pictureBox1");
        	this.pictureBox1.Name = "pictureBox1";
        	this.pictureBox1.TabStop = false;
        	// 
        	// PmcMessageBox
        	// 
        	this.AcceptButton = this.buttonOK;
        	resources.ApplyResources(this, "$this");
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.CancelButton = this.buttonCancel;
        	this.ControlBox = false;
        	this.Controls.Add(this.pictureBox1);
        	this.Controls.Add(this.groupBox1);
        	this.Controls.Add(this.buttonCancel);
        	this.Controls.Add(this.buttonNo);
        	this.Controls.Add(this.buttonYes);
        	this.Controls.Add(this.buttonOK);
        	this.Controls.Add(this.buttonDetail);
        	this.Controls.Add(this.textBoxMessage);
        	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        	this.Name = "PmcMessageBox";
        	this.Load += new System.EventHandler(this.PmcMessageBox_Load);
        	this.Layout += new System.Windows.Forms.LayoutEventHandler(this.PmcMessageBox_Layout);
        	this.groupBox1.ResumeLayout(false);
        	this.groupBox1.PerformLayout();
        	((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
        	this.ResumeLayout(false);
        	this.PerformLayout();
        }
        /// <summary>
        /// Controls created in InitializeComponent; the constructors and Show overloads change them
        /// only after it has run.
        /// </summary>
        private System.Windows.Forms.Button buttonDetail;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.TextBox textBoxDetail;
        private System.Windows.Forms.TextBox textBoxMessage;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button buttonYes;
        private System.Windows.Forms.Button buttonNo;
        private System.Windows.Forms.Button buttonCancel;
        private IContainer components = null;
        #endregion

    }
}
