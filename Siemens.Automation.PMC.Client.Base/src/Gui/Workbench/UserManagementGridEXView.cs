/*
 * Shows user-management data in a GridEX grid bound to a DataTable of user fields and boolean
 * permission or role flags, keyed on an integer Guid column. The constructor must build the table
 * before SetGridSettings binds it, and then it turns sorting off. SaveSettings and LoadSettings
 * persist the layout to a .gxl file below a directory the caller gives, and failures are only
 * logged. When the folder view changes, column value lists are cleared and the layout is updated.
 * The base view checks a cell edit first and EditingCell subscribers check it next; either can
 * cancel it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.IO;

using Janus.Windows.GridEX;
using Janus.Windows.UI.CommandBars;
using log4net;


using Siemens.Automation.PMC.Base.DOM.Common;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    public class UserManagementGridEXView : GridEXView
    {
        /// <summary>
        /// A single logger for the class, named after the declaring type, receives the warnings
        /// from failed layout loads and saves.
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger
           (MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// A handler returns true to cancel the edit; its result is written to
        /// EditingCellEventArgs.Cancel.
        /// </summary>
        public delegate bool EditingCelldHandler(object sender, EventArgs e);
        public event EditingCelldHandler EditingCell;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// file name of the grid layout file for the user management grid
        /// </summary>
        private const string cGridLayoutFileName = "\\Simatic Powercontrol\\UserManagementGrid.gxl";

        public UserManagementGridEXView()
        {
            InitializeComponent();

            // Must run before SetGridSettings, which binds the grid to the table this call fills.
            this.createDataTable();

            SetGridSettings();

            // disabling sort			
            GridEX.RootTable.SortKeys.Clear();
            GridEX.AutomaticSort = false;
        }
        #region Create Data Table
        /// <summary>
        /// Puts a fresh table into the gridDataTable field and also returns it. Guid is the primary
        /// key, so adding a second row with the same Guid throws a ConstraintException, and
        /// Rows.Find looks rows up by Guid. TheObject holds an arbitrary object beside the string
        /// Object column.
        /// </summary>
        private DataTable createDataTable()
        {         
            gridDataTable = new DataTable("UserManagementData");

            gridDataTable.Columns.Add("Guid", typeof(int));
            gridDataTable.Columns.Add("Name", typeof(string));
            gridDataTable.Columns.Add("ID", typeof(int));
            gridDataTable.Columns.Add("Password", typeof(string));
            gridDataTable.Columns.Add("RealName", typeof(string));
            gridDataTable.Columns.Add("Description", typeof(string));
            gridDataTable.Columns.Add("Fieldmonitoring", typeof(bool));
            gridDataTable.Columns.Add("MessageAcknowledgement", typeof(bool));
            gridDataTable.Columns.Add("EnterValues", typeof(bool));
            gridDataTable.Columns.Add("TeleSwitching", typeof(bool));
            gridDataTable.Columns.Add("EnterValuesManually", typeof(bool));
            gridDataTable.Columns.Add("CounterChange", typeof(bool));
            gridDataTable.Columns.Add("TriggerReportsManually", typeof(bool));
            gridDataTable.Columns.Add("DatabaseWizard", typeof(bool));
            gridDataTable.Columns.Add("UserManagement", typeof(bool));
            gridDataTable.Columns.Add("Administrator", typeof(bool));
            gridDataTable.Columns.Add("Technologist", typeof(bool));
            gridDataTable.Columns.Add("Operator", typeof(bool));
            gridDataTable.Columns.Add("Observer", typeof(bool));
            gridDataTable.Columns.Add("DataSupplier", typeof(bool));
            gridDataTable.Columns.Add("TheObject", typeof(object));
            gridDataTable.Columns.Add("Object",typeof(string));
            gridDataTable.Columns.Add("ProjectAccess", typeof(bool));
            gridDataTable.Columns.Add("Commissioner", typeof(bool));
            gridDataTable.Columns.Add("ClientOnlineView", typeof(bool));

            DataColumn[] keys = new DataColumn[1];
            keys[0] = gridDataTable.Columns["Guid"];
            gridDataTable.PrimaryKey = keys;

            return gridDataTable;
        }

        #endregion

        #region Set Grid settings
        private void SetGridSettings()
        {

            // Clearing DataSource first makes the assignment below a change even when the same
            // table was already bound.
            GridEX.DataSource = null;
            GridEX.DataSource = gridDataTable;

            GridEX.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            GridEX.TreeLines = true;
            GridEX.HideSelection = HideSelection.Highlight;
            GridEX.RootTable.HierarchicalMode = HierarchicalMode.SingleCell;
            GridEX.SelectionMode = Janus.Windows.GridEX.SelectionMode.SingleSelection;
        }
        #endregion

        /// <summary>
        /// Does nothing while the grid has no current layout.
        /// </summary>
        private void UpdateLayout()
        {
            if (GridEX.CurrentLayout != null)
            {
                // Janus' way to reset the layout:
                // Clearing the valuelist in each column
                // and calling Update.

                // Otherwise we will get memory leaks
                foreach (GridEXTable table in GridEX.Tables)
                {
                    foreach (GridEXColumn column in table.Columns)
                    {
                        if (column.HasValueList)
                        {
                            column.ValueList.Clear();
                        }
                    }
                }
                GridEX.CurrentLayout.Update();
            }
        }

        /// <summary>
        /// Every folder-view change resets the column value lists through UpdateLayout.
        /// </summary>
        protected override void OnFolderViewChanged()
        {
            UpdateLayout();
        }



        /// <summary>
        /// Save grid layout to the disc
        /// </summary>
        /// <param name="layoutDir">the layout directory to save the layout in</param>
        public override void SaveSettings(string layoutDir)
        {
            // Creates layoutDir if it is missing; FullName makes a relative path absolute before
            // the file name is appended.
            System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(layoutDir);

            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }

            // The constant starts with a backslash and holds a subfolder, so a layoutDir of
            // C:\Layouts gives C:\Layouts\<subfolder>\UserManagementGrid.gxl; the Directory.Create
            // call below creates that subfolder.
            string fileName = dirInfo.FullName + cGridLayoutFileName;
            System.IO.FileInfo alarmGridLayoutFile = new System.IO.FileInfo(fileName);
            alarmGridLayoutFile.Directory.Create();

            System.IO.FileStream layoutFileStream = null;

            try
            {
                // FileMode.Create overwrites an existing layout file. Closing again in finally is
                // harmless, because a FileStream may be closed more than once.
                layoutFileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Create);

                // If saving throws, the exception is only logged and the stream is closed in the
                // finally block.
                GridEX.SaveLayoutFile(layoutFileStream);

                layoutFileStream.Close();
            }
            catch (Exception e)
            {
                logger.Warn(e.Message.ToString());
            }
            finally
            {
                if (layoutFileStream != null)
                {
                    layoutFileStream.Close();
                }
            }

            layoutFileStream = null;
        }

        /// <summary>
        /// load grid layout from the disc
        /// </summary>
        /// <param name="layoutDir">the layout directory to load the layout from</param>
        override public void LoadSettings(string layoutDir)
        {
            // Unlike SaveSettings, this uses layoutDir as given, without FullName. A missing file
            // is skipped without a message and the grid keeps its current layout.
            string fileName = layoutDir + cGridLayoutFileName;

            System.IO.FileInfo alarmGridLayoutFile = new System.IO.FileInfo(fileName);

            System.IO.FileStream layoutFileStream = null;

            if (alarmGridLayoutFile.Exists)
            {
                try
                {
                    layoutFileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open);

                    GridEX.LoadLayoutFile(layoutFileStream);

                    layoutFileStream.Close();
                }
                catch (Exception e)
                {
                    logger.Warn(e.Message.ToString());
                }
                finally
                {
                    if (layoutFileStream != null)
                    {
                        layoutFileStream.Close();
                    }
                }

                layoutFileStream = null;
            }
        }

        /// <summary>
        /// Write-only: turns the CategoryType column into a combo whose choices are the given
        /// strings. Each item must be a string, or the foreach cast throws InvalidCastException,
        /// and an empty collection gives a combo with no choices. Value and text are the same
        /// string, and comparison and grouping use the text.
        /// </summary>
        public ICollection CategoryTypeList
        {
            set
            {
                ICollection values = value;

                GridEXValueListItemCollection gridexList = new Janus.Windows.GridEX.GridEXValueListItemCollection();
                gridexList.Clear();

                foreach (string s in values)
                {
                    gridexList.Add(s, s);
                }
                // Assign the new list to the category type column 

                GridEXColumn column = GridEX.RootTable.Columns["CategoryType"];
                column.HasValueList = true;
                column.EditType = EditType.Combo;
                column.CompareTarget = ColumnCompareTarget.Text;
                column.EditValueList = gridexList;
                column.DefaultGroupInterval = GroupInterval.Text;                                 
                }
        }

        /// <summary>
        /// The base handler runs first, and subscribers are asked only if it did not cancel. With
        /// several subscribers the multicast call returns the last one's result, which alone
        /// decides Cancel; with no subscribers the base decision stands.
        /// </summary>
        protected override void GridEX_EditingCell(object sender, EditingCellEventArgs e)
        {
            base.GridEX_EditingCell(sender, e);

            if (!e.Cancel)
            {
                if (EditingCell != null)
                {
                    e.Cancel = EditingCell(sender, e);
                }
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Disposes the designer container only on explicit disposal, then calls the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserManagementGridEXView));
            Janus.Windows.GridEX.GridEXLayout GridEX_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout GridEX_Layout_0 = new Janus.Windows.GridEX.GridEXLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridEX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            ((System.Windows.Forms.Control)(this.TopRebar1)).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // GridEX
            // 
            this.GridEX.AllowChildTableGroups = true;
            this.GridEX.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GridEX.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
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
            this.imgToolbar.Images.SetKeyName(0, "");
            this.imgToolbar.Images.SetKeyName(1, "");
            this.imgToolbar.Images.SetKeyName(2, "");
            this.imgToolbar.Images.SetKeyName(3, "");
            this.imgToolbar.Images.SetKeyName(4, "");
            this.imgToolbar.Images.SetKeyName(5, "");
            this.imgToolbar.Images.SetKeyName(6, "");
            this.imgToolbar.Images.SetKeyName(7, "");
            this.imgToolbar.Images.SetKeyName(8, "");
            this.imgToolbar.Images.SetKeyName(9, "");
            this.imgToolbar.Images.SetKeyName(10, "");
            // 
            // UserManagementGridEXView
            // 
            this.Name = "UserManagementGridEXView";
            ((System.ComponentModel.ISupportInitialize)(this.GridEX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            ((System.Windows.Forms.Control)(this.TopRebar1)).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiToolBar)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

    }   
}
