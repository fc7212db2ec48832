/*
 * Supplies the command names for the Mccb variant. On, off and reset all use SwitchCB: on and off
 * are told apart by the switch parameter, while reset is built without one. Clear runs
 * LastTripMessage.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    public class BreakerPropertiesMccb : BreakerPropertiesBase
    {
        protected override bool HasParameters
        {
            get { return true; }
        }

        protected override String SwitchOn
        {
            get { return "SwitchCB"; }
        }

        protected override String SwitchOff
        {
            get { return "SwitchCB";}
        }

        protected override String SwitchClear
        {
            get { return "LastTripMessage"; }
        }

        protected override String Acknowledge
        {
            get { return "SwitchCB"; }
        }

        public BreakerPropertiesMccb(Device device)
            : base(device)
        {
        }
    }
}
