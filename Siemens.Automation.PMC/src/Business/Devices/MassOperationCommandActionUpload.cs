/*
 * Runs the configuration upload as a mass operation. It routes through CommandActionUpload and the
 * shared CommandProcessor instead of the device's own command dispatch. It returns the
 * DeviceAction captured in the callback, or null if the callback never runs.
 */
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal class MassOperationCommandActionUpload : MassOperationCommand
    {
        /// <summary>
        /// The PAC4200 parameter set's UploadConfiguration entry supplies only the name and texts,
        /// and confirmation is switched off.
        /// </summary>
        internal MassOperationCommandActionUpload()
            : base((Business.Properties.Command)TypeId.PAC4200.GetParameterSet().DictionaryCommands["UploadConfiguration"], false)
        { }

        protected override DeviceAction Execute(IProjectItemHandle handle, System.Action<DeviceAction> initDeviceAction)
        {
            DeviceAction deviceAction = null;
            // The command gets a one-element handle array, so each call uploads exactly one item.
            CommandActionUpload cmd = new CommandActionUpload(new IProjectItemHandle[] { handle },
                (x) =>
                {
                    initDeviceAction(x);
                    deviceAction = x;
                });
            CommandProcessor.Instance.Do(cmd);
            return deviceAction;
        }
    }
}
