using System;

namespace Siemens.Automation.PMC.Comm
{
    /// <summary>
    /// Summary description for LLICallback.
    /// </summary>
    public delegate void LLICallback(RawPacket Pkt, uint Err, Object CBP, Object CPB2, byte[] Frm);

    /// <summary>
    /// Delegate for the ValidPacket class
    /// </summary>
    public delegate bool IsPktValid(RawPacket Pkt);

    /// <summary>
    /// PML packet (for PML Device types)
    /// </summary>
    public struct PMLPacket
    {
        // Required Data  *Changed for CVI DLL 3/30/2001
        public byte Addr;
        public byte MsgT;
        public byte Len;
        public Byte[] Data;

        public bool Response;
        public String Name;
        public DeviceTypes DeviceType;
    }
    /// <summary>
    /// MODBUS packet (for MODBUS Device types)
    /// </summary>
    public struct ModbusPacket
    {
        // Required Data  *Changed for CVI DLL 3/30/2001
        public byte Addr;
        public byte MsgT;
        public byte Len;
        public Byte[] Data;

        public byte SeqNum;
        public bool Response;
        public String Name;
        public DeviceTypes DeviceType;
    }

    /// <summary>
    /// INCOM packet (for INCOM Device types)
    /// </summary>
    public struct INCOMPacket
    {
        // Required Data  *Changed for CVI DLL 3/30/2001
        public byte CD;					// Command Block
        public byte BCD;
        public ushort Addr;					// Instruction Block
        public byte INST;
        public byte COMM;
        public byte SCOMM;
        public uint ExpBufNum;

        public byte[] SANum;					// Addressing Information
        public Byte[] Data;						// Data

        public bool Response;
        public String Name;
        public DeviceTypes DeviceType;

        public bool SubNetworked;
        public ushort SubnetMasterAddress;
    }

    /// <summary>
    /// ION packet (for ION Device types)
    /// </summary>
    public struct IONPacket
    {
	    public byte Ctl;
	    public Int16 Addr;
	    public Int16 SrcAddr;
	    public Int16 Len;
	    public Byte[] Data;

	    public bool Response;
	    public String Name;
	    public DeviceTypes DeviceType;
    }
}
