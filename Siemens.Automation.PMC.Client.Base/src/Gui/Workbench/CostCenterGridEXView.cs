/*
 * Shows cost-center records in a Janus GridEX grid bound to a DataTable, and stores the grid's
 * layout on disk. The constructor builds the table, binds it to the grid, turns off automatic
 * sorting and registers the time-frame enum for conversion. The MediumList setter turns a
 * dictionary of media into a drop-down list on the Medium column. UpdateLayout empties those lists
 * when the folder view changes. SaveSettings and LoadSettings write and read the layout file under
 * a given directory, and log any failure only as a warning.
 */
using Janus.Windows.GridEX;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    /// <summary>
    /// Summary description for CostCenterGridEXView.
    /// </summary>
    public class CostCenterGridEXView : GridEXView
    {
        /// <summary>
        /// One static logger, named after the declaring type, shared by all instances.
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The leading backslash lets the constant be appended straight onto a directory path that
        /// has no trailing separator.
        /// </summary>
        private const string cGridLayoutFileName = "\\Simatic Powercontrol\\CostCenterGrid.gxl";

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Constructors
        /// <summary>
        /// Defaultkonstruktor
        /// </summary>
        public CostCenterGridEXView()
            : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // createDataTable stores the new table in gridDataTable itself, so its return value is
            // ignored. It must run before SetGridSettings, which binds that field.
            createDataTable();
            SetGridSettings();

            // With no sort keys and automatic sorting off, rows appear in the order they sit in
            // the data table.
            GridEX.RootTable.SortKeys.Clear();
            GridEX.AutomaticSort = false;

            // list all types that are to be converted
            EnumTypeList(typeof(Siemens.Automation.PMC.Base.DOM.CostCenters.Costcenter.FixedCostsTimeFrameEnum), "FixedCostsTimeFrame");
		}
        #endregion Constructors

        #region Datatable
        private DataTable createDataTable()
        {
            gridDataTable = new DataTable("CCData");
            // Guid becomes the primary key below, so adding a row with a duplicate or null Guid
            // fails.
            gridDataTable.Columns.Add("Guid", typeof(int));
            gridDataTable.Columns.Add("ParentID", typeof(int));
            gridDataTable.Columns.Add("Name", typeof(string));
            gridDataTable.Columns.Add("Description", typeof(string));
            gridDataTable.Columns.Add("Medium", typeof(Siemens.Automation.PMC.Base.DOM.Common.Entities.Medium));
            gridDataTable.Columns.Add("Unit", typeof(Unit));

            gridDataTable.Columns.Add("ValidFrom", typeof(System.DateTime));
            gridDataTable.Columns.Add("ValidTo", typeof(System.DateTime));
            gridDataTable.Columns.Add("FixedCosts", typeof(System.Double));
            gridDataTable.Columns.Add("FixedCostsTimeFrame", typeof(string));
            gridDataTable.Columns.Add("TotalFixedCosts", typeof(double));

            // Holds the domain object behind the row, typed only as object.
            gridDataTable.Columns.Add("TheObject", typeof(object));

            DataColumn[] dcKey = new DataColumn[1];
            dcKey[0] = gridDataTable.Columns["Guid"];
            gridDataTable.PrimaryKey = dcKey;

            return gridDataTable;
        }

        private void SetGridSettings()
        {
            // Clearing DataSource first makes the grid drop any earlier binding before it attaches
            // the new table.
            GridEX.DataSource = null;
            GridEX.DataSource = gridDataTable;
            GridEX.VisualStyle = VisualStyle.Office2003;
            GridEX.TreeLines = true;
            GridEX.HideSelection = HideSelection.Highlight;
            GridEX.RootTable.HierarchicalMode = HierarchicalMode.Parent;
            GridEX.SelectionMode = Janus.Windows.GridEX.SelectionMode.SingleSelection;
        }
        #endregion Datatable

        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Contained components are released only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region  ComponentDesigner

        /// <summary>
        /// interne Steuerelement, intern verwendet
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CostCenterGridEXView));
            Janus.Windows.GridEX.GridEXLayout CurrentObject = new Janus.Windows.GridEX.GridEXLayout();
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
            this.GridEX.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            resources.ApplyResources(this.GridEX, "GridEX");
            resources.ApplyResources(CurrentObject, "GridEX_DesignTimeLayout");
            this.GridEX.DesignTimeLayout = CurrentObject;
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
            this.uiToolBar.ImageList = imgToolbar;
            resources.ApplyResources(this.uiToolBar, "uiToolBar");
            // 
            // FilterEditor1
            // 
            this.FilterEditor1.AllowFilterByFieldValue = true;
            this.FilterEditor1.MinSize = new System.Drawing.Size(16, 43);
            resources.ApplyResources(this.FilterEditor1, "FilterEditor1");
            // 
            // cmdFilter
            // 
            this.cmdFilter.Checked = Janus.Windows.UI.InheritableBoolean.True;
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
            // CostCenterGridEXView
            // 
            this.Name = "CostCenterGridEXView";
            ((System.ComponentModel.ISupportInitialize)(this.GridEX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiToolBar)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion ComponentDesigner

        /// <summary>
        /// Write-only. Each Medium becomes both the stored value and, through its Name, the text
        /// shown, so the value matches the Medium-typed column. A null dictionary throws when its
        /// Values are read. If the root table has no Medium column, the list is built and then
        /// discarded.
        /// </summary>
        public IDictionary<int, Medium> MediumList
        {
            set
            {
                GridEXValueListItemCollection myList = new GridEXValueListItemCollection();
                myList.Clear();
                foreach (Medium medium in value.Values)
                {
                    myList.Add(medium, medium.Name);
                }
                GridEXColumn medCol = GridEX.RootTable.Columns["Medium"];
                if (medCol != null)
                {
                    medCol.HasValueList = true;
                    medCol.EditType = EditType.DropDownList;
                    medCol.CompareTarget = ColumnCompareTarget.Value;
                    medCol.EditValueList = myList;
                    medCol.DefaultGroupInterval = GroupInterval.Text;
                }

            }
        }

        /// <summary>
        /// Runs only when a current layout exists. It empties the value list of every column in
        /// every table, including the Medium list, so MediumList must be set again afterwards.
        /// </summary>
        void UpdateLayout()
        {
            if (GridEX.CurrentLayout != null)
            {
                foreach (Janus.Windows.GridEX.GridEXTable gridTable in GridEX.Tables)
                {
                    foreach (Janus.Windows.GridEX.GridEXColumn column in gridTable.Columns)
                    {
                        if (column.HasValueList) column.ValueList.Clear();
                    }
                }
                GridEX.CurrentLayout.Update();
            }
        }

        protected override void OnFolderViewChanged()
        {
            UpdateLayout();
        }

        public override void SaveSettings(string layoutDir)
        {
            DirectoryInfo dir = new DirectoryInfo(layoutDir);
            if (!dir.Exists)
            {
                // This runs outside the try block, so a failure to create the directory propagates
                // to the caller.
                dir.Create();
            }
            // The file name constant starts with a subfolder, so this path points one level below
            // the layout directory; the layout directory is created above and the subfolder below.
            String fullFileName = dir.FullName + cGridLayoutFileName;
            FileInfo detailsFile = new FileInfo(fullFileName);

            try
            {
                detailsFile.Directory.Create();
                // FileMode.Create overwrites any earlier layout file.
                using (FileStream fs = new FileStream(fullFileName, FileMode.Create))
                {
                    GridEX.SaveLayoutFile(fs);
                }
            }
            catch (Exception ex)
            {
                // A failure to create the folder or write the file is only logged, and the layout
                // stays unsaved.
                logger.Warn(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Unlike SaveSettings, this joins the raw layoutDir string without resolving it. Example:
        /// "C:\Data" becomes "C:\Data\Simatic Powercontrol\CostCenterGrid.gxl".
        /// </summary>
        public override void LoadSettings(string layoutDir)
        {
            // Get file name
            String fullFileName = layoutDir + cGridLayoutFileName;
            FileInfo detailsFile = new FileInfo(fullFileName);

            // If there is no file, nothing is loaded and the grid keeps its current layout.
            if (detailsFile.Exists)
            {
                try
                {
                    using (FileStream fs = new FileStream(fullFileName, FileMode.Open))
                    {
                        GridEX.LoadLayoutFile(fs);
                    }
                }
                catch (Exception ex)
                {
                    // An unreadable or corrupt layout file is logged, and the grid keeps whatever
                    // layout it had.
                    logger.Warn(ex.Message.ToString());
                }
            }
        }

        protected override void GridEX_EditingCell(object sender, EditingCellEventArgs e)
        {
            base.GridEX_EditingCell(sender, e);

            // The base handler runs first. Only non-null values in the string-typed time-frame
            // column are replaced with their localized enum text. DBNull is left alone because
            // there is nothing to translate.
            if (e.Column.Key == "FixedCostsTimeFrame" && e.Value != DBNull.Value)
            {
                e.Value = (string)PropertyDictionary.getLocalizedValue(typeof(Siemens.Automation.PMC.Base.DOM.CostCenters.Costcenter.FixedCostsTimeFrameEnum), e.Value);
            }
        }
    }
}
