namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    partial class FormulaEditorForm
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormulaEditorForm));
            this.functionListBox = new System.Windows.Forms.ListBox();
            this.grbBackground = new Janus.Windows.EditControls.UIGroupBox();
            this.cobUnit = new Janus.Windows.EditControls.UIComboBox();
            this.cobMedium = new Janus.Windows.EditControls.UIComboBox();
            this.edtMPName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.edtformula = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblUnit = new System.Windows.Forms.Label();
            this.lblMedium = new System.Windows.Forms.Label();
            this.formulaLabel = new System.Windows.Forms.Label();
            this.errorMessageLabel = new System.Windows.Forms.Label();
            this.treeViewPanel = new System.Windows.Forms.Panel();
            this.btnCB = new Janus.Windows.EditControls.UIButton();
            this.btnOB = new Janus.Windows.EditControls.UIButton();
            this.btnDiv = new Janus.Windows.EditControls.UIButton();
            this.brnMul = new Janus.Windows.EditControls.UIButton();
            this.btnMinus = new Janus.Windows.EditControls.UIButton();
            this.btnCancel = new Janus.Windows.EditControls.UIButton();
            this.btnSum = new Janus.Windows.EditControls.UIButton();
            this.btnOK = new Janus.Windows.EditControls.UIButton();
            this.listViewLabel = new System.Windows.Forms.Label();
            this.functionLabel = new System.Windows.Forms.Label();
            this.lblIcon = new System.Windows.Forms.Label();
            this.imgToolbar = new System.Windows.Forms.ImageList(this.components);
            this.lblName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grbBackground)).BeginInit();
            this.grbBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // functionListBox
            // 
            this.functionListBox.FormattingEnabled = true;
            resources.ApplyResources(this.functionListBox, "functionListBox");
            this.functionListBox.Name = "functionListBox";
            this.functionListBox.DoubleClick += new System.EventHandler(this.functionListBox_DoubleClick);
            this.functionListBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.functionListBox_MouseMove);
            this.functionListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.functionListBox_MouseDown);
            this.functionListBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.functionListBox_KeyPress);
            // 
            // grbBackground
            // 
            this.grbBackground.BackgroundStyle = (Janus.Windows.EditControls.BackgroundStyle)3;
            this.grbBackground.Controls.Add(this.cobUnit);
            this.grbBackground.Controls.Add(this.cobMedium);
            this.grbBackground.Controls.Add(this.edtMPName);
            this.grbBackground.Controls.Add(this.edtformula);
            this.grbBackground.Controls.Add(this.lblUnit);
            this.grbBackground.Controls.Add(this.lblMedium);
            this.grbBackground.Controls.Add(this.formulaLabel);
            this.grbBackground.Controls.Add(this.errorMessageLabel);
            this.grbBackground.Controls.Add(this.treeViewPanel);
            this.grbBackground.Controls.Add(this.functionListBox);
            this.grbBackground.Controls.Add(this.btnCB);
            this.grbBackground.Controls.Add(this.btnOB);
            this.grbBackground.Controls.Add(this.btnDiv);
            this.grbBackground.Controls.Add(this.brnMul);
            this.grbBackground.Controls.Add(this.btnMinus);
            this.grbBackground.Controls.Add(this.btnCancel);
            this.grbBackground.Controls.Add(this.btnSum);
            this.grbBackground.Controls.Add(this.btnOK);
            this.grbBackground.Controls.Add(this.listViewLabel);
            this.grbBackground.Controls.Add(this.functionLabel);
            this.grbBackground.Controls.Add(this.lblIcon);
            this.grbBackground.Controls.Add(this.lblName);
            resources.ApplyResources(this.grbBackground, "grbBackground");
            this.grbBackground.FrameStyle = (Janus.Windows.EditControls.FrameStyle)0;
            this.grbBackground.Name = "grbBackground";
            this.grbBackground.VisualStyle = (Janus.Windows.UI.Dock.PanelVisualStyle)2;
            // 
            // cobUnit
            // 
            this.cobUnit.ComboStyle = (Janus.Windows.EditControls.ComboStyle)1;
            resources.ApplyResources(this.cobUnit, "cobUnit");
            this.cobUnit.Name = "cobUnit";
            this.cobUnit.SelectedValueChanged += new System.EventHandler(this.cobUnit_SelectedValueChanged);
            // 
            // cobMedium
            // 
            this.cobMedium.ComboStyle = (Janus.Windows.EditControls.ComboStyle)1;
            resources.ApplyResources(this.cobMedium, "cobMedium");
            this.cobMedium.Name = "cobMedium";
            this.cobMedium.SelectedValueChanged += new System.EventHandler(this.cobMedium_SelectedValueChanged);
            // 
            // edtMPName
            // 
            this.edtMPName.AcceptsReturn = true;
            this.edtMPName.BorderStyle = (Janus.Windows.GridEX.BorderStyle)4;
            resources.ApplyResources(this.edtMPName, "edtMPName");
            this.edtMPName.Name = "edtMPName";
            // 
            // edtformula
            // 
            this.edtformula.AcceptsReturn = true;
            this.edtformula.AllowDrop = true;
            this.edtformula.BorderStyle = (Janus.Windows.GridEX.BorderStyle)4;
            resources.ApplyResources(this.edtformula, "edtformula");
            this.edtformula.Name = "edtformula";
            this.edtformula.DragDrop += new System.Windows.Forms.DragEventHandler(this.formulaTextBox_DragDrop);
            this.edtformula.DragEnter += new System.Windows.Forms.DragEventHandler(this.formulaTextBox_DragEnter);
            this.edtformula.TextChanged += new System.EventHandler(this.formulaTextBox_TextChanged);
            // 
            // lblUnit
            // 
            this.lblUnit.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblUnit, "lblUnit");
            this.lblUnit.Name = "lblUnit";
            // 
            // lblMedium
            // 
            this.lblMedium.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblMedium, "lblMedium");
            this.lblMedium.Name = "lblMedium";
            // 
            // formulaLabel
            // 
            this.formulaLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.formulaLabel, "formulaLabel");
            this.formulaLabel.Name = "formulaLabel";
            // 
            // errorMessageLabel
            // 
            this.errorMessageLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.errorMessageLabel, "errorMessageLabel");
            this.errorMessageLabel.Name = "errorMessageLabel";
            // 
            // treeViewPanel
            // 
            this.treeViewPanel.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.treeViewPanel, "treeViewPanel");
            this.treeViewPanel.Name = "treeViewPanel";
            // 
            // btnCB
            // 
            resources.ApplyResources(this.btnCB, "btnCB");
            this.btnCB.Name = "btnCB";
            this.btnCB.ShowFocusRectangle = false;
            this.btnCB.VisualStyle = (Janus.Windows.UI.VisualStyle)4;
            this.btnCB.Click += new System.EventHandler(this.closeBracketButton_Click);
            // 
            // btnOB
            // 
            resources.ApplyResources(this.btnOB, "btnOB");
            this.btnOB.Name = "btnOB";
            this.btnOB.ShowFocusRectangle = false;
            this.btnOB.VisualStyle = (Janus.Windows.UI.VisualStyle)4;
            this.btnOB.Click += new System.EventHandler(this.openBracketButton_Click);
            // 
            // btnDiv
            // 
            resources.ApplyResources(this.btnDiv, "btnDiv");
            this.btnDiv.Name = "btnDiv";
            this.btnDiv.ShowFocusRectangle = false;
            this.btnDiv.VisualStyle = (Janus.Windows.UI.VisualStyle)4;
            this.btnDiv.Click += new System.EventHandler(this.divisionButton_Click);
            // 
            // brnMul
            // 
            resources.ApplyResources(this.brnMul, "brnMul");
            this.brnMul.Name = "brnMul";
            this.brnMul.ShowFocusRectangle = false;
            this.brnMul.VisualStyle = (Janus.Windows.UI.VisualStyle)4;
            this.brnMul.Click += new System.EventHandler(this.multiplicationButton_Click);
            // 
            // btnMinus
            // 
            resources.ApplyResources(this.btnMinus, "btnMinus");
            this.btnMinus.Name = "btnMinus";
            this.btnMinus.ShowFocusRectangle = false;
            this.btnMinus.VisualStyle = (Janus.Windows.UI.VisualStyle)4;
            this.btnMinus.Click += new System.EventHandler(this.subtractionButton_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.VisualStyle = (Janus.Windows.UI.VisualStyle)4;
            // 
            // btnSum
            // 
            resources.ApplyResources(this.btnSum, "btnSum");
            this.btnSum.Name = "btnSum";
            this.btnSum.ShowFocusRectangle = false;
            this.btnSum.VisualStyle = (Janus.Windows.UI.VisualStyle)4;
            this.btnSum.Click += new System.EventHandler(this.sumButton_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.VisualStyle = (Janus.Windows.UI.VisualStyle)4;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // listViewLabel
            // 
            this.listViewLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.listViewLabel, "listViewLabel");
            this.listViewLabel.Name = "listViewLabel";
            // 
            // functionLabel
            // 
            this.functionLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.functionLabel, "functionLabel");
            this.functionLabel.Name = "functionLabel";
            // 
            // lblIcon
            // 
            this.lblIcon.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblIcon, "lblIcon");
            this.lblIcon.ImageList = this.imgToolbar;
            this.lblIcon.Name = "lblIcon";
            // 
            // imgToolbar
            // 
            this.imgToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgToolbar.ImageStream")));
            this.imgToolbar.TransparentColor = System.Drawing.Color.Magenta;
            this.imgToolbar.Images.SetKeyName(0, "Message_Error.bmp");
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.BackColor = System.Drawing.Color.Transparent;
            this.lblName.Name = "lblName";
            // 
            // FormulaEditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.grbBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormulaEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormulaEditorForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grbBackground)).EndInit();
            this.grbBackground.ResumeLayout(false);
            this.grbBackground.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox functionListBox;
        protected Janus.Windows.EditControls.UIGroupBox grbBackground;
        protected Janus.Windows.EditControls.UIButton btnCancel;
        protected Janus.Windows.EditControls.UIButton btnOK;
        private System.Windows.Forms.Label listViewLabel;
        private System.Windows.Forms.Label functionLabel;
        protected Janus.Windows.GridEX.EditControls.EditBox edtformula;
        private System.Windows.Forms.Label formulaLabel;
        private System.Windows.Forms.Label errorMessageLabel;
        protected Janus.Windows.GridEX.EditControls.EditBox edtMPName;
        private System.Windows.Forms.Label lblName;
        protected Janus.Windows.EditControls.UIButton btnSum;
        protected Janus.Windows.EditControls.UIButton btnCB;
        protected Janus.Windows.EditControls.UIButton btnOB;
        protected Janus.Windows.EditControls.UIButton btnDiv;
        protected Janus.Windows.EditControls.UIButton brnMul;
        protected Janus.Windows.EditControls.UIButton btnMinus;
        private System.Windows.Forms.Panel treeViewPanel;
        private System.Windows.Forms.ImageList imgToolbar;
        private System.Windows.Forms.Label lblIcon;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.Label lblMedium;
        private Janus.Windows.EditControls.UIComboBox cobUnit;
        private Janus.Windows.EditControls.UIComboBox cobMedium;
    }
}
