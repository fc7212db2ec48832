/*
 * Shows a meter's daily and monthly energy counters as two bar charts, each with a tariff 1 and a
 * tariff 2 series. The data can be read from the device, imported from a CSV file, exported to
 * CSV, cleared in the view or reset in the device. ShowItem binds the control to a device,
 * restores the data saved for that device at the last Dispose and subscribes to runtime mode
 * changes; going online reads once and starts a one-minute timer. Each read or import ends in
 * UpdateChart, which binds a rounded copy on the main context, while m_DailyMonthlyEnergyCounters
 * keeps the raw values. SetButtonState derives the toolbar from that field, m_IsOnline and the
 * device type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.PAC2200;
using Siemens.Automation.PMC.Business.Devices.PAC3120;
using Siemens.Automation.PMC.Business.Devices.PAC3200T;
using Siemens.Automation.PMC.Business.Devices.PAC3220;
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;


namespace Siemens.Automation.PMC.Controls.Cockpits.DailyMonthlyEnergyCounter
{
    /// <summary>
    /// A display control whose toolbar bar is placed in the workbench's right toolbar by ShowItem
    /// and taken out again in Dispose. Both charts share one set of label, crosshair and
    /// double-click handlers.
    /// </summary>
    public class DailyMonthlyEnergyCounterDisplayControl : DisplayControl
    {
        /// <summary>
        /// Set from the shown item in ShowItem and read by every read, import, export and memento
        /// step, so most methods need ShowItem to have run first.
        /// </summary>
        private Siemens.Automation.PMC.Business.Devices.Device m_Device;
        /// <summary>
        /// Raw counter set last read from the meter, imported from a file or restored from the
        /// memento. It is null before any load and after a failed read or failed import. Export and
        /// SetButtonState use it; the charts only ever see a rounded copy.
        /// </summary>
        private Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter.DailyMonthlyEnergyCounters m_DailyMonthlyEnergyCounters;
        /// <summary>
        /// Path of the imported file, or empty when the data came from the meter. SetChartTitle
        /// picks the file template or the device template by whether this is empty.
        /// </summary>
        private string m_LoadedFileName = string.Empty;
        /// <summary>
        /// True between a runtime-start and a runtime-stop event for this device; while true,
        /// load-from-file is disabled.
        /// </summary>
        private bool m_IsOnline;

        /// <summary>
        /// Days already met by the axis label handler, each with the colour its label was given.
        /// The list only grows, and the next new day's colour is chosen from its last entry.
        /// </summary>
        private readonly List<Tuple<DateTime, Color>> m_FoundDaysInData = new List<Tuple<DateTime, Color>>();
        /// <summary>
        /// Fires every 60000 ms, once a minute, on a thread-pool thread. OnAfterRuntimeModeChanged
        /// starts and stops it, and Close stops it.
        /// </summary>
        private readonly System.Timers.Timer m_OnlineUpdateTimer = new System.Timers.Timer(60000);

        /// <summary>
        /// Used only to log failed imports in the load-file and export handlers.
        /// </summary>
        private static readonly log4net.ILog s_Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region properties

        /// <summary>
        /// Daily chart, fed by bindingSourceChart; SetChartTitle writes its first title through
        /// this property.
        /// </summary>
        public ChartControl ChartDaily
        {
            get { return chartControl; }
        }

        /// <summary>
        /// Monthly chart, fed by bindingSourceChart2; its X axis counts in months.
        /// </summary>
        public ChartControl ChartMonthly
        {
            get { return chartControl2; }
        }

        #endregion

        #region Constructor

		/// <summary>
		/// Constructor without a display; it runs the same Init as the other constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public DailyMonthlyEnergyCounterDisplayControl()
        {
            Init();
        }

        /// <summary>
        /// Both constructors run Init, so the designer components exist before ShowItem is called.
        /// </summary>
        public DailyMonthlyEnergyCounterDisplayControl(Siemens.Automation.PMC.Business.Properties.Display display, bool configurationMode)
            : base(display, configurationMode)
        {
            Init();
        }

        #endregion

        #region Public methods

        private void Init()
        {
            // A new container is created here and again inside InitializeComponent, so the one
            // left in place is the designer's. The AddIfNotExists calls then make sure the bar
            // manager and both binding sources are in it and are released with it in Dispose.
            components = new System.ComponentModel.Container();

            InitializeComponent();

            components.AddIfNotExists(barManager);
            components.AddIfNotExists(bindingSourceChart);
            components.AddIfNotExists(bindingSourceChart2);
        }

        /// <summary>
        /// Must be called with a Device item; the cast throws for any other project item. m_Device
        /// is set before the memento lookup, the polling check and SetButtonState, because all
        /// three read it.
        /// </summary>
        public override void ShowItem(ProjectItem item)
        {
            base.ShowItem(item);

            // The bar is shown in the workbench's toolbar instead of inside this control; Dispose
            // removes it again.
            Workbench.AddToRightToolbar(barRight);

            m_Device = (Siemens.Automation.PMC.Business.Devices.Device)item;

            // Device reset is offered only for these five device classes. For any other device the
            // button is hidden completely, not just disabled.
            barButtonItemResetDailyMonthlyEnergyCounterDataInDevice.Visibility =
                        m_Device is PAC2200Device || m_Device is PAC3200TDevice || m_Device is PAC3220Device || m_Device is PAC3120Device || m_Device is PAC4200Device
                        ? BarItemVisibility.Always
                        : BarItemVisibility.Never;

            // Restores the data and file name stored per device ID in Dispose, so reopening the
            // view shows the last data without reading the meter again.
            var memento = Workbench.CockpitPropertyBag.GetBag(GetType()).GetValue<MementoOfDMCData>(m_Device.ID.ToString());
            if (memento != null)
                memento.Restore(this);

            // Both handlers are added on every ShowItem call; calling it twice would run each
            // update twice. Dispose removes only the runtime handler.
            m_OnlineUpdateTimer.Elapsed += OnUpdateTimeElapsed;
            Runtime.Runtime.Instance.AfterRuntimeModeChanged += OnAfterRuntimeModeChanged;

            // A device that is already polling never raises the mode-change event for this
            // control, so the online handling is started by hand to load data and start the timer.
            if (m_Device.IsPolling)
                OnAfterRuntimeModeChanged(this, new RuntimeEventArgs(true, m_Device));

            // Buttons and axis titles are set after the memento restore and the online start, so
            // they match the restored or freshly read data.
            SetButtonState();
            UpdateAxesTitle();

            // Fits the two chart items to the layout once the content may have changed.
            layoutControl1.BestFit();
        }

        /// <summary>
        /// Runs on a timer thread every 60000 ms while the device is online; it reads only while
        /// the runtime is running.
        /// </summary>
        private void OnUpdateTimeElapsed(object sender, ElapsedEventArgs e)
        {
            if (Runtime.Runtime.Running)
            {
                LoadToPCAndUpdateChart();
            }
        }

        /// <summary>
        /// Stops the timer before disposing so that no further read starts on a disposed control.
        /// </summary>
        public override void Close()
        {
            m_OnlineUpdateTimer.Stop();

            base.Dispose();
            base.Close();
        }

        /// <summary>
        /// Reapplies the localized resources for the new culture, then writes the texts that code
        /// sets: series names, axis titles and chart titles.
        /// </summary>
        public override void ChangeCulture(CultureInfo culture)
        {
            base.ChangeCulture(culture);

            // Apply regional resources
            var applyResources = new ApplyResources(this);
            applyResources.Do(culture);

            // Make alle Seriesnames from base ressource
            ComponentResourceManager res = new ComponentResourceManager(GetType());
            // Series names come back from the base resources by SeriesID, so the first series of
            // the daily chart uses the key "series1.Name".
            foreach (Series series in chartControl.Series)
            {
                // Only the daily chart's series are renamed in this loop; series of chartControl2
                // are not touched here.
                series.Name = res.GetString("series{0}.Name".FormatString(series.SeriesID + 1));
            }

            // Axis and chart titles come from Resource strings, so they are written again after
            // the culture change.
            UpdateAxesTitle();
            SetChartTitle();
            layoutControl1.BestFit();
        }

        #endregion

        #region private methods

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Handler removal, the memento save and toolbar removal happen only on the disposing
            // path.
            if (disposing)
            {
                // Without a workbench, nothing is saved for the device and the workbench toolbar
                // is left alone.
                if (Workbench != null)
                {
                    Runtime.Runtime.Instance.AfterRuntimeModeChanged -= OnAfterRuntimeModeChanged;
                    // Saves the current data and file name under the device ID for the next
                    // ShowItem; m_Device must be set by then, or this throws.
                    Workbench.CockpitPropertyBag.GetBag(GetType()).SetValue(m_Device.ID.ToString(), new MementoOfDMCData(this));

                    Workbench.RemoveFromRightToolbar(barRight);
                }
                // Releases the designer components, which include the bar manager and both binding
                // sources.
                Disposer.Dispose(components);
            }
            base.Dispose(disposing);
        }

        #region Overrides of DisplayControl

        /// <inheritdoc />
        public override void RefreshData()
        {
            // Buttons are updated before the base refresh, so their enabled state follows the
            // current data and online state.
            SetButtonState();
            base.RefreshData();
        }

        #endregion

        /// <summary>
        /// The runtime raises this for every device. ShowItem also calls it directly with Running
        /// true when the device is already polling.
        /// </summary>
        private void OnAfterRuntimeModeChanged(object sender, RuntimeEventArgs e)
        {
            // Mode changes of other devices are ignored; only this device starts or stops the
            // timer.
            if (e.Device == m_Device)
            {
                // Stored before SetButtonState so the file button follows the new mode.
                m_IsOnline = e.Running;
                SetButtonState();

                if (e.Running)
                {
                    // Loads once straight away so the charts do not stay empty until the first
                    // tick a minute later.
                    LoadToPCAndUpdateChart();

                    m_OnlineUpdateTimer.Start();
                }
                else
                {
                    // Only the timer stops; the data already shown stays in place when the device
                    // goes offline.
                    m_OnlineUpdateTimer.Stop();
                }
            }
        }

        /// <summary>
        /// After the reset command the counters are read again, so the charts show the state of the
        /// meter after the reset. If the command is not found, only the read happens.
        /// </summary>
        private void barButtonItemResetDailyMonthlyEnergyCounterDataInDevice_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Looks up the reset command by its compare ID in the device's command tree;
            // GetCommand returns null when it is missing or filtered out by the firmware.
            Command commandAction = GetCommand(m_Device, "ResetDailyMonthlyEnergyCounter");
            if (commandAction != null)
            {
                // The callback is null, so the outcome of the reset action is not checked here.
                m_Device.CmdDeviceAction(commandAction, null);
            }

            barButtonItemLoadToPc_ItemClick(sender, e);
        }

        /// <summary>
        /// Runs only when the user answers Yes in the warning box; on No nothing changes.
        /// </summary>
        private void barButtonItemResetDailyMonthlyEnergyCounterData_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Clears only what this view holds and shows; the meter keeps its counters.
            if (FeedbackHandler.Show(Resource.DailyMonthlyEnergyCounter_DeleteDataInPcfgConfirmationQuestion_CAT_MESSAGE, string.Empty, PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Warning) == DialogResult.Yes)
            {
                // clear the running data in the DailyMonthlyEnergyCounter
                if (m_DailyMonthlyEnergyCounters != null)
                {
                    // The lists are emptied in place. A memento taken later at Dispose therefore
                    // holds this same, now empty, object.
                    m_DailyMonthlyEnergyCounters.DailyEnergyCounters.Clear();
                    m_DailyMonthlyEnergyCounters.MonthlyEnergyCounters.Clear();
                    // With no file name, a later SetChartTitle uses the device template.
                    m_LoadedFileName = string.Empty;
                }

                // delete all the data in the charts
                bindingSourceChart.DataSource =  null;
                bindingSourceChart2.DataSource = null;

                // Titles are set to the plain chart title resources, not the file or device
                // template that SetChartTitle uses.
                chartControl.Titles[0].Text = Resource.dmChartTitle1;
                chartControl2.Titles[0].Text = Resource.dmChartTitle2;

                // Zoom and scroll are reset so an emptied chart does not keep a range from the old
                // data.
                ResetZoomState((IXYDiagram2D)chartControl.Diagram);
                ResetZoomState((IXYDiagram2D)chartControl2.Diagram);

                // RefreshDataOnRepaint is false on both charts in the designer, so the charts are
                // refreshed explicitly to drop the old points.
                chartControl.RefreshData();
                chartControl2.RefreshData();

                SetButtonState();
            }
        }

        /// <summary>
        /// Turning Auto on again lets both axes show their full range, which undoes any zoom or
        /// scroll. Double-clicking a chart does the same.
        /// </summary>
        private void ResetZoomState(IXYDiagram2D diagram)
        {
            diagram.AxisX.VisualRange.Auto = true;
            diagram.AxisY.VisualRange.Auto = true;
        }

        /// <summary>
        /// Manual read from the meter; the button is enabled only for the device types that
        /// LoadToPcEnabled accepts.
        /// </summary>
        private void barButtonItemLoadToPc_ItemClick(object sender, ItemClickEventArgs e)
        {
            LoadToPCAndUpdateChart();
        }

        private void LoadToPCAndUpdateChart()
        {
            // A failed or unsupported read leaves the field null, which clears the shown data
            // source state and the file name; the charts keep their last binding.
            m_DailyMonthlyEnergyCounters = LoadToPc();
            // Data read from the meter has no file name, so later titles use the device template.
            m_LoadedFileName = string.Empty;

            if (m_DailyMonthlyEnergyCounters != null)
            {
                UpdateChart(m_DailyMonthlyEnergyCounters);
            }

            // Only updates the buttons, and only when the read returned data.
            SetAllData(m_DailyMonthlyEnergyCounters);
        }

        private void barButtonItemLoadFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            string fileName;
            // The filter offers CSV files and all files. A cancelled dialog returns before
            // anything is cleared, so the current data stays.
            if (FeedbackHandler.ShowOpenFileDialog(new FileDialogOptions { Filter = $"{Resource.FileFilterCsv}|{Resource.FileFilterAll}" }, out fileName) != DialogResult.OK)
            {
                return;
            }

            // Shown data is dropped before the import, so a file that fails to import leaves
            // nothing loaded.
            m_DailyMonthlyEnergyCounters = null;
            m_LoadedFileName = string.Empty;

            try
            {
                // The device is passed to the importer, and one of its states reports a file that
                // belongs to another device type. The importer's State decides every branch below.
                var importer = new Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter.DailyMonthlyEnergyCounterImporter(fileName, m_Device);

                switch (importer.State)
                {
                    // Loads and shows the data through ShowValideData; nothing else happens for
                    // this state.
                    case DailyMonthlyEnergyCounterImporter.ImporterState.Valid:
                        ShowValideData(importer, fileName);
                        break;

                    // Same as Valid, and it also traces how many rows the file had and how many
                    // daily and monthly entries were taken.
                    case DailyMonthlyEnergyCounterImporter.ImporterState.ValidEnergyFile:
                        ShowValideData(importer, fileName);

                        if (m_DailyMonthlyEnergyCounters != null)
                        {
                            var nbOfAllRows = importer.nbOfDays;
                            var nbOfDaily = m_DailyMonthlyEnergyCounters.DailyEnergyCounters.Count;
                            var nbOfMonthly = m_DailyMonthlyEnergyCounters.MonthlyEnergyCounters.Count;
                            FeedbackHandler.Trace(() => string.Format(Resource.DailyMonthlyEnergyCounterNumberOfExportedEnergyTraceMessage_CAT_MESSAGE, nbOfAllRows, nbOfDaily, nbOfMonthly),
                                                  () => TraceMessageType.Information);
                        }

                        break;

                    case DailyMonthlyEnergyCounterImporter.ImporterState.FileCannotBeOpened:
                        // Sent to the catch below so the corrupt-file message is shown and the
                        // error is logged.
                        throw new IOException();

                    case DailyMonthlyEnergyCounterImporter.ImporterState.NotValidDailyMonthlyEnergyCounterFile:
                        // The error is shown to the user and also written to the trace. Nothing
                        // stays loaded, because the data was dropped before the import.
                        FeedbackHandler.Show(Resource.DailyMonthlyEnergyCounterNotValidErrorMessage_CAT_MESSAGE, string.Empty, PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error);
                        FeedbackHandler.Trace(() => Resource.DailyMonthlyEnergyCounterNotValidErrorMessage_CAT_MESSAGE, () => TraceMessageType.Error);
                        break;

                    case DailyMonthlyEnergyCounterImporter.ImporterState.FileContainsAnotherDeviceType:
                        FeedbackHandler.Show(Resource.DailyMonthlyEnergyCounterFileContainsAnotherDeviceTypeTraceMessage_CAT_MESSAGE, string.Empty, PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error);
                        FeedbackHandler.Trace(() => Resource.DailyMonthlyEnergyCounterFileContainsAnotherDeviceTypeTraceMessage_CAT_MESSAGE, () => TraceMessageType.Error);
                        break;
                    // Only a message box for this state, with no trace entry.
                    case DailyMonthlyEnergyCounterImporter.ImporterState.FileExportNotPossible:
                        FeedbackHandler.Show(Resource.DailyMonthlyEnergyCounterFileContainsSummaryValuesTraceMessage_CAT_MESSAGE, string.Empty, PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error);
                        break;

                    default:
                        // Any state not listed above ends in the catch and shows the corrupt-file
                        // message.
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception exception)
            {
                // Every failure is logged with the file name and reported as a corrupt file. This
                // includes the IOException thrown for FileCannotBeOpened, the unknown-state
                // exception and errors from the importer constructor.
                s_Logger.ErrorFormat("Cannot import DailyMonthlyEnergyCounter from '{0}': {1}", fileName, exception);
                FeedbackHandler.Show(Resource.ErrorMsgDailyMonthlyEnergyCounter_FileCorrupt_CAT_MESSAGE, string.Empty, PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shared by both valid import states. The title is set after binding, so it shows the file
        /// name stored just before.
        /// </summary>
        private void ShowValideData(DailyMonthlyEnergyCounterImporter importer, string fileName)
        {
            // Nothing is shown or stored unless the importer reports that it read the counter
            // data.
            if (importer.DailyMonthlyEnergyCounterData())
            {
                // The importer's set is kept unrounded here; UpdateChart binds a rounded copy to
                // the charts.
                m_DailyMonthlyEnergyCounters = importer.DailyMonthlyEnergyCounters;
                m_LoadedFileName = fileName;
                UpdateChart(m_DailyMonthlyEnergyCounters);
                SetChartTitle();
            }
        }



           
        /// <summary>
        /// Export runs only when data is present; the button is disabled without data as well.
        /// </summary>
        private void barButtonItemExportToCsv_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_DailyMonthlyEnergyCounters != null)
            {
                ExportToCsv();
            }
        }

        /// <summary>
        /// Shared by both charts. X labels that parse as dates are shown as dates and coloured per
        /// day, and Y labels are formatted with an SI prefix.
        /// </summary>
        internal void chartControl_CustomDrawAxisLabel(object sender, CustomDrawAxisLabelEventArgs e)
        {
            if (e.Item.Axis is AxisX)
            {
                // Only string axis values are handled as dates; any other type gives null here and
                // the label keeps its default text.
                string sDate = e.Item.AxisValue as string;

                // The two label colours, a light blue and black, alternate from one newly met day
                // to the next.
                var specificColors = new Tuple<Color, Color>(Color.FromArgb(128, 128, 255), Color.Black);
                if (sDate.IsNotNullOrEmpty())
                {
                    // check if can parse axis.value to a date
                    DateTime date;
                    if (DateTime.TryParse(sDate, out date))
                    {
                        // modify format of the date axislabel
                        if (m_FoundDaysInData.Exists(item => item.Item1.ToShortDateString().Equals(date.ToShortDateString())))
                        {
                            // A day already in the list gets its time in front of its short date,
                            // plus the colour it was first given.
                            e.Item.Text = date.ToShortTimeString() + " " + date.ToShortDateString();

                            // Matches on the date part only, so any time on that day finds the
                            // same entry.
                            Tuple<DateTime, Color> x = m_FoundDaysInData.FirstOrDefault(i => i.Item1.Date.Equals(date.Date));
                            if (x != null)
                                e.Item.TextColor = x.Item2;
                        }
                        else
                        {
                            Color newColor = specificColors.Item1;
                            // Worked trace: with an empty list the first new day gets blue; the
                            // next new day finds blue last and takes black; the one after finds
                            // black last and takes blue again.
                            if (m_FoundDaysInData.Count > 0 && m_FoundDaysInData.Last().Item2 == newColor)
                                newColor = specificColors.Item2;

                            // The list is never cleared, so days stay known across reloads and are
                            // shared between both charts.
                            m_FoundDaysInData.Add(new Tuple<DateTime, Color>(date, newColor));

                            e.Item.Text = date.ToShortDateString();
                            e.Item.TextColor = newColor;
                        }
                    }
                }
            }
            else if (e.Item.Axis is AxisY || e.Item.Axis is SecondaryAxisY)
            {
                // format value of the axislabel
                double dValue = Convert.ToDouble(e.Item.AxisValue);
                // A NaN value keeps the chart's default label text.
                if (!Double.IsNaN(dValue))
                {
                    // Uses the ToSIPrefix helper with at most two decimal places.
                    e.Item.Text = dValue.ToSIPrefix("0.##");
                }
            }
        }

        private void chartControl_CustomDrawCrosshair(object sender, CustomDrawCrosshairEventArgs e)
        {
            // The label state is copied into an array first and then written back to each element
            // in the same order.
            var elements = e.CrosshairElements.Select(x => new {x.LabelElement.Visible, MarkerColor = x.LabelElement.MarkerColor, x.LabelElement.Text}).ToArray();

            int index = 0;
            foreach (CrosshairElement element in e.CrosshairElements)
            {
                element.LabelElement.Visible = elements[index].Visible;
                element.LabelElement.MarkerColor = elements[index].MarkerColor;
                element.LabelElement.Text = elements[index].Text;
                index++;
            }
        }   

        /// <summary>
        /// Implemets the event for really custom draw series point event
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DevExpress.XtraCharts.CustomDrawSeriesPointEventArgs"/> instance containing the event data.</param>
        internal void chartControl_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
        { }  

        /// <summary>
        /// Double-clicking either chart undoes zoom and scroll. The cast needs an XYDiagram, which
        /// both designer diagrams are.
        /// </summary>
        private void chartControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var diagram = (XYDiagram)((ChartControl)sender).Diagram;

            diagram.AxisX.VisualRange.Auto = true;
            diagram.AxisY.VisualRange.Auto = true;
        }

        #endregion private methods

        #region private helper methodes

        private void SetButtonState()
        {
            // Load-from-file is set from the data check and then overwritten by the online state,
            // so only the second assignment takes effect: the file button is enabled exactly while
            // offline.
            bool haveData = m_DailyMonthlyEnergyCounters != null && m_DailyMonthlyEnergyCounters.Any();

            // Export and clear need loaded data that is not empty.
            barButtonItemExportToCsv.Enabled = haveData;
            barButtonItemLoadFile.Enabled = haveData;
            barButtonItemResetDailyMonthlyEnergyCounterData.Enabled = haveData;

            barButtonItemLoadFile.Enabled = !m_IsOnline;
            // Read-from-meter depends only on the device type, not on the online state or the
            // data.
            barButtonItemLoadToPc.Enabled = LoadToPcEnabled();
        }

        /// <summary>
        /// Both titles pass the chart title resource and the file name into the chosen template.
        /// The device template gets the same two arguments, with an empty file name.
        /// </summary>
        private void SetChartTitle()
        {
            var string_p = m_LoadedFileName.IsNotNullOrEmpty();

            ChartDaily.Titles[0].Text = String.Format(string_p ? Resource.dmChartFile : Resource.dmChartDevice, Resource.dmChartTitle1, m_LoadedFileName);
            ChartMonthly.Titles[0].Text = String.Format(string_p ? Resource.dmChartFile : Resource.dmChartDevice, Resource.dmChartTitle2, m_LoadedFileName);
        }

        /// <summary>
        /// Read-from-meter is offered only for these device types, the same set that LoadToPc reads
        /// from.
        /// </summary>
        private bool LoadToPcEnabled()
        {
            if (m_Device.Handle.TypeId == TypeId.PAC2200 ||
                m_Device.Handle.TypeId == TypeId.PAC3200T ||
                m_Device.Handle.TypeId == TypeId.PAC4200 ||
                m_Device.Handle.TypeId == TypeId.PAC3220 ||
                m_Device.Handle.TypeId == TypeId.PAC3120
                )
            {
                return true;
            }

            return false;
        }

        private DailyMonthlyEnergyCounters LoadToPc()
        {
            // Without the read command in the device's command tree, nothing is read and the
            // caller keeps its charts.
            Command commandAction = GetCommand(m_Device, "ReadDailyMonthlyEnergyCounter");
            if (commandAction == null)
                return null;

            // PAC3220 and PAC3120 are matched by TypeId and the others by device class; a device
            // outside this set gives null even when the command exists.
            if (m_Device is PAC2200Device || m_Device is PAC3200TDevice || m_Device is PAC4200Device || m_Device.Handle.TypeId == TypeId.PAC3220 || m_Device.Handle.TypeId == TypeId.PAC3120)
            {
                DeviceAction readDailyMonthlyEnergyCounterAction = null;
                // The callback is expected to run before CmdDeviceAction returns, because the
                // action it assigns is read straight after the call; if it has not run, the Status
                // access below throws.
                m_Device.CmdDeviceAction(commandAction, action => readDailyMonthlyEnergyCounterAction = action);

                if (!readDailyMonthlyEnergyCounterAction.Status.IsProblematic)
                {
                    // A read whose status is problematic falls through to null, so the caller
                    // leaves the charts bound as they were.
                    return ((IReadDailyMonthlyEnergyCounters)readDailyMonthlyEnergyCounterAction).EnergyCounters;
                }
            }

            return null;
        }

        private static Command GetCommand(Siemens.Automation.PMC.Business.Devices.Device device, string compareId)
        {
            // A null device or an empty compare ID gives null without searching the tree.
            if (device == null || compareId.IsNullOrEmpty())
                return null;

            // Takes the first command with the given compare ID that the device firmware does not
            // filter out; null when there is none.
            return device.ParameterSet.CommandTree.Items.GetAllItems().Cast<ParameterSetItem>().FirstOrDefault(x => x.CompareId == compareId && !x.FilteredBySupportedFirmware(device)) as Command;
        }

        /// <summary>
        /// Writes the raw, unrounded set in the current thread's culture, with a null separator and
        /// fromOid 0 passed on to the exporter.
        /// </summary>
        private void ExportToCsv()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                // Filter index 1 selects the CSV entry, and csv is the extension the dialog adds
                // when the user types none.
                dialog.DefaultExt = "csv";
                dialog.Filter = Resource.FileFilterCsv;
                dialog.FilterIndex = 1;
                // The dialog does not ask about overwriting, because an existing file is checked
                // below and its own questions are asked there.
                dialog.OverwritePrompt = false;

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

              
                var filePath = dialog.FileName;
                if (string.IsNullOrEmpty(filePath))
                {
                    return;
                }

                // A new file is written straight away without any check.
                if (!File.Exists(filePath))
                {
                    WriteToFile(m_DailyMonthlyEnergyCounters, filePath, DailyMonthlyEnergyCounterExportType.Overwrite, Thread.CurrentThread.CurrentCulture);
                    return;
                }

                try
                {
                    // An existing file is opened with the importer first, so a foreign or
                    // unreadable file gets its own overwrite question instead of the general one.
                    DailyMonthlyEnergyCounterImporter importer = new DailyMonthlyEnergyCounterImporter(filePath, m_Device);

                    switch (importer.State)
                    {
                        case DailyMonthlyEnergyCounterImporter.ImporterState.FileCannotBeOpened:
                            // Sent to the catch, which logs the error and shows the corrupt-file
                            // message without writing anything.
                            throw new IOException();

                        case DailyMonthlyEnergyCounterImporter.ImporterState.NotValidDailyMonthlyEnergyCounterFile:
                            // OverwriteCancel is compared with Yes, so Yes stands for the
                            // overwrite choice.
                            if (FeedbackHandler.Show(Resource.DailyMonthlyEnergyCounterNotValidErrorMessage_CAT_MESSAGE, string.Empty, PmcFeedbackBoxButton.OverwriteCancel, PmcFeedbackBoxIcon.Question) == DialogResult.Yes)
                            {
                                WriteToFile(m_DailyMonthlyEnergyCounters, filePath, DailyMonthlyEnergyCounterExportType.Overwrite, Thread.CurrentThread.CurrentCulture);
                            }
                            return;

                        case DailyMonthlyEnergyCounterImporter.ImporterState.FileContainsAnotherDeviceType:


                            if (FeedbackHandler.Show(Resource.DailyMonthlyEnergyCounterFileContainsAnotherDeviceType_CAT_MESSAGE, string.Empty, PmcFeedbackBoxButton.OverwriteCancel, PmcFeedbackBoxIcon.Question) == DialogResult.Yes)
                            {
                                WriteToFile(m_DailyMonthlyEnergyCounters, filePath, DailyMonthlyEnergyCounterExportType.Overwrite, Thread.CurrentThread.CurrentCulture);
                            }
                            return;

                        // Every other state, including both valid ones and FileExportNotPossible,
                        // falls through to the general overwrite question below.
                        default:
                            break;
                    }
                }
                catch (Exception exception)
                {
                    // Nothing is written after a failed check of the existing file.
                    s_Logger.ErrorFormat("Cannot import DailyMonthlyEnergyCounter from '{0}': {1}", filePath, exception);
                    FeedbackHandler.Show(Resource.ErrorMsgDailyMonthlyEnergyCounter_FileCorrupt_CAT_MESSAGE, string.Empty, PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error);
                    return;
                }

                // A file that imports as valid counter data still needs this confirmation before
                // it is replaced.
                if (FeedbackHandler.Show(string.Format(Resource.ErrorMsgFileAlreadyExist_Overwrite_CAT_MESSAGE, filePath), string.Empty, PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question) == DialogResult.Yes)
                {
                    WriteToFile(m_DailyMonthlyEnergyCounters, filePath, DailyMonthlyEnergyCounterExportType.Overwrite, Thread.CurrentThread.CurrentCulture);
                }
            }
        }

        /// <summary>
        /// Every write path of ExportToCsv ends here. An IOException from the exporter is shown as
        /// a disk-space warning that names the path; other exceptions are not caught here.
        /// </summary>
        private void WriteToFile(Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter.DailyMonthlyEnergyCounters dailyMonthlyEnergyCounters, string filePath, DailyMonthlyEnergyCounterExportType exportType, CultureInfo exportCulture, string separator = null, uint fromOid = 0)
        {
            try
            {
                DailyMonthlyEnergyCounterExporter.Export(dailyMonthlyEnergyCounters, exportType, exportCulture, filePath, separator, fromOid, m_Device);
            }
            catch (IOException)
            {
                FeedbackHandler.Show(string.Format(Resource.ErrorMsgNotEnoughDiskSpace_CAT_MESSAGE, filePath), string.Empty, PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning);
            }
        }


        private void SetAllData(Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter.DailyMonthlyEnergyCounters dailyMonthlyEnergyCounters)
        {
            // With null data the button state is left as it is.
            if (dailyMonthlyEnergyCounters == null)
            {
                return;
            }

            // Goes through the main context, because this is also reached from the timer thread.
            Business.Commands.CommandProcessor.Instance.MainContext.Send(() => SetButtonState());
        }

        private void UpdateAxesTitle()
        {
            var diagram = (XYDiagram)chartControl.Diagram;
            var diagram2 = (XYDiagram)chartControl2.Diagram;

            // The casts above throw rather than give null for a diagram of another type, so these
            // checks only cover a missing diagram.
            if (diagram != null)
                diagram.AxisY.Title.Text = Resource.DailyMonthlyEnergyCounterDisplayControl_AxisDaily;

            if (diagram2 != null)
                diagram2.AxisY.Title.Text = Resource.DailyMonthlyEnergyCounterDisplayControl_AxisMonthly;
        }

        /// <summary>
        /// The parameter has the same name as the field and hides it here. Callers pass either the
        /// field or the memento's set.
        /// </summary>
        private void UpdateChart(Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter.DailyMonthlyEnergyCounters m_DailyMonthlyEnergyCounters)
        {
            // The charts are bound to a rounded copy, so m_DailyMonthlyEnergyCounters keeps the
            // unrounded values that export and the memento use.
            DailyMonthlyEnergyCounters RoundedDailyMonthlyEnergyCounters = new DailyMonthlyEnergyCounters();

            var roundToNumberOfDigits = 2;
            var divideBy = 1;
            if (m_Device is PAC4200Device)
                divideBy = 1000;

            // The title is refreshed even when the data is null or incomplete.
            Business.Commands.CommandProcessor.Instance.MainContext.Send(() => SetChartTitle());
            // With null data or a missing list, the binding sources keep their last data and only
            // the refresh below runs.
            if (m_DailyMonthlyEnergyCounters != null && m_DailyMonthlyEnergyCounters.DailyEnergyCounters != null && m_DailyMonthlyEnergyCounters.MonthlyEnergyCounters != null)
            {
                foreach (Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter.EnergyCounter item in m_DailyMonthlyEnergyCounters.DailyEnergyCounters)
                {
                    EnergyCounter energyCounter = new EnergyCounter();
                    energyCounter.Timestamp = item.Timestamp;
                    // PAC4200 values are divided by 1000 before rounding to two digits, all other
                    // devices by 1; for example 123456 becomes 123.46 on a PAC4200 and stays
                    // 123456 elsewhere.
                    energyCounter.WorkPortionTariff1 = Math.Round(item.WorkPortionTariff1 / divideBy, roundToNumberOfDigits);
                    energyCounter.WorkPortionTariff2 = Math.Round(item.WorkPortionTariff2 / divideBy, roundToNumberOfDigits);
                    RoundedDailyMonthlyEnergyCounters.DailyEnergyCounters.Add(energyCounter);
                }

                // Monthly entries get the same scaling and rounding as the daily ones.
                foreach (EnergyCounter item in m_DailyMonthlyEnergyCounters.MonthlyEnergyCounters)
                {
                    EnergyCounter energyCounter = new EnergyCounter();
                    energyCounter.Timestamp = item.Timestamp;
                    energyCounter.WorkPortionTariff1 = Math.Round(item.WorkPortionTariff1 / divideBy, roundToNumberOfDigits);
                    energyCounter.WorkPortionTariff2 = Math.Round(item.WorkPortionTariff2 / divideBy, roundToNumberOfDigits);
                    RoundedDailyMonthlyEnergyCounters.MonthlyEnergyCounters.Add(energyCounter);
                }

                // Binds the charts through the main context, since the one-minute update timer
                // raises Elapsed on a thread-pool thread and the chart controls must only be
                // touched on the thread that owns them. BeginInit/EndInit around the two
                // assignments keep the charts from redrawing between the daily and the monthly
                // swap.
                Business.Commands.CommandProcessor.Instance.MainContext.Send(() =>
                {
                    chartControl.BeginInit();
                    chartControl2.BeginInit();
                    try
                    {
                        bindingSourceChart.DataSource = RoundedDailyMonthlyEnergyCounters.DailyEnergyCounters;
                        bindingSourceChart2.DataSource = RoundedDailyMonthlyEnergyCounters.MonthlyEnergyCounters;
                    }
                    finally
                    {
                        chartControl.EndInit();
                        chartControl2.EndInit();
                    }
                });
            }
            // Only the daily chart is refreshed explicitly here, followed by the button update on
            // the same context.
            Business.Commands.CommandProcessor.Instance.MainContext.Send(() =>
            {
                chartControl.RefreshData();
                SetButtonState();
            });
        }

        private void chartControl2_BoundDataChanged(object sender, EventArgs e)
        {
            var diagram = (XYDiagram)chartControl2.Diagram;

            // Month labels are hidden while the monthly chart has no data source, which is the
            // case after the view is cleared.
            diagram.AxisX.Label.Visible = bindingSourceChart2.DataSource != null;
        }

        #endregion private helper methodes

        /// <summary>
        /// Keeps the data and file name of a closed view so ShowItem can show them again for the
        /// same device.
        /// </summary>
        private class MementoOfDMCData
        {
            /// <summary>
            /// Holds a reference to the control's set, not a copy, so later changes to that object,
            /// such as a clear, show up on restore.
            /// </summary>
            private readonly DailyMonthlyEnergyCounters m_DailyMonthlyEnergyCounters;
            private readonly string m_LoadedFileName;

            /// <summary>
            /// Created in Dispose and stored in the cockpit property bag under the device ID.
            /// </summary>
            public MementoOfDMCData(DailyMonthlyEnergyCounterDisplayControl control)
            {
                m_DailyMonthlyEnergyCounters = control.m_DailyMonthlyEnergyCounters;
                m_LoadedFileName = control.m_LoadedFileName; 
            }

            /// <summary>
            /// Called from ShowItem after m_Device is set, because UpdateChart reads the device
            /// type for scaling.
            /// </summary>
            public void Restore(DailyMonthlyEnergyCounterDisplayControl control)
            {
                control.m_DailyMonthlyEnergyCounters = m_DailyMonthlyEnergyCounters;
                control.m_LoadedFileName = m_LoadedFileName;

                // UpdateChart with null data binds nothing and only refreshes the titles and
                // buttons.
                control.UpdateChart(m_DailyMonthlyEnergyCounters);
                control.SetChartTitle();
                control.SetAllData(m_DailyMonthlyEnergyCounters);
            }
        }
        #region Window Forms designer generated code
        // Required designer variable.
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DailyMonthlyEnergyCounterDisplayControl));
            DevExpress.XtraCharts.SecondaryAxisX secondaryAxisX1 = new DevExpress.XtraCharts.SecondaryAxisX();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SideBySideBarSeriesView sideBySideBarSeriesView1 = new DevExpress.XtraCharts.SideBySideBarSeriesView();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SideBySideBarSeriesView sideBySideBarSeriesView2 = new DevExpress.XtraCharts.SideBySideBarSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.XYDiagram xyDiagram2 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SideBySideBarSeriesView sideBySideBarSeriesView3 = new DevExpress.XtraCharts.SideBySideBarSeriesView();
            DevExpress.XtraCharts.Series series4 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SideBySideBarSeriesView sideBySideBarSeriesView4 = new DevExpress.XtraCharts.SideBySideBarSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle2 = new DevExpress.XtraCharts.ChartTitle();
            this.bindingSourceChart = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceChart2 = new System.Windows.Forms.BindingSource(this.components);
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.chartControl = new DevExpress.XtraCharts.ChartControl();
            this.chartControl2 = new DevExpress.XtraCharts.ChartControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemChart = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemChart2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barRight = new DevExpress.XtraBars.Bar();
            this.barButtonItemResetDailyMonthlyEnergyCounterData = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemLoadToPc = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetDailyMonthlyEnergyCounterDataInDevice = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemLoadFile = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExportToCsv = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceChart2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisX1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemChart2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingSourceChart
            // 
            this.bindingSourceChart.DataSource = typeof(DailyMonthlyEnergyCounterDisplayDataCollection);
            this.bindingSourceChart2.DataSource = typeof(DailyMonthlyEnergyCounterDisplayDataCollection);
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.chartControl);
            this.layoutControl1.Controls.Add(this.chartControl2);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(563, 237, 503, 350);
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // chartControl
            // 
            this.chartControl.DataSource = this.bindingSourceChart;
            xyDiagram1.AxisX.Label.TextPattern = "{A:d}";
            xyDiagram1.AxisX.Tickmarks.MinorVisible = false;
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.Label.TextPattern = "{V:0.##}";
            xyDiagram1.AxisY.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            xyDiagram1.AxisY.Title.Text = resources.GetString("resource.Text");
            xyDiagram1.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisY.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.EnableAxisXScrolling = true;
            xyDiagram1.EnableAxisXZooming = true;
            xyDiagram1.EnableAxisYScrolling = true;
            xyDiagram1.EnableAxisYZooming = true;
            secondaryAxisX1.AxisID = 0;
            secondaryAxisX1.Name = "Secondary AxisX 1";
            secondaryAxisX1.VisibleInPanesSerializable = "";
            xyDiagram1.SecondaryAxesX.AddRange(new DevExpress.XtraCharts.SecondaryAxisX[] {
            secondaryAxisX1});
            this.chartControl.Diagram = xyDiagram1;
            this.chartControl.Legend.AlignmentHorizontal = ((DevExpress.XtraCharts.LegendAlignmentHorizontal)(resources.GetObject("chartControl.Legend.AlignmentHorizontal")));
            this.chartControl.Legend.Border.Visibility = DevExpress.Utils.DefaultBoolean.True;
            this.chartControl.Legend.MarkerSize = new System.Drawing.Size(20, 8);
            this.chartControl.Legend.Visibility = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.chartControl, "chartControl");
            this.chartControl.Name = "chartControl";
            this.chartControl.RefreshDataOnRepaint = false;
            series1.ArgumentDataMember = "Timestamp";
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series1.ColorDataMember = "WorkPortionTariff1";
            series1.CrosshairLabelPattern = "{S} : {V} kWh";
            series1.DataSource = this.bindingSourceChart;
            resources.ApplyResources(series1, "series1");
            series1.SeriesPointsSorting = DevExpress.XtraCharts.SortingMode.Ascending;
            series1.ValueDataMembersSerializable = "WorkPortionTariff1";
            sideBySideBarSeriesView1.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
            sideBySideBarSeriesView1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            sideBySideBarSeriesView1.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            series1.View = sideBySideBarSeriesView1;
            series2.ArgumentDataMember = "Timestamp";
            series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series2.ColorDataMember = "WorkPortionTariff2";
            series2.CrosshairLabelPattern = "{S} : {V} kWh";
            series2.DataSource = this.bindingSourceChart;
            resources.ApplyResources(series2, "series2");
            series2.SeriesPointsSorting = DevExpress.XtraCharts.SortingMode.Ascending;
            series2.ValueDataMembersSerializable = "WorkPortionTariff2";
            sideBySideBarSeriesView2.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
            sideBySideBarSeriesView2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(102)))), ((int)(((byte)(51)))));
            sideBySideBarSeriesView2.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            series2.View = sideBySideBarSeriesView2;
            this.chartControl.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1,
        series2};
            resources.ApplyResources(chartTitle1, "chartTitle1");
            this.chartControl.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle1});
            this.chartControl.CustomDrawCrosshair += new DevExpress.XtraCharts.CustomDrawCrosshairEventHandler(this.chartControl_CustomDrawCrosshair);
            this.chartControl.CustomDrawSeriesPoint += new DevExpress.XtraCharts.CustomDrawSeriesPointEventHandler(this.chartControl_CustomDrawSeriesPoint);
            this.chartControl.CustomDrawAxisLabel += new DevExpress.XtraCharts.CustomDrawAxisLabelEventHandler(this.chartControl_CustomDrawAxisLabel);
            this.chartControl.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.chartControl_MouseDoubleClick);
            // 
            // chartControl2
            // 
            this.chartControl2.DataSource = this.bindingSourceChart2;
            xyDiagram2.AxisX.DateTimeScaleOptions.MeasureUnit = DevExpress.XtraCharts.DateTimeMeasureUnit.Month;
            xyDiagram2.AxisX.Label.TextPattern = "{A:y}";
            xyDiagram2.AxisX.Tickmarks.MinorVisible = false;
            xyDiagram2.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram2.AxisY.Label.TextPattern = "{V:0.##}";
            xyDiagram2.AxisY.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font1")));
            xyDiagram2.AxisY.Title.Text = resources.GetString("resource.Text1");
            xyDiagram2.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram2.AxisY.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram2.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram2.EnableAxisXScrolling = true;
            xyDiagram2.EnableAxisXZooming = true;
            xyDiagram2.EnableAxisYScrolling = true;
            xyDiagram2.EnableAxisYZooming = true;
            xyDiagram2.RangeControlDateTimeGridOptions.SnapMode = DevExpress.XtraCharts.ChartRangeControlClientSnapMode.Manual;
            this.chartControl2.Diagram = xyDiagram2;
            this.chartControl2.Legend.AlignmentHorizontal = ((DevExpress.XtraCharts.LegendAlignmentHorizontal)(resources.GetObject("chartControl2.Legend.AlignmentHorizontal")));
            this.chartControl2.Legend.Border.Visibility = DevExpress.Utils.DefaultBoolean.True;
            this.chartControl2.Legend.MarkerSize = new System.Drawing.Size(20, 12);
            this.chartControl2.Legend.Visibility = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.chartControl2, "chartControl2");
            this.chartControl2.Name = "chartControl2";
            this.chartControl2.RefreshDataOnRepaint = false;
            series3.ArgumentDataMember = "Timestamp";
            series3.ColorDataMember = "WorkPortionTariff1";
            series3.CrosshairLabelPattern = "{S} : {V} kWh";
            series3.DataSource = this.bindingSourceChart2;
            resources.ApplyResources(series3, "series3");
            series3.ToolTipHintDataMember = "WorkPortionTariff1";
            series3.ValueDataMembersSerializable = "WorkPortionTariff1";
            sideBySideBarSeriesView3.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
            sideBySideBarSeriesView3.Color = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            sideBySideBarSeriesView3.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            series3.View = sideBySideBarSeriesView3;
            series4.ArgumentDataMember = "Timestamp";
            series4.ColorDataMember = "WorkPortionTariff2";
            series4.CrosshairLabelPattern = "{S} : {V} kWh";
            series4.DataSource = this.bindingSourceChart2;
            resources.ApplyResources(series4, "series4");
            series4.ToolTipHintDataMember = "WorkPortionTariff2";
            series4.ValueDataMembersSerializable = "WorkPortionTariff2";
            sideBySideBarSeriesView4.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
            sideBySideBarSeriesView4.Color = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(102)))), ((int)(((byte)(51)))));
            sideBySideBarSeriesView4.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            series4.View = sideBySideBarSeriesView4;
            this.chartControl2.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series3,
        series4};
            resources.ApplyResources(chartTitle2, "chartTitle2");
            this.chartControl2.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle2});
            this.chartControl2.CustomDrawCrosshair += new DevExpress.XtraCharts.CustomDrawCrosshairEventHandler(this.chartControl_CustomDrawCrosshair);
            this.chartControl2.CustomDrawSeriesPoint += new DevExpress.XtraCharts.CustomDrawSeriesPointEventHandler(this.chartControl_CustomDrawSeriesPoint);
            this.chartControl2.CustomDrawAxisLabel += new DevExpress.XtraCharts.CustomDrawAxisLabelEventHandler(this.chartControl_CustomDrawAxisLabel);
            this.chartControl2.BoundDataChanged += new DevExpress.XtraCharts.BoundDataChangedEventHandler(this.chartControl2_BoundDataChanged);
            this.chartControl2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.chartControl_MouseDoubleClick);
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemChart,
            this.layoutControlItemChart2});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(741, 535);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItemChart
            // 
            this.layoutControlItemChart.BestFitWeight = 1000;
            this.layoutControlItemChart.Control = this.chartControl;
            resources.ApplyResources(this.layoutControlItemChart, "layoutControlItemChart");
            this.layoutControlItemChart.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemChart.Name = "layoutControlItemChart";
            this.layoutControlItemChart.Size = new System.Drawing.Size(741, 268);
            this.layoutControlItemChart.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemChart.TextVisible = false;
            // 
            // layoutControlItemChart2
            // 
            this.layoutControlItemChart2.BestFitWeight = 1000;
            this.layoutControlItemChart2.Control = this.chartControl2;
            this.layoutControlItemChart2.Location = new System.Drawing.Point(0, 268);
            this.layoutControlItemChart2.Name = "layoutControlItemChart2";
            this.layoutControlItemChart2.Size = new System.Drawing.Size(741, 267);
            this.layoutControlItemChart2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemChart2.TextVisible = false;
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barRight});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemLoadToPc,
            this.barButtonItemLoadFile,
            this.barButtonItemExportToCsv,
            this.barButtonItemResetDailyMonthlyEnergyCounterData,
            this.barButtonItemResetDailyMonthlyEnergyCounterDataInDevice});
            this.barManager.MaxItemId = 45;
            // 
            // barRight
            // 
            this.barRight.BarName = "Tools";
            this.barRight.DockCol = 0;
            this.barRight.DockRow = 0;
            this.barRight.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barRight.FloatLocation = new System.Drawing.Point(2340, 25);
            this.barRight.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetDailyMonthlyEnergyCounterData, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemLoadToPc, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetDailyMonthlyEnergyCounterDataInDevice),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemLoadFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExportToCsv)});
            this.barRight.OptionsBar.AllowQuickCustomization = false;
            this.barRight.OptionsBar.DisableClose = true;
            this.barRight.OptionsBar.DisableCustomization = true;
            this.barRight.OptionsBar.DrawBorder = false;
            this.barRight.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barRight, "barRight");
            // 
            // barButtonItemResetDailyMonthlyEnergyCounterData
            // 
            this.barButtonItemResetDailyMonthlyEnergyCounterData.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemResetDailyMonthlyEnergyCounterData, "barButtonItemResetDailyMonthlyEnergyCounterData");
            this.barButtonItemResetDailyMonthlyEnergyCounterData.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemResetDailyMonthlyEnergyCounterData.Glyph")));
            this.barButtonItemResetDailyMonthlyEnergyCounterData.Id = 13;
            this.barButtonItemResetDailyMonthlyEnergyCounterData.Name = "barButtonItemResetDailyMonthlyEnergyCounterData";
            this.barButtonItemResetDailyMonthlyEnergyCounterData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemResetDailyMonthlyEnergyCounterData_ItemClick);
            // 
            // barButtonItemLoadToPc
            // 
            this.barButtonItemLoadToPc.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemLoadToPc, "barButtonItemLoadToPc");
            this.barButtonItemLoadToPc.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemLoadToPc.Glyph")));
            this.barButtonItemLoadToPc.Id = 0;
            this.barButtonItemLoadToPc.Name = "barButtonItemLoadToPc";
            this.barButtonItemLoadToPc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemLoadToPc_ItemClick);
            // 
            // barButtonItemResetDailyMonthlyEnergyCounterDataInDevice
            // 
            this.barButtonItemResetDailyMonthlyEnergyCounterDataInDevice.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemResetDailyMonthlyEnergyCounterDataInDevice, "barButtonItemResetDailyMonthlyEnergyCounterDataInDevice");
            this.barButtonItemResetDailyMonthlyEnergyCounterDataInDevice.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemResetDailyMonthlyEnergyCounterDataInDevice.Glyph")));
            this.barButtonItemResetDailyMonthlyEnergyCounterDataInDevice.Id = 14;
            this.barButtonItemResetDailyMonthlyEnergyCounterDataInDevice.Name = "barButtonItemResetDailyMonthlyEnergyCounterDataInDevice";
            this.barButtonItemResetDailyMonthlyEnergyCounterDataInDevice.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemResetDailyMonthlyEnergyCounterDataInDevice_ItemClick);
            // 
            // barButtonItemLoadFile
            // 
            this.barButtonItemLoadFile.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemLoadFile, "barButtonItemLoadFile");
            this.barButtonItemLoadFile.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemLoadFile.Glyph")));
            this.barButtonItemLoadFile.Id = 1;
            this.barButtonItemLoadFile.Name = "barButtonItemLoadFile";
            this.barButtonItemLoadFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemLoadFile_ItemClick);
            // 
            // barButtonItemExportToCsv
            // 
            this.barButtonItemExportToCsv.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemExportToCsv, "barButtonItemExportToCsv");
            this.barButtonItemExportToCsv.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemExportToCsv.Glyph")));
            this.barButtonItemExportToCsv.Id = 8;
            this.barButtonItemExportToCsv.Name = "barButtonItemExportToCsv";
            this.barButtonItemExportToCsv.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExportToCsv_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // DailyMonthlyEnergyCounterDisplayControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FrameWidth = 0;
            this.Name = "DailyMonthlyEnergyCounterDisplayControl";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceChart2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisX1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemChart2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private DevExpress.XtraBars.BarManager barManager;
        /// <summary>
        /// The bar that ShowItem adds to the workbench's right toolbar and Dispose removes again.
        /// </summary>
        private DevExpress.XtraBars.Bar barRight;
        private DevExpress.XtraBars.BarButtonItem barButtonItemLoadToPc;
        private DevExpress.XtraBars.BarButtonItem barButtonItemLoadFile;
        /// <summary>
        /// Feeds the daily chart and both of its series. UpdateChart sets it to a rounded daily
        /// list, and clearing the view sets it to null.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSourceChart;
        /// <summary>
        /// Feeds the monthly chart. Its DataSource being null hides the month labels in
        /// chartControl2_BoundDataChanged.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSourceChart2;
        private DevExpress.XtraBars.BarButtonItem barButtonItemExportToCsv;
        /// <summary>
        /// Clears only the data held in this view, after a confirmation; enabled only while data is
        /// loaded.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barButtonItemResetDailyMonthlyEnergyCounterData;
        /// <summary>
        /// Sends the reset command to the meter and then reads again; ShowItem hides it for
        /// unsupported devices.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barButtonItemResetDailyMonthlyEnergyCounterDataInDevice;
        /// <summary>
        /// Monthly chart, with month axis labels and the same tariff series as the daily chart.
        /// </summary>
        private DevExpress.XtraCharts.ChartControl chartControl2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemChart2;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// Daily chart; its series sort points by timestamp in ascending order.
        /// </summary>
        private DevExpress.XtraCharts.ChartControl chartControl;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemChart; 
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        #endregion        
    }
}
