/*
 * Device action that writes command value 2069 to action address 0x63A1 once write protection and
 * the standard confirmation both pass. It sends the same command value as the temperature variant,
 * which targets 0xF61C instead, so the address alone tells the two apart.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols;


namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    public class DelMinMaxValues : Sentron3WADeviceAction
    {
        #region Constructor
        public DelMinMaxValues(Device device, string actionText) : base(device, actionText)
        {
        } 
        #endregion

        #region Methods
        protected override bool Confirmation()
        {
            // A false write-protection result ends confirmation before any prompt is shown.
            if (!CheckWriteProtection()) { return false; }
            return StandardConfirmation();
        }

        public override void Execute()
        {
            ushort actionCmdAddress = 0x63A1;
            ushort actionCommandValue = 2069;

            ProgressBarDialog.PerformStep(25);
            SendToDevice(new Address(actionCmdAddress), new ActionCommand(actionCommandValue));
            ProgressBarDialog.PerformStep(50);
        } 
        #endregion
    }
}
