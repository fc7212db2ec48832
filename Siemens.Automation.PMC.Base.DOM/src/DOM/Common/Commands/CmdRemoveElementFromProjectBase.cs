/*
 * A command that removes a configurable element from a ProjectBase on Execute and adds the same
 * element back on UnExecute. The element and the ProjectBase are both fixed at construction and
 * exposed read-only, so repeated undo and redo always act on the same pair.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    public class CmdRemoveElementFromProjectBase : CommandBase
    {
        /// <summary>
        /// Only the element is checked for null; projectBase is stored as given.
        /// </summary>
        public CmdRemoveElementFromProjectBase(ProjectBase projectBase,
            ConfigurableElement elementToBeRemoved, object navigationObject)
            : base(navigationObject)
        {
            if (elementToBeRemoved == null)
            {
                throw new ArgumentNullException("elementToBeRemoved");
            }

            this.elementToBeRemoved = elementToBeRemoved;
            this.projectBase = projectBase;
        }

        protected override void Execute()
        {
            // Execute and UnExecute both go through the ProjectBase property, so they act on the
            // instance given to the constructor.
            this.ProjectBase.RemoveEntity(this.elementToBeRemoved);
        }

        protected override void UnExecute()
        {
            this.ProjectBase.AddEntity(this.elementToBeRemoved);
        }


        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        private static ResourceText typeName = new ResourceText("CmdRemoveElementFromProjectBaseTypeName");

        public override string ToString()
        {
            return "'Remove element " + this.elementToBeRemoved.ToString() + " from ProjectBase'";
        }

        //NodeEventArgsCommand Members
        public ConfigurableElement ElementToBeRemoved
        {
            get
            {
                return this.elementToBeRemoved;
            }
        }

        public ProjectBase ProjectBase
        {
            get
            {
                return this.projectBase;
            }
        }

        //Fields
        ConfigurableElement elementToBeRemoved;
        ProjectBase projectBase;
    }
}
