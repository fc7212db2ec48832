/*
 * Carries out breaker close, open and last-trip-message reset requests by running device actions
 * named by fixed command strings. Each public call hands its name to RunAction. RunAction resolves
 * the action type from the device and looks up the matching Command in the parameter set. It then
 * builds the action from the device and the command's action text, and runs it between starting
 * and closing communication. Any missing piece ends the call without effect.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    internal class OldBreakerCommandExecutor : IBreakerCommandExecutor
    {
        /// <summary>
        /// Each name serves both to resolve the action type and as the key into the parameter set's
        /// command dictionary.
        /// </summary>
        private const string m_SwitchOffActionName = "OpenCB";
        private const string m_SwitchOnActionName = "CloseCB";
        private const string m_SwitchClearActionName = "LastTripMessage";
        private readonly Device m_Device;

        public OldBreakerCommandExecutor(Device device)            
        {
            m_Device = device;
        }

        public void Close()
        {
            this.RunAction(m_SwitchOnActionName);
        }

        public void Open()
        {
            this.RunAction(m_SwitchOffActionName);
        }

        public void Acknoweldge()
        { }

        public void ResetLastTripMessage()
        {
            this.RunAction(m_SwitchClearActionName);
        }

        private void RunAction(string actionName)
        {
            Type commandType = this.GetDeviceAction(actionName);
            if (commandType == null)
            {
                return;
            }

            if (!m_Device.ParameterSet.DictionaryCommands.ContainsKey(actionName))
            {
                return;
            }

            Command command = m_Device.ParameterSet.DictionaryCommands[actionName] as Command;
            if (command == null)
            {
                return;
            }

            // The device and the command's action text are passed as constructor arguments; a
            // created type that is not a DeviceAction yields null here.
            DeviceAction action = Activator.CreateInstance(commandType, m_Device, command.ActionText) as DeviceAction;

            if (action == null)
            {
                return;
            }

            // When communication cannot be started, the action is neither processed nor closed.
            if (!action.StartCommunication())
            {
                return;
            }

            action.ProcessAction();
            action.CloseCommunication();
        }

        /// <summary>
        /// Returns null without a device, which makes RunAction stop before any lookup.
        /// </summary>
        private Type GetDeviceAction(string actionName)
        {
            if (m_Device != null)
            {
                return m_Device.GetDeviceActionByCommandName(actionName);
            }

            return null;
        }
    }
}
