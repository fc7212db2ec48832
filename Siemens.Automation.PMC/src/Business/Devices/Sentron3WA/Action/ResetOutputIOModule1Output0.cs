/*
 * Device action that sends data word 0 through DeviceCommandFactory.SetOutputIoModule1 and passes
 * the returned pair unchanged to SendToDevice. Confirmation stops on write protection; if the
 * output is not configured for communication, according to the two named configuration items, the
 * I/O set/reset prompt replaces the standard one.
 */
using Siemens.Automation.PMC.Business.Properties;
using System;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    using Siemens.Automation.PMC.Protocols;

    class ResetOutputIoModule1Output0 : Sentron3WADeviceAction
    {
        #region Constructor
        public ResetOutputIoModule1Output0(Device device, string actionText) : base(device, actionText)
        {
        } 
        #endregion

        #region Methods
        protected override bool Confirmation()
        {
            if (!CheckWriteProtection()) { return false; }
            if (!IsIoConfigOutputSetToCommunication(
                     "IoModule_1_DIO_CONF_OUTPUT_0",
                     "IoModule_1_DIO_CONF_OUTPUT_0_IOM_OUT_SIGNAL"))
            {
                return IoSetResetConfirmation(); 
            }
            return StandardConfirmation();
        }

        public override void Execute()
        {
            // Module 0 output 0 also uses data word 0; only the factory method selects the module.
            ushort[] data = { 0 };
            var actionAndAddress = DeviceCommandFactory.SetOutputIoModule1(Device, data);

            ProgressBarDialog.PerformStep(25);
            SendToDevice(actionAndAddress.Item1, actionAndAddress.Item2);
            ProgressBarDialog.PerformStep(100);
        } 
        #endregion
    }
}
