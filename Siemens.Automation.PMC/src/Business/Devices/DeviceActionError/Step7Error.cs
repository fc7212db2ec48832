using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// Step7 has instances, but the selected device cannot be found.
    /// If there is anything started, the PAC Communication cannot proceed the action.
    /// </summary>
    public class Step7Error : DeviceActionError
    {
        #region Members
        public override string Text
        {
            // string.Format with no arguments returns the resource text unchanged; any braces in
            // it would make it throw.
            get { return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + string.Format(Resource.ErrorMsgStep7_CAT_MESSAGE); }
        }
        #endregion
    }
}
