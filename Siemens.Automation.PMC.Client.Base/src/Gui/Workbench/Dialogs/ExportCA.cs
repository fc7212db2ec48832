/*
 * Edits a cost-center data export task in a dialog. The constructor builds the grid's two-column
 * table and then copies the task into the controls through PopulateAllFields. Each grid row holds
 * a Costcenter object, and rows come from the task's CCList or from nodes dropped on the grid. The
 * user can delete rows from a context menu and pick XML or CSV output. Nothing is written back to
 * the task until StoreAllFieldsIntoObj runs; it replaces CCList with the grid's current rows and
 * sets the output format.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
	using System;
	using System.ComponentModel;
	using System.Drawing;

	using System.Data;
	using System.Windows.Forms;
	using Siemens.Automation.PMC.Base.DOM.Tasks;
	using Janus.Windows.GridEX;
	using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
	using Siemens.Automation.PMC.Client.Base.Gui.Common;
	using System.Collections.Generic;
	using Siemens.Automation.PMC.Base.DOM.CostCenters;
	using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
	using Siemens.Automation.PMC.Base.DOM.Framework;
	using Siemens.Automation.PMC.Base.DOM.Tasks.DataExportCA;
using System.Resources;

	/// <summary>
	/// Extends BaseExport. The format radio buttons, edtOutputFile, the calendars and the tab pages
	/// are used here but not declared here, so they come from the base class.
	/// </summary>
	public class ExportCA : BaseExport
	{
        /// <summary>
        /// Internal data container to bind to grid as source.
        /// </summary>
        private System.Data.DataTable gridDataTable;
        /// <summary>
        /// Data structure held by the <see cref="ExportCA"/>
        /// </summary>
        private DataExportCATask export;
		/// <summary>
		/// Holds components such as uiMPCmdManager, which are disposed together in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		protected Janus.Windows.EditControls.UIGroupBox grObjects;
		protected System.Windows.Forms.Label lblSelectMeasurement;
		/// <summary>
		/// The grid is bound to gridDataTable, allows rows to be deleted and accepts drops through
		/// the DragEnter and DragDrop handlers.
		/// </summary>
		protected Janus.Windows.GridEX.GridEX gridEXMPList;
		/// <summary>
		/// Its Click event is wired to btnSelectMP_Click, which opens the cost-center picker.
		/// </summary>
		internal Janus.Windows.EditControls.UIButton btnSelectCC;
		private Janus.Windows.UI.CommandBars.UICommandManager uiMPCmdManager;
		private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
		/// <summary>
		/// Registered with uiMPCmdManager. edt_Enter and edt_Leave switch its Enabled state.
		/// </summary>
		private Janus.Windows.UI.CommandBars.UICommand cmdDeleteMP;
		private Janus.Windows.UI.CommandBars.UIContextMenu cmMPGrid;
		private Janus.Windows.UI.CommandBars.UICommand cmdDeleteFMP1;

        /// <summary>
        /// Gives BaseExport the task held in export, typed as its DataProcessTask base.
        /// </summary>
        protected override Siemens.Automation.PMC.Base.DOM.Tasks.DataProcessTask Task
        {
            get { return export; }
        }

        /// <summary>
        /// Static, so every instance of the dialog shares one image list.
        /// </summary>
        public static System.Windows.Forms.ImageList imageList_16x16 = Siemens.Automation.PMC.Base.Util.Resources.ImageLists.GetImageList_16x16();


        /// <summary>
        /// export is assigned first, so every later step in the constructor reads the task that was
        /// passed in.
        /// </summary>
        public ExportCA(DataExportCATask export)
        {
            this.export = export;

            // Must run before CreateDataTable, because that method sets gridEXMPList.ImageList and
            // the grid is only created here.
            InitializeComponent();

            // Create internal data table for grid control
            this.CreateDataTable();

            // CreateDataTable must run before PopulateAllFields, because BindingMPToGrid adds rows
            // to gridDataTable and would fail on a null table.
            CloneTask();

            this.PopulateAllFields();

        }

        /// <summary>
        /// The "Name" column is the text the grid shows. The "TheObject" column carries the
        /// Costcenter object, which later code reads back by column name.
        /// </summary>
        private void CreateDataTable()
        {
            this.gridDataTable = new DataTable("MPData");
            gridDataTable.Columns.Add("Name", typeof(string));
            gridDataTable.Columns.Add("TheObject", typeof(object));

            // FormattingRow sets each row's ImageIndex, and those indexes refer to this shared
            // list.
            this.gridEXMPList.ImageList = imageList_16x16;
        }

        /// <summary>
        /// Populates all fields of the GUI.
        /// </summary>
        public override void PopulateAllFields()
        {
            // The base fields are filled first, and then the fields specific to this export.
            base.PopulateAllFields();

            // Both buttons are set from the same value, so if OutputFormat is neither XML nor CSV,
            // both stay unchecked.
            this.rbXMLFormat.Checked = (export.OutputFormat == OutputFormatEnum.XML);
            this.rbCSVFormat.Checked = (export.OutputFormat == OutputFormatEnum.CSV);

            this.BindingMPToGrid();
        }

        /// <summary>
        /// Get the current measurement point from the selected row of grid.
        /// </summary>
        private ConfigurableElement currentMP
        {
            get
            {
                // Returns null when no row is current or the current row is not a data record.
                if (gridEXMPList.CurrentRow != null && gridEXMPList.CurrentRow.RowType == RowType.Record)
                {
                    return gridEXMPList.GetValue("TheObject") as ConfigurableElement;
                }

                return null;
            }
        }

        /// <summary>
        /// Bind measurement points to the grid for visualisation.
        /// </summary>
        private void BindingMPToGrid()
        {
            // Rows are appended, not replaced, so calling this twice on the same table duplicates
            // every cost center.
            foreach (Costcenter cc in export.CCList)
            {
                // The row stores the Costcenter object itself in "TheObject". currentMP,
                // StoreAllFieldsIntoObj and FormattingRow all read it back from that column.
                this.gridDataTable.Rows.Add(cc.Name, cc);
            }
            // The binding comes after the loop, so the grid first sees the table with all cost
            // centers already in it.
            this.gridEXMPList.DataSource = this.gridDataTable;
        }

        /// <summary>
        /// Store the values of the GUI in the selected data structure.
        /// </summary>
        public override void StoreAllFieldsIntoObj()
        {
            // Any state other than XML checked is stored as CSV, including neither button checked.
            if (this.rbXMLFormat.Checked)
            {
                export.OutputFormat = OutputFormatEnum.XML;
            }
            else
            {
                export.OutputFormat = OutputFormatEnum.CSV;
            }

            //// save selected costcenters into task
            var templist = new List<Costcenter>();
            // Rows are saved in grid order. A cell that does not hold a Costcenter adds a null
            // entry.
            foreach (GridEXRow row in this.gridEXMPList.GetRows())
            {
                templist.Add(row.Cells["TheObject"].Value as Costcenter);
            }

            // The task's list is replaced as a whole, so an empty grid clears all cost centers
            // from the task.
            export.CCList = new System.Collections.ObjectModel.ReadOnlyCollection<Costcenter>(templist);

            // The base class stores its fields after this class has set OutputFormat and CCList.
            base.StoreAllFieldsIntoObj();
        }


        /// <summary>
        /// Only a right-click opens the menu. Other buttons do nothing here.
        /// </summary>
        private void gridEXMPList_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.ShowHeaderMenu();
            }
        }

        private void ShowHeaderMenu()
        {
            GridEXRow gridEXRow = this.gridEXMPList.CurrentRow;
            // The context menu is shown only when there is a current row for the delete command to
            // act on.
            if (gridEXRow != null)
            {
                // The menu opens over the grid, and its only item is the delete command.
                this.cmMPGrid.Show(this.gridEXMPList);
            }
        }

        private void uiMPCmdManager_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			// Keys other than "cmdDeleteMP" are ignored.
			switch (e.Command.Key)
			{
			// The key must match cmdDeleteMP.Key. The context-menu item cmdDeleteFMP1 uses the
			// same key, so choosing it also ends up here and deletes the current grid row.
			case "cmdDeleteMP":
				// The current row is removed from gridDataTable only. The task's CCList stays as
				// it was until StoreAllFieldsIntoObj rebuilds it from the rows that remain.
				this.gridEXMPList.Delete();
                break;
			}
		}

        private void btnSelectMP_Click(object sender, System.EventArgs e)
        {
            // isChildVisible stops a second picker from opening while one is already shown.
            if (!this.isChildVisible)
            {
                // The picker gets this dialog as its parent, the active project's cost-center tree
                // as its model, and Costcenter mode.
                var f = new ReportObjectsForm();

                f.ParentFormular = this;
                f.TreeModelType1 = WorkbenchSingleton.Instance.ActiveProjectContainer.Project.CostcenterTree;
                f.TaskMode = ReportObjectsForm.TaskModeEnum.Costcenter;

                // position the child formular
                this.StartPosition = FormStartPosition.Manual;
                // Moves the dialog left by half the picker's width and places the picker against
                // the dialog's right edge, level with its top. With a 400-pixel picker, the dialog
                // moves 200 pixels left.
                this.Left -= f.Width / 2;
                f.Left = this.Left + this.Width;
                f.Top = this.Top;

                // The picker is shown modeless with this dialog as owner, so the dialog stays
                // usable while it is open.
                f.Show(this);
                this.isChildVisible = true;
            }
        }

		/// <summary>
		/// Returns true for a Costcenter or any subclass of it. A null argument returns false.
		/// </summary>
		private bool IsPermitted(object obj)
		{
			if(obj is Costcenter)
			{
				return true;
			}
			return false;
		}

		private void gridEXMPList_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// The default is no effect, so a drop is refused unless the dragged node holds a
			// Costcenter.
			e.Effect = System.Windows.Forms.DragDropEffects.None;
			// The as-cast yields null when the data is not a TransferContainer, and the check
			// below then leaves the effect at None.
			var container = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;
			BaseNode baseNode = null;
			if (container != null && container.IsValidBaseNode())
			{
				baseNode = container.GetBaseNode();
				if (baseNode != null && IsPermitted(baseNode.Data))
					e.Effect = System.Windows.Forms.DragDropEffects.Copy;
			}
		}

        private void gridEXMPList_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // This runs the same container checks as DragEnter, so a drop without a valid
            // TransferContainer does nothing.
            var container = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;
            BaseNode baseNode = null;
            if (container != null && container.IsValidBaseNode())
            {
                baseNode = container.GetBaseNode();
                // No type check is made here; AddMPEntry rejects anything that is not a
                // Costcenter.
                this.AddMPEntry(baseNode);
            }
        }

        /// <inheritdoc/>
        public override bool AddMPEntry(BaseNode baseNode)
        {
            if (baseNode != null && IsPermitted(baseNode.Data))
            {
                // A cost center is added only while the grid holds no rows, so the grid keeps at
                // most one entry. The method still returns true when a permitted node is not
                // added.
                if (this.gridEXMPList.RecordCount == 0)
                {
                    // The row has the same shape as the rows from BindingMPToGrid: the name for
                    // display and the object in "TheObject".
                    this.gridDataTable.Rows.Add(baseNode.Data.Name, baseNode.Data);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs for each row as the grid loads it and copies the object's ImageIndex onto the
        /// "Name" cell.
        /// </summary>
        private void gridEXMPList_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
        {
            // Errors are swallowed, including a null object in the row, which leaves the row
            // without an image instead of stopping the grid from drawing.
            try
            {
                ConfigurableElement obj = e.Row.Cells["TheObject"].Value as ConfigurableElement;
                // If obj is null, this line throws a NullReferenceException, which the empty catch
                // below absorbs.
                e.Row.Cells["Name"].ImageIndex = obj.ImageIndex;
            }
            catch (Exception)
            {
            }
        }
        private void edt_Enter(object sender, EventArgs e)
        {
            // The delete command is disabled while the output-file edit has focus and enabled
            // again on leave.
            this.cmdDeleteMP.Enabled = Janus.Windows.UI.InheritableBoolean.False;
        }
        private void edt_Leave(object sender, EventArgs e)
        {
            this.cmdDeleteMP.Enabled = Janus.Windows.UI.InheritableBoolean.True;
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base class is always called, so its own controls are released in both paths.
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportCA));
			Janus.Windows.GridEX.GridEXLayout gridEXEventList_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			Janus.Windows.GridEX.GridEXLayout gridEXMPList_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			this.grObjects = new Janus.Windows.EditControls.UIGroupBox();
			this.btnSelectCC = new Janus.Windows.EditControls.UIButton();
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
			((System.ComponentModel.ISupportInitialize)(this.gbExportOutput)).BeginInit();
			this.gbExportOutput.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbTimeFrame)).BeginInit();
			this.gbTimeFrame.SuspendLayout();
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
			this.clcStartTime.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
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
			// edtOutputFile
			// 
			this.edtOutputFile.Enter += new System.EventHandler(this.edt_Enter);
			this.edtOutputFile.Leave += new System.EventHandler(this.edt_Leave);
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
			this.uiTabPage1.Controls.SetChildIndex(this.cbActivateExport, 0);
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
			// gridEXEventList_DesignTimeLayout
			// 
			resources.ApplyResources(gridEXEventList_DesignTimeLayout, "gridEXEventList_DesignTimeLayout");
			this.gridEXEventList.DesignTimeLayout = gridEXEventList_DesignTimeLayout;
			this.gridEXEventList.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			// 
			// grObjects
			// 
			resources.ApplyResources(this.grObjects, "grObjects");
			this.grObjects.Controls.Add(this.btnSelectCC);
			this.grObjects.Controls.Add(this.gridEXMPList);
			this.grObjects.Controls.Add(this.lblSelectMeasurement);
			this.grObjects.Name = "grObjects";
			// 
			// btnSelectCC
			// 
			resources.ApplyResources(this.btnSelectCC, "btnSelectCC");
			this.btnSelectCC.Name = "btnSelectCC";
			this.btnSelectCC.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.btnSelectCC.Click += new System.EventHandler(this.btnSelectMP_Click);
			// 
			// gridEXMPList
			// 
			this.gridEXMPList.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
			this.gridEXMPList.AllowDrop = true;
			resources.ApplyResources(this.gridEXMPList, "gridEXMPList");
			this.gridEXMPList.ColumnAutoResize = true;
			this.gridEXMPList.ColumnHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
			resources.ApplyResources(gridEXMPList_DesignTimeLayout, "gridEXMPList_DesignTimeLayout");
			this.gridEXMPList.DesignTimeLayout = gridEXMPList_DesignTimeLayout;
			this.gridEXMPList.GridLines = Janus.Windows.GridEX.GridLines.Vertical;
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
			// ExportCA
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.LeftRebar1);
			this.Controls.Add(this.RightRebar1);
			this.Controls.Add(this.TopRebar1);
			this.Controls.Add(this.BottomRebar1);
			this.Name = "ExportCA";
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
			((System.ComponentModel.ISupportInitialize)(this.gbExportOutput)).EndInit();
			this.gbExportOutput.ResumeLayout(false);
			this.gbExportOutput.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbTimeFrame)).EndInit();
			this.gbTimeFrame.ResumeLayout(false);
			this.gbTimeFrame.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grbBackground)).EndInit();
			this.grbBackground.ResumeLayout(false);
			this.uiTabPage1.ResumeLayout(false);
			this.uiTabPage1.PerformLayout();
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

	}
}
