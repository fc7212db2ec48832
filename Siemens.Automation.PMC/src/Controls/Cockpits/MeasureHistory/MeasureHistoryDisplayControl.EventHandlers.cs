/*
 * Handles the events of a measure-history view made of a grid of history entries, a tree list of
 * the measured values of the selected entry, and a swift-plot chart of the checked values.
 * Clicking a grid row stores the entry in m_SelectedEntry and rebinds the tree, while loading from
 * the PC or a file fills m_MeasureHistoryRepository and then calls SetButtonState and RefreshData.
 * Chart series are matched to tree nodes and charted channels by Name. RenamePanesTitle puts a
 * MeasuredValue in each series' Tag, and the crosshair and the chart export read it back from
 * there. Series points are rebuilt by clearing them with RemovePointsFromSeries and refilling them
 * from every display entry with AddPointsToSeries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.CsvExportImport.CsvExport;
using Siemens.Automation.PMC.Business.MeasureHistory;
using Siemens.Automation.PMC.Controls.Utils;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.MeasureHistory
{
    public partial class MeasureHistoryDisplayControl : DisplayControl
    {
        /// <summary>
        /// For a checked node in the content column, paints a marker in the colour of that value's
        /// chart series to the left of the normal cell content.
        /// </summary>
        private void treeListMeasuredValues_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            if (e.Node.Checked && e.Column == colContent)
            {
                var series = GetSeriesFromMeasuredValue(e.Node.GetItem<MeasuredValue>());
                if (series == null)
                {
                    // A checked value with no series falls back to default painting, because
                    // Handled stays false.
                    return;
                }

                var symbol = Graphic.GetMarkerImage(series.View.Color);
                int symbolSpace = symbol.Width;
                int imageHeight = symbol.Height;
                int leftBorder = 1;
                // D keeps the original bounds so they can be restored; D2 is narrowed by the
                // marker width and shifted right. For example, if the marker is 12 pixels wide, a
                // 100-pixel cell draws its text at X+12 with width 88.
                Rectangle D2 = e.EditViewInfo.Bounds;
                Rectangle D = e.EditViewInfo.Bounds;
                D2.Width -= symbolSpace;
                D2.X += symbolSpace;
                e.EditViewInfo.Bounds = D2;
                e.EditViewInfo.CalcViewInfo(e.Graphics);
                treeListMeasuredValues.Painter.DefaultPaintHelper.DrawNodeCell(e);
                // The bounds are restored and the view info is recalculated so that later layout
                // and hit testing use the full cell again.
                e.EditViewInfo.Bounds = D;
                e.EditViewInfo.CalcViewInfo(e.Graphics);
                // Centers the marker vertically; with Y=20, height 18 and an image height of 10,
                // it is drawn at 20+9-5=24.
                e.Graphics.DrawImage(symbol, e.Bounds.Left + leftBorder, e.Bounds.Y + (e.Bounds.Height) / 2 - imageHeight / 2);
                // Stops the tree list from painting the cell again over the marker and the shifted
                // text.
                e.Handled = true;
            }
        }

        private void treeListMeasuredValues_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Shows the title and description of the focused value; a node without a MeasuredValue
            // blanks both labels.
            MeasuredValue Item = e.Node.GetItem<MeasuredValue>();
            if (Item != null)
            {
                lblPropertyTitle.Text = Item.Text;
                lblPropertyDescription.Text = Item.Description;
            }
            else
            {
                lblPropertyTitle.Text = "";
                lblPropertyDescription.Text = "";
            }
            layoutControl.Refresh();
        }

        private void treeListMeasuredValues_NodeChanged(object sender, NodeChangedEventArgs e)
        {
            // Only a change of the check state clears the row selection; other node changes leave
            // it alone.
            if (e.ChangeType == NodeChangeTypeEnum.CheckedState)
            {
                e.Node.TreeList.Selection.Clear();
            }
        }

        private void repositoryItemCheckEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Posts the check editor's value at once, so it is not held until the editor loses
            // focus.
            barManager.ActiveEditItemLink.PostEditor();
        }

        private void repositoryItemCheckEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // Blocks unchecking when the active pane series has exactly one additional series.
            // With a count of 1 and a new value of false the change is cancelled; with a count of
            // 2 it goes through. Convert.ToBoolean turns a null new value into false, so null is
            // also treated as unchecking.
            e.Cancel = (m_ActivePaneSeries.AdditionalSeries.Count == 1 && !Convert.ToBoolean(e.NewValue));
        }

        private void toolTipControllerTreeList_GetActiveObjectInfo(object sender,
            DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl == treeListMeasuredValues)
            {
                TreeListHitInfo hitInfo = treeListMeasuredValues.CalcHitInfo(e.ControlMousePosition);
                // The tooltip appears only over a node's state image, and only for values that can
                // be charted.
                if (hitInfo.HitInfoType == HitInfoType.StateImage)
                {
                    var val = hitInfo.Node.GetItem<MeasuredValue>();
                    if (val != null && val.IsAbleForCharting)
                    {
                        e.Info = new ToolTipControlInfo("CheckBox", Resource.ValueTreeDisplayControl_ShowHideInRealTimeChart_CAT_MESSAGE);
                    }
                }
            }
        }

        private void chartControl1_CustomDrawCrosshair(object sender, CustomDrawCrosshairEventArgs e)
        {
            foreach (CrosshairElement crosshairElement in e.CrosshairElements)
            {
                // Series whose Tag is not a MeasuredValue keep their default crosshair label.
                var value = (MeasuredValue)crosshairElement.Series.Tag;
                if (value != null)
                {
                    var point = crosshairElement.SeriesPoint;
                    DateTime dtime;
                    // An argument that does not parse as a date returns from the whole handler, so
                    // the elements after it are not relabelled either.
                    if (!DateTime.TryParse(point.Argument, out dtime))
                    {
                        return;
                    }
                    // The label shows the value text, the point time and the point's Tag, which
                    // AddPointsToSeries sets to the value's content.
                    crosshairElement.LabelElement.Text = $"{value.Text} : {dtime.ToLongTimeString()} : {point.Tag}";
                }
            }
        }

        private void barButtonItemExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (chartControl1.Series.Count == 0)
            {
                return;
            }

            string filename = GetFileName();
            if (string.IsNullOrEmpty(filename))
            {
                return;
            }

            var headers = new List<string> { Resource.ReportTimestamp };
            // The first chart series is left out of both the headers and the data; each column
            // header is the Text of the MeasuredValue stored in a series' Tag.
            headers.AddRange(chartControl1.Series.Cast<Series>().Skip(1).Select(series => (MeasuredValue)series.Tag).Select(node => node.Text));

            Series[] enumerableSeries = chartControl1.Series.Cast<Series>().Skip(1).ToArray();
            // The first series that has the highest point count supplies the timestamps for the
            // rows.
            var seriesWithMaxOfPoints = enumerableSeries.FirstOrDefault(x => x.Points.Count == enumerableSeries.Max(y => y.Points.Count));
            // This is null only when there are no series after the first one, because
            // FirstOrDefault on an empty array never calls Max.
            if (seriesWithMaxOfPoints == null) return;
            using (var exporter = new CsvTableExporter(0, headers.Count, filename, null, CSVVersion, false))
            {
                string[] row = headers.ToArray();
                exporter.AppendRow(row);

                string lastTime = null;

                // Writes one row per timestamp, with only column 0 filled. Equal consecutive
                // timestamps are written once, so 10:00, 10:00, 10:01 gives two rows.
                foreach (SeriesPoint point in seriesWithMaxOfPoints.Points)
                {
                    row = new string[headers.Count].ToArray();
                    // The current culture is used both here and in EditRow below, so the timestamp
                    // text matches between the two passes.
                    row[0] = point.DateTimeArgument.ToString(System.Globalization.CultureInfo.CurrentCulture);

                    if (lastTime != row[0])
                    {
                        exporter.AppendRow(row);
                        lastTime = row[0];
                    }
                }

                int index = 0;
                foreach (var series in enumerableSeries)
                {
                    // The column index starts at 1 for the first exported series, because column 0
                    // holds the timestamp.
                    index++;

                    foreach (SeriesPoint point in series.Points)
                    {
                        // Each point gives EditRow column 0 with its timestamp text, plus its own
                        // column index and its Tag as text; Convert.ToString turns a null Tag into
                        // an empty string.
                        exporter.EditRow(0, point.DateTimeArgument.ToString(System.Globalization.CultureInfo.CurrentCulture),
                            index, Convert.ToString(point.Tag));
                    }
                }
            }
        }

        private void treeListMeasuredValues_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // MousePosition is the cursor position in screen coordinates, so the menu opens
                // where the click happened.
                popupMenu.ShowPopup(MousePosition);
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Cannot reasonably refactor.")]
        private void barButtonItemLoadToPc_ItemClick(object sender, ItemClickEventArgs e)
        {
            // remove current points and pane in UI
            m_MeasureHistoryRepository.Clear();
            // The old data and chart layouts are removed before loading, so nothing from the
            // previous load stays on screen.
            ClearLayouts();

            m_MeasureHistoryRepository.LoadToPC();

            //if there are any new Measure History entries then refresh screen and bind to new data
            if (m_MeasureHistoryRepository.Entries.Any())
            {
                SetButtonState();
                RefreshData();
            }
            else
            {
                // When the load yields no entries, the repository and layouts are cleared again
                // instead of refreshing the view.
                m_MeasureHistoryRepository.Clear();
                ClearLayouts();
            }
        }

        private void barButtonItemLoadFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            string fileName;
            var options = new FileDialogOptions {Filter = Resource.FileFilterCsv + "|" + Resource.FileFilterAll};
            // Any result other than OK, such as cancelling the dialog, leaves the current data
            // untouched.
            DialogResult fileOpenResult = FeedbackHandler.ShowOpenFileDialog(options, out fileName);
            if (fileOpenResult != DialogResult.OK)
            {
                return;
            }

            try
            {
                switch (m_MeasureHistoryRepository.ImportFromFile(fileName))
                {
                    case MeasureHistoryImporterState.Valid:
                        // Selects the first imported entry and focuses grid row 0, so the grid and
                        // the tree show the same entry.
                        m_SelectedEntry = m_MeasureHistoryRepository.DisplayDataEntries.First();
                        gridView1.FocusedRowHandle = 0;
                        SetButtonState();
                        RefreshData();
                        break;
                    case MeasureHistoryImporterState.FileCannotBeOpened:
                        // Throws so that the catch below logs the failure and shows the generic
                        // open-failed message.
                        throw new IOException();
                    case MeasureHistoryImporterState.NotValidMeasureHistoryFile:
                        FeedbackHandler.Show(Resource.MeasureHistoryNotValidErrorMessage_CAT_MESSAGE);
                        FeedbackHandler.Trace(
                            () => Resource.MeasureHistoryNotValidErrorMessage_CAT_MESSAGE, 
                            () => TraceMessageType.Error);
                        break;
                    case MeasureHistoryImporterState.FileContainsAnotherDeviceType:
                        FeedbackHandler.Show(Resource.MeasureHistoryFileContainsAnotherDeviceTypeTraceMessage_CAT_MESSAGE);
                        FeedbackHandler.Trace(
                            () => Resource.MeasureHistoryFileContainsAnotherDeviceTypeTraceMessage_CAT_MESSAGE,
                            () => TraceMessageType.Error);
                        break;
                    default:
                        // Any unknown importer state also ends in the catch block below.
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the two thrown above, is logged with the file name
                // before the user sees the generic message.
                s_Logger.ErrorFormat("Cannot import MeasureHistory from '{0}': {1}", fileName, ex);

                FeedbackHandler.Show(Resource.FileOpenSomethingWentWrong_CAT_MESSAGE);
                FeedbackHandler.Trace(() => Resource.FileOpenSomethingWentWrong_CAT_MESSAGE,
                    () => TraceMessageType.Error);
            }
        }

        private void barButtonItemExportToCsv_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_MeasureHistoryRepository != null)
            {
                string fileName = GetFileName();
                if (string.IsNullOrEmpty(fileName))
                {
                    return;
                }

                // The overwrite question is asked only when the file already exists, because the
                // condition short-circuits.
                if (!File.Exists(fileName) ||
                    (FeedbackHandler.Show(
                        string.Format(Resource.ErrorMsgFileAlreadyExist_Overwrite_CAT_MESSAGE, fileName),
                        "", PmcFeedbackBoxButton.OverwriteCancel, PmcFeedbackBoxIcon.Question) == DialogResult.Yes))
                {
                    try
                    {
                        // The export is written in the current thread's culture for the selected
                        // device.
                        MeasureHistoryExporter.Export(m_MeasureHistoryRepository, Thread.CurrentThread.CurrentCulture,
                            fileName, m_Device);
                    }
                    catch (IOException)
                    {
                        // Only an IOException is caught here and reported as a disk-space problem;
                        // other exceptions are not handled in this method.
                        FeedbackHandler.Show(
                            string.Format(Resource.ErrorMsgNotEnoughDiskSpace_CAT_MESSAGE, fileName),
                            "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning);
                    }
                }
            }
        }

        private void barButtonItemResetMeasureHistoryData_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Data is removed only after the user confirms with Yes.
            if (FeedbackHandler.Show(Resource.MeasureHistory_DeleteDataInPcfgConfirmationQuestion_CAT_MESSAGE,
                "", PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Warning) == DialogResult.Yes)
            {
                //remove current points and pane in UI
                m_MeasureHistoryRepository.Clear();
                ClearLayouts();
            }
        }

        private void gridControl1_Click(object sender, EventArgs e)
        {
            var entry = gridControl1.GetSelectedRows<MeasureHistoryDisplayDataEntry>().FirstOrDefault();
            // Clicking the row that is already selected does not rebind the tree.
            if (entry != null && entry != m_SelectedEntry)
            {
                m_SelectedEntry = entry;
                RefreshTreeView();
            }
        }

        /// <summary>
        /// Rebinds the tree to the selected entry, shows the chart only if some node is checked,
        /// then retags the series and retitles the panes against the new nodes.
        /// </summary>
        private void RefreshTreeView()
        {
            BindListToTree();
            ChartVisible = IsAnyNodeChecked();

            RenamePanesTitle();
        }

        private void BindListToTree()
        {
            // Without a selected entry the tree keeps its current binding.
            if (m_SelectedEntry == null)
            {
                return;
            }

            bindingSourceMeasuredValues.DataSource = m_SelectedEntry.MeasuredValues.GetDataSource();
            treeListMeasuredValues.DataSource = bindingSourceMeasuredValues;
            // Builds the tree nodes right away, so that the FindNodeByFieldValue lookups in
            // RenamePanesTitle find them.
            treeListMeasuredValues.ForceInitialize();
        }

        /// <summary>
        /// Unchecks every charted channel, removes its pane and series, and unchecks the tree node
        /// with the same Name.
        /// </summary>
        private void RemoveAllPanes()
        {
            foreach (var channel in m_CurrentChartedChannels)
            {
                channel.Checked = false;

                UpdateChartPanesAndSeries(channel, WorkEnum.DoRemove);

                // last modification in common part shall be updated in the tree list
                var node = treeListMeasuredValues.FindNodeByFieldValue("Name", channel.Name);
                if (node != null)
                {
                    node.Checked = false;
                }
            }

            // The channel list is emptied only after the loop has finished going through it.
            m_CurrentChartedChannels.Clear();
            ChartVisible = false;
        }

        private void RemovePointsFromSeries()
        {
            // With no series or no charted channels there is nothing to clear.
            if (chartControl1.Series.Count == 0 || m_CurrentChartedChannels.Count == 0)
            {
                return;
            }

            foreach (var channel in m_CurrentChartedChannels)
            {
                var series = chartControl1.Series.Cast<Series>().FirstOrDefault(x => x.Name == channel.Name);
                if (series != null)
                {
                    series.Points.Clear();
                }
            }
        }

        /// <summary>
        /// For each charted channel that has a series, adds one point per display entry whose value
        /// for that channel has a non-null ChartValue. For example, with 3 entries where one value
        /// has no ChartValue, the series gets 2 points.
        /// </summary>
        private void AddPointsToSeries()
        {
            if (chartControl1.Series.Count == 0 || m_CurrentChartedChannels.Count == 0)
            {
                return;
            }

            foreach (var channel in m_CurrentChartedChannels)
            {
                var series = chartControl1.Series.Cast<Series>().FirstOrDefault(x => x.Name == channel.Name);
                if ( series != null)
                {
                    // The scale and axis settings are applied again each time points are added.
                    SetDisplaySettingsForSeries(series);

                    foreach (MeasureHistoryDisplayDataEntry entry in m_MeasureHistoryRepository.DisplayDataEntries)
                    {
                        var value =
                            entry.MeasuredValues.GetDataSource().FirstOrDefault(c => c.Name == channel.Name);

                        if (value != null)
                        {
                            object point = value.ChartValue;
                            if (point != null)
                            {
                                // The entry's period timestamp becomes the point's date-time
                                // argument.
                                var seriesPoint = new SeriesPoint(
                                    entry.EntryModel.Period.Timestamp,
                                    new[] { point });
                                if (!string.IsNullOrEmpty(value.Content))
                                {
                                    // The content text goes into the point Tag, where the
                                    // crosshair label and the chart export read it.
                                    seriesPoint.Tag = value.Content;
                                }
                                series.Points.Add(seriesPoint);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets a date-time argument scale and a numerical value scale, aligns the X grid to hours
        /// and shows the raw argument as the axis label.
        /// </summary>
        private void SetDisplaySettingsForSeries(Series series)
        {
            series.ArgumentScaleType = ScaleType.DateTime;
            series.ValueScaleType = ScaleType.Numerical;

            // The as-cast assumes the diagram implements IXYDiagram2D; any other diagram type
            // would give null.
            var diagram = chartControl1.Diagram as IXYDiagram2D;
            diagram.AxisX.DateTimeScaleOptions.GridAlignment = DateTimeGridAlignment.Hour;
            diagram.AxisX.Label.TextPattern = "{A}";
        }

        private void RenamePanesTitle()
        {
            var diagram = (SwiftPlotDiagram)chartControl1.Diagram;
            foreach (Series series in chartControl1.Series)
            {
                // Looks up the tree node by the series Name, so the tree must already be bound to
                // the selected entry.
                TreeListNode node = treeListMeasuredValues.FindNodeByFieldValue("Name", series.Name);
                MeasuredValue value = node.GetItem<MeasuredValue>();
                if (value != null)
                {
                    series.Tag = value;
                    // The crosshair pattern shows the value text, the time, the value with two
                    // decimals and the unit.
                    series.CrosshairLabelPattern = value.Text + " : {A:T} : {V:F2} " + value.Unit;
                }
            }

            // Groups the series by pane so that each pane's Y-axis title can be set from its
            // series.
            foreach (var serieses in diagram.Panes.Cast<XYDiagramPane>()
                .Select(pane => GetSeriesFromPane(pane)))
            {
                if (serieses.Length == 1)
                {
                    // A pane with a single series gets its Y-axis title from UpdateAxisTitle.
                    UpdateAxisTitle(((SwiftPlotSeriesView)serieses[0].View).AxisY, serieses[0]);
                }
                else
                {
                    // Multiple series in one Pane, axis shows the (pcfg) unit. So suppress showing it if shared.
                    ((SwiftPlotSeriesView)(SeriesView)serieses[0].View).AxisY.Title.Text = "";
                }
            }
        }
    }
}
