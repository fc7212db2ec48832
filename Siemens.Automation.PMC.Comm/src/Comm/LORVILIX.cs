/*
 * Declares the plain data shapes that the communication layer passes around. These are
 * per-protocol packet structs, a port configuration that can hold serial, socket or path-and-login
 * settings, the port type and receive state enums, SEAbus settings and counters, and a wrapper
 * that carries packet bytes with a callback and a validity check. There are no methods here, so
 * any ordering or validation rules belong to the code that fills these types. Being structs, they
 * copy by value, but the arrays, sockets and serial ports they refer to stay shared between
 * copies.
 */
using System;
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.IO;
using log4net;
using Siemens.Automation.PMC.Driver.SEA.Common;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Comm
{
    #region SEAengine Structs

    public struct PSIPacket
    {
        public byte Addr;
        public byte MsgT;
        public byte Len;
        public byte CMD_BI;
        public byte SeqNo;
        public ushort Cmd;
        /// <summary>
        /// Null in a default PSIPacket. Len is a separate byte, so this type does not tie it to
        /// Data.Length.
        /// </summary>
        public byte[] Data;
        public ulong Password;
        public ulong ID;
        public ushort DBN;
        public byte ETB_EOT;
        public bool Response;
        public string Name;
        public DeviceTypes DeviceType;
    }
    /// <summary>
    /// Holds fields for serial (Dcb, Port, Serial), TCP (HostName, IPAddr, IPPort, Sock) and
    /// path-with-login connections side by side; nothing in the struct says which set is in use.
    /// </summary>
    public struct PortConfig
    {
        public DCB Dcb;
        public int Port;
        public bool Alerted;
        public uint Handle;
        public SerialPort Serial;
        public string HostName;
        public IPAddress IPAddr;
        /// <summary>
        /// A ushort covers the full TCP port range, 0 to 65535.
        /// </summary>
        public ushort IPPort;
        public Socket Sock;
        public string Path;
        public string Username;
        public string Password;
    }

    public enum PortTypes
    {
        SEAbus,
        Modbus,
        IEC8705103,
        MathLogic,
        INCOM,
        SyMax,
        Profibus,
        DDE,
        PSI,
        Wireless,
        ModbusTCP,
        /// <summary>
        /// These aliases reuse existing values; for example, PortTypeModbusTCP equals ModbusTCP
        /// (10). Enum.ToString on such a value may return either name, so compare values rather
        /// than strings.
        /// </summary>
        PortTypeSEAbus = SEAbus, PortTypeModbus = Modbus, PortTypeModbusTCP = ModbusTCP, PortTypeIEC = IEC8705103,
        PortTypeMath = MathLogic, PortTypeIncomAscii = INCOM, PortTypeSYMAX = SyMax, PortTypeWireless = Wireless
    }
    /// <summary>
    /// Marked Serializable so it can pass through .NET serialization; the Data array goes with it
    /// when set.
    /// </summary>
    [Serializable]
    public struct RawPacket
    {
        public byte Sync;
        public byte DevT;
        public byte MsgT;
        /// <summary>
        /// Signed 16-bit, unlike the byte Len of the other packet structs, so it holds lengths up
        /// to 32767.
        /// </summary>
        public short Len;
        public byte[] Data;
        public ushort TransactionID;
    }
    public enum RcvState
    {
        State_Unknown,
        State_RxFirst,
        State_RxLen,
        State_RxPacket,
        State_Rx4720Len,
        State_Rx4720Packet,
        State_RxAckNack,
        State_RxSubnetFirst,
        State_Timeout,
        State_Delay,
        /// <summary>
        /// rsNil and Finished both equal State_Unknown (0), and eRx equals State_RxFirst. A
        /// receiver reporting Finished is therefore indistinguishable from one in State_Unknown,
        /// which is also the default value.
        /// </summary>
        rsNil = State_Unknown, eRx = State_RxFirst, Finished = State_Unknown
    }
    public struct SBDEPacket
    {
        public byte DevT;
        public byte Addr;
        public byte MsgT;
        public byte Len;
        public byte[] Data;
        public bool Response;
        public string Name;
        public DeviceTypes DeviceType;
        public byte SeqNum;
    }
    public struct SBDPacket
    {
        public byte Addr;
        public byte MsgT;
        public byte Len;
        public byte[] Data;
        public bool Response;
        public string Name;
        public DeviceTypes DeviceType;
    }
    public struct SBEPacket
    {
        public byte DevT;
        /// <summary>
        /// A 16-bit address, where the sibling SB packet structs use a single byte.
        /// </summary>
        public ushort Addr;
        public byte MsgT;
        public byte Len;
        public byte[] Data;
        public bool Response;
        public string Name;
        public DeviceTypes DeviceType;
    }
    public struct SBIPacket
    {
        public byte DevT;
        public byte Addr;
        public byte MsgT;
        public byte Len;
        public byte[] Data;
        public bool Response;
        public string Name;
        public DeviceTypes DeviceType;
    }
    public struct SBMPacket
    {
        public byte DevT;
        public byte MsgT;
        public byte MTAddr;
        public byte MTPort;
        public byte MTPktN;
        public byte Len;
        public byte[] Data;
        public bool Response;
        public string Name;
        public DeviceTypes DeviceType;
    }
    public struct SBPPacket
    {
        /// <summary>
        /// Byte offsets in an SBP message's data: message ID, then its 16-bit length.
        /// </summary>
        public enum Offsets { MsgID = 1, Len = 2 }
        public byte DevT;
        public byte Addr;
        public byte MsgT;
        public byte Len;
        public byte[] Data;
        public bool Response;
        public string Name;
        public DeviceTypes DeviceType;
    }
    [Serializable]
    public struct SEAbusConfig
    {
        /// <summary>
        /// A const is not an instance field, so it is not part of the serialized state of
        /// SEAbusConfig.
        /// </summary>
        public const int SM_SEANET = 3;
        public int Mode;
        public byte Sync;
        public bool Filter;
        public int Ta;
        public int Tb;
        public int Tc;
        public int TDemo;
        public byte SlaveType;
        public byte Address;
    }
    [Serializable]
    public struct SEAbusStatus
    {
        public ulong NoResponseCount;
        public ulong DataErrorCount;
        public ulong OtherErrorCount;
        public ulong TxPacketCount;
        public ulong RxPacketCount;
        public ulong FRxPacketCount;
        public string Name;
        public ulong QDepth;
    }
    public struct SYMAXPacket
    {
        public byte ID;
        public byte Addr;
        public byte Len;
        public byte[] Data;
        public bool Route;
        public int[] Routes;
        public bool Response;
        public string Name;
        public DeviceTypes DeviceType;
    }
    public struct ValidPacket
    {
        public byte[] Byte;
        public bool Response;
        public LLICallback CallBack;
        /// <summary>
        /// Object-typed, so value types passed as callback parameters are boxed and must be cast
        /// back by the callback.
        /// </summary>
        public Object CallBackParm;
        public Object CallBackParm2;
        public IsPktValid IsValid;
        public string Name;
        public DeviceTypes DeviceType;
        public string DeviceTypeName;
        public PortTypes PortType;
        public bool Subnetworked;
    }

    #endregion
}
