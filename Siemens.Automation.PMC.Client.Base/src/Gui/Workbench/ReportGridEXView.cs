/*
 * Shows report data in a grid. It builds a ReportData table whose rows are linked by ParentID and
 * keyed by Guid, and binds that table to the grid in grouped hierarchical mode with automatic
 * sorting off. The grid layout is saved to and loaded from a file below a given layout directory,
 * and failures are only logged. createDataTable assigns gridDataTable, and SetGridSettings then
 * binds it as DataSource, so the constructor must call them in that order.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    using Janus.Windows.GridEX;
    using log4net;
    using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Reflection;

    public class ReportGridEXView : GridEXView
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReportGridEXView));
            GridEXLayout layout = new GridEXLayout();
            GridEXLayout layout2 = new GridEXLayout();
            this.GridEX.BeginInit();
            this.TopRebar1.BeginInit();
            this.TopRebar1.SuspendLayout();
            this.cmHeader.BeginInit();
            this.uiCommandManager.BeginInit();
            this.uiToolBar.BeginInit();
            base.SuspendLayout();
            this.GridEX.AllowChildTableGroups = true;
            this.GridEX.AllowRemoveColumns = InheritableBoolean.True;
            this.GridEX.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
            resources.ApplyResources(this.GridEX, "GridEX");
            resources.ApplyResources(layout, "GridEX_DesignTimeLayout");
            this.GridEX.DesignTimeLayout = layout;
            this.GridEX.GroupByBoxVisible = false;
            layout2.Key = "Elements";
            resources.ApplyResources(layout2, "GridEX_Layout_0");
            layout2.Tag = "";
            this.GridEX.Layouts.AddRange(new GridEXLayout[] { layout2 });
            this.GridEX.FormattingRow += new RowLoadEventHandler(this.GridEX_FormattingRow);
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.uiCommandManager.EditContextMenu.SetUseJanusEditMenu(this.GridEX, true);
            resources.ApplyResources(this.uiToolBar, "uiToolBar");
            this.FilterEditor1.AllowFilterByFieldValue = true;
            this.FilterEditor1.MinSize = new System.Drawing.Size(0xfc, 0x2b);
            resources.ApplyResources(this.FilterEditor1, "FilterEditor1");
            this.cmdFilter.Checked = Janus.Windows.UI.InheritableBoolean.False;
            this.imgToolbar.ImageStream = (System.Windows.Forms.ImageListStreamer) resources.GetObject("imgToolbar.ImageStream");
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
            base.Name = "ReportGridEXView";
            this.GridEX.EndInit();
            this.TopRebar1.EndInit();
            this.TopRebar1.ResumeLayout(false);
            this.cmHeader.EndInit();
            this.uiCommandManager.EndInit();
            this.uiToolBar.EndInit();
            base.ResumeLayout(false);
        }

        public ReportGridEXView()
        {
            this.InitializeComponent();
            this.createDataTable();
            this.SetGridSettings();
            // Sort keys are cleared and automatic sorting is switched off so the grid does not
            // reorder rows by column.
            this.GridEX.RootTable.SortKeys.Clear();
            this.GridEX.AutomaticSort = false;
        }

        private DataTable createDataTable()
        {
            this.gridDataTable = new DataTable("ReportData");
            this.gridDataTable.Columns.Add("ParentID", typeof(int));
            this.gridDataTable.Columns.Add("Guid", typeof(int));
            this.gridDataTable.Columns.Add("Name", typeof(string));
            this.gridDataTable.Columns.Add("Activate", typeof(bool));
            this.gridDataTable.Columns.Add("TriggerType", typeof(string));
            this.gridDataTable.Columns.Add("Description", typeof(string));
            this.gridDataTable.Columns.Add("TheObject", typeof(object));
            // Guid is the primary key: adding a second row with an existing Guid throws
            // ConstraintException, and Rows.Find looks rows up by this column.
            this.gridDataTable.PrimaryKey = new DataColumn[] { this.gridDataTable.Columns["Guid"] };
            return this.gridDataTable;
        }

        private void SetGridSettings()
        {
            this.GridEX.DataSource = null;
            this.GridEX.DataSource = this.gridDataTable;
            this.GridEX.VisualStyle = VisualStyle.Office2003;
            this.GridEX.TreeLines = true;
            this.GridEX.HideSelection = HideSelection.WithoutFocus;
            this.GridEX.RootTable.HierarchicalMode = HierarchicalMode.Group;
            this.GridEX.SelectionMode = SelectionMode.MultipleSelection;
        }

        /// <summary>
        /// Clears the value lists of every column in all grid tables, then updates the current
        /// layout. Does nothing when there is no current layout.
        /// </summary>
        private void UpdateLayout()
        {
            if (this.GridEX.CurrentLayout != null)
            {
                foreach (GridEXTable table in this.GridEX.Tables)
                {
                    foreach (GridEXColumn column in table.Columns)
                    {
                        if (column.HasValueList)
                        {
                            column.ValueList.Clear();
                        }
                    }
                }
                this.GridEX.CurrentLayout.Update();
            }
        }

        protected override void OnFolderViewChanged()
        {
            this.UpdateLayout();
        }

        /// <summary>
        /// The layout directory and its "Simatic Powercontrol" subfolder are created if missing;
        /// if writing fails only a warning is logged.
        /// </summary>
        public override void SaveSettings(string layoutDir)
        {
            DirectoryInfo info = new DirectoryInfo(layoutDir);
            if (!info.Exists)
            {
                info.Create();
            }
            string filename = info.FullName + @"\Simatic Powercontrol\ReportGrid.gxl";
            FileInfo info2 = new FileInfo(filename);
            try
            {
                info2.Directory.Create();
                // FileMode.Create overwrites an existing layout file. The stream is closed even
                // if SaveLayoutFile throws.
                using (FileStream stream = new FileStream(filename, FileMode.Create))
                {
                    this.GridEX.SaveLayoutFile(stream);
                    stream.Close();
                }
            }
            catch (Exception exception)
            {
                logger.Warn(exception.Message.ToString());
            }
        }

        /// <summary>
        /// Reads the same relative path that SaveSettings writes. A missing file leaves the layout
        /// unchanged, and read errors are only logged as warnings.
        /// </summary>
        public override void LoadSettings(string layoutDir)
        {
            string filename = layoutDir + @"\Simatic Powercontrol\ReportGrid.gxl";
            FileInfo info = new FileInfo(filename);
            if (info.Exists)
            {
                try
                {
                    using (FileStream stream = new FileStream(filename, FileMode.Open))
                    {
                        this.GridEX.LoadLayoutFile(stream);
                        stream.Close();
                    }
                }
                catch (Exception exception)
                {
                    logger.Warn(exception.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Each string becomes both the value and the text of an item on the CategoryType column,
        /// which is made non-editable and is compared and grouped by its value list. A non-string
        /// item in the collection makes the foreach throw InvalidCastException.
        /// </summary>
        public ICollection CategoryTypeList {
            set
            {
                ICollection categoryTypeLList = value;
                GridEXValueListItemCollection valueList = new GridEXValueListItemCollection();
                valueList.Clear();
                foreach (String categoryType in categoryTypeLList)
                {
                    valueList.Add(categoryType, categoryType);
                }
                GridEXColumn CategoryType = this.GridEX.RootTable.Columns["CategoryType"];
                CategoryType.HasValueList = true;
                CategoryType.EditType = EditType.NoEdit;
                CategoryType.CompareTarget = ColumnCompareTarget.ValueList;
                CategoryType.EditValueList = valueList;
                CategoryType.DefaultGroupInterval = GroupInterval.Value;
            }
        }

        /// <summary>
        /// Left empty, so this view applies no per-row formatting.
        /// </summary>
        protected override void GridEX_FormattingRow(object sender, RowLoadEventArgs e)
        {
        }

        public static readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private IContainer components;
        private const string cGridLayoutFileName = "\\Simatic Powercontrol\\ReportGrid.gxl";
    }
}
