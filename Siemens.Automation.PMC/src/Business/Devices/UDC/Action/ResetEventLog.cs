/*
 * Posts command 2023 with the reset category "messages" through the standard commands URI and
 * waits for it. The device and factory resets use the same command number and differ only in
 * Category. An exception sets CommandFailedError; the command's own status is not checked.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.UdcClient.Commands;
using Siemens.Automation.PMC.UdcClient.Models.Payloads;

namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    /// <summary>
    /// The ResetEventLog command.
    /// </summary>
    public class ResetEventLog : UDCDeviceAction
    {
        public ResetEventLog(Device device, string actionText) : base(device, actionText)
        {
        }

        public override void Execute()
        {
            try
            {
                var payload = new ResetPayload{ Category = "messages" };

                var cmd =
                    new PostActionCommand<ResetPayload>(
                        HttpCommunicationContext, payload,
                        HttpCommunicationContext.UriProvider.GetCommandsUri(
                            HttpCommunicationContext.UdcId, "2023" ), false );
                cmd.ExecuteAsync().Wait();
            }
            catch (System.Exception)
            {
                Status.SetError<CommandFailedError>();
            }
        }
    }
}
