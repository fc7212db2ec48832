/*
 * Lets the user choose cost centres for a ReportCATask, inside the common report dialog that
 * BaseReport supplies. The constructor stores the task, builds the controls and creates
 * gridDataTable. It then calls CloneTask and fills the fields, and the grid gets one row per entry
 * of the task's CCList. Entries come in by drag and drop or through a ReportObjectsForm opened
 * beside the dialog, and AddMPEntry accepts only a Costcenter and only while the grid is empty.
 * StoreAllFieldsIntoObj rebuilds CCList from the grid rows. The grid handlers read and write the
 * same two-column table by column name, so CreateDataTable has to run before any rows are added.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Remoting.Lifetime;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Client.Base.Gui.Common;

using Siemens.Automation.PMC.Base.DOM.Tasks.ReportCA;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Util.Resources;


using Siemens.Automation.PMC.Base.DOM.CostCenters; 
using Janus.Windows.GridEX;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
	/// <summary>
	/// Bericht 0: Bericht erstellen.
	/// </summary>
	public class ReportCA : BaseReport
	{

		#region Designer generated part

		/// <summary>
		/// Container created in InitializeComponent that owns uiMPCmdManager; Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		protected Janus.Windows.EditControls.UIGroupBox grObjects;
		protected System.Windows.Forms.Label lblSelectMeasurement;
		protected Janus.Windows.GridEX.GridEX gridEXMPList;
        internal Janus.Windows.EditControls.UIButton btnSelectMP;
        private Janus.Windows.UI.CommandBars.UICommandManager uiMPCmdManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private Janus.Windows.UI.CommandBars.UICommand cmdDeleteMP;
        private Janus.Windows.UI.CommandBars.UIContextMenu cmMPGrid;
        private Janus.Windows.UI.CommandBars.UICommand cmdDeleteFMP1;
        /// <summary>
        /// Rows have a display name in "Name" and the element itself in "TheObject". The table is
        /// bound to gridEXMPList, so rows added here appear in the grid.
        /// </summary>
        private DataTable gridDataTable;

        /// <summary>
        /// Task edited by this dialog; its CCList is read when the grid is filled and replaced when
        /// the fields are stored.
        /// </summary>
        private Siemens.Automation.PMC.Base.DOM.Tasks.ReportCA.ReportCATask report;
        
		#endregion

		#region designer generated part

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // Only the components container is released here; everything else is left to the base
            // class.
            if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs.ReportCA));
			Janus.Windows.GridEX.GridEXLayout gridEXMPList_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			Janus.Windows.GridEX.GridEXLayout gridEXMPList_DesignTimeLayout2 = new Janus.Windows.GridEX.GridEXLayout();
			this.grObjects = new Janus.Windows.EditControls.UIGroupBox();
            this.btnSelectMP = new Janus.Windows.EditControls.UIButton();
			this.gridEXMPList = new Janus.Windows.GridEX.GridEX();
			this.lblSelectMeasurement = new System.Windows.Forms.Label();
            this.uiMPCmdManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.cmdDeleteMP = new Janus.Windows.UI.CommandBars.UICommand("cmdDeleteMP");
            this.cmMPGrid = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.cmdDeleteFMP1 = new Janus.Windows.UI.CommandBars.UICommand("cmdDeleteMP");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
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
            ((System.ComponentModel.ISupportInitialize)(this.gridEXMPList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiMPCmdManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmMPGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.SuspendLayout();
            // 
            // clcStartTime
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
            this.clcStartTime.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            // 
            // clcDefinedEnd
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
            // clcDefinedStart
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
            // edtOutputFile
            // 
            this.edtOutputFile.Enter += new System.EventHandler(this.edt_Enter);
            this.edtOutputFile.Leave += new System.EventHandler(this.edt_Leave);
            // 
            // clcEndTime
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
            this.clcEndTime.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            // 
            // edtTitle
            // 
            resources.ApplyResources(this.edtTitle, "edtTitle");
            this.edtTitle.Enter += new System.EventHandler(this.edt_Enter);
            this.edtTitle.Leave += new System.EventHandler(this.edt_Leave);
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
            // uiTabPage3
            // 
            resources.ApplyResources(this.uiTabPage3, "uiTabPage3");
            // 
            // btnHelpFileDescription
            // 
            this.btnHelpFileDescription.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // btnCancel
            // 
            this.btnCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // btnOK
            // 
            this.btnOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // gridEXEventList
            // 
            resources.ApplyResources(gridEXMPList_DesignTimeLayout, "gridEXEventList_DesignTimeLayout");
            this.gridEXEventList.DesignTimeLayout = gridEXMPList_DesignTimeLayout;
            this.gridEXEventList.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // edtExecPath
            // 
            this.edtExecPath.Enter += new System.EventHandler(this.edt_Enter);
            this.edtExecPath.Leave += new System.EventHandler(this.edt_Leave);
            // 
            // mainForm
            // 
            resources.ApplyResources(this.mainForm, "mainForm");
            // 
            // grObjects
            // 
            resources.ApplyResources(this.grObjects, "grObjects");
            this.grObjects.Controls.Add(this.btnSelectMP);
            this.grObjects.Controls.Add(this.gridEXMPList);
            this.grObjects.Controls.Add(this.lblSelectMeasurement);
            this.grObjects.Name = "grObjects";
            // 
            // btnSelectMP
            // 
            resources.ApplyResources(this.btnSelectMP, "btnSelectMP");
            this.btnSelectMP.Name = "btnSelectMP";
            this.btnSelectMP.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnSelectMP.Click += new System.EventHandler(this.btnSelectMP_Click);
            // 
            // gridEXMPList
            // 
            this.gridEXMPList.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridEXMPList.AllowDrop = true;
            resources.ApplyResources(this.gridEXMPList, "gridEXMPList");
            this.gridEXMPList.ColumnAutoResize = true;
            this.gridEXMPList.ColumnHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            resources.ApplyResources(gridEXMPList_DesignTimeLayout2, "gridEXMPList_DesignTimeLayout");
            this.gridEXMPList.DesignTimeLayout = gridEXMPList_DesignTimeLayout2;
            this.gridEXMPList.GridLines = Janus.Windows.GridEX.GridLines.Horizontal;
            this.gridEXMPList.GroupByBoxVisible = false;
            this.gridEXMPList.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.gridEXMPList.Name = "gridEXMPList";
            this.gridEXMPList.ScrollBarWidth = 17;
            this.gridEXMPList.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.gridEXMPList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gridEXMPList_MouseClick);
            this.gridEXMPList.DragEnter += new System.Windows.Forms.DragEventHandler(this.gridEXMPList_DragEnter);
            this.gridEXMPList.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gridEXMPList_FormattingRow);
            this.gridEXMPList.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridEXMPList_DragDrop);
            // 
            // lblSelectMeasurement
            // 
            resources.ApplyResources(this.lblSelectMeasurement, "lblSelectMeasurement");
            this.lblSelectMeasurement.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectMeasurement.Name = "lblSelectMeasurement";
            // 
            // uiMPCmdManager
            // 
            this.uiMPCmdManager.BottomRebar = this.BottomRebar1;
            this.uiMPCmdManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdDeleteMP});
            this.uiMPCmdManager.ContainerControl = this;
            this.uiMPCmdManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.cmMPGrid});
            this.uiMPCmdManager.Id = new System.Guid("7123dd5c-6062-4578-8704-2fa6e46d759d");
            this.uiMPCmdManager.LeftRebar = this.LeftRebar1;
            this.uiMPCmdManager.RightRebar = this.RightRebar1;
            this.uiMPCmdManager.TopRebar = this.TopRebar1;
            this.uiMPCmdManager.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.uiMPCmdManager_CommandClick);
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.uiMPCmdManager;
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // cmdDeleteMP
            // 
            this.cmdDeleteMP.Key = "cmdDeleteMP";
            this.cmdDeleteMP.Name = "cmdDeleteMP";
            resources.ApplyResources(this.cmdDeleteMP, "cmdDeleteMP");
            // 
            // cmMPGrid
            // 
            this.cmMPGrid.CommandManager = this.uiMPCmdManager;
            this.cmMPGrid.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdDeleteFMP1});
            this.cmMPGrid.Key = "ContextMenuMPGrid";
            // 
            // cmdDeleteFMP1
            // 
            this.cmdDeleteFMP1.Key = "cmdDeleteMP";
            this.cmdDeleteFMP1.Name = "cmdDeleteFMP1";
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.uiMPCmdManager;
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.Name = "LeftRebar1";
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.uiMPCmdManager;
            resources.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.Name = "RightRebar1";
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandManager = this.uiMPCmdManager;
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.Name = "TopRebar1";
            // 
            // ReportCA
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.LeftRebar1);
            this.Controls.Add(this.RightRebar1);
            this.Controls.Add(this.TopRebar1);
            this.Controls.Add(this.BottomRebar1);
            this.Name = "ReportCA";
            this.Controls.SetChildIndex(this.BottomRebar1, 0);
            this.Controls.SetChildIndex(this.TopRebar1, 0);
            this.Controls.SetChildIndex(this.RightRebar1, 0);
            this.Controls.SetChildIndex(this.LeftRebar1, 0);
            this.Controls.SetChildIndex(this.grbBackground, 0);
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
            ((System.ComponentModel.ISupportInitialize)(this.gridEXMPList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiMPCmdManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmMPGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	#endregion 

        protected override DataProcessTask Task
        {
            // Exposes the cost allocation task to the base dialog as its task.
            get { return report; }
        }

        /// <summary>
        /// Static, so it is built once per type and shared by every instance; row icons come from
        /// it through ImageIndex.
        /// </summary>
        public static ImageList imageList_16x16 = ImageLists.GetImageList_16x16();

		public ReportCA(Siemens.Automation.PMC.Base.DOM.Tasks.ReportCA.ReportCATask report)
		{

            // The report must be set before any step below, because PopulateAllFields and the Task
            // property read it.
            this.report = report;
            // Creates the grid and the context menu, which CreateDataTable and the later steps
            // use.
            InitializeComponent();

            SetControlSize();
            // The table must exist before PopulateAllFields, which adds rows to it and binds it to
            // the grid.
            CreateDataTable();
            CloneTask();          //// Clone this CA Report
            PopulateAllFields();
		}

        #region Control Objects

        private void SetControlSize()
        {
        }

        #endregion
        
        private void CreateDataTable()
        {
            gridDataTable = new DataTable("MPData");

            // These column names are looked up by string in the grid handlers and in
            // StoreAllFieldsIntoObj; renaming one here means renaming it there too.
            gridDataTable.Columns.Add("Name", System.Type.GetType("System.String"));
            gridDataTable.Columns.Add("TheObject", System.Type.GetType("System.Object"));

            // Without this list the ImageIndex set in gridEXMPList_FormattingRow would have no
            // images to refer to.
            this.gridEXMPList.ImageList = imageList_16x16;
        }


        #region Populate All Fields

        /// <summary>
        /// The base class fills the common fields first; then the cost centre grid is filled and
        /// bound.
        /// </summary>
        public override void PopulateAllFields()
		{
			base.PopulateAllFields ();
            BindingMPToGrid();
		}

        private ConfigurableElement currentCC
        {
            // Reads the "TheObject" value of the current row. The as cast turns a value that is
            // not a Costcenter into null.
            get
            {
                // Yields null unless the current row is a data record, for example on an empty
                // grid or a non-record row.
                if (gridEXMPList.CurrentRow != null && gridEXMPList.CurrentRow.RowType == RowType.Record)
                {
                    return gridEXMPList.GetValue("TheObject") as Siemens.Automation.PMC.Base.DOM.CostCenters.Costcenter;
                }
                return null;
            }
        }


        /// <summary>
        /// Fills the grid from the task's saved cost centres. Rows are appended, so this must run
        /// only once per table after CreateDataTable, or entries appear twice.
        /// </summary>
        private void BindingMPToGrid()
        {
            // Bringt die bestehenden Kostenstellen in das Grid
            foreach (Costcenter cc in report.CCList)
            {
                // Keeping the object itself in the row lets StoreAllFieldsIntoObj return the same
                // instances, not copies looked up by name.
                gridDataTable.Rows.Add(new object[]{cc.Name, cc});
            }
            // Binding happens after the rows are added; for an empty CCList the grid is bound to
            // an empty table.
            gridEXMPList.DataSource = gridDataTable;
        }

        #endregion

        #region Store All Fields

        /// <summary>
        /// The list is rebuilt from the grid rows, so rows removed through the context menu are
        /// dropped from the task and the grid order is kept. The cost centres are written before
        /// the common settings are stored.
        /// </summary>
        public override void StoreAllFieldsIntoObj()
        {
            List<Costcenter> ccList = new List<Costcenter>();
            // Rows are read in grid order, so the stored list keeps that order.
            foreach (GridEXRow gridref in this.gridEXMPList.GetRows())
            {

                // A cell value that is not a Costcenter is added to the list as null.
                ccList.Add(gridref.Cells["TheObject"].Value as Costcenter);
            }

            // The new list is wrapped read-only before it replaces the task's CCList.
            ReadOnlyCollection<Costcenter> collection = new ReadOnlyCollection<Costcenter>(ccList);
            report.CCList = collection;
        
            base.StoreAllFieldsIntoObj();
        }

        #endregion

        #region Context Menu

        private void gridEXMPList_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the right mouse button opens the context menu.
            if (e.Button == MouseButtons.Right)
            {
                ShowHeaderMenu();
            }
        }
        private void ShowHeaderMenu()
        {
            // The menu holds a single entry, whose key is cmdDeleteMP.
            cmMPGrid.Show(this.gridEXMPList);
        }
        private void uiMPCmdManager_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // The match is on the key string. cmdDeleteFMP1 in the context menu has the key
            // "cmdDeleteMP", so choosing it from the menu ends up in this case.
            switch (e.Command.Key)
            {
                // Removes the grid's current row; the task itself changes only when the fields are
                // stored.
                case "cmdDeleteMP": { gridEXMPList.Delete(); break; }
            }
        }
        #endregion

        #region SelectForm

        /// <summary>
        /// Button for opening the cost center selection form
        /// </summary>
        /// <param name="sender">The sending object</param>
        /// <param name="e">The EventArguments</param>
        private void btnSelectMP_Click(object sender, EventArgs e)
        {
            // Only one selection window is opened while the flag is set.
            if (!isChildVisible)
            {
                // Cost Center form
                ReportObjectsForm reportMPForm = new ReportObjectsForm();

                // Hands this dialog to the selection window before it is shown.
                reportMPForm.ParentFormular = this;

                // The window offers the cost centre tree of the active project.
                reportMPForm.TreeModelType1 = WorkbenchSingleton.Instance.ActiveProjectContainer.Project.CostcenterTree;
                
                // This dialog moves left by half the selection window's width, and the window
                // opens against its right edge at the same top, so both sit side by side.
                this.StartPosition = FormStartPosition.Manual;
                // Example: Left 300, Width 600, selection window Width 400. This dialog moves to
                // Left 100 and the window opens at Left 700.
                this.Left -= reportMPForm.Width / 2;

                reportMPForm.Left = this.Left + this.Width;
                reportMPForm.Top = this.Top;
                reportMPForm.Show(this);

                // The flag is inherited and is set here after Show, so later clicks do nothing
                // while it stays true.
                isChildVisible = true;
            }
        }

        #endregion

        /// <summary>
        /// Decides which of the incoming nodes are permitted
        /// </summary>
        /// <param name="obj">the node</param>
        /// <returns>True for cost centers</returns>
        private bool IsPermitted(object obj)
        {
            // in this case, only CC are allowed
            if (obj.GetType() == typeof(Siemens.Automation.PMC.Base.DOM.MeasuringPoints.MeasuringPoint))
            {
                // GetType is called on obj, so obj must not be null. This is an exact type
                // comparison, so a subclass of MeasuringPoint passes it and is judged by the is
                // tests below and the Costcenter test.
                return false;
            }
            else
                if (obj is Siemens.Automation.PMC.Base.DOM.MeasuringPoints.VirtualMeasuringPoint)
                {
                    return false;
                }
                else
                    if (obj is Siemens.Automation.PMC.Base.DOM.MeasuringPoints.ManualMeasuringPoint)
                    {
                        return false;
                    }
                    else
                        if (obj is Siemens.Automation.PMC.Base.DOM.MeasuringPoints.FormulaMeasuringPoint)
                        {
                            return false;
                        }

            // Whatever reaches here is accepted only when it is a Costcenter; every other type
            // returns false.
            if (obj is Costcenter)
            {
                return true;
            }

            return false;
        }


        private void gridEXMPList_DragEnter(object sender, DragEventArgs e)
        {
            // Refused by default; only a valid transfer container holding a permitted node turns
            // the effect into Copy, so the node stays in its tree.
            e.Effect = DragDropEffects.None;
                
            // The as cast leaves trans null when the data holds no TransferContainer, and then the
            // effect stays None.
            TransferContainer trans = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;
            BaseNode baseNode = null;

            if (trans != null)
            {
                if (trans.IsValidBaseNode())
                {
                    baseNode = trans.GetBaseNode();
                    if (baseNode != null)
                    {
                        if (this.IsPermitted(baseNode.Data))
                        {
                            e.Effect = DragDropEffects.Copy;
                        }
                    }
                }
            }
        }

        private void gridEXMPList_DragDrop(object sender, DragEventArgs e)
        {
            // The node is taken out of the data in the same way as in gridEXMPList_DragEnter.
            TransferContainer trans = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;
            BaseNode baseNode = null;

            if (trans != null)
            {
                if (trans.IsValidBaseNode())
                {
                    // The drop does not repeat the type check here; AddMPEntry filters the node
                    // again and ignores a null node.
                    baseNode = trans.GetBaseNode();
                    // Process
                    this.AddMPEntry(baseNode);
                }
            }
        }


        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="baseNode">The node holding the element.</param>
        /// <returns><b>True</b> if the element is permitted</returns>
        public override bool AddMPEntry(Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode baseNode)
        {
                // A null node, or one whose data is not permitted, returns false and adds nothing.
                if (baseNode != null)
                {
                    if (this.IsPermitted(baseNode.Data))
                    {
                        // Only an empty grid takes the new entry, so the list holds at most one
                        // cost centre. A permitted node dropped onto a filled grid is not added,
                        // yet the method still returns true.
                        if (gridEXMPList.RecordCount == 0)
                        {
                            // The row has the same shape as those from BindingMPToGrid: the
                            // display name, then the element itself.
                            gridDataTable.Rows.Add(new object[] { baseNode.Data.Name, baseNode.Data });
                        }
                        return true;
                    }
                }

            return false;
        }

        private void gridEXMPList_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
        {
            try
            {
                // When the cell does not hold a ConfigurableElement, ce is null and the next line
                // throws. The empty catch swallows that, so the row is shown without an icon.
                ConfigurableElement ce = e.Row.Cells["TheObject"].Value as ConfigurableElement;
                e.Row.Cells["Name"].ImageIndex = ce.ImageIndex;
            }
            catch (Exception)
            {

            }
        }

        private void edt_Enter(object sender, EventArgs e)
        {
            // While one of these text boxes has focus the delete command is disabled, so it cannot
            // remove a grid row during text editing; leaving the box enables it again.
            cmdDeleteMP.Enabled = Janus.Windows.UI.InheritableBoolean.False;
        }

        private void edt_Leave(object sender, EventArgs e)
        {
            // Enables the delete command again once focus leaves a text box that disabled it.
            cmdDeleteMP.Enabled = Janus.Windows.UI.InheritableBoolean.True;
        }
        }
}
