/*
 * Wraps adding one configurable element to a project base as an undoable command. Execute passes
 * the element to ProjectBase.AddEntity, and UnExecute removes that same instance with
 * ProjectBase.RemoveEntity. Undo therefore depends on the command keeping the reference it was
 * built with. The navigation object is only passed on to the base command.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    public class CmdAddElementToProjectBase : CommandBase
    {
        #region fields
        private static ResourceText typeName = new ResourceText("CmdAddElementToProjectBaseTypeName");
        private ConfigurableElement elementToBeAdded;
        private ProjectBase projectBase;
        #endregion

        #region ctor

        public CmdAddElementToProjectBase(ProjectBase projectBase, ConfigurableElement elementToBeAdded, object navigationObject) :
            base(navigationObject)
        {
            // Only the element is checked here. ToString, Execute and UnExecute all use it without
            // a null check of their own.
            if (elementToBeAdded == null)
            {
                throw new ArgumentNullException("elementToBeAdded");
            }
            this.elementToBeAdded = elementToBeAdded;
            this.projectBase = projectBase;
        }

        #endregion

        #region CommandBase overrides

        protected override void Execute()
        {
            ProjectBase.AddEntity(elementToBeAdded);
        }

        protected override void UnExecute()
        {
            ProjectBase.RemoveEntity(elementToBeAdded);
        }

        #endregion

        #region public methods

        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }

        public override string ToString()
        {
            // Builds the text from the element's own ToString inside single quotes. For example,
            // an element that prints as X gives 'Add element X into ProjectBase'.
            return "'Add element " + elementToBeAdded.ToString() + " into ProjectBase'";
        }
        #endregion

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
