namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// The device byte of a system file id (see SystemFileDeviceIds for the known devices).
    /// </summary>
    public struct SystemFileDeviceId
    {
        private readonly byte m_Value;

        public SystemFileDeviceId(byte value)
        {
            m_Value = value;
        }

        public byte ToByte()
        {
            return m_Value;
        }

        public static bool operator ==(SystemFileDeviceId left, SystemFileDeviceId right)
        {
            return left.m_Value == right.m_Value;
        }

        public static bool operator !=(SystemFileDeviceId left, SystemFileDeviceId right)
        {
            return left.m_Value != right.m_Value;
        }

        public override bool Equals(object obj)
        {
            return obj is SystemFileDeviceId && ((SystemFileDeviceId)obj).m_Value == m_Value;
        }

        public override int GetHashCode()
        {
            return m_Value;
        }

        public override string ToString()
        {
            return m_Value.ToString();
        }
    }
}
