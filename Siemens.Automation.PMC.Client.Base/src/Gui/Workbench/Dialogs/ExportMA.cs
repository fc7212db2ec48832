/*
 * A dialog edits an export task's output format and its list of elements to export. It copies the
 * format into two radio buttons and the elements into a grid backed by a two-column DataTable. The
 * user adds elements by dropping tree nodes on the grid, and a selection window can also be
 * opened. Rows are removed through a right-click menu. StoreAllFieldsIntoObj writes the radio
 * choice and the grid rows back to the task. The drop path and the store path both work on the
 * table's object column, not on the displayed name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Janus.Windows.GridEX;
using Janus.Windows.EditControls;

using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Tasks.DataExportMA ;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation . PMC . Client . Base . Gui . Common ;

using  Siemens . Automation . PMC . Base . Util . Resources;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
	/// <summary>
	/// The base dialog supplies the time frame, output file, tab and button controls that
	/// InitializeComponent styles. This class adds the element group on the first tab.
	/// </summary>
	public class ExportMA : BaseExport
	{
        
		/// <summary>
		/// Each row holds an element's name for display and the element itself under TheObject. The
		/// grid is bound to this table, so a row added here appears in the grid.
		/// </summary>
		private System.Data.DataTable gridDataTable;

        /// <summary>
        /// Gives the base dialog the same task object that this class reads from and writes to.
        /// </summary>
        protected override DataProcessTask Task
        {
            get
            {
                return export;
            }
        }
        private DataExportMATask export;

        /// <summary>
        /// A single static list shared by every instance. FormattingRow picks each row's icon from
        /// it by the element's ImageIndex.
        /// </summary>
        public static ImageList imageList_16x16 = ImageLists.GetImageList_16x16();
       

        public ExportMA(DataExportMATask export)
		{
            this.export = export;
			// Runs before CreateDataTable, because that method assigns the image list to the grid
			// created here.
			InitializeComponent();

            // The table must exist before PopulateAllFields binds the task's elements to it.
            CreateDataTable();
            // Called after the task is assigned and before the fields are filled.
            CloneTask();
			PopulateAllFields();
		}

        private void CreateDataTable()
        {
            this.gridDataTable = new DataTable("MPData");
            this.gridDataTable.Columns.Add("Name", typeof(string));
            this.gridDataTable.Columns.Add("TheObject", typeof(object));
            this.gridEXMPList.ImageList = imageList_16x16;
        }

        /// <summary>
        /// If the task's format is neither XML nor CSV, both radio buttons stay unchecked. Storing
        /// the fields then turns it into CSV.
        /// </summary>
        public override void PopulateAllFields()
        {
            base.PopulateAllFields();

            this.rbXMLFormat.Checked = export.OutputFormat == OutputFormatEnum.XML;
            this.rbCSVFormat.Checked = export.OutputFormat == OutputFormatEnum.CSV;

            BindingMPToGrid();
       }

        private ConfigurableElement currentMP
        {
            get
            {
                // Returns null unless the current row is a data record, for example when no row is
                // selected.
                if (gridEXMPList.CurrentRow != null && gridEXMPList.CurrentRow.RowType == RowType.Record)
                {
                    // The cast yields null if the cell holds something other than a
                    // ConfigurableElement.
                    return gridEXMPList.GetValue("TheObject") as ConfigurableElement;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Rows are added in the order the task returns them, and each name is read once at bind
        /// time. The table is attached as the grid's data source only after it is filled.
        /// </summary>
        private void BindingMPToGrid()
        {
            foreach (ConfigurableElement mp in export.ElementsToBeExported)
            {
                this.gridDataTable.Rows.Add(mp.Name, mp);
            }
            this.gridEXMPList.DataSource = this.gridDataTable;
        }

        public override void StoreAllFieldsIntoObj()
        {
            // Exactly one radio button is expected to be checked; any state other than XML is
            // stored as CSV.
            if (this.rbXMLFormat.Checked)
            {
                export.OutputFormat = OutputFormatEnum.XML;
            }
            else
            {
                export.OutputFormat = OutputFormatEnum.CSV;
            }

            List<ConfigurableElement> elementsToBeExported = new List<ConfigurableElement>();
            // The export list is rebuilt from the grid rows in display order, so rows removed
            // through the context menu are dropped from the task.
            foreach (GridEXRow theRow in gridEXMPList.GetRows())
            {
                // A cell whose value is not a ConfigurableElement adds a null entry at that
                // position.
                elementsToBeExported.Add(theRow.Cells["TheObject"].Value as ConfigurableElement);
            }
            // Replaces the task's list as a whole rather than merging, so an empty grid stores an
            // empty list.
            export.ElementsToBeExported = elementsToBeExported;

            // The base class stores its own fields after the output format and element list are
            // set.
            base.StoreAllFieldsIntoObj();
        }

      
        /// <summary>
        /// Only the right button opens the menu; left clicks just move the selection.
        /// </summary>
        private void gridEXMPList_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ShowHeaderMenu();
            }
        }

        /// <summary>
        /// Anzeige des Kontext-Menüs des markierten Headers
        /// </summary>
        private void ShowHeaderMenu()            
        { 
            GridEXRow currentRow = gridEXMPList.CurrentRow;
            // The menu opens only when the grid has a current row for the delete command to act
            // on.
            if (currentRow != null)
            {
                cmMPGrid.Show(gridEXMPList);
            }
        }
     
		/// <summary>
		/// The context menu entry and the manager's command share the key cmdDeleteMP, so both
		/// reach this case. Any other key is ignored.
		/// </summary>
		private void uiMPCmdManager_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			switch(e.Command.Key)
			{
				case "cmdDeleteMP":
                    // Removes the current grid row; the task itself only changes when the fields
                    // are stored.
                    this.gridEXMPList.Delete();
                    break;
			}
    }

        /// <summary>
        /// The selection window receives the active project's two trees, EDT and HW, and is shown
        /// owned by this dialog.
        /// </summary>
        private void btnSelectMP_Click(object sender, EventArgs e)
        {
            // Only one selection window is opened at a time; isChildVisible is set once it is
            // shown.
            if (isChildVisible == false)
            {
                ReportObjectsForm treeForm = new ReportObjectsForm();
                treeForm.ParentFormular = this;
                treeForm.TreeModelType1 = WorkbenchSingleton.Instance.ActiveProjectContainer.Project.EDTTree;
                treeForm.TreeModelType2 = WorkbenchSingleton.Instance.ActiveProjectContainer.Project.HWTree;
                treeForm.TaskMode = ReportObjectsForm.TaskModeEnum.ProjectAndHW;
                // The dialog moves left by half the window width, and the window is placed against
                // its right edge at the same top.
                this.StartPosition = FormStartPosition.Manual;
                // Example: with the dialog at Left 500 and Width 600 and the window 400 wide, the
                // dialog moves to 300 and the window is placed at 900.
                this.Left -= treeForm.Width / 2;
                treeForm.Left = this.Left + this.Width;
                treeForm.Top = this.Top;

                treeForm.Show(this);
                isChildVisible = true;
            }
        }

        /// <summary>
        /// Example: an element with zero messages is refused, and so is a node whose data is null.
        /// </summary>
        private bool IsPermitted(object obj)
        {
            // Data that is not a ConfigurableElement is refused. Only elements with at least one
            // message may be added.
            ConfigurableElement element = obj as ConfigurableElement;
            if (element != null && element.Messages.Count > 0)           
                return true;
            return false;
        }

        /// <summary>
        /// This handler only sets the cursor effect. It checks the same conditions as AddMPEntry,
        /// so a drag shown as Copy is one the drop will add.
        /// </summary>
        private void gridEXMPList_DragEnter(object sender, DragEventArgs e)
        {
            // Starts as None so that any drag the checks below do not accept is refused.
            e.Effect = DragDropEffects.None;
            
            TransferContainer tc = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;
            BaseNode node = null;
            if (tc != null && tc.IsValidBaseNode())
            {
                node = tc.GetBaseNode();                
                if (null != node &&
                        IsPermitted(node.Data))
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }

        /// <summary>
        /// The effect is not checked again here. AddMPEntry repeats the permission test, so a
        /// refused node is ignored, and its return value is not used.
        /// </summary>
        private void gridEXMPList_DragDrop(object sender, DragEventArgs e)
        {
            TransferContainer tc = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;
            BaseNode node = null;
            if (null != tc && tc.IsValidBaseNode())
            {
                node = tc.GetBaseNode();
                AddMPEntry(node);
            }
        }  

        /// <summary>
        /// Returns false for a null node or refused data. A new row goes into the bound table, so
        /// the grid shows it at once.
        /// </summary>
        public override bool AddMPEntry(BaseNode baseNode)
        {
            if(null != baseNode && IsPermitted(baseNode.Data))
            {                 
                // Find with the object column stops a node already in the list from being added
                // twice; a duplicate still returns true, so the caller treats it as accepted.
                if (!gridEXMPList.Find(gridEXMPList.RootTable.Columns["TheObject"], ConditionOperator.Equal, baseNode.Data, -1, 1))
                {
                    this.gridDataTable.Rows.Add(baseNode.Data.Name, baseNode.Data);
                }
                
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs as each row is formatted. A null element makes mp.ImageIndex throw, and the empty
        /// catch absorbs that.
        /// </summary>
        private void gridEXMPList_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
        {
            // Rows whose object is missing or has no usable image index are shown without an icon
            // rather than stopping the grid from drawing.
            try
            {
                ConfigurableElement mp = e.Row.Cells["TheObject"].Value as ConfigurableElement;
                e.Row.Cells["Name"].ImageIndex = mp.ImageIndex;
            }
            catch (Exception)
            { 
            }
        }

		private void edt_Enter(object sender, System.EventArgs e)
		{
			// Delete is turned off while the output file box has focus and on again when it
			// leaves.
			this.cmdDeleteMP.Enabled  = Janus.Windows.UI.InheritableBoolean.False;
		}

		private void edt_Leave(object sender, System.EventArgs e)
		{
			this.cmdDeleteMP.Enabled  = Janus.Windows.UI.InheritableBoolean.True;
		}

		/// <summary>
		/// uiMPCmdManager was created with the components container, so disposing the container
		/// also releases the command manager.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer setup: most sizes and texts come from the resource file. It places the element
		/// group on the first tab and wires the grid's click, drag, drop and formatting events, the
		/// command handler, and the output file focus handlers. Layout is suspended for the whole
		/// setup and resumed at the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportMA));
			Janus.Windows.GridEX.GridEXLayout gridEXEventList_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			Janus.Windows.GridEX.GridEXLayout gridEXMPList_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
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
			resources.ApplyResources(this.uiTabPage2, "uiTabPage2");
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
			resources.ApplyResources(gridEXEventList_DesignTimeLayout, "gridEXEventList_DesignTimeLayout");
			this.gridEXEventList.DesignTimeLayout = gridEXEventList_DesignTimeLayout;
			this.gridEXEventList.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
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
			resources.ApplyResources(gridEXMPList_DesignTimeLayout, "gridEXMPList_DesignTimeLayout");
			this.gridEXMPList.DesignTimeLayout = gridEXMPList_DesignTimeLayout;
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
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.LeftRebar1);
			this.Controls.Add(this.RightRebar1);
			this.Controls.Add(this.TopRebar1);
			this.Controls.Add(this.BottomRebar1);
			this.Name = "ExportMA";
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
        #region UserControls
        protected UIGroupBox grObjects;
        protected Label lblSelectMeasurement;
        /// <summary>
        /// Bound to gridDataTable, so its rows and the table's rows stay in step for adds and
        /// deletes.
        /// </summary>
        protected GridEX gridEXMPList;
        internal Janus.Windows.EditControls.UIButton btnSelectMP;
        #endregion //UserControls

		#region designer fields
		/// <summary>
		/// Owns the components created with it, and Dispose releases them.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Janus.Windows.UI.CommandBars.UICommandManager uiMPCmdManager;
		private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
		/// <summary>
		/// The command registered with the manager; its Enabled state is toggled by the focus
		/// handlers.
		/// </summary>
		private Janus.Windows.UI.CommandBars.UICommand cmdDeleteMP;
		private Janus.Windows.UI.CommandBars.UIContextMenu cmMPGrid;
		/// <summary>
		/// The context menu's entry, with the same key as cmdDeleteMP, so a click on it is handled
		/// as the delete command.
		/// </summary>
		private Janus.Windows.UI.CommandBars.UICommand cmdDeleteFMP1;
		#endregion //designer fields

    }
}
