/*
 * Handles the events of the main form's docked panels and provides the helpers they rely on. The
 * panels are the library tree, the project tree, the gateway topology tree, the system trace grid,
 * the checks grid and quick search. Most handlers forward the event to a per-panel controller and
 * to the bar state handler, which keeps the toolbar and menu state in step with the panel that has
 * focus. The handlers share some state: the m_IsIgnoreFocusChanged counter, which
 * BeginUpdate/EndUpdate raise and lower to mute focus handlers during bulk changes;
 * m_HoveredLibraryNode, which the library mouse handlers and the cell editor callback use
 * together; and m_MarkedItemIds, which both project-style trees use for cell styling. Settings are
 * first copied into memory by SetSettings and then written by SaveSettings.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Ipc;
using Siemens.Automation.PMC.PowerConfig.Properties;
using Siemens.Automation.PMC.Protocols.Dcp;
using Siemens.Automation.PMC.S7DosApi;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Siemens.Automation.PMC.PowerConfig
{
    public partial class FormMain : IApplication,
                                    IApplicationCulture,
                                    IApplicationTpf,
                                    INavigationContext
    {
#region Implementation


#region EventHandler
        /// <summary>
        /// Returning -1 means no image is drawn for the dragged node, so the tree list shows no
        /// drag preview of its own.
        /// </summary>
        private void treeListLibrary_CalcNodeDragImageIndex(object sender, CalcNodeDragImageIndexEventArgs e)
        {
            // on Windows7 this method disables the standard dragging which shows the current node
            // this has to be done because the drag control is not the tree list!!!
            e.ImageIndex = -1;
        }

        /// <summary>
        /// Setting the effect to None on every drag over rejects drops onto the library tree, so
        /// the library only serves as a drag source.
        /// </summary>
        private void treeListLibrary_DragOver(object sender, DragEventArgs e)
        {
            // do not allow the "normal" dragging starts for tree lists any longer
            e.Effect = DragDropEffects.None;
        }

        private void treeListProject_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // The counter is non-zero while any BeginUpdate is still open, so focus changes caused
            // by a rebuild do not reach the controller; a null node (focus cleared) is ignored as
            // well.
            if (m_IsIgnoreFocusChanged == 0 && e.Node != null)
            {
                m_TreeListProjectController.OnFocusedNodeChanged(e.Node);
            }
        }

        private void treeListGatewayHierarchy_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (m_IsIgnoreFocusChanged == 0 && e.Node != null)
            {
                m_TreeListGatewayTopologyController.OnFocusedNodeChanged(e.Node);
            }
        }

        private void treeListLibrary_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Unlike the other trees, a null node is passed through here, so the bar state is also
            // refreshed when focus is cleared.
            if (m_IsIgnoreFocusChanged == 0)
            {
                m_BarStateHandler.OnTreeListLibraryFocusedNodeChanged();
            }
        }

        private void treeListLibrary_Enter(object sender, EventArgs e)
        {
            m_BarStateHandler.OnTreeListLibraryEnter();
        }

        private void treeListLibrary_Leave(object sender, EventArgs e)
        {
            // Clearing the focused node on leave means the library has no selection once focus
            // moves to another panel.
            treeListLibrary.FocusedNode = null;
        }

        private void treeListLibrary_MouseUp(object sender, MouseEventArgs e)
        {
            // The popup menu is shown only for a right-button release; other buttons are ignored
            // by the extension method.
            treeListLibrary.ShowPopupMenuOnRightClick(e, popupMenuLibrary);
        }

        private void treeListLibrary_MouseDown(object sender, MouseEventArgs e)
        {
            m_TreeListLibraryController.OnMouseDown(e);
        }
        
        private void treeListLibrary_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            m_TreeListLibraryController.OnDoubleClick(e);
        }

        private void treeListLibrary_MouseMove(object sender, MouseEventArgs e)
        {
            // The previously hovered node is invalidated first so it repaints with the normal
            // editor once the hover moves away.
            treeListLibrary.InvalidateNode(m_HoveredLibraryNode);

            // Hover tracking runs only when no mouse button is pressed; during a drag the hover
            // state and cursor stay as they were.
            if (e.Button == MouseButtons.None)
            {
                m_HoveredLibraryNode = null;
                TreeListHitInfo info = treeListLibrary.CalcHitInfo(e.Location);
                if (info.Node != null)
                {
                    // Only library entries of this type that report an existing link get the hover
                    // look; folders and other node items fall through to the default cursor.
                    LibraryItemTypeId item = info.Node.GetItem<LibraryItemTypeId>();
                    if (item != null && item.LinkExists)
                    {
                        m_HoveredLibraryNode = info.Node;

                        // The hand cursor appears only in the last 16 pixels of the hit bounds,
                        // where the link icon sits: with X=100, Width=200 and the mouse at X=290,
                        // the gap is 300-290=10 and the cursor becomes a hand; at X=280 the gap is
                        // 20 and it stays default.
                        if (info.Bounds.X + info.Bounds.Width - info.MousePoint.X < 16)
                        {
                            Cursor = Cursors.Hand;
                        }
                        else
                        {
                            Cursor = Cursors.Default;
                        }
                    }
                    else
                    {
                        Cursor = Cursors.Default;
                    }
                }
                // When the hit test finds no node, the cursor is left unchanged. In every case
                // LayoutChanged forces the tree to query CustomNodeCellEdit again, so the new
                // hovered node gets the "On" editor.
                treeListLibrary.LayoutChanged();
            }
        }

        private void treeListLibrary_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            // Only the node recorded by MouseMove gets the highlighted editor; every other node,
            // and every node when nothing is hovered, uses the "Off" editor.
            if (e.Node == m_HoveredLibraryNode)
            {
                e.RepositoryItem = repositoryItemCustomIconTextEditOn;
                return;
            }
            e.RepositoryItem = repositoryItemCustomIconTextEditOff;
        }

        private void treeListLibrary_MouseLeave(object sender, EventArgs e)
        {
            m_HoveredLibraryNode = null;
            // tree list cannot recognize the mouse is over the icon
            Cursor = Cursors.Default;
            // The column editor is reset as well as the hovered node, so no row keeps the
            // highlighted look after the mouse leaves the tree.
            treeListLibrary.Columns[0].ColumnEdit = repositoryItemCustomIconTextEditOff;
            treeListLibrary.LayoutChanged();
        }

        private void dockPanelProject_CustomButtonClick(object sender, ButtonEventArgs e)
        {
            // Header button 0 expands everything; any other header button collapses the tree.
            if (dockPanelProject.CustomHeaderButtons[0] == e.Button)
            {
                treeListProject.ExpandAll();
            }
            else
            {
                treeListProject.CollapseAll();
                // After collapsing, the first root node is expanded again so its direct children
                // stay visible instead of a single closed node.
                treeListProject.Nodes.FirstNode.Expanded = true;
            }
        }
        private void treeListProject_CalcNodeDragImageIndex(object sender, CalcNodeDragImageIndexEventArgs e)
        {
            m_TreeListProjectController.OnCalcNodeDragImageIndex(e);
        }

        private void treeListProject_DragDrop(object sender, DragEventArgs e)
        {
            m_TreeListProjectController.OnDragDrop(e);
        }

        private void treeListProject_DragEnter(object sender, DragEventArgs e)
        {
            m_TreeListProjectController.OnDragEnter();
        }

        private void treeListProject_DragLeave(object sender, EventArgs e)
        {
            m_TreeListProjectController.OnDragLeave();
        }

        private void treeListProject_DragOver(object sender, DragEventArgs e)
        {
            m_TreeListProjectController.OnDragOver(e);
        }

        private void treeListProject_Enter(object sender, EventArgs e)
        {
            if (!m_IsClosing)
            {
                m_BarStateHandler.OnTreeListProjectEnter();
            }
        }

        private void treeListProject_MouseUp(object sender, MouseEventArgs e)
        {
            m_BarStateHandler.OnTreeListProjectMouseUp(e);
            m_TreeListProjectController.OnMouseUp(e);
        }

        private void treeListProject_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            // The marked item ids are shared with the gateway topology tree, so an item marked in
            // one view is styled the same way in the other.
            m_TreeListProjectController.OnNodeCellStyle(e, m_MarkedItemIds);
        }

        private void treeListProject_Paint(object sender, PaintEventArgs e)
        {
            // OnPaint is only called if an element of the call stack is obsolet. This indicates a state change from synchron to asynchron or vice versa.

            m_TreeListProjectController.OnPaint(e);
        }

        private void treeListProject_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            m_TreeListProjectController.ValidateAndSetItemName(e);
        }

        private void treeListProject_Leave(object sender, EventArgs e)
        {
            // Passing the sender as BaseTreeList gives the controller the tree whose in-place name
            // editing is being reset; a non-tree sender arrives as null.
            m_TreeListProjectController.ResetHandleName(sender as BaseTreeList);
        }

        private void dockPanelGatewayTopology_CustomButtonClick(object sender, ButtonEventArgs e)
        {
            // Button indexes differ from the project panel: index 1 expands here, because index 0
            // is the checkable display toggle read in GetPreviewText.
            if (dockPanelGatewayTopology.CustomHeaderButtons[1] == e.Button)
            {
                treeListGatewayHierarchy.ExpandAll();
            }
            else
            {
                treeListGatewayHierarchy.CollapseAll();
            }
        }

        private void dockPanelGatewayTopology_CustomButtonCheckedUnchecked(object sender, ButtonEventArgs e)
        {
            // Toggling the checkable header button changes what the nodes show, so the tree is
            // redrawn at once.
            treeListGatewayHierarchy.Refresh();
        }

        private void treeListGatewayHierarchy_CalcNodeDragImageIndex(object sender, CalcNodeDragImageIndexEventArgs e)
        {
            m_TreeListGatewayTopologyController.OnCalcNodeDragImageIndex(e);
        }

        private void treeListGatewayHierarchy_DragDrop(object sender, DragEventArgs e)
        {
            m_TreeListGatewayTopologyController.OnDragDrop(e);
        }

        private void treeListGatewayHierarchy_DragEnter(object sender, DragEventArgs e)
        {
            m_TreeListGatewayTopologyController.OnDragEnter();
        }

        private void treeListGatewayHierarchy_DragLeave(object sender, EventArgs e)
        {
            m_TreeListGatewayTopologyController.OnDragLeave();
        }

        private void treeListGatewayHierarchy_DragOver(object sender, DragEventArgs e)
        {
            m_TreeListGatewayTopologyController.OnDragOver(e);
        }

        private void treeListGatewayHierarchy_Enter(object sender, EventArgs e)
        {
            m_BarStateHandler.OnTreeListTopologyEnter();
        }

        private void treeListGatewayHierarchy_GetPreviewText(object sender, GetPreviewTextEventArgs e)
        {
            // to avoid a mixture of showing label text and AbsoluteName in the preview on e.g. tooltips by default
            if (dockPanelGatewayTopology.CustomHeaderButtons != null)
            {
                // The controller's preview text is used only while header button 0 is checked; an
                // unchecked or missing check value leaves the default preview text in place.
                if (dockPanelGatewayTopology.CustomHeaderButtons[0].IsChecked.GetValueOrDefault(false))
                {
                    e.PreviewText = TreeListController.GetPreviewText(e.Node.GetItem<IProjectItemHandle>());
                }
            }
        }

        private void treeListGatewayHierarchy_Leave(object sender, EventArgs e)
        {
            // The name reset runs even while the form is closing; only the bar state update is
            // skipped then, as in treeListProject_Enter.
            m_TreeListGatewayTopologyController.ResetHandleName(sender as BaseTreeList);

            if (!m_IsClosing)
            {
                m_BarStateHandler.OnTreeListTopologyLeave();
            }
        }

        private void treeListGatewayHierarchy_MouseUp(object sender, MouseEventArgs e)
        {
            m_BarStateHandler.OnTreeListTopologyMouseUp(e);
            m_TreeListGatewayTopologyController.OnMouseUp(e);
        }

        private void treeListGatewayHierarchy_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            m_TreeListGatewayTopologyController.OnNodeCellStyle(e, m_MarkedItemIds);
        }

        private void treeListGatewayHierarchy_Paint(object sender, PaintEventArgs e)
        {
            // OnPaint is only called if an element of the call stack is obsolet. This indicates a state change from synchron to asynchron or vice versa.
            m_TreeListGatewayTopologyController.OnPaint(e);
        }

        private void treeListGatewayHierarchy_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            m_TreeListGatewayTopologyController.ValidateAndSetItemName(e);
        }

        private void barButtonItemClearSystemTrace_ItemClick(object sender, ItemClickEventArgs e)
        {
            m_TraceMessages.Clear();
        }

        private void gridViewSystemTrace_DoubleClick(object sender, EventArgs e)
        {
            m_GridViewSystemTraceController.OnDoubleClick();
        }

        private void gridViewSystemTrace_GotFocus(object sender, EventArgs e)
        {
            m_GridViewSystemTraceController.OnGotFocus();
        }

        private void gridViewSystemTrace_LostFocus(object sender, EventArgs e)
        {
            m_GridViewSystemTraceController.OnLostFocus();
        }

        private void gridViewSystemTrace_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // The menu point arrives relative to the grid control and is converted to screen
            // coordinates for the popup.
            popupMenuSystemTrace.ShowPopup(gridControlSystemTrace.PointToScreen(e.Point));
        }
        
        private void gridViewSystemTrace_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            m_GridViewSystemTraceController.OnSelectionChanged();
        }
		
        private void gridViewChecks_DoubleClick(object sender, EventArgs e)
        {
            m_GridViewChecksController.OnDoubleClick();
        }

        private void gridViewChecks_GotFocus(object sender, EventArgs e)
        {
            m_GridViewChecksController.OnGotFocus();
        }

        private void gridViewChecks_LostFocus(object sender, EventArgs e)
        {
            m_GridViewChecksController.OnLostFocus();
        }

        private void gridViewChecks_MouseDown(object sender, MouseEventArgs e)
        {
            m_GridViewChecksController.OnMouseDown(e);
        }

        private void gridViewChecks_MouseMove(object sender, MouseEventArgs e)
        {
            m_GridViewChecksController.OnMouseMove(e);
        }

        private void gridViewChecks_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            m_GridViewChecksController.OnSelectionChanged();
        }

        private void gridViewQuickSearchResults_DoubleClick(object sender, EventArgs e)
        {
            m_GridViewQuickSearchResultsController.OnDoubleClick();
        }

        private void gridViewQuickSearchResults_MouseDown(object sender, MouseEventArgs e)
        {
            m_GridViewQuickSearchResultsController.OnMouseDown(e);
        }

        private void gridViewQuickSearchResults_MouseMove(object sender, MouseEventArgs e)
        {
            m_GridViewQuickSearchResultsController.OnMouseMove(e);
        }

        private void gridViewQuickSearchResults_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            m_GridViewQuickSearchResultsController.OnSelectionChanged();
        }

        private void repositoryItemMRUEditQuickSearch_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Only the first editor button starts a search; other buttons of the editor do nothing
            // here.
            if (e.Button.Index == 0)
            {
                DoQuickSearch(((BaseEdit)sender).Text);
            }
        }

        private void repositoryItemMRUEditQuickSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // edit text modigied (User changed text) and Return pressed
            if (e.KeyData == Keys.Return)
            {
                // KeyData includes modifier keys, so only a plain Return matches; Shift+Return or
                // Ctrl+Return do not start a search.
                DoQuickSearch(((BaseEdit)sender).Text);
            }
        }

        private void repositoryItemMRUEditQuickSearch_Validating(object sender, CancelEventArgs e)
        {
            // Validating fires when the editor loses focus, so leaving the field runs the search
            // with its current text as well.
            DoQuickSearch(((BaseEdit)sender).Text);
        }

        /// <summary>
        /// This method runs the quick search
        /// </summary>
        private void DoQuickSearch(string searchString)
        {
            // A null or empty text leaves the previous results and panel state untouched.
            // Otherwise the result list replaces the grid's data source and the result panel is
            // shown.
            if (searchString.IsNotNullOrEmpty())
            {
                bindingSourceQuickSearchResults.DataSource = m_GridViewQuickSearchResultsController.RunQuickSearch(searchString, m_ProjectHandler.Project);
                dockPanelQuickSearch.Show();
            }
        }


#endregion

        private void BeginUpdate()
        {
            // Counter rather than flag: with two nested BeginUpdate calls it reaches 2, the inner
            // EndUpdate brings it to 1, and focus handlers stay muted until the outer EndUpdate
            // returns it to 0.
            m_IsIgnoreFocusChanged++;
            // Because the project tree view is a map of indexed item handles
            // it is necessary to iterate without any modification over these items.
            // To get a stable environment the item handle project index have
            // to be frozen, too.
            var projectIndexHandles = bindingSourceProjectItemHandle.DataSource as IIndexHandles;
            // Only the project index returns a disposer; every call stacks its own (null without a
            // project index), so each EndUpdate disposes the one of its matching BeginUpdate.
            m_HandlesUpdateDisposers.Push(projectIndexHandles?.BeginUpdate());
            // Each tree is frozen after its data source so that neither tree redraws from a source
            // that is still changing.
            treeListProject.BeginUpdate();

            // The gateway data source is paused only when it is a ProjectItemHandlesView; any
            // other source is left alone, and EndUpdate repeats the same test.
            var gatewayIndexHandles = bindingSourceProjectItemHandleGatewayHierarchy.DataSource as ProjectItemHandlesView;
            if (gatewayIndexHandles != null)
            {
                gatewayIndexHandles.BeginUpdate();
            }
            treeListGatewayHierarchy.BeginUpdate();
        }

        /// <summary>
        /// Every BeginUpdate must be matched by exactly one EndUpdate. The disposer stack and the
        /// focus counter both rely on that pairing, and the counter is lowered last so focus events
        /// stay muted until both trees are live again.
        /// </summary>
        private void EndUpdate()
        {
            treeListProject.EndUpdate();
            m_HandlesUpdateDisposers.Pop()?.Dispose();

            var gatewayIndexHandles = bindingSourceProjectItemHandleGatewayHierarchy.DataSource as ProjectItemHandlesView;
            if (gatewayIndexHandles != null)
            {
                gatewayIndexHandles.EndUpdate();
            }
            treeListGatewayHierarchy.EndUpdate();

            m_IsIgnoreFocusChanged--;
        }

        private void SetSettings()
        {
            // Only the in-memory settings object is changed here; SaveSettings writes it to
            // storage.
            Settings.Default.WindowSize = m_FormLocationAndSizeHandler.Size;
            Settings.Default.WindowLocation = m_FormLocationAndSizeHandler.Location;
            Settings.Default.WindowIsMaximized = m_FormLocationAndSizeHandler.IsMaximized;

            string fileName = m_ProjectHandler.Project != null ? m_ProjectHandler.Project.FileName : ""; // keep the project name if there is an open project
            // The last project is overwritten only while a project with a file name is open, so
            // closing without a project keeps the previously stored entry.
            if (!string.IsNullOrEmpty(fileName))
            {
                Settings.Default.LastProject = fileName;
            }

            Settings.Default.RecentProjects = m_ProjectHandler.RecentProjects.Save();

            Settings.Default.DialogsToIgnore = KernelSettings.Default.DialogsToIgnore.ToSaveString();
            // The feature toggle state is stored only when toggles are enabled; otherwise the
            // previously saved value stays.
            if (FeatureToggle.IsEnabled)
            {
                Settings.Default.FeatureToggle = FeatureToggle.Save();
            }
            Settings.Default.ProfibusAccessPoint = S7PGPCInterface.DefaultAccessPoint;
            Settings.Default.MassOperationOptionCompareConfigurationBeforeUpdate = KernelSettings.Default.MassOperationOptionCompareConfigurationBeforeUpdate.SerializableResult;
            Settings.Default.MassOperationOptionCompareConfigurationAfterUpdate = KernelSettings.Default.MassOperationOptionCompareConfigurationAfterUpdate.SerializableResult;
        }

        private void SaveSettings()
        {
            // A failed write is logged and swallowed, so shutdown continues with settings unsaved
            // rather than aborting.
            try
            {
                Settings.Default.Save();
            }
            catch (Exception x)
            {
                s_Logger.ErrorFormat("Couldn't save settings - skipping: {0}", x);
            }
        }

        /// <summary>
        /// Returns false when the user cancels the synchronization display and true after the
        /// changes have been applied. It requires an open project, because it reads
        /// m_ProjectHandler.Project without a null check.
        /// </summary>
        private bool SyncProject(Tpf tpf)
        {
            IApplication app = this;
            TpfSynchronizer synchronizer = new TpfSynchronizer { ProjectName = tpf.PlcName };
            // The index items are copied with ToArray so the parse works on a snapshot, not on the
            // live index that Synchronize later changes.
            synchronizer.Parse(tpf.Devices, m_ProjectHandler.Project.Index.Items.ToArray());

            // A display registered under this key takes priority; the dialog is used only when the
            // lookup yields null.
            ITpfSynchronizerDisplay display = (ITpfSynchronizerDisplay)DependencyLookup.Get("TpfSynchronizerDisplay");
            if (display == null)
            {
                // Fall back: use Dialog to output
                display = new TpfSynchronizerDisplayDialog();
            }
            TpfSynchronizerResult result = display.Show(synchronizer);
            if (result.IsCancel)
            {
                // On cancel nothing from the parse is applied; only the parser's own state has
                // been built.
                return false;
            }
            synchronizer.Synchronize(result, new TpfSynchronizerAction(this), m_ProjectHandler.Project);
            m_ProjectHandler.Project.CommServerProgId = tpf.CommServerProgId;

            // Reset Adjusted flag after sync - it must be set in DAPI to TRUE, which we want to avoid
            foreach (var item in m_ProjectHandler.Project.Index.Items)
            {
                item.IsAdjusted = false;
            }

            // Clear undo/redo stack
            app.IsDirty = true;
            // Since IsDirty was just set to true, 'before' is always true here, so the project
            // stays marked dirty after the undo stack has been cleared.
            bool before = app.IsDirty;
            Business.Commands.CommandProcessor.Instance.Do(new Business.Commands.CommandClearUndo());
            app.IsDirty = before;

            return true;
        }

        private IEnumerable<Tuple<string, string>> GetDcpInterfaces()
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // ToArray runs the enumeration inside the try block; a deferred query would
                // otherwise run after the finally had already restored the cursor. The interfaces
                // are ordered by their first tuple value.
                return PcapDotNet.Instance.GetInterfacesInfo().OrderBy(x => x.Item1).ToArray();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private WorkspaceControl[] GetWorkspaceControls()
        {
            return documentManager.GetAllDocumentControls<WorkspaceControl>();
        }

        private WorkspaceControl GetWorkspaceControlActive()
        {
            // The first active document is taken; null is returned when no document is active or
            // when its control is not a WorkspaceControl.
            var document = documentManager.GetAllDocuments().FirstOrDefault(x => x.IsActive);
            if (document == null)
            {
                return null;
            }
            return document.Control as WorkspaceControl;
        }

        private void HideWorkspaceControlEditors()
        {
            // Only workspaces that currently contain the focus are touched; the others keep their
            // active control.
            foreach (WorkspaceControl workspaceControl in GetWorkspaceControls().Where(x => x.ContainsFocus))
            {
                // if an editor was still in focus, on close it gives a lot of exceptions
                workspaceControl.ActiveControl = null;
            }
        }

        private void CreateAdditionalLanguageMenuItems()
        {
            Languages languages = Languages.Instance;
            IEnumerable<Language> additionalLanguages = languages.GetAdditionalLanguages();

            foreach (var language in additionalLanguages)
            {
                // Each new item copies the English item's category and group index so that it
                // joins the same group of language check items.
                var item = new BarCheckItem(barManager);
                item.Caption = language.DisplayText;
                item.CategoryGuid = barCheckItemEnglish.CategoryGuid;
                item.GroupIndex = barCheckItemEnglish.GroupIndex;
                // Hyphens are removed from the culture name, so "de-DE" becomes
                // "barCheckItemLanguage_deDE"; the unmodified culture name goes into Tag for
                // barCheckItemLanguage_ItemClick.
                item.Name = "barCheckItemLanguage_" + language.CultureInfoUi.Name.Replace("-", "");
                item.Tag = language.CultureInfoUi.Name;
                item.ItemClick += barCheckItemLanguage_ItemClick;
                barSubItemLanguage.AddItem(item);
            }
        }

        private void CreateAddDeviceMenuItems(LibraryTree libraryTree)
        {
            // The assertion only runs in debug builds; in release builds an empty tree just
            // produces an empty Add menu.
            System.Diagnostics.Debug.Assert(0 < libraryTree.NodeCount); // is initialized in LibraryView

            // BeginUpdate/EndUpdate wrap the rebuild in try/finally, so the bar manager leaves
            // update mode even if creating an item throws.
            barManager.BeginUpdate();
            try
            {
                // clear old
                List<BarItem> removeList = new List<BarItem>();
                BarManagerCategory barCategoryAdd = barManager.GetBarCategory("Add");
                // Items are gathered first and removed afterwards, because removing inside this
                // indexed loop would shift the remaining indexes and skip items. The sub menu
                // itself is kept by name.
                for (int i = 0; i < barCategoryAdd.GetItemCount(); i++)
                {
                    BarItem item = barCategoryAdd.GetItem(i);
                    if (item.Name != barSubItemAdd.Name)
                    {
                        removeList.Add(item);
                    }
                }
                removeList.ForEach(item => barManager.Items.Remove(item));

                // add new
                foreach (LibraryItemTypeId libraryItem in libraryTree.Items.OfType<LibraryItemTypeId>())
                {
                    // One button is created per library item of this type; items of other types in
                    // the tree get no menu entry.
                    BarButtonItem subItem = new BarButtonItem(barManager, libraryItem.Text);
                    subItem.Category = barCategoryAdd;
                    subItem.Glyph = StaticImageList.Instance.GlobalImageList.Images[libraryItem.TypeId.GetDefaultImageIndex()];
                    subItem.Name = libraryItem.Text;
                    // The library item stored in Tag is what barSubItemAdd_ItemClick later reads
                    // to know which device to add.
                    subItem.Tag = libraryItem;
                    subItem.ItemClick += barSubItemAdd_ItemClick;
                    barSubItemAdd.AddItem(subItem);
                }
            }
            finally
            {
                barManager.EndUpdate();
            }
        }

        private void DoOnDocument(IProjectItemHandle handle, Action<Document, WorkspaceControl> action)
        {
            // the actions could open/close documents, so we need a temporary list
            foreach (Document document in documentManager.GetAllDocuments().ToArray())
            {
                WorkspaceControl workspaceControl = document.Control as WorkspaceControl; // It should not be a null reference.
                // Documents whose control is not a WorkspaceControl are skipped; the action runs
                // once for every document whose selected item's handle matches.
                if (workspaceControl != null && workspaceControl.SelectedItem.GetHandle() == handle)
                {
                    action(document, workspaceControl);
                }
            }
        }

        /// <summary>
        /// The handlers are attached each time this method runs, and only when feature toggles are
        /// enabled.
        /// </summary>
        private void SubscribeToggles()
        {
            if (FeatureToggle.IsEnabled)
            {
                FeatureToggle.Internal.IsActiveEvent += (x, y) =>
                {
                    // The individual items can be accessible or not depending from the newly set mode.
                    foreach (var workspaceControl in GetWorkspaceControls())
                    {
                        // Every open workspace is refreshed, not just the active one, because the
                        // toggle affects items in all of them.
                        workspaceControl.RefreshData();
                    }
                };

                FeatureToggle.SaveParameterSet.IsActiveEvent += (s, e) =>
                {
                    string path;
                    using (var dlg = new FolderBrowserDialog())
                    {
                        // Cancelling the folder dialog ends the handler before any directory is
                        // created or file exported.
                        if (dlg.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                        else
                        {
                            path = dlg.SelectedPath;
                        }
                    }

                    // The dialog is already disposed at this point; only the chosen path is used,
                    // and it is created if it does not exist yet.
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }

                    foreach (var workspaceControl in GetWorkspaceControls())
                    {
                        // The selected item of each open workspace is exported into the same
                        // folder.
                        SaveParameterSet.Export(workspaceControl.SelectedItem, path);
                    }
                };
            }
        }

        private void CreateFeatureToggles()
        {
            if (FeatureToggle.IsEnabled)
            {
                // The visitor walks the feature toggles and adds their menu entries under the
                // Options sub menu.
                FeatureToggle.Accept(new AddMenuEntriesFeatureVisitor(barSubItemOptions));
            }
        }

        /// <summary>
        /// Each call returns a new bitmap of the same size as the type's default image, which the
        /// caller owns. The shared image list entry itself is never drawn on.
        /// </summary>
        private static Image SetTabImage(IProjectItemHandle handle, bool showFrame = false)
        {
            Image image = StaticImageList.Instance.GlobalImageList.Images[handle.TypeId.GetDefaultImageIndex()];
            Bitmap bitmap = new Bitmap(image.Width, image.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // The source image is copied pixel for pixel into the new bitmap, so the frame is
                // drawn on the copy only.
                graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                if (showFrame)
                {
                    using (Pen pen = new Pen(SiemensColor.Online_FrameColor, 2))
                    {
                        // A 2-pixel pen is centred on the rectangle edge, so starting at 1,1 with
                        // width and height minus 2 keeps it inside the bitmap: for 16x16 the edges
                        // lie at 1 and 15, and the stroke covers pixels 0 to 2 and 14 to 16.
                        graphics.DrawRectangle(pen, 1, 1, image.Width - 2, image.Height - 2);
                    }
                }
            }
            return bitmap;
        }

#endregion Implementation
    }
}
