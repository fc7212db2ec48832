/*
 * Reads the order number and serial number of a device found by the TCP subnet search.
 * ReadOrderNumberAndSerial dispatches on the device type. Most branches borrow an anonymous
 * template device from the shared ThreadSafeAnonymousDevices pool, disposed when the branch
 * returns, and fetch named parameters through the shared IDeviceLessTcpCommunication. Sentron3WL
 * instead opens its own Modbus connection. Every other type falls back to running the template's
 * Ping command and reading its IM0 data. Results come back as DeviceInformationData, where an
 * unreadable value usually becomes an empty string.
 */
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet
{
    internal class OrderNumberAndSerialReader
    {
        #region declaration
        private readonly IPAddress m_IpAddress;
        private readonly ushort m_Port;
        private readonly int m_ModbusAddress;
        private readonly ThreadSafeAnonymousDevices m_AnonymousDevices;
        private readonly EthernetProtocol m_Protocol;
        private readonly CancellationTokenSource m_CancellationTokenSource;
        private readonly TypeId m_TypeId;
        private readonly IDeviceLessTcpCommunication m_Communication;
        #endregion declaration

        #region constructor
        /// <summary>
        /// Protocol, address, port and Modbus address are copied from the communication once, so
        /// the reader keeps using the values it had at construction.
        /// </summary>
        public OrderNumberAndSerialReader(IDeviceLessTcpCommunication communication, ThreadSafeAnonymousDevices anonymousDevices, CancellationTokenSource cancellationTokenSource, TypeId typeId)
        {
            m_Communication = communication;
            m_TypeId = typeId;
            m_CancellationTokenSource = cancellationTokenSource;
            m_Protocol = communication.Protocol;
            m_IpAddress = communication.IpAddress;
            m_Port = communication.Port;
            m_AnonymousDevices = anonymousDevices;
            m_ModbusAddress = communication.ModbusAddress;
        }
        #endregion constructor

        #region methods
        /// <summary>
        /// Type checks run in order and the first match wins. PAC5100 and PAC5200 share one reader,
        /// as do Sentron3WL10 and Sentron3VA27. Any type not listed goes through ReadIm0.
        /// </summary>
        internal DeviceInformationData ReadOrderNumberAndSerial()
        {
            if (m_TypeId == TypeId.PAC5100 || m_TypeId == TypeId.PAC5200)
            {
                return ReadPac5100OrderNumberAndSerial();
            }
            if (m_TypeId == TypeId.PAC1200)
            {
                return ReadPac1200OrderNumberAndSerial();
            }
            if (m_TypeId == TypeId.SEM3)
            {
                return ReadSEM3OrderNumberAndSerial();
            }
            if (m_TypeId == TypeId.Sentron3WL10 || m_TypeId == TypeId.Sentron3VA27)
            {
                return Read3WL10OrderNumberAndSerial();
            }
            if (m_TypeId == TypeId.Sentron3WL)
            {
                return ReadSentron3WLOrderNumberAndSerial();
            }
            if (m_TypeId == TypeId.UDC)
            {
                return ReadUDCOrderNumberAndSerial();
            }
            if (m_TypeId == TypeId.Sentron3WA)
            {
                return Read3WAOrderNumberAndSerial();
            }
            var im0Data = ReadIm0(m_TypeId);
            return new DeviceInformationData(im0Data.OrderID, im0Data.SerialNumber);
        }

        /// <summary>
        /// Points the template handle at this reader's address, port and protocol, and also sets
        /// the Modbus address for types where IsATC6x00ATL is true. It then runs the template's
        /// Ping command silently: no progress bar, no confirmation, no device validation and no
        /// communication error shown. Returns IMData.NullData when cancellation was requested
        /// before the ping, or when the resulting action does not provide IM0 data.
        /// </summary>
        internal IMData ReadIm0(TypeId typeId)
        {
            using (var disposable = m_AnonymousDevices.Get(m_TypeId))
            {
                var handle = disposable.Handle;
                var device = handle.GetRawBody<Device>();
                handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(m_IpAddress);
                handle.Communication.Tcp.Port = m_Port;
                handle.Communication.Tcp.Protocol = m_Protocol;
                if (m_TypeId.IsATC6x00ATL())
                {
                    handle.Communication.ModbusAddress = m_ModbusAddress;
                }
                // Checked after the handle is configured but before the ping command, so a
                // cancelled search does not run the ping for this address.
                if (m_CancellationTokenSource.IsCancellationRequested)
                {
                    return IMData.NullData;
                }
                DeviceAction deviceAction = null;
                // The callback captures the action so its IM0 data can be read afterwards. If the
                // callback is never invoked, deviceAction stays null and NullData is returned.
                device.CmdDeviceAction(
                    device.GetParameterSet().DictionaryCommands["Ping"] as Command,
                    action =>
                    {
                        deviceAction = action;
                        action.DisableProgressBar = true;
                        action.DisableConfirmation = true;
                        action.ValidateDevice = false;
                        action.DisableCommunicationError = true;
                    });
                var im0Provider = deviceAction as IIM0DataProvider;
                return im0Provider != null ? im0Provider.Im0Data : IMData.NullData;
            }
        }

        /// <summary>
        /// Both values are uploaded from the device via holding registers (function 3). A parameter
        /// that cannot be uploaded becomes an empty string.
        /// </summary>
        private DeviceInformationData ReadPac5100OrderNumberAndSerial()
        {
            using (var disposable = m_AnonymousDevices.Get(m_TypeId))
            {
                var device = disposable.Handle.GetRawBody<Device>();
                IDeviceProperty orderNumber = m_Communication.UploadOneParameter(device, "OrderNumber", ModbusFunctionCodes.ReadHoldingRegisters3);
                IDeviceProperty serialNumber = m_Communication.UploadOneParameter(device, "SerialNumber", ModbusFunctionCodes.ReadHoldingRegisters3);
                return new DeviceInformationData(orderNumber != null ? orderNumber.Value.ToSaveString() : "", serialNumber != null ? serialNumber.Value.ToSaveString() : "");
            }
        }

        /// <summary>
        /// Same scheme as the PAC5100 reader, but with the breaker identity parameter names.
        /// </summary>
        private DeviceInformationData Read3WAOrderNumberAndSerial()
        {
            using (var disposable = m_AnonymousDevices.Get(m_TypeId))
            {
                var device = disposable.Handle.GetRawBody<Device>();
                IDeviceProperty orderNumber = m_Communication.UploadOneParameter(device, "Etu_IDENT_BREAKER_ORDER_ID", ModbusFunctionCodes.ReadHoldingRegisters3);
                IDeviceProperty serialNumber = m_Communication.UploadOneParameter(device, "Etu_IDENT_BREAKER_SERIAL_NUMBER", ModbusFunctionCodes.ReadHoldingRegisters3);
                return new DeviceInformationData(orderNumber != null ? orderNumber.Value.ToSaveString() : "", serialNumber != null ? serialNumber.Value.ToSaveString() : "");
            }
        }

        /// <summary>
        /// Only the serial number is uploaded. The order number is the anonymous template's own
        /// OrderNumber property value, not something read over the connection.
        /// </summary>
        private DeviceInformationData ReadPac1200OrderNumberAndSerial()
        {
            using (var disposable = m_AnonymousDevices.Get(m_TypeId))
            {
                var device = disposable.Handle.GetRawBody<Device>();
                var serialNumber = m_Communication.UploadOneParameter(device, "SerialNumber", ModbusFunctionCodes.ReadHoldingRegisters3);
                return new DeviceInformationData(device.GetProperty<IProperty>("OrderNumber").Value.ToSaveString(), serialNumber != null ? serialNumber.Value.ToSaveString() : "");
            }
        }

        /// <summary>
        /// The order number is always empty, so the result's IsEmpty depends on the serial number
        /// alone.
        /// </summary>
        private DeviceInformationData ReadSEM3OrderNumberAndSerial()
        {
            using (var disposable = m_AnonymousDevices.Get(m_TypeId))
            {
                var device = disposable.Handle.GetRawBody<Device>();
                IDeviceProperty serialNumber = m_Communication.UploadOneParameter(device, "SerialNumber", ModbusFunctionCodes.ReadHoldingRegisters3);
                return new DeviceInformationData(string.Empty, serialNumber != null ? serialNumber.Value.ToSaveString() : "");
            }
        }

        /// <summary>
        /// Sets the template to Ethernet and Modbus address 1 before reading, and reads input
        /// registers (function 4). The order number comes from the CBName parameter and is
        /// formatted with ToString rather than ToSaveString.
        /// </summary>
        private DeviceInformationData Read3WL10OrderNumberAndSerial()
        {
            using (var disposable = m_AnonymousDevices.Get(m_TypeId))
            {
                disposable.Handle.Communication.DeviceInterface = DeviceInterface.Ethernet;
                disposable.Handle.Communication.ModbusAddress = 1;
                var device = disposable.Handle.GetRawBody<Device>();
                IDeviceProperty serialNumber = m_Communication.UploadOneParameter(device, "SerialNumber", ModbusFunctionCodes.ReadInputRegisters4);
                IDeviceProperty orderNumber = m_Communication.UploadOneParameter(device, "CBName", ModbusFunctionCodes.ReadInputRegisters4);
                return new DeviceInformationData(orderNumber != null ? orderNumber.Value.ToString() : "", serialNumber != null ? serialNumber.Value.ToSaveString() : "");
            }
        }

        /// <summary>
        /// Missing or empty values become "---", so this result is never IsEmpty. The emptiness
        /// test uses ToString, while the returned serial is formatted with ToSaveString.
        /// </summary>
        private DeviceInformationData ReadUDCOrderNumberAndSerial()
        {
            using (var disposable = m_AnonymousDevices.Get(m_TypeId))
            {
                disposable.Handle.Communication.DeviceInterface = DeviceInterface.Ethernet;
                disposable.Handle.Communication.ModbusAddress = 1;
                var device = disposable.Handle.GetRawBody<Device>();
                IDeviceProperty serialNumber = m_Communication.UploadOneParameter(device, "SerialNumber", ModbusFunctionCodes.ReadHoldingRegisters3);
                IDeviceProperty orderNumber = m_Communication.UploadOneParameter(device, "OrderNumber", ModbusFunctionCodes.ReadHoldingRegisters3);
                return new DeviceInformationData(orderNumber != null && orderNumber.Value.ToString() != "" ? orderNumber.Value.ToString() : "---",
                    serialNumber != null && serialNumber.Value.ToString() != "" ? serialNumber.Value.ToSaveString() : "---");
            }
        }

        /// <summary>
        /// Bypasses m_Communication and opens a separate Modbus TCP master (unit 247, timeout 2000)
        /// to the same address and port. It reads 10 registers at 24857 for the order number and 9
        /// at 24877 for the serial. Each response drops its first two data entries before ASCII
        /// decoding, and a null response leaves that value empty.
        /// </summary>
        private DeviceInformationData ReadSentron3WLOrderNumberAndSerial()
        {
            using (AnonymousProjectItem disposable = m_AnonymousDevices.Get(m_TypeId))
            {
                IProjectItemHandle handle = disposable.Handle;
                handle.GetRawBody<Device>();
                IModbusTransport transport = ModbusFactory.CreateModbusTcpTransport(m_Communication.IpAddress, m_Communication.Port, 2000);
                ICommunicationMaster master = ModbusFactory.CreateTcpMaster(247, transport);
                string orderNumber = string.Empty;
                string serialNumber = string.Empty;
                IModbusResponseWithData<ushort[]> response = master.ReadHoldingRegisters(new Address(24857, (ushort)10));
                if (response != null)
                {
                    orderNumber = Encoding.ASCII.GetString(response.ResponseData.Skip(2).ToArray()).ToString();
                }
                response = master.ReadHoldingRegisters(new Address(24877, (ushort)9));
                if (response != null)
                {
                    serialNumber = Encoding.ASCII.GetString(response.ResponseData.Skip(2).ToArray()).ToString();
                }
                return new DeviceInformationData(orderNumber, serialNumber);
            }
        }
        #endregion methods

        #region nested types
        /// <summary>
        /// Pairs an order number with a serial number. IsEmpty is fixed at construction and is true
        /// only when both are null or empty, so ("", "123") is not empty. A default-initialized
        /// struct has IsEmpty false with both strings null.
        /// </summary>
        internal struct DeviceInformationData
        {
            #region properties
            internal bool IsEmpty { get; private set; }
            internal string OrderNumber { get; private set; }
            internal string SerialNumber { get; private set; }
            #endregion properties

            #region constructor
            public DeviceInformationData(string orderNumber, string serialNumber) : this()
            {
                IsEmpty = orderNumber.IsNullOrEmpty() && serialNumber.IsNullOrEmpty();
                OrderNumber = orderNumber;
                SerialNumber = serialNumber;
            }
            #endregion constructor

            #region declaration
            /// <summary>
            /// Both strings are empty, so IsEmpty is true.
            /// </summary>
            internal static DeviceInformationData Empty = new DeviceInformationData("", "");
            #endregion declaration
        }
        #endregion nested types
    }
}
