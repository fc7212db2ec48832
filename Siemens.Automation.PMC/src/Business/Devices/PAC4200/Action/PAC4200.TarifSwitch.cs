/*
 * Opens the tariff switch dialog for the device once the write protection check has passed, and
 * resets the action status after the dialog closes.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    using Controls;
    using System.Windows.Forms;
    using Siemens.Automation.PMC.Protocols;
    using Utils;
    public class TarifSwitch : PAC4200DeviceAction
    {
        #region Constructor
        public TarifSwitch(Device device, string actionText)
            : base(device, actionText)
        {
            DisableProgressBar = true;
        }
        #endregion

        #region Methods

        protected override bool Confirmation()
        {
            if (!CheckWriteProtection())
            {
                return false;
            }
            return true;
        }

        public override void Execute()
        {
            // The dialog gets this action, the actual tariff channel and a fixed address; the
            // remaining arguments are passed as they stand.
            TariffSwitchDialog pTD = new TariffSwitchDialog(this, Device.ParameterSetChannels.Get<IAddress>("CostManagement/actual tariff"), new Address(60007), true,2000);
            pTD.ShowDialog();
            Status.Reset();
        }
        #endregion
  }
}
