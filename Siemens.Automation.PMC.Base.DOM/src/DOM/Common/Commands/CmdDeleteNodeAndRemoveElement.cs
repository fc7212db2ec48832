/*
 * Builds one undoable command that deletes a tree node and removes its data element from the
 * project base, together with the node's whole subtree. The static Create factory looks at the
 * node's data type and the kind of tree and picks either the general command or a nested subclass.
 * Each subclass adds one extra command that detaches the element from its owner, such as a device,
 * PLC, cost center, medium link or unit. The base constructor builds every sub-command up front: a
 * recursive delete for each child, or a move of the child to the lost-and-found folder or to the
 * node's own parent. Execute runs the child deletes in reverse, then the moves, then the node
 * deletion, then the element removal, and registers each one for rollback. UnExecute undoes the
 * top-level steps in the opposite order.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.CostCenters;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    /// <summary>
    /// Composite command over a TreeModel. Its constructor is protected, so callers get instances
    /// through Create, which may return one of the nested subclasses. All sub-commands are created
    /// in the constructor, so the set of children handled is the set present when the command is
    /// built.
    /// </summary>
    public class CmdDeleteNodeAndRemoveElement : CmdTreeModel
    {
        /// <summary>
        /// Resource key for this command's display name. It is returned by TypeName and is shared
        /// by all instances of the general command.
        /// </summary>
        private static ResourceText typeName = new ResourceText("CmdDeleteNodeAndRemoveElementTypeName");

        /// <summary>
        /// Chooses the command class from the pair (type of nodeToBeDeleted.Data, type of
        /// treeModel) and tests the pairs from top to bottom. The first match returns, so the
        /// leading plain ifs behave the same as the else-if chain after them. A data type in a tree
        /// other than its listed one falls through to the general command. For example, a
        /// MeasuringPoint in a CostcenterTree gets the plain CmdDeleteNodeAndRemoveElement and no
        /// unassign step. The keyword new hides a static Create inherited from the base class.
        /// </summary>
        public static new CmdDeleteNodeAndRemoveElement Create(Siemens.Automation.PMC.Base.DOM.Common.Entities.ProjectBase projectBase, TreeModel treeModel, BaseNode nodeToBeDeleted, BaseNode parentNode, bool deleteSubNodes, bool keepMeasuringPoints, bool isMasterCommand, Object navigationObject)
        {
            // The node and its Data are checked here, before any command object is built. The
            // constructor repeats the checks but throws ArgumentNullException instead.
            if (nodeToBeDeleted == null)
            {
                throw new ArgumentException("nodeToBeDeleted");
            }
            if (nodeToBeDeleted.Data == null)
            {
                throw new ArgumentException("nodeToBeDeleted.Data");
            }
            // Hardware tree elements come first: measuring points, measuring devices, switching
            // devices and device modules. Each subclass first detaches the element from its device
            // or PLC.
            if ((nodeToBeDeleted.Data is MeasuringPoint) &&
                (treeModel is HardwareTree))
            {
                return new CmdDeleteMPNodeAndRemoveElement(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject);
            }
            if ((nodeToBeDeleted.Data is MeasuringDevice) &&
                (treeModel is HardwareTree))
            {
                return new CmdDeleteMeasuringDeviceNodeAndRemoveElement(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject);
            }
            if ((nodeToBeDeleted.Data is SwitchingDevice) &&
                (treeModel is HardwareTree))
            {
                return new CmdDeleteSwitchingDeviceNodeAndRemoveElement(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject);
            }
            if ((nodeToBeDeleted.Data is DeviceModule) &&
                (treeModel is HardwareTree))
            {
                return new CmdDeleteDeviceModuleNodeAndRemoveElement(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject);
            }
            else if ((nodeToBeDeleted.Data is Unit) &&
                (treeModel is MediumTree))
            {
                return new CmdDeleteUnitNodeAndRemoveElement(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject);
            }
            else if ((nodeToBeDeleted.Data is Tariff) &&
                (treeModel is TariffTree))
            {
                return new CmdDeleteTariffNodeAndRemoveElement(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject);
            }
            else if ((nodeToBeDeleted.Data is Costcenter) &&
                (treeModel is CostcenterTree))
            {
                return new CmdDeleteCostCenterNodeAndRemoveElement(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject);
            }
            else if ((nodeToBeDeleted.Data is MeasuringPointBaseLink) &&
                (treeModel is CostcenterTree))
            {
                return new CmdDeleteMPBaseLinkNodeAndRemoveElement(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject);
            }
            else if ((nodeToBeDeleted.Data is MediumLink) &&
                (treeModel is CostcenterTree))
            {
                return new CmdDeleteMediumLinkNodeAndRemoveElement(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject);
            }
            else if ((nodeToBeDeleted.Data is SupplyAgreementLink) &&
                (treeModel is CostcenterTree))
            {
                return new CmdDeleteSALinkNodeAndRemoveElement(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject);
            }
            else if ((nodeToBeDeleted.Data is CostCenterFormulaMeasuringPoint) &&
                (treeModel is CostcenterTree))
            {
                return new CmdDeleteCCFormulaMPNodeAndRemoveElement(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject);
            }
            else
            {
                return new CmdDeleteNodeAndRemoveElement(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject);
            }
        }

        /// <summary>
        /// Kept for subclasses. The child handling that depends on it is already decided in the
        /// constructor.
        /// </summary>
        protected bool deleteSubNodes;
        /// <summary>
        /// Node whose Data is removed from the project base. ToString overrides read it to build
        /// their text.
        /// </summary>
        protected BaseNode nodeToBeDeleted;
        /// <summary>
        /// One recursive delete command per child that is deleted rather than moved, stored in the
        /// order of nodeToBeDeleted.Children. Execute works through a reversed copy, and UnExecute
        /// walks this stored order.
        /// </summary>
        private IList<CmdDeleteNodeAndRemoveElement> cmdDeleteSubNodesAndRemoveElements = new List<CmdDeleteNodeAndRemoveElement>();
        /// <summary>
        /// Moves for children that survive the deletion, in child order. Both Execute and UnExecute
        /// walk this list front to back.
        /// </summary>
        private IList<CmdMoveNode> cmdMoveSubNodes = new List<CmdMoveNode>();
        /// <summary>
        /// Removes nodeToBeDeleted.Data from the project base. It is the last step of Execute and
        /// the first one undone.
        /// </summary>
        protected CmdRemoveElementFromProjectBase cmdRemoveElement;
        /// <summary>
        /// Removes the node itself from the tree. It runs after all children were moved or deleted,
        /// and it is exposed through CommandDeleteNode.
        /// </summary>
        protected CmdDeleteNode cmdDeleteNode;

        /// <summary>
        /// Builds the node-deletion and element-removal commands, then one command for each current
        /// child. Creating a child delete calls Create, which calls this constructor again for that
        /// child. So constructing the top command walks and prepares the whole subtree before
        /// anything executes.
        /// </summary>
        protected CmdDeleteNodeAndRemoveElement(Siemens.Automation.PMC.Base.DOM.Common.Entities.ProjectBase projectBase, TreeModel treeModel, BaseNode nodeToBeDeleted, BaseNode parentNode, bool deleteSubNodes, bool keepMeasuringPoints, bool isMasterCommand, Object navigationObject)
            : base(treeModel, isMasterCommand, navigationObject)
        {
            if (nodeToBeDeleted == null)
            {
                throw new ArgumentNullException("nodeToBeDeleted");
            }
            if (nodeToBeDeleted.Data == null)
            {
                throw new ArgumentNullException("nodeToBeDeleted.Data");
            }

            this.nodeToBeDeleted = nodeToBeDeleted;
            this.deleteSubNodes = deleteSubNodes;
            // parentNode is handed to the node-deletion command only. Children that are moved use
            // nodeToBeDeleted.Parent instead.
            this.cmdDeleteNode = new CmdDeleteNode(treeModel, nodeToBeDeleted, parentNode, isMasterCommand, navigationObject);
            // The element to remove is taken from the node's Data at construction time.
            this.cmdRemoveElement = new CmdRemoveElementFromProjectBase(projectBase, nodeToBeDeleted.Data, navigationObject);

            // A leaf node builds no sub-commands, so both lists stay empty and Execute only
            // deletes the node and removes the element.
            if (nodeToBeDeleted.Children.Count > 0)
            {
                foreach (BaseNode child in nodeToBeDeleted.Children)
                {
                    // Decision per child. If deleteSubNodes is false, every child is moved up to
                    // the deleted node's parent, whatever keepMeasuringPoints says. If both flags
                    // are true, measuring-point children go to the lost-and-found folder and every
                    // other child is deleted recursively. If only deleteSubNodes is true, every
                    // child is deleted. Example: children [MP a, folder b] with both flags true
                    // gives a move of a to lost-and-found and a recursive delete of b, and b
                    // applies the same rule to its own children.
                    if (deleteSubNodes)
                    {
                        if ((keepMeasuringPoints) &&
                            (child.Data is MeasuringPoint))
                        {
                            // The measuring-point child leaves the node being deleted and goes to
                            // treeModel.LostAndFoundFolderNode. It and its element therefore
                            // survive the deletion.
                            this.cmdMoveSubNodes.Add(CmdMoveNode.Create(treeModel, nodeToBeDeleted, treeModel.LostAndFoundFolderNode, child, true, isMasterCommand, navigationObject));
                        }
                        else
                        {
                            // Recursion goes through Create rather than the constructor, so each
                            // child gets the subclass for its own data type. The child delete
                            // receives nodeToBeDeleted as its parent, and the same flags are
                            // passed down so the rule applies at every depth.
                            this.cmdDeleteSubNodesAndRemoveElements.Add(CmdDeleteNodeAndRemoveElement.Create(projectBase, treeModel, child, nodeToBeDeleted, deleteSubNodes,
                            keepMeasuringPoints, isMasterCommand, navigationObject));
                        }
                    }
                    else
                    {
                        // The child moves to nodeToBeDeleted.Parent, the parent property of the
                        // node itself, not the parentNode argument.
                        cmdMoveSubNodes.Add(CmdMoveNode.Create(treeModel, nodeToBeDeleted, nodeToBeDeleted.Parent, child, true, isMasterCommand, navigationObject));
                    }
                }
            }
        }

        /// <summary>
        /// Display name resource for this command. Every nested subclass overrides it with its own
        /// static key.
        /// </summary>
        public override ResourceText TypeName
        {
            get
            {
                return CmdDeleteNodeAndRemoveElement.typeName;
            }
        }

        /// <summary>
        /// Children are handled before the node itself: deleted children first, then moved
        /// children, then the node, then its element. Each sub-command is passed to
        /// AddNewExecutedCommandForRollback only after its ExecuteCommand returns, so a step that
        /// throws is not registered.
        /// </summary>
        protected override void Execute()
        {
            if (cmdDeleteSubNodesAndRemoveElements.Count > 0)
            {
                // A reversed copy is used so the stored list keeps its order for UnExecute.
                // Example: with deletes for c1, c2, c3, Execute runs c3, c2, c1 and UnExecute
                // later undoes c1, c2, c3.
                List<CmdDeleteNodeAndRemoveElement> deleteCommands = new List<CmdDeleteNodeAndRemoveElement>(this.cmdDeleteSubNodesAndRemoveElements);
                deleteCommands.Reverse();
                foreach (CmdDeleteNodeAndRemoveElement subNodeCommand in deleteCommands)
                {
                    subNodeCommand.ExecuteCommand();
                    AddNewExecutedCommandForRollback(subNodeCommand);
                }
            }
            // Moves run after the child deletes and before the node deletion, so surviving
            // children have left the node before it is removed.
            if (cmdMoveSubNodes.Count > 0)
            {
                foreach (CmdMoveNode subNodeCommand in cmdMoveSubNodes)
                {
                    subNodeCommand.ExecuteCommand();
                    AddNewExecutedCommandForRollback(subNodeCommand);
                }
            }

            // The null checks cover subclasses; the constructor always sets both fields.
            if (this.cmdDeleteNode != null)
            {
                this.cmdDeleteNode.ExecuteCommand();
                AddNewExecutedCommandForRollback(this.cmdDeleteNode);
            }
            // The element leaves the project base only after its node is gone from the tree.
            if (this.cmdRemoveElement != null)
            {
                this.cmdRemoveElement.ExecuteCommand();
                AddNewExecutedCommandForRollback(this.cmdRemoveElement);
            }
        }

        /// <summary>
        /// Undoes the top-level steps of Execute in the opposite order: the element is restored
        /// first, then the node, then the moves are undone, then the child deletes. Child deletes
        /// are undone in stored order, which is the reverse of the reversed order used by Execute.
        /// The moves are undone in the same order they ran. Each undone step is registered through
        /// AddNewUnExecutedCommandForRollback after it returns.
        /// </summary>
        protected override void UnExecute()
        {
            if (this.cmdRemoveElement != null)
            {
                this.cmdRemoveElement.UnExecuteCommand();
                AddNewUnExecutedCommandForRollback(this.cmdRemoveElement);
            }
            if (this.cmdDeleteNode != null)
            {
                this.cmdDeleteNode.UnExecuteCommand();
                AddNewUnExecutedCommandForRollback(this.cmdDeleteNode);
            }

            // The node is back in the tree at this point, so moved children can return under it.
            if (cmdMoveSubNodes.Count > 0)
            {
                foreach (CmdMoveNode subNodeCommand in cmdMoveSubNodes)
                {
                    subNodeCommand.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(subNodeCommand);
                }
            }
            // Child deletes are undone last, after the parent node and element are back.
            if (cmdDeleteSubNodesAndRemoveElements.Count > 0)
            {
                foreach (CmdDeleteNodeAndRemoveElement subNodeCommand in cmdDeleteSubNodesAndRemoveElements)
                {
                    subNodeCommand.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(subNodeCommand);
                }
            }
        }

        /// <summary>
        /// Gives callers the inner node-deletion command, which holds the tree-side part of the
        /// operation.
        /// </summary>
        public CmdDeleteNode CommandDeleteNode
        {
            get
            {
                return this.cmdDeleteNode;
            }
        }

        /// <summary>
        /// Text is built from the ToString of the element and of the node. Both are non-null
        /// because the constructor rejects a null node or null Data.
        /// </summary>
        public override String ToString()
        {
            return "'remove element " + this.nodeToBeDeleted.Data.ToString() + " and delete the node "+this.nodeToBeDeleted.ToString()+"'";
        }

        /// <summary>
        /// Used for a CostCenterFormulaMeasuringPoint in a CostcenterTree. It also removes the
        /// formula measuring point from its parent.
        /// </summary>
        protected class CmdDeleteCCFormulaMPNodeAndRemoveElement : CmdDeleteNodeAndRemoveElement
        {
            private static ResourceText typeName = new ResourceText("CmdDeleteCCFormulaMPNodeAndRemoveElement");
            /// <summary>
            /// Stays null when the formula measuring point has no Parent. The general deletion then
            /// runs alone.
            /// </summary>
            private CmdRemoveCCFormulaMPFromMediumLink cmdRemoveCCFormulaMPFromMediumLink;

            /// <summary>
            /// The base constructor runs first, so the subtree commands exist before the data type
            /// is checked here. The as-cast turns a wrong data type into a null result, which this
            /// constructor rejects.
            /// </summary>
            public CmdDeleteCCFormulaMPNodeAndRemoveElement(ProjectBase projectBase, TreeModel treeModel, BaseNode nodeToBeDeleted, BaseNode parentNode, bool deleteSubNodes, bool keepMeasuringPoints, bool isMasterCommand, Object navigationObject)
                : base(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject)
            {
                CostCenterFormulaMeasuringPoint nodeCCFormulaMeasuringPoint = nodeToBeDeleted.Data as CostCenterFormulaMeasuringPoint;
                if (nodeCCFormulaMeasuringPoint == null)
                {
                    throw new ArgumentOutOfRangeException("Node to be deleted doesn't contain a CostCenterFormulaMeasuringPoint");
                }
                if (nodeCCFormulaMeasuringPoint.Parent != null)
                {
                    this.cmdRemoveCCFormulaMPFromMediumLink = new CmdRemoveCCFormulaMPFromMediumLink(nodeCCFormulaMeasuringPoint.Parent, nodeCCFormulaMeasuringPoint, navigationObject);
                }
            }

            public override ResourceText TypeName
            {
                get
                {
                    return CmdDeleteCCFormulaMPNodeAndRemoveElement.typeName;
                }
            }

            /// <summary>
            /// Detaching from the parent runs after the whole base deletion, including the element
            /// removal.
            /// </summary>
            protected override void Execute()
            {
                base.Execute();
                if (cmdRemoveCCFormulaMPFromMediumLink != null)
                {
                    cmdRemoveCCFormulaMPFromMediumLink.ExecuteCommand();
                    AddNewExecutedCommandForRollback(cmdRemoveCCFormulaMPFromMediumLink);
                }
            }

            /// <summary>
            /// Here the base is undone first and the detach is undone after it. This is the same
            /// relative order as in Execute, not the mirrored one.
            /// </summary>
            protected override void UnExecute()
            {
                base.UnExecute();
                if (cmdRemoveCCFormulaMPFromMediumLink != null)
                {
                    cmdRemoveCCFormulaMPFromMediumLink.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdRemoveCCFormulaMPFromMediumLink);
                }
            }

            public override String ToString()
            {
                return "'remove CCFormulaMP " + this.nodeToBeDeleted.Data.ToString() + " and delete the node " + this.nodeToBeDeleted.ToString() + "'";
            }
        }

        /// <summary>
        /// Used for a SupplyAgreementLink in a CostcenterTree. The link's Parent decides which of
        /// the two remove commands is built.
        /// </summary>
        protected class CmdDeleteSALinkNodeAndRemoveElement : CmdDeleteNodeAndRemoveElement
        {
            private static ResourceText typeName = new ResourceText("CmdDeleteMediumLinkNodeAndRemoveElementTypeName");
            /// <summary>
            /// At most one of these two fields is set; the constructor returns after setting the
            /// cost-center variant.
            /// </summary>
            CmdRemoveSupplyAgreementLinkFromCC cmdRemoveSupplyAgreementLinkFromCC;
            CmdRemoveSupplyAgreementLinkFromMediumLink cmdRemoveSupplyAgreementLinkFromMediumLink;

            /// <summary>
            /// If Parent is a Costcenter, the cost-center command is built. If Parent is a
            /// MediumLink, the medium-link command is built. Any other parent, or none, leaves both
            /// null and only the base deletion runs.
            /// </summary>
            public CmdDeleteSALinkNodeAndRemoveElement(ProjectBase projectBase, TreeModel treeModel, BaseNode nodeToBeDeleted, BaseNode parentNode, bool deleteSubNodes, bool keepMeasuringPoints, bool isMasterCommand, Object navigationObject)
                : base(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject)
            {
                SupplyAgreementLink nodeSupplyAgreementLink = nodeToBeDeleted.Data as SupplyAgreementLink;
                if (nodeSupplyAgreementLink == null)
                {
                    throw new ArgumentOutOfRangeException("Node to be deleted doesn't contain a SupplyAgreementLink");
                }
                if (nodeSupplyAgreementLink.Parent != null)
                {
                    if (nodeSupplyAgreementLink.Parent is Costcenter)
                    {
                        this.cmdRemoveSupplyAgreementLinkFromCC = new CmdRemoveSupplyAgreementLinkFromCC(nodeSupplyAgreementLink.Parent as Costcenter, nodeSupplyAgreementLink, navigationObject);
                        return;
                    }
                    else if (nodeSupplyAgreementLink.Parent is MediumLink)
                    {
                        this.cmdRemoveSupplyAgreementLinkFromMediumLink = new CmdRemoveSupplyAgreementLinkFromMediumLink(nodeSupplyAgreementLink.Parent as MediumLink, nodeSupplyAgreementLink, navigationObject);
                    }
                }
            }

            public override ResourceText TypeName
            {
                get
                {
                    return CmdDeleteSALinkNodeAndRemoveElement.typeName;
                }
            }

            /// <summary>
            /// The extra step runs after the base deletion. The early return keeps the medium-link
            /// command from running when the cost-center one did; only one is set in any case.
            /// </summary>
            protected override void Execute()
            {
                base.Execute();
                if (cmdRemoveSupplyAgreementLinkFromCC != null)
                {
                    cmdRemoveSupplyAgreementLinkFromCC.ExecuteCommand();
                    AddNewExecutedCommandForRollback(cmdRemoveSupplyAgreementLinkFromCC);
                    return;
                }
                if (cmdRemoveSupplyAgreementLinkFromMediumLink != null)
                {
                    cmdRemoveSupplyAgreementLinkFromMediumLink.ExecuteCommand();
                    AddNewExecutedCommandForRollback(cmdRemoveSupplyAgreementLinkFromMediumLink);
                }
            }

            /// <summary>
            /// Mirrors Execute: the detach is undone first, then the base deletion is undone.
            /// </summary>
            protected override void UnExecute()
            {
                if (cmdRemoveSupplyAgreementLinkFromCC != null)
                {
                    cmdRemoveSupplyAgreementLinkFromCC.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdRemoveSupplyAgreementLinkFromCC);
                }
                else if (cmdRemoveSupplyAgreementLinkFromMediumLink != null)
                {
                    cmdRemoveSupplyAgreementLinkFromMediumLink.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdRemoveSupplyAgreementLinkFromMediumLink);
                }
                base.UnExecute();
            }

            public override String ToString()
            {
                return "'remove SupplyAgreementLink " + this.nodeToBeDeleted.Data.ToString() + " and delete the node " + this.nodeToBeDeleted.ToString() + "'";
            }
        }

        /// <summary>
        /// Used for a MediumLink in a CostcenterTree. It removes the link from its parent before
        /// the general deletion.
        /// </summary>
        protected class CmdDeleteMediumLinkNodeAndRemoveElement : CmdDeleteNodeAndRemoveElement
        {
            private static ResourceText typeName = new ResourceText("CmdDeleteMediumLinkNodeAndRemoveElementTypeName");
            CmdRemoveMediumLinkFromCC cmdRemoveMediumLinkFromCC;

            /// <summary>
            /// A null Parent leaves the removal command null, so only the general deletion runs.
            /// </summary>
            public CmdDeleteMediumLinkNodeAndRemoveElement(ProjectBase projectBase, TreeModel treeModel, BaseNode nodeToBeDeleted, BaseNode parentNode, bool deleteSubNodes, bool keepMeasuringPoints, bool isMasterCommand, Object navigationObject)
                : base(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject)
            {
                MediumLink nodeMediumLink = nodeToBeDeleted.Data as MediumLink;
                if (nodeMediumLink == null)
                {
                    throw new ArgumentOutOfRangeException("Node to be deleted doesn't contain a MediumLink");
                }
                if (nodeMediumLink.Parent != null)
                {
                    this.cmdRemoveMediumLinkFromCC = new CmdRemoveMediumLinkFromCC(nodeMediumLink.Parent, nodeMediumLink, navigationObject);
                }
            }

            public override ResourceText TypeName
            {
                get
                {
                    return CmdDeleteMediumLinkNodeAndRemoveElement.typeName;
                }
            }

            /// <summary>
            /// The link is removed from its parent before the subtree, node and element are
            /// deleted.
            /// </summary>
            protected override void Execute()
            {
                if (cmdRemoveMediumLinkFromCC != null)
                {
                    cmdRemoveMediumLinkFromCC.ExecuteCommand();
                    AddNewExecutedCommandForRollback(cmdRemoveMediumLinkFromCC);
                }
                base.Execute();
            }

            /// <summary>
            /// Mirrors Execute: the base deletion is undone first, then the link is re-added to its
            /// parent.
            /// </summary>
            protected override void UnExecute()
            {
                base.UnExecute();
                if (cmdRemoveMediumLinkFromCC != null)
                {
                    cmdRemoveMediumLinkFromCC.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdRemoveMediumLinkFromCC);
                }
            }

            public override String ToString()
            {
                return "'remove MediumLink " + this.nodeToBeDeleted.Data.ToString() + " and delete the node " + this.nodeToBeDeleted.ToString() + "'";
            }
        }

        /// <summary>
        /// Used for a MeasuringPointBaseLink in a CostcenterTree. It removes the link from the
        /// parent medium link.
        /// </summary>
        protected class CmdDeleteMPBaseLinkNodeAndRemoveElement : CmdDeleteNodeAndRemoveElement
        {
            private static ResourceText typeName = new ResourceText("CmdDeleteMPBaseLinkNodeAndRemoveElementTypeName");
            CmdRemoveMPBaseLinkFromMediumLink cmdRemoveMPBaseLinkFromMediumLink;

            /// <summary>
            /// The removal command is built only when the link has a Parent.
            /// </summary>
            public CmdDeleteMPBaseLinkNodeAndRemoveElement(ProjectBase projectBase, TreeModel treeModel, BaseNode nodeToBeDeleted, BaseNode parentNode, bool deleteSubNodes, bool keepMeasuringPoints, bool isMasterCommand, Object navigationObject)
                : base(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject)
            {
                MeasuringPointBaseLink nodeMeasuringPointBaseLink = nodeToBeDeleted.Data as MeasuringPointBaseLink;
                if (nodeMeasuringPointBaseLink == null)
                {
                    throw new ArgumentOutOfRangeException("Node to be deleted doesn't contain a MeasuringPointBaseLink");
                }
                if (nodeMeasuringPointBaseLink.Parent != null)
                {
                    this.cmdRemoveMPBaseLinkFromMediumLink = new CmdRemoveMPBaseLinkFromMediumLink(nodeMeasuringPointBaseLink.Parent, nodeMeasuringPointBaseLink, navigationObject);
                }
            }

            public override ResourceText TypeName
            {
                get
                {
                    return CmdDeleteMPBaseLinkNodeAndRemoveElement.typeName;
                }
            }

            /// <summary>
            /// The link is detached after the base deletion has finished.
            /// </summary>
            protected override void Execute()
            {
                base.Execute();
                if (cmdRemoveMPBaseLinkFromMediumLink != null)
                {
                    cmdRemoveMPBaseLinkFromMediumLink.ExecuteCommand();
                    AddNewExecutedCommandForRollback(cmdRemoveMPBaseLinkFromMediumLink);
                }
            }

            /// <summary>
            /// Mirrors Execute: the detach is undone before the base deletion is undone.
            /// </summary>
            protected override void UnExecute()
            {
                if (cmdRemoveMPBaseLinkFromMediumLink != null)
                {
                    cmdRemoveMPBaseLinkFromMediumLink.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdRemoveMPBaseLinkFromMediumLink);
                }
                base.UnExecute();
            }

            public override String ToString()
            {
                return "'remove MeasuringPointBaseLink " + this.nodeToBeDeleted.Data.ToString() + " and delete the node " + this.nodeToBeDeleted.ToString() + "'";
            }
        }

        /// <summary>
        /// Used for a Costcenter in a CostcenterTree. A cost center with a Parent is first removed
        /// from that parent cost center.
        /// </summary>
        protected class CmdDeleteCostCenterNodeAndRemoveElement : CmdDeleteNodeAndRemoveElement
        {
            private static ResourceText typeName = new ResourceText("CmdDeleteCostCenterNodeAndRemoveElementTypeName");
            CmdRemoveSubCCFromCC cmdRemoveSubCCFromCC;

            /// <summary>
            /// A top-level cost center has no Parent, so no sub-cost-center removal is built.
            /// </summary>
            public CmdDeleteCostCenterNodeAndRemoveElement(ProjectBase projectBase, TreeModel treeModel, BaseNode nodeToBeDeleted, BaseNode parentNode, bool deleteSubNodes, bool keepMeasuringPoints, bool isMasterCommand, Object navigationObject)
                : base(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject)
            {
                Costcenter nodeCostcenter = nodeToBeDeleted.Data as Costcenter;
                if (nodeCostcenter == null)
                {
                    throw new ArgumentOutOfRangeException("Node to be deleted doesn't contain a Costcenter");
                }
                if (nodeCostcenter.Parent != null)
                {
                    this.cmdRemoveSubCCFromCC = new CmdRemoveSubCCFromCC(nodeCostcenter.Parent, nodeCostcenter, navigationObject);
                }
            }

            public override ResourceText TypeName
            {
                get
                {
                    return CmdDeleteCostCenterNodeAndRemoveElement.typeName;
                }
            }

            /// <summary>
            /// The parent relation is cut before the node and subtree are deleted.
            /// </summary>
            protected override void Execute()
            {
                if (cmdRemoveSubCCFromCC != null)
                {
                    cmdRemoveSubCCFromCC.ExecuteCommand();
                    AddNewExecutedCommandForRollback(cmdRemoveSubCCFromCC);
                }
                base.Execute();
            }

            /// <summary>
            /// Mirrors Execute: the tree and element are restored first, then the cost center is
            /// re-attached to its parent.
            /// </summary>
            protected override void UnExecute()
            {
                base.UnExecute();
                if (cmdRemoveSubCCFromCC != null)
                {
                    cmdRemoveSubCCFromCC.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdRemoveSubCCFromCC);
                }
            }
            public override String ToString()
            {
                return "'remove costCenter " + this.nodeToBeDeleted.Data.ToString() + " and delete the node " + this.nodeToBeDeleted.ToString() + "'";
            }
        }

        /// <summary>
        /// Used for a Tariff in a TariffTree. The tariff is detached from its Parent before the
        /// general deletion.
        /// </summary>
        protected class CmdDeleteTariffNodeAndRemoveElement : CmdDeleteNodeAndRemoveElement
        {
            private static ResourceText typeName = new ResourceText("CmdDeleteTariffNodeAndRemoveElementTypeName");
            CmdRemoveTariffToSupplierArgeement cmdRemoveTariffFromSupplierAgreement;

            /// <summary>
            /// Unlike the other detach commands, this one also receives the project base. Its
            /// argument order is tariff first, then parent.
            /// </summary>
            public CmdDeleteTariffNodeAndRemoveElement(ProjectBase projectBase, TreeModel treeModel, BaseNode nodeToBeDeleted, BaseNode parentNode, bool deleteSubNodes, bool keepMeasuringPoints, bool isMasterCommand, Object navigationObject)
                : base(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject)
            {
                Tariff tariff = nodeToBeDeleted.Data as Tariff;
                if (tariff == null)
                {
                    throw new ArgumentOutOfRangeException("Node to be deleted doesn't contain a tariff");
                }
                if (tariff.Parent != null)
                {
                    this.cmdRemoveTariffFromSupplierAgreement = new CmdRemoveTariffToSupplierArgeement(projectBase, tariff, tariff.Parent, navigationObject);
                }
            }

            public override ResourceText TypeName
            {
                get
                {
                    return CmdDeleteTariffNodeAndRemoveElement.typeName;
                }
            }

            /// <summary>
            /// The detach runs before the base deletion.
            /// </summary>
            protected override void Execute()
            {
                if (cmdRemoveTariffFromSupplierAgreement != null)
                {
                    cmdRemoveTariffFromSupplierAgreement.ExecuteCommand();
                    AddNewExecutedCommandForRollback(cmdRemoveTariffFromSupplierAgreement);
                }
                base.Execute();
            }

            /// <summary>
            /// Mirrors Execute: the base deletion is undone first, then the detach.
            /// </summary>
            protected override void UnExecute()
            {
                base.UnExecute();
                if (cmdRemoveTariffFromSupplierAgreement != null)
                {
                    cmdRemoveTariffFromSupplierAgreement.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdRemoveTariffFromSupplierAgreement);
                }
            }

            public override String ToString()
            {
                return "'remove Tariff " + this.nodeToBeDeleted.Data.ToString() + " and delete the node " + this.nodeToBeDeleted.ToString() + "'";
            }
        }

        /// <summary>
        /// Used for a MeasuringPoint in a HardwareTree. The point is unassigned from its Device
        /// before the general deletion.
        /// </summary>
        protected class CmdDeleteMPNodeAndRemoveElement : CmdDeleteNodeAndRemoveElement
        {
            private static ResourceText typeName = new ResourceText("CmdDeleteMPNodeAndRemoveElementTypeName");
            CmdUnAssignMPFromDevice cmdUnAssignMP;
            /// <summary>
            /// A measuring point without a Device builds no unassign command.
            /// </summary>
            public CmdDeleteMPNodeAndRemoveElement(ProjectBase projectBase, TreeModel treeModel, BaseNode nodeToBeDeleted, BaseNode parentNode, bool deleteSubNodes, bool keepMeasuringPoints, bool isMasterCommand, Object navigationObject)
                : base(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject)
            {
                MeasuringPoint mp = nodeToBeDeleted.Data as MeasuringPoint;
                if (mp == null)
                {
                    throw new ArgumentOutOfRangeException("Node to be deleted doesn't contain a measuringpoint");
                }
                if (mp.Device != null)
                {
                    this.cmdUnAssignMP = new CmdUnAssignMPFromDevice(mp.Device, mp, navigationObject);
                }
            }

            public override ResourceText TypeName
            {
                get
                {
                    return CmdDeleteMPNodeAndRemoveElement.typeName;
                }
            }

            /// <summary>
            /// The unassign runs before the subtree, node and element are removed.
            /// </summary>
            protected override void Execute()
            {
                if (cmdUnAssignMP != null)
                {
                    cmdUnAssignMP.ExecuteCommand();
                    AddNewExecutedCommandForRollback(cmdUnAssignMP);
                }
                base.Execute();
            }

            /// <summary>
            /// Mirrors Execute: the base deletion is undone first, then the point is reassigned to
            /// the device.
            /// </summary>
            protected override void UnExecute()
            {
                base.UnExecute();
                if (cmdUnAssignMP != null)
                {
                    cmdUnAssignMP.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdUnAssignMP);
                }
            }

            public override String ToString()
            {
                return "'remove MP " + this.nodeToBeDeleted.Data.ToString() + " and delete the node " + this.nodeToBeDeleted.ToString() + "'";
            }
        }

        /// <summary>
        /// Used for a MeasuringDevice in a HardwareTree. The device is unassigned from its PLC
        /// first.
        /// </summary>
        protected class CmdDeleteMeasuringDeviceNodeAndRemoveElement : CmdDeleteNodeAndRemoveElement
        {
            private static ResourceText typeName = new ResourceText("CmdDeleteMeasuringDeviceNodeAndRemoveElementTypeName");
            CmdUnAssignMeasuringDeviceFromPLC cmdUnAssignMeasuringDevice;
            /// <summary>
            /// The unassign command exists only when the device currently has a PLC.
            /// </summary>
            public CmdDeleteMeasuringDeviceNodeAndRemoveElement(ProjectBase projectBase, TreeModel treeModel, BaseNode nodeToBeDeleted, BaseNode parentNode, bool deleteSubNodes, bool keepMeasuringPoints, bool isMasterCommand, Object navigationObject)
                : base(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject)
            {
                MeasuringDevice measuringDevice = nodeToBeDeleted.Data as MeasuringDevice;
                if (measuringDevice == null)
                {
                    throw new ArgumentOutOfRangeException("Node to be deleted doesn't contain a measuringDevice");
                }
                if (measuringDevice.PLC != null)
                {
                    this.cmdUnAssignMeasuringDevice = new CmdUnAssignMeasuringDeviceFromPLC(measuringDevice.PLC, measuringDevice, navigationObject);
                }
            }

            public override ResourceText TypeName
            {
                get
                {
                    return CmdDeleteMeasuringDeviceNodeAndRemoveElement.typeName;
                }
            }

            /// <summary>
            /// The PLC relation is cut before the device's node and subtree are deleted.
            /// </summary>
            protected override void Execute()
            {
                if (cmdUnAssignMeasuringDevice != null)
                {
                    cmdUnAssignMeasuringDevice.ExecuteCommand();
                    AddNewExecutedCommandForRollback(cmdUnAssignMeasuringDevice);
                }
                base.Execute();
            }

            /// <summary>
            /// Mirrors Execute: the base deletion is undone first, then the device is reassigned to
            /// its PLC.
            /// </summary>
            protected override void UnExecute()
            {
                base.UnExecute();
                if (cmdUnAssignMeasuringDevice != null)
                {
                    cmdUnAssignMeasuringDevice.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdUnAssignMeasuringDevice);
                }
            }

            public override String ToString()
            {
                return "'remove MeasuringDevice " + this.nodeToBeDeleted.Data.ToString() + " and delete the node " + this.nodeToBeDeleted.ToString() + "'";
            }
        }

        /// <summary>
        /// Used for a DeviceModule in a HardwareTree. The module is unassigned from its Device
        /// first.
        /// </summary>
        protected class CmdDeleteDeviceModuleNodeAndRemoveElement : CmdDeleteNodeAndRemoveElement
        {
            private static ResourceText typeName = new ResourceText("CmdDeleteDeviceModuleNodeAndRemoveElementTypeName");
            CmdUnAssignDeviceModuleFromDevice cmdUnAssignDM;
            /// <summary>
            /// A module with no Device gets no unassign command.
            /// </summary>
            public CmdDeleteDeviceModuleNodeAndRemoveElement(ProjectBase projectBase, TreeModel treeModel, BaseNode nodeToBeDeleted, BaseNode parentNode, bool deleteSubNodes, bool keepMeasuringPoints, bool isMasterCommand, Object navigationObject)
                : base(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject)
            {
                DeviceModule dm = nodeToBeDeleted.Data as DeviceModule;
                if (dm == null)
                {
                    throw new ArgumentOutOfRangeException("Node to be deleted doesn't contain a device module!");
                }
                if (dm.Device != null)
                {
                    this.cmdUnAssignDM = new CmdUnAssignDeviceModuleFromDevice(dm.Device, dm, navigationObject);
                }
            }

            public override ResourceText TypeName
            {
                get
                {
                    return CmdDeleteDeviceModuleNodeAndRemoveElement.typeName;
                }
            }

            /// <summary>
            /// The unassign runs before the base deletion.
            /// </summary>
            protected override void Execute()
            {
                if (cmdUnAssignDM != null)
                {
                    cmdUnAssignDM.ExecuteCommand();
                    AddNewExecutedCommandForRollback(cmdUnAssignDM);
                }
                base.Execute();
            }

            /// <summary>
            /// Mirrors Execute: the base deletion is undone first, then the unassign.
            /// </summary>
            protected override void UnExecute()
            {
                base.UnExecute();
                if (cmdUnAssignDM != null)
                {
                    cmdUnAssignDM.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdUnAssignDM);
                }
            }

            public override String ToString()
            {
                return "'remove MP " + this.nodeToBeDeleted.Data.ToString() + " and delete the node " + this.nodeToBeDeleted.ToString() + "'";
            }
        }

        /// <summary>
        /// Used for a Unit in a MediumTree. A unit is detached either from its base unit or from
        /// its medium. It has no ToString override, so the general text is used.
        /// </summary>
        protected class CmdDeleteUnitNodeAndRemoveElement : CmdDeleteNodeAndRemoveElement
        {
            /// <summary>
            /// Exactly one of these two commands is built, depending on whether the unit has a
            /// BaseUnit.
            /// </summary>
            CmdRemoveSubUnitFromUnit cmdRemoveSubUnitFromUnit;
            CmdRemoveUnitFromMedium cmdRemoveUnitFromMedium;
            private static ResourceText typeName = new ResourceText("CmdDeleteUnitNodeAndRemoveElement");
            /// <summary>
            /// A unit with a BaseUnit is removed from that unit. Otherwise the medium is found by
            /// walking up from parentNode to the first ancestor of type Medium. That branch needs
            /// parentNode to be non-null.
            /// </summary>
            public CmdDeleteUnitNodeAndRemoveElement(ProjectBase projectBase, TreeModel treeModel, BaseNode nodeToBeDeleted, BaseNode parentNode, bool deleteSubNodes, bool keepMeasuringPoints, bool isMasterCommand, Object navigationObject)
                : base(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepMeasuringPoints, isMasterCommand, navigationObject)
            {
                Unit unit = nodeToBeDeleted.Data as Unit;
                if (unit == null)
                {
                    throw new ArgumentOutOfRangeException("Node doesn't contain an unit");
                }
                else
                {
                    if (unit.BaseUnit != null)
                    {
                       cmdRemoveSubUnitFromUnit = new CmdRemoveSubUnitFromUnit(unit.BaseUnit,unit, navigationObject);
                    }
                    else
                    {
                        // The medium is found through the tree, starting at the parent node, not
                        // through a property of the unit.
                        Medium medium = parentNode.GetFirstAncestorOfType(typeof(Medium)).Data as Medium;
                        cmdRemoveUnitFromMedium = new CmdRemoveUnitFromMedium(medium, unit, navigationObject);
                    }
                }
            }

            public override ResourceText TypeName
            {
                get
                {
                    return CmdDeleteUnitNodeAndRemoveElement.typeName;
                }
            }

            /// <summary>
            /// Both checks run, but only one command is non-null, so exactly one detach happens
            /// before the base deletion.
            /// </summary>
            protected override void Execute()
            {
                if (cmdRemoveSubUnitFromUnit != null)
                {
                    cmdRemoveSubUnitFromUnit.ExecuteCommand();
                    AddNewExecutedCommandForRollback(cmdRemoveSubUnitFromUnit);
                }
                if (cmdRemoveUnitFromMedium != null)
                {
                    cmdRemoveUnitFromMedium.ExecuteCommand();
                    AddNewExecutedCommandForRollback(cmdRemoveUnitFromMedium);
                }
                base.Execute();
            }

            /// <summary>
            /// Mirrors Execute: the base deletion is undone first, then whichever detach was built.
            /// </summary>
            protected override void UnExecute()
            {
                base.UnExecute();
                if (cmdRemoveSubUnitFromUnit != null)
                {
                    cmdRemoveSubUnitFromUnit.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdRemoveSubUnitFromUnit);
                }
                if (cmdRemoveUnitFromMedium != null)
                {
                    cmdRemoveUnitFromMedium.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdRemoveUnitFromMedium);
                }
            }
        }

        /// <summary>
        /// Used for a SwitchingDevice in a HardwareTree. The device is unassigned from its PLC
        /// first.
        /// </summary>
        protected class CmdDeleteSwitchingDeviceNodeAndRemoveElement : CmdDeleteNodeAndRemoveElement
        {
            private static ResourceText typeName = new ResourceText("CmdDeleteSwitchingDeviceNodeAndRemoveElementTypeName");
            CmdUnAssignSwitchingDeviceFromPLC cmdUnAssignSwitchingDevice;
            /// <summary>
            /// keepSwitchingPoints is passed to the base as its keepMeasuringPoints flag. It
            /// therefore decides whether measuring-point children go to lost-and-found.
            /// </summary>
            public CmdDeleteSwitchingDeviceNodeAndRemoveElement(ProjectBase projectBase, TreeModel treeModel, BaseNode nodeToBeDeleted, BaseNode parentNode, bool deleteSubNodes, bool keepSwitchingPoints, bool isMasterCommand, Object navigationObject)
                : base(projectBase, treeModel, nodeToBeDeleted, parentNode, deleteSubNodes, keepSwitchingPoints, isMasterCommand, navigationObject)
            {
                SwitchingDevice switchingDevice = nodeToBeDeleted.Data as SwitchingDevice;
                if (switchingDevice == null)
                {
                    throw new ArgumentOutOfRangeException("Node to be deleted doesn't contain a SwitchingDevice");
                }
                if (switchingDevice.PLC != null)
                {
                    this.cmdUnAssignSwitchingDevice = new CmdUnAssignSwitchingDeviceFromPLC(switchingDevice.PLC, switchingDevice, navigationObject);
                }
            }

            public override ResourceText TypeName
            {
                get
                {
                    return CmdDeleteSwitchingDeviceNodeAndRemoveElement.typeName;
                }
            }

            /// <summary>
            /// The PLC relation is cut before the base deletion.
            /// </summary>
            protected override void Execute()
            {
                if (cmdUnAssignSwitchingDevice != null)
                {
                    cmdUnAssignSwitchingDevice.ExecuteCommand();
                    AddNewExecutedCommandForRollback(cmdUnAssignSwitchingDevice);
                }
                base.Execute();
            }

            /// <summary>
            /// Mirrors Execute: the base deletion is undone first, then the device is reassigned to
            /// its PLC.
            /// </summary>
            protected override void UnExecute()
            {
                base.UnExecute();
                if (cmdUnAssignSwitchingDevice != null)
                {
                    cmdUnAssignSwitchingDevice.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdUnAssignSwitchingDevice);
                }
            }

            public override String ToString()
            {
                return "'remove SwitchingDevice " + this.nodeToBeDeleted.Data.ToString() + " and delete the node " + this.nodeToBeDeleted.ToString() + "'";
            }
        }
    }
}
