/*
 * Builds a circuit-breaker action that closes, opens or acknowledges a breaker depending on the
 * chosen parameter, and labels it to match. On execution it creates the matching device command
 * and sends it, advancing the progress dialog before and after.
 */
using System;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
    public class SwitchCB : MCCBDeviceAction
    {
        /// <summary>
        /// Fixed at construction and reused by Execute, so the label and the command sent always
        /// agree.
        /// </summary>
        private readonly DeviceCommandFactory.SwitchSeoParameter m_SeoParameter;

        public SwitchCB(Device device,
                          string actionText,
                          DeviceCommandFactory.SwitchSeoParameter seoParameter)
            : base(device, actionText)
        {
            m_SeoParameter = seoParameter;

            // Any value other than On, Off or Reset throws, so no action can exist with an unknown
            // command.
            switch (seoParameter)
            {
                case (DeviceCommandFactory.SwitchSeoParameter.On):
                    Text = Resource.ActCloseCircuitBreaker;
                    break;
                case (DeviceCommandFactory.SwitchSeoParameter.Off):
                    Text = Resource.ActOpenCircuitBreaker;
                    break;
                case (DeviceCommandFactory.SwitchSeoParameter.Reset):
                    Text = Resource.ActAcknowledgeBreaker;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("seoParameter", seoParameter, null);
            }
        }

        /// <summary>
        /// Defaults to Reset, giving the acknowledge action.
        /// </summary>
        public SwitchCB(Device device, string actionText)
            : this(device, actionText, DeviceCommandFactory.SwitchSeoParameter.Reset)
        {
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            // If sending throws, the second progress step is never reached.
            ProgressBarDialog.PerformStep(25);
            var actionCommand = DeviceCommandFactory.CreateSwitchSeo(Device, m_SeoParameter);
            SendToDevice(actionCommand.Item1, actionCommand.Item2);
            ProgressBarDialog.PerformStep(75);
        }
    }
}
