using DevExpress.XtraEditors;
using Siemens.Automation.PMC.SetupWixBootstrapperApplication.Properties;

namespace Siemens.Automation.PMC.SetupWixBootstrapperApplication
{
    partial class FormSetupUninstall
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ProgressBarControl progressBarControlOverallInstallProgress;
        private LabelControl labelControlProgressText;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetupUninstall));
            this.progressBarControlOverallInstallProgress = new DevExpress.XtraEditors.ProgressBarControl();
            this.labelControlProgressText = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControlOverallInstallProgress.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBarControlOverallInstallProgress
            // 
            resources.ApplyResources(this.progressBarControlOverallInstallProgress, "progressBarControlOverallInstallProgress");
            this.progressBarControlOverallInstallProgress.Name = "progressBarControlOverallInstallProgress";
            this.progressBarControlOverallInstallProgress.Properties.ShowTitle = true;
            this.progressBarControlOverallInstallProgress.Properties.Step = 1;
            // 
            // labelControlProgressText
            // 
            resources.ApplyResources(this.labelControlProgressText, "labelControlProgressText");
            this.labelControlProgressText.Name = "labelControlProgressText";
            // 
            // FormSetupUninstall
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelControlProgressText);
            this.Controls.Add(this.progressBarControlOverallInstallProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetupUninstall";
            this.Shown += new System.EventHandler(this.FormSetupUninstall_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControlOverallInstallProgress.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
