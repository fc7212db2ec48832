using System.Diagnostics;
using System.IO.Ports;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// Serial character format: data bits, parity and stop bits, written like "8E1" in both the
    /// display and the storage form. Empty (default) has no data bits.
    /// </summary>
    [DebuggerDisplay("{ToDisplayString()}")]
    public struct Format
    {
        private readonly int m_DataBits;
        private readonly Parity m_Parity;
        private readonly StopBits m_StopBits;

        private Format(int dataBits, Parity parity, StopBits stopBits)
        {
            m_DataBits = dataBits;
            m_Parity = parity;
            m_StopBits = stopBits;
        }

        public int DataBits
        {
            get { return m_DataBits; }
        }

        public Parity Parity
        {
            get { return m_Parity; }
        }

        public StopBits StopBits
        {
            get { return m_StopBits; }
        }

        /// <summary>
        /// Only the listed formats are produced; any other combination gives Empty.
        /// </summary>
        public static Format FromSerialPort(int dataBits, Parity parity, StopBits stopBits)
        {
            foreach (Format format in s_All)
            {
                if (format.m_DataBits == dataBits && format.m_Parity == parity && format.m_StopBits == stopBits)
                {
                    return format;
                }
            }

            return Empty;
        }

        public static Format FromStorageString(string value)
        {
            Format format;
            return TryFromDisplayString(value, out format) ? format : Empty;
        }

        public static bool TryFromDisplayString(string displayString, out Format parsedFormat)
        {
            foreach (Format format in s_All)
            {
                if (format.ToDisplayString() == (displayString ?? string.Empty).Trim().ToUpperInvariant())
                {
                    parsedFormat = format;
                    return true;
                }
            }

            parsedFormat = Empty;
            return false;
        }

        public string ToDisplayString()
        {
            if (m_DataBits == 0)
            {
                return string.Empty;
            }

            string parity = m_Parity == Parity.Even ? "E" : m_Parity == Parity.Odd ? "O" : "N";
            return m_DataBits + parity + (m_StopBits == StopBits.Two ? "2" : "1");
        }

        public string ToStorageString()
        {
            return ToDisplayString();
        }

        public static explicit operator Format(string value) => FromStorageString(value);

        public static bool operator ==(Format left, Format right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(Format left, Format right)
        {
            return !left.Equals(right);
        }

        public bool Equals(Format other)
        {
            return m_DataBits == other.m_DataBits && m_Parity == other.m_Parity && m_StopBits == other.m_StopBits;
        }

        public override bool Equals(object obj)
        {
            return obj is Format && Equals((Format)obj);
        }

        public override int GetHashCode()
        {
            return (m_DataBits << 8) | ((int)m_Parity << 4) | (int)m_StopBits;
        }

        public static readonly Format Empty = new Format();
        public static readonly Format Format7E1 = new Format(7, Parity.Even, StopBits.One);
        public static readonly Format Format7E2 = new Format(7, Parity.Even, StopBits.Two);
        public static readonly Format Format7O1 = new Format(7, Parity.Odd, StopBits.One);
        public static readonly Format Format7O2 = new Format(7, Parity.Odd, StopBits.Two);
        public static readonly Format Format8E1 = new Format(8, Parity.Even, StopBits.One);
        public static readonly Format Format8E2 = new Format(8, Parity.Even, StopBits.Two);
        public static readonly Format Format8N1 = new Format(8, Parity.None, StopBits.One);
        public static readonly Format Format8N2 = new Format(8, Parity.None, StopBits.Two);
        public static readonly Format Format8O1 = new Format(8, Parity.Odd, StopBits.One);
        public static readonly Format Format8O2 = new Format(8, Parity.Odd, StopBits.Two);

        private static readonly Format[] s_All =
        {
            Format7E1, Format7E2, Format7O1, Format7O2, Format8E1, Format8E2, Format8N1, Format8N2, Format8O1, Format8O2
        };
    }
}
