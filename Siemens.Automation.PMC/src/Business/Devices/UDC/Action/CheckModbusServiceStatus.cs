/*
 * Determines which interface the tool is connected through. It reads both interfaces' Modbus
 * gateway service state, IP address and HTTP port from the device's datapoints. It then compares
 * the current TCP endpoint with the external address and port and stores the result in
 * CommunicationInterfaceType. ChangeConnection reads this value to decide whether a payload
 * changes the active endpoint.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    public class CheckModbusServiceStatus : UDCDeviceAction
    {
        public CheckModbusServiceStatus(Device device, String text)
            : base(device, text)
        {
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(20);

            UdcPropertyReader _propertiesReader = new UdcPropertyReader(this, HttpCommunicationContext, GetPropertiesToRead(), "datapoints");
            try
            {
                // The catch sets the error without returning, so the interface type is still
                // computed afterwards.
                _propertiesReader.Read(80);
            }
            catch (Exception)
            {
                Status.SetError<CommandFailedError>();
            }

            // calculate the connection type
            // 0 = external
            // 1 = internal

            IProperty _connectionTypeProp = Device.ParameterSetProperties.Get<IProperty>("CommunicationInterfaceType");
            HostAddress _hostAddress = Device.Handle.Communication.Tcp.HostAddress;
            String _ipAddress = _hostAddress.ToDisplayString();
            String ipAddress = Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalIpAddress").Value.ToString();

            UInt16 port = Device.Handle.Communication.Tcp.HttpPort;
            String strPort = port.ToString();
            String strPort2 = Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalHttpPort").Value.ToString();
            // Both pairs are compared as strings, so the host address's display form must match
            // the ExternalIpAddress text exactly. For example, an HTTP port of 8080 becomes "8080"
            // and equals an ExternalHttpPort value of 8080.
            if (_ipAddress == ipAddress && strPort == strPort2)

            {
                _connectionTypeProp.SetValue(0);
            }
            else
            {
                // Any mismatch, in either address or port, is recorded as the internal interface.
                _connectionTypeProp.SetValue(1);
            }

        }
        /// <summary>
        /// Lists the six properties the reader fetches; the external address and port feed the
        /// comparison in Execute.
        /// </summary>
        private IEnumerable<IDeviceProperty> GetPropertiesToRead()
        {
            List<IDeviceProperty> deviceProperties = new List<IDeviceProperty>()
            {
                 Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalModbusGateway_ServiceState"),
                 Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalIpAddress"),
                 Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalHttpPort"),

                 Device.ParameterSetProperties.Get<IDeviceProperty>("InternalModbusGateway_ServiceState"),
                 Device.ParameterSetProperties.Get<IDeviceProperty>("InternalIpAddress"),
                 Device.ParameterSetProperties.Get<IDeviceProperty>("InternalHttpPort"),

            };
            return deviceProperties;
        }
    }
}
