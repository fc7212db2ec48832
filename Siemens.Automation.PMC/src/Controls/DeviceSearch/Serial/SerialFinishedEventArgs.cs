using System;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    /// <summary>
    /// Event args for Finished Event of SerialDiscoverManager
    /// </summary>
    public class SerialFinishedEventArgs : EventArgs
    {
        /// <summary>
        /// Holds an empty DeviceIdentificationData, never null, when the search finished without
        /// finding parameters.
        /// </summary>
        public DeviceIdentificationData DeviceIdentificationData { get; private set; }
        /// <summary>
        /// False only from the parameterless constructor, where SerialPortParameters is
        /// SerialPortParameters.Empty.
        /// </summary>
        public bool ParametersFound { get; private set; }

        public SerialPortParameters SerialPortParameters { get; private set; }

        /// <summary>
        /// Don't call the creator in your code. Only used by Siemens internal modules
        /// </summary>
        public SerialFinishedEventArgs()
        {
            ParametersFound = false;
            SerialPortParameters = SerialPortParameters.Empty;
            DeviceIdentificationData = new DeviceIdentificationData();
        }

        /// <summary>
        /// Don't call the creator in your code. Only used by Siemens internal modules
        /// </summary>
        public SerialFinishedEventArgs(SerialPortParameters serialPortParameters,
            DeviceIdentificationData deviceIdentificationData)
        {
            // A finish carrying parameters always counts as found; the arguments are stored as
            // given, without a null check.
            ParametersFound = true;
            SerialPortParameters = serialPortParameters;
            DeviceIdentificationData = deviceIdentificationData;
        }
    }
}
