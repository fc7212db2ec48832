/*
 * Joins ActionCannotProcess, a space and the PC-interface resource. Only the resource part goes
 * through FormatNewline, and no string.Format is applied.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class PCInterfaceIsNotSetError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + this.DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgPCInterfaceUndefined_CAT_MESSAGE);
            }
        }
    }
}
