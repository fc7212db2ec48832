/*
 * Defines a device driver that represents one 3VL device as a list of registers and exchanges
 * their values over Modbus. Register metadata is shared by every instance: RegInfos holds names,
 * types and display strings, and MBRegInfos maps each register index to a Modbus address and
 * function codes. The constructor builds the per-device Register objects, optionally applying
 * names, scale and offset from the AEM database. Poll turns pending get and set requests into
 * grouped read packets, grouped function-16 write packets and single writes, all sent with Receive
 * as the callback. Receive copies returned words back into the matching registers and fires their
 * callbacks, while the static DB methods write or verify this device type's register rows.
 */
using System;
using System.Text;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver.SEA.DAL;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// Summary description for DDI3VL
	/// </summary>
    [Serializable]
    public class DDI3VL : DDI
    {
        /// <summary>
        /// Register indices used across this class; NumRegs is not a register but the count of
        /// entries before it, so it sizes every list.
        /// </summary>
        public enum RegEnum { Comm, CommF, NumRegs };

        //----------------------------------------------
        // DDI Static Section
        //
        public static RegInfoList RegInfos = null;

        /// <summary>
        /// Shared Modbus map, indexed like RegInfos; built once by the first instance through
        /// InitMBRegInfo and read by Poll and Receive for every device.
        /// </summary>
        public static MBRegInfoList MBRegInfos = null;

        /// <summary>
        /// Creates the shared metadata for index R only when that slot is still empty, so repeated
        /// calls from several constructors or DB methods keep the first object.
        /// </summary>
        public static void InitStaticReg(string Name, string DDEName, int R, ushort Size, ushort Type, RegCategories Cat)
        {
            if (RegInfos[R] == null)
            {
                RegisterInfo R0 = new RegisterInfo(Name, DDEName, Size, Type, Cat);
                RegInfos[R] = R0;
            }
        }
        /// <summary>
        /// Builds this device's Register for index R around the shared RegisterInfo and records the
        /// index as RegID; Regs must already be allocated.
        /// </summary>
        public void InitReg(int R)
        {
            Register R0 = new Register(RegInfos[R], this);
            Regs[R] = R0;
            R0.RegID = R;
        }

        /// <summary>
        /// Builds the shared RegInfos table once, then (re)writes the two-entry string tables for
        /// both status registers on every call. Errors are written to the Windows Application event
        /// log rather than thrown, so callers continue with whatever slots were filled.
        /// </summary>
        public static void InitStaticRegInfo()
        {
            int NumRegs = (int)RegEnum.NumRegs;

            try
            {
                // Allocation happens only on the first call; later calls reuse the same list and
                // rely on InitStaticReg skipping filled slots.
                if (RegInfos == null) {
                    RegInfos = new RegInfoList(NumRegs);
                }
                // Each status register maps value 1 to "Ok" and 0 to "FAIL", with a 0xff mask
                // applied to both entries.
                InitStaticReg("Communications Status", "Comm", (int)RegEnum.Comm, 1, (ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                RegInfos[(int)RegEnum.Comm].NumStrings = 2;
                RegInfos[(int)RegEnum.Comm].Strings = new string[2];
                RegInfos[(int)RegEnum.Comm].StrValues = new int[2];
                RegInfos[(int)RegEnum.Comm].BitMasks = new ushort[2];
                RegInfos[(int)RegEnum.Comm].Strings[0] = "Ok";
                RegInfos[(int)RegEnum.Comm].StrValues[0] = 1;
                RegInfos[(int)RegEnum.Comm].BitMasks[0] = 0xff;
                RegInfos[(int)RegEnum.Comm].Strings[1] = "FAIL";
                RegInfos[(int)RegEnum.Comm].StrValues[1] = 0;
                RegInfos[(int)RegEnum.Comm].BitMasks[1] = 0xff;

                InitStaticReg("Communications Status Filtered", "CommF", (int)RegEnum.CommF, 1, (ushort)DataTypes.TFilter, RegCategories.REG_BINARY_STAT);
                RegInfos[(int)RegEnum.CommF].NumStrings = 2;
                RegInfos[(int)RegEnum.CommF].Strings = new string[2];
                RegInfos[(int)RegEnum.CommF].StrValues = new int[2];
                RegInfos[(int)RegEnum.CommF].BitMasks = new ushort[2];
                RegInfos[(int)RegEnum.CommF].Strings[0] = "Ok";
                RegInfos[(int)RegEnum.CommF].StrValues[0] = 1;
                RegInfos[(int)RegEnum.CommF].BitMasks[0] = 0xff;
                RegInfos[(int)RegEnum.CommF].Strings[1] = "FAIL";
                RegInfos[(int)RegEnum.CommF].StrValues[1] = 0;
                RegInfos[(int)RegEnum.CommF].BitMasks[1] = 0xff;
            }
            catch (Exception ex) {
                System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog("Application");
                myLog.Source = "Access Energy Manager DDI";
                myLog.WriteEntry("Error in InitStaticRegInfo. " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
                myLog.Dispose();
            }

            // Reports only the first empty slot, because of the break, so one log entry is written
            // however many slots are missing.
            for (int i = 0; i < NumRegs; i++)
            {
                if (RegInfos[i] == null)
                {
                    System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog("Application");
                    myLog.Source = "Access Energy Manager DDI";
                    myLog.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " + i, System.Diagnostics.EventLogEntryType.Error);
                    myLog.Dispose();
                    break;
                }
            }
        }
        //
        // End DDI static section
        //----------------------------------------------
        private void InitRegInfo()
        {
			try
			{
				// Shared metadata must exist before InitReg runs, since each Register is built
				// around RegInfos[i].
				InitStaticRegInfo();

				Registers R = null;
				ClientSecPerms C = null;
			    // Nameable is set on the shared RegisterInfo, so a flag read for one device
			    // applies to every instance of this driver in the process.
			    if(UseAEM_DB)
				{  // NOte that this only applies to AEM database registers
					C = new ClientSecPerms();
					R = new Registers();
					System.Data.SqlClient.SqlDataReader DR0 = R.GetNameableRegisterList(C, DevID);
					try
					{
					while(DR0.Read())
					{
						int i = DR0.GetInt32(0);
						// The first column is used directly as a register index; an index outside
						// RegInfos throws and falls to the catch below.
						RegInfos[i].Nameable = true;
					}
					}
					finally
					{
						DR0.Close();
					}
				}
				// Registers are built after the Nameable pass, so they see the updated shared
				// info.
				for(int i=0; i < NumRegs; i++)
				{
					InitReg(i);
				}

				if(UseAEM_DB)
				{  // NOte that this only applies to AEM database registers
					System.Data.SqlClient.SqlDataReader DR0 = R.GetCustomRegisterList(C, DevID);
					try
					{
					while(DR0.Read())
					{
						// This is really a set custom naming through the database...
						int R0 = DR0.GetInt32(0);
						string R1 = DR0.GetString(1);
						float R2 = DR0.GetFloat(2);
						float R3 = DR0.GetFloat(3);

						// Custom names are applied to a copy of the shared info so that renaming
						// affects only this device's register, not other instances; scale and
						// offset are stored per register.
						RegisterInfo RR = new RegisterInfo(RegInfos[R0]);
						RR.Name = R1;
						Regs[R0].Info = RR;
						Regs[R0].Scale = R2;
						Regs[R0].Offset = R3;
					}
					}
					finally
					{
						DR0.Close();
					}
				}
			}
			catch(Exception ex)
			{
				LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
				// After any failure, every still-empty slot is filled, so later code can index
				// Regs without meeting nulls even when database setup failed partway.
				for(int i=0; i < NumRegs; i++)
				{
					if(Regs[i] == null)
					{
						InitReg(i);
					}
				}
			}
        }
        /// <summary>
        /// Fills the shared Modbus map on first use only; it reads the instance field NumRegs, so
        /// the constructor must set that field before calling here.
        /// </summary>
        private void InitMBRegInfo()
        {
			try
			{
				if(MBRegInfos != null) 
				{
					// Already initialized.  Nothing to do
					return;
				}
				else
				{
					MBRegInfos = new MBRegInfoList(NumRegs);
					// Type -1 makes every "B <= Type" loop run zero times, so these entries never
					// flag an address in Poll and never match one in Receive.
					MBRegInfos[0] = new RegInfoModbus(      0, 0, 0,   -1, 9999);		// Comms always ok on Modbus
					MBRegInfos[1] = new RegInfoModbus(      0, 0, 0,   -1, 9999);		// Comms filtered always ok on Modbus

				}
			}
			catch(Exception ex)
			{
				LogWriteEntry(LogLevel.ALWAYS, "Error in InitMBRegInfo3VL. " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
			}
        }
        /// <summary>
        /// For registers without custom naming, Info is the shared RegisterInfo, so this also
        /// updates the type seen by other instances; customized registers change only their own
        /// copy.
        /// </summary>
        private void InitRegTypes()
        {
			Regs[(int)RegEnum.Comm].Info.RegType = RegTypes.String;
			Regs[(int)RegEnum.CommF].Info.RegType = RegTypes.String;
        }
		private void AEMSetup()
		{
		}
        /// <summary>
        /// Order matters: NumRegs and Regs must exist before InitRegInfo fills them, InitRegTypes
        /// needs each Info in place, and LCB must be set before Poll sends packets.
        /// </summary>
        public DDI3VL(Port Por, int A, string N, 
            int DevID, bool UseDB) : 
			base(Por, A, N, DeviceTypes.DEV_3VL, DevID, UseDB)			// call base constructor
		{
			TypeName = "3VL";

			// All traffic for this device goes through a Modbus protocol object on the given port.
			S = new ModbusProtocol(Por);

			// Taken from the enum, so with Comm and CommF this is 2.
			NumRegs = (int)RegEnum.NumRegs;

			Regs = new RegisterList(NumRegs);

			InitRegInfo();
			InitMBRegInfo();
			InitRegTypes();
			AEMSetup();				// Things specific to handling AEM protocol
			// Receive is the callback handed to every SendPacket call in Poll.
			LCB = new LLICallback(Receive);
		}

        //----------------------------------------------
        // DDI Access Section
        //
        //

        enum DataTypes : ushort
        {
            /// <summary>
            /// Numeric codes stored in RegisterInfo.Type and written as DataTypeID in the database;
            /// these are the values cast back in the formatting and Setd overrides.
            /// </summary>
            Char = 0,
            UChar = 1,
            Short = 2,
            UShort = 3,
            Int = 4,
            UInt = 5,
            String = 6,
            UString = 7,
            TDiscrete = 8,
            TFilter = 9,
            Float = 10,
            Double = 11,
            TBitField = 12,
            TimeType = 13,           // AEM time variables
            Other = 14
        }
        //
        // End DDI Access section
        //----------------------------------------------
        public override void Sprintf(Register R, out string Buf)
        {
			StringBuilder S0 = new StringBuilder();
			DataTypes DT = (DataTypes)R.Info.Type;
			// The data type is read but formatting is left entirely to the base class.
			base.Sprintf(R, out Buf);
        }

        public override void SprintfdValue(Register R, double V, out string Buf)
        {
			StringBuilder S0 = new StringBuilder();
			DataTypes DT = (DataTypes)R.Info.Type;
			base.SprintfdValue(R, V, out Buf);
        }
        public override double dValue(Register R)
        {
			DataTypes DT = (DataTypes)R.Info.Type;
            return(base.dValue(R));
        }
        /// <summary>
        /// Packs V into the first two bytes, high byte first, before handing the buffer to
        /// Register.Set; every data type takes this path.
        /// </summary>
        public override void Setd(Register R, double V)
        {
            byte[] B0 = new byte[8];
			DataTypes DT = (DataTypes)R.Info.Type;

			switch(DT) {
                default:
                    // The fraction is dropped by the ushort cast; for V = 300, B0[0] = 1 and B0[1]
                    // = 44.
                    B0[0] = (byte)((ushort)V / 256);
                    B0[1] = (byte)((ushort)V % 256);
                    R.Set(B0);
                    break;
			}
        }
		/// <summary>
		/// Returns a fresh read request (function 3) whose four data bytes will hold start address
		/// and register count, each high byte first; Poll changes MsgT and Len for writes.
		/// </summary>
		private ModbusPacket GetNewPkt(string Name, bool Resp, byte Address)
		{
            ModbusPacket Pkt = new ModbusPacket();
            Pkt.Data = new byte[260];
            Pkt.Name = Name;
            Pkt.Response = Resp;
            Pkt.Addr = Address;
            Pkt.MsgT = (byte)3;                 // Read Holding Registers
            // Len 4 covers the two address bytes and two count bytes that Poll fills in.
            Pkt.Len = 4;
            Pkt.DeviceType = DeviceTypes.DEV_3VL;
			return Pkt;
		}
		//----------------------------------------------------
		// Custom Naming Registers for public consumption
		//----------------------------------------------------
		public override void SetCustomNaming(ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset)
		{
			// Copying the shared info keeps the rename local to this device; Scale and Offset are
			// narrowed from double to float both in memory and in the database call.
			RegisterInfo NewRegInfo = new RegisterInfo(RegInfos[RegID]);
			NewRegInfo.Name = Name;
			Regs[RegID].Info = NewRegInfo;
			Regs[RegID].Scale = (float)Scale;
			Regs[RegID].Offset = (float)Offset;

			// Without the AEM database the change lasts only as long as this object.
			if(UseAEM_DB)
			{
				Registers R = new Registers();
				R.SetCustomRegister(objClientSecPerms, DevID, RegID, Name, (float)Scale, (float)Offset);
			}
		}
		/// <summary>
		/// Runs three passes in order: grouped reads for registers with GetRequest, grouped
		/// function-16 writes, then single writes using each register's own WriteFn. Any exception
		/// is logged at DEBUG level and the rest of the poll is abandoned.
		/// </summary>
		public override void Poll()
		{
			LogWriteEntry(LogLevel.DEBUG, "Poll ()", System.Diagnostics.EventLogEntryType.Information);
			try
			{
				ModbusPacket Pkt = GetNewPkt(Name, true, (byte)Address);

				int i;
				// Build a flags table showing which bits to request.  Optimizes commands out into long contiguous
				// requests after this table is assembled.
				bool[] R = new bool[0x10000];
				// 0x9c40 is 40000, so the flag table is cleared and scanned from just below the
				// 40001 holding-register base up to the table end.
				for(i=0x9c40; i < 0x10000; i++)
				{
					R[i] = false;
				}

				// The loop bound leaves out the last two register indices; each included register
				// flags Type + 1 consecutive addresses starting at RegNum.
				for(i=0; i < (int)NumRegs - 2; i++)
				{
					if(Regs[i].GetRequest)
					{
						// Type counts extra 16-bit words, so Type 1 flags RegNum and RegNum + 1.
						for(int B = 0; B <= MBRegInfos[i].Type; B++)
						{
							if((long)(MBRegInfos[i].RegNum + B) < 0x10001)
							{
								R[MBRegInfos[i].RegNum + B] = true;
								LogWriteEntry(LogLevel.DEBUG, "Read register: " + Regs[i].Info.Name, System.Diagnostics.EventLogEntryType.Information);
							}
						}
					}
				}
				// Now generate the optimized packets
				long St = -1;
				// St marks the first address of the run being built and LastGood the last flagged
				// address in it; -1 means no run yet.
				long LastGood = -1;
				for(i=0x9c40; i < 0x10000; i++)
				{
					if(R[i])
					{
						// A run is closed and sent when the next flagged address is more than 4
						// past LastGood, or when the run already spans 61 or more addresses. For
						// flags at 40010, 40011 and 40014 the gap is 3, so one read covers 40010
						// to 40014, including the two unflagged addresses.
						if(St == -1)
						{
							// Start a new sequence of bits
							St = i;
						}
						else if((LastGood != -1 && (long)i - LastGood > 4) || (LastGood - St >= 60))
						{ 
							// break here and send what we have already
							Pkt.Data[0] = (byte)((St - 40001L) / 256L);
							Pkt.Data[1] = (byte)((St - 40001L) % 256L);
							// The start is sent as an offset from 40001 and the count as LastGood
							// - St + 1; St 40010 and LastGood 40014 give bytes 0, 9, 0, 5.
							Pkt.Data[2] = (byte)((LastGood - St + 1) / 256);
							Pkt.Data[3] = (byte)((LastGood - St + 1) % 256);
							S.SendPacket(Pkt, LCB, this, Pkt, TypeName);
							// A new packet is needed because the sent one is also passed as the
							// callback context and must not be overwritten.
							Pkt = GetNewPkt(Name, true, (byte)Address);
							St = i;
						}
						LastGood = i;
					}
				}
				// Sends the final run, which the loop never flushes because a send only happens
				// when a later address starts a new run.
				if(St != -1)
				{ 
					// left over packet
					if(LastGood == -1) 
					{
						LastGood = St;
					}
					Pkt.Data[0] = (byte)((St - 40001L) / 256L);
					Pkt.Data[1] = (byte)((St - 40001L) % 256L);
					Pkt.Data[2] = (byte)((LastGood - St + 1) / 256);
					Pkt.Data[3] = (byte)((LastGood - St + 1) % 256);
					S.SendPacket(Pkt, LCB, this, Pkt, TypeName);
					Pkt = GetNewPkt(Name, true, (byte)Address);
				}

				// Optimize multiple writes out into long sequences
				for(i=0x9c40; i < 0x10000; i++)
				{
					// The same table is reused, so it is cleared before write flags are collected.
					R[i] = false;
				}

				for(i=0; i < (int)NumRegs - 2; i++)
				{
					if(Regs[i].SetRequest)
					{
						// Only function-16 registers are grouped; clearing SetRequest here keeps
						// them out of the single-write pass below.
						if(MBRegInfos[i].WriteFn == 16)
						{
							Regs[i].SetRequest = false;
							for(int B = 0; B <= MBRegInfos[i].Type; B++)
							{
								if((long)(MBRegInfos[i].RegNum + B) < 0x10001)
								{
									R[MBRegInfos[i].RegNum + B] = true;
									LogWriteEntry(LogLevel.DEBUG, "Write register: " + Regs[i].Info.Name, System.Diagnostics.EventLogEntryType.Information);
								}
							}
						}
					}
				}
				// Now generate the optimized packets
				Pkt.MsgT = 16;
				// Runs are built as for reads, but a gap of more than 1 splits them, so a write
				// packet covers only contiguous addresses.
				St = -1;
				LastGood = -1;
				for(i=0x9c40; i < 0x10000; i++)
				{
					if(R[i])
					{
						if(St == -1)
						{
							// Start a new sequence of bits
							St = i;
						}
						else if(((LastGood != -1 && (long)i - LastGood > 1) || (LastGood - St >= 60)))
						{ 
							// break here and send what we have already
							Pkt.Data[0] = (byte)((St - 40001L) / 256L);
							Pkt.Data[1] = (byte)((St - 40001L) % 256L);
							Pkt.Data[2] = (byte)((LastGood - St + 1) / 256);
							Pkt.Data[3] = (byte)((LastGood - St + 1) % 256);
							// Byte count follows the four header bytes: 3 registers give Data[4] =
							// 6 and Len = 11.
							Pkt.Data[4] = (byte)((LastGood - St + 1) * 2);
							Pkt.Len = (byte)(5 + Pkt.Data[4]);

							int P = 5;
							// For each address the first function-16 register whose range covers
							// it supplies two bytes of OutValue; setting k to NumRegs ends the
							// search after that match.
							for(int j=(int)St; j <= (int)LastGood; j++)
							{
								for(int k=0; k < (int)NumRegs - 2; k++)
								{
									if(MBRegInfos[k].WriteFn == 16 && 
										MBRegInfos[k].RegNum <= j && 
										(MBRegInfos[k].RegNum + MBRegInfos[k].Type >= j))
									{
										Pkt.Data[P] = Regs[k].OutValue[(j - MBRegInfos[k].RegNum) * 2];
										Pkt.Data[P + 1] = Regs[k].OutValue[(j - MBRegInfos[k].RegNum) * 2 + 1];
										LogWriteEntry(LogLevel.DEBUG, "Write register: " + Regs[k].Info.Name + 
											" Value: 0x" + Pkt.Data[P+1].ToString("X2") + Pkt.Data[P].ToString("X2"), System.Diagnostics.EventLogEntryType.Information);
										P += 2;
										k= (int)NumRegs;
									}
								}
							}
							S.SendPacket(Pkt, LCB, this, Pkt, TypeName);		// Special case of Write holding register(s)
							// The fresh packet is reset to the write layout with an empty byte
							// count before the next run is filled.
							Pkt = GetNewPkt(Name, true, (byte)Address);
							Pkt.MsgT = 16;
							Pkt.Data[4] = (byte)0;
							Pkt.Len = 5;
							St = i;
						}
						LastGood = i;
					}
				}
				// Flushes the last contiguous write run, filled the same way as inside the loop.
				if(St != -1)
				{ 
					// left over packet
					if(LastGood == -1) 
					{
						LastGood = St;
					}
					Pkt.Data[0] = (byte)((St - 40001L) / 256L);
					Pkt.Data[1] = (byte)((St - 40001L) % 256L);
					Pkt.Data[2] = (byte)((LastGood - St + 1) / 256);
					Pkt.Data[3] = (byte)((LastGood - St + 1) % 256);
					Pkt.Data[4] = (byte)((LastGood - St + 1) * 2);
					Pkt.Len = (byte)(5 + Pkt.Data[4]);

					int P = 5;
					for(int j=(int)St; j <= (int)LastGood; j++)
					{
						for(int k=0; k < (int)NumRegs - 2; k++)
						{
							if(MBRegInfos[k].WriteFn == 16 && 
								MBRegInfos[k].RegNum <= j && 
								(MBRegInfos[k].RegNum + MBRegInfos[k].Type >= j))
							{
								Pkt.Data[P] = Regs[k].OutValue[(j - MBRegInfos[k].RegNum) * 2];
								Pkt.Data[P + 1] = Regs[k].OutValue[(j - MBRegInfos[k].RegNum) * 2 + 1];
								LogWriteEntry(LogLevel.DEBUG, "Write register: " + Regs[k].Info.Name + 
									" Value: 0x" + Pkt.Data[P+1].ToString("X2") + Pkt.Data[P].ToString("X2"), System.Diagnostics.EventLogEntryType.Information);
								P += 2;
								k= (int)NumRegs;
							}
						}
					}
					S.SendPacket(Pkt, LCB, this, Pkt, TypeName);		// Special case of Write holding register(s)
					Pkt = GetNewPkt(Name, true, (byte)Address);
				}

				// Handle any single write commands here.
				for(i=0; i < (int)NumRegs - 2; i++)
				{
					// Remaining set requests use each register's WriteFn; function-16 registers
					// were cleared above and do not reach this point.
					if(Regs[i].SetRequest)
					{
						Regs[i].SetRequest = false;
						Pkt.MsgT = MBRegInfos[i].WriteFn;
						// The data layout here is two value bytes, OutValue[1] then OutValue[0],
						// followed by the register number high byte then low byte.
						Pkt.Data[0] = Regs[i].OutValue[1];
						Pkt.Data[1] = Regs[i].OutValue[0];
						Pkt.Data[2] = (byte)(MBRegInfos[i].RegNum / 256);
						Pkt.Data[3] = (byte)(MBRegInfos[i].RegNum % 256);
						Pkt.Len = 4;
						S.SendPacket(Pkt, LCB, this, Pkt, TypeName);
						LogWriteEntry(LogLevel.DEBUG, "Setting command register: " + 
									Regs[i].Info.Name, System.Diagnostics.EventLogEntryType.Information);
						Pkt = GetNewPkt(Name, true, (byte)Address);
					}
				}

			}
			catch(Exception ex)
			{
				// Logged only at DEBUG level, so failures here may be silent at normal log
				// settings.
				LogWriteEntry(LogLevel.DEBUG, "Error in DDI3VL.Poll " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
			}
		}
        /// <summary>
        /// Receives replies to packets sent by Poll; P2 is the request packet Poll passed to
        /// SendPacket, used to recover which addresses the reply covers.
        /// </summary>
        public override void Receive(RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm)
        {
            LogWriteEntry(LogLevel.DEBUG, "DDI3VL: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, System.Diagnostics.EventLogEntryType.Information);

            // The base class handles the reply first and sets Failed; nothing is decoded after a
            // failure.
            base.Receive(Pkt, Err, P1, P2, Frm);

            if (Failed)
            { 
                return;
            }
            ModbusPacket MPkt = (ModbusPacket)P2;

			// Modbus sets the top bit of the function code in an exception reply, so no data is
			// copied.
			if((Pkt.MsgT & 0x80) != 0)
			{   // Got a Modbus exception code
				LogWriteEntry(LogLevel.DEBUG, "DDI3VL: Receive found Modbus exception code.", System.Diagnostics.EventLogEntryType.Error);
				return;
			}

			long St = 0;
			long LastGood = 0;

			switch(Pkt.MsgT)
			{
				case 3:
					// Rebuilds the address range from the request bytes: bytes 0, 9, 0, 5 give St
					// 40010 and LastGood 40014. Function 4 uses the 30001 base instead.
					St = 40001 + MPkt.Data[0] * 256 + MPkt.Data[1];
					LastGood = St + MPkt.Data[2] * 256 + MPkt.Data[3] - 1;
					break;
				case 4:
					St = 30001 + MPkt.Data[0] * 256 + MPkt.Data[1];
					LastGood = St + MPkt.Data[2] * 256 + MPkt.Data[3] - 1;
					break;
			}

			switch(Pkt.MsgT)
			{
				case 3:				// Read Holding Registers response
				case 4:				// Read Input Registers response
					// P steps two bytes per address through the reply data; decoding stops once P
					// passes Pkt.Len.
					int P = 0;
					for(int i=(int)St; i <= (int)LastGood; i++)
					{
						if(P > Pkt.Len) 
						{
							return;
						}
						for(int j=0; j < (int)NumRegs - 2; j++)
						{
							// A register matches when the address lies within RegNum to RegNum +
							// Type, and B is the word offset inside it.
							if(i >= MBRegInfos[j].RegNum)
							{
								int B;
								if((B = i - MBRegInfos[j].RegNum) <= MBRegInfos[j].Type)
								{
									// Found it
									LogWriteEntry(LogLevel.DEBUG, "DDI3VL.Receive reading register " + i + " into " + Regs[j].Info.Name, System.Diagnostics.EventLogEntryType.Information);
									// Multi-word registers fill word B at bytes B*2 and B*2+1,
									// storing the low byte first, and fire callbacks only when the
									// last word (B == Type) has arrived.
									if(MBRegInfos[j].Type != 0)
									{
										if(RegInfos[j].Size >= (B + 1) * 2)
										{
											Regs[j].Value[B * 2] = Pkt.Data[P + 1];
											Regs[j].Value[B * 2 + 1] = Pkt.Data[P];
										}
										else
										{
											LogWriteEntry(LogLevel.ALWAYS, "DDI3VL.Receive: Register size too small.  Register: " + Regs[j].Info.Name, System.Diagnostics.EventLogEntryType.Error);
										}
										if(MBRegInfos[j].Type == B)
										{
											Regs[j].ValueSet = true;
											Regs[j].GetRequest = false;
											Regs[j].DoCallBacks();
										}
									}
									else
									{
										// Single-word registers are stored low byte first and
										// marked set with callbacks at once.
										if(RegInfos[j].Size == 2 && MBRegInfos[j].Type == 0)
										{
											Regs[j].Value[B * 2] = Pkt.Data[P + 1];
											Regs[j].Value[B * 2 + 1] = Pkt.Data[P];
											LogWriteEntry(LogLevel.VERBOSE, "DDI3VL.Receive: Copied " + (ushort)(Regs[j].Value[B * 2] + Regs[j].Value[B * 2 + 1] * 256) + " into register " + Regs[j].Info.Name, System.Diagnostics.EventLogEntryType.Information);
										}
										else if(RegInfos[j].Size == 4 && MBRegInfos[j].Type == 1)
										{
											Regs[j].Value[B * 2] = Pkt.Data[P + 1];
											Regs[j].Value[B * 2 + 1] = Pkt.Data[P];
											if((Regs[j].Value[B * 2 + 1] & 0x80) != 0)
											{
												Regs[j].Value[B * 2 + 2] = 0xff;
												Regs[j].Value[B * 2 + 3] = 0xff;
											}
											else
											{
												Regs[j].Value[B * 2 + 2] = 0x00;
												Regs[j].Value[B * 2 + 3] = 0x00;
											}
										}
										// Setting ValueSet and clearing GetRequest stops the next
										// Poll from requesting the register again until something
										// sets GetRequest.
										Regs[j].ValueSet = true;
										Regs[j].GetRequest = false;
										Regs[j].DoCallBacks();
										LogWriteEntry(LogLevel.DEBUG, "DDI3VL.Receive did callbacks for Modbus Reg #" +  
											i + " value " + (Regs[j].Value[0] + Regs[j].Value[1] * 256) +
											" copied into " + Regs[j].Info.Name, System.Diagnostics.EventLogEntryType.Information);
									}
								}
							}
						}
						P += 2;
					}
					break;
				case 5:				// Force single coil response
				case 6:				// Preset single register response
				case 7:				// Read Exception Status
					break;
				case 8:				// Loopback diagnostic test response
					// Success is logged only when the reply has zero length and its first three
					// data bytes are zero.
					if(Pkt.Len == 0 && Pkt.Data[0] == 0 && Pkt.Data[1] == 0 && Pkt.Data[2] == 0)
					{
						LogWriteEntry(LogLevel.ALWAYS, "DDI3VL.Receive: Modbus loopback test succeeded!", System.Diagnostics.EventLogEntryType.Information);
					}
					break;
				case 16:			// Preset Multiple Holding Registers
					break;
			}
        }
        //---------------------------------------------------------
        // Database Support Static methods.  These should only be 
        // executed once on database engine for each DDI.
        //---------------------------------------------------------

        // Called to add registers to the database
        public static string DBRegAdd()
        {
			try
			{
				// Creates this device type's database rows; it returns a status string instead of
				// throwing, and "N registers OK" on success.
				System.Data.SqlClient.SqlConnection DB0 = DDI.GetAEM_DB_Static();
				if(DB0 == null) return "Error opening database";
				int DevTypeID = (int)DeviceTypes.DEV_3VL;
				InitStaticRegInfo();

				DB0.Open();
				try
				{
					System.Data.SqlClient.SqlCommand Cmd0 = new System.Data.SqlClient.SqlCommand();
					Cmd0.Connection = DB0;
					try
					{
						// These lookup rows may already exist, so each insert's error is swallowed
						// and the next insert still runs.
						Cmd0.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (2, 'Modbus');";
						Cmd0.ExecuteNonQuery();
					}
					catch { } // Eat any error... record must already exist
					try
					{
						Cmd0.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
						Cmd0.ExecuteNonQuery();
					}
					catch { } // Eat any error... record must already exist
					try
					{
						Cmd0.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
						Cmd0.ExecuteNonQuery();
					}
					catch { } // Eat any error... record must already exist
					try
					{
						Cmd0.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
						Cmd0.ExecuteNonQuery();
					}
					catch { } // Eat any error... record must already exist
					try
					{
						Cmd0.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
						Cmd0.ExecuteNonQuery();
					}
					catch { } // Eat any error... record must already exist
					try
					{
						Cmd0.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (3, 2, 1, 1);";
						Cmd0.ExecuteNonQuery();
					}
					catch { } // Eat any error... record must already exist
					try
					{
						Cmd0.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (4, 2, 2, 2);";
						Cmd0.ExecuteNonQuery();
					}
					catch { } // Eat any error... record must already exist
					try
					{
						Cmd0.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (" + (int)DeviceTypes.DEV_3VL + ", '3VL', 1423137482249080000);";
						Cmd0.ExecuteNonQuery();
					}
					catch { } // Eat any error... record must already exist
					try
					{
						Cmd0.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (" + (int)DeviceTypes.DEV_3VL + ", 3);";
						Cmd0.ExecuteNonQuery();
					}
					catch { } // Eat any error... record must already exist
					try
					{
						Cmd0.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (" + (int)DeviceTypes.DEV_3VL + ", 4);";
						Cmd0.ExecuteNonQuery();
					}
					catch { } // Eat any error... record must already exist
					// Existing register rows for this device type are deleted first, so rerunning
					// leaves one row per register.
					Cmd0.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID;
					Cmd0.ExecuteNonQuery();

					for(int i=0; i < (int)RegEnum.NumRegs; i++)
					{
						Cmd0.CommandText          = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (" +
							                         DevTypeID + ", " + i + ", @Name, " +  DevMgr.RegCat2AEMCat((int)RegInfos[i].Category) +
													 ", @DDEName, " + (int)DataTypes.TDiscrete + ", " + (int)RegInfos[i].RegType + ");";
						Cmd0.Parameters.Clear();
						// Parameters are cleared each pass because the same command object is
						// reused; null names are stored as empty strings.
						Cmd0.Parameters.AddWithValue("@Name", RegInfos[i].Name ?? string.Empty);
						Cmd0.Parameters.AddWithValue("@DDEName", RegInfos[i].DDEName ?? string.Empty);
						Cmd0.ExecuteNonQuery();
					}
					DB0.Close();
					return ((int)RegEnum.NumRegs).ToString() + " registers OK";
				}
				catch(Exception ex)
				{
					// Any database error closes the connection and returns the exception message
					// in place of the success text.
					DB0.Close();
					return ex.Message;
				}
			}
			catch(Exception ex)
			{
				return ex.Message;
			}
        }
        // Called to check if registers are ok
        public static string DBRegCheck()
        {
            try
            {
                // Returns "N registers OK" or a message naming the first failing RegID; it never
                // throws.
                System.Data.SqlClient.SqlConnection DB0 = DDI.GetAEM_DB_Static();
                if (DB0 == null)
                {
                    return ("Error opening database");
                }
                int DevTypeID = (int)DeviceTypes.DEV_3VL;
                InitStaticRegInfo();
                DB0.Open();
                try
                {
                    System.Data.SqlClient.SqlCommand Cmd0 = new System.Data.SqlClient.SqlCommand();
                    Cmd0.Connection = DB0;
                    // Rows are ordered by RegisterID, so row i must describe register i; extra
                    // rows beyond NumRegs are not read.
                    Cmd0.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID + " ORDER BY RegisterID";
                    System.Data.SqlClient.SqlDataReader DR = Cmd0.ExecuteReader();

                    for(int i=0; i < (int)RegEnum.NumRegs; i++)
                    {
						if(DR.Read())
						{
							int DT = DR.GetInt32(0);
							int RID = DR.GetInt32(1);
							string Name = DR.GetString(2);
							int CatID = DR.GetInt32(3);
							string DDEName = DR.GetString(4);
							int DTypeID = DR.GetInt32(5);
							int RegType = DR.GetInt32(6);
							// Every column must match the values DBRegAdd writes, including
							// category mapping and the fixed TDiscrete type.
							if( DT == DevTypeID &&
								RID == i &&
								RegType == (int)RegInfos[i].RegType &&
								Name == RegInfos[i].Name &&
								CatID == DevMgr.RegCat2AEMCat((int)RegInfos[i].Category) &&
								DDEName == RegInfos[i].DDEName &&
								DTypeID == (int)DataTypes.TDiscrete)
							{
							}
							else
							{
								DB0.Close();
								return ("Register mismatch at RegID = " + i);
							}
						}
						else
						{
							DB0.Close();
							return ("Ran out of database registry entries at RegID = " + i);
						}
                    }
                }
                catch (Exception ex)
                {
                    DB0.Close();
                    return (ex.Message);
                }
                DB0.Close();
                return ((int)RegEnum.NumRegs).ToString() + " registers OK";
            }
            catch (Exception ex)
            {
                return (ex.Message);
            }
        }
        /// <summary>
        /// Modbus mapping for one register: address, read and write function codes, word count and
        /// a block number.
        /// </summary>
        public class RegInfoModbus
        {
            public ushort RegNum;
            public byte ReadFn;
            public byte WriteFn;
            /// <summary>
            /// Number of words minus one; -1 yields no words, 0 one word, 1 two words.
            /// </summary>
            public int Type;                        // This is what it is after conversion of any -1 or 1 types

            public ushort DataBlock;
            public RegInfoModbus(ushort RN, byte R, byte W, short T, ushort DBN)
            {
                RegNum = RN;
                ReadFn = R;
                WriteFn = W;
                Type = T;
                DataBlock = DBN;
            }
        }
        /// <summary>
        /// Fixed-size array wrapper whose setter checks bounds and reports the index and size in
        /// its exception.
        /// </summary>
        public class MBRegInfoList
        {
            RegInfoModbus[] MBRegInfos;
            public int Length;

            /// <summary>
            /// The getter has no check of its own and relies on the array's bounds.
            /// </summary>
            public DDI3VL.RegInfoModbus this[int index]
            {
                get
                {
                    return MBRegInfos[index];
                }
                set
                {
                    if (index >= 0 && index < Length)
                    {
                        MBRegInfos[index] = (DDI3VL.RegInfoModbus)value;
                    }
                    else
                    {
                        throw new IndexOutOfRangeException("Attempt to add a MBRegisterInfo past the end of the list, at index " + index + " when list size is only " + Length);
                    }
                }
            }

            /// <summary>
            /// The list is sized once here; entries start as null until assigned.
            /// </summary>
            public MBRegInfoList(int Length)
            {
                MBRegInfos = new RegInfoModbus[Length];
                this.Length = Length;
            }
        }
    }
}
