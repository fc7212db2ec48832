/*
 * Action that writes remote variables to an ATC6300 through the shared ATC6x00 strategy, passing
 * it the isActivating flag and the constant 8 unchanged.
 */
namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    public class SetRemoteVariables : ATC6300DeviceAction
    {
        private ATC6x00SetRemoteVariablesStrategy m_Strategy;

        public SetRemoteVariables(Device device, string actionText, bool isActivating = false) : base(device, actionText)
        {
            m_Strategy = new ATC6x00SetRemoteVariablesStrategy(this, isActivating, 8);
        }

        public override void Execute()
        {
            m_Strategy.Execute();
        }
    }
}
