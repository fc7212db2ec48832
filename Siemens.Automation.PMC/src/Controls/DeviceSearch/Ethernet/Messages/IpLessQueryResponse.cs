/*
 * Parses a binary query response into addressing, identification and version fields, picking the
 * byte layout from the second byte. The constructor sets every field to a neutral default, then
 * fills only what the chosen layout covers, and only when the array is long enough. Layouts
 * 0x01/0x12 and 0x20 share SetCommonData and differ in where and how versions are stored. Layout
 * 0x03 reads order numbers, versions, port, status, role and protocol from its own offsets.
 */
using System;
using System.Net;
using System.Text;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages
{
    /// <summary>
    /// This message class defines a query response of binary format according to the specification 
    /// of Device Search(S7-Project Guideline Ethernet Device Search)
    /// </summary>
    public class IpLessQueryResponse : IpLessMessage, IIpLessDeviceInfo
    {
        /// <summary>
        /// Holds the constructor's array as given; GetBinary returns this same reference.
        /// </summary>
        private readonly byte[] _mBinary;

        public enum ProtocolType
        {
            Default,
            ModbusTcp,
            SeabusTcp,
            ModbusRtuOverTcp,
            Http,
            Https
        }

        public IPAddress IpAddress { get; private set; }

        public IPAddress Netmask { get; private set; }

        public IPAddress Gateway { get; private set; }

        public string OrderNumber { get; private set; }

        public string PlantIdentifier { get; private set; }

        public bool SubnetSameAsPC { get; set; }

        public string FirmwareVersion { get; private set; }

        public string BootLoaderVersion { get; private set; }

        public UInt16 Port { get; private set; }

        public Int32 Role { get; private set; }

        public UInt16 Status { get; private set; }

        public ProtocolType Protocol { get; private set; }

        public string InterfaceOrderNumber { get; private set; }

        public IpLessQueryResponse(byte[] bytes)
            : base(bytes)
        {
            IpAddress = IPAddress.Any;
            Netmask = IPAddress.Any;
            Gateway = IPAddress.Any;
            OrderNumber = "";
            PlantIdentifier = "";
            FirmwareVersion = "";
            BootLoaderVersion = "";
            InterfaceOrderNumber = "";
            _mBinary = bytes;
            if (bytes.Length < 2)
                return;

            switch (bytes[1])
            {
                case 0x01:
                case 0x12:
                    // 144 bytes reach index 143, the last byte of the firmware version read from
                    // offset 140; shorter replies keep the defaults.
                    if (bytes.Length < 144)
                        break;

                    SetCommonData(bytes);
                    // A bootloader version of four zero bytes counts as absent and leaves
                    // BootLoaderVersion empty.
                    if (bytes[136] != 0 || bytes[137] != 0 || bytes[138] != 0 || bytes[139] != 0)
                        BootLoaderVersion = PmcVersion.GetPmcVersionString(bytes, 136);

                    FirmwareVersion = PmcVersion.GetPmcVersionString(bytes, 140);
                    break;
                case 0x20:
                    // 139 bytes reach index 138, the last firmware byte; in this layout each
                    // version is three single bytes passed to DeviceVersion with an empty fourth
                    // argument.
                    if (bytes.Length < 139)
                        break;

                    SetCommonData(bytes);
                    if (bytes[132] != 0 || bytes[133] != 0 || bytes[134] != 0)
                        BootLoaderVersion = new DeviceVersion(bytes[132], bytes[133], bytes[134], "").ToString();

                    FirmwareVersion = new DeviceVersion(bytes[136], bytes[137], bytes[138], "").ToString();
                    break;
                case 0x03:
                    if (bytes.Length < 88)
                        break;

                    // Each order number is taken only when it is non-blank after stripping NUL
                    // padding and whitespace, so an all-zero field keeps the empty default.
                    if (Encoding.ASCII.GetString(bytes, 68, 20).Trim('\0').Trim() != "")
                        OrderNumber = Encoding.ASCII.GetString(bytes, 68, 20).Trim('\0').Trim();

                    if (Encoding.ASCII.GetString(bytes, 8, 20).Trim('\0').Trim() != "")
                        InterfaceOrderNumber = Encoding.ASCII.GetString(bytes, 8, 20).Trim('\0').Trim();

                    // The interface order number selects the firmware source: 3WL devices get
                    // none, 7KM9300-0AE02-0AA0 reads bytes 104–107 only if at least 108 arrived,
                    // all others read bytes 44–47.
                    if (InterfaceOrderNumber.Contains("3WL"))
                        FirmwareVersion = string.Empty;
                    else if (InterfaceOrderNumber.Contains("7KM9300-0AE02-0AA0"))
                    {
                        if (bytes.Length >= 108)
                            FirmwareVersion = new DeviceVersion(bytes[105], bytes[106], bytes[107], Encoding.ASCII.GetString(bytes, 104, 1)).ToString();
                    }
                    else
                        FirmwareVersion = new DeviceVersion(bytes[45], bytes[46], bytes[47], Encoding.ASCII.GetString(bytes, 44, 1)).ToString();

                    if (bytes[54] != 0 || bytes[55] != 0 || bytes[56] != 0)
                        BootLoaderVersion = new DeviceVersion(bytes[54], bytes[55], bytes[56], Encoding.ASCII.GetString(bytes, 53, 1)).ToString();

                    // Port and status are big-endian 16-bit values; for example bytes 0x01, 0xF6
                    // at 62–63 give 256 + 246 = 502.
                    Port = (UInt16)((bytes[62] << 8) + bytes[63]);
                    Status = (UInt16)((bytes[66] << 8) + bytes[67]);
                    Role = (UInt16)((bytes[66] + bytes[67]) >> 4);
                    Protocol = ProtocolTypeFromInt((bytes[68] << 8) + bytes[69]);
                    break;
                default:
                    break;
            }
        }

        public override byte[] GetBinary()
        {
            return _mBinary;
        }

        public override string ToString()
        {
            var s = new StringBuilder();
            s.AppendFormat("IpAddress = {0}, ", IpAddress);
            s.AppendFormat("NetMask = {0}, ", Netmask);
            s.AppendFormat("Gateway = {0}, ", Gateway);
            s.AppendFormat("OrderNumber = {0}, ", OrderNumber);
            s.AppendFormat("PlantIdentifier = {0}, ", PlantIdentifier);
            s.AppendFormat("FirmwareVersion = {0}, ", FirmwareVersion);
            s.AppendFormat("BootLoaderVersion = {0}, ", BootLoaderVersion);

            return s.ToString();
        }

        private void SetCommonData(byte[] bytes)
        {
            IpAddress = new IPAddress(bytes.ToArray(20,4));
            Netmask = new IPAddress(bytes.ToArray(24, 4));
            Gateway = new IPAddress(bytes.ToArray(28, 4));
            OrderNumber = Encoding.ASCII.GetString(bytes, 76, 20).Trim('\0').Trim();
            // Unlike OrderNumber, the plant identifier is stored untrimmed, so any NUL padding
            // within its 32 bytes stays in the string.
            PlantIdentifier = Encoding.ASCII.GetString(bytes, 96, 32);
        }

        private ProtocolType ProtocolTypeFromInt(int value)
        {
            // Values 0 to 5 map to the enum in declaration order, for example 4 becomes Http;
            // anything larger falls back to Default.
            if (value > 5)
                return ProtocolType.Default;

            return (ProtocolType) value;
        }
    }
}
