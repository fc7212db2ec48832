#region Using Directives

using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using System.Collections;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

#endregion // Using Directives

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    /// <summary>
    /// Private Command to be only called from CmdDrogElementToTree. CmdCreateElementLinkAndCreateNode creates 
    /// a node in the tree as well as an element to be put into the link. Sometimes it creates even more for example
    /// creating a medium link and putting a mp and it creates a cc link for a supplier agreement too. A link can only 
    /// be created for a medium, a supplyAgreement or a MeasuringPointBase
    /// </summary>
    public class CmdCreateElementLinkAndCreateNode : CmdTreeModel
    {
        #region Protected variables

        /// <summary>
        /// The protected variable "destinationParentNode".
        /// </summary>
        private BaseNode destinationParentNode;

        /// <summary>
        /// The protected variable "CmdAddElement".
        /// </summary>
        private CmdAddElementToProjectBase cmdAddElement;

        /// <summary>
        /// The protected variable "CmdCreateNode".
        /// </summary>
        private CmdCreateNode cmdCreateNode;

        /// <summary>
        /// The protected variable "ProjectBase".
        /// </summary>
        private ProjectBase projectBase;

        /// <summary>
        /// The protected variable "ElementToBePutInLink".
        /// </summary>
        private ConfigurableElement elementToBePutInLink;
        #endregion // Protected Variables

        #region Public properties

        /// <summary>
        /// Gets a list of command which create the links for nodes on the tracks between the main node to be created with
        /// the destination parent node - means creates links and a new nodes at the existing tracks.
        /// </summary>
        public IList<CmdCreateElementLinkAndCreateNode> CmdCreateLinksForSiblingNodes
        {
            get { return cmdCreateLinksForSiblingNodes; }
        }

        /// <summary>
        /// Gets the CmdCreateLink which created the main node "CmdCreateNode".
        /// </summary>
        public CmdCreateNode CmdCreateNode
        {
            get { return cmdCreateNode; }
        }

        #endregion // Public properties

        #region Create method

        /// <summary>
        /// This method returns a instance of CmdCreateElemeentLinkAndCreateNode. Depending on the type of the 
        /// destination parent node either a CmdCreateMPBaseLinkAndCreateNode, a CmdCreateMediumLnkAndCreateNode or a 
        /// CmdCreateSupplyAgreementLinkAndCreateNode is returned. These classes derive from the classes decribed above.
        /// </summary> 
        /// <param name="projectBase">The project base.
        /// </param>
        /// <param name="treeModel">The tree model
        /// </param>
        /// <param name="destinationParentNode">The destination parent node
        /// </param>
        /// <param name="elementToBePutInLink">The element to be put in link</param>
        /// <param name="isMasterCommand">if set to <c>true</c> [is master command].
        /// </param>
        /// <param name="navigationObject">The navigation element.
        /// </param>        /// <returns>
        /// An instance of an CmdCreateElementLinkAndCreateNode:
        /// </returns>        /// 
        public static CmdCreateElementLinkAndCreateNode Create(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBePutInLink, bool isMasterCommand, object navigationObject)
        {
            // Both checks run before any type test, so a null element or tree model fails with its
            // own parameter name instead of falling through to the range error below.
            if (elementToBePutInLink == null)
                throw new ArgumentNullException("elementToBePutInLink");
            if (treeModel== null)
                throw new ArgumentNullException("treeModel");
            // Every branch also requires a CostcenterTree, so the same element dropped into any
            // other tree model ends at the exception below rather than in a subclass.
            if (elementToBePutInLink is MeasuringPointBase && treeModel is CostcenterTree)
            {
                // The measuring point branch is tested first; an element that is both a
                // MeasuringPointBase and one of the other types always gets the measuring point
                // command.
                return new CmdCreateMPBaseLinkAndCreateNode(projectBase, treeModel, destinationParentNode, elementToBePutInLink, isMasterCommand, navigationObject);
            }
            else if (elementToBePutInLink is SupplierAgreement && treeModel is CostcenterTree)
            {
                return new CmdCreateSupplyAgreementLinkAndCreateNode(projectBase, treeModel, destinationParentNode, elementToBePutInLink, isMasterCommand, navigationObject);
            }
            else if (elementToBePutInLink is Medium && treeModel is CostcenterTree)
            {               
                return new CmdCreateMediumLinkAndCreateNode(projectBase, treeModel, destinationParentNode, elementToBePutInLink, isMasterCommand, navigationObject);
            }

            // Reached for any element type other than the three handled above, or for a tree model
            // that is not a CostcenterTree.
            throw new ArgumentOutOfRangeException("Internal Error: Links can only be created for MeasuringPointBase,SupplierAgreement or Medium");            
        }

        #endregion // Create method

        #region Private class variables

        /// <summary>
        /// the private variable "cmdCreateLinksForSiblingNodes".
        /// </summary>
        private IList<CmdCreateElementLinkAndCreateNode> cmdCreateLinksForSiblingNodes = new List<CmdCreateElementLinkAndCreateNode>();

        #endregion //Private class variables

        #region Contructor

        /// <summary>
        /// Initializes a new instance of the "CmdCreateElemeentLinkAndCreateNode" class.
        /// </summary>
        /// <param name="projectBase">The project base.</param>
        /// <param name="treeModel">The tree model</param>
        /// <param name="destinationParentNode">The destination parent node</param>
        /// <param name="elementToBePutInLink">The element to be put in link</param>
        /// <param name="isMasterCommand">The is master command</param>
        /// <param name="navigationObject">The navigation element.</param>
        protected CmdCreateElementLinkAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBePutInLink, bool isMasterCommand, object navigationObject)
            : base(treeModel, isMasterCommand, navigationObject)
        {
            // The tree model is not checked here; it is passed on to the base constructor as
            // given.
            if (destinationParentNode == null)
                throw new ArgumentNullException("destinationParentNode");
            if (elementToBePutInLink == null)
                throw new ArgumentNullException("elementToBePutInLink");
            if (projectBase == null)
                throw new ArgumentNullException("projectBase");
            // The subclasses read these fields right after this base constructor returns, while
            // building their own commands, so all three are set before any subclass code runs.
            this.destinationParentNode = destinationParentNode;
            this.elementToBePutInLink = elementToBePutInLink;
            this.projectBase = projectBase;
        }

        #endregion // Contructor

        #region Overrriden properties
        /// <summary>
        /// Gets the type name of the new instance
        /// </summary>
        public override ResourceText TypeName
        {
            get { return typeName; }
        }
        #endregion // OverriddenProperties

        #region Overriden methods

        /// <summary>
        /// This method will add this command instance to the rollback stack when it is done.
        /// It only calls the AddElement commmand and calls the 
        /// createNode command.Every inheriting class can override this method to add its 
        /// specifica commands and then call the BaseClass Method. 
        /// </summary>
        protected override void Execute()
        {
            // command to add the link into the project base
            cmdAddElement.ExecuteCommand();
            // Each step is pushed onto the rollback stack right after it succeeds, so a failure in
            // a later step can roll back only what has already been done.
            AddNewExecutedCommandForRollback(cmdAddElement);

            // create the node in the tree
            cmdCreateNode.ExecuteCommand();
            // The node is created after the link is added to the project base, so the node's data
            // already belongs to the project when the tree sees it.
            AddNewExecutedCommandForRollback(cmdCreateNode);
        }

        /// <summary>
        /// This method executes all the sibling commmands of this command
        /// </summary>
        protected void ExecuteSiblingCommands()
        {
            // Sibling commands run in list order and each one is recorded for rollback as soon as
            // it has run; an empty list does nothing.
            foreach (CmdCreateElementLinkAndCreateNode cmd in cmdCreateLinksForSiblingNodes)
            {
                cmd.ExecuteCommand();
                AddNewExecutedCommandForRollback(cmd);
            }
        }

        /// <summary>
        /// This method unexecutes all the sibling commmands of this command
        /// </summary>
        protected void UnExecuteSiblingCommands()
        {
            // Siblings are undone in the same order in which they were executed, not in reverse.
            foreach (CmdCreateElementLinkAndCreateNode cmd in cmdCreateLinksForSiblingNodes)
            {
                cmd.UnExecuteCommand();
                AddNewUnExecutedCommandForRollback(cmd);
            }
        }

        /// <summary>
        /// This method will add this command instance to the rollback stack when it is done.
        /// It only undoes the createNode command and the AddElement commmand. 
        /// Every derived class should implement own unexecute and add their own commands and 
        /// call the base method to do the updating of the elements when all derived classes 
        /// have added their commands.
        /// </summary>
        protected override void UnExecute()
        {
            // Undo runs in the reverse order of Execute: the node goes before the link leaves the
            // project base, so the tree never holds a node whose data has already been removed.
            cmdCreateNode.UnExecuteCommand();
            AddNewUnExecutedCommandForRollback(cmdCreateNode);

            cmdAddElement.UnExecuteCommand();
            AddNewUnExecutedCommandForRollback(cmdAddElement);
        }

        /// <summary>
        /// This method returns the name for the link and the node that will be created by this instance.
        /// </summary>
        /// <returns>A string with the name of the new element.</returns>
        public override string ToString()
        {
            // Used as the command's display text; it calls ToString on the element and the parent
            // node, which the constructor has already checked are not null.
            return "\'Create link for the element " + elementToBePutInLink.ToString() + " and create a node under " + destinationParentNode.ToString() + "\'";
        }

        #endregion // Overridden methods

        #region private class attributes

        /// <summary>
        /// One shared resource key for every instance and subclass that does not override TypeName.
        /// </summary>
        private static ResourceText typeName = new ResourceText("CmdCreateElementLinkAndCreateNodeTypeName");

        #endregion //Private class attributes

        #region CmdCreateMediumLinkAndCreateNodeClass
        /// <summary>
        /// This class creates a new medium link and puts a medium into it. It also creates a new node
        /// into the tree. 
        /// </summary>
        protected class CmdCreateMediumLinkAndCreateNode : CmdCreateElementLinkAndCreateNode
        {
            #region Protected variables

            /// <summary>
            /// The protected variable "cmdAddMediumLinkToCC".
            /// </summary>
            protected CmdAddMediumLinkToCC cmdAddMediumLinkToCC;

            /// <summary>
            /// The protected variable "mediumToBePutInLink".
            /// </summary>
            private Medium mediumToBePutInLink;

            /// <summary>
            /// the private variable "mediumLink".
            /// </summary>
            private MediumLink mediumLink;

            #endregion // Protected Variables   

            #region Constructors and Destructors

            /// <summary>
            /// Initializes a new instance of the "CmdCreateMediumLinkAndCreateNode" class.
            /// </summary>
            /// <param name="projectBase">The ProjectBase.</param>
            /// <param name="treeModel">The TreeModel</param>
            /// <param name="destinationParentNode">The destination parent node</param>
            /// <param name="elementToBePutInLink">The element to be put in the link</param>
            /// <param name="isMasterCommand">The is master command</param>
            /// <param name="navigationObject">The navigation element.</param>
            public CmdCreateMediumLinkAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBePutInLink, bool isMasterCommand, object navigationObject)
                : base(projectBase, treeModel, destinationParentNode, elementToBePutInLink, isMasterCommand, navigationObject)
            {
                // The factory routes only Medium elements here, so this cast yields a medium; a
                // direct call with another type would leave the field null.
                mediumToBePutInLink = elementToBePutInLink as Medium;
               
                // The medium link wraps the medium; this link, not the medium itself, is what goes
                // into the project base and into the node.
                mediumLink = new MediumLink(mediumToBePutInLink);
               
                // cmdAddElement and cmdCreateNode are built in the constructor because the base
                // Execute and UnExecute use them without a null check.
                cmdAddElement = new CmdAddElementToProjectBase(projectBase, mediumLink, navigationObject);
              
                // The new node hangs directly under the drop target.
                // CmdCreateMPBaseLinkAndCreateNode reads NewNode from this command before it has
                // run.
                cmdCreateNode = new CmdCreateNode(treeModel, destinationParentNode, mediumLink, isMasterCommand, navigationObject);
            }

            #endregion // Constructors and Destructors

            #region Overriden methods

            /// <summary>
            /// This method executes the command.
            /// </summary>    
            protected override void Execute()
            {
                // The link and its node must exist before the link is attached to the cost center
                // below.
                base.Execute();

                //find the costcenter
                BaseNode costCenterNode = destinationParentNode.GetFirstAncestorOfType(typeof(Costcenter));

                // The cost center is searched at execute time, from the drop target upward. If
                // there is none, the link is added to the project and the tree but to no cost
                // center.
                if (costCenterNode != null)
                {

                    // A node found by type can still hold other data; the as cast and null check
                    // cover that.
                    Costcenter costcenter = costCenterNode.Data as Costcenter;
                    if (costcenter != null)
                    {

                                    // Create a command to add the mediumlink to the costcenter  
                              cmdAddMediumLinkToCC = new CmdAddMediumLinkToCC( costcenter, mediumLink, NavigationObject);

                    }
                }


                // if there is a command it is executed.
                if (cmdAddMediumLinkToCC != null)
                {
                    // Recorded after the base steps, so a rollback detaches the link from the cost
                    // center before the node and the project entry are removed.
                    cmdAddMediumLinkToCC.ExecuteCommand();
                    AddNewExecutedCommandForRollback(cmdAddMediumLinkToCC);
                }


            }


            /// <summary>
            /// This method unexecutes the command.
            /// </summary>
            protected override void UnExecute()
            {

                //delete medium link from cc
                // if there is a command it is executed.
                if (cmdAddMediumLinkToCC != null)
                {
                    // Detach from the cost center first, and only then let the base remove the
                    // node and the project entry, mirroring Execute.
                    cmdAddMediumLinkToCC.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdAddMediumLinkToCC);
                }

                base.UnExecute();
            }

            /// <summary>
            /// This method gives back a string representation of the instance.
            /// </summary>
            /// <returns>
            /// A new string
            /// </returns>
            public override string ToString()
            {
                return "\'Create a link for " + mediumToBePutInLink.ToString() + " and create a node under " + destinationParentNode.ToString() + "\'";
            }

            #endregion // Overriden methods
        }
        #endregion // CmdCreateMediumLinkAndCreateNodeClass

        #region CmdCreateMPBaseLinkAndCreateNodeClass

        /// <summary>
        /// This class derives from command create medium link and put a mp base into it. It is used when a measurmentPointBase
        /// was dragged and dropped at an inexisting medium link. Sometimes which supports now a worksheet.
        /// </summary>
        protected class CmdCreateMPBaseLinkAndCreateNode : CmdCreateElementLinkAndCreateNode
        {
            /// <summary>
            /// The protected variable "measuringpointBaseToBePutInLink".
            /// </summary>
            private MeasuringPointBase measuringPointBaseToBePutInLink;

            /// <summary>
            /// The protected variable "cmdAddMPLinkToMediumLink".
            /// </summary>
            private CmdAddMPBaseLinkToMediumLink cmdAddMPBaseLinkToMediumLink;

            /// <summary>
            /// the private variable "measuringPointLink".
            /// </summary>
            private MeasuringPointBaseLink measuringPointBaseLink;
            private CmdCreateMediumLinkAndCreateNode cmdCreateMediumLinkAndCreateNode;
                  
            #region Contructor

            /// <summary>
            /// Initializes a new instance of the "CmdCreateMPBaseLinkAndCreateNode" class.
            /// </summary>
            /// <param name="projectBase">The ProjectBase.</param>
            /// <param name="treeModel">The Cmdtreemodel</param>
            /// <param name="destinationParentNode">The destination parent node</param>
            /// <param name="elementToBePutInLink">The element to be put in the link</param>
            /// <param name="isMasterCommand">The is master command</param>
            /// <param name="navigationObject">The navigation element.</param>
            public CmdCreateMPBaseLinkAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, 
                ConfigurableElement elementToBePutInLink, 
                bool isMasterCommand, object navigationObject)
                : base(projectBase, treeModel, destinationParentNode, elementToBePutInLink, isMasterCommand, navigationObject)
            {
                // The factory routes only MeasuringPointBase elements here; the medium of the
                // point is required below to match or create a medium link.
                measuringPointBaseToBePutInLink = elementToBePutInLink as MeasuringPointBase;

                // A measuring point with no medium cannot be placed, because both the match
                // against an existing link and the creation of a new link use its medium type.
                if (measuringPointBaseToBePutInLink.Medium == null)
                    throw new ArgumentNullException("measuringPointBaseToBePutInLink.Medium");

                // Create the MeasuringPointBaseLink using the MeasuringPoint created by the drog, the medium is already there 
                //if existing:
                measuringPointBaseLink =new MeasuringPointBaseLink(measuringPointBaseToBePutInLink);

                // Dropping inside an existing medium link: the point must go under that link, so
                // its medium type must match.
                BaseNode mediumLinkNode = destinationParentNode.GetFirstAncestorOfType(typeof(MediumLink));
                if (mediumLinkNode != null)
                {

                    // For example, a point of one medium type dropped under a link of another type
                    // is rejected here, before anything is executed.
                    if ((mediumLinkNode.Data as MediumLink).Medium.Type != measuringPointBaseToBePutInLink.Medium.Type)
                        throw new ArgumentOutOfRangeException("Medium types must be same.");

                    // The new node is placed under the drop target itself, not under the medium
                    // link node found above.
                    cmdCreateNode = new CmdCreateNode(treeModel, destinationParentNode, measuringPointBaseLink, isMasterCommand, navigationObject);
                }
                else
                {
                    // there is no exisitng medium link
                    // It could be there is one in the dropped to tree model but we must find the costcenter node and check if there is a 
                    // medium link with the same medium as the mesaruing point with the main node but this check will be done while 
                    // execution. The costcenter must exist in the tree.
                    BaseNode costcenterNode = destinationParentNode.GetFirstAncestorOfType(typeof(Costcenter));
                    // Without a medium link or a cost center above the drop target there is
                    // nowhere to put the point, so construction fails.
                    if (costcenterNode == null)
                        // it has no costcenter as parent
                        throw new ArgumentOutOfRangeException("MeasuringPointBase must have a CostCenter or MediumLink as parent.");

                    // check if there is a medium link with the same type as the mp type somewhere in the tree, the tree at drog has not these new links created
                    // as the tree model is set to the actual tree model when execution occurs
                    // at this place in here, there is no medium link in the cc.               
                    BaseNode mediumLinkNodeToBeCreated = null;
                    // Only the first medium link of the cost center with a matching medium type is
                    // used; later matches are ignored.
                    foreach (MediumLink medlink in (costcenterNode.Data as Costcenter).MediumLinks)
                    {
                        if (medlink.Medium.Type == measuringPointBaseToBePutInLink.Medium.Type)
                        {
                            // The link can exist in the cost center data without a node in this
                            // tree model, in which case this returns no node and a new medium link
                            // is created below.
                            mediumLinkNodeToBeCreated = treeModel.GetNodeWithDataID(medlink.ID);
                            break;
                        }
                    }
                    // No usable medium link node was found, so a nested command will create one
                    // from the point's own medium, directly under the cost center node.
                    if (mediumLinkNodeToBeCreated == null)
                    {
                        // create a medium link node with createMediumLinkAnd node and get the medium from the mp
                        cmdCreateMediumLinkAndCreateNode = new CmdCreateMediumLinkAndCreateNode(projectBase, treeModel, costcenterNode, measuringPointBaseToBePutInLink.Medium, isMasterCommand, navigationObject);
                        // the medium link node was created 
                        mediumLinkNodeToBeCreated = cmdCreateMediumLinkAndCreateNode.cmdCreateNode.NewNode;
                    }
                    // create the node under the medium link node
                    cmdCreateNode = new CmdCreateNode(treeModel, mediumLinkNodeToBeCreated, measuringPointBaseLink, isMasterCommand, navigationObject);
                }
                // Create command to add the measuringpointbaselink into the project base
                cmdAddElement = new CmdAddElementToProjectBase(projectBase, measuringPointBaseLink, navigationObject);

            }
            #endregion // Contructor

            /// <summary>
            /// This method has to be called before anything is done. It sets the
            /// destination node which was before the set command to the new created node of the createmediumlinkaundcreate node
            /// </summary>
            private void PreExecution()
            {
                // set destination node to the new created node if a new medium link was created on the executiond
                BaseNode costCenterNode = destinationParentNode.GetFirstAncestorOfType(typeof(Costcenter));
                // Only matters when a nested medium link command is pending. The tree may have
                // changed since construction, and a matching medium link may already exist by now.
                if (costCenterNode != null && cmdCreateMediumLinkAndCreateNode!= null)
                {
                    BaseNode destinationMediumLinkNode = null;
                    // Same first-match rule on medium type as in the constructor, now applied to
                    // the current tree model.
                    foreach (MediumLink medlink in (costCenterNode.Data as Costcenter).MediumLinks)
                    {
                        if (medlink.Medium.Type == measuringPointBaseToBePutInLink.Medium.Type)
                        {
                            destinationMediumLinkNode = TreeModel.GetNodeWithDataID(medlink.ID);
                            break;
                        }
                    }
                    // If a matching link with a node now exists, the point is placed under it and
                    // the nested creation is dropped, so no second medium link of the same type is
                    // made.
                    if (destinationMediumLinkNode != null)
                    {
                        // This check always passes, because the loop selected the link by the same
                        // medium type; it guards the cast and the comparison below.
                        if ((destinationMediumLinkNode.Data as MediumLink).Medium.Type != measuringPointBaseToBePutInLink.Medium.Type)
                            throw new ArgumentOutOfRangeException("Internal error: Medium types must be same.");
                        // there is a mediumlink so a node has to be created
                        cmdCreateNode = new CmdCreateNode(TreeModel, destinationMediumLinkNode, measuringPointBaseLink, IsMasterCommand, NavigationObject);

                        // the createmediumlinkandcreate command is not used

                        cmdCreateMediumLinkAndCreateNode = null;
                    }
                }
            }

            #region Overriden methods

            /// <summary>
            /// This method executes the command.
            /// </summary>    
            protected override void Execute()
            {
                // Must run before base.Execute, because it may replace cmdCreateNode, and the base
                // executes that field.
                PreExecution();
                base.Execute();

                MediumLink mediumLinkOfMeasuringPoint = null;

                // A medium link created by the nested command becomes the parent data of the point
                // link.
                if (cmdCreateMediumLinkAndCreateNode != null)
                {
                    // when the mediumlink node is created, the medium link is added to its data so the parent of the mp link node must be the data of the medium link
                    // This link is needed for adding the mp link node to the medium link.
                    cmdCreateMediumLinkAndCreateNode.ExecuteCommand();
                    AddNewExecutedCommandForRollback(cmdCreateMediumLinkAndCreateNode);

                    // The nested command's node data is the new MediumLink, so the point link
                    // attaches to that link.
                    mediumLinkOfMeasuringPoint = cmdCreateMediumLinkAndCreateNode.cmdCreateNode.NewNode.Data as MediumLink;

                }
                else
                {
                    // there must be an exising medium link in which the new mp base link can be put.
                    // get the data of the parent node.
                    BaseNode mediumLinkNode = cmdCreateNode.NewNode.GetFirstAncestorOfType(typeof(MediumLink));
                    // The medium link is read from the node's ancestors. If no medium link node
                    // lies above the new node, the point link is not added to any medium link.
                    if (mediumLinkNode != null)
                    {
                        mediumLinkOfMeasuringPoint = mediumLinkNode.Data as MediumLink;
                    }
                }

                // now the command to add the measuringpoint link to the medium link is created               
                if (mediumLinkOfMeasuringPoint != null)
                {
                    // Built at execute time because the target medium link is known only after the
                    // steps above.
                    cmdAddMPBaseLinkToMediumLink = new CmdAddMPBaseLinkToMediumLink(mediumLinkOfMeasuringPoint, measuringPointBaseLink, NavigationObject);
                }

                // if there is a command it is executed.
                if (cmdAddMPBaseLinkToMediumLink != null)
                {
                    cmdAddMPBaseLinkToMediumLink.ExecuteCommand();
                    AddNewExecutedCommandForRollback(cmdAddMPBaseLinkToMediumLink);
                }


                // Siblings run last, after the main node and its links are in place.
                ExecuteSiblingCommands();
            }

            /// <summary>
            /// This method unexecutes teh command
            /// </summary>
            protected override void UnExecute()
            {

                // Undo runs in the reverse order of Execute: siblings first, then the point link,
                // then the nested medium link, then the base steps.
                UnExecuteSiblingCommands();

                // if there is a command it is executed.
                if (cmdAddMPBaseLinkToMediumLink != null)
                {
                    cmdAddMPBaseLinkToMediumLink.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdAddMPBaseLinkToMediumLink);
                }

                // if medium linik command was executed remove it
                if (cmdCreateMediumLinkAndCreateNode != null)
                {
                    // The nested command is null if PreExecution found an existing link, so only a
                    // medium link that this command created is removed.
                    cmdCreateMediumLinkAndCreateNode.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdCreateMediumLinkAndCreateNode);
                }
                // The point link node and its project entry go last, after nothing refers to them
                // any more.
                base.UnExecute();
            }

            /// <summary>
            /// This method gives back a string representation of the instance.
            /// </summary>
            /// <returns>
            /// A new string
            /// </returns>
            public override string ToString()
            {
                // Shows the measuring point rather than the link, so the undo text names what the
                // user dropped.
                return "\'Create a link for " + measuringPointBaseToBePutInLink.ToString() + " and create a node under " + destinationParentNode.ToString() + "\'";
            }
            #endregion // override methods
        }
        #endregion // CmdCreateMPBaseLinkAndCreateNodeClass

        #region CmdCreateSupplyAgreementLinkAndCreateNodeClass

        /// <summary>
        /// This class creates a new supplyAgreementLink and puts a supplyagreement into it. It also creates a new node
        /// into the tree.
        /// </summary>
        protected class CmdCreateSupplyAgreementLinkAndCreateNode : CmdCreateElementLinkAndCreateNode
        {
            #region Protected variables

            /// <summary>
            /// The protected variable "supplyAgreementToBePutInLink".
            /// </summary>
            private SupplierAgreement supplyAgreementToBePutIntoLink;

            /// <summary>
            /// The protected variable "supplyAgreementLink"
            /// </summary>
            private SupplyAgreementLink supplyAgreementLink;

            #region From some costcenter

            /// <summary>
            /// The protected variable "CmdAddSupplyAgreementLinkToCC".
            /// </summary>
            protected CmdAddSupplyAgreementLinkToCC cmdAddSupplyAgreementLinkToCC;

            #endregion // From some costcenter


            #region From some mediumlink

            /// <summary>
            /// The protected variable "CmdAddSupplyAgreementLinkToMediumLink".
            /// </summary>
            protected CmdAddSupplyAgreementLinkToMediumLink cmdAddSupplyAgreementLinkToMediumLink;            

            #endregion // From some mediumlink

            /// <summary>
            /// The private variable cmdUpdateValidFrom
            /// This command is used to update the valid from date of the link.
            /// </summary>
            private CmdUpdateProperty cmdUpdateValidFrom;

            /// <summary>
            /// Th private variable cmdUpdateValidTo           
            /// </summary>
            private CmdUpdateProperty cmdUpdateValidTo;
            #endregion // Protected Variables            

            #region Contructor

            /// <summary>
            /// Initializes a new instance of the "CmdCreateSupplyAgreementLinkAndCreateNode" class.
            /// </summary>
            /// <param name="projectBase">The ProjectBase.</param>
            /// <param name="treeModel">The TreeModel</param>
            /// <param name="destinationParentNode">The destination parent node</param>
            /// <param name="elementToBePutInLink">The element to be put in the link</param>
            /// <param name="isMasterCommand">The is master command</param>
            /// <param name="navigationObject">The navigation element.</param>
            public CmdCreateSupplyAgreementLinkAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBePutInLink, bool isMasterCommand, object navigationObject)
                : base(projectBase, treeModel, destinationParentNode, elementToBePutInLink, isMasterCommand, navigationObject)
            {


                // The factory routes only SupplierAgreement elements here; the link copies its
                // validity dates by the property commands below.
                supplyAgreementToBePutIntoLink = elementToBePutInLink as SupplierAgreement;

                // The link wraps the agreement; both the project entry and the node use the link.
                supplyAgreementLink = new SupplyAgreementLink(supplyAgreementToBePutIntoLink);

                // command to add the supplyAgreementLink into the project base
                cmdAddElement = new CmdAddElementToProjectBase(projectBase, supplyAgreementLink, navigationObject);
                // node of the suypply agreement link is created                
                
                cmdCreateNode = new CmdCreateNode(treeModel, destinationParentNode, supplyAgreementLink, isMasterCommand, navigationObject);   
                
                
                // update valid from
                cmdUpdateValidFrom = CmdUpdateProperty.Create(projectBase,
                                                             supplyAgreementLink,
                                                             EntityPropertyEnum.ValidFrom.ToString(),
                                                             supplyAgreementToBePutIntoLink.ValidFrom,
                                                             supplyAgreementLink.ValidFrom,
                                                             null);

                // update validTo 
                cmdUpdateValidTo = CmdUpdateProperty.Create(projectBase,
                                                       supplyAgreementLink,
                                                       EntityPropertyEnum.ValidTo.ToString(),
                                                       supplyAgreementToBePutIntoLink.ValidTo,
                                                       supplyAgreementLink.ValidTo,
                                                       null);

            }

            #endregion // Contructor

            #region Overriden methods

            /// <summary>
            /// This method executes the command.
            /// </summary>    
            protected override void Execute()
            {
                // The link must be in the project and the tree before it is attached to an owner
                // or its dates are set.
                base.Execute();

                //get the node with the costcenter In which the supplyAgreementLink should be created
                BaseNode destinationNode = destinationParentNode.GetFirstAncestorNotOfType(typeof(Folder));

                if (destinationNode != null)
                {
                    // Only owners that implement ISupplyAgreementLinksOwner can take the link;
                    // otherwise it stays in the project and the tree without an owner.
                    ISupplyAgreementLinksOwner desinationLinkOwner = destinationNode.Data as ISupplyAgreementLinksOwner;
                    if (desinationLinkOwner != null)
                    {
                        // The cost center check comes first; a medium link under a cost center
                        // matches it only if the path to the cost center passes just through
                        // folders.
                        if (destinationNode.IsOfTypeOrHasAncestorOfTypeIgnoreType(typeof(Costcenter), typeof(Folder)))
                        {

                            // Create a command to add the supplyAgreementLink to the costCenter  
                            cmdAddSupplyAgreementLinkToCC = new CmdAddSupplyAgreementLinkToCC( desinationLinkOwner as Costcenter, supplyAgreementLink, NavigationObject);

                        }
                        else if (destinationNode.IsOfTypeOrHasAncestorOfTypeIgnoreType(typeof(MediumLink), typeof(Folder)))
                        {
                            // Chosen only when no cost center is found above through folders
                            // alone.
                            cmdAddSupplyAgreementLinkToMediumLink = new CmdAddSupplyAgreementLinkToMediumLink(desinationLinkOwner as MediumLink, supplyAgreementLink, NavigationObject);
                        }
                    }
                     
                }
               
                // if there is a command it is executed.
                if (cmdAddSupplyAgreementLinkToCC != null)
                {
                    // At most one of the two owner commands is executed, the cost center one
                    // first.
                    cmdAddSupplyAgreementLinkToCC.ExecuteCommand();
                    AddNewExecutedCommandForRollback(cmdAddSupplyAgreementLinkToCC);
                }
                else if (cmdAddSupplyAgreementLinkToMediumLink != null)
                {
                    cmdAddSupplyAgreementLinkToMediumLink.ExecuteCommand();
                    AddNewExecutedCommandForRollback(cmdAddSupplyAgreementLinkToMediumLink);
                }

               // Execute valid from and valid to command
               if (cmdUpdateValidFrom != null)
               {
                   // The dates are copied only after the link is attached, so the owner already
                   // holds the link when its dates change.
                   cmdUpdateValidFrom.ExecuteCommand();
                   AddNewExecutedCommandForRollback(cmdUpdateValidFrom);

               }
               if (cmdUpdateValidTo != null)
               {
                   cmdUpdateValidTo.ExecuteCommand();
                   AddNewExecutedCommandForRollback(cmdUpdateValidTo);
               }
               
               // Siblings run last, after the link is attached and its dates are set.
               ExecuteSiblingCommands();
            }

           
            /// <summary>
            /// This method unexecutes the command.
            /// </summary>
            protected override void UnExecute()
            {
                // Strict reverse of Execute: siblings, ValidTo, ValidFrom, owner, then the base
                // steps.
                UnExecuteSiblingCommands();

                // ValidTo is undone before ValidFrom, the reverse of the order in which they were
                // set.
                if (cmdUpdateValidTo != null)
                {
                    cmdUpdateValidTo.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdUpdateValidTo);
                }
                if (cmdUpdateValidFrom != null)
                {
                    cmdUpdateValidFrom.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdUpdateValidFrom);

                }

                // if there is a command it is executed.
                if (cmdAddSupplyAgreementLinkToCC != null)
                {
                    // Same one-of-two choice as in Execute, so only the owner that received the
                    // link is reverted.
                    cmdAddSupplyAgreementLinkToCC.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdAddSupplyAgreementLinkToCC);
                }
                else if (cmdAddSupplyAgreementLinkToMediumLink != null)
                {
                    cmdAddSupplyAgreementLinkToMediumLink.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdAddSupplyAgreementLinkToMediumLink);
                }


                // The node and the project entry are removed last, once the link is detached from
                // its owner.
                base.UnExecute();
            }

            /// <summary>
            /// This method gives back a string representation of the instance.
            /// </summary>
            /// <returns>
            /// A new string
            /// </returns>
            public override string ToString()
            {
                // Shows the agreement rather than the link, so the undo text names what the user
                // dropped.
                return "\'Create a link for " + supplyAgreementToBePutIntoLink.ToString() + " and create a node under " + destinationParentNode.ToString() + "\'";
            }

            #endregion // Overriden methods
        }
        #endregion // CmdCreateSupplyAgreementLinkAndCreateNodeClass
    }   
}
