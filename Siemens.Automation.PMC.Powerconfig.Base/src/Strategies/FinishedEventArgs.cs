/*
 * Event data for a finished device action, holding the action and a success flag, both fixed at
 * construction; the tree presenter reads Status after an upload or download.
 */
using System;
using Siemens.Automation.PMC.Base.Interfaces;

namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
    public class FinishedEventArgs : EventArgs
    {
        private IDeviceAction _action;
        private bool _status;

        public FinishedEventArgs(IDeviceAction action, bool status)
        {
            _action = action;
            _status = status;
        }

        public IDeviceAction Action
        {
            get { return _action; }
        }

        public bool Status
        {
            get { return _status; }
        }
    }
}
