namespace Siemens.Automation.PMC.Comm
{
    /// <summary>
    /// Port for the IEC 60870-5-103 protection-relay protocol; only responses are accepted,
    /// everything else is dropped.
    /// </summary>
    public class IECPort : Port
    {

        /// <summary>
        /// IECPort Call Major Port constructor
        /// </summary>
        /// <param name="ConnectionType"></param>
        public IECPort(ConnectionTypes ConnectionType)
            : base(ConnectionType)
        {
            PortType = PortTypes.IEC8705103;

        }


        /// <summary>
        /// Gets the telegram length
        /// </summary>
        /// <param name="Pkt"></param>
        /// <param name="nRcvLen"></param>
        /// <param name="RS"></param>
        public override void GetResponseInfo(ValidPacket Pkt, ref int nRcvLen, ref RcvState RS)
        {
            // Requests and packets with no response fall to the else branch so they are never read
            // as telegrams.
            if (Pkt.Response == true)     // we got valid response
            {
                // A valid response starts with a one-byte read in the RxFirst state.
                nRcvLen = 1;
                RS = RcvState.State_RxFirst;
            }
            else   // filter out request or noresponse
            {
                // Unknown state with length 0 means nothing further is received for this packet.
                RS = RcvState.State_Unknown;
                nRcvLen = 0;
            }
        }

        // dummy method
        public override void RxFirst(uint Err, uint numBytes)
        {
        }

        // dummy method
        public override void RxLen(uint Err, uint numBytes)
        {
        }

        // dummy method
        public override void RxPacket(uint Err, uint numBytes)
        {
        }


    }
}
