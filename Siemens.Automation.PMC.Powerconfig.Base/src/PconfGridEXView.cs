using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Janus.Windows.GridEX;
using Siemens.Automation.PMC.Client.Base.Gui;
using Siemens.Automation.PMC.Client.Base.Gui.Wrapper;
using log4net;
using System.Reflection;
using System.Data;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
	/// <summary>
	/// Represents the WinForm control based on 'Janus.Windows.GridEX'.
	/// </summary>
	public class PconfGridEXView : PconfBaseGridEXView
	{
		#region Private fields
		public static readonly ILog logger =
			LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


		/// <summary>
		/// The file name for the layout info.
		/// </summary>
		private const string cGridLayoutFileName = @"\SENTRON powerconfig\PconfGrid.gxl";

		/// <summary>
		/// Designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#endregion

		#region Constructors

		/// <summary>
		/// Initialize a new instance of the WinForm-Control
		/// </summary>
		public PconfGridEXView()
		{
			// Required for Designer support.
			InitializeComponent();
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Dispose the used resources.
		/// </summary>
		/// <param name="disposing">True to release both managed and unmanaged resources;
		/// <para>Falst to release only unmanaged resources.</para></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Component Designer generated code
        /// <summary>
        /// This method is required for Windows Form Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PconfGridEXView));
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
            this.GridEX.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            resources.ApplyResources(this.GridEX, "GridEX");
            this.GridEX.ColumnAutoResize = false;
            resources.ApplyResources(GridEX_DesignTimeLayout, "GridEX_DesignTimeLayout");
            this.GridEX.DesignTimeLayout = GridEX_DesignTimeLayout;
            this.GridEX.GroupByBoxVisible = false;
            GridEX_Layout_0.Key = "Elements";
            resources.ApplyResources(GridEX_Layout_0, "GridEX_Layout_0");
            GridEX_Layout_0.Tag = "";
            this.GridEX.Layouts.AddRange(new Janus.Windows.GridEX.GridEXLayout[] {
            GridEX_Layout_0});
            this.GridEX.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
            this.GridEX.SelectionChanged += new System.EventHandler(this.OnSelectionChanged);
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
            // cmdGroupByBox
            // 
            this.cmdGroupByBox.Checked = Janus.Windows.UI.InheritableBoolean.True;
            // 
            // uiToolBar
            // 
            this.uiToolBar.ImageList = this.imgToolbar;
            resources.ApplyResources(this.uiToolBar, "uiToolBar");
            // 
            // cmdGroupByBox2
            // 
            this.cmdGroupByBox2.Checked = Janus.Windows.UI.InheritableBoolean.False;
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
            this.imgToolbar.Images.SetKeyName(9, "");
            // 
            // lblCategories
            // 
            resources.ApplyResources(this.lblCategories, "lblCategories");
            // 
            // cmbCategories
            // 
            resources.ApplyResources(this.cmbCategories, "cmbCategories");
            // 
            // btnClose
            // 
            this.btnClose.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.btnClose, "btnClose");
            // 
            // FilterCondisions
            // 
            this.FilterCondisions = null;
            // 
            // PconfGridEXView
            // 
            this.Name = "PconfGridEXView";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.GridEX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            this.TopRebar1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiToolBar)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
		#endregion

		#region Private Data
		/// <summary>
		/// Event for the selection change.
		/// </summary>
		private System.EventHandler selectionChanged;

		/// <summary>
		/// Event for the update of a cell value.
		/// </summary>
		private GridExUpdatingCellHandler gridExUpdatingCell;

		/// <summary>
		/// Event for the begining of the edit process of a cell.
		/// </summary>
		private GridExEditingCellHandler gridExEditingCell;

		/// <summary>
		/// Event for the formatting of a row.
		/// </summary>
		private GridExFormatingRowHandler gridExFormattingRow;
		#endregion

		#region Public events
		/// <summary>
		/// Event for the selection change.
		/// </summary>
		public event System.EventHandler SelectionChanged
		{
			add
			{
				// Custom accessors store handlers in a private delegate so the overridden grid
				// handlers can invoke them directly.
				this.selectionChanged = (System.EventHandler)Delegate.Combine(this.selectionChanged, value);
			}
			remove
			{
				this.selectionChanged = (System.EventHandler)Delegate.Remove(this.selectionChanged, value);
			}
		}


		/// <summary>
		/// Event for the update of a cell value.
		/// </summary>
		public event GridExUpdatingCellHandler GridExUpdatingCell
		{
			add
			{
				this.gridExUpdatingCell = (GridExUpdatingCellHandler)Delegate.Combine(this.gridExUpdatingCell, value);
			}
			remove
			{
				this.gridExUpdatingCell = (GridExUpdatingCellHandler)Delegate.Remove(this.gridExUpdatingCell, value);
			}
		}


		/// <summary>
		/// Event for the begining of the edit process of a cell.
		/// </summary>
		public event GridExEditingCellHandler GridExEditingCell
		{
			add
			{
				this.gridExEditingCell = (GridExEditingCellHandler)Delegate.Combine(this.gridExEditingCell, value);
			}
			remove
			{
				this.gridExEditingCell = (GridExEditingCellHandler)Delegate.Remove(this.gridExEditingCell, value);
			}
		}


		/// <summary>
		/// Event for the formatting of a row cell.
		/// </summary>
		public event GridExFormatingRowHandler GridExFormattingRow
		{
			add
			{
				this.gridExFormattingRow = (GridExFormatingRowHandler)Delegate.Combine(this.gridExFormattingRow, value);
			}
			remove
			{
				this.gridExFormattingRow = (GridExFormatingRowHandler)Delegate.Remove(this.gridExFormattingRow, value);
			}
		}	
		#endregion

		#region Properties
		/// <summary>
		/// The pconf gridEx wrapper of this grid view.
		/// </summary>
		public GridEXWrapper Wrapper
		{
			get
			{
				return this.wrapper;
			}
			set
			{
				this.wrapper = value;
			}
		}

    public override System.Data.DataTable TableToShow
    {
      get
      {
        // The getter reads the wrapper's bound table, not GridEX.DataSource, so a table passed to
        // the setter is not what the getter returns; the getter throws NullReferenceException
        // while Wrapper is null.
        return this.wrapper.BoundTable;
      }
      set
      {
        // Assigning the data source rebinds the grid to the new table.
        this.GridEX.DataSource = value;
      }
    }
 		#endregion

		#region Protected/Private functions
    /// <summary>
    /// Configure the gridview.
    /// </summary>
    protected override void SetSettings()
    {
      // These settings run after the designer code, so SingleSelection here replaces the
      // MultipleSelection set in InitializeComponent.
      this.GridEX.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
      this.GridEX.TreeLines = true;
      this.GridEX.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
      // Only one row can be selected at a time, so SelectionChanged listeners see at most one
      // selected row.
      this.GridEX.SelectionMode = Janus.Windows.GridEX.SelectionMode.SingleSelection;
    }
		

		/// <summary>
		/// Automatic sizing of the GridEx columns.
		/// </summary>
		public void AutoSizeColumns()
		{
			GridEX.AutoSizeColumns();
		}

		/// <summary>
		/// Update the layout in the gridview
		/// </summary>
		private void UpdateLayout()
		{
			if(GridEX.CurrentLayout != null)
			{
				// Value lists are cleared in every table so that the layout update rebuilds them
				// rather than keeping entries from the previous folder.
				foreach(GridEXTable localTable in this.GridEX.Tables)
				{
					foreach(GridEXColumn localColumn in localTable.Columns)
					{
						if(localColumn.HasValueList)
						{
							localColumn.ValueList.Clear();
						}
					}
				}
			
				// Runs only when a current layout exists; with no layout, the value lists are left
				// untouched.
				this.GridEX.CurrentLayout.Update();
							
			}



		}
		#endregion

		#region Protected Methods
		#region Ereignisbehandler
		/// <summary>
		/// Update the layout.
		/// </summary>
		protected override void OnFolderViewChanged()
		{
			// A change of folder view can change the bound data, so the column value lists are
			// rebuilt here.
			UpdateLayout();
		}

		#endregion
		#endregion

		#region Public Methods
		#region Settings
		/// <summary>
		/// Save the layout settings in the location 'layoutDir'.
		/// </summary>
		/// <param name="layoutDir">The path to the layour directory.</param>
		public override void SaveSettings(string layoutDir)
		{

			System.IO.DirectoryInfo mDir = new System.IO.DirectoryInfo(layoutDir);
			if(!mDir.Exists)
			{
				// Only layoutDir itself is created here; the subfolder in the file name constant
				// is created before the stream is opened.
				mDir.Create();
			}

			// The file name constant begins with a backslash, so plain concatenation gives e.g.
			// "C:\Layouts" + "\SENTRON powerconfig\PconfGrid.gxl" with no separator doubled.
			String strSettingsFile = (mDir.FullName + cGridLayoutFileName);
			System.IO.FileInfo myFileInfoTemp = new System.IO.FileInfo(strSettingsFile);
		
		  System.IO.FileStream myLayoutFs = null;
			try
			{
				myFileInfoTemp.Directory.Create();
				// FileMode.Create overwrites an existing layout file, so each save fully replaces
				// the previous layout.
				myLayoutFs = new System.IO.FileStream(strSettingsFile,System.IO.FileMode.Create);
				GridEX.SaveLayoutFile(myLayoutFs);
				myLayoutFs.Close();
			}
			catch (System.Exception ex)
			{
				// Any failure while saving is logged as a warning and swallowed, so callers never
				// see a save error.
				logger.Warn(ex.Message.ToString());
			}

			myLayoutFs = null;
		}


		/// <summary>
		/// Load the layout settings in the location 'layoutDir'.
		/// </summary>
		/// <param name="layoutDir">The path to the layour directory.</param>
		public override void LoadSettings(string layoutDir)
		{

			System.IO.FileStream myLayoutFs = null;
			// Unlike SaveSettings, layoutDir is not normalised through DirectoryInfo, so a
			// trailing backslash in layoutDir yields a doubled separator in the path.
			string myFile = (layoutDir + cGridLayoutFileName);
			System.IO.FileInfo myFileInfoTemp = new System.IO.FileInfo(myFile);
			// With no saved file, the grid keeps its designer layout and nothing is logged.
			if(myFileInfoTemp.Exists)
			{
				try
				{
					myLayoutFs = new System.IO.FileStream(myFile,System.IO.FileMode.Open);
					GridEX.LoadLayoutFile(myLayoutFs);
					myLayoutFs.Close();
				}
				catch (System.Exception ex)
				{
					// A failed or unreadable layout file only logs a warning; the grid keeps
					// whatever layout it had before the load.
					logger.Warn(ex.Message.ToString());
				}
				finally
				{
					if(myLayoutFs != null)
					{
						myLayoutFs.Close();
					}
				}
			
				myLayoutFs = null;
			}
		}
		#endregion


		#endregion

		#region Ereignisbehandler
		/// <summary>
		/// The updating cell event.
		/// </summary>
		/// <param name="sender">The 'Sender'.</param>
		/// <param name="e">The 'EventArgs'.</param>
		protected override void GridEX_UpdatingCell(object sender, Janus.Windows.GridEX.UpdatingCellEventArgs e)
		{

			// before call the base implementation
			if(this.gridExUpdatingCell != null)
			{
				// Listeners run before the base handler, so they see the cell value before the
				// base class processes it.
				this.gridExUpdatingCell(sender, e);
			}

			// base implementation
			base.GridEX_UpdatingCell(sender, e);
		}


		/// <summary>
		/// The editing cell event.
		/// </summary>
		/// <param name="sender">The 'Sender'.</param>
		/// <param name="e">The 'EventArgs'.</param>
		protected override void GridEX_EditingCell(object sender, Janus.Windows.GridEX.EditingCellEventArgs e)
		{
			// before call the base implementation
			if(this.gridExEditingCell != null)
			{
				// Listeners run before the base handler on the same event args, so they can act on
				// the edit before the base class sees it.
				this.gridExEditingCell(sender, e);
			}

			// base implementation
			base.GridEX_EditingCell(sender, e);
		}


		/// <summary>
		/// The formatting row event.
		/// </summary>
		/// <param name="sender">The 'Sender'.</param>
		/// <param name="e">The 'EventArgs'.</param>
		protected override void GridEX_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
		{
			// before call the base implementation
			if(this.gridExFormattingRow != null)
			{
				// Listeners format the row first; the base handler runs afterwards and can
				// override their formatting.
				this.gridExFormattingRow(sender, e);
			}

			// base implementation
			base.GridEX_FormattingRow(sender, e);
		}

		/// <summary>
		/// The OnSelectionChanged event.
		/// </summary>
		/// <param name="sender">The 'Sender'.</param>
		/// <param name="e">The 'EventArgs'.</param>
		private void OnSelectionChanged(object sender, System.EventArgs e)
		{

			// base implementation
			if(this.selectionChanged != null)
			{
				// The sender passed on is this view, not the GridEX that raised the event.
				this.selectionChanged(this, e);
			}
		}
		#endregion

	}
}
