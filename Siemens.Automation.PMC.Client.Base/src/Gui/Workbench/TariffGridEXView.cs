/*
 * Shows tariffs in a Janus GridEX bound to a DataTable built in the constructor, with one column
 * per tariff field plus a TheObject column that carries the domain object of each row. The
 * constructor builds and binds the table, clears sorting and passes Tariff.RepeatEnum to
 * EnumTypeList for the Occurence column. MediumList supplies the medium drop-down. When a row's
 * Unit cell is edited, the unit drop-down is rebuilt from that row's medium, and committing a
 * Medium change resets the agreement's unit. The grid layout is saved to and loaded from a
 * TariffGrid.gxl file below a caller-given directory, and a folder view change clears cached value
 * lists.
 */
#region Using directives

using System.Collections.Generic;
using System;
using System.Timers;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using log4net;
using System.Reflection;

using Siemens.Automation.PMC.Base.Math;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Datatypes;

using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;

using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;
using Janus.Windows.UI.StatusBar;
using Janus.Windows.UI;

using Siemens.Automation.PMC.Client.Base.Gui.Common;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Base.DOM.CostCenters;



#endregion

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    /// <summary>
    /// Extends GridEXView by overriding its cell-editing hooks, folder-view change, layout
    /// persistence and Dispose; gridDataTable and the toolbar and command fields come from the base
    /// class.
    /// </summary>
    public class TariffGridEXView : GridEXView
    {
        /// <summary>
        /// Shared class logger, used here only to record layout save and load failures as warnings.
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region Constructor and Dispose 
        //======================================================================               
        //                     Constructor and Dispose
        //======================================================================

        #region Layout File name
        /// <summary>
        /// private member to hold result of Layout File Name
        /// </summary>
        private const string cGridLayoutFileName = "\\Simatic Powercontrol\\TariffGrid.gxl";
        #endregion
        /// <summary>
        /// Holds designer-created components, released in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Displays the View 
        /// </summary>
        public TariffGridEXView()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Initialise the DataTable
            createDataTable();
            // Set grid properties
            SetGridSettings();

            //clear sort keys.
            GridEX.RootTable.SortKeys.Clear();
            // With sort keys cleared and automatic sorting off, the grid is not re-sorted by a
            // column on its own.
            GridEX.AutomaticSort = false;

            // List the enum repeat values
            this.EnumTypeList(typeof(Tariff.RepeatEnum), "Occurence");
        }
        //======================================================================
        /// <summary>
        /// Create a data table that represents the GridEX Data
        /// </summary>
        /// <returns></returns>
        private DataTable createDataTable()
        {
            // create data table
            gridDataTable = new DataTable("Tariff");

            // add collumns	
            gridDataTable.Columns.Add("Guid", typeof(int));
            gridDataTable.Columns.Add("ParentID", typeof(int));
            gridDataTable.Columns.Add("Name", typeof(string));

            gridDataTable.Columns.Add("Description", typeof(string));
            // Medium and Unit cells hold the domain objects themselves; their drop-downs pair each
            // object with its Name as display text.
            gridDataTable.Columns.Add("Medium", typeof(Medium));
            gridDataTable.Columns.Add("Unit", typeof(Unit));
            gridDataTable.Columns.Add("Validity", typeof(string));

            gridDataTable.Columns.Add("ValidFrom", typeof(DateTime));
            gridDataTable.Columns.Add("ValidTo", typeof(DateTime));
            gridDataTable.Columns.Add("CostPerUnit", typeof(double));
            gridDataTable.Columns.Add("StartDateTime", typeof(DateTime));
            gridDataTable.Columns.Add("HasEndDateTime", typeof(bool));
            gridDataTable.Columns.Add("EndDateTime", typeof(DateTime));
            gridDataTable.Columns.Add("Occurence", typeof(string));
            gridDataTable.Columns.Add("RepeatIntervalStartTime", typeof(DateTime));
            gridDataTable.Columns.Add("RepeatIntervalEndTime", typeof(DateTime));

            gridDataTable.Columns.Add("SpecialTariff", typeof(bool));
            gridDataTable.Columns.Add("Monday", typeof(bool));
            gridDataTable.Columns.Add("Tuesday", typeof(bool));
            gridDataTable.Columns.Add("Wednesday", typeof(bool));
            gridDataTable.Columns.Add("Thursday", typeof(bool));
            gridDataTable.Columns.Add("Friday", typeof(bool));
            gridDataTable.Columns.Add("Saturday", typeof(bool));
            gridDataTable.Columns.Add("Sunday", typeof(bool));
            // Carries the domain object behind the row; GridEX_UpdatingCell reads it to reach the
            // SupplierAgreement.
            gridDataTable.Columns.Add("TheObject", typeof(object));
            // set Guid as Primary Key
            DataColumn[] PrimaryKeys = new DataColumn[1];
            // Guid is the primary key, so adding a row whose Guid already exists throws a
            // ConstraintException, and Rows.Find can locate rows by Guid.
            PrimaryKeys[0] = gridDataTable.Columns["Guid"];
            gridDataTable.PrimaryKey = PrimaryKeys;
            // The table is also kept in gridDataTable, so the constructor can ignore this return
            // value; SetGridSettings binds that field.
            return gridDataTable;
        }
        //======================================================================
        /// <summary>
        /// Sets the default properties of the Tariff GridEX Table
        /// </summary>
        private void SetGridSettings()
        {
            // Clearing DataSource before assigning makes the grid drop any previous binding before
            // gridDataTable is bound.
            this.GridEX.DataSource = null;
            this.GridEX.DataSource = this.gridDataTable;

            // set the visual style
            this.GridEX.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;

            // draw the hierarchie lines
            this.GridEX.TreeLines = true;

            // keep selected lines in a color, even if not focused
            this.GridEX.HideSelection = HideSelection.HighlightInactive;
            // Self-referencing mode shows rows of the single table as a tree, and single selection
            // allows one selected tariff row at a time.
            this.GridEX.RootTable.HierarchicalMode = HierarchicalMode.SelfReferencing;
            this.GridEX.SelectionMode = Janus.Windows.GridEX.SelectionMode.SingleSelection;
        }
        //======================================================================
        /// <summary>
        /// Update the GridEX Layout
        /// </summary>
        private void UpdateLayout()
        {
            // Without a current layout nothing is cleared or updated.
            if (this.GridEX.CurrentLayout != null)
            {
                foreach (GridEXTable table in this.GridEX.Tables)
                {
                    // remove cached valuelists of all columns
                    foreach (GridEXColumn column in table.Columns)
                    {
                        // Empties the value list of every column that has one, across all tables,
                        // before the layout update below.
                        if (column.HasValueList)
                        {
                            column.ValueList.Clear();
                        }
                    }
                }

                // Update Current Layout to consider modified ValueList properties
                this.GridEX.CurrentLayout.Update();
            }
        }
        //======================================================================
        /// <summary>
        /// Update the Layout if a new View is activated
        /// </summary>
        protected override void OnFolderViewChanged()
        {
            // Each folder view change clears the cached value lists and updates the current
            // layout.
            UpdateLayout();
        }
        #endregion

        #region Layout Persistence
        //======================================================================			
        //				    Layout Persistence methods
        //======================================================================
        /// <summary>
        /// saves the GEX Layout in Folder given by current view, including all filterlisting and grouping options
        /// </summary>
        public override void SaveSettings(string layoutDir)
        {
            // layoutDir is created if missing, then the constant suffix is appended to its full
            // path, e.g. C:\Layouts gives C:\Layouts\Simatic Powercontrol\TariffGrid.gxl.
            DirectoryInfo dirInfo = new DirectoryInfo(layoutDir);

            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }
            string filename = dirInfo.FullName + cGridLayoutFileName;
            FileInfo fileInfo = new FileInfo(filename);
            try
            {
                // Creates the Simatic Powercontrol subfolder, which the existence check above does
                // not cover; FileMode.Create overwrites an existing layout file.
                fileInfo.Directory.Create();
                using (FileStream grxFile = new FileStream(filename, FileMode.Create))
                {
                    this.GridEX.SaveLayoutFile(grxFile);
                }
            }
            catch (Exception e)
            {
                // Failures inside the try are logged as a warning and not rethrown; an error from
                // creating layoutDir itself above is outside the try and propagates.
                logger.Warn(e.Message.ToString());
            }
        }
        //======================================================================
        /// <summary>
        /// loads the GEX Layout in Folder given by current view, including all filterlisting and grouping options
        /// </summary>
        public override void LoadSettings(string layoutDir)
        {
            // The path is built from layoutDir as given, not its full path, and a missing file
            // leaves the current layout untouched.
            string grxFileName = layoutDir + cGridLayoutFileName;
            FileInfo fileInfo = new FileInfo(grxFileName);
            if (fileInfo.Exists)
            {
                try
                {
                    using (FileStream grxFile = new FileStream(grxFileName, FileMode.Open))
                    {
                        this.GridEX.LoadLayoutFile(grxFile);
                    }
                }
                catch (Exception e)
                {
                    // A file that cannot be opened or loaded is logged as a warning and not
                    // rethrown.
                    logger.Warn(e.Message.ToString());
                }
            }
        }
        #endregion

        #region List properties
        //======================================================================
        /// <summary>
        /// show all Mediums as a Dropdownlist in the Medium column.
        /// </summary>
        public IDictionary<int, Medium> MediumList
        {
            set
            {
                // generate an array of Mediums
                GridEXValueListItemCollection mediumlist = new GridEXValueListItemCollection();
                mediumlist.Clear();
                // Each medium becomes the item value, with its Name as display text; the
                // dictionary keys are not used.
                foreach (Medium wu in value.Values)
                {
                    mediumlist.Add(wu, wu.Name);
                }

                // put this list in the gridEX  
                GridEXColumn mediumColumn = this.GridEX.RootTable.Columns["Medium"];
                // If the grid has no Medium column, the list just built is discarded.
                if (mediumColumn != null)
                {
                    mediumColumn.HasValueList = true;
                    mediumColumn.EditType = EditType.DropDownList;
                    // Comparison and grouping use the displayed name, since the cell values are
                    // Medium objects.
                    mediumColumn.CompareTarget = ColumnCompareTarget.Text;
                    mediumColumn.EditValueList = mediumlist;
                    mediumColumn.DefaultGroupInterval = GroupInterval.Text;
                }
            }
        }
        #endregion

        #region Events
        //======================================================================			
        //									Events
        //======================================================================

        /// <summary>
        /// Gets called before the cell is updated
        /// </summary>
        protected override void GridEX_UpdatingCell(object sender, UpdatingCellEventArgs e)
        {
            // Base handling runs first; if it cancels the update, the unit reset below is skipped.
            base.GridEX_UpdatingCell(sender, e);
            if (!e.Cancel)
            {
                if (e.Column.Key == "Medium")
                {
                    GridEX gx = ((GridEX)sender);

                    // A medium change makes the chosen unit invalid, so the row's
                    // SupplierAgreement gets a NullWorkUnit; rows whose TheObject is not a
                    // SupplierAgreement are left alone, and the Unit cell itself is not changed
                    // here.
                    SupplierAgreement o = gx.CurrentRow.Cells["TheObject"].Value as SupplierAgreement;
                    if (o != null)
                    {
                        o.Unit = new NullWorkUnit();
                    }
                }
            }
        }
        //======================================================================		

        /// <summary>
        /// gets called before the cell is being edited
        /// </summary>
        protected override void GridEX_EditingCell(object sender, EditingCellEventArgs e)
        {
            base.GridEX_EditingCell(sender, e);

            // The unit drop-down is rebuilt each time a Unit cell enters edit mode, because the
            // allowed units depend on the Medium in the same row; a medium with two work units
            // offers exactly those two.
            if (e.Column.Key == "Unit")
            {
                GridEXValueListItemCollection workUnitList = new GridEXValueListItemCollection();
                GridEX gx = ((GridEX)sender);
                Medium m = gx.CurrentRow.Cells["Medium"].Value as Medium;
                // With no medium in the row, the column keeps whatever unit list it had before.
                if (m != null)
                {
                    foreach (Unit wu in m.GetWorkUnits())
                    {
                        workUnitList.Add(wu, wu.Name);
                    }
                    if (workUnitList != null)
                    {
                        GridEXColumn unitColumn = this.GridEX.RootTable.Columns["Unit"];
                        if (unitColumn != null)
                        {
                            unitColumn.HasValueList = true;
                            unitColumn.EditType = EditType.DropDownList;
                            // Unlike the Medium column, units compare by value rather than by
                            // display text.
                            unitColumn.CompareTarget = ColumnCompareTarget.Value;
                            unitColumn.EditValueList = workUnitList;
                        }
                    }
                }
            }
            else if (e.Column.Key == "Occurence")
            {
                // For editing, the stored Occurence value is replaced by its localized text from
                // PropertyDictionary; empty (DBNull) cells are left as they are.
                if (e.Value != DBNull.Value)
                {
                    e.Value = (string)PropertyDictionary.getLocalizedValue(typeof(Tariff.RepeatEnum), e.Value);
                }
            }
        }
        //======================================================================		

        //======================================================================		
        #endregion
        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, then the base class
            // releases its own resources.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion


        #region Generated Code
        /// <summary>
        /// Die frühere UI Designer-Methode. Modifizieren Sie 
        /// diese Methode nicht im Codeeditor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TariffGridEXView));
            Janus.Windows.GridEX.GridEXLayout GridEX_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout GridEX_Layout_0 = new Janus.Windows.GridEX.GridEXLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridEX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // GridEX
            // 
            this.GridEX.AllowChildTableGroups = true;
            this.GridEX.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GridEX.BorderStyle = Janus.Windows.GridEX.BorderStyle.Dotted;
            resources.ApplyResources(this.GridEX, "GridEX");
            resources.ApplyResources(GridEX_DesignTimeLayout, "GridEX_DesignTimeLayout");
            this.GridEX.DesignTimeLayout = GridEX_DesignTimeLayout;
            this.GridEX.GroupByBoxVisible = false;
            GridEX_Layout_0.Key = "Elements";
            resources.ApplyResources(GridEX_Layout_0, "GridEX_Layout_0");
            GridEX_Layout_0.Tag = "";
            this.GridEX.Layouts.AddRange(new Janus.Windows.GridEX.GridEXLayout[] {
            GridEX_Layout_0});
            this.GridEX.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.GridEX_EditingCell);
            // 
            // TopRebar1
            // 
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            // 
            // uiCommandManager
            // 
            this.uiCommandManager.EditContextMenu.SetUseJanusEditMenu(this.GridEX, true);
            this.uiCommandManager.ImageList = null;
            // 
            // uiToolBar
            // 
            this.uiToolBar.ImageList = this.imgToolbar;
            resources.ApplyResources(this.uiToolBar, "uiToolBar");
            // 
            // FilterEditor1
            // 
            this.FilterEditor1.AllowFilterByFieldValue = true;
            this.FilterEditor1.MinSize = new System.Drawing.Size(226, 43);
            resources.ApplyResources(this.FilterEditor1, "FilterEditor1");
            // 
            // cmdFilter
            // 
            this.cmdFilter.Checked = Janus.Windows.UI.InheritableBoolean.False;
            // 
            // imgToolbar
            // 
            resources.ApplyResources(this.imgToolbar, "imgToolbar");
            this.imgToolbar.Images.SetKeyName(0, "Grid_FieldGroup.bmp");
            this.imgToolbar.Images.SetKeyName(1, "Grid_BoxGroup.bmp");
            this.imgToolbar.Images.SetKeyName(2, "Grid_FieldChooser.bmp");
            this.imgToolbar.Images.SetKeyName(3, "Grid_AlignLeft.bmp");
            this.imgToolbar.Images.SetKeyName(4, "Grid_AlignMiddle.bmp");
            this.imgToolbar.Images.SetKeyName(5, "Grid_AlignRight.bmp");
            this.imgToolbar.Images.SetKeyName(6, "Properties_AlphabeticalAscending.bmp");
            this.imgToolbar.Images.SetKeyName(7, "Properties_AlphabeticalDescending.bmp");
            this.imgToolbar.Images.SetKeyName(8, "Filter.bmp");
            this.imgToolbar.Images.SetKeyName(9, "Excel_Export.bmp");
            this.imgToolbar.Images.SetKeyName(10, "Licenses.bmp");
            // 
            // TariffGridEXView
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "TariffGridEXView";
            ((System.ComponentModel.ISupportInitialize)(this.GridEX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiToolBar)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
