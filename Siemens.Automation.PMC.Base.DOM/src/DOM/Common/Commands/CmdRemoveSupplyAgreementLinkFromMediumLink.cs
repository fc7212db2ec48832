/*
 * Removes a supply agreement link from a medium link as an undoable command. When the removal
 * leaves the medium link with no assigned children while it still has a parent, Execute also
 * deletes the medium link's node from the project's cost center tree through a child delete
 * command. UnExecute works in reverse order: it first undoes that node deletion, if there was one,
 * and then adds the link back.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    /// <summary>
    /// Command to remove a supplyAgreementLink from medium link.
    /// </summary>
   public class CmdRemoveSupplyAgreementLinkFromMediumLink:CommandBase
    {
        #region Data members
        private MediumLink mediumLink;
        private SupplyAgreementLink supplyAgreementLink;
        /// <summary>
        /// Created on the first Execute that empties the medium link and null until then; UnExecute
        /// uses null to decide whether there is a node deletion to undo.
        /// </summary>
        private CmdDeleteNodeAndRemoveElement cmdDeleteMediumLinkNodeAndRemoveElement;
        #endregion

        public CmdRemoveSupplyAgreementLinkFromMediumLink(MediumLink mediumLink, SupplyAgreementLink supplyAgreementLink, object navigationObject)
            :base(navigationObject)
        {
            if (mediumLink == null)
            {
                throw new ArgumentNullException("mediumLink");
            }
            if (supplyAgreementLink == null)
            {
                throw new ArgumentNullException("supplyAgreementLink");
            }

            this.mediumLink = mediumLink;
            this.supplyAgreementLink = supplyAgreementLink;
        }

        protected override void Execute()
        {
            // The link is removed before the count check so that the count below already reflects
            // this removal.
            mediumLink.RemoveSupplyAgreementLink(supplyAgreementLink);
            // For example, removing the only link gives a count of 0, so the node goes; a medium
            // link without a parent keeps its node.
            if (mediumLink.GetAssignedChildrenCount() == 0 && mediumLink.Parent != null)
            {
                BaseNode mediumLinkNode = mediumLink.Project.CostcenterTree.GetNodeWithDataID(mediumLink.ID);
                // Later executions reuse the same delete command, so undo and redo act on one
                // command object.
                if (cmdDeleteMediumLinkNodeAndRemoveElement == null)
                {
                    cmdDeleteMediumLinkNodeAndRemoveElement = CmdDeleteNodeAndRemoveElement.Create(mediumLinkNode.Data.Project, mediumLink.Project.CostcenterTree,
                                                    mediumLinkNode, mediumLinkNode.Parent, true, false, true,NavigationObject);
                }
                if (cmdDeleteMediumLinkNodeAndRemoveElement != null)
                {
                    cmdDeleteMediumLinkNodeAndRemoveElement.ExecuteCommand();
                    // Recorded after it ran so that a rollback of this command covers the node
                    // deletion too.
                    AddNewExecutedCommandForRollback(cmdDeleteMediumLinkNodeAndRemoveElement);
                }
            }
        }

        protected override void UnExecute()
        {
            if (cmdDeleteMediumLinkNodeAndRemoveElement != null)
            {
                // Restores the node before the link is re-added, the reverse of the order in
                // Execute.
                cmdDeleteMediumLinkNodeAndRemoveElement.UnExecuteCommand();
                AddNewUnExecutedCommandForRollback(cmdDeleteMediumLinkNodeAndRemoveElement);
            }
            mediumLink.AddSupplyAgreementLink(supplyAgreementLink);
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        /// <summary>
        /// Returns a description of the command.
        /// </summary>
        /// <returns>Description of the command.</returns>
        public override string ToString()
        {
            return "'Remove supplyAgreementLink" + supplyAgreementLink.ToString() + " from MediumLink " + mediumLink.ToString();
        }
        private static ResourceText typeName = new ResourceText("CmdRemoveSupplyAgreementLinkFromMediumLinkTypeName");
    }
}
