/*
 * A device action strategy for the DeviceInfo and DeviceStateAndDiagnostics commands that either
 * shows the returned device parameters or reports failure once the action has run. Preparation is
 * left entirely to the base class. During finalization, the base's success flag and the abort flag
 * together pick the path. The failure path shows a warning box and then writes the same failure
 * text to the status bar. Both paths end by raising the finished event.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
    [CommandNames("DeviceInfo","DeviceStateAndDiagnostics")]
    class DeviceInfoStrategy : DeviceActionStrategy
    {
        public DeviceInfoStrategy(IDeviceAction action, Device dev)
            : base(action, dev)
        { }

        protected override bool PrepareAction()
        {
            return base.PrepareAction();
        }


        protected override void FinalizeAction(bool Aborted)
        {
            // An aborted run takes the failure path even when the base flagged success.
            if (wasSuccessful && !Aborted)
            {
                PconfDeviceInfoPresenter diPresenter = (PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.DeviceInfo) as PconfDeviceInfoPresenter);
                // The parameters are fetched from the base's stored results under the key
                // DeviceInfoParameters and handed to the presenter as an enumerator.
                IEnumerator<IDeviceParameter> paramCollection = this.getParameter<IEnumerator<IDeviceParameter>>("DeviceInfoParameters") as IEnumerator<IDeviceParameter>;
                // Example: the localized name "Device info" and the driver name "X" give the title
                // "Device info X :".
                string title = String.Format("{0} {1} :", Action.LocalizedName, Device.DeviceDriverName);
                diPresenter.Show(paramCollection, title, GetHelpSupplier());
            }
            else
            {
                MessageBox.Show(GetFailedInfo(), Action.LocalizedName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DisplayStatusBarText();
            }

            // Completion is raised on both paths; an aborted run is reported as not successful.
            FinishedEventArgs faea = new FinishedEventArgs(Action, wasSuccessful && !Aborted);
            Fire_ActionFinishedEvent(faea);
        }

        private void DisplayStatusBarText()
        {
            PconfStatusbarPresenter sbPresenter = (PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.StatusBar) as PconfStatusbarPresenter);
            sbPresenter.DisplayLocalizedStatusBarText(GetFailedInfo());
        }

        private HelpSupplierEnum GetHelpSupplier()
        {
            // Only an exact match on DeviceInfo selects the device-info help, so
            // DeviceStateAndDiagnostics and any other name get the status help.
            if (this.Action.Name == "DeviceInfo")
                return HelpSupplierEnum.DeviceInfo;
            else
                return HelpSupplierEnum.DeviceStatus;
        }

    }
}
