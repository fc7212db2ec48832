using System;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    /// <summary>
    /// event args for event NextParameter of SerialDiscoverManager
    /// </summary>
    public abstract class SerialNextParameterEventArgs : EventArgs
    {
        /// <summary>
        /// currently used serial port parameters 
        /// </summary>
        public PortParameters PortParameters { get; }

        /// <summary>
        /// currently used address
        /// </summary>
        public int ModbusAddress { get; }

        /// <summary>
        /// Both values are fixed at construction; the derived classes add the direct or gateway
        /// context.
        /// </summary>
        protected SerialNextParameterEventArgs(PortParameters portParameters, int modbusAddress)
        {
            PortParameters = portParameters;
            ModbusAddress = modbusAddress;
        }
    }

    /// <summary>
    /// event args for event NextParameter of SerialDiscoverManager when NoGateway is selected
    /// </summary>
    public class SerialDirectNextParameterEventArgs : SerialNextParameterEventArgs
    {
        /// <summary>
        /// currently used com port (is null if search is not executed directly)
        /// </summary>
        public string ComPort { get; }

        /// <summary>
        /// True only for the com port constructor, where PortParameters is PortParameters.Empty and
        /// ModbusAddress is -1.
        /// </summary>
        public bool IsCheckingComPorts { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="portParameters">port parameters to be checked for devices</param>
        /// <param name="modbusAddress">modbus address of the device to be searched</param>
        /// <param name="comport">com port the event sender is running on (null for execution in main thread)</param>
        public SerialDirectNextParameterEventArgs(PortParameters portParameters, int modbusAddress, string comport = null) :
            base(portParameters, modbusAddress)
        {
            // Null when the caller passes no com port, so receivers must handle a missing port.
            ComPort = comport;
            IsCheckingComPorts = false;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="comPort">com port to be checked</param>
        public SerialDirectNextParameterEventArgs(string comPort) : base(PortParameters.Empty, -1)
        {
            // This event reports which port is being probed, not a device address, hence the -1
            // address.
            ComPort = comPort;
            IsCheckingComPorts = true;
        }
    }

    /// <summary>
    /// event args for event NextParameter of SerialDiscoverManager when a gateways is selected
    /// </summary>
    public class SerialGatewayNextParameterEventArgs : SerialNextParameterEventArgs
    {
        /// <summary>
        /// name of selected gateway
        /// </summary>
        public string GatewayName { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="portParameters">port parameters to be checked for devices</param>
        /// <param name="modbusAddress">modbus address of the device to be searched</param>
        /// <param name="gatewayName">gateway name the event receiver should use e.g. in Device Access Point = name</param>
        public SerialGatewayNextParameterEventArgs(PortParameters portParameters, int modbusAddress, string gatewayName) :
            base(portParameters, modbusAddress)
        {
            // Stored as given; no check that the name is empty or null.
            GatewayName = gatewayName;
        }
    }
}
