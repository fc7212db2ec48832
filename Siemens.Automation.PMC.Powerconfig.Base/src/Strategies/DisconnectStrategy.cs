/*
 * Handles the "Disconnect" and "ClosingDisconnect" commands by asking the user to confirm before
 * the action runs. Afterwards it shows the result both in the status bar and in a message box,
 * then raises the finished event.
 */
using System;
using System.Windows.Forms;

using log4net;

using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
    [CommandNames(new String[] { "Disconnect", "ClosingDisconnect" })]
    internal class DisconnectStrategy : DeviceActionStrategy
    {
        public DisconnectStrategy(IDeviceAction action, Device dev) : base(action, dev) { }

        protected override bool PrepareAction()
        {
            if (base.PrepareAction())
            {
                DialogResult dialogresult = 
                    MessageBox.Show(Resources.PconfDisconnectDeviceQuestion, 
                                    Resources.PconfDisconnectActionName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // The state is set to Executing whichever button the user picks; only Yes lets
                // PrepareAction return true.
                Action.State = DeviceActionStateEnum.Executing;

                return dialogresult == DialogResult.Yes;
            
            }
            return false;
        }

        protected override void FinalizeAction(bool Aborted)
        {
            DisplayStatusBarText(Resources.PconfDeviceDisconnectedMessage, Aborted);

            // The success box appears only when wasSuccessful is set and the action was not
            // aborted; any other case shows the GetFailedInfo text under the action's localized
            // name.
            if (wasSuccessful && Aborted == false)
            {
                MessageBox.Show(Resources.PconfDeviceDisconnectedMessage, Resources.PconfDisconnectActionName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(GetFailedInfo(), Action.LocalizedName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The event is raised only after the message box is closed; an aborted action is
            // reported as not successful.
            FinishedEventArgs finishedEventArgs = new FinishedEventArgs(Action, wasSuccessful && !Aborted);
            Fire_ActionFinishedEvent(finishedEventArgs);
        }      

    }
}
