/*
 * Picks the feedback composer for a device action by its runtime type. When the action's class
 * carries UpdateFirmwareFeedbackComposerUserAttribute, the chosen composer is wrapped in an
 * UpdateFirmwareFeedbackComposer. Actions of none of the listed types get the default
 * DeviceActionFeedbackComposer.
 */
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Action;
using System;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal class DeviceActionFeedbackComposerFactory : IDeviceActionFeedbackComposerFactory 
    {
        public IDeviceActionFeedbackComposer GetFeedbackComposer(DeviceAction deviceAction) 
        {
            // Implement here all the feedback composer that should not inherit the default DeviceAction.FeedbackComposer
            IDeviceActionFeedbackComposer feedbackComposer = null;

            // The type checks are separate ifs, not else-ifs, so if an action matched more than
            // one test, the last matching block would decide.
            if (deviceAction is PAC4200DeviceAction)
            {
                feedbackComposer = new PAC4200DeviceActionFeedbackComposer(deviceAction);
            }

            if (deviceAction is BDSDeviceAction)
            {
                feedbackComposer = new BDSDeviceActionFeedbackComposer(deviceAction);
            }

            if (deviceAction is MCCBDeviceAction)
            {
                feedbackComposer = new MCCBDeviceActionFeedbackComposer(deviceAction);
            }

            if (deviceAction is Sentron3WL10DeviceAction)
            {
                // TripTest actions get their own composer and every other Sentron3WL10DeviceAction
                // gets the general one; the cast gives both branches of the conditional a common
                // type.
                feedbackComposer = (deviceAction is TripTest) ? 
                    (IDeviceActionFeedbackComposer)new Sentron3WL10TripTestFeedbackComposer(deviceAction) : 
                    new Sentron3WL10DeviceActionFeedbackComposer(deviceAction);
            }

            // if no specific composer was implemented, return the default one
            if (feedbackComposer == null)
            {
                feedbackComposer = new DeviceActionFeedbackComposer(deviceAction); 
            }

            // IsDefined with inherit set to false looks only at the action's own class, so a
            // subclass of a marked action is not wrapped unless it carries the attribute itself.
            // The wrapper receives whichever composer was chosen above, specific or default.
            if (deviceAction.GetType().IsDefined(typeof(UpdateFirmwareFeedbackComposerUserAttribute), false))
            {
                return new UpdateFirmwareFeedbackComposer(feedbackComposer);
            }
            
            return feedbackComposer;
        }
    }

    /// <summary>
    /// Only classes can carry this marker; it has no members and acts purely as a flag read by
    /// GetFeedbackComposer.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UpdateFirmwareFeedbackComposerUserAttribute : Attribute
    { }
}
