namespace Siemens.Automation.PMC.Business.Devices.PAC2200_3200TActionHelpers
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Global state for PAC2200/3200T: the update-mode bit lives in the diagnostics status channel,
    /// and there are no bootloader or ready bits.
    /// </summary>
    internal class PAC2200_3200TGlobalState : IGlobalState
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
