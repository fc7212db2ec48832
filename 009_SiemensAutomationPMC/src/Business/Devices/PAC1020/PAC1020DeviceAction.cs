using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC1020
{
    /// <summary>
    /// Shared base for PAC1020 actions (also the standard action of a PAC1020): device identity and
    /// firmware checks and password handling.
    /// </summary>
    public class PAC1020DeviceAction : PacDeviceAction
    {
        public PAC1020DeviceAction(Device device, string text)
            : base(device, text)
        {
        }

        /// <summary>
        /// Returns false to stop the action, setting IsCancelled where the user or a disallowed
        /// difference stops it.
        /// </summary>
        public override bool DeviceValidation()
        {
            IMData deviceIm0Data;
            if (!CheckDeviceType("PAC1020", out deviceIm0Data))
            {
                return false;
            }

            var question = new DeviceValidationQuestion(Device.Text, Text, Device.ParameterSetProperties);
            if (!CheckFirmwareAndVariant(question, deviceIm0Data))
            {
                return false;
            }
            if (!VerifyAction(deviceIm0Data.OrderID, deviceIm0Data.SerialNumber))
            {
                Status.IsCancelled = true;
                return false;
            }

            if (question.IsDifferent && !DeviceValidationDifferenceIsAllowed)
            {
                DoInMainThread(() => FeedbackHandler.Show(question.GetDifferentDenialText(), question.GetDifferences(), PmcFeedbackBoxButton.OK,
                                                          PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK));
                Status.IsCancelled = true;
                return false;
            }

            bool askForConfigUpdate = true;
            DoInMainThread(() => askForConfigUpdate = AskForConfigUpdate(question, null, deviceIm0Data));
            return askForConfigUpdate;
        }

        /// <summary>
        /// Bit 1 (value 2) of the second password protection word marks the protection as active.
        /// The value is kept in the property, where the firmware update reads the level.
        /// </summary>
        public override bool CheckPasswordRequirement()
        {
            var passwordProtection = Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection");
            ushort[] data;
            if (!ReceiveFromDevice(passwordProtection, out data))
            {
                return false;
            }
            if (data.Length != 2)
            {
                Status.SetError<CorruptedDataReceivedError>();
                return false;
            }
            passwordProtection.TransportValue = data;
            PasswordProtected = (data[1] & 2) > 0;
            return true;
        }

        /// <summary>
        /// Only passwords that parse as a 16-bit unsigned number are accepted.
        /// </summary>
        public override PasswordValidationResult PasswordValidation(string enteredPassword, int count = 0, int sum = 0)
        {
            ushort password;
            if (!ushort.TryParse(enteredPassword, out password)
                || !SendToDevice(new Address(PASSWORD_VALIDATION_ADDRESS), new ActionCommand(new ushort[] { 0, password })))
            {
                Status.SetError<PasswordRejectedError>();
                return PasswordValidationResult.Invalid;
            }
            return PasswordValidationResult.Valid;
        }
    }
}
