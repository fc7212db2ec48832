/*
 * Posts command 2023 with the reset category "device" through the commands URI, blocking until the
 * request finishes. Only an exception sets CommandFailedError; a completed command with a failed
 * status leaves the action's status unchanged.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.UdcClient.Commands;
using Siemens.Automation.PMC.UdcClient.Models.Payloads;

namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    /// <summary>
    /// The ResetToFactoryDefaults command.
    /// </summary>
    public class ResetToFactoryDefaults : UDCDeviceAction
    {
        public ResetToFactoryDefaults(Device device, string text) : base(device, text)
        {
        }

        public override void Execute()
        {
            try
            {
                // The Category string alone tells this reset apart from the "messages" and
                // "device_no_com" resets, which use the same command.
                var payload = new ResetPayload{ Category = "device" };

                var cmd =
                    new PostActionCommand<ResetPayload>(
                        HttpCommunicationContext, payload,
                        HttpCommunicationContext.UriProvider.GetCommandsUri(
                            HttpCommunicationContext.UdcId,
                            "2023" ), false );
                cmd.ExecuteAsync().Wait();
            }
            catch (System.Exception)
            {
                Status.SetError<CommandFailedError>();
            }
        }
    }
}
