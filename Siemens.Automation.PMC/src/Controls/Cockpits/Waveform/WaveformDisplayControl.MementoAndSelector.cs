/*
 * Saves and restores the view state of the control's two waveform panes, A and B, and gives both
 * panes one shared access path. WaveformSelector picks pane A's or pane B's member for every
 * property from its Index, so the same code can serve either pane. Memento builds one selector per
 * pane and takes a WaveformMemento snapshot of it: waveform data, expanded state, trigger
 * selection, pre-trigger value, two-panel and tooltip toggles, measure-line positions and which
 * chart series were loaded or visible. Restore writes these back pane by pane. For each pane it
 * first sets data and UI state, then channel checkboxes, then series data sources, and finally
 * series visibility and the legend.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Columns;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action;

namespace Siemens.Automation.PMC.Controls.Cockpits.Waveform
{
    public partial class WaveformDisplayControl : DisplayControl
    {
        #region Save / Restore 

        /// <summary>
        /// Holds a snapshot of the whole control: the parameter group's expanded state, the size of
        /// diagram A and one WaveformMemento for each pane.
        /// </summary>
        private class Memento
        {
            private readonly bool m_IsExpandedParams;
            private readonly Size m_Size;
            /// <summary>
            /// Maps each pane to its snapshot; the constructor adds exactly the keys A and B.
            /// </summary>
            private readonly Dictionary<WaveformIndex,WaveformMemento> m_Data = new Dictionary<WaveformIndex, WaveformMemento>();

            public Memento(WaveformDisplayControl control)
            {
                // Creating a WaveformMemento can assign an empty Waveforms object to the control
                // when the pane has none.
                m_Data.Add(WaveformIndex.A, new WaveformMemento(new WaveformSelector(WaveformIndex.A, control)));
                m_Data.Add(WaveformIndex.B, new WaveformMemento(new WaveformSelector(WaveformIndex.B, control)));
                m_IsExpandedParams = control.layoutControlGroupParameter.Expanded;
                // Only diagram A's size is kept, and Restore applies it to layoutControlGroupA.
                m_Size = control.DiagramASize;
            }

            /// <summary>
            /// Applies the saved state to the given control, which can be a different instance from
            /// the one captured, one pane at a time.
            /// </summary>
            public void Restore(WaveformDisplayControl control)
            {
                control.layoutControlGroupParameter.Expanded = m_IsExpandedParams;
                control.layoutControlGroupA.Size = m_Size;

                // Builds a fresh selector for each saved pane so that the writes below reach the
                // target control's own members.
                foreach (var waveformIndex in m_Data.Keys)
                {
                    WaveformSelector selector = new WaveformSelector(waveformIndex, control);
                    var memento = m_Data[waveformIndex];
                    switch (selector.Index)
                    {
                        case WaveformIndex.A:
                            // Pane A assigns its waveform data and simple UI state first, and
                            // TogglePanel is called only after the toggle button's Down state has
                            // been restored.
                            control.m_WaveformsA = memento.Waveforms;
                            control.layoutControlGroupA.Expanded = memento.IsExpanded;
                            control.comboBoxEditTriggerA.SelectedIndex = memento.TriggerEventIndex;
                            control.trackBarControlPreTriggerA.Value = memento.PreTriggerValueIndex;
                            control.barButtonItemTogglePaneA.Down = memento.IsTwoPanel;
                            control.bCIShowValuesA.Checked = memento.IsTooltip;
                            control.TogglePanel(control.barButtonItemTogglePaneA, control.DiagramA, control.chartControlA);

                            // A saved false flag leaves the current trigger line state unchanged;
                            // only a saved true recreates the line at the saved pre-trigger
                            // setting.
                            if (memento.IsTriggerLine)
                            {
                                control.IsATriggerLine = true;
                                CreateTrigger(memento.Waveforms.PretriggerSetting, control.DiagramA);
                            }
                            // Shows the measure lines with the control's current duration and
                            // marker fields, moves them to the saved positions, and then refreshes
                            // the duration text.
                            if (memento.IsShowMeasureLines)
                            {
                                control.bCIShowLinesA.Checked = true;
                                control.ShowMeasureLines(control.bCIShowLinesA, control.DiagramA, control.m_DurationA, control.m_MeasureStartA, control.m_MeasureEndA);
                                control.SetMeasureLine(memento.MinMeasureLine, memento.MaxMeasureLine, control.DiagramA, 'A');
                                control.UpdateDurationText(control.m_DurationA);
                            }
                            break;
                        case WaveformIndex.B:
                            control.m_WaveformsB = memento.Waveforms;
                            control.layoutControlGroupB.Expanded = memento.IsExpanded;
                            control.comboBoxEditTriggerB.SelectedIndex = memento.TriggerEventIndex;
                            control.trackBarControlPreTriggerB.Value = memento.PreTriggerValueIndex;
                            control.barButtonItemTogglePaneB.Down = memento.IsTwoPanel;
                            // Pane B restores its tooltip toggle through barCIShowTooltipsB,
                            // whereas pane A uses bCIShowValuesA.
                            control.barCIShowTooltipsB.Checked = memento.IsTooltip;

                            control.TogglePanel(control.barButtonItemTogglePaneB, control.DiagramB, control.chartControlB);

                            if (memento.IsTriggerLine)
                            {
                                control.IsBTriggerLine = true;
                                CreateTrigger(memento.Waveforms.PretriggerSetting, control.DiagramB);
                            }
                            if (memento.IsShowMeasureLines)
                            {
                                control.barCIShowLinesB.Checked = true;
                                control.ShowMeasureLines(control.barCIShowLinesB, control.DiagramB, control.m_DurationB, control.m_MeasureStartB, control.m_MeasureEndB);
                                control.SetMeasureLine(memento.MinMeasureLine, memento.MaxMeasureLine, control.DiagramB, 'B');
                                control.UpdateDurationText(control.m_DurationB);
                            }
                            break;
                    }

                    // Only ticks the boxes for saved channels; a box that is not in the list keeps
                    // its current value.
                    if (memento.ChannelsToLoad.Contains(WaveformChannels.IL1)) { selector.CheckBoxIL1.EditValue = true; }
                    if (memento.ChannelsToLoad.Contains(WaveformChannels.IL2)) { selector.CheckBoxIL2.EditValue = true; }
                    if (memento.ChannelsToLoad.Contains(WaveformChannels.IL3)) { selector.CheckBoxIL3.EditValue = true; }
                    if (memento.ChannelsToLoad.Contains(WaveformChannels.IN)) { selector.CheckBoxIN.EditValue = true; }
                    if (memento.ChannelsToLoad.Contains(WaveformChannels.IG)) { selector.CheckBoxIG.EditValue = true; }
                    if (memento.ChannelsToLoad.Contains(WaveformChannels.UL1N)) { selector.CheckBoxUL1N.EditValue = true; }
                    if (memento.ChannelsToLoad.Contains(WaveformChannels.UL2N)) { selector.CheckBoxUL2N.EditValue = true; }
                    if (memento.ChannelsToLoad.Contains(WaveformChannels.UL3N)) { selector.CheckBoxUL3N.EditValue = true; }

                    // Every series that had a data source when saved is bound again to the pane's
                    // waveform for that channel and hidden. The series index is the channel's
                    // integer value.
                    foreach (var waveformChannel in memento.ChannelsToEnable)
                    {
                        var waveform = selector.Waveforms[waveformChannel];
                        var series = selector.ChartControl.Series[(int)waveformChannel];
                        series.DataSource = waveform;
                        series.Visible = false;
                    }

                    // Only the series that were visible at save time are shown again, and missing
                    // series are skipped.
                    var seriesToShow = memento.ChannelsToShow.Select(waveformChannel => selector.ChartControl.Series[(int) waveformChannel]).Where(series => series != null);
                    foreach (var series in seriesToShow)
                    {
                        series.Visible = true;
                    }

                    selector.Legend.RefreshDataSource();
                }
            }

            /// <summary>
            /// Holds an immutable snapshot of one pane, read from a WaveformSelector.
            /// </summary>
            private class WaveformMemento
            {
                public readonly List<WaveformChannels> ChannelsToLoad;
                public readonly List<WaveformChannels> ChannelsToShow = new List<WaveformChannels>();
                public readonly List<WaveformChannels> ChannelsToEnable = new List<WaveformChannels>();
                public readonly Waveforms Waveforms; 
                public readonly bool IsExpanded;
                public readonly bool IsTwoPanel;
                public readonly bool IsTriggerLine;
                public readonly bool IsTooltip;
                public readonly bool IsShowMeasureLines;
                public readonly int TriggerEventIndex;
                public readonly int PreTriggerValueIndex;
                public readonly double MinMeasureLine;
                public readonly double MaxMeasureLine;

                
                public WaveformMemento(WaveformSelector selector)
                {
                    // Reads the loaded channel list before the data is replaced below.
                    ChannelsToLoad = GetWaveformTypes(selector);
                    // A pane without data gets an empty Waveforms with PretriggerSetting 0, so
                    // Restore can read PretriggerSetting without a null check.
                    if (selector.Waveforms == null)
                    {
                        selector.Waveforms = new Waveforms {PretriggerSetting = 0};
                    }

                    Waveforms = selector.Waveforms;
                    IsExpanded = selector.IsExpanded;
                    IsTwoPanel = selector.IsTwoPanel;
                    IsTriggerLine = selector.IsTriggerLinePresent;
                    IsTooltip = selector.IsTooltipEnabled;
                    IsShowMeasureLines = selector.IsShowMeasureLines;
                    TriggerEventIndex = selector.TriggerEventIndex;
                    PreTriggerValueIndex = selector.PreTriggerValue;
                    // Records the visible series and the series that have a data source, checking
                    // every channel by its series index.
                    ChannelsToShow = WaveformChannelsExtensions.GetAllChannels().Where(x => selector.ChartControl.Series[(int)x].Visible).ToList();
                    ChannelsToEnable = WaveformChannelsExtensions.GetAllChannels().Where(x => selector.ChartControl.Series[(int)x].DataSource != null).ToList();
                    // Falls back to the pane's range limits when no measure line exists; see
                    // MinMeasureLine and MaxMeasureLine.
                    MinMeasureLine = selector.MinMeasureLine;
                    MaxMeasureLine = selector.MaxMeasureLine;
                }
            }
        }

        #endregion

        /// <summary>
        /// Exposes pane A's or pane B's controls and fields of the owning control through one set
        /// of properties. The choice depends only on Index, and any index other than A resolves to
        /// pane B.
        /// </summary>
        public class WaveformSelector : SwiftPlotDiagram
        {
            private readonly WaveformDisplayControl m_Control;
            public WaveformIndex Index { get; private set; }
            public bool IsA => Index == WaveformIndex.A;


            public ChartControl ChartControl => IsA ? m_Control.chartControlA : m_Control.chartControlB;

            public SwiftPlotDiagram Diagram => IsA ? m_Control.DiagramA : m_Control.DiagramB;

            public DevExpress.XtraGrid.GridControl Legend => IsA ? m_Control.legendA : m_Control.legendB;

            public BarEditItem CheckBoxIL1 => IsA ? m_Control.barEditItemIL1A : m_Control.barEditItemIL1B;

            public BarEditItem CheckBoxIL2 => IsA ? m_Control.barEditItemIL2A : m_Control.barEditItemIL2B;

            public BarEditItem CheckBoxIL3 => IsA ? m_Control.barEditItemIL3A : m_Control.barEditItemIL3B;

            public BarEditItem CheckBoxIN => IsA ? m_Control.barEditItemINA : m_Control.barEditItemINB;

            public BarEditItem CheckBoxIG => IsA ? m_Control.barEditItemIGA : m_Control.barEditItemIGB;

            public BarEditItem CheckBoxUL1N => IsA ? m_Control.barEditItemUL1NA : m_Control.barEditItemUL1NB;

            public BarEditItem CheckBoxUL2N => IsA ? m_Control.barEditItemUL2NA : m_Control.barEditItemUL2NB;

            public BarEditItem CheckBoxUL3N => IsA ? m_Control.barEditItemUL3NA : m_Control.barEditItemUL3NB;

            public string TriggerText => IsA ? m_Control.layoutControlItemTriggerA.Text : m_Control.layoutControlItemTriggerB.Text;

            public string TriggerEvent => IsA ? m_Control.comboBoxEditTriggerA.SelectedItem.ToString() : m_Control.comboBoxEditTriggerB.SelectedItem.ToString();
            public int TriggerEventIndex => IsA ? m_Control.comboBoxEditTriggerA.SelectedIndex : m_Control.comboBoxEditTriggerB.SelectedIndex;

            public string PreTriggerText => IsA ? m_Control.layoutControlItemPreTriggerA.Text : m_Control.layoutControlItemPreTriggerB.Text;

            public int PreTriggerValue => IsA ? m_Control.trackBarControlPreTriggerA.Value : m_Control.trackBarControlPreTriggerB.Value;

            public string Title => IsA ? m_Control.layoutControlGroupA.Text : m_Control.layoutControlGroupB.Text;
            public bool IsExpanded => IsA ? m_Control.layoutControlGroupA.Expanded : m_Control.layoutControlGroupB.Expanded;

            public bool IsTwoPanel => IsA ? m_Control.barButtonItemTogglePaneA.Down : m_Control.barButtonItemTogglePaneB.Down;

            public bool IsTooltipEnabled => IsA ? m_Control.bCIShowValuesA.Checked : m_Control.barCIShowTooltipsB.Checked;

            public bool IsShowMeasureLines => IsA ? m_Control.bCIShowLinesA.Checked : m_Control.barCIShowLinesB.Checked;

            public bool IsTriggerLinePresent => IsA ? m_Control.IsATriggerLine : m_Control.IsBTriggerLine;

            /// <summary>
            /// Reads the position of the constant line named MeasureStartA or MeasureStartB on the
            /// pane's X axis. If that line does not exist, it returns the pane's minimum range
            /// field.
            /// </summary>
            public double MinMeasureLine
            {
                get
                {
                    var line = Diagram.AxisX.ConstantLines.GetConstantLineByName(IsA ? "MeasureStartA" : "MeasureStartB");
                    if (line != null)
                    {
                        return (double)line.AxisValue;
                    }
                    return IsA ? m_Control.m_MinRangeA : m_Control.m_MinRangeB;
                }
            }

            /// <summary>
            /// Mirrors MinMeasureLine for the end line, MeasureEndA or MeasureEndB, and falls back
            /// to the maximum range field.
            /// </summary>
            public double MaxMeasureLine
            {
                get
                {
                    var line = Diagram.AxisX.ConstantLines.GetConstantLineByName(IsA ? "MeasureEndA" : "MeasureEndB");
                    if (line != null)
                    {
                        return (double)line.AxisValue;
                    }
                    return IsA ? m_Control.m_MaxRangeA : m_Control.m_MaxRangeB;
                }
            }

            /// <summary>
            /// Writes straight into the owning control's field for the pane, so the assignment
            /// survives after the selector itself is discarded.
            /// </summary>
            public Waveforms Waveforms
            {
                get => IsA ? m_Control.m_WaveformsA : m_Control.m_WaveformsB;
                set
                {
                    if (IsA)
                    {  
                        m_Control.m_WaveformsA = value;
                    }
                    else
                    {
                        m_Control.m_WaveformsB = value;
                    }
                }
            }
            /// <summary>
            /// Gets and sets the pane's time-stamp annotation field on the owning control.
            /// </summary>
            public TextAnnotation TriggerAnnotation
            {
                get => IsA ? m_Control.m_TimeStampA : m_Control.m_TimeStampB;
                set
                {
                    if (IsA)
                    {
                        m_Control.m_TimeStampA = value;
                    }
                    else
                    {
                        m_Control.m_TimeStampB = value;
                    }
                }
            }

            /// <summary>
            /// Maps true to pane A and false to pane B.
            /// </summary>
            public WaveformSelector(bool isA, WaveformDisplayControl control) : this(isA ? WaveformIndex.A : WaveformIndex.B, control)
            {

            }
            public WaveformSelector(WaveformIndex waveformIndex, WaveformDisplayControl control)
            {
                Index = waveformIndex;
                m_Control = control;
            }

            /// <summary>
            /// Yields the pane's eight channel checkboxes lazily, in the fixed order IL1, IL2, IL3,
            /// IN, IG, UL1N, UL2N, UL3N.
            /// </summary>
            public IEnumerable<BarEditItem> AllBarCheckItems()
            {
                yield return CheckBoxIL1;
                yield return CheckBoxIL2;
                yield return CheckBoxIL3;
                yield return CheckBoxIN;
                yield return CheckBoxIG;
                yield return CheckBoxUL1N;
                yield return CheckBoxUL2N;
                yield return CheckBoxUL3N;
            }
        }
    }
}
