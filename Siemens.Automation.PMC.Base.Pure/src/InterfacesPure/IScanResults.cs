using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection;
using Siemens.Automation.PMC.Base.DOMPure.Framework;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    /// <summary>
    /// Declares an interface for classes that supports a kind of a scan result.
    /// </summary>
    public interface IScanResults
    {
        /// <summary>
        /// All results found are here (each result is hashed with the serial number).
        /// </summary>
        ReadOnlyDictionary<uint, IScanResult> Results { get; }
    }

    /// <summary>
    /// Declares an interface for classes that supports a single kind of a scan result.
    /// </summary>
    public interface IScanResult
    {
        /// <summary>
        /// This structure contains the driver informations. It is used to load the driver if an answer was received.
        /// </summary>
        DriverInfo DriverInfo { get; }

        /// <summary>
        /// All information about the connection used for the scan.
        /// </summary>
        Connection ConnectionInfo { get; }

        /// <summary>
        /// The device communication parameters that was used while scanning. After activating the device they must
        /// be copied into this device.
        /// </summary>
        DeviceCommunicationParameters DevCommInfo { get; }
    }
}
