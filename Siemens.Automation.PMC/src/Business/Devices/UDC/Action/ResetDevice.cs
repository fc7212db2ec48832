/*
 * Posts command 2023 with the reset category "device_no_com" and blocks until it completes. Any
 * exception becomes CommandFailedError.
 */
using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.UdcClient.Commands;
using Siemens.Automation.PMC.UdcClient.Models.Payloads;

namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    /// <summary>
    /// The Reset command.
    /// </summary>
    public class ResetDevice : UDCDeviceAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResetDevice"/> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="text">The text.</param>
        public ResetDevice(Device device, string text)
            : base(device, text)
        {
        }

        public override void Execute()
        {
            try
            {
                var payload = new ResetPayload{ Category = "device_no_com" };

                // Unlike the other reset actions, this URI is built by hand from ItemsUri, the UDC
                // id and the command number, and the last constructor argument is true. For
                // example, ItemsUri "items" and id "7" give the relative URI "items/7/2023".
                var commandItem =
                    new Uri(string.Format("{0}/{1}/{2}", HttpCommunicationContext.UriProvider.ItemsUri, HttpCommunicationContext.UdcId, "2023"), UriKind.Relative);

                var cmd =
                    new PostActionCommand<ResetPayload>(
                        HttpCommunicationContext, payload, commandItem, true);
                cmd.ExecuteAsync().Wait();
            }
            catch (System.Exception)
            {
                Status.SetError<CommandFailedError>();
            }
        }
    }
}
