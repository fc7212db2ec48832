/*
 * Handles the user and device events of a control with two waveform charts, A and B, each with a
 * grid legend, measure lines, a trigger line and zoom. An upload clears one chart and binds an
 * empty Waveform to each requested channel's series. It then runs a "LoadWaveform" device action
 * whose BeforeLoad, DataReceived and AfterLoad events fill in the pretrigger, the samples and the
 * trigger time. The mouse handlers share m_DraggingStart and m_DraggingEnd: MouseDown sets one,
 * MouseMove moves that measure line through AdjustRange, and MouseUp clears both.
 * OnConfigurationItemChanged compares device trigger settings with the local editors and marks any
 * difference.
 */
#region --- Using directives ---

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils.VersionedLanguagePacks;

#endregion

namespace Siemens.Automation.PMC.Controls.Cockpits.Waveform
{
    public partial class WaveformDisplayControl : DisplayControl
    {
        #region EventHandling

        /// <summary>
        /// Prepares one chart for a fresh load before the device action runs. Old samples, series
        /// bindings and the trigger annotation are removed and the zoom is reset. Each requested
        /// channel's series is then bound to a Waveform, empty if none exists, so the legend shows
        /// the channels before any data arrives.
        /// </summary>
        private void barButtonItemUpload_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The bar that owns the clicked link picks the target: a bar name ending in "A"
            // selects chart A, and any other name selects chart B.
            WaveformSelector waveformSelector = new WaveformSelector(((DevExpress.XtraBars.Bar)((DevExpress.XtraBars.BarItemLink)e.Link).LinkedObject).BarName.EndsWith("A"), this);
            if (waveformSelector.IsA)
                IsATriggerLine = true;
            else
                IsBTriggerLine = true;
            if (waveformSelector.Waveforms != null)
                (waveformSelector.Waveforms).Clear();
            foreach (Series allSerie in (waveformSelector.ChartControl).Series)
                allSerie.DataSource = null;
            waveformSelector.ChartControl.RefreshData();
            if (waveformSelector.TriggerAnnotation != null)
            {
                waveformSelector.TriggerAnnotation.Text = string.Empty;
                (waveformSelector.TriggerAnnotation as Annotation).Visible = false;
            }
            this.ResetZoom(waveformSelector.Diagram);

            // The same channel list is used both to bind the series and as the action's Waveforms,
            // so the channels that are bound match the channels requested.
            List<WaveformChannels> waveformTypes = GetWaveformTypes(waveformSelector);

            // The pretrigger starts at 0 here; loadWaveform_BeforeLoad later overwrites it with
            // the device value.
            if (waveformSelector.Waveforms == null)
                waveformSelector.Waveforms = new Waveforms()
                {
                    PretriggerSetting = 0
                };
            foreach (WaveformChannels waveformChannel in waveformTypes)
            {
                // The indexer yields null for a channel that has no Waveform yet, and that case is
                // handled below.
                var datasource = (Siemens.Automation.PMC.Controls.Cockpits.Waveform.Waveform)waveformSelector.Waveforms[waveformChannel];

                if (datasource == null)
                {
                    datasource = new Siemens.Automation.PMC.Controls.Cockpits.Waveform.Waveform(waveformChannel, new int[] { });
                    waveformSelector.Waveforms.Add(datasource);
                }
                // The series index is the channel's enum value, so the chart's series must be
                // ordered like the WaveformChannels members.
                waveformSelector.ChartControl.Series[(int)waveformChannel].DataSource = datasource;
            }
            UpdateLegend(waveformSelector, true);
            s_CurrentIndex = waveformSelector.Index;

            LoadWaveform loadWaveform = null;
            // The handlers are attached inside the configuration callback, so they are in place
            // before the action starts loading.
            this.RunAction("LoadWaveform", deviceAction =>
            {
                loadWaveform = (LoadWaveform)deviceAction;
                loadWaveform.WaveformIndex = waveformSelector.Index;
                loadWaveform.Waveforms = waveformTypes;
                loadWaveform.BeforeLoad += loadWaveform_BeforeLoad;
                loadWaveform.AfterLoad += loadWaveform_AfterLoad;
                loadWaveform.DataReceived += loadWaveform_DataReceived;
            }
            );
            // Detaching after RunAction returns stops repeated uploads from stacking handlers on
            // the same action. This needs the callback to have run, because loadWaveform is only
            // assigned inside it.
            loadWaveform.BeforeLoad -= loadWaveform_BeforeLoad;
            loadWaveform.AfterLoad -= loadWaveform_AfterLoad;
            loadWaveform.DataReceived -= loadWaveform_DataReceived;
        }

        private void barCIShowLinesB_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Chart B passes its own checkbox, diagram, duration annotation and start/end lines.
            ShowMeasureLines(barCIShowLinesB, DiagramB, m_DurationB, m_MeasureStartB, m_MeasureEndB);
        }

        private void barCIShowTooltipsB_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Crosshair labels on chart B follow the checked state of its bar item.
            chartControlB.CrosshairOptions.ShowCrosshairLabels = barCIShowTooltipsB.Checked;
        }

        private void bBIResetZoomB_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ResetZoom(DiagramB);
        }

        private void bBIResetZoom_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ResetZoom(DiagramA);
        }

        private void bCIShowLines_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Chart A passes its own checkbox, diagram, duration annotation and start/end lines.
            ShowMeasureLines(bCIShowLinesA, DiagramA, m_DurationA, m_MeasureStartA, m_MeasureEndA);
        }

        private void bCIShowValues_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            chartControlA.CrosshairOptions.ShowCrosshairLabels = bCIShowValuesA.Checked;
        }

        /// <summary>
        /// Both charts share this handler; the sender decides which diagram is zoomed.
        /// </summary>
        private void chartControl_MouseWheel(object sender, MouseEventArgs e)
        {
            // zoom in or out by mouse wheel, keep mouse pointer and axis orientation
            // Ctrl: only X (time)
            // Shift: only Y (voltage and current)

            var diagram = ((sender as ChartControl) == chartControlA ? DiagramA : DiagramB);

            // check modifiers
            var ctrlPressed = (ModifierKeys == Keys.Control);
            // Equality with a single key means that key pressed alone, so Ctrl+Shift matches
            // neither flag and every axis zooms.
            var shiftPressed = (ModifierKeys == Keys.Shift);

            // current values
            var lastViewMinX = diagram.AxisX.Range.MinValueInternal;
            var lastViewMaxX = diagram.AxisX.Range.MaxValueInternal;
            var lastViewMinY = diagram.AxisY.Range.MinValueInternal;
            var lastViewMaxY = diagram.AxisY.Range.MaxValueInternal;
            // Index 0 requires each diagram to have at least one secondary Y axis.
            var lastViewMinY2 = diagram.SecondaryAxesY[0].Range.MinValueInternal;
            var lastViewMaxY2 = diagram.SecondaryAxesY[0].Range.MaxValueInternal;

            // this diagram stuff is absolute to the axis 
            var argument = diagram.PointToDiagram(e.Location);

            // linear shift to left time scale for time axis archors directly under the mouse pointer
            const double timeCorrectionFactor = 0.2;
            // Scaling both X bounds by k and adding (1-k)·p keeps the axis value p fixed. With k =
            // 0.8 the added term is 0.2·p, and with k = 1.2 it is -0.2·p. For a view of [10, 90]
            // with the pointer at 50, zooming in gives [18, 82], and 50 stays under the pointer.
            var timeShiftCorrectionFactor = timeCorrectionFactor * argument.NumericalArgument;

            // Zooming in shrinks each span to 80%. X stops shrinking once its span is 5 or less,
            // and each Y axis once its span is 50 or less. The Y axes have no pointer correction,
            // so they scale about zero: [-100, 100] becomes [-80, 80].
            if (e.Delta > 0)
            {
                // zoom in
                if (shiftPressed) diagram.AxisX.Range.SetInternalMinMaxValues(lastViewMinX, lastViewMaxX);
                else if (lastViewMaxX - lastViewMinX > 5) diagram.AxisX.Range.SetInternalMinMaxValues(0.8 * lastViewMinX + timeShiftCorrectionFactor, 0.8 * lastViewMaxX + timeShiftCorrectionFactor);

                // Ctrl keeps the primary Y axis fixed, so only time changes.
                if (ctrlPressed) diagram.AxisY.Range.SetInternalMinMaxValues(lastViewMinY, lastViewMaxY);
                else if (lastViewMaxY - lastViewMinY > 50) diagram.AxisY.Range.SetInternalMinMaxValues(0.8 * lastViewMinY, 0.8 * lastViewMaxY);

                // Ctrl keeps the secondary Y axis fixed.
                if (ctrlPressed) diagram.SecondaryAxesY[0].Range.SetInternalMinMaxValues(lastViewMinY2, lastViewMaxY2);
                else if (lastViewMaxY2 - lastViewMinY2 > 50) diagram.SecondaryAxesY[0].Range.SetInternalMinMaxValues(0.8 * lastViewMinY2, 0.8 * lastViewMaxY2);
            }

            // Zooming out widens each span to 120% but clamps it to the axis scrolling range, so
            // the view never extends past that range.
            if (e.Delta < 0)
            {
                // zoom out
                var MinX = diagram.AxisX.Range.ScrollingRange.MinValueInternal;
                var MaxX = diagram.AxisX.Range.ScrollingRange.MaxValueInternal;
                var MinY = diagram.AxisY.Range.ScrollingRange.MinValueInternal;
                var MaxY = diagram.AxisY.Range.ScrollingRange.MaxValueInternal;
                var MinY2 = diagram.SecondaryAxesY[0].Range.ScrollingRange.MinValueInternal;
                var MaxY2 = diagram.SecondaryAxesY[0].Range.ScrollingRange.MaxValueInternal;

                // X is held when Shift is pressed. For [10, 90] with the pointer at 50
                // (shift 10), the new range is [max(2, MinX), min(98, MaxX)].
                if (shiftPressed) diagram.AxisX.Range.SetInternalMinMaxValues(lastViewMinX, lastViewMaxX);
                else diagram.AxisX.Range.SetInternalMinMaxValues(Math.Max(1.2 * lastViewMinX - timeShiftCorrectionFactor, MinX),  // try to make Minimum-s smaller
                                                                 Math.Min(1.2 * lastViewMaxX - timeShiftCorrectionFactor, MaxX)); // try to make Maximum-s larger

                if (ctrlPressed) diagram.AxisY.Range.SetInternalMinMaxValues(lastViewMinY, lastViewMaxY);
                else
                {
                    var min = Math.Max(1.2 * lastViewMinY, MinY); // try to make Minimum smaller
                    var max = Math.Min(1.2 * lastViewMaxY, MaxY); // try to make Maximum larger
                    if (max <= min)
                    {
                        // If clamping leaves an empty or inverted range, the minimum is rebuilt
                        // below the maximum: max 60 gives min 60 - 50 = 10.
                        min = max - Math.Abs(max/1.2);
                    }
                    diagram.AxisY.Range.SetInternalMinMaxValues(min, max);
                }

                if (ctrlPressed) diagram.SecondaryAxesY[0].Range.SetInternalMinMaxValues(lastViewMinY2, lastViewMaxY2);
                else
                {
                    var min = Math.Max(1.2 * lastViewMinY2, MinY2); // try to make Minimum smaller
                    var max = Math.Min(1.2 * lastViewMaxY2, MaxY2); // try to make Maximum larger
                    if (max <= min)
                    {
                        // Same rebuild for the secondary axis, so SetInternalMinMaxValues always
                        // receives min < max whenever max is not zero.
                        min = max - Math.Abs(max/1.2);
                    }
                    diagram.SecondaryAxesY[0].Range.SetInternalMinMaxValues(min, max);
                }
            }
        }

        private void chartControlA_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Both charts may route here; the sender picks the diagram whose zoom is reset.
            var diagram = ((sender as ChartControl) == chartControlA ? DiagramA : DiagramB);
            ResetZoom(diagram);
        }

        /// <summary>
        /// Starts dragging a measure line when one is pressed. The trigger line is excluded, so it
        /// cannot be dragged.
        /// </summary>
        private void chartControlA_MouseDown(object sender, MouseEventArgs e)
        {
            // check if the mouse hits a cursor
            var chart = (ChartControl)sender;
            var diagram = chart == chartControlA ? DiagramA : DiagramB;
            if (diagram == null) return;

            var hitInfo = chart.CalcHitInfo(e.Location);
            if (!hitInfo.InConstantLine) return;
            if (hitInfo.ConstantLine == diagram.AxisX.ConstantLines.GetConstantLineByName("Trigger")) return;

            // Capture keeps mouse events flowing to this chart even when the pointer leaves it, so
            // MouseUp still ends the drag. Turning scrolling off stops the drag from also panning
            // the view.
            chart.Capture = true;
            diagram.EnableAxisXScrolling = false;
            diagram.EnableAxisYScrolling = false;

            // The hit line is compared against the lines of both charts because this handler is
            // shared. A constant line that is neither measure line still disables scrolling until
            // MouseUp but starts no drag.
            if (hitInfo.ConstantLine == m_MeasureStartA || hitInfo.ConstantLine == m_MeasureStartB)
            {
                m_DraggingStart = true;
                m_DraggingEnd = false;
                SetCursor();
            }
            else if (hitInfo.ConstantLine == m_MeasureEndA || hitInfo.ConstantLine == m_MeasureEndB)
            {
                m_DraggingEnd = true;
                m_DraggingStart = false;
                SetCursor();
            }
        }

        private void chartControlA_MouseMove(object sender, MouseEventArgs e)
        {
            var chart = (ChartControl) sender;
            var diagram = chart == chartControlA ? DiagramA : DiagramB;

            if (diagram == null) return;

            // While a drag is active, the dragged line follows the pointer's X value; AdjustRange
            // clamps it and updates the duration text.
            if (m_DraggingStart || m_DraggingEnd)
            {
                DiagramCoordinates argument = diagram.PointToDiagram(e.Location);
                SetCursor();
                chart.CrosshairEnabled = DefaultBoolean.True;
                AdjustRange(argument.NumericalArgument, diagram);
            }
            else
            {
                // The header pattern is reset on every move and set again only while the pointer
                // is within 25 X-axis units of the trigger line.
                SetCrossHairGroupHeaderPattern(chart, false);
                var hitInfo = chart.CalcHitInfo(e.Location);

                var trigger = diagram.AxisX.ConstantLines.GetConstantLineByName("Trigger");
                if (trigger != null &&
                    Math.Abs((double)trigger.AxisValue - diagram.PointToDiagram(hitInfo.HitPoint).NumericalArgument) < 25)
                {
                    SetCrossHairGroupHeaderPattern(chart, true);
                }

                if (hitInfo.InConstantLine)
                {
                    // Over the trigger line, the crosshair and cursor are left in whatever state
                    // they had.
                    if (hitInfo.ConstantLine == diagram.AxisX.ConstantLines.GetConstantLineByName("Trigger"))
                        return;
                    chart.CrosshairEnabled = DefaultBoolean.True;
                    SetCursor();
                }
                else
                {
                    // Away from every constant line, the crosshair is turned off and the normal
                    // cursor comes back.
                    chart.CrosshairEnabled = DefaultBoolean.False;
                    RestoreCursor();
                }
            }
        }

        private void chartControlA_MouseUp(object sender, MouseEventArgs e)
        {
            var diagram = ((sender as ChartControl) == chartControlA ? DiagramA : DiagramB);
            if (diagram == null) return;
            // Both flags are cleared whatever was being dragged, so the next move no longer moves
            // a line.
            m_DraggingStart = false;
            m_DraggingEnd = false;
            diagram.EnableAxisXScrolling = true;
            diagram.EnableAxisYScrolling = true;
            RestoreCursor();
        }

        private void chartControlA_ObjectSelected(object sender, HotTrackEventArgs e)
        {
            if (e.HitInfo.InSeries)
            {
                // GetRowHandle turns the series' index, used as the data-source index, into the
                // grid row handle, so the focused row stays correct even when the grid is sorted.
                gridViewA.FocusedRowHandle = gridViewA.GetRowHandle(chartControlA.Series.IndexOf((Series)e.Object));
            }
        }

        private void chartControlA_QueryCursor(object sender, QueryCursorEventArgs e)
        {
            // The chart's scroll cursors are replaced by the default arrow.
            if (e.CursorType == CursorType.HorizontalScroll || e.CursorType == CursorType.VerticalScroll)
                e.Cursor = Cursors.Default;
        }

        private void chartControlB_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ResetZoom(DiagramB);
        }

        private void chartControlB_ObjectSelected(object sender, HotTrackEventArgs e)
        {
            if (e.HitInfo.InSeries)
            {
                gridViewB.FocusedRowHandle = gridViewB.GetRowHandle(chartControlB.Series.IndexOf((Series)e.Object));
            }
        }

        private void gridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.IsGetData && e.Column.FieldName == @"Image")
            {
                // The marker table is read one position ahead: grid row 0 gets entry 1.
                e.Value = m_LegendMarkersTable[e.ListSourceRowIndex + 1];
            }
        }

        /// <summary>
        /// Series without a bound data source get the "Off" checkbox editor in the Visible column,
        /// and loaded series get the "On" editor.
        /// </summary>
        private void gridViewA_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column.FieldName != @"Visible")
                return;
            var row = (Series)gridViewA.GetRow(e.RowHandle);
            if (row != null && row.DataSource == null)
            {
                e.RepositoryItem = repositoryItemCheckEditOffA;
            }
            else
            {
                e.RepositoryItem = repositoryItemCheckEditOnA;
            }
        }

        /// <summary>
        /// Names of series without data are drawn in grey text so the unloaded channels stand out.
        /// </summary>
        private void gridViewA_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (e.Column.FieldName != @"Name")
                return;
            var row = (Series)gridViewA.GetRow(e.RowHandle);
            if (row != null && row.DataSource == null)
            {
                e.Appearance.ForeColor = SystemColors.GrayText;
            }
            else
            {
                e.Appearance.ForeColor = SystemColors.ControlText;
            }
        }

        /// <summary>
        /// Same editor choice as for grid A, applied to grid B with its own repository items.
        /// </summary>
        private void gridViewB_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column.FieldName != @"Visible")
                return;
            var row = (Series)gridViewB.GetRow(e.RowHandle);
            if (row != null && row.DataSource == null)
            {
                e.RepositoryItem = repositoryItemCheckEditOffB;
            }
            else
            {
                e.RepositoryItem = repositoryItemCheckEditOnB;
            }
        }

        /// <summary>
        /// Same grey-text rule as for grid A, applied to grid B.
        /// </summary>
        private void gridViewB_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (e.Column.FieldName != @"Name")
                return;
            var row = (Series)gridViewB.GetRow(e.RowHandle);
            if (row != null && row.DataSource == null)
            {
                e.Appearance.ForeColor = SystemColors.GrayText;
            }
            else
            {
                e.Appearance.ForeColor = SystemColors.ControlText;
            }
        }

        /// <summary>
        /// Runs once loading ends. The selector is rebuilt from the event's index, and the trigger
        /// time is stored and the annotation drawn only when that chart already has a Waveforms
        /// set. The legend is refreshed either way.
        /// </summary>
        private void loadWaveform_AfterLoad(object sender, WaveformLoadEventArgs e)
        {
            WaveformSelector waveformSelector = new WaveformSelector(e.WaveformIndex, this);
            ControlExtensions.Invoke(this, () =>
            {
                if (waveformSelector.Waveforms != null)
                {
                    waveformSelector.Waveforms.TriggerTime = e.TriggerTimeStamp;
                    this.CreateTriggerTimeStamp(waveformSelector);
                }
                UpdateLegend(waveformSelector, true);
            });
        }

        void loadWaveform_BeforeLoad(object sender, WaveformLoadEventArgs e)
        {
            // The UI work runs inside a newly started task through ControlExtensions.Invoke, so
            // this handler returns without waiting for it.
            WaveformSelector waveformSelector = new WaveformSelector(e.WaveformIndex, this);
            new global::System.Threading.Tasks.Task(() =>
            {
                ControlExtensions.Invoke(this, () =>
                {
                    if (waveformSelector.Waveforms == null)
                        waveformSelector.Waveforms = new Siemens.Automation.PMC.Controls.Cockpits.Waveform.Waveforms()
                        {
                            PretriggerSetting = e.PreTrigger
                        };
                    waveformSelector.Waveforms.PretriggerSetting = e.PreTrigger;
                    // The device trigger event is 1-based and selects item TriggerEvent - 1 of
                    // comboBoxEditTriggerA; that list is used for both charts. The text is wrapped
                    // with the Waveform language pack for the current thread culture.
                    waveformSelector.Waveforms.TriggerEvent = new StringWithCultureInfo(comboBoxEditTriggerA.Properties.Items[e.TriggerEvent - 1].ToString(), VersionedLanguagePackFactory.Create(VersionedLanguagePackFactory.Name.Waveform, "", System.Threading.Thread.CurrentThread.CurrentCulture));
                    // The trigger line is placed from the device pretrigger on the selected
                    // chart's diagram.
                    CreateTrigger(e.PreTrigger, waveformSelector.Diagram);
                });
            }).Start();
        }

        private void loadWaveform_DataReceived(object sender, WaveformDataReceivedEventArgs e)
        {
            WaveformSelector waveformSelector = new WaveformSelector(e.WaveformIndex, this);
            // Waveforms must already exist here; the upload handler or BeforeLoad creates it.
            Siemens.Automation.PMC.Controls.Cockpits.Waveform.Waveform waveform = waveformSelector.Waveforms[e.WaveformChannel];
            // The first chunk for a channel creates its Waveform, and later chunks are appended
            // with Add. This happens in the handler itself, before the task below is started.
            if (waveform == null)
            {
                waveform = new Siemens.Automation.PMC.Controls.Cockpits.Waveform.Waveform(e.WaveformChannel, e.Data);
                waveformSelector.Waveforms.Add(waveform);
            }
            else
            {
                waveform.Add(e.Data);
            }
            new global::System.Threading.Tasks.Task(() =>
            {
                ControlExtensions.Invoke(this, () =>
                {
                    // Rebinding the series to the same Waveform and refreshing the chart redraws
                    // it with the newly appended samples.
                    waveformSelector.ChartControl.Series[(int)e.WaveformChannel].DataSource = waveform;
                    waveformSelector.ChartControl.RefreshData();
                });
            }).Start();
        }

        private void repositoryItemCheckEditOnA_EditValueChanged(object sender, EventArgs e)
        {
            // Posting right away commits a checkbox click to the series without waiting for the
            // cell to lose focus.
            gridViewA.PostEditor();
        }

        private void repositoryItemCheckEditOnB_EditValueChanged(object sender, EventArgs e)
        {
            gridViewB.PostEditor();
        }

        private void comboBoxEditTrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            var comboboxEdit = (sender as ComboBoxEdit);
            // Only while offline does the tooltip show the selected text; online tooltips are
            // managed by OnConfigurationItemChanged.
            if (!m_Online && comboboxEdit != null)
                comboboxEdit.ToolTip = (string)comboboxEdit.EditValue;
        }

        private void trackBarControlPreTrigger_EditValueChanged(object sender, EventArgs e)
        {
            var trackBarControl = (sender as TrackBarControl);
            // The tooltip shows the track bar value as a percentage, so 30 becomes "30%". This is
            // done only while offline.
            if (!m_Online && trackBarControl != null)
                trackBarControl.ToolTip = ((int)trackBarControl.EditValue) + @"%";
        }

        private void BlinkTimer_Tick(object sender, EventArgs e)
        {
            // The argument alternates with the wall clock: milliseconds 0–499 pass 2 and 500–999
            // pass 3, so the state switches twice a second as long as the timer ticks often
            // enough.
            ShowRecordStates(DateTime.Now.Millisecond > 499 ? 3 : 2);
        }

        #endregion

        #region ConfigurationItemChanged

        /// <summary>
        /// Compares a device trigger or pretrigger setting with the local editor. A difference
        /// shows a bold font and a super tooltip with both values, and a match restores a regular
        /// font and a plain tooltip.
        /// </summary>
        public void OnConfigurationItemChanged(ICompoundElement parameterSetItem, ChannelValueEventArgs e)
        {
            // Do not handle events when the connection is lost
            this.CheckCommunicationError();
            if (e.DataTransfer == DataTransfer.CommunicationFault)
            {
                return;
            }

            ComboBoxEdit comboBoxEdit = null;
            TrackBarControl trackBarControl = null;
            // The raw channel value is reduced with the item's GetBitCrumbValue to the integer
            // setting being compared.
            int dataValue = (int)parameterSetItem.GetBitCrumbValue(e.Value);
            bool changedValue = false;

            // Chart A's tooltip objects are the defaults; every known name reassigns them.
            DevExpress.Utils.SuperToolTip superToolTip = m_TriggerOnlineTooltipA;
            DevExpress.Utils.SuperToolTipSetupArgs superToolTipSetupArgs = m_TriggerOnlineTooltipArgsA;

            switch (parameterSetItem.Name)
            {
                case @"WaveformEventsChannel_TriggerEventA":
                    comboBoxEdit = comboBoxEditTriggerA;
                    superToolTip = m_TriggerOnlineTooltipA;
                    superToolTipSetupArgs = m_TriggerOnlineTooltipArgsA;
                    // Each case stores the latest offline and online values, so a repeated
                    // notification with the same values produces no work.
                    changedValue = (m_TriggerOfflineValueA != comboBoxEdit.SelectedIndex) || (dataValue != m_TriggerOnlineValueA);
                    m_TriggerOfflineValueA = comboBoxEdit.SelectedIndex;
                    m_TriggerOnlineValueA = dataValue;
                    break;

                case @"WaveformEventsChannel_TriggerEventB":
                    comboBoxEdit = comboBoxEditTriggerB;
                    superToolTip = m_TriggerOnlineTooltipB;
                    superToolTipSetupArgs = m_TriggerOnlineTooltipArgsB;
                    changedValue = (m_TriggerOfflineValueB != comboBoxEdit.SelectedIndex) || (dataValue != m_TriggerOnlineValueB);
                    m_TriggerOfflineValueB = comboBoxEdit.SelectedIndex;
                    m_TriggerOnlineValueB = dataValue;
                    break;

                case @"WaveformEventsChannel_PretriggerEventA":
                    trackBarControl = trackBarControlPreTriggerA;
                    superToolTip = m_PreTriggerOnlineTooltipA;
                    superToolTipSetupArgs = m_PreTriggerOnlineTooltipArgsA;
                    changedValue = (m_PreTriggerOfflineValueA != trackBarControl.Value) || (dataValue != m_PreTriggerOnlineValueA);
                    m_PreTriggerOfflineValueA = trackBarControl.Value;
                    m_PreTriggerOnlineValueA = dataValue;
                    break;

                case @"WaveformEventsChannel_PretriggerEventB":
                    trackBarControl = trackBarControlPreTriggerB;
                    superToolTip = m_PreTriggerOnlineTooltipB;
                    superToolTipSetupArgs = m_PreTriggerOnlineTooltipArgsB;
                    changedValue = (m_PreTriggerOfflineValueB != trackBarControl.Value) || (dataValue != m_PreTriggerOnlineValueB);
                    m_PreTriggerOfflineValueB = trackBarControl.Value;
                    m_PreTriggerOnlineValueB = dataValue;
                    break;
            }

            // Unknown item names leave changedValue false and end here as well.
            if (!changedValue) return;

            if (comboBoxEdit != null)
            {
                // Device trigger values are 1-based, while combo indexes are 0-based. Device 3
                // maps to index 2, and 0 is clamped to index 0.
                dataValue = Math.Max(dataValue - 1, 0);

                var appearance = comboBoxEdit.Properties.Appearance;
                if (dataValue != comboBoxEdit.SelectedIndex)
                {
                    superToolTipSetupArgs.Title.Text = Siemens.Automation.PMC.Properties.Resource.WaveformTooltipTrigger;
                    superToolTipSetupArgs.Contents.Text = string.Format(Siemens.Automation.PMC.Properties.Resource.WaveformTooltipOnlineValue, @"<i>" + comboBoxEdit.Properties.Items[dataValue] + @"</i>", @"<i>" + comboBoxEdit.EditValue + @"</i>");
                    superToolTip.Setup(superToolTipSetupArgs);
                    superToolTip.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
                    // The plain tooltip is cleared so that only the super tooltip with both values
                    // is shown.
                    comboBoxEdit.ToolTip = null;
                    comboBoxEdit.SuperTip = superToolTip;
                    appearance.Font = new Font(appearance.Font.Name, appearance.Font.Size, FontStyle.Bold);
                }
                else
                {
                    comboBoxEdit.SuperTip = null;
                    comboBoxEdit.ToolTip = (string)comboBoxEdit.EditValue;
                    appearance.Font = new Font(appearance.Font.Name, appearance.Font.Size, FontStyle.Regular);
                }
            }
            // Trigger items leave trackBarControl null and stop here; the block below handles only
            // pretrigger items.
            if (trackBarControl == null) return;
            {
                var appearance = trackBarControl.Properties.LabelAppearance;
                // The pretrigger is compared directly with the track bar value, with no offset:
                // device 20 against a slider at 30 gives the bold, two-value display.
                if (dataValue != trackBarControl.Value)
                {
                    var info = (IRuntimeInfo)parameterSetItem;
                    // The device value is formatted through the runtime-info conversion of the
                    // parameter item, while the local value is shown as the slider value followed
                    // by "%".
                    var runtimeValue = info.ToOnlineValue(e, RuntimeDisplayValue.Default);
                    var valueText = trackBarControl.EditValue + @"%";
                    superToolTipSetupArgs.Title.Text = Siemens.Automation.PMC.Properties.Resource.WaveformTooltipPreTrigger;
                    superToolTipSetupArgs.Contents.Text = string.Format(Siemens.Automation.PMC.Properties.Resource.WaveformTooltipOnlineValue, @"<i>" + runtimeValue + @"</i>", @"<i>" + valueText + @"</i>");
                    superToolTip.Setup(superToolTipSetupArgs);
                    superToolTip.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
                    trackBarControl.ToolTip = null;
                    trackBarControl.SuperTip = superToolTip;
                    appearance.Font = new Font(appearance.Font.Name, appearance.Font.Size, FontStyle.Bold);
                }
                else
                {
                    trackBarControl.SuperTip = null;
                    trackBarControl.ToolTip = trackBarControl.EditValue + @"%";
                    appearance.Font = new Font(appearance.Font.Name, appearance.Font.Size, FontStyle.Regular);
                }
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Clamps a dragged position to 0..1000, so 1250 becomes 1000 and -5 becomes 0. The chart's
        /// own lines, duration annotation and range fields are then passed on, the range fields by
        /// reference so they can be updated.
        /// </summary>
        private void AdjustRange(double value, SwiftPlotDiagram diagram)
        {
            //Limit value range in regard to diagram range
            value = Math.Min(value, 1000);
            value = Math.Max(value, 0);

            if (diagram == DiagramA)
            {
                AdjustRangeInDiagram(value, m_MeasureStartA, m_MeasureEndA, m_DurationA,
                    ref m_MinRangeA, ref m_MaxRangeA);
            }
            else
            {
                AdjustRangeInDiagram(value, m_MeasureStartB, m_MeasureEndB, m_DurationB,
                    ref m_MinRangeB, ref m_MaxRangeB);
            }
        }

        /// <summary>
        /// Moves whichever line is being dragged and keeps it at least 0.1 away from the other one.
        /// Example: with maxRange 40, dragging the start line to 45 puts it at 39.9 with the title
        /// "39.90". The duration text is refreshed after every call.
        /// </summary>
        private void AdjustRangeInDiagram(double value, ConstantLine startLine, ConstantLine endLine,
            TextAnnotation duration, ref double minRange, ref double maxRange)
        {
            if (m_DraggingStart)
            {
                // limit position of start line to that of end line
                if (value >= maxRange - 0.1f)
                    value = maxRange - 0.1f;
                startLine.AxisValue = value;
                startLine.Title.Text = string.Format("{0:f2}", value);
                // The new start is written back through ref, so the end-line limit uses it on the
                // next drag.
                minRange = value;
            }
            else if (m_DraggingEnd)
            {
                //limit position of end line to that of start line
                if (value <= minRange + 0.1f)
                    value = minRange + 0.1f;
                endLine.AxisValue = value;
                endLine.Title.Text = string.Format("{0:f2}", value);
                // The new end is written back through ref, so the start-line limit uses it on the
                // next drag.
                maxRange = value;
            }
            UpdateDurationText(duration);
        }
        #endregion
    }
}
