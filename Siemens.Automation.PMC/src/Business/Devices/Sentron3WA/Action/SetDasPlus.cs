/*
 * Device action that writes to action address 0xF619. It sends 1 by default and 0 only when the
 * DASPLUS state is active and the interface from the configuration data equals the current
 * communication interface. Confirmation and Execute each repeat these checks. A matching interface
 * gets a dedicated yes/no question, and any other case the standard prompt. Both methods do
 * nothing further when neither interface is known.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    class SetDasPlus : Sentron3WADeviceAction
    {
        #region Constructor
        public SetDasPlus(Device device, string actionText) : base(device, actionText)
        {
        } 
        #endregion

        #region Methods
        protected override bool Confirmation()
        {
            if (!CheckWriteProtection())
            {
                return false;
            }
            if (IsDasPlusActive())
            {
                int? pcfgInterface = PcfgSupportedInterface("Etu_DASPLUS_STATE");
                int? activeInterface = CurrentCommunicationInterface();
                if (!pcfgInterface.HasValue && !activeInterface.HasValue)
                {
                    return false;
                }
                //Check if Communication setting matches with config data
                if (pcfgInterface == activeInterface)
                {
                    // Starts as Cancel, so anything other than an explicit Yes from the
                    // main-thread dialog counts as a refusal.
                    var dlgResult = DialogResult.Cancel;
                    DoInMainThread(() =>
                    {
                        dlgResult = FeedbackHandler.Show(string.Format(Siemens.Automation.PMC.Properties.Resource.ResetDasPlusConfirmation_CAT_MESSAGE), string.Empty,
                                              Siemens.Automation.PMC.Controls.PmcFeedbackBoxButton.YesNo,
                                         Siemens.Automation.PMC.Controls.PmcFeedbackBoxIcon.Question);
                    });

                    if (dlgResult != DialogResult.Yes)
                    {
                        // Only this branch marks the status cancelled itself; the other false
                        // paths in this method leave Status untouched.
                        Status.IsCancelled = true;
                    }

                    return dlgResult == DialogResult.Yes;
                }
                else
                {
                    return StandardConfirmation();
                }
            }
            else
            {
                return StandardConfirmation();
            }
        }

        public override void Execute()
        {
            ushort actionCmdAddress = 0xF619;
            ushort actionCommandValue = 1;

            // Example: active state with configured interface 2 and current interface 2 writes 0;
            // with current interface 1 it writes 1; inactive always writes 1; active with both
            // interfaces unknown writes nothing.
            if (IsDasPlusActive())
            {
                //Check if Communication setting matches with config data
                int? pcfgInterface = PcfgSupportedInterface("Etu_DASPLUS_STATE");
                int? activeInterface = CurrentCommunicationInterface();
                if (!pcfgInterface.HasValue && !activeInterface.HasValue)
                {
                    return;
                }
                if (pcfgInterface == activeInterface)
                {
                    actionCommandValue = 0;
                }
            }

            ProgressBarDialog.PerformStep(25);
            SendToDevice(new Protocols.Address(actionCmdAddress), new Protocols.ActionCommand(actionCommandValue));
            ProgressBarDialog.PerformStep(50);
        } 
        #endregion
    }
}
