/*
 * Sets up a library tree over the custom object library's hardware tree and lets a new-folder
 * command from the standard object library run from this tree's menu. The constructor replaces the
 * reactions set by the LibPresenter base constructor with its own and allows drops. It also scans
 * the standard library's hardware tree once and keeps the first Folder that is not a
 * LocalizedFolder and has no children. ExecuteConextMenuNewFolder later hands that folder, its
 * project Guid and this tree's selected node to DoCommand.
 */
using System;
using System.Windows.Forms;

using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Enums;


namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter {
	public class CustomLibraryPresenter : LibPresenter {

        #region member vars

        private BaseNode newFolderBaseNodeOfStdLib = null;

        #endregion

        #region constructor
        public CustomLibraryPresenter(ProjectContainer activeProjectContainer, bool suspendTreePresenter)
            : base(activeProjectContainer, activeProjectContainer.Factory.CustomObjectLibrary.CustomHardwareTree, suspendTreePresenter) {

            #region Set Reactions

			// The LibPresenter base constructor set treeViewControl.AllowDrop to false, so drops
			// must be turned back on here.
			treePadView.AllowDrop = true;
            treeViewControl.AllowDrop = true;

            treeViewControl.Name = "CustomLibrary";
            // The base constructor already appended "(Lib)", so the pad name ends up as the old
            // name followed by "(Lib)(CustomLibrary)".
            treePadView.Name = treePadView.Name + "(" + treeViewControl.Name + ")";

            // Both flag values are cleared, which throws away the reactions the base constructor
            // set, before this tree's own set is applied.
            ClearAllTreeNodeReactions(false);
            ClearAllTreeNodeReactions(true);

			SetTreeNodeReactions(TreeNodeReactions.All, false);
			
			SetTreeNodeReactions(TreeNodeReactions.UpDown, false);
			
			SetTreeNodeReactions(TreeNodeReactions.DragAll, false);
			
			SetTreeNodeReactions(TreeNodeReactions.DropAll, false);
			
            SetTreeNodeReactions(TreeNodeReactions.Paste, true);
            
            SetTreeNodeReactions(TreeNodeReactions.ExpandCollapsAll, true);

            SetTreeNodeReactions(TreeNodeReactions.None, true);

            SetTreeNodeReactions(TreeNodeReactions.DropAll, true);
            #endregion
	
            #region Special initialisation

            // get the base node(=folder) for the new command of the new button of 
            // standard object library that will be added to the CustomLib context-menu
            foreach (BaseNode currentBaseNode in GetAllBaseNodes(activeProjectContainer.Factory.StandardObjectLibrary.HWTree.Root)) {
                // The scan stops at the first match in the order GetAllBaseNodes returns nodes. If
                // nothing matches, the field stays null.
                if ((currentBaseNode.Data is Folder) && !(currentBaseNode.Data is LocalizedFolder) && (currentBaseNode.Children.Count == 0)) {
                    newFolderBaseNodeOfStdLib = currentBaseNode;
                    break;
                }
            }

            #endregion

				}

        #endregion

        #region properties

        public BaseNode NewFolderBaseNodeOfStdLib {
            get {
                return newFolderBaseNodeOfStdLib;
            }
        }

        #endregion


        #region public methods

        public void ExecuteConextMenuNewFolder() {

            Guid newFolderBaseNodeOfStdLibProject = Guid.Empty;
            // Without a folder, or without a project on the folder's data, the project Guid sent
            // to DoCommand stays Guid.Empty.
            if (newFolderBaseNodeOfStdLib != null) {
                if (newFolderBaseNodeOfStdLib.Data.Project != null) {
                    newFolderBaseNodeOfStdLibProject = newFolderBaseNodeOfStdLib.Data.Project.Guid;
                }
            }

            // The standard-library folder and its HWTree go in alongside this tree's selected base
            // node and TreeModel, with the NewFolder command. A null folder is passed through
            // unchanged.
            DoCommand(
                newFolderBaseNodeOfStdLib,
                ProjectTypeEnum.EDT,
                TreeTypeEnum.EDT,
                newFolderBaseNodeOfStdLibProject,
                treeProjectContainer.Factory.StandardObjectLibrary.HWTree,
                false,
                GetBaseNodeOfTreeNode(SelectedNode),
                TreeModel,
                TreeModelCommandEnum.NewFolder,
                false
            );
        }

        #endregion
    }
}
