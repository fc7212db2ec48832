/*
 * Wraps one command definition from a device type's parameter set so that it can be run in turn on
 * many project items. Name, Description and Text come from the stored command, and the
 * confirmation flag is fixed when the object is built. Execute does not run the stored command
 * itself. For each item it finds the command with the same CompareId in that item's own parameter
 * set and runs it on the item's Device body. It returns the DeviceAction that the callback
 * captured, after the caller's initializer has seen it.
 */
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Protocols;
using System.Linq;
using Command = Siemens.Automation.PMC.Business.Properties.Command;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal class MassOperationCommand : IMassOperationCommand
    {
        private readonly Command m_Command;
        private readonly bool m_IsConfirmationRequired;

        /// <summary>
        /// The command is looked up by name in the given type's parameter set and cast to Command;
        /// confirmation defaults to required.
        /// </summary>
        internal MassOperationCommand(TypeId typeId, string commandName, bool isConfirmationRequired = true)
            : this((Command)typeId.GetParameterSet().DictionaryCommands[commandName], isConfirmationRequired)
        { }
        internal MassOperationCommand(Command command, bool isConfirmationRequired)
        {
            m_Command = command;
            m_IsConfirmationRequired = isConfirmationRequired;
        }

        string IMassOperationCommand.Name => m_Command.Name;
        string IMassOperationCommand.Description => m_Command.Description;
        string IMassOperationCommand.Text => m_Command.Text;
        bool IMassOperationCommand.IsConfirmationRequired => m_IsConfirmationRequired;
        DeviceAction IMassOperationCommand.Execute(IProjectItemHandle handle, System.Action<DeviceAction> initDeviceAction)
        {
            return Execute(handle, initDeviceAction);
        }

        protected virtual DeviceAction Execute(IProjectItemHandle handle, System.Action<DeviceAction> initDeviceAction)
        {
            // Matching by CompareId rather than reusing m_Command lets one definition run on items
            // whose type differs from the type it was taken from; First throws
            // InvalidOperationException if the item's type has no such command.
            Command command = handle.TypeId.GetParameterSet().DictionaryCommands.Values.OfType<Command>().First(x => x.CompareId == m_Command.CompareId);
            DeviceAction deviceAction = null;
            // deviceAction stays null, and null is returned, unless CmdDeviceAction invokes the
            // callback.
            handle.GetBody<Device>().
                CmdDeviceAction(command,
                (x) =>
                {
                    // The caller's initializer runs on the action before it is captured as the
                    // return value.
                    initDeviceAction(x);
                    deviceAction = x;
                });
            return deviceAction;
        }
    }
}
