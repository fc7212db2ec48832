/*
 * Shows one device's load profile records as stacked bars and lines in a chart, with a calendar
 * that picks the date range and a checkable legend tree that picks the channels. Data arrives in
 * three ways: a manual read through a device command, an incremental read started by a counter
 * notification while the device is online, or a CSV import. All three go through SetAllData or
 * UpdateChart, which compute display rows in the background and rebind the chart on the main
 * context. m_LoadProfiles is the state shared by the toolbar, export and chart handlers, and
 * m_Controller maps series to channels, colours and legend items. ShowItem must run first: it
 * creates the controller, restores the mementos that Dispose saves, and checks in for counter
 * updates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Devices.PAC2200;
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using Siemens.Automation.PMC.Business.LoadProfile;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using DefaultBoolean = DevExpress.Utils.DefaultBoolean;
using Locations = DevExpress.Utils.Locations;

namespace Siemens.Automation.PMC.Controls.Cockpits.LoadProfile
{
    /// <summary>
    /// Display control for a single device. Every data path dereferences m_Device and m_Controller,
    /// so ShowItem must have run before any toolbar, chart or legend handler fires.
    /// </summary>
    public class LoadProfileDisplayControl : DisplayControl
    {
        /// <summary>
        /// One logger for the type. It is written to only by the import and export error paths.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set by the cast in ShowItem. The mementos are keyed by its ID and by its runtime type
        /// name.
        /// </summary>
        private Device m_Device;
        /// <summary>
        /// The data set currently loaded. It is null before any load and after the PC reset. Its
        /// Source decides whether a counter notification reads everything or only the newer
        /// records.
        /// </summary>
        private LoadProfiles m_LoadProfiles;
        /// <summary>
        /// Changed only by OnAfterRuntimeModeChanged for this device. It decides whether a manual
        /// read pauses counter notifications.
        /// </summary>
        private bool m_IsOnline;
        /// <summary>
        /// The highest counter value accepted so far. It starts at 0, so the first nonzero valid
        /// counter starts a read. It is kept across reopening by MementoOfData.
        /// </summary>
        private uint m_LastOnlineOid;
        /// <summary>
        /// Created in ShowItem from the device type ID. Legend, the legend handlers and the
        /// crosshair handler all use it, so they depend on ShowItem having run.
        /// </summary>
        private LoadProfileDisplayControlController m_Controller;
        /// <summary>
        /// Days met while the X-axis labels are drawn, each with the colour its labels got. It is
        /// cleared whenever a new range is charted, so colours start over for every range.
        /// </summary>
        private readonly List<Tuple<DateTime, Color>> m_FoundDaysInData = new List<Tuple<DateTime, Color>>();

        /// <summary>
        /// Holds the components that Dispose hands to Disposer.
        /// </summary>
        private IContainer components;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private BarManager barManager;
        private Bar barRight;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem barButtonItemLoadToPc;
        private ChartControl chartControl;
        private LayoutControlItem layoutControlItemChart;
        private BarButtonItem barButtonItemLoadFile;
        private BindingSource bindingSourceChart;
        private BindingSource bindingSourceLegend;
        private TreeList treeListLegend;
        private LayoutControlItem layoutControlItemLegend;
        private TreeListColumn colText;
        private CalendarControlEx calendarControlEx1;
        private LayoutControlItem layoutControlItemCalendar;
        private BarButtonItem barButtonItemExportToCsv;
        private BarButtonItem barButtonItemGotoStartOfData;
        private BarButtonItem barButtonItemGotoToday;
        private BarButtonItem barButtonItemGotoEndOfData;
        private BarButtonItem barButtonItemDisplayAllData;
        private BarButtonItem barButtonItemResetLoadProfileData;
        private BarButtonItem barButtonItemResetLoadProfileDataInDevice;
        private SplitterItem splitterItem1;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlGroup layoutControlGroup3;
        private EmptySpaceItem emptySpaceItemCalendar;

        /// <summary>
        ///     Returns the chart control.
        /// </summary>
        public ChartControl Chart { get { return chartControl; } }

        /// <summary>
        ///     Returns the Legend.
        /// </summary>
        public LegendTree Legend { get { return m_Controller.LegendTree; } }

        /// <summary>
        /// Builds the controls without a display. ShowItem is still needed before the data paths
        /// are used.
        /// </summary>
        public LoadProfileDisplayControl()
        {
            Init();
        }

        /// <summary>
        /// Passes the display and the configuration flag to the base, then builds the same controls
        /// as the parameterless constructor.
        /// </summary>
        public LoadProfileDisplayControl(Display display, bool configurationMode)
            : base(display, configurationMode)
        {
            Init();
        }

        private void Init()
        {
            // InitializeComponent assigns components again, so the container that is kept is the
            // one created there.
            components = new Container();

            // Creates every child control, series and toolbar item and wires all event handlers.
            // Nothing is bound to data yet.
            InitializeComponent();

            // The bar manager and both binding sources are created with the container inside
            // InitializeComponent. These calls only make sure they are registered, so that
            // Disposer.Dispose(components) releases them.
            components.AddIfNotExists(barManager);
            components.AddIfNotExists(bindingSourceChart);
            components.AddIfNotExists(bindingSourceLegend);
        }

        /// <summary>
        ///     Show the load profile of <paramref name="item" />.
        /// </summary>
        /// <param name="item">Item to show the load profile for.</param>
        public override void ShowItem(ProjectItem item)
        {
            base.ShowItem(item);

            // The control's toolbar goes onto the workbench's right toolbar. Dispose removes it
            // again.
            Workbench.AddToRightToolbar(barRight);

            // The cast throws if the item is not a Device, and every later step needs the device.
            m_Device = (Device)item;

            // The controller gets the legend tree and the chart. It later answers channel, colour
            // and legend-item lookups for the chart handlers.
            m_Controller = new LoadProfileDisplayControlController(m_Device.Handle.TypeId, treeListLegend, chartControl);

            IProjectItemHandle gateway = m_Device.Handle.GetGatewayParent();
            // The device reset button is shown for PAC4200, and for MCCB when the gateway offers
            // an unfiltered DELETE_LOAD_PROFILE command. All other devices hide it.
            barButtonItemResetLoadProfileDataInDevice.Visibility = m_Device is PAC4200Device || (m_Device is MCCBDevice && !gateway.GetBody().ParameterSetDeviceCommands.Get("DELETE_LOAD_PROFILE").FilteredBySupportedFirmware()) ? BarItemVisibility.Always : BarItemVisibility.Never;

            // Loaded data is remembered per device ID, while view settings below are remembered
            // per device type. Reopening a device therefore restores its data, and all devices of
            // a type share legend and calendar choices.
            var memento = Workbench.CockpitPropertyBag.GetBag(GetType()).GetValue<MementoOfData>(m_Device.ID.ToString());
            // No memento exists the first time a device is shown in this session. The control then
            // starts with no data.
            if (memento != null)
            {
                // Restores the saved data before the legend is bound. SetAllData inside it already
                // charts the data and selects the calendar range.
                memento.Restore(this);
            }

            // Binds the controller's legend items. The tree builds parents from ParentId and keys
            // from Id, as set in InitializeComponent.
            bindingSourceLegend.DataSource = m_Controller.LegendTree.Items;
            // Expands every group so that all checkable channels are visible, because the expand
            // buttons are hidden.
            treeListLegend.ExpandAll();

            // All series start hidden. The restored or default checked state of the legend then
            // decides what is shown.
            chartControl.Series.Cast<Series>().ForEach(x => x.Visible = false);

            // Settings are keyed by the device's runtime type name, so two devices of the same
            // class share one entry.
            var settings = Workbench.CockpitPropertyBag.GetBag(GetType()).GetValue<MementoOfSettings>(m_Device.GetType().ToString());
            if (settings != null)
            {
                // Restores the calendar range, the calendar view and the checked legend items that
                // were saved when a control of this type was last disposed.
                settings.Restore(this);
            }
            else
            {
                // default state
                if (m_Device.Handle.TypeId == TypeId.PAC2200)
                {
                    // PAC2200 devices start with the three active energy channels checked.
                    m_Controller.SetCheckedState(CheckState.Checked, LoadProfileChannel.ActiveEnergy, LoadProfileChannel.ActiveEnergyImport, LoadProfileChannel.ActiveEnergyExport);
                }
                else
                {
                    // All other device types start with cumulated active power and its min and max
                    // values checked.
                    m_Controller.SetCheckedState(CheckState.Checked, LoadProfileChannel.CumulatedActivePower, LoadProfileChannel.MinValueActivePower, LoadProfileChannel.MaxValueActivePower);
                }

                // With no saved settings, today is selected in the calendar.
                calendarControlEx1.SelectDay(DateTime.Now);
            }

            // Subscribed for this device. Dispose unsubscribes, and only while the Workbench still
            // exists.
            Runtime.Runtime.Instance.AfterRuntimeModeChanged += OnAfterRuntimeModeChanged;
            // A device already polling raises no mode change, so the online flag is set here.
            if (m_Device.IsPolling)
            {
                // A synthetic running event for this device sets m_IsOnline to true and refreshes
                // the buttons.
                OnAfterRuntimeModeChanged(this, new RuntimeEventArgs(true, m_Device));
            }

            // Counter notifications start here and are paused only around reads.
            RegisterForLoadProfileUpdate();
            // Runs after the restore and the online check, so the enabled states reflect both.
            SetButtonState();

            // Titles come from the current resource culture. BestFit then sizes the layout around
            // them.
            UpdateAxesTitle();
            layoutControl1.BestFit();
        }

        public override void Close()
        {
            // Disposing first runs the Dispose(bool) override below, which saves the mementos and
            // removes the toolbar, before the base closes the display.
            base.Dispose();
            base.Close();
        }

        /// <summary>
        /// Switches the visible texts to a new culture. Legend texts are refreshed first, then the
        /// control's resources are applied again.
        /// </summary>
        public override void ChangeCulture(CultureInfo culture)
        {
            Legend.RefreshTexts();

            new ApplyResources(this).Do(culture);

            // A new resource manager for this type supplies the localized series names.
            var resources = new ComponentResourceManager(GetType());
            foreach (Series series in chartControl.Series)
            {
                // The key is built from SeriesID plus one. For example, SeriesID 4 reads
                // series5.Name, the resource name CreateSeries gives the fifth series.
                series.Name = resources.GetString("series{0}.Name".FormatString(series.SeriesID + 1));
            }

            // Axis titles come from Properties.Resource, not from the applied resources, so they
            // are set again here.
            UpdateAxesTitle();
            layoutControl1.BestFit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cleanup needs the Workbench. Saving both mementos here lets the next ShowItem of
                // this device restore data and settings.
                if (Workbench != null)
                {
                    // Checks out of counter updates before the mementos are saved, so no read can
                    // change m_LoadProfiles or m_LastOnlineOid afterwards.
                    UnRegisterForLoadProfileUpdate();
                    Runtime.Runtime.Instance.AfterRuntimeModeChanged -= OnAfterRuntimeModeChanged;

                    // Stores the current data and the last accepted counter value under the device
                    // ID. ShowItem restores them for this device.
                    Workbench.CockpitPropertyBag.GetBag(GetType()).SetValue(m_Device.ID.ToString(), new MementoOfData(this));

                    // Stores the legend, calendar view and calendar selection under the device
                    // type name, for the next control of that type.
                    Workbench.CockpitPropertyBag.GetBag(GetType()).SetValue(m_Device.GetType().ToString(), new MementoOfSettings(this));

                    Workbench.RemoveFromRightToolbar(barRight);
                }

                // Disposes the container with the bar manager and both binding sources. This runs
                // even when Workbench is null.
                Disposer.Dispose(components);
            }

            // Base disposal always runs, whether disposing is true or false.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Refreshing also recomputes button states, because the file-load button depends on the
        /// global runtime state.
        /// </summary>
        public override void RefreshData()
        {
            SetButtonState();
            base.RefreshData();
        }

        /// <summary>
        /// Reports the same channel collection that RegisterForLoadProfileUpdate checks in to, with
        /// the first entry marked as the keep-alive channel.
        /// </summary>
        public override IEnumerable<IRuntimeInfo> GetCheckedInChannels(out bool firstIsKeepAliveChannel)
        {
            firstIsKeepAliveChannel = true;
            return m_Device.GetRegisterForLoadProfileUpdate();
        }

        /// <summary>
        /// The runtime raises this for every device, so only events for m_Device change the online
        /// flag.
        /// </summary>
        private void OnAfterRuntimeModeChanged(object sender, RuntimeEventArgs e)
        {
            if (e.Device == m_Device)
            {
                m_IsOnline = e.Running;

                SetButtonState();
            }
        }

        /// <summary>
        /// Runs on every counter notification. It checks for communication errors before the data
        /// itself is inspected.
        /// </summary>
        private void OnLoadProfileCounterChanged(object sender, ChannelValueEventArgs e)
        {
            // Runs even for invalid or empty notifications, before the data checks below.
            CheckCommunicationError();

            // Missing raw data or any transfer state other than valid data is ignored, and the
            // stored counter stays unchanged.
            if (e.RawData == null || e.DataTransfer != DataTransfer.ValidData)
            {
                return;
            }

            // The raw transport bytes are converted to an unsigned counter value.
            uint receivedOid = TransportValueConverter.TransportValueToUInt32(e.RawData);
            // The counter must strictly increase. An equal or smaller value means there are no new
            // records, so nothing is read. The value is stored before the read, so a failed read
            // is not retried for the same counter.
            if (receivedOid <= m_LastOnlineOid) // Abort if device sends old counter value
            {
                return;
            }

            // For example, with 120 stored, a counter of 120 is ignored and 121 is stored here
            // before the read starts.
            m_LastOnlineOid = receivedOid;

            // Marshals the reload onto the UI thread, because the counter notification may arrive
            // on another thread. Counter notifications are switched off while reading and always
            // switched back on in the finally block. Otherwise a counter change during the read
            // could start a second overlapping reload.
            ControlExtensions.Invoke(this, () =>
            {
                // Stops further counter notifications while this read is running.
                UnRegisterForLoadProfileUpdate();

                try
                {
                    // A full read from the first OID is needed when nothing is loaded yet, or when
                    // the current data came from a CSV file. File data cannot be extended with
                    // device OIDs.
                    if (m_LoadProfiles == null || m_LoadProfiles.Source != LoadProfileSourceType.Device)
                    {
                        // SetAllData ignores a null result, so a failed full read keeps whatever
                        // was shown before.
                        SetAllData(LoadToPc()); // Start at first OID in device
                        // NEVER add this trace message to notification center!!
                        AddTrace(m_LoadProfiles);
                    }
                    else
                    {
                        // Incremental read: only records after the last known OID are fetched and
                        // merged into the existing set. The chart then jumps to the day of the
                        // newest record.
                        LoadProfiles newLoadProfiles = LoadToPc(m_LoadProfiles.LastOid);
                        // New records are merged into the existing set, so m_LoadProfiles.LastDate
                        // and LastOid then cover the newest record.
                        m_LoadProfiles.Add(newLoadProfiles);
                        // Passing LastDate as the day to select also moves the calendar to that
                        // day.
                        UpdateChart(m_LoadProfiles.LastDate.ToDayStart(), m_LoadProfiles.LastDate.ToDayEnd(), m_LoadProfiles.LastDate);
                        // NEVER add this trace message to notification center!!
                        AddTrace(newLoadProfiles);
                    }

                    // Forces the chart to pull the rebound data at once, since
                    // RefreshDataOnRepaint is off.
                    chartControl.RefreshData();
                }
                finally
                {
                    // Notifications resume even if the read or the chart update throws.
                    RegisterForLoadProfileUpdate();
                }
            });
        }

        private void RegisterForLoadProfileUpdate()
        {
            // CheckIn and CheckOut use the same handler, so each pair adds and removes exactly
            // this subscription.
            m_Device.GetRegisterForLoadProfileUpdate().CheckIn(OnLoadProfileCounterChanged, false);
        }

        private void UnRegisterForLoadProfileUpdate()
        {
            // Removes the subscription added by RegisterForLoadProfileUpdate.
            m_Device.GetRegisterForLoadProfileUpdate().CheckOut(OnLoadProfileCounterChanged);
        }

        #region ToolbarActions

        /// <summary>
        /// Clears the profile in the device, not on the PC. The command is looked up by compare ID,
        /// and when none matches or firmware filters it out, the click does nothing.
        /// </summary>
        private void barButtonItemResetLoadProfileDataInDevice_ItemClick(object sender, ItemClickEventArgs e)
        {
            Command command = GetCommand(m_Device, "ResetLoadProfile");
            if (command != null)
            {
                // Runs the command with no extra setup of the action.
                m_Device.CmdDeviceAction(command);
            }
        }

        /// <summary>
        /// Drops only the data held on the PC, and only after the user confirms with Yes.
        /// </summary>
        private void barButtonItemResetLoadProfileData_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (FeedbackHandler.Show(Properties.Resource.LoadProfile_DeleteDataInPcfgConfirmationQuestion_CAT_MESSAGE, "", PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK) == DialogResult.Yes)
            {
                // m_LastOnlineOid is not reset, so the next read from a counter waits for a higher
                // counter. It is then a full read, because m_LoadProfiles is null.
                m_LoadProfiles = null;
                // Unbinding the source removes the bars from the chart.
                bindingSourceChart.DataSource = null;
                chartControl.RefreshData();

                // With no data, the navigation, export and reset buttons are turned off.
                SetButtonState();
            }
        }

        /// <summary>
        /// Manual full read from the first OID. It replaces the current data whenever the read
        /// succeeds.
        /// </summary>
        private void barButtonItemLoadToPc_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Counter notifications are paused during a manual read so they cannot start a second
            // read at the same time.
            if (m_IsOnline)
            {
                UnRegisterForLoadProfileUpdate();
            }

            // Runs on the UI thread and blocks until the device command returns.
            LoadProfiles newLoadProfiles = LoadToPc();
            // A null result means no usable command or a problematic status. Nothing is traced
            // then, and SetAllData leaves the data unchanged.
            if (newLoadProfiles != null)
            {
                // NEVER add this trace message to notification center!!
                // ReSharper disable once ImplicitlyCapturedClosure
                FeedbackHandler.Trace(() => newLoadProfiles.Any() ? string.Format(Properties.Resource.LoadProfileLoadedTraceMessage_CAT_MESSAGE, newLoadProfiles.Count, newLoadProfiles.FirstDate, newLoadProfiles.LastDate, m_Device.Name) : Properties.Resource.LoadProfileLoadedNoDataFoundTraceMessage_CAT_MESSAGE, m_Device.Handle, Display.Cockpit.Topic, null);
            }

            // Called even with null, which SetAllData ignores.
            SetAllData(newLoadProfiles);

            if (m_IsOnline)
            {
                // Resumes counter notifications only if they were paused above.
                RegisterForLoadProfileUpdate();
            }
        }

        /// <summary>
        /// Imports a CSV file chosen by the user. Every import failure, including unknown states,
        /// ends in a message, and the current data stays.
        /// </summary>
        private void barButtonItemLoadFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            string fileName;
            // The filter offers CSV files first and all files second. Any result other than OK
            // cancels the import.
            if (FeedbackHandler.ShowOpenFileDialog(new FileDialogOptions { Filter = Properties.Resource.FileFilterCsv + "|" + Properties.Resource.FileFilterAll }, out fileName) != DialogResult.OK)
            {
                return;
            }

            try
            {
                // The constructor probes the file and sets State. The records themselves are read
                // later by LoadProfileData.
                var importer = new LoadProfileImporter(fileName, m_Device);
                switch (importer.State)
                {
                    case LoadProfileImporter.ImporterState.Valid:
                        // A failed data load shows nothing and keeps the current data.
                        if (importer.LoadProfileData())
                        {
                            // Sentron3VA files get the same NaN active-period min and max values
                            // that MCCB and PAC2200 reads get.
                            if (m_Device.Handle.TypeId == TypeId.Sentron3VA)
                            {
                                // Changes the imported entries in place before they are charted.
                                RemoveMinMaxValues(importer.LoadProfiles);
                            }

                            SetAllData(importer.LoadProfiles); // Must load before showing message for event notification to work correct!
                            // ReSharper disable once ImplicitlyCapturedClosure
                            FeedbackHandler.Trace(() => importer.LoadProfiles.Any() ? string.Format(Properties.Resource.LoadProfileLoadedFromFileTraceMessage_CAT_MESSAGE, importer.LoadProfiles.Count, importer.LoadProfiles.FirstDate, importer.LoadProfiles.LastDate, Path.GetFileName(fileName)) : Properties.Resource.LoadProfileLoadedNoDataFoundTraceMessage_CAT_MESSAGE);
                        }

                        break;
                    case LoadProfileImporter.ImporterState.FileCannotBeOpened:
                        // Thrown into the catch below, so an unopenable file gets the same
                        // corrupt-file message as other import errors.
                        throw new IOException();
                    // The file is readable but not a load profile. A dialog and an error trace
                    // report it.
                    case LoadProfileImporter.ImporterState.NotValidLoadProfileFile:
                        FeedbackHandler.Show(Properties.Resource.LoadProfileNotValidErrorMessage_CAT_MESSAGE);
                        // ReSharper disable once ImplicitlyCapturedClosure
                        FeedbackHandler.Trace(() => Properties.Resource.LoadProfileNotValidErrorMessage_CAT_MESSAGE, () => TraceMessageType.Error);
                        break;
                    // The file holds a profile for another device type, reported the same way.
                    case LoadProfileImporter.ImporterState.FileContainsAnotherDeviceType:
                        FeedbackHandler.Show(Properties.Resource.LoadProfileFileContainsAnotherDeviceTypeTraceMessage_CAT_MESSAGE);
                        // ReSharper disable once ImplicitlyCapturedClosure
                        FeedbackHandler.Trace(() => Properties.Resource.LoadProfileFileContainsAnotherDeviceTypeTraceMessage_CAT_MESSAGE, () => TraceMessageType.Error);
                        break;
                    // Any unknown state is thrown and then shown by the catch below as a corrupt
                    // file.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception ex)
            {
                // The full exception, with the file name, is logged before the user sees the
                // generic message.
                s_Logger.ErrorFormat("Cannot import loadprofile from '{0}': {1}", fileName, ex);
                FeedbackHandler.Show(Properties.Resource.ErrorMsgLoadProfile_FileCorrupt_CAT_MESSAGE);
            }
        }

        /// <summary>
        /// The export button is enabled only when data holds at least one record. The null check
        /// also covers a direct call.
        /// </summary>
        private void barButtonItemExportToCsv_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_LoadProfiles != null)
            {
                ExportToCsv();
            }
        }

        private void barButtonItemGotoStartOfData_ItemClick(object sender, ItemClickEventArgs e)
        {
            // These navigation buttons are enabled only when data exists (see SetButtonState), so
            // m_LoadProfiles is set here.
            UpdateChart(m_LoadProfiles.FirstDate.ToDayStart(), m_LoadProfiles.FirstDate.ToDayEnd(), m_LoadProfiles.FirstDate);
        }

        /// <summary>
        /// Shows today's whole day and selects today in the calendar. When no data is loaded,
        /// UpdateChart does nothing.
        /// </summary>
        private void barButtonItemGotoToday_ItemClick(object sender, ItemClickEventArgs e)
        {
            DateTime now = DateTime.Now;
            UpdateChart(now.ToDayStart(), now.ToDayEnd(), now);
        }

        /// <summary>
        /// Shows the day of the newest record and selects it in the calendar.
        /// </summary>
        private void barButtonItemGotoEndOfData_ItemClick(object sender, ItemClickEventArgs e)
        {
            UpdateChart(m_LoadProfiles.LastDate.ToDayStart(), m_LoadProfiles.LastDate.ToDayEnd(), m_LoadProfiles.LastDate);
        }

        /// <summary>
        /// Charts the full range from the first day to the last. The calendar is left as it is,
        /// because no day is passed.
        /// </summary>
        private void barButtonItemDisplayAllData_ItemClick(object sender, ItemClickEventArgs e)
        {
            UpdateChart(m_LoadProfiles.FirstDate.ToDayStart(), m_LoadProfiles.LastDate.ToDayEnd());
        }

        /// <summary>
        /// Switches the calendar to the years view and selects the current year from its first to
        /// its last day.
        /// </summary>
        private void barButtonItemYear_ItemClick(object sender, ItemClickEventArgs e)
        {
            calendarControlEx1.View = DateEditCalendarViewType.YearsGroupInfo;
            DateTime now = DateTime.Now;
            calendarControlEx1.SelectRegion(new DateTime(now.Year, 1, 1), new DateTime(now.Year, 12, 31));
        }

        /// <summary>
        /// Switches to the year view and selects the current month.
        /// </summary>
        private void barButtonItemMonth_ItemClick(object sender, ItemClickEventArgs e)
        {
            calendarControlEx1.View = DateEditCalendarViewType.YearInfo;
            calendarControlEx1.SelectMonth(DateTime.Now);
        }

        /// <summary>
        /// View changes are allowed again, then the month view selects the current week.
        /// </summary>
        private void barButtonItemWeek_ItemClick(object sender, ItemClickEventArgs e)
        {
            calendarControlEx1.CanChangeView = true;
            calendarControlEx1.View = DateEditCalendarViewType.MonthInfo;
            calendarControlEx1.SelectWeek(DateTime.Now);
        }

        /// <summary>
        /// As for the week, but only the current day is selected.
        /// </summary>
        private void barButtonItemDay_ItemClick(object sender, ItemClickEventArgs e)
        {
            calendarControlEx1.CanChangeView = true;
            calendarControlEx1.View = DateEditCalendarViewType.MonthInfo;
            calendarControlEx1.SelectDay(DateTime.Now);
        }

        #endregion

        #region CalendarEvents

        /// <summary>
        /// The selected days are widened to whole days. For example, one selected day charts from
        /// its start to its end.
        /// </summary>
        private void calendarControlEx1_CalendarSelectionChanged(object sender, CalendarSelectionChangedEventArgs e)
        {
            // No day is passed, so UpdateChart leaves the calendar selection as the user made it.
            UpdateChart(e.StartDate.ToDayStart(), e.EndDate.ToDayEnd());
        }

        #endregion

        #region Legend

        private void treeListLegend_AfterCheckNode(object sender, NodeEventArgs e)
        {
            // The controller applies the node's new checked state.
            m_Controller.UpdateCheckedState(e.Node);
        }

        /// <summary>
        /// Only legend items that have a check box can be checked. Group nodes stay fixed.
        /// </summary>
        private void treeListLegend_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            // Returns the item's HasCheckbox flag as CanCheck, so group nodes reject user checks.
            e.CanCheck = e.Node.GetItem<LegendItem>().HasCheckbox;
        }

        /// <summary>
        /// Clicking a node image toggles its check box. Items without a check box are ignored.
        /// </summary>
        private void treeListLegend_Click(object sender, EventArgs e)
        {
            // The mouse position is converted into tree coordinates to find which node part was
            // clicked.
            var info = treeListLegend.CalcHitInfo(treeListLegend.PointToClient(MousePosition));
            if (info.HitInfoType == HitInfoType.StateImage ||
                info.HitInfoType == HitInfoType.SelectImage)
            {
                // Nodes without a legend item are skipped by the null check.
                LegendItem legendItem = info.Node.GetItem<LegendItem>();
                if (legendItem != null && legendItem.HasCheckbox)
                {
                    // Toggles the node, and the controller is then told about the new state
                    // directly.
                    info.Node.Checked = !info.Node.Checked;
                    m_Controller.UpdateCheckedState(info.Node);
                }
            }
        }

        /// <summary>
        /// Items without a check box get a blank white square instead of a disabled box.
        /// </summary>
        private void treeListLegend_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            // Draws over the box and marks the event handled, so the tree does not draw its own
            // check box there.
            if (!e.Node.GetItem<LegendItem>().HasCheckbox)
            {
                e.ObjectArgs.State = DevExpress.Utils.Drawing.ObjectState.Disabled;
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Supplies each node's image from its legend item's ImageIndex. Nodes without an item keep
        /// the default image.
        /// </summary>
        private void treeListLegend_GetSelectImage(object sender, GetSelectImageEventArgs e)
        {
            LegendItem legendItem = e.Node.GetItem<LegendItem>();
            if (legendItem != null)
            {
                e.NodeImageIndex = legendItem.ImageIndex;
            }
        }

        #endregion

        #region ChartEvents

        /// <summary>
        /// Replaces X-axis label texts with dates and alternating day colours, and Y-axis texts
        /// with SI-prefixed values. The day list is filled as labels are drawn.
        /// </summary>
        internal void chartControl_CustomDrawAxisLabel(object sender, CustomDrawAxisLabelEventArgs e)
        {
            // Every second day must be a different color so we can see
            // the borders between the days in the chart view.
            // Thought the use of different background was also an option,
            // but we rejected this option, as this can cause confusing.
            if (e.Item.Axis is AxisX)
            {
                // The argument scale is qualitative, so axis values arrive as strings and must be
                // parsed back into dates. Strings that cannot be parsed keep their default text.
                var axisValue = e.Item.AxisValue as string;

                // The two label colours that day labels alternate between.
                var timePeriods = new Tuple<Color, Color>(Color.FromArgb(128, 128, 255), Color.Black);

                // A null or empty axis value keeps the label's default text.
                if (axisValue.IsNotNullOrEmpty())
                {
                    DateTime dateTime;
                    if (DateTime.TryParse(axisValue, out dateTime))
                    {
                        // A day that already has a label gets time and date, in that day's colour.
                        // The first label of a day adds the day and shows only the date.
                        if (m_FoundDaysInData.Exists(item => item.Item1.ToShortDateString().Equals(dateTime.ToShortDateString())))
                        {
                            // A repeated day shows the time first, then the date.
                            e.Item.Text = dateTime.ToShortTimeString() + " " + dateTime.ToShortDateString();
                            // This lookup compares Date values, while the check above compares
                            // short date strings. For the same calendar day both match, so a
                            // colour is normally found.
                            var colorFound = m_FoundDaysInData.FirstOrDefault(x => x.Item1.Date.Equals(dateTime.Date));
                            if (colorFound != null)
                            {
                                e.Item.TextColor = colorFound.Item2;
                            }
                        }
                        else
                        {
                            var color = timePeriods.Item1;
                            // Day labels alternate between the two colours so that day borders
                            // stay visible. For example, the first new day gets light blue, the
                            // next black, then light blue again. The choice depends only on the
                            // colour of the day added last.
                            if (m_FoundDaysInData.Count > 0 && m_FoundDaysInData.Last().Item2 == color)
                            {
                                color = timePeriods.Item2;
                            }

                            // The new day is recorded, so its later labels reuse this colour.
                            m_FoundDaysInData.Add(new Tuple<DateTime, Color>(dateTime, color));
                            e.Item.Text = dateTime.ToShortDateString();
                            e.Item.TextColor = color;
                        }
                    }
                }
            } 
            else if (e.Item.Axis is AxisY || e.Item.Axis is SecondaryAxisY)
            {
                // Y values are shown with SI prefixes. NaN values keep the default text.
                var value = Convert.ToDouble(e.Item.AxisValue);
                if (!double.IsNaN(value))
                {
                    // Formats the number with an SI prefix and at most two decimals.
                    e.Item.Text = value.ToSIPrefix("0.##");
                }
            }
        }

        /// <summary>
        /// Rewrites crosshair labels: hides zero segments and some min/max labels, turns stacked
        /// segment sizes into bar-top heights, and orders the labels by channel.
        /// </summary>
        private void chartControl_CustomDrawCrosshair(object sender, CustomDrawCrosshairEventArgs e)
        {
            // Each flag starts true and is cleared when a cumulated series of that group is in the
            // crosshair. A cleared flag hides the group's average min and max labels.
            bool isActivePower = true;
            bool isReactivePower = true;
            bool isApparentPower = true;

            // Only display one of "active"/"minValue"/"maxValue" - block all others
            foreach (CrosshairElement item in e.CrosshairElements)
            {
                // Only the first matching element counts, because every match leaves the loop. For
                // example, if a CumulatedActivePower element comes before a CumulatedReactivePower
                // one, only isActivePower is cleared.
                if (item.Series.Tag.ToString().StartsWith("CumulatedActivePower"))
                {
                    isActivePower = false;
                    break;
                }

                if (item.Series.Tag.ToString().StartsWith("CumulatedReactivePower"))
                {
                    isReactivePower = false;
                    break;
                }

                if (item.Series.Tag.ToString().StartsWith("CumulatedApparentPower"))
                {
                    isApparentPower = false;
                    break;
                }
            }

            foreach (CrosshairElement element in e.CrosshairElements)
            {
                // The first value of the point is the size of this bar segment.
                double value = element.SeriesPoint.Values[0];

                // Values within 1e-6 of zero count as empty stacked segments and get no label.
                if (Math.Abs(value) < 1e-6)
                {
                    element.LabelElement.Visible = false;
                    continue; // Display only if value <> 0
                }

                // The controller maps the series to its channel. The channel gives the legend
                // item, the unit and the sort order.
                var channel = m_Controller.GetChannel(element.Series);
                LegendItem legendItem = m_Controller.GetLegendItem(channel);
                // The point's tag is cast to the display row, which holds the sibling segment
                // values used below.
                var displayDataEntry = (LoadProfileSideBySideStackedBarDisplayDataEntry)element.SeriesPoint.Tag;
                // Sentron3VA labels show the raw segment value, without stacking corrections or
                // visibility filtering.
                if (m_Device.Handle.TypeId != TypeId.Sentron3VA)
                {
                    // Channels that are not listed keep their visibility and their raw value.
                    switch (channel)
                    {
                        case LoadProfileChannel.AverageMinValueActivePowerImport:
                        case LoadProfileChannel.AverageMinValueActivePowerExport:
                        case LoadProfileChannel.AverageMaxValueActivePowerImport:
                        case LoadProfileChannel.AverageMaxValueActivePowerExport:
                            // Average min and max active labels show only when their legend item
                            // is checked and no cumulated active series is in the crosshair.
                            element.LabelElement.Visible = (isActivePower && legendItem.Checked);
                            break;
                        case LoadProfileChannel.AverageMinValueReactivePowerImport:
                        case LoadProfileChannel.AverageMinValueReactivePowerExport:
                        case LoadProfileChannel.AverageMaxValueReactivePowerImport:
                        case LoadProfileChannel.AverageMaxValueReactivePowerExport:
                            element.LabelElement.Visible = (isReactivePower && legendItem.Checked);
                            break;
                        case LoadProfileChannel.AverageMinValueApparentPower:
                        case LoadProfileChannel.AverageMaxValueApparentPower:
                            element.LabelElement.Visible = (isApparentPower && legendItem.Checked);
                            break;
                        // Stacked bars store only the size of each segment. Adding the segment
                        // beneath makes the label show the height of the bar top. For example, min
                        // segment 2 kW and cumulated 3 kW gives a label of 5 kW. The sign checks
                        // apply this only on the side where the segment lies: positive for import,
                        // negative for export.
                        case LoadProfileChannel.CumulatedActivePowerImport:
                            if (displayDataEntry.CumulatedMinValueActivePowerImport > 0)
                            {
                                value += displayDataEntry.CumulatedMinValueActivePowerImport;
                            }

                            break;
                        case LoadProfileChannel.CumulatedActivePowerExport:
                            if (displayDataEntry.CumulatedMaxValueActivePowerExport < 0)
                            {
                                value += displayDataEntry.CumulatedMaxValueActivePowerExport;
                            }

                            break;
                        case LoadProfileChannel.CumulatedMinValueActivePowerImport:
                            // The min segment sits at the bottom, so its label keeps the raw value
                            // and follows the legend check.
                            element.LabelElement.Visible = legendItem.Checked;
                            break;
                        case LoadProfileChannel.CumulatedMaxValueActivePowerImport:
                            if (displayDataEntry.CumulatedMaxValueActivePowerImport > 0)
                            {
                                // For example, min 2 kW, cumulated 3 kW and max segment 1 kW give
                                // a label of 6 kW, the top of the stack.
                                value += displayDataEntry.CumulatedActivePowerImport + displayDataEntry.CumulatedMinValueActivePowerImport;
                            }

                            element.LabelElement.Visible = legendItem.Checked;
                            break;
                        case LoadProfileChannel.CumulatedMinValueActivePowerExport:
                            if (displayDataEntry.CumulatedMinValueActivePowerExport < 0)
                            {
                                // The export side mirrors the import side with negative values.
                                // For example, min segment −1, cumulated −3 and max −2 give −6.
                                value += displayDataEntry.CumulatedActivePowerExport + displayDataEntry.CumulatedMaxValueActivePowerExport;
                            }

                            element.LabelElement.Visible = legendItem.Checked;
                            break;
                        case LoadProfileChannel.CumulatedMaxValueActivePowerExport:
                            element.LabelElement.Visible = legendItem.Checked;
                            break;
                        case LoadProfileChannel.AverageActivePowerImport:
                            // Average bars stack on their min segment the same way. For example,
                            // min 1 and average 4 give 5.
                            if (displayDataEntry.AverageMinValueActivePowerImport > 0)
                            {
                                value += displayDataEntry.AverageMinValueActivePowerImport;
                            }

                            break;
                        case LoadProfileChannel.AverageActivePowerExport:
                            if (displayDataEntry.AverageMaxValueActivePowerExport < 0)
                            {
                                value += displayDataEntry.AverageMaxValueActivePowerExport;
                            }

                            break;
                        case LoadProfileChannel.CumulatedReactivePowerImport:
                            if (displayDataEntry.CumulatedMinValueReactivePowerImport > 0)
                            {
                                value += displayDataEntry.CumulatedMinValueReactivePowerImport;
                            }

                            break;
                        case LoadProfileChannel.CumulatedReactivePowerExport:
                            if (displayDataEntry.CumulatedMaxValueReactivePowerExport < 0)
                            {
                                value += displayDataEntry.CumulatedMaxValueReactivePowerExport;
                            }

                            break;
                        case LoadProfileChannel.CumulatedMinValueReactivePowerImport:
                            element.LabelElement.Visible = legendItem.Checked;
                            break;
                        case LoadProfileChannel.CumulatedMaxValueReactivePowerImport:
                            if (displayDataEntry.CumulatedMaxValueReactivePowerImport > 0)
                            {
                                value += displayDataEntry.CumulatedReactivePowerImport + displayDataEntry.CumulatedMinValueReactivePowerImport;
                            }

                            element.LabelElement.Visible = legendItem.Checked;
                            break;
                        case LoadProfileChannel.CumulatedMinValueReactivePowerExport:
                            if (displayDataEntry.CumulatedMinValueReactivePowerExport < 0)
                            {
                                value += displayDataEntry.CumulatedReactivePowerExport + displayDataEntry.CumulatedMaxValueReactivePowerExport;
                            }

                            element.LabelElement.Visible = legendItem.Checked;
                            break;
                        case LoadProfileChannel.CumulatedMaxValueReactivePowerExport:
                            element.LabelElement.Visible = legendItem.Checked;
                            break;
                        case LoadProfileChannel.AverageReactivePowerImport:
                            if (displayDataEntry.AverageMinValueReactivePowerImport > 0)
                            {
                                value += displayDataEntry.AverageMinValueReactivePowerImport;
                            }

                            break;
                        case LoadProfileChannel.AverageReactivePowerExport:
                            if (displayDataEntry.AverageMaxValueReactivePowerExport < 0)
                            {
                                value += displayDataEntry.AverageMaxValueReactivePowerExport;
                            }

                            break;
                        case LoadProfileChannel.CumulatedApparentPower:
                            // Apparent power has no import or export side, so the sum is made
                            // without a sign check. For example, min 4 and cumulated 5 give 9.
                            value += displayDataEntry.CumulatedMinValueApparentPower;
                            break;
                        case LoadProfileChannel.CumulatedMinValueApparentPower:
                            element.LabelElement.Visible = legendItem.Checked;
                            break;
                        case LoadProfileChannel.CumulatedMaxValueApparentPower:
                            // The max apparent label adds both segments beneath it.
                            value += displayDataEntry.CumulatedApparentPower + displayDataEntry.CumulatedMinValueApparentPower;
                            element.LabelElement.Visible = legendItem.Checked;
                            break;
                        case LoadProfileChannel.AverageApparentPower:
                            value += displayDataEntry.AverageMinValueApparentPower;
                            break;
                    }
                }

                // Marker colour and text are built for every element, including hidden ones, so
                // the reorder below moves complete labels.
                element.LabelElement.MarkerColor = m_Controller.GetColor(element.Series);
                // The text is series name, value and channel unit. For example, 5 becomes "5.00"
                // in the current culture.
                element.LabelElement.Text = string.Format("{0}: {1} {2}", element.Series.Name, value.ToString("F2"), channel.GetUnit());
            }

            // Labels are sorted by channel sort order, then written back into the elements in
            // their existing order. Only the label contents move, not the elements. For example,
            // if the sort puts element 2 first, element 0 gets element 2's text, colour and
            // visibility.
            var orderedTuples = e.CrosshairElements.OrderBy(x => m_Controller.GetChannel(x.Series).GetSortOrderId()).Select(x => new { x.LabelElement.Visible, x.LabelElement.MarkerColor, x.LabelElement.Text }).ToArray();
            // OrderBy is stable, so channels with equal sort order keep their crosshair order.
            var index = 0;
            foreach (CrosshairElement element in e.CrosshairElements)
            {
                element.LabelElement.Visible = orderedTuples[index].Visible;
                element.LabelElement.MarkerColor = orderedTuples[index].MarkerColor;
                element.LabelElement.Text = orderedTuples[index].Text;
                index++;
            }
        }

        /// <summary>
        /// Each time a point is drawn, the whole series view takes the controller's colour for the
        /// series.
        /// </summary>
        internal void chartControl_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
        {
            e.Series.View.Color = m_Controller.GetColor(e.Series);
        }

        /// <summary>
        /// A double click resets zoom and scroll on X and primary Y to automatic range.
        /// </summary>
        private void chartControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only the X axis and the primary Y axis are reset. Zoom on the secondary axes stays.
            var chartDiagram = (XYDiagram)chartControl.Diagram;

            // Auto makes the visual range follow the data again.
            chartDiagram.AxisX.VisualRange.Auto = true;
            chartDiagram.AxisY.VisualRange.Auto = true;
        }

        #endregion

        #region Private helper methods

        /// <summary>
        /// Data buttons need at least one record. Loading a file is blocked while runtime is
        /// running, because online updates would mix into file data.
        /// </summary>
        private void SetButtonState()
        {
            // An empty set counts as no data, exactly like null.
            bool hasLoadProfiles = m_LoadProfiles != null && m_LoadProfiles.Any();

            barButtonItemExportToCsv.Enabled = hasLoadProfiles;
            barButtonItemGotoEndOfData.Enabled = hasLoadProfiles;
            barButtonItemGotoStartOfData.Enabled = hasLoadProfiles;
            barButtonItemGotoToday.Enabled = hasLoadProfiles;
            barButtonItemDisplayAllData.Enabled = hasLoadProfiles;
            barButtonItemResetLoadProfileData.Enabled = hasLoadProfiles;
            // Depends on the global runtime state, not on m_IsOnline, so any running runtime
            // disables file import.
            barButtonItemLoadFile.Enabled = !Runtime.Runtime.Running;
            // Recomputed on every call, because the gateway and the firmware values are read each
            // time.
            barButtonItemLoadToPc.Enabled = LoadToPcEnabled();
        }

        /// <summary>
        /// PAC4200 and PAC2200 can always read. Other devices need a COM800 or COM100 gateway and
        /// firmware 3.1 or later on both gateway and device. new Version throws if a firmware
        /// string is not a valid version.
        /// </summary>
        private bool LoadToPcEnabled()
        {
            if (m_Device.Handle.TypeId == TypeId.PAC4200)
            {
                return true;
            }
            if (m_Device.Handle.TypeId == TypeId.PAC2200)
            {
                return true;
            }
            // A default ObjectId means the device has no gateway parent, so nothing can be read
            // through one.
            if (m_Device.Handle.GatewayParentId == default(ObjectId))
            {
                return false;
            }

            IProjectItemHandle gatewayHandle = m_Device.Handle.GetGatewayParent();

            if (gatewayHandle.TypeId != TypeId.COM800 &&
                gatewayHandle.TypeId != TypeId.COM100)
            {
                return false;
            }

            // Firmware strings are parsed on every call. Both the gateway and the device have to
            // pass the same minimum.
            var fwGw = new Version(gatewayHandle.Communication.Firmware);
            var fwMinGw = new Version("3.1");
            var fwDevice = new Version(m_Device.FirmwareRevision);
            var fwMinDevice = new Version("3.1");

            // For example, gateway "3.1" with device "3.0.5" gives false, and device "3.1.2" gives
            // true, because 3.1.2 is above 3.1.
            return fwGw >= fwMinGw && fwDevice >= fwMinDevice;
        }

        /// <summary>
        /// Reads records from the device, starting at lastOid (0 means from the start). Returns
        /// null if the device has no usable read command or the read reported a problem.
        /// </summary>
        private LoadProfiles LoadToPc(uint lastOid = 0)
        {
            // A missing or firmware-filtered read command returns null before any device access.
            Command command = GetCommand(m_Device, "ReadLoadProfile");
            if (command == null)
            {
                return null;
            }

            // PAC4200, MCCB and PAC2200 each have their own action type. Any other device falls
            // through to null.
            if (m_Device is PAC4200Device)
            {
                Business.Devices.PAC4200.Action.ReadLoadProfile readLoadProfileAction = null;
                // The action is caught from the configuration callback, so its Status and Profiles
                // can be read once CmdDeviceAction returns.
                m_Device.CmdDeviceAction(command, action =>
                {
                    action.ValidateDevice = m_IsOnline;
                    readLoadProfileAction = (Business.Devices.PAC4200.Action.ReadLoadProfile)action;
                    readLoadProfileAction.FromOid = lastOid;
                    // The ID of the current data is passed so the read can be matched to the
                    // loaded profile. It is null when nothing is loaded.
                    readLoadProfileAction.IdOfLastOid = m_LoadProfiles != null ? m_LoadProfiles.LoadProfileId : null;
                    // Device validation is turned off while runtime is running. This value
                    // overrides the assignment at the top of the lambda.
                    readLoadProfileAction.ValidateDevice = !Runtime.Runtime.Running;
                });

                // Profiles are returned only for an unproblematic status. Otherwise execution
                // falls through to null.
                if (!readLoadProfileAction.Status.IsProblematic)
                {
                    // PAC4200 profiles keep their active-period min and max values.
                    return readLoadProfileAction.Profiles;
                }
            }
            else if (m_Device is MCCBDevice)
            {
                Business.Devices.MCCB.Action.ReadLoadProfile readLoadProfileAction = null;
                // Same setup as for PAC4200, except that ValidateDevice is set only once.
                m_Device.CmdDeviceAction(command, action =>
                {
                    readLoadProfileAction = (Business.Devices.MCCB.Action.ReadLoadProfile)action;
                    readLoadProfileAction.FromOid = lastOid;
                    readLoadProfileAction.IdOfLastOid = m_LoadProfiles != null ? m_LoadProfiles.LoadProfileId : null;
                    readLoadProfileAction.ValidateDevice = !Runtime.Runtime.Running;
                });

                if (!readLoadProfileAction.Status.IsProblematic)
                {
                    // The entries are changed in place before they are returned.
                    RemoveMinMaxValues(readLoadProfileAction.Profiles);
                    return readLoadProfileAction.Profiles;
                }
            }
            else if (m_Device is PAC2200Device)
            {
                Business.Devices.PAC2200.Action.ReadLoadProfile readLoadProfileAction = null;
                m_Device.CmdDeviceAction(command, action =>
                {
                    readLoadProfileAction = (Business.Devices.PAC2200.Action.ReadLoadProfile)action;
                    readLoadProfileAction.FromOid = lastOid;
                    readLoadProfileAction.IdOfLastOid = m_LoadProfiles != null ? m_LoadProfiles.LoadProfileId : null;
                    readLoadProfileAction.ValidateDevice = !Runtime.Runtime.Running;
                });

                // PAC2200 results get the same NaN handling as MCCB results.
                if (!readLoadProfileAction.Status.IsProblematic)
                {
                    RemoveMinMaxValues(readLoadProfileAction.Profiles);
                    return readLoadProfileAction.Profiles;
                }
            }

            // Reached for unsupported devices and for problematic statuses.
            return null;
        }

        /// <summary>
        /// Finds a command by its compare ID, skipping commands filtered out by the device
        /// firmware. A null device or empty ID gives null, and so does a matching item that is not
        /// a Command.
        /// </summary>
        private static Command GetCommand(Device device, string compareId)
        {
            if (device == null || compareId.IsNullOrEmpty())
            {
                return null;
            }

            // Searches the whole command tree flattened, and takes the first item with the compare
            // ID that firmware does not filter out.
            return device.ParameterSet.CommandTree.Items.GetAllItems().Cast<ParameterSetItem>().FirstOrDefault(x => x.CompareId == compareId && !x.FilteredBySupportedFirmware(device)) as Command;
        }

        /// <summary>
        /// Writes the loaded data to CSV. An existing file may be overwritten or, if it is a valid
        /// load profile of the same device and ID, appended to or merged.
        /// </summary>
        private void ExportToCsv()
        {
            // The dialog is disposed when the using block ends, on every return path.
            using (var saveFileDialog = new SaveFileDialog())
            {
                // A name typed without an extension gets ".csv".
                saveFileDialog.DefaultExt = "csv";
                saveFileDialog.Filter = Properties.Resource.FileFilterCsv;
                saveFileDialog.FilterIndex = 1;
                // The prompt is off because an existing file is handled below with its own
                // overwrite/append question.
                saveFileDialog.OverwritePrompt = false; 

                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                string filePath = saveFileDialog.FileName;
                // An empty name ends the export without writing.
                if (string.IsNullOrEmpty(filePath))
                {
                    return;
                }

                // A new file is written in the current UI culture and default separator.
                if (!File.Exists(filePath))
                {
                    WriteToFile(m_LoadProfiles, filePath, LoadProfileExportType.Overwrite, Thread.CurrentThread.CurrentCulture);
                    return;
                }

                // file already exists
                LoadProfileImporter importer;
                try
                {
                    // The existing file is probed to decide between overwrite, append and merge.
                    importer = new LoadProfileImporter(filePath, m_Device);
                    switch (importer.State)
                    {
                        // An unopenable file is thrown into the catch below and reported as
                        // corrupt, with no write.
                        case LoadProfileImporter.ImporterState.FileCannotBeOpened:
                            throw new IOException();

                        case LoadProfileImporter.ImporterState.NotValidLoadProfileFile:
                            // In this dialog Yes means overwrite. Any other answer leaves the file
                            // untouched.
                            var notValidLoadProfileFileResult = FeedbackHandler.Show(Properties.Resource.LoadProfileNotValidErrorMessage_CAT_MESSAGE, "", PmcFeedbackBoxButton.OverwriteCancel, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK);
                            if (notValidLoadProfileFileResult == DialogResult.Yes)
                            {
                                WriteToFile(m_LoadProfiles, filePath, LoadProfileExportType.Overwrite, Thread.CurrentThread.CurrentCulture);
                            }

                            return;

                        // A file for another device type can be overwritten after confirmation,
                        // but never appended to.
                        case LoadProfileImporter.ImporterState.FileContainsAnotherDeviceType:
                            var fileContainsAnotherDeviceTypeResult = FeedbackHandler.Show(Properties.Resource.LoadProfileFileContainsAnotherDeviceType_CAT_MESSAGE, "", PmcFeedbackBoxButton.OverwriteCancel, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK);
                            if (fileContainsAnotherDeviceTypeResult == DialogResult.Yes)
                            {
                                WriteToFile(m_LoadProfiles, filePath, LoadProfileExportType.Overwrite, Thread.CurrentThread.CurrentCulture);
                            }

                            return;
                    }
                }
                catch (Exception ex)
                {
                    // Probe errors are logged and reported, and the export stops without writing.
                    s_Logger.ErrorFormat("Cannot import loadprofile from '{0}': {1}", filePath, ex);
                    FeedbackHandler.Show(Properties.Resource.ErrorMsgLoadProfile_FileCorrupt_CAT_MESSAGE);
                    return;
                }

                // A valid file without a readable ID ends the export silently.
                LoadProfileId loadProfileId = importer.GetLoadProfileId();
                if (loadProfileId == null)
                {
                    return;
                }

                // A file with a different load profile ID can only be overwritten, never appended
                // to.
                if (!m_LoadProfiles.LoadProfileId.HasSameId(loadProfileId))
                {
                    var loadProfileIdResult = FeedbackHandler.Show(Properties.Resource.LoadProfileFileContainsAnotherDeviceType_CAT_MESSAGE, "", PmcFeedbackBoxButton.OverwriteCancel, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK);
                    if (loadProfileIdResult == DialogResult.Yes)
                    {
                        WriteToFile(m_LoadProfiles, filePath, LoadProfileExportType.Overwrite, Thread.CurrentThread.CurrentCulture);
                    }

                    return;
                }

                // Three answers are possible: OK appends or merges, Yes overwrites, and any other
                // answer cancels.
                var result = FeedbackHandler.Show(string.Format(Properties.Resource.ErrorMsgFileAlreadyExist_CAT_MESSAGE, filePath), "", PmcFeedbackBoxButton.AppendOverwriteCancel, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK);
                // The last enum member is taken as the newest file format. Appending is only
                // allowed to files in that format.
                LoadProfileFormatVersion lastFormatVersion = ((LoadProfileFormatVersion[])Enum.GetValues(typeof(LoadProfileFormatVersion))).Cast<LoadProfileFormatVersion>().Last();

                // Other dialog results write nothing.
                switch (result)
                {
                    case DialogResult.OK:
                        // An older-format file cannot be appended to. It is read, merged with the
                        // current data, and rewritten completely in the newest format, after a
                        // separate confirmation.
                        if (importer.FormatVersion != lastFormatVersion)
                        {
                            if (FeedbackHandler.Show(string.Format(Properties.Resource.LoadProfile_Overwrite_CAT_MESSAGE, Path.GetFileName(filePath)), string.Empty, PmcFeedbackBoxButton.OKCancel, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK) == DialogResult.OK)
                            {
                                // The old records are read so they can be merged with the current
                                // data.
                                importer.LoadProfileData();
                                // The file's records come first and the current data is added into
                                // them. The merged set is what gets written.
                                importer.LoadProfiles.Add(m_LoadProfiles); // Merge TimeStamp etc.

                                // The rewrite keeps the file's culture and separator, although the
                                // format becomes the newest one.
                                WriteToFile(importer.LoadProfiles, filePath, LoadProfileExportType.Overwrite, loadProfileId.Culture, importer.Separator);
                            }
                        }
                        else
                        {
                            // Appending uses the file's own culture and separator so the new rows
                            // match the existing ones. It starts after the file's last OID, so no
                            // record is written twice. For example, a file ending at OID 120 gets
                            // rows from OID 121 on.
                            WriteToFile(m_LoadProfiles, filePath, LoadProfileExportType.Append, loadProfileId.Culture, importer.Separator, importer.LastOID + 1);
                        }

                        break;

                    // Yes means overwrite. The file is rewritten in the current culture with
                    // default separator, and its old content is lost.
                    case DialogResult.Yes:
                        WriteToFile(m_LoadProfiles, filePath, LoadProfileExportType.Overwrite, Thread.CurrentThread.CurrentCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Any IOException during export is reported as not enough disk space. Other exceptions are
        /// not caught here.
        /// </summary>
        private void WriteToFile(LoadProfiles loadProfiles, string filePath, LoadProfileExportType exportType, CultureInfo exportCulture, string separator = null, uint fromOid = 0)
        {
            // Passes every argument through unchanged. Overwrite calls leave the separator null
            // and fromOid 0.
            try
            {
                LoadProfileExporter.Export(loadProfiles, exportType, exportCulture, filePath, separator, fromOid);
            }
            catch (IOException)
            {
                // The message names the file path and uses a warning icon.
                FeedbackHandler.Show(string.Format(Properties.Resource.ErrorMsgNotEnoughDiskSpace_CAT_MESSAGE, filePath), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
            }
        }

        /// <summary>
        /// NaN marks the active-period min/max values as absent for devices that do not provide
        /// them. This is done after reading from MCCB and PAC2200 devices and after importing
        /// Sentron3VA files.
        /// </summary>
        private static void RemoveMinMaxValues(IEnumerable<Business.LoadProfile.LoadProfile> loadProfiles)
        {
            // Each entry is changed in place, so the caller's set holds NaN afterwards.
            foreach (var entry in loadProfiles)
            {
                entry.MinValueActivePowerActivePeriod = float.NaN;
                entry.MinValueApparentPowerActivePeriod = float.NaN;
                entry.MinValueReactivePowerActivePeriod = float.NaN;
                entry.MaxValueActivePowerActivePeriod = float.NaN;
                entry.MaxValueApparentPowerActivePeriod = float.NaN;
                entry.MaxValueReactivePowerActivePeriod = float.NaN;
            }
        }

        /// <summary>
        /// Replaces the loaded data, charts it, moves the calendar and refreshes the buttons, in
        /// this order.
        /// </summary>
        private void SetAllData(LoadProfiles loadProfiles)
        {
            // A null set, from a failed read or a cancelled import, leaves the current data and
            // chart unchanged.
            if (loadProfiles == null)
            {
                return;
            }

            // m_LoadProfiles is set before UpdateChart, which reads the field in its background
            // work.
            m_LoadProfiles = loadProfiles;
            // The whole range is charted first so that all data is bound. The calendar selection
            // below then narrows the view.
            UpdateChart(m_LoadProfiles.FirstDate.ToDayStart(), m_LoadProfiles.LastDate.ToDayEnd(), m_LoadProfiles.LastDate); // Set calendar release show correct data
            // By default the calendar selection starts at the first record.
            DateTime firstDate = m_LoadProfiles.FirstDate;
            // If the data spans several months, only the month of the last record is selected. For
            // example, data from 10 Jan to 5 Mar selects 1 Mar up to the start of 6 Mar.
            if (!firstDate.IsSameMonth(m_LoadProfiles.LastDate))
            {
                firstDate = new DateTime(m_LoadProfiles.LastDate.Year, m_LoadProfiles.LastDate.Month, 1);
            }

            // Clears the day colours again before the calendar selection starts another chart
            // update.
            m_FoundDaysInData.Clear();
            // The calendar works in whole days. The end is therefore the start of the day after
            // the last record, which includes that whole last day.
            calendarControlEx1.SetSelection(firstDate.ToDayStart(), m_LoadProfiles.LastDate.ToDayStart().AddDays(1)); // Calender resolution is day -> use end of day

            // Buttons follow the new data, for example enabled once it holds at least one record.
            SetButtonState();
        }

        private void UpdateAxesTitle()
        {
            // The cast assumes the chart uses an XYDiagram, as InitializeComponent sets up.
            var chartDiagram = (XYDiagram)chartControl.Diagram;
            if (chartDiagram != null)
            {
                chartDiagram.AxisY.Title.Text = Properties.Resource.LoadProfileDisplayControl_AxisYActivePower;
                // Indices 0 to 2 follow the AddRange order in InitializeComponent: reactive,
                // apparent and power factor. Changing that order changes which axis gets which
                // title.
                chartDiagram.SecondaryAxesY[0].Title.Text = Properties.Resource.LoadProfileDisplayControl_AxisYReactivePower;
                chartDiagram.SecondaryAxesY[1].Title.Text = Properties.Resource.LoadProfileDisplayControl_AxisYApparentPower;
                chartDiagram.SecondaryAxesY[2].Title.Text = Properties.Resource.LoadProfileDisplayControl_AxisYPowerFactor;
            }
        }

        /// <summary>
        /// Recomputes the chart rows for a date range and optionally selects one day in the
        /// calendar. Without data it does nothing, not even the calendar change.
        /// </summary>
        private void UpdateChart(DateTime fromDate, DateTime toDate, DateTime selectDay = default(DateTime))
        {
            if (m_LoadProfiles != null)
            {
                IFeedbackProgressToken progressToken = FeedbackHandler.CreateProgress(Properties.Resource.LoadProfile_CalculatingData, false);
                // The day list is rebuilt while the new axis labels are drawn. Clearing it here
                // keeps colours from a previous range out of the new one.
                m_FoundDaysInData.Clear();

                // The data is computed in the background under a progress token. Binding and
                // calendar selection are then sent synchronously to the main context, because
                // controls may only be changed there.
                progressToken.StartAuto(() =>
                {
                    var data = new LoadProfileDisplayDataCollection(96);
                    // m_LoadProfiles is read when the background work runs, not when UpdateChart
                    // is called.
                    data.Load(m_LoadProfiles, new LoadProfileDisplayDataCollection.DateRange(fromDate, toDate));

                    // Send blocks the background work until binding and selection are done on the
                    // main context.
                    CommandProcessor.Instance.MainContext.Send(() =>
                    {
                        // BeginInit/EndInit around the rebind lets the chart process the new
                        // source once. EndInit runs even if binding throws.
                        chartControl.BeginInit();
                        try
                        {
                            // The chart series take their rows from this binding source.
                            bindingSourceChart.DataSource = data;
                        }
                        finally
                        {
                            chartControl.EndInit();
                        }

                        // The default DateTime means no day was passed, so the calendar selection
                        // is left unchanged.
                        if (selectDay != default(DateTime))
                        {
                            calendarControlEx1.SelectDay(selectDay);
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Writes the "loaded" or "no data" trace for a set that was just read. A null set writes
        /// nothing.
        /// </summary>
        private void AddTrace(LoadProfiles newLoadProfiles)
        {
            if (newLoadProfiles == null)
            {
                return;
            }

            // A count of zero traces the no-data message.
            if (newLoadProfiles.Count <= 0)
            {
                // ReSharper disable once ImplicitlyCapturedClosure
                FeedbackHandler.Trace(() => Properties.Resource.LoadProfileLoadedNoDataFoundTraceMessage_CAT_MESSAGE, m_Device.Handle, Display.Cockpit.Topic);
            }
            else
            {
                // only DateTime is captured, original object might be changed while tracing is delayed 
                int count = newLoadProfiles.Count;
                DateTime startDate = new DateTime(newLoadProfiles.FirstDate.Ticks);
                DateTime endDate = new DateTime(newLoadProfiles.LastDate.Ticks);

                // ReSharper disable once ImplicitlyCapturedClosure
                FeedbackHandler.Trace(() => string.Format(Properties.Resource.LoadProfileLoadedTraceMessage_CAT_MESSAGE, count, startDate, endDate, m_Device.Name), m_Device.Handle, Display.Cockpit.Topic);
            }
        }

        private class MementoOfSettings
        {
            /// <summary>
            /// The legend whose Checked flags are read again at restore time.
            /// </summary>
            private readonly LegendTree m_LegendTree;
            /// <summary>
            /// The calendar view to restore.
            /// </summary>
            private readonly DateEditCalendarViewType m_CalendarView;
            private readonly DateTime m_SelectionStartDate;
            private readonly DateTime m_SelectionEndDate;

            /// <summary>
            /// An empty calendar selection leaves both dates at their defaults, and these are
            /// restored as they are.
            /// </summary>
            public MementoOfSettings(LoadProfileDisplayControl control)
            {
                m_LegendTree = control.Legend;
                m_CalendarView = control.calendarControlEx1.View;

                var selection = control.calendarControlEx1.Selection;
                // An empty or null selection leaves both dates at their defaults.
                if (selection != null && selection.Count > 0)
                {
                    // The first and last entries of the selection are taken as the start and end
                    // of the range.
                    m_SelectionStartDate = selection[0];
                    m_SelectionEndDate = selection[selection.Count - 1];
                }
            }

            /// <summary>
            /// The selection is restored before the view. The legend items that were checked are
            /// checked again by ID.
            /// </summary>
            public void Restore(LoadProfileDisplayControl control)
            {
                // Selects the saved range, including default dates when nothing was selected.
                control.calendarControlEx1.SelectRegion(m_SelectionStartDate, m_SelectionEndDate);
                control.calendarControlEx1.View = m_CalendarView;
                // Only items whose Checked is true are passed by Id. Items that are not checked
                // are not passed.
                control.m_Controller.SetCheckedState(CheckState.Checked, m_LegendTree.Items.Where(x => x.Checked).Select(x => x.Id).ToArray());
            }
        }

        private class MementoOfData
        {
            /// <summary>
            /// The data set reference as it was when the control was disposed. It can be null.
            /// </summary>
            private readonly LoadProfiles m_LoadProfiles;
            private readonly uint m_LastOnlineOid;

            public MementoOfData(LoadProfileDisplayControl control)
            {
                // Keeps the data set and the counter together, so an incremental read after
                // reopening continues from the same data.
                m_LoadProfiles = control.m_LoadProfiles;
                m_LastOnlineOid = control.m_LastOnlineOid;
            }

            /// <summary>
            /// A null data memento restores nothing, because SetAllData ignores null. The last
            /// online OID is still restored, so old counter values are ignored.
            /// </summary>
            public void Restore(LoadProfileDisplayControl control)
            {
                control.SetAllData(m_LoadProfiles);
                // Set after SetAllData, so the restored counter is the one in use for the next
                // notification.
                control.m_LastOnlineOid = m_LastOnlineOid;
            }
        }

        #endregion

        #region Designer

        /// <summary>
        /// Builds the layout: the calendar group above the legend group on the left, a splitter,
        /// and the chart on the right. The chart's XYDiagram has a primary Y axis plus five
        /// secondary axes, each in its own pane, and the power factor axis is fixed to 0 to 1.
        /// Thirty-eight series are bound to bindingSourceChart, one data member each, in stack
        /// groups of bars and in tariff lines. The nine toolbar buttons are right-aligned on one
        /// bar, and all chart, legend and calendar handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(LoadProfileDisplayControl));
            var diagram = new XYDiagram();

            bindingSourceChart = new BindingSource(components);
            layoutControl1 = new LayoutControl();
            calendarControlEx1 = new CalendarControlEx();
            treeListLegend = new TreeList();
            colText = new TreeListColumn();
            bindingSourceLegend = new BindingSource(components);
            chartControl = new ChartControl();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItemChart = new LayoutControlItem();
            splitterItem1 = new SplitterItem();
            layoutControlGroup2 = new LayoutControlGroup();
            layoutControlItemCalendar = new LayoutControlItem();
            emptySpaceItemCalendar = new EmptySpaceItem();
            layoutControlGroup3 = new LayoutControlGroup();
            layoutControlItemLegend = new LayoutControlItem();
            barManager = new BarManager(components);
            barRight = new Bar();
            barButtonItemGotoStartOfData = new BarButtonItem();
            barButtonItemGotoToday = new BarButtonItem();
            barButtonItemGotoEndOfData = new BarButtonItem();
            barButtonItemDisplayAllData = new BarButtonItem();
            barButtonItemResetLoadProfileData = new BarButtonItem();
            barButtonItemLoadToPc = new BarButtonItem();
            barButtonItemResetLoadProfileDataInDevice = new BarButtonItem();
            barButtonItemLoadFile = new BarButtonItem();
            barButtonItemExportToCsv = new BarButtonItem();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();

            ((ISupportInitialize)bindingSourceChart).BeginInit();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)calendarControlEx1.Properties.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)calendarControlEx1.Properties).BeginInit();
            ((ISupportInitialize)treeListLegend).BeginInit();
            ((ISupportInitialize)bindingSourceLegend).BeginInit();
            ((ISupportInitialize)chartControl).BeginInit();
            ((ISupportInitialize)diagram).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutControlItemChart).BeginInit();
            ((ISupportInitialize)splitterItem1).BeginInit();
            ((ISupportInitialize)layoutControlGroup2).BeginInit();
            ((ISupportInitialize)layoutControlItemCalendar).BeginInit();
            ((ISupportInitialize)emptySpaceItemCalendar).BeginInit();
            ((ISupportInitialize)layoutControlGroup3).BeginInit();
            ((ISupportInitialize)layoutControlItemLegend).BeginInit();
            ((ISupportInitialize)barManager).BeginInit();
            SuspendLayout();

            // bindingSourceChart
            bindingSourceChart.DataSource = typeof(LoadProfileDisplayDataCollection);

            // layoutControl1
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(calendarControlEx1);
            layoutControl1.Controls.Add(treeListLegend);
            layoutControl1.Controls.Add(chartControl);
            resources.ApplyResources(layoutControl1, "layoutControl1");
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(563, 237, 503, 350);
            layoutControl1.Root = layoutControlGroup1;

            // calendarControlEx1
            calendarControlEx1.CanChangeView = true;
            calendarControlEx1.DateChangeDelay = 300;
            calendarControlEx1.DateTime = new DateTime(2014, 11, 6, 0, 0, 0, 0);
            calendarControlEx1.HighlightTodayCell = DefaultBoolean.Default;
            calendarControlEx1.HotDate = new DateTime(1901, 1, 1, 0, 0, 0, 0);
            resources.ApplyResources(calendarControlEx1, "calendarControlEx1");
            calendarControlEx1.Multiselect = true;
            calendarControlEx1.Name = "calendarControlEx1";
            calendarControlEx1.Properties.AllowNullInput = DefaultBoolean.False;
            calendarControlEx1.Properties.CalendarTimeProperties.Buttons.AddRange(new[] { new EditorButton((ButtonPredefines)resources.GetObject("calendarControlEx1.Properties.CalendarTimeProperties.Buttons")) });
            calendarControlEx1.Properties.ShowToday = false;
            calendarControlEx1.Properties.ShowWeekNumbers = true;
            calendarControlEx1.ShowWeekNumbers = true;
            calendarControlEx1.CalendarSelectionChanged += calendarControlEx1_CalendarSelectionChanged;

            // treeListLegend
            treeListLegend.Columns.AddRange(new[] { colText });
            treeListLegend.DataSource = bindingSourceLegend;
            treeListLegend.KeyFieldName = "Id";
            resources.ApplyResources(treeListLegend, "treeListLegend");
            treeListLegend.Name = "treeListLegend";
            treeListLegend.OptionsBehavior.AllowExpandOnDblClick = false;
            treeListLegend.OptionsBehavior.AllowIndeterminateCheckState = true;
            treeListLegend.OptionsBehavior.AllowRecursiveNodeChecking = true;
            treeListLegend.OptionsBehavior.AutoPopulateColumns = false;
            treeListLegend.OptionsBehavior.Editable = false;
            treeListLegend.OptionsFilter.AllowFilterEditor = false;
            treeListLegend.OptionsSelection.InvertSelection = true;
            treeListLegend.OptionsView.FocusRectStyle = DrawFocusRectStyle.None;
            treeListLegend.OptionsView.ShowButtons = false;
            treeListLegend.OptionsView.ShowCheckBoxes = true;
            treeListLegend.OptionsView.ShowColumns = false;
            treeListLegend.OptionsView.ShowHorzLines = false;
            treeListLegend.OptionsView.ShowIndicator = false;
            treeListLegend.OptionsView.ShowRoot = false;
            treeListLegend.OptionsView.ShowVertLines = false;
            treeListLegend.ParentFieldName = "ParentId";
            treeListLegend.GetSelectImage += treeListLegend_GetSelectImage;
            treeListLegend.BeforeCheckNode += treeListLegend_BeforeCheckNode;
            treeListLegend.AfterCheckNode += treeListLegend_AfterCheckNode;
            treeListLegend.CustomDrawNodeCheckBox += treeListLegend_CustomDrawNodeCheckBox;
            treeListLegend.Click += treeListLegend_Click;

            // colText
            colText.FieldName = "Text";
            resources.ApplyResources(colText, "colText");
            colText.Name = "colText";

            // bindingSourceLegend
            bindingSourceLegend.DataSource = typeof(LegendItem);

            // chartControl
            chartControl.CrosshairOptions.ArgumentLineColor = Color.FromArgb(113, 113, 113);
            chartControl.CrosshairOptions.ArgumentLineStyle.DashStyle = DashStyle.Dash;
            chartControl.DataSource = bindingSourceChart;

            diagram.AxisX.Label.TextPattern = "{A:dd.MM.yy HH:mm}";
            diagram.AxisX.Tickmarks.MinorVisible = false;
            diagram.AxisX.VisibleInPanesSerializable = "-1;0;1;2;3;4";
            diagram.AxisY.Label.TextPattern = "{V:0.##}";
            diagram.AxisY.Title.Font = (Font)resources.GetObject("resource.Font");
            diagram.AxisY.Title.Text = resources.GetString("resource.Text");
            diagram.AxisY.Title.Visibility = DefaultBoolean.True;
            diagram.AxisY.Visibility = DefaultBoolean.True;
            diagram.AxisY.VisibleInPanesSerializable = "-1";
            diagram.EnableAxisXScrolling = true;
            diagram.EnableAxisXZooming = true;
            diagram.EnableAxisYScrolling = true;
            diagram.EnableAxisYZooming = true;
            diagram.Panes.AddRange(new[]
            {
                new XYDiagramPane { Name = "Pane Reactive Power", PaneID = 0 },
                new XYDiagramPane { Name = "Pane Apparent Power", PaneID = 1 },
                new XYDiagramPane { Name = "Pane Power Factor", PaneID = 2 },
                new XYDiagramPane { Name = "Pane Active Energy", PaneID = 3 },
                new XYDiagramPane { Name = "Pane Active Energy Tariff", PaneID = 4 }
            });

            var axisReactivePower = CreateSecondaryAxis(resources, "secondaryAxisY1", 0, "Secondary AxisY Reactive Power", "1", "0");
            axisReactivePower.Label.TextPattern = "{V:0.##}";

            var axisApparentPower = CreateSecondaryAxis(resources, "secondaryAxisY2", 1, "Secondary AxisY Apparent Power", "2", "1");
            axisApparentPower.Label.TextPattern = "{V:0.##}";

            var axisPowerFactor = CreateSecondaryAxis(resources, "secondaryAxisY3", 2, "Secondary AxisY Power Factor", "3", "2");
            axisPowerFactor.Label.TextPattern = "{V:0.##}";
            axisPowerFactor.VisualRange.Auto = false;
            axisPowerFactor.VisualRange.AutoSideMargins = false;
            axisPowerFactor.VisualRange.MaxValueSerializable = "1";
            axisPowerFactor.VisualRange.MinValueSerializable = "0";
            axisPowerFactor.VisualRange.SideMarginsValue = 0d;
            axisPowerFactor.WholeRange.Auto = false;
            axisPowerFactor.WholeRange.AutoSideMargins = false;
            axisPowerFactor.WholeRange.MaxValueSerializable = "1";
            axisPowerFactor.WholeRange.MinValueSerializable = "0";
            axisPowerFactor.WholeRange.SideMarginsValue = 0d;

            var axisActiveEnergy = CreateSecondaryAxis(resources, "secondaryAxisY4", 3, "Secondary AxisY Active Energy", "4", "3");
            axisActiveEnergy.Label.TextPattern = "{V:0.##}";

            var axisActiveEnergyTariff = CreateSecondaryAxis(resources, "secondaryAxisY5", 4, "Secondary AxisY Active Energy Tariff", "5", "4");
            axisActiveEnergyTariff.GridLines.Visible = true;

            diagram.SecondaryAxesY.AddRange(new[] { axisReactivePower, axisApparentPower, axisPowerFactor, axisActiveEnergy, axisActiveEnergyTariff });
            chartControl.Diagram = diagram;
            chartControl.Legend.Visibility = DefaultBoolean.False;
            resources.ApplyResources(chartControl, "chartControl");
            chartControl.Name = "chartControl";
            chartControl.RefreshDataOnRepaint = false;

            var darkBlue = Color.FromArgb(128, 128, 255);
            var lightBlue = Color.FromArgb(192, 192, 255);
            const string reactiveAxis = "Secondary AxisY Reactive Power";
            const string reactivePane = "Pane Reactive Power";
            const string apparentAxis = "Secondary AxisY Apparent Power";
            const string apparentPane = "Pane Apparent Power";
            const string powerFactorAxis = "Secondary AxisY Power Factor";
            const string powerFactorPane = "Pane Power Factor";
            const string energyAxis = "Secondary AxisY Active Energy";
            const string energyPane = "Pane Active Energy";
            const string tariffAxis = "Secondary AxisY Active Energy Tariff";
            const string tariffPane = "Pane Active Energy Tariff";

            chartControl.SeriesSerializable = new[]
            {
                CreateSeries(resources, "series1", "TimeStamp", "CumulatedMinValueActivePowerImport", CreateBarView("1", darkBlue, true)),
                CreateSeries(resources, "series2", "TimeStamp", "CumulatedActivePowerImport", CreateBarView("1", Color.Empty, false)),
                CreateSeries(resources, "series3", "TimeStamp", "CumulatedMaxValueActivePowerImport", CreateBarView("1", lightBlue, false)),
                CreateSeries(resources, "series4", "TimeStamp", "CumulatedMaxValueActivePowerExport", CreateBarView("1", lightBlue, false)),
                CreateSeries(resources, "series5", "TimeStamp", "CumulatedActivePowerExport", CreateBarView("1", Color.Empty, false)),
                CreateSeries(resources, "series6", "TimeStamp", "CumulatedMinValueActivePowerExport", CreateBarView("1", darkBlue, true)),
                CreateSeries(resources, "series7", "TimeStamp", "AverageMinValueActivePowerImport", CreateBarView("11", darkBlue, true)),
                CreateSeries(resources, "series8", "TimeStamp", "AverageActivePowerImport", CreateBarView("11", Color.Blue, true)),
                CreateSeries(resources, "series9", "TimeStamp", "AverageMaxValueActivePowerImport", CreateBarView("11", lightBlue, false)),
                CreateSeries(resources, "series10", "TimeStamp", "AverageMaxValueActivePowerExport", CreateBarView("11", lightBlue, false)),
                CreateSeries(resources, "series11", "TimeStamp", "AverageActivePowerExport", CreateBarView("11", Color.Red, false)),
                CreateSeries(resources, "series12", "TimeStamp", "AverageMinValueActivePowerExport", CreateBarView("11", darkBlue, true)),
                CreateSeries(resources, "series13", "TimeStamp", "CumulatedMinValueReactivePowerImport", CreateBarView("2", Color.Empty, false, reactiveAxis, reactivePane)),
                CreateSeries(resources, "series14", "TimeStamp", "CumulatedReactivePowerImport", CreateBarView("2", Color.Empty, false, reactiveAxis, reactivePane)),
                CreateSeries(resources, "series15", "TimeStamp", "CumulatedMaxValueReactivePowerImport", CreateBarView("2", Color.Empty, false, reactiveAxis, reactivePane)),
                CreateSeries(resources, "series16", "TimeStamp", "CumulatedMaxValueReactivePowerExport", CreateBarView("2", Color.Empty, false, reactiveAxis, reactivePane)),
                CreateSeries(resources, "series17", "TimeStamp", "CumulatedReactivePowerExport", CreateBarView("2", Color.Empty, false, reactiveAxis, reactivePane)),
                CreateSeries(resources, "series18", "TimeStamp", "CumulatedMinValueReactivePowerExport", CreateBarView("2", Color.Empty, false, reactiveAxis, reactivePane)),
                CreateSeries(resources, "series19", "TimeStamp", "AverageMinValueReactivePowerImport", CreateBarView("22", Color.Empty, false, reactiveAxis, reactivePane)),
                CreateSeries(resources, "series20", "TimeStamp", "AverageReactivePowerImport", CreateBarView("22", Color.Empty, false, reactiveAxis, reactivePane)),
                CreateSeries(resources, "series21", "TimeStamp", "AverageMaxValueReactivePowerImport", CreateBarView("22", Color.Empty, false, reactiveAxis, reactivePane)),
                CreateSeries(resources, "series22", "TimeStamp", "AverageMaxValueReactivePowerExport", CreateBarView("22", Color.Empty, false, reactiveAxis, reactivePane)),
                CreateSeries(resources, "series23", "TimeStamp", "AverageReactivePowerExport", CreateBarView("22", Color.Empty, false, reactiveAxis, reactivePane)),
                CreateSeries(resources, "series24", "TimeStamp", "AverageMinValueReactivePowerExport", CreateBarView("22", Color.Empty, false, reactiveAxis, reactivePane)),
                CreateSeries(resources, "series25", "TimeStamp", "CumulatedMinValueApparentPower", CreateBarView("3", Color.Empty, false, apparentAxis, apparentPane)),
                CreateSeries(resources, "series26", "TimeStamp", "CumulatedApparentPower", CreateBarView("3", Color.Empty, false, apparentAxis, apparentPane)),
                CreateSeries(resources, "series27", "TimeStamp", "CumulatedMaxValueApparentPower", CreateBarView("3", Color.Empty, false, apparentAxis, apparentPane)),
                CreateSeries(resources, "series28", "TimeStamp", "AverageMinValueApparentPower", CreateBarView("33", Color.Empty, false, apparentAxis, apparentPane)),
                CreateSeries(resources, "series29", "TimeStamp", "AverageApparentPower", CreateBarView("33", Color.Empty, false, apparentAxis, apparentPane)),
                CreateSeries(resources, "series30", "TimeStamp", "AverageMaxValueApparentPower", CreateBarView("33", Color.Empty, false, apparentAxis, apparentPane)),
                CreateSeries(resources, "series31", "TimeStamp", "PowerFactorImport", CreateBarView("4", Color.Empty, false, powerFactorAxis, powerFactorPane)),
                CreateSeries(resources, "series32", "TimeStamp", "PowerFactorExport", CreateBarView("4", Color.Empty, false, powerFactorAxis, powerFactorPane)),
                CreateSeries(resources, "series33", "Timestamp", "ActiveEnergyImport", new SideBySideStackedBarSeriesView { AxisYName = energyAxis, PaneName = energyPane }),
                CreateSeries(resources, "series34", "Timestamp", "ActiveEnergyExport", new SideBySideStackedBarSeriesView { AxisYName = energyAxis, PaneName = energyPane }),
                CreateSeries(resources, "series35", "Timestamp", "ActiveEnImportT1", CreateLineView(tariffAxis, tariffPane)),
                CreateSeries(resources, "series36", "Timestamp", "ActiveEnExportT1", CreateLineView(tariffAxis, tariffPane)),
                CreateSeries(resources, "series37", "Timestamp", "ActiveEnImportT2", CreateLineView(tariffAxis, tariffPane)),
                CreateSeries(resources, "series38", "Timestamp", "ActiveEnExportT2", CreateLineView(tariffAxis, tariffPane))
            };
            chartControl.CustomDrawCrosshair += chartControl_CustomDrawCrosshair;
            chartControl.CustomDrawSeriesPoint += chartControl_CustomDrawSeriesPoint;
            chartControl.CustomDrawAxisLabel += chartControl_CustomDrawAxisLabel;
            chartControl.MouseDoubleClick += chartControl_MouseDoubleClick;

            // layoutControlGroup1
            resources.ApplyResources(layoutControlGroup1, "layoutControlGroup1");
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlItemChart, splitterItem1, layoutControlGroup2, layoutControlGroup3 });
            layoutControlGroup1.Location = new Point(0, 0);
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new Size(847, 689);
            layoutControlGroup1.TextVisible = false;

            // layoutControlItemChart
            layoutControlItemChart.BestFitWeight = 1000;
            layoutControlItemChart.Control = chartControl;
            resources.ApplyResources(layoutControlItemChart, "layoutControlItemChart");
            layoutControlItemChart.Location = new Point(352, 0);
            layoutControlItemChart.Name = "layoutControlItemChart";
            layoutControlItemChart.Size = new Size(495, 689);
            layoutControlItemChart.TextSize = new Size(0, 0);
            layoutControlItemChart.TextVisible = false;

            // splitterItem1
            splitterItem1.AllowHotTrack = true;
            resources.ApplyResources(splitterItem1, "splitterItem1");
            splitterItem1.Location = new Point(346, 0);
            splitterItem1.Name = "splitterItem1";
            splitterItem1.Size = new Size(6, 689);

            // layoutControlGroup2
            resources.ApplyResources(layoutControlGroup2, "layoutControlGroup2");
            layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] { layoutControlItemCalendar, emptySpaceItemCalendar });
            layoutControlGroup2.Location = new Point(0, 0);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Size = new Size(346, 251);

            // layoutControlItemCalendar
            layoutControlItemCalendar.Control = calendarControlEx1;
            layoutControlItemCalendar.ControlAlignment = ContentAlignment.MiddleCenter;
            resources.ApplyResources(layoutControlItemCalendar, "layoutControlItemCalendar");
            layoutControlItemCalendar.Location = new Point(0, 0);
            layoutControlItemCalendar.Name = "layoutControlItemCalendar";
            layoutControlItemCalendar.Size = new Size(312, 198);
            layoutControlItemCalendar.TextLocation = Locations.Right;
            layoutControlItemCalendar.TextSize = new Size(0, 0);
            layoutControlItemCalendar.TextVisible = false;

            // emptySpaceItemCalendar
            emptySpaceItemCalendar.AllowHotTrack = false;
            emptySpaceItemCalendar.BestFitWeight = 1;
            resources.ApplyResources(emptySpaceItemCalendar, "emptySpaceItemCalendar");
            emptySpaceItemCalendar.Location = new Point(312, 0);
            emptySpaceItemCalendar.MinSize = new Size(1, 10);
            emptySpaceItemCalendar.Name = "emptySpaceItemCalendar";
            emptySpaceItemCalendar.Size = new Size(4, 198);
            emptySpaceItemCalendar.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItemCalendar.TextSize = new Size(0, 0);

            // layoutControlGroup3
            resources.ApplyResources(layoutControlGroup3, "layoutControlGroup3");
            layoutControlGroup3.Items.AddRange(new BaseLayoutItem[] { layoutControlItemLegend });
            layoutControlGroup3.Location = new Point(0, 251);
            layoutControlGroup3.Name = "layoutControlGroup3";
            layoutControlGroup3.Size = new Size(346, 438);

            // layoutControlItemLegend
            layoutControlItemLegend.Control = treeListLegend;
            resources.ApplyResources(layoutControlItemLegend, "layoutControlItemLegend");
            layoutControlItemLegend.Location = new Point(0, 0);
            layoutControlItemLegend.Name = "layoutControlItemLegend";
            layoutControlItemLegend.Size = new Size(316, 385);
            layoutControlItemLegend.TextLocation = Locations.Right;
            layoutControlItemLegend.TextSize = new Size(0, 0);
            layoutControlItemLegend.TextVisible = false;

            // barManager
            barManager.AllowCustomization = false;
            barManager.AllowMoveBarOnToolbar = false;
            barManager.AllowQuickCustomization = false;
            barManager.AllowShowToolbarsPopup = false;
            barManager.Bars.AddRange(new[] { barRight });
            barManager.DockControls.Add(barDockControlTop);
            barManager.DockControls.Add(barDockControlBottom);
            barManager.DockControls.Add(barDockControlLeft);
            barManager.DockControls.Add(barDockControlRight);
            barManager.Form = this;
            barManager.Items.AddRange(new BarItem[] { barButtonItemLoadToPc, barButtonItemLoadFile, barButtonItemExportToCsv, barButtonItemGotoStartOfData, barButtonItemGotoEndOfData, barButtonItemGotoToday, barButtonItemDisplayAllData, barButtonItemResetLoadProfileData, barButtonItemResetLoadProfileDataInDevice });
            barManager.MaxItemId = 15;

            // barRight
            barRight.BarName = "Tools";
            barRight.DockCol = 0;
            barRight.DockRow = 0;
            barRight.DockStyle = BarDockStyle.Top;
            barRight.FloatLocation = new Point(2340, 25);
            barRight.LinksPersistInfo.AddRange(new[]
            {
                new LinkPersistInfo(barButtonItemGotoStartOfData, true),
                new LinkPersistInfo(barButtonItemGotoToday),
                new LinkPersistInfo(barButtonItemGotoEndOfData),
                new LinkPersistInfo(barButtonItemDisplayAllData),
                new LinkPersistInfo(barButtonItemResetLoadProfileData, true),
                new LinkPersistInfo(barButtonItemLoadToPc, true),
                new LinkPersistInfo(barButtonItemResetLoadProfileDataInDevice),
                new LinkPersistInfo(barButtonItemLoadFile),
                new LinkPersistInfo(barButtonItemExportToCsv)
            });
            barRight.OptionsBar.AllowQuickCustomization = false;
            barRight.OptionsBar.DisableClose = true;
            barRight.OptionsBar.DisableCustomization = true;
            barRight.OptionsBar.DrawBorder = false;
            barRight.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(barRight, "barRight");

            // bar buttons
            InitBarButton(resources, barButtonItemGotoStartOfData, "barButtonItemGotoStartOfData", 9, barButtonItemGotoStartOfData_ItemClick);
            InitBarButton(resources, barButtonItemGotoToday, "barButtonItemGotoToday", 11, barButtonItemGotoToday_ItemClick);
            InitBarButton(resources, barButtonItemGotoEndOfData, "barButtonItemGotoEndOfData", 10, barButtonItemGotoEndOfData_ItemClick);
            InitBarButton(resources, barButtonItemDisplayAllData, "barButtonItemDisplayAllData", 12, barButtonItemDisplayAllData_ItemClick);
            InitBarButton(resources, barButtonItemResetLoadProfileData, "barButtonItemResetLoadProfileData", 13, barButtonItemResetLoadProfileData_ItemClick);
            InitBarButton(resources, barButtonItemLoadToPc, "barButtonItemLoadToPc", 0, barButtonItemLoadToPc_ItemClick);
            InitBarButton(resources, barButtonItemResetLoadProfileDataInDevice, "barButtonItemResetLoadProfileDataInDevice", 14, barButtonItemResetLoadProfileDataInDevice_ItemClick);
            InitBarButton(resources, barButtonItemLoadFile, "barButtonItemLoadFile", 1, barButtonItemLoadFile_ItemClick);
            InitBarButton(resources, barButtonItemExportToCsv, "barButtonItemExportToCsv", 8, barButtonItemExportToCsv_ItemClick);

            // dock controls
            barDockControlTop.CausesValidation = false;
            resources.ApplyResources(barDockControlTop, "barDockControlTop");
            barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(barDockControlBottom, "barDockControlBottom");
            barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(barDockControlLeft, "barDockControlLeft");
            barDockControlRight.CausesValidation = false;
            resources.ApplyResources(barDockControlRight, "barDockControlRight");

            // LoadProfileDisplayControl
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            FrameWidth = 0;
            Name = "LoadProfileDisplayControl";

            ((ISupportInitialize)bindingSourceChart).EndInit();
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            layoutControl1.PerformLayout();
            ((ISupportInitialize)calendarControlEx1.Properties.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)calendarControlEx1.Properties).EndInit();
            ((ISupportInitialize)treeListLegend).EndInit();
            ((ISupportInitialize)bindingSourceLegend).EndInit();
            ((ISupportInitialize)diagram).EndInit();
            ((ISupportInitialize)chartControl).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutControlItemChart).EndInit();
            ((ISupportInitialize)splitterItem1).EndInit();
            ((ISupportInitialize)layoutControlGroup2).EndInit();
            ((ISupportInitialize)layoutControlItemCalendar).EndInit();
            ((ISupportInitialize)emptySpaceItemCalendar).EndInit();
            ((ISupportInitialize)layoutControlGroup3).EndInit();
            ((ISupportInitialize)layoutControlItemLegend).EndInit();
            ((ISupportInitialize)barManager).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Creates one secondary Y axis from resources. For example, suffix "1" reads
        /// resource.Font1 and resource.Text1 for the title.
        /// </summary>
        private static SecondaryAxisY CreateSecondaryAxis(ComponentResourceManager resources, string resourceName, int axisId, string name, string resourceSuffix, string visibleInPanes)
        {
            var axis = new SecondaryAxisY();
            resources.ApplyResources(axis, resourceName);
            axis.AxisID = axisId;
            axis.Name = name;
            // Font and title text come from the suffixed resource keys.
            axis.Title.Font = (Font)resources.GetObject("resource.Font" + resourceSuffix);
            axis.Title.Text = resources.GetString("resource.Text" + resourceSuffix);
            axis.Title.Visibility = DefaultBoolean.Default;
            // The pane string decides which pane shows the axis.
            axis.VisibleInPanesSerializable = visibleInPanes;
            return axis;
        }

        private Series CreateSeries(ComponentResourceManager resources, string resourceName, string argumentDataMember, string dataMember, SeriesViewBase view)
        {
            // Setup runs between BeginInit and EndInit, so the series takes all its settings at
            // once.
            var series = new Series();
            ((ISupportInitialize)series).BeginInit();
            series.ArgumentDataMember = argumentDataMember;
            // Each timestamp becomes a separate category. Axis labels are therefore strings, which
            // is why the label handler parses them.
            series.ArgumentScaleType = ScaleType.Qualitative;
            // Every series shares the chart's binding source, so one rebind updates all of them.
            series.DataSource = bindingSourceChart;
            // Resources supply the localized name and other designer values for the series.
            resources.ApplyResources(series, resourceName);
            // The tag holds the data member name, which the crosshair handler matches by prefix.
            series.Tag = dataMember;
            // The value member and the tag name the same field.
            series.ValueDataMembersSerializable = dataMember;
            series.View = view;
            ((ISupportInitialize)series).EndInit();
            return series;
        }

        private static SideBySideStackedBarSeriesView CreateBarView(string stackedGroup, Color color, bool solidFill, string axisYName = null, string paneName = null)
        {
            // Every bar view is a side-by-side stacked bar without borders.
            var view = new SideBySideStackedBarSeriesView();
            // A null axis name leaves the series on the primary Y axis.
            if (axisYName != null)
            {
                view.AxisYName = axisYName;
            }

            view.Border.Visibility = DefaultBoolean.False;
            // An empty colour keeps the chart's default palette colour.
            if (!color.IsEmpty)
            {
                view.Color = color;
            }

            if (solidFill)
            {
                // Solid fill is set only when asked for. Other bars keep the default fill mode.
                view.FillStyle.FillMode = FillMode.Solid;
            }

            // A null pane name leaves the series in the default pane.
            if (paneName != null)
            {
                view.PaneName = paneName;
            }

            // Series with the same stack group are stacked into one bar. Different groups stand
            // side by side: 1/11 for active power, 2/22 for reactive, and 3/33 for apparent.
            view.StackedGroupSerializable = stackedGroup;
            return view;
        }

        private static LineSeriesView CreateLineView(string axisYName, string paneName)
        {
            // Tariff lines are three pixels thick on their own axis and pane.
            var view = new LineSeriesView();
            view.AxisYName = axisYName;
            view.LineStyle.Thickness = 3;
            view.PaneName = paneName;
            return view;
        }

        /// <summary>
        /// Sets up one right-aligned toolbar button with its resources, its glyph from the key name
        /// plus ".Glyph", and its click handler.
        /// </summary>
        private static void InitBarButton(ComponentResourceManager resources, BarButtonItem button, string name, int id, ItemClickEventHandler handler)
        {
            button.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(button, name);
            button.Glyph = (Image)resources.GetObject(name + ".Glyph");
            // The explicit IDs used are 0, 1 and 8 to 14, all below the MaxItemId of 15 set on the
            // bar manager.
            button.Id = id;
            button.Name = name;
            button.ItemClick += handler;
        }

        #endregion
    }
}
