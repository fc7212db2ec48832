/*
 * Puts ActionCannotProcess, two Environment.NewLine breaks (one blank line) and the
 * security-settings note together. The whole string then goes to string.Format with no arguments,
 * so braces in any part are format syntax.
 */
using Siemens.Automation.PMC.Business.Devices.PAC4200.Action;
using Siemens.Automation.PMC.Properties;
using System;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class LoadSecuritySettingsToDeviceFailedError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.ActionCannotProcess + Environment.NewLine + Environment.NewLine + Resource.NoteForLoadSecuritySettings);
            }
        }
    }
}
