using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    /// <summary>
    /// One serial line setting tried by the search: port, baud rate, format and protocol.
    /// Immutable once built.
    /// </summary>
    public class SerialPortParameters
    {
        /// <summary>
        /// empty parameters when no search is running or after stop search
        /// </summary>
        public static SerialPortParameters Empty { get; } = new SerialPortParameters(PCInterfacePortData.Empty, BaudRate.Empty, Format.Empty, SerialProtocolType.ModbusRTU);

        public PCInterfacePortData PcInterfacePortData { get; private set; }

        public BaudRate BaudRate { get; private set; }

        public Format Format { get; private set; }

        public SerialProtocolType SerialProtocolType { get; private set; }

        public SerialPortParameters(PCInterfacePortData pcInterfacePortData, BaudRate baudRate, Format format, SerialProtocolType serialProtocolType)
        {
            PcInterfacePortData = pcInterfacePortData ?? PCInterfacePortData.Empty;
            BaudRate = baudRate;
            Format = format;
            SerialProtocolType = serialProtocolType;
        }

        /// <summary>
        /// True when baud rate, format and protocol match; the port is not compared.
        /// </summary>
        public bool Compare(SerialPortParameters other)
        {
            return other != null && BaudRate == other.BaudRate && Format == other.Format && SerialProtocolType == other.SerialProtocolType;
        }

        public override bool Equals(object obj)
        {
            var other = obj as SerialPortParameters;
            return Compare(other) && PcInterfacePortData.Name == other.PcInterfacePortData.Name;
        }

        public override int GetHashCode()
        {
            return BaudRate.GetHashCode() ^ Format.GetHashCode() ^ (int)SerialProtocolType ^ (PcInterfacePortData.Name ?? string.Empty).GetHashCode();
        }
    }
}
