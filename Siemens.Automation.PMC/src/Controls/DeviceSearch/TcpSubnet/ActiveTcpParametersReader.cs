/*
 * Reads the network settings a device is currently using: subnet mask, gateway and MAC address,
 * alongside the IP address already being spoken to. ReadActiveTcpParameters takes a template
 * device for the type id from the anonymous device pool and picks a per-family read routine. Each
 * routine brackets its uploads with Login and Logout on the shared communication object. It fills
 * a TcpParameters struct and returns the filled copy. Values whose upload fails stay null.
 */
using System.Net;
using System.Threading;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
namespace Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet
{
    internal class ActiveTcpParametersReader
    {
        /// <summary>
        /// The communication object supplies the IP address, Login/Logout, GetUsedCOM and the
        /// single-parameter uploads that every read routine relies on.
        /// </summary>
        protected readonly IDeviceLessTcpCommunication m_AnonymousTcpCommunication;
        protected readonly TypeId m_TypeId;
        protected readonly CancellationTokenSource m_CancellationTokenSource;
        protected readonly ThreadSafeAnonymousDevices m_AnonymousDevices;

        public ActiveTcpParametersReader(IDeviceLessTcpCommunication anonymousTcpCommunication, TypeId typeId,
            CancellationTokenSource cancellationTokenSource, ThreadSafeAnonymousDevices anonymousDevices)
        {
            m_AnonymousDevices = anonymousDevices;
            m_CancellationTokenSource = cancellationTokenSource;
            m_TypeId = typeId;
            m_AnonymousTcpCommunication = anonymousTcpCommunication;
        }

        /// <summary>
        /// Cancellation returns TcpParameters.Empty before any device is fetched or any bus traffic
        /// is made, so callers must check IsEmpty. An object-initialised result has IsEmpty false
        /// even when every upload fails.
        /// </summary>
        internal virtual TcpParameters ReadActiveTcpParameters()
        {
            if (m_CancellationTokenSource.IsCancellationRequested)
            {
                return TcpParameters.Empty;
            }

            TcpParameters tcpParameters;
            // The pooled template device is disposed when the block ends. Each routine therefore
            // has to finish all uploads against it inside this block.
            using (var anonymousProjectItem = m_AnonymousDevices.Get(m_TypeId, null))
            {
                var device = anonymousProjectItem.Handle.GetRawBody<Device>();
                tcpParameters = new TcpParameters
                {
                    IpAddress = m_AnonymousTcpCommunication.IpAddress
                };

                // Sentron3WL10 and Sentron3VA27 share one routine, types for which IsATC6x00ATL is
                // true use another, and Sentron3WA a third. Every other type id uses the
                // holding-register routine.
                if (m_TypeId == TypeId.Sentron3WL10 || m_TypeId == TypeId.Sentron3VA27)
                {
                    tcpParameters = this.ReadBasicTcpParameters3WL10(device, tcpParameters);
                }
                else
                    if (m_TypeId.IsATC6x00ATL())
                {
                    tcpParameters = this.ReadBasicTcpParametersATC6x00(device, tcpParameters);
                }
                else
                    if (m_TypeId == TypeId.Sentron3WA)
                {
                    tcpParameters = this.ReadBasicTcpParameters3WA(device, tcpParameters);
                }
                else
                {
                    tcpParameters = this.ReadBasicTcpParameters(device, tcpParameters);
                }
            }
            return tcpParameters;
        }

        /// <summary>
        /// Reads SubnetMask, Gateway and MACAddress as holding registers, each independently. A
        /// failed upload leaves only that field null and does not stop the later ones. Login's
        /// return value is not checked.
        /// </summary>
        protected virtual TcpParameters ReadBasicTcpParameters(Device device, TcpParameters tcpParameters)
        {
            m_AnonymousTcpCommunication.Login();
            IDeviceProperty uploadedProperty = m_AnonymousTcpCommunication.UploadOneParameter(device, "SubnetMask", ModbusFunctionCodes.ReadHoldingRegisters3);
            if (uploadedProperty != null)
            {
                tcpParameters.Netmask = uploadedProperty.Value.ToIPAddress();
            }

            uploadedProperty = m_AnonymousTcpCommunication.UploadOneParameter(device, "Gateway", ModbusFunctionCodes.ReadHoldingRegisters3);
            if (uploadedProperty != null)
            {
                tcpParameters.GatewayAddress = uploadedProperty.Value.ToIPAddress();
            }

            uploadedProperty = m_AnonymousTcpCommunication.UploadOneParameter(device, "MACAddress", ModbusFunctionCodes.ReadHoldingRegisters3);
            if (uploadedProperty != null)
            {
                tcpParameters.MacAddress = uploadedProperty.Value.ToSaveString();
            }
            m_AnonymousTcpCommunication.Logout();
            return tcpParameters;
        }

        protected virtual TcpParameters ReadBasicTcpParameters3WA(Device device, TcpParameters tcpParameters)
        {
            // Login happens before the try, but the finally still runs Logout if parsing or an
            // upload throws.
            m_AnonymousTcpCommunication.Login();
            try
            {

            string comNetmask = "";
            string comGateway = "";
            string comMac = "";
            string comIpV4Suite = "";
            // GetUsedCOM is parsed as an integer, and only values below 2 build compare ids. Any
            // larger value returns the parameters with just the IP address set.
            var usedcom = int.Parse(m_AnonymousTcpCommunication.GetUsedCOM());

            if (usedcom < 2)
            {
                // The compare ids embed the number. For example, usedcom 1 gives
                // "ComProfinet_1_CONF_COM_IPv4_SUITE" and "ComProfinet_1_CONF_COM_MAC_ADDR_A".
                comIpV4Suite = "ComProfinet_"+ usedcom + "_CONF_COM_IPv4_SUITE";
                comNetmask = "ComProfinet_"+ usedcom + "_CONF_COM_IPv4_SUITE_Subnet_Mask";
                comGateway = "ComProfinet_" + usedcom + "_CONF_COM_IPv4_SUITE_Gateway_Address";
                comMac = "ComProfinet_"+ usedcom + "_CONF_COM_MAC_ADDR_A";
                IDeviceProperty uploadedProperty = m_AnonymousTcpCommunication.UploadOneParameter(device, comIpV4Suite, ModbusFunctionCodes.ReadHoldingRegisters3);
                // Mask and gateway are both cut out of the one IPv4 suite upload through their
                // compound element definitions. Both are set only when that upload returns a property.
                if (uploadedProperty != null)
                {
                // The mask bytes are turned into an address, then a string, then parsed back into
                // an IPAddress.
                tcpParameters.Netmask = TransportValueConverter.GetIPAddress(TransportValueConverter.TransportValueToIPAddress(device.ParameterSetProperties.Get<ICompoundElement>(comNetmask).GetBytes(uploadedProperty.TransportValue)).ToString());
                tcpParameters.GatewayAddress = TransportValueConverter.GetIPAddress(TransportValueConverter.TransportValueToIPAddress(device.ParameterSetProperties.Get<ICompoundElement>(comGateway).GetBytes(uploadedProperty.TransportValue)).ToString());
                }

                uploadedProperty = m_AnonymousTcpCommunication.UploadOneParameter(device, comMac, ModbusFunctionCodes.ReadHoldingRegisters3);
                if(uploadedProperty != null)
                {
                    tcpParameters.MacAddress = uploadedProperty.Value.ToSaveString();
                }
            }
            }
            finally
            {
                m_AnonymousTcpCommunication.Logout();
            }
            return tcpParameters;
        }

        protected virtual TcpParameters ReadBasicTcpParameters3WL10(Device device, TcpParameters tcpParameters)
        {
            // The template device's interface and Modbus address are set to 0 and 1 before login.
            // All three values are then read with function code 4 (input registers) instead of
            // holding registers.
            device.Handle.Communication.DeviceInterface = 0;
            device.Handle.Communication.ModbusAddress = 1;
            m_AnonymousTcpCommunication.Login();

            IDeviceProperty uploadedProperty = m_AnonymousTcpCommunication.UploadOneParameter(device, "SlotModbusActual_SubnetMask", ModbusFunctionCodes.ReadInputRegisters4);
            if (uploadedProperty != null)
            {
                tcpParameters.Netmask = uploadedProperty.Value.ToIPAddress();
            }

            uploadedProperty = m_AnonymousTcpCommunication.UploadOneParameter(device, "SlotModbusActual_Gateway", ModbusFunctionCodes.ReadInputRegisters4);
            if (uploadedProperty != null)
            {
                tcpParameters.GatewayAddress = uploadedProperty.Value.ToIPAddress();
            }

            uploadedProperty = m_AnonymousTcpCommunication.UploadOneParameter(device, "SlotModbus_MACAddress", ModbusFunctionCodes.ReadInputRegisters4);
            if (uploadedProperty != null)
            {
                tcpParameters.MacAddress = uploadedProperty.Value.ToSaveString();
            }

            m_AnonymousTcpCommunication.Logout();
            return tcpParameters;
        }

        protected virtual TcpParameters ReadBasicTcpParametersATC6x00(Device device, TcpParameters tcpParameters)
        {
            m_AnonymousTcpCommunication.Login();

            // The COM name prefixes the compare id; "COM2" gives "COM2_SubnetMask". Only the
            // netmask is read here, so gateway and MAC stay null.
            var usedcom = m_AnonymousTcpCommunication.GetUsedCOM();

            IDeviceProperty uploadedProperty = m_AnonymousTcpCommunication.UploadOneParameter(device, usedcom + "_SubnetMask", ModbusFunctionCodes.ReadHoldingRegisters3);
            if (uploadedProperty != null)
            {
                tcpParameters.Netmask = uploadedProperty.Value.ToIPAddress();
            }
            m_AnonymousTcpCommunication.Logout();
            return tcpParameters;
        }

        /// <summary>
        /// Being a struct, it is copied into each read routine, which is why callers reassign the
        /// returned value. A default or object-initialised instance has IsEmpty false; only the
        /// bool constructor with true marks it empty.
        /// </summary>
        internal struct TcpParameters
        {
            private bool m_IsEmpty;
            internal bool IsEmpty { get => m_IsEmpty; private set => m_IsEmpty = value; }

            internal IPAddress IpAddress;
            internal IPAddress GatewayAddress;
            internal IPAddress Netmask;
            internal string MacAddress;

            public TcpParameters(IPAddress ipAddress, IPAddress gatewayAddress, IPAddress netmask, string macAddress) : this()
            {
                IpAddress = ipAddress;
                GatewayAddress = gatewayAddress;
                Netmask = netmask;
                MacAddress = macAddress;
                IsEmpty = false;
            }


            public TcpParameters(bool isEmpty) : this()
            {
                IsEmpty = isEmpty;
            }

            /// <summary>
            /// Returned on cancellation and when no matching address is found. Compare IsEmpty
            /// rather than the address fields.
            /// </summary>
            internal static TcpParameters Empty = new TcpParameters(true);
        }
    }
}
