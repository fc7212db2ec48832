/*
 * Holds a device and a raw byte array together as two settable properties of one object.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public class EventReceiveEventArgs
    {
        #region Properties

        public Device Device { get; set; }

        public byte[] Data { get; set; }

        #endregion
    }

}
