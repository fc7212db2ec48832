/*
 * A device action strategy for the ResetCounters command that asks for confirmation before the
 * action runs and reports the outcome afterwards. Preparation goes ahead only if the base
 * preparation succeeds and the user answers Yes. Finalization updates the status bar, shows an
 * information or error box, and then raises the finished event.
 */
using System;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using System.Windows.Forms;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
    [CommandNames("ResetCounters")]
    class ResetCountersStrategy : DeviceActionStrategy
    {
        public ResetCountersStrategy(IDeviceAction action, Device dev)
            : base(action, dev)
        { }

        protected override bool PrepareAction()
        {
            if (base.PrepareAction())
            {
                DialogResult result = MessageBox.Show(Resources.PconfResetCountersQuestion, Resources.PconfResetCountersActionName,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // The action is marked Executing right after the question, before the answer
                // decides whether preparation succeeds.
                Action.State = Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions.DeviceActionStateEnum.Executing;                
                return result == DialogResult.Yes;
            }
            return false;
        }

        protected override void FinalizeAction(bool Aborted)
        {
            // The status bar is updated first, receiving the success text together with the abort
            // flag, before any box is shown.
            DisplayStatusBarText(Resources.PconfCountersResetMessage, Aborted);

            if (wasSuccessful && !Aborted)
                MessageBox.Show(Resources.PconfCountersResetMessage,
                                Resources.PconfResetCountersActionName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(GetFailedInfo(), Action.LocalizedName, MessageBoxButtons.OK, MessageBoxIcon.Error);

            // MessageBox.Show blocks, so the finished event fires only after the user closes the
            // box.
            FinishedEventArgs faea = new FinishedEventArgs(Action, wasSuccessful && !Aborted);
            Fire_ActionFinishedEvent(faea);
        }
    }//class
}//ns
