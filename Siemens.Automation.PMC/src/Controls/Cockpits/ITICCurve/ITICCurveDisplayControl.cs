/*
 * Plots power-quality events read from a device as points on a chart of voltage percentage against
 * logarithmic duration. Two fixed grey outline series come from the designer, and seven point
 * series are filled from the event list. A toolbar button reads the log through
 * ReadPqDataFromDevice, which stores the list and the device totals. UpdateCalendarFilter then
 * derives the working list from that stored original, optionally limited to the From/To range, and
 * DrawSeries routes each event to a series by its phase code. State survives closing through two
 * memento classes saved in Dispose and restored in ShowItem, keyed by device ID, while the
 * ChartRefreshing and ValidationPopup flags suppress date handling and messages during code-driven
 * changes.
 */
#pragma warning disable 1634, 1591

namespace Siemens.Automation.PMC.Controls.Cockpits.ITICCurve
{
    using System;
    using System.Collections.Generic;
    using Business.Devices;
    using DevExpress.XtraBars;
    using DevExpress.XtraCharts;
    using Business.Devices.PAC4200.Action;
    using PMC.Utils;
    using Ptm = Business.Properties;
    using System.Globalization;
    using System.Linq;
    using System.ComponentModel;
    using System.Windows.Forms;

    public  partial class ITICCurveDisplayControl : DisplayControl
    {
        #region fields
        /// <summary>
        /// Device whose log is read. It is set in ShowItem, and Dispose also uses its ID to build
        /// the property-bag keys when Workbench is set.
        /// </summary>
        Business.Devices.Device m_Device;

        /// <summary>
        /// Working list that DrawSeries draws. UpdateCalendarFilter resets it to
        /// m_originalPqDataList on every pass and may then replace it with a filtered copy, so
        /// filtering never alters the original.
        /// </summary>
        List<m_PqData> m_pqDataList = new List<m_PqData>();
        /// <summary>
        /// Full list from the last successful read. The filter always starts from here, so widening
        /// the date range brings back events hidden by an earlier, narrower range.
        /// </summary>
        List<m_PqData> m_originalPqDataList = new List<m_PqData>();
        /// <summary>
        /// Totals reported by the device, shown whether or not the date filter is on. In filtered
        /// mode each is the second format argument, e.g. 3 in range out of 10 in total.
        /// </summary>
        uint m_SagCounter;
        uint m_SwellCounter;
        uint m_InterruptCounter;

        /// <summary>
        /// Counts within the date range. They are recomputed only when the filter is on and the
        /// list is not null; otherwise they keep their last values.
        /// </summary>
        int m_SagFilteredCounter;
        int m_SwellFilteredCounter;
        int m_InterruptionFilteredCounter;

        /// <summary>
        /// Labels for tooltip hints and series names, filled by SetTooltipHints from the constants
        /// below according to the phase naming scheme. DrawSeries reads them, so SetTooltipHints
        /// must run before drawing.
        /// </summary>
        private string m_L1;
        private string m_L2;
        private string m_L3;
        private string m_L1L2;
        private string m_L1L3;
        private string m_L2L3;
        private string m_L1L2L3;
        private string m_L12;
        private string m_L23;
        private string m_L31;
        private string m_L12L23;
        private string m_L23L31;
        private string m_L12L31;
        private string m_L12L23L31;

        /// <summary>
        /// Naming used when PhaseIdentifierType is IEC, for checkbox captions and point hints.
        /// </summary>
        private const string L1N = "L1N";
        private const string L2N = "L2N";
        private const string L3N = "L3N";
        private const string L12 = "L12";
        private const string L23 = "L23";
        private const string L31 = "L31";

        /// <summary>
        /// Combined labels joined by a comma and a space, used as hints for points placed in the
        /// combination series.
        /// </summary>
        private const string L1L2 = "L1N, L2N";
        private const string L1L3 = "L1N, L3N";
        private const string L2L3 = "L2N, L3N";
        private const string L1L2L3 = "L1N, L2N, L3N";
        private const string L12L23 = "L12, L23";
        private const string L23L31 = "L23, L31";
        private const string L12L31 = "L12, L31";
        private const string L12L23L31 = "L12, L23, L31";

        /// <summary>
        /// Alternative naming used whenever the phase identifier type is not IEC.
        /// </summary>
        private const string An = "an";
        private const string Bn = "bn";
        private const string Cn = "cn";
        private const string Ab = "ab";
        private const string Bc = "bc";
        private const string Ca = "ca";

        private const string AnBn = "an, bn";
        private const string AnCn = "an, cn";
        private const string BnCn = "bn, cn";
        private const string AnBnCn = "an, bn, cn";
        private const string AbBc = "ab, bc";
        private const string BcCa = "bc, ca";
        private const string CaAb = "ca, ab";
        private const string AbBcCa = "ab, bc, ca";

        /// <summary>
        /// Resource lookup for the localized captions, format strings and messages this control
        /// shows.
        /// </summary>
        private ComponentResourceManager resources = new ComponentResourceManager(typeof(ITICCurveDisplayControl));
        #endregion

        #region constructors

        /// <summary>
        /// Builds only the designer controls; m_Device stays null until ShowItem runs.
        /// </summary>
        public ITICCurveDisplayControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the display and mode to the base class before building the controls.
        /// </summary>
        public ITICCurveDisplayControl(Ptm::Display display, bool configurationMode)
            : base(display, configurationMode)
        {
            InitializeComponent();
        }

        #endregion

        #region methods

        /// <summary>
        /// Dispose runs first, which saves both mementos into the workbench property bag and
        /// removes the toolbar, and only then does the base class close.
        /// </summary>
        public override void Close()
        {
            Dispose();

            base.Close();
        }

        /// <summary>
        /// Attaches the toolbar, takes the device, restores saved state and redraws.
        /// ValidationPopup is held true for the whole pass, so restored dates or an empty list
        /// raise no messages.
        /// </summary>
        public override void ShowItem(Business.ProjectItem item)
        {
            ValidationPopup = true;

            base.ShowItem(item);

            this.Workbench.AddToRightToolbar(this.barRight);

            // Must be set before the property-bag lookups, whose keys are a fixed prefix followed
            // by this device's ID.
            this.m_Device = (Business.Devices.Device)item;

            // Restore data from property bag
            var instanceData = this.Workbench.CockpitPropertyBag.GetBag(this.GetType()).GetValue<MementoInstanceData>("InstanceData:" + this.m_Device.ID);
            // Restores lists, counters and dates. A null result means nothing was saved for this
            // device under this control type, and the defaults stay.
            if (instanceData != null) instanceData.Restore(this);

            // Restores the checkbox states, the filter toggle and the enabled state of the date
            // editors.
            var typeData = this.Workbench.CockpitPropertyBag.GetBag(this.GetType()).GetValue<MementoTypeData>("TypeData:" + this.m_Device.ID);
            if (typeData != null) typeData.Restore(this);

            // Draws from the restored lists. With no saved data the list is empty, and RefreshData
            // skips drawing.
            RefreshData();

            ValidationPopup = false;
        }

        /// <summary>
        /// Reapplies localized resources, then resets the counter labels to their default texts, so
        /// counts shown before the change do not reappear until the next filter update. Axis titles
        /// are set only when the diagram is an XYDiagram.
        /// </summary>
        public override void ChangeCulture(CultureInfo culture)
        {
            base.ChangeCulture(culture);
            new ApplyResources(this).Do(culture);

            this.checkEditCombination.Properties.Caption = this.resources.GetString("Combination.Text");
            this.SagLabel.Text = this.resources.GetString("SagDefaultText");
            this.SwellLabel.Text = this.resources.GetString("SwellDefaultText");
            this.InterruptionLabel.Text = this.resources.GetString("InterruptionDefaultText");

            var diagram = this.chartControl.Diagram as XYDiagram;
            if (diagram != null)
            {
                diagram.AxisX.Title.Text = this.resources.GetString("Duration.Text");
                diagram.AxisY.Title.Text = this.resources.GetString("Voltage.Text");
            }
        }

        /// <summary>
        /// Updates the phase captions and hint labels for the current naming scheme. It redraws
        /// only when the working list has entries, so a null or empty list leaves the chart as it
        /// is.
        /// </summary>
        public override void RefreshData()
        {
            SetPhaseCheckboxTexts();
            SetTooltipHints();
            if (this.m_pqDataList != null && this.m_pqDataList.Count > 0) UpdateCalendarFilterAndDrawSeries();
        }

        /// <summary>
        /// Each phase checkbox shows or hides one series by index: 2 to 4 for the phase-to-neutral
        /// series, 6 to 8 for the phase-to-phase series and 5 for combinations. Indexes 0 and 1 are
        /// the fixed grey outline series and are never toggled here. Focus then moves to the group
        /// box.
        /// </summary>
        private void checkEditL1N_CheckedChanged(object sender, EventArgs e)
        {
            this.chartControl.Series[2].Visible = this.checkEditL1N.Checked;
            this.PhaseGroupControl.Focus();
        }

        private void checkEditL2N_CheckedChanged(object sender, EventArgs e)
        {
            this.chartControl.Series[3].Visible = this.checkEditL2N.Checked;
            this.PhaseGroupControl.Focus();
        }

        private void checkEditL3N_CheckedChanged(object sender, EventArgs e)
        {
            this.chartControl.Series[4].Visible = this.checkEditL3N.Checked;
            this.PhaseGroupControl.Focus();
        }

        private void checkEditL12_CheckedChanged(object sender, EventArgs e)
        {
            this.chartControl.Series[6].Visible = this.checkEditL12.Checked;
            this.PhaseGroupControl.Focus();
        }

        private void checkEditL23_CheckedChanged(object sender, EventArgs e)
        {
            this.chartControl.Series[7].Visible = this.checkEditL23.Checked;
            this.PhaseGroupControl.Focus();
        }

        private void checkEditL31_CheckedChanged(object sender, EventArgs e)
        {
            this.chartControl.Series[8].Visible = this.checkEditL31.Checked;
            this.PhaseGroupControl.Focus();
        }

        private void checkEditCombination_CheckedChanged(object sender, EventArgs e)
        {
            this.chartControl.Series[5].Visible = this.checkEditCombination.Checked;
            this.PhaseGroupControl.Focus();
        }

        /// <summary>
        /// Reads the event log from the device when the toolbar button is clicked.
        /// </summary>
        private void barButtonItemLoadToPc_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.ReadPqDataFromDevice();
        }

        /// <summary>
        /// Sets the default counter texts, the captions, the hints, legend visibility and the
        /// enabled state of the date editors and the filter toggle. It then gives the seven point
        /// series a single tooltip pattern from resources.
        /// </summary>
        private void ITICCurveDisplayControl_Load(object sender, EventArgs e)
        {
            this.SagLabel.Text = this.resources.GetString("SagDefaultText");
            this.SwellLabel.Text = this.resources.GetString("SwellDefaultText");
            this.InterruptionLabel.Text = this.resources.GetString("InterruptionDefaultText");

            SetPhaseCheckboxTexts();
            SetVisibilityForLegends();
            SetTooltipHints();
            SetTimeRangeAvailability();
            SetApplyCalendarAvailability();

            // The shared tooltip controller shows a beak pointing at the hovered point.
            this.chartControl.ToolTipController = this.toolTipController;
            this.toolTipController.ShowBeak = true;

            this.chartControl.Series[2].ToolTipPointPattern =
            this.chartControl.Series[3].ToolTipPointPattern =
            this.chartControl.Series[4].ToolTipPointPattern =
            this.chartControl.Series[6].ToolTipPointPattern =
            this.chartControl.Series[7].ToolTipPointPattern =
            this.chartControl.Series[8].ToolTipPointPattern =
            this.chartControl.Series[5].ToolTipPointPattern = this.resources.GetString("TooltipPattern.Text");
        }

        /// <summary>
        /// Shows a series in the legend only when it has points, so phases with no events stay out
        /// of the legend.
        /// </summary>
        private void SetVisibilityForLegends()
        {
             this.chartControl.Series[2].ShowInLegend = this.chartControl.Series[2].Points.Any();
             this.chartControl.Series[3].ShowInLegend = this.chartControl.Series[3].Points.Any();
             this.chartControl.Series[4].ShowInLegend = this.chartControl.Series[4].Points.Any();
             this.chartControl.Series[6].ShowInLegend = this.chartControl.Series[6].Points.Any();
             this.chartControl.Series[7].ShowInLegend = this.chartControl.Series[7].Points.Any();
             this.chartControl.Series[8].ShowInLegend = this.chartControl.Series[8].Points.Any();
             this.chartControl.Series[5].ShowInLegend = this.chartControl.Series[5].Points.Any();
        }

        /// <summary>
        /// The filter must run first, because DrawSeries reads the m_pqDataList it produces.
        /// </summary>
        private void UpdateCalendarFilterAndDrawSeries()
        {
            this.UpdateCalendarFilter();

            this.DrawSeries();
        }
        /// <summary>
        /// Skipped while ChartRefreshing is true, that is, while code sets the dates. If From is
        /// later than To outside ShowItem, the user is told and the edit reverts to its previous
        /// value without a redraw.
        /// </summary>
        private void FromDateEdit_DateTimeChanged(object sender, EventArgs e)
        {
            if (!this.ChartRefreshing)
            {
                if (FromDateEdit.DateTime > ToDateEdit.DateTime && !ValidationPopup)
                {
                    FeedbackHandler.Show(this.resources.GetString("InvalidDate.Text"), "");
                    this.FromDateEdit.EditValue = this.FromDateEdit.OldEditValue;
                    return;
                }

                // A valid range refilters and redraws at once.
                UpdateCalendarFilterAndDrawSeries();

                // Moves focus off the date editor.
                this.SagLabel.Focus();
            }
        }

        /// <summary>
        /// Same rules as FromDateEdit_DateTimeChanged, except that the To editor is the one
        /// reverted.
        /// </summary>
        private void ToDateEdit_DateTimeChanged(object sender, EventArgs e)
        {
            if (!this.ChartRefreshing)
            {
                if (FromDateEdit.DateTime > ToDateEdit.DateTime && !ValidationPopup)
                {
                    FeedbackHandler.Show(this.resources.GetString("InvalidDate.Text"), "");
                    this.ToDateEdit.EditValue = this.ToDateEdit.OldEditValue;
                    return;
                }

                UpdateCalendarFilterAndDrawSeries();

                this.SagLabel.Focus();
            }
        }

        /// <summary>
        /// Reads the event log from the device through the "ReadPqData" command. When the command
        /// succeeds, it replaces both the filtered and the original list with the same list, takes
        /// the device totals, sets the date range to span the events, and redraws. Any exception is
        /// written to the console and shown to the user, and the current chart is left as it was.
        /// </summary>
        public void ReadPqDataFromDevice()
        {
            // Filled by the callback passed to CmdDeviceAction, and stays null if that callback is
            // never invoked.
            IPqDataReader pqEventsLog = null;
            try
            {
                // read ITIC information
                this.m_Device.CmdDeviceAction(
                    this.m_Device.GetParameterSet().DictionaryCommands["ReadPqData"] as Business.Properties.Command,
                    x => { pqEventsLog = (IPqDataReader)x; });

                // When the command reports failure, nothing changes: the chart, the lists and the
                // counters remain as they were.
                if (this.m_Device.CmdDeviceActionSucceed)
                {
                    // Guards the programmatic date changes below, so the DateTimeChanged handlers
                    // neither validate nor redraw partway through the update.
                    ChartRefreshing = true;

                    // Retrieves the PqDataList list from the api that returns the ReadPqData response.
                    this.m_pqDataList = this.m_originalPqDataList = pqEventsLog.PqDataList;

                    // Get counters so that we can display SAG, SWELL and INTERRUPTION.
                    this.m_SagCounter = pqEventsLog.SagCounter;
                    this.m_SwellCounter = pqEventsLog.SwellCounter;
                    this.m_InterruptCounter = pqEventsLog.InterruptCounter;

                    // A null list stops here with a message, but an empty list only does so
                    // outside a ShowItem pass. When it stops, ChartRefreshing is cleared first, so
                    // later date edits are still handled.
                    if (this.m_pqDataList == null || (this.m_pqDataList.Count == 0 && !ValidationPopup))
                    {
                        ChartRefreshing = false;
                        FeedbackHandler.Show(this.resources.GetString("NoEvents.Text"), "");
                        return;
                    }

                    if (this.m_pqDataList != null)
                    {
                        // The range runs from the first entry's timestamp to the last entry's
                        // timestamp in list order. For example, entries at 08:00, 09:30 and 11:15
                        // give From 08:00 and To 11:15.
                        this.FromDateEdit.DateTime = this.m_pqDataList.Select(x => x.m_timestamp).FirstOrDefault();
                        this.ToDateEdit.DateTime = this.m_pqDataList.Select(x => x.m_timestamp).Last();
                    }

                    // Enables the filter toggle now that the list has entries.
                    SetApplyCalendarAvailability();

                    // Cleared before the redraw so that later date edits by the user are handled
                    // again.
                    ChartRefreshing = false;

                    this.UpdateCalendarFilterAndDrawSeries();
                }
            }
            catch (Exception ex)
            {
                // Also cleared here, so a failure partway through does not leave date handling
                // blocked.
                ChartRefreshing = false;
                Console.WriteLine(ex);
                FeedbackHandler.Show(ex.Message, "");
            }
        }

        /// <summary>
        /// The filter toggle can be used only with at least one event; a null or empty list
        /// disables it.
        /// </summary>
        private void SetApplyCalendarAvailability()
        {
            this.barCheckItemApplyCalendarFilter.Enabled = this.m_pqDataList != null && this.m_pqDataList.Count > 0;
        }

        /// <summary>
        /// Clears only the seven point series; the fixed outline series 0 and 1 keep their points.
        /// </summary>
        private void ClearPointsFromSeries()
        {
            this.chartControl.Series[2].Points.Clear();
            this.chartControl.Series[3].Points.Clear();
            this.chartControl.Series[4].Points.Clear();
            this.chartControl.Series[6].Points.Clear();
            this.chartControl.Series[7].Points.Clear();
            this.chartControl.Series[8].Points.Clear();
            this.chartControl.Series[5].Points.Clear();
        }

        /// <summary>
        /// Rebuilds the point series from m_pqDataList. Codes 1, 2 and 4 go to series 2 to 4, and
        /// codes 64, 128 and 256 go to series 6 to 8. Sums of these codes go to combination series
        /// 5 with a hint naming the phases. Any code not listed adds no point.
        /// </summary>
        private void DrawSeries()
        {
            this.ClearPointsFromSeries();

            // Outside ShowItem, a null or empty list updates the legends and tells the user that
            // no events fall in the range. During ShowItem it falls through silently, and only the
            // legend is updated.
            if (this.m_pqDataList == null || this.m_pqDataList.Count == 0)
            {
                if (!ValidationPopup)
                {
                    this.SetVisibilityForLegends();
                    FeedbackHandler.Show(this.resources.GetString("NoEventsForSelectedRange.Text"), "");
                    return;
                }
            }

            if (this.m_pqDataList != null && this.m_pqDataList.Count > 0)
            {
                foreach (var value in m_pqDataList)
                {
                    // Example: an event with phase code 320, which is 64 plus 256, lands in series
                    // 5 with the hint m_L12L31.
                    var phase = value.m_phases;
                    switch (phase)
                    {
                        case 1:
                            // Duration becomes the argument and voltage the value, both rounded to
                            // two decimals, e.g. 0.1234 becomes 0.12. Single-phase series also
                            // take the current label as their name and legend text, so a change of
                            // naming scheme shows at the next draw.
                            var pointL1 = new SeriesPoint(Math.Round(value.m_duration,2), new double[] { Math.Round(value.m_voltage,2) });
                            this.chartControl.Series[2].Name = this.m_L1;
                            pointL1.ToolTipHint = this.m_L1;
                            this.chartControl.Series[2].Points.Add(pointL1);
                            this.chartControl.Series[2].LegendText = this.m_L1;
                            break;
                        case 2:
                            var pointL2 = new SeriesPoint(Math.Round(value.m_duration,2), new double[] { Math.Round(value.m_voltage,2) });
                            this.chartControl.Series[3].Name = this.m_L2;
                            pointL2.ToolTipHint = this.m_L2;
                            this.chartControl.Series[3].Points.Add(pointL2);
                            this.chartControl.Series[3].LegendText = this.m_L2;
                            break;
                        case 4:
                            var pointL3 = new SeriesPoint(Math.Round(value.m_duration,2), new double[] { Math.Round(value.m_voltage,2) });
                            this.chartControl.Series[4].Name = this.m_L3;
                            pointL3.ToolTipHint = this.m_L3;
                            this.chartControl.Series[4].Points.Add(pointL3);
                            this.chartControl.Series[4].LegendText = this.m_L3;
                            break;
                        case 64:
                            var point12 = new SeriesPoint(Math.Round(value.m_duration,2), new double[] { Math.Round(value.m_voltage,2) });
                            this.chartControl.Series[6].Name = this.m_L12;
                            point12.ToolTipHint = this.m_L12;
                            this.chartControl.Series[6].Points.Add(point12);
                            this.chartControl.Series[6].LegendText = this.m_L12;
                            break;
                        case 128:
                            var point23 = new SeriesPoint(Math.Round(value.m_duration,2), new double[] { Math.Round(value.m_voltage,2) });
                            this.chartControl.Series[7].Name = this.m_L23;
                            point23.ToolTipHint = this.m_L23;
                            this.chartControl.Series[7].Points.Add(point23);
                            this.chartControl.Series[7].LegendText = this.m_L23;
                            break;
                        case 256:
                            var point31 = new SeriesPoint(Math.Round(value.m_duration,2), new double[] { Math.Round(value.m_voltage,2) });
                            this.chartControl.Series[8].Name = this.m_L31;
                            point31.ToolTipHint = this.m_L31;
                            this.chartControl.Series[8].Points.Add(point31);
                            this.chartControl.Series[8].LegendText = this.m_L31;
                            break;
                        // Combination cases keep the series name set from resources and differ
                        // only by their hint, which the tooltip shows.
                        case 3:
                            var point1To2 = new SeriesPoint(Math.Round(value.m_duration,2), new double[] { Math.Round(value.m_voltage,2) });
                            point1To2.ToolTipHint = this.m_L1L2;
                            this.chartControl.Series[5].Points.Add(point1To2);
                            break;
                        case 5:
                            var point1To3 = new SeriesPoint(Math.Round(value.m_duration,2), new double[] { Math.Round(value.m_voltage,2) });
                            point1To3.ToolTipHint = this.m_L1L3;
                            this.chartControl.Series[5].Points.Add(point1To3);
                            break;
                        case 6:
                            var point2To3 = new SeriesPoint(Math.Round(value.m_duration,2), new double[] { Math.Round(value.m_voltage,2) });
                            point2To3.ToolTipHint = this.m_L2L3;
                            this.chartControl.Series[5].Points.Add(point2To3);
                            break;
                        case 7:
                            var point123 = new SeriesPoint(Math.Round(value.m_duration,2), new double[] { Math.Round(value.m_voltage,2) });
                            point123.ToolTipHint = this.m_L1L2L3;
                            this.chartControl.Series[5].Points.Add(point123);
                            break;

                        case 192:
                            var point12To23 = new SeriesPoint(Math.Round(value.m_duration,2), new double[] { Math.Round(value.m_voltage,2) });
                            point12To23.ToolTipHint = this.m_L12L23;
                            this.chartControl.Series[5].Points.Add(point12To23);
                            break;

                        case 320:
                            var point12To31 = new SeriesPoint(Math.Round(value.m_duration,2), new double[] { Math.Round(value.m_voltage,2) });
                            point12To31.ToolTipHint = this.m_L12L31;
                            this.chartControl.Series[5].Points.Add(point12To31);
                            break;

                        case 384:
                            var point23To31 = new SeriesPoint(Math.Round(value.m_duration,2), new double[] { Math.Round(value.m_voltage,2) });
                            point23To31.ToolTipHint = this.m_L23L31;
                            this.chartControl.Series[5].Points.Add(point23To31);
                            break;

                        case 448:
                            var point12To23To31 = new SeriesPoint(Math.Round(value.m_duration,2), new double[] { Math.Round(value.m_voltage,2) });
                            point12To23To31.ToolTipHint = this.m_L12L23L31;
                            this.chartControl.Series[5].Points.Add(point12To23To31);
                            break;
                    }
                }
            }

            // Legend visibility follows the new point counts.
            this.SetVisibilityForLegends();
        }

        /// <summary>
        /// Always restarts from the original list, so successive range changes do not narrow the
        /// result step by step. With the toggle on, it keeps events inside From and To and counts
        /// them by m_eventID, 38 for sag, 39 for swell and 40 for interruption, then shows filtered
        /// versus total counts. With the toggle off, the labels show totals only.
        /// </summary>
        private void UpdateCalendarFilter()
        {
            this.m_pqDataList = this.m_originalPqDataList;
            if (this.barCheckItemApplyCalendarFilter.Down)
            {
                if (this.m_pqDataList != null)
                {
                    // ToList builds a new list, so m_originalPqDataList stays whole. Both ends are
                    // inclusive: with From 10:00 and To 12:00, events at 10:00 and 12:00 are kept
                    // and one at 12:01 is dropped.
                    this.m_pqDataList = this.m_pqDataList.Where(x => x.m_timestamp >= this.FromDateEdit.DateTime && x.m_timestamp <= this.ToDateEdit.DateTime).ToList();
                    this.m_SagFilteredCounter = this.m_pqDataList.Count(x => x.m_eventID == 38);
                    this.m_SwellFilteredCounter = this.m_pqDataList.Count(x => x.m_eventID == 39);
                    this.m_InterruptionFilteredCounter = this.m_pqDataList.Count(x => x.m_eventID == 40);
                }

                // Each format string takes the filtered count first and the device total second.
                this.SagLabel.Text = string.Format(this.resources.GetString("SagFiltered.Text"), this.m_SagFilteredCounter, this.m_SagCounter);
                this.SwellLabel.Text = string.Format(this.resources.GetString("SwellFiltered.Text"), this.m_SwellFilteredCounter, this.m_SwellCounter);
                this.InterruptionLabel.Text = string.Format(this.resources.GetString("InterruptionFiltered.Text"), this.m_InterruptionFilteredCounter, this.m_InterruptCounter);

            }
            else
            {
                // Unfiltered mode shows only device totals; the filtered counters keep their
                // previous values.
                this.SagLabel.Text = string.Format(this.resources.GetString("Sag.Text"), this.m_SagCounter);
                this.SwellLabel.Text = string.Format(this.resources.GetString("Swell.Text"), this.m_SwellCounter);
                this.InterruptionLabel.Text = string.Format(this.resources.GetString("Interruption.Text"), this.m_InterruptCounter);
            }
        }

        /// <summary>
        /// Enables or disables the date editors to match the toggle, then refilters from the
        /// original list and redraws.
        /// </summary>
        private void barCheckItemApplyCalendarFilter_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            this.SetTimeRangeAvailability();
            UpdateCalendarFilterAndDrawSeries();
        }

        /// <summary>
        /// The date editors can be edited only while the calendar filter is on; with it off, their
        /// range is ignored, so they are disabled.
        /// </summary>
        private void SetTimeRangeAvailability()
        {
            if (this.barCheckItemApplyCalendarFilter.Down)
            {
                this.FromDateEdit.Enabled = true;
                this.ToDateEdit.Enabled = true;
            }
            else
            {
                this.FromDateEdit.Enabled = false;
                this.ToDateEdit.Enabled = false;
            }
        }

        /// <summary>
        /// Checkbox captions follow the global phase naming scheme. IEC uses the L-style names, and
        /// any other setting uses the letter pairs.
        /// </summary>
        private void SetPhaseCheckboxTexts()
        {
            if (PowerManagement.PhaseIdentifierType == PhaseIdentifierType.IEC)
            {
                this.checkEditL1N.Text = L1N;
                this.checkEditL2N.Text = L2N;
                this.checkEditL3N.Text = L3N;
                this.checkEditL12.Text = L12;
                this.checkEditL23.Text = L23;
                this.checkEditL31.Text = L31;
            }
            else
            {
                this.checkEditL1N.Text = An;
                this.checkEditL2N.Text = Bn;
                this.checkEditL3N.Text = Cn;
                this.checkEditL12.Text = Ab;
                this.checkEditL23.Text = Bc;
                this.checkEditL31.Text = Ca;
            }
        }

        /// <summary>
        /// Fills the label fields that DrawSeries uses for hints and series names from the same
        /// global setting, including the comma-joined combination labels.
        /// </summary>
        private void SetTooltipHints()
        {
            if (PowerManagement.PhaseIdentifierType == PhaseIdentifierType.IEC)
            {
                this.m_L1 = L1N;
                this.m_L2 = L2N;
                this.m_L3 = L3N;
                this.m_L1L2 = L1L2;
                this.m_L1L3 = L1L3;
                this.m_L2L3 = L2L3;
                this.m_L1L2L3 = L1L2L3;
                this.m_L12 = L12;
                this.m_L23 = L23;
                this.m_L31 = L31;
                this.m_L12L23 = L12L23;
                this.m_L23L31 = L23L31;
                this.m_L12L31 = L12L31;
                this.m_L12L23L31 = L12L23L31;
            }
            else
            {
                this.m_L1 = An;
                this.m_L2 = Bn;
                this.m_L3 = Cn;
                this.m_L1L2 = AnBn;
                this.m_L1L3 = AnCn;
                this.m_L2L3 = BnCn;
                this.m_L1L2L3 = AnBnCn;
                this.m_L12 = Ab;
                this.m_L23 = Bc;
                this.m_L31 = Ca;
                this.m_L12L23 = AbBc;
                this.m_L23L31 = BcCa;
                this.m_L12L31 = CaAb;
                this.m_L12L23L31 = AbBcCa;
            }

        }
        #endregion

        #region classes

        /// <summary>
        /// Saves view settings: the enabled and pressed state of the filter toggle, each phase
        /// checkbox state and the enabled state of the date editors. It is created in Dispose and
        /// applied in ShowItem after MementoInstanceData.
        /// </summary>
        private class MementoTypeData
        {
            private readonly bool m_ApplyCalendarFilterChecked;
            private readonly bool m_ApplyCalendarFilterEnabled;
            private readonly CheckState m_CheckEditL1N;
            private readonly CheckState m_CheckEditL2N;
            private readonly CheckState m_CheckEditL3N;
            private readonly CheckState m_CheckEditL12;
            private readonly CheckState m_CheckEditL23;
            private readonly CheckState m_CheckEditL31;
            private readonly CheckState m_CheckEditCombination;
            private readonly bool m_FromDateEnable;
            private readonly bool m_ToDateEnable;

            public MementoTypeData(ITICCurveDisplayControl control)
            {
                this.m_ApplyCalendarFilterEnabled = control.barCheckItemApplyCalendarFilter.Enabled;
                this.m_ApplyCalendarFilterChecked = control.barCheckItemApplyCalendarFilter.Down;
                this.m_CheckEditL1N = control.checkEditL1N.CheckState;
                this.m_CheckEditL2N = control.checkEditL2N.CheckState;
                this.m_CheckEditL3N = control.checkEditL3N.CheckState;
                this.m_CheckEditL12 = control.checkEditL12.CheckState;
                this.m_CheckEditL23 = control.checkEditL23.CheckState;
                this.m_CheckEditL31 = control.checkEditL31.CheckState;
                this.m_CheckEditCombination = control.checkEditCombination.CheckState;
                this.m_FromDateEnable = control.FromDateEdit.Enabled;
                this.m_ToDateEnable = control.ToDateEdit.Enabled;
            }

            /// <summary>
            /// Writes each saved setting back to its control.
            /// </summary>
            public void Restore(ITICCurveDisplayControl control)
            {
                control.barCheckItemApplyCalendarFilter.Enabled = this.m_ApplyCalendarFilterEnabled;
                control.barCheckItemApplyCalendarFilter.Down = this.m_ApplyCalendarFilterChecked;
                control.checkEditL1N.CheckState = this.m_CheckEditL1N;
                control.checkEditL2N.CheckState = this.m_CheckEditL2N;
                control.checkEditL3N.CheckState = this.m_CheckEditL3N;
                control.checkEditL12.CheckState = this.m_CheckEditL12;
                control.checkEditL23.CheckState = this.m_CheckEditL23;
                control.checkEditL31.CheckState = this.m_CheckEditL31;
                control.checkEditCombination.CheckState = this.m_CheckEditCombination;
                control.FromDateEdit.Enabled = this.m_FromDateEnable;
                control.ToDateEdit.Enabled = this.m_ToDateEnable;
            }
        }

        /// <summary>
        /// Saves data state: the original and working lists, the device and filtered counters, and
        /// the From and To dates. Reopening the control for the same device can then redraw without
        /// reading the device again.
        /// </summary>
        private class MementoInstanceData
        {
            // Dynamic data from instance
            private readonly List<m_PqData> m_pqDataList;
            private readonly List<m_PqData> m_originalPqDataList;
            private readonly uint m_SagCounter;
            private readonly uint m_SwellCounter;
            private readonly uint m_InterruptCounter;
            private readonly int m_SagFilteredCounter;
            private readonly int m_SwellFilteredCounter;
            private readonly int m_InterruptionFilteredCounter;
            private readonly DateTime m_FromDate;
            private readonly DateTime m_ToDate;

            public MementoInstanceData(ITICCurveDisplayControl control)
            {
                // Stores references to the control's list objects rather than building new lists.
                this.m_pqDataList = control.m_pqDataList;
                this.m_originalPqDataList = control.m_originalPqDataList;
                this.m_SagCounter = control.m_SagCounter;
                this.m_SwellCounter = control.m_SwellCounter;
                this.m_InterruptCounter = control.m_InterruptCounter;
                this.m_SagFilteredCounter = control.m_SagFilteredCounter;
                this.m_SwellFilteredCounter = control.m_SwellFilteredCounter;
                this.m_InterruptionFilteredCounter = control.m_InterruptionFilteredCounter;
                this.m_FromDate = control.FromDateEdit.DateTime;
                this.m_ToDate = control.ToDateEdit.DateTime;
            }

            /// <summary>
            /// Writes the saved data back into the control's fields and date editors.
            /// </summary>
            public void Restore(ITICCurveDisplayControl control)
            {
                control.m_pqDataList = this.m_pqDataList;
                control.m_originalPqDataList = this.m_originalPqDataList;
                control.m_SagCounter = this.m_SagCounter;
                control.m_SwellCounter = this.m_SwellCounter;
                control.m_InterruptCounter = this.m_InterruptCounter;
                control.m_SagFilteredCounter = this.m_SagFilteredCounter;
                control.m_SwellFilteredCounter = this.m_SwellFilteredCounter;
                control.m_InterruptionFilteredCounter = this.m_InterruptionFilteredCounter;
                // Raised around the date assignments so the DateTimeChanged handlers neither
                // validate the restored range nor redraw. ShowItem redraws afterwards through
                // RefreshData.
                control.ChartRefreshing = true;
                control.FromDateEdit.DateTime = this.m_FromDate; 
                control.ToDateEdit.DateTime = this.m_ToDate;
                control.ChartRefreshing = false;
            }
        }
        #endregion
    }
}
