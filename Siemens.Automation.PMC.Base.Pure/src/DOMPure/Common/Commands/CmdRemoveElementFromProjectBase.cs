using System;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
	/// <summary>
	/// Command to remove a <see cref="ConfigurableElement"/> from the list of entities
	/// in the ProjectBase.
	/// </summary>
	public class CmdRemoveElementFromProjectBase : CommandBase
	{
		#region fields
		private ConfigurableElement elementToBeRemoved;
		private ProjectBase projectBase; 
		#endregion

		#region constructors
		/// <summary>
		/// Create a new command.
		/// </summary>
		/// <param name="projectBase">The projectBase from which the entity is removed.</param>
		/// <param name="elementToBeRemoved">The element which is going to be removed.</param>
		/// <param name="navigationObject">The NavigationObject which is used for the navigation.</param>
		public CmdRemoveElementFromProjectBase(ProjectBase projectBase, ConfigurableElement elementToBeRemoved, Object navigationObject)
            :base(navigationObject)
		{
			// projectBase is not checked here, so a null project only fails when Execute or
			// UnExecute calls it.
			if (elementToBeRemoved == null)
				throw new ArgumentNullException("elementToBeRemoved");

			this.elementToBeRemoved = elementToBeRemoved;
			this.projectBase = projectBase;
		}
		#endregion

		#region methods
		protected override void Execute()
		{
			// This goes through the ProjectBase property, which is the instance passed in, not a
			// static member.
			ProjectBase.RemoveEntity(elementToBeRemoved);
		}

		protected override void UnExecute()
		{
			// Undo adds the element back through AddEntity; it does not restore the element's
			// earlier position in the list.
			ProjectBase.AddEntity(elementToBeRemoved);
		}

		private static ResourceText typeName = new ResourceText("CmdRemoveElementFromProjectBaseTypeName");
		public override ResourceText TypeName
		{
			get { return typeName; }
		}


		public override string ToString()
		{
			return "'Remove element " + elementToBeRemoved.ToString() + " from ProjectBase'";

		}

		/// <summary>
		/// Gets the element which is going to be removed.
		/// </summary>
		public ConfigurableElement ElementToBeRemoved
		{
			get
			{
				return elementToBeRemoved;
			}
		}

		/// <summary>
		/// Gets the projectBase where the command is to be executed.
		/// </summary>
		public ProjectBase ProjectBase
		{
			get 
			{
				return projectBase;
			}
		}
		#endregion
    }
}
