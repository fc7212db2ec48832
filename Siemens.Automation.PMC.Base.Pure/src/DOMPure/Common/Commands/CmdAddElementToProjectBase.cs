/*
 * Wraps adding a configurable element to a project base as a reversible command. Execute adds the
 * element and UnExecute removes that same element instance, both through the ProjectBase property,
 * which returns the project given to the constructor.
 */
using System;
using System.Resources;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
	public class CmdAddElementToProjectBase : CommandBase
	{
		/// <summary>
		/// One resource text is shared by the whole class and returned by TypeName for every
		/// instance.
		/// </summary>
		static private ResourceText typeName = new ResourceText("CmdAddElementToProjectBaseTypeName");

		private ConfigurableElement elementToBeAdded;
		private ProjectBase projectBase;

        public CmdAddElementToProjectBase(ProjectBase projectBase, ConfigurableElement elementToBeAdded, object navigationObject) : base(navigationObject)
		{
            // The element must be non-null because ToString calls its ToString.
            if (elementToBeAdded == null)
            {
                throw new ArgumentNullException("elementToBeAdded");
            }

            this.elementToBeAdded = elementToBeAdded;
            this.projectBase = projectBase;
		}

		protected override void Execute()
		{
            ProjectBase.AddEntity(elementToBeAdded);
		}
		protected override void UnExecute()
		{
            // Removes the same element object that Execute added, so undo reverses the addition.
            ProjectBase.RemoveEntity(elementToBeAdded);
		}
		public override ResourceText TypeName
		{
			get { return typeName; }
		}
		public override string ToString()
		{
			return "'Add element " + this.elementToBeAdded.ToString() + " into ProjectBase'";
		}

        public ConfigurableElement ElementToBeAdded
        {
            get { return elementToBeAdded; }
        }
        public ProjectBase ProjectBase
        {
            get { return projectBase; }
        }
	}
}
