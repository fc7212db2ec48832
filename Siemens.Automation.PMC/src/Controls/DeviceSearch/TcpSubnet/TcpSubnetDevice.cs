/*
 * Represents a device found by the TCP subnet search and links it to matching items in the project
 * index. The constructor stores the discovered network and identity data, then calls SetHandles.
 * SetHandles keeps only the project items that look like the same physical device and chooses one
 * of them as selected. TcpSubnetDeviceFoundEventArgs carries the same discovery data in event
 * form.
 */
using System.Linq;
using System.Net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.DeviceSearch.Interfaces;
using Siemens.Automation.PMC.Utils;
using System;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet
{
    public class TcpSubnetDevice : SearchDevice , ITcpSubnetDeviceInfo
    {
        #region constructor
        public TcpSubnetDevice(Index index, TypeId deviceType, IPAddress ipAddress, IPAddress gatewayIpAddress, EthernetProtocol protocol, IPAddress netMask, int port, 
            string macAddress, string orderNumber = "", string serialNumber = "", int modbusAddress = 1)
        {
            TypeId = deviceType;
            IpAddress = ipAddress;
            GatewayIpAddress = gatewayIpAddress;
            NetMask = netMask;
            Protocol = protocol;
            Port = port;
            MacAddress = macAddress;
            OrderNumber = orderNumber;
            SerialNumber = serialNumber;
            ModbusAddress = modbusAddress;
            // Must stay last, because SetHandles reads TypeId, OrderNumber, SerialNumber and
            // MacAddress, which are only set above.
            SetHandles(index);
        }
        #endregion constructor

        #region properties
        public IPAddress IpAddress { get; private set; }
        public IPAddress GatewayIpAddress { get; private set; }
        public IPAddress NetMask { get; private set; }
        
        public EthernetProtocol Protocol { get; private set; }
        public string MacAddress { get; private set; }
        public int Port { get; private set; }
        public int ModbusAddress { get; private set; }
        public string OrderNumber { get; private set; }
        public string SerialNumber { get; private set; }
        #endregion properties

        #region methods
        /// <summary>
        /// Returns early without setting handles when the identity key is missing: the order number
        /// for non-SEM3 devices, the serial number for SEM3. Otherwise it filters the index, then
        /// selects newHandle if it survived the filter. Failing that, it keeps the current
        /// selection if still similar, else takes the first similar handle, or null if there is
        /// none.
        /// </summary>
        public void SetHandles(Index index, IProjectItemHandle newHandle = null)
        {
            // && binds tighter than ||, so this reads (no order number and not SEM3) or (no serial
            // number and SEM3).
            if (OrderNumber.IsNullOrEmpty() && TypeId != TypeId.SEM3 || SerialNumber.IsNullOrEmpty() && TypeId == TypeId.SEM3)
                return;

            base.SetHandles(index.Items.Where(IsSimilarHandle).ToList());
            SelectedHandle = newHandle != null && Handles.Contains(newHandle) ? newHandle : (IsSimilarHandle(SelectedHandle) ? SelectedHandle : Handles.FirstOrDefault(IsSimilarHandle));
        }

        private bool IsSimilarHandle(IProjectItemHandle x)
        {
            // The branch depends on the project item's type, not on this device's. SEM3 items
            // match on serial number only; all others need both a matching MAC address and a
            // matching order number.
            return x.TypeId != TypeId.SEM3 ? HasSameMacAddress(x) && HasSameOrderNumber(x) : HasSameSerialNumber(x);
        }

        private bool HasSameMacAddress(IProjectItemHandle x)
        {
            // When IsATC6x00ATL is true for this device, any project item of the same type counts
            // as a MAC match. Otherwise the stored MAC must be non-null and equal by exact string
            // comparison, so a difference in case or separators is no match.
            return TypeId.IsATC6x00ATL() && x.TypeId == TypeId || x.Communication.Tcp.MacAddress != null && x.Communication.Tcp.MacAddress == MacAddress;
        }

        private bool HasSameOrderNumber(IProjectItemHandle x)
        {
            // NUL characters are trimmed from both ends first, then whitespace, so " ABC \0"
            // compares as "ABC". This device's own OrderNumber is not trimmed.
            return x.Communication.OrderNumber != null && x.Communication.OrderNumber.Trim(new char[] { '\0' }).Trim() == OrderNumber;
        }

        private bool HasSameSerialNumber(IProjectItemHandle x)
        {
            // Uses the same NUL-then-whitespace trimming as the order number comparison.
            return x.Communication.SerialNumber != null && x.Communication.SerialNumber.Trim(new char[] { '\0' }).Trim() == SerialNumber;
        }
        #endregion methods
    }

    /// <summary>
    /// Immutable after construction. The constructor takes the same fields as TcpSubnetDevice
    /// except the project index.
    /// </summary>
    public class TcpSubnetDeviceFoundEventArgs : EventArgs
    {
        #region constructor
        public TcpSubnetDeviceFoundEventArgs(TypeId typeId, IPAddress ipAddress, IPAddress gatewayIpAddress, IPAddress netMask,EthernetProtocol protocol,
            int port, string macAddress,string orderNumber,string serialNumber,int modbusAddress)
        {
            TypeId = typeId;
            IpAddress = ipAddress;
            GatewayIpAddress = gatewayIpAddress;
            NetMask = netMask;
            Protocol = protocol;
            Port = port;
            OrderNumber = orderNumber;
            SerialNumber = serialNumber;
            MacAddress = macAddress;
            ModbusAddress = modbusAddress;
        }
        #endregion constructor

        #region properties
        public TypeId TypeId { get; private set; }
        public IPAddress IpAddress { get; private set; }
        public IPAddress GatewayIpAddress { get; private set; }
        public IPAddress NetMask { get; private set; }
        public EthernetProtocol Protocol { get; private set; }
        public int Port { get; private set; }
        public int ModbusAddress { get; private set; }
        public string MacAddress { get; private set; }
        public string OrderNumber { get; private set; }
        public string SerialNumber { get; private set; }
        #endregion properties
    }
}
