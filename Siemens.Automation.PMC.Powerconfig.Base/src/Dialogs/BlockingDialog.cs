using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Siemens.Automation.PMC.Base.Interfaces;


using log4net;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Powerconfig.Base;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Powerconfig.Base.Dialogs
{
    /// <summary>
    /// This is a dialog with a looping progress bar. It is closed through CloseIt, which sets
    /// DialogResult to OK or Abort and so ends a modal ShowDialog.
    /// </summary>
    public class BlockingDialog : Form
    {


        private System.ComponentModel.IContainer components;
        private ProgressBar progressBar1;
        private Timer timer1;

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

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlockingDialog));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // BlockingDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BlockingDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.BlockingDialog_Load);
            this.ResumeLayout(false);
        }



        /// <summary>
        /// ctor
        /// </summary>
        public BlockingDialog(string actionName)
        {
            InitializeComponent();
            this.Text = String.Format(Resources.BlockingDialogTitle, actionName);
        }

        public event FinishedEventDelegate FinishedEvent;
         

        #region public methods
        /// <summary>
        /// to close the dialog from another thread or another callstack
        /// </summary>
        /// <param name="aborted">Is set, when the action was aborted by the user or by an error</param>
        public void CloseIt(bool aborted)
        {
            // From another thread the call is queued with BeginInvoke and returns at once, without
            // waiting for the dialog to close.
            if (this.InvokeRequired)
            {
                //make sure you invoke it on the form UI thread 
                this.BeginInvoke(new CloseItDelegate(CloseIt), new object[] { aborted });
            }else
            {
                if(FinishedEvent != null)
                {
                    // FinishedEvent is raised on the UI thread before the timer stops and before
                    // the result is set, and only if a handler is attached.
                    FinishedEvent();
                }
                timer1.Stop();

                // set the result according to the parameters...
                if (aborted)
                {
                    DialogResult = DialogResult.Abort;
                }else
                {
                    DialogResult = DialogResult.OK;
                } 
                //escape from modal loop...
                this.Close();
            }
        }
        #endregion

        /// <summary>
        /// progressbar works as a ticker between 0 and maximum 
        /// value = 0..maximum
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // After reaching Maximum the value wraps to Minimum. With a range of 0..100, one cycle
            // takes 101 ticks.
            if (this.progressBar1.Value == this.progressBar1.Maximum)
                this.progressBar1.Value = this.progressBar1.Minimum;
            else
                this.progressBar1.Value += 1;
        }


        public delegate  void CloseItDelegate(bool aborted);
        public delegate void FinishedEventDelegate();

        private void BlockingDialog_Load(object sender, EventArgs e)
        {

        }
    }
}
