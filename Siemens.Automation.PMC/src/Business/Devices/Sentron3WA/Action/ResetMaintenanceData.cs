/*
 * Device action that writes command value 2 to action address 0x63A8, the same address the
 * inspection-diagnostics reset writes with value 1. Confirmation checks write protection first and
 * only then shows the standard prompt.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Properties;
    using System;

    using Siemens.Automation.PMC.Protocols;

    class ResetMaintenanceData : Sentron3WADeviceAction
    {
        #region Constructor
        public ResetMaintenanceData(Device device, string actionText)
            : base(device, actionText)
        {
        } 
        #endregion

        #region Methods
        protected override bool Confirmation()
        {
            return CheckWriteProtection() && StandardConfirmation();
        }

        public override void Execute()
        {
            ushort actionCmdAddress = 0x63A8;
            // Changing this value to 1 would make the action identical to the
            // inspection-diagnostics reset.
            ushort actionCommandValue = 2;

            ProgressBarDialog.PerformStep(25);
            SendToDevice(new Address(actionCmdAddress), new ActionCommand(actionCommandValue));
            ProgressBarDialog.PerformStep(100);
        } 
        #endregion
    }
}
