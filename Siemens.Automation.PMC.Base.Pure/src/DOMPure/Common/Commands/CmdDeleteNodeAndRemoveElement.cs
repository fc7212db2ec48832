using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
    /// <summary>
    /// Deletes a node (and its sub nodes) from the tree and removes their elements from the project.
    /// </summary>
    public class CmdDeleteNodeAndRemoveElement : CmdTreeModel
    {
        private static ResourceText typeName = new ResourceText("CmdDeleteNodeAndRemoveElementTypeName");

        private IList<CmdDeleteNodeAndRemoveElement> cmdDeleteSubNodes = new List<CmdDeleteNodeAndRemoveElement>();
        private CmdDeleteNode cmdDeleteNode;
        private CmdRemoveElementFromProjectBase cmdRemoveElement;

        public static CmdDeleteNodeAndRemoveElement Create(ProjectBase projectBase, TreeModel treeModel, BaseNode nodeToBeDeleted,
            BaseNode parentNode, bool deleteSubNodes, bool keepMeasuringPoints, bool isMasterCommand, object navigationObject)
        {
            if (nodeToBeDeleted == null) throw new ArgumentNullException("nodeToBeDeleted");
            if (parentNode == null) throw new ArgumentNullException("parentNode");
            return new CmdDeleteNodeAndRemoveElement(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject);
        }

        protected CmdDeleteNodeAndRemoveElement(ProjectBase projectBase, TreeModel treeModel, BaseNode nodeToBeDeleted,
            BaseNode parentNode, bool deleteSubNodes, bool keepMeasuringPoints, bool isMasterCommand, object navigationObject)
            : base(treeModel, isMasterCommand, navigationObject)
        {
            if (deleteSubNodes)
            {
                foreach (BaseNode childNode in nodeToBeDeleted.Children)
                {
                    cmdDeleteSubNodes.Add(Create(projectBase, treeModel, childNode, nodeToBeDeleted, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject));
                }
            }
            cmdDeleteNode = new CmdDeleteNode(treeModel, nodeToBeDeleted, parentNode, isMasterCommand, navigationObject);
            cmdRemoveElement = new CmdRemoveElementFromProjectBase(projectBase, nodeToBeDeleted.Data, navigationObject);
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        protected override void Execute()
        {
            // sub nodes first, then the node itself
            foreach (CmdDeleteNodeAndRemoveElement cmd in cmdDeleteSubNodes)
            {
                cmd.ExecuteCommand();
                this.AddNewExecutedCommandForRollback(cmd);
            }
            cmdDeleteNode.ExecuteCommand();
            this.AddNewExecutedCommandForRollback(cmdDeleteNode);
            cmdRemoveElement.ExecuteCommand();
            this.AddNewExecutedCommandForRollback(cmdRemoveElement);
            base.Execute();
        }

        protected override void UnExecute()
        {
            base.UnExecute();
            cmdRemoveElement.UnExecuteCommand();
            this.AddNewUnExecutedCommandForRollback(cmdRemoveElement);
            cmdDeleteNode.UnExecuteCommand();
            this.AddNewUnExecutedCommandForRollback(cmdDeleteNode);
            for (int i = cmdDeleteSubNodes.Count - 1; i >= 0; i--)
            {
                cmdDeleteSubNodes[i].UnExecuteCommand();
                this.AddNewUnExecutedCommandForRollback(cmdDeleteSubNodes[i]);
            }
        }
    }
}
