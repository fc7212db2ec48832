/*
 * Drives a PRM meter over the SBI protocol, keeps its 1744 registers and records its register
 * layout in a SQL database. The constructor sizes the register list and fills the static packet
 * table. Poll turns each register's set and get requests into Send flags on packets, builds an
 * SBIPacket for each flagged packet and sends it with Receive as the reply callback. Receive finds
 * the packet from the reply's message type, copies reply bytes into registers, clears their
 * requests and runs their callbacks. The type overrides convert the PRM-specific register types to
 * text and doubles. DBRegAdd writes the register rows and DBRegCheck compares them with RegInfos.
 */
using System ;
using Siemens.Automation.PMC.Comm ;
using Siemens.Automation.PMC.Driver.SEA ;
using System.Data.SqlClient ;

namespace Siemens.Automation.PMC.Driver.SEA
{

    public partial class DDIPRM : DDI
    {
        /// <summary>
        /// The numeric value of each member is the type code compared with R.Info.Type, so members
        /// must keep their order: Other is 14, TThousandths_PRM 15, TimeStamp_PRM 16, TSync_PRM 17
        /// and TSnap_PRM 18.
        /// </summary>
        private enum DataTypes : ushort { Char, UChar, Short, UShort, Int, UInt, String,
			UString, TDiscrete, TFilter, Float, Double, TBitField, TimeType,
			Other, TThousandths_PRM, TimeStamp_PRM, TSync_PRM, TSnap_PRM };

		/// <summary>
		/// Each member indexes both PktInfos and Pkts, and NumPkts (14) is the packet count, so new
		/// packets must go before it.
		/// </summary>
		public enum PktEnum { ReqRT_PRM, ReqSnap_PRM,
			ClearKwHr_PRM, ClearPeakKwD_PRM,
			SetKwHrPer_PRM, ReqKwHrPer_PRM,
			SetDmdInt_PRM, GetDmdInt_PRM,
			SetSync_PRM, GetSync_PRM,
			SetTime_PRM, SetAddr_PRM, SetBaud_PRM, ReqAddr_PRM, NumPkts
        } ;

        /// <summary>
        /// Each snapshot takes a time stamp register and a value register, so the 864 snapshots
        /// fill registers SNAPREG to SNAPREG + 1727 (8 to 1735), just below CLEARKWHRREG.
        /// </summary>
        const int MAXSS = 864 ;    // 72*12

        const int SNAPREG       = 8 ;       // first snapshot register, time stamp and value pairs
        const int LASTSYNCREG   = 5 ;
        const int DMDINTREG     = 6 ;
        /// <summary>
        /// These control registers follow the snapshot block, inside the 1744 registers counted in
        /// the constructor.
        /// </summary>
        const int CLEARKWHRREG  = 1736 ;
        const int CLEARPEAKREG  = 1737 ;
        const int KWHRPERREG    = 1738 ;
        const int SETTIMEREG    = 1739 ;
        const int ADDRREG       = 1740 ;
        const int SPEEDREG      = 1741 ;

        /// <summary>
        /// These tables are static, so every PRM instance and the static database methods read the
        /// same tables, and each constructor rewrites the PktInfos entries.
        /// </summary>
        public static RegInfoList RegInfos ;
		public static RegPktInfoList RegPktInfos ;
		public static PktInfoList PktInfos ;

        /// <summary>
        /// Builds the message type and length of every packet, then gives every packet slot a fresh
        /// Packet with its Send flag unset.
        /// </summary>
        private void InitPktInfo()
        {
            try
            {
                if (PktInfos == null) PktInfos = new PktInfoList(NumPkts) ;
                if (Pkts == null) Pkts = new PacketList(NumPkts) ;

                // Receive finds a packet by scanning for the first entry whose MsgT matches, so a
                // 0x01 reply always resolves to ReqRT_PRM and never to ReqAddr_PRM, which shares
                // that type. SetTime_PRM has length 6 for the six time bytes Poll writes.
                PktInfos[(int)PktEnum.ReqRT_PRM]    = new PktInfo(0x01, 5);
                PktInfos[(int)PktEnum.ReqSnap_PRM]  = new PktInfo(0x02, 5);
                PktInfos[(int)PktEnum.ClearKwHr_PRM]= new PktInfo(0x03, 5);
                PktInfos[(int)PktEnum.ClearPeakKwD_PRM]=new PktInfo(0x04,5);
				PktInfos[(int)PktEnum.SetKwHrPer_PRM]=new PktInfo(0x05,5);
				PktInfos[(int)PktEnum.ReqKwHrPer_PRM]=new PktInfo(0x06,5);
				PktInfos[(int)PktEnum.SetDmdInt_PRM]= new PktInfo(0x07,5);
				PktInfos[(int)PktEnum.GetDmdInt_PRM]= new PktInfo(0x08,5);
				PktInfos[(int)PktEnum.SetSync_PRM]= new PktInfo(0x09,5);
				PktInfos[(int)PktEnum.GetSync_PRM]= new PktInfo(0x0A,5);
  				PktInfos[(int)PktEnum.SetTime_PRM]= new PktInfo(0x9E,6);
				PktInfos[(int)PktEnum.SetAddr_PRM]= new PktInfo(0x21,5);
				PktInfos[(int)PktEnum.SetBaud_PRM]= new PktInfo(0xA1,5);
				PktInfos[(int)PktEnum.ReqAddr_PRM]= new PktInfo(0x01,5);

                // Stops at the first null entry and logs its index, so the slots after it do not
                // get a new Packet.
                for(int i=0; i < NumPkts; i++)
                {
                    Pkts[i] = new Packet() ;

                    if (PktInfos[i] == null)
                    {
                        LogWriteEntry(LogLevel.ALWAYS, "InitPktInfo: Not all PktInfo classes initialized: " + i,
                            System.Diagnostics.EventLogEntryType.Error) ;
                        return ;
                    }
                }
            }
            catch(Exception ex)
            {
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitPktInfo. " + ex.Message,
                    System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Sets up protocol, register counts and tables in order, since Poll and Receive index
        /// Regs, Pkts and the info tables by the same register and packet numbers.
        /// </summary>
        public DDIPRM(Port Por, int A, string N, int DevID, bool UseDB)
            : base(Por, A, N, DeviceTypes.DDIPRM, DevID, UseDB)
        {
            TypeName = "PRM";
            S           = new SBIProtocol(Por) ;
            // 512 + 864 + 368 = 1744, the same count DBRegAdd and DBRegCheck loop over.
            NumRegs     = 512 + 864 + 368 ;
            NumPkts     = (int) PktEnum.NumPkts ;
            Regs        = new RegisterList(NumRegs) ;
			InitRegInfo() ;
			InitRegPktInfo() ;
            InitPktInfo() ;
            // LCB is handed to every SendPacket call, so replies come back through Receive.
            LCB = Receive ;
			// Lets the first Poll flag the clock setting through the register's set-packet
			// mapping, subject to the five-minute hold in Poll.
			Regs[SETTIMEREG].SetRequest = true ;
        }

        /// <summary>
        /// Formats the stored bytes of the PRM-specific types and leaves every other type to the
        /// base class.
        /// </summary>
        public override void Sprintf(Register R, out string Buf)
        {
        switch (R.Info.Type)
        {
            case (int) DataTypes.TThousandths_PRM:
                // The raw short is in thousandths, so a stored 12345 prints as "12.345".
                Buf = String.Format("{0:F3}",R.shortValue()/1000.0) ;
                break;
            case (int) DataTypes.TimeStamp_PRM:
                Buf = UIntToDateTime(R.uintValue()).ToString("ddd MMM dd HH:mm:ss yyyy") ;
                break ;
            case (int) DataTypes.TSync_PRM:
                // A non-zero stored byte reads as "Based on clock", and dValue turns it into
                // zero, the double for which SprintfdValue shows that text and Setd stores it.
                if (R.Value[0] != 0)
	                    Buf = "Based on clock" ;
                else Buf = "External pulse" ;
                break ;
            case (int) DataTypes.TSnap_PRM:
                // A stored -1 marks a snapshot lost to power failure; any other value prints as a
                // plain integer.
                if(R.intValue() == -1)
                    Buf = "Power loss - missing data" ;
                else Buf = R.intValue().ToString() ;
                break ;
            default:
                base.Sprintf(R, out Buf) ;
                break ;
            }
        }

        /// <summary>
        /// Formats a double already produced by dValue, so the TSync test is on the inverted value:
        /// 0 means the stored byte was non-zero.
        /// </summary>
        public override void SprintfdValue(Register R, double V, out string Buf)
        {
            switch (R.Info.Type)
            {
            case (int) DataTypes.TThousandths_PRM:
                Buf = String.Format("{0:F3}", V) ;
                break;
            case (int) DataTypes.TimeStamp_PRM:
        		// The double is truncated to a 32-bit unsigned count before conversion to a date.
        		UInt32 u = (UInt32) V ;
                Buf = UIntToDateTime(u).ToString("ddd MMM dd HH:mm:ss yyyy") ;
                break ;
            case (int) DataTypes.TSync_PRM:
                if (V == 0)
	                    Buf = "Based on clock" ;
                else Buf = "External pulse" ;
                break ;
            case (int) DataTypes.TSnap_PRM:
                if(V == -1)
                    Buf = "Power loss - missing data" ;
                else Buf = ((Int64)V).ToString() ;
                break ;
            default:
                base.SprintfdValue(R, V, out Buf) ;
                break ;
            }
        }

        /// <summary>
        /// Turns the stored bytes into a double; TimeStamp_PRM is not handled here and goes to the
        /// base class.
        /// </summary>
        public override double dValue(Register R)
        {
        switch (R.Info.Type)
        {
            case (int) DataTypes.TThousandths_PRM:
                // A raw 12345 gives 12.345, matching what Sprintf shows.
                return R.shortValue()/1000.0 ;
            case (int) DataTypes.TSync_PRM:
                return R.Value[0] != 0 ? 0 : 1 ;
            case (int) DataTypes.TSnap_PRM:
                return R.intValue() ;
            default:
                return base.dValue(R) ;
            }
        }

        /// <summary>
        /// Only TSync_PRM and TSnap_PRM are encoded here, into an 8-byte buffer; every other type
        /// goes to the base class and returns before R.Set.
        /// </summary>
        public override void Setd(Register R, double V)
        {
            byte [] OutValue = new  byte[8] ;
            switch (R.Info.Type)
            {
            case (int) DataTypes.TSync_PRM:
                // The inverse of dValue, so values round-trip: a stored byte of 0 reads as 1, and
                // Setd(1) stores 0 again.
                if(V != 0)
                        OutValue[0] = 0 ;
                else    OutValue[0] = 1 ;
                break ;
            case (int) DataTypes.TSnap_PRM:
                SetInt(ref OutValue, (int) V) ;
                break ;
            default:
                base.Setd(R, V) ;
                return ;
            }
            R.Set(OutValue) ;
        }

        /// <summary>
        /// Renames one register of this device only, and also writes the name, scale and offset to
        /// the database when UseAEM_DB is set.
        /// </summary>
        public override void SetCustomNaming(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms objClientSecPerms,int RegID, string Name, double Scale, double Offset)
        {
            // The name is set on a new RegisterInfo built from the shared entry, not on
            // RegInfos[RegID] itself.
            RegisterInfo CustomInfo = new RegisterInfo(RegInfos[RegID]) ;

	        CustomInfo.Name = Name ;
            Regs[RegID].Info = CustomInfo ;
            Regs[RegID].Scale = (float)Scale;
            Regs[RegID].Offset = (float)Offset;

            if(UseAEM_DB)
            {
                Siemens.Automation.PMC.Driver.SEA.DAL.Registers objRegisters=new Siemens.Automation.PMC.Driver.SEA.DAL.Registers();
                objRegisters.SetCustomRegister(objClientSecPerms,DevID,RegID,Name,Convert.ToSingle(Scale),Convert.ToSingle(Offset));
            }
        }

		/// <summary>
		/// Works in two passes: it first marks which packets must go out, then builds and sends one
		/// SBIPacket per marked packet.
		/// </summary>
		public override void Poll()
		{
			LogWriteEntry(LogLevel.DEBUG,"Poll ()",System.Diagnostics.EventLogEntryType.Information) ;
			try
			{
				for(int A=0; A<NumRegs; A++)
				{
					// The range checks skip registers whose set or get packet number lies outside
					// 0 to NumPkts - 1.
					if(Regs[A].SetRequest && RegPktInfos[A].SetPkt >= 0 && 
						RegPktInfos[A].SetPkt < NumPkts)
					{
						Pkts[(int) RegPktInfos[A].SetPkt].Send = true ;
                    }
					// A positive ContinGet keeps the get packet flagged on every poll, even after
					// Receive clears GetRequest.
					if(Regs[A].GetRequest || Regs[A].ContinGet > 0)
					{
						if(RegPktInfos[A].GetPkt >= 0 && RegPktInfos[A].GetPkt < NumPkts)
						{
							Pkts[RegPktInfos[A].GetPkt].Send = true ;
						}
					}
				}
				// The clock is set again once an hour has passed since LastTimeSetTick; while it
				// is still zero it stands for year 1, so the first poll always asks.
				DateTime N = DateTime.Now ;
                DateTime LS = new DateTime(LastTimeSetTick) ;
				if(LS.AddHours(1) < N)
					Regs[SETTIMEREG].SetRequest = true ;

                // Hold the clock setting back in the minute before and the minute of each
                // 5-minute boundary.
                if (Pkts[(int)PktEnum.SetTime_PRM].Send)
                {
                    // At minutes 14, 15, 19 or 20 the packet is held, while at 16 it goes out.
                    // SETTIMEREG keeps its SetRequest, so a later poll flags the packet again.
                    if (N.Minute % 5 == 0 || N.Minute % 5 == 4)
                    {
                        Pkts[(int)PktEnum.SetTime_PRM].Send = false;
                    }
                }

				for(int i=0; i<(int)PktEnum.NumPkts; i++)
				{
					if(Pkts[i].Send)
					{
                        bool InitOutIndex ;
						// Each send gets a new packet with a 255-byte buffer. The first five data
						// bytes start at zero and hold the group index for snapshot requests.
						SBIPacket Pkt = new SBIPacket() ;
						Pkt.Data = new byte[255];
						Pkt.DevT = 0xF4;
						Pkt.MsgT = PktInfos[i].MsgT;
						Pkt.Len = PktInfos[i].Len;
						Pkt.Addr = (byte) Address;
						Pkt.Response = true;
						Pkt.Name = Name;
						Pkt.DeviceType = DeviceTypes.DDIPRM ;
                        Pkt.Data[0] = 0 ;
                        Pkt.Data[1] = 0 ;
                        Pkt.Data[2] = 0 ;
                        Pkt.Data[3] = 0 ;
                        Pkt.Data[4] = 0 ;
                        InitOutIndex = true ;
						switch((PktEnum) i)
						{
						// The snapshot request goes out only when some snapshot or the demand
						// interval is wanted, so InitOutIndex starts false here.
						case PktEnum.ReqSnap_PRM :
                            InitOutIndex = false ;
                            // Poll all 864 snaps in groups of 12.  Make sure at least one
                            // register in the subgroup is wanted before references out register.
                            for(int j = 0; j < MAXSS; j++)
                            {
                                if(Regs[SNAPREG + j*2 + 1].GetRequest ||
                                   Regs[SNAPREG + j*2].GetRequest )
                                {
                        	        // The pending request is sent as soon as a wanted snapshot
                        	        // falls in another group. For example, wanted snapshots 5 and
                        	        // 30 store group 0, then at 30 send group 0 and store group 2,
                        	        // which the send after the switch carries out.
                        	        if (InitOutIndex && Short(Pkt.Data) !=
                                        j / 12)
                                        {
                                        	((SBIProtocol) S).SendPacket(Pkt, LCB, this,
												Pkt, TypeName);
                                    }
                                    SetShort(ref Pkt.Data, (short) (j / 12)) ;
                        	        InitOutIndex = true ;
                                }
                            }

                            // Now do analogs - no additional index
                            if(Regs[DMDINTREG].GetRequest)
                            {
                        	    // With no snapshot wanted, group 0 is requested so the reply still
                        	    // carries the demand interval.
                        	    if (!InitOutIndex)
                                SetShort(ref Pkt.Data, (short) 0) ;
                                InitOutIndex = true ;
                            }
                            break ;
						// Writes the local time as six bytes, the year as years since 1900, which
						// Receive's year decoding reverses. No reply is expected, so the Send and
						// SetRequest flags are cleared here.
						case PktEnum.SetTime_PRM :
                            LastTimeSetTick = N.Ticks ;
                            Pkt.DevT = 0xF4 ;
							Pkt.Data[0] = (byte) (N.Year-1900) ;
							Pkt.Data[1] = (byte) (N.Month) ;
							Pkt.Data[2] = (byte) (N.Day) ;
							Pkt.Data[3] = (byte) (N.Hour) ;
							Pkt.Data[4] = (byte) (N.Minute) ;
							Pkt.Data[5] = (byte) (N.Second) ;
							Pkt.Response = false;
                            Pkts[(int)PktEnum.SetTime_PRM].Send = false ;
							Regs[SETTIMEREG].SetRequest = false ;
							break ;
						default:
							break ;
						}
						
                        // Assumes there's only 1 set at a time for a packet
						for(int j = 0; j < NumRegs; j++)
						{
							if(RegPktInfos[j].SetPkt == i && Regs[j].SetRequest)
							{
								DDI.memcpy(ref Pkt.Data, RegPktInfos[j].SetOffset, Regs[j].OutValue, RegInfos[j].Size);
							}
						}
						// Leaves out a snapshot request with nothing wanted.
						if(InitOutIndex)
							((SBIProtocol) S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
                    }
                }
			}
			catch(Exception E)
			{
				// Any exception ends the whole poll; it is logged only at the DEBUG level.
				LogWriteEntry(LogLevel.DEBUG, "Error in DDIPRM.Poll " + E.Message,
                    System.Diagnostics.EventLogEntryType.Error) ;
			}
		}

        /// <summary>
        /// base.Receive runs first and can set Failed, in which case the reply is ignored.
        /// </summary>
        public override void Receive(
            RawPacket Pkt,
            uint Err,
            object P1,
            object P2,
            Byte[] Frm)
        {
            LogWriteEntry(LogLevel.DETAILED, "DDI4300: Receive called.  Err = " +
                Err + " Pkt.Len = " + Pkt.Len, System.Diagnostics.EventLogEntryType.Information) ;
            base.Receive(Pkt, Err, P1, P2, Frm);
            if (Failed)
                return ;
            // Handle message
            bool G= false ;
            // The loop increments i once more after a match before it stops, so i is stepped back:
            // a match at 1 leaves i at 2 and then 1. A message type with no match marks the reply
            // as failed.
            int i = 0;
            for(; !G && i<(int)PktEnum.NumPkts; i++)
                if (DDIPRM.PktInfos[i].MsgT == Pkt.MsgT)
                    G = true ;
            if (G)
                i-- ; 
            else
            {
                Failed = true ;
                return ;
            }
            switch((PktEnum) i)
            {
                // A reply to a set packet clears the register's SetRequest, so Poll stops sending
                // it.
                case PktEnum.ClearKwHr_PRM :
                    Regs[CLEARKWHRREG].SetRequest = false ;
					break ;
                case PktEnum.ClearPeakKwD_PRM :
                    Regs[CLEARPEAKREG].SetRequest = false ;
					break ;
                case PktEnum.SetKwHrPer_PRM :
                    Regs[KWHRPERREG].SetRequest = false ;
					break ;
				case PktEnum.SetAddr_PRM :
					Regs[ADDRREG].SetRequest = false ;
					break ;
				case PktEnum.SetBaud_PRM :
					Regs[SPEEDREG].SetRequest = false ;
					break ;
                case PktEnum.ReqSnap_PRM :
                    // The demand interval byte rides in every snapshot reply.
                    Regs[DMDINTREG].Valuememcpy(Pkt.Data, RegPktInfos[DMDINTREG].GetOffset, 1) ;
                    Regs[DMDINTREG].ValueSet = true ;
                    Regs[DMDINTREG].GetRequest = false ;
                    Regs[DMDINTREG].DoCallBacks() ;
                    // The group index sits at offset 8. Group 71 ends at snapshot 863 and passes,
                    // while 72 gives 875 > 864 and is dropped.
                    int ss = UShort(Pkt.Data, 8);
                    if (ss * 12 + 11 > MAXSS)   // 72 possible snapshot groups for 864 snapshots
                        return ;
                    // Two-digit years 0 to 69 become 2000 to 2069 and 70 to 99 become 1970 to
                    // 1999; fields that form no valid date fall back to ZeroDate.
                    int year = Pkt.Data[10];
                    if (year < 70) year += 100 ;
                    year += 1900;
                    DateTime DTime;
                    try
                    {
                        DTime = new DateTime(year, Pkt.Data[11], Pkt.Data[12],
                            Pkt.Data[13], Pkt.Data[14], Pkt.Data[15]);
                    }
                    catch
                    {
                        DTime = ZeroDate() ;
                    }
                    Regs[SNAPREG + 2 * ss * 12].ValueSetUInt(DateTimeToUInt(DTime)) ;
                    for(int j = ss * 12; j < ss * 12 + 12; j++)
                    {
                        // The twelve 4-byte values start at offset 16, so the last one in the
                        // group reads bytes 60 to 63.
                        Regs[SNAPREG + 1 + 2 * j].Valuememcpy(Pkt.Data, 16 + 4 * (j - ss * 12), 4) ;
                        Regs[SNAPREG + 1 + 2 * j].ValueSet = true ;
                        Regs[SNAPREG + 1 + 2 * j].GetRequest = false ;
                        // Each time stamp is the reply time minus Data[3] * 60 seconds times the
                        // absolute snapshot index j; with Data[3] = 15 and j = 2 that is 1800
                        // seconds earlier.
                        Regs[SNAPREG + 0 + 2 * j].ValueSetUInt((UInt32) ((long)DateTimeToUInt(DTime) - (long)(Pkt.Data[3]*60ul)*j));
                        Regs[SNAPREG + 0 + 2 * j].ValueSet = true ;
                        Regs[SNAPREG + 0 + 2 * j].GetRequest = false ;
                    }
                    // Callbacks run only after the whole group is stored, from the last snapshot
                    // back to the first, the value before the time stamp.
                    for(int j=ss*12 + 12 - 1; j >= ss * 12; j--)
                    {
                        Regs[SNAPREG + 1 + 2 * j].DoCallBacks();
                        Regs[SNAPREG + 0 + 2 * j].DoCallBacks();
                    }
                    // Returning here skips clearing Pkts[i].Send and the callback loop at the end.
                    return ;
				default:
					for(int j=0; j<NumRegs; j++)
					{
						if(DDIPRM.RegPktInfos[j].GetPkt == i)
						{
							// A GetOffset of -1 clears the request without copying any value.
							if(RegPktInfos[(int) j].GetOffset != -1)
							{
								Regs[j].Valuememcpy(Pkt.Data, RegPktInfos[j].GetOffset, Regs[j].Info.Size);
								Regs[j].ValueSet = true ;
							}
							Regs[j].GetRequest = false ;
						}
					}
					break ;
			}
			switch((PktEnum) i)
			{
                case PktEnum.ReqRT_PRM :
                    // The real-time reply also carries the last sync time at bytes 21 to 26,
                    // decoded with the same year rule, and the device address in byte 0.
                    int year = Pkt.Data[21];
                    if (year < 70) year += 100 ;
                    year += 1900;
                    DateTime DTime;
                    try
                    {
                        DTime = new DateTime(year, Pkt.Data[22], Pkt.Data[23],
                            Pkt.Data[24], Pkt.Data[25], Pkt.Data[26]);
                    }
                    catch
                    {
                        DTime = ZeroDate() ;
                    }
                    Regs[LASTSYNCREG].ValueSetUInt(DateTimeToUInt(DTime)) ;
                    Regs[ADDRREG].Value[0] = Pkt.Data[0] ;
                    Regs[ADDRREG].ValueSet = true ;
                    Regs[ADDRREG].GetRequest = false ;
                    PortConfig P ;
                    P = this.P.PConfig;
                    // The speed register is filled from the port's configured baud rate, not from
                    // the reply.
                    Regs[SPEEDREG].ValueSetShort((short) P.Dcb.BaudRate) ;
                    Regs[SPEEDREG].ValueSet = true ;
                    Regs[SPEEDREG].GetRequest = false ;
					break ;
				default:
					break ;
			}
			Pkts[i].Send = false ;

			// Callbacks run after every register of the packet is stored, so a callback sees the
			// whole reply.
			for(int j=0; j<NumRegs; j++)
			{
				if(DDIPRM.RegPktInfos[j].GetPkt == i)
				{
					Regs[j].DoCallBacks() ;
				}
			}
		}

		/// <summary>
		/// Each lookup-table insert has its own try so that an error, such as a row already
		/// present, is swallowed and does not stop the later inserts.
		/// </summary>
		public static string DBRegAdd()
		{
			try
			{
				SqlConnection cn = GetAEM_DB_Static();
                if (cn == null)
                    return "Error opening database" ;
                int DevTypeID = (int) DeviceTypes.DDIPRM ;
				// Fills RegInfos, which the register rows below are built from.
				InitStaticRegInfo() ;
				cn.Open();
				try
				{
					SqlCommand c = new SqlCommand();
					c.Connection = cn;
					try
					{
						c.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (1, 'SEAbus');";
						c.ExecuteNonQuery();
					} 
					catch{}
					try
					{
						c.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
						c.ExecuteNonQuery();
					} 
					catch{}
					try
					{
						c.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
						c.ExecuteNonQuery();
					} 
					catch{}
					try
					{
						c.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
						c.ExecuteNonQuery();
					} 
					catch{}
					try
					{
						c.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
						c.ExecuteNonQuery();
					} 
					catch{}
					try
					{
						c.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) "
							+ "VALUES (1, 1, 1, 1);";
						c.ExecuteNonQuery();
					} 
					catch{}
					try
					{
						c.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) "
							+ "VALUES (2, 1, 2, 2);";
						c.ExecuteNonQuery();
					} 
					catch{}
					try
					{
						c.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) "
							+ "VALUES (14, 'PRM', 511);";
						c.ExecuteNonQuery();
					} 
					catch{}
					try
					{
						c.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) "
							+ "VALUES (14, 1);";
						c.ExecuteNonQuery();
					} 
					catch{}
					try
					{
						c.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) "
							+ "VALUES (14, 2);";
						c.ExecuteNonQuery();
					} 
					catch{}
					// Deleting first lets a second run replace the device type's rows instead of
					// adding to them.
					c.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = @DevTypeID;";
					c.Parameters.AddWithValue("@DevTypeID", DevTypeID);
					c.ExecuteNonQuery();
					for(int RegID = 0; RegID < 1744; RegID++)
                    {
                        // AddWithValue appends, so the parameters are cleared and @DevTypeID added
                        // again for each row.
                        c.Parameters.Clear();
	                    c.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, "
		                    + "DataTypeID, RegTypeID) VALUES (@DevTypeID, @RegID, @Name, @CategoryID, @DDEName, 8, @RegTypeID);";
                        c.Parameters.AddWithValue("@DevTypeID", DevTypeID);
                        c.Parameters.AddWithValue("@RegID", RegID);
                        // A null Name or DDEName is stored as an empty string, and DataTypeID is
                        // always 8.
                        c.Parameters.AddWithValue("@Name", (object) RegInfos[RegID].Name ?? String.Empty);
                        c.Parameters.AddWithValue("@CategoryID", DevMgr.RegCat2AEMCat((int) RegInfos[RegID].Category));
                        c.Parameters.AddWithValue("@DDEName", (object) RegInfos[RegID].DDEName ?? String.Empty);
                        c.Parameters.AddWithValue("@RegTypeID", (int) RegInfos[RegID].RegType);
                         c.ExecuteNonQuery();
					}
					cn.Close();
					return (1744).ToString() + " registers OK" ;
				}
				catch(Exception E)
				{
					cn.Close();
					return E.Message ;
				}
			}
			catch (Exception E)
			{
				return E.Message ;
			}
		}

		/// <summary>
		/// Reads the rows in RegisterID order and requires row n to describe register n; any rows
		/// after register 1743 are not read.
		/// </summary>
		public static string DBRegCheck()
		{
			try
			{
				SqlConnection cn = GetAEM_DB_Static();
                if (cn == null)
                    return "Error opening database" ;
                int DevTypeID = (int) DeviceTypes.DDIPRM ;
				InitStaticRegInfo() ;
				cn.Open();
				try
				{
					SqlCommand c = new SqlCommand();
					c.Connection = cn;
					c.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID"
						+ " FROM SEA_DTRegisters WHERE DevTypeID = @DevTypeID"
						+ " ORDER BY RegisterID";
					c.Parameters.AddWithValue("@DevTypeID", DevTypeID);
					SqlDataReader R = c.ExecuteReader();
					for(int RegID = 0; RegID < 1744; RegID++)
                    {
						// The first differing field or a short result set ends the check with a
						// message naming that register.
						if (R.Read())
						{
							int DT = R.GetInt32(0);
							int RID = R.GetInt32(1);
							string N = R.GetString(2);
							int C = R.GetInt32(3);
							string DDEName = R.GetString(4);
		                    int DTI = R.GetInt32(5);
		                    int RTy = R.GetInt32(6);
		                    
		                    // DTI is compared with 8, the DataTypeID DBRegAdd always writes.
		                    if( DT == DevTypeID && 
                                    RID == RegID && 
                                    RTy == (int) RegInfos[RegID].RegType &&
				                    N == RegInfos[RegID].Name &&
				                    C == DevMgr.RegCat2AEMCat((int) RegInfos[RegID].Category) &&
				                    DDEName == RegInfos[RegID].DDEName &&
				                    DTI == 8)
				                continue ;
							cn.Close();
							return "Register mismatch at RegID = " + RegID ;
						}
						else
						{
							cn.Close();
							return "Ran out of database registry entries at RegID = " + RegID ;
						}
					}
				}
				catch(Exception E)
				{
					cn.Close();
					return E.Message ;
				}
				cn.Close();
                return (1744).ToString() + " registers OK" ;
			}
			catch (Exception E)
			{
				return E.Message ;
			}
		}
    }
}
