/*
 * Shows a library tree that greys out nodes which cannot be used in the current navigation tree
 * model and blocks dragging, cut and copy for them. The base dictionary possibleNodes maps each
 * node's data ID to whether it is visible for that model. CheckPossibleNodes(model) stores the
 * model and rebuilds the map. The parameterless form rebuilds only when the map is flagged stale,
 * a model is set and the presenter is not suspended. Rebuilds and updates of the tree mark the map
 * stale or postpone work, added nodes are checked one at a time, and deletions drop their entries.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Datatypes;

using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter {
    public class LibPresenter : TreePresenter {
        #region Member Variables

        /// <summary>
        /// Null until CheckPossibleNodes(model) is first called. Until then nothing is entered in
        /// the map.
        /// </summary>
        private TreeModel currentNavigationTreeModel = null;

        /// <summary>
        /// Set whenever the map may be out of date; cleared only after a full rebuild.
        /// </summary>
        private bool possibleNodesChanged = false;

        #endregion

        public LibPresenter(ProjectContainer activeProjectContainer, TreeModel treeModel, bool suspendTreePresenter)
            : base(activeProjectContainer, treeModel, suspendTreePresenter) {

            #region Set Reactions

            treeViewControl.AllowDrop = false;

            treeViewControl.Name = "Lib";
            treePadView.Name = treePadView.Name + "(" + treeViewControl.Name + ")";

            // Both flag values are cleared, then expand/collapse-all is set for both and the copy
            // and drag reactions for false only.
            ClearAllTreeNodeReactions(false);
            ClearAllTreeNodeReactions(true);

            SetTreeNodeReactions(TreeNodeReactions.ExpandCollapsAll, false);

            SetTreeNodeReactions(TreeNodeReactions.Copy, false);
            
            SetTreeNodeReactions(TreeNodeReactions.DragCopy, false);
                       
            SetTreeNodeReactions(TreeNodeReactions.DragMove, false);
            
            SetTreeNodeReactions(TreeNodeReactions.ExpandCollapsAll, true);            
            
            #endregion
        }

        public void CheckPossibleNodes(TreeModel navigationTreeModel) {
            currentNavigationTreeModel = navigationTreeModel;
            // The flag is forced so that the rebuild runs even if nothing else changed.
            possibleNodesChanged = true;
            CheckPossibleNodes();
        }

        public void CheckPossibleNodes() {

            // Each early return leaves the flag as it was, so a later call retries once the model
            // is set or suspension ends.
            if (!possibleNodesChanged) {
                return;
            }

            if (currentNavigationTreeModel == null) {
                return;
            }

            if (IsSuspended()) {
                return;
            }

            // The map is emptied first so the ID check in the per-node overload does not skip
            // nodes.
            possibleNodes.Clear();

            foreach (TreeNode treeNode in currentTreeNodesDict.Values) {
                CheckPossibleNodes(treeNode);
            }            

            possibleNodesChanged = false;
        }

        /// <summary>
        /// Each data ID is classified once. A second TreeNode with the same ID is skipped and keeps
        /// its current colour.
        /// </summary>
        protected void CheckPossibleNodes(TreeNode treeNode) {

            if (currentNavigationTreeModel == null) {
                return;
            }

            BaseNode treeNodeBaseNode = GetBaseNodeOfTreeNode(treeNode);
            if (treeNodeBaseNode != null) {

                // Node already checked
                if (possibleNodes.ContainsKey(treeNodeBaseNode.Data.ID)) {
                    return;
                }

                //Check visibility in new context tree model
                if (treeNodeBaseNode.IsVisibleElementForTreeModel(currentNavigationTreeModel, TreeModel)) {
                        possibleNodes.Add(treeNodeBaseNode.Data.ID, true);

                    // A usable node that is the current cut node stays grey; other usable nodes
                    // get normal text colour.
                    if (isCurrentCuttedBaseNodeValid && (currentCuttedBaseNodeId == treeNodeBaseNode.Data.ID)) {
                        treeNode.ForeColor = SystemColors.GrayText;
                    } else {
                        treeNode.ForeColor = SystemColors.ControlText;
                    }
                } else {
                    // Unusable nodes are stored as false rather than left out, so the menu check
                    // can tell them apart from unchecked nodes.
                    possibleNodes.Add(treeNodeBaseNode.Data.ID, false);
                    treeNode.ForeColor = SystemColors.GrayText;
                }

            }
        }


        #region Handler

        /// <summary>
        /// Overrides DragNDrop for possible pickings.
        /// Dragging is only started for nodes that are possible in the current navigation context.
        /// </summary>
        protected override void treeView_ItemDrag(object sender, ItemDragEventArgs e) {
            BaseNode sourceBaseNode = GetBaseNodeOfTreeNode(e.Item as TreeNode);
            // Dragging starts only for nodes stored as true. Nodes missing from the map, for
            // example before any model was given, cannot be dragged.
            if (sourceBaseNode != null && possibleNodes.ContainsKey(sourceBaseNode.Data.ID) && possibleNodes[sourceBaseNode.Data.ID]) {
                base.treeView_ItemDrag(sender, e);
            }
        }


        /// <summary>
        /// Checks whether the right mouse button menu is enabled for the current position.
        /// </summary>
        public override void CheckMenuAndTriggerEvent(bool externalContextMenu) {

            #region Not allowed for possible pickings

            BaseNode currentBaseNode = GetBaseNodeOfTreeNode(SelectedNode);
            // With no selection, or a node not yet in the map, every menu flag is cleared and the
            // base is never called.
            if (currentBaseNode == null) {

                menuEnabledCut = false;
                menuEnabledCopy = false;
                menuEnabledDelete = false;
                menuEnabledPaste = false;
                menuEnabledUp = false;
                menuEnabledDown = false;
                menuEnabledExpandAll = false;
                menuEnabledCollapsAll = false;
                return;
            }
            if (!possibleNodes.ContainsKey(currentBaseNode.Data.ID)) {
                menuEnabledCut = false;
                menuEnabledCopy = false;
                menuEnabledDelete = false;
                menuEnabledPaste = false;
                menuEnabledUp = false;
                menuEnabledDown = false;
                menuEnabledExpandAll = false;
                menuEnabledCollapsAll = false;
                return;
            }

            #endregion

            base.CheckMenuAndTriggerEvent(externalContextMenu);

            // The base decides the flags first. Afterwards only cut and copy are turned off for
            // nodes marked unusable; the other commands keep the base's choice.
            if (!possibleNodes[currentBaseNode.Data.ID]) {
                menuEnabledCut = false;
                menuEnabledCopy = false;
            }
        }


        #endregion

        #region Protected methods

        protected override void FillTreeView() {

            // structureChanged is read both before and after the base call, so a structure change
            // on either side marks the map stale.
            if (structureChanged) {
                possibleNodesChanged = true;
            }

            base.FillTreeView();

            if (structureChanged) {
                possibleNodesChanged = true;
            }

            // While a change is pending or the presenter is suspended, the rebuild is left for a
            // later call.
            if (structureChanged || dataChanged || isSuspendedTreePresenter) {
                return;
            }

            CheckPossibleNodes();
        }

        protected override void TreeNodeAdded(TreeNode treeNode) {

            base.TreeNodeAdded(treeNode);

            // check new node
            CheckPossibleNodes(treeNode);
        }

        protected override void UpdateTreeNode(TreeNode treeNode, bool sort) {

            // Instead of updating now, dataChanged is set so that the later refresh redraws the
            // node and rebuilds the map.
            if (structureChanged || dataChanged || isSuspendedTreePresenter) {
                // if the tree presenter is suspended
                // the possible nodes isn't calculated later
                // => dataChanged sets to true => 
                // when the tree presenter will be notified
                // => a refresh is actualized
                dataChanged = true;
                return;
            }

            base.UpdateTreeNode(treeNode, sort);

            BaseNode treeNodeBaseNode = GetBaseNodeOfTreeNode(treeNode);
            if (treeNodeBaseNode == null) {
                return;
            }

            // check for gray depending on its position
            if (possibleNodes.ContainsKey(treeNodeBaseNode.Data.ID) && !possibleNodes[treeNodeBaseNode.Data.ID]) {
                treeNode.ForeColor = SystemColors.GrayText;
            }

                      
        }

        protected override void DeleteTreeNode(BaseNode baseNode) {

            FindTreeNode(baseNode);

            // Dictionary.Remove on a missing ID returns false without throwing.
            possibleNodes.Remove(baseNode.Data.ID);

            base.DeleteTreeNode(baseNode);
        }

        protected override void DeleteAllTreeNodes() {

            base.DeleteAllTreeNodes();

            // The map is cleared after the base removal so no stale IDs remain.
            possibleNodes.Clear();
        }

        #endregion
    }
}
