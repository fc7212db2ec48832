/*
 * Drives Modbus traffic for one device: ConfigRead picks a register template from the database,
 * Poll turns pending register requests into request packets, and Receive writes the replies back
 * into the registers. Poll marks requested addresses in bitmaps, merges them into blocks for
 * function 3 and 4 reads and function 16 writes, sends single writes for the rest, and writes the
 * clock to time registers once more than an hour has passed since the last clock write. Regs,
 * RegInfos and MBRegPktInfos are read with the same index, so the i-th entry of each describes one
 * register. Each sent packet is handed over as reply context, and Receive reads the requested
 * start and count back from it to learn which addresses the reply data covers. Mode32 changes both
 * sides: Poll doubles the requested count, and Receive halves it and reads four bytes per address.
 */
using System;
using System.Data;
using System.Drawing;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Messaging;
using System.Runtime.Remoting;
using System.Timers;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver.SEA;

namespace Siemens.Automation.PMC.Driver.SEA
{
	[Serializable]
	public partial class DDIModbus : DDI
	{

		/// <summary>
		/// Pairs a register's start address with its read and write function codes and its width in
		/// addresses.
		/// </summary>
		public class MBRegPktInfo : RegPktInfo
		{
			/// <summary>
			/// Start address of the register. Reads send it as is, while function 16 block writes
			/// and the typed single writes subtract 40001 from it first.
			/// </summary>
			public ushort RegNum;
			/// <summary>
			/// ReadFn 3 or 4 picks which read bitmap Poll marks. WriteFn 16 puts the register into
			/// a block write, and any other value is sent as the message type of a single write.
			/// </summary>
			public byte ReadFn, WriteFn;
			/// <summary>
			/// Count of extra addresses after RegNum, so the register spans Type + 1 addresses. A
			/// value of 0 marks a one-address register, which Receive stores whole instead of word
			/// by word.
			/// </summary>
			public int Type;

			public MBRegPktInfo(ushort RN, byte R, byte W, short T)
			{
				this.RegNum = RN;
				this.ReadFn = R;
				this.WriteFn = W;
				this.Type = T;
			}
		}

		/// <summary>
		/// Caps the span of an input-register read block, which is closed once last - first reaches
		/// 50.
		/// </summary>
		const int SPRINTF_LEN = 50;

		/// <summary>
		/// Register descriptions indexed like Regs. Poll and Receive read their Type and Size.
		/// </summary>
		public RegInfoList RegInfos;

		/// <summary>
		/// Per-register addressing indexed like Regs. Entries are cast to MBRegPktInfo wherever
		/// they are read.
		/// </summary>
		public RegPktInfoList MBRegPktInfos;

		/// <summary>
		/// When set, Poll doubles each requested count, and Receive halves it back and reads four
		/// reply bytes per address.
		/// </summary>
		private bool Mode32;

		public override void Setd(Register R, double V)
		{
			switch (R.Info.Type)
			{
				case 1011:
					break;
				case 1012:
					break;
				case 1013:
					break;
				case 1014:
					break;
				case 1015:
					break;
				case 1016:
					break;
				case 1017:
					break;
				case 1018:
					break;
				case 1019:
					break;
				case 1020:
					break;
				case 1021:
					break;
				case 1022:
					break;
				case 1023:
					break;
				case 1024:
					break;
				case 1025:
					break;
				case 1026:
					break;
				case 1027:
					break;
				case 1028:
					break;
				case 1029:
					break;
			}
			base.Setd(R, V);
		}

		/// <summary>
		/// Loads the register template named by the device's TemplateFn column and falls back to
		/// "file.xml" when the query throws. If GetAEM_DB returns null, the method returns before
		/// ReadTemplate is ever called.
		/// </summary>
		public override void ConfigRead()
		{
			base.ConfigRead();
			string strFileName = "file.xml";
			try
			{
				SqlConnection conn = GetAEM_DB();

				if (conn == null)
				{
					return;
				}

				conn.Open();

				try
				{
					SqlCommand cmd = new SqlCommand();
					cmd.Connection = conn;
					cmd.CommandText = "SELECT TemplateFn FROM SEA_Devices WHERE DeviceID = @DeviceID";
					cmd.Parameters.AddWithValue("@DeviceID", DevID);
					SqlDataReader r = cmd.ExecuteReader();
					// When no row matches, Read returns false and GetString throws, so the catch
					// keeps the default name.
					r.Read();
					try
					{
						strFileName = r.GetString(0);
					}
					catch (Exception efile)
					{
                        _ = efile;
					};
				}
				catch (System.Exception exx)
				{
					exx.ToString();
				}
				conn.Close();
			}
			catch (Exception ex)
			{
				ex.ToString();
			}
			// This call is reached after any exception above, so a failed lookup still loads a
			// template.
			ReadTemplate(strFileName);
		}

		/// <summary>
		/// Builds an empty request with a 260-byte data buffer, message type 3, and Len 4 for the
		/// start address and count in Data[0..3]. Poll takes a fresh packet after every send, which
		/// leaves the sent packet's Data unchanged for Receive to read back.
		/// </summary>
		private ModbusPacket GetNewPkt(String Name, bool Resp, byte Address)
		{
			return(new ModbusPacket(){
		                           	Data = new byte[260],
		                           	Name = Name,
		                           	Response = Resp,
		                           	Addr = Address,
		                           	MsgT = 3,
		                           	Len =4,
		                           	DeviceType = Siemens.Automation.PMC.Comm.DeviceTypes.GENERIC_MODBUS_UNIT
		                           });
		}

		/// <summary>
		/// Renames and rescales one register by giving it a new RegisterInfo built from its
		/// RegInfos entry. Scale and Offset are narrowed to float, and the change is also stored
		/// through DAL.Registers when UseAEM_DB is set.
		/// </summary>
		public override void SetCustomNaming(
            Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms objClientSecPerms,
            int RegID,
			string Name,
			double Scale,
			double Offset)
		{
			RegisterInfo tmpRI = new RegisterInfo(RegInfos[(int)RegID]);
			tmpRI.Name = Name;
			this.Regs[(int)RegID].Info = tmpRI;
			this.Regs[(int)RegID].Scale = (float) Scale;
			this.Regs[(int)RegID].Offset = (float) Offset;

			if (this.UseAEM_DB == true)
			{
				Siemens.Automation.PMC.Driver.SEA.DAL.Registers tmpReg = new DAL.Registers();
                tmpReg.SetCustomRegister(objClientSecPerms, this.DevID, RegID, Name, (float) Scale, (float) Offset);
			}
		}

		/// <summary>
		/// Sends one round of requests in a fixed order: holding-register reads, input-register
		/// reads, function 16 block writes, single writes, then clock writes. An exception in the
		/// clock writes is logged by their own handler, while any earlier exception skips the rest
		/// of the round and is logged by the outer one.
		/// </summary>
		public override void Poll()
		{
			LogWriteEntry(LogLevel.DEBUG, "Poll ()", EventLogEntryType.Information);

			try
			{
				ModbusPacket ModPkt = GetNewPkt(Name, true, (byte) Address);
				// Holds one flag per address. PollRegs covers the full 16-bit range for ReadFn 3,
				// PollDisRegs covers only 0..9999 for ReadFn 4, and addresses past those limits
				// are not marked.
				bool[] PollRegs = new bool[65536];
				bool[] PollDisRegs = new bool[10000];
				bool RegsPending = false;
				//	do the poll
				int i = 0;
				for (; i < (NumRegs - 2); i++)	// last two entries are end of structure 
				{
					if (Regs[i].GetRequest || (Regs[i].ContinGet > 0))
					{
						// A register is read when a one-off GetRequest is pending or ContinGet is
						// positive, and all Type + 1 addresses it spans are marked. For example,
						// RegNum 100 with Type 1 marks 100 and 101.
						if (((MBRegPktInfo) MBRegPktInfos[i]).ReadFn == 3)
						{
							for (int j = 0; j <= ((MBRegPktInfo) MBRegPktInfos[i]).Type; j++)
								if ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum + j) <= 65535)
									PollRegs[((MBRegPktInfo) MBRegPktInfos[i]).RegNum + j] = true;
						}
						else if (((MBRegPktInfo) MBRegPktInfos[i]).ReadFn == 4)
						{
							for (int j = 0; j <= ((MBRegPktInfo) MBRegPktInfos[i]).Type; j++)
							{
								if ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum + j) <= 9999)
									PollDisRegs[((MBRegPktInfo) MBRegPktInfos[i]).RegNum + j] = true;
							}
						}
					}
				}
				int first = -1;
				int last = -1;

				// Merges marked addresses into blocks. The condition reads as (last != -1 && gap >
				// 4) || span >= 60, so gaps of up to three unmarked addresses stay inside a block
				// and are read as well. For example, marks at 100, 104 and 110 give one block
				// 100..104 with count 5, and 110 starts the next block.
				for (i = 0; i <= 65535; i++)
				{
					if (PollRegs[i])
					{
						if (first == -1)
							first = i;
						else
							if (last != -1 && (i - last) > 4 || (last - first) >= 60)
							{
								// Start address and count go out big-endian, so a first address of
								// 300 gives Data[0] = 1 and Data[1] = 44.
								ModPkt.Data[0] = (byte) (first / 256);
								ModPkt.Data[1] = (byte) (first % 256);
								if (Mode32)
								{
									ModPkt.Data[2] = (byte) ((last - first + 1)*2 / 256);	// two bytes per register
									ModPkt.Data[3] = (byte) ((last - first+1)*2 % 256);
								}
								else
								{
									ModPkt.Data[2] = (byte) ((last - first + 1) / 256);
									ModPkt.Data[3] = (byte) ((last - first+1) % 256);
								}
								((ModbusProtocol) S).SendPacket(ModPkt, LCB, this, ModPkt, TypeName);
								ModPkt=GetNewPkt(Name,true,(byte) this.Address);
								first = i;
							}
						last = i;
					}
				}
				// Sends the block still open when the scan ends, so a lone marked address goes out
				// as a one-address block.
				if (first != -1)
				{
					if (last == -1)
						last = first;
					ModPkt.Data[0] = (byte) (first / 256);
					ModPkt.Data[1] = (byte) (first % 256);
					if (Mode32)
					{
						ModPkt.Data[2] = (byte) ((last - first + 1)*2 / 256);	// two bytes per register
						ModPkt.Data[3] = (byte) ((last - first+1)*2 % 256);
					}
					else
					{
						ModPkt.Data[2] = (byte) ((last - first + 1) / 256);
						ModPkt.Data[3] = (byte) ((last - first+1) % 256);
					}
					((ModbusProtocol) S).SendPacket(ModPkt, LCB, this, ModPkt, TypeName);
					ModPkt = GetNewPkt(Name, true, (byte) Address);
				}

				first = -1;
				last = -1;
				// Applies the same merging to input registers, except that the span limit is
				// SPRINTF_LEN and each packet's message type is set to 4 before sending.
				for (i = 0; i <= 9999; i++)
				{
					if (PollDisRegs[i])
					{
						if (first == -1)
							first = i;
						else
							if (last != -1 && (i - last) > 4 || (last - first) >= SPRINTF_LEN)
							{
								ModPkt.Data[0] = (byte) (first / 256);
								ModPkt.Data[1] = (byte) (first % 256);
								if (Mode32)
								{
									ModPkt.Data[2] = (byte) ((last - first + 1)*2 / 256);	// two bytes per register
									ModPkt.Data[3] = (byte) ((last - first+1)*2 % 256);
								}
								else
								{
									ModPkt.Data[2] = (byte) ((last - first + 1) / 256);
									ModPkt.Data[3] = (byte) ((last - first+1) % 256);
								}
								ModPkt.MsgT = 4;
								((ModbusProtocol) S).SendPacket(ModPkt, LCB, this, ModPkt, TypeName);
								ModPkt = GetNewPkt(Name, true, (byte) Address);
								first = i;
							}
						last = i;
					}
				}
				if (first != -1)
				{
					if (last == -1)
						last = first;
					ModPkt.Data[0] = (byte) (first / 256);
					ModPkt.Data[1] = (byte) (first % 256);
					if (Mode32)
					{
						ModPkt.Data[2] = (byte) ((last - first + 1)*2 / 256);	// two bytes per register
						ModPkt.Data[3] = (byte) ((last - first+1)*2 % 256);
					}
					else
					{
						ModPkt.Data[2] = (byte) ((last - first + 1) / 256);
						ModPkt.Data[3] = (byte) ((last - first+1) % 256);
					}
					ModPkt.MsgT = 4;
					((ModbusProtocol) S).SendPacket(ModPkt, LCB, this, ModPkt, TypeName);
					ModPkt = GetNewPkt(Name, true, (byte) Address);
				}

				// For function 16 block writes, only registers with WriteFn 16 are marked here.
				// Their SetRequest is cleared so the single-write loop below skips them, and
				// RegsPending records whether anything was marked.
				bool[] WriteRegs = new bool[65536];

				for (i = 0; i < (NumRegs - 2); i++)	// last two entries are end of structure 
				{
					if (Regs[i].SetRequest && (((MBRegPktInfo) MBRegPktInfos[i]).WriteFn == 16))
					{
						Regs[i].SetRequest = false;
						for (int j = 0; j <= ((MBRegPktInfo) MBRegPktInfos[i]).Type; j++)
						{
							if ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum + j) < 65536)
							{
								WriteRegs[((MBRegPktInfo) MBRegPktInfos[i]).RegNum + j] = true;
								RegsPending = true;
							}
						}
					}
				}

				// The current fresh packet becomes the first write packet, and packets created
				// after each block send are set back to message type 16 inside the loop.
				ModPkt.MsgT = 16;
				first = -1;
				last = -1;
				if (RegsPending)
				{
					// Only addresses from 40000 up are scanned. A block breaks on any gap (i -
					// last > 1), so each write covers a contiguous run, and it also breaks when
					// the span reaches 60.
					for (i = 40000; i < 65536; i++)
					{
						if (WriteRegs[i])
						{
							if (first == -1)
								first = i;
							else
								if (last != -1 && (i - last) > 1 || (last - first) >= 60)
								{
									// The start address is sent as an offset from 40001, so a
									// first address of 40101 gives 100, that is Data[0] = 0 and
									// Data[1] = 100.
									ModPkt.Data[0] = (byte) ((first - 40001) / 256);
									ModPkt.Data[1] = (byte) ((first - 40001) % 256);
									if (Mode32)
									{
										ModPkt.Data[2] = (byte) ((last - first + 1)*2 / 256);	// two bytes per register
										ModPkt.Data[3] = (byte) ((last - first+1)*2 % 256);
									}
									else
									{
										ModPkt.Data[2] = (byte) ((last - first + 1) / 256);
										ModPkt.Data[3] = (byte) ((last - first+1) % 256);
									}
									// Data[4] is the byte count at two bytes per address, and Len
									// covers the 5 header bytes plus the values. For example,
									// 40101..40103 gives Data[4] = 6 and Len = 11.
									ModPkt.Data[4] = (byte) ((last - first+1)*2);
									ModPkt.Len = (byte) (5 + ModPkt.Data[4]);
									int idx = 5;
									// For each address in the block, the first register whose
									// address range covers that address supplies the 2 bytes of
									// OutValue for that word.
									// Setting j to NumRegs stops the search after that match.
									for (int k = first; k <= last; k++)
									{
										for (int j = 0; j < NumRegs - 2; j++)
										{
											if (((MBRegPktInfo) MBRegPktInfos[j]).WriteFn == 16 &&
												k >= ((MBRegPktInfo) MBRegPktInfos[j]).RegNum &&
												k <= ((MBRegPktInfo) MBRegPktInfos[j]).RegNum + ((MBRegPktInfo) MBRegPktInfos[j]).Type)
											{
												Array.Copy(Regs[j].OutValue, (k - ((MBRegPktInfo) MBRegPktInfos[j]).RegNum) * 2, ModPkt.Data, idx, 2);
												j = NumRegs;
												idx += 2;
											}
										}
									}
									((ModbusProtocol) S).SendPacket(ModPkt, LCB, this, ModPkt, TypeName);
									// Creates a fresh write packet for the next block, reset to
									// message type 16 with an empty byte count.
									ModPkt = GetNewPkt(Name, true, (byte) Address);
									ModPkt.MsgT = 16;
									ModPkt.Data[4] = 0;
									ModPkt.Len = 5;
									first = i;
								}
							last = i;
						}
					}
				}
				// first is reset to -1 before the write scan and changes only inside it, so this
				// block runs only when writes were pending.
				if (first != -1)
				{
					if (last == -1)
						last = first;
					ModPkt.Data[0] = (byte) ((first - 40001) / 256);
					ModPkt.Data[1] = (byte) ((first - 40001) % 256);
					if (Mode32)
					{
						ModPkt.Data[2] = (byte) ((last - first + 1)*2 / 256);	// two bytes per register
						ModPkt.Data[3] = (byte) ((last - first+1)*2 % 256);
					}
					else
					{
						ModPkt.Data[2] = (byte) ((last - first + 1) / 256);
						ModPkt.Data[3] = (byte) ((last - first+1) % 256);
					}
					ModPkt.Data[4] = (byte) ((last - first+1)*2);
					ModPkt.Len = (byte) (5 + ModPkt.Data[4]);
					int idx = 5;
					for (int k = first; k <= last; k++)
					{
						for (int j = 0; j < NumRegs - 2; j++)
						{
							if (((MBRegPktInfo) MBRegPktInfos[j]).WriteFn == 16 &&
								k >= ((MBRegPktInfo) MBRegPktInfos[j]).RegNum &&
								k <= ((MBRegPktInfo) MBRegPktInfos[j]).RegNum + ((MBRegPktInfo) MBRegPktInfos[j]).Type)
							{
								Array.Copy(Regs[j].OutValue, (k - ((MBRegPktInfo) MBRegPktInfos[j]).RegNum) * 2, ModPkt.Data, idx, 2);
								j = NumRegs;
								idx += 2;
							}
						}
					}

					((ModbusProtocol) S).SendPacket(ModPkt, LCB, this, ModPkt, TypeName);
					ModPkt = GetNewPkt(Name, true, (byte) Address);
				}

				// Any register still holding SetRequest gets a single write using its own WriteFn.
				// RegNum goes in Data[0..1], and the value is placed in Data[2..3] with the
				// OutValue bytes swapped.
				for (i = 0; i < NumRegs - 2; i++)	// last two entries are end of structure 
				{
					if (Regs[i].SetRequest)
					{
						Regs[i].SetRequest = false;
						ModPkt.MsgT = ((MBRegPktInfo) MBRegPktInfos[i]).WriteFn;
						ModPkt.Data[0] = (byte) (((MBRegPktInfo) MBRegPktInfos[i]).RegNum / 256);
						ModPkt.Data[1] = (byte) (((MBRegPktInfo) MBRegPktInfos[i]).RegNum % 256);
						ModPkt.Data[2] = Regs[i].OutValue[1];
						ModPkt.Data[3] = Regs[i].OutValue[0];
						// Type 5402 replaces the value with FF00 regardless of OutValue.
						if ((int) Regs[i].Info.Type == 5402)
						{
							ModPkt.Data[2] = 0xFF;
							ModPkt.Data[3] = 0x00;
						}
						// Types 4101, 4102 and 4111 also switch the address to an offset from
						// 40001 and send the fixed values 0001, 0000 and FF00 respectively.
						switch (Regs[i].Info.Type)
						{
							case 4101:
								ModPkt.Data[0] = (byte) ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum - 40001) / 256);
								ModPkt.Data[1] = (byte) ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum - 40001) % 256);
								ModPkt.Data[2] = 0;
								ModPkt.Data[3] = 1;
								break;
							case 4102:
								ModPkt.Data[0] = (byte) ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum - 40001) / 256);
								ModPkt.Data[1] = (byte) ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum - 40001) % 256);
								ModPkt.Data[2] = 0;
								ModPkt.Data[3] = 0;
								break;
							case 4111:
								ModPkt.Data[0] = (byte) ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum - 40001) / 256);
								ModPkt.Data[1] = (byte) ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum - 40001) % 256);
								ModPkt.Data[2] = 0xFF;
								ModPkt.Data[3] = 0x00;
								break;
						}
						// Len 4 covers the address and value only, because single writes carry no
						// byte count.
						ModPkt.Len = 4;
						((ModbusProtocol) S).SendPacket(ModPkt, LCB, this, ModPkt, TypeName);
						ModPkt = GetNewPkt(Name, true, (byte) Address);
					}
				}
				try
				{
					// Clock writes run only when more than an hour has passed since
					// LastTimeSetTick, which is compared as DateTime ticks. Every matching
					// register in this pass is written, because the check is made once before the
					// loop.
					DateTime td = DateTime.Now;
					DateTime tst = new DateTime(LastTimeSetTick);
					TimeSpan ts = td - tst;

					if (ts.TotalHours > 1)
					{
						for (i = 0; i < NumRegs - 2; i++)
						{
                            #region time/date settings
                            // Writes hour, minute, second and a zero byte into two registers
                            // (count 2, byte count 4) at RegNum - 40001.
                            if (RegInfos[i].Type == 59999)
							{
								ModPkt.MsgT = 0x10;
								ModPkt.Data[0] = (byte) ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum - 40001) / 256);
								ModPkt.Data[1] = (byte) ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum - 40001) % 256);
								ModPkt.Data[2] = 0;
								ModPkt.Data[3] = 2;
								ModPkt.Data[4] = 4;
								ModPkt.Data[5] = (byte) td.Hour;
								ModPkt.Data[6] = (byte) td.Minute;
								ModPkt.Data[7] = (byte) td.Second;
								ModPkt.Data[8] = (byte) 0;
								ModPkt.Len = 9;
								((ModbusProtocol) S).SendPacket(ModPkt, LCB, this, ModPkt, TypeName);
								ModPkt = GetNewPkt(Name, true, (byte) Address);
								LastTimeSetTick = td.Ticks;
							}
							else if (RegInfos[i].Type == 59998 && i!=3226)
							{
								// Writes month, day and the year split big-endian into two bytes,
								// across two registers at RegNum - 40001.
								ModPkt.MsgT = 0x10;
								ModPkt.Data[0] = (byte) ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum - 40001) / 256);
								ModPkt.Data[1] = (byte) ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum - 40001) % 256);
								ModPkt.Data[2] = 0;
								ModPkt.Data[3] = 2;
								ModPkt.Data[4] = 4;
								ModPkt.Data[5] = (byte) td.Month;
								ModPkt.Data[6] = (byte) td.Day;
								ModPkt.Data[7] = (byte) (td.Year / 256);
								ModPkt.Data[8] = (byte) (td.Year % 256);
								ModPkt.Len = 9;
								((ModbusProtocol) S).SendPacket(ModPkt, LCB, this, ModPkt, TypeName);
								ModPkt = GetNewPkt(Name, true, (byte) Address);
								LastTimeSetTick = td.Ticks;
							}
                            else if (RegInfos[i].Type == 60000)
							{
								// Writes hour, minute, second, zero, month, day and year into four
								// registers at the fixed start address 240. The packet goes to
								// address 0 with Response false, which Modbus uses for a broadcast
								// that gets no reply. Setting i to NumRegs ends the scan, so no
								// later clock register is written in this pass.
								ModPkt.MsgT = 0x10;
								ModPkt.Data[0] = 0;
								ModPkt.Data[1] = 240;
								ModPkt.Data[2] = 0;
								ModPkt.Data[3] = 4;
								ModPkt.Data[4] = 8;
								ModPkt.Data[5] = (byte) td.Hour;
								ModPkt.Data[6] = (byte) td.Minute;
								ModPkt.Data[7] = (byte) td.Second;
								ModPkt.Data[8] = (byte) 0;
								ModPkt.Data[9] = (byte) td.Month;
								ModPkt.Data[10] = (byte) td.Day;
								ModPkt.Data[11] = (byte) (td.Year / 256);
								ModPkt.Data[12] = (byte) (td.Year % 256);
								ModPkt.Len = 13;
								ModPkt.Addr = 0;
								ModPkt.Response = false;
								((ModbusProtocol) S).SendPacket(ModPkt, LCB, this, ModPkt, TypeName);
								ModPkt = GetNewPkt(Name, true, (byte) Address);
								i = NumRegs;
								LastTimeSetTick = td.Ticks;
							}
							else if (RegInfos[i].Type == 60001)
							{
								// Hour, minute and second each fill the low byte of their own
								// register, giving three registers with a 6-byte count.
								ModPkt.MsgT = 0x10;
								ModPkt.Data[0] = (byte) ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum - 40001) / 256);
								ModPkt.Data[1] = (byte) ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum - 40001) % 256);
								ModPkt.Data[2] = 0;
								ModPkt.Data[3] = 3;
								ModPkt.Data[4] = 6;
								ModPkt.Data[5] = (byte) 0;
								ModPkt.Data[6] = (byte) td.Hour;
								ModPkt.Data[7] = (byte) 0;
								ModPkt.Data[8] = (byte) td.Minute;
								ModPkt.Data[9] = (byte) 0;
								ModPkt.Data[10] = (byte) td.Second;
								ModPkt.Len = 11;
								((ModbusProtocol) S).SendPacket(ModPkt, LCB, this, ModPkt, TypeName);
								ModPkt = GetNewPkt(Name, true, (byte) Address);
								LastTimeSetTick = td.Ticks;
							}
							else if (RegInfos[i].Type == 60003)
							{
								// Uses the same layout as the 59999 case: hour, minute, second and
								// a zero byte in two registers.
								ModPkt.MsgT = 0x10;
								ModPkt.Data[0] = (byte) ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum - 40001) / 256);
								ModPkt.Data[1] = (byte) ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum - 40001) % 256);
								ModPkt.Data[2] = 0;
								ModPkt.Data[3] = 2;
								ModPkt.Data[4] = 4;
								ModPkt.Data[5] = (byte) td.Hour;
								ModPkt.Data[6] = (byte) td.Minute;
								ModPkt.Data[7] = (byte) td.Second;
								ModPkt.Data[8] = (byte) 0;
								ModPkt.Len = 9;
								((ModbusProtocol) S).SendPacket(ModPkt, LCB, this, ModPkt, TypeName);
								ModPkt = GetNewPkt(Name, true, (byte) Address);
								LastTimeSetTick = td.Ticks;
							}
							else if (RegInfos[i].Type == 60002)
							{
								// Uses the same layout as the 59998 case: month, day and a
								// two-byte year.
								ModPkt.MsgT = 0x10;
								ModPkt.Data[0] = (byte) ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum - 40001) / 256);
								ModPkt.Data[1] = (byte) ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum - 40001) % 256);
								ModPkt.Data[2] = 0;
								ModPkt.Data[3] = 2;
								ModPkt.Data[4] = 4;
								ModPkt.Data[5] = (byte) td.Month;
								ModPkt.Data[6] = (byte) td.Day;
								ModPkt.Data[7] = (byte) (td.Year / 256);
								ModPkt.Data[8] = (byte) (td.Year % 256);
								ModPkt.Len = 9;
								((ModbusProtocol) S).SendPacket(ModPkt, LCB, this, ModPkt, TypeName);
								ModPkt = GetNewPkt(Name, true, (byte) Address);
								LastTimeSetTick = td.Ticks;
							}
							else if (RegInfos[i].Type == 60004)
							{
								// Writes twelve registers (24 bytes) holding year - 1900, month,
								// day, hour, minute and second. Each value is a big-endian 32-bit
								// number of which only the low bytes are set. Len starts at 5, and
								// the Len++ writes bring it to 29.
								ModPkt.MsgT = 0x10;
								ModPkt.Data[0] = (byte) ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum - 40001) / 256);
								ModPkt.Data[1] = (byte) ((((MBRegPktInfo) MBRegPktInfos[i]).RegNum - 40001) % 256);
								ModPkt.Data[2] = 0;
								ModPkt.Data[3] = 12;
								ModPkt.Data[4] = 24;
								ModPkt.Len = 5;
								ModPkt.Data[ModPkt.Len++] = 0;
								ModPkt.Data[ModPkt.Len++] = 0;
								ModPkt.Data[ModPkt.Len++] = (byte) ((td.Year - 1900) / 256);
								ModPkt.Data[ModPkt.Len++] = (byte) ((td.Year - 1900) % 256);
								ModPkt.Data[ModPkt.Len++] = 0;
								ModPkt.Data[ModPkt.Len++] = 0;
								ModPkt.Data[ModPkt.Len++] = 0;
								ModPkt.Data[ModPkt.Len++] = (byte) td.Month;
								ModPkt.Data[ModPkt.Len++] = 0;
								ModPkt.Data[ModPkt.Len++] = 0;
								ModPkt.Data[ModPkt.Len++] = 0;
								ModPkt.Data[ModPkt.Len++] = (byte) td.Day;
								ModPkt.Data[ModPkt.Len++] = 0;
								ModPkt.Data[ModPkt.Len++] = 0;
								ModPkt.Data[ModPkt.Len++] = 0;
								ModPkt.Data[ModPkt.Len++] = (byte) td.Hour;
								ModPkt.Data[ModPkt.Len++] = 0;
								ModPkt.Data[ModPkt.Len++] = 0;
								ModPkt.Data[ModPkt.Len++] = 0;
								ModPkt.Data[ModPkt.Len++] = (byte) td.Minute;
								ModPkt.Data[ModPkt.Len++] = 0;
								ModPkt.Data[ModPkt.Len++] = 0;
								ModPkt.Data[ModPkt.Len++] = 0;
								ModPkt.Data[ModPkt.Len++] = (byte) td.Second;
								((ModbusProtocol) S).SendPacket(ModPkt, LCB, this, ModPkt, TypeName);
								ModPkt = GetNewPkt(Name, true, (byte) Address);
								LastTimeSetTick = td.Ticks;
							}
                            #endregion
						}
					}
				}
				catch (Exception exd)
				{
					LogWriteEntry(LogLevel.DEBUG, "Error in DDIMod.Poll "+exd.Message, EventLogEntryType.Error);
				}
			}
			catch (Exception ep)
			{
				LogWriteEntry(LogLevel.DEBUG, "Error in DDIMod.Poll "+ep.Message, EventLogEntryType.Error);
			}
		}

		/// <summary>
		/// Handles a reply to a packet sent by Poll. After the base handling, read replies
		/// (functions 3 and 4) are spread over the registers whose address ranges cover them, and a
		/// loopback reply (function 8) is logged. Exceptions anywhere are swallowed.
		/// </summary>
		public override void Receive(RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm)
		{
			try
			{
				LogWriteEntry(LogLevel.DEBUG, "DDIMod: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len.ToString(), EventLogEntryType.Information);
				base.Receive(Pkt, Err, P1, P2, Frm);
				// Failed is checked after base.Receive, which runs first for every reply, and when
				// it is set the reply is ignored.
				if (Failed)
				{
					return;
				}
				// P2 is read as the packet Poll sent, whose Data[0..3] still hold the requested
				// start address and count.
				ModbusPacket MP = (ModbusPacket) P2;
				// A set high bit in the function code marks a Modbus exception reply, which
				// carries no register data.
				if ((Pkt.MsgT & 0x80) != 0)
				{
					LogWriteEntry(LogLevel.DEBUG, "DDIMod: Receive found Modbus exception code " + Pkt.Len.ToString(), EventLogEntryType.Error);
					return;
				}
				int first = 0;
				int last = 0;
				switch (Pkt.MsgT)
				{
					case 03:
						// Rebuilds the requested range, so start 100 with count 3 gives addresses
						// 100..102. In Mode32 the count was doubled when sent, so a count of 6 is
						// halved back to 3.
						first = MP.Data[0] * 256 + MP.Data[1];
						last = first + MP.Data[2] * 256 + MP.Data[3] - 1;
						if (Mode32)
						{
							last = first + (MP.Data[2] * 256 + MP.Data[3])/2 - 1;
						}
						break;
					case 04:
						first = MP.Data[0] * 256 + MP.Data[1];
						last = first + MP.Data[2] * 256 + MP.Data[3] - 1;
						if (Mode32)
						{
							last = first + (MP.Data[2] * 256 + MP.Data[3])/2 - 1;
						}
						break;
				}
				switch (Pkt.MsgT)
				{
					case 03:
					case 04:
						int k = 0;
						// k walks the reply data, 2 bytes per address, or 4 in Mode32. Reading
						// stops once a whole step no longer fits in Pkt.Len.
						for (int j = first; j <= last; j++)
						{
							if (k + (Mode32 ? 4 : 2) > Pkt.Len)
							{
								return;
							}

							for (int i = 0; i < (NumRegs - 2); i++)
							{
								try
								{
									// Every register with the reply's function code whose span
									// RegNum..RegNum + Type covers j gets the value. Unlike the
									// write search, matching continues over all registers.
									if (((MBRegPktInfo) MBRegPktInfos[i]).ReadFn == Pkt.MsgT && j >= ((MBRegPktInfo) MBRegPktInfos[i]).RegNum)
									{
										// first_of_reg is the word offset of j inside the
										// register, and it is 0 for the register's first address.
										int first_of_reg = j - ((MBRegPktInfo) MBRegPktInfos[i]).RegNum;
										if (first_of_reg <= ((MBRegPktInfo) MBRegPktInfos[i]).Type)
										{
											uint regval;
											if (Mode32)
											{
												if (RegInfos[i].Type == 1032)
												{
													// Type 1032 joins the four bytes into one big-endian
													// 32-bit value.
													regval = (uint) ((((uint) Pkt.Data[k])*65536*256+((uint)Pkt.Data[k+1])*65536)+(Pkt.Data[k+2]*256)+Pkt.Data[k+3]);
												}
												else
												{
													// Other types combine two 16-bit words as high *
													// 10000 + low, so words 1 and 2 give 10002.
													regval = (uint) ((((uint) Pkt.Data[k])*256+((uint)Pkt.Data[k+1]))*10000+(Pkt.Data[k+2]*256)+Pkt.Data[k+3]);
												}
											}
											else 
											{
												// Without Mode32, each address is one big-endian
												// 16-bit word.
												regval = (uint) ((((uint) Pkt.Data[k] * 256) ) + Pkt.Data[k + 1]);
											}
											// Multi-address registers store each word at byte
											// offset first_of_reg * 2 if Size leaves room for it.
											// They finish only when the word at offset Type
											// arrives, so a reply that ends early leaves ValueSet
											// and GetRequest unchanged.
											if (((MBRegPktInfo) MBRegPktInfos[i]).Type != 0)
											{
												try
												{
													if (RegInfos[i].Size >= ((first_of_reg + 1)*2))
													{
														Regs[i].ValueSetUShort((int) first_of_reg*2, (ushort) regval);
													}
													else
													{
														LogWriteEntry(LogLevel.DEBUG, "DDIMod.Receive: Register size too small.  " + Regs[i].Info.Name, EventLogEntryType.Error);
													}
				
												}
												catch (Exception)
												{
												}

												if (((MBRegPktInfo) MBRegPktInfos[i]).Type == first_of_reg)
												{
													Regs[i].ValueSet = true;
													Regs[i].GetRequest = false;
													Regs[i].DoCallBacks();
												}
											}
											else
											{
												// One-address registers are stored as a short when
												// Size is 2 or as a uint when Size is 4, and are
												// then always marked set with their callbacks run.
												if (RegInfos[i].Size == 2)
													Regs[i].ValueSetShort((short) regval);
												else if ((RegInfos[i].Size == 4) && (((MBRegPktInfo) MBRegPktInfos[i]).Type==0))
													Regs[i].ValueSetUInt((uint) regval);
												Regs[i].ValueSet = true;
												Regs[i].GetRequest = false;
												Regs[i].DoCallBacks();
											}
										}
									}
								}
								catch (Exception efirst)
								{
                                    _ = efirst;
                                    LogWriteEntry(LogLevel.DEBUG, "DDIMod.Receive: Error updating register. " + efirst.Message, EventLogEntryType.Error);
                                }
							}
							if (Mode32)
							{
								k += 4;
							}
							else
							{
								k += 2;
							}
						}
						break;
					case 08:
						// A loopback reply with Len 0 and three zero data bytes is logged as a
						// success.
						if (Pkt.Len == 00 && Pkt.Data[0] == 0x00 && Pkt.Data[1] == 0x00 && Pkt.Data[2] == 0x00)
						{
							LogWriteEntry(LogLevel.DEBUG, "DDIMod.Receive:  Modbus loopback test succeeded!", EventLogEntryType.Error);
							return;
						}
						else
						{
							break;
						}
				}
			}
			catch (Exception exc)
			{
				exc.ToString();
			}
		}
	}
}
