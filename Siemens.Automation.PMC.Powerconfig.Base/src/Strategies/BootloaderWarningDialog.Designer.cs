namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
    partial class BootloaderWarningDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BootloaderWarningDialog));
            this.bootloaderMessage_Lbl = new System.Windows.Forms.Label();
            this.continue_Btn = new System.Windows.Forms.Button();
            this.cancel_Btn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bootloaderMessage_Lbl
            // 
            resources.ApplyResources(this.bootloaderMessage_Lbl, "bootloaderMessage_Lbl");
            this.bootloaderMessage_Lbl.Name = "bootloaderMessage_Lbl";
            // 
            // continue_Btn
            // 
            resources.ApplyResources(this.continue_Btn, "continue_Btn");
            this.continue_Btn.Name = "continue_Btn";
            this.continue_Btn.UseVisualStyleBackColor = true;
            this.continue_Btn.Click += new System.EventHandler(this.continue_Btn_Click);
            // 
            // cancel_Btn
            // 
            resources.ApplyResources(this.cancel_Btn, "cancel_Btn");
            this.cancel_Btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel_Btn.Name = "cancel_Btn";
            this.cancel_Btn.UseVisualStyleBackColor = true;
            this.cancel_Btn.Click += new System.EventHandler(this.cancel_Btn_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // BootloaderWarningDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cancel_Btn);
            this.Controls.Add(this.continue_Btn);
            this.Controls.Add(this.bootloaderMessage_Lbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "BootloaderWarningDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label bootloaderMessage_Lbl;
        private System.Windows.Forms.Button continue_Btn;
        private System.Windows.Forms.Button cancel_Btn;
        private System.Windows.Forms.Label label1;
    }
}
