using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
    /// <summary>
    /// An IPv4 address parameter; on the device it takes two registers, first octet in the high byte.
    /// </summary>
    [DataContract(Name = "IPAddress")]
    public class IPAddress : Property
    {
        [XmlIgnore, Browsable(false)]
        public System.Net.IPAddress Address
        {
            // the 1.x converter (022) sets the address as its number
            get { return Value is uint ? new System.Net.IPAddress((uint)Value) : Value as System.Net.IPAddress; }
            set { Value = value; }
        }

        [XmlIgnore, Browsable(false)]
        public override ushort[] TransportValue
        {
            get
            {
                byte[] b = Address.GetAddressBytes();
                return new ushort[] { (ushort)(b[0] << 8 | b[1]), (ushort)(b[2] << 8 | b[3]) };
            }
            set { Address = new System.Net.IPAddress(new byte[] { (byte)(value[0] >> 8), (byte)value[0], (byte)(value[1] >> 8), (byte)value[1] }); }
        }

        public override string ConvertToString()
        {
            return Address != null ? Address.ToString() : string.Empty;
        }
    }
}
