using System.Linq;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// Wrap the Set/Get packet and offsets from Low Level driver.
    /// </summary>
    public class RegPktInfo
    {
        /// <summary>
        /// Set Packet
        /// </summary>
        public  short SetPkt;

        /// <summary>
        /// Set Offset
        /// </summary>
        public short SetOffset;

        /// <summary>
        /// Get Packet
        /// </summary>
        public short GetPkt;
        
        /// <summary>
        /// Get Offset
        /// </summary>
        public short GetOffset;

        /// <summary>
        /// Contruct
        /// </summary>
        /// <param name="SP">Set packet</param>
        /// <param name="SO">Set Offset</param>
        /// <param name="GP">Get Packet</param>
        /// <param name="GO">Get Offset</param>
        public RegPktInfo(short SP, short SO, short GP, short GO)
        {
            // Write and read locations are kept apart because a register may be written through
            // one packet and read back through another.
            SetPkt = SP;
            SetOffset = SO;
            GetPkt = GP;
            GetOffset = GO;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="GP">Get Packet</param>
        /// <param name="GO">Get Offset</param>
        public RegPktInfo(short GP, short GO)
        {
            // SetPkt and SetOffset are left at zero here, so this form only describes a read
            // location; callers must not treat a zero set packet as a real write target.
            GetPkt = GP;
            GetOffset = GO;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public RegPktInfo()
        {

        }

        /// <summary>
        /// Reg Packets
        /// </summary>
        public short RegPkt
        {
            // RegPkt is an alias for GetPkt, so assigning it changes the read packet and leaves
            // SetPkt untouched.
            get { return GetPkt; }
            set { GetPkt = value; }
        }

        /// <summary>
        /// Reg Offset
        /// </summary>
        public short Offset
        {
            // Offset mirrors GetOffset, not SetOffset; writing it moves only the read location.
            get { return GetOffset; }
            set { GetOffset = value; }
        }
    }
}
