/*
 * Supplies the command names for the Sentron variant: separate CloseCB and OpenCB commands for on
 * and off, and LastTripMessage for clear. HasParameters is false, so every action is built without
 * the switch parameter.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    public class BreakerPropertiesSentron : BreakerPropertiesBase
    {
        protected override bool HasParameters
        {
            get { return false; }
        }

        protected override String SwitchOn
        {
            get { return "CloseCB"; }
        }

        protected override String SwitchOff
        {
            get { return "OpenCB"; }
        }

        protected override String SwitchClear
        {
            get { return "LastTripMessage"; }
        }

        protected override String Acknowledge
        {
            get { return ""; }
        }

        public BreakerPropertiesSentron(Device device)
            : base(device)
        {
        }
    }
}
