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

        public override bool DeviceValidation()
        {
            return PacDeviceValidation("PAC1020", false);
        }

        /// <summary>
        /// Bit 1 (value 2) of the second password protection word marks the protection as active.
        /// </summary>
        public override bool CheckPasswordRequirement()
        {
            return ReadPasswordRequirement(true, 2);
        }

        public override PasswordValidationResult PasswordValidation(string enteredPassword, int count = 0, int sum = 0)
        {
            return SendPassword(enteredPassword);
        }
    }
}
