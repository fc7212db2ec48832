/*
 * Trip-test action for TD400. It first makes sure the ETU is powered, stopping if activation
 * fails. It then sends the trip-test command only when a 3VA breaker reports as connected, and
 * otherwise warns that none is attached.
 */
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.TD400.Action
{
    public class TripTest : TD400DeviceAction
    {
        public TripTest(Device device, string actionText) : base(device, actionText)
        {
            DisableProgressBar = true;
        }

        public override void Execute()
        {
            if (!ActivateEtu())
            {
                // ActivateEtu returns false only after setting the Modbus error status.
                return;
            }

            if (MCCBBreakerConnected())
            {
                var actionCommand = DeviceCommandFactory.CreateTripTest(Device);
                SendToDevice(actionCommand.Item1, actionCommand.Item2);
                // After sending, the user is asked to check the device status.
                FeedbackHandler.Show(Resource.TD400CheckStatus, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
            }
            else
            {
                FeedbackHandler.Show(Resource.TD400No3VAConnected, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
            }
        }
    }
}
