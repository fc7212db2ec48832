using Siemens.Automation.PMC.Base.DOM.Tasks.ReportB;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.CalendarCombo;
using System.Resources;


namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
  /// <summary>
	/// Dialog for editing a report B task
	/// </summary>
  partial class ReportB
  {
    #region Components
    /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
    protected Janus.Windows.EditControls.UIGroupBox grObjects;
    private Janus.Windows.EditControls.UICheckBox cbStatistics;
    protected Label lblDemandSetting;
    protected Janus.Windows.EditControls.UIComboBox cobDemandSetting;
    private Janus.Windows.EditControls.UIRadioButton rbRelative;
    private Janus.Windows.EditControls.UIRadioButton rbAbsolute;
    protected Label lblManualValue;
    private Janus.Windows.GridEX.EditControls.NumericEditBox edtManualValue;
    protected Janus.Windows.CalendarCombo.CalendarCombo clcIntervalStart;
    protected Label lblScalingY;
    protected Label lblScalingX;
    protected Label lblIntervalStart;
    
    protected Janus.Windows.EditControls.UIComboBox cobScalingX;

      #region Dispose
    /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
      #endregion
    #endregion

    protected Janus.Windows.GridEX.EditControls.EditBox edtMeasurement;
    internal Janus.Windows.EditControls.UIButton btnSelectMP;
    protected Label lblMeasurement;

     #region Windows Form Designer generated code
    /// <summary>
		/// Required method for Windows Form Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportB));
      Janus.Windows.GridEX.GridEXLayout gridEXEventList_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
      this.grObjects = new Janus.Windows.EditControls.UIGroupBox();
      this.btnSelectMP = new Janus.Windows.EditControls.UIButton();
      this.edtMeasurement = new Janus.Windows.GridEX.EditControls.EditBox();
      this.clcIntervalStart = new Janus.Windows.CalendarCombo.CalendarCombo();
      this.edtManualValue = new Janus.Windows.GridEX.EditControls.NumericEditBox();
      this.cobScalingX = new Janus.Windows.EditControls.UIComboBox();
      this.cobDemandSetting = new Janus.Windows.EditControls.UIComboBox();
      this.cbStatistics = new Janus.Windows.EditControls.UICheckBox();
      this.rbRelative = new Janus.Windows.EditControls.UIRadioButton();
      this.rbAbsolute = new Janus.Windows.EditControls.UIRadioButton();
      this.lblScalingY = new System.Windows.Forms.Label();
      this.lblScalingX = new System.Windows.Forms.Label();
      this.lblIntervalStart = new System.Windows.Forms.Label();
      this.lblManualValue = new System.Windows.Forms.Label();
      this.lblMeasurement = new System.Windows.Forms.Label();
      this.lblDemandSetting = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
      this.uiGroupBox2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
      this.uiGroupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gbReportOutput)).BeginInit();
      this.gbReportOutput.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gbTimeFrame)).BeginInit();
      this.gbTimeFrame.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gbGeneral)).BeginInit();
      this.gbGeneral.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grbBackground)).BeginInit();
      this.grbBackground.SuspendLayout();
      this.uiTabPage1.SuspendLayout();
      this.uiTabPage2.SuspendLayout();
      this.uiTabPage3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uiTabControl)).BeginInit();
      this.uiTabControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridEXEventList)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grObjects)).BeginInit();
      this.grObjects.SuspendLayout();
      this.SuspendLayout();
      // 
      // uiGroupBox2
      // 
      resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
      // 
      // uiGroupBox1
      // 
      resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
      // 
      // clcStartTime.DropDownCalendar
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
      resources.ApplyResources(this.clcStartTime, "clcStartTime");
      this.clcStartTime.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
      // 
      // cobIntervall
      // 
      resources.ApplyResources(this.cobIntervall, "cobIntervall");
      // 
      // clcDefinedEnd.DropDownCalendar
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
      this.clcDefinedEnd.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
      // 
      // clcDefinedStart.DropDownCalendar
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
      this.clcDefinedStart.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
      // 
      // clcEndTime.DropDownCalendar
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
      resources.ApplyResources(this.clcEndTime, "clcEndTime");
      this.clcEndTime.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
      // 
      // grbBackground
      // 
      this.grbBackground.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
      // 
      // uiTabPage1
      // 
      this.uiTabPage1.Controls.Add(this.grObjects);
      resources.ApplyResources(this.uiTabPage1, "uiTabPage1");
      this.uiTabPage1.Controls.SetChildIndex(this.gbGeneral, 0);
      this.uiTabPage1.Controls.SetChildIndex(this.grObjects, 0);
      // 
      // uiTabPage2
      // 
      resources.ApplyResources(this.uiTabPage2, "uiTabPage2");
      // 
      // btnHelpFileDescription
      // 
      this.btnHelpFileDescription.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
      // 
      // btnCancel
      // 
      this.btnCancel.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
      // 
      // btnOK
      // 
      this.btnOK.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
      // 
      // gridEXEventList
      // 
      resources.ApplyResources(gridEXEventList_DesignTimeLayout, "gridEXEventList_DesignTimeLayout");
      this.gridEXEventList.DesignTimeLayout = gridEXEventList_DesignTimeLayout;
      resources.ApplyResources(this.gridEXEventList, "gridEXEventList");
      this.gridEXEventList.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
      // 
      // grObjects
      // 
      resources.ApplyResources(this.grObjects, "grObjects");
      this.grObjects.Controls.Add(this.btnSelectMP);
      this.grObjects.Controls.Add(this.edtMeasurement);
      this.grObjects.Controls.Add(this.clcIntervalStart);
      this.grObjects.Controls.Add(this.edtManualValue);
      this.grObjects.Controls.Add(this.cobScalingX);
      this.grObjects.Controls.Add(this.cobDemandSetting);
      this.grObjects.Controls.Add(this.cbStatistics);
      this.grObjects.Controls.Add(this.rbRelative);
      this.grObjects.Controls.Add(this.rbAbsolute);
      this.grObjects.Controls.Add(this.lblScalingY);
      this.grObjects.Controls.Add(this.lblScalingX);
      this.grObjects.Controls.Add(this.lblIntervalStart);
      this.grObjects.Controls.Add(this.lblManualValue);
      this.grObjects.Controls.Add(this.lblMeasurement);
      this.grObjects.Controls.Add(this.lblDemandSetting);
      this.grObjects.Name = "grObjects";
      // 
      // btnSelectMP
      // 
      resources.ApplyResources(this.btnSelectMP, "btnSelectMP");
      this.btnSelectMP.Name = "btnSelectMP";
      this.btnSelectMP.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
      this.btnSelectMP.Click += new System.EventHandler(this.btnSelectMP_Click);
      // 
      // edtMeasurement
      // 
      this.edtMeasurement.AcceptsReturn = true;
      this.edtMeasurement.AllowDrop = true;
      resources.ApplyResources(this.edtMeasurement, "edtMeasurement");
      this.edtMeasurement.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
      this.edtMeasurement.Name = "edtMeasurement";
      this.edtMeasurement.ReadOnly = true;
      this.edtMeasurement.DragDrop += new System.Windows.Forms.DragEventHandler(this.edtMeasurement_DragDrop);
      this.edtMeasurement.DragEnter += new System.Windows.Forms.DragEventHandler(this.edtMeasurement_DragEnter);
      // 
      // clcIntervalStart
      // 
      resources.ApplyResources(this.clcIntervalStart, "clcIntervalStart");
      // 
      // clcIntervalStart.DropDownCalendar
      // 
      this.clcIntervalStart.DropDownCalendar.FirstMonth = new System.DateTime(2006, 3, 1, 0, 0, 0, 0);
      this.clcIntervalStart.DropDownCalendar.Name = "";
      this.clcIntervalStart.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
      this.clcIntervalStart.MinuteIncrement = 15;
      this.clcIntervalStart.Name = "clcIntervalStart";
      this.clcIntervalStart.ShowUpDown = true;
      this.clcIntervalStart.Value = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
      this.clcIntervalStart.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
      // 
      // edtManualValue
      // 
      resources.ApplyResources(this.edtManualValue, "edtManualValue");
      this.edtManualValue.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
      this.edtManualValue.Name = "edtManualValue";
      // 
      // cobScalingX
      // 
      resources.ApplyResources(this.cobScalingX, "cobScalingX");
      this.cobScalingX.Name = "cobScalingX";
      // 
      // cobDemandSetting
      // 
      resources.ApplyResources(this.cobDemandSetting, "cobDemandSetting");
      this.cobDemandSetting.Name = "cobDemandSetting";
      this.cobDemandSetting.SelectedIndexChanged += new System.EventHandler(this.cobDemandSetting_SelectedIndexChanged);
      // 
      // cbStatistics
      // 
      resources.ApplyResources(this.cbStatistics, "cbStatistics");
      this.cbStatistics.Name = "cbStatistics";
      // 
      // rbRelative
      // 
      resources.ApplyResources(this.rbRelative, "rbRelative");
      this.rbRelative.Name = "rbRelative";
      this.rbRelative.TabStop = false;
      // 
      // rbAbsolute
      // 
      resources.ApplyResources(this.rbAbsolute, "rbAbsolute");
      this.rbAbsolute.Name = "rbAbsolute";
      this.rbAbsolute.TabStop = false;
      // 
      // lblScalingY
      // 
      resources.ApplyResources(this.lblScalingY, "lblScalingY");
      this.lblScalingY.BackColor = System.Drawing.Color.Transparent;
      this.lblScalingY.Name = "lblScalingY";
      // 
      // lblScalingX
      // 
      resources.ApplyResources(this.lblScalingX, "lblScalingX");
      this.lblScalingX.BackColor = System.Drawing.Color.Transparent;
      this.lblScalingX.Name = "lblScalingX";
      // 
      // lblIntervalStart
      // 
      resources.ApplyResources(this.lblIntervalStart, "lblIntervalStart");
      this.lblIntervalStart.BackColor = System.Drawing.Color.Transparent;
      this.lblIntervalStart.Name = "lblIntervalStart";
      // 
      // lblManualValue
      // 
      resources.ApplyResources(this.lblManualValue, "lblManualValue");
      this.lblManualValue.BackColor = System.Drawing.Color.Transparent;
      this.lblManualValue.Name = "lblManualValue";
      // 
      // lblMeasurement
      // 
      resources.ApplyResources(this.lblMeasurement, "lblMeasurement");
      this.lblMeasurement.BackColor = System.Drawing.Color.Transparent;
      this.lblMeasurement.Name = "lblMeasurement";
      // 
      // lblDemandSetting
      // 
      resources.ApplyResources(this.lblDemandSetting, "lblDemandSetting");
      this.lblDemandSetting.BackColor = System.Drawing.Color.Transparent;
      this.lblDemandSetting.Name = "lblDemandSetting";
      // 
      // ReportB
      // 
      resources.ApplyResources(this, "$this");
      this.Name = "ReportB";
      ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
      this.uiGroupBox2.ResumeLayout(false);
      this.uiGroupBox2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
      this.uiGroupBox1.ResumeLayout(false);
      this.uiGroupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gbReportOutput)).EndInit();
      this.gbReportOutput.ResumeLayout(false);
      this.gbReportOutput.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gbTimeFrame)).EndInit();
      this.gbTimeFrame.ResumeLayout(false);
      this.gbTimeFrame.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gbGeneral)).EndInit();
      this.gbGeneral.ResumeLayout(false);
      this.gbGeneral.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grbBackground)).EndInit();
      this.grbBackground.ResumeLayout(false);
      this.uiTabPage1.ResumeLayout(false);
      this.uiTabPage2.ResumeLayout(false);
      this.uiTabPage3.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uiTabControl)).EndInit();
      this.uiTabControl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridEXEventList)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grObjects)).EndInit();
      this.grObjects.ResumeLayout(false);
      this.grObjects.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    

    
  }
}
