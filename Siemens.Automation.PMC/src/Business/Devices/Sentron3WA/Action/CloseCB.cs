/*
 * Closes a circuit breaker: Confirmation gates the action on the remote switch lock, write
 * protection and a standard confirmation, then Execute builds a close command at fixed offset 2069
 * and sends it while advancing a progress bar.
 */
using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    class CloseCB : Sentron3WADeviceAction
    {
        public CloseCB(Device device, string actionText) : base(device, actionText)
        {

        }

        protected override bool Confirmation()
        {
            if (RemoteSwitchLockActive())
            {
                // An active lock records an error and stops before the other checks run.
                Status.SetError<ErrorMsgRemoteLockIsActivated>();
                return false;
            }

            // StandardConfirmation runs only if CheckWriteProtection returns true.
            return CheckWriteProtection() && StandardConfirmation();
        }



        public override void Execute()
        {
            var offset = (ushort)2069;
            var command = DeviceCommandFactory.CloseCircuitBreaker(Device, offset);
            ProgressBarDialog.PerformStep(25d);
            // The factory returns a pair whose two items are passed as SendToDevice's two
            // arguments.
            SendToDevice(command.Item1, command.Item2);
            ProgressBarDialog.PerformStep(50d);
        }
    }
}
