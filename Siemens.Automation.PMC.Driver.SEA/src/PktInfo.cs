/*
 * Holds a mutable set of byte fields and a Response flag that describe a packet, with constructors
 * that each fill a different subset; fields not passed keep their defaults of zero, or false for
 * Response.
 */
using System;

namespace Siemens.Automation.PMC.Driver.SEA
{
    public class PktInfo
    {
        public byte MsgT;
        public byte Len;
        public Boolean Response = false;
        public byte RespMsgT;
        public byte RegType;
        public byte Pkt;

        public PktInfo()
        {
        }

        public PktInfo(byte MsgT, byte Len)
        {
            this.MsgT = MsgT;
            this.Len = Len;
        }

        public PktInfo(byte MsgT, byte Len, Boolean Response, byte RespMsgT)
        {
            this.MsgT = MsgT;
            this.Len = Len;
            this.Response = Response;
            this.RespMsgT = RespMsgT;
        }
        /// <summary>
        /// Pkt gets the same value as RegType, so the two fields are equal after this constructor.
        /// </summary>
        public PktInfo(byte MsgT, byte Len, byte RegType)
        {
            this.MsgT = MsgT;
            this.Len = Len;
            this.RegType = RegType;
            this.Pkt = RegType;
        }
        public PktInfo(byte MsgT, byte Len, Boolean Response)
        {
            this.MsgT = MsgT;
            this.Len = Len;
            this.Response = Response;
        }
        /// <summary>
        /// Here the second argument is Pkt and Len comes third, unlike the other overloads.
        /// </summary>
        public PktInfo(byte MsgT, byte Pkt, byte Len, Boolean Response)
        {
            this.MsgT = MsgT;
            this.Pkt = Pkt;
            this.Len = Len;
            this.Response = Response;
        }
    }
}
