namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
    partial class BaseReport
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseReport));
            Janus.Windows.GridEX.GridEXLayout gridEXEventList_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.grbBackground = new Janus.Windows.EditControls.UIGroupBox();
            this.uiTabControl = new Janus.Windows.UI.Tab.UITab();
            this.uiTabPage1 = new Janus.Windows.UI.Tab.UITabPage();
            this.gbGeneral = new Janus.Windows.EditControls.UIGroupBox();
            this.cbActivateReport = new Janus.Windows.EditControls.UICheckBox();
            this.edtTitle = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.uiTabPage2 = new Janus.Windows.UI.Tab.UITabPage();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.cobIntervall = new Janus.Windows.EditControls.UIComboBox();
            this.clcEndTime = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.clcStartTime = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.rbTimeTrigger = new Janus.Windows.EditControls.UIRadioButton();
            this.lblStartTime = new System.Windows.Forms.Label();
            this.lblEndTime = new System.Windows.Forms.Label();
            this.lblIntervall = new System.Windows.Forms.Label();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.gridEXEventList = new Janus.Windows.GridEX.GridEX();
            this.lblChooseEvent = new System.Windows.Forms.Label();
            this.rbEventTrigger = new Janus.Windows.EditControls.UIRadioButton();
            this.uiTabPage3 = new Janus.Windows.UI.Tab.UITabPage();
            this.gbReportOutput = new Janus.Windows.EditControls.UIGroupBox();
            this.btnHelpFileDescription = new Janus.Windows.EditControls.UIButton();
            this.edtExecPath = new Janus.Windows.GridEX.EditControls.EditBox();
            this.edtOutputFile = new Janus.Windows.GridEX.EditControls.EditBox();
            this.cbToPrinter = new Janus.Windows.EditControls.UICheckBox();
            this.lblExecPath = new System.Windows.Forms.Label();
            this.lblPlaceHolder = new System.Windows.Forms.Label();
            this.lblOutputFile = new System.Windows.Forms.Label();
            this.gbTimeFrame = new Janus.Windows.EditControls.UIGroupBox();
            this.clcDefinedEnd = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.clcDefinedStart = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.cbStretchIfIncomplete = new Janus.Windows.EditControls.UICheckBox();
            this.cobTimeFrame = new Janus.Windows.EditControls.UIComboBox();
            this.lblTimeFrame = new System.Windows.Forms.Label();
            this.lblUserStart = new System.Windows.Forms.Label();
            this.lblUserEnd = new System.Windows.Forms.Label();
            this.btnCancel = new Janus.Windows.EditControls.UIButton();
            this.btnOK = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.grbBackground)).BeginInit();
            this.grbBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiTabControl)).BeginInit();
            this.uiTabControl.SuspendLayout();
            this.uiTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbGeneral)).BeginInit();
            this.gbGeneral.SuspendLayout();
            this.uiTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEXEventList)).BeginInit();
            this.uiTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbReportOutput)).BeginInit();
            this.gbReportOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbTimeFrame)).BeginInit();
            this.gbTimeFrame.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbBackground
            // 
            resources.ApplyResources(this.mainForm, "mainForm");
            this.grbBackground.BackgroundStyle = Janus.Windows.EditControls.BackgroundStyle.Panel;
            this.grbBackground.Controls.Add(this.uiTabControl);
            this.grbBackground.Controls.Add(this.btnCancel);
            this.grbBackground.Controls.Add(this.btnOK);
            resources.ApplyResources(this.grbBackground, "grbBackground");
            this.grbBackground.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.grbBackground.Name = "grbBackground";
            this.grbBackground.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // uiTabControl
            // 
            resources.ApplyResources(this.uiTabControl, "uiTabControl");
            this.uiTabControl.Name = "uiTabControl";
            this.uiTabControl.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.uiTabPage1,
            this.uiTabPage2,
            this.uiTabPage3});
            // 
            // uiTabPage1
            // 
            this.uiTabPage1.Controls.Add(this.gbGeneral);
            resources.ApplyResources(this.uiTabPage1, "uiTabPage1");
            this.uiTabPage1.Name = "uiTabPage1";
            this.uiTabPage1.TabStop = true;
            // 
            // gbGeneral
            // 
            resources.ApplyResources(this.gbGeneral, "gbGeneral");
            this.gbGeneral.Controls.Add(this.cbActivateReport);
            this.gbGeneral.Controls.Add(this.edtTitle);
            this.gbGeneral.Controls.Add(this.lblTitle);
            this.gbGeneral.Name = "gbGeneral";
            // 
            // cbActivateReport
            // 
            resources.ApplyResources(this.cbActivateReport, "cbActivateReport");
            this.cbActivateReport.Name = "cbActivateReport";
            // 
            // edtTitle
            // 
            this.edtTitle.AcceptsReturn = true;
            resources.ApplyResources(this.edtTitle, "edtTitle");
            this.edtTitle.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.edtTitle.Name = "edtTitle";
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Name = "lblTitle";
            // 
            // uiTabPage2
            // 
            this.uiTabPage2.Controls.Add(this.uiGroupBox2);
            this.uiTabPage2.Controls.Add(this.uiGroupBox1);
            resources.ApplyResources(this.uiTabPage2, "uiTabPage2");
            this.uiTabPage2.Name = "uiTabPage2";
            this.uiTabPage2.TabStop = true;
            // 
            // uiGroupBox2
            // 
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            this.uiGroupBox2.Controls.Add(this.cobIntervall);
            this.uiGroupBox2.Controls.Add(this.clcEndTime);
            this.uiGroupBox2.Controls.Add(this.clcStartTime);
            this.uiGroupBox2.Controls.Add(this.rbTimeTrigger);
            this.uiGroupBox2.Controls.Add(this.lblStartTime);
            this.uiGroupBox2.Controls.Add(this.lblEndTime);
            this.uiGroupBox2.Controls.Add(this.lblIntervall);
            this.uiGroupBox2.Name = "uiGroupBox2";
            // 
            // cobIntervall
            // 
            resources.ApplyResources(this.cobIntervall, "cobIntervall");
            this.cobIntervall.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cobIntervall.Name = "cobIntervall";
            // 
            // clcEndTime
            // 
            resources.ApplyResources(this.clcEndTime, "clcEndTime");
            // 
            // 
            // 
            this.clcEndTime.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("clcEndTime.DropDownCalendar.Anchor")));
            this.clcEndTime.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("clcEndTime.DropDownCalendar.BackgroundImageLayout")));
            this.clcEndTime.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("clcEndTime.DropDownCalendar.FirstDayOfWeek")));
            this.clcEndTime.DropDownCalendar.FirstMonth = new System.DateTime(2006, 3, 1, 0, 0, 0, 0);
            this.clcEndTime.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("clcEndTime.DropDownCalendar.ImeMode")));
            this.clcEndTime.DropDownCalendar.Name = "";
            this.clcEndTime.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("clcEndTime.DropDownCalendar.RightToLeft")));
            this.clcEndTime.DropDownCalendar.Visible = ((bool)(resources.GetObject("clcEndTime.DropDownCalendar.Visible")));
            this.clcEndTime.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            this.clcEndTime.MinuteIncrement = 15;
            this.clcEndTime.Name = "clcEndTime";
            this.clcEndTime.ShowUpDown = true;
            this.clcEndTime.Value = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.clcEndTime.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            this.clcEndTime.Validating += new System.ComponentModel.CancelEventHandler(this.timeTriggerValidating);
            // 
            // clcStartTime
            // 
            resources.ApplyResources(this.clcStartTime, "clcStartTime");
            // 
            // 
            // 
            this.clcStartTime.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("clcStartTime.DropDownCalendar.Anchor")));
            this.clcStartTime.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("clcStartTime.DropDownCalendar.BackgroundImageLayout")));
            this.clcStartTime.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("clcStartTime.DropDownCalendar.FirstDayOfWeek")));
            this.clcStartTime.DropDownCalendar.FirstMonth = new System.DateTime(2006, 3, 1, 0, 0, 0, 0);
            this.clcStartTime.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("clcStartTime.DropDownCalendar.ImeMode")));
            this.clcStartTime.DropDownCalendar.Name = "";
            this.clcStartTime.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("clcStartTime.DropDownCalendar.RightToLeft")));
            this.clcStartTime.DropDownCalendar.Visible = ((bool)(resources.GetObject("clcStartTime.DropDownCalendar.Visible")));
            this.clcStartTime.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            this.clcStartTime.MinuteIncrement = 15;
            this.clcStartTime.Name = "clcStartTime";
            this.clcStartTime.ShowUpDown = true;
            this.clcStartTime.Value = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.clcStartTime.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            this.clcStartTime.Validating += new System.ComponentModel.CancelEventHandler(this.timeTriggerValidating);
            // 
            // rbTimeTrigger
            // 
            this.rbTimeTrigger.AutoCheck = false;
            resources.ApplyResources(this.rbTimeTrigger, "rbTimeTrigger");
            this.rbTimeTrigger.Name = "rbTimeTrigger";
            this.rbTimeTrigger.Click += new System.EventHandler(this.rbEventTrigger_Click);
            // 
            // lblStartTime
            // 
            resources.ApplyResources(this.lblStartTime, "lblStartTime");
            this.lblStartTime.BackColor = System.Drawing.Color.Transparent;
            this.lblStartTime.Name = "lblStartTime";
            // 
            // lblEndTime
            // 
            resources.ApplyResources(this.lblEndTime, "lblEndTime");
            this.lblEndTime.BackColor = System.Drawing.Color.Transparent;
            this.lblEndTime.Name = "lblEndTime";
            // 
            // lblIntervall
            // 
            resources.ApplyResources(this.lblIntervall, "lblIntervall");
            this.lblIntervall.BackColor = System.Drawing.Color.Transparent;
            this.lblIntervall.Name = "lblIntervall";
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Controls.Add(this.gridEXEventList);
            this.uiGroupBox1.Controls.Add(this.lblChooseEvent);
            this.uiGroupBox1.Controls.Add(this.rbEventTrigger);
            this.uiGroupBox1.Name = "uiGroupBox1";
            // 
            // gridEXEventList
            // 
            resources.ApplyResources(this.gridEXEventList, "gridEXEventList");
            resources.ApplyResources(gridEXEventList_DesignTimeLayout, "gridEXEventList_DesignTimeLayout");
            this.gridEXEventList.DesignTimeLayout = gridEXEventList_DesignTimeLayout;
            this.gridEXEventList.GridLines = Janus.Windows.GridEX.GridLines.Horizontal;
            this.gridEXEventList.GroupByBoxVisible = false;
            this.gridEXEventList.GroupIndent = 12;
            this.gridEXEventList.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.gridEXEventList.Indent = 12;
            this.gridEXEventList.Name = "gridEXEventList";
            this.gridEXEventList.ScrollBarWidth = 17;
            this.gridEXEventList.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.gridEXEventList.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.gridEXEventList_EditingCell);
            this.gridEXEventList.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEXEventList_CellValueChanged);
            // 
            // lblChooseEvent
            // 
            resources.ApplyResources(this.lblChooseEvent, "lblChooseEvent");
            this.lblChooseEvent.BackColor = System.Drawing.Color.Transparent;
            this.lblChooseEvent.Name = "lblChooseEvent";
            // 
            // rbEventTrigger
            // 
            this.rbEventTrigger.AutoCheck = false;
            resources.ApplyResources(this.rbEventTrigger, "rbEventTrigger");
            this.rbEventTrigger.Name = "rbEventTrigger";
            this.rbEventTrigger.Click += new System.EventHandler(this.rbEventTrigger_Click);
            // 
            // uiTabPage3
            // 
            this.uiTabPage3.Controls.Add(this.gbReportOutput);
            this.uiTabPage3.Controls.Add(this.gbTimeFrame);
            resources.ApplyResources(this.uiTabPage3, "uiTabPage3");
            this.uiTabPage3.Name = "uiTabPage3";
            this.uiTabPage3.TabStop = true;
            // 
            // gbReportOutput
            // 
            resources.ApplyResources(this.gbReportOutput, "gbReportOutput");
            this.gbReportOutput.Controls.Add(this.btnHelpFileDescription);
            this.gbReportOutput.Controls.Add(this.edtExecPath);
            this.gbReportOutput.Controls.Add(this.edtOutputFile);
            this.gbReportOutput.Controls.Add(this.cbToPrinter);
            this.gbReportOutput.Controls.Add(this.lblExecPath);
            this.gbReportOutput.Controls.Add(this.lblPlaceHolder);
            this.gbReportOutput.Controls.Add(this.lblOutputFile);
            this.gbReportOutput.Name = "gbReportOutput";
            // 
            // btnHelpFileDescription
            // 
            resources.ApplyResources(this.btnHelpFileDescription, "btnHelpFileDescription");
            this.btnHelpFileDescription.Name = "btnHelpFileDescription";
            this.btnHelpFileDescription.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnHelpFileDescription.Click += new System.EventHandler(this.btnHelpFileDescription_Click);
            // 
            // edtExecPath
            // 
            this.edtExecPath.AcceptsReturn = true;
            resources.ApplyResources(this.edtExecPath, "edtExecPath");
            this.edtExecPath.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.edtExecPath.Name = "edtExecPath";
            // 
            // edtOutputFile
            // 
            this.edtOutputFile.AcceptsReturn = true;
            resources.ApplyResources(this.edtOutputFile, "edtOutputFile");
            this.edtOutputFile.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.edtOutputFile.Name = "edtOutputFile";
            // 
            // cbToPrinter
            // 
            resources.ApplyResources(this.cbToPrinter, "cbToPrinter");
            this.cbToPrinter.Name = "cbToPrinter";
            // 
            // lblExecPath
            // 
            resources.ApplyResources(this.lblExecPath, "lblExecPath");
            this.lblExecPath.BackColor = System.Drawing.Color.Transparent;
            this.lblExecPath.Name = "lblExecPath";
            // 
            // lblPlaceHolder
            // 
            this.lblPlaceHolder.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblPlaceHolder, "lblPlaceHolder");
            this.lblPlaceHolder.Name = "lblPlaceHolder";
            // 
            // lblOutputFile
            // 
            resources.ApplyResources(this.lblOutputFile, "lblOutputFile");
            this.lblOutputFile.BackColor = System.Drawing.Color.Transparent;
            this.lblOutputFile.Name = "lblOutputFile";
            // 
            // gbTimeFrame
            // 
            resources.ApplyResources(this.gbTimeFrame, "gbTimeFrame");
            this.gbTimeFrame.Controls.Add(this.clcDefinedEnd);
            this.gbTimeFrame.Controls.Add(this.clcDefinedStart);
            this.gbTimeFrame.Controls.Add(this.cbStretchIfIncomplete);
            this.gbTimeFrame.Controls.Add(this.cobTimeFrame);
            this.gbTimeFrame.Controls.Add(this.lblTimeFrame);
            this.gbTimeFrame.Controls.Add(this.lblUserStart);
            this.gbTimeFrame.Controls.Add(this.lblUserEnd);
            this.gbTimeFrame.Name = "gbTimeFrame";
            // 
            // clcDefinedEnd
            // 
            resources.ApplyResources(this.clcDefinedEnd, "clcDefinedEnd");
            // 
            // 
            // 
            this.clcDefinedEnd.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("clcDefinedEnd.DropDownCalendar.Anchor")));
            this.clcDefinedEnd.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("clcDefinedEnd.DropDownCalendar.BackgroundImageLayout")));
            this.clcDefinedEnd.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("clcDefinedEnd.DropDownCalendar.FirstDayOfWeek")));
            this.clcDefinedEnd.DropDownCalendar.FirstMonth = new System.DateTime(2006, 3, 1, 0, 0, 0, 0);
            this.clcDefinedEnd.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("clcDefinedEnd.DropDownCalendar.ImeMode")));
            this.clcDefinedEnd.DropDownCalendar.Name = "";
            this.clcDefinedEnd.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("clcDefinedEnd.DropDownCalendar.RightToLeft")));
            this.clcDefinedEnd.DropDownCalendar.Visible = ((bool)(resources.GetObject("clcDefinedEnd.DropDownCalendar.Visible")));
            this.clcDefinedEnd.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            this.clcDefinedEnd.MinuteIncrement = 15;
            this.clcDefinedEnd.Name = "clcDefinedEnd";
            this.clcDefinedEnd.ShowUpDown = true;
            this.clcDefinedEnd.Value = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.clcDefinedEnd.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            // 
            // clcDefinedStart
            // 
            resources.ApplyResources(this.clcDefinedStart, "clcDefinedStart");
            // 
            // 
            // 
            this.clcDefinedStart.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("clcDefinedStart.DropDownCalendar.Anchor")));
            this.clcDefinedStart.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("clcDefinedStart.DropDownCalendar.BackgroundImageLayout")));
            this.clcDefinedStart.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("clcDefinedStart.DropDownCalendar.FirstDayOfWeek")));
            this.clcDefinedStart.DropDownCalendar.FirstMonth = new System.DateTime(2006, 3, 1, 0, 0, 0, 0);
            this.clcDefinedStart.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("clcDefinedStart.DropDownCalendar.ImeMode")));
            this.clcDefinedStart.DropDownCalendar.Name = "";
            this.clcDefinedStart.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("clcDefinedStart.DropDownCalendar.RightToLeft")));
            this.clcDefinedStart.DropDownCalendar.Visible = ((bool)(resources.GetObject("clcDefinedStart.DropDownCalendar.Visible")));
            this.clcDefinedStart.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            this.clcDefinedStart.MinuteIncrement = 15;
            this.clcDefinedStart.Name = "clcDefinedStart";
            this.clcDefinedStart.ShowUpDown = true;
            this.clcDefinedStart.Value = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.clcDefinedStart.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            // 
            // cbStretchIfIncomplete
            // 
            resources.ApplyResources(this.cbStretchIfIncomplete, "cbStretchIfIncomplete");
            this.cbStretchIfIncomplete.Name = "cbStretchIfIncomplete";
            // 
            // cobTimeFrame
            // 
            resources.ApplyResources(this.cobTimeFrame, "cobTimeFrame");
            this.cobTimeFrame.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cobTimeFrame.Name = "cobTimeFrame";
            this.cobTimeFrame.SelectedIndexChanged += new System.EventHandler(this.cobTimeFrame_SelectedIndexChanged);
            // 
            // lblTimeFrame
            // 
            resources.ApplyResources(this.lblTimeFrame, "lblTimeFrame");
            this.lblTimeFrame.BackColor = System.Drawing.Color.Transparent;
            this.lblTimeFrame.Name = "lblTimeFrame";
            // 
            // lblUserStart
            // 
            resources.ApplyResources(this.lblUserStart, "lblUserStart");
            this.lblUserStart.BackColor = System.Drawing.Color.Transparent;
            this.lblUserStart.Name = "lblUserStart";
            // 
            // lblUserEnd
            // 
            resources.ApplyResources(this.lblUserEnd, "lblUserEnd");
            this.lblUserEnd.BackColor = System.Drawing.Color.Transparent;
            this.lblUserEnd.Name = "lblUserEnd";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // BaseReport
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.grbBackground);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BaseReport";
            ((System.ComponentModel.ISupportInitialize)(this.grbBackground)).EndInit();
            this.grbBackground.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiTabControl)).EndInit();
            this.uiTabControl.ResumeLayout(false);
            this.uiTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbGeneral)).EndInit();
            this.gbGeneral.ResumeLayout(false);
            this.gbGeneral.PerformLayout();
            this.uiTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEXEventList)).EndInit();
            this.uiTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbReportOutput)).EndInit();
            this.gbReportOutput.ResumeLayout(false);
            this.gbReportOutput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbTimeFrame)).EndInit();
            this.gbTimeFrame.ResumeLayout(false);
            this.gbTimeFrame.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        public Janus.Windows.UI.Tab.UITab uiTabControl;
        protected Janus.Windows.UI.Tab.UITabPage uiTabPage1;
        protected Janus.Windows.UI.Tab.UITabPage uiTabPage2;
        protected Janus.Windows.UI.Tab.UITabPage uiTabPage3;
        protected Janus.Windows.EditControls.UIButton btnHelpFileDescription;
        protected System.Windows.Forms.Label lblPlaceHolder;
        protected Janus.Windows.EditControls.UIButton btnCancel;
        protected Janus.Windows.EditControls.UIButton btnOK;
        protected Janus.Windows.GridEX.GridEX gridEXEventList;
        protected Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
        protected Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        protected Janus.Windows.EditControls.UIRadioButton rbEventTrigger;
        protected Janus.Windows.EditControls.UIRadioButton rbTimeTrigger;
        protected Janus.Windows.CalendarCombo.CalendarCombo clcStartTime;
        protected System.Windows.Forms.Label lblIntervall;
        protected System.Windows.Forms.Label lblStartTime;
        protected Janus.Windows.EditControls.UIComboBox cobIntervall;
        protected System.Windows.Forms.Label lblChooseEvent;
        protected Janus.Windows.EditControls.UIGroupBox gbReportOutput;
        protected Janus.Windows.EditControls.UIGroupBox gbTimeFrame;
        protected Janus.Windows.EditControls.UIComboBox cobTimeFrame;
        protected System.Windows.Forms.Label lblUserStart;
        protected System.Windows.Forms.Label lblTimeFrame;
        protected System.Windows.Forms.Label lblUserEnd;
        protected Janus.Windows.CalendarCombo.CalendarCombo clcDefinedEnd;
        protected Janus.Windows.CalendarCombo.CalendarCombo clcDefinedStart;
        protected Janus.Windows.EditControls.UICheckBox cbStretchIfIncomplete;
        protected Janus.Windows.EditControls.UICheckBox cbToPrinter;
        protected Janus.Windows.GridEX.EditControls.EditBox edtExecPath;
        protected Janus.Windows.GridEX.EditControls.EditBox edtOutputFile;
        protected System.Windows.Forms.Label lblExecPath;
        protected System.Windows.Forms.Label lblOutputFile;
        protected System.Windows.Forms.Label lblEndTime;
        protected Janus.Windows.CalendarCombo.CalendarCombo clcEndTime;
        protected Janus.Windows.EditControls.UIGroupBox gbGeneral;
        protected System.Windows.Forms.Label lblTitle;
        protected Janus.Windows.GridEX.EditControls.EditBox edtTitle;
        protected Janus.Windows.EditControls.UICheckBox cbActivateReport;
        protected Janus.Windows.EditControls.UIGroupBox grbBackground;
    }
}
