/*
 * Device action that writes command value 1 to action address 0x63A8 after write protection and
 * the standard confirmation pass. The maintenance-data reset writes value 2 to the same address,
 * so the value alone distinguishes the two actions.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using System;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    public class ResetInspectionDiag : Sentron3WADeviceAction
    {
        #region Constructor
        public ResetInspectionDiag(Device device, string actionText)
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
            ushort actionCommandValue = 1;

            // Steps here are 25 then 100, unlike the 25 then 50 used by the 2069 commands.
            ProgressBarDialog.PerformStep(25);
            SendToDevice(new Address(actionCmdAddress), new ActionCommand(actionCommandValue));
            ProgressBarDialog.PerformStep(100);
        } 
        #endregion
    }
}
