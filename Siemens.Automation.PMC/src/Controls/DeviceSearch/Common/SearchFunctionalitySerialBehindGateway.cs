namespace Siemens.Automation.PMC.Controls.DeviceSearch.Common
{
    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Controls.DeviceSearch.Interfaces;

    /// <summary>
    ///     This class extends the SearchFunctionalitySerial to do corresponding thing for the serial devices behind gateways
    /// </summary>
    internal class SearchFunctionalitySerialBehindGateway : SearchFunctionalitySerial
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SearchFunctionalitySerialBehindGateway" /> class.
        /// </summary>
        public SearchFunctionalitySerialBehindGateway(ProjectHandler projectHandler)
            : base(projectHandler)
        {
        }

        /// <summary>
        ///     Gets back the device handle
        /// </summary>
        protected override IProjectItemHandle GetAnAnonymousDevice(IDeviceInfo deviceInfo)
        {
            // Device info that is not behind a gateway falls back to the base anonymous device.
            var behindGatewayDeviceInfo = deviceInfo as ISerialBehindGatewayDeviceInfo;

            if (behindGatewayDeviceInfo == null)
            {
                return base.GetAnAnonymousDevice(deviceInfo);
            }

            // The host gateway is cloned before the anonymous device is fetched, so the device is
            // built over that gateway's settings.
            AnonymousDevices.CloneGatewayFromProjectDevice(behindGatewayDeviceInfo.HostDeviceHandle);
            return AnonymousDevices.Get(deviceInfo.TypeId);
        }
    }
}
