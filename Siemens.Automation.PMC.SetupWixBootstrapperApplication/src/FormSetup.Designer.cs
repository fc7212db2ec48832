using DevExpress.XtraEditors;

namespace Siemens.Automation.PMC.SetupWixBootstrapperApplication
{
    partial class FormSetup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ProgressBarControl progressBarControlOverallInstallProgress;
        private LabelControl labelControlProgressText;
        private SimpleButton simpleButtonInstall;
        private SimpleButton simpleButtonCancel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBarControlOverallInstallProgress = new DevExpress.XtraEditors.ProgressBarControl();
            this.labelControlProgressText = new DevExpress.XtraEditors.LabelControl();
            this.simpleButtonInstall = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControlOverallInstallProgress.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControlProgressText
            // 
            this.labelControlProgressText.Location = new System.Drawing.Point(12, 12);
            this.labelControlProgressText.Name = "labelControlProgressText";
            // 
            // progressBarControlOverallInstallProgress
            // 
            this.progressBarControlOverallInstallProgress.Location = new System.Drawing.Point(12, 40);
            this.progressBarControlOverallInstallProgress.Name = "progressBarControlOverallInstallProgress";
            this.progressBarControlOverallInstallProgress.Properties.ShowTitle = true;
            this.progressBarControlOverallInstallProgress.Properties.Step = 1;
            this.progressBarControlOverallInstallProgress.Size = new System.Drawing.Size(400, 20);
            // 
            // simpleButtonInstall
            // 
            this.simpleButtonInstall.Enabled = false;
            this.simpleButtonInstall.Location = new System.Drawing.Point(256, 76);
            this.simpleButtonInstall.Name = "simpleButtonInstall";
            this.simpleButtonInstall.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonInstall.Click += new System.EventHandler(this.simpleButtonInstall_Click);
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.Location = new System.Drawing.Point(337, 76);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
            // 
            // FormSetup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 111);
            this.Controls.Add(this.simpleButtonCancel);
            this.Controls.Add(this.simpleButtonInstall);
            this.Controls.Add(this.labelControlProgressText);
            this.Controls.Add(this.progressBarControlOverallInstallProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Shown += new System.EventHandler(this.FormSetup_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControlOverallInstallProgress.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
