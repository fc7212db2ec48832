using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Datatypes.Events
{
    /// <summary>
    /// Data of an online device's StateChanged event: the new state.
    /// </summary>
    public class DeviceOnlineStateChangedEventArgs : EventArgs
    {
        private DeviceOnlineStateEnum state;

        public DeviceOnlineStateChangedEventArgs(DeviceOnlineStateEnum state)
        {
            this.state = state;
        }

        public DeviceOnlineStateEnum State
        {
            get { return state; }
        }
    }
}
