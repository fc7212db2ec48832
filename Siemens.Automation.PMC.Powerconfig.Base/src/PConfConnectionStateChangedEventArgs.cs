/*
 * Carries a device identifier and that device's online connection state as event data; both values
 * are fixed by the constructor and exposed read-only.
 */
using System;


using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    public class PConfConnectionStateChangedEventArgs : EventArgs
    {
        int deviceID;
        public int DeviceID
        {
            get
            {
                return deviceID;
            }
        }

        DeviceOnlineStateEnum conState;
        public DeviceOnlineStateEnum ConState
        {
            get
            {
                return conState;
            }
        }

        /// <summary>
        /// ConState keeps the enum's default value here, not an explicitly chosen state.
        /// </summary>
        public PConfConnectionStateChangedEventArgs(int deviceID)
        {
            this.deviceID = deviceID;            
        }

        public PConfConnectionStateChangedEventArgs(int deviceID, DeviceOnlineStateEnum conState)
        {
            this.deviceID = deviceID;
            this.conState = conState;
        }

        /// <summary>
        /// Puts -1 and Undefined as placeholder values, unlike the one-argument constructor.
        /// </summary>
        public PConfConnectionStateChangedEventArgs()
        {
            deviceID = -1;
            conState = DeviceOnlineStateEnum.Undefined;
        }

    }
}
