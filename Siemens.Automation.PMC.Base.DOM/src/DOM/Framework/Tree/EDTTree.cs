using System;
using System.Linq;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using System.Reflection;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using log4net;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    /// <summary>
    /// Tree model of type EDT with a lost and found folder under its root.
    /// </summary>
    [Serializable]
    public class EDTTree : TreeModel
    {
        #region constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="rootNode">Root node of the tree.</param>
        public EDTTree(BaseNode rootNode)
            : base(rootNode)
        {
            // Fixes the tree type before the lost-and-found folder is added, so anything that
            // depends on the type applies to that folder.
            type = TreeTypeEnum.EDT;

            lostAndFoundFolderNode = new LostAndFoundFolderNode();
            // The root data is expected to be a ProjectBase; otherwise the folder gets a null
            // project reference.
            lostAndFoundFolderNode.Data.UpdateProjectRef((rootNode.Data as ProjectBase));
            // Every EDT tree starts with the lost-and-found folder directly under its root.
            Root.Add(lostAndFoundFolderNode);
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rootData">Root data of the tree.</param>
        public EDTTree(ConfigurableElement rootData)
            : this(new BaseNode(rootData))
        {
        }
        #endregion

        #region methods
        /// <summary>
        /// Check whether the node/entity is allowed to add this node.
        /// </summary>
        /// <param name="parent">The node where we want to add.</param>
        /// <param name="child">The node to check.</param>
        /// <returns>True or false</returns>
        public override bool IsAllowedAdd(BaseNode parent, BaseNode child)
        {
            // PLC entities are never allowed in this tree, and base-class rules are checked first.
            if(child.Data is PLC||
                 !base.IsAllowedAdd(parent, child))
            {
                return false;
            }
            // Only the exact Folder type is opened up: each child is checked recursively against
            // the same parent, so one forbidden descendant blocks the whole folder.
            if (child.Data.GetType() == typeof(Folder))
            {
                foreach (BaseNode iter in child.Children)
                {
                    if (!IsAllowedAdd(parent, iter))
                    {
                        return false;
                    }
                }

            }
            // Exact type checks, so subclasses of these four types are still allowed.
            if (child.Data.GetType() == typeof(Project)||
                  child.Data.GetType() == typeof(CapacityUnit)||
                  child.Data.GetType() == typeof(WorkUnit)||
                  child.Data.GetType() == typeof(Medium))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check whether the node/entity is allowed to move this node.
        /// </summary>
        /// <param name="entity">entity which we want to move.</param>
        /// <param name="source">The source node.</param>
        /// <param name="destination">The destination node.</param>
        /// <returns>True or false</returns>
        public override bool IsAllowedMove(BaseNode entity, BaseNode source, BaseNode destination)
        {
            if (!base.IsAllowedMove(entity, source, destination))
            {
                return false;
            }
            // A move must also pass the add rules at the destination, so moving cannot bring in
            // what adding would refuse.
            return IsAllowedAdd(destination, entity);
        }

        /// <summary>
        /// This method is added because there can be entities which have the corresponding node in mutiple trees. 
        /// Adds the commands that update this tree for the given command.
        /// </summary>
        /// <param name="command">The command to which the update commands are added.</param>
        /// <param name="destinationParentNode">The destination parent node.</param>
        internal override void CreateCommandToUpdateTreeModel(CmdTreeModel command, BaseNode destinationParentNode)
        {
            CreateCommandToUpdateTreeModel(this, command, destinationParentNode);
        }

        #endregion
        /// <summary>
        /// update EDT tree after project load from archive
        /// </summary>
        /// <param name="prj">The project.</param>
        public override void OnLoad(ProjectBase prj)
        {
            // Only the lost-and-found folder data is refreshed here; other nodes are not touched.
            if (lostAndFoundFolderNode != null)
            			{
                lostAndFoundFolderNode.Data.OnLoad(prj);
            			}
        }
        /// <summary>
        /// Mirrors a create or delete made in another tree into treeModel by adding follow-up
        /// commands to that command.
        /// </summary>
        internal static void CreateCommandToUpdateTreeModel(TreeModel treeModel, CmdTreeModel command, BaseNode destinationParentNode)
        {
            if(command is CmdCreateNode)
            {
               ConfigurableElement newNodeData= ((CmdCreateNode)command).NewNode.Data;
                // Only switching devices, measuring devices and plain MeasuringPoint objects are
                // mirrored; other new nodes add no update.
                if (newNodeData is SwitchingDevice ||
                     newNodeData is Common.Entities.MeasuringDevice ||
                     newNodeData.GetType() == typeof(MeasuringPoint))
                {
                    // The default parent is the lost-and-found folder, used when no matching
                    // device node can be found.
                    BaseNode dummyParent = treeModel.LostAndFoundFolderNode;
                    // Folders are skipped so that a measuring point inside folders still finds the
                    // device it belongs to.
                    BaseNode firstNonFodlerAnscestor = destinationParentNode.GetFirstAncestorNotOfType(typeof(Folder));
                    if (newNodeData.GetType() == typeof(MeasuringPoint))
                    {
                        if (firstNonFodlerAnscestor.Data is SwitchingDevice || firstNonFodlerAnscestor.Data is Common.Entities.MeasuringDevice)
                        {
                            // Places the measuring point under this tree's node for the same
                            // device, matched by data ID; if that lookup returns null, the parent
                            // is null.
                            dummyParent = treeModel.GetNodeWithDataID(firstNonFodlerAnscestor.Data.ID);
                        }
                    }
                    logger.Debug("Add a command to TreeModelUpdateCommand to create a node for entity " + newNodeData.ToString()+" to update the treemodel"+treeModel.ToString());
                    // The created node uses the same data instance, so both trees refer to one
                    // entity.
                    command.AddUpdateCommands(new CmdCreateNode(treeModel, dummyParent, newNodeData, false, null));
                    return;
                }
            }
            else if (command is CmdDeleteNode)
            {
                ConfigurableElement elementToBeDelted = ((CmdDeleteNode)command).NodeToBeDeleted.Data;

                // Looks up by data ID because the deleted node belongs to another tree; if this
                // tree has no such node, nothing is added.
                BaseNode correspondingNodeForElementToBeDeleted= treeModel.GetNodeWithDataID(elementToBeDelted.ID);
                if(correspondingNodeForElementToBeDeleted!=null)
                {
                    logger.Debug("Node " + correspondingNodeForElementToBeDeleted.ToString()+" will be deleted for entity "+elementToBeDelted.ToString()+" to update the treemodel"+treeModel.ToString()+". Children of the node will be moved under L&F folder.");
                    foreach (BaseNode childNode in correspondingNodeForElementToBeDeleted.Children)
                    {
                        logger.Debug("Add a command to TreeModelUpdateCommand to move ChildNode "+childNode.ToString()+" under L&F folder to update the treemodel" + treeModel.ToString());

                        // Children are first moved to the lost-and-found folder so they stay in
                        // the tree when their parent node is deleted.
                        CmdMoveNode moveCmd = CmdMoveNode.Create(treeModel, childNode.Parent, treeModel.LostAndFoundFolderNode, childNode, true, false, null);
                        command.AddUpdateCommands(moveCmd);
                    }
                    logger.Debug("Add a command to TreeModelUpdateCommand to delete the node "+correspondingNodeForElementToBeDeleted.ToString()+" for entity "+elementToBeDelted.ToString()+" to update the treemodel"+treeModel.ToString());
                    // Added after the moves, so by the time the delete runs the node has no
                    // children.
                    CmdDeleteNode deleteNodeCmd = new CmdDeleteNode(treeModel, correspondingNodeForElementToBeDeleted, correspondingNodeForElementToBeDeleted.Parent, false, null);
                    command.AddUpdateCommands(deleteNodeCmd);
                }
            }
        }

        /// <summary>
        /// Logger
        /// </summary>
        private static ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    }
}
