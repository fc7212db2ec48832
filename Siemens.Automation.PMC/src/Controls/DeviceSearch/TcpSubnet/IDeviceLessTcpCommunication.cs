/*
 * A disposable TCP channel to a device given by IP address, port, protocol and Modbus address. It
 * reads identification text, the COM port in use, order and serial numbers, active TCP settings
 * and single parameters. It also logs in and out and checks whether a channel can be read. Most
 * reads take a TypeId rather than a Device.
 */
using System;
using System.Net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using TcpParameters = Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet.ActiveTcpParametersReader.TcpParameters;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet
{
    internal interface IDeviceLessTcpCommunication : IDisposable
    {
        ushort Port { get; }
        IPAddress IpAddress { get; }
        EthernetProtocol Protocol { get; }
        int ModbusAddress { get; }

        string ReadDeviceIdentification();
        string GetUsedCOM();
        OrderNumberAndSerialReader.DeviceInformationData ReadOrderNumberAndSerial(TypeId typeId);
        TcpParameters ReadActiveTcpParameters(TypeId typeId);
        /// <summary>
        /// This overload takes a Device, and its Modbus function code defaults to
        /// ReadHoldingRegisters3.
        /// </summary>
        IDeviceProperty UploadOneParameter(Device device, string compareId, ModbusFunctionCodes modbusFunction = ModbusFunctionCodes.ReadHoldingRegisters3);
        IDeviceProperty UploadOneParameter(TypeId typeId, string compareId);
        bool Login();
        bool Logout();
        bool CanReadChannelValue(TypeId typeId, string channelName);
    }
}
