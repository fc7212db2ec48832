/*
 * Supplies the command names for a breaker. On and off share SwitchCB, so the base passes the
 * switch parameter to the action to tell them apart, and clear runs LastTripMessage.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    public class BreakerPropertiesBreaker : BreakerPropertiesBase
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
            get { return ""; }
        }

        public BreakerPropertiesBreaker(Device device)
            : base(device)
        {
        }
    }
}
