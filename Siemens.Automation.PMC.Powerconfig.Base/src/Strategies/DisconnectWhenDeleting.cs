using System;
using System.Windows.Forms;

using log4net;

using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
    [CommandNames(new String[] { "DeletingDisconnect" })]
    internal class DisconnectWhenDeleting : DeviceActionStrategy
    {
        public DisconnectWhenDeleting(IDeviceAction action, Device dev) : base(action, dev) { }

        /// <summary>
        /// add additional precondition check: here the user is asked via a messagebox to disconnect or not.
        /// </summary>
        /// <returns>true if the device is allowed to disconnect from the project</returns>
        protected override bool PrepareAction()
        {
            if (base.PrepareAction())        
            {
                DialogResult dialogresult = 
                    MessageBox.Show(Resources.PconfDisconnectDeviceQuestion, 
                    Resources.PconfDisconnectActionName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // State is set to PrepareAction whatever the user answered, but only when the base
                // preconditions passed.
                Action.State = DeviceActionStateEnum.Executing;

                return dialogresult == DialogResult.Yes;
            
            }
            return false;
        }
        /// <summary>
        /// finalizes the action by displaying an error message box and statusbar text if it failed
        /// </summary>
        /// <param name="Aborted">true if the action was aborted</param>
        protected override void FinalizeAction(bool Aborted)
        {
            // Success is silent here, with no message box and no status text. Only a failure or an
            // abort shows both.
            if (wasSuccessful == false || Aborted == true)
            {
                MessageBox.Show(GetFailedInfo(), Action.LocalizedName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // This private overload writes only the failure info. It does not take the message
                // and abort flag used by the other strategies.
                DisplayStatusBarText();
            }

            // The finished event is raised in every case, after any error box has been closed.
            FinishedEventArgs finishedEventArgs = new FinishedEventArgs(Action, wasSuccessful && !Aborted);

            Fire_ActionFinishedEvent(finishedEventArgs);
        }
        /// <summary>
        /// The method writes the information of failed action(an error code) in the status bar.
        /// </summary>
        private void DisplayStatusBarText()
        {
            PconfStatusbarPresenter _statusBar = PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.StatusBar) as PconfStatusbarPresenter;
            _statusBar.DisplayLocalizedStatusBarText(GetFailedInfo());
        }
    }
}
