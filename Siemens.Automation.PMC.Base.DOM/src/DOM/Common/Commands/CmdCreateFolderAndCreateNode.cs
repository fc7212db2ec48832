/*
 * Builds one undoable command that adds a new folder to the project base and then creates a tree
 * node for it under the given parent. The constructor creates a single Folder and passes that same
 * object to both sub-commands. Execute runs them in order and pushes each for rollback. UnExecute
 * reverses the order, so a failure partway leaves CommandBase to undo only the completed step.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    /// <summary>
    /// Creates folder in project base and creates a new node for it under the destination parent node.
    /// Rollbackable
    /// Undoable
    /// </summary>
    public class CmdCreateFolderAndCreateNode : CmdTreeModel
    {
        #region instance variables

        protected BaseNode destinationParentNode;
        /// <summary>
        /// Both sub-commands are built once in the constructor and reused on every execute and
        /// unexecute, so redo acts on the same Folder object.
        /// </summary>
        protected CmdAddElementToProjectBase cmdAddElement;
        protected CmdCreateNode cmdCreateNode;

        private static ResourceText typeName = new ResourceText("CmdCreateFolderAndCreateNodeTypeName");
        private ProjectBase projectBase;

        #endregion instance variables

        /// <summary>
        /// 
        /// </summary>
        /// <param name="projectBase"></param>
        /// <param name="treeModel"></param>
        /// <param name="destinationParentNode"></param>
        /// <param name="navigationObject"></param>
        public CmdCreateFolderAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, object navigationObject)
            : base(treeModel, true, navigationObject) //makes this command Master
        {
            if (destinationParentNode == null)
            {
                throw new ArgumentNullException("destinationParentNode");
            }
            if (projectBase == null)
            {
                throw new ArgumentNullException("projectBase");
            }
            this.destinationParentNode = destinationParentNode;
            this.projectBase = projectBase;

            // The folder name is read in the UI culture active when the command is constructed,
            // not when it executes.
            ResourceText rTextName = new ResourceText("FolderTypeName");
            Folder newFolder = new Folder(rTextName.GetText(System.Threading.Thread.CurrentThread.CurrentUICulture), "Folder");
            cmdAddElement = new CmdAddElementToProjectBase(projectBase, newFolder, navigationObject);
            cmdCreateNode = new CmdCreateNode(treeModel, destinationParentNode, newFolder, true, navigationObject);
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        #region CommandBase related methods
        protected override void Execute()
        {
            // The element is registered before the node that refers to it is created. It is pushed
            // right after it succeeds, so a failure in CmdCreateNode unexecutes only this step.
            cmdAddElement.ExecuteCommand();
            this.AddNewExecutedCommandForRollback(cmdAddElement);

            cmdCreateNode.ExecuteCommand();
            this.AddNewExecutedCommandForRollback(cmdCreateNode);
        }

        protected override void UnExecute()
        {
            // The node is removed before the folder element, so no node is left referring to an
            // element already removed from the project base.
            cmdCreateNode.UnExecuteCommand();
            this.AddNewUnExecutedCommandForRollback(cmdCreateNode);

            cmdAddElement.UnExecuteCommand();
            this.AddNewUnExecutedCommandForRollback(cmdAddElement);
        }
        #endregion CommandBase related methods
    }
}
