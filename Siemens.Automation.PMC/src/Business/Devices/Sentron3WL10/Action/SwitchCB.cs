/*
 * Sends a switching command for one of three SwitchSeoParameter choices, On, Off or Reset, after
 * the standard confirmation. The constructor stores the choice and sets the matching action text.
 * Any other value throws ArgumentOutOfRangeException, so every instance holds one of the three.
 * Execute passes the stored choice to DeviceCommandFactory.CreateSwitchCommand3WL10 and sends the
 * result, with progress at 50 and then 100.
 */
using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Protocols;
using Resource = Siemens.Automation.PMC.Properties.Resource;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Action
{
    public class SwitchCB : Sentron3WL10DeviceAction
    {
        private readonly DeviceCommandFactory.SwitchSeoParameter m_SeoParameter;

        public SwitchCB(Device device, string actionText, DeviceCommandFactory.SwitchSeoParameter seoParameter)
            : base(device, actionText)
        {
            WriteAction = true;
            m_SeoParameter = seoParameter;
            // Example: Off sets Text to Resource.ActOpenCircuitBreaker; a value cast from an
            // undefined integer reaches default and throws before the action is built.
            switch (seoParameter)
            {
                case DeviceCommandFactory.SwitchSeoParameter.On:
                    Text = Resource.ActCloseCircuitBreaker;
                    break;
                case DeviceCommandFactory.SwitchSeoParameter.Off:
                    Text = Resource.ActOpenCircuitBreaker;
                    break;
                case DeviceCommandFactory.SwitchSeoParameter.Reset:
                    Text = Resource.ActAcknowledgeBreaker;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("seoParameter", seoParameter, null);
            }
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(50);
            var command = DeviceCommandFactory.CreateSwitchCommand3WL10(Device, m_SeoParameter);
            SendToDevice(command.Item1, command.Item2);
            ProgressBarDialog.PerformStep(100);
        }
    }
}
