using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Interfaces;

namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
    /// <summary>
    /// The config object (for the task editor) of an CmdSetSwitchstatesTask.
    /// </summary>
    /// <seealso cref="Siemens.Automation.PMC.Base.DOM.Tasks.SetSwitchStateTask"/>
    public class SetSwitchStateConfig
    {
        /// <summary>
        /// Creates a new instance of type SetSwitchStateConfig.
        /// </summary>
        public SetSwitchStateConfig()
        {
        }

        protected Type runtimeObjectType = null;
        /// <summary>
        /// IDGenerator.Empty marks that no runtime object has been selected yet.
        /// </summary>
        protected int runtimeObjectID = IDGenerator.Empty;

        /// <summary>
        /// Despite its name, this property holds the integer runtime object ID.
        /// </summary>
        public int RuntimeObjectGuid
        {
            get { return this.runtimeObjectID; }
            set { this.runtimeObjectID = value; }
        }

        public Type RuntimeObjectType
        {
            get { return this.runtimeObjectType; }
            set { this.runtimeObjectType = value; }
        }

        /// <summary>
        /// A shallow copy: the Type reference is shared, and a null target throws.
        /// </summary>
        public void CopyTo(SetSwitchStateConfig target)
        {
            target.RuntimeObjectGuid = this.RuntimeObjectGuid;
            target.RuntimeObjectType = this.RuntimeObjectType;
        }
    }
}
