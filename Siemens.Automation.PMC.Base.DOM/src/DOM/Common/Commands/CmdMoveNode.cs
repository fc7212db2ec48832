/*
 * Implements moving a tree node as an undoable command. Each move pairs a delete of the node under
 * its old parent with a create, under the new parent, of a node that carries the same data object.
 * When subnodes are to be moved, the constructor also builds one nested move command per child, so
 * the whole subtree follows. The static Create overloads choose the command class from the node's
 * data type and the tree model type. The nested subclasses first change the tree, then, on their
 * first run only, decide which commands remove the data from its old domain owner and add it to
 * the new one. They keep those commands in fields, replay them on redo, and undo everything in
 * reverse order, recording each step with the inherited rollback helpers.
 */
using System;
using System.Collections.Generic;
using log4net;
using System.Reflection;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    /// <summary>
    /// Base move command and factory for all move variants. The subclasses below are nested inside
    /// it, so besides inheriting from it they can read and even replace its private fields, such as
    /// cmdDeleteNode, cmdCreateNode, cmdMoveSubNodes, cmdMoveSiblingNodes and projectBase.
    /// </summary>
    public class CmdMoveNode : CmdTreeModel
    {
        #region Fields

        /// <summary>
        /// Removes nodeToBeMoved from sourceParentNode. It is built once in the constructor and the
        /// same instance runs on every execute and is reversed on every undo, so the old node is
        /// restored under its original parent when the move is undone.
        /// </summary>
        private CmdDeleteNode cmdDeleteNode;

        /// <summary>
        /// Creates, under destinationParentNode, a node holding nodeToBeMoved.Data.
        /// CmdMoveCCFormulaMPNode and CmdMoveMPBaseLinkNode replace this field during their first
        /// execution when the node must land under a medium link node instead of the destination
        /// itself.
        /// </summary>
        private CmdCreateNode cmdCreateNode;

        /// <summary>
        /// The parent the node is taken from. It is handed to cmdDeleteNode, used as the source
        /// parent for child moves only indirectly (children use nodeToBeMoved as their source
        /// parent), and is the first node named by ToString.
        /// </summary>
        private BaseNode sourceParentNode;

        /// <summary>
        /// The node the move targets. The subclasses walk up from it with the ancestor lookups to
        /// find the domain owner, such as a Device, PLC, Costcenter, SupplierAgreement, MediumLink,
        /// Unit or Medium, that the moved data must be attached to.
        /// </summary>
        private BaseNode destinationParentNode;

        /// <summary>
        /// When true the constructor builds a nested move for every child, and the same value is
        /// passed down to those children, so it governs the whole subtree. When false no child
        /// commands are built at all.
        /// </summary>
        protected bool moveSubNodes;

        /// <summary>
        /// The node being moved, as passed to the constructor. Its Data must be non-null and have a
        /// Project, which the constructor enforces before storing anything.
        /// </summary>
        private BaseNode nodeToBeMoved;

        /// <summary>
        /// Project of the moved data, captured in the constructor from nodeToBeMoved.Data.Project.
        /// The tariff commands and the medium-link creation in the subclasses are built with it.
        /// </summary>
        private ProjectBase projectBase;

        /// <summary>
        /// Child moves built in the constructor. Each targets the node produced by cmdCreateNode as
        /// its destination parent, which is why they run after that command in Execute and are
        /// undone before it in UnExecute.
        /// </summary>
        private IList<CmdMoveNode> cmdMoveSubNodes = new List<CmdMoveNode>();

        /// <summary>
        /// Filled only by the first Create overload when a Folder is moved between the hardware
        /// tree and the EDT tree. The first non-folder child becomes the returned command and every
        /// later one is stored here, so a single command executes and undoes all of them.
        /// </summary>
        private IList<CmdMoveNode> cmdMoveSiblingNodes = new List<CmdMoveNode>();

        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// One ResourceText instance shared by every plain CmdMoveNode. Each nested subclass
        /// declares its own static field with the same name, which hides this one inside that
        /// subclass.
        /// </summary>
        private static ResourceText typeName = new ResourceText("CmdMoveNodeTypeName");

        /// <summary>
        /// Shared by all nested subclasses. It stays false until a first Execute has decided which
        /// owner-level commands are needed. Later runs, such as a redo after an undo, skip that
        /// analysis and replay the stored commands, so redo follows the decisions made the first
        /// time rather than looking at the tree again.
        /// </summary>
        protected bool isFirstExecutionCompleted;

        #endregion

        #region Public Factory Methods

        /// <summary>
        /// Create a move node command
        /// </summary>
        /// <param name="srcTreeModelType">Source Tree model type from which the source node is being moved</param>
        /// <param name="srcNode">Node which is being moved</param>
        /// <param name="srcProjectGuid">Guid of the project in which the node is being moved</param>
        /// <param name="dstTreeModel">Destination Tree model in which node is being moved</param>
        /// <param name="dstParentNode">Parent under which source node is being moved</param>
        /// <param name="executeCommandForSubNodes">Whether to execute the move command for its child nodes of the source node</param>
        /// <param name="isMasterCommand">Whether its a master command</param>
        /// <param name="navigationObject">Object for navigation</param>
        /// <returns>Move Node command</returns>
        public static CmdMoveNode Create(TreeTypeEnum srcTreeModelType, BaseNode srcNode, Guid srcProjectGuid, TreeModel dstTreeModel, BaseNode dstParentNode, bool executeCommandForSubNodes, bool isMasterCommand, object navigationObject)        
        {
            // Check parameters
            if (srcNode == null)
            {
                throw new ArgumentNullException("srcNode");
            }

            if (dstTreeModel == null)
            {
                throw new ArgumentNullException("dstTreeModel");
            }

            if (dstParentNode == null)
            {
                throw new ArgumentNullException("dstParentNode");
            }

            // The source side is identified by the srcProjectGuid argument, compared with the Guid
            // of the destination parent's project. A null Data on srcNode or dstParentNode fails
            // on these reads with a NullReferenceException rather than one of the
            // ArgumentNullExceptions above.
            ProjectBase srcProject = srcNode.Data.Project;
            ProjectBase dstProject = dstParentNode.Data.Project;

            //Same Project
            if (srcProjectGuid == dstProject.Guid && srcTreeModelType == dstTreeModel.Type)
            {
                // Same project and same tree type: the pairs of data type and tree type are tested
                // in this order, and the first that fits picks the subclass. For example, a Tariff
                // node moved inside a TariffTree yields CmdMoveTariffNode with srcNode.Parent as
                // the old parent. A data type with no pair here drops through to the plain
                // CmdMoveNode at the end of the method.
                if (srcNode.Data is MeasuringPoint && dstTreeModel is HardwareTree)
                {
                    return new CmdMoveMPNode(dstTreeModel, srcNode.Parent, dstParentNode, srcNode, executeCommandForSubNodes, isMasterCommand, navigationObject);
                }
                else if (srcNode.Data is MeasuringDevice && dstTreeModel is HardwareTree)
                {                    
                    return new CmdMoveMeasuringDeviceNode(dstTreeModel, srcNode.Parent, dstParentNode, srcNode, executeCommandForSubNodes, isMasterCommand, navigationObject);
                }
                else if (srcNode.Data is SwitchingDevice && dstTreeModel is HardwareTree)
                {
                    return new CmdMoveSwitchingDeviceNode(dstTreeModel, srcNode.Parent, dstParentNode, srcNode, executeCommandForSubNodes, isMasterCommand, navigationObject);
                }
                else if (srcNode.Data is DeviceModule && dstTreeModel is HardwareTree)
                {
                    return new CmdMoveDeviceModuleNode(dstTreeModel, srcNode.Parent, dstParentNode, srcNode, executeCommandForSubNodes, isMasterCommand, navigationObject);
                }
                else if (srcNode.Data is Unit && dstTreeModel is MediumTree)
                {
                    return new CmdMoveUnitNode(dstTreeModel, srcNode.Parent, dstParentNode, srcNode, executeCommandForSubNodes, isMasterCommand, navigationObject);
                }
                else if (srcNode.Data is Tariff && dstTreeModel is TariffTree)
                {
                    return new CmdMoveTariffNode(dstTreeModel, srcNode.Parent, dstParentNode, srcNode, executeCommandForSubNodes, isMasterCommand, navigationObject);
                }
                else if (srcNode.Data is Costcenter && dstTreeModel is CostcenterTree)
                {
                    return new CmdMoveCostCenterNode(dstTreeModel, srcNode.Parent, dstParentNode, srcNode, executeCommandForSubNodes, isMasterCommand, navigationObject);
                }
                else if (srcNode.Data is MeasuringPointBaseLink && dstTreeModel is CostcenterTree)
                {
                    return new CmdMoveMPBaseLinkNode(dstTreeModel, srcNode.Parent, dstParentNode, srcNode, executeCommandForSubNodes, isMasterCommand, navigationObject);
                }
                else if (srcNode.Data is CostCenterFormulaMeasuringPoint && dstTreeModel is CostcenterTree)
                {
                    return new CmdMoveCCFormulaMPNode(dstTreeModel, srcNode.Parent, dstParentNode, srcNode, executeCommandForSubNodes, isMasterCommand, navigationObject);
                }
                else if (srcNode.Data is SupplyAgreementLink && dstTreeModel is CostcenterTree)
                {
                    return new CmdMoveSupplyAgreementLinkNode(dstTreeModel, srcNode.Parent, dstParentNode, srcNode, executeCommandForSubNodes, isMasterCommand, navigationObject);
                }
            }
            //Same Project, different tree type
            else if (srcProjectGuid == dstProject.Guid)
            {
                //Move between EDT and HardwareTree or viceversa
                if ((srcTreeModelType == TreeTypeEnum.HW && dstTreeModel is EDTTree) || (srcTreeModelType == TreeTypeEnum.EDT && dstTreeModel is HardwareTree))
                {
                    // Hardware tree to EDT tree or back: the dragged node belongs to the source
                    // tree, so the code finds the node holding the same data ID in the destination
                    // tree and moves that node, inside the destination tree, under dstParentNode.
                    BaseNode dstNode = null;
                    CmdMoveNode moveNode = null;

                    // A dragged Folder is not moved itself; only its direct non-folder children
                    // are. Nested folders among the children are skipped, not descended into. Each
                    // child's command is built with true for subnodes, whatever
                    // executeCommandForSubNodes was.
                    if (srcNode.Data is Folder)
                    {
                        foreach (BaseNode srcChildFolderNode in srcNode.Children)
                        {
                            if (!(srcChildFolderNode.Data is Folder))
                            {
                                dstNode = dstTreeModel.GetNodeWithDataID(srcChildFolderNode.Data.ID);
                                if (moveNode == null)
                                {
                                    // The recursive call passes the destination tree's type and
                                    // the found node's project Guid, so it normally lands in the
                                    // same-project, same-tree branch and gets the type-specific
                                    // subclass. Example: children [Folder, MP a, MP b] give
                                    // moveNode for a, with b's command in a's sibling list. A
                                    // folder holding only folders leaves moveNode null, and null
                                    // is returned.
                                    moveNode = Create(dstTreeModel.Type, dstNode, dstNode.Data.Project.Guid, dstTreeModel, dstParentNode, true, isMasterCommand, navigationObject);
                                }
                                else
                                {
                                    // Later children ride along as siblings of the first child's
                                    // command. In the base Execute they run after that command's
                                    // own move and children, and UnExecute undoes them first.
                                    moveNode.cmdMoveSiblingNodes.Add(Create(dstTreeModel.Type, dstNode, dstNode.Data.Project.Guid, dstTreeModel, dstParentNode, true, isMasterCommand, navigationObject));
                                }
                            }
                        }
                    }
                    else
                    {
                        // A single non-folder node: its counterpart in the destination tree, found
                        // by data ID, is moved from its current parent there. The second Create
                        // overload picks the subclass and keeps the caller's subnode flag.
                        dstNode = dstTreeModel.GetNodeWithDataID(srcNode.Data.ID);
                        moveNode = Create(dstTreeModel, dstNode.Parent, dstParentNode, dstNode, executeCommandForSubNodes, isMasterCommand, navigationObject);
                    }
                    return moveNode;
                }
            }

            // Fallback for every other case: a different project, tree-type pairs other than
            // hardware and EDT, or same-tree data with no specialised command. The plain
            // CmdMoveNode runs only the delete, the create and the child and sibling moves, with
            // srcNode.Parent as the old parent.
            return new CmdMoveNode(dstTreeModel, srcNode.Parent, dstParentNode, srcNode, executeCommandForSubNodes, isMasterCommand, navigationObject);
        }

        /// <summary>
        /// Create a move node command
        /// </summary>
        /// <param name="treeModel">Tree model in which the node is being moved</param>
        /// <param name="sourceParentNode">Parent of node which is being moved</param>
        /// <param name="destinationParentNode">Parent under which node is being moved</param>
        /// <param name="nodeToBeMoved">Node which is being moved</param>
        /// <param name="moveSubNodes">Whether to move the child nodes of the node being moved</param>
        /// <param name="isMasterCommand">Whether its a master command</param>
        /// <param name="navigationObject">Object for navigation</param>
        /// <returns>Move Node command</returns>
        public static CmdMoveNode Create(TreeModel treeModel, BaseNode sourceParentNode, BaseNode destinationParentNode, BaseNode nodeToBeMoved, bool moveSubNodes, bool isMasterCommand, object navigationObject)
        {
            // Unlike the first overload, this one takes the source parent explicitly and makes no
            // project or tree-type comparison. The constructor uses it for every child node, and
            // the folder path of the first overload uses it for a single node.
            if (sourceParentNode == null)
            {
                throw new ArgumentNullException("sourceParentNode");
            }

            if (destinationParentNode == null)
            {
                throw new ArgumentNullException("destinationParentNode");
            }

            if (nodeToBeMoved == null)
            {
                throw new ArgumentNullException("nodeToBeMoved");
            }

            if (nodeToBeMoved.Data == null)
            {
                throw new ArgumentNullException("nodeToBeMoved.Data");
            }

            // Same table of data type and tree type as the first overload, tested in the same
            // order, so a node gets the same command class whichever overload builds it.
            if (nodeToBeMoved.Data is MeasuringPoint && treeModel is HardwareTree)
            {
                return new CmdMoveMPNode(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject);
            }
            else if (nodeToBeMoved.Data is MeasuringDevice && treeModel is HardwareTree)
            {
                return new CmdMoveMeasuringDeviceNode(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject);
            }
            else if (nodeToBeMoved.Data is SwitchingDevice && treeModel is HardwareTree) 
            {
                return new CmdMoveSwitchingDeviceNode(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject);
            }
            else if (nodeToBeMoved.Data is DeviceModule && treeModel is HardwareTree)
            {
                return new CmdMoveDeviceModuleNode(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject);
            }
            else if (nodeToBeMoved.Data is Unit && treeModel is MediumTree)
            {
                return new CmdMoveUnitNode(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject);
            }
            else if (nodeToBeMoved.Data is Tariff && treeModel is TariffTree)
            {
                return new CmdMoveTariffNode(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject);
            }
            else if (nodeToBeMoved.Data is Costcenter && treeModel is CostcenterTree)
            {
                return new CmdMoveCostCenterNode(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject);
            }
            else if (nodeToBeMoved.Data is MeasuringPointBaseLink && treeModel is CostcenterTree)
            {
                return new CmdMoveMPBaseLinkNode(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject);
            }
            else if (nodeToBeMoved.Data is CostCenterFormulaMeasuringPoint && treeModel is CostcenterTree)
            {
                return new CmdMoveCCFormulaMPNode(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject);
            }
            else if (nodeToBeMoved.Data is SupplyAgreementLink && treeModel is CostcenterTree)
            {
                return new CmdMoveSupplyAgreementLinkNode(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject);
            }

            // Any other combination, including a known data type in a tree type it is not paired
            // with (for example a Tariff node inside a HardwareTree), gets the plain tree-only
            // move.
            CmdMoveNode cmdMoveNode =  new CmdMoveNode(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject);
            
            return cmdMoveNode;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of the CmdMoveNode command
        /// </summary>
        /// <param name="treeModel">Tree model in which the node is being moved</param>
        /// <param name="sourceParentNode">Parent of node which is being moved</param>
        /// <param name="destinationParentNode">Parent under which node is being moved</param>
        /// <param name="nodeToBeMoved">Node which is being moved</param>
        /// <param name="moveSubNodes">Whether to move the child nodes of the node being moved</param>
        /// <param name="isMasterCommand">Whether its a master command</param>
        /// <param name="navigationObject">Object for navigation</param>
        protected CmdMoveNode(TreeModel treeModel, BaseNode sourceParentNode, BaseNode destinationParentNode, BaseNode nodeToBeMoved, bool moveSubNodes, bool isMasterCommand, object navigationObject)
            : base(treeModel, isMasterCommand, navigationObject)
        {
            // These checks run on every path, including subclasses constructed directly without
            // Create. The Project check exists only here, and projectBase below depends on it.
            if (sourceParentNode == null)
            {
                throw new ArgumentNullException("sourceParentNode");
            }

            if (destinationParentNode == null)
            {
                throw new ArgumentNullException("destinationParentNode");
            }

            if (nodeToBeMoved == null)
            {
                throw new ArgumentNullException("nodeToBeMoved");
            }

            if (nodeToBeMoved.Data == null)
            {
                throw new ArgumentNullException("nodeToBeMoved.Data");
            }

            if (nodeToBeMoved.Data.Project == null)
            {
                throw new ArgumentNullException("nodeToBeMoved.Data.Project");
            }

            this.sourceParentNode = sourceParentNode;
            this.destinationParentNode = destinationParentNode;
            this.moveSubNodes = moveSubNodes;
            this.nodeToBeMoved = nodeToBeMoved;
            // projectBase is taken from the moved data, not from either parent node, so the
            // destination parent's project plays no part inside the command.
            this.projectBase = nodeToBeMoved.Data.Project;

            // The delete and create commands are only built here, not executed. Execute runs them,
            // and the same instances are re-executed on redo and reversed on undo.
            this.cmdDeleteNode = new CmdDeleteNode(treeModel, nodeToBeMoved, sourceParentNode, false, navigationObject);
            // The create command is given the very data object held by the node being deleted, so
            // the new node and the old node share nodeToBeMoved.Data.
            this.cmdCreateNode = new CmdCreateNode(treeModel, destinationParentNode, nodeToBeMoved.Data, false, navigationObject);

            // Children are read at construction time, so the set of child moves is fixed by the
            // children present when the command is built, not when it executes.
            if (nodeToBeMoved.Children.Count > 0)
            {
                if (moveSubNodes)
                {
                    foreach (BaseNode childNode in nodeToBeMoved.Children)
                    {
                        // Each child's destination is cmdCreateNode.NewNode, read before the
                        // create command has executed, and Create calls back into this
                        // constructor, so the whole subtree gets its commands now. Example: a node
                        // with children c1 and c2, where c1 has child g, stores two entries here,
                        // and c1's own command stores one entry for g.
                        cmdMoveSubNodes.Add(CmdMoveNode.Create(treeModel, nodeToBeMoved, this.cmdCreateNode.NewNode, childNode, moveSubNodes, isMasterCommand, navigationObject));
                    }
                }
            }
        }
        #endregion

        #region Public Methods and Properties

        /// <summary>
        /// Gets node which is being moved
        /// </summary>
        public BaseNode NodeToBeMoved
        {
            get
            {
                return nodeToBeMoved;
            }
        }

        /// <summary>
        /// Gets type name of the command
        /// </summary>
        public override ResourceText TypeName
        {
            // Returns the shared static ResourceText; each nested subclass overrides this property
            // to return its own.
            get { return typeName; }
        }

        /// <summary>
        /// Executes the move node command
        /// </summary>
        protected override void Execute()
        {
            // The order matters: the node is removed from its old parent, its replacement is
            // created under the new parent, and only then are children moved under that
            // replacement. Each step is recorded with AddNewExecutedCommandForRollback right after
            // it runs.
            this.cmdDeleteNode.ExecuteCommand();
            this.AddNewExecutedCommandForRollback(cmdDeleteNode);

            this.cmdCreateNode.ExecuteCommand();
            this.AddNewExecutedCommandForRollback(cmdCreateNode);

            // Children run after cmdCreateNode because their destination parent is the node that
            // command creates.
            foreach (CmdMoveNode cmdMoveSubNode in cmdMoveSubNodes)
            {
                cmdMoveSubNode.ExecuteCommand();
                this.AddNewExecutedCommandForRollback(cmdMoveSubNode);
            }
            // Sibling commands exist only for folder moves between the hardware and EDT trees; for
            // every other command this list is empty and the loop does nothing.
            foreach (CmdMoveNode cmdMoveSiblingNode in cmdMoveSiblingNodes)
            {
                cmdMoveSiblingNode.ExecuteCommand();
                this.AddNewExecutedCommandForRollback(cmdMoveSiblingNode);
            }
        }

        /// <summary>
        /// Unexecutes the move node command
        /// </summary>
        protected override void UnExecute()
        {
            // Exact reverse of Execute: siblings, then children, then the created node is removed,
            // and last the original node is restored under its old parent. Children are undone
            // while the new parent node still exists.
            foreach (CmdMoveNode cmdMoveSiblingNode in cmdMoveSiblingNodes)
            {
                cmdMoveSiblingNode.UnExecuteCommand();
                this.AddNewUnExecutedCommandForRollback(cmdMoveSiblingNode);
            }

            foreach (CmdMoveNode cmdMoveSubNode in cmdMoveSubNodes)
            {
                cmdMoveSubNode.UnExecuteCommand();
                this.AddNewUnExecutedCommandForRollback(cmdMoveSubNode);
            }

            // The created node is removed before the original is restored, so both never exist at
            // once after the undo.
            cmdCreateNode.UnExecuteCommand();
            this.AddNewUnExecutedCommandForRollback(cmdCreateNode);

            this.cmdDeleteNode.UnExecuteCommand();
            this.AddNewUnExecutedCommandForRollback(cmdDeleteNode);
        }

        /// <summary>
        /// Converts data into string
        /// </summary>
        /// <returns>Strings to represent this class</returns>
        public override string ToString()
        {
            // The text names the source parent and the destination parent nodes, not the moved
            // node itself.
            return "'Move node " + sourceParentNode.ToString() + " under node " + destinationParentNode.ToString();
        }

        #endregion

        /// <summary>
        /// CmdMoveSupplyAgreementLinkNode Class
        /// </summary>
        public class CmdMoveSupplyAgreementLinkNode : CmdMoveNode
        {
            #region Fields

            /// <summary>
            /// Owner-level commands for a supply agreement link. At most one of the two remove
            /// commands and one of the two add commands is ever set, since each is chosen in an
            /// if/else chain on the first execution. All four stay null when the old and new owner
            /// are the same object.
            /// </summary>
            protected CmdAddSupplyAgreementLinkToCC cmdAddSupplyAgreementLinkToCC;

            protected CmdAddSupplyAgreementLinkToMediumLink cmdAddSupplyAgreementLinkToMediumLink;

            private CmdRemoveSupplyAgreementLinkFromMediumLink cmdRemoveSupplyAgreementLinkFromMediumLink;

            private CmdRemoveSupplyAgreementLinkFromCC cmdRemoveSupplyAgreementLinkFromCC;

            /// <summary>
            /// The moved data cast to SupplyAgreementLink, or null if the node holds another type.
            /// Create builds this class only for SupplyAgreementLink data in a CostcenterTree.
            /// </summary>
            private SupplyAgreementLink saLinkToBeMoved;

            private static ResourceText typeName = new ResourceText("CmdMoveSupplyAgreementLinkNode");

            #endregion

            #region Constructor

            /// <summary>
            /// Constructor of command to move SALink
            /// </summary>
            /// <param name="treeModel">Tree model in which command is being executed</param>
            /// <param name="sourceParentNode">Source Parent Node from which node is being moved</param>
            /// <param name="destinationParentNode">Move Destination Parent Node of the SALink</param>
            /// <param name="nodeToBeMoved">SALink which is being moved to new destination node</param>
            /// <param name="moveSubNodes">Whether to move its sub nodes or not</param>
            /// <param name="isMasterCommand">Whether its a master command</param>
            /// <param name="navigationObject">Object for navigation</param>
            public CmdMoveSupplyAgreementLinkNode(TreeModel treeModel, BaseNode sourceParentNode, BaseNode destinationParentNode, BaseNode nodeToBeMoved, bool moveSubNodes, bool isMasterCommand, object navigationObject)
                : base(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject)
            {
                // Check parameters
                if (sourceParentNode == null)
                {
                    // These checks repeat ones the base constructor has already made, since
                    // base(...) runs first. A null here would already have thrown there.
                    throw new ArgumentNullException("sourceParentNode");
                }

                if (destinationParentNode == null)
                {
                    throw new ArgumentNullException("destinationParentNode");
                }

                if (nodeToBeMoved == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved");
                }

                if (nodeToBeMoved.Data == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved.Data");
                }

                // Only the data object is kept; the tree nodes are already stored by the base
                // constructor.
                this.saLinkToBeMoved = nodeToBeMoved.Data as SupplyAgreementLink;
            }

            #endregion

            #region Public methods and Properties

            /// <summary>
            /// Gets Type Name of the command
            /// </summary>
            public override ResourceText TypeName
            {
                get { return typeName; }
            }

            /// <summary>
            /// Executes the command
            /// </summary>
            protected override void Execute()
            {
                // The tree move runs first through the base class. The owner change below is
                // applied on top of it, and UnExecute reverses that order.
                base.Execute();

                // The owner analysis happens only on the first run; on redo the commands chosen
                // then are replayed as they are.
                if (!isFirstExecutionCompleted)
                {
                    // The old owner comes from the link's own Parent in the data model, not from
                    // the tree node, and is null if that parent is not an
                    // ISupplyAgreementLinksOwner.
                    ISupplyAgreementLinksOwner srcParentDataObject = saLinkToBeMoved.Parent as ISupplyAgreementLinksOwner;

                    // The new owner is looked up with GetFirstAncestorNotOfType on Folder, so
                    // Folder nodes are passed over when searching for it. If the node found holds
                    // data that is not an ISupplyAgreementLinksOwner, or no node is found, the new
                    // owner is null.
                    BaseNode destFolderNode = destinationParentNode.GetFirstAncestorNotOfType(typeof(Folder));
                    ISupplyAgreementLinksOwner destParenDataObject = destFolderNode != null ? destFolderNode.Data as ISupplyAgreementLinksOwner : null;

                    // Reference comparison: moving between two places under the same owner, or
                    // between two places that both have no owner (both null), builds no owner
                    // commands, leaving only the tree move.
                    if (!object.ReferenceEquals(srcParentDataObject, destParenDataObject))
                    {
                        if (srcParentDataObject != null)
                        {
                            // A Costcenter owner is tested before MediumLink. An owner of any
                            // other ISupplyAgreementLinksOwner type gets no remove command.
                            if (srcParentDataObject is Costcenter)
                            {
                                this.cmdRemoveSupplyAgreementLinkFromCC = new CmdRemoveSupplyAgreementLinkFromCC(srcParentDataObject as Costcenter, saLinkToBeMoved, NavigationObject);
                            }
                            else if (srcParentDataObject is MediumLink)
                            {
                                this.cmdRemoveSupplyAgreementLinkFromMediumLink = new CmdRemoveSupplyAgreementLinkFromMediumLink(srcParentDataObject as MediumLink, saLinkToBeMoved, NavigationObject);
                            }
                        }

                        // The add command is built only when a new owner was found. An owner of
                        // another type gets no add command, just as with the removal.
                        if (destParenDataObject != null)
                        {
                            // The kind of add is chosen from the destination owner node's own type
                            // or ancestry, ignoring Folder, not from destParenDataObject's type.
                            // The owner is then cast with as, so the add command receives null if
                            // the owner is not actually of the chosen type.
                            if (destFolderNode.IsOfTypeOrHasAncestorOfTypeIgnoreType(typeof(Costcenter), typeof(Folder)))
                            {
                                this.cmdAddSupplyAgreementLinkToCC = new CmdAddSupplyAgreementLinkToCC(destParenDataObject as Costcenter, saLinkToBeMoved, NavigationObject);
                            }
                            else if (destFolderNode.IsOfTypeOrHasAncestorOfTypeIgnoreType(typeof(MediumLink), typeof(Folder)))
                            {
                                this.cmdAddSupplyAgreementLinkToMediumLink = new CmdAddSupplyAgreementLinkToMediumLink(destParenDataObject as MediumLink, saLinkToBeMoved, NavigationObject);
                            }
                        }
                    }

                    // The flag is set only after all commands are built. An exception above leaves
                    // it false, and the analysis runs again on the next attempt.
                    isFirstExecutionCompleted = true;
                }

                // Removal from the old owner runs before adding to the new one. Each executed
                // command is recorded for rollback.
                if (this.cmdRemoveSupplyAgreementLinkFromCC != null)
                {
                    this.cmdRemoveSupplyAgreementLinkFromCC.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdRemoveSupplyAgreementLinkFromCC);
                }
                else if (this.cmdRemoveSupplyAgreementLinkFromMediumLink != null)
                {
                    this.cmdRemoveSupplyAgreementLinkFromMediumLink.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdRemoveSupplyAgreementLinkFromMediumLink);
                }

                // At most one add runs. The CC variant wins if both were somehow set, matching the
                // else-if in UnExecute.
                if (this.cmdAddSupplyAgreementLinkToCC != null)
                {
                    this.cmdAddSupplyAgreementLinkToCC.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdAddSupplyAgreementLinkToCC);
                }
                else if (this.cmdAddSupplyAgreementLinkToMediumLink != null)
                {
                    this.cmdAddSupplyAgreementLinkToMediumLink.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdAddSupplyAgreementLinkToMediumLink);
                }
            }

            /// <summary>
            /// UnExecutes the command
            /// </summary>
            protected override void UnExecute()
            {
                // The add is undone before the removal, and both before base.UnExecute restores
                // the tree. This mirrors Execute, which moves the tree first and changes owners
                // after.
                if (this.cmdAddSupplyAgreementLinkToCC != null)
                {
                    this.cmdAddSupplyAgreementLinkToCC.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdAddSupplyAgreementLinkToCC);
                }
                else if (this.cmdAddSupplyAgreementLinkToMediumLink != null)
                {
                    this.cmdAddSupplyAgreementLinkToMediumLink.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdAddSupplyAgreementLinkToMediumLink);
                }

                if (this.cmdRemoveSupplyAgreementLinkFromCC != null)
                {
                    this.cmdRemoveSupplyAgreementLinkFromCC.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdRemoveSupplyAgreementLinkFromCC);
                }
                else if (this.cmdRemoveSupplyAgreementLinkFromMediumLink != null)
                {
                    this.cmdRemoveSupplyAgreementLinkFromMediumLink.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdRemoveSupplyAgreementLinkFromMediumLink);
                }

                // The tree part is undone last because it was done first.
                base.UnExecute();
            }

            /// <summary>
            /// Converts data into string
            /// </summary>
            /// <returns>Strings to represent this class</returns>
            public override string ToString()
            {
                // As in the base class, the text names the two parent nodes, not the link itself.
                return "'Move SupplyAgreementLink " + sourceParentNode.ToString() + " under node " + destinationParentNode.ToString();
            }

            #endregion
        }

        /// <summary>
        /// Move command for CostCenter formula measuring point
        /// </summary>
        public class CmdMoveCCFormulaMPNode : CmdMoveNode
        {
            #region Fields

            /// <summary>
            /// Set during PreExecution when the formula measuring point must join a different
            /// medium link. The target is either an existing link or one created by
            /// cmdCreateMediumLinkAndCreateNode.
            /// </summary>
            private CmdAddCCFormulaMPToMediumLink cmdAddCCFormulaMPToMediumLink;

            /// <summary>
            /// Detaches the formula measuring point from its current MediumLink. It is built and
            /// first executed inside PreExecution, and re-executed from Execute on later runs.
            /// </summary>
            private CmdRemoveCCFormulaMPFromMediumLink cmdRemoveCCFormulaMPFromMediumLink;

            /// <summary>
            /// Set only when the destination cost center has no medium link of the measuring
            /// point's medium type. It creates that link and its tree node, and the node it
            /// produces becomes the parent of the moved node.
            /// </summary>
            private CmdCreateElementLinkAndCreateNode cmdCreateMediumLinkAndCreateNode;

            /// <summary>
            /// The moved data as CostCenterFormulaMeasuringPoint; its Parent and Medium drive every
            /// decision in PreExecution.
            /// </summary>
            private CostCenterFormulaMeasuringPoint ccFormulaMPToBeMoved;

            private static ResourceText typeName = new ResourceText("CmdMoveCCFormulaMPNode");

            #endregion

            #region Constructor

            /// <summary>
            /// Constructor of command to move CCFormulaMP
            /// </summary>
            /// <param name="treeModel">Tree model in which command is being executed</param>
            /// <param name="sourceParentNode">Source Parent Node from which node is being moved</param>
            /// <param name="destinationParentNode">Move Destination Parent Node of the CCFormulaMP</param>
            /// <param name="nodeToBeMoved">CCFormulaMP which is being moved to new destination node</param>
            /// <param name="moveSubNodes">Whether to move its sub nodes or not</param>
            /// <param name="isMasterCommand">Whether its a master command</param>
            /// <param name="navigationObject">Object for navigation</param>
            public CmdMoveCCFormulaMPNode(TreeModel treeModel, BaseNode sourceParentNode, BaseNode destinationParentNode, BaseNode nodeToBeMoved, bool moveSubNodes, bool isMasterCommand, object navigationObject)
                : base(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject)
            {
                // Check parameters
                if (sourceParentNode == null)
                {
                    throw new ArgumentNullException("sourceParentNode");
                }

                if (destinationParentNode == null)
                {
                    throw new ArgumentNullException("destinationParentNode");
                }

                if (nodeToBeMoved == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved");
                }

                if (nodeToBeMoved.Data == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved.Data");
                }

                // Only the typed data is kept; the base constructor has stored the nodes and built
                // the default delete and create commands.
                this.ccFormulaMPToBeMoved = nodeToBeMoved.Data as CostCenterFormulaMeasuringPoint;
            }

            #endregion

            #region Public methods and Properties

            /// <summary>
            /// Gets Type Name of the command
            /// </summary>
            public override ResourceText TypeName
            {
                get { return typeName; }
            }

            /// <summary>
            /// Executes the command
            /// </summary>
            private void PreExecution()
            {
                // Runs once, from the first Execute, after the old node has been deleted and
                // before anything is created. It determines the old and new MediumLink, executes
                // the removal at once, and prepares the add and, where needed, a medium-link
                // creation and a replacement cmdCreateNode for Execute to run.
                MediumLink srcParentDataObject = this.ccFormulaMPToBeMoved.Parent as MediumLink;

                BaseNode destMediumLinkNode = destinationParentNode.GetFirstAncestorOfType(typeof(MediumLink));
                // A MediumLink ancestor counts as the new owner only when its medium type equals
                // the measuring point's medium type. Otherwise destMediumLink is null and the cost
                // center search below takes over. Example: a point of medium type A dropped under
                // a link of medium type B ignores that link.
                MediumLink destMediumLink = destMediumLinkNode != null && ccFormulaMPToBeMoved.Medium.Type == (destMediumLinkNode.Data as MediumLink).Medium.Type ? destMediumLinkNode.Data as MediumLink : null;

                // Same owner: nothing is removed or added, and cmdCreateNode stays as built in the
                // constructor, so the node is recreated under destinationParentNode. Because
                // srcParentDataObject must be non-null, a point with no MediumLink parent never
                // takes this early return, even when destMediumLink is null too.
                if (srcParentDataObject != null && object.ReferenceEquals(srcParentDataObject, destMediumLink))
                {
                    return;
                }

                if (srcParentDataObject != null)
                {
                    this.cmdRemoveCCFormulaMPFromMediumLink = new CmdRemoveCCFormulaMPFromMediumLink(srcParentDataObject, this.ccFormulaMPToBeMoved, NavigationObject);
                }

                // Unlike most other subclasses, the removal runs here inside PreExecution. On
                // redo, Execute runs it through its else branch instead.
                if (this.cmdRemoveCCFormulaMPFromMediumLink != null)
                {
                    this.cmdRemoveCCFormulaMPFromMediumLink.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdRemoveCCFormulaMPFromMediumLink);
                }

                // A matching medium link lies above the destination: the measuring point is added
                // to it, and the node is created under destinationParentNode by the constructor's
                // create command.
                if (destMediumLink != null)
                {
                    this.cmdAddCCFormulaMPToMediumLink = new CmdAddCCFormulaMPToMediumLink(destMediumLink, this.ccFormulaMPToBeMoved, NavigationObject);                    
                }
                else
                {
                    // No suitable medium link above the destination: the nearest Costcenter
                    // ancestor must exist, or ArgumentOutOfRangeException is thrown. By then the
                    // old node has been deleted and any removal executed, both already recorded
                    // for rollback.
                    BaseNode destCCNode = destinationParentNode.GetFirstAncestorOfType(typeof(Costcenter));
                    if (destCCNode == null)
                    {
                        throw new ArgumentOutOfRangeException("CCFormulaMP must have a CostCenter or MediumLink as parent.");
                    }

                    BaseNode destMLNode = null;
                    // The first of the cost center's MediumLinks with the same medium type wins.
                    // Its tree node is looked up by data ID in this command's tree model.
                    foreach (MediumLink medLink in (destCCNode.Data as Costcenter).MediumLinks)
                    {
                        if (medLink.Medium.Type == ccFormulaMPToBeMoved.Medium.Type)
                        {
                            destMLNode = this.TreeModel.GetNodeWithDataID(medLink.ID);
                            break;
                        }
                    }

                    // If the cost center has no such link, a command creating one under
                    // destinationParentNode is built. The node it will produce is used as the
                    // parent now, although that command executes only later in Execute.
                    if (destMLNode == null)
                    {
                        this.cmdCreateMediumLinkAndCreateNode = CmdCreateElementLinkAndCreateNode.Create(this.projectBase, this.TreeModel, destinationParentNode, ccFormulaMPToBeMoved.Medium, IsMasterCommand, NavigationObject);
                        destMLNode = this.cmdCreateMediumLinkAndCreateNode.CmdCreateNode.NewNode;
                    }

                    // The add targets the chosen medium link, and cmdCreateNode is replaced so the
                    // node is created under the medium link node instead of directly under
                    // destinationParentNode. The replacement is built with IsMasterCommand, where
                    // the constructor's version was given false. Child moves built in the
                    // constructor still target the original create command's NewNode.
                    this.cmdAddCCFormulaMPToMediumLink = new CmdAddCCFormulaMPToMediumLink(destMLNode.Data as MediumLink, this.ccFormulaMPToBeMoved, NavigationObject);
                    this.cmdCreateNode = new CmdCreateNode(TreeModel, destMLNode, this.ccFormulaMPToBeMoved, IsMasterCommand, NavigationObject);
                }
            }

            /// <summary>
            /// Executes the command
            /// </summary>
            protected override void Execute()
            {
                // This override does not call base.Execute. It repeats the base steps itself so
                // that PreExecution can run between the delete and the create, since PreExecution
                // may replace cmdCreateNode before it is executed.
                this.cmdDeleteNode.ExecuteCommand();
                this.AddNewExecutedCommandForRollback(cmdDeleteNode);

                // First run only: PreExecution both decides and executes the removal. On later
                // runs the stored removal is replayed in the else branch.
                if (!isFirstExecutionCompleted)
                {
                    this.PreExecution();
                    isFirstExecutionCompleted = true;
                }
                else
                {
                    if (this.cmdRemoveCCFormulaMPFromMediumLink != null)
                    {
                        this.cmdRemoveCCFormulaMPFromMediumLink.ExecuteCommand();
                        this.AddNewExecutedCommandForRollback(cmdRemoveCCFormulaMPFromMediumLink);
                    }
                }
                
                // The new medium link and its node must exist before the point is added to that
                // link and before the replacement cmdCreateNode places a node under it.
                if (this.cmdCreateMediumLinkAndCreateNode != null)
                {
                    this.cmdCreateMediumLinkAndCreateNode.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(this.cmdCreateMediumLinkAndCreateNode);
                }
                
                if (this.cmdAddCCFormulaMPToMediumLink != null)
                {
                    this.cmdAddCCFormulaMPToMediumLink.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdAddCCFormulaMPToMediumLink);
                }

                // cmdCreateNode is either the constructor's command or the replacement set in
                // PreExecution, depending on where the point must live.
                this.cmdCreateNode.ExecuteCommand();
                this.AddNewExecutedCommandForRollback(cmdCreateNode);

                // Children and siblings follow as in the base Execute, after their parent node has
                // been created.
                foreach (CmdMoveNode cmdMoveSubNode in cmdMoveSubNodes)
                {
                    cmdMoveSubNode.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdMoveSubNode);
                }
                foreach (CmdMoveNode cmdMoveSiblingNode in cmdMoveSiblingNodes)
                {
                    cmdMoveSiblingNode.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdMoveSiblingNode);

                }
            }

            /// <summary>
            /// UnExecutes the command
            /// </summary>
            protected override void UnExecute()
            {
                // Reverse of Execute, except that children are undone before siblings here, while
                // the base class undoes siblings first. Then come the created node, the add, the
                // created medium link, the removal and, last, the deletion.
                foreach (CmdMoveNode cmdMoveSubNode in cmdMoveSubNodes)
                {
                    cmdMoveSubNode.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdMoveSubNode);
                }
                foreach (CmdMoveNode cmdMoveSiblingNode in cmdMoveSiblingNodes)
                {
                    cmdMoveSiblingNode.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdMoveSiblingNode);
                }

                this.cmdCreateNode.UnExecuteCommand();
                this.AddNewUnExecutedCommandForRollback(cmdCreateNode);
                
                if (this.cmdAddCCFormulaMPToMediumLink != null)
                {
                    this.cmdAddCCFormulaMPToMediumLink.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdAddCCFormulaMPToMediumLink);
                }
                
                // The created medium link is undone only after the point has been taken out of it
                // by undoing the add.
                if (this.cmdCreateMediumLinkAndCreateNode != null)
                {
                    this.cmdCreateMediumLinkAndCreateNode.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdCreateMediumLinkAndCreateNode);
                }
                
                if (this.cmdRemoveCCFormulaMPFromMediumLink != null)
                {
                    this.cmdRemoveCCFormulaMPFromMediumLink.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdRemoveCCFormulaMPFromMediumLink);
                }

                // Restoring the original node comes last, matching its place as the first step of
                // Execute.
                this.cmdDeleteNode.UnExecuteCommand();
                this.AddNewUnExecutedCommandForRollback(cmdDeleteNode);
            }

            /// <summary>
            /// Converts data into string
            /// </summary>
            /// <returns>Strings to represent this class</returns>
            public override string ToString()
            {
                return "'Move CCFormulaMP " + sourceParentNode.ToString() + " under node " + destinationParentNode.ToString();
            }

            #endregion
        }

        /// <summary>
        /// Move command for measuring point base link
        /// </summary>
        public class CmdMoveMPBaseLinkNode : CmdMoveNode
        {
            #region Fields

            /// <summary>
            /// Owner commands for a measuring point base link, following the same plan as
            /// CmdMoveCCFormulaMPNode. The medium type compared is that of the link's
            /// MeasuringPointBase.
            /// </summary>
            private CmdAddMPBaseLinkToMediumLink cmdAddMPBaseLinkToMediumLink;

            private CmdRemoveMPBaseLinkFromMediumLink cmdRemoveMPBaseLinkFromMediumLink;

            /// <summary>
            /// Set only when the destination cost center lacks a medium link of the right medium
            /// type; it creates the link and its node before the add runs.
            /// </summary>
            private CmdCreateElementLinkAndCreateNode cmdCreateMediumLinkAndCreateNode;

            private MeasuringPointBaseLink mpBaseLinkToBeMoved;

            private static ResourceText typeName = new ResourceText("CmdMoveMPBaseLinkNode");

            #endregion

            #region Constructor

            /// <summary>
            /// Constructor of command to move MPBaseLink
            /// </summary>
            /// <param name="treeModel">Tree model in which command is being executed</param>
            /// <param name="sourceParentNode">Source Parent Node from which node is being moved</param>
            /// <param name="destinationParentNode">Move Destination Parent Node of the MPBaseLink</param>
            /// <param name="nodeToBeMoved">MPBaseLink which is being moved to new destination node</param>
            /// <param name="moveSubNodes">Whether to move its sub nodes or not</param>
            /// <param name="isMasterCommand">Whether its a master command</param>
            /// <param name="navigationObject">Object for navigation</param>
            public CmdMoveMPBaseLinkNode(TreeModel treeModel, BaseNode sourceParentNode, BaseNode destinationParentNode, BaseNode nodeToBeMoved, bool moveSubNodes, bool isMasterCommand, object navigationObject)
                : base(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject)
            {
                // Check parameters
                if (sourceParentNode == null)
                {
                    throw new ArgumentNullException("sourceParentNode");
                }

                if (destinationParentNode == null)
                {
                    throw new ArgumentNullException("destinationParentNode");
                }

                if (nodeToBeMoved == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved");
                }

                if (nodeToBeMoved.Data == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved.Data");
                }

                // The typed data; its Parent and MeasuringPointBase.Medium drive PreExecution.
                this.mpBaseLinkToBeMoved = nodeToBeMoved.Data as MeasuringPointBaseLink;
            }

            #endregion

            #region Public methods and Properties

            /// <summary>
            /// Gets Type Name of the command
            /// </summary>
            public override ResourceText TypeName
            {
                get { return typeName; }
            }

            /// <summary>
            /// Executes the command
            /// </summary>
            private void PreExecution()
            {
                #region Source Creation

                // Same decision steps as the formula measuring point version: old MediumLink from
                // the data's Parent, new one from a MediumLink ancestor of matching medium type,
                // else a medium link of the nearest cost center.
                MediumLink srcParentDataObject = this.mpBaseLinkToBeMoved.Parent as MediumLink;

                BaseNode destMediumLinkNode = destinationParentNode.GetFirstAncestorOfType(typeof(MediumLink));
                MediumLink destMediumLink = destMediumLinkNode != null && mpBaseLinkToBeMoved.MeasuringPointBase.Medium.Type == (destMediumLinkNode.Data as MediumLink).Medium.Type ? destMediumLinkNode.Data as MediumLink : null;

                // Here the equality check has no null guard. When the link has no MediumLink
                // parent and no matching medium link lies above the destination, both are null,
                // the method returns early and no owner commands are built. The formula point
                // version goes on to the cost center search in that case.
                if (object.ReferenceEquals(srcParentDataObject, destMediumLink))
                {
                    return;
                }

                if (srcParentDataObject != null)
                {
                    this.cmdRemoveMPBaseLinkFromMediumLink = new CmdRemoveMPBaseLinkFromMediumLink(srcParentDataObject, this.mpBaseLinkToBeMoved, NavigationObject);
                }

                // The removal executes at once and is recorded, before any add or creation is
                // prepared.
                if (this.cmdRemoveMPBaseLinkFromMediumLink != null)
                {
                    this.cmdRemoveMPBaseLinkFromMediumLink.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdRemoveMPBaseLinkFromMediumLink);
                }

                if (destMediumLink != null)
                {
                    this.cmdAddMPBaseLinkToMediumLink = new CmdAddMPBaseLinkToMediumLink(destMediumLink, this.mpBaseLinkToBeMoved, NavigationObject);
                }
                else
                {
                    // A missing Costcenter ancestor raises ArgumentOutOfRangeException. The old
                    // node has already been deleted and any removal executed, both recorded for
                    // rollback.
                    BaseNode destCCNode = destinationParentNode.GetFirstAncestorOfType(typeof(Costcenter));
                    if (destCCNode == null)
                    {
                        throw new ArgumentOutOfRangeException("MeasuringPointBase must have a CostCenter or MediumLink as parent.");
                    }

                    BaseNode destMLNode = null;
                    // The first medium link of the cost center whose medium type matches is used;
                    // its node comes from the tree by data ID.
                    foreach (MediumLink medLink in (destCCNode.Data as Costcenter).MediumLinks)
                    {
                        if (medLink.Medium.Type == mpBaseLinkToBeMoved.MeasuringPointBase.Medium.Type)
                        {
                            destMLNode = this.TreeModel.GetNodeWithDataID(medLink.ID);
                            break;
                        }
                    }

                    // No matching link: a creation command is built under destinationParentNode,
                    // and the node it will create is used as the parent before that command has
                    // run.
                    if (destMLNode == null)
                    {                        
                        this.cmdCreateMediumLinkAndCreateNode = CmdCreateElementLinkAndCreateNode.Create(this.projectBase, this.TreeModel, destinationParentNode, this.mpBaseLinkToBeMoved.MeasuringPointBase.Medium, IsMasterCommand, NavigationObject);
                        destMLNode = this.cmdCreateMediumLinkAndCreateNode.CmdCreateNode.NewNode;
                    }
                    this.cmdAddMPBaseLinkToMediumLink = new CmdAddMPBaseLinkToMediumLink(destMLNode.Data as MediumLink, this.mpBaseLinkToBeMoved, NavigationObject);
                    // cmdCreateNode is replaced so the moved node is created under the medium link
                    // node; child moves built in the constructor keep their original destination.
                    this.cmdCreateNode = new CmdCreateNode(TreeModel, destMLNode, this.mpBaseLinkToBeMoved, IsMasterCommand, NavigationObject);
                }
                #endregion         
            }

            /// <summary>
            /// Executes the command
            /// </summary>
            protected override void Execute()
            {
                // Same sequence as CmdMoveCCFormulaMPNode.Execute: delete, first-run PreExecution
                // or replayed removal, optional medium-link creation, add, create, children,
                // siblings. base.Execute is not called, so PreExecution can replace cmdCreateNode
                // before it runs.
                this.cmdDeleteNode.ExecuteCommand();
                this.AddNewExecutedCommandForRollback(cmdDeleteNode);

                if (!isFirstExecutionCompleted)
                {
                    this.PreExecution();
                    isFirstExecutionCompleted = true;
                }
                else
                {
                    if (this.cmdRemoveMPBaseLinkFromMediumLink != null)
                    {
                        this.cmdRemoveMPBaseLinkFromMediumLink.ExecuteCommand();
                        this.AddNewExecutedCommandForRollback(cmdRemoveMPBaseLinkFromMediumLink);
                    }
                }
                
                if (this.cmdCreateMediumLinkAndCreateNode != null)
                {
                    this.cmdCreateMediumLinkAndCreateNode.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(this.cmdCreateMediumLinkAndCreateNode);
                }
                
                if (this.cmdAddMPBaseLinkToMediumLink != null)
                {
                    this.cmdAddMPBaseLinkToMediumLink.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdAddMPBaseLinkToMediumLink);
                }

                this.cmdCreateNode.ExecuteCommand();
                this.AddNewExecutedCommandForRollback(cmdCreateNode);

                foreach (CmdMoveNode cmdMoveSubNode in cmdMoveSubNodes)
                {
                    cmdMoveSubNode.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdMoveSubNode);
                }
                foreach (CmdMoveNode cmdMoveSiblingNode in cmdMoveSiblingNodes)
                {
                    cmdMoveSiblingNode.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdMoveSiblingNode);

                }
            }

            /// <summary>
            /// UnExecutes the command
            /// </summary>
            protected override void UnExecute()
            {
                // Undo order mirrors the formula measuring point command: children, siblings,
                // created node, add, created medium link, removal, then the deletion.
                foreach (CmdMoveNode cmdMoveSubNode in cmdMoveSubNodes)
                {
                    cmdMoveSubNode.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdMoveSubNode);
                }
                foreach (CmdMoveNode cmdMoveSiblingNode in cmdMoveSiblingNodes)
                {
                    cmdMoveSiblingNode.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdMoveSiblingNode);
                }

                this.cmdCreateNode.UnExecuteCommand();
                this.AddNewUnExecutedCommandForRollback(cmdCreateNode);
                
                if (this.cmdAddMPBaseLinkToMediumLink != null)
                {
                    this.cmdAddMPBaseLinkToMediumLink.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdAddMPBaseLinkToMediumLink);
                }
                
                if (this.cmdCreateMediumLinkAndCreateNode != null)
                {
                    this.cmdCreateMediumLinkAndCreateNode.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdCreateMediumLinkAndCreateNode);
                }
                
                if (this.cmdRemoveMPBaseLinkFromMediumLink != null)
                {
                    this.cmdRemoveMPBaseLinkFromMediumLink.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdRemoveMPBaseLinkFromMediumLink);
                }

                this.cmdDeleteNode.UnExecuteCommand();
                this.AddNewUnExecutedCommandForRollback(cmdDeleteNode);
            }

            /// <summary>
            /// Converts data into string
            /// </summary>
            /// <returns>Strings to represent this class</returns>
            public override string ToString()
            {
                return "'Move CostCenter " + sourceParentNode.ToString() + " under node " + destinationParentNode.ToString();
            }

            #endregion
        }

        /// <summary>
        /// CmdMoveCostCenterNode Class
        /// </summary>
        public class CmdMoveCostCenterNode : CmdMoveNode
        {
            #region Fields

            /// <summary>
            /// Detach from the old parent cost center and attach to the new one. Either may stay
            /// null when that side has no cost center.
            /// </summary>
            private CmdAddSubCCToCC cmdAddSubCCToCC;

            private CmdRemoveSubCCFromCC cmdRemoveSubCCFromCC;

            private Costcenter costCenterToBeMoved;

            private static ResourceText typeName = new ResourceText("CmdMoveCostCenterNode");

            #endregion

            #region Constructor

            /// <summary>
            /// Constructor of command to move Cost Center
            /// </summary>
            /// <param name="treeModel">Tree model in which command is being executed</param>
            /// <param name="sourceParentNode">Source Parent Node from which node is being moved</param>
            /// <param name="destinationParentNode">Move Destination Parent Node of the cost center</param>
            /// <param name="nodeToBeMoved">Cost Center which is being moved to new destination node</param>
            /// <param name="moveSubNodes">Whether to move its sub nodes or not</param>
            /// <param name="isMasterCommand">Whether its a master command</param>
            /// <param name="navigationObject">Object for navigation</param>
            public CmdMoveCostCenterNode(TreeModel treeModel, BaseNode sourceParentNode, BaseNode destinationParentNode, BaseNode nodeToBeMoved, bool moveSubNodes, bool isMasterCommand, object navigationObject)
                : base(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject)
            {
                // Check parameters
                if (sourceParentNode == null)
                {
                    throw new ArgumentNullException("sourceParentNode");
                }

                if (destinationParentNode == null)
                {
                    throw new ArgumentNullException("destinationParentNode");
                }

                if (nodeToBeMoved == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved");
                }

                if (nodeToBeMoved.Data == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved.Data");
                }

                // The typed data is kept; the removal and add commands below also read
                // nodeToBeMoved.Data directly.
                this.costCenterToBeMoved = nodeToBeMoved.Data as Costcenter;
            }

            #endregion

            #region Public methods and Properties

            /// <summary>
            /// Gets Type Name of the command
            /// </summary>
            public override ResourceText TypeName
            {
                get { return typeName; }
            }

            /// <summary>
            /// Executes the command
            /// </summary>
            protected override void Execute()
            {
                // Tree move first, then the cost center hierarchy change.
                base.Execute();

                if (!isFirstExecutionCompleted)
                {
                    // The old parent comes from the cost center's own Parent. A cost center whose
                    // Parent is not a Costcenter gives null, and no removal is built.
                    Costcenter srcParentDataObject = costCenterToBeMoved.Parent as Costcenter;

                    // The new parent is the data of the nearest Costcenter ancestor of the
                    // destination node, or null if there is none.
                    BaseNode destCCNode = destinationParentNode.GetFirstAncestorOfType(typeof(Costcenter));
                    Costcenter destParenDataObject = destCCNode != null ? destCCNode.Data as Costcenter : null;

                    // There is no same-owner check here. Moving a cost center within its current
                    // parent still builds both a removal from that parent and an addition back to
                    // it.
                    if (srcParentDataObject != null)
                    {
                        cmdRemoveSubCCFromCC = new CmdRemoveSubCCFromCC(srcParentDataObject, nodeToBeMoved.Data as Costcenter, NavigationObject);
                    }

                    if (destParenDataObject != null)
                    {
                        cmdAddSubCCToCC = new CmdAddSubCCToCC(destParenDataObject, nodeToBeMoved.Data as Costcenter, NavigationObject, false); //false - As the movement happens by drag and drop CheckParentMediuminSubCCs is irrelevant
                    }

                    isFirstExecutionCompleted = true;
                }

                // The removal runs before the add, so in the same-parent case the cost center is
                // detached before being reattached.
                if (cmdRemoveSubCCFromCC != null)
                {
                    this.cmdRemoveSubCCFromCC.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdRemoveSubCCFromCC);
                }
                if (cmdAddSubCCToCC != null)
                {
                    this.cmdAddSubCCToCC.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdAddSubCCToCC);
                }

            }

            /// <summary>
            /// UnExecutes the command
            /// </summary>
            protected override void UnExecute()
            {
                // The add is undone before the removal, then base.UnExecute reverses the tree
                // move.
                if (cmdAddSubCCToCC != null)
                {
                    this.cmdAddSubCCToCC.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdAddSubCCToCC);
                }
                if (cmdRemoveSubCCFromCC != null)
                {
                    this.cmdRemoveSubCCFromCC.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdRemoveSubCCFromCC);
                }

                base.UnExecute();
            }

            /// <summary>
            /// Converts data into string
            /// </summary>
            /// <returns>Strings to represent this class</returns>
            public override string ToString()
            {
                return "'Move CostCenter " + sourceParentNode.ToString() + " under node " + destinationParentNode.ToString();
            }

            #endregion
        }

        /// <summary>
        /// CmdMoveTariffNode Class
        /// </summary>
        public class CmdMoveTariffNode : CmdMoveNode
        {
            #region Fields

            /// <summary>
            /// The moved data as Tariff; its Parent gives the old SupplierAgreement.
            /// </summary>
            private Tariff tariffToBeMoved;

            /// <summary>
            /// Detaches the tariff from its old SupplierAgreement; built on the first run only when
            /// the agreement changes.
            /// </summary>
            private CmdRemoveTariffToSupplierArgeement cmdRemoveTariffFromSupplierAgreement;

            private CmdAddTariffToSupplierArgeement cmdAddTariffToSupplierAgreement;

            private static ResourceText typeName = new ResourceText("CmdMoveTariffNodeTypeName");

            #endregion

            #region Constructor

            /// <summary>
            /// Constructor of command to move Tariff
            /// </summary>
            /// <param name="treeModel">Tree model in which command is being executed</param>
            /// <param name="sourceParentNode">Source Parent Node from which node is being moved</param>
            /// <param name="destinationParentNode">Move Destination Parent Node of the Tariff</param>
            /// <param name="nodeToBeMoved">Tariff which is being moved to new destination node</param>
            /// <param name="moveSubNodes">Whether to move its sub nodes or not</param>
            /// <param name="isMasterCommand">Whether its a master command</param>
            /// <param name="navigationObject">Object for navigation</param>
            public CmdMoveTariffNode(TreeModel treeModel, BaseNode sourceParentNode, BaseNode destinationParentNode, BaseNode nodeToBeMoved, bool moveSubNodes, bool isMasterCommand, object navigationObject)
                : base(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject)
            {
                // Check parameters
                if (sourceParentNode == null)
                {
                    throw new ArgumentNullException("sourceParentNode");
                }

                if (destinationParentNode == null)
                {
                    throw new ArgumentNullException("destinationParentNode");
                }

                if (nodeToBeMoved == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved");
                }

                if (nodeToBeMoved.Data == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved.Data");
                }

                this.tariffToBeMoved = nodeToBeMoved.Data as Tariff;
                // This repeats the assignment the base constructor already made, with the same
                // value.
                this.nodeToBeMoved = nodeToBeMoved;
            }

            #endregion

            #region Public methods and Properties

            /// <summary>
            /// Gets Type Name of the command
            /// </summary>
            public override ResourceText TypeName
            {
                get { return typeName; }
            }

            /// <summary>
            /// Executes the command
            /// </summary>
            protected override void Execute()
            {
                // Tree move first, then the supplier agreement change.
                base.Execute();

                if (!isFirstExecutionCompleted)
                {
                    // The old owner is the tariff's Parent as a SupplierAgreement. The new owner
                    // is the nearest SupplierAgreement ancestor of the destination node.
                    SupplierAgreement srcParentDataObject = tariffToBeMoved.Parent as SupplierAgreement;

                    BaseNode destSANode = destinationParentNode.GetFirstAncestorOfType(typeof(SupplierAgreement));
                    SupplierAgreement destParenDataObject = destSANode != null ? destSANode.Data as SupplierAgreement : null;

                    // The same agreement, or none on both sides, means no owner commands.
                    // Otherwise a removal and/or an addition is built, each given projectBase from
                    // the moved data's project.
                    if (!object.ReferenceEquals(srcParentDataObject, destParenDataObject))
                    {
                        if (srcParentDataObject != null)
                        {
                            cmdRemoveTariffFromSupplierAgreement = new CmdRemoveTariffToSupplierArgeement(this.projectBase, tariffToBeMoved, srcParentDataObject, NavigationObject);
                        }

                        if (destParenDataObject != null)
                        {
                            cmdAddTariffToSupplierAgreement = new CmdAddTariffToSupplierArgeement(this.projectBase, tariffToBeMoved, destParenDataObject, NavigationObject, false);
                        }
                    }
                    isFirstExecutionCompleted = true;
                }

                // Removal before addition; each executed command is recorded for rollback.
                if (this.cmdRemoveTariffFromSupplierAgreement != null)
                {
                    this.cmdRemoveTariffFromSupplierAgreement.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdRemoveTariffFromSupplierAgreement);
                }

                if (this.cmdAddTariffToSupplierAgreement != null)
                {
                    this.cmdAddTariffToSupplierAgreement.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdAddTariffToSupplierAgreement);
                }
            }

            /// <summary>
            /// UnExecutes the command
            /// </summary>
            protected override void UnExecute()
            {                
                // The addition is undone before the removal, then base.UnExecute restores the
                // tree.
                if (this.cmdAddTariffToSupplierAgreement != null)
                {
                    this.cmdAddTariffToSupplierAgreement.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdAddTariffToSupplierAgreement);
                }

                if (this.cmdRemoveTariffFromSupplierAgreement != null)
                {
                    this.cmdRemoveTariffFromSupplierAgreement.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdRemoveTariffFromSupplierAgreement);
                }

                base.UnExecute();
            }

            /// <summary>
            /// Converts data into string
            /// </summary>
            /// <returns>Strings to represent this class</returns>
            public override string ToString()
            {
                return "'Move Tariff " + sourceParentNode.ToString() + " under node " + destinationParentNode.ToString();
            }
            #endregion
        }

        /// <summary>
        /// CmdMoveMPNode Class
        /// </summary>
        public class CmdMoveMPNode : CmdMoveNode
        {
            #region Fields

            /// <summary>
            /// Unassign from the old Device and assign to the Device found above the destination.
            /// Both stay null when the device does not change.
            /// </summary>
            private MeasuringPoint mpToBeMoved;

            private CmdUnAssignMPFromDevice cmdUnAssignMP;

            private CmdAssignMPToDevice cmdAssignMP;

            private static ResourceText typeName = new ResourceText("CmdMoveMPNodeTypeName");

            #endregion

            #region Constructor

            /// <summary>
            /// Constructor for command to move MP
            /// </summary>
            /// <param name="treeModel">Tree model in which the node is being moved</param>
            /// <param name="sourceParentNode">Parent Node from which node is being moved</param>
            /// <param name="destinationParentNode">Node under which node is being moved</param>
            /// <param name="nodeToBeMoved">Node which is being moved</param>
            /// <param name="moveSubNodes">Whether to move its sub nodes or not</param> 
            /// <param name="isMasterCommand">Whether its a master command</param>
            /// <param name="navigationObject">Object for navigation</param>
            public CmdMoveMPNode(TreeModel treeModel, BaseNode sourceParentNode, BaseNode destinationParentNode, BaseNode nodeToBeMoved, bool moveSubNodes, bool isMasterCommand, object navigationObject)
                : base(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject)
            {
                // Check parameters
                if (sourceParentNode == null)
                {
                    throw new ArgumentNullException("sourceParentNode");
                }

                if (destinationParentNode == null)
                {
                    throw new ArgumentNullException("destinationParentNode");
                }

                if (nodeToBeMoved == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved");
                }

                if (nodeToBeMoved.Data == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved.Data");
                }

                this.mpToBeMoved = nodeToBeMoved.Data as MeasuringPoint;
                // This repeats the assignment the base constructor already made.
                this.nodeToBeMoved = nodeToBeMoved;
            }

            #endregion

            #region Public methods and Properties

            /// <summary>
            /// Gets Type Name of the command
            /// </summary>
            public override ResourceText TypeName
            {
                get { return typeName; }
            }

            /// <summary>
            /// Executes the command
            /// </summary>
            protected override void Execute()
            {
                // Tree move first, then the device assignment change.
                base.Execute();

                if (!isFirstExecutionCompleted)
                {
                    // The old device comes from the measuring point's Device property. The new one
                    // comes from the nearest Device ancestor of the destination node.
                    Device srcParentDataObject = mpToBeMoved.Device;

                    BaseNode destDeviceNode = destinationParentNode.GetFirstAncestorOfType(typeof(Device));
                    Device destParenDataObject = destDeviceNode != null ? destDeviceNode.Data as Device : null;

                    // Same device, or no device on either side, leaves both commands null and only
                    // the tree move runs.
                    if (!object.ReferenceEquals(srcParentDataObject, destParenDataObject))
                    {
                        if (srcParentDataObject != null)
                        {
                            cmdUnAssignMP = new CmdUnAssignMPFromDevice(srcParentDataObject, this.mpToBeMoved, NavigationObject);
                        }

                        // Guarded by the ancestor node being found. The device passed is that
                        // node's data cast to Device.
                        if (destDeviceNode != null)
                        {
                            cmdAssignMP = new CmdAssignMPToDevice(destParenDataObject, this.mpToBeMoved, NavigationObject);
                        }
                    }

                    isFirstExecutionCompleted = true;
                }

                // Unassign runs before assign; UnExecute undoes the assign first, then the
                // unassign, then the tree move.
                if (cmdUnAssignMP != null)
                {
                    this.cmdUnAssignMP.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdUnAssignMP);
                }

                if (cmdAssignMP != null)
                {
                    this.cmdAssignMP.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdAssignMP);
                }
            }

            /// <summary>
            /// UnExecutes the command
            /// </summary>
            protected override void UnExecute()
            {
                if (this.cmdAssignMP != null)
                {
                    this.cmdAssignMP.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdAssignMP);
                }

                if (this.cmdUnAssignMP != null)
                {
                    this.cmdUnAssignMP.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdUnAssignMP);
                }

                base.UnExecute();
            }

            /// <summary>
            /// Converts data into string
            /// </summary>
            /// <returns>Strings to represent this class</returns>
            public override string ToString()
            {
                return "'Move MP " + sourceParentNode.ToString() + " under node " + destinationParentNode.ToString() + "'";
            }

            #endregion
        }

        /// <summary>
        /// CmdMoveMeasuringDeviceNode Class
        /// </summary>
        public class CmdMoveMeasuringDeviceNode : CmdMoveNode
        {
            #region Fields

            /// <summary>
            /// Same plan as CmdMoveMPNode with a PLC as owner: unassign from the measuring device's
            /// current PLC and assign to the nearest PLC ancestor of the destination.
            /// </summary>
            private MeasuringDevice measuringDeviceToBeMoved;

            private CmdUnAssignMeasuringDeviceFromPLC cmdUnAssignMeasuringDevice;

            private CmdAssignMeasuringDeviceToPLC cmdAssignMeasuringDevice;

            private static ResourceText typeName = new ResourceText("CmdMoveMeasuringDeviceNodeTypeName");

            #endregion

            #region Constructor

            /// <summary>
            /// Constructor for command to move MeasuringDevice
            /// </summary>
            /// <param name="treeModel">Tree model in which the node is being moved</param>
            /// <param name="sourceParentNode">Parent Node from which node is being moved</param>
            /// <param name="destinationParentNode">Node under which node is being moved</param>
            /// <param name="nodeToBeMoved">Node which is being moved</param>
            /// <param name="moveSubNodes">Whether to move its sub nodes or not</param>
            /// <param name="isMasterCommand">Whether its a master command</param>
            /// <param name="navigationObject">Object for navigation</param>
            public CmdMoveMeasuringDeviceNode(TreeModel treeModel, BaseNode sourceParentNode, BaseNode destinationParentNode, BaseNode nodeToBeMoved, bool moveSubNodes, bool isMasterCommand, object navigationObject)
                : base(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject)
            {
                // Check parameters
                if (sourceParentNode == null)
                {
                    throw new ArgumentNullException("sourceParentNode");
                }

                if (destinationParentNode == null)
                {
                    throw new ArgumentNullException("destinationParentNode");
                }

                if (nodeToBeMoved == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved");
                }

                if (nodeToBeMoved.Data == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved.Data");
                }

                this.measuringDeviceToBeMoved = nodeToBeMoved.Data as MeasuringDevice;
                this.nodeToBeMoved = nodeToBeMoved;
            }

            #endregion

            #region Public methods and Properties

            /// <summary>
            /// Gets Type Name of the command
            /// </summary>
            public override ResourceText TypeName
            {
                get { return typeName; }
            }

            /// <summary>
            /// Executes the command
            /// </summary>
            protected override void Execute()
            {
                base.Execute();

                if (!isFirstExecutionCompleted)
                {
                    // The old PLC is read from the measuring device itself; the new PLC from the
                    // destination node's ancestry.
                    PLC srcParentDataObject = measuringDeviceToBeMoved.PLC;

                    BaseNode destPlcNode = destinationParentNode.GetFirstAncestorOfType(typeof(PLC));
                    PLC destParenDataObject = destPlcNode != null ? destPlcNode.Data as PLC : null;

                    // Same PLC, or none on both sides, builds no assignment commands.
                    if (!object.ReferenceEquals(srcParentDataObject, destParenDataObject))
                    {
                        if (srcParentDataObject != null)
                        {
                            cmdUnAssignMeasuringDevice = new CmdUnAssignMeasuringDeviceFromPLC(srcParentDataObject, measuringDeviceToBeMoved, NavigationObject);
                        }

                        if (destParenDataObject != null)
                        {
                            cmdAssignMeasuringDevice = new CmdAssignMeasuringDeviceToPLC(destParenDataObject, measuringDeviceToBeMoved, false, NavigationObject);
                        }
                    }

                    isFirstExecutionCompleted = true;
                }

                // Unassign before assign, each recorded for rollback.
                if (cmdUnAssignMeasuringDevice != null)
                {
                    this.cmdUnAssignMeasuringDevice.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdUnAssignMeasuringDevice);
                }
                if (cmdAssignMeasuringDevice != null)
                {
                    this.cmdAssignMeasuringDevice.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdAssignMeasuringDevice);
                }
            }

            /// <summary>
            /// UnExecutes the command
            /// </summary>
            protected override void UnExecute()
            {
                // Assign undone first, then unassign, then the tree move through base.UnExecute.
                if (cmdAssignMeasuringDevice != null)
                {
                    this.cmdAssignMeasuringDevice.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdAssignMeasuringDevice);
                }

                if (cmdUnAssignMeasuringDevice != null)
                {
                    this.cmdUnAssignMeasuringDevice.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdUnAssignMeasuringDevice);
                }

                base.UnExecute();
            }

            /// <summary>
            /// Converts data into string
            /// </summary>
            /// <returns>Strings to represent this class</returns>
            public override string ToString()
            {
                return "'Move MP " + sourceParentNode.ToString() + " under node " + destinationParentNode.ToString();
            }

            #endregion
        }

        /// <summary>
        /// CmdMoveSwitchingDeviceNode Class
        /// </summary>
        public class CmdMoveSwitchingDeviceNode : CmdMoveNode
        {
            #region Fields

            /// <summary>
            /// Same plan as CmdMoveMeasuringDeviceNode for a switching device: unassign from its
            /// current PLC and assign to the nearest PLC ancestor of the destination.
            /// </summary>
            private SwitchingDevice switchingDeviceToBeMoved;

            private CmdUnAssignSwitchingDeviceFromPLC cmdUnAssignSwitchingDevice;

            private CmdAssignSwitchingDeviceToPLC cmdAssignSwitchingDevice;

            private static ResourceText typeName = new ResourceText("CmdMoveSwitchingDeviceNodeTypeName");

            #endregion

            #region Constructor

            /// <summary>
            /// Constructor for command to move SwitchingDevice
            /// </summary>
            /// <param name="treeModel">Tree model in which the node is being moved</param>
            /// <param name="sourceParentNode">Parent Node from which node is being moved</param>
            /// <param name="destinationParentNode">Node under which node is being moved</param>
            /// <param name="nodeToBeMoved">Node which is being moved</param>
            /// <param name="moveSubNodes">Whether to move its sub nodes or not</param>      
            /// <param name="isMasterCommand">Whether its a master command</param>
            /// <param name="navigationObject">Object for navigation</param>
            public CmdMoveSwitchingDeviceNode(TreeModel treeModel, BaseNode sourceParentNode, BaseNode destinationParentNode, BaseNode nodeToBeMoved, bool moveSubNodes, bool isMasterCommand, object navigationObject)
                : base(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject)
            {
                // Check parameters
                if (sourceParentNode == null)
                {
                    throw new ArgumentNullException("sourceParentNode");
                }

                if (destinationParentNode == null)
                {
                    throw new ArgumentNullException("destinationParentNode");
                }

                if (nodeToBeMoved == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved");
                }

                if (nodeToBeMoved.Data == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved.Data");
                }

                this.switchingDeviceToBeMoved = nodeToBeMoved.Data as SwitchingDevice;
                this.nodeToBeMoved = nodeToBeMoved;
            }

            #endregion

            #region Public methods and Properties

            /// <summary>
            /// Gets Type Name of the command
            /// </summary>
            public override ResourceText TypeName
            {
                get { return typeName; }
            }

            /// <summary>
            /// Executes the command
            /// </summary>
            protected override void Execute()
            {
                base.Execute();

                if (!isFirstExecutionCompleted)
                {
                    // The old PLC is read from the switching device; the new PLC is the data of
                    // the nearest PLC ancestor of the destination node.
                    PLC srcParentDataObject = switchingDeviceToBeMoved.PLC;

                    BaseNode destPlcNode = destinationParentNode.GetFirstAncestorOfType(typeof(PLC));
                    PLC destParenDataObject = destPlcNode != null ? destPlcNode.Data as PLC : null;

                    // No PLC change means no assignment commands; only the tree move runs.
                    if (!object.ReferenceEquals(srcParentDataObject, destParenDataObject))
                    {
                        if (srcParentDataObject != null)
                        {
                            cmdUnAssignSwitchingDevice = new CmdUnAssignSwitchingDeviceFromPLC(srcParentDataObject, switchingDeviceToBeMoved, NavigationObject);
                        }

                        if (destParenDataObject != null)
                        {
                            cmdAssignSwitchingDevice = new CmdAssignSwitchingDeviceToPLC(destParenDataObject, switchingDeviceToBeMoved, false, NavigationObject);
                        }
                    }

                    isFirstExecutionCompleted = true;
                }

                // Unassign before assign, each recorded for rollback.
                if (cmdUnAssignSwitchingDevice != null)
                {
                    this.cmdUnAssignSwitchingDevice.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdUnAssignSwitchingDevice);
                }
                if (cmdAssignSwitchingDevice != null)
                {
                    this.cmdAssignSwitchingDevice.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdAssignSwitchingDevice);
                }
            }

            /// <summary>
            /// UnExecutes the command
            /// </summary>
            protected override void UnExecute()
            {
                // Assign undone first, then unassign, then the tree move.
                if (cmdAssignSwitchingDevice != null)
                {
                    this.cmdAssignSwitchingDevice.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdAssignSwitchingDevice);
                }

                if (cmdUnAssignSwitchingDevice != null)
                {
                    this.cmdUnAssignSwitchingDevice.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdUnAssignSwitchingDevice);
                }

                base.UnExecute();
            }

            /// <summary>
            /// Converts data into string
            /// </summary>
            /// <returns>Strings to represent this class</returns>
            public override string ToString()
            {
                return "'Move MP " + sourceParentNode.ToString() + " under node " + destinationParentNode.ToString();
            }

            #endregion
        }

        /// <summary>
        /// CmdMoveDeviceModuleNode Class
        /// </summary>
        public class CmdMoveDeviceModuleNode : CmdMoveNode
        {
            #region Fields

            /// <summary>
            /// Same plan as CmdMoveMPNode for a device module: unassign from its current Device and
            /// assign to the nearest Device ancestor of the destination.
            /// </summary>
            private DeviceModule dmToBeMoved;

            private CmdUnAssignDeviceModuleFromDevice cmdUnAssignDM;

            private CmdAssignDeviceModuleToDevice cmdAssignDM;

            private static ResourceText typeName = new ResourceText("CmdMoveDeviceModuleNodeTypeName");

            #endregion

            #region Constructor

            /// <summary>
            /// Constructor for command to move DeviceModule
            /// </summary>
            /// <param name="treeModel">Tree model in which the node is being moved</param>
            /// <param name="sourceParentNode">Parent Node from which node is being moved</param>
            /// <param name="destinationParentNode">Node under which node is being moved</param>
            /// <param name="nodeToBeMoved">Node which is being moved</param>
            /// <param name="moveSubNodes">Whether to move its sub nodes or not</param>      
            /// <param name="isMasterCommand">Whether its a master command</param>
            /// <param name="navigationObject">Object for navigation</param>
            public CmdMoveDeviceModuleNode(TreeModel treeModel, BaseNode sourceParentNode, BaseNode destinationParentNode, BaseNode nodeToBeMoved, bool moveSubNodes, bool isMasterCommand, object navigationObject)
                : base(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject)
            {
                // Check parameters
                if (sourceParentNode == null)
                {
                    throw new ArgumentNullException("sourceParentNode");
                }

                if (destinationParentNode == null)
                {
                    throw new ArgumentNullException("destinationParentNode");
                }

                if (nodeToBeMoved == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved");
                }

                if (nodeToBeMoved.Data == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved.Data");
                }

                this.dmToBeMoved = nodeToBeMoved.Data as DeviceModule;
                this.nodeToBeMoved = nodeToBeMoved;
            }

            #endregion

            #region Public methods and Properties

            /// <summary>
            /// Gets Type Name of the command
            /// </summary>
            public override ResourceText TypeName
            {
                get { return typeName; }
            }

            /// <summary>
            /// Executes the command
            /// </summary>
            protected override void Execute()
            {
                base.Execute();

                if (!isFirstExecutionCompleted)
                {
                    // The old device comes from the module's Device property; the new one from the
                    // destination node's ancestry.
                    Device srcParentDataObject = dmToBeMoved.Device;

                    BaseNode destDeviceNode = destinationParentNode.GetFirstAncestorOfType(typeof(Device));
                    Device destParenDataObject = destDeviceNode != null ? destDeviceNode.Data as Device : null;

                    if (!object.ReferenceEquals(srcParentDataObject, destParenDataObject))
                    {
                        if (srcParentDataObject != null)
                        {
                            cmdUnAssignDM = new CmdUnAssignDeviceModuleFromDevice(srcParentDataObject, dmToBeMoved, NavigationObject);
                        }
                        // Guarded by the ancestor node being found; the device passed is that
                        // node's data cast to Device.
                        if (destDeviceNode != null)
                        {
                            cmdAssignDM = new CmdAssignDeviceModuleToDevice(destParenDataObject, dmToBeMoved, NavigationObject);
                        }
                    }

                    isFirstExecutionCompleted = true;
                }

                // Unassign before assign, each recorded for rollback.
                if (cmdUnAssignDM != null)
                {
                    this.cmdUnAssignDM.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdUnAssignDM);
                }
                if (cmdAssignDM != null)
                {
                    this.cmdAssignDM.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdAssignDM);
                }
            }

            /// <summary>
            /// UnExecutes the command
            /// </summary>
            protected override void UnExecute()
            {
                // Assign undone first, then unassign, then the tree move.
                if (cmdAssignDM != null)
                {
                    this.cmdAssignDM.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdAssignDM);
                }

                if (cmdUnAssignDM != null)
                {
                    this.cmdUnAssignDM.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdUnAssignDM);
                }

                base.UnExecute();
            }

            /// <summary>
            /// Converts data into string
            /// </summary>
            /// <returns>Strings to represent this class</returns>
            public override string ToString()
            {
                return "'Move DeviceModule " + sourceParentNode.ToString() + " under node " + destinationParentNode.ToString() + "'";
            }

            #endregion
        }

        /// <summary>
        /// CmdMoveUnitNode Class
        /// </summary>
        public class CmdMoveUnitNode : CmdMoveNode
        {
            #region Fields

            /// <summary>
            /// A unit can hang under a Medium or under a base Unit. These four fields cover removal
            /// from and assignment to either kind of parent, with at most one removal and one
            /// assignment set.
            /// </summary>
            private CmdAssignUnitToMedium cmdAssignUnitToMedium;

            private CmdRemoveUnitFromMedium cmdRemoveUnitFromMedium;

            private CmdAssignSubUnitToUnit cmdAssignSubUnitToUnit;

            private CmdRemoveSubUnitFromUnit cmdRemoveSubUnitFromUnit;

            /// <summary>
            /// The moved data as Unit; its Medium and BaseUnit give the old parent.
            /// </summary>
            private Unit unitToBeMoved;

            private static ResourceText typeName = new ResourceText("CmdMoveUnitNode");

            #endregion

            #region Constructor

            /// <summary>
            /// Constructor for command to move unit
            /// </summary>
            /// <param name="treeModel">Tree model in which the node is being moved</param>
            /// <param name="sourceParentNode">Parent Node from which node is being moved</param>
            /// <param name="destinationParentNode">Node under which node is being moved</param>
            /// <param name="nodeToBeMoved">Node which is being moved</param>
            /// <param name="moveSubNodes">Whether to move its sub nodes or not</param>      
            /// <param name="isMasterCommand">Whether its a master command</param>
            /// <param name="navigationObject">Object for navigation</param>
            public CmdMoveUnitNode(TreeModel treeModel, BaseNode sourceParentNode, BaseNode destinationParentNode, BaseNode nodeToBeMoved, bool moveSubNodes, bool isMasterCommand, object navigationObject)
                : base(treeModel, sourceParentNode, destinationParentNode, nodeToBeMoved, moveSubNodes, isMasterCommand, navigationObject)
            {
                // Check parameters
                if (sourceParentNode == null)
                {
                    throw new ArgumentNullException("sourceParentNode");
                }

                if (destinationParentNode == null)
                {
                    throw new ArgumentNullException("destinationParentNode");
                }

                if (nodeToBeMoved == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved");
                }

                if (nodeToBeMoved.Data == null)
                {
                    throw new ArgumentNullException("nodeToBeMoved.Data");
                }

                // Only the typed data is kept; the commands below also pass nodeToBeMoved.Data
                // cast to Unit.
                this.unitToBeMoved = nodeToBeMoved.Data as Unit;
            }

            #endregion

            #region Public methods and Properties

            /// <summary>
            /// Gets Type Name of the command
            /// </summary>
            public override ResourceText TypeName
            {
                get { return typeName; }
            }

            /// <summary>
            /// Executes the command
            /// </summary>
            protected override void Execute()
            {
                // Tree move first, then the medium or base-unit change.
                base.Execute();

                if (!isFirstExecutionCompleted)
                {
                    // Both possible old parents are read from the unit itself, not from the tree.
                    Unit srcParentUnitDataObject = unitToBeMoved.BaseUnit;
                    Medium srcParentMediumDataObject = unitToBeMoved.Medium;

                    // Both ancestor lookups run, and a Unit ancestor wins over a Medium ancestor.
                    // Example: a destination inside unit U, which sits under medium M, makes the
                    // moved unit a sub-unit of U, not a direct unit of M.
                    BaseNode destUnitNode = destinationParentNode.GetFirstAncestorOfType(typeof(Unit));
                    BaseNode destMediumNode = destinationParentNode.GetFirstAncestorOfType(typeof(Medium));

                    Unit destParenUnitDataObject = destUnitNode != null ? destUnitNode.Data as Unit : null;
                    Medium destParenMediumDataObject = destMediumNode != null ? destMediumNode.Data as Medium : null;

                    // The Medium is tested first, so a unit reporting both a Medium and a BaseUnit
                    // only gets the removal from its medium.
                    if (srcParentMediumDataObject != null)
                    {
                        cmdRemoveUnitFromMedium = new CmdRemoveUnitFromMedium(srcParentMediumDataObject, nodeToBeMoved.Data as Unit, NavigationObject);
                    }
                    else if (srcParentUnitDataObject != null)
                    {
                        cmdRemoveSubUnitFromUnit = new CmdRemoveSubUnitFromUnit(srcParentUnitDataObject, nodeToBeMoved.Data as Unit, NavigationObject);
                    }

                    if (destParenUnitDataObject != null)
                    {
                        cmdAssignSubUnitToUnit = new CmdAssignSubUnitToUnit(destParenUnitDataObject, nodeToBeMoved.Data as Unit, NavigationObject);
                    }
                    else if (destParenMediumDataObject != null)
                    {
                        cmdAssignUnitToMedium = new CmdAssignUnitToMedium(destParenMediumDataObject, nodeToBeMoved.Data as Unit, NavigationObject);
                    }

                    // A destination with no Unit and no Medium ancestor is rejected with
                    // PMCException. This happens after base.Execute has moved the tree node, a
                    // removal command may already be stored, and isFirstExecutionCompleted stays
                    // false.
                    if (cmdAssignUnitToMedium == null && cmdAssignSubUnitToUnit == null)
                    {
                        throw new PMCException("unexpected object state");
                    }

                    isFirstExecutionCompleted = true;
                }

                // There is no same-parent check, so a unit moved within its own medium is removed
                // and re-assigned. Removals run before assignments; since each pair is exclusive,
                // at most two of these four commands run.
                if (this.cmdRemoveUnitFromMedium != null)
                {
                    this.cmdRemoveUnitFromMedium.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdRemoveUnitFromMedium);
                }

                if (this.cmdRemoveSubUnitFromUnit != null)
                {
                    this.cmdRemoveSubUnitFromUnit.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdRemoveSubUnitFromUnit);
                }

                if (this.cmdAssignUnitToMedium != null)
                {
                    this.cmdAssignUnitToMedium.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdAssignUnitToMedium);
                }

                if (this.cmdAssignSubUnitToUnit != null)
                {
                    this.cmdAssignSubUnitToUnit.ExecuteCommand();
                    this.AddNewExecutedCommandForRollback(cmdAssignSubUnitToUnit);
                }
            }

            /// <summary>
            /// UnExecutes the command
            /// </summary>
            protected override void UnExecute()
            {
                // Assignments are undone before removals, then the tree move. With at most one of
                // each pair set, this is the exact reverse of Execute.
                if (this.cmdAssignUnitToMedium != null)
                {
                    this.cmdAssignUnitToMedium.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdAssignUnitToMedium);
                }

                if (this.cmdAssignSubUnitToUnit != null)
                {
                    this.cmdAssignSubUnitToUnit.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdAssignSubUnitToUnit);
                }

                if (this.cmdRemoveUnitFromMedium != null)
                {
                    this.cmdRemoveUnitFromMedium.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdRemoveUnitFromMedium);
                }

                if (this.cmdRemoveSubUnitFromUnit != null)
                {
                    this.cmdRemoveSubUnitFromUnit.UnExecuteCommand();
                    this.AddNewUnExecutedCommandForRollback(cmdRemoveSubUnitFromUnit);
                }

                base.UnExecute();
            }

            /// <summary>
            /// Converts data into string
            /// </summary>
            /// <returns>Strings to represent this class</returns>
            public override string ToString()
            {
                return "'Move unit " + sourceParentNode.ToString() + " under node " + destinationParentNode.ToString();
            }

            #endregion


        }
    }
}
