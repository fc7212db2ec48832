/*
 * Hosts a Janus GridEX data grid inside a workbench content view, adding a toolbar, a
 * column-header context menu, a filter editor, a category combo box, a title label and a close
 * button. Data enters through BindData, which hands a DataTable and column information to a
 * GridEXWrapper, or through TableToShow, which binds a table directly. Commands from the toolbar
 * and header menu all arrive in commandManager_CommandClick and are routed by command key, with
 * column-specific commands acting on the column whose header was right-clicked. Expanded or
 * collapsed root rows are remembered by their "GUID" cell in CollapseStates and reapplied after
 * rebinding, ungrouping or clearing the filter, while the formatingGrid flag keeps those
 * programmatic changes from being recorded. Printing, closing, category changes and column
 * visibility or order changes are raised as events for the owner to handle.
 */
namespace Siemens.Automation.PMC.Powerconfig.Base 
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;
    using log4net;

    using Janus.Windows.Common;
    using Janus.Windows.FilterEditor;
    using Janus.Windows.GridEX;
    using Janus.Windows.GridEX.Export;
    using Janus.Windows.UI.CommandBars;

    using Siemens.Automation.PMC.Base.DOM;
    using Siemens.Automation.PMC.Client.Base;
    using Siemens.Automation.PMC.Client.Base.Gui.Wrapper;
    using Siemens.Automation.PMC.Client.Base.Gui.Workbench;

    public partial class PconfBaseGridEXView : ContentViewControl     
    {
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public event PconfPrintEventHandler PconfPrint;
        public event PconfPrintPreviewEventHandler PconfPrintPreview;


        public event EventHandler Close;
        public event CategoryChangedHandler CategoryChangedEvent;
        
        public event ColumnVisibleChangedHandler ColumnVisibleChanged;
        public event ColumnMovedHandler ColumnMoved;

        /// <summary>
        /// Key in Categories whose localized value is selected by default when the combo box has no
        /// selection yet.
        /// </summary>
        private const string _allCategories = "allCategories";

        /// <summary>
        /// Column whose header was right-clicked; set only while the header menu is being shown,
        /// and read by the sort, align, best-fit and remove commands.
        /// </summary>
        private GridEXColumn mContextMenuColumn = null;
        /// <summary>
        /// Table returned by TableToShow and emptied by GetEmptyTable; the TableToShow setter binds
        /// the grid but does not assign this field.
        /// </summary>
        protected System.Data.DataTable gridDataTable;

        /// <summary>
        /// True while the grid expands, collapses or regroups rows on its own, so that
        /// setCollapseState ignores those changes and only user actions are remembered.
        /// </summary>
        private bool formatingGrid = false;
        /// <summary>
        /// Remembered collapse state per root record, keyed by the integer in the row's "GUID"
        /// cell; true means collapsed, and a missing key is treated as expanded.
        /// </summary>
        private Dictionary<int, bool> CollapseStates;


        /// <summary>
        /// Created in the constructor over GridEX; BindData uses it to fill the grid from a
        /// DataTable.
        /// </summary>
        protected GridEXWrapper wrapper;

        public GridEX View
        {
            get { return GridEX; }
        }

        public GridEXTable RootTable
        {
            get { return GridEX.RootTable; }
        }

        private IDictionary<string, string> categories;
        /// <summary>
        /// Maps category keys to localized display texts; only the values are shown, sorted
        /// alphabetically, so callers map the selected text back to a key themselves.
        /// </summary>
        public IDictionary<string, string> Categories
        {
            get { return categories; }
            set
            {
                categories = value;
                List<string> localizedCategories = new List<string>();
                localizedCategories.AddRange(categories.Values);
                localizedCategories.Sort();

                // The selection is checked before rebinding; only on the first fill, with the
                // "allCategories" entry present, is that entry preselected, for example "All" when
                // the dictionary holds allCategories→"All".
                if (cmbCategories.SelectedItem == null && categories.ContainsKey(_allCategories))
                {
                    cmbCategories.DataSource = localizedCategories.ToArray();
                    cmbCategories.SelectedItem = categories[_allCategories];
                }
                else
                {
                    cmbCategories.DataSource = localizedCategories.ToArray();
                }
            }
        }

        public string CurLocalizedCategory
        {
            // Yields an empty string rather than null when nothing is selected, so
            // CategoryChangedEvent receivers always get a string.
            get { return cmbCategories.SelectedItem == null ? string.Empty : cmbCategories.SelectedItem.ToString(); }
            set { cmbCategories.SelectedItem = value; }
        }

        public string Title
        {
            set { this.lblTitle.Text = value; }
        }

        public override int ItemCount
        {
            get { return this.GridEX.RecordCount; }
        }

        /// <summary>
        /// Reads and writes the root table's filter directly, bypassing FilterEditor1, so
        /// IsFiltered may not reflect a condition set here.
        /// </summary>
        public IFilterCondition FilterCondisions
        {
            get { return GridEX.RootTable.FilterCondition; }
            set { GridEX.RootTable.FilterCondition = value; }
        }

        /// <summary>
        /// Looks up a root-table column by its key; for child-table columns use the child table
        /// instead.
        /// </summary>
        public GridEXColumn GetGridEXColumn(string column)
        {
            GridEXColumn col=GridEX.RootTable.Columns[column];
            return col;
        }

        public int HorizonralScrollPos
        {
            get { return this.GridEX.HorizontalScrollPosition; }
            set { this.GridEX.HorizontalScrollPosition = value; }

        }

        /// <summary>
        /// Gives the data member of the grid's current column, or an empty string when no column is
        /// current.
        /// </summary>
        public string CurrentColumn
        {
            get
            {
                if (GridEX.CurrentColumn != null)
                {
                    return GridEX.CurrentColumn.DataMember;
                }
                return (string.Empty);

            }
        }

        /// <summary>
        /// Builds a fresh list on each read; selected group headers and other rows that
        /// GridEXRowToRecordRow cannot map are left out, so the count can be smaller than
        /// GridEX.SelectedItems.
        /// </summary>
        public IList<DataRow> SelectedDataRow
        {
            get
            {
                GridEXSelectedItemCollection selectedItems = GridEX.SelectedItems;

                List<DataRow> selectedDataRows = new List<DataRow>();
                DataRow row = null;
                foreach (GridEXSelectedItem selItem in selectedItems)
                {
                    row = GridEXRowToRecordRow(selItem.GetRow());
                    if (row != null)
                    {
                        selectedDataRows.Add(row);
                    }
                }
                return selectedDataRows;

            }
        }

        /// <summary>
        /// Positions are the grid's row positions, which include group rows, so they only match
        /// after a rebind if grouping and expansion are the same.
        /// </summary>
        public IList<int> SelectedItemsPos
        {
            get
            {

                int groups = this.GridEX.RootTable.Groups.Count;

                GridEXSelectedItemCollection selectedItems = GridEX.SelectedItems;

                List<int> selectedItemsPositions = new List<int>();

                foreach (GridEXSelectedItem selItem in selectedItems)
                {
                    selectedItemsPositions.Add(selItem.GetRow().Position);
                }
                return selectedItemsPositions;

            }

            set
            {
                // The setter replaces the whole selection: it clears it first, then selects each
                // position in list order.
                IList<int> rowsToSelect = value;
                GridEX.SelectedItems.Clear();
                foreach(int rowToSelect in rowsToSelect)
                {
                    GridEX.SelectedItems.Add(rowToSelect);
                }
            }
        }

        [Browsable(true)]
        public override object CurrentItem
        {
            // Converts the grid's current row, so this is null when the current row is a group
            // header or is not backed by a DataRowView.
            get
            {
                GridEXRow GridExRow = null;

                GridExRow = GridEX.GetRow();


                return GridEXRowToRecordRow(GridExRow);

            }
        }


        /// <summary>
        /// Returns the underlying DataRow only for record rows whose DataRow is a DataRowView; null
        /// input, group headers and other row types give null.
        /// </summary>
        public DataRow GridEXRowToRecordRow(GridEXRow currentGridExRow)
        {
            if (currentGridExRow != null && currentGridExRow.RowType == Janus.Windows.GridEX.RowType.Record)
            {
                DataRowView drv = currentGridExRow.DataRow as DataRowView;

                if (drv != null)
                {
                    return drv.Row;
                }
            }

            return null;
        }

        public override bool CanDelete
        {
            // True only when deletion is allowed on the grid and at least one selected item is a
            // record row; selected group headers alone give false.
            get
            {
                if (GridEX.AllowDelete == Janus.Windows.GridEX.InheritableBoolean.True)
                {
                    foreach (GridEXSelectedItem item in GridEX.SelectedItems)
                    {
                        if (item.RowType == RowType.Record)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        public override bool CanEdit
        {
            // Unlike CanDelete, this also requires the selected record to belong to the root
            // table, so selecting only child-table rows gives false.
            get
            {
                foreach (GridEXSelectedItem item in GridEX.SelectedItems)
                {
                    if (item.RowType == RowType.Record &&
                       item.Table == GridEX.RootTable)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public override UICommandManager ControlCommandManager
        {
            get { return this.uiCommandManager; }
        }

        public override string StatusBarInfo
        {
            // Counts records, not displayed rows, for example 12 records give "12 Items" whether
            // or not they are grouped.
            get { return this.GridEX.RecordCount + " Items"; }
        }

        public DataTable GetEmptyTable
        {
            // Clears all rows of gridDataTable before cloning it, so reading this property empties
            // the current table as a side effect; the clone carries only the schema.
            get
            {
                this.gridDataTable.Clear();
                return gridDataTable.Clone();
            }
        }

        public virtual DataTable TableToShow
        {
            get
            {
                return gridDataTable;
            }
            // Binding a new source resets row expansion, so stored collapse states are reapplied
            // right away, but only while the grid is visible.
            set
            {
                GridEX.DataSource = value;

                GridEXSelectedItemCollection selectedItems = GridEX.SelectedItems;

                if (this.GridEX.Visible)
                {
                    SetRowsToCollapsedStates();
                }
            }
        }

        public override bool Printable
        {
            get
            {
                return true;
            }
        }

        public override Janus.Windows.GridEX.GridEXPrintDocument GridPrintDocument
        {
            // Forces landscape on every read, overriding any page setting a caller changed on the
            // document earlier.
            get
            {
                this.printDocument.DefaultPageSettings.Landscape = true;
                return this.printDocument;
            }
            set { this.printDocument = value; }
        }

        public PconfBaseGridEXView()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The filter editor takes the group-by box background so both bars look alike; the
            // Load and color-change handlers repeat this later.
            FilterEditor1.BackColor = this.GridEX.GroupByBoxFormatStyle.BackColor;

            CollapseStates = new Dictionary<int, bool>();

            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.wrapper = new GridEXWrapper(GridEX);
            // SetSettings is virtual and runs inside this constructor, before any derived
            // constructor body, so an override must not depend on fields a derived constructor
            // sets.
            this.SetSettings();
        }



        /// <summary>
        /// Existing grouping is captured first so the wrapper receives the grouped data members
        /// together with the new data and column info.
        /// </summary>
        public void BindData(DataTable dataTable, Dictionary<string, ColumnInfo> columnInfo)
        {
            string functionName = "PconfBaseGridEXView::BindData: ";
            List<string> groupColumns = new List<string>();

            //Remember Group Columns
            if (GridEX.RootTable.Groups.Count > 0)
            {
                foreach (GridEXGroup group in GridEX.RootTable.Groups)
                {
                    groupColumns.Add(group.Column.DataMember);
                }

            }

            this.wrapper.fillFromDataTable(dataTable, columnInfo, groupColumns.ToArray());
            foreach (DataColumn col in dataTable.Columns)
            {
                // Appends each caption after a comma, so columns A and B log
                // "PconfBaseGridEXView::BindData: ,A,B".
                functionName = string.Format("{0},{1}", functionName, col.Caption);
            }
            logger.Info(functionName);

        }


        public override void Delete()
        {
            this.GridEX.Delete();
        }

        protected virtual void SetSettings()
        {

        }

        /// <summary>
        /// Syncs the group-by and field-chooser check marks with the grid's current state before
        /// the menu appears, then clears the column once Show returns.
        /// </summary>
        private void ShowHeaderMenu(GridEXColumn column)
        {
            mContextMenuColumn = column;

            if (GridEX.GroupByBoxVisible)
            {
                cmdGroupByBox.IsChecked = true;
            }
            else
            {
                cmdGroupByBox.IsChecked = false;
            }
            // Uses the non-short-circuit |, so both conditions are evaluated; the field chooser is
            // only enabled in table view without vertically merged cells.
            if ((GridEX.View != Janus.Windows.GridEX.View.Table) | (GridEX.RootTable.CellLayoutMode == CellLayoutMode.MergeCellsVertically))
            {
                cmdFieldChooser.IsEnabled = false;
            }
            else
            {
                cmdFieldChooser.IsEnabled = true;
            }

            if (GridEX.IsFieldChooserVisible())
            {
                this.uiCommandManager.Commands["cmdFieldChooser"].Checked = Janus.Windows.UI.InheritableBoolean.True;
            }
            else
            {
                this.uiCommandManager.Commands["cmdFieldChooser"].Checked = Janus.Windows.UI.InheritableBoolean.False;
            }

            cmHeader.Show(GridEX);
            mContextMenuColumn = null;
        }

        /// <summary>
        /// Group-by box is only meaningful in table view, so in other views it is disabled and
        /// unchecked.
        /// </summary>
        protected void EnableCommands()
        {
            if (GridEX.View == Janus.Windows.GridEX.View.Table)
            {
                cmdGroupByBox.IsChecked = GridEX.GroupByBoxVisible;
                cmdGroupByBox.IsEnabled = true;
            }
            else
            {
                cmdGroupByBox.IsEnabled = false;
                cmdGroupByBox.IsChecked = false;
            }
            if ((GridEX.View != Janus.Windows.GridEX.View.Table) | (GridEX.RootTable.CellLayoutMode == CellLayoutMode.MergeCellsVertically))
            {
                cmdFieldChooser.IsEnabled = false;
            }
            else
            {
                cmdFieldChooser.IsEnabled = true;
            }
        }

        public void SetCategoriesVisibility(bool visible)
        {
            this.cmbCategories.Visible = visible;
            this.lblCategories.Visible = visible;
        }

        public override void PrintPreview(Form ownerForm)
        {
            // Does nothing without subscribers; the owner form is passed on so the preview can be
            // shown over it.
            if (PconfPrintPreview != null)
            {
                PrintPreviewEventArgs e = new PrintPreviewEventArgs(ownerForm);
                PconfPrintPreview(this, e);

            }
        }

        public override void Print()
        {
            if (PconfPrint != null)
            {
                // The event is raised with null arguments, so handlers must not read them.
                PconfPrint(this, null);
            }
        }
        /// <summary>
        /// This Method is here to determine, if a GridEX Filter is applied
        /// </summary>
        public bool IsFiltered()
        {
            // Any condition counts, including the empty one OnFilterCommand creates when the
            // filter bar is first opened.
            if (FilterEditor1.FilterCondition == null)
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Removes the given columns from the root table of the grid.
        /// </summary>
        public void RemoveUnvisibleColumns(string[] unvisibleColumns)
        {
            // Columns are removed from the root table, not just hidden, so the field chooser
            // cannot bring them back.
            for (int i = 0; i < unvisibleColumns.Length; i++)
            {
                GridEX.RootTable.Columns.Remove(unvisibleColumns[i]);
            }
        }
        //Sets the collapsed States for a certain GridEXRow
        private void setCollapseState(bool collapsed)
        {

            // Records the state of the grid's current row, not of a row from the event arguments;
            // a missing, null or non-integer "GUID" cell is silently ignored.
            if (!formatingGrid)
            {
                try
                {
                    int GUID = (int)GridEX.CurrentRow.Cells["GUID"].Value;
                    if (CollapseStates.ContainsKey(GUID))
                    {
                        CollapseStates[GUID] = collapsed;
                    }
                    else
                    {
                        CollapseStates.Add(GUID, collapsed);
                    }
                }
                catch
                {
                }
            }

        }
        //Expands/Collapses rowGroups according to the CollapseStates Dictionary
        private void SetRowsToCollapsedStates()
        {
            // Setting the flag before touching rows keeps the Expanded changes below from being
            // written back into CollapseStates through the expand and collapse handlers.
            formatingGrid = true;
            GridEX.SuspendLayout();

            try
            {
                for (int i = 0; i < GridEX.RowCount; i++)
                {
                    GridEXRow row = GridEX.GetRow(i);

                    if (row.RowType == RowType.Record)
                    {
                        // Only root-table records are handled; child rows and group headers keep
                        // whatever state the grid gives them.
                        if (row.Table == GridEX.RootTable)
                        {
                            bool collapsed = false;
                            try
                            {
                                int GUID = (int)row.Cells["GUID"].Value;
                                // TryGetValue leaves collapsed false for unknown keys, so with
                                // CollapseStates {7:true} the row with GUID 7 is collapsed and a
                                // row with GUID 8 is expanded.
                                CollapseStates.TryGetValue(GUID, out collapsed);
                                if (collapsed)
                                {
                                    row.Expanded = false;
                                }
                                else
                                {
                                    row.Expanded = true;
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
            finally
            {
                // Runs in finally so the layout is resumed and recording turned back on even if a
                // row access throws.
                GridEX.ResumeLayout();
                formatingGrid = false;
            }
        }

        #region EventHandler
        private void GridEX_SelectionChanged(object sender, EventArgs e)
        {
            OnCurrentItemChanged(EventArgs.Empty);
        }

        private void commandManager_CommandClick(object sender, CommandEventArgs e)
        {
           
            // Toolbar and menu entries share keys with the manager's commands, so a click from
            // either place lands in the same case.
            switch (e.Command.Key)
            {
                case "cmdSortAscending":
                    OnSortAscendingCommand();
                    break;
                case "cmdSortDescending":
                    OnSortDescendingCommand();
                    break;
                case "cmdGroupByBox":
                    OnGroupByBoxCommand();
                    break;
                case "cmdRemoveThisColumn":
                    OnRemoveThisColumnCommand();
                    break;
                case "cmdFieldChooser":
                    OnFieldChooserCommand();
                    break;
                case "cmdFilter":
                    OnFilterCommand();
                    break;
                case "cmdBestFit":
                    // The alignment and best-fit cases act on mContextMenuColumn directly, so they
                    // depend on being reached from the header menu while that column is set.
                    mContextMenuColumn.AutoSize();
                    break;
                case "cmdAlignLeft":
                    mContextMenuColumn.TextAlignment = TextAlignment.Near;
                    break;
                case "cmdAlignRight":
                    mContextMenuColumn.TextAlignment = TextAlignment.Far;
                    break;
                case "cmdAlignCenter":
                    mContextMenuColumn.TextAlignment = TextAlignment.Center;
                    break;
                case "cmdExcelExport":
                    OnExcelExport();
                    break;
                default:
                    break;
            }
        }

        private void GridEX_MouseUp(object sender, MouseEventArgs e)
        {
            GridEXColumn col;

            if (e.Button == MouseButtons.Right)
            {
                // Only a right-click over a column header opens the header menu; clicks elsewhere
                // or over an unresolved column do nothing.
                if (GridEX.HitTest(e.X, e.Y) == GridArea.ColumnHeader)
                {
                    col = GridEX.ColumnFromPoint(e.X, e.Y);
                    if (col != null)
                    {
                        ShowHeaderMenu(col);
                    }
                }
            }
        }

        
        private void OnSortAscendingCommand()
        {
            // A grouped column changes its group's order; otherwise an existing sort key is
            // flipped, and otherwise all sort keys are replaced by this one column, since
            // AutomaticSort is off in the grid.
            if (mContextMenuColumn.Group != null)
            {
                mContextMenuColumn.Group.SortOrder = Janus.Windows.GridEX.SortOrder.Ascending;
            }
            else if (mContextMenuColumn.SortKey != null)
            {
                mContextMenuColumn.SortKey.SortOrder = Janus.Windows.GridEX.SortOrder.Ascending;
            }
            else
            {
                mContextMenuColumn.Table.SortKeys.Clear();
                mContextMenuColumn.Table.SortKeys.Add(new GridEXSortKey(mContextMenuColumn, Janus.Windows.GridEX.SortOrder.Ascending));
            }
        }

        private void OnSortDescendingCommand()
        {
            // Mirrors OnSortAscendingCommand with descending order, following the same group, sort
            // key, new key precedence.
            if (mContextMenuColumn.Group != null)
            {
                mContextMenuColumn.Group.SortOrder = Janus.Windows.GridEX.SortOrder.Descending;
            }
            else if (mContextMenuColumn.SortKey != null)
            {
                mContextMenuColumn.SortKey.SortOrder = Janus.Windows.GridEX.SortOrder.Descending;
            }
            else
            {
                mContextMenuColumn.Table.SortKeys.Clear();
                mContextMenuColumn.Table.SortKeys.Add(new GridEXSortKey(mContextMenuColumn, Janus.Windows.GridEX.SortOrder.Descending));
            }
        }

        private void OnGroupByThisFieldCommand()
        {
            if (mContextMenuColumn.Group == null)
            {
                mContextMenuColumn.Table.Groups.Add(new GridEXGroup(mContextMenuColumn));
            }
            else
            {
                mContextMenuColumn.Table.Groups.Remove(mContextMenuColumn.Group);
            }
        }

        private void OnGroupByBoxCommand()
        {
            //Switches between Hierarchical Mode and Ungrouped
            GridEX.GroupByBoxVisible = !GridEX.GroupByBoxVisible;
            ToggleHierarchicalMode();

        }
        private void ToggleHierarchicalMode()
        {
            //Switches between Hierarchical Mode and Ungrouped
            if (GridEX.GroupByBoxVisible)
            {
                // While grouped, expansion changes come from grouping rather than the user, so
                // recording stays off until the box is hidden again.
                formatingGrid = true;
                GridEX.RootTable.HierarchicalMode = HierarchicalMode.Parent;
            }
            else
            {
                
                // Groups must be cleared before switching to ungrouped mode, and the stored states
                // are then reapplied to the restored flat rows.
                GridEX.RootTable.Groups.Clear();
                GridEX.RootTable.HierarchicalMode = HierarchicalMode.Ungrouped;
                formatingGrid = false;
                SetRowsToCollapsedStates();
            }
        }
       


        private void OnRemoveThisColumnCommand()
        {
            // The column is only hidden, so the field chooser can show it again.
            mContextMenuColumn.Visible = false;
        }

        /// <summary>
        /// Chooser opened by OnFieldChooserCommand; set back to null when the grid reports it
        /// closed.
        /// </summary>
        private GridEXFieldChooser fieldChooser;

        private void OnFieldChooserCommand()
        {
            if (GridEX.IsFieldChooserVisible())
            {
                GridEX.HideFieldChooser();
            }
            else
            {
                CultureInfo currentlyUsedCulture = Thread.CurrentThread.CurrentCulture;
                // Caption text comes from the resources for the current thread culture; the
                // chooser is owned by the form that contains this view.
                ResourceManager updateVariablesResourceManager = new ResourceManager("Siemens.Automation.PMC.Powerconfig.Base.PconfGridEXView", Assembly.GetExecutingAssembly());
                string caption = updateVariablesResourceManager.GetString("FieldChooser.Caption.Text", currentlyUsedCulture);
                fieldChooser = this.GridEX.ShowFieldChooser(this.FindForm(), caption);

                SetFieldChooserSize();
               
            }
        }


        private void SetFieldChooserSize()
        {
            int newWidth = 0;
            int curWidth = 0;

            foreach (GridEXColumn col in GridEX.RootTable.Columns)
            {
                // Width is the widest column caption in the chooser's font plus 43 pixels, for
                // example captions of 80 and 120 pixels give 163; the height is kept.
                newWidth = System.Windows.Forms.TextRenderer.MeasureText(col.Caption, this.fieldChooser.Font).Width;
                if (newWidth > curWidth)
                {
                    curWidth = newWidth;
                }
            }
            this.fieldChooser.Size = new Size(curWidth + 43, this.fieldChooser.Size.Height);
        }

        private void OnFilterCommand()
        {
            if (cmdFilter.IsChecked)
            {
                // An empty condition is created on first use so the editor has something to edit;
                // hiding the editor later keeps the condition.
                if (FilterEditor1.FilterCondition == null)
                {
                    GridEXFilterCondition filterCondition = new GridEXFilterCondition();
                    FilterEditor1.FilterCondition = filterCondition;
                }
                FilterEditor1.Visible = true;
            }
            else
            {
                FilterEditor1.Visible = false;
            }
        }

        private void OnExcelExport()
        {
            CultureInfo currentlyUsedCulture = Thread.CurrentThread.CurrentCulture;
            // Texts for the file filter and the messages are read from a different resource base
            // name than the field chooser caption.
            ResourceManager updateVariablesResourceManager = new ResourceManager("Siemens.Automation.PMC.Client.Base.Gui.Workbench.GridEXView", Assembly.GetExecutingAssembly());
            SaveFileDialog saveFile = new SaveFileDialog();
            string excelfilter = updateVariablesResourceManager.GetString("FileSaveFilter.Text", currentlyUsedCulture);
            saveFile.Filter = excelfilter;

            if (saveFile.ShowDialog() == DialogResult.OK)
            {
                FileStream objFS = null;
                try
                {
                    // FileMode.Create overwrites an existing file; any failure in opening or
                    // exporting shows the exception text instead of the success message.
                    objFS = new FileStream(saveFile.FileName, FileMode.Create);
                    gridEXExporter.Export(objFS);
                    string msgExcelExportSuccessful = updateVariablesResourceManager.GetString("msgExcelExport.Text", currentlyUsedCulture);
                    string msgExcelExportSuccessfulCaption = updateVariablesResourceManager.GetString("msgExcelExportCaption.Text", currentlyUsedCulture);
                    System.Windows.Forms.MessageBox.Show(msgExcelExportSuccessful, msgExcelExportSuccessfulCaption);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
                finally
                {
                    if (objFS != null)
                    {
                        // Disposed in finally so the file is closed whether export succeeded or
                        // threw.
                        objFS.Dispose();
                    }
                }
            }
        }


        private void GridEX_DoubleClick(object sender, EventArgs e)
        {
            GridArea gridArea = GridEX.HitTest();
            // Double-clicks on cells, the filter bar or the group-by box start editing; button
            // areas, empty space and all other areas do nothing.
            switch (gridArea)
            {
                case GridArea.ButtonArea:
                case GridArea.None:
                    break;
                case GridArea.Cell:
                case GridArea.FilterBar:
                case GridArea.GroupByBoxArea:
                    this.Edit();
                    break;

            }
        }
        private void GridEXView_Load(object sender, EventArgs e)
        {
            // Subscribing here and in the two handlers below keeps the filter editor background
            // matching the group-by box after theme or system color changes.
            this.FilterEditor1.VisualStyleManager.ColorSchemeChanged += new ColorSchemeChangedEventHandler(VisualStyleManager_ColorSchemeChanged);
            FilterEditor1.BackColor = this.GridEX.GroupByBoxFormatStyle.BackColor;
        }

        void GridEXView_SystemColorsChanged(object sender, EventArgs e)
        {
            FilterEditor1.BackColor = this.GridEX.GroupByBoxFormatStyle.BackColor;
        }

        void  VisualStyleManager_ColorSchemeChanged(object sender, ColorSchemeChangedEventArgs e)
        {
            FilterEditor1.BackColor = this.GridEX.GroupByBoxFormatStyle.BackColor;
        }
        /// <summary>
        /// Empty hook that derived views override to check or change a cell value before it is
        /// stored.
        /// </summary>
        protected virtual void GridEX_UpdatingCell(object sender, UpdatingCellEventArgs e)
        {

        }

        private void GridEX_FieldChooserClosed(object sender, EventArgs e)
        {
            // Unchecks the toggle so the next click opens the chooser again instead of trying to
            // hide it.
            this.cmdFieldChooser.Checked = Janus.Windows.UI.InheritableBoolean.False;
            fieldChooser = null;
        }
       
        /// <summary>
        /// Empty hook that derived views override to control cell editing.
        /// </summary>
        protected virtual void GridEX_EditingCell(object sender, EditingCellEventArgs e)
        {

        }
        /// <summary>
        /// Empty hook that derived views override to style rows as they are formatted.
        /// </summary>
        protected virtual void GridEX_FormattingRow(object sender, RowLoadEventArgs e)
        {

        }
        #endregion

        private void GridEX_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete is swallowed only in selection-only edit mode on a drop-down list column, so
            // it cannot clear that cell; the && stops evaluation once an earlier test fails.
            if (e.KeyCode == Keys.Delete && GridEX.EditMode == Janus.Windows.GridEX.EditMode.SelectionOnly && GridEX.CurrentColumn.EditType == EditType.DropDownList)
            {
                e.Handled = true;
            }
        }

        private void FilterEditor1_FilterConditionChanged(object sender, EventArgs e)
        {
            // Clearing the filter returns the grid to flat rows and restores remembered states,
            // while an active filter switches the root table to parent mode.
            if (FilterEditor1.FilterCondition == null)
            {
                GridEX.RootTable.HierarchicalMode = HierarchicalMode.Ungrouped;
                SetRowsToCollapsedStates();
            }
            else
            {
                GridEX.RootTable.HierarchicalMode = HierarchicalMode.Parent;
            }
        }

        private void GridEX_ExpandingRow(object sender, RowActionCancelEventArgs e)
        {
            // Expanding and collapsing by the user are recorded as false and true;
            // setCollapseState skips them while formatingGrid is set.
            this.setCollapseState(false);
        }

        private void GridEX_CollapsingRow(object sender, RowActionCancelEventArgs e)
        {

            this.setCollapseState(true);


        }

        private void cmbCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CategoryChangedEvent != null)
            {
                // Passes the localized text, not a category key, and may leave the chooser too
                // narrow, so it is resized when open.
                CategoryChangedEvent.Invoke(this, this.CurLocalizedCategory);
            }

            if (GridEX.IsFieldChooserVisible())
            {
                SetFieldChooserSize();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            if (this.Close != null)
            {
                // Forwards the button as sender; nothing happens if no one has subscribed.
                this.Close(sender, e);
            }
        }

        private void GridEX_ColumnVisibleChanged(object sender, ColumnActionEventArgs e)
        {
            if (this.ColumnVisibleChanged != null)
            {
                // Forwards the grid's own sender and arguments unchanged to subscribers of this
                // view.
                this.ColumnVisibleChanged(sender, e);
            }
        }

        private void GridEX_ColumnMoved(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            if (this.ColumnMoved != null)
            {

                this.ColumnMoved(sender, e);
            }
        }
    }
}
