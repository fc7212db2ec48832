namespace Siemens.Automation.PMC.Controls.DeviceSearch.Common
{
    using System.Linq;

    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Business.Communication;
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Controls.DeviceSearch.Interfaces;
    using Siemens.Automation.PMC.Utils;

    /// <summary>
    ///     This class extends the SearchFunctionality to do corresponding thing for the Serial protocol (not Modbus RTU
    ///     Gateway or Modbus RTU special gateway) devices
    /// </summary>
    internal class SearchFunctionalitySerial : SearchFunctionality
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SearchFunctionalitySerial" /> class.
        /// </summary>
        public SearchFunctionalitySerial(ProjectHandler projectHandler)
            : base(projectHandler)
        {
        }

        /// <summary>
        ///     Gets back the device handle
        /// </summary>
        protected override IProjectItemHandle GetADevice(IDeviceInfo deviceInfo)
        {
            var currentSerialNumber = "";
            // The empty string is the fallback when the device info has no serial identification.
            currentSerialNumber = GetSerialNumber(deviceInfo, currentSerialNumber);

            IProjectItemHandle handle = null;

            // A project match is looked up only while the runtime is running and a serial number
            // is known. Otherwise an anonymous device is used.
            if (Siemens.Automation.PMC.Runtime.Runtime.Running && currentSerialNumber.IsNotNullOrEmpty())
            {
                // Only loaded, connected project devices with the same serial number qualify; the
                // first match wins.
                handle = m_ProjectHandler.Project.Index.Items.Where(x => x.IsBodyLoaded).Where(x => x.GetRawBody<Device>().CommunicationChannel.State().IsConnected()).Where(x => x.Communication.SerialNumber == currentSerialNumber).FirstOrDefault();
            }

            if (handle == null)
            {
                return GetAnAnonymousDevice(deviceInfo);
            }

            return handle;
        }

        /// <summary>
        ///     Gets the serial number from the identification data of the device info
        /// </summary>
        private static string GetSerialNumber(IDeviceInfo deviceInfo, string currentSerialNumber)
        {
            var serialDeviceInfo = deviceInfo as ISerialDeviceInfo;
            if (serialDeviceInfo != null)
            {
                currentSerialNumber = serialDeviceInfo.DeviceIdentificationData.SerialNumber;
            }

            // This second check runs after the first, so for an object implementing both
            // interfaces the behind-gateway value wins. A null identification gives an empty
            // string there.
            var behindGatewayDeviceInfo = deviceInfo as ISerialBehindGatewayDeviceInfo;
            if (behindGatewayDeviceInfo != null)
            {
                currentSerialNumber = behindGatewayDeviceInfo.DeviceIdentificationData != null ? behindGatewayDeviceInfo.DeviceIdentificationData.SerialNumber : "";
            }

            return currentSerialNumber;
        }
    }
}
