/*
 * Shows two waveform charts, A and B, for one device, and lets the user load a CSV file into
 * either chart, export a chart's data, and start, stop or sync a recording with trigger event and
 * pre-trigger settings. The constructor that takes a display wires up the timer, the mouse wheel,
 * diagram A's zoom settings and a text macro. ShowItem then binds the control to a device: it
 * hooks a poll handler and four configuration updaters, refreshes captions and restores a saved
 * memento. Dispose undoes this in reverse, saving a new memento under the device ID, so ShowItem
 * must have run before the control is disposed while a Workbench is present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using BarItem = DevExpress.XtraBars.BarItem;
namespace Siemens.Automation.PMC.Controls.Cockpits.Waveform
{
    /// <summary>
    /// Waveform data visualization control
    /// </summary>
    public partial class WaveformDisplayControl : DisplayControl
    {
        // Keep index of currently visible waveform
        private static WaveformIndex s_CurrentIndex;

        private bool IsATriggerLine { get; set; }
        private bool IsBTriggerLine { get; set; }

        /// <summary>
        /// Set by casting the item in ShowItem and cleared in Dispose; Dispose reads its ID, so it
        /// must be set by then.
        /// </summary>
        private Device m_Device;

        /// <summary>
        /// Chart data for chart
        /// </summary>
        private Waveforms m_WaveformsA;
        /// <summary>
        /// Data exported for chart B by barButtonItemSaveToCsv_ItemClick; m_WaveformsA plays the
        /// same role for chart A.
        /// </summary>
        private Waveforms m_WaveformsB;

        /// <summary>
        /// Full path of the last CSV opened; its folder is where the open dialog starts next time.
        /// </summary>
        private string m_Path;

        private bool m_WaveformARecording;
        private bool m_WaveformBRecording;

        private bool m_WaveformATriggered;
        private bool m_WaveformBTriggered;

        /// <summary>
        /// The constructor with parameters sets this to false.
        /// </summary>
        private bool m_Online;

        /// <summary>
        /// Built and checked in by ShowItem, one updater per trigger or pre-trigger element;
        /// Dispose checks each out and then drops the list.
        /// </summary>
        private List<ConfigurationItemUpdater> m_ConfigUpdaterWrappers;

        private bool m_DraggingStart;
        private bool m_DraggingEnd;
        private Cursor m_DefaultCursor;

        private double m_MinRangeA;
        private double m_MaxRangeA;

        private double m_MinRangeB;
        private double m_MaxRangeB;

        private ConstantLine m_MeasureStartA;
        private ConstantLine m_MeasureEndA;
        private TextAnnotation m_DurationA;
        private TextAnnotation m_TimeStampA;
        private TextAnnotation m_TimeStampB;

        private ConstantLine m_MeasureStartB;
        private ConstantLine m_MeasureEndB;
        private TextAnnotation m_DurationB;

        private IContainer components;
        private ImageCollection imagesTriggerStates;
        private LayoutControl layoutControl;
        private GridControl legendA;
        private GridView gridViewA;
        private GridColumn colVisibleA;
        private RepositoryItemCheckEdit repositoryItemCheckEditOnA;
        private GridColumn colImageA;
        private RepositoryItemPictureEdit repositoryItemPictureEditA;
        private GridColumn colNameA;
        private RepositoryItemCheckEdit repositoryItemCheckEditOffA;
        private TrackBarControl trackBarControlPreTriggerB;
        private ComboBoxEdit comboBoxEditTriggerB;
        private ComboBoxEdit comboBoxEditTriggerA;
        private StandaloneBarDockControl standaloneBarDockControl2;
        private StandaloneBarDockControl standaloneBarDockControl1;
        private LayoutControlGroup layoutControlGroup;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlGroup layoutControlGroupParameter;
        private LayoutControlGroup layoutControlGroupParameterA;
        private LayoutControlItem layoutControlItemTriggerA;
        private LayoutControlGroup layoutControlGroupParameterB;
        private LayoutControlItem layoutControlItemTriggerB;
        private LayoutControlItem layoutControlItemPreTriggerB;
        private SplitterItem splitterItem1;
        private BarManager barManager;
        private Bar barA;
        private BarButtonItem barButtonItemUploadA;
        private BarEditItem barEditItemIL1A;
        private RepositoryItemCheckEdit repositoryItemCheckEditIL1;
        private BarEditItem barEditItemIL2A;
        private RepositoryItemCheckEdit repositoryItemCheckEditIL2;
        private BarEditItem barEditItemIL3A;
        private RepositoryItemCheckEdit repositoryItemCheckEditIL3;
        private BarEditItem barEditItemINA;
        private RepositoryItemCheckEdit repositoryItemCheckEditIN;
        private BarEditItem barEditItemIGA;
        private RepositoryItemCheckEdit repositoryItemCheckEditIG;
        private BarEditItem barEditItemUL1NA;
        private RepositoryItemCheckEdit repositoryItemCheckEditUL1N;
        private BarEditItem barEditItemUL2NA;
        private RepositoryItemCheckEdit repositoryItemCheckEditUL2N;
        private BarEditItem barEditItemUL3NA;
        private RepositoryItemCheckEdit repositoryItemCheckEditUL3N;
        private BarButtonItem barButtonItemOpenA;
        private BarButtonItem barButtonItemSaveToCsvA;
        private Bar barB;
        private BarEditItem barEditItemIL1B;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private ChartControl chartControlA;
        private LayoutControlItem layoutControlItem6;
        private BindingSource waveformBindingSource;
        private ImageCollection imageCheckBoxStates;
        private BarCheckItem bCIShowValuesA;
        private BarCheckItem bCIShowLinesA;
        private BarButtonItem bBIResetZoomA;
        private PopupMenu popupMenuA;
        private BarButtonItem barButtonItemUploadB;
        private BarEditItem barEditItemIL2B;
        private RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private BarEditItem barEditItemIL3B;
        private RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private BarEditItem barEditItemINB;
        private RepositoryItemCheckEdit repositoryItemCheckEdit6;
        private BarEditItem barEditItemIGB;
        private RepositoryItemCheckEdit repositoryItemCheckEdit7;
        private BarEditItem barEditItemUL1NB;
        private RepositoryItemCheckEdit repositoryItemCheckEdit8;
        private BarEditItem barEditItemUL2NB;
        private RepositoryItemCheckEdit repositoryItemCheckEdit9;
        private BarEditItem barEditItemUL3NB;
        private RepositoryItemCheckEdit repositoryItemCheckEdit10;
        private BarButtonItem barButtonItemOpenB;
        private BarButtonItem barButtonItemSaveToCsvB;
        private RepositoryItemGridLookUpEdit repositoryItemGridLookUpEdit1;
        private GridView repositoryItemGridLookUpEdit1View;
        private RepositoryItemGridLookUpEdit repositoryItemGridLookUpEdit2;
        private GridView repositoryItemGridLookUpEdit2View;
        private BarButtonItem barButtonItemTogglePaneA;
        private BarButtonItem barButtonItemTogglePaneB;
        private PopupMenu popupMenuB;
        private BarCheckItem barCIShowTooltipsB;
        private BarCheckItem barCIShowLinesB;
        private BarButtonItem bBIResetZoomB;
        private ChartControl chartControlB;
        private LayoutControlItem layoutControlItem1;
        private GridControl legendB;
        private GridView gridViewB;
        private GridColumn colVisibleB;
        private RepositoryItemCheckEdit repositoryItemCheckEditOnB;
        private GridColumn colImageB;
        private RepositoryItemPictureEdit repositoryItemPictureEditB;
        private GridColumn colNameB;
        private LayoutControlItem layoutControlItem3;
        private RepositoryItemCheckEdit repositoryItemCheckEditOffB;
        private LayoutControlGroup layoutControlGroupA;
        private LayoutControlGroup layoutControlGroupB;
        private Bar barRight;
        private BarButtonItem barButtonItemStartAB;
        private BarButtonItem barButtonItemStopA;
        private BarButtonItem barButtonItemStopB;
        private BarButtonItem barButtonItemSync;
        private TrackBarControl trackBarControlPreTriggerA;
        private LayoutControlItem layoutControlItemPreTriggerA;

        /// <summary>
        /// Uses "as", so this is null when chart A's diagram is not a SwiftPlotDiagram; the
        /// constructor dereferences it at once, so chart A must hold a swift plot diagram.
        /// </summary>
        private SwiftPlotDiagram DiagramA
        {
            get
            {
                return chartControlA.Diagram as SwiftPlotDiagram;
            }
        }

        private SwiftPlotDiagram DiagramB
        {
            get
            {
                return chartControlB.Diagram as SwiftPlotDiagram;
            }
        }

        /// <summary>
        /// RefreshData and ChangeCulture loop over this set and build one WaveformSelector per
        /// chart.
        /// </summary>
        private readonly HashSet<WaveformIndex> m_Charts = new HashSet<WaveformIndex>() { WaveformIndex.A, WaveformIndex.B };

        /// <summary>
        /// Gives the size of the layout group around chart A, not of the chart control.
        /// </summary>
        private System.Drawing.Size DiagramASize { get => layoutControlGroupA.Size; }

        private Dictionary<int, Image> m_LegendMarkersTable = new Dictionary<int, Image>();

        private readonly SuperToolTip m_TriggerOnlineTooltipA = new SuperToolTip();
        private readonly SuperToolTip m_TriggerOnlineTooltipB = new SuperToolTip();
        private readonly SuperToolTipSetupArgs m_TriggerOnlineTooltipArgsA = new SuperToolTipSetupArgs();
        private readonly SuperToolTipSetupArgs m_TriggerOnlineTooltipArgsB = new SuperToolTipSetupArgs();

        private readonly SuperToolTip m_PreTriggerOnlineTooltipA = new SuperToolTip();
        private readonly SuperToolTip m_PreTriggerOnlineTooltipB = new SuperToolTip();
        private readonly SuperToolTipSetupArgs m_PreTriggerOnlineTooltipArgsA = new SuperToolTipSetupArgs();
        private readonly SuperToolTipSetupArgs m_PreTriggerOnlineTooltipArgsB = new SuperToolTipSetupArgs();

        /// <summary>
        /// The value -1 marks a trigger or pre-trigger value as unset;
        /// barButtonItemStartAB_ItemClick sets all eight back to -1 after a started recording.
        /// </summary>
        private int m_TriggerOfflineValueA = -1;
        private int m_TriggerOfflineValueB = -1;
        private int m_PreTriggerOfflineValueA = -1;
        private int m_PreTriggerOfflineValueB = -1;
        private int m_TriggerOnlineValueA = -1;
        private int m_TriggerOnlineValueB = -1;
        private int m_PreTriggerOnlineValueA = -1;
        private int m_PreTriggerOnlineValueB = -1;

        /// <summary>
        /// Starts disabled. The constructor gives it a 500 ms interval and attaches
        /// BlinkTimer_Tick; Dispose detaches the handler and disposes the timer.
        /// </summary>
        private readonly Timer m_BlinkTimer = new Timer() { };

        /// <summary>
        /// Builds only the components. The timer, the wheel handlers, the macro and diagram A's
        /// zoom settings are left as InitializeComponent sets them.
        /// </summary>
        public WaveformDisplayControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ChangeCulture calls this for both charts so the small-chart text follows the new
        /// language.
        /// </summary>
        private void UpdateChartSmallText(ChartControl chart)
        {
            chart.SmallChartText.Text = Resource.ChartControlSmallText;
        }

        public WaveformDisplayControl(Display display, bool configurationMode)
            : base(display, configurationMode)
        {
            InitializeComponent();
            // UpdateBlinkingModus handles every raise of m_UpdateBlinking.
            m_UpdateBlinking += UpdateBlinkingModus;
            // Only diagram A's zooming and side margins are changed here; diagram B keeps the
            // settings from InitializeComponent.
            DiagramA.EnableAxisXZooming = false;
            DiagramA.EnableAxisYZooming = false;
            DiagramA.AxisX.Range.SideMarginsEnabled = false;
            // Both charts share one wheel handler, which tells them apart by the sender.
            chartControlA.MouseWheel += chartControl_MouseWheel;
            chartControlB.MouseWheel += chartControl_MouseWheel;
            m_Online = false;
            m_BlinkTimer.Enabled = false;
            m_BlinkTimer.Interval = 500;
            m_BlinkTimer.Tick += BlinkTimer_Tick;

            // Fixes the pre-trigger sliders to left-to-right; barButtonItemSync_ItemClick sets
            // this again after it moves the sliders.
            trackBarControlPreTriggerA.RightToLeft = RightToLeft.No;
            trackBarControlPreTriggerB.RightToLeft = RightToLeft.No;

            // Registers the "WaveformIndex" macro, so that the Macro.Expand calls in RefreshData
            // can put WaveformTextHandler's text into captions and legend texts.
            Macro.Add("WaveformIndex", WaveformTextHandler);
        }

        /// <summary>
        /// Implementation of <see cref="DisplayControl.RefreshData()"/>
        /// </summary>
        public override void RefreshData()
        {
            base.RefreshData();
            // Captions are read from this type's resources under the key "<check edit
            // name>.Caption" and then macro-expanded.
            ComponentResourceManager resources = new ComponentResourceManager(GetType());
            foreach (WaveformSelector selector in m_Charts.Select(chart => new WaveformSelector(chart, this)))
            {
                // Each check item and its repository check edit get the same caption, so the bar
                // item and its in-place editor show identical text.
                foreach (var barCheckItem in selector.AllBarCheckItems())
                {
                    RepositoryItemCheckEdit checkEdit = (RepositoryItemCheckEdit)barCheckItem.Edit;
                    barCheckItem.Caption = Macro.Expand(resources.GetString(checkEdit.Name + ".Caption"));
                    checkEdit.Caption = barCheckItem.Caption;
                }

                // The series are looked up by name, so each chart must define all eight series
                // IL1, IL2, IL3, IN, IG, UL1N, UL2N and UL3N.
                selector.ChartControl.Series["IL1"].LegendText = Macro.Expand(Resource.WaveformSeries_IL1);
                selector.ChartControl.Series["IL2"].LegendText = Macro.Expand(Resource.WaveformSeries_IL2);
                selector.ChartControl.Series["IL3"].LegendText = Macro.Expand(Resource.WaveformSeries_IL3);
                selector.ChartControl.Series["IN"].LegendText = Macro.Expand(Resource.WaveformSeries_IN);
                selector.ChartControl.Series["IG"].LegendText = Macro.Expand(Resource.WaveformSeries_IG);

                selector.ChartControl.Series["UL1N"].LegendText = Macro.Expand(Resource.WaveformSeries_UL1N);
                selector.ChartControl.Series["UL2N"].LegendText = Macro.Expand(Resource.WaveformSeries_UL2N);
                selector.ChartControl.Series["UL3N"].LegendText = Macro.Expand(Resource.WaveformSeries_UL3N);

                // The legend and the axis titles are rebuilt after the legend texts change, so
                // they pick up the new texts.
                UpdateLegend(selector);
                UpdateAxesTitle(selector);
            }

            // One repaint after both charts have been updated.
            Refresh();
        }

        public override void ShowItem(ProjectItem item)
        {
            // The right-hand toolbar is shown only while a device is displayed; Dispose removes
            // it.
            Workbench.AddToRightToolbar(barRight);

            // A direct cast, so an item that is not a Device throws InvalidCastException here,
            // before any handler is hooked.
            m_Device = (Device)item;

            SetPalettes();

            // OnPoll receives the StatusMetering runtime updates; Dispose checks out the same
            // handler.
            m_Device.ParameterSetChannels.Get<IRuntimeInfo>("StatusMetering").CheckIn(OnPoll);

            // The four elements are trigger event A, trigger event B, pre-trigger event A and
            // pre-trigger event B.
            m_ConfigUpdaterWrappers = new List<ConfigurationItemUpdater>
            {
                // Compound elements required
                new ConfigurationItemUpdater(this, m_Device.ParameterSetChannels.Get<ICompoundElement>("WaveformEventsChannel_TriggerEventA")),
                new ConfigurationItemUpdater(this, m_Device.ParameterSetChannels.Get<ICompoundElement>("WaveformEventsChannel_TriggerEventB")),
                new ConfigurationItemUpdater(this, m_Device.ParameterSetChannels.Get<ICompoundElement>("WaveformEventsChannel_PretriggerEventA")),
                new ConfigurationItemUpdater(this, m_Device.ParameterSetChannels.Get<ICompoundElement>("WaveformEventsChannel_PretriggerEventB")),
            };
            m_ConfigUpdaterWrappers.ForEach(x => x.CheckIn());

            // Captions and legends are set up before any saved state is restored below.
            RefreshData();

            // Try to restore: remove memento immediately
            Memento bag = Workbench.CockpitPropertyBag.GetBag(GetType()).GetValue<Memento>(m_Device.ID.ToString());
            // Dispose stores a memento under the device ID. It is restored once and then cleared,
            // so each close and reopen passes one state along.
            if (bag != null)
            {
                bag.Restore(this);
                Workbench.CockpitPropertyBag.GetBag(GetType()).Clear(m_Device.ID.ToString());
            }
            else // Default
            {
                // Without a memento, the legend of the selector built with true is set up in its
                // default form; the open handler also passes true for chart A.
                UpdateLegend(new WaveformSelector(true, this), true);
            }
            // The trigger combo boxes show their current text as a tooltip, and the sliders show a
            // percentage, so a value of 30 shows as "30%".
            comboBoxEditTriggerA.ToolTip = (string)comboBoxEditTriggerA.EditValue; // Set tooltip to initial values for editors
            comboBoxEditTriggerB.ToolTip = (string)comboBoxEditTriggerB.EditValue;
            // The cast needs EditValue to hold a boxed int; any other type throws here.
            trackBarControlPreTriggerA.ToolTip = $"{((int)trackBarControlPreTriggerA.EditValue).ToString()}%";
            trackBarControlPreTriggerB.ToolTip = $"{((int)trackBarControlPreTriggerB.EditValue).ToString()}%";
        }

        /// <summary>
        /// base.Dispose() runs the virtual Dispose(true) below, which saves the memento and unhooks
        /// the device before base.Close runs.
        /// </summary>
        public override void Close()
        {
            base.Dispose();
            base.Close();
        }

        /// <summary>
        /// Resources are applied again first. Then each chart's axis titles and trigger annotation,
        /// both duration texts and both small texts are updated, and RefreshData last rebuilds
        /// captions and legend texts in the new culture.
        /// </summary>
        public override void ChangeCulture(CultureInfo culture)
        {

            base.ChangeCulture(culture);

            (new ApplyResources(this)).Do(culture);
            foreach (var item in m_Charts)
            {
                WaveformSelector sel = new WaveformSelector(item, this);
                UpdateAxesTitle(sel);
                UpdateTriggerAnnotation(sel);
            }
            UpdateDurationText(m_DurationA);
            UpdateDurationText(m_DurationB);
            UpdateChartSmallText(chartControlA);
            UpdateChartSmallText(chartControlB);
            RefreshData();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The device-bound work (memento, poll handler, updaters, toolbar) runs only when
                // a Workbench is present. Without one, only the local objects below are disposed.
                if (Workbench != null)
                {
                    m_BlinkTimer.Tick -= BlinkTimer_Tick;

                    // The saved memento is what ShowItem restores the next time this device is
                    // shown; m_Device must not be null here.
                    Workbench.CockpitPropertyBag.GetBag(GetType()).SetValue(m_Device.ID.ToString(), new Memento(this));
                    m_Device.ParameterSetChannels.Get<IRuntimeInfo>("StatusMetering").CheckOut(OnPoll);
                    m_ConfigUpdaterWrappers.ForEach(x => x.CheckOut());
                    m_ConfigUpdaterWrappers = null;
                    m_Device = null;
                    Workbench.RemoveFromRightToolbar(barRight);
                }

                // The timer, both duration annotations and the designer components are disposed
                // whether or not a Workbench is present.
                Disposer.Dispose(m_BlinkTimer);
                Disposer.Dispose(m_DurationA);
                Disposer.Dispose(m_DurationB);
                Disposer.Dispose(components);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Asks for a CSV file and loads it into the chart whose bar raised the click.
        /// </summary>
        private void barButtonItemOpen_ItemClick(object sender, ItemClickEventArgs e)
        {
            string fileName;
            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog
            {
                Title = Resource.OpenCSVFile,
                InitialDirectory = m_Path != null ? Path.GetDirectoryName(m_Path) : Path.GetTempPath(),
                RestoreDirectory = true,
                Filter = $"{Resource.FileFilterCsv}|{Resource.FileFilterAll}"
            })
            {
                // If the dialog is cancelled, neither m_Path nor the chart changes.
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                    return;

                fileName = openFileDialog.FileName;
                // The full path is kept; its folder is the next start location for the dialog. Before any file
                // is chosen, the dialog opens in the temp folder.
                m_Path = Path.GetFullPath(fileName);
            }

            // A bar name ending in "A" selects chart A; any other name selects chart B.
            string barName = ((DevExpress.XtraBars.Bar)e.Link.LinkedObject).BarName;
            BindDataToChart(new WaveformSelector(barName.EndsWith("A"), this), fileName);
        }

        private void barButtonItemSaveToCsv_ItemClick(object sender, ItemClickEventArgs e)
        {
            string barName = ((DevExpress.XtraBars.Bar)e.Link.LinkedObject).BarName;
            // Uses the same rule as the open handler: a bar name ending in "A" exports
            // m_WaveformsA labelled "A", any other name exports m_WaveformsB labelled "B".
            new WaveformDataExporter(barName.EndsWith("A") ? m_WaveformsA : m_WaveformsB).Export(barName.EndsWith("A") ? "A" : "B");
        }

        private void barButtonItemStartAB_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Set only inside the callback, so it stays null if RunAction never calls it, and then
            // nothing below runs.
            StartWaveformRecording startRecordAction = null;
            RunAction("StartWaveformRecording", deviceAction =>
            {
                startRecordAction = (StartWaveformRecording)deviceAction;
                // The combo index is zero-based and the device's event number is one-based. For
                // example, SelectedIndex 2 is sent as event 3, and no selection (-1) is sent as 0.
                // The slider values are cast to byte.
                startRecordAction.Configuration = new WaveformConfigurationRecord {
                    TriggerEventA = (byte)(comboBoxEditTriggerA.SelectedIndex + 1), // PLC event index is started from 1
                    TriggerEventB = (byte)(comboBoxEditTriggerB.SelectedIndex + 1), // PLC event index is started from 1
                    PreTriggerA = (byte)trackBarControlPreTriggerA.Value,
                    PreTriggerB = (byte)trackBarControlPreTriggerB.Value,
                };
            });

            // The runtime is started only when the device action reports that recording started.
            if (startRecordAction != null && startRecordAction.Started && !Siemens.Automation.PMC.Runtime.Runtime.Running)
            {
                Siemens.Automation.PMC.Runtime.Runtime.Instance.StartRuntime();
            }
            if (startRecordAction != null && startRecordAction.Started && Siemens.Automation.PMC.Runtime.Runtime.Running)
            {
                // runtime restarting to update channels
                Siemens.Automation.PMC.Runtime.Runtime.Instance.StartRuntime();

                // All eight cached trigger and pre-trigger values go back to -1, the unset marker.
                m_TriggerOfflineValueA = -1;
                m_TriggerOfflineValueB = -1;
                m_PreTriggerOfflineValueA = -1;
                m_PreTriggerOfflineValueB = -1;
                m_TriggerOnlineValueA = -1;
                m_TriggerOnlineValueB = -1;
                m_PreTriggerOnlineValueA = -1;
                m_PreTriggerOnlineValueB = -1;
            }
        }

        /// <summary>
        /// Stops only recording A; the action is given the character 'A'.
        /// </summary>
        private void barButtonItemStopA_ItemClick(object sender, ItemClickEventArgs e)
        {
            RunAction("StopWaveformRecording", deviceAction => {
                ((StopWaveformRecording)deviceAction).WaveformIndex = 'A';
            });
        }

        /// <summary>
        /// Stops only recording B; the action is given the character 'B'.
        /// </summary>
        private void barButtonItemStopB_ItemClick(object sender, ItemClickEventArgs e)
        {
            RunAction("StopWaveformRecording", deviceAction => {
                ((StopWaveformRecording)deviceAction).WaveformIndex = 'B';
            });
        }

        /// <summary>
        /// Reads the recording settings back from the device into the editors, the reverse of the
        /// start handler.
        /// </summary>
        private void barButtonItemSync_ItemClick(object sender, ItemClickEventArgs e)
        {
            SyncWaveformRecordingParams recordingParams = null;
            RunAction("SyncWaveformRecordingParams", deviceAction =>
            {
                recordingParams = (SyncWaveformRecordingParams)deviceAction;
            });
            // If the action never ran or returned no configuration, the editors keep their current
            // values.
            if (recordingParams == null || recordingParams.Configuration == null)
            {
                return;
            }

            // This reverses the +1 used when starting, so device event 3 selects combo index 2.
            comboBoxEditTriggerA.SelectedIndex = recordingParams.Configuration.TriggerEventA - 1;
            comboBoxEditTriggerB.SelectedIndex = recordingParams.Configuration.TriggerEventB - 1;
            trackBarControlPreTriggerA.Value = recordingParams.Configuration.PreTriggerA;
            trackBarControlPreTriggerA.RightToLeft = RightToLeft.No;
            trackBarControlPreTriggerB.Value = recordingParams.Configuration.PreTriggerB;
            trackBarControlPreTriggerB.RightToLeft = RightToLeft.No;
        }

        /// <summary>
        /// Both toggle handlers pass their own button, diagram and chart to the shared TogglePanel
        /// method.
        /// </summary>
        private void barButtonItemTogglePaneA_ItemClick(object sender, ItemClickEventArgs e)
        {
            TogglePanel(barButtonItemTogglePaneA, DiagramA, chartControlA);
        }

        private void barButtonItemTogglePaneB_ItemClick(object sender, ItemClickEventArgs e)
        {
            TogglePanel(barButtonItemTogglePaneB, DiagramB, chartControlB);
        }

        /// <summary>
        /// Carries a ushort value; the constructor that takes a display subscribes
        /// UpdateBlinkingModus to it.
        /// </summary>
        private event EventHandler<PMC.Utils.EventArgs<ushort>> m_UpdateBlinking;
    }
}
