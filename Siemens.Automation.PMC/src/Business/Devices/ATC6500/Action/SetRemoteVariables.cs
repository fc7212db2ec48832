/*
 * Switches a set of 16 remote variables through ATC6x00SetRemoteVariablesStrategy. The
 * isActivating flag chooses the direction and defaults to false; ActivateRemoteVariable and
 * DeactivateRemoteVariable each fix it through their constructors.
 */
using System;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.ATC6500.Action
{
    public class SetRemoteVariables : ATC6500DeviceAction
    {
        private readonly ATC6x00SetRemoteVariablesStrategy m_Strategy;
        /// <summary>
        /// Number of remote variables handed to the strategy.
        /// </summary>
        private const int VARIABLE_COUNT = 16;

        public SetRemoteVariables(Device device, string actionText, bool isActivating = false)
            : base(device, actionText)
        {
            m_Strategy = new ATC6x00SetRemoteVariablesStrategy(this, isActivating, VARIABLE_COUNT);
        }

        public override void Execute()
        {
            m_Strategy.Execute();
        }
    }
}
