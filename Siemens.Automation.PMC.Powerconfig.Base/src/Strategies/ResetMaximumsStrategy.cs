/*
 * Asks the user to confirm resetting a device's maximums and reports the outcome once the action
 * ends. PrepareAction runs the base checks, then a Yes/No dialog decides whether the action goes
 * ahead. FinalizeAction updates the status bar, shows either a confirmation or the failure
 * details, and raises the finished event.
 */
using System;
using System.Windows.Forms;

using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;


namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
    /// <summary>
    /// Ties this strategy to the ResetMaximums command name.
    /// </summary>
    [CommandNames("ResetMaximums")]
    class ResetMaximumsStrategy : DeviceActionStrategy
    {
        public ResetMaximumsStrategy(IDeviceAction action, Device dev) : base(action, dev) { }

        #region implementation of abstract methods (virtual actually)

        protected override bool PrepareAction()
        {
            // The confirmation dialog is shown only after the base preparation succeeds; otherwise
            // false is returned without asking.
            if (base.PrepareAction())
            {
                DialogResult Result = MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.PconfResetMaximumsQuestion, Siemens.Automation.PMC.Properties.Resources.PconfResetMaximumsActionName,
                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                Action.State = DeviceActionStateEnum.Executing;
                // Only a Yes answer returns true; No gives the same false result as a failed base
                // preparation.
                return Result == DialogResult.Yes;
            }
            else
            {
                return false;
            }
        }

        protected override void FinalizeAction(bool Aborted)
        {

            DisplayStatusBarText(Siemens.Automation.PMC.Properties.Resources.PconfMaximumsResetMEssage, Aborted);
            // An aborted run takes the error branch even when wasSuccessful is true.
            if (this.wasSuccessful && !Aborted)
            {
                MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.PconfMaximumsResetMEssage, Siemens.Automation.PMC.Properties.Resources.PconfResetMaximumsActionName,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show(GetFailedInfo(), Action.LocalizedName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The finished event fires on every path; an aborted action is reported as not
            // successful.
            FinishedEventArgs FinArgs = new FinishedEventArgs(this.Action, this.wasSuccessful && !Aborted);
            this.Fire_ActionFinishedEvent(FinArgs);
        }

        #endregion
    }
}
