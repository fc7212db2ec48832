/*
 * Defines string keys that name device action parameters, one constant per key, each string equal
 * to its constant's identifier.
 */
namespace Siemens.Automation.PMC.Base.Driver.Util.DeviceActions
{
    /// <summary>
    /// Parameter names are simple strings identifing configued parameters
    /// </summary>
    public abstract class DeviceActionParamNames
    {
        /// <summary>
        /// As const fields, these values are copied into any code that uses them at build time.
        /// After a value changes, that code must be rebuilt to see it.
        /// </summary>
        public const string DeviceInfoParameters = "DeviceInfoParameters";
        public const string NewPassword = "NewPassword";
        public const string NewFilePath = "NewFilePath";
        public const string FeedbackInfoFail = "FeedbackInfoFail";
        public const string PasswordRequired = "PasswordRequired";
        public const string DeviceFirmwareBootloderVersion = "DeviceFirmwareBootloderVersion";
        public const string Password = "Password";
        public const string PasswordHelp = "PasswordHelp";
        public const string CurrentDeviceConfig = "CurrentDeviceConfig";
        public const string AddedModules = "AddedModules";
        public const string RemovedModules = "RemovedModules";
        public const string CalibrationMode = "CalibrationMode";
        public const string ProtectionState = "ProtectionState";
        public const string RS485Interface = "RS485Interface";
        public const string EthernetInterface = "EthernetInterface";

     }
}
