/*
 * Edits a ReportETask in a dialog: the statistics flag, mean capacity, medium, capacity unit and a
 * grid listing the report's measuring points. The constructor builds the controls, creates the
 * grid's DataTable and calls CloneTask, then PopulateAllFields copies task values into the
 * controls, and StoreAllFieldsIntoObj later writes them back. mediumList and unitList hold the
 * objects behind cobMedium and cobUnit in the same order, so a combo index is turned into an
 * object by indexing the list. Points reach the grid by drag and drop or AddMPEntry, or are
 * created as formula points, and any MeasuringPoint row makes the medium combo read-only.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportE;
using Siemens.Automation.PMC.Client.Base.Gui.Common;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Base.Util.Resources;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
    /// <summary>
    /// Controls such as gbGeneral, uiTabPage1, edtTitle and the calendar combos are inherited from
    /// BaseReport; InitializeComponent here only adjusts them and adds this dialog's own group box
    /// to the first tab page.
    /// </summary>
    public class ReportE : BaseReport
    {
        #region fields
        /// <summary>
        /// Backing table of gridEXMPList. Because it is the grid's DataSource, adding a row here
        /// shows it in the grid, and deleting a grid row removes it here.
        /// </summary>
        private DataTable gridDataTable;
        /// <summary>
        /// The task being edited. The Task override hands the same object to BaseReport, so the
        /// base and this class read and write one instance.
        /// </summary>
        private ReportETask report;

        /// <summary>
        /// Filled in the same order as the cobMedium items, so cobMedium.SelectedIndex i stands for
        /// mediumList[i]; for example index 1 is the second medium enumerated from the project.
        /// </summary>
        private List<Medium> mediumList;
        /// <summary>
        /// Parallel to the cobUnit items in the same way. setUnitsForMedia rebuilds both together
        /// so the positions keep matching.
        /// </summary>
        List<CapacityUnit> unitList;

        private System.ComponentModel.IContainer components;

        #region controls
        /// <summary>
        /// Shared by every instance; CreateDataTable gives it to the grid, and
        /// gridEXMPList_FormattingRow picks each row's image from it by the element's ImageIndex.
        /// </summary>
        static public ImageList imageList_16x16 = ImageLists.GetImageList_16x16();
        protected System.Windows.Forms.Label lblSelectMeasurement;
        protected Janus.Windows.EditControls.UIComboBox cobUnit;
        protected Janus.Windows.EditControls.UIComboBox cobMedium;
        private System.Windows.Forms.Label lblReportMedium;

        protected GridEX gridEXMPList;
        private Janus.Windows.EditControls.UICheckBox cbStatistics;
        internal Janus.Windows.EditControls.UIButton btnNewFMP;
        internal Janus.Windows.EditControls.UIButton btnSelectMP;
        private Janus.Windows.EditControls.UIGroupBox grPlot;
        #region command bars
        private Janus.Windows.UI.CommandBars.UICommandManager uiMPCmdManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UICommand cmdNewFMP;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private Janus.Windows.UI.CommandBars.UICommand cmdEditFMP;
        private Janus.Windows.UI.CommandBars.UICommand cmdDeleteMP;
        private Janus.Windows.UI.CommandBars.UIContextMenu cmMPGrid;
        private Janus.Windows.UI.CommandBars.UICommand cmdNewFMP1;
        private Janus.Windows.UI.CommandBars.UICommand cmdEditFMP1;
        private Janus.Windows.UI.CommandBars.UICommand cmdDeleteFMP1;

        #endregion command bars

        protected Janus.Windows.EditControls.UIGroupBox grObjects;
        protected System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.Label lblMeanCapacity;
        private Janus.Windows.GridEX.EditControls.NumericEditBox edtMeanCapacity;
        
        #endregion controls
        #endregion fields

        #region constructor
        /// <summary>
        /// Order matters: InitializeComponent must create gridEXMPList and cbStatistics before
        /// SetControlSize and CreateDataTable use them, and the DataTable must exist before
        /// PopulateAllFields adds rows and binds it.
        /// </summary>
        public ReportE(ReportETask report)
        {
            this.report = report;

            InitializeComponent();
            SetControlSize();
            CreateDataTable();
            this.CloneTask();
            PopulateAllFields();
        }
        #endregion constructor

        /// <summary>
        /// AutoSize lets the check box grow to the width of its text, which is applied from
        /// resources.
        /// </summary>
        private void SetControlSize()
        {
			cbStatistics.AutoSize = true;
        }

        #region create data table and GridEX
        /// <summary>
        /// TheObject is typed object so one column can hold any ConfigurableElement; the grid
        /// reads, finds and writes the element through this column by name.
        /// </summary>
        private void CreateDataTable()
        {
            //measuring point grid
            gridDataTable = new DataTable("MPData");
            gridDataTable.Columns.Add("Name", typeof(string));
            gridDataTable.Columns.Add("TheObject", typeof(object));
            gridEXMPList.ImageList = imageList_16x16;
        }
        #endregion create data table and GridEX

        #region populate all fields
        /// <summary>
        /// BaseReport's fields are filled first, then this dialog's own controls from the same
        /// task.
        /// </summary>
        public override void PopulateAllFields()
        {
            base.PopulateAllFields();
            cbStatistics.Checked = this.report.DoStatistics;
            edtMeanCapacity.Value = this.report.MeanCapacity;

            // The dictionary keys are ignored; only the enumeration order of the values matters,
            // because it sets both the combo order and the mediumList order.
            IDictionary<int, Medium> media = Task.Project.MediumList;

            mediumList = new List<Medium>();
            unitList = new List<CapacityUnit>();
            Janus.Windows.EditControls.UIComboBoxItem item;

            foreach (KeyValuePair<int, Medium> kPair in media)
            {
                mediumList.Add(kPair.Value);

                item = new Janus.Windows.EditControls.UIComboBoxItem(kPair.Value.Name);
                cobMedium.Items.Add(item);
            }

            // The empty catch swallows any error from the selection code, so the grid is still
            // bound below even when the stored medium or unit cannot be shown.
            int index;
            try
            {
                // index stays -1 when the task has no medium, so neither combo gets a selection
                // and the unit list stays empty.
                index = -1; //set index to -1 => if Medium is null no entry will be selected
                if (this.report.Medium != null)
                {
                    // IndexOf compares with Equals; a stored medium that is not in the project's
                    // list gives -1, no medium is selected, and setUnitsForMedia does nothing for
                    // it.
                    index = mediumList.IndexOf(this.report.Medium);
                    if (index > -1)
                    {
                        cobMedium.SelectedIndex = index;
                    }

                    //fill unit combobox
                    setUnitsForMedia(index);

                    if (this.report.CapacityUnit != null)
                    {
                        // unitList is only filled by setUnitsForMedia above, so a stored unit can
                        // only be matched after the medium's units have been loaded.
                        index = unitList.IndexOf(this.report.CapacityUnit);
                        if (index > -1)
                        {
                            // Example: if the stored unit is third in the medium's unit list,
                            // index is 2 and the combo shows that third unit.
                            cobUnit.SelectedIndex = index;
                        }
                    }
                }

            }
            catch (Exception){}

            //plot grid
            BindingMPToGrid();
            // The medium is locked as soon as the grid holds a measuring point, so its medium
            // cannot be changed away from the points already chosen.
            cobMedium.ReadOnly = TableContainsMP();
        }

        /// <summary>
        /// Reloads cobUnit and unitList from mediumList[index].GetCapacityUnits in the same order,
        /// so unit position k in the combo is unitList[k].
        /// </summary>
        private void setUnitsForMedia(int index)
        {
            // An index of -1 or past the end of mediumList leaves both the unit combo and unitList
            // untouched, so earlier units stay listed.
            if (this.mediumList.Count > 0 && index < this.mediumList.Count && index > -1)
            {
                cobUnit.Items.Clear();
                unitList.Clear();

                // A medium with no capacity units leaves both the combo and unitList empty after
                // the Clear calls above.
                ReadOnlyCollection<CapacityUnit> units = mediumList[index].GetCapacityUnits();
                Janus.Windows.EditControls.UIComboBoxItem item;

                foreach (CapacityUnit unit in units)
                {
                    unitList.Add(unit);

                    item = new Janus.Windows.EditControls.UIComboBoxItem(unit.Name);
                    cobUnit.Items.Add(item);
                    // Runs on every added unit, so the first unit ends up selected; that fires
                    // cobUnit_SelectedIndexChanged and sets cobUnit.Tag, which
                    // StoreAllFieldsIntoObj later reads.
                    cobUnit.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Keeps cobUnit.Tag in step with the visible selection each time it changes, whether by
        /// the user or by code.
        /// </summary>
        private void cobUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The Tag holds the chosen unit object itself because StoreAllFieldsIntoObj reads the
            // unit from the Tag, not from the index. The index must be a valid position in
            // unitList.
            cobUnit.Tag = unitList[cobUnit.SelectedIndex];
        }
        #endregion populate all fields

        #region store all fields into obj
        /// <summary>
        /// BaseReport works with the task through this property, typed as DataProcessTask.
        /// </summary>
        protected override DataProcessTask Task
        {
            get { return report; }
        }

        /// <summary>
        /// The as cast also yields null when the row's object is not a ConfigurableElement.
        /// </summary>
        private ConfigurableElement currentMP
        {
            get
            {
                // Group and header rows return null, so callers only get record rows.
                if (this.gridEXMPList.CurrentRow != null && this.gridEXMPList.CurrentRow.RowType == RowType.Record)
                {
                    return this.gridEXMPList.GetValue("TheObject") as ConfigurableElement;
                }
                return null;
            }
        }

        /// <summary>
        /// Each element of CombinedMPList gives one row: its name as it was at load time and the
        /// element itself. The DataSource is set after the rows are added.
        /// </summary>
        private void BindingMPToGrid()
        {
            foreach (ConfigurableElement mp in this.report.CombinedMPList)
            {
                this.gridDataTable.Rows.Add(new object[] { mp.Name, mp });
            }
            this.gridEXMPList.DataSource = this.gridDataTable;
        }
        
        /// <summary>
        /// Copies this dialog's own values into the task first and calls the base last, so the base
        /// stores a task that already holds them.
        /// </summary>
        public override void StoreAllFieldsIntoObj()
        {
            this.report.DoStatistics = this.cbStatistics.Checked;
            report.MeanCapacity = Convert.ToDouble(edtMeanCapacity.Value);

            // An out-of-range selection leaves the task's current medium as it was, instead of
            // clearing it.
            if((cobMedium.SelectedIndex >= 0) && (this.cobMedium.SelectedIndex < mediumList.Count))
            {
                this.report.Medium = mediumList[this.cobMedium.SelectedIndex];
            }
            
            // If no unit was ever selected, the Tag is null, and the task's capacity unit is
            // overwritten with null.
            this.report.CapacityUnit = (CapacityUnit)cobUnit.Tag;

            // add measuring points to task
            List<ConfigurableElement> mps = new List<ConfigurableElement>();

            // Rows are taken in grid order. The as cast puts null in the list for a row whose
            // object is not a ConfigurableElement.
            foreach (GridEXRow row in this.gridEXMPList.GetRows())
            {
                mps.Add(row.Cells["TheObject"].Value as ConfigurableElement);
            }

            // The grid rows replace the task's whole list of measuring points, so rows deleted in
            // the grid drop out of the task here.
            this.report.CombinedMPList = new ReadOnlyCollection<ConfigurableElement>(mps);

            // save task
            base.StoreAllFieldsIntoObj();
        }
        #endregion store all fields into obj

        #region Browsing
        /// <summary>
        /// Does the same as the cmdNewFMP command in the grid's context menu.
        /// </summary>
        private void btnNewFMP_Click(object sender, EventArgs e)
        {
            newFMP();
        }
        #endregion Browsing

        #region edit fmp and measuring point
        /// <summary>
        /// Reads the current row's object; rows that hold anything but a formula point make this a
        /// no-op. Any exception, including one from the editor form, is swallowed.
        /// </summary>
        private void editFMP()
        {
            try
            {
                FormulaMeasuringPoint fmp = gridEXMPList.GetValue("TheObject") as FormulaMeasuringPoint;

                if (fmp != null)
                {
                    FormulaEditorForm formEditor = new FormulaEditorForm();
                    formEditor.ConfigurableElement = fmp;
                    formEditor.Formula = fmp.EntityFormula.FormulaString;
                    formEditor.MPName = fmp.Name;
                    formEditor.NameIsReadOnly = false;
                    formEditor.ProjectContainer = WorkbenchSingleton.Instance.ActiveProjectContainer;
                    if (formEditor.ShowDialog() == DialogResult.OK)
                    {
                        // Only the formula string is written back here. The name in the row is
                        // refreshed from fmp, whose name the editor may have changed, since
                        // NameIsReadOnly is false.
                        fmp.EntityFormula.FormulaString = formEditor.Formula;
                        GridEXRow row = this.gridEXMPList.CurrentRow;
                        if (row != null)
                        {
                            // The same object is written back; the Name cell is set so the grid
                            // shows the name the point has after editing.
                            row.Cells["TheObject"].Value = fmp;
                            row.Cells["Name"].Value = fmp.Name;
                        }
                    }
                    formEditor.Dispose();
                }
            }
            catch (Exception) { }
        }

        private void newFMP()
        {
            //add a new fmp if user wants to (empty modal editor form)
            FormulaMeasuringPoint fmp = new FormulaMeasuringPoint("Demand Optimization", "Report formula measuring point");
            // The formula point is added to the task before the editor opens and is taken out
            // again if the user cancels. Only on OK does it get a grid row.
            report.AddFormulaMeasuringPoint(fmp);

            // Unlike editFMP, MPName and NameIsReadOnly are left at the editor form's defaults
            // here.
            FormulaEditorForm formEditor = new FormulaEditorForm();
            formEditor.ConfigurableElement = fmp;
            formEditor.Formula = fmp.EntityFormula.FormulaString;
            formEditor.ProjectContainer = WorkbenchSingleton.Instance.ActiveProjectContainer;

            //and add it if the user has a valid fmp
            if (formEditor.ShowDialog() == DialogResult.OK)
            {
                fmp.EntityFormula.FormulaString = formEditor.Formula;
                // The new row goes straight into the bound DataTable, so the grid shows it without
                // rebinding.
                this.gridDataTable.Rows.Add(new object[] { fmp.Name, fmp });
            }
            else//else remove fmp from list
            {
                this.report.RemoveFormulaMeasuringPoint(fmp);
            }
            // The editor is disposed on both OK and cancel because it was shown modally and is no
            // longer needed.
            formEditor.Dispose();
        }

        private void gridEXMPList_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The context menu only appears when a row is current. Edit is enabled only for
                // formula points.
                ShowHeaderMenu();
            }
        }

        // Show the header menu.
        private void ShowHeaderMenu()
        {
            // Uses the current row rather than the clicked position, so the menu acts on whatever
            // row the grid has current.
            GridEXRow row = gridEXMPList.CurrentRow;
            if (row != null)
            {
                if (row.Cells["TheObject"].Value is FormulaMeasuringPoint)
                {
                    cmdEditFMP.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                }
                else
                {
                    cmdEditFMP.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                }
                // Edit's enabled state is set just before the menu opens, so it matches the row at
                // that moment.
                cmMPGrid.Show(this.gridEXMPList);
            }
        }
        #endregion edit fmp and measuring point

        #region command clicks
        /// <summary>
        /// The context menu entries reuse the keys cmdNewFMP, cmdEditFMP and cmdDeleteMP, so they
        /// are handled by this switch; any other key does nothing.
        /// </summary>
        private void uiMPCmdManager_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            switch (e.Command.Key)
            {
                case "cmdNewFMP":
                    newFMP();
                    break;
                case "cmdDeleteMP":
                    // The row is removed from the bound DataTable only; the task's point list
                    // changes when StoreAllFieldsIntoObj runs.
                    gridEXMPList.Delete();
                    // After a delete, the medium combo is unlocked again once no MeasuringPoint
                    // row is left.
                    this.cobMedium.ReadOnly = TableContainsMP();
                    break;
                case "cmdEditFMP":
                    editFMP();
                    break;
            }
        }
        #endregion command clicks

        #region select measuring point

        private void btnSelectMP_Click(object sender, EventArgs e)
        {
            // Only one selection window is opened at a time. isChildVisible is set once the window
            // is shown.
            if (!isChildVisible)
            {
                // The medium combo index is used to look up the medium in mediumList; -1 means
                // nothing is selected and the user is told to pick one first.
                int index = this.cobMedium.SelectedIndex;
                if (index > -1)
                {
                    ReportObjectsForm form = new ReportObjectsForm();
                    form.ParentFormular = this;

                    List<Type> types = new List<Type>();
                    types.Add(typeof(MeasuringPoint));
                    List<IConfigurableElementFilter> filterList = new List<IConfigurableElementFilter>();
                    // The tree only offers measuring points of the selected medium, which keeps
                    // the grid consistent with the medium combo.
                    filterList.Add(new MeasuringPointFilterToMedium(types, this.mediumList[index]));
                    // The project's EDTTree is filtered through the medium filter and the result
                    // is given to the picker as its tree model.
                    form.TreeModelType1 = Siemens.Automation.PMC.Base.DOM.Framework.Tree.TreeNodeFilter.Filter(WorkbenchSingleton.Instance.ActiveProjectContainer.Project.EDTTree, filterList);

                    form.TaskMode = ReportObjectsForm.TaskModeEnum.Project;
                    this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                    // The dialog moves left by half the picker's width, and the picker is placed
                    // flush against its right edge with its top aligned.
                    this.Left = this.Left - (form.Width / 2);
                    form.Left = this.Left + this.Width + 0;
                    form.Top = this.Top + 0;
                    // Show(this) opens the picker modeless and owned by this dialog, so both stay
                    // usable, which is why isChildVisible guards a second click.
                    form.Show(this);
                    isChildVisible = true;
                }
                else
                {
                    MessageBox.Show("Please select a medium first.", "Choose Medium", 
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// The exact-type check accepts only plain MeasuringPoint objects, not subclasses. Virtual
        /// and formula points are then accepted and manual points are refused. obj must not be
        /// null.
        /// </summary>
        private bool IsPermitted(object obj)
        {
            // The checks run in order, so an object that matches VirtualMeasuringPoint is accepted
            // before the ManualMeasuringPoint test is reached.
            if (obj.GetType() == typeof(PMC.Base.DOM.MeasuringPoints.MeasuringPoint))
            {
                return true;
            }
            if (obj is VirtualMeasuringPoint)
            {
                return true;
            }
            if (obj is ManualMeasuringPoint)
            {
                return false;
            }
            if (obj is FormulaMeasuringPoint)
            {
                return true;
            }
            return false;
        }

        private void gridEXMPList_DragEnter(object sender, DragEventArgs e)
        {
            // Drops are refused unless the dragged node carries a permitted object.
            e.Effect = DragDropEffects.None;

            // GetData returns null when the drag carries no TransferContainer, and the effect then
            // stays None.
            TransferContainer tc = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;
            BaseNode baseNode = null;

            if (tc != null && tc.IsValidBaseNode())
            {
                baseNode = tc.GetBaseNode();
                if (baseNode != null)
                {
                    if (IsPermitted(baseNode.Data))
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                }
            }
        }

        /// <summary>
        /// Permission and duplicate checks are left to AddMPEntry; its return value is not used
        /// here.
        /// </summary>
        private void gridEXMPList_DragDrop(object sender, DragEventArgs e)
        {
            TransferContainer tc = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;
            BaseNode baseNode = null;

            if (tc != null && tc.IsValidBaseNode())
            {
                baseNode = tc.GetBaseNode();
                AddMPEntry(baseNode);
            }
        }

        /// <summary>
        /// Returns true only when a row was added; a null node, a refused type or an element
        /// already in the grid all return false.
        /// </summary>
        public override bool AddMPEntry(BaseNode baseNode)
        {
            if (baseNode != null && IsPermitted(baseNode.Data))
            {
                // Searches the whole TheObject column for the same object, so each measuring point
                // appears at most once in the grid.
                if (!this.gridEXMPList.Find(this.gridEXMPList.RootTable.Columns["TheObject"], ConditionOperator.Equal, baseNode.Data, -1, 1))
                {
                    gridDataTable.Rows.Add(new object[] { baseNode.Data.Name, baseNode.Data });
                    // Adding any point locks the medium, matching the rule TableContainsMP applies
                    // on load.
                    this.cobMedium.ReadOnly = true;
                    return true;
                }
            }
            return false;
        }
        #endregion select measuring point

		// Image column.
		// Set image index.
		private void gridEXMPList_FormattingRow(object sender, RowLoadEventArgs e)
		{
			try
			{
				ConfigurableElement mp = e.Row.Cells["TheObject"].Value as ConfigurableElement;

                // mp is null for rows without an element. The empty catch then skips the image for
                // that row instead of breaking the grid painting.
                e.Row.Cells["Name"].ImageIndex = mp.ImageIndex;
			}
			catch (Exception)
			{
			}
		}

        #region helper methods for field restrictions
        //returns true if any measuring point is selected
        private bool TableContainsMP()
        {
            // Returns at the first row holding a MeasuringPoint; an empty grid returns false,
            // which leaves the medium combo editable.
            GridEXRow[] rows = this.gridEXMPList.GetRows();
            foreach (GridEXRow temp in rows)
            {
                // FormulaMeasuringPoint rows are only counted here if that type derives from
                // MeasuringPoint; any other object does not lock the medium.
                if (temp.Cells["TheObject"].Value is MeasuringPoint)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Only formula points open the editor on double click; other rows are ignored.
        /// </summary>
        private void gridEXMPList_DoubleClick(object sender, EventArgs e)
        {
            GridEXRow row = gridEXMPList.CurrentRow;
            if((row != null) && row.Cells["TheObject"].Value is FormulaMeasuringPoint)
            {
                editFMP();
            }
        }

        /// <summary>
        /// A read-only combo still raises Click, so the click is used to explain why the medium
        /// cannot be changed.
        /// </summary>
        private void cobMedium_Click(object sender, EventArgs e)
        {
            if (cobMedium.ReadOnly)
            {
                MessageBox.Show("You can't change medium while measuring points with other media are selected. You should delete all relevant measuring points first.", "Medium Conflict", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void edt_Enter(object sender, EventArgs e)
        {
            // While a text box has focus, the delete command is off, so the Delete key cannot
            // remove grid rows during typing.
            cmdDeleteMP.Enabled = Janus.Windows.UI.InheritableBoolean.False;
        }

        /// <summary>
        /// Re-enables the delete command whenever a text box loses focus, whatever its state was
        /// before focus came in.
        /// </summary>
        private void edt_Leave(object sender, EventArgs e)
        {
            cmdDeleteMP.Enabled = Janus.Windows.UI.InheritableBoolean.True;
        }

        private void cobMedium_SelectedIndexChanged(object sender, EventArgs e)
        {
            //fill unit combobox with available measuring point units
            int index = -1; //set index to -1 => if Medium is null no entry will be selected
            // Units are reloaded only when the task has a medium; a task's medium starts as the
            // null medium, so a task without one stored yet gets the units too.
            if (this.report.Medium != null)
            {
                // The combo's index is used here, not report.Medium, because the task's medium is
                // only updated in StoreAllFieldsIntoObj.
                index = cobMedium.SelectedIndex;
                if (index > -1)
                {
                    setUnitsForMedia(index);
                }
            }
        }

        #region InitializeComponent
        /// <summary>
        /// uiMPCmdManager is created with this.components, so disposing the container disposes the
        /// command manager with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout from the resource manager, this wires every event handler of the dialog;
        /// gridEXMPList.AllowDrop must stay true for the drag handlers to run, and edt_Enter and
        /// edt_Leave are attached to edtOutputFile, edtTitle and edtExecPath.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportE));
            Janus.Windows.GridEX.GridEXLayout gridEXEventList_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout gridEXMPList_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.grObjects = new Janus.Windows.EditControls.UIGroupBox();
            this.cobMedium = new Janus.Windows.EditControls.UIComboBox();
            this.lblReportMedium = new System.Windows.Forms.Label();
            this.cbStatistics = new Janus.Windows.EditControls.UICheckBox();
            this.grPlot = new Janus.Windows.EditControls.UIGroupBox();
            this.edtMeanCapacity = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.lblMeanCapacity = new System.Windows.Forms.Label();
            this.cobUnit = new Janus.Windows.EditControls.UIComboBox();
            this.lblUnit = new System.Windows.Forms.Label();
            this.btnNewFMP = new Janus.Windows.EditControls.UIButton();
            this.btnSelectMP = new Janus.Windows.EditControls.UIButton();
            this.gridEXMPList = new Janus.Windows.GridEX.GridEX();
            this.lblSelectMeasurement = new System.Windows.Forms.Label();
            this.uiMPCmdManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.cmdNewFMP = new Janus.Windows.UI.CommandBars.UICommand("cmdNewFMP");
            this.cmdEditFMP = new Janus.Windows.UI.CommandBars.UICommand("cmdEditFMP");
            this.cmdDeleteMP = new Janus.Windows.UI.CommandBars.UICommand("cmdDeleteMP");
            this.cmMPGrid = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.cmdNewFMP1 = new Janus.Windows.UI.CommandBars.UICommand("cmdNewFMP");
            this.cmdEditFMP1 = new Janus.Windows.UI.CommandBars.UICommand("cmdEditFMP");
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
            ((System.ComponentModel.ISupportInitialize)(this.grPlot)).BeginInit();
            this.grPlot.SuspendLayout();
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
            this.clcStartTime.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.clcStartTime.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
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
            this.clcDefinedEnd.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.clcDefinedEnd.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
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
            this.clcDefinedStart.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.clcDefinedStart.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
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
            this.clcEndTime.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.clcEndTime.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            // 
            // edtTitle
            // 
            resources.ApplyResources(this.edtTitle, "edtTitle");
            this.edtTitle.Enter += new System.EventHandler(this.edt_Enter);
            this.edtTitle.Leave += new System.EventHandler(this.edt_Leave);
            // 
            // grbBackground
            // 
            this.grbBackground.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // uiTabPage1
            // 
            this.uiTabPage1.Controls.Add(this.grObjects);
            resources.ApplyResources(this.uiTabPage1, "uiTabPage1");
            this.uiTabPage1.Controls.SetChildIndex(this.gbGeneral, 0);
            this.uiTabPage1.Controls.SetChildIndex(this.grObjects, 0);
            resources.ApplyResources(this.uiTabPage2, "uiTabPage2");
            resources.ApplyResources(this.uiTabPage3, "uiTabPage3");
            this.btnHelpFileDescription.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.btnCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.btnOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            resources.ApplyResources(gridEXEventList_DesignTimeLayout, "gridEXEventList_DesignTimeLayout");
            this.gridEXEventList.DesignTimeLayout = gridEXEventList_DesignTimeLayout;
            this.gridEXEventList.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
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
            this.grObjects.Controls.Add(this.cobMedium);
            this.grObjects.Controls.Add(this.lblReportMedium);
            this.grObjects.Controls.Add(this.cbStatistics);
            this.grObjects.Controls.Add(this.grPlot);
            this.grObjects.Controls.Add(this.btnNewFMP);
            this.grObjects.Controls.Add(this.btnSelectMP);
            this.grObjects.Controls.Add(this.gridEXMPList);
            this.grObjects.Controls.Add(this.lblSelectMeasurement);
            this.grObjects.Name = "grObjects";
            // 
            // cobMedium
            // 
            resources.ApplyResources(this.cobMedium, "cobMedium");
            this.cobMedium.Name = "cobMedium";
            this.cobMedium.SelectedIndexChanged += new System.EventHandler(this.cobMedium_SelectedIndexChanged);
            this.cobMedium.Click += new System.EventHandler(this.cobMedium_Click);
            // 
            // lblReportMedium
            // 
            resources.ApplyResources(this.lblReportMedium, "lblReportMedium");
            this.lblReportMedium.BackColor = System.Drawing.Color.Transparent;
            this.lblReportMedium.Name = "lblReportMedium";
            // 
            // cbStatistics
            // 
            resources.ApplyResources(this.cbStatistics, "cbStatistics");
            this.cbStatistics.Name = "cbStatistics";
            // 
            // grPlot
            // 
            resources.ApplyResources(this.grPlot, "grPlot");
            this.grPlot.Controls.Add(this.edtMeanCapacity);
            this.grPlot.Controls.Add(this.lblMeanCapacity);
            this.grPlot.Controls.Add(this.cobUnit);
            this.grPlot.Controls.Add(this.lblUnit);
            this.grPlot.Name = "grPlot";
            // 
            // edtMeanCapacity
            // 
            resources.ApplyResources(this.edtMeanCapacity, "edtMeanCapacity");
            this.edtMeanCapacity.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.edtMeanCapacity.Name = "edtMeanCapacity";
            // 
            // lblMeanCapacity
            // 
            resources.ApplyResources(this.lblMeanCapacity, "lblMeanCapacity");
            this.lblMeanCapacity.BackColor = System.Drawing.Color.Transparent;
            this.lblMeanCapacity.Name = "lblMeanCapacity";
            // 
            // cobUnit
            // 
            resources.ApplyResources(this.cobUnit, "cobUnit");
            this.cobUnit.Name = "cobUnit";
            this.cobUnit.SelectedIndexChanged += new System.EventHandler(this.cobUnit_SelectedIndexChanged);
            // 
            // lblUnit
            // 
            resources.ApplyResources(this.lblUnit, "lblUnit");
            this.lblUnit.BackColor = System.Drawing.Color.Transparent;
            this.lblUnit.Name = "lblUnit";
            // 
            // btnNewFMP
            // 
            resources.ApplyResources(this.btnNewFMP, "btnNewFMP");
            this.btnNewFMP.Name = "btnNewFMP";
            this.btnNewFMP.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnNewFMP.Click += new System.EventHandler(this.btnNewFMP_Click);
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
            this.gridEXMPList.GridLines = Janus.Windows.GridEX.GridLines.Both;
            this.gridEXMPList.GroupByBoxVisible = false;
            this.gridEXMPList.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.gridEXMPList.Name = "gridEXMPList";
            this.gridEXMPList.ScrollBarWidth = 17;
            this.gridEXMPList.VisualStyle = Janus.Windows.GridEX.VisualStyle.Standard;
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
            this.cmdNewFMP,
            this.cmdEditFMP,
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
            // cmdNewFMP
            // 
            this.cmdNewFMP.Key = "cmdNewFMP";
            this.cmdNewFMP.Name = "cmdNewFMP";
            resources.ApplyResources(this.cmdNewFMP, "cmdNewFMP");
            // 
            // cmdEditFMP
            // 
            this.cmdEditFMP.Key = "cmdEditFMP";
            this.cmdEditFMP.Name = "cmdEditFMP";
            resources.ApplyResources(this.cmdEditFMP, "cmdEditFMP");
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
            this.cmdNewFMP1,
            this.cmdEditFMP1,
            this.cmdDeleteFMP1});
            this.cmMPGrid.Key = "ContextMenuMPGrid";
            // 
            // cmdNewFMP1
            // 
            this.cmdNewFMP1.Key = "cmdNewFMP";
            this.cmdNewFMP1.Name = "cmdNewFMP1";
            // 
            // cmdEditFMP1
            // 
            this.cmdEditFMP1.Key = "cmdEditFMP";
            this.cmdEditFMP1.Name = "cmdEditFMP1";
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
            // ReportE
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.LeftRebar1);
            this.Controls.Add(this.RightRebar1);
            this.Controls.Add(this.TopRebar1);
            this.Controls.Add(this.BottomRebar1);
            this.Name = "ReportE";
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
            ((System.ComponentModel.ISupportInitialize)(this.grPlot)).EndInit();
            this.grPlot.ResumeLayout(false);
            this.grPlot.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEXMPList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiMPCmdManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmMPGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion InitializeComponent
    }
}
