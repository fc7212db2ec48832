/*
 * Device action that sends data word 256 through DeviceCommandFactory.SetOutputIoModule0 and
 * passes the returned pair unchanged to SendToDevice. Confirmation stops on write protection; if
 * the output is not configured for communication, according to the two named configuration items,
 * the I/O set/reset prompt replaces the standard one.
 */
using Siemens.Automation.PMC.Business.Properties;
using System;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    using Siemens.Automation.PMC.Protocols;

    public class ResetOutputIoModule0Output1 : Sentron3WADeviceAction
    {
        #region Constructor
        public ResetOutputIoModule0Output1(Device device, string actionText) : base(device, actionText)
        {
        } 
        #endregion

        #region Methods
        protected override bool Confirmation()
        {
            if (!CheckWriteProtection()) { return false; }
            if (!IsIoConfigOutputSetToCommunication(
                     "IoModule_0_DIO_CONF_OUTPUT_1",
                     "IoModule_0_DIO_CONF_OUTPUT_1_IOM_OUT_SIGNAL"))
            {
                return IoSetResetConfirmation();
            }
            return StandardConfirmation();
        }

        public override void Execute()
        {
            // The matching set action for this output sends 257 instead.
            ushort[] data = { 256 };
            var actionAndAddress = DeviceCommandFactory.SetOutputIoModule0(Device, data);

            ProgressBarDialog.PerformStep(25);
            SendToDevice(actionAndAddress.Item1, actionAndAddress.Item2);
            ProgressBarDialog.PerformStep(100);
        } 
        #endregion
    }
}
