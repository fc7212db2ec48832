/*
 * Asks the UDC to restart by posting command 2003 with an empty string payload and waiting for it
 * to finish. Only an exception marks the action as failed; the command's returned status is not
 * inspected.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.UdcClient.Commands;

namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    /// <summary>
    /// The reboot command.
    /// </summary>
    public class Reboot : UDCDeviceAction
    {
        public Reboot(Device device, string text) : base(device, text)
        {
        }

        public override void Execute()
        {
            try
            {
                var command = new PostActionCommand<string>( HttpCommunicationContext, string.Empty,
                    HttpCommunicationContext.UriProvider.GetCommandsUri( HttpCommunicationContext.UdcId, "2003" ), false );

                command.ExecuteAsync().Wait();
            }
            catch
            {
                Status.SetError<CommandFailedError>();
            }
        }
    }
}
