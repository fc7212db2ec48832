/*
 * Describes a device found by each kind of search. IDeviceInfo is the shared base, with a type id,
 * the candidate project item handles and the selected handle. Each derived interface adds the
 * addressing for one route: IP-less with settable IP, netmask and gateway; Profibus with an
 * address and additional data; serial behind a gateway with its host handle, Modbus address and
 * the gateway's RS485 settings; direct serial with port parameters and a front interface flag; and
 * TCP subnet with IP settings, protocol, port, Modbus address, order number and serial number.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet;
using Siemens.Automation.PMC.Controls.DeviceSearch.Profibus;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway;
using DeviceIdentificationData = Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common.DeviceIdentificationData;
using Siemens.Automation.PMC.Protocols.Modbus;
using System.Net;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Interfaces
{
    public interface IDeviceInfo
    {
        TypeId TypeId { get; }

        IEnumerable<IProjectItemHandle> Handles { get; }
        /// <summary>
        /// SelectedHandle is settable, while Handles is read-only.
        /// </summary>
        IProjectItemHandle SelectedHandle { get; set; }
    }

    public interface IIpLessDeviceInfo : IDeviceInfo
    {
        IPAddress IpAddress { get; set; }
        IPAddress Netmask { get; set; }
        IPAddress Gateway { get; set; }

        string MacAddressString { get; }
    }

    internal interface IProfibusDeviceInfo : IDeviceInfo
    {
        int ProfibusAddress { get; }
        AdditionalData AdditionalData { get; }
    }

    internal interface ISerialBehindGatewayDeviceInfo : IDeviceInfo
    {
        IProjectItemHandle HostDeviceHandle { get; }
        int ModbusAddress { get; }
        DeviceIdentificationData DeviceIdentificationData { get; }
        IRs485Parameters GatewayRsModuleParameters { get; }
    }

    internal interface ISerialDeviceInfo : IDeviceInfo
    {
        SerialPortParameters SerialPortParameters { get; }
        DeviceIdentificationData DeviceIdentificationData { get; }
        bool FrontInterface { get; }
    }

    internal interface ITcpSubnetDeviceInfo : IDeviceInfo
    {
        IPAddress IpAddress { get; }
        IPAddress GatewayIpAddress { get; }
        IPAddress NetMask { get; }
        /// <summary>
        /// Here MacAddress is a string, whereas IIpLessDevice exposes it as a byte array.
        /// </summary>
        string MacAddress { get; }
        EthernetProtocol Protocol { get; }
        int Port { get; }
        int ModbusAddress { get; }
        string OrderNumber { get; }
        string SerialNumber { get; }
    }
}
