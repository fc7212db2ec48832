namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
    partial class SetPasswordDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetPasswordDialog));
            this.ok_Btn = new System.Windows.Forms.Button();
            this.cancel_Btn = new System.Windows.Forms.Button();
            this.help_Btn = new System.Windows.Forms.Button();
            this.pwdInputs_GrpBox = new System.Windows.Forms.GroupBox();
            this.confirmPwd_txtBox = new System.Windows.Forms.MaskedTextBox();
            this.newPwd_txtBox = new System.Windows.Forms.MaskedTextBox();
            this.oldPwd_txtBox = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pwdNotConfirmedErrorPrvd = new System.Windows.Forms.ErrorProvider(this.components);
            this.pwdInputs_GrpBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pwdNotConfirmedErrorPrvd)).BeginInit();
            this.SuspendLayout();
            // 
            // ok_Btn
            // 
            resources.ApplyResources(this.ok_Btn, "ok_Btn");
            this.ok_Btn.Name = "ok_Btn";
            this.ok_Btn.UseVisualStyleBackColor = true;
            this.ok_Btn.Click += new System.EventHandler(this.ok_Btn_Click);
            // 
            // cancel_Btn
            // 
            resources.ApplyResources(this.cancel_Btn, "cancel_Btn");
            this.cancel_Btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel_Btn.Name = "cancel_Btn";
            this.cancel_Btn.UseVisualStyleBackColor = true;
            this.cancel_Btn.Click += new System.EventHandler(this.cancel_Btn_Click);
            // 
            // help_Btn
            // 
            resources.ApplyResources(this.help_Btn, "help_Btn");
            this.help_Btn.Name = "help_Btn";
            this.help_Btn.TabStop = false;
            this.help_Btn.UseVisualStyleBackColor = true;
            // 
            // pwdInputs_GrpBox
            // 
            resources.ApplyResources(this.pwdInputs_GrpBox, "pwdInputs_GrpBox");
            this.pwdInputs_GrpBox.Controls.Add(this.confirmPwd_txtBox);
            this.pwdInputs_GrpBox.Controls.Add(this.newPwd_txtBox);
            this.pwdInputs_GrpBox.Controls.Add(this.oldPwd_txtBox);
            this.pwdInputs_GrpBox.Controls.Add(this.label1);
            this.pwdInputs_GrpBox.Controls.Add(this.label2);
            this.pwdInputs_GrpBox.Controls.Add(this.label3);
            this.pwdInputs_GrpBox.Name = "pwdInputs_GrpBox";
            this.pwdInputs_GrpBox.TabStop = false;
            // 
            // confirmPwd_txtBox
            // 
            resources.ApplyResources(this.confirmPwd_txtBox, "confirmPwd_txtBox");
            this.confirmPwd_txtBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.confirmPwd_txtBox.Name = "confirmPwd_txtBox";
            this.confirmPwd_txtBox.PasswordChar = '*';
            this.confirmPwd_txtBox.UseSystemPasswordChar = true;
            this.confirmPwd_txtBox.TextChanged += new System.EventHandler(this.confirmPwd_txtBox_TextChanged);
            // 
            // newPwd_txtBox
            // 
            resources.ApplyResources(this.newPwd_txtBox, "newPwd_txtBox");
            this.newPwd_txtBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.newPwd_txtBox.Name = "newPwd_txtBox";
            this.newPwd_txtBox.PasswordChar = '*';
            this.newPwd_txtBox.UseSystemPasswordChar = true;
            this.newPwd_txtBox.TextChanged += new System.EventHandler(this.newPwd_txtBox_TextChanged);
            // 
            // oldPwd_txtBox
            // 
            resources.ApplyResources(this.oldPwd_txtBox, "oldPwd_txtBox");
            this.oldPwd_txtBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oldPwd_txtBox.Name = "oldPwd_txtBox";
            this.oldPwd_txtBox.PasswordChar = '*';
            this.oldPwd_txtBox.UseSystemPasswordChar = true;
            this.oldPwd_txtBox.TextChanged += new System.EventHandler(this.oldPwd_txtBox_TextChanged);
            this.oldPwd_txtBox.Click += new System.EventHandler(this.oldPwd_txtBox_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // pwdNotConfirmedErrorPrvd
            // 
            this.pwdNotConfirmedErrorPrvd.ContainerControl = this;
            // 
            // SetPasswordDialog
            // 
            this.AcceptButton = this.ok_Btn;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancel_Btn;
            this.Controls.Add(this.pwdInputs_GrpBox);
            this.Controls.Add(this.help_Btn);
            this.Controls.Add(this.cancel_Btn);
            this.Controls.Add(this.ok_Btn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetPasswordDialog";
            this.ShowInTaskbar = false;
            this.pwdInputs_GrpBox.ResumeLayout(false);
            this.pwdInputs_GrpBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pwdNotConfirmedErrorPrvd)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button ok_Btn;
        private System.Windows.Forms.Button cancel_Btn;
        private System.Windows.Forms.Button help_Btn;
        private System.Windows.Forms.GroupBox pwdInputs_GrpBox;
        private System.Windows.Forms.MaskedTextBox confirmPwd_txtBox;
        private System.Windows.Forms.MaskedTextBox newPwd_txtBox;
        private System.Windows.Forms.MaskedTextBox oldPwd_txtBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ErrorProvider pwdNotConfirmedErrorPrvd;
    }
}
