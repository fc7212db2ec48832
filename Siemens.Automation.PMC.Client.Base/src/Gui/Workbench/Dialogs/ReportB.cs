/*
 * Edits a report B task. The constructor builds the designer controls, calls CloneTask, and then
 * fills the controls from the task. StoreAllFieldsIntoObj writes the control values back into the
 * task before the base class stores its own fields. The chosen measurement is kept as one element
 * in the read-only edtMeasurement box, with the element itself in its Tag. It can come from the
 * task's first combined MP entry, from a drag and drop, or from a call to AddMPEntry, and
 * IsPermitted decides which data objects are accepted.
 */
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportB;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
  public partial class ReportB : BaseReport
  {
    /// <summary>
    /// The task being edited; the Task property hands it to the base class, and every populate and
    /// store step reads or writes it directly.
    /// </summary>
    private Siemens.Automation.PMC.Base.DOM.Tasks.ReportB.ReportBTask report;

    #region Constructors
    /// <summary>
    /// InitializeComponent must run first because it creates the controls that SetControlSize and
    /// PopulateAllFields use.
    /// </summary>
    public ReportB(Siemens.Automation.PMC.Base.DOM.Tasks.ReportB.ReportBTask report)
		{
      this.report = report;
			InitializeComponent();
      this.SetControlSize();
			this.CloneTask();
			this.PopulateAllFields();
    }

    /// <summary>
    /// This runs after InitializeComponent, so these AutoSize values win over whatever the
    /// resources applied.
    /// </summary>
    private void SetControlSize()
    {
      this.cbStatistics.AutoSize = true;
      this.rbAbsolute.AutoSize = true;
      this.rbRelative.AutoSize = true;
    }
    #endregion

      #region implement abstract members
    protected override Siemens.Automation.PMC.Base.DOM.Tasks.DataProcessTask Task
    {
      get { return report; }
    }

    /// <summary>
		/// Retrieves the state of the task object and sets the corresponding widgets accordingly.
		/// </summary>
		public override void PopulateAllFields()
    {
      base.PopulateAllFields();


      // first populate all controls with their possible values
      this.rbAbsolute.Checked = (report.ScalingY == ScalingYAxis.Absolute);
      // If ScalingY is neither Absolute nor Relative, both radio buttons stay unchecked.
      this.rbRelative.Checked = (report.ScalingY == ScalingYAxis.Relative);

      // Items are appended on every call. The selected index is the enum's numeric value, so the
      // item list must follow the enum's numeric order.
      this.cobScalingX.Items.AddRange(PropertyDictionary.getLocalizedComboBoxItems(typeof(ScalingXAxis )));
      this.cobScalingX.SelectedIndex = (int) report.ScalingX;
      this.clcIntervalStart.Value = report.IntervalStart;


      this.edtManualValue.Value = report.DemandManualValue;

			this.cobDemandSetting.Items.AddRange(PropertyDictionary.getLocalizedComboBoxItems( typeof(DemandEnum) ) );
			// Setting SelectedIndex raises cobDemandSetting_SelectedIndexChanged, which enables or
			// disables the manual value and interval start controls to match the loaded demand.
			this.cobDemandSetting.SelectedIndex = (int) report.Demand;
	    
      // then set the content of the controls accordingly
      try
      {
        // An empty or null list throws here and the exception is swallowed, so the measurement box
        // stays blank and its Tag stays null.
        this.edtMeasurement.Text = report.CombinedMPList[0].Name;
        this.edtMeasurement.Tag = report.CombinedMPList[0] ;
      }
      catch (Exception)
      {
      }
      this.cbStatistics.Checked = report.DoStatistics;
    }

    /// <summary>
		/// Takes the control's current settings and applies them to the task object.
		/// </summary>
    public override void StoreAllFieldsIntoObj()
     {
       // Any state other than rbAbsolute checked is saved as Relative.
       if (this.rbAbsolute.Checked)
         report.ScalingY = ScalingYAxis.Absolute;
       else
         report.ScalingY = ScalingYAxis.Relative;
       // Turns the localized item text back into its enum value.
       report.ScalingX = (ScalingXAxis)PropertyDictionary.getRawValue(typeof(ScalingXAxis), this.cobScalingX.SelectedItem.Text);
       report.IntervalStart = this.clcIntervalStart.Value;
       report.DemandManualValue = Convert.ToDouble(this.edtManualValue.Value);
       report.Demand = (DemandEnum)PropertyDictionary.getRawValue(typeof(DemandEnum), this.cobDemandSetting.SelectedItem.Text);
  
       // The MP list is replaced only when Tag holds a ConfigurableElement; otherwise the task
       // keeps its current list. The replacement list always has exactly one element.
       if (this.edtMeasurement.Tag != null && this.edtMeasurement.Tag is Siemens.Automation.PMC.Base.DOM.Framework.ConfigurableElement)
       {
         List<Siemens.Automation.PMC.Base.DOM.Framework.ConfigurableElement> tmp = new List<Siemens.Automation.PMC.Base.DOM.Framework.ConfigurableElement>();
         tmp.Add(this.edtMeasurement.Tag as Siemens.Automation.PMC.Base.DOM.Framework.ConfigurableElement);
         ReadOnlyCollection<Siemens.Automation.PMC.Base.DOM.Framework.ConfigurableElement> mpListTmp = new ReadOnlyCollection<Siemens.Automation.PMC.Base.DOM.Framework.ConfigurableElement>(tmp);
         report.CombinedMPList = mpListTmp;
       }
       
       report.DoStatistics = this.cbStatistics.Checked;
       base.StoreAllFieldsIntoObj();

     }
      #endregion

    private void btnSelectMP_Click(object sender, EventArgs e)
    {
      // The isChildVisible flag stops a second selection form from opening while one is already
      // shown.
      if (this.isChildVisible == false)
      {
        ReportObjectsForm dlgReportObjects = new ReportObjectsForm();
        dlgReportObjects.ParentFormular = this;
        dlgReportObjects.TaskMode = ReportObjectsForm.TaskModeEnum.Project;
        dlgReportObjects.TreeModelType1 = WorkbenchSingleton.Instance.ActiveProjectContainer.Project.EDTTree;

        this.StartPosition = FormStartPosition.Manual;
        // Shift left the main formular
        Left = Left - (dlgReportObjects.Width / 2);
        dlgReportObjects.Left = Left + Width;
        dlgReportObjects.Top = Top;

        dlgReportObjects.Show(this);

        this.isChildVisible = true;
      }
    }

    /// <summary>
    /// Only a valid TransferContainer is processed. AddMPEntry repeats the permission check, so a
    /// drop that DragEnter would refuse is ignored.
    /// </summary>
    private void edtMeasurement_DragDrop(object sender, DragEventArgs e)
    {
      Siemens.Automation.PMC.Client.Base.Gui.Common.TransferContainer tranferableContainer = e.Data.GetData(typeof(Siemens.Automation.PMC.Client.Base.Gui.Common.TransferContainer)) 
                                                                                            as Siemens.Automation.PMC.Client.Base.Gui.Common.TransferContainer;
      Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode tmpBaseNode = null;
      if (tranferableContainer != null && tranferableContainer.IsValidBaseNode())
      {
        // Get the BaseNode
        tmpBaseNode = tranferableContainer.GetBaseNode();
        
        // Add the Object to the MP list
        AddMPEntry(tmpBaseNode);
      }
    }

    private void edtMeasurement_DragEnter(object sender, DragEventArgs e)
    {
      // The effect defaults to None, so anything not proven permissible shows a no-drop cursor.
      e.Effect = DragDropEffects.None;

        Siemens.Automation.PMC.Client.Base.Gui.Common.TransferContainer tranferableContainer = e.Data.GetData(typeof(Siemens.Automation.PMC.Client.Base.Gui.Common.TransferContainer))
                                                                                            as Siemens.Automation.PMC.Client.Base.Gui.Common.TransferContainer;
        Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode tmpBaseNode = null;
        if (tranferableContainer != null && tranferableContainer.IsValidBaseNode())
        {
          // Get the BaseNode
          tmpBaseNode = tranferableContainer.GetBaseNode();
          
            if (tmpBaseNode != null
                && IsPermitted(tmpBaseNode.Data))
            {
              e.Effect = DragDropEffects.Copy;
            }
           
        
        }
    }

    /// <summary>
    /// On success, the name is shown and the data object goes into Tag for StoreAllFieldsIntoObj;
    /// it returns false for a null node or a data object that is not permitted.
    /// </summary>
    public override bool AddMPEntry(Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode baseNode)
    {
      if (baseNode != null && IsPermitted(baseNode.Data))
      {
        // Show the DataObject as the selected measurement
        this.edtMeasurement.Text = baseNode.Data.Name;
        this.edtMeasurement.Tag = baseNode.Data;
        return true;
      }
      else
      {
        return false;
      }
    }

    private bool IsPermitted(Object obj)
    {
      // The first test compares exact types, so subclasses of MeasuringPoint fall through to the
      // checks below. Manual points are rejected, virtual and formula points are accepted, and
      // every other type returns false.
      if (obj.GetType() == typeof(Siemens.Automation.PMC.Base.DOM.MeasuringPoints.MeasuringPoint))
      {
        return true;
      }
      if (obj is Siemens.Automation.PMC.Base.DOM.MeasuringPoints.VirtualMeasuringPoint)
      {
        return true;
      }
      if (obj is Siemens.Automation.PMC.Base.DOM.MeasuringPoints.ManualMeasuringPoint)
      {
        return false;
      }
      if (obj is Siemens.Automation.PMC.Base.DOM.MeasuringPoints.FormulaMeasuringPoint)
      {
        return true;
      }
      // else
      return false;
    }

    private void cobDemandSetting_SelectedIndexChanged(object sender, EventArgs e)
    {

      // Index 0 enables only the manual value, index 2 enables only the interval start, and any
      // other index disables both.
      if (this.cobDemandSetting.SelectedIndex == 0)
      {
        this.edtManualValue.Enabled = true;
        this.lblManualValue.Enabled = true;
        this.clcIntervalStart.Enabled = false;
        this.lblIntervalStart.Enabled = false;
        
      }
      else if (this.cobDemandSetting.SelectedIndex == 2)
      {
        this.edtManualValue.Enabled = false;
        this.lblManualValue.Enabled = false;
        this.clcIntervalStart.Enabled = true;
        this.lblIntervalStart.Enabled = true;
      }
      else
      {
        this.edtManualValue.Enabled = false;
        this.lblManualValue.Enabled = false;
        this.clcIntervalStart.Enabled = false;
        this.lblIntervalStart.Enabled = false;
      }
    }

  }
}
