namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Used by Action which needs a file select action by user.
    /// Provides methods/events which should be invoked when device has to choose a file for an action before executing it
    /// </summary>
    public interface IFirmwareFileProvider : IFirmwareFilePath
    {
        /// <summary>
        /// Checks if file is valid
        /// </summary>
        /// <returns>true if valid</returns>
        bool FileCheck(string path = "");


        /// <summary>
        /// Opens a open file dialog with the configured filter
        /// </summary>
        /// <param name="filterType">The filter to be applied</param>
        /// <param name="selectedPath">path which is already selected by user</param>
        /// <returns><code>true</code> if the user clicked OK, otherwise <code>false</code></returns>
        bool SelectUpdateFile(string filterType, string selectedPath);

        /// <summary>
        /// Wait property
        /// </summary>
        PacDeviceAction Action { set; }
    }
}
