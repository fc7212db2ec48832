/*
 * Shows project elements in a GridEX grid bound to a DataTable that has one row per element and
 * one column per property, with the element itself kept in the TheObject column. The constructor
 * builds the table, binds the grid to it, turns off automatic sorting and attaches the enum
 * drop-down lists. LoadSettings and SaveSettings read and write the grid layout in a fixed file
 * below a given directory. The edit handlers keep Medium and Unit consistent: committing a Medium
 * resets the element's unit, and editing Unit offers only that medium's units. Enum columns show
 * localized text both when rows are formatted and when a cell is edited.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Janus.Windows.CalendarCombo;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.UI;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.ExplorerBar;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
	public class ProjectGridEXView : Siemens.Automation.PMC.Client.Base.Gui.Workbench.GridEXView
	{

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Starts with a path separator so it can be appended directly to a layout directory, which
		/// puts the layout file in a subfolder that SaveSettings creates.
		/// </summary>
		const string cGridLayoutFileName = @"\Simatic Powercontrol\ProjectGrid.gxl";

		public static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		protected override void Dispose(bool disposing) 
		{
			if(disposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Applies the stored resources to the grid, toolbar, command manager and filter editor;
		/// the single selection mode set here is later replaced by SetGridSettings.
		/// </summary>
		private void InitializeComponent() 
		{	
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectGridEXView));
			Janus.Windows.GridEX.GridEXLayout GridEX_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			Janus.Windows.GridEX.GridEXLayout GridEX_Layout_0 = new Janus.Windows.GridEX.GridEXLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridEX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
			this.TopRebar1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(cmHeader)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(uiCommandManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(uiToolBar)).BeginInit();
			this.SuspendLayout();
			// 
			// GridEX
			// 
			this.GridEX.AccessibleDescription = null;
			this.GridEX.AccessibleName = null;
			this.GridEX.AllowChildTableGroups = true;
			this.GridEX.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
			resources.ApplyResources(this.GridEX, "GridEX");
			this.GridEX.BackgroundImage = null;
			this.GridEX.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
			resources.ApplyResources(GridEX_DesignTimeLayout, "GridEX_DesignTimeLayout");
			this.GridEX.DesignTimeLayout = GridEX_DesignTimeLayout;
			this.GridEX.GroupByBoxVisible = false;
			GridEX_Layout_0.Key = "Elements";
			resources.ApplyResources(GridEX_Layout_0, "GridEX_Layout_0");
			GridEX_Layout_0.Tag = "";
			this.GridEX.Layouts.AddRange(new Janus.Windows.GridEX.GridEXLayout[] {
																					 GridEX_Layout_0});
			this.GridEX.SelectionMode = Janus.Windows.GridEX.SelectionMode.SingleSelection;
			// 
			// printDocument
			// 
			resources.ApplyResources(this.printDocument, "printDocument");
			// 
			// TopRebar1
			// 
			this.TopRebar1.AccessibleDescription = null;
			this.TopRebar1.AccessibleName = null;
			resources.ApplyResources(this.TopRebar1, "TopRebar1");
			this.TopRebar1.BackgroundImage = null;
			this.TopRebar1.Font = null;
			// 
			// uiCommandManager
			// 
			this.cmHeader.ImageList = null;
			this.cmHeader.LargeImageList = null;
			resources.ApplyResources(this.uiCommandManager, "uiCommandManager");
			this.uiCommandManager.EditContextMenu.ImageList = null;
			this.uiCommandManager.EditContextMenu.LargeImageList = null;
			this.uiCommandManager.EditContextMenu.SetUseJanusEditMenu(this.GridEX, true);
			this.uiCommandManager.ImageList = null;
			this.uiCommandManager.LargeImageList = null;
			this.uiCommandManager.LayoutStream = null;
			this.cmdGroupByBox.Checked = Janus.Windows.UI.InheritableBoolean.True;
			this.cmdGroupByBox.ControlValue = null;
			resources.ApplyResources(this.cmdGroupByBox, "cmdGroupByBox");
			this.cmdFieldChooser.ControlValue = null;
			resources.ApplyResources(this.cmdFieldChooser, "cmdFieldChooser");
			this.cmdSeparator1.ControlValue = null;
			resources.ApplyResources(this.cmdSeparator1, "cmdSeparator1");
			this.cmdGroupByBox1.ControlValue = null;
			resources.ApplyResources(this.cmdGroupByBox1, "cmdGroupByBox1");
			this.cmdSeparator2.ControlValue = null;
			resources.ApplyResources(this.cmdSeparator2, "cmdSeparator2");
			this.cmdFieldChooser1.ControlValue = null;
			resources.ApplyResources(this.cmdFieldChooser1, "cmdFieldChooser1");
			this.cmdSeparator3.ControlValue = null;
			resources.ApplyResources(this.cmdSeparator3, "cmdSeparator3");
			// 
			// uiToolBar
			// 
			this.uiToolBar.AccessibleDescription = null;
			this.uiToolBar.AccessibleName = null;
			resources.ApplyResources(this.uiToolBar, "uiToolBar");
			this.uiToolBar.BackgroundImage = null;
			this.uiToolBar.Cursor = null;
			this.uiToolBar.Font = null;
			this.uiToolBar.ImageList = this.imgToolbar;
			this.uiToolBar.LargeImageList = null;
			this.cmdGroupByBox2.Checked = Janus.Windows.UI.InheritableBoolean.False;
			this.cmdGroupByBox2.ControlValue = null;
			resources.ApplyResources(this.cmdGroupByBox2, "cmdGroupByBox2");
			this.cmdFieldChooser2.ControlValue = null;
			resources.ApplyResources(this.cmdFieldChooser2, "cmdFieldChooser2");
			// 
			// FilterEditor1
			// 
			this.FilterEditor1.AccessibleDescription = null;
			this.FilterEditor1.AccessibleName = null;
			this.FilterEditor1.AllowFilterByFieldValue = true;
			resources.ApplyResources(this.FilterEditor1, "FilterEditor1");
			this.FilterEditor1.BackgroundImage = null;
			this.FilterEditor1.Font = null;
			this.FilterEditor1.MinSize = new System.Drawing.Size(16, 43);
			this.cmdFilter.Checked = Janus.Windows.UI.InheritableBoolean.False;
			this.cmdFilter.ControlValue = null;
			resources.ApplyResources(this.cmdFilter, "cmdFilter");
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
			// 
			// cmdExcelExport
			// 
			this.cmdExcelExport.ControlValue = null;
			resources.ApplyResources(this.cmdExcelExport, "cmdExcelExport");
			// 
			// ProjectGridEXView
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Font = null;
			this.Name = "ProjectGridEXView";
			((System.ComponentModel.ISupportInitialize)(this.GridEX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
			this.TopRebar1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(cmHeader)).EndInit();
			((System.ComponentModel.ISupportInitialize)(uiCommandManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(uiToolBar)).EndInit();
			this.ResumeLayout(false);

		}

		public ProjectGridEXView()
		{

			InitializeComponent();

			// Must run before SetGridSettings, which binds the grid to the table this call stores
			// in gridDataTable; the returned table is not needed here.
			createDataTable();
			SetGridSettings();

			// Drops any sort keys and stops the grid from sorting on its own.
			GridEX.RootTable.SortKeys.Clear();
			GridEX.AutomaticSort = false;

			// LoadSettings repeats this after a layout file is loaded.
			addValueLists();
		}

		/// <summary>
		/// Erzeugt die Datentabelle
		/// </summary>
		private DataTable createDataTable()
		{

			// Column keys used elsewhere in this class (Medium, Unit, TheObject and the four enum
			// columns) must match the names declared here.
			gridDataTable = new DataTable("ProjectData");
			// Guid becomes the primary key below, so adding a second row with an existing Guid
			// raises a ConstraintException.
			gridDataTable.Columns.Add("Guid", typeof(int));
			gridDataTable.Columns.Add("ParentID", typeof(int));
			gridDataTable.Columns.Add("Name", typeof(string));
            gridDataTable.Columns.Add("Description", typeof(string));
            gridDataTable.Columns.Add("ScaleMinValue", typeof(double));
            gridDataTable.Columns.Add("ScaleMaxValue", typeof(double));
            gridDataTable.Columns.Add("Unit", typeof(Unit));
            gridDataTable.Columns.Add("Active", typeof(bool));
			gridDataTable.Columns.Add("TypeName", typeof(object));
			gridDataTable.Columns.Add("SubstituteValueFixed", typeof(double));
			gridDataTable.Columns.Add("Factor", typeof(double));
			gridDataTable.Columns.Add("RuntimeValue", typeof(float));


			// Object-typed columns hold references instead of plain values.
			gridDataTable.Columns.Add("MeasuringPointProxy", typeof(object));
			gridDataTable.Columns.Add("ProxyListener", typeof(object));

            // The dots are only part of the column names; the table itself is flat.
            gridDataTable.Columns.Add("LimitSet.UpperAlarm.LimitValue", typeof(double));
			gridDataTable.Columns.Add("LimitSet.UpperAlarm.Active", typeof(bool));
            gridDataTable.Columns.Add("LimitSet.UpperWarning.LimitValue", typeof(double));
			gridDataTable.Columns.Add("LimitSet.UpperWarning.Active", typeof(bool));
            gridDataTable.Columns.Add("LimitSet.LowerWarning.LimitValue", typeof(double));
			gridDataTable.Columns.Add("LimitSet.LowerWarning.Active", typeof(bool));
            gridDataTable.Columns.Add("LimitSet.LowerAlarm.LimitValue", typeof(double));
			gridDataTable.Columns.Add("LimitSet.LowerAlarm.Active", typeof(bool));
			gridDataTable.Columns.Add("UseRingBuffer", typeof(bool));

			// Element Properties showen also in DAV
			gridDataTable.Columns.Add("Documentation", typeof(string));
			gridDataTable.Columns.Add("SubstituteValueType", typeof(string));
			gridDataTable.Columns.Add("HysteresisType", typeof(string));
			gridDataTable.Columns.Add("HysteresisValue", typeof(double));
			gridDataTable.Columns.Add("counterOverflowAt", typeof(double));
			gridDataTable.Columns.Add("counterStart", typeof(double));
            gridDataTable.Columns.Add("InstallationTimeValue", typeof(double));
            gridDataTable.Columns.Add("InstallationTimestamp", typeof(System.DateTime));
			gridDataTable.Columns.Add("LocationInformation", typeof(string));
			gridDataTable.Columns.Add("ReadingCycleStart", typeof(System.DateTime));
			gridDataTable.Columns.Add("ReadingCyclePeriod", typeof(string));
			gridDataTable.Columns.Add("AcquisitionPriority", typeof(string));
            gridDataTable.Columns.Add("Medium", typeof(object));

			// Holds the element shown in the row; GridEX_UpdatingCell reads it back to change the
			// element's unit.
			gridDataTable.Columns.Add("TheObject", typeof(object));

			// Set the primary key
			gridDataTable.PrimaryKey = new DataColumn[] { gridDataTable.Columns["Guid"] };
			return gridDataTable;
		}

        /// <summary>
        /// Write-only: fills the Medium column's drop-down with every medium in the dictionary,
        /// using the Medium object as item value and its Name as text, so cells are matched to
        /// items by the object itself. The dictionary keys are not used, and if the grid has no
        /// Medium column the list is dropped.
        /// </summary>
        public System.Collections.Generic.IDictionary<int, Siemens.Automation.PMC.Base.DOM.Common.Entities.Medium> MediumList
		{
			set
			{
                Janus.Windows.GridEX.GridEXValueListItemCollection tmpOptions = new GridEXValueListItemCollection();
				tmpOptions.Clear(); 

                foreach (Siemens.Automation.PMC.Base.DOM.Common.Entities.Medium unit in value.Values)
                {
                    tmpOptions.Add(unit, unit.Name);
                }

				GridEXColumn tmpUnitCol = GridEX.RootTable.Columns["Medium"];
				if (tmpUnitCol != null)
				{
					tmpUnitCol.HasValueList = true;
					tmpUnitCol.EditType = EditType.DropDownList;
					tmpUnitCol.CompareTarget = ColumnCompareTarget.ListItemValue;
					tmpUnitCol.EditValueList = tmpOptions;
					tmpUnitCol.DefaultGroupInterval = GroupInterval.Text;
				}
			}
		}

		/// <summary>
		/// Takes the value list off the named column but keeps the drop-down edit type; an unknown
		/// column name does nothing.
		/// </summary>
		public void EmptyEnumTypeList(string columnName)
		{
			GridEXColumn clmEnum = GridEX.RootTable.Columns[columnName];
			if(clmEnum != null) {
				clmEnum.HasValueList = false;
				clmEnum.EditType = EditType.DropDownList;				
			}
		}

		/// <summary>
		/// Setzt globale Grid-Einstellungen.
		/// </summary>
		private void SetGridSettings()
		{

			// Setting null first makes the next assignment a fresh bind even when the same table
			// was already the source.
			GridEX.DataSource = null;
			GridEX.DataSource = gridDataTable;


			GridEX.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			GridEX.TreeLines = true;
			GridEX.HideSelection = HideSelection.WithoutFocus;

			GridEX.RootTable.HierarchicalMode = HierarchicalMode.OneLevel;
			// Replaces the single selection mode set in InitializeComponent.
			GridEX.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
			GridEX.ExpandRecords();
		}

		/// <summary>
		/// Empties the value list of every column that has one, in every grid table, then writes
		/// the grid's current settings into the current layout; does nothing when no layout is
		/// current.
		/// </summary>
		private void UpdateLayout()
		{
			if (GridEX.CurrentLayout != null)
			{
				foreach (GridEXTable gridTbl in GridEX.Tables)
				{
					//
					// GridEXColumns mit valuelists
					//
					foreach (GridEXColumn column in gridTbl.Columns)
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


		protected override void OnFolderViewChanged() 
		{
			UpdateLayout();
		}

		/// <summary>
		/// Creates layoutDir if needed, then the subfolder named in cGridLayoutFileName, and writes
		/// the layout there, replacing an earlier file. Errors while opening or writing are logged
		/// as warnings and not rethrown; errors while creating the directories propagate to the
		/// caller.
		/// </summary>
		public override void SaveSettings(String layoutDir)
		{
			DirectoryInfo di = new DirectoryInfo(layoutDir);
			if(!di.Exists) {
				di.Create();
			}
			String layoutFile = di.FullName + cGridLayoutFileName;

			FileInfo fi = new FileInfo(layoutFile);
			fi.Directory.Create();
			FileStream fs = null;
			try
			{
				fs = new FileStream(layoutFile, FileMode.Create);
				GridEX.SaveLayoutFile(fs);
				fs.Close();
			}
			catch(Exception e)
			{
				logger.Warn(e.Message.ToString());
				if (fs != null) fs.Close();
			}
			fs = null;
		}


		/// <summary>
		/// Unlike SaveSettings, the path is built from layoutDir as given rather than its full
		/// path; when the file does not exist the grid is left unchanged.
		/// </summary>
		public override void LoadSettings(String layoutDir)
		{
			// initialize the grid from the noTimeSliceLayoutFile
			String layoutFile = layoutDir + cGridLayoutFileName;
			FileInfo fi = new FileInfo(layoutFile);
			if(fi.Exists)
			{

				FileStream fs = null;
				try
				{
					fs = new FileStream(layoutFile, FileMode.Open);
					GridEX.LoadLayoutFile(fs);
					fs.Close();
					// Rebuilds the enum drop-down lists on the loaded layout's columns; skipped
					// when loading fails.
					addValueLists();
				}
				catch (Exception exc)
				{
					logger.Warn(exc.Message.ToString());
					if (fs != null) fs.Close();
				}
				fs = null;
			}
		}

		/// <summary>
		/// Runs only when cancelUpdate is still false after the base handler. When a Medium cell is
		/// committed and the row's element is a measuring point, its unit is replaced by a
		/// NullWorkUnit, so a unit chosen for the previous medium does not remain.
		/// </summary>
		protected override void GridEX_UpdatingCell(object sender, UpdatingCellEventArgs e)
		{
			base.GridEX_UpdatingCell (sender, e);

			if (!cancelUpdate)
			{
				if (e.Column.Key == "Medium")
				{
					GridEX myGridEX = (GridEX) sender;
                    if (myGridEX.CurrentRow.Cells["TheObject"].Value is Siemens.Automation.PMC.Base.DOM.MeasuringPoints.MeasuringPointBase)
					{
                        (myGridEX.CurrentRow.Cells["TheObject"].Value as Siemens.Automation.PMC.Base.DOM.MeasuringPoints.MeasuringPointBase).Unit = new Siemens.Automation.PMC.Base.DOM.Common.Entities.NullWorkUnit();
					}
				}
			}
		}

		/// <summary>
		/// For Unit, the drop-down is rebuilt from the units of the medium in the same row; if that
		/// cell holds no Medium, for example DBNull, the column keeps its previous list. For the
		/// four enum columns, the value handed to the editor is replaced by its localized text,
		/// matching what the row displays.
		/// </summary>
		protected override void GridEX_EditingCell(object sender, EditingCellEventArgs e)
		{
			base.GridEX_EditingCell(sender, e);

			if (e.Column.Key == "Unit")
			{
				GridEX myGridEX = (GridEX) sender;
				if (myGridEX.CurrentRow.Cells["Medium"].Value is Siemens.Automation.PMC.Base.DOM.Common.Entities.Medium)
				{
                    Siemens.Automation.PMC.Base.DOM.Common.Entities.Medium medium = myGridEX.CurrentRow.Cells["Medium"].Value as Siemens.Automation.PMC.Base.DOM.Common.Entities.Medium;

					GridEXValueListItemCollection tmpOptions = new GridEXValueListItemCollection();
                    tmpOptions.Clear();

                    foreach (Siemens.Automation.PMC.Base.DOM.Common.Entities.Unit unit in medium.GetUnits())
                    {
                        tmpOptions.Add(unit, unit.Name);
                    }

					if (tmpOptions != null)
					{
						GridEXColumn tmpUnitCol = GridEX.RootTable.Columns["Unit"];
						if (tmpUnitCol != null)
						{
							tmpUnitCol.HasValueList = true;
							tmpUnitCol.EditType = EditType.DropDownList;
							tmpUnitCol.CompareTarget = ColumnCompareTarget.ListItemValue;
							tmpUnitCol.EditValueList = tmpOptions;
						}
					}
				}
			}
			else if (e.Column.Key == "HysteresisType")
			{
				if(e.Value != null && !(e.Value is DBNull)) {
					e.Value = (string)PropertyDictionary.getLocalizedValue(typeof(HysteresisTypeEnum), e.Value);
				}
			}
			else if (e.Column.Key == "SubstituteValueType")
			{
				if(e.Value != null && !(e.Value is DBNull)) {
					e.Value = (string)PropertyDictionary.getLocalizedValue(typeof(SubstituteValueTypeEnum), e.Value);
				}
			}
			else if (e.Column.Key == "ReadingCyclePeriod")
			{
				if(e.Value != null && !(e.Value is DBNull)) {
					e.Value = (string)PropertyDictionary.getLocalizedValue(typeof(Siemens.Automation.PMC.Base.DOM.MeasuringPoints.ManualMeasuringPoint.ReadingCyclePeriodEnum), e.Value);
				}
			}
			else if (e.Column.Key == "AcquisitionPriority")
			{
				if(e.Value != null && !(e.Value is DBNull)) {
					e.Value = (string)PropertyDictionary.getLocalizedValue(typeof(AcquisitionPriorityEnum), e.Value);
				}
			}

		}

		/// <summary>
		/// Changes only the displayed text of each enum cell to its localized name; the stored
		/// value stays as it is, and null or DBNull cells are skipped.
		/// </summary>
		protected override void GridEX_FormattingRow(object sender, RowLoadEventArgs e)
		{
			base.GridEX_FormattingRow(sender, e);

			foreach (GridEXCell cell in e.Row.Cells)
			{
				if(cell.Value != null && !(cell.Value is DBNull)) {
					if (cell.Column.Key == "HysteresisType")
					{
						cell.Text = (string)PropertyDictionary.getLocalizedValue(typeof(HysteresisTypeEnum), cell.Value);
					}
					else if (cell.Column.Key == "SubstituteValueType")
					{
						cell.Text = (string)PropertyDictionary.getLocalizedValue(typeof(SubstituteValueTypeEnum), cell.Value);
					}
					else if (cell.Column.Key == "ReadingCyclePeriod")
					{
						cell.Text = (string)PropertyDictionary.getLocalizedValue(typeof(Siemens.Automation.PMC.Base.DOM.MeasuringPoints.ManualMeasuringPoint.ReadingCyclePeriodEnum), cell.Value);
					}
					else if (cell.Column.Key == "AcquisitionPriority")
					{
						cell.Text = (string)PropertyDictionary.getLocalizedValue(typeof(AcquisitionPriorityEnum), cell.Value);
					}
				}
			}
		}

        /// <summary>
        /// Attaches a drop-down list to each of the four enum columns through EnumTypeList; called
        /// by the constructor and after a layout is loaded.
        /// </summary>
        public void addValueLists()
        {
            EnumTypeList(typeof(HysteresisTypeEnum), "HysteresisType");
            EnumTypeList(typeof(SubstituteValueTypeEnum), "SubstituteValueType");
            EnumTypeList(typeof(Siemens.Automation.PMC.Base.DOM.MeasuringPoints.ManualMeasuringPoint.ReadingCyclePeriodEnum), "ReadingCyclePeriod");
            EnumTypeList(typeof(AcquisitionPriorityEnum), "AcquisitionPriority");
        }

	}




}
