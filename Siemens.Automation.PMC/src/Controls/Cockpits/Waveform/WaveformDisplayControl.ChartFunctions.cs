/*
 * Loads recorded waveforms from CSV files into one of two charts, A and B, and manages the
 * overlays drawn on them: the pretrigger line, the trigger timestamp, two draggable measure lines
 * with a duration box, crosshair headers and the legend colors. Each side is reached through a
 * WaveformSelector or by comparing a diagram with DiagramA, and per-side state lives in paired
 * fields such as m_MeasureStartA/B, m_MinRangeA/B and m_DurationA/B. The measure-line helpers
 * share those fields. CreateMeasureLines fills them, SetMeasureLine moves the lines afterwards,
 * and ShowMeasureLines switches between the two. Device polling feeds ShowRecordStates, which
 * redraws the group captions to show offline, recording, triggered or idle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraPrinting;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Utils;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.Waveform
{
    public partial class WaveformDisplayControl : DisplayControl
    {
        #region function BindDataToChart

        /// <summary>
        /// Returns without touching the chart when the CSV cannot be loaded or converted, so the
        /// previous curves stay on screen.
        /// </summary>
        private void BindDataToChart(WaveformSelector selector, string fileName)
        {
            var parser = new WaveformsParser().LoadFromCsv(fileName);
            if (parser == null) return;

            var waveforms = parser.ToWaveforms();
            if (waveforms == null) return;

            // Publishes a Waveforms that carries only the trigger metadata before the series are
            // bound, so CreateTriggerTimeStamp and UpdateLegend below read the new trigger time
            // and event through selector.Waveforms; the full object replaces it at the end.
            selector.Waveforms = new Waveforms
            {
                PretriggerSetting = waveforms.PretriggerSetting,
                TriggerTime = waveforms.TriggerTime,
                TriggerEvent = waveforms.TriggerEvent
            };

            // Uses the numeric value of each channel as the series index, so the chart's series
            // must be ordered exactly like the WaveformChannels values.
            foreach (WaveformChannels wfchannel in Enum.GetValues(typeof(WaveformChannels)))
            {
                var waveform = waveforms[wfchannel];
                var series = selector.ChartControl.Series[(int)wfchannel];
                if (series != null)
                {
                    // A channel without values gets its data source cleared and its series hidden,
                    // so no curve from an earlier file lingers.
                    series.DataSource = waveform.Values != null ? waveform : null;
                    series.Visible = waveform.Values != null;
                }
            }

            // The pretrigger setting sets the position of the dashed trigger line; CreateTrigger
            // hides the line for settings above 100.
            CreateTrigger(waveforms.PretriggerSetting, selector.Diagram);

            CreateTriggerTimeStamp(selector);

            UpdateLegend(selector, true);

            selector.Waveforms = waveforms;
        }

        #endregion

        #region function CreateLegendMarkersTable

        /// <summary>
        /// Colors each series from the palette by position, so the palette needs at least as many
        /// entries as the chart has series. Series at positions 0 to 4 get an ampere crosshair
        /// label and later ones a volt label; for example position 5 shows "{S}: {V} V".
        /// </summary>
        private void CreateLegendMarkersTable(PaletteEntry[] palette, ChartControl chartControl)
        {
            chartControl.CrosshairOptions.ShowGroupHeaders = true; 
            SetCrossHairGroupHeaderPattern(chartControl, false);
            chartControl.CrosshairOptions.GroupHeaderPattern = "{A:F2} ms";

            int colorIndex = 0;
            foreach (Series series in chartControl.Series)
            {
                series.DataSource = null;
                series.View.Color = palette[colorIndex].Color;
                series.CrosshairLabelPattern = colorIndex < 5
                    ? "{S}: {V} A"
                    : "{S}: {V} V";
                colorIndex++;
            }
        }

        #endregion

        #region function SetCrossHairGroupHeaderPattern

        /// <summary>
        /// The header shows the X argument with two decimals plus " ms". When nearTriggerLine is
        /// true, the trigger event, translated to the current thread culture, is added on a second
        /// line. For example 12.5 gives "12.50 ms" followed by the event text. The side is chosen
        /// by testing whether the chart is chartControlA, and selector.Waveforms must be non-null
        /// on that path.
        /// </summary>
        private void SetCrossHairGroupHeaderPattern(ChartControl chartControl, bool nearTriggerLine = false)
        {
            if (nearTriggerLine)
            {
                WaveformSelector selector = new WaveformSelector(chartControl == chartControlA, this);
                chartControl.CrosshairOptions.GroupHeaderPattern = "{A:F2} ms" +
                                                                   ((selector.Waveforms.TriggerEvent != null) ? "\n" +
                                                                    selector.Waveforms.TriggerEvent.TranslateTo(
                                                                        Thread.CurrentThread.CurrentCulture).String : "");
            }
            else
            {
                chartControl.CrosshairOptions.GroupHeaderPattern = "{A:F2} ms";
            }
        }

        #endregion

        #region function CreateMeasureLines

        /// <summary>
        /// Reuses the lines named MeasureStartA/B and MeasureEndA/B if they are already on the
        /// axis, so repeated calls never stack duplicates.
        /// </summary>
        private void CreateMeasureLines(SwiftPlotDiagram diagram)
        {
            char variant = (diagram == DiagramA) ? 'A' : 'B';
            ConstantLine startLine = diagram.AxisX.ConstantLines.GetConstantLineByName("MeasureStart" + variant);
            ConstantLine endLine = diagram.AxisX.ConstantLines.GetConstantLineByName("MeasureEnd" + variant);

            if (startLine == null)
            {
                startLine = new ConstantLine("MeasureStart" + variant);
                diagram.AxisX.ConstantLines.Add(startLine);
            }
            if (endLine == null)
            {
                endLine = new ConstantLine("MeasureEnd" + variant);
                diagram.AxisX.ConstantLines.Add(endLine);
            }

            // The start and end are placed on the inner half of the visible X range. For 0..1000
            // the overlap is 250, giving lines at 250 and 750. For 900..1100 the overlap is 50,
            // giving 950 and 1050, and the end is then clamped to 1000. Convert.ToInt32 rounds the
            // bounds and the division truncates.
            var minValue = Convert.ToInt32(diagram.AxisX.Range.MinValue);
            var maxValue = Convert.ToInt32(diagram.AxisX.Range.MaxValue);  
            var overlap = (maxValue - minValue) / 4;
            minValue += overlap;
            maxValue -= overlap;

            minValue = Math.Max(minValue, 0);
            maxValue = Math.Min(maxValue, 1000);

            // Stores the lines and positions in the per-side fields that SetMeasureLine,
            // SetDurationText and ShowMeasureLines work with later.
            if (diagram == DiagramA)
            {
                m_MeasureStartA = startLine;
                m_MeasureEndA = endLine;
                m_MinRangeA = minValue;
                m_MaxRangeA = maxValue;
            }
            else
            {
                m_MeasureStartB = startLine;
                m_MeasureEndB = endLine;
                m_MinRangeB = minValue;
                m_MaxRangeB = maxValue;
            }

            startLine.AxisValue = minValue;
            startLine.Visible = true;
            startLine.ShowBehind = false;
            SetMeasureLineTitle(startLine, minValue);

            endLine.AxisValue = maxValue;
            endLine.Visible = true;
            endLine.ShowBehind = false;
            SetMeasureLineTitle(endLine, maxValue);

            // Creates or reuses the side's duration annotation and refreshes its text for the new
            // line positions.
            SetDurationText(diagram, (diagram == DiagramA) ? chartControlA : chartControlB, "Duration" + variant);
        }

        #endregion

        #region function CreateTriggerTimeStamp

        /// <summary>
        /// Does nothing while the selector has no Waveforms. With a trigger time, the annotation is
        /// built only once per selector, then shown and updated on every call. Without one, an
        /// existing annotation is hidden, removed from the repository and set to null, so a later
        /// trigger time builds a new one.
        /// </summary>
        private void CreateTriggerTimeStamp(WaveformSelector selector)
        {
            if (selector.Waveforms != null)
            {
                if (selector.Waveforms.TriggerTime != null)
                {
                    if (selector.TriggerAnnotation == null)
                    {
                        selector.TriggerAnnotation = new TextAnnotation("TimeStamp")
                        {
                            ShapePosition = new RelativePosition
                            {
                                Angle = 0d,
                                ConnectorLength = 80d
                            },
                            AnchorPoint = new ChartAnchorPoint()
                        };

                        (selector.TriggerAnnotation.AnchorPoint as ChartAnchorPoint).X = 100;
                        (selector.TriggerAnnotation.AnchorPoint as ChartAnchorPoint).Y = 100;

                        // hide border frame
                        selector.TriggerAnnotation.Border.Color = Color.Transparent;

                        selector.TriggerAnnotation.BackColor = Color.Transparent;
                        selector.TriggerAnnotation.Border.Visible = false;
                        // hide line
                        selector.TriggerAnnotation.ConnectorStyle = AnnotationConnectorStyle.None;
                        selector.TriggerAnnotation.ShapeKind = ShapeKind.Rectangle;

                        // Docks the text to the bottom-left corner of the default pane with zero
                        // indents, so it sits flush against the plot edge.
                        var pane = selector.Diagram.DefaultPane;
                        // shift text from left border to 0
                        var shapePosition = new FreePosition
                                            {
                                                DockCorner = DockCorner.LeftBottom,
                                                DockTarget = pane
                                            };
                        shapePosition.InnerIndents.Left = 0;
                        shapePosition.InnerIndents.Top = 0;

                        selector.TriggerAnnotation.ShapePosition = shapePosition;
                        selector.ChartControl.AnnotationRepository.Add(selector.TriggerAnnotation);
                    }
                    selector.TriggerAnnotation.Visible = true;
                    // update text and position of TriggerAnnotation
                    UpdateTriggerAnnotation(selector);
                }
                else if (selector.TriggerAnnotation != null)
                {
                    selector.TriggerAnnotation.Visible = false;
                    selector.ChartControl.AnnotationRepository.Remove(selector.TriggerAnnotation);
                    selector.TriggerAnnotation = null;
                }
            }
        }

        #endregion

        #region function CreateTrigger

        /// <summary>
        /// The axis position is the setting times ten, so 25 puts the line at 250 on the 0..1000
        /// axis that ResetZoom sets. Above 100 the line is still created or kept on the axis, but
        /// it is hidden. Only the upper bound is checked.
        /// </summary>
        private static void CreateTrigger(int value, SwiftPlotDiagram diagram)
        {
            var triggerLine = diagram.AxisX.ConstantLines.GetConstantLineByName("Trigger");
            if (triggerLine == null)
            {
                triggerLine = new ConstantLine("Trigger");
                diagram.AxisX.ConstantLines.Add(triggerLine);
            }

            if (value > 100)
            {
                triggerLine.Visible = false;
                return;
            }

            triggerLine.AxisValue = value * 10;
            triggerLine.Visible = true;
            triggerLine.ShowBehind = true;

            triggerLine.Title.Visible = true;
            triggerLine.Title.Text = Resource.WaveformTriggerText;   // Pretrigger line
            triggerLine.Title.TextColor = Color.Black;
            triggerLine.Title.Antialiasing = false;
            triggerLine.Title.Font = new Font("Tahoma", 8, FontStyle.Regular);
            triggerLine.Title.ShowBelowLine = false;
            triggerLine.Title.Alignment = ConstantLineTitleAlignment.Near;

            triggerLine.Color = Color.Black;
            triggerLine.LineStyle.DashStyle = DashStyle.Dash;
            triggerLine.LineStyle.Thickness = 1;
        }

        #endregion

        #region function GetWaveformTypes

        /// <summary>
        /// Collects the checked channels in a fixed order, the five currents then the three
        /// voltages. Each checkbox's EditValue must hold a bool, because the unboxing cast throws
        /// on null or on any other type.
        /// </summary>
        private static List<WaveformChannels> GetWaveformTypes(WaveformSelector selector)
        {
            List<WaveformChannels> result = new List<WaveformChannels>();

            if ((bool) selector.CheckBoxIL1.EditValue) result.Add(WaveformChannels.IL1);
            if ((bool) selector.CheckBoxIL2.EditValue) result.Add(WaveformChannels.IL2);
            if ((bool) selector.CheckBoxIL3.EditValue) result.Add(WaveformChannels.IL3);
            if ((bool) selector.CheckBoxIN.EditValue) result.Add(WaveformChannels.IN);
            if ((bool) selector.CheckBoxIG.EditValue) result.Add(WaveformChannels.IG);

            if ((bool)selector.CheckBoxUL1N.EditValue) result.Add(WaveformChannels.UL1N);
            if ((bool)selector.CheckBoxUL2N.EditValue) result.Add(WaveformChannels.UL2N);
            if ((bool)selector.CheckBoxUL3N.EditValue) result.Add(WaveformChannels.UL3N);

            return result;
        }

        #endregion

        #region function GetDeviceAction
        
        /// <summary>
        /// Yields null when no device is attached, which RunAction treats as "action not
        /// available".
        /// </summary>
        private Type GetDeviceAction(string actionName)
        {
            if (m_Device != null)
            {
                return m_Device.GetDeviceActionByCommandName(actionName);
            }

            return null;
        }
        
        #endregion

        #region function OnPoll

        /// <summary>
        /// Records the online flag on the calling thread, then marshals the state word to the UI
        /// thread with a synchronous Invoke. The value is passed only for valid data and is 0
        /// otherwise. When the data is valid, e.Value must box a ushort or the cast throws.
        /// </summary>
        private void OnPoll(object sender, ChannelValueEventArgs e)
        {
            m_Online = (e.DataTransfer != DataTransfer.Offline);
            var value = (e.DataTransfer == DataTransfer.ValidData) ? (ushort)e.Value : (ushort)0;
            Invoke(m_UpdateBlinking, new object[] { null, new Siemens.Automation.PMC.Utils.EventArgs<ushort>(value) });
        }
        
        #endregion

        #region function ResetZoom

        /// <summary>
        /// Restores the fixed full view: X from 0 to 1000, which is also the clamp range of the
        /// measure lines, currents at ±25000 and voltages on the first secondary Y axis at ±2500.
        /// The diagram needs at least one secondary Y axis.
        /// </summary>
        private void ResetZoom(SwiftPlotDiagram diagram)
        {
            diagram.AxisX.Range.SetMinMaxValues(0, 1000);
            diagram.AxisY.Range.SetMinMaxValues(-25000, 25000);
            diagram.SecondaryAxesY[0].Range.SetMinMaxValues(-2500, 2500);
        }

        #endregion

        #region function RestoreCursor

        /// <summary>
        /// Puts back the cursor saved by SetCursor and clears it, so the next SetCursor saves the
        /// cursor current at that time. Without a saved cursor it does nothing.
        /// </summary>
        private void RestoreCursor()
        {
            if (m_DefaultCursor != null)
            {
                Cursor.Current = m_DefaultCursor;
                m_DefaultCursor = null;
            }
        }

        #endregion

        #region function RunAction

        /// <summary>
        /// Runs the command only when the device resolves an action type for the name and its
        /// parameter set holds a Command under the same key. A non-null result from GetDeviceAction
        /// implies m_Device is set, which guards the later dereferences. initDeviceAction is passed
        /// through unchanged.
        /// </summary>
        private void RunAction(string actionName, Action<DeviceAction> initDeviceAction = null)
        {
            if (GetDeviceAction(actionName) != null)
            {
                if (m_Device.ParameterSet.DictionaryCommands.ContainsKey(actionName))
                {
                    var command = m_Device.ParameterSet.DictionaryCommands[actionName] as Command;
                    if (command != null)
                    {
                        m_Device.CmdDeviceAction(command, initDeviceAction);
                    }
                }
            }
        }
        
        #endregion

            #region function SetCursor

        /// <summary>
        /// Saves the original cursor only on the first call, so repeated calls while dragging do
        /// not overwrite it with VSplit. RestoreCursor undoes the change.
        /// </summary>
        private void SetCursor()
        {
            if (m_DefaultCursor == null)
            {
                m_DefaultCursor = Cursor.Current;
            }

            Cursor.Current = Cursors.VSplit;
        }

        #endregion

        #region function SetDurationText

        /// <summary>
        /// Keeps one duration annotation per side in m_DurationA/B and creates it only when that
        /// field is null. It is docked to the top-left of the default pane, and the user can move
        /// it at runtime. Every call makes it visible and rewrites its text through
        /// UpdateDurationText.
        /// </summary>
        private void SetDurationText(SwiftPlotDiagram diagram, ChartControl chart, string name)
        {
            var text = (diagram == DiagramA) ? m_DurationA : m_DurationB;
            if (text == null)
            {
                text = new TextAnnotation(name, "ms");
                (text.AnchorPoint as ChartAnchorPoint).X = 150;
                (text.AnchorPoint as ChartAnchorPoint).Y = 150;
                text.RuntimeMoving = true;
                text.LabelMode = false;
                (text.ShapePosition as FreePosition).DockTarget = diagram.DefaultPane;
                (text.ShapePosition as FreePosition).DockCorner = DockCorner.LeftTop;

                text.AutoSize = true;

                text.ConnectorStyle = AnnotationConnectorStyle.None;
                text.Border.Color = Color.DarkRed;
                text.TextColor = Color.DarkRed;
                text.Padding.All = 2;

                chart.AnnotationRepository.Add(text);
                if (diagram == DiagramA)
                {
                    Disposer.Dispose(m_DurationA);
                    m_DurationA = text;
                }
                else
                {
                    Disposer.Dispose(m_DurationB);
                    m_DurationB = text;
                }
            }

            text.Visible = true;
            UpdateDurationText(text);
        }

        #endregion

        #region function SetMeasureLine

        /// <summary>
        /// Moves only lines that already exist on the axis, and stores min and max in the side's
        /// range fields. If a line is missing, that end is skipped. The values are not clamped
        /// here, unlike in CreateMeasureLines. index must match the diagram, 'A' for DiagramA.
        /// </summary>
        private void SetMeasureLine(double min, double max, SwiftPlotDiagram diagram, char index)
        {
            var start = diagram.AxisX.ConstantLines.GetConstantLineByName("MeasureStart" + index);
            if (start != null)
            {
                start.AxisValue = min;
                // The title is written to the stored field line, which is the same object as the
                // one looked up when CreateMeasureLines created both.
                SetMeasureLineTitle((diagram == DiagramA) ? m_MeasureStartA : m_MeasureStartB, min);
                if (diagram == DiagramA)
                {
                    m_MinRangeA = min;
                }
                else
                {
                    m_MinRangeB = min;
                }
            }

            var end = diagram.AxisX.ConstantLines.GetConstantLineByName("MeasureEnd" + index);
            if (end != null)
            {
                end.AxisValue = max;
                SetMeasureLineTitle((diagram == DiagramA) ? m_MeasureEndA : m_MeasureEndB, max);
                if (diagram == DiagramA)
                {
                    m_MaxRangeA = max;
                }
                else
                {
                    m_MaxRangeB = max;
                }
            }
        }

        #endregion

        #region function SetMeasureLineTitle

        /// <summary>
        /// The title shows the value with two decimals in the current culture, so 250 becomes
        /// "250.00" or "250,00". Because ShowBelowLine is assigned twice, the final setting puts
        /// the title below the line, at the far end.
        /// </summary>
        private void SetMeasureLineTitle(ConstantLine line, double value)
        {
            line.Title.Visible = true;
            line.Title.Text = string.Format("{0:f2}", value);
            line.Title.TextColor = Color.DarkRed;
            line.Title.Antialiasing = false;
            line.Title.Font = new Font("Tahoma", 8, FontStyle.Regular);
            line.Title.ShowBelowLine = false;
            line.Title.Alignment = ConstantLineTitleAlignment.Far;
            line.Title.ShowBelowLine = true;

            line.Color = Color.DarkRed;
            line.LineStyle.DashStyle = DashStyle.Dash;
            line.LineStyle.Thickness = 1;
        }

        #endregion

        #region function SetPalettes

        /// <summary>
        /// Takes the palette from chart A sized to its series count and applies it to both charts,
        /// so a channel has the same color in A and B; chart B must not have more series than A.
        /// </summary>
        private void SetPalettes()
        {
            PaletteEntry[] palette = chartControlA.GetPaletteEntries(chartControlA.Series.Count);

            CreateLegendMarkersTable(palette, chartControlA);
            UpdateLegend(new WaveformSelector(true, this), true);
            CreateLegendMarkersTable(palette, chartControlB);
            UpdateLegend(new WaveformSelector(false, this), true);

            // Rebuilds the legend marker images after the colors are set, keyed from 1 by series
            // position; for example, the first series of chart A gets key 1 with a marker in its
            // color.
            m_LegendMarkersTable = new Dictionary<int, Image>();
            var index = 1;
            foreach (Series series in chartControlA.Series)
            {
                m_LegendMarkersTable.Add(index, Graphic.GetMarkerImage(series.View.Color));
                index++;
            }
        }

        #endregion

        #region function ShowMeasureLines

        /// <summary>
        /// When checked, the lines are recreated on the inner half of the current X range, which
        /// discards earlier positions. When unchecked, both lines and the duration box are hidden.
        /// On that path lineStart and lineEnd must be non-null, but duration may be null.
        /// </summary>
        private void ShowMeasureLines(BarCheckItem barCheck, SwiftPlotDiagram diagram, TextAnnotation duration, ConstantLine lineStart,
            ConstantLine lineEnd)
        {
            if (barCheck.Checked)
            {
                CreateMeasureLines(diagram);
            }
            else
            {
                lineStart.Visible = false;
                lineEnd.Visible = false;
                if (duration != null)
                {
                    duration.Visible = false;
                }
            }
        }
        
        #endregion

        #region function ShowRecordStates

        /// <summary>
        /// Offline, both groups return to plain captions with image 0 and regular fonts. The stored
        /// online and offline trigger and pretrigger values are reset to -1, and the tooltips show
        /// the current editor values. The blink timer is stopped.
        /// </summary>
        private void ShowRecordStates(int index)
        {
            AppearanceObject appearanceObject, appearanceObject_1;
            if (!m_Online)
            {
                layoutControlGroupParameterA.CaptionImageIndex = 0;
                layoutControlGroupParameterB.CaptionImageIndex = 0;
                layoutControlGroupParameterA.Text = string.Format("{0} A", Resource.WaveformGroupText);
                layoutControlGroupParameterB.Text = string.Format("{0} B", Resource.WaveformGroupText);
                layoutControlGroupParameterA.AppearanceGroup.ForeColor = Color.Empty;
                layoutControlGroupParameterB.AppearanceGroup.ForeColor = Color.Empty;
                appearanceObject = layoutControlGroupParameterA.AppearanceGroup;
                appearanceObject_1 = layoutControlGroupParameterB.AppearanceGroup;
                appearanceObject.Font = new Font(appearanceObject.Font.Name, appearanceObject.Font.Size, FontStyle.Regular);
                appearanceObject_1.Font = new Font(appearanceObject_1.Font.Name, appearanceObject_1.Font.Size, FontStyle.Regular);
                appearanceObject = comboBoxEditTriggerA.Properties.Appearance;
                appearanceObject.Font = new Font(appearanceObject.Font.Name, appearanceObject.Font.Size, FontStyle.Regular);
                m_TriggerOfflineValueA = -1;
                m_TriggerOnlineValueA = -1;

                comboBoxEditTriggerA.SuperTip = null;
                comboBoxEditTriggerA.ToolTip = (string) comboBoxEditTriggerA.EditValue;

                appearanceObject_1 = comboBoxEditTriggerB.Properties.Appearance;
                appearanceObject_1.Font = new Font(appearanceObject_1.Font.Name, appearanceObject_1.Font.Size, FontStyle.Regular);
                m_TriggerOfflineValueB = -1;
                m_TriggerOnlineValueB = -1;
                comboBoxEditTriggerB.SuperTip = null;
                comboBoxEditTriggerB.ToolTip = (string) comboBoxEditTriggerB.EditValue;

                appearanceObject = trackBarControlPreTriggerA.Properties.LabelAppearance;
                appearanceObject.Font = new Font(appearanceObject.Font.Name, appearanceObject.Font.Size, FontStyle.Regular);
                m_PreTriggerOfflineValueA = -1;
                m_PreTriggerOnlineValueA = -1;
                trackBarControlPreTriggerA.SuperTip = null;
                // The pretrigger tooltip shows the trackbar value times ten as a percentage, so 3
                // appears as "30%". The trigger combo tooltip needs a string EditValue.
                trackBarControlPreTriggerA.ToolTip = ((int) trackBarControlPreTriggerA.EditValue*10) + "%";

                appearanceObject_1 = trackBarControlPreTriggerB.Properties.LabelAppearance;
                appearanceObject_1.Font = new Font(appearanceObject_1.Font.Name, appearanceObject_1.Font.Size, FontStyle.Regular);
                m_PreTriggerOfflineValueB = -1;
                m_PreTriggerOnlineValueB = -1;
                trackBarControlPreTriggerB.SuperTip = null;
                trackBarControlPreTriggerB.ToolTip = ((int)trackBarControlPreTriggerB.EditValue * 10) + "%";

                m_BlinkTimer.Stop();
            }
            else
            {
                AppearanceObject appeareanceGroupA = layoutControlGroupParameterA.AppearanceGroup;
                AppearanceObject appeareanceGroupB = layoutControlGroupParameterB.AppearanceGroup;
                // Online, recording takes priority over triggered for each side. Recording gives a
                // bold red caption, and its image index is the index parameter. Triggered gives a
                // bold caption with image 4. Idle gives a regular caption with image 1.
                if (m_WaveformARecording)
                {
                    appeareanceGroupA.Font = new Font(appeareanceGroupA.Font.Name, appeareanceGroupA.Font.Size, FontStyle.Bold);
                    layoutControlGroupParameterA.Text = string.Format("{0} A <{1}>", Resource.WaveformGroupText, Resource.WaveformRecordingState_Recording);
                    layoutControlGroupParameterA.CaptionImageIndex = index;
                    layoutControlGroupParameterA.AppearanceGroup.ForeColor = Color.Red;
                }
                else if (m_WaveformATriggered)
                {
                    appeareanceGroupA.Font = new Font(appeareanceGroupA.Font.Name, appeareanceGroupA.Font.Size, FontStyle.Bold);
                    layoutControlGroupParameterA.Text = string.Format("{0} A <{1}>", Resource.WaveformGroupText, Resource.WaveformRecordingState_Triggered);
                    layoutControlGroupParameterA.CaptionImageIndex = 4;
                    layoutControlGroupParameterA.AppearanceGroup.ForeColor = Color.Empty;
                }
                else
                {
                    appeareanceGroupA.Font = new Font(appeareanceGroupA.Font.Name, appeareanceGroupA.Font.Size, FontStyle.Regular);
                    layoutControlGroupParameterA.Text = string.Format("{0} A", Resource.WaveformGroupText);
                    layoutControlGroupParameterA.CaptionImageIndex = 1;
                    layoutControlGroupParameterA.AppearanceGroup.ForeColor = Color.Empty;
                }

                if (m_WaveformBRecording)
                {
                    appeareanceGroupB.Font = new Font(appeareanceGroupB.Font.Name, appeareanceGroupB.Font.Size, FontStyle.Bold);
                    layoutControlGroupParameterB.Text = string.Format("{0} B <{1}>", Resource.WaveformGroupText, Resource.WaveformRecordingState_Recording);
                    layoutControlGroupParameterB.CaptionImageIndex = index;
                    layoutControlGroupParameterB.AppearanceGroup.ForeColor = Color.Red;
                }
                else if (m_WaveformBTriggered)
                {
                    appeareanceGroupB.Font = new Font(appeareanceGroupB.Font.Name, appeareanceGroupB.Font.Size, FontStyle.Bold);
                    layoutControlGroupParameterB.Text = string.Format("{0} B <{1}>", Resource.WaveformGroupText, Resource.WaveformRecordingState_Triggered);
                    layoutControlGroupParameterB.CaptionImageIndex = 4;
                    layoutControlGroupParameterB.AppearanceGroup.ForeColor = Color.Empty;
                }
                else
                {
                    appeareanceGroupB.Font = new Font(appeareanceGroupB.Font.Name, appeareanceGroupB.Font.Size, FontStyle.Regular);
                    layoutControlGroupParameterB.Text = string.Format("{0} B", Resource.WaveformGroupText);
                    layoutControlGroupParameterB.CaptionImageIndex = 1;
                    layoutControlGroupParameterB.AppearanceGroup.ForeColor = Color.Empty;
                }
            }

        }

        #endregion

        #region function TogglePanel

        /// <summary>
        /// When the button is down, the voltage series move into the first extra pane with a banded
        /// secondary axis and grid lines. When it is up, they return to the default pane and the
        /// extra pane is hidden. The diagram needs at least one extra pane and one secondary Y
        /// axis, and series are indexed by channel value.
        /// </summary>
        private void TogglePanel(BarButtonItem button, SwiftPlotDiagram diagram, ChartControl chart)
        {
            if (button.Down)
            {
                XYDiagramPane voltagePane = diagram.Panes[0];
                foreach (var currentSeries in WaveformChannelsExtensions.GetVoltageChannels())
                {
                    ((SwiftPlotSeriesViewBase)chart.Series[(int)currentSeries].View).Pane = voltagePane;
                }

                diagram.SecondaryAxesY[0].Interlaced = true;
                diagram.SecondaryAxesY[0].GridLines.Visible = true;

                voltagePane.Visible = true;
            }
            else
            {
                XYDiagramDefaultPane voltagePane = diagram.DefaultPane;
                foreach (var currentSeries in WaveformChannelsExtensions.GetVoltageChannels())
                {
                    ((SwiftPlotSeriesViewBase)chart.Series[(int)currentSeries].View).Pane = voltagePane;
                }

                diagram.SecondaryAxesY[0].Interlaced = false;
                diagram.SecondaryAxesY[0].GridLines.Visible = false;
                diagram.Panes[0].Visible = false;
            }
        }
        
        #endregion

    }
}
