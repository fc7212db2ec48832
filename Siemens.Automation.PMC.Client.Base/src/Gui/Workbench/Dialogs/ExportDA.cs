/*
 * Edits a data export task in a dialog whose grid holds the task's measuring points. The
 * constructor stores the task and builds the controls. It then creates a two-column DataTable of
 * display name and element object, and lets the base class clone the task and fill the fields.
 * Rows come from the task's combined list, from drag and drop, or from new formula points made in
 * the formula editor. StoreAllFieldsIntoObj writes the format choice and rebuilds the task's list
 * from the grid rows, so grid edits reach the task only through that call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Communication;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.DataExportA;
using Janus.Windows.GridEX;
using Janus.Windows.EditControls;
using Siemens.Automation.PMC.Client.Base.Gui.Common;
using Janus.Windows.UI.CommandBars;
using Siemens.Automation.PMC.Base.Util.Resources;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
    /// <summary>
    /// Export dialog form
    /// </summary>
    public class ExportDA : BaseExport
    {
        #region Members
        /// <summary>
        /// The MP date table.
        /// </summary>
        private DataTable gridDataTable;

        /// <summary>
        /// Controls this dialog adds to the inherited export form; they sit in grObjects on the
        /// first tab page.
        /// </summary>
        protected Janus.Windows.EditControls.UIGroupBox grObjects;
        protected System.Windows.Forms.Label lblSelectMeasurement;
        protected GridEX gridEXMPList;
        internal UIButton btnNewFMP;
        internal UIButton btnSelectMP;

        /// <summary>
        /// The export task.
        /// </summary>
        private DataExportATask export;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The taskbar manager.
        /// </summary>
        private Janus.Windows.UI.CommandBars.UICommandManager uiMPCmdManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        /// <summary>
        /// Disabled while the output file field has focus and enabled again when it loses focus.
        /// </summary>
        private Janus.Windows.UI.CommandBars.UICommand cmdDeleteMP;
        private Janus.Windows.UI.CommandBars.UIContextMenu cmMPGrid;
        /// <summary>
        /// Context menu entry built with the same key as cmdDeleteMP, so a click on it reaches the
        /// same case in uiMPCmdManager_CommandClick.
        /// </summary>
        private Janus.Windows.UI.CommandBars.UICommand cmdDeleteFMP1;

        /// <summary>
        /// Shared by every instance; FormattingRow picks icons from it by each element's
        /// ImageIndex.
        /// </summary>
        public static ImageList imageList_16x16 = ImageLists.GetImageList_16x16();
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the task.
        /// </summary>
        /// <value>The task.</value>
        protected override DataProcessTask Task
        {
            // Returns the task object given to the constructor, not a separate copy.
            get { return export; }
        }

        #endregion

        #region "Ctors"

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportDA"/> class.
        /// </summary>
        /// <param name="export">The export tasks.</param>
        public ExportDA(DataExportATask export)
        {


            // Must be set before PopulateAllFields, which reads OutputFormat and CombinedMPList
            // from it.
            this.export = export;
            InitializeComponent();

            // Runs after InitializeComponent because it assigns the grid's ImageList, and before
            // PopulateAllFields because BindingMPToGrid adds rows to the table.
            CreateDataTable();


            this.CloneTask();
            this.PopulateAllFields();
        }
        #endregion

        /// <summary>
        /// Creates the data table.
        /// </summary>
        private void CreateDataTable()
        {
            gridDataTable = new DataTable("MPData");
            gridDataTable.Columns.Add("Name", typeof(string));
            // Holds the domain object itself, so StoreAllFieldsIntoObj, editFMP and the duplicate
            // check in AddMPEntry get the element back, not just its name.
            gridDataTable.Columns.Add("TheObject", typeof(object));

            gridEXMPList.ImageList = imageList_16x16;
        }

        #region implemented methods

        /// <summary>
        /// Populates all fields.
        /// </summary>
        public override void PopulateAllFields()
        {
            base.PopulateAllFields();

            // If the format is neither XML nor CSV, both buttons stay unchecked and a later store
            // writes CSV.
            rbXMLFormat.Checked = (export.OutputFormat == OutputFormatEnum.XML);
            rbCSVFormat.Checked = (export.OutputFormat == OutputFormatEnum.CSV);

            // Rows are appended to whatever the table already holds.
            this.BindingMPToGrid();
        }

        private ConfigurableElement currentMP
        {
            get
            {
                // Group rows and other non-record rows give null, as does an empty grid.
                if ((gridEXMPList.CurrentRow != null) && (gridEXMPList.CurrentRow.RowType == RowType.Record))
                {
                    return gridEXMPList.GetValue("TheObject") as ConfigurableElement;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Bindings MP list into grid. This convert a domain object to
        /// a data view that can be bound by the grid in Janus Windows UI.
        /// </summary>
        private void BindingMPToGrid()
        {
            // Grid order follows the order of CombinedMPList.
            foreach (ConfigurableElement mp in export.CombinedMPList)
            {
                // The name is taken once here; later renames show only where a row's cells are
                // rewritten, as editFMP does.
                gridDataTable.Rows.Add(mp.Name, mp);
            }

            // Bind the measuring point list to Janus UI Grid
            gridEXMPList.DataSource = gridDataTable;
        }

        /// <summary>
        /// Stores all fields into master task object.
        /// </summary>
        public override void StoreAllFieldsIntoObj()
        {
            // Any state other than XML being checked stores CSV.
            if (rbXMLFormat.Checked)
            {
                this.export.OutputFormat = OutputFormatEnum.XML;
            }
            else
            {
                this.export.OutputFormat = OutputFormatEnum.CSV;
            }

            List<ConfigurableElement> mpCollection = new List<ConfigurableElement>();

            // Restore the MP objects from the data table.
            foreach (GridEXRow row in gridEXMPList.GetRows())
            {
                // Rows removed through the delete command are no longer returned here, so they
                // drop out of the task's list; a cell that is not an element adds a null entry.
                mpCollection.Add(row.Cells["TheObject"].Value as ConfigurableElement);
            }
            // Replaces the task's list wholesale, in grid row order.
            export.CombinedMPList = new ReadOnlyCollection<ConfigurableElement>(mpCollection);

            base.StoreAllFieldsIntoObj();
        }
        #endregion

        private void btnNewFMP_Click(object sender, EventArgs e)
        {
            this.newFMP();
        }

        /// <summary>
        /// Perform new FMP operation.
        /// </summary>
        private void newFMP()
        {
            // The point is added to the task before the editor opens and removed again on cancel,
            // so the task keeps it only when the user confirms.
            FormulaMeasuringPoint fmp = new FormulaMeasuringPoint("Measured Value", "Export formula measuring point");
            this.export.AddFormulaMeasuringPoint(fmp);
            FormulaEditorForm formulaEditorForm = new FormulaEditorForm();

            formulaEditorForm.ConfigurableElement = fmp;

            formulaEditorForm.Formula = fmp.EntityFormula.FormulaString;
            formulaEditorForm.ProjectContainer = WorkbenchSingleton.Instance.ActiveProjectContainer;

            if (formulaEditorForm.ShowDialog() == DialogResult.OK)
            {
                fmp.EntityFormula.FormulaString = formulaEditorForm.Formula;

                // The row is what carries the new point into CombinedMPList on the next store.
                gridDataTable.Rows.Add(fmp.Name, fmp);
            }
            else
            {
                this.export.RemoveFormulaMeasuringPoint(fmp);

            }
            formulaEditorForm.Dispose();
        }

        /// <summary>
        /// Perform editing FMP operation.
        /// </summary>
        private void editFMP()
        {
            // Any exception in the block ends the edit without a message.
            try
            {
                // A current row holding anything other than a formula point gives null, and
                // nothing happens.
                FormulaMeasuringPoint fmp = gridEXMPList.GetValue("TheObject") as FormulaMeasuringPoint;
                if (fmp != null)
                {
                    FormulaEditorForm formulaEditorForm = new FormulaEditorForm();

                    formulaEditorForm.ConfigurableElement = fmp;

                    formulaEditorForm.Formula = fmp.EntityFormula.FormulaString;
                    // Only editing passes the existing name; newFMP leaves MPName unset.
                    formulaEditorForm.MPName = fmp.Name;
                    formulaEditorForm.ProjectContainer = WorkbenchSingleton.Instance.ActiveProjectContainer;

                    if (formulaEditorForm.ShowDialog() == DialogResult.OK)
                    {
                        fmp.EntityFormula.FormulaString = formulaEditorForm.Formula;

                        GridEXRow selectedRow = gridEXMPList.CurrentRow;
                        if (selectedRow != null)
                        {
                            // Both cells are rewritten so the Name column shows the point's name
                            // after the editor closes.
                            selectedRow.Cells["TheObject"].Value = fmp;
                            selectedRow.Cells["Name"].Value = fmp.Name;
                        }
                    }
                    formulaEditorForm.Dispose();
                }
            }
            catch (Exception)
            {

            }
        }

        private void gridEXMPList_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only the right button opens the menu; left clicks just move the current row.
            if (e.Button == MouseButtons.Right)
            {
                this.ShowHeaderMenu();
            }
        }

        private void ShowHeaderMenu()
        {
            GridEXRow row = gridEXMPList.CurrentRow;
            // Without a current row the menu is not shown.
            if (row != null)
            {
                this.cmMPGrid.Show(this.gridEXMPList);
            }
        }

        #region Command Manager Commands
        private void uiMPCmdManager_CommandClick(object sender, CommandEventArgs e)
        {
            // Keys are the command keys set in InitializeComponent; unknown keys are ignored.
            switch (e.Command.Key)
            {
                case "cmdDeleteMP":
                    // The task's list changes only when StoreAllFieldsIntoObj later reads the
                    // remaining rows.
                    this.gridEXMPList.Delete();
                    break;
                case "cmdNewFMP":
                    this.newFMP();
                    break;
                case "cmdEditFMP":
                    this.editFMP();
                    break;
                default:
                    break;
            }
        }
        #endregion


        private void btnSelectMP_Click(object sender, EventArgs e)
        {
            // Guards against opening a second selection form; the flag is set once the form is
            // shown.
            if (!isChildVisible)
            {
                ReportObjectsForm mpForm = new ReportObjectsForm();
                mpForm.ParentFormular = this;
                mpForm.TaskMode = ReportObjectsForm.TaskModeEnum.Project;
                mpForm.TreeModelType1 = WorkbenchSingleton.Instance.ActiveProjectContainer.Project.EDTTree;

                // Example: dialog Left 400, Width 600 and form Width 300 give dialog Left 250 and
                // form Left 850, placing the form against the dialog's right edge at the same top.
                this.StartPosition = FormStartPosition.Manual;
                this.Left -= mpForm.Width / 2;
                mpForm.Left = this.Left + this.Width;
                mpForm.Top = this.Top;
                mpForm.Show(this);
                isChildVisible = true;

            }

        }

        private bool IsPermitted(object obj)
        {
            // The checks run in order and the first match decides; the first test needs the exact
            // MeasuringPoint type, so derived types pass only as virtual or formula points. obj
            // must not be null, since GetType is called on it.
            if (obj.GetType() == typeof(MeasuringPoint))
                return true;
            else if (obj is VirtualMeasuringPoint)
                return true;
            else if (obj is ManualMeasuringPoint)
                return false;
            else if (obj is FormulaMeasuringPoint)
                return true;
            else
                return false;
        }

        private void gridEXMPList_DragEnter(object sender, DragEventArgs e)
        {
            // Starts at None, so anything that is not a permitted node is refused.
            e.Effect = DragDropEffects.None;

            // Attempt to get logical datatype from TransferContainer.
            TransferContainer transferContainer = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;

            // Declare aux object 
            BaseNode baseNode = null;

            if (transferContainer != null && transferContainer.IsValidBaseNode())
            {
                baseNode = transferContainer.GetBaseNode() as BaseNode;

                if (baseNode != null && IsPermitted(baseNode.Data))
                {
                    // Copy signals that a drop adds a reference to the element and leaves the
                    // source tree unchanged.
                    e.Effect = DragDropEffects.Copy;
                }
            }


        }

        private void gridEXMPList_DragDrop(object sender, DragEventArgs e)
        {
            // Attempt to get logical datatype from TransferContainer.
            TransferContainer transferContainer = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;

            // Declare aux object 
            BaseNode baseNode = null;

            if (transferContainer != null && transferContainer.IsValidBaseNode())
            {
                baseNode = transferContainer.GetBaseNode() as BaseNode;

                // AddMPEntry repeats the null and permission checks, so a drop cannot add what
                // DragEnter would refuse.
                this.AddMPEntry(baseNode);

            }
        }
        /// <summary>
        /// Adds the PT MP entry into the grid.
        /// </summary>
        /// <param name="baseNode">The base node.</param>
        public override bool AddMPEntry(BaseNode baseNode)
        {
            if (baseNode != null && IsPermitted(baseNode.Data))
            {
                // Searches the TheObject column for the same element; if it is already listed, no
                // row is added.
                if (!gridEXMPList.Find(gridEXMPList.RootTable.Columns["TheObject"], Janus.Windows.GridEX.ConditionOperator.Equal,
                    baseNode.Data, -1, 1))
                {
                    gridDataTable.Rows.Add(baseNode.Data.Name, baseNode.Data);
                }
                // True means the element was permitted, whether or not a new row was added.
                return true;

            }
            return false;
        }





        private void gridEXMPList_FormattingRow(object sender, RowLoadEventArgs e)
        {
            try
            {
                // Any row whose cell holds no element throws here; the exception is caught and the
                // row gets no icon.
                ConfigurableElement mp = e.Row.Cells["TheObject"].Value as ConfigurableElement;

                e.Row.Cells["Name"].ImageIndex = mp.ImageIndex;
            }
            catch (Exception)
            {

            }


        }

        private void gridEXMPList_DoubleClick(object sender, EventArgs e)
        {
            GridEXRow linegridRow = gridEXMPList.CurrentRow;

            // Double-clicking other kinds of measuring point does nothing.
            if ((linegridRow != null) &&
                (linegridRow.Cells["TheObject"].Value is FormulaMeasuringPoint))
            {
                this.editFMP();
            }
        }

        private void edt_Enter(object sender, EventArgs e)
        {
            // Per the wiring in InitializeComponent, these handlers belong to edtOutputFile, so
            // the delete command is disabled only while that field has focus.
            this.cmdDeleteMP.Enabled = Janus.Windows.UI.InheritableBoolean.False;
        }

        private void edt_Leave(object sender, EventArgs e)
        {

            this.cmdDeleteMP.Enabled = Janus.Windows.UI.InheritableBoolean.True;
        }

        /// <summary>
        /// components owns the command manager, which was created with it, so disposing it releases
        /// the command bars too.
        /// </summary>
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
        /// The InitializeComponent() method is required for Windows Forms designer support.
        /// </summary>
        private void InitializeComponent()
        {

            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportDA));
            Janus.Windows.GridEX.GridEXLayout gridEXEventList_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout gridEXMPList_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.grObjects = new Janus.Windows.EditControls.UIGroupBox();
            this.btnNewFMP = new Janus.Windows.EditControls.UIButton();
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
            this.btnHelpFileDescription.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            // 
            // btnCancel
            // 
            this.btnCancel.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            // 
            // btnOK
            // 
            this.btnOK.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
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
            this.grObjects.Controls.Add(this.btnNewFMP);
            this.grObjects.Controls.Add(this.btnSelectMP);
            this.grObjects.Controls.Add(this.gridEXMPList);
            this.grObjects.Controls.Add(this.lblSelectMeasurement);
            this.grObjects.Name = "grObjects";
            // 
            // btnNewFMP
            // 
            resources.ApplyResources(this.btnNewFMP, "btnNewFMP");
            this.btnNewFMP.Name = "btnNewFMP";
            this.btnNewFMP.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.btnNewFMP.Click += new System.EventHandler(this.btnNewFMP_Click);
            // 
            // btnSelectMP
            // 
            resources.ApplyResources(this.btnSelectMP, "btnSelectMP");
            this.btnSelectMP.Name = "btnSelectMP";
            this.btnSelectMP.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.btnSelectMP.Click += new System.EventHandler(this.btnSelectMP_Click);
            // 
            // gridEXMPList
            // 
            this.gridEXMPList.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridEXMPList.AllowDrop = true;
            resources.ApplyResources(this.gridEXMPList, "gridEXMPList");
            this.gridEXMPList.ColumnAutoResize = true;
            this.gridEXMPList.ColumnHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            resources.ApplyResources(gridEXMPList_DesignTimeLayout, "gridEXMPList_DesignTimeLayout");
            this.gridEXMPList.DesignTimeLayout = gridEXMPList_DesignTimeLayout;
            this.gridEXMPList.GridLines = Janus.Windows.GridEX.GridLines.Horizontal;
            this.gridEXMPList.GroupByBoxVisible = false;
            this.gridEXMPList.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.gridEXMPList.Name = "gridEXMPList";
            this.gridEXMPList.ScrollBarWidth = 17;
            this.gridEXMPList.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.gridEXMPList.DoubleClick += new System.EventHandler(this.gridEXMPList_DoubleClick);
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
            this.Name = "ExportDA";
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
