/*
 * A settings dialog edits a report task that is bound to one measuring point and a statistics
 * switch, on top of the shared report settings kept by BaseReport. The constructor stores the
 * task, builds the controls, calls CloneTask and then PopulateAllFields, which copies the task's
 * first point and DoStatistics into the controls. A point reaches the read-only field by a drag
 * onto it, which goes through AddMPEntry, or from a ReportObjectsForm opened beside the dialog.
 * StoreAllFieldsIntoObj writes the field's Tag back as a one-element read-only list, and the
 * checkbox back to DoStatistics.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportC;
using Siemens.Automation.PMC.Client.Base.Gui.Common;
using TransferContainer = Siemens.Automation.PMC.Client.Base.Gui.Common.TransferContainer;


namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
    /// <summary>
    /// Settings dialog for a report on one measuring point, with an optional statistics switch.
    /// </summary>
    public class ReportC : BaseReport
    {
        /// <summary>
        /// The task being edited; the Task override hands it to the base class, and the populate
        /// and store methods read and write it directly.
        /// </summary>
        private ReportCTask report;
        private System.ComponentModel.IContainer components;
        protected Janus.Windows.EditControls.UIGroupBox grObjects;
        private Janus.Windows.EditControls.UICheckBox cbStatistics;

        // MP
        protected Janus.Windows.GridEX.EditControls.EditBox edtMeasurement;
        internal Janus.Windows.EditControls.UIButton btnSelectMP;
        protected System.Windows.Forms.Label lblMeasurement;


        public ReportC(ReportCTask report)
        {
            // Assigned before the other calls, because Task returns this field and is null until
            // then.
            this.report = report;
            InitializeComponent();
            // Runs after InitializeComponent, since cbStatistics only exists once that has run.
            SetControlSize();

            CloneTask();

            // Runs last, so every control it fills already exists.
            PopulateAllFields();
        }

        private void SetControlSize()
        {
            cbStatistics.AutoSize = true;
        }

        #region Properties
        protected override DataProcessTask Task
        {
            get { return report; }
        }
        #endregion

        #region Kommunikation mit der Datenstruktur
        public override void PopulateAllFields()
        {
            // The shared settings are filled before this report's own controls.
            base.PopulateAllFields();
            try
            {
                // Reads only the first entry, because this report works on a single measuring
                // point. If the list is empty, the exception is swallowed and the field stays
                // blank with a null Tag.
                edtMeasurement.Text = report.CombinedMPList[0].Name;
                edtMeasurement.Tag = report.CombinedMPList[0];
            }
            catch (Exception)
            {
            }
            cbStatistics.Checked = report.DoStatistics; 
        }

        /// <summary>
        /// Copies the dialog back into the task, the reverse of PopulateAllFields.
        /// </summary>
        public override void StoreAllFieldsIntoObj()
        {
            // A null Tag means no point was loaded or picked, so the task's existing list is left
            // as it is rather than being cleared.
            if (edtMeasurement.Tag != null)
            {
                var list = new List<ConfigurableElement>();
                list.Add(edtMeasurement.Tag as ConfigurableElement);
                // The point is wrapped in a one-element read-only collection before it is assigned
                // to CombinedMPList.
                var readOnlyList = new ReadOnlyCollection<ConfigurableElement>(list);
                report.CombinedMPList = readOnlyList;
            }

            // Written before base.StoreAllFieldsIntoObj, which runs after this report's own fields
            // are stored.
            report.DoStatistics=cbStatistics.Checked;
            base.StoreAllFieldsIntoObj();
        }
        #endregion

        #region Drag & Drop
        /// <summary>
        /// Opens the point picker beside the dialog, with the active project's tree as its source.
        /// </summary>
        private void btnSelectMP_Click(object sender, EventArgs e)
        {
            // Only one picker window is opened at a time; the flag is set after Show below.
            if (!isChildVisible)
            {
                var objectsForm = new ReportObjectsForm();
                objectsForm.ParentFormular = this;
                objectsForm.TaskMode = ReportObjectsForm.TaskModeEnum.Project;
                objectsForm.TreeModelType1 = WorkbenchSingleton.Instance.ActiveProjectContainer.Project.EDTTree;
                // Manual positioning is needed so the Left change below takes effect.
                StartPosition = FormStartPosition.Manual;
                // Moves this dialog left by half the picker's width and puts the picker against
                // its right edge. For example, a 400 px picker shifts the dialog 200 px left.
                Left -= objectsForm.Width / 2;
                // The picker's left edge is computed from the already moved dialog. For example, a
                // dialog at Left 500 and Width 600 with a 400 px picker moves to 300, and the
                // picker opens at 900.
                objectsForm.Left = Left + Width;
                objectsForm.Top = Top;
                objectsForm.Show(this);
                isChildVisible = true;
            }
        }

        private void edtMeasurement_DragDrop(object sender, DragEventArgs e)
        {
            // The as cast yields null when the dragged data is not a TransferContainer, and the
            // null check below then ignores the drop.
            var container = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;
            BaseNode node = null;

            if (container != null)
            {
                if (container.IsValidBaseNode())
                {
                    node = container.GetBaseNode();
                    // AddMPEntry checks IsPermitted again, and its result is not used here.
                    AddMPEntry(node);
                }
            }
        }

        private void edtMeasurement_DragEnter(object sender, DragEventArgs e)
        {
            // Starts at None so that anything not accepted shows the no-drop cursor and never
            // raises DragDrop.
            e.Effect = DragDropEffects.None;

            var container = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;

            BaseNode node = null;

            if (container != null)
            {

                if (container.IsValidBaseNode())
                {

                    node = container.GetBaseNode();


                    if (node != null)
                    {
                        if (IsPermitted(node.Data))
                        {
                            // Copy is the only effect this field accepts, so only a node that
                            // IsPermitted allows can be dropped.
                            e.Effect = DragDropEffects.Copy;
                        }
                    }

                }
            }

        }

        /// <summary>
        /// Returns false and leaves the field unchanged for a null node or a type IsPermitted
        /// refuses.
        /// </summary>
        public override bool AddMPEntry(BaseNode baseNode)
        {
            if (baseNode != null)
            {
                if (IsPermitted(baseNode.Data))
                {
                    edtMeasurement.Text = baseNode.Data.Name;
                    edtMeasurement.Tag = baseNode.Data;
                    // On true, both Text and Tag show the node's data, ready for
                    // StoreAllFieldsIntoObj.
                    return true;
                }
            }
            return false;
        }

        #endregion


        private bool IsPermitted(Object obj)
        {
            // The first check is an exact type match, so a subclass of MeasuringPoint passes only
            // through one of the later checks. The checks run top to bottom and the first match
            // decides.
            if (obj.GetType() == typeof(Siemens.Automation.PMC.Base.DOM.MeasuringPoints.MeasuringPoint))
            {
                return true;
            } 

            if (obj is Siemens.Automation.PMC.Base.DOM.MeasuringPoints.VirtualMeasuringPoint)
            {
                return true;
            }
            
            // Manual points are refused even though the other point kinds are accepted.
            if (obj is Siemens.Automation.PMC.Base.DOM.MeasuringPoints.ManualMeasuringPoint)
            {
                // Because the VirtualMeasuringPoint check runs first, this refusal only reaches
                // manual points that are not also virtual points.
                return false;
            }
            
            if (obj is Siemens.Automation.PMC.Base.DOM.MeasuringPoints.FormulaMeasuringPoint)
            {
                return true;
            }
            
            // Any other data, including a subclass of MeasuringPoint that matches none of the
            // checks above, is refused.
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            // The components are released only on an explicit Dispose; the base class is always
            // called afterwards.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grObjects group with the picker button, the point field, the statistics
        /// checkbox and a label, and puts it on the first tab. The inherited BaseReport controls
        /// get their resources while layout is suspended. The point field is read-only, so it can
        /// only be set by a drop or by the picker. AllowDrop lets it raise DragEnter and DragDrop.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (ReportC));
            Janus.Windows.GridEX.GridEXLayout gridEXEventList_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.grObjects = new Janus.Windows.EditControls.UIGroupBox();
            this.btnSelectMP = new Janus.Windows.EditControls.UIButton();
            this.edtMeasurement = new Janus.Windows.GridEX.EditControls.EditBox();
            this.cbStatistics = new Janus.Windows.EditControls.UICheckBox();
            this.lblMeasurement = new System.Windows.Forms.Label();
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
            this.SuspendLayout();
            // 
            // uiGroupBox2
            // 
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            // 
            // clcStartTime
            // 
            // 
            // 
            // 
            this.clcStartTime.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("clcStartTime.DropDownCalendar.Anchor")));
            this.clcStartTime.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("clcStartTime.DropDownCalendar.BackgroundImageLayout")));
            this.clcStartTime.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("clcStartTime.DropDownCalendar.FirstDayOfWeek")));
            this.clcStartTime.DropDownCalendar.FirstMonth = new System.DateTime(2006, 3, 1, 0, 0, 0, 0);
            this.clcStartTime.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("clcStartTime.DropDownCalendar.ImeMode")));
            this.clcStartTime.DropDownCalendar.Name = "";
            this.clcStartTime.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("clcStartTime.DropDownCalendar.RightToLeft")));
            this.clcStartTime.DropDownCalendar.Visible = ((bool)(resources.GetObject("clcStartTime.DropDownCalendar.Visible")));
            this.clcStartTime.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            resources.ApplyResources(this.clcStartTime, "clcStartTime");
            this.clcStartTime.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            // 
            // cobIntervall
            // 
            resources.ApplyResources(this.cobIntervall, "cobIntervall");
            // 
            // gbReportOutput
            // 
            resources.ApplyResources(this.gbReportOutput, "gbReportOutput");
            // 
            // gbTimeFrame
            // 
            resources.ApplyResources(this.gbTimeFrame, "gbTimeFrame");
            // 
            // cobTimeFrame
            // 
            resources.ApplyResources(this.cobTimeFrame, "cobTimeFrame");
            // 
            // clcDefinedEnd
            // 
            // 
            // 
            // 
            this.clcDefinedEnd.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("clcDefinedEnd.DropDownCalendar.Anchor")));
            this.clcDefinedEnd.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("clcDefinedEnd.DropDownCalendar.BackgroundImageLayout")));
            this.clcDefinedEnd.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("clcDefinedEnd.DropDownCalendar.FirstDayOfWeek")));
            this.clcDefinedEnd.DropDownCalendar.FirstMonth = new System.DateTime(2006, 3, 1, 0, 0, 0, 0);
            this.clcDefinedEnd.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("clcDefinedEnd.DropDownCalendar.ImeMode")));
            this.clcDefinedEnd.DropDownCalendar.Name = "";
            this.clcDefinedEnd.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("clcDefinedEnd.DropDownCalendar.RightToLeft")));
            this.clcDefinedEnd.DropDownCalendar.Visible = ((bool)(resources.GetObject("clcDefinedEnd.DropDownCalendar.Visible")));
            this.clcDefinedEnd.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            resources.ApplyResources(this.clcDefinedEnd, "clcDefinedEnd");
            this.clcDefinedEnd.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            // 
            // clcDefinedStart
            // 
            // 
            // 
            // 
            this.clcDefinedStart.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("clcDefinedStart.DropDownCalendar.Anchor")));
            this.clcDefinedStart.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("clcDefinedStart.DropDownCalendar.BackgroundImageLayout")));
            this.clcDefinedStart.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("clcDefinedStart.DropDownCalendar.FirstDayOfWeek")));
            this.clcDefinedStart.DropDownCalendar.FirstMonth = new System.DateTime(2006, 3, 1, 0, 0, 0, 0);
            this.clcDefinedStart.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("clcDefinedStart.DropDownCalendar.ImeMode")));
            this.clcDefinedStart.DropDownCalendar.Name = "";
            this.clcDefinedStart.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("clcDefinedStart.DropDownCalendar.RightToLeft")));
            this.clcDefinedStart.DropDownCalendar.Visible = ((bool)(resources.GetObject("clcDefinedStart.DropDownCalendar.Visible")));
            this.clcDefinedStart.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            resources.ApplyResources(this.clcDefinedStart, "clcDefinedStart");
            this.clcDefinedStart.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            // 
            // cbToPrinter
            // 
            resources.ApplyResources(this.cbToPrinter, "cbToPrinter");
            // 
            // edtOutputFile
            // 
            resources.ApplyResources(this.edtOutputFile, "edtOutputFile");
            // 
            // clcEndTime
            // 
            // 
            // 
            // 
            this.clcEndTime.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("clcEndTime.DropDownCalendar.Anchor")));
            this.clcEndTime.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("clcEndTime.DropDownCalendar.BackgroundImageLayout")));
            this.clcEndTime.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("clcEndTime.DropDownCalendar.FirstDayOfWeek")));
            this.clcEndTime.DropDownCalendar.FirstMonth = new System.DateTime(2006, 3, 1, 0, 0, 0, 0);
            this.clcEndTime.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("clcEndTime.DropDownCalendar.ImeMode")));
            this.clcEndTime.DropDownCalendar.Name = "";
            this.clcEndTime.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("clcEndTime.DropDownCalendar.RightToLeft")));
            this.clcEndTime.DropDownCalendar.Visible = ((bool)(resources.GetObject("clcEndTime.DropDownCalendar.Visible")));
            this.clcEndTime.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            resources.ApplyResources(this.clcEndTime, "clcEndTime");
            this.clcEndTime.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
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
            resources.ApplyResources(this.btnHelpFileDescription, "btnHelpFileDescription");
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
            resources.ApplyResources(this.gridEXEventList, "gridEXEventList");
            this.gridEXEventList.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // edtExecPath
            // 
            resources.ApplyResources(this.edtExecPath, "edtExecPath");
            // 
            // grObjects
            // 
            resources.ApplyResources(this.grObjects, "grObjects");
            this.grObjects.Controls.Add(this.btnSelectMP);
            this.grObjects.Controls.Add(this.edtMeasurement);
            this.grObjects.Controls.Add(this.cbStatistics);
            this.grObjects.Controls.Add(this.lblMeasurement);
            this.grObjects.Name = "grObjects";
            // 
            // btnSelectMP
            // 
            resources.ApplyResources(this.btnSelectMP, "btnSelectMP");
            this.btnSelectMP.Name = "btnSelectMP";
            this.btnSelectMP.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnSelectMP.Click += new System.EventHandler(this.btnSelectMP_Click);
            // 
            // edtMeasurement
            // 
            this.edtMeasurement.AcceptsReturn = true;
            this.edtMeasurement.AllowDrop = true;
            resources.ApplyResources(this.edtMeasurement, "edtMeasurement");
            this.edtMeasurement.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.edtMeasurement.Name = "edtMeasurement";
            this.edtMeasurement.ReadOnly = true;
            this.edtMeasurement.DragDrop += new System.Windows.Forms.DragEventHandler(this.edtMeasurement_DragDrop);
            this.edtMeasurement.DragEnter += new System.Windows.Forms.DragEventHandler(this.edtMeasurement_DragEnter);
            // 
            // cbStatistics
            // 
            resources.ApplyResources(this.cbStatistics, "cbStatistics");
            this.cbStatistics.Name = "cbStatistics";
            // 
            // lblMeasurement
            // 
            this.lblMeasurement.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblMeasurement, "lblMeasurement");
            this.lblMeasurement.Name = "lblMeasurement";
            // 
            // ReportC
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "ReportC";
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
            this.ResumeLayout(false);

        }
    }
}
