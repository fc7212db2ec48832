using System;

using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.ATC5300.Action
{
    /// <summary>
    /// Simulates a front-panel key press on the device; the key is chosen by setting KeyToPush
    /// before Execute runs.
    /// </summary>
    public class KeyStrokeSim : ATC5300DeviceAction
    {
        internal KeyStrokeSimTypes KeyToPush { get; set; }

        public KeyStrokeSim(Device device, string actionText)
            : base(device, actionText)
        { }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            var task = DeviceCommandFactory.CreateCommandTuple(Device, "KeyStrokeSimCmd", (UInt16)KeyToPush);
            if (!SendToDevice(task.Item1, task.Item2))
            {
                this.Status.SetError<ModbusExceptionError>();
            }
        }
    }
}
