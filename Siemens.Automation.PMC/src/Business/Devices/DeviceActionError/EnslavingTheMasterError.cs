/*
 * Builds the message for the case where another device holds the Modbus master role. The device
 * text and the cannot-process phrase are inserted into the newline-formatted resource template.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// EnslavingTheMaster
    /// Another device is using the ModBus Master functionality.
    /// </summary>
    public class EnslavingTheMasterError : DeviceActionError
    {
        #region Members
        public override string Text
        {
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgEnslavingTheMaster_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess); }
        }
        #endregion
    }
}
