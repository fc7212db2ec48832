/*
 * Switches the user output mode to trip through two writes to one register location: first 0,
 * then, after a 500 ms pause, the trip value. Both the location and the trip value depend on
 * whether the COM property equals 3. Before running, it needs the write-protection check and the
 * standard confirmation, not the manual-mode confirmation used for setting the output.
 */
using System;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    class SwitchUserOutModeTrip : Sentron3WLDeviceAction
    {
        public SwitchUserOutModeTrip(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            // The standard confirmation is asked for only when write protection allows the write.
            if (!CheckWriteProtection())
            {
                return false;
            }
            return StandardConfirmation();
        }

        public override void Execute()
        {
            int com = Device.Handle.GetRawBody().ParameterSetProperties.Get<Properties.IProperty>("COM").Value.ToInt();
            // COM value 3 takes the first constant of each pair, and every other value takes the
            // second.
            ushort regStart      = (ushort)((com == 3) ? 41242 : 23814);
            ushort regOffset     = (ushort)((com == 3) ? 161 : 93);
            ushort destBit       = (ushort)((com == 3) ? 25 : 5);
            ushort channelValue  = 0;

            ProgressBarDialog.PerformStep(25);
            // Clearing to 0 first means the trip value below is written onto an empty register.
            SendToDevice(new Address(regStart, regOffset, destBit), new ActionCommand(new ushort[] { channelValue }));
            ProgressBarDialog.PerformStep(25);

            Thread.Sleep(500);

            // The trip value for COM 3 is 4096; for any other COM value it is 16.
            channelValue         = (ushort)((com == 3) ? 4096 : 16);
            SendToDevice(new Address(regStart, regOffset, destBit), new ActionCommand(new ushort[] { channelValue }));
            ProgressBarDialog.PerformStep(50);
        }
    }
}
