/*
 * Turns the device's WINK_ACTIVE state on or off, sending the switch command only when the current
 * state differs from the requested one. When IsQuiet is set, Execute blinks unattended for half a
 * second; otherwise it hands StartBlinking and StopBlinking to SetBlinkingBox to call. The
 * constructor disables the progress bar and the confirmation step.
 */
using System.Threading;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Protocols;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Action
{
    public class SetBlinkingMode : Sentron3WL10DeviceAction, IBlinkingCommandProvider
    {
        public SetBlinkingMode(Device device, string actionText)
            : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableConfirmation = true;
            WriteAction = true;
        }

        public override void Execute()
        {
            if (IsQuiet)
            {
                StartBlinking();
                Thread.Sleep(500);
                StopBlinking();
            }
            else
                SetBlinkingBox.Show(Device.Handle, StartBlinking, StopBlinking);
        }

        /// <summary>
        /// Reads STATUS_FLAGS_1_DLOG and tests its WINK_ACTIVE bits. Because the same command is
        /// sent for both directions, it is sent only on a mismatch. Returns false if the read or
        /// the send fails; for example, blink true with the bit already set sends nothing and
        /// returns true.
        /// </summary>
        public bool SetBlinking(bool blink)
        {
            var wl10StatusFlag1 = Device.ParameterSetChannels.Get<ICompound>("STATUS_FLAGS_1_DLOG");
            ushort[] data;

            if (!ReceiveFromDevice(wl10StatusFlag1, out data))
                return false;

            wl10StatusFlag1.TransportValue = data;
            var wl10BitField =
                Device.ParameterSetChannels.Get<ICompoundElement>(
                    "STATUS_FLAGS_1_DLOG/STATUS_FLAGS_1_DLOG_BITFIELD_STATUS_FLAGS_1_DLOG_WINK_ACTIVE");
            var wl10BitFieldValue = wl10BitField.GetBitCrumbValue(data);
            var wl10Blink = wl10BitFieldValue > 0;

            if (blink != wl10Blink)
            {
                var command = DeviceCommandFactory.CreateSwitchBlinkingModus3WL10(Device);

                if (!SendToDevice(command.Item1, command.Item2))
                    return false;
            }

            return true;
        }

        public bool StartBlinking()
        {
            return SetBlinking(true);
        }

        public bool StopBlinking()
        {
            return SetBlinking(false);
        }
    }
}
