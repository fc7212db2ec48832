/*
 * Turns a switch parameter (on, off, reset or undefined) into a device command whose name each
 * subclass supplies, and runs it. Visible reports whether the device's command dictionary holds
 * that name. RunAction looks the command up and asks the device for the action type registered
 * under its name. It then builds that action through reflection and drives it through starting,
 * processing and closing communication.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    public abstract class BreakerPropertiesBase : IBreakerProperties
    {
        private readonly Device m_Device;

        internal BreakerPropertiesBase(Device device)
        {
            m_Device = device;
        }

        /// <summary>
        /// Undefined maps to the clear command and Reset maps to the acknowledge command.
        /// </summary>
        public bool Visible(DeviceCommandFactory.SwitchSeoParameter commandParameter)
        {
            switch (commandParameter)
            {
                case DeviceCommandFactory.SwitchSeoParameter.On:
                    return m_Device.ParameterSet.DictionaryCommands.ContainsKey(SwitchOn);

                case DeviceCommandFactory.SwitchSeoParameter.Off:
                    return m_Device.ParameterSet.DictionaryCommands.ContainsKey(SwitchOff);

                case DeviceCommandFactory.SwitchSeoParameter.Reset:
                    return m_Device.ParameterSet.DictionaryCommands.ContainsKey(Acknowledge);

                case DeviceCommandFactory.SwitchSeoParameter.Undefined:
                    return m_Device.ParameterSet.DictionaryCommands.ContainsKey(SwitchClear);
            }
            // Reached for any enum value outside the four handled cases.
            throw new ArgumentOutOfRangeException("Visible in BreakerProperties", commandParameter, null);
        }

        public void RunAction(DeviceCommandFactory.SwitchSeoParameter commandParameter)
        {
            Command command;
            switch (commandParameter)
            {
                case DeviceCommandFactory.SwitchSeoParameter.On:
                    command = GetCommand(SwitchOn);
                    break;

                case DeviceCommandFactory.SwitchSeoParameter.Off:
                    command = GetCommand(SwitchOff);
                    break;

                case DeviceCommandFactory.SwitchSeoParameter.Reset:
                    command = GetCommand(Acknowledge);
                    break;

                case DeviceCommandFactory.SwitchSeoParameter.Undefined:
                    command = GetCommand(SwitchClear);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("RunAction in BreakerProperties", commandParameter, null);
            }

            // A null action means the device has no usable action type for this command, and the
            // call ends silently.
            var deviceAction = CreateDeviceAction(command, commandParameter);
            if (deviceAction == null)
            {
                return;
            }
            // Processing and closing happen only after communication starts successfully.
            if (deviceAction.StartCommunication())
            {
                deviceAction.ProcessAction();
                deviceAction.CloseCommunication();
            }
        }

        /// <summary>
        /// Returns null when the name is absent. Otherwise it returns the dictionary entry cast to
        /// Command, which is also null if the entry is of another type.
        /// </summary>
        private Command GetCommand(String actionName)
        {
            if (!m_Device.ParameterSet.DictionaryCommands.ContainsKey(actionName))
            {
                return null;
            }
            return m_Device.ParameterSet.DictionaryCommands[actionName] as Command;
        }

        /// <summary>
        /// Picks the constructor shape. With HasParameters, the switch parameter is passed as a
        /// third argument, except for Reset, which always uses the two-argument form.
        /// Activator.CreateInstance throws if the type lacks the matching constructor, and a type
        /// that is not a DeviceAction yields null.
        /// </summary>
        private DeviceAction CreateDeviceAction(Command command, DeviceCommandFactory.SwitchSeoParameter parameter)
        {
            Type device = GetDeviceAction(command.Name);
            if (device == null)
            {
                return null;
            }
            if (!HasParameters || parameter == DeviceCommandFactory.SwitchSeoParameter.Reset)
            {
                return Activator.CreateInstance(device, m_Device, command.ActionText) as DeviceAction;
            }
            return Activator.CreateInstance(device, m_Device, command.ActionText, parameter) as DeviceAction;
        }

        private Type GetDeviceAction(String actionName)
        {
            return m_Device.GetDeviceActionByCommandName(actionName);
        }

        protected abstract bool HasParameters { get; }

        protected abstract String SwitchOn { get; }

        protected abstract String SwitchOff { get; }

        protected abstract String SwitchClear { get; }

        protected abstract String Acknowledge { get; }
    }
}
