/*
 * Builds the signed/unsigned firmware message. It picks a firmware version from the device
 * handle's TypeId and places it as argument 0, after the ActionCannotProcess prefix and a space.
 */
using System;
using Siemens.Automation.PMC.Properties;
using log4net;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class SignedNotSignedFirmwareError : DeviceActionError
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override string Text
        {
            get
            {
                // The version stays "?" for any TypeId other than COM100, COM800 or DSP800. That
                // case is logged as an error, and the message is still returned with "?".
                String firmwareVersion = "?";

                if (DeviceAction.Device.Handle.TypeId == TypeId.COM100 || DeviceAction.Device.Handle.TypeId == TypeId.COM800)
                {
                    firmwareVersion = "V4.2.0";
                }
                else if (DeviceAction.Device.Handle.TypeId == TypeId.DSP800)
                {
                    firmwareVersion = "V2.0.7";
                }
                else
                {
                    s_Logger.Error("SignedNotSignedFirmwareError: unknown device type - " + DeviceAction.Device.Handle.TypeId);
                }
                return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + string.Format(Resource.ErrorMsgSignedNotSignedFirmwareFile_CAT_MESSAGE, firmwareVersion);
            }
        }
    }
}
