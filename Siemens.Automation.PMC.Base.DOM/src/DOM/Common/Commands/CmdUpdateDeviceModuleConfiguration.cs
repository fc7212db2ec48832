/*
 * Wraps a change to a device module's configuration property in an undoable tree-model command.
 * The constructor checks its arguments. When the event flags ask for a configuration update, it
 * builds one inner property-update command from the event's property name and its new and old
 * values. Execute runs that inner command forward and UnExecute runs it backward, and each then
 * records it with the base class for rollback. When no inner command was built, both do nothing.
 */
#region

using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Events;

#endregion

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    /// <summary>
    /// Undoable command that applies a device module configuration change reported by an event.
    /// </summary>
    public class CmdUpdateDeviceModuleConfiguration : CmdTreeModel
    {
        #region private members

        /// <summary>
        /// Stays null when the event lacked the update flag; Execute and UnExecute test for that
        /// before using it.
        /// </summary>
        private CmdUpdateProperty cmdUpdateConfigurationString;
        private DeviceModule deviceModule;

        #endregion

        #region constructor

        /// <summary>
        /// Creates a new instance of type CmdUpdateDeviceModuleConfiguration
        /// </summary>
        public CmdUpdateDeviceModuleConfiguration(ProjectBase projectBase, DeviceModule deviceModule, DeviceConfigurationChangedEventArgs deviceModuleConfigurationChangeEventArgs, TreeModel treeModel, BaseNode destinationParentNode, object navigationObject)
            : base(treeModel, true, navigationObject)
        {
            // The base constructor has already run when these checks happen; every argument except
            // navigationObject must be non-null.
            if (projectBase == null) { throw new System.ArgumentNullException("projectBase"); }
            if (deviceModule == null) { throw new System.ArgumentNullException("deviceModule"); }
            if (deviceModuleConfigurationChangeEventArgs == null) { throw new System.ArgumentNullException("deviceModuleConfigurationChangeEventArgs"); }
            if (treeModel == null) { throw new System.ArgumentNullException("treeModel"); }
            if (destinationParentNode == null) { throw new System.ArgumentNullException("destinationParentNode"); }
            
            this.deviceModule = deviceModule;
            // Only changes that carry the Configuration flag produce an update; with any other
            // flags, Execute and UnExecute do nothing.
            if ((deviceModuleConfigurationChangeEventArgs.Flags & DeviceConfigurationChangedFlags.UpdateConfiguration) != 0)
            {
                // The new and old values are taken from the event arguments, so undo restores the
                // value from before the change.
                cmdUpdateConfigurationString = CmdUpdateProperty.Create(projectBase, deviceModule, deviceModuleConfigurationChangeEventArgs.propertyName, deviceModuleConfigurationChangeEventArgs.NewValue, deviceModuleConfigurationChangeEventArgs.OldValue, navigationObject);
            }
        }

        #endregion

        #region protected

        protected override void Execute()
        {
            if (cmdUpdateConfigurationString != null)
            {
                cmdUpdateConfigurationString.ExecuteCommand();
                // Recorded only after ExecuteCommand returns, so an update that throws is never
                // added to the rollback list.
                AddNewExecutedCommandForRollback(cmdUpdateConfigurationString);
            }
        }

        protected override void UnExecute()
        {
            if (cmdUpdateConfigurationString != null)
            {
                cmdUpdateConfigurationString.UnExecuteCommand();
                // Recorded only after UnExecuteCommand returns, for the same reason as in Execute.
                AddNewUnExecutedCommandForRollback(cmdUpdateConfigurationString);
            }
        }
        #endregion
        /// <summary>
        /// One resource text shared by all instances and returned by TypeName.
        /// </summary>
        private static ResourceText typeName = new ResourceText("CmdUpdateDeviceModuleConfiguration");

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        public override string ToString()
        {
            // deviceModule cannot be null here, because the constructor rejects a null module.
            return "Update configuration of device module " + deviceModule.ToString();

        }
    }
}
