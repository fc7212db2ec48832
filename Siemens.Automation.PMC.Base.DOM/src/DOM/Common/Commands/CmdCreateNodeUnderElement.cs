/*
 * Adds a tree node for one element beneath the node that shows another element, inside a
 * tree-model command that can be undone. Execute searches the tree depth-first from the root for a
 * node whose data ID matches the destination parent element. If it finds none, it uses the
 * lost-and-found folder, or the root if there is no such folder. It builds an inner CmdCreateNode
 * on the first Execute only and reuses it afterwards, so a redo repeats the same creation.
 * UnExecute hands the undo to that inner command, so Execute must have run first.
 */
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    /// <summary>
    /// Creates a tree-node for a configurable element under a specific configurable element
    /// </summary>
    public class CmdCreateNodeUnderElement : CmdTreeModel
    {
        /// <summary>
        /// Static, so every instance reports the same type-name text through TypeName.
        /// </summary>
        private static ResourceText typeName = new ResourceText("CmdCreateNodeUnderElementTypeName");

        private ConfigurableElement destinationParentElement;
        private ConfigurableElement elementForNewNode;
        /// <summary>
        /// Null until the first Execute builds it; kept so that UnExecute and any later Execute act
        /// on the same inner command.
        /// </summary>
        private CmdCreateNode cmdCreateNode;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="projectBase">ProjectBase</param>
        /// <param name="treeModel">TreeModel</param>
        /// <param name="destinationParentElement">Element for the Parent node</param>
        /// <param name="elementForNewNode">Element for the new node</param>
        /// <param name="navigationObject">NavigationObject</param>
        public CmdCreateNodeUnderElement(ProjectBase projectBase, TreeModel treeModel, ConfigurableElement destinationParentElement, ConfigurableElement elementForNewNode, object navigationObject)
            : base(treeModel, false, navigationObject)
        {
            if (destinationParentElement == null)
            {
                throw new System.ArgumentNullException("destinationParentElement");
            }

            if (elementForNewNode == null)
            {
                throw new System.ArgumentNullException("elementForNewNode");
            }
            this.destinationParentElement = destinationParentElement;
            this.elementForNewNode = elementForNewNode;
        }

        /// <summary>
        /// Pre-order depth-first search; the node passed in is never compared itself, only its
        /// descendants. For example, with root children A (holding B) and C, a search for C checks
        /// A, then B, then C, and returns C; with no match it returns null.
        /// </summary>
        private BaseNode FindNodeInTreeModelByElement(BaseNode RootNode, ConfigurableElement element)
        {
            BaseNode foundNode = null;

            foreach (BaseNode node in RootNode.Children)
            {
                if (node.Data.ID == element.ID)
                {
                    foundNode = node;
                    return (foundNode);
                }
                else
                {
                    foundNode = FindNodeInTreeModelByElement(node, element);
                    if (foundNode != null)
                    {
                        return (foundNode);
                    }
                }

            }
            return foundNode;
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        protected override void Execute()
        {
            // The parent is resolved only on the first execution, so a redo puts the node under
            // the same parent even if the tree has changed since.
            if(cmdCreateNode == null)
            {
                BaseNode parentNode =
                    FindNodeInTreeModelByElement(TreeModel.Root, destinationParentElement);

                if (parentNode != null)
                {
                    cmdCreateNode = new CmdCreateNode(TreeModel, parentNode, elementForNewNode, false, NavigationObject);
                }
                else if (TreeModel.LostAndFoundFolderNode != null)
                {
                    // No node shows the destination parent element, so the new node goes into the
                    // lost-and-found folder.
                    cmdCreateNode = new CmdCreateNode(TreeModel, TreeModel.LostAndFoundFolderNode, elementForNewNode, false, NavigationObject);
                }
                else
                {
                    // Last fallback when the tree has no lost-and-found folder.
                    cmdCreateNode = new CmdCreateNode(TreeModel, TreeModel.Root, elementForNewNode, false, NavigationObject);
                }
            }
            cmdCreateNode.ExecuteCommand();

            // Registers the inner command so that a rollback of this command also reverses the
            // node creation.
            AddNewExecutedCommandForRollback(cmdCreateNode);
        }

        /// <summary>
        /// Unexecutes this instance.
        /// </summary>
        protected override void UnExecute()
        {
            // Depends on Execute having created cmdCreateNode.
            cmdCreateNode.UnExecuteCommand();
            AddNewUnExecutedCommandForRollback(cmdCreateNode);
        }

        /// <summary>
        /// Gets information about itself.
        /// </summary>
        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Builds a debug text from the ToString output of both elements.
            return " Create (" + "CmdCreateNodeUnderElement" + ") node for element " + this.elementForNewNode.ToString() + " under node " + this.destinationParentElement.ToString();
        }
    }
}
