using System;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// Identifier of a message log entry: the number the device gives it, with the entry's time
    /// stamp and whether it is the last entry of a read.
    /// </summary>
    public class OID
    {
        public OID(uint value)
        {
            Value = value;
        }

        public uint Value { get; private set; }

        public DateTime DateTime { get; set; }

        public bool LastElements { get; set; }

        /// <summary>
        /// Marks the identifier of an entry read from a breaker's (MCCB) message log.
        /// </summary>
        public bool MCCBOID { get; set; }

        public override bool Equals(object obj)
        {
            OID other = obj as OID;
            return other != null && other.Value == Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        /// <summary>
        /// Compares with a raw OID number; a null OID equals no number.
        /// </summary>
        public static bool operator ==(OID oid, uint value)
        {
            return (object)oid != null && oid.Value == value;
        }

        public static bool operator !=(OID oid, uint value)
        {
            return !(oid == value);
        }
    }
}
