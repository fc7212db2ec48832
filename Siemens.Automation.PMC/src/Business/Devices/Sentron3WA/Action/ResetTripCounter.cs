/*
 * Device action that writes command value 2069 to action address 0x639E once write protection and
 * the standard confirmation pass, reporting progress before and after the single write.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    public class ResetTripCounter : Sentron3WADeviceAction
    {
        #region Constructor
        public ResetTripCounter(Device device, string actionText) : base(device, actionText)
        {
        } 
        #endregion

        #region Methods
        protected override bool Confirmation()
        {
            // The && short-circuits, so a failed write-protection check never shows the prompt.
            return CheckWriteProtection() && StandardConfirmation();
        }

        public override void Execute()
        {
            ushort actionCmdAddress = 0x639E;
            ushort actionCommandValue = 2069;

            ProgressBarDialog.PerformStep(25);
            SendToDevice(new Address(actionCmdAddress), new ActionCommand(actionCommandValue));
            ProgressBarDialog.PerformStep(50);
        } 
        #endregion
    }
}
