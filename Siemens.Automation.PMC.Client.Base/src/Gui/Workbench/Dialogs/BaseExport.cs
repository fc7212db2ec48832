/*
 * Edits a DataProcessTask in a three-page dialog covering activation, an event or time trigger,
 * and output settings with a time frame. PopulateAllFields copies the task from the virtual Task
 * property into the controls, converting stored times to local time. It also fills a
 * DataTable-backed grid with one row per project message. When OK is clicked,
 * StoreAllFieldsIntoObj writes the controls back in universal time, rebuilds the event-trigger
 * dictionary from the selected rows and executes a CmdUpdateTask through the active project's
 * command manager. CloneTask keeps a PMCClone that the update command receives and that a Cancel
 * close copies back into the task.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Message = Siemens.Automation.PMC.Base.DOM.Common.Entities.Message;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
	public class BaseExport : BaseTask
	{
		protected Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
		protected Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
		protected Janus.Windows.EditControls.UIRadioButton rbEventTrigger;
		protected Janus.Windows.EditControls.UIRadioButton rbTimeTrigger;
		protected System.Windows.Forms.Label lblChooseEvent;

		protected Janus.Windows.CalendarCombo.CalendarCombo clcStartTime;
		protected System.Windows.Forms.Label lblIntervall;
		protected System.Windows.Forms.Label lblStartTime;
		protected Janus.Windows.EditControls.UIComboBox cobIntervall;
		protected Janus.Windows.EditControls.UIGroupBox gbExportOutput;
		protected Janus.Windows.EditControls.UIGroupBox gbTimeFrame;
		protected Janus.Windows.EditControls.UIComboBox cobTimeFrame;
		protected System.Windows.Forms.Label lblUserStart;
		protected System.Windows.Forms.Label lblTimeFrame;
		protected System.Windows.Forms.Label lblUserEnd;
		protected Janus.Windows.CalendarCombo.CalendarCombo clcDefinedEnd;
		protected Janus.Windows.CalendarCombo.CalendarCombo clcDefinedStart;
		protected Janus.Windows.GridEX.EditControls.EditBox edtOutputFile;
		protected System.Windows.Forms.Label lblOutputFile;
		protected System.Windows.Forms.Label lblEndTime;
		protected Janus.Windows.CalendarCombo.CalendarCombo clcEndTime;
		protected Janus.Windows.EditControls.UIGroupBox grbBackground;
		protected Janus.Windows.UI.Tab.UITabPage uiTabPage1;
		protected Janus.Windows.UI.Tab.UITabPage uiTabPage2;
		protected Janus.Windows.UI.Tab.UITabPage uiTabPage3;
		public Janus.Windows.UI.Tab.UITab uiTabControl;
		protected Janus.Windows.EditControls.UIButton btnHelpFileDescription;
		protected System.Windows.Forms.Label lblPlaceHolder;
		protected Janus.Windows.EditControls.UIButton btnCancel;
		protected Janus.Windows.EditControls.UIButton btnOK;
		protected Janus.Windows.GridEX.GridEX gridEXEventList;
		protected System.Windows.Forms.Label lblFormat;
		protected Janus.Windows.EditControls.UIRadioButton rbCSVFormat;
		protected Janus.Windows.EditControls.UIRadioButton rbXMLFormat;
		protected Janus.Windows.EditControls.UICheckBox cbActivateExport;
		protected Janus.Windows.GridEX.EditControls.EditBox edtExecPath;
		protected System.Windows.Forms.Label lblExecPath;
		/// <summary>
		/// Snapshot taken by CloneTask; passed as the previous state to CmdUpdateTask and copied
		/// back into Task when the dialog closes with Cancel. It stays null until CloneTask runs.
		/// </summary>
		private Siemens.Automation.PMC.Base.DOM.Tasks.DataProcessTask clonedExport = null;

		private System.ComponentModel.IContainer components;

		#region Constructor and Dispose-Method
        /// <summary>
        /// this Method cleans up all ressources used by the designer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not from the
            // finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Backing table for gridEXEventList, created empty in the constructor and filled by
        /// BindingEventListToGrid.
        /// </summary>
        private System.Data.DataTable data;

		#region Vom Windows-Formular-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode fuer die Designerunterstuetzung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geaendert werden.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseExport));
			Janus.Windows.GridEX.GridEXLayout gridEXEventList_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			this.grbBackground = new Janus.Windows.EditControls.UIGroupBox();
			this.uiTabControl = new Janus.Windows.UI.Tab.UITab();
			this.uiTabPage1 = new Janus.Windows.UI.Tab.UITabPage();
			this.cbActivateExport = new Janus.Windows.EditControls.UICheckBox();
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
			this.gbExportOutput = new Janus.Windows.EditControls.UIGroupBox();
			this.rbCSVFormat = new Janus.Windows.EditControls.UIRadioButton();
			this.rbXMLFormat = new Janus.Windows.EditControls.UIRadioButton();
			this.lblFormat = new System.Windows.Forms.Label();
			this.btnHelpFileDescription = new Janus.Windows.EditControls.UIButton();
			this.edtOutputFile = new Janus.Windows.GridEX.EditControls.EditBox();
			this.lblPlaceHolder = new System.Windows.Forms.Label();
			this.lblOutputFile = new System.Windows.Forms.Label();
			this.gbTimeFrame = new Janus.Windows.EditControls.UIGroupBox();
			this.clcDefinedEnd = new Janus.Windows.CalendarCombo.CalendarCombo();
			this.clcDefinedStart = new Janus.Windows.CalendarCombo.CalendarCombo();
			this.cobTimeFrame = new Janus.Windows.EditControls.UIComboBox();
			this.lblTimeFrame = new System.Windows.Forms.Label();
			this.lblUserStart = new System.Windows.Forms.Label();
			this.lblUserEnd = new System.Windows.Forms.Label();
			this.btnCancel = new Janus.Windows.EditControls.UIButton();
			this.btnOK = new Janus.Windows.EditControls.UIButton();
			this.edtExecPath = new Janus.Windows.GridEX.EditControls.EditBox();
			this.lblExecPath = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.grbBackground)).BeginInit();
			this.grbBackground.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiTabControl)).BeginInit();
			this.uiTabControl.SuspendLayout();
			this.uiTabPage1.SuspendLayout();
			this.uiTabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
			this.uiGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
			this.uiGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridEXEventList)).BeginInit();
			this.uiTabPage3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbExportOutput)).BeginInit();
			this.gbExportOutput.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbTimeFrame)).BeginInit();
			this.gbTimeFrame.SuspendLayout();
			this.SuspendLayout();
			// 
			// grbBackground
			// 
			this.grbBackground.BackgroundStyle = Janus.Windows.EditControls.BackgroundStyle.ControlGroupPanel;
			this.grbBackground.Controls.Add(this.uiTabControl);
			this.grbBackground.Controls.Add(this.btnCancel);
			this.grbBackground.Controls.Add(this.btnOK);
			resources.ApplyResources(this.grbBackground, "grbBackground");
			this.grbBackground.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.grbBackground.Name = "grbBackground";
			this.grbBackground.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.OfficeXP;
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
			this.uiTabPage1.Controls.Add(this.cbActivateExport);
			resources.ApplyResources(this.uiTabPage1, "uiTabPage1");
			this.uiTabPage1.Name = "uiTabPage1";
			this.uiTabPage1.TabStop = true;
			// 
			// cbActivateExport
			// 
			resources.ApplyResources(this.cbActivateExport, "cbActivateExport");
			this.cbActivateExport.BackColor = System.Drawing.Color.Transparent;
			this.cbActivateExport.Name = "cbActivateExport";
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
			this.gridEXEventList.GridLines = Janus.Windows.GridEX.GridLines.Vertical;
			this.gridEXEventList.GroupByBoxVisible = false;
			this.gridEXEventList.GroupIndent = 12;
			this.gridEXEventList.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
			this.gridEXEventList.Indent = 12;
			this.gridEXEventList.Name = "gridEXEventList";
			this.gridEXEventList.ScrollBarWidth = 17;
			this.gridEXEventList.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			this.gridEXEventList.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.gridEXEventList_EditingCell);
			this.gridEXEventList.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(gridEXEventList_CellValueChanged);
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
			this.uiTabPage3.Controls.Add(this.gbExportOutput);
			this.uiTabPage3.Controls.Add(this.gbTimeFrame);
			resources.ApplyResources(this.uiTabPage3, "uiTabPage3");
			this.uiTabPage3.Name = "uiTabPage3";
			this.uiTabPage3.TabStop = true;
			// 
			// gbExportOutput
			// 
			resources.ApplyResources(this.gbExportOutput, "gbExportOutput");
			this.gbExportOutput.Controls.Add(this.edtExecPath);
			this.gbExportOutput.Controls.Add(this.lblExecPath);
			this.gbExportOutput.Controls.Add(this.rbCSVFormat);
			this.gbExportOutput.Controls.Add(this.rbXMLFormat);
			this.gbExportOutput.Controls.Add(this.lblFormat);
			this.gbExportOutput.Controls.Add(this.btnHelpFileDescription);
			this.gbExportOutput.Controls.Add(this.edtOutputFile);
			this.gbExportOutput.Controls.Add(this.lblPlaceHolder);
			this.gbExportOutput.Controls.Add(this.lblOutputFile);
			this.gbExportOutput.Name = "gbExportOutput";
			// 
			// rbCSVFormat
			// 
			resources.ApplyResources(this.rbCSVFormat, "rbCSVFormat");
			this.rbCSVFormat.Name = "rbCSVFormat";
			// 
			// rbXMLFormat
			// 
			resources.ApplyResources(this.rbXMLFormat, "rbXMLFormat");
			this.rbXMLFormat.Name = "rbXMLFormat";
			// 
			// lblFormat
			// 
			resources.ApplyResources(this.lblFormat, "lblFormat");
			this.lblFormat.BackColor = System.Drawing.Color.Transparent;
			this.lblFormat.Name = "lblFormat";
			// 
			// btnHelpFileDescription
			// 
			resources.ApplyResources(this.btnHelpFileDescription, "btnHelpFileDescription");
			this.btnHelpFileDescription.Name = "btnHelpFileDescription";
			this.btnHelpFileDescription.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.btnHelpFileDescription.Click += new System.EventHandler(this.btnHelpFileDescription_Click);
			// 
			// edtOutputFile
			// 
			this.edtOutputFile.AcceptsReturn = true;
			resources.ApplyResources(this.edtOutputFile, "edtOutputFile");
			this.edtOutputFile.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
			this.edtOutputFile.Name = "edtOutputFile";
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
			// edtExecPath
			// 
			this.edtExecPath.AcceptsReturn = true;
			resources.ApplyResources(this.edtExecPath, "edtExecPath");
			this.edtExecPath.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
			this.edtExecPath.Name = "edtExecPath";
			// 
			// lblExecPath
			// 
			resources.ApplyResources(this.lblExecPath, "lblExecPath");
			this.lblExecPath.BackColor = System.Drawing.Color.Transparent;
			this.lblExecPath.Name = "lblExecPath";
			// 
			// BaseExport
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.grbBackground);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BaseExport";
			((System.ComponentModel.ISupportInitialize)(this.grbBackground)).EndInit();
			this.grbBackground.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiTabControl)).EndInit();
			this.uiTabControl.ResumeLayout(false);
			this.uiTabPage1.ResumeLayout(false);
			this.uiTabPage1.PerformLayout();
			this.uiTabPage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
			this.uiGroupBox2.ResumeLayout(false);
			this.uiGroupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
			this.uiGroupBox1.ResumeLayout(false);
			this.uiGroupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridEXEventList)).EndInit();
			this.uiTabPage3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gbExportOutput)).EndInit();
			this.gbExportOutput.ResumeLayout(false);
			this.gbExportOutput.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbTimeFrame)).EndInit();
			this.gbTimeFrame.ResumeLayout(false);
			this.gbTimeFrame.PerformLayout();
			this.ResumeLayout(false);
        }
		#endregion
		
		/// <summary>
		/// Only builds the controls and an empty table with no rows; nothing is read from the task
		/// until PopulateAllFields is called.
		/// </summary>
		public BaseExport()
		{
            InitializeComponent();
			// erzeugt das Tabellenobjekt für Messages
			CreateDataTable();
		}
		#endregion

		/// <summary>
		/// Both radio buttons have AutoCheck off, so this handler alone decides the selection, and
		/// any click flips between the two groups. For example, with event trigger checked,
		/// clicking either button checks time trigger and disables the event grid.
		/// </summary>
		private void rbEventTrigger_Click(object sender, EventArgs e)
		{ 
			if(sender == rbEventTrigger)
			{	
				if (rbEventTrigger.Checked)
				{
					this.setEventTrigger = false;
					this.setTimeTrigger = true;
				}
				else
				{
					this.setEventTrigger = true;
					this.setTimeTrigger = false;
				}

			}
			else
			{
				if (rbTimeTrigger.Checked)
				{
					this.setEventTrigger = true;
					this.setTimeTrigger = false;
				}
				else
				{
					this.setEventTrigger = false;
					this.setTimeTrigger = true;
				}
			}
		}

		/// <summary>
		/// Settermethode zum Ein- und Ausschalten der Eventtriggergruppe
		/// </summary>
		private bool setEventTrigger
		{
			set
			{
				// Write-only: sets the radio button and enables or disables the label and grid of
				// the event group together.
				this.rbEventTrigger.Checked = value;
				this.lblChooseEvent.Enabled = value;
                this.gridEXEventList.Enabled = value;
			}
		}

		/// <summary>
		/// Settermethode zum Ein- und Ausschalten der Zeittriggergruppe
		/// </summary>
		private bool setTimeTrigger
		{
			set
			{
				// Write-only counterpart for the time group. It enables or disables the start and
				// end calendars, the interval combo and their labels as one unit.
				this.rbTimeTrigger.Checked = value;
				this.lblStartTime.Enabled = value;
				this.lblEndTime.Enabled = value;
				this.lblIntervall.Enabled = value;
                this.clcStartTime.Enabled = value;
                this.clcEndTime.Enabled = value;
				this.cobIntervall.Enabled = value;		
			}
		}

        private void btnHelpFileDescription_Click(object sender, EventArgs e)
        {
            // Opens the table of contents of the help file configured on the main form's help
            // provider.
            Help.ShowHelp(this, mainForm.helpProvider.HelpNamespace, HelpNavigator.TableOfContents);
        }

		private void cobTimeFrame_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 is the only choice that enables the user-defined start and end calendars;
			// every other index disables them but keeps their values.
			if(cobTimeFrame.SelectedIndex == 0)
			{
                clcDefinedEnd.Enabled = true;
				clcDefinedStart.Enabled = true;
				lblUserEnd.Enabled = true;	
				lblUserStart.Enabled = true;
			}
			else
			{
				clcDefinedEnd.Enabled = false;
				clcDefinedStart.Enabled = false;
				lblUserEnd.Enabled= false;	
				lblUserStart.Enabled = false;
            }   
		}
		
		private void btnOK_Click(object sender, EventArgs e)
		{
            // If storing throws, DialogResult is never set and the dialog stays open.
            StoreAllFieldsIntoObj();
            DialogResult = DialogResult.OK;
        }

        private void BaseReport_FormClosed(object sender, FormClosedEventArgs e)
        {
            // wenn auf Cancel geklickt wurde, dann wird wenn, alle änderungen verworfen werden indem der geklonte Frame zurück kopiert wird 
            if (DialogResult == DialogResult.Cancel)
            {
                // Restores the task from the snapshot; with clonedExport still null this passes
                // null to UpdateFrom.
                this.Task.UpdateFrom(clonedExport);
            }
        }

        private void timeTriggerValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs on validation of both calendars; equal start and end are accepted, and
            // cancelling keeps focus in the calendar being left.
            if (clcEndTime.Value < clcStartTime.Value )
            {
                MessageBox.Show("End Time must be greater than Start Time");
                e.Cancel = true;
            }
        }

        private void gridEXEventList_EditingCell(object sender, Janus.Windows.GridEX.EditingCellEventArgs e)
        {
            Janus.Windows.GridEX.GridEX parentGridEX = sender as Janus.Windows.GridEX.GridEX;

            // Column 1 is State, following the DataTable column order; editing it is refused while
            // the row's Selected value is false.
            if ((parentGridEX as Janus.Windows.GridEX.GridEX).Col == 1)
            {
                Janus.Windows.GridEX.GridEXRow row = gridEXEventList.CurrentRow;
                if ((Boolean)row.Cells["Selected"].Value == false)
                {
                    e.Cancel = true;
                }
            }
        }

        private void gridEXEventList_CellValueChanged(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            Janus.Windows.GridEX.GridEX parentGridEX =sender as Janus.Windows.GridEX.GridEX;

            // Column 0 is Selected. Unchecking clears State to DBNull, and checking sets it to 0,
            // which the value list shows as CameIn.
            if ((parentGridEX as Janus.Windows.GridEX.GridEX).Col == 0)
            {
                Janus.Windows.GridEX.GridEXRow row = gridEXEventList.CurrentRow;
                if ((Boolean)gridEXEventList.GetValue("Selected") == false)
                {
                    row.Cells["State"].Value = System.DBNull.Value;
                }
                else
                {
                    row.Cells["State"].Value = 0;
                }
            }
        }

		/// <summary>
		/// The base returns null, so every member that dereferences Task needs an override that
		/// returns a real task.
		/// </summary>
		protected virtual DataProcessTask Task
		{
            get { return null; }
		}

		/// <summary>
		/// Must run before OK or Cancel so that the update command and the cancel restore have a
		/// snapshot.
		/// </summary>
		protected override void CloneTask()
		{
			// erzeugt geklonten Export für eventuellen Cancel
            clonedExport = this.Task.PMCClone() as DataProcessTask;
		}

		public virtual void PopulateAllFields()
		{
			// Combo items and grid rows are appended, not replaced, so this expects one call per
			// dialog instance.
			edtOutputFile.Text = this.Task.OutputFilePath;
            edtExecPath.Text = this.Task.ExecPath;
			cbActivateExport.Checked = this.Task.Activate;
			
			// trigger informationen
			rbEventTrigger.Checked = (this.Task.TriggerType == TriggerTypeEnum.Event);
			// If TriggerType is neither Event nor Time, both groups end up unchecked and disabled.
			this.setEventTrigger = rbEventTrigger.Checked;
			
			rbTimeTrigger.Checked = (this.Task.TriggerType == TriggerTypeEnum.Time);
			this.setTimeTrigger = rbTimeTrigger.Checked;

            // timeframe 
            clcDefinedStart.Value = this.Task.TimeFrame.TimeFrameStart.ToLocalTime();
            clcDefinedEnd.Value = this.Task.TimeFrame.TimeFrameEnd.ToLocalTime();

			cobTimeFrame.Items.AddRange(PropertyDictionary.getLocalizedComboBoxItems(typeof(TimeFrameEnum)));
			// The enum value is used directly as the index, so the localized items must be in the
			// enum's numeric order.
			cobTimeFrame.SelectedIndex = (int) this.Task.TimeFrame.TimeFrameEnum;


            // time trigger
            cobIntervall.Items.AddRange(PropertyDictionary.getLocalizedComboBoxItems(typeof(PeriodTypeEnum)));
            cobIntervall.SelectedIndex = (int)this.Task.TimeTrigger.PeriodType;
            clcStartTime.Value = this.Task.TimeTrigger.FirstExecutionDate.ToLocalTime();
            clcEndTime.Value = this.Task.TimeTrigger.LastExecutionDate.ToLocalTime();

			// befüllt das Event Tabellenobjekt mit Daten
			BindingEventListToGrid();
			// Rows are added before binding, so the grid's structure and value list are built from
			// a filled table.
			SetGridSettings();
		}

        private void BindingEventListToGrid()
        {
			string eventtext = string.Empty;
			// Trigger dictionary keyed by message ID; messages in it become selected rows and
			// carry their stored state.
			IDictionary<int, EventTriggerInfo.MessageTrigger> mesTrigger = this.Task.EventTrigger.TriggerMessages;
			foreach (Message mes in Task.Project.GetAllMessages)
			{
				// Row text is the source name, " - ", then the message text in the current UI
				// culture.
				eventtext = mes.Source.Name + " - " + mes.Text.GetText(mainForm.currentUICulture);
				
				EventTriggerInfo.MessageTrigger messageTrigger = null;
				mesTrigger.TryGetValue(mes.ID, out messageTrigger);
                if (messageTrigger != null)
				{
					// For example, a message whose ID has a trigger with state WentOut gives the
					// row true, WentOut, its text and the message object. A message without a
					// trigger gives false and DBNull.
					this.AddEntry(true, messageTrigger.RuntimeState, eventtext, mes);
				}
				else
				{
					this.AddEntry(false, DBNull.Value, eventtext, mes);
				}
			}        
        }

        public virtual void StoreAllFieldsIntoObj()
        {
            this.Task.Activate = cbActivateExport.Checked;
            this.Task.OutputFilePath = edtOutputFile.Text;
            this.Task.ExecPath = edtExecPath.Text;
            if (rbEventTrigger.Checked)
            {
                this.Task.TriggerType = TriggerTypeEnum.Event;
            }
            else
            {
                this.Task.TriggerType = TriggerTypeEnum.Time;
            }
            // Local values from the calendars are converted back to universal time, mirroring the
            // ToLocalTime calls in PopulateAllFields.
            this.Task.TimeFrame.TimeFrameStart = clcDefinedStart.Value.ToUniversalTime();
            this.Task.TimeFrame.TimeFrameEnd = clcDefinedEnd.Value.ToUniversalTime();
            this.Task.TimeTrigger.FirstExecutionDate = clcStartTime.Value.ToUniversalTime();
            this.Task.TimeTrigger.LastExecutionDate = clcEndTime.Value.ToUniversalTime();
            // Enum values are looked up from the selected item's text, so a combo with no
            // selection throws here.
            this.Task.TimeFrame.TimeFrameEnum = (TimeFrameEnum)PropertyDictionary.getRawValue(typeof(TimeFrameEnum), cobTimeFrame.SelectedItem.Text);
            this.Task.TimeTrigger.PeriodType = (PeriodTypeEnum)PropertyDictionary.getRawValue(typeof(PeriodTypeEnum), cobIntervall.SelectedItem.Text);
            if (rbEventTrigger.Checked)
            {
                this.Task.TriggerType = TriggerTypeEnum.Event;
            }
            else
            {
                this.Task.TriggerType = TriggerTypeEnum.Time;
            }

            // schreibt die eingestellten selektierten Eventtrigger zur Serialisierung in die IDictionary
			Dictionary<int, EventTriggerInfo.MessageTrigger> selectedEventTrigger = new Dictionary<int, EventTriggerInfo.MessageTrigger>();
            foreach (Janus.Windows.GridEX.GridEXRow row in gridEXEventList.GetRows())
            {
                // Unselected rows are dropped, so their State value is never stored.
                if ((Boolean)row.Cells["Selected"].Value)
                {
                    Message msg = row.Cells["TheObject"].Value as Message;
                    int stateint = 0;
                    try
                    {
                        // A DBNull state turns into an empty string, which int.Parse rejects, so
                        // the catch maps it to 0.
                        stateint = int.Parse(row.Cells["State"].Value.ToString());
                    }
                    catch (Exception)
                    {
                        stateint = 0;
                    }
                    MessageStateTypeEnum state = (MessageStateTypeEnum)stateint;
                    // Add throws if two selected rows carry the same message ID.
                    selectedEventTrigger.Add(msg.ID, new EventTriggerInfo.MessageTrigger(msg.ID,state));
                }
            }

			// The task receives a read-only wrapper over a dictionary built fresh on each call.
			this.Task.EventTrigger.TriggerMessages = ReadOnlyDictionary<int, EventTriggerInfo.MessageTrigger>.ReadOnly(selectedEventTrigger);

            // The command gets both the modified task and the snapshot from CloneTask.
            CmdUpdateTask cmd = new CmdUpdateTask(Task, clonedExport, null);
            mainForm.ActiveProjectContainer.Project.CommandManager.ExecuteCommand(cmd);
        }

		/// <summary>
		/// erzeugt das Tabellenobjekt
		/// </summary>
		private void CreateDataTable()
		{
			// erzeugt Tabelle mit Aktionsparametern			
			data = new System.Data.DataTable("EventData");
            // Tabellenspalten erzeugen
			data.Columns.Add("Selected", typeof(bool)); 
            // The grid handlers test column index 0 for Selected and 1 for State, which depends on
            // this column order.
            data.Columns.Add("State", typeof(UInt32));
            data.Columns.Add("Name", typeof(string));
			// Holds the Message itself so StoreAllFieldsIntoObj can read its ID back from the row;
			// the column is hidden in the grid.
			data.Columns.Add("TheObject", typeof(object));

        }

		/// <summary>
		/// Fügt einen Eintrag in die Tabelle hinzu 
		/// </summary>
		private void AddEntry(bool sel, object messageState, string name, object obj)
		{
			// Values must follow the column order: Selected, State, Name, then TheObject.
			data.Rows.Add(new object[] { sel, messageState, name, obj});
		}

        /// <summary>
        /// setzt div. Eigenschaftne am Datagrid
        /// </summary>
        private void SetGridSettings()
        {
            // RetrieveStructure builds the grid columns from the table, and the column lookups by
            // name below depend on it running first.
            gridEXEventList.DataSource = data;
            gridEXEventList.RetrieveStructure();
            gridEXEventList.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            gridEXEventList.GridLines = Janus.Windows.GridEX.GridLines.Vertical;
            gridEXEventList.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            // Breite für Spalte
            gridEXEventList.ColumnAutoResize = false;
            // scrollbars verstecken
            gridEXEventList.ScrollBars = Janus.Windows.GridEX.ScrollBars.None;
            // Einstellungen für die Spalte "TheObject"
            gridEXEventList.RootTable.Columns["TheObject"].Visible = false;
            // Name is made non-selectable, so clicks can only target the Selected and State cells.
            gridEXEventList.RootTable.Columns["TheObject"].Width = 5;
            // Einstellungen für die Spalte "Selected"
            gridEXEventList.RootTable.Columns["Selected"].Width = 20;
            // Einstellungen für die Spalte "Name"
            gridEXEventList.RootTable.Columns["Name"].ColumnType = Janus.Windows.GridEX.ColumnType.Text;
            gridEXEventList.RootTable.Columns["Name"].Width = 450;
            gridEXEventList.RootTable.Columns["Name"].Selectable = false;
            // scrollbars wieder anzeigen
            gridEXEventList.ScrollBars = Janus.Windows.GridEX.ScrollBars.Both;
            // The State value list is attached after the columns exist; it is what lets the State
            // column show text instead of raw numbers.
            FillStateValueList();
        }

        /// <summary>
        /// befüllt die Status ValueListe für aGridEX mit den entsprechen Elementen
        /// </summary>
        private void FillStateValueList()
        {
            // Each integer from 0 to 3 is mapped to its localized state name. The DropDownList
            // edit type limits State edits to these four values.
            Janus.Windows.GridEX.GridEXColumn column = gridEXEventList.RootTable.Columns["State"];
            column.HasValueList = true;
            Janus.Windows.GridEX.GridEXValueListItemCollection stateValueList = column.ValueList;
            stateValueList.Add(2, PropertyDictionary.getPropertyDisplayText("MessageStateTypeEnum", "Acknowledged"));
            stateValueList.Add(0, PropertyDictionary.getPropertyDisplayText("MessageStateTypeEnum", "CameIn"));
            stateValueList.Add(3, PropertyDictionary.getPropertyDisplayText("MessageStateTypeEnum", "Deleted"));
            stateValueList.Add(1, PropertyDictionary.getPropertyDisplayText("MessageStateTypeEnum", "WentOut"));
            column.EditType = Janus.Windows.GridEX.EditType.DropDownList;
            column.EditValueList = stateValueList;

        }
    
        
    }
}
