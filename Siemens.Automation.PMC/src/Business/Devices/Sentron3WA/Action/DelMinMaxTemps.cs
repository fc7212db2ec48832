/*
 * Device action that writes command value 2069 to action address 0xF61C once write protection and
 * the standard confirmation both pass, reporting progress before and after the single write.
 */
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    class DelMinMaxTemps : Sentron3WADeviceAction
    {
        #region Constructor
        public DelMinMaxTemps(Device device, string actionText) : base(device, actionText)
        {
        } 
        #endregion

        #region Methods
        protected override bool Confirmation()
        {
            // Write protection is checked first, so a blocked device returns false without the
            // confirmation prompt ever being shown.
            if (!CheckWriteProtection()) { return false; }
            return StandardConfirmation();
        }

        public override void Execute()
        {
            ushort actionCmdAddress = 0xF61C;
            ushort actionCommandValue = 2069;

            ProgressBarDialog.PerformStep(25);
            SendToDevice(new Protocols.Address(actionCmdAddress), new Protocols.ActionCommand(actionCommandValue));
            ProgressBarDialog.PerformStep(50);
        } 
        #endregion
    }
}
