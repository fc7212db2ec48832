/*
 * Shows message categories in a Janus GridEX bound to a DataTable that the constructor builds,
 * with multiple selection and tree lines. Cells holding a Color are painted in that colour, with
 * black or white text picked for contrast. The grid layout is saved to and loaded from a fixed
 * file under a caller-given directory, and failures are only logged. Cell edits pass through the
 * base handler first and then through an optional EditingCell event, which can cancel them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Janus.Windows.GridEX;


namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    public partial class MsgCategoryGridEXView : GridEXView
    {
        /// <summary>
        /// Used to log warnings when the layout file cannot be saved or loaded.
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Starts with a backslash because it is appended directly to a directory path with no
        /// separator, and it includes a subfolder that SaveSettings creates.
        /// </summary>
        private const string cGridLayoutFileName = @"\Simatic Powercontrol\MsgCateogryGrid.gxl";

        /// <summary>
        /// InitializeComponent must run first so GridEX exists, and createDataTable must come
        /// before SetGridSettings because that method binds the table it fills in; its return value
        /// is not needed here.
        /// </summary>
        public MsgCategoryGridEXView() : base()
        {
            this.InitializeComponent();

            this.createDataTable();
            this.SetGridSettings();
            // With sort keys cleared and automatic sort off, rows keep the order in which they
            // were added to the table.
            this.GridEX.RootTable.SortKeys.Clear();
            this.GridEX.AutomaticSort = false;
        }

        /// <summary>
        /// Fills the gridDataTable field with 17 columns; the six Color columns are what
        /// GridEX_FormattingRow turns into cell colours.
        /// </summary>
        private DataTable createDataTable()
        {
            this.gridDataTable = new System.Data.DataTable("ProjectData");

            this.gridDataTable.Columns.Add("Guid", typeof(int));
            this.gridDataTable.Columns.Add("ParentID", typeof(int));
            this.gridDataTable.Columns.Add("Object", typeof(string));
            this.gridDataTable.Columns.Add("Name", typeof(string));
            this.gridDataTable.Columns.Add("Type", typeof(string));
            this.gridDataTable.Columns.Add("CameInAcknowledgementRequired", typeof(bool));
            this.gridDataTable.Columns.Add("FlashingOn", typeof(bool));
            this.gridDataTable.Columns.Add("Significance", typeof(int));
            this.gridDataTable.Columns.Add("SingleAcknowledgementRequired", typeof(bool));
            this.gridDataTable.Columns.Add("WentOut.ColorForeground", typeof(Color));
            this.gridDataTable.Columns.Add("WentOut.ColorBackground", typeof(Color));
            this.gridDataTable.Columns.Add("Acknowledged.ColorForeground", typeof(Color));
            this.gridDataTable.Columns.Add("Acknowledged.ColorBackground", typeof(Color));
            this.gridDataTable.Columns.Add("CameIn.ColorForeground", typeof(Color));
            this.gridDataTable.Columns.Add("CameIn.ColorBackground", typeof(Color));
            this.gridDataTable.Columns.Add("WithoutWentOut", typeof(bool));
            this.gridDataTable.Columns.Add("TheObject", typeof(Object));
            
            // With Guid as the key, adding a second row with the same Guid throws a
            // ConstraintException.
            this.gridDataTable.PrimaryKey = new DataColumn[] { this.gridDataTable.Columns["Guid"] };
            return this.gridDataTable;

        }

        private void SetGridSettings()
        {
            // Clearing the source first makes the grid rebind even if this same table was already
            // its source.
            this.GridEX.DataSource = null;
            this.GridEX.DataSource = this.gridDataTable;
            this.GridEX.VisualStyle = VisualStyle.OfficeXP;
            this.GridEX.TreeLines = true;
            this.GridEX.HideSelection = HideSelection.HighlightActive;
            this.GridEX.RootTable.HierarchicalMode = HierarchicalMode.OneParentChildCollection;
            this.GridEX.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;

        }

        /// <summary>
        /// Empties every column value list in all tables and then refreshes the current layout; it
        /// does nothing when no layout is active.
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
            };
        }

        protected override void OnFolderViewChanged()
        {
            this.UpdateLayout();
        }


        #region GridEX Templates

        /// <summary>
        /// Example: layoutDir "C:\L" gives "C:\L\Simatic Powercontrol\MsgCateogryGrid.gxl". An
        /// existing file is overwritten, and errors are logged as warnings instead of thrown.
        /// </summary>
        override public void SaveSettings(string layoutDir)
        {
            DirectoryInfo layoutDirObj = new DirectoryInfo(layoutDir);
            if (!layoutDirObj.Exists)
                layoutDirObj.Create();

            string fileName = layoutDirObj.FullName + MsgCategoryGridEXView.cGridLayoutFileName;
            FileInfo layoutFile = new FileInfo(fileName);

            FileStream fs = null;
            try
            {
                // The subfolder named in the constant may not exist yet, even when layoutDir does.
                layoutFile.Directory.Create();
                fs = new FileStream(fileName, FileMode.Create);
                this.GridEX.SaveLayoutFile(fs);
                fs.Close();
            }
            catch (Exception e)
            {
                if (fs != null)
                    fs.Close();
                logger.Warn(e.Message.ToString());
            }
            fs = null;
        }

        /// <summary>
        /// Unlike SaveSettings, this uses layoutDir exactly as given. A missing file is skipped
        /// without a message, and read errors are only logged.
        /// </summary>
        override public void LoadSettings(string layoutDir)
        {
            string layoutFileName = layoutDir + MsgCategoryGridEXView.cGridLayoutFileName;
            FileInfo cFile = new FileInfo(layoutFileName);

            FileStream layoutProvider = null;
            if (cFile.Exists)
            {
                try
                {
                    layoutProvider = new FileStream(layoutFileName, FileMode.Open);
                    this.GridEX.LoadLayoutFile(layoutProvider);
                    layoutProvider.Close();
                }
                catch (Exception e)
                {
                    if (layoutProvider != null)
                        layoutProvider.Close();
                    logger.Warn(e.Message.ToString());
                }
                layoutProvider = null;
            }
        }

        #endregion

        /// <summary>
        /// Write-only. Every item must be a string, because the foreach casts each one, and each
        /// string is used as both value and display text in a combo editor on the "CategoryType"
        /// column.
        /// </summary>
        public ICollection CategoryTypeList
        {
            set 
            {
                ICollection typeList = value;

                GridEXValueListItemCollection collection = new GridEXValueListItemCollection();
                collection.Clear();
                foreach (string str in typeList)
                {
                    collection.Add(str, str);
                }

                GridEXColumn gridExColumn = GridEX.RootTable.Columns["CategoryType"];
                gridExColumn.HasValueList = true;
                gridExColumn.EditType = EditType.Combo;
                gridExColumn.CompareTarget = ColumnCompareTarget.Display;
                gridExColumn.EditValueList = collection;
                gridExColumn.DefaultGroupInterval = GroupInterval.Value;
            }
        }
    
        /// <summary>
        /// Commits pending grid data before reading the cells, and only formats data rows, not
        /// group or header rows.
        /// </summary>
        protected override void GridEX_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
        {
            if (e.Row.RowType == RowType.Record)
            { 
                GridEX.UpdateData();
                
                foreach (GridEXCell c in e.Row.Cells)
                {
                    object o = c.Value;
                    if (o is Color)
                    {
                        GridEXFormatStyle formatStyle = new GridEXFormatStyle();
                        formatStyle.BackColor = (Color)o;
                        // The threshold is 638. White (765) and (255,255,200), which sums to 710,
                        // get black text, while yellow (255,255,0), which sums to 510, gets white
                        // text.
                        if ((formatStyle.BackColor.R + formatStyle.BackColor.G + formatStyle.BackColor.B) > (255 + 255 + 128))
                        {
                            formatStyle.ForeColor = Color.Black;
                        }
                        else
                        {
                            formatStyle.ForeColor = Color.White;
                        }
                        c.FormatStyle = formatStyle;
                    }
                }
            }
        
        }

        /// <summary>
        /// Subscribers return true to cancel the edit.
        /// </summary>
        public delegate bool EditingCelldHandler(object sender, EventArgs e);
        public event EditingCelldHandler EditingCell;

        /// <summary>
        /// Subscribers are asked only if the base handler did not already cancel. With several
        /// subscribers, the multicast call returns only the last one's result.
        /// </summary>
        protected override void GridEX_EditingCell(object sender, EditingCellEventArgs e)
        {
            base.GridEX_EditingCell(sender, e);
            if ((!e.Cancel) && (EditingCell != null))
            {
                e.Cancel = EditingCell(sender, e);
            }
        }

    }
}
