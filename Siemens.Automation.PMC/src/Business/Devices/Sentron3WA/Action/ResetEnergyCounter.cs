using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    /// <summary>
    /// Class to reset all energy values in device
    /// </summary>
    class ResetEnergyCounter : Sentron3WADeviceAction 
    {
        #region Constructor
        public ResetEnergyCounter(Device device, string actionText) : base(device, actionText)
        {
        } 
        #endregion

        #region Methods
        /// <summary>
        /// The write protection check runs first. The confirmation dialog appears only when writing
        /// is allowed.
        /// </summary>
        protected override bool Confirmation()
        {
            return CheckWriteProtection() && StandardConfirmation();
        }

        public override void Execute()
        {
            // Energy values are reset
            ushort actionCmdAddress = 0x63A0;
            ushort actionCommandValue = 0;
            ProgressBarDialog.PerformStep(25); // For Reset Energy Counter

            SendToDevice(new Address(actionCmdAddress), new ActionCommand(actionCommandValue));
            ProgressBarDialog.PerformStep(25); // For Reset Energy Counter

            // The pause keeps the second command from being sent straight after the first.
            // Progress reaches 100 only after both writes.
            Thread.Sleep(500);
            actionCommandValue = 2069;
            SendToDevice(new Address(actionCmdAddress), new ActionCommand(actionCommandValue));
            ProgressBarDialog.PerformStep(50); // For Saving Action
        } 
        #endregion        
    }
}
