/*
 * Handles the events of a control that shows a tree of measured values beside a chart or, when
 * m_CloudSupport is set, beside a tree of cloud data groups. Checking a value either adds, removes
 * or joins chart series, or adds and removes the value in a cloud group through m_CloudDataGroups.
 * Chart data can be exported to CSV, and crosshair labels are rewritten from each series'
 * MeasuredValue tag. Right-clicking the group tree rebuilds a context menu, and the previous menu
 * is released first. Scrolling, expanding, collapsing, resizing and find-panel layout changes all
 * end in m_DelayDo.Do().
 */
namespace Siemens.Automation.PMC.Controls.Cockpits
{
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraCharts;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraLayout;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Notification;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Controls;
    using Siemens.Automation.PMC.Controls.TreeExplorer;
    using Siemens.Automation.PMC.Controls.Utils;
    using Siemens.Automation.PMC.Utils;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;

    public partial class ValueTreeDisplayControl : DisplayControl
    {
        /// <summary>
        /// Writes the chart to CSV, skipping the chart's first series in both the header and the
        /// data. The header is the timestamp caption followed by each remaining series'
        /// MeasuredValue text. One row is created for each timestamp of the series with the most
        /// points. Each series then fills its own column through EditRow, keyed by the timestamp
        /// string.
        /// </summary>
        private void barButtonItemExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            // An empty chart produces no file and no prompt.
            if (this.chartControl1.Series.Count <= 0)
            {
                return;
            }
            string fileName = GetFileName();
            // A null or empty name ends the export before the exporter is created.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            // The capacity of 7 is only an initial size, and the list grows when there are more
            // series.
            List<string> source = new List<string>(7) {
                Siemens.Automation.PMC.Properties.Resource.ReportTimestamp
            };
            // Header names follow chart order, so header position k, counted from 1 after the
            // timestamp, belongs to the k-th series after the first.
            source.AddRange(from series in this.chartControl1.Series.Cast<Series>().Skip<Series>(1) select (MeasuredValue) series.Tag into node select node.Text);
            IEnumerable<Series> enumerableSeries = from series in this.chartControl1.Series.Cast<Series>().Skip<Series>(1) select series;
            Series[] seriesArray = ((IEnumerable<Series>) enumerableSeries) as Series[];
            if (seriesArray == null)
            {
                seriesArray = enumerableSeries.ToArray<Series>();
            }
            // Picks the first series with the most points; its timestamps define the export rows.
            // With no series beyond the first, there is nothing to export.
            if (seriesArray.Length == 0)
            {
                return;
            }
            // Max is evaluated inside the predicate, and ties go to the earliest series. For
            // example, with point counts 5, 8 and 8, the second series is chosen.
            Series longestSeries = seriesArray.First<Series>(x => x.Points.Count == seriesArray.Max<Series>(y => y.Points.Count));
            if (longestSeries != null)
            {
                // The using block disposes the exporter when the export finishes or throws.
                using (Siemens.Automation.PMC.Business.CsvExportImport.CsvExport.CsvTableExporter exporter = new Siemens.Automation.PMC.Business.CsvExportImport.CsvExport.CsvTableExporter(0, source.Count, fileName, null, CSVVersion, false, null))
                {
                    string[] values = source.ToArray();
                    exporter.AppendRow(values);
                    string dateTimeArgument = null;
                    // Only consecutive equal timestamps are collapsed. Points at 10:00, 10:00 and
                    // 10:01 give two rows, while a timestamp that reappears later gives a new row.
                    foreach (SeriesPoint point in longestSeries.Points.Cast<SeriesPoint>())
                    {
                        values = new string[source.Count].ToArray<string>();
                        // Current-culture formatting must match the formatting at the EditRow
                        // call, or the timestamp keys would not line up.
                        values[0] = point.DateTimeArgument.ToString(CultureInfo.CurrentCulture);
                        if (dateTimeArgument != values[0])
                        {
                            exporter.AppendRow(values);
                            dateTimeArgument = values[0];
                        }
                    }
                    // rowIndex counts the series from 1, which is the same position each series'
                    // name has in the header, where position 0 is the timestamp.
                    int rowIndex = 0;
                    foreach (Series series in seriesArray)
                    {
                        rowIndex++;
                        // Every point of every series is written, including points of shorter
                        // series. Their timestamps are matched against the rows created from the
                        // longest series.
                        foreach (SeriesPoint chartPoint in series.Points)
                        {
                            // The cell value is the point's Tag as a string, and Convert.ToString
                            // turns a null tag into an empty string.
                            exporter.EditRow(0, chartPoint.DateTimeArgument.ToString(CultureInfo.CurrentCulture), rowIndex, Convert.ToString(chartPoint.Tag));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites each crosshair label as "name : long time : tag". Elements whose series has no
        /// tag keep their default label.
        /// </summary>
        private void chartControl1_CustomDrawCrosshair(object sender, CustomDrawCrosshairEventArgs e)
        {
            foreach (CrosshairElement element in e.CrosshairElements)
            {
                MeasuredValue tag = (MeasuredValue) element.Series.Tag;
                if (tag != null)
                {
                    SeriesPoint seriesPoint = element.SeriesPoint;
                    // A failed parse returns from the whole handler, so any later elements also
                    // keep their default labels.
                    if (!DateTime.TryParse(seriesPoint.Argument, out DateTime result))
                    {
                        return;
                    }
                    element.LabelElement.Text = $"{tag.Text} : {result.ToLongTimeString()} : {seriesPoint.Tag}";
                }
            }
        }

        /// <summary>
        /// Checks the communication state first. It then forwards the update only to the checked-in
        /// measured values whose channel runtime info equals the event's channel.
        /// </summary>
        private void OnChannelAfterValueUpdated(object sender, ChannelValueEventArgs e)
        {
            this.CheckCommunicationError();
            foreach (MeasuredValue measuredValue in this.m_CurrentCheckInChannels)
            {
                if (((IChannel) measuredValue.Item).GetRuntimeInfoBase() == e.Channel)
                {
                    measuredValue.OnChannelAfterValueUpdated(sender, e);
                }
            }
        }

        private void OnVerticalScroll(object sender, EventArgs e)
        {
            // Scroll, expand, collapse, size and find-panel changes all share this same deferred
            // call.
            this.m_DelayDo.Do();
        }

        private void repositoryItemCheckEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Posts the check editor's value at once, so the change takes effect without waiting
            // for the editor to lose focus.
            this.barManager.ActiveEditItemLink.PostEditor();
        }

        private void repositoryItemCheckEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // Blocks unchecking when the active pane series has exactly one additional series.
            // Changes to true are always allowed.
            e.Cancel = (this.m_ActivePaneSeries.AdditionalSeries.Count == 1) && !Convert.ToBoolean(e.NewValue);
        }

        private void treeListCloudGroups_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            TreeListNode node = e.Node;
            CloudDataGroupElement item = node.GetItem<CloudDataGroupElement>();
            // Only edits to the Content column of group rows are passed on, using the element's
            // Name and Content as they stand after the edit.
            if (item.IsGroup && (e.Column.FieldName == "Content"))
            {
                this.m_CloudDataGroups.UpdateGroup(item.Name, item.Content);
            }
        }

        private void ValidatingGroupName(object sender, CancelEventArgs cancelEventArgs)
        {
            TextEdit editor = (TextEdit) sender;
            // Rejects an empty name and any name equal, by ordinal comparison, to an existing
            // group's name.
            cancelEventArgs.Cancel = string.IsNullOrEmpty(editor.EditValue.ToString()) || this.m_CloudDataGroups.GetGroups().Any<CloudDataGroupElement>(x => x.Name == editor.EditValue.ToString());
        }

        private void treeListCloudGroups_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            TreeListNode node = e.Node;
            CloudDataGroupElement item = node.GetItem<CloudDataGroupElement>();
            // The period comes from e.Value, the value being entered, converted from its display
            // text. item.Name is passed for both name arguments.
            if (item.IsGroup && (e.Column.FieldName == "SamplingPeriod"))
            {
                ((ICloudDataProvider) this.m_Device).CloudData.ModifyGroup(item.Name, item.Name, CloudDataGroups.SamplingPeriodToInt(e.Value.ToString()));
            }
        }

        private void treeListCloudGroups_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            CloudDataGroupElement item = e.Node.GetItem<CloudDataGroupElement>();
            // Member rows have no sampling period of their own, so their cell is drawn blank.
            if (!item.IsGroup && (e.Column.FieldName == "SamplingPeriod"))
            {
                e.CellText = "";
            }
        }

        private void treeListCloudGroups_CustomNodeCellEditForEditing(object sender, GetCustomNodeCellEditEventArgs e)
        {
            // Group rows get a combo box with one entry per known sampling period. Each entry
            // shows the period's text and carries the integer value.
            if (e.Node.GetItem<CloudDataGroupElement>().IsGroup && (e.Column.FieldName == "SamplingPeriod"))
            {
                RepositoryItemImageComboBox box = new RepositoryItemImageComboBox();
                box.Mask.MaskType = MaskType.None;
                box.Items.AddRange(CloudDataGroups.GetSamplingPeriodsEnumerable().Select<int, ImageComboBoxItem>(x => new ImageComboBoxItem(CloudDataGroups.SamplingPeriodToString(x), x)).ToArray<ImageComboBoxItem>());
                e.RepositoryItem = box;
            }
            // Group names are edited in a text box, and that text box validates the name before it
            // is accepted.
            if (e.Node.GetItem<CloudDataGroupElement>().IsGroup && (e.Column.FieldName == "Content"))
            {
                RepositoryItemTextEdit edit = new RepositoryItemTextEdit();
                edit.Validating += new CancelEventHandler(this.ValidatingGroupName);
                e.RepositoryItem = edit;
            }
        }

        /// <summary>
        /// Holds the context menu that is currently built, so the next right-click can dispose it
        /// together with its items.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu m_CloudGroupsMenu;

        /// <summary>
        /// The items, including those under sub-menus one level deep as built in the MouseUp
        /// handler, are collected while they can still be reached through the menu's links. The
        /// menu is then disposed, and each item is removed from barManager and disposed.
        /// </summary>
        private void ReleaseCloudGroupsMenu()
        {
            if (this.m_CloudGroupsMenu == null)
            {
                return;
            }
            List<BarItem> items = new List<BarItem>();
            foreach (BarItemLink link in this.m_CloudGroupsMenu.ItemLinks)
            {
                items.Add(link.Item);
                if (link.Item is BarSubItem subItem)
                {
                    foreach (BarItemLink subLink in subItem.ItemLinks)
                    {
                        items.Add(subLink.Item);
                    }
                }
            }
            this.m_CloudGroupsMenu.Dispose();
            this.m_CloudGroupsMenu = null;
            foreach (BarItem barItem in items)
            {
                this.barManager.Items.Remove(barItem);
                barItem.Dispose();
            }
        }

        /// <summary>
        /// Builds a new context menu on each right-click. "New group" is always present. Delete and
        /// rename appear only when exactly one row is selected and it is a group. Move-to and
        /// copy-to appear when the first selected row is a member and some group other than its
        /// parent exists.
        /// </summary>
        private void treeListCloudGroups_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.ReleaseCloudGroupsMenu();
                DevExpress.XtraBars.PopupMenu menu = new DevExpress.XtraBars.PopupMenu {
                    Manager = this.barManager
                };
                this.m_CloudGroupsMenu = menu;
                DevExpress.XtraBars.BarButtonItem barButtonItemNewGroup = new DevExpress.XtraBars.BarButtonItem {
                    Caption = Siemens.Automation.PMC.Properties.Resource.Cloud_NewGroup
                };
                barButtonItemNewGroup.ItemClick += new ItemClickEventHandler(this.CreateNewGroupOnItemClick);
                barButtonItemNewGroup.Glyph = this.imageListChannels.Images[1];
                menu.ItemLinks.Add(barButtonItemNewGroup);
                // The delete and rename items are offered only when a single group is selected.
                if ((this.treeListCloudGroups.Selection.Count == 1) && this.treeListCloudGroups.Selection[0].GetItem<CloudDataGroupElement>().IsGroup)
                {
                    DevExpress.XtraBars.BarButtonItem item = new DevExpress.XtraBars.BarButtonItem {
                        Caption = Siemens.Automation.PMC.Properties.Resource.Cloud_DelGroup,
                        Glyph = this.imageListChannels.Images[1]
                    };
                    item.ItemClick += new ItemClickEventHandler(this.DeleteGroupOnItemClick);
                    menu.ItemLinks.Add(item);
                    DevExpress.XtraBars.BarButtonItem renameItem = new DevExpress.XtraBars.BarButtonItem {
                        Caption = Siemens.Automation.PMC.Properties.Resource.Rename,
                        Glyph = this.imageListChannels.Images[1]
                    };
                    renameItem.ItemClick += new ItemClickEventHandler(this.RenameGroupOnItemClick);
                    menu.ItemLinks.Add(renameItem);
                }
                // Only the first selected row decides whether move and copy are offered and which
                // groups they list. Its parent group is excluded as a target.
                if ((this.treeListCloudGroups.Selection.Count > 0) && (!this.treeListCloudGroups.Selection[0].GetItem<CloudDataGroupElement>().IsGroup && this.m_CloudDataGroups.GetGroups().Any<CloudDataGroupElement>(x => x.Id != this.treeListCloudGroups.Selection[0].GetItem<CloudDataGroupElement>().Parent)))
                {
                    DevExpress.XtraBars.BarSubItem moveToItem = new DevExpress.XtraBars.BarSubItem {
                        Caption = Siemens.Automation.PMC.Properties.Resource.Cloud_MoveTo,
                        Glyph = this.imageListChannels.Images[0],
                        Manager = this.barManager
                    };
                    foreach (CloudDataGroupElement moveTarget in this.m_CloudDataGroups.GetGroups().Where<CloudDataGroupElement>(x => x.Id != this.treeListCloudGroups.Selection[0].GetItem<CloudDataGroupElement>().Parent))
                    {
                        DevExpress.XtraBars.BarButtonItem moveTargetItem = new DevExpress.XtraBars.BarButtonItem {
                            Caption = moveTarget.Name,
                            Glyph = this.imageListChannels.Images[1]
                        };
                        // Each target item gets its own handler that captures that target group.
                        moveTargetItem.ItemClick += this.MoveGroupOnItemClick(moveTarget);
                        moveToItem.AddItem(moveTargetItem);
                    }
                    menu.AddItem(moveToItem);
                    DevExpress.XtraBars.BarSubItem copyToItem = new DevExpress.XtraBars.BarSubItem {
                        Caption = Siemens.Automation.PMC.Properties.Resource.Cloud_CopyTo,
                        Glyph = this.imageListChannels.Images[0],
                        Manager = this.barManager
                    };
                    foreach (CloudDataGroupElement copyTarget in this.m_CloudDataGroups.GetGroups().Where<CloudDataGroupElement>(x => x.Id != this.treeListCloudGroups.Selection[0].GetItem<CloudDataGroupElement>().Parent))
                    {
                        DevExpress.XtraBars.BarButtonItem copyTargetItem = new DevExpress.XtraBars.BarButtonItem {
                            Caption = copyTarget.Name,
                            Glyph = this.imageListChannels.Images[1]
                        };
                        copyTargetItem.ItemClick += this.CopyGroupOnItemClick(copyTarget);
                        copyToItem.AddItem(copyTargetItem);
                    }
                    menu.AddItem(copyToItem);
                }
                menu.ShowPopup(Control.MousePosition);
                // The device is marked modified each time the menu opens, whether or not an item
                // is then clicked.
                this.m_Device.Handle.SetModified(true, true);
            }
        }

        /// <summary>
        /// Builds a click handler bound to a target group. The selection is read when the item is
        /// clicked, not when the menu is built. Every selected element, group or member, is passed
        /// to MoveTo, and the tree is then refreshed.
        /// </summary>
        private ItemClickEventHandler MoveGroupOnItemClick(CloudDataGroupElement rootGroup) =>
            (o, args) =>
            {
                List<CloudDataGroupElement> list = new List<CloudDataGroupElement>();
                for (int i = 0; i < this.treeListCloudGroups.Selection.Count; i++)
                {
                    list.Add(this.treeListCloudGroups.Selection[i].GetItem<CloudDataGroupElement>());
                }
                this.m_CloudDataGroups.MoveTo(list, rootGroup);
                this.treeListCloudGroups.RefreshDataSource();
            };

        private void treeListCloudGroups_ShowingEditor(object sender, CancelEventArgs e)
        {
            // Editing is allowed only on group rows.
            e.Cancel = !this.treeListCloudGroups.FocusedNode.GetItem<CloudDataGroupElement>().IsGroup;
        }

        private void treeListMeasuredValues_AfterCheckNode(object sender, NodeEventArgs e)
        {
            // In cloud mode a check change updates group membership instead of the chart.
            if (this.m_CloudSupport)
            {
                string groupName = "";
                // The target group comes from the first selected row: its own name if it is a
                // group, otherwise the group it belongs to. Unchecking, or having nothing
                // selected, passes an empty name.
                if ((this.treeListCloudGroups.Selection.Count > 0) && e.Node.Checked)
                {
                    groupName = this.treeListCloudGroups.Selection[0].GetItem<CloudDataGroupElement>().IsGroup ? this.treeListCloudGroups.Selection[0].GetItem<CloudDataGroupElement>().Name : this.treeListCloudGroups.Selection[0].GetItem<CloudDataGroupElement>().GroupName;
                }
                CloudDataGroupElement newGroup = this.m_CloudDataGroups.AddRemoveElement(e.Node.GetItem<MeasuredValue>().Name, groupName, e.Node.Checked, e.Node.GetItem<MeasuredValue>().Text);
                // After each change, every node in the group tree is set to checked.
                this.treeListCloudGroups.GetAllNodes().ForEach<TreeListNode>(x => x.Checked = true);
                // A returned group is selected, focused and opened in the editor.
                if (newGroup != null)
                {
                    TreeListNode node = this.treeListCloudGroups.GetAllNodes().First<TreeListNode>(x => x.GetItem<CloudDataGroupElement>().Name == newGroup.Name);
                    this.treeListCloudGroups.Selection.Set(node);
                    this.treeListCloudGroups.FocusedNode = node;
                    this.treeListCloudGroups.ShowEditor();
                }
                this.m_Device.Handle.SetModified(true, true);
            }
            else
            {
                MeasuredValue item = e.Node.GetItem<MeasuredValue>();
                item.Checked = e.Node.Checked;
                // The charted list is rebuilt from all checked nodes. The chart is shown only
                // while at least one value is checked.
                this.m_CurrentChartedChannels = (from x in this.treeListMeasuredValues.GetAllCheckedNodes() select x.GetItem<MeasuredValue>()).ToList<MeasuredValue>();
                this.ChartVisible = this.m_CurrentChartedChannels.Count > 0;
                WorkEnum work = item.Checked ? WorkEnum.DoAdd : WorkEnum.DoRemove;
                // Holding Shift with more than one charted value turns the change into a join,
                // whether the node was checked or unchecked. For example, Shift-checking a third
                // value while two are charted gives a count of 3 and DoJoin.
                if (((Control.ModifierKeys & Keys.Shift) != Keys.None) && (this.m_CurrentChartedChannels.Count > 1))
                {
                    work = WorkEnum.DoJoin;
                }
                this.UpdateChartPanesAndSeries(item, work);
            }
        }

        private void treeListMeasuredValues_AfterCollapse(object sender, NodeEventArgs e)
        {
            this.m_DelayDo.Do();
        }

        private void treeListMeasuredValues_AfterExpand(object sender, NodeEventArgs e)
        {
            this.m_DelayDo.Do();
        }

        private void treeListMeasuredValues_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            // In chart mode, checked Content cells get a marker in their series' color, drawn to
            // the left of the text.
            if (!this.m_CloudSupport && (e.Node.Checked && (e.Column == this.colContent)))
            {
                Series series = this.GetSeriesFromMeasuredValue(e.Node.GetItem<MeasuredValue>());
                if (series == null)
                {
                    return;
                }
                Bitmap markerImage = Graphic.GetMarkerImage(series.View.Color);
                int width = markerImage.Width;
                int height = markerImage.Height;
                int markerMargin = 1;
                Rectangle bounds = e.EditViewInfo.Bounds;
                Rectangle originalBounds = e.EditViewInfo.Bounds;
                // The editor bounds are narrowed by the marker width so the default painting
                // leaves room for the marker. The bounds are restored and recalculated afterwards
                // so later painting uses the full cell.
                bounds.Width -= width;
                bounds.X += width;
                e.EditViewInfo.Bounds = bounds;
                e.EditViewInfo.CalcViewInfo(e.Graphics);
                this.treeListMeasuredValues.Painter.DefaultPaintHelper.DrawNodeCell(e);
                e.EditViewInfo.Bounds = originalBounds;
                e.EditViewInfo.CalcViewInfo(e.Graphics);
                // The marker is inset 1 pixel and centered by integer division. For example, a
                // 20-pixel cell with an 8-pixel marker gives a top offset of 10 - 4 = 6.
                e.Graphics.DrawImage(markerImage, (e.Bounds.Left + markerMargin), (e.Bounds.Y + ((e.Bounds.Height / 2) - (height / 2))));
                // Setting Handled stops the tree from painting the cell again over this drawing.
                e.Handled = true;
            }
        }

        private void treeListMeasuredValues_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            MeasuredValue item = e.Node.GetItem<MeasuredValue>();
            // A node without a MeasuredValue clears both labels.
            if (item != null)
            {
                this.lblPropertyTitle.Text = item.Text;
                this.lblPropertyDescription.Text = item.Description;
            }
            else
            {
                this.lblPropertyTitle.Text = "";
                this.lblPropertyDescription.Text = "";
            }
            this.layoutControl.Refresh();
        }

        private void treeListMeasuredValues_LayoutUpdated(object sender, EventArgs e)
        {
            // Layout changes trigger the deferred call only while the find panel is visible.
            if (this.treeListMeasuredValues.IsFindPanelVisible)
            {
                this.m_DelayDo.Do();
            }
        }

        private void treeListMeasuredValues_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.popupMenu.ShowPopup(Control.MousePosition);
            }
        }

        private void treeListMeasuredValues_NodeChanged(object sender, NodeChangedEventArgs e)
        {
            // Any check-state change clears the tree's selection.
            if (e.ChangeType == NodeChangeTypeEnum.CheckedState)
            {
                e.Node.TreeList.Selection.Clear();
            }
        }

        private void treeListMeasuredValues_SizeChanged(object sender, EventArgs e)
        {
            // Unlike the other handlers, this one tolerates a null m_DelayDo and skips the call in
            // that case.
            if (this.m_DelayDo != null)
            {
                this.m_DelayDo.Do();
            }
        }

        private void toolTipControllerTreeList_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl == this.treeListMeasuredValues)
            {
                TreeListHitInfo info = this.treeListMeasuredValues.CalcHitInfo(e.ControlMousePosition);
                // A tooltip is shown only over the checkbox of a value that can be charted.
                if (info.HitInfoType == HitInfoType.NodeCheckBox)
                {
                    MeasuredValue item = info.Node.GetItem<MeasuredValue>();
                    if ((item != null) && item.IsAbleForCharting)
                    {
                        e.Info = new ToolTipControlInfo("CheckBox", Siemens.Automation.PMC.Properties.Resource.ValueTreeDisplayControl_ShowHideInRealTimeChart_CAT_MESSAGE);
                    }
                }
            }
        }
    }
}
