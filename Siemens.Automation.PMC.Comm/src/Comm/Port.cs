using System;
using System.IO.Ports;
using System.Timers;

namespace Siemens.Automation.PMC.Comm
{
	/// <summary>
	/// Summary description for BufferEmptyEventHandler.
	/// </summary>
	public delegate void BufferEmptyEventHandler(object PortClass, EventArgs e);

	/// <summary>
	/// Base of all ports. Protocols queue framed requests in TxPktQ; the Ta timer sends them one
	/// at a time, the subclass says through GetResponseInfo how many reply bytes to read first,
	/// and ByteReceipt hands each read to the Rx stage named by its receive state. When the queue
	/// runs dry the BufferEmpty listeners are asked for the next poll cycle.
	/// </summary>
	public abstract class Port : LLI, IDisposable
	{
		public enum LogLevel
		{
			EVERYTHING,
			DEBUG,
			INFO,
			ALWAYS,
			NONE,
			INFORMATION = INFO
		}

		public enum ConnectionModes
		{
			ModeDemo = 1
		}

		public enum Faults
		{
			Invalid_Data = 3
		}

		public enum ComStatus
		{
			INVALID_PACKET = 3
		}

		public enum ChangeCommPortTimes
		{
			Lowest = 1
		}

		/// <summary>
		/// Category of a monitor log entry (the DDI log category numbers).
		/// </summary>
		public enum LogCategory : short
		{
		}

		public enum SetParity
		{
			Even = 2
		}

		protected const byte ACK = 0x06;
		protected const byte NAK = 0x15;
		protected const uint NoResponse = 4;

		public event BufferEmptyEventHandler BufferEmpty;

		public string Name;
		public int PortID;
		public PortTypes PortType;
		public ConnectionTypes ConnectionType;
		public SEAbusConfig Config;
		public SEAbusStatus Status;
		public PortConfig PConfig;
		public MODEM M;
		public string TheNumber;
		public int PollCycle;
		public bool PausePoll;
		public bool Paused;
		public long PriorityAddress = -1;
		public bool RetryDisabled;
		public bool OneRemoteModem;
		public LogLevel Logging = LogLevel.NONE;
		public System.Collections.Queue TxPktQ = System.Collections.Queue.Synchronized(new System.Collections.Queue());

		protected byte[] RxBuffer = new byte[4096];
		protected uint RxBufferPtr;
		protected uint SocketRxBufferPtr;
		protected byte[] PktFrame = new byte[4096];
		protected ushort PktFrameEnd;
		protected RawPacket IncomingPkt;
		protected ValidPacket ReqPkt;
		protected LLICallback CallBack;
		protected object CallBackParm;
		protected object CallBackParm2;
		protected IsPktValid IsValid;

		private System.Timers.Timer Ta;
		/// <summary>
		/// Taken by the send timer and by the Rx stage that hands a reply over: a stage arms Ta before it calls back, and
		/// the next send sets the CallBack fields the stage passes on.
		/// </summary>
		private readonly object TransferLock = new object();
		private int TaState;
		private const int DemoReply = -1;
		private System.IO.Stream Stream;
		private System.Net.Sockets.TcpClient Client;
		private RcvState RxState;
		private uint RxLength;
		private int RxSeq;

		protected Port(ConnectionTypes ConnectionType)
		{
			this.ConnectionType = ConnectionType;
			Config.Ta = 50;
			Config.Tc = 1000;
			Config.TDemo = 100;
			PConfig.Dcb.BaudRate = 9600;
			PConfig.Dcb.ByteSize = 8;
			Ta = new System.Timers.Timer();
			Ta.AutoReset = false;
			Ta.Elapsed += new ElapsedEventHandler(TaElapsed);
		}

		#region Configuration
		public virtual void SetPortConfig(PortConfig P)
		{
			PConfig = P;
			UpdateName();
		}

		public void SetPortConfig(uint Baud, ushort PortNumber)
		{
			PConfig.Dcb.BaudRate = Baud;
			PConfig.Port = PortNumber;
			SetPortConfig(PConfig);
		}

		public void SetPortConfig(System.Net.IPAddress IPAddr, ushort IPPort)
		{
			PConfig.IPAddr = IPAddr;
			PConfig.HostName = IPAddr.ToString();
			PConfig.IPPort = IPPort;
			SetPortConfig(PConfig);
		}

		/// <summary>
		/// As the two-argument forms; the link itself opens in Startup.
		/// </summary>
		public void SetPortConfig(uint Baud, ushort PortNumber, bool Connect)
		{
			SetPortConfig(Baud, PortNumber);
		}

		public void SetPortConfig(System.Net.IPAddress IPAddr, ushort IPPort, bool Connect)
		{
			SetPortConfig(IPAddr, IPPort);
		}

		public SEAbusConfig GetConfig()
		{
			return Config;
		}

		public bool IsConnected()
		{
			return Stream != null;
		}

		public void SetPortConfig(string Path, string HostName, string Username, string Password)
		{
			PConfig.Path = Path;
			PConfig.HostName = HostName;
			PConfig.Username = Username;
			PConfig.Password = Password;
			SetPortConfig(PConfig);
		}

		public void SetConfig(SEAbusConfig C)
		{
			Config = C;
		}

		protected virtual void UpdateName()
		{
			if (ConnectionType == ConnectionTypes.Socket)
			{
				Name = PortType + " " + PConfig.HostName + ":" + PConfig.IPPort;
			}
			else
			{
				Name = PortType + " COM" + PConfig.Port;
			}
		}

		public void SetLogLevel(LogLevel L)
		{
			Logging = L;
		}
		#endregion

		#region Start / stop
		/// <summary>
		/// Opens the link (a serial line or a TCP connection) and starts the send timer. In demo
		/// mode no link is opened.
		/// </summary>
		public virtual void Startup()
		{
			CloseLink();
			if (Config.Mode != (int)ConnectionModes.ModeDemo)
			{
				if (ConnectionType == ConnectionTypes.Socket)
				{
					Client = new System.Net.Sockets.TcpClient();
					Client.Connect(PConfig.IPAddr, PConfig.IPPort);
					PConfig.Sock = Client.Client;
					Stream = Client.GetStream();
				}
				else if (ConnectionType == ConnectionTypes.COMPort)
				{
					SerialPort S = new SerialPort("COM" + PConfig.Port, (int)PConfig.Dcb.BaudRate, (Parity)PConfig.Dcb.Parity, PConfig.Dcb.ByteSize, StopBits.One);
					S.Open();
					PConfig.Serial = S;
					Stream = S.BaseStream;
				}
				if (Stream != null)
				{
					Stream.ReadTimeout = Config.Tc;
				}
			}
			SetT(Config.Ta, 1);
		}

		public void Connect()
		{
			Startup();
		}

		/// <summary>
		/// Ends the link and stops the send timer; Connect opens it again.
		/// </summary>
		public void Disconnect()
		{
			StopT();
			CloseLink();
		}

		public void Pause()
		{
			PausePoll = true;
		}

		public void Resume()
		{
			PausePoll = false;
			if (Paused)
			{
				Paused = false;
				SetT(Config.Ta, 1);
			}
		}

		/// <summary>
		/// Drops what has been received and not yet read.
		/// </summary>
		public void Flush()
		{
			if (PConfig.Serial != null && PConfig.Serial.IsOpen)
			{
				PConfig.Serial.DiscardInBuffer();
			}
			RxBufferPtr = 0;
			SocketRxBufferPtr = 0;
		}

		public virtual void Dispose()
		{
			StopT();
			CloseLink();
		}

		private void CloseLink()
		{
			++RxSeq;
			if (Client != null)
			{
				Client.Close();
				Client = null;
			}
			if (PConfig.Serial != null)
			{
				PConfig.Serial.Close();
				PConfig.Serial = null;
			}
			Stream = null;
		}
		#endregion

		#region Timers
		/// <summary>
		/// Arms the send timer to fire once after Time milliseconds. State tells what the wait is
		/// for (a timeout, a delay or the next transfer).
		/// </summary>
		protected void SetT(int Time, int State)
		{
			TaState = State;
			Ta.Stop();
			Ta.Interval = Time > 0 ? Time : 1;
			Ta.Start();
		}

		protected void StopT()
		{
			Ta.Stop();
		}

		private void TaElapsed(object source, ElapsedEventArgs e)
		{
			lock (TransferLock)
			{
				if (TaState == DemoReply)
				{
					TaState = 1;
					TDemoCall(source, e);
					return;
				}
				TaCall(source, e);
			}
		}

		/// <summary>
		/// Sends the next queued packet. An empty queue ends a poll cycle: the listeners refill it.
		/// </summary>
		protected virtual void TaCall(object source, ElapsedEventArgs e)
		{
			try
			{
				if (PausePoll)
				{
					Paused = true;
					return;
				}
				if (TxPktQ.Count == 0)
				{
					++PollCycle;
					CallBufferEmptyCallbacks();
				}
				if (TxPktQ.Count == 0)
				{
					SetT(Config.Ta, 1);
					return;
				}
				ValidPacket P = (ValidPacket)TxPktQ.Dequeue();
				CallBack = P.CallBack;
				CallBackParm = P.CallBackParm;
				CallBackParm2 = P.CallBackParm2;
				IsValid = P.IsValid;
				Status.Name = P.Name;
				Status.QDepth = (ulong)TxPktQ.Count;
				ReqPkt = P;

				int c = 0;
				RcvState G = RcvState.State_Unknown;
				GetResponseInfo(P, ref c, ref G);

				if (Config.Mode == (int)ConnectionModes.ModeDemo)
				{
					++Status.TxPacketCount;
					if (P.Response)
					{
						SetT(Config.TDemo, DemoReply);
					}
					else
					{
						SetT(Config.Ta, 1);
					}
					return;
				}
				if (!Send(P.Byte, c, G) || c == 0)
				{
					SetT(Config.Ta, 1);
				}
			}
			catch (Exception ex)
			{
				LogWriteEntry(LogLevel.ALWAYS, "TaCall: " + ex, System.Diagnostics.EventLogEntryType.Error);
				SetT(Config.Ta, 1);
			}
		}

		/// <summary>
		/// The reply did not come within Tc: the requester gets error 4 and the next packet is sent
		/// after Ta.
		/// </summary>
		protected virtual void TcCall(object source, ElapsedEventArgs e)
		{
			++Status.NoResponseCount;
			LogWriteEntry(LogLevel.DEBUG, "No response to " + Status.Name, System.Diagnostics.EventLogEntryType.Warning);
			LLICallback CB = CallBack;
			SetT(Config.Ta, 1);
			if (CB != null)
			{
				RawPacket P = new RawPacket();
				P.Data = new byte[267];
				CB(P, NoResponse, CallBackParm, CallBackParm2, new byte[0]);
			}
		}

		/// <summary>
		/// Demo mode: the reply is made up by GetDemoData from the request bytes.
		/// </summary>
		protected virtual void TDemoCall(object source, ElapsedEventArgs e)
		{
			RawPacket P = new RawPacket();
			P.Data = new byte[267];
			memcpy(ref P.Data, ReqPkt.Byte, Math.Min(ReqPkt.Byte.Length, 267));
			GetDemoData(ref P, (int)ReqPkt.DeviceType, ReqPkt.DeviceTypeName);
			++Status.RxPacketCount;
			LLICallback CB = CallBack;
			SetT(Config.Ta, 1);
			if (CB != null)
			{
				CB(P, 0, CallBackParm, CallBackParm2, ReqPkt.Byte);
			}
		}

		public void CallBufferEmptyCallbacks()
		{
			BufferEmptyEventHandler H = BufferEmpty;
			if (H != null)
			{
				H(this, EventArgs.Empty);
			}
		}
		#endregion

		#region Transfer
		/// <summary>
		/// Writes Buf to the link, then reads RcvLen reply bytes into RxBuffer and hands them to
		/// the stage named by RS. False when the write failed.
		/// </summary>
		public bool Send(byte[] Buf, int RcvLen, RcvState RS)
		{
			try
			{
				if (Stream == null)
				{
					throw new InvalidOperationException("Port not open");
				}
				if (PConfig.Serial != null)
				{
					PConfig.Serial.DiscardInBuffer();
				}
				Stream.Write(Buf, 0, Buf.Length);
				++Status.TxPacketCount;
			}
			catch (Exception ex)
			{
				++Status.OtherErrorCount;
				LogWriteEntry(LogLevel.DEBUG, "Send failed: " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
				return false;
			}
			if (RcvLen > 0)
			{
				ByteReceipt(RcvLen, RS);
			}
			return true;
		}

		protected void ByteReceipt(int Len, RcvState RS)
		{
			ByteReceipt((uint)Len, RS);
		}

		/// <summary>
		/// Reads Len bytes into RxBuffer (from its start) on a pool thread; when all are in, the
		/// Rx stage for RS runs; when the link stays silent for Tc, TcCall runs.
		/// </summary>
		protected void ByteReceipt(uint Len, RcvState RS)
		{
			RxState = RS;
			RxLength = Len;
			RxBufferPtr = 0;
			int Seq = ++RxSeq;
			System.IO.Stream S = Stream;
			System.Threading.ThreadPool.QueueUserWorkItem(delegate
			{
				try
				{
					while (RxBufferPtr < RxLength)
					{
						int n = S.Read(RxBuffer, (int)RxBufferPtr, (int)(RxLength - RxBufferPtr));
						if (n <= 0)
						{
							throw new System.IO.IOException("Connection closed");
						}
						RxBufferPtr += (uint)n;
					}
				}
				catch (Exception)
				{
					lock (TransferLock)
					if (Seq == RxSeq)
					{
						TcCall(this, null);
					}
					return;
				}
				lock (TransferLock)
				if (Seq == RxSeq)
				{
					Receive(RxState, 0, RxLength);
				}
			});
		}

		private void Receive(RcvState RS, uint Err, uint numBytes)
		{
			switch (RS)
			{
				case RcvState.State_RxFirst:
					RxFirst(Err, numBytes);
					break;
				case RcvState.State_RxLen:
					RxLen(Err, numBytes);
					break;
				case RcvState.State_RxPacket:
					RxPacket(Err, numBytes);
					break;
				case RcvState.State_Rx4720Len:
					Rx4720Len(Err, numBytes);
					break;
				case RcvState.State_Rx4720Packet:
					Rx4720Packet(Err, numBytes);
					break;
				case RcvState.State_RxAckNack:
					RxAckNack(Err, numBytes);
					break;
				case RcvState.State_RxSubnetFirst:
					RxSubnetFirst(Err, numBytes);
					break;
			}
		}
		#endregion

		#region Logging
		public void LogWriteEntry(LogLevel Level, string Msg)
		{
			LogWriteEntry(Level, Msg, System.Diagnostics.EventLogEntryType.Information);
		}

		public void LogWriteEntry(LogLevel Level, string Msg, System.Diagnostics.EventLogEntryType ET)
		{
			if (Logging == LogLevel.NONE || Level < Logging)
			{
				return;
			}
			System.Diagnostics.Trace.WriteLine(Environment.TickCount + " Port: " + Name + " " + ET + " " + Msg);
		}

		/// <summary>
		/// Hands one transfer to the communication monitor; here it is logged.
		/// </summary>
		protected void MonitorSend(DateTime Time, int Tick, uint Len, byte[] Data, int Offset, bool Received, byte Protocol, string ProtocolName, object Device, bool Valid, bool Error)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(ProtocolName + (Received ? " Rx:" : " Tx:"));
			for (int i = Offset; i < Offset + Len && i < Data.Length; i++)
			{
				sb.AppendFormat(" {0:X2}", Data[i]);
			}
			LogWriteEntry(LogLevel.DEBUG, sb.ToString());
		}

		/// <summary>
		/// Hands a device log entry to the communication monitor; here it is logged.
		/// </summary>
		public void MonitorLogSend(DateTime Time, int Tick, string Msg, LogLevel Level, System.Diagnostics.EventLogEntryType ET, int DeviceID, LogCategory Cat)
		{
			LogWriteEntry(Level, "Device " + DeviceID + " (" + (short)Cat + "): " + Msg, ET);
		}
		#endregion

		/// <summary>
		/// Serves the device at Address ahead of the others: the next poll requests go to it.
		/// </summary>
		public void HighPriority(long Address)
		{
			PriorityAddress = Address;
		}

		#region Byte order helpers
		public static void SetShortSwap(ref byte[] Dest, int Offset, short Val)
		{
			SetUShortSwap(ref Dest, Offset, (ushort)Val);
		}

		public static void SetUShortSwap(ref byte[] Dest, int Offset, ushort Val)
		{
			Dest[Offset + 0] = (byte)(Val / 0x100);
			Dest[Offset + 1] = (byte)(Val % 0x100);
		}

		public static void SetIntSwap(ref byte[] Dest, int Offset, int Val)
		{
			uint U = (uint)Val;
			Dest[Offset + 0] = (byte)(U >> 24);
			Dest[Offset + 1] = (byte)(U >> 16);
			Dest[Offset + 2] = (byte)(U >> 8);
			Dest[Offset + 3] = (byte)U;
		}

		public static void SetFloatSwap(ref byte[] Dest, int Offset, float Val)
		{
			SetIntSwap(ref Dest, Offset, BitConverter.ToInt32(BitConverter.GetBytes(Val), 0));
		}
		#endregion

		public abstract void GetResponseInfo(ValidPacket Pkt, ref int nRcvLen, ref RcvState RS);

		public virtual void RxFirst(uint Err, uint numBytes)
		{
		}

		public virtual void RxLen(uint Err, uint numBytes)
		{
		}

		public virtual void RxPacket(uint Err, uint numBytes)
		{
		}

		public virtual void Rx4720Len(uint Err, uint numBytes)
		{
		}

		public virtual void Rx4720Packet(uint Err, uint numBytes)
		{
		}

		public virtual void RxAckNack(uint Err, uint numBytes)
		{
		}

		public virtual void RxSubnetFirst(uint Err, uint numBytes)
		{
		}

		protected virtual void GetDemoData(ref RawPacket P, int DType, string DeviceTypeName)
		{
		}
	}

	/// <summary>
	/// Values start at 0 in declaration order, so COMPort is 0 and Wireless is 5.
	/// </summary>
	public enum ConnectionTypes
	{	
		COMPort = 0,
		Socket,
		Profibus,
		DDE,
		Virtual,
        Wireless,
        SerialConnection = COMPort, TCPConnection = Socket, TCP = Socket, WirelessConnection = Wireless, FilesDirectory = Virtual
	}

	/// <summary>
	/// Each device family owns a numeric range marked by its FIRST_ and LAST_ entries, which share
	/// values with the first real type. New types must stay inside their family's range.
	/// </summary>
	public enum DeviceTypes
    {
        /* SEA types */
        FIRST_SEA_TYPE  = 0,
        /// <summary>
        /// Values after S13600 count up by one, so PAC3200S is 18 and LAST_SEA_TYPE is 19. That
        /// stays below the IEC range, which starts at 20.
        /// </summary>
        S13600          = 0,
        PML_PROT_9200,
        STIIIC,
        SAMMS,
        SCOR,
        S14700,
        STIIICP,
        SENIII,
        SB,
        S14300,
        ACCESSIO,
        ISGS,
        S14720,
        SAMMSMV,
        PRM,
        S7IO,
        SBEC,              //SB ,EC mode
        ION, 
        PAC3200S,
        LAST_SEA_TYPE,     //19

        //Second SEA type range
        FIRST_SEA2_TYPE = 9000,
        EI9240 = 9000,
        EI9230 = 9001,
        LAST_SEA2_TYPE = 9999,

        /* IEC type */
        FIRST_IEC_TYPE  = 20,
        SAG7SA511       = 20,
	    SAG7SJ63        = 21, 
        LAST_IEC_TYPE   = 39,

        /* task types */
        FIRST_PM_TYPE	= 40,
        LAST_PM_TYPE	= 99,

        /* DDE and Math types */
        FIRST_DDE_TYPE  = 100,
        LAST_DDE_TYPE   = 199,

        FIRST_MATH_TYPE  = 200,
        MATHLOGIC        = 200,
        LAST_MATH_TYPE   = 299,

        /// <summary>
        /// The PSI range holds a single type: QUAD4 is both its first and last value.
        /// </summary>
        FIRST_PSI_TYPE  = 300,
        QUAD4   = 300,	        
        LAST_PSI_TYPE  = 300,

        FIRST_MODBUS_TYPE  = 400,
        CUSTOM         = 400,
        SIMPRO100      = 401,
        SATEC9250      = 402,
        PML9200        = 403,                  /* Added for PMS v7.0 */
        SHARK100       = 404,                  /* Added for PMS v7.0 */
        NEXUS125x  = 405,

        SENTRON3WL          = 406,
        SENTRON3VL          = 407,
        PAC3200M            = 408,
        eModbus             = CUSTOM,
        GENERIC_MODBUS_UNIT = CUSTOM,
        LAST_MODBUS_TYPE  = 599,
        
        FIRST_SYMAX_TYPE    = 600,
        CIRCUITMON          = 600,
        POWERMETER          = 601,
        DIGITALREL          = 602,
        LAST_SYMAX_TYPE  = 699,
        
        FIRST_PROFIBUS_TYPE     = 700,
        PROF_CUSTOM       = 700,
        LAST_PROFIBUS_TYPE       = 799,
        FIRST_INCOM_TYPE  = 800,
        IQ_ANAL           = 800,
        IQ_DATPLUSII      = 801,
        DIGITRIP1150      = 802,
        DIGITRIP910       = 803,
        DIGITRIP810       = 804,
        LAST_INCOM_TYPE  = 899,
        FIRST_XML_TYPE  = 900,
        XMLSOAP         = 900,
        LAST_XML_TYPE   = 999,

        FIRST_WIRELESS_TYPE = 1000,
        PML9100             = 1000,         /* Added for PMS v7.0 */
        LAST_WIRELESS_TYPE  = 1099,

        /// <summary>
        /// The drop-in range holds only the value 2000.
        /// </summary>
        FIRST_DROPIN_TYPE   = 2000,
        DROPIN              = 2000,         /* Added for PMS v7.0 */
        LAST_DROPIN_TYPE    = 2000,

        // The names DevMgr and the DDI drivers use for the types above.
        i3600 = S13600, i9200S = PML_PROT_9200, i3C = STIIIC, iSAMMS = SAMMS, iSCOR = SCOR, i4700 = S14700, i3CP = STIIICP,
        iSEN3 = SENIII, iSB = SB, i4300 = S14300, iAIO = ACCESSIO, iSGS = ISGS, i4720 = S14720, iSAMMV = SAMMSMV, iPRM = PRM,
        iIOC = S7IO, iBEC = SBEC, iION = ION, i3200S = PAC3200S, iMath = MATHLOGIC, Virtual = QUAD4, iModbus = CUSTOM,
        Simpro = SIMPRO100, i9250 = SATEC9250, i9200M = PML9200, iShark = SHARK100, iNexus = NEXUS125x, i3WL = SENTRON3WL,
        i3VL = SENTRON3VL, i3200M = PAC3200M, iSQDCM = CIRCUITMON, iSQDPM = POWERMETER, iSQDDR = DIGITALREL, iAnal = IQ_ANAL,
        iDPII = IQ_DATPLUSII, i1150 = DIGITRIP1150, i9100 = PML9100, i9240 = EI9240, i9230 = EI9230, DropIn = DROPIN,
        SEA_3600 = S13600, DEVICE_TYPE_ST_III_TC = STIIIC, SEA_3CP = STIIICP, DevSAMMS = SAMMS, SENS_III = SENIII,
        COMPACT_BREAKER = SENIII, DEVTYPE_DDI_4300 = S14300, ACCESS_IO_MGR = ACCESSIO, T9XX = S14720, AE900 = S14720,
        DevModel_SAMMS_MV = SAMMSMV, DDIPRM = PRM, SEASBEC = SBEC, AKD_II = SBEC, SEA_ION = ION, SEA_DEVICE_PAC3200M = PAC3200M,
        SEA9250 = SATEC9250, NEXUS125X = NEXUS125x, NEXUS = NEXUS125x, DEV_3VL = SENTRON3VL, SQDCM = CIRCUITMON,
        PowerMeter = POWERMETER, SQDDR = DIGITALREL, DEVICE_MATH = MATHLOGIC, AnalyzerPort = IQ_ANAL, MCM2MasterPoll = IQ_ANAL,
        DDI_DPII_TYPE = IQ_DATPLUSII, DDT_1150 = DIGITRIP1150, Digitrip1150 = DIGITRIP1150, TYPE9100 = PML9100,
        DevTypeEI9240 = EI9240, SEA_EI9240_1 = EI9230
    }

}
