namespace Siemens.Automation.PMC.Business.PasswordHandling
{
    /// <summary>
    /// Key of a device specific password: order number (MLFB) and serial number, "Mlfb:SN".
    /// Two keys with the same texts are equal.
    /// </summary>
    public class PasswordSafeKey
    {
        public string Mlfb { get; private set; }

        public string Serial { get; private set; }

        public PasswordSafeKey(string mlfb, string serial)
        {
            Mlfb = mlfb;
            Serial = serial;
        }

        public override bool Equals(object obj)
        {
            PasswordSafeKey other = obj as PasswordSafeKey;
            return other != null && other.Mlfb == Mlfb && other.Serial == Serial;
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override string ToString()
        {
            return Mlfb + ":" + Serial;
        }
    }
}
