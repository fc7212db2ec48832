/*
 * Adds new devices with a wrapped creator command and then makes an existing device their gateway,
 * used for drag and drop. It first checks that the gateway device can act as a gateway. It then
 * runs the creator and builds a macro of CommandSetGatewayDevice commands, one for each created
 * handle. A PAC2200 created with interface 0 may have its interface and parameters rewritten
 * before the gateway is set.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Commands
{
    /// <summary>
    /// Command to add a device and set it as gateway for other devices,
    /// used for drag and drop.
    /// </summary>
    public class CommandAddDeviceAndSetGateway : CommandBase
    {
        private readonly ICreatorCommand m_CreatorCommand;
        private readonly IProjectItemHandle m_GatewayDeviceHandle;
        /// <summary>
        /// Filled in Do with one gateway command per handle the creator returned, and run as one
        /// macro.
        /// </summary>
        private readonly ICommandMacro m_SetGatewayCommands;

        public CommandAddDeviceAndSetGateway(ICreatorCommand creatorCommand, IProjectItemHandle gatewayDeviceHandle) : base(() => Resources.CommandAddDeviceAndSetGateway_Text, CommandType.Normal)
        {
            m_SetGatewayCommands = new CommandMacro();

            m_CreatorCommand = creatorCommand;
            m_GatewayDeviceHandle = gatewayDeviceHandle;
        }

        #region override methods

        protected override CommandResult Do()
        {
            Func<string> reason;
            // The reason is a delegate, so its text is only built when it is called for the
            // warning box and the trace.
            if (!((IGatewayDevice)m_GatewayDeviceHandle.Communication).CanBeConfiguredAsGateway(out reason))
            {
                FeedbackHandler.Show(reason(), "", Controls.PmcFeedbackBoxButton.OK, Controls.PmcFeedbackBoxIcon.Warning, Controls.PmcFeedbackBoxAcceptButton.OK);
                FeedbackHandler.Trace(reason, 
                    () => CommandProcessor.Instance.Do(new CommandMarkItems(m_GatewayDeviceHandle)),
                    () => CommandProcessor.Instance.Do(new CommandSetCurrentItem(new Controls.Navigation.NavigationContext() { Handle = m_GatewayDeviceHandle, Topic = "Communication" })),
                    () => TraceMessageType.Error);
                // Returns before the creator runs, so no device is created when the gateway check
                // fails.
                return CommandResult.Error;
            }

            // execute the device creation command    
            var commandResult = m_CreatorCommand.Do();
            
            var newDevice = m_CreatorCommand.Handles?.FirstOrDefault();
            // Only the first created handle is looked at. The adjustment needs a successful
            // creation, a PAC2200 that reports it cannot be a slave under the gateway's type, and
            // a device interface of 0.
            if (commandResult == CommandResult.Success && newDevice != null && !newDevice.GetService<IGatewayDevice>().CanBeConfiguredAsSlave(out reason, m_GatewayDeviceHandle.TypeId) && newDevice.TypeId == TypeId.PAC2200 && newDevice.Communication.DeviceInterface == 0)
            {
                // Set default interface for PAC2200
                newDevice.Communication.DeviceInterface = 1;

                // Set new parameters MID (1) and InterfaceVariant (1) if MID = 2
                var mid = newDevice.GetBody().ParameterSetProperties.Get<IProperty>("MID");
                // MID is compared as text, so only a value whose string form is "2" sets MID and
                // InterfaceVariant to 1 and firmware to "3.0".
                if (mid.Value.ToString() == "2")
                {
                    mid.SetValue(1);
                    newDevice.GetBody().ParameterSetProperties.Get<IProperty>("InterfaceVariant").SetValue(1);
                    newDevice.Communication.Firmware = "3.0";
                }
            }

            // A failed creation result is returned as it is, and no gateway commands are built.
            if (commandResult == CommandResult.Success)
            {
                // create Macro for setting new device/devices as gateways
                m_SetGatewayCommands.AddRange(m_CreatorCommand.Handles.Select(x => new CommandSetGatewayDevice(m_GatewayDeviceHandle, x, false, false)));

                // execute the command to set new device/devices as gateways
                commandResult = m_SetGatewayCommands.Do();

            }

            return commandResult;
        }

        #endregion
    }
}
