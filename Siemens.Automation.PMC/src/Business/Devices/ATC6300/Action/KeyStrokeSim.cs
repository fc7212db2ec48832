/*
 * Simulates a key press on an ATC6300 device by sending the selected key's numeric value in a
 * "KeyStrokeSimCmd" command, with the standard confirmation as its Confirmation override.
 */
using log4net;
using Siemens.Automation.PMC.Protocols.Modbus;

using System;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    public class KeyStrokeSim : ATC6300DeviceAction
    {
        #region Public Functions
        internal KeyStrokeSimType KeyToPush { get; set; }
        public KeyStrokeSim(Device device, string actionText)
            : base(device, actionText)
        { }
        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            // The cast sends the enum's underlying value as the command argument, so KeyToPush
            // must be set before Execute or its default zero value is sent.
            var cmdTuple = DeviceCommandFactory.CreateCommandTuple(Device, "KeyStrokeSimCmd", (ushort) KeyToPush);
            base.SendCommand(cmdTuple, false);
        }
        #endregion
    }
}
