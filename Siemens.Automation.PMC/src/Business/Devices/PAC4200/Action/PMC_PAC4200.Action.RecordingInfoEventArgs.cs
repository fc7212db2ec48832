/*
 * Event data holding a trigger time and an OID value.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public class RecordingInfoEventArgs : EventArgs
    {
        public DateTime Trigger { get; set; }
        public uint     OID     { get; set; }
    }

}
