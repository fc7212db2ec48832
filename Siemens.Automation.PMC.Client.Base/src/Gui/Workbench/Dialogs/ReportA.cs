/*
 * A Windows Forms dialog that edits a report task: scaling mode and range, plot mode, overlay
 * choice, a statistics flag, and the list of measuring points the report covers. The constructor
 * stores the task, builds the controls and the grid's backing table, calls CloneTask, and then
 * PopulateAllFields copies task values into the controls. StoreAllFieldsIntoObj copies them back
 * and rebuilds the point list from the grid rows. Points reach the grid by drag and drop from a
 * tree, through AddMPEntry from a separate selection form, or by creating formula points in an
 * editor, and IsPermitted decides which objects are accepted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Janus.Windows.CalendarCombo;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.UI;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportA;
using Siemens.Automation.PMC.Client.Base.Gui.Common;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;


namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
	/// <summary>
	/// Dialog for one report task, built on BaseReport; the base supplies the shared tabs, time
	/// frame and output controls that InitializeComponent also adjusts.
	/// </summary>
	public class ReportA : BaseReport 
	{

		#region main report code
		/// <summary>
		/// Backing table for gridEXMPList, with columns Name (display text) and TheObject (the
		/// element itself); rows added here show in the grid because the table is its DataSource.
		/// </summary>
		System.Data.DataTable gridDataTable;
		#endregion

		/// <summary>
		/// The task being edited; StoreAllFieldsIntoObj writes straight into this object.
		/// </summary>
		private Siemens.Automation.PMC.Base.DOM.Tasks.ReportA.ReportATask report;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Hands the base class this same report object, so base logic that works through Task acts
		/// on the task this dialog edits.
		/// </summary>
		protected override DataProcessTask Task
		{
			get
			{
				return report;
			}
		}

		/// <summary>
		/// Default ctor 
		/// </summary>
		public ReportA(Siemens.Automation.PMC.Base.DOM.Tasks.ReportA.ReportATask report)
		{
			this.report = report;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Order matters: InitializeComponent creates the controls, and CreateDataTable must
			// run before PopulateAllFields, because BindingMPToGrid adds rows to gridDataTable and
			// would find it null otherwise.
			SetControlSize();

			CreateDataTable();

			CloneTask();

			PopulateAllFields();
		}

		private void SetControlSize()
		{
			cbStatistics.AutoSize = true;
		}

        /// <summary>
        /// Shared by every instance of the dialog and loaded once with the type; FormattingRow
        /// picks row icons from it by ImageIndex.
        /// </summary>
        public static System.Windows.Forms.ImageList imageList_16x16 = Siemens.Automation.PMC.Base.Util.Resources.ImageLists.GetImageList_16x16();
		private void CreateDataTable()
		{
			gridDataTable = new System.Data.DataTable("MPData");
			gridDataTable.Columns.Add("Name", typeof(string));
			gridDataTable.Columns.Add("TheObject",typeof(object));
			gridEXMPList.ImageList = imageList_16x16;
		}

		/// <summary>
		///Populates all fields with data from the report task 
		/// </summary>
		public override void PopulateAllFields()
		{
			// Base fields are filled first, then the controls specific to this dialog.
			base.PopulateAllFields();

			// our data fields
			rbAutoScaling.Checked = report.Scaling == ScalingEnum.Auto;
			rbFixedScaling.Checked = report.Scaling == ScalingEnum.Fixed;
			// The range is loaded whatever the scaling mode, so switching to fixed shows the
			// stored values.
			edtScaleMin.Value = report.ScaleMin;
			edtScaleMax.Value = report.ScaleMax;
			rbFull.Checked = report.Plot == PlotEnum.Full;
			rbOverlaid.Checked = report.Plot == PlotEnum.Overlaid;
			cbStatistics.Checked = report.DoStatistics;

			cobOverlaid.Items.AddRange(PropertyDictionary.getLocalizedComboBoxItems(typeof (OverlayEnum)));
			// The enum's integer value is used as the item index, so the localized items must
			// appear in enum order; for example, value 2 selects the third item.
			cobOverlaid.SelectedIndex = (int) report.Overlay;

			BindingMPToGrid();
		}


		private ConfigurableElement currentMP
		{
			get 
			{
				// Only record rows carry an element; for any other row type, or when there is no
				// current row, null is returned.
				if (gridEXMPList.CurrentRow != null && gridEXMPList.CurrentRow.RowType == RowType.Record ) 
				{
					return gridEXMPList.GetValue("TheObject") as Siemens.Automation.PMC.Base.DOM.Framework.ConfigurableElement;
				}
				return null;
			}
		}

		/// <summary>
		/// Creates the list of MP's.
		/// </summary>
		private void BindingMPToGrid()
		{
			// Each element becomes one row holding its name and the object itself; the grid is
			// bound only after every row is in.
			foreach (ConfigurableElement myCE in report.CombinedMPList)
			{
				gridDataTable.Rows.Add(new object[]{myCE.Name, myCE});
			}
			// Bind the grid.
			this.gridEXMPList.DataSource = gridDataTable;
		}

		/// <summary>
		/// Transfers the fields from the dialog box into the task object.
		/// </summary>
		public override void StoreAllFieldsIntoObj()
		{


			// our data fields
			if (rbAutoScaling.Checked)
			{
				report.Scaling = ScalingEnum.Auto;
			}
			else 
			{
				// The range is read back only in fixed mode, so in auto mode the task keeps its
				// earlier ScaleMin and ScaleMax.
				report.Scaling = ScalingEnum.Fixed;
				report.ScaleMin = Convert.ToDouble(edtScaleMin.Value);
				report.ScaleMax = Convert.ToDouble(edtScaleMax.Value);
			}

			// Any state other than Full checked is stored as Overlaid.
			if (rbFull.Checked)
			{
				report.Plot = PlotEnum.Full;
			}
			else
			{
				report.Plot = PlotEnum.Overlaid;
			}

			report.DoStatistics = cbStatistics.Checked;

			// The overlay is recovered from the selected item's display text through
			// PropertyDictionary, not from its index.
			report.Overlay = (OverlayEnum) PropertyDictionary.getRawValue(typeof (OverlayEnum), cobOverlaid.SelectedItem.Text);

			// The list is rebuilt from the grid rows in display order and replaces the task's list
			// as a whole, so rows deleted or added in the grid take effect only here.
			List <ConfigurableElement> myList = new List<ConfigurableElement>();
			foreach (GridEXRow row in this.gridEXMPList.GetRows())
			{
				myList.Add(row.Cells["TheObject"].Value as ConfigurableElement);
			}

			report.CombinedMPList = new ReadOnlyCollection<ConfigurableElement>(myList);
			
			// The base fields are stored last, after this dialog's own fields.
			base.StoreAllFieldsIntoObj ();
		}

		private void rbFull_CheckedChanged(object sender, System.EventArgs e)
		{
			// Handles CheckedChanged for both plot radio buttons; the overlay combo is usable only
			// in Overlaid mode.
			cobOverlaid.Enabled = this.rbOverlaid.Checked;
		}

		private void rbAutoScaling_CheckedChanged(object sender, System.EventArgs e)
		{
			// Handles CheckedChanged for both scaling radio buttons; the range boxes are editable
			// only in fixed mode.
			edtScaleMin.Enabled = rbFixedScaling.Checked;
			edtScaleMax.Enabled = rbFixedScaling.Checked;
		}

		private void btnNewFMP_Click(object sender, System.EventArgs e)
		{
			newFMP();
		}

		private void newFMP()
		{
			// The new point is registered with the task before the editor opens; on OK it also
			// gets a grid row, and on cancel it is removed from the task again.
			FormulaMeasuringPoint myFMP = new FormulaMeasuringPoint("15 Min Demands",
				"Report formula measuring point");

			report.AddFormulaMeasuringPoint(myFMP);

			FormulaEditorForm feForm = new FormulaEditorForm();
			feForm.ConfigurableElement = myFMP;
			feForm.Formula = myFMP.EntityFormula.FormulaString;
			// The name is left editable here, while editFMP instead passes the current name
			// through MPName.
			feForm.NameIsReadOnly = false;
			feForm.ProjectContainer = WorkbenchSingleton.Instance.ActiveProjectContainer;

			if (feForm.ShowDialog()==DialogResult.OK)
			{
				myFMP.EntityFormula.FormulaString = feForm.Formula;


				gridDataTable.Rows.Add(new object[]{myFMP.Name, myFMP});
			}
			else
			{
				report.RemoveFormulaMeasuringPoint(myFMP);
			}
			feForm.Dispose();
		}

		private void editFMP()
		{
			try
			{
				// Reads the current row's element; rows that are not formula points are ignored.
				Object currentObj =gridEXMPList.GetValue("TheObject");
				FormulaMeasuringPoint fmp = currentObj as FormulaMeasuringPoint;
				if (fmp != null )
				{
					FormulaEditorForm feForm = new FormulaEditorForm();
					feForm.ConfigurableElement = fmp;
					feForm.Formula= fmp.EntityFormula.FormulaString;
					feForm.MPName = fmp.Name;
					feForm.ProjectContainer = WorkbenchSingleton.Instance.ActiveProjectContainer;

					if (feForm.ShowDialog()==DialogResult.OK)
					{
						fmp.EntityFormula.FormulaString = feForm.Formula;

						GridEXRow row = gridEXMPList.CurrentRow;
						if (row != null)
						{
							// Both cells are rewritten so that a renamed point shows its new name
							// in the grid.
							row.Cells["TheObject"].Value = fmp;
							row.Cells["Name"].Value = fmp.Name;
						}
					}
					feForm.Dispose();
				}
			}
			catch (Exception ex)
			{
				// Any failure is only written to debug output, and the dialog stays open
				// unchanged.
				Debug.WriteLine(ex.ToString());
			}
		}

		private void gridEXMPList_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				ShowHeaderMenu();
			}
		}

		private void ShowHeaderMenu()
		{
			GridEXRow row = gridEXMPList.CurrentRow;
			// The menu opens only when a current row exists, and Edit is enabled only for formula
			// point rows.
			if (row != null)
			{
				if (row.Cells["TheObject"].Value is FormulaMeasuringPoint)
				{
					cmdEditFMP.Enabled = Janus.Windows.UI.InheritableBoolean.True;
				}
				else
				{
					cmdEditFMP.Enabled = Janus.Windows.UI.InheritableBoolean.False;
				}

				cmMPGrid.Show(gridEXMPList);
			}
		}

		private void uiMPCmdManager_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			// These keys match the commands' Key values; the context menu entries share the same
			// keys, so both routes arrive here.
			switch (e.Command.Key)
			{
				case "cmdDeleteMP":
					{
						// This removes the row from the grid only; the task's list changes when
						// StoreAllFieldsIntoObj runs.
						gridEXMPList.Delete();
						break;
					}
				case "cmdNewFMP":
					{
						newFMP();
						break;
					}
				case "cmdEditFMP":
					{
						editFMP();
						break;
					}

			}
		}

		private void btnSelectMP_Click(object sender, System.EventArgs e)
		{
			// The flag stops a second selection form from opening while one is shown; the form
			// sends its picks back through ParentFormular, for example via AddMPEntry.
			if (!isChildVisible)
			{
				ReportObjectsForm chForm = new ReportObjectsForm();
				chForm.ParentFormular = this;
				chForm.TaskMode = ReportObjectsForm.TaskModeEnum.Project;
				chForm.TreeModelType1 = WorkbenchSingleton.Instance.ActiveProjectContainer.Project.EDTTree;

				StartPosition = FormStartPosition.Manual;
				// The dialog moves left by half the child's width, and the child is placed against
				// its right edge at the same top; for example, Left 400 with a child 300 wide
				// moves the dialog to 250.
				this.Left=this.Left-chForm.Width/2;
				chForm.Left=this.Left+this.Width;
				chForm.Top=this.Top;
				chForm.Show(this);
				isChildVisible = true;
			}
		}

		/// <summary>
		/// An MP is only permitted, if it is no ManualMP
		/// </summary>
		/// <param name="obj">Any object</param>
		/// <returns>True if the object is a valid MP for this report type</returns>
		private bool IsPermitted(object obj)
		{
			// The first test is for the exact MeasuringPoint type, so a subclass passes only if a
			// later is-test accepts it; any other object returns false.
			if (obj.GetType() == typeof(MeasuringPoint) )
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
			else
			{
				return false;
			}
		}

		#region UI Event handling
		/// <summary>
		/// Check whether the MP is supported, not for the variables node but 
		/// for objects like MPs and EDT objects.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridEXMPList_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Starts with no effect, so the drop is refused unless the dragged node holds a
			// permitted object.
			e.Effect = DragDropEffects.None;

			TransferContainer tc = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;
			BaseNode baseNode =  null;

			if (tc!=null && tc.IsValidBaseNode())
			{
				baseNode=tc.GetBaseNode();
				if (baseNode != null && IsPermitted(baseNode.Data))
				{
					e.Effect = DragDropEffects.Copy;
				}
			}
		}

		/// <summary>
		/// Adds the dropped node to the grid.
		/// </summary>
		private void gridEXMPList_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			TransferContainer tc = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;
			BaseNode baseNode =  null;

			if (tc!=null && tc.IsValidBaseNode())
			{
				baseNode=tc.GetBaseNode();
				// Permission is checked again inside AddMPEntry, so a disallowed drop adds
				// nothing.
				AddMPEntry(baseNode);
			}
		}

		/// <summary>
		/// Insert a new entry in the grid (measurement points list).
		/// </summary>
		/// <param name="baseNode">node from the tree</param>
		public override bool AddMPEntry(BaseNode baseNode)
		{
			if (baseNode != null  && IsPermitted(baseNode.Data))
			{
				// Searches the TheObject column for the same element; a point already listed is
				// not added twice.
				if (! gridEXMPList.Find(gridEXMPList.RootTable.Columns["TheObject"],ConditionOperator.Equal,baseNode.Data,
					-1,1))
				{
					gridDataTable.Rows.Add(new object[]{baseNode.Data.Name, baseNode.Data});
				}
				// Returns true for any permitted object, even one that was already in the grid, so
				// dropping the same point twice adds one row and reports success both times.
				return true;
			}
			return false;
		}


		private void gridEXMPList_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
		{
			try
			{
				// Sets the row icon from the element's ImageIndex; a row without an element
				// throws, and the exception is caught and written to debug output.
				ConfigurableElement myCE = e.Row.Cells["TheObject"].Value as ConfigurableElement;
				e.Row.Cells["Name"].ImageIndex = myCE.ImageIndex;
			}
			catch (Exception E)
			{
				Debug.WriteLine(E.ToString());
			}
		}

		/// <summary>
		/// doubleclick on gridEX: open fmp with editor
		/// </summary>
		
		private void gridEXMPList_DoubleClick(object sender, System.EventArgs e)
		{
			GridEXRow selectedRow =gridEXMPList.CurrentRow;
			if (selectedRow != null)
			{
				// Only formula point rows open the editor.
				if (selectedRow.Cells["TheObject"].Value is FormulaMeasuringPoint)
				{
					editFMP();
				}					
			}
		}

		
		/// <summary>
		///Change Delete Button if any control got the focus. So we got the shortcut key back instead of deleting rows
		/// </summary>
		private void edt_Enter(object sender, System.EventArgs e)
		{
			// This handler and edt_Leave are wired to the title, output file, exec path and scale
			// range boxes.
			cmdDeleteMP.Enabled=Janus.Windows.UI.InheritableBoolean.False;
		}

		/// <summary>
		///Change Delete Button if any control got the leave. Working in this context
		/// </summary>
		private void edt_Leave(object sender, System.EventArgs e)
		{
			cmdDeleteMP.Enabled=Janus.Windows.UI.InheritableBoolean.True;
		}

		#endregion

		#region Old Form Designer code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released, and only when called from Dispose.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
        protected Janus.Windows.EditControls.UIGroupBox grObjects;
        protected System.Windows.Forms.Label lblSelectMeasurement;
        protected Janus.Windows.GridEX.GridEX gridEXMPList;
        internal Janus.Windows.EditControls.UIButton btnNewFMP;
        internal Janus.Windows.EditControls.UIButton btnSelectMP;
        private Janus.Windows.EditControls.UIGroupBox grPlot;
        private Janus.Windows.EditControls.UIGroupBox grScaling;
        private Janus.Windows.EditControls.UIRadioButton rbOverlaid;
        private Janus.Windows.EditControls.UIRadioButton rbFull;
        private Janus.Windows.EditControls.UIRadioButton rbFixedScaling;
        private Janus.Windows.EditControls.UIRadioButton rbAutoScaling;
        private Janus.Windows.GridEX.EditControls.NumericEditBox edtScaleMax;
        private Janus.Windows.GridEX.EditControls.NumericEditBox edtScaleMin;
        protected System.Windows.Forms.Label lblMax;
        protected System.Windows.Forms.Label lblMin;
        protected Janus.Windows.EditControls.UIComboBox cobOverlaid;
        private Janus.Windows.EditControls.UICheckBox cbStatistics;
        private UICommandManager uiMPCmdManager;
        private UIRebar BottomRebar1;
 		private UICommand cmdNewFMP;
        private UIRebar LeftRebar1;
        private UIRebar RightRebar1;
        private UIRebar TopRebar1;
        private UICommand cmdEditFMP;
        private UICommand cmdDeleteMP;
        private UIContextMenu cmMPGrid;
        /// <summary>
        /// The three context menu entries reuse the keys of cmdNewFMP, cmdEditFMP and cmdDeleteMP,
        /// so uiMPCmdManager_CommandClick handles them the same way.
        /// </summary>
        private UICommand cmdNewFMP1;
        private UICommand cmdEditFMP1;
        private UICommand cmdDeleteFMP1;

		#endregion Freigeben


		/// <summary>
		/// Creates this dialog's controls, applies the localized resources of ReportA, styles
		/// controls inherited from the base, and wires every event handler in this class.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportA));
			Janus.Windows.GridEX.GridEXLayout gridEXEventList_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			Janus.Windows.GridEX.GridEXLayout gridEXMPList_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			this.grObjects = new Janus.Windows.EditControls.UIGroupBox();
			this.cbStatistics = new Janus.Windows.EditControls.UICheckBox();
			this.grPlot = new Janus.Windows.EditControls.UIGroupBox();
			this.cobOverlaid = new Janus.Windows.EditControls.UIComboBox();
			this.rbOverlaid = new Janus.Windows.EditControls.UIRadioButton();
			this.rbFull = new Janus.Windows.EditControls.UIRadioButton();
			this.grScaling = new Janus.Windows.EditControls.UIGroupBox();
			this.edtScaleMax = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.edtScaleMin = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.rbFixedScaling = new Janus.Windows.EditControls.UIRadioButton();
			this.rbAutoScaling = new Janus.Windows.EditControls.UIRadioButton();
			this.lblMax = new System.Windows.Forms.Label();
			this.lblMin = new System.Windows.Forms.Label();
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
			((System.ComponentModel.ISupportInitialize)(this.grScaling)).BeginInit();
			this.grScaling.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridEXMPList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiMPCmdManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmMPGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
			this.SuspendLayout();
			// 
			// clcStartTime
			// 
			((System.Windows.Forms.Control)(this.clcStartTime.DropDownCalendar)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("clcStartTime.DropDownCalendar.Anchor")));
			((System.Windows.Forms.Control)(this.clcStartTime.DropDownCalendar)).BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("clcStartTime.DropDownCalendar.BackgroundImageLayout")));
			this.clcStartTime.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("clcStartTime.DropDownCalendar.FirstDayOfWeek")));
			this.clcStartTime.DropDownCalendar.FirstMonth = new System.DateTime(2006, 3, 1, 0, 0, 0, 0);
			((System.Windows.Forms.Control)(this.clcStartTime.DropDownCalendar)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("clcStartTime.DropDownCalendar.ImeMode")));
			((System.Windows.Forms.Control)(this.clcStartTime.DropDownCalendar)).Name = "";
			((System.Windows.Forms.Control)(this.clcStartTime.DropDownCalendar)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("clcStartTime.DropDownCalendar.RightToLeft")));
			this.clcStartTime.DropDownCalendar.Visible = ((bool)(resources.GetObject("clcStartTime.DropDownCalendar.Visible")));
			this.clcStartTime.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
			this.clcStartTime.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
			// 
			// clcDefinedEnd
			// 
			((System.Windows.Forms.Control)(this.clcDefinedEnd.DropDownCalendar)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("clcDefinedEnd.DropDownCalendar.Anchor")));
			((System.Windows.Forms.Control)(this.clcDefinedEnd.DropDownCalendar)).BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("clcDefinedEnd.DropDownCalendar.BackgroundImageLayout")));
			this.clcDefinedEnd.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("clcDefinedEnd.DropDownCalendar.FirstDayOfWeek")));
			this.clcDefinedEnd.DropDownCalendar.FirstMonth = new System.DateTime(2006, 3, 1, 0, 0, 0, 0);
			((System.Windows.Forms.Control)(this.clcDefinedEnd.DropDownCalendar)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("clcDefinedEnd.DropDownCalendar.ImeMode")));
			((System.Windows.Forms.Control)(this.clcDefinedEnd.DropDownCalendar)).Name = "";
			((System.Windows.Forms.Control)(this.clcDefinedEnd.DropDownCalendar)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("clcDefinedEnd.DropDownCalendar.RightToLeft")));
			this.clcDefinedEnd.DropDownCalendar.Visible = ((bool)(resources.GetObject("clcDefinedEnd.DropDownCalendar.Visible")));
			this.clcDefinedEnd.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
			this.clcDefinedEnd.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
			// 
			// clcDefinedStart
			// 
			((System.Windows.Forms.Control)(this.clcDefinedStart.DropDownCalendar)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("clcDefinedStart.DropDownCalendar.Anchor")));
			((System.Windows.Forms.Control)(this.clcDefinedStart.DropDownCalendar)).BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("clcDefinedStart.DropDownCalendar.BackgroundImageLayout")));
			this.clcDefinedStart.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("clcDefinedStart.DropDownCalendar.FirstDayOfWeek")));
			this.clcDefinedStart.DropDownCalendar.FirstMonth = new System.DateTime(2006, 3, 1, 0, 0, 0, 0);
			((System.Windows.Forms.Control)(this.clcDefinedStart.DropDownCalendar)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("clcDefinedStart.DropDownCalendar.ImeMode")));
			((System.Windows.Forms.Control)(this.clcDefinedStart.DropDownCalendar)).Name = "";
			((System.Windows.Forms.Control)(this.clcDefinedStart.DropDownCalendar)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("clcDefinedStart.DropDownCalendar.RightToLeft")));
			this.clcDefinedStart.DropDownCalendar.Visible = ((bool)(resources.GetObject("clcDefinedStart.DropDownCalendar.Visible")));
			this.clcDefinedStart.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
			this.clcDefinedStart.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
			// 
			// edtOutputFile
			// 
			this.edtOutputFile.Enter += new System.EventHandler(this.edt_Enter);
			((System.Windows.Forms.Control)(this.edtOutputFile)).Leave += new System.EventHandler(this.edt_Leave);
			// 
			// clcEndTime
			// 
			((System.Windows.Forms.Control)(this.clcEndTime.DropDownCalendar)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("clcEndTime.DropDownCalendar.Anchor")));
			((System.Windows.Forms.Control)(this.clcEndTime.DropDownCalendar)).BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("clcEndTime.DropDownCalendar.BackgroundImageLayout")));
			this.clcEndTime.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("clcEndTime.DropDownCalendar.FirstDayOfWeek")));
			this.clcEndTime.DropDownCalendar.FirstMonth = new System.DateTime(2006, 3, 1, 0, 0, 0, 0);
			((System.Windows.Forms.Control)(this.clcEndTime.DropDownCalendar)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("clcEndTime.DropDownCalendar.ImeMode")));
			((System.Windows.Forms.Control)(this.clcEndTime.DropDownCalendar)).Name = "";
			((System.Windows.Forms.Control)(this.clcEndTime.DropDownCalendar)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("clcEndTime.DropDownCalendar.RightToLeft")));
			this.clcEndTime.DropDownCalendar.Visible = ((bool)(resources.GetObject("clcEndTime.DropDownCalendar.Visible")));
			this.clcEndTime.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
			this.clcEndTime.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
			// 
			// edtTitle
			// 
			resources.ApplyResources(this.edtTitle, "edtTitle");
			this.edtTitle.Enter += new System.EventHandler(this.edt_Enter);
			((System.Windows.Forms.Control)(this.edtTitle)).Leave += new System.EventHandler(this.edt_Leave);
			// 
			// grbBackground
			// 
			this.grbBackground.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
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
			this.btnHelpFileDescription.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
			// 
			// btnCancel
			// 
			this.btnCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
			// 
			// btnOK
			// 
			this.btnOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
			// 
			// gridEXEventList
			// 
			resources.ApplyResources(gridEXEventList_DesignTimeLayout, "gridEXEventList_DesignTimeLayout");
			this.gridEXEventList.DesignTimeLayout = gridEXEventList_DesignTimeLayout;
			this.gridEXEventList.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			// 
			// edtExecPath
			// 
			this.edtExecPath.Enter += new System.EventHandler(this.edt_Enter);
			((System.Windows.Forms.Control)(this.edtExecPath)).Leave += new System.EventHandler(this.edt_Leave);
			// 
			// grObjects
			// 
			resources.ApplyResources(this.grObjects, "grObjects");
			this.grObjects.Controls.Add(this.cbStatistics);
			this.grObjects.Controls.Add(this.grPlot);
			this.grObjects.Controls.Add(this.grScaling);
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
			this.grPlot.Controls.Add(this.cobOverlaid);
			this.grPlot.Controls.Add(this.rbOverlaid);
			this.grPlot.Controls.Add(this.rbFull);
			this.grPlot.Name = "grPlot";
			// 
			// cobOverlaid
			// 
			resources.ApplyResources(this.cobOverlaid, "cobOverlaid");
			this.cobOverlaid.Name = "cobOverlaid";
			// 
			// rbOverlaid
			// 
			resources.ApplyResources(this.rbOverlaid, "rbOverlaid");
			this.rbOverlaid.Name = "rbOverlaid";
			this.rbOverlaid.CheckedChanged += new System.EventHandler(this.rbFull_CheckedChanged);
			// 
			// rbFull
			// 
			resources.ApplyResources(this.rbFull, "rbFull");
			this.rbFull.Name = "rbFull";
			this.rbFull.CheckedChanged += new System.EventHandler(this.rbFull_CheckedChanged);
			// 
			// grScaling
			// 
			resources.ApplyResources(this.grScaling, "grScaling");
			this.grScaling.Controls.Add(this.edtScaleMax);
			this.grScaling.Controls.Add(this.edtScaleMin);
			this.grScaling.Controls.Add(this.rbFixedScaling);
			this.grScaling.Controls.Add(this.rbAutoScaling);
			this.grScaling.Controls.Add(this.lblMax);
			this.grScaling.Controls.Add(this.lblMin);
			this.grScaling.Name = "grScaling";
			// 
			// edtScaleMax
			// 
			resources.ApplyResources(this.edtScaleMax, "edtScaleMax");
			this.edtScaleMax.BorderStyle = Janus.Windows.GridEX.BorderStyle.RaisedLight;
			this.edtScaleMax.Name = "edtScaleMax";
			this.edtScaleMax.Enter += new System.EventHandler(this.edt_Enter);
			((System.Windows.Forms.Control)(this.edtScaleMax)).Leave += new System.EventHandler(this.edt_Leave);
			// 
			// edtScaleMin
			// 
			resources.ApplyResources(this.edtScaleMin, "edtScaleMin");
			this.edtScaleMin.BorderStyle = Janus.Windows.GridEX.BorderStyle.RaisedLight;
			this.edtScaleMin.Name = "edtScaleMin";
			this.edtScaleMin.Enter += new System.EventHandler(this.edt_Enter);
			((System.Windows.Forms.Control)(this.edtScaleMin)).Leave += new System.EventHandler(this.edt_Leave);
			// 
			// rbFixedScaling
			// 
			resources.ApplyResources(this.rbFixedScaling, "rbFixedScaling");
			this.rbFixedScaling.Name = "rbFixedScaling";
			this.rbFixedScaling.CheckedChanged += new System.EventHandler(this.rbAutoScaling_CheckedChanged);
			// 
			// rbAutoScaling
			// 
			resources.ApplyResources(this.rbAutoScaling, "rbAutoScaling");
			this.rbAutoScaling.Name = "rbAutoScaling";
			this.rbAutoScaling.CheckedChanged += new System.EventHandler(this.rbAutoScaling_CheckedChanged);
			// 
			// lblMax
			// 
			resources.ApplyResources(this.lblMax, "lblMax");
			this.lblMax.BackColor = System.Drawing.Color.Transparent;
			this.lblMax.Name = "lblMax";
			// 
			// lblMin
			// 
			resources.ApplyResources(this.lblMin, "lblMin");
			this.lblMin.BackColor = System.Drawing.Color.Transparent;
			this.lblMin.Name = "lblMin";
			// 
			// btnNewFMP
			// 
			resources.ApplyResources(this.btnNewFMP, "btnNewFMP");
			this.btnNewFMP.Name = "btnNewFMP";
			this.btnNewFMP.VisualStyle = Janus.Windows.UI.VisualStyle.OutlookExpress;
			this.btnNewFMP.Click += new System.EventHandler(this.btnNewFMP_Click);
			// 
			// btnSelectMP
			// 
			resources.ApplyResources(this.btnSelectMP, "btnSelectMP");
			this.btnSelectMP.Name = "btnSelectMP";
			this.btnSelectMP.VisualStyle = Janus.Windows.UI.VisualStyle.OutlookExpress;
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
			this.gridEXMPList.GridLines = Janus.Windows.GridEX.GridLines.Horizontal;
			this.gridEXMPList.GroupByBoxVisible = false;
			this.gridEXMPList.HideSelection = Janus.Windows.GridEX.HideSelection.UnfocusedRow;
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
			this.Controls.Add(this.TopRebar1);
			this.Name = "ReportA";
			this.Controls.SetChildIndex(this.TopRebar1, 0);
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
			((System.ComponentModel.ISupportInitialize)(this.grScaling)).EndInit();
			this.grScaling.ResumeLayout(false);
			this.grScaling.PerformLayout();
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
	}
}
