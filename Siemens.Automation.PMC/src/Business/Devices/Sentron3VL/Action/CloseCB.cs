/*
 * Closes the breaker by writing a close command to the device's action register and, half a second
 * later, a reset command to the same register. The target address depends on whether the device
 * carries the COM21 tag.
 */
using System;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL.Action
{
    internal class CloseCB : Sentron3VLDeviceAction
    {
        public CloseCB(Device device, string actionText) :
            base(device, actionText)
        { }

        protected override bool Confirmation()
        {
            // This short-circuits: when the write-protection tag is read-only, the error is set
            // and no confirmation is shown.
            return ConditionsStillFulfilled() && StandardConfirmation();
        }

        private bool ConditionsStillFulfilled()
        {
            if (Device.ReadOnlyTags.Contains("DPWriteProtection"))
            {
                Status.SetError<WrongHardwareConfigurationError>();
                
                return false;
            }

            return true;
        }

        public override void Execute()
        {

            UInt16 COM11_COM21_SlaveAddress;
            UInt16 COM11_COM21_RegisterAddress;
            // Only the first address value differs between COM21 and other devices. The register
            // address is the same in both cases.
            if (Device.Tags.Contains("COM21"))
            {
                COM11_COM21_SlaveAddress = 0x1415;  
                COM11_COM21_RegisterAddress = 0x005D; 
            } else
            {
                COM11_COM21_SlaveAddress = 0x5D06;
                COM11_COM21_RegisterAddress = 0x005D; 
            }
                UInt16 slaveActionRegAddr = 0x0005;
            UInt16 commandCloseCB = 0x0000;
            UInt16 commandReset = 0x0008;

            // The three progress steps of 25, 25 and 50 add up to 100.
            ProgressBarDialog.PerformStep(25);

            // The result of SendToDevice is not checked, so the reset write below is sent whatever
            // this one returns.
            SendToDevice(new Address(COM11_COM21_SlaveAddress, COM11_COM21_RegisterAddress, slaveActionRegAddr),
                new ActionCommand(commandCloseCB));

            ProgressBarDialog.PerformStep(25);

            Thread.Sleep(500);

            // reset message since last time
            SendToDevice(new Address(COM11_COM21_SlaveAddress, COM11_COM21_RegisterAddress, slaveActionRegAddr),
                new ActionCommand(commandReset));

            ProgressBarDialog.PerformStep(50);
        }
    }
}
