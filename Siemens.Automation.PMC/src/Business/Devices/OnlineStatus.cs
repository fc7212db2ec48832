namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Represents the list of states of a device connection
    /// </summary>
    public enum OnlineStatus
    {
        /// <summary>
        ///     device is online and all data requests wil be handled by the device
        /// </summary>
        Online,

        /// <summary>
        ///     device is offline and all data will be answered by device client, no further communication with the device will
        ///     performed
        /// </summary>
        Offline
    }

    /// <summary>
    /// Used to handle device online status change events.
    /// </summary>
    /// <param name="sender">the event actuator</param>
    /// <param name="e">Providing information about the the onlineStatus and the channel values</param>
    public delegate void OnlineStatusChangedEventHandler(object sender, OnlineStatusChangedEventArgs e);
}
