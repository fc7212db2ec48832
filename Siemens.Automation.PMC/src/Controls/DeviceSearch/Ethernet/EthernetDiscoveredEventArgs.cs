namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet
{
    using System;

    using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages;

    /// <summary>
    /// Carries one device info received by the Ethernet controller.
    /// </summary>
    public class EthernetDiscoveredEventArgs : EventArgs
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="EthernetDiscoveredEventArgs" /> class.
        /// </summary>
        /// <param name="discoverResponse">The device info with the discover response message.</param>
        public EthernetDiscoveredEventArgs(IIpLessDeviceInfo discoverResponse)
        {
            DiscoverResponse = discoverResponse;
        }

        /// <summary>
        ///     Gets the discover response message from the controller
        /// </summary>
        public IIpLessDeviceInfo DiscoverResponse { get; private set; }
    }
}
