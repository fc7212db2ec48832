/*
 * Shows messages in a grid bound to a DataTable whose integer Guid column is the primary key, with
 * the grid set to self-referencing hierarchy mode. The constructor builds the table, binds it to
 * the inherited GridEX and turns off automatic sorting. SaveSettings and LoadSettings write and
 * read the grid layout as a file under a given directory; failures are logged as warnings and not
 * rethrown. Setting CategoryTypeList gives the MessageCategory column a combo value list, and a
 * folder view change clears every column value list and redraws the layout.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using Janus.Windows.GridEX;
using Janus.Windows.UI.CommandBars;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Messages;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    /// <summary>
    /// Summary description for MessageGridEXView.
    /// </summary>
    public class MessageGridEXView : GridEXView
    {
        //Important: Search string is contained, e.g."Workbench.cGridLayoutFileName" so dont rename its name!
        private const string cGridLayoutFileName = @"\Simatic Powercontrol\MessageGrid.gxl";

        /// <summary>
        /// Shared by all instances; SaveSettings and LoadSettings write their caught exception
        /// messages here.
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private IContainer components;
        private UICommand cmdExcelExport1;

        public MessageGridEXView()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            IsMessageGridView = true;

            // createDataTable must run first: SetGridSettings binds the inherited gridDataTable
            // field, so with the order swapped the grid would bind to that field's earlier value
            // instead of the new table.
            createDataTable();
            SetGridSettings();

            //Abzuschalten, da es zu Problemen kommt, wenn umsortiert wird mit aktiven Filtereinstellungen.
            GridEX.RootTable.SortKeys.Clear();
            GridEX.AutomaticSort = false;
        }

        /// <summary>
        /// Stores the new table in the inherited gridDataTable field as well as returning it; the
        /// constructor relies on the field and ignores the return value.
        /// </summary>
        private DataTable createDataTable()
        {
            gridDataTable = new DataTable("ProjectData");
            gridDataTable.Columns.Add("Guid", typeof (int));
            gridDataTable.Columns.Add("ParentID", typeof (int));
            gridDataTable.Columns.Add("Object", typeof (string));
            gridDataTable.Columns.Add("Acknowledgement", typeof (bool));
            gridDataTable.Columns.Add("State", typeof (bool));
            gridDataTable.Columns.Add("Text.EN", typeof (string));
            gridDataTable.Columns.Add("DefaultText.EN", typeof (string));
            gridDataTable.Columns.Add("Text.DE", typeof (string));
            gridDataTable.Columns.Add("DefaultText.DE", typeof (string));
            gridDataTable.Columns.Add("Active", typeof (bool));
            gridDataTable.Columns.Add("MessageCategory", typeof (MessageCategory));
            gridDataTable.Columns.Add("TheObject", typeof (object)); //TheObject never needs to be shown
            // Adding a second row with an existing Guid throws, because Guid is the table's
            // primary key.
            gridDataTable.PrimaryKey = new[] {gridDataTable.Columns["Guid"]};
            return gridDataTable;
        }

        private void SetGridSettings()
        {
            // Clearing the source first means the table is bound afresh even if the same table
            // object was assigned before.
            base.GridEX.DataSource = null;
            base.GridEX.DataSource = gridDataTable;
            base.GridEX.VisualStyle = VisualStyle.Office2003;
            base.GridEX.TreeLines = true;
            base.GridEX.HideSelection = HideSelection.Highlight;
            base.GridEX.RootTable.HierarchicalMode = HierarchicalMode.SelfReferencing;
            base.GridEX.SelectionMode = SelectionMode.SingleSelection;
        }

        /// <summary>
        /// This function clears all value list of the grid columns.
        /// It can occur, that some valuelists for some columns do not exist in a new folder
        /// and therefore have to be removed. This function removes them.
        /// </summary>
        private void UpdateLayout()
        {
            //Clear valuelists out of other folders -> could not be available any more.
            if (null != GridEX.CurrentLayout)
            {
                // Walks every table of the grid, not only the root table, so child-level value
                // lists are cleared too.
                foreach (GridEXTable layoutTable in GridEX.Tables)
                {
                    foreach (GridEXColumn layoutColumn in layoutTable.Columns)
                    {
                        if (layoutColumn.HasValueList)
                        {
                            ((layoutColumn.ValueList)).Clear();
                        }
                    }
                }
                //Tell the columns to get re-drawn and this gets the new valuelist.
                GridEX.CurrentLayout.Update();
            }
        }

        /// <summary>
        /// A folder view change only clears value lists; rows and the bound table are left as they
        /// are.
        /// </summary>
        protected override void OnFolderViewChanged()
        {
            UpdateLayout();
        }

        public override void SaveSettings(String layoutDir)
        {
            DirectoryInfo dir = new DirectoryInfo(layoutDir);
            if (!dir.Exists)
            {
                dir.Create();
            }

            // The layout file name starts with a backslash, so it is appended directly to the
            // directory path; a layoutDir ending in a backslash yields a doubled separator. The
            // subdirectory in the name is created before the file is opened.
            String path = dir.FullName + cGridLayoutFileName;
            var file = new FileInfo(path);

            // f starts as null so the finally block closes only a stream that was actually opened;
            // if the FileStream constructor throws, there is nothing to close.
            FileStream f = null;
            try
            {
                file.Directory.Create();
                // FileMode.Create truncates any existing layout file, so a failing SaveLayoutFile
                // can leave it empty or partly written.
                f = new FileStream(path, FileMode.Create);
                GridEX.SaveLayoutFile(f);
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message.ToString());
            }
            finally
            {
                if (f != null)
                {
                    f.Close();
                }
            }
            // The stream is closed on every path; if SaveLayoutFile throws, the warning is logged.
            f = null;
        }

        public override void LoadSettings(String layoutDir)
        {
            // The path is built by plain concatenation and no directory is created; if the file
            // does not exist, nothing is loaded and the current layout stays in effect.
            String path = layoutDir + cGridLayoutFileName;
            var file = new FileInfo(path);

            if (file.Exists)
            {
                FileStream f = null;
                try
                {
                    // The file can disappear between the Exists check and this open; the resulting
                    // exception is caught and logged like any load failure.
                    f = new FileStream(path, FileMode.Open);
                    GridEX.LoadLayoutFile(f);
                }
                catch (Exception ex)
                {
                    logger.Warn(ex.Message.ToString());
                }
                finally
                {
                    if (f != null)
                    {
                        f.Close();
                    }
                }
                f = null;
            }
        }

        /// <summary>
        /// Hide.
        /// </summary>
        public MessageCategories CategoryTypeList
        {
            // Each configured category becomes one list item with the category object as value and
            // its Name as shown text; two configured categories give two combo entries. If the
            // grid has no MessageCategory column, the built list is discarded.
            set
            {
                var categories = value.ConfiguredMessageCategories;
                var vlist = new GridEXValueListItemCollection();
                foreach (MessageCategory c in categories.Values)
                {
                    vlist.Add(c, c.Name);
                }
                var column = base.GridEX.RootTable.Columns["MessageCategory"];
                if (null != column)
                {
                    column.HasValueList = true;
                    column.EditType = EditType.Combo;
                    // Sorting and filtering then compare the shown category names rather than the
                    // category objects.
                    column.CompareTarget = ColumnCompareTarget.Text;
                    column.EditValueList = vlist;
                    column.DefaultGroupInterval = GroupInterval.Text;
                }
            }
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode zur Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose call, not from a finalizer; the
            // base class always disposes afterwards.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Configures the inherited grid, toolbar, filter editor and image list from resources, and
        /// adds the Excel export command to the toolbar; the BeginInit and EndInit calls bracket
        /// the property settings so the controls apply them together.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MessageGridEXView));
            GridEXLayout GridEX_DesignTimeLayout = new GridEXLayout();
            GridEXLayout GridEX_Layout_0 = new GridEXLayout();
            this.cmdExcelExport1 = new Janus.Windows.UI.CommandBars.UICommand("cmdExcelExport");
            ((ISupportInitialize)(this.GridEX)).BeginInit();
            ((ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            ((ISupportInitialize)(this.cmHeader)).BeginInit();
            ((ISupportInitialize)(this.uiCommandManager)).BeginInit();
            ((ISupportInitialize)(this.uiToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // GridEX
            // 
            this.GridEX.AllowChildTableGroups = true;
            this.GridEX.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GridEX.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;

            resources.ApplyResources(this.GridEX, "GridEX");
            resources.ApplyResources(GridEX_DesignTimeLayout, "GridEX_DesignTimeLayout");
            this.GridEX.DesignTimeLayout = GridEX_DesignTimeLayout;
            this.GridEX.GroupByBoxVisible = false;
            GridEX_Layout_0.Key = "Elements";
            resources.ApplyResources(GridEX_Layout_0, "GridEX_Layout_0");
            GridEX_Layout_0.Tag = "";
            this.GridEX.Layouts.AddRange(new GridEXLayout[] {
            GridEX_Layout_0});
            // 
            // TopRebar1
            // 
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            // 
            // uiCommandManager
            // 
            this.uiCommandManager.EditContextMenu.SetUseJanusEditMenu(this.GridEX, true);
            // 
            // uiToolBar
            // 
            this.uiToolBar.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdExcelExport1});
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
            this.cmdFilter.Checked = Janus.Windows.UI.InheritableBoolean.False;
            // 
            // imgToolbar
            // 
            this.imgToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgToolbar.ImageStream")));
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
            // 
            // cmdExcelExport
            // 
            this.cmdExcelExport.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.ImageOnly;
            resources.ApplyResources(this.cmdExcelExport, "cmdExcelExport");
            // 
            // cmdExcelExport1
            // 
            this.cmdExcelExport1.Key = "cmdExcelExport";
            this.cmdExcelExport1.Name = "cmdExcelExport1";
            // 
            // MessageGridEXView
            // 
            this.Name = "MessageGridEXView";
            ((ISupportInitialize)(this.GridEX)).EndInit();
            ((ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            ((ISupportInitialize)(this.cmHeader)).EndInit();
            ((ISupportInitialize)(this.uiCommandManager)).EndInit();
            ((ISupportInitialize)(this.uiToolBar)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
