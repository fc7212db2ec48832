/*
 * Carries the result of a device search. NoDeviceFound is the negative result: ParametersFound is
 * false, the port parameters are empty and the identification data is blank. The full constructor
 * always sets ParametersFound to true.
 */
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    public class FinishedEventArgs : EventArgs
    {
        /// <summary>
        /// A single shared instance is created once and reused for every "nothing found" result.
        /// </summary>
        public static FinishedEventArgs NoDeviceFound { get; } = new FinishedEventArgs();

        public int ModbusAddress { get; private set; }
        public bool ParametersFound { get; private set; }
        public DeviceIdentificationData DeviceIdentificationData { get; private set; }
        public PortParameters PortParameters { get; private set; }

        public FinishedEventArgs()
        {
            ParametersFound = false;
            PortParameters = PortParameters.Empty;
            DeviceIdentificationData = new DeviceIdentificationData();
        }

        /// <summary>
        /// This constructor is used only for a successful search, so it always marks the parameters
        /// as found.
        /// </summary>
        public FinishedEventArgs(PortParameters portParameters, int modbusAddress, DeviceIdentificationData deviceIdentificationData)
        {
            ModbusAddress = modbusAddress;
            ParametersFound = true;
            PortParameters = portParameters;
            DeviceIdentificationData = deviceIdentificationData;
        }

    }
}
