/*
 * Action that writes the computer's local time, taken at the moment Execute runs, to the ATC6300
 * clock through the shared ATC6x00 date strategy after standard confirmation.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    internal class SetDateTime : ATC6300DeviceAction
    {
        private ATC6x00SetDateStrategy m_Strategy;

        public SetDateTime(Device device, string actionText) : base(device, actionText)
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
