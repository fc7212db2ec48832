namespace Siemens.Automation.PMC.Business.Devices.CDCActionHelpers
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// CDC global state; an empty name means there is no bootloader-mode or ready bit.
    /// </summary>
    internal class CDCGlobalState : IGlobalState
    {
        /// <summary>
        /// Returns the channel name of the device status.
        /// </summary>
        public string GetGlobalStateName()
        {
            return "Local_Device_Status/DiagnosticsAndStatus";
        }

        /// <summary>
        /// Returns the bitname in the gloas state device status for the update mode.
        /// </summary>
        public string GetUpdateModeName()
        {
            return "UpdateMode";
        }

        public string GetBootloaderModeName()
        {
            return "";
        }

        public string GetIsReadyName()
        {
            return "";
        }
    }
}
