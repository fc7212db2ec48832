/*
 * Makes the UDC blink by posting command 2026. In quiet mode, Execute starts blinking, waits 500
 * ms and stops, with no UI. Otherwise SetBlinkingBox receives StartBlinking and StopBlinking as
 * callbacks and decides when to call them.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.UdcClient;
using Siemens.Automation.PMC.UdcClient.Commands;
using System;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    /// <summary>
    /// Command for setting the device's blinkingmode.
    /// </summary>
    public class SetBlinkingMode : UDCDeviceAction, IBlinkingCommandProvider
    {
        public SetBlinkingMode(Device device, string text) : base(device, text)
        {
        }

        public override void Execute()
        {
            if (IsQuiet)
            {
                StartBlinking();
                System.Threading.Thread.Sleep(500);
                StopBlinking();
            }
            else
            {
                SetBlinkingBox.Show(this.Device.Handle, StartBlinking, StopBlinking);
            }
        }

        /// <summary>
        /// StartBlinking and StopBlinking both post the same command, and each returns false only
        /// when posting throws.
        /// </summary>
        public bool StartBlinking()
        {
            if (!PostBlinkCommand())
            {
                return false;
            }
            return true;
        }

        public bool StopBlinking()
        {
            if (!PostBlinkCommand())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exceptions are turned into a false result, so a blink failure never reaches Status.
        /// </summary>
        private bool PostBlinkCommand()
        {
            try
            {
                var cmd = new PostActionCommand<string>( HttpCommunicationContext, string.Empty,
                    HttpCommunicationContext.UriProvider.GetCommandsUri( HttpCommunicationContext.UdcId, "2026" ), false );

                cmd.ExecuteAsync().Wait();
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
