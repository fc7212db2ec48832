/*
 * Detaches a cost center formula measuring point from a medium link. If the link then has no
 * assigned children and still has a parent, a nested command also deletes the link's node from the
 * cost center tree. Undo runs in the reverse order: it first undoes the nested deletion, then adds
 * the formula measuring point back.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
	public class CmdRemoveCCFormulaMPFromMediumLink : CommandBase
	{
		private static readonly ResourceText typeName = new ResourceText("CmdRemoveCCFormulaMPFromMediumLinkTypeName");
		private MediumLink mediumLink;
		private CostCenterFormulaMeasuringPoint ccFormulaMP;
		/// <summary>
		/// Stays null until Execute finds the link empty, so UnExecute can tell from this field
		/// alone whether a node deletion has to be reversed.
		/// </summary>
		private CmdDeleteNodeAndRemoveElement cmdDeleteMediumLinkNodeAndRemoveElement;
		public CmdRemoveCCFormulaMPFromMediumLink(MediumLink mediumLink, CostCenterFormulaMeasuringPoint ccFormulaMP, object navigationObject) : base(navigationObject)
		{
			if (mediumLink == null)
			{
				throw new ArgumentNullException("mediumLink");
			}
			if (ccFormulaMP == null)
			{
				throw new ArgumentNullException("ccFormulaMP");
			}
			this.mediumLink = mediumLink;
			this.ccFormulaMP = ccFormulaMP;
		}
		protected override void Execute()
		{
			this.mediumLink.RemoveFormulaMeasuringPoint(this.ccFormulaMP);
			// The child count is read after the removal, so it only reaches 0 when this formula
			// measuring point was the link's last assigned child.
			if (this.mediumLink.GetAssignedChildrenCount() == 0 && this.mediumLink.Parent != null)
			{
				BaseNode nodeWithDataID = this.mediumLink.Project.CostcenterTree.GetNodeWithDataID(this.mediumLink.ID);
				// The delete command is created on the first run only, and later runs (redo) reuse
				// it, so undo and redo always act on the same command object.
				if (this.cmdDeleteMediumLinkNodeAndRemoveElement == null)
				{
					this.cmdDeleteMediumLinkNodeAndRemoveElement = CmdDeleteNodeAndRemoveElement.Create(nodeWithDataID.Data.Project, this.mediumLink.Project.CostcenterTree, nodeWithDataID, nodeWithDataID.Parent, true, false, true, base.NavigationObject);
				}
				if (this.cmdDeleteMediumLinkNodeAndRemoveElement != null)
				{
					this.cmdDeleteMediumLinkNodeAndRemoveElement.ExecuteCommand();
					// Registering the nested command with the base class lets a rollback of this
					// command also cover the node deletion.
					base.AddNewExecutedCommandForRollback(this.cmdDeleteMediumLinkNodeAndRemoveElement);
				}
			}
		}
		protected override void UnExecute()
		{
			// The link node is restored before the formula measuring point is added back to the
			// link, which is the reverse of the order used in Execute.
			if (this.cmdDeleteMediumLinkNodeAndRemoveElement != null)
			{
				this.cmdDeleteMediumLinkNodeAndRemoveElement.UnExecuteCommand();
				base.AddNewUnExecutedCommandForRollback(this.cmdDeleteMediumLinkNodeAndRemoveElement);
			}
			this.mediumLink.AddFormulaMeasuringPoint(this.ccFormulaMP);
		}
		public override ResourceText TypeName
		{
			get
			{
				return CmdRemoveCCFormulaMPFromMediumLink.typeName;
			}
		}
		public override string ToString()
		{
			return "'Remove CostCenterFormulaMP" + this.ccFormulaMP.ToString() + " from MediumLink " + this.mediumLink.ToString();
		}
	}
}
