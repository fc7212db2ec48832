/*
 * Lets the user edit a ReportDTask's statistics flag, X-axis scaling and list of measuring points.
 * The constructor builds the designer controls and an empty two-column table, then calls the base
 * class clone step before PopulateAllFields copies task values into the controls and fills the
 * table. While the form is open the grid is the working list: drag and drop, the selection form
 * and new formula points append rows, and the context menu deletes or edits them.
 * StoreAllFieldsIntoObj writes the controls back, rebuilding CombinedMPList from the grid rows,
 * and then hands over to the base class.
 */
#region System.NameSpaces
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Collections.ObjectModel;
#endregion

#region Siemens.NameSpaces
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportD;
using Siemens.Automation.PMC.Base.Util.Resources;
using Siemens.Automation.PMC.Client.Base.Gui.Common;
#endregion

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
	/// <summary> 
	/// ReportD Report based on data from data sources
	/// </summary>
	public class ReportD : BaseReport
	{
		#region Fields

		/// <summary>
		/// UI variable
		/// </summary>
		public static ImageList imageList_16x16 = imageList_16x16 = ImageLists.GetImageList_16x16();

		/// <summary>
		/// Data source table for all filds of the grid
		/// </summary>
		private DataTable gridDataTable;

		/// <summary>
		/// The task passed to the constructor; returned by the Task override so the base class
		/// works on this same object.
		/// </summary>
		ReportDTask report;

		/// <summary>Required designer variable.</summary>
		private IContainer components = null;

		#endregion

		#region Local Properties

		/// <summary>
		/// Derived from the base class. Standard method to get the corresponding task to the specific report form.
		/// </summary>
		/// <returns>Returns the data process task for the specific report form.</returns>
		protected override DataProcessTask Task
		{
			get
			{
				// Base class operations that go through Task therefore reach the ReportDTask given
				// to the constructor.
				return report;
			}
		}
		#endregion

		#region Contructor

		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="report">the report D task which will be shown or edited in this specific report form</param>
		public ReportD(ReportDTask report)
		{
			// Set ReportD task property
			this.report = report;

			// Required for Windows Form Designer support
			InitializeComponent();

			// Must run after InitializeComponent, because it overrides the AutoSize value that
			// InitializeComponent sets on cbStatistics.
			SetControlSize();

			// Create the UI grid which holds all IMeasuring points.
			CreateDataTable();

			// Clone the current task with all properties. A apply would save the new settings into the 
			// original process task
			base.CloneTask();

			// Reads alls settings from the task and populates the UI controls
			PopulateAllFields();
		}

		#endregion

		#region Implementation

		private void SetControlSize()
		{
			// Workaround because the designer generates wrong auto resize property for UICheckboxes 
			this.cbStatistics.AutoSize = true;
		}

		/// <summary>
		/// Create the UI grid which holds all IMeasuring points.
		/// </summary>
		private void CreateDataTable()
		{
			// Must exist before PopulateAllFields runs, since BindingMPToGrid, newFMP and
			// AddMPEntry all add rows to this table.
			this.gridDataTable = new DataTable("MPData");
			this.gridDataTable.Columns.Add("Name", typeof(System.String));

			// Several members read this column by the name "TheObject": currentMP,
			// StoreAllFieldsIntoObj, ShowHeaderMenu, FormattingRow and the Find in AddMPEntry.
			// Renaming it breaks all of them.
			this.gridDataTable.Columns.Add("TheObject", typeof(object));

			// Row icons are picked from this list by index in gridEXMPList_FormattingRow.
			this.gridEXMPList.ImageList = imageList_16x16;
		}

		/// <summary>
		/// Reads alls settings from the task and populates the UI controls
		/// </summary>
		public override void PopulateAllFields()
		{
			// Let the base class populate its windows UI controls
			base.PopulateAllFields();

			// Fill in the controls with the from the report task filled data.
			this.cbStatistics.Checked = this.report.DoStatistics;

			// The enum value is cast straight to an item index, so the localized items must follow
			// the enum's numeric order from zero; for example, a value of 2 selects the third
			// item.
			this.cobScalingX.Items.AddRange(PropertyDictionary.getLocalizedComboBoxItems(typeof(Siemens.Automation.PMC.Base.DOM.Tasks.ReportD.ScalingXAxis)));
			this.cobScalingX.SelectedIndex = (int)report.ScalingX;

			// Create table (content) for UI grid with all measuring points and fill it with the measuring points.
			BindingMPToGrid();
		}

		/// <summary>
		/// Returns the current selected measuring point in the UI grid for measuring points.
		/// </summary>
		private ConfigurableElement currentMP
		{
			get
			{
				// Only record rows give an element; any other row type, or no current row, gives
				// null.
				if (this.gridEXMPList.CurrentRow != null && this.gridEXMPList.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
				{
					return gridEXMPList.GetValue("TheObject") as ConfigurableElement;
				}
				return null;
			}
		}

		/// <summary>
		/// Create table (content) for UI grid with all measuring points and fill it with the measuring points.
		/// </summary>
		private void BindingMPToGrid()
		{
			// Rows keep the order of CombinedMPList. The table is not cleared first, so any rows
			// already in it stay.
			foreach (ConfigurableElement item in report.CombinedMPList)
			{
				this.gridDataTable.Rows.Add(new Object[] { item.Name, item });
			}

			// The data source is set after the table is filled, so the grid binds to the complete
			// list.
			this.gridEXMPList.DataSource = this.gridDataTable;
		}

		/// <summary>
		/// Get all settings from the user by reading the controls
		/// </summary>
		public override void StoreAllFieldsIntoObj()
		{
			report.DoStatistics = this.cbStatistics.Checked;

			// Turns the localized text of the selected item back into the enum value. With no
			// selected item, SelectedItem is null and this throws.
			report.ScalingX = (Siemens.Automation.PMC.Base.DOM.Tasks.ReportD.ScalingXAxis)PropertyDictionary.getRawValue(typeof(Siemens.Automation.PMC.Base.DOM.Tasks.ReportD.ScalingXAxis),
				this.cobScalingX.SelectedItem.Text);

			// Set measuring points on report
			List<ConfigurableElement> mpList = new List<ConfigurableElement>();
			// Each grid row's stored object becomes one list entry. An object that is not a
			// ConfigurableElement is added as null.
			foreach (Janus.Windows.GridEX.GridEXRow row in this.gridEXMPList.GetRows())
			{
				mpList.Add(row.Cells["TheObject"].Value as ConfigurableElement);
			}
			// The whole list is replaced, so rows deleted in the grid also disappear from the task
			// at this point and not earlier.
			report.CombinedMPList = new ReadOnlyCollection<ConfigurableElement>(mpList);

			// Let the base class check the report setting and so on.
			base.StoreAllFieldsIntoObj();
		}

		/// <summary>
		/// Adds a new formula measuring point to report. Opens a new Formula editor form
		/// </summary>
		private void btnNewFMP_Click(object sender, EventArgs e)
		{
			newFMP();
		}

		private void newFMP()
		{
			// The point is added to the task before the editor opens. On Cancel it is removed
			// again, so it stays only when the user confirms with OK, and only then does it get a
			// grid row.
			FormulaMeasuringPoint fmrNew = new FormulaMeasuringPoint("Energy Consumption", "Report formula measuring point");

			this.report.AddFormulaMeasuringPoint(fmrNew);

			FormulaEditorForm formulaEditor = new FormulaEditorForm();
			formulaEditor.ConfigurableElement = fmrNew;
			formulaEditor.Formula = fmrNew.EntityFormula.FormulaString;
			// For a new point the name stays editable; editFMP passes the existing name through
			// MPName instead.
			formulaEditor.NameIsReadOnly = false;
			formulaEditor.ProjectContainer = WorkbenchSingleton.Instance.ActiveProjectContainer;

			if (formulaEditor.ShowDialog() == DialogResult.OK)
			{
				fmrNew.EntityFormula.FormulaString = formulaEditor.Formula;

				this.gridDataTable.Rows.Add(new Object[] { fmrNew.Name, fmrNew });
			}
			else
			{
				this.report.RemoveFormulaMeasuringPoint(fmrNew);
			}
			// Reached after both branches, and after Formula has already been read on OK.
			formulaEditor.Dispose();
		}

		private void editFMP()
		{
			try
			{
				// Uses the current grid row. Any exception in the whole edit is swallowed, which
				// leaves the grid as it was.
				FormulaMeasuringPoint msgFormula = gridEXMPList.GetValue("TheObject") as FormulaMeasuringPoint;
				if (msgFormula != null)
				{
					FormulaEditorForm formulaEditor = new FormulaEditorForm();
					formulaEditor.ConfigurableElement = msgFormula;
					formulaEditor.Formula = msgFormula.EntityFormula.FormulaString;
					formulaEditor.MPName = msgFormula.Name;
					formulaEditor.ProjectContainer = WorkbenchSingleton.Instance.ActiveProjectContainer;

					if (formulaEditor.ShowDialog() == DialogResult.OK)
					{
						msgFormula.EntityFormula.FormulaString = formulaEditor.Formula;

						// Both cells are written back because the editor can change the name; the
						// Name cell is what the grid displays.
						Janus.Windows.GridEX.GridEXRow row = this.gridEXMPList.CurrentRow;
						if (row != null)
						{
							row.Cells["TheObject"].Value = msgFormula;
							row.Cells["Name"].Value = msgFormula.Name;
						}
					}
					formulaEditor.Dispose();
				}
			}
			catch (Exception)
			{

			}
		}

		private void gridEXMPList_MouseClick(object sender, MouseEventArgs e)
		{
			// Only a right click opens the context menu; other buttons do nothing here.
			if (e.Button == MouseButtons.Right)
			{
				ShowHeaderMenu();
			}
		}

		/// <summary>
		/// Dynamically change context menu depending on click position
		/// </summary>
		private void ShowHeaderMenu()
		{
			// With no current row, no menu is shown. Edit is enabled only when the row holds a
			// formula measuring point.
			Janus.Windows.GridEX.GridEXRow row = this.gridEXMPList.CurrentRow;
			if (row != null)
			{
				if (row.Cells["TheObject"].Value is FormulaMeasuringPoint)
				{
					this.cmdEditFMP.Enabled = Janus.Windows.UI.InheritableBoolean.True;
				}
				else
				{
					this.cmdEditFMP.Enabled = Janus.Windows.UI.InheritableBoolean.False;
				}
				this.cmMPGrid.Show(this.gridEXMPList);
			}
		}

		/// <summary>
		/// Context menu handler
		/// </summary>
		private void uiMPCmdManager_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			// The keys match the Key strings given to the UICommands in InitializeComponent, and
			// the context menu entries share them. Delete removes only the grid row; the task
			// changes when StoreAllFieldsIntoObj runs.
			switch (e.Command.Key)
			{
				case "cmdDeleteMP":
					gridEXMPList.Delete();
					break;

				case "cmdNewFMP":
					newFMP();
					break;

				case "cmdEditFMP":
					editFMP();
					break;
			}
		}

		/// <summary>
		/// Displays the tree with all project measuring points to seclect the measuring points to report.
		/// </summary>
		private void btnSelectMP_Click(object sender, EventArgs e)
		{
			// The inherited isChildVisible flag stops a second selection form from opening while
			// one is already shown.
			if (!isChildVisible)
			{
				ReportObjectsForm frmSelMP = new ReportObjectsForm();
				frmSelMP.ParentFormular = this;
				frmSelMP.TaskMode = ReportObjectsForm.TaskModeEnum.Project;
				frmSelMP.TreeModelType1 = WorkbenchSingleton.Instance.ActiveProjectContainer.Project.EDTTree;

				this.StartPosition = FormStartPosition.Manual;

				// Moves this form left by half the child's width and docks the child at its right
				// edge with the same top. Example: Left 400, Width 600, child Width 300 gives this
				// form Left 250 and the child Left 850.
				this.Left = this.Left - frmSelMP.Width / 2;
				frmSelMP.Left = this.Left + this.Width;
				frmSelMP.Top = this.Top;
				frmSelMP.Show(this);

				isChildVisible = true;
			}
		}

		private bool IsPermitted(Object obj)
		{
			// This is an exact type match, so types derived from MeasuringPoint fall through to
			// the checks below. Manual points are rejected, and any other type returns false.
			if (obj.GetType() == typeof(MeasuringPoint))
			{
				return true;
			}
			else if (obj is VirtualMeasuringPoint)
			{
				return true;
			}
			else if (obj is ManualMeasuringPoint)
			{
				return false;
			}
			else if (obj is FormulaMeasuringPoint)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Event transfer of drag drop event to grid
		/// </summary>
		private void gridEXMPList_DragEnter(object sender, DragEventArgs e)
		{
			// The default is None. Copy is offered only for a valid transferred node whose data
			// passes IsPermitted.
			e.Effect = DragDropEffects.None;

			TransferContainer transferData = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;
			BaseNode node = null;
			if (transferData != null && transferData.IsValidBaseNode())
			{
				node = transferData.GetBaseNode();
				if (node != null && IsPermitted(node.Data))
				{
					e.Effect = DragDropEffects.Copy;
				}
			}
		}

		/// <summary>
		/// Add configuration data on drag and drop action to grid
		/// </summary>
		private void gridEXMPList_DragDrop(object sender, DragEventArgs e)
		{
			// IsPermitted is not checked here; AddMPEntry checks it.
			TransferContainer transferData = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;
			BaseNode node = null;
			if (transferData != null && transferData.IsValidBaseNode())
			{
				node = transferData.GetBaseNode();
				AddMPEntry(node);
			}
		}

		public override bool AddMPEntry(BaseNode baseNode)
		{
			if ((baseNode != null) && IsPermitted(baseNode.Data))
			{
				// Searches the TheObject column for the same element, so a point already in the
				// list is not added twice. True is still returned for such a duplicate.
				if (!gridEXMPList.Find(gridEXMPList.RootTable.Columns["TheObject"], Janus.Windows.GridEX.ConditionOperator.Equal, baseNode.Data, -1, 1))
				{
					this.gridDataTable.Rows.Add(new Object[] { baseNode.Data.Name, baseNode.Data });
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Change in row all visible configurable element properties
		/// </summary>
		private void gridEXMPList_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
		{
			try
			{
				ConfigurableElement element = e.Row.Cells["TheObject"].Value as ConfigurableElement;
				// When the cell does not hold a ConfigurableElement, element is null, the access
				// throws, and the row keeps no icon.
				e.Row.Cells["Name"].ImageIndex = element.ImageIndex;
			}
			catch (Exception)
			{
				//nothing to do because it is not a configurable element
			}
		}

		/// <summary>
		/// Allow editing of a FMP by doubleclick.
		/// </summary>
		private void gridEXMPList_DoubleClick(object sender, EventArgs e)
		{
			Janus.Windows.GridEX.GridEXRow row = this.gridEXMPList.CurrentRow;
			// Double-clicking a row that is not a formula measuring point does nothing.
			if (row != null && row.Cells["TheObject"].Value is FormulaMeasuringPoint)
			{
				editFMP();
			}
		}

		#region CommandSupport

		/// <summary>
		/// Delete button handling
		/// </summary>
		private void edt_Enter(object sender, EventArgs e)
		{
			// While edtTitle, edtOutputFile or edtExecPath has focus, the grid's delete command is
			// disabled; edt_Leave enables it again.
			this.cmdDeleteMP.Enabled = Janus.Windows.UI.InheritableBoolean.False;
		}

		/// <summary>
		/// Delete button handling
		/// </summary>
		private void edt_Leave(object sender, EventArgs e)
		{
			this.cmdDeleteMP.Enabled = Janus.Windows.UI.InheritableBoolean.True;
		}


		#endregion

		#endregion
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Owned components are disposed only on an explicit Dispose, not from the finalizer
			// path.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Sets up this form's own controls and adjusts inherited ones. It also wires the grid,
		/// button, text-box and command events to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportD));
            Janus.Windows.GridEX.GridEXLayout gridEXEventList_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout gridEXMPList_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.grObjects = new Janus.Windows.EditControls.UIGroupBox();
            this.cbStatistics = new Janus.Windows.EditControls.UICheckBox();
            this.grPlot = new Janus.Windows.EditControls.UIGroupBox();
            this.cobScalingX = new Janus.Windows.EditControls.UIComboBox();
            this.lblScalingX = new System.Windows.Forms.Label();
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
            this.clcStartTime.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Standard;
            this.clcStartTime.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Standard;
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
            this.clcDefinedEnd.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Standard;
            this.clcDefinedEnd.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Standard;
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
            this.clcDefinedStart.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Standard;
            this.clcDefinedStart.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Standard;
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
            this.clcEndTime.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Standard;
            this.clcEndTime.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Standard;
            // 
            // edtTitle
            // 
            resources.ApplyResources(this.edtTitle, "edtTitle");
            this.edtTitle.Enter += new System.EventHandler(this.edt_Enter);
            this.edtTitle.Leave += new System.EventHandler(this.edt_Leave);
            // 
            // grbBackground
            // 
            this.grbBackground.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Standard;
            // 
            // uiTabPage1
            // 
            this.uiTabPage1.Controls.Add(this.grObjects);
            resources.ApplyResources(this.uiTabPage1, "uiTabPage1");
            this.uiTabPage1.Controls.SetChildIndex(this.gbGeneral, 0);
            this.uiTabPage1.Controls.SetChildIndex(this.grObjects, 0);
            // 
            // uiTabPage2
            // 
            resources.ApplyResources(this.uiTabPage2, "uiTabPage2");
            // 
            // uiTabPage3
            // 
            resources.ApplyResources(this.uiTabPage3, "uiTabPage3");
            // 
            // btnHelpFileDescription
            // 
            this.btnHelpFileDescription.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // btnCancel
            // 
            this.btnCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // btnOK
            // 
            this.btnOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // gridEXEventList_DesignTimeLayout
            // 
            resources.ApplyResources(gridEXEventList_DesignTimeLayout, "gridEXEventList_DesignTimeLayout");
            this.gridEXEventList.DesignTimeLayout = gridEXEventList_DesignTimeLayout;
            this.gridEXEventList.VisualStyle = Janus.Windows.GridEX.VisualStyle.Standard;
            // 
            // edtExecPath
            // 
            this.edtExecPath.Enter += new System.EventHandler(this.edt_Enter);
            this.edtExecPath.Leave += new System.EventHandler(this.edt_Leave);
            // 
            // grObjects
            // 
            resources.ApplyResources(this.grObjects, "grObjects");
            this.grObjects.Controls.Add(this.cbStatistics);
            this.grObjects.Controls.Add(this.grPlot);
            this.grObjects.Controls.Add(this.btnNewFMP);
            this.grObjects.Controls.Add(this.btnSelectMP);
            this.grObjects.Controls.Add(this.gridEXMPList);
            this.grObjects.Controls.Add(this.lblSelectMeasurement);
            this.grObjects.Name = "grObjects";
            // 
            // cbStatistics
            // 
            resources.ApplyResources(this.cbStatistics, "cbStatistics");
            this.cbStatistics.Name = "cbStatistics";
            // 
            // grPlot
            // 
            resources.ApplyResources(this.grPlot, "grPlot");
            this.grPlot.Controls.Add(this.cobScalingX);
            this.grPlot.Controls.Add(this.lblScalingX);
            this.grPlot.Name = "grPlot";
            // 
            // cobScalingX
            // 
            resources.ApplyResources(this.cobScalingX, "cobScalingX");
            this.cobScalingX.Name = "cobScalingX";
            // 
            // lblScalingX
            // 
            resources.ApplyResources(this.lblScalingX, "lblScalingX");
            this.lblScalingX.BackColor = System.Drawing.Color.Transparent;
            this.lblScalingX.Name = "lblScalingX";
            // 
            // btnNewFMP
            // 
            resources.ApplyResources(this.btnNewFMP, "btnNewFMP");
            this.btnNewFMP.Name = "btnNewFMP";
            this.btnNewFMP.VisualStyle = Janus.Windows.UI.VisualStyle.ExplorerBar;
            this.btnNewFMP.Click += new System.EventHandler(this.btnNewFMP_Click);
            // 
            // btnSelectMP
            // 
            resources.ApplyResources(this.btnSelectMP, "btnSelectMP");
            this.btnSelectMP.Name = "btnSelectMP";
            this.btnSelectMP.VisualStyle = Janus.Windows.UI.VisualStyle.ExplorerBar;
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
            this.gridEXMPList.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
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
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.LeftRebar1);
            this.Controls.Add(this.RightRebar1);
            this.Controls.Add(this.TopRebar1);
            this.Controls.Add(this.BottomRebar1);
            this.Name = "ReportD";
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
		#endregion

		protected Janus.Windows.EditControls.UIGroupBox grObjects;
		protected System.Windows.Forms.Label lblSelectMeasurement;
		/// <summary>
		/// The grid bound to gridDataTable; its rows are the measuring point list that is written
		/// back to the task.
		/// </summary>
		protected Janus.Windows.GridEX.GridEX gridEXMPList;
		internal Janus.Windows.EditControls.UIButton btnNewFMP;
		internal Janus.Windows.EditControls.UIButton btnSelectMP;

		private Janus.Windows.EditControls.UIGroupBox grPlot;
		protected Janus.Windows.EditControls.UIComboBox cobScalingX;
		private Janus.Windows.EditControls.UICheckBox cbStatistics;
		/// <summary>
		/// Owns the three commands and the grid context menu; every command click is routed to
		/// uiMPCmdManager_CommandClick.
		/// </summary>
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
		protected System.Windows.Forms.Label lblScalingX;

    }
}
