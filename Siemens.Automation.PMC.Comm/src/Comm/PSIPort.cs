/*
 * Port for PSI links whose one addition to the send loop is GetResponseInfo: one reply byte goes
 * to RxFirst when a response is expected, and none otherwise. Its Rx stages do nothing.
 */
using System.IO.Ports;

namespace Siemens.Automation.PMC.Comm
{
    public class PSIPort : Port
    {
        public PSIPort(ConnectionTypes ConnectionType) : base(ConnectionType)
        {
            PortType = PortTypes.PSI;
        }
        public override void GetResponseInfo(ValidPacket Pkt, ref int nRcvLen, ref RcvState RS)
        {
            if (!Pkt.Response)
            {
                RS = RcvState.State_Unknown;
                // A zero length makes Port.TaCall re-arm the send timer straight away instead of
                // waiting on a read.
                nRcvLen = 0;
            }
            else
            {
                nRcvLen = 1;
                RS = RcvState.State_RxFirst;
            }
        }
        
        public override void RxFirst(uint Err, uint numBytes)
        {
        }
        public override void RxLen(uint Err, uint numBytes)
        {
        }
        public override void RxPacket(uint Err, uint numBytes)
        {
        }
    }
}
