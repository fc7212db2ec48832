using System.Runtime.Serialization;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    ///     Holds the DataLogIds, ids are enumerations
    /// </summary>
    [DataContract]
    public struct DataLogId
    {
        /// <summary>
        ///     Identifies the DeviceEventLog
        /// </summary>
        public static readonly DataLogId DeviceEventLog = new DataLogId(1);
        /// <summary>
        ///     Identifies the SwitchingLog (OVG/PG)
        /// </summary>
        public static readonly DataLogId DeviceSwitchingLog = new DataLogId(4);
        /// <summary>
        ///     Identifies the TrippingLog (OVG/PG)
        /// </summary>
        public static readonly DataLogId DeviceTrippingLog = new DataLogId(5);
        /// <summary>
        /// The id is the only serialized member; the static instances are not data members and are
        /// rebuilt by the type itself.
        /// </summary>
        [DataMember]
        private readonly byte m_Id;

        /// <summary>
        /// Private so that only the predefined log ids above can exist; a default-constructed
        /// struct still carries id 0.
        /// </summary>
        private DataLogId(byte id)
        {
            m_Id = id;
        }

        /// <summary>
        ///     converts the id to an unsigned integer, bit may be that enumeration should not be used
        ///     but numbers are already used on the device.
        /// </summary>
        public byte ToByte()
        {
            // Returns the raw number the device expects, for example 4 for the switching log.
            return m_Id;
        }
    }
}
