/*
 * Four undoable commands built on CommandBase, each checking its targets for null in the
 * constructor, applying a change in Execute and reversing it in UnExecute. CmdUpdateTask switches
 * a live task between a clone taken at construction and a backup supplied by the caller, both
 * applied through UpdateFrom. CmdRemoveSubCCFromCC and CmdAssignSubUnitToUnit each pair one child
 * operation with its inverse. CmdRemoveMPBaseLinkFromMediumLink also deletes the medium link's
 * tree node once the link is left with no children, through a nested delete command that it hands
 * to the base class's rollback lists.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
	public class CmdUpdateTask : CommandBase
	{
		/// <summary>
		/// Live task that both Execute and UnExecute overwrite in place.
		/// </summary>
		private Task task;
		/// <summary>
		/// Clone of the task taken in the constructor; Execute copies it back onto the live task,
		/// so a redo after an undo brings back the edited state.
		/// </summary>
		private Task taskWithModifications;
		/// <summary>
		/// Caller-supplied backup; UnExecute copies it onto the live task.
		/// </summary>
		private Task taskWithOutModifications;

		/// <summary>
		/// Static, so every instance shares one resource text.
		/// </summary>
		private static ResourceText typeName = new ResourceText("CmdUpdateTaskTypeName");
		public override ResourceText TypeName 
		{
			get { return typeName;}
		}

		/// <summary>
		/// The task passed in is expected to already hold the edits, since its clone becomes the
		/// state that Execute applies.
		/// </summary>
		public CmdUpdateTask(Task task, Task taskBackup, object navigationObject) : base(navigationObject)
		{
			if(task == null)
			{
				throw new ArgumentNullException("task");
			}

			if(taskBackup == null)
			{
				throw new ArgumentNullException("taskBackup");
			}

			this.task = task;
			this.taskWithOutModifications = taskBackup;
			this.taskWithModifications = task.PMCClone() as Task;
		}
		
		protected override void Execute()
		{
			task.UpdateFrom(this.taskWithModifications);
		}

		protected override void UnExecute()
		{
			task.UpdateFrom(this.taskWithOutModifications);
		}

		/// <summary>
		/// Erzeugt einen String, der das Command eindeutig darstellt
		/// </summary>
		/// <returns>Der erzeugte String</returns>
		public override string ToString()
		{
			return "'Update task " + task.ToString() + " ']";
		}
	}


	/// <summary>
	/// Removes a child cost center from its parent; UnExecute adds it back with AddCostcenterChild.
	/// </summary>
	public class CmdRemoveSubCCFromCC : CommandBase
	{
		private Costcenter costCenter;
		private Costcenter subCostcenterToRemove;

		private static ResourceText typeName = new ResourceText("CmdRemoveSubCCFromCC");
		public override ResourceText TypeName 
		{
			get { return typeName;}
		}

		public CmdRemoveSubCCFromCC(Costcenter costCenter, Costcenter subCostCenter, object navigationObject) : base(navigationObject)
		{
			if(costCenter == null)
			{
				throw new ArgumentNullException("costCenter");
			}
			if(subCostCenter == null)
			{
				throw new ArgumentNullException("subCostCenter");
			}
			this.costCenter = costCenter;
			this.subCostcenterToRemove = subCostCenter;
		}

		protected override void Execute()
		{
			this.costCenter.RemoveCostcenterChild(subCostcenterToRemove);
		}

		protected override void UnExecute()
		{
			this.costCenter.AddCostcenterChild(subCostcenterToRemove);
		}

		/// <summary>
		/// Erzeugt einen String, der das Command eindeutig darstellt
		/// </summary>
		/// <returns>Der erzeugte String</returns>
		public override string ToString()
		{
			return "'Remove subCostcenter" + subCostcenterToRemove.ToString() + " from CostCenter " + costCenter.ToString();
		}
	}

	public class CmdRemoveMPBaseLinkFromMediumLink : CommandBase
	{
		private MediumLink mediumLink;
		private MeasuringPointBaseLink mpBaseLink;
		/// <summary>
		/// Created lazily on the first Execute that empties the link, then kept so that a later
		/// redo runs the same command instance again.
		/// </summary>
		private CmdDeleteNodeAndRemoveElement cmdDeleteMediumLinkNodeAndRemoveElement;
		
		private static ResourceText typeName = new ResourceText("CmdRemoveMPBaseLinkFromMediumLinkTypeName");
		public override ResourceText TypeName 
		{
			get { return typeName;}
		}

		public CmdRemoveMPBaseLinkFromMediumLink(MediumLink  mediumLink, MeasuringPointBaseLink  mpBaseLink, object navigationObject) : base(navigationObject)
		{
			if(mediumLink == null)
			{
				throw new ArgumentNullException("mediumLink");
			}
			if(mpBaseLink == null)
			{
				throw new ArgumentNullException("mpBaseLink");
			}
			this.mediumLink = mediumLink;
			this.mpBaseLink = mpBaseLink;
		}

		protected override void Execute()
		{
			this.mediumLink.RemoveMeasuringPointLink(mpBaseLink);

			// The node is deleted only when this removal took away the last child and the link has
			// a parent. For example, a link with one measuring point gets its node deleted, while
			// a link with two keeps it.
			if( (mediumLink.GetAssignedChildrenCount() == 0) && (mediumLink.Parent != null) )
			{
				// The node is found in the cost center tree by the medium link's ID.
				Framework.Tree.BaseNode mediumLinkNode = mediumLink.Project.CostcenterTree.GetNodeWithDataID(mediumLink.ID);
				if (this.cmdDeleteMediumLinkNodeAndRemoveElement == null)
				{
					this.cmdDeleteMediumLinkNodeAndRemoveElement = CmdDeleteNodeAndRemoveElement.Create(mediumLinkNode.Data.Project, mediumLink.Project.CostcenterTree, mediumLinkNode, mediumLinkNode.Parent, true, false, true, NavigationObject);
				}
				// Create may return null; in that case only the measuring point link is removed.
				if (this.cmdDeleteMediumLinkNodeAndRemoveElement != null)
				{ 
					cmdDeleteMediumLinkNodeAndRemoveElement.ExecuteCommand();
					// Registers the nested command with the base class for rollback after it has
					// run.
					AddNewExecutedCommandForRollback(cmdDeleteMediumLinkNodeAndRemoveElement);
				}
			}
		}

		protected override void UnExecute()
		{
			// Undoes the nested delete first, so the node is back in the tree before the link is
			// re-added, which reverses Execute's order.
			if (cmdDeleteMediumLinkNodeAndRemoveElement != null)
			{ 
				cmdDeleteMediumLinkNodeAndRemoveElement.UnExecuteCommand();
				AddNewUnExecutedCommandForRollback(cmdDeleteMediumLinkNodeAndRemoveElement);
			}
			this.mediumLink.AddMeasuringPointLink(mpBaseLink);
		}

		/// <summary>
		/// Erzeugt einen String, der das Command eindeutig darstellt
		/// </summary>
		/// <returns>Der erzeugte String</returns>
		public override string ToString()
		{
			return "'Remove mpBaseLink" + mpBaseLink.ToString() + " from MediumLink " + mediumLink.ToString();
		}
	}

    /// <summary>
    /// Adds a sub-unit to a unit; UnExecute removes it again with RemoveSubUnit.
    /// </summary>
    public class CmdAssignSubUnitToUnit : CommandBase
    {
        private Unit unit;
        private Unit subUnitToAssign;

        private static ResourceText typeName = new ResourceText("CmdAddSubUnitToUnit");
        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        public CmdAssignSubUnitToUnit(Unit unit, Unit subUnit, object navigationObject)
            : base(navigationObject)
        {
            if (unit == null)
            {
                throw new ArgumentNullException("unit");
            }
            if (subUnit == null)
            {
                throw new ArgumentNullException("subUnit");
            }
            this.unit = unit;
            this.subUnitToAssign = subUnit;
        }

        protected override void Execute()
        {
            this.unit.AddSubUnit(subUnitToAssign);
        }

        protected override void UnExecute()
        {
            this.unit.RemoveSubUnit(subUnitToAssign);
        }

        /// <summary>
        /// Erzeugt einen String, der das Command eindeutig darstellt
        /// </summary>
        /// <returns>Der erzeugte String</returns>
        public override string ToString()
        {
            return "'Assign subUnit " + subUnitToAssign.ToString() + " to Unit " + unit.ToString();
        }
    }
}
