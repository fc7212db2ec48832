/*
 * An undoable command that adds a new tree node under a given parent node. The node wraps the
 * supplied element and is built once in the constructor, so every redo re-adds that same instance
 * and undo removes it again. On the first Execute only, the tree model's director, if there is
 * one, is asked to create its follow-up update command for this command and the parent.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    [Serializable]
    public class CmdCreateNode : CmdTreeModel
    {
        //Fields
        private BaseNode destinationParentNode;
        private BaseNode newNode;
        protected bool isFirstExecutionCompleted;
        /// <summary>
        /// Both the parent node and the element are required; a null for either throws
        /// ArgumentNullException before anything is stored.
        /// </summary>
        public CmdCreateNode(TreeModel treeModel, BaseNode destinationParentNode,
            ConfigurableElement elementForNewNode, bool isMasterCommand, object navigationObject)
            : base(treeModel, isMasterCommand, navigationObject)
        {
            if (destinationParentNode == null)
            {
                throw new ArgumentNullException("destinationParentNode");
            }

            if (elementForNewNode == null)
            {
                throw new ArgumentNullException("elementForNewNode");
            }

            this.destinationParentNode = destinationParentNode;
            this.newNode = new BaseNode(elementForNewNode);
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        private static ResourceText typeName = new ResourceText("CmdCreateNodeTypeName");

        protected override void Execute()
        {
            Debug.Indent();
            Debug.WriteLine(DateTime.UtcNow.ToString("HH:mm:ss.fffffff") + " CmdCreateNode.Execute()");
            Debug.Unindent();
            // The node is attached before base.Execute runs, so the base step already sees the
            // node in place.
            this.destinationParentNode.Add(this.newNode);

            // TreeModelUpdateCommand must be created after the CmdCreateNode got the ProjectBase and is already added to the CmdProcessor.
            if (!isFirstExecutionCompleted)
            {
                // The flag is set even when there is no director, so a later redo never creates
                // the update command.
                if (this.TreeModel.TreeModelDirector != null)
                    TreeModel.TreeModelDirector.CreateTreeModelUpdateCommand(this, this.destinationParentNode);

                isFirstExecutionCompleted = true;
            }

            base.Execute();
        }

        protected override void UnExecute()
        {
            Debug.Indent();
            Debug.WriteLine(DateTime.UtcNow.ToString("HH:mm:ss.fffffff") + " CmdCreateNode.Undo()");
            Debug.Unindent();
            // Undo reverses the order of Execute: base.UnExecute runs first and the node is
            // detached last.
            base.UnExecute();
            this.destinationParentNode.Remove(this.newNode);
        }

        public override string ToString()
        {
            // The result has no closing quote, unlike the opening one.
            return "'Create node for element " + this.newNode.Data.ToString() + " under node "
             + this.destinationParentNode.ToString();
        }

        //NodeCommand Members
        public BaseNode NewNode
        {
            get
            {
                return this.newNode;
            }
        }

        public BaseNode DestinationParentNode
        {
            get
            {
                return this.destinationParentNode;
            }
        }
    }
}
