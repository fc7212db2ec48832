/*
 * Sets the device clock to the computer's local time after a standard confirmation. The time is
 * read when Execute runs, not when the user confirms.
 */
using System;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.ATC6500.Action
{
    class SetDateTime : ATC6500DeviceAction
    {
        private ATC6x00SetDateStrategy m_Strategy;
        public SetDateTime(Device device, string actionText)
            : base(device, actionText)
        {
            m_Strategy = new ATC6x00SetDateStrategy(this);
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            m_Strategy.SetDate(DateTime.Now);
        }
    }
}
