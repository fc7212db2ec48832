/*
 * Drives polling and reply handling for a Digitrip1150 device over INCOM, and writes or checks
 * that device type's register table in a SQL Server database. Poll works in two passes. First it
 * raises Send flags in Pkts from each register's pending set or get request, using the shared
 * RegPktInfos map. Then it builds and sends each flagged packet, with special sequences for the
 * time-setting, reset, FormB and configuration packets. Receive matches each reply against the
 * CHPktInfo headers to clear Send flags and, where a register's sub-address also matches, copies
 * the reply data into that register and runs its callbacks. DBRegAdd and DBRegCheck are static,
 * take no part in polling, and both call InitStaticRegInfo before reading RegInfos.
 */
#pragma	warning	disable	1591,	0168,	0219 
using	Siemens.Automation.PMC.Comm;
using	System;
using	System.Diagnostics;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDI1150 : DDI	
	{	
		/// <summary>
		/// Size of the scratch buffer built for each due packet; the configuration block uses only
		/// Out[0] through Out[185] and FormB only Out[0] through Out[8].
		/// </summary>
		private	const	int	OUTBUFSIZE = 1000;
		/// <summary>
		/// Number of three-byte data packets in the configuration block: 62 × 3 = 186 bytes, which
		/// is Out[0] through Out[185], ending in the checksum bytes at 183 to 185.
		/// </summary>
		private	const	int	CONFIGMESSAGECOUNT = 62;
	
		/// <summary>
		/// Static, so every instance shares it. It is indexed by register id: SetPkt and GetPkt
		/// pick the entry in Pkts and PktInfos that writes or reads the register, and GetOffset
		/// places the register's bytes in a reply or in the configuration block.
		/// </summary>
		public	static	RegPktInfoList RegPktInfos;

		/// <summary> 
		///Polled routine builds outbound packets.
		/// </summary>
		public override void Poll()
		{
			LogWriteEntry(LogLevel.DEBUG, "Poll ()", EventLogEntryType.Information);

			/***	Flag the packets to be sent	***/
			try 
			{
				int RegID;
				// This pass only raises Send flags and transmits nothing, so several registers
				// that share one packet still cause a single send. A packet index outside
				// 0..NumPkts-1 means the register has no such packet, and it is skipped.
				for (RegID = 0; RegID < NumRegs; RegID++)
				{
					if (Regs[RegID].SetRequest)
					{
						if (RegPktInfos[RegID].SetPkt >= 0 && RegPktInfos[RegID].SetPkt < NumPkts) Pkts[RegPktInfos[RegID].SetPkt].Send = true;
					}
					// A positive ContinGet keeps the read packet flagged on every poll, even after
					// Receive has cleared GetRequest.
					if (Regs[RegID].GetRequest || Regs[RegID].ContinGet > 0)
					{
						if (RegPktInfos[RegID].GetPkt >= 0 && RegPktInfos[RegID].GetPkt < NumPkts) Pkts[RegPktInfos[RegID].GetPkt].Send = true;
					}
				}

				DateTime Time = DateTime.Now;
				// LastTimeSetTick holds DateTime ticks; if it is 0, this gives the first day of
				// year 1, so the time-set packet falls due at once.
				DateTime LastTimeSet = new DateTime( LastTimeSetTick );
				// Time setting is skipped behind a subnet master; otherwise it falls due once an
				// hour has passed since the last completed time-set sequence.
				if (!SubNetworked && LastTimeSet.AddHours(1) < Time) 
				{
					Pkts[28].Send = true;
				}

				/***	Send whatever packets need to be sent	***/
				INCOMPacket OutPkt;
				// Each flagged packet gets a fresh INCOMPacket header filled from its CHPktInfo,
				// which the switch either sends as is or turns into a sequence of packets. Send is
				// cleared here only for packet 30; Receive clears it when a matching reply
				// arrives, so an unanswered packet goes out again on the next poll.
				for (int PktId = 0; PktId < NumPkts; PktId ++)
				{
					if ( Pkts[PktId].Send )
					{
						OutPkt = new INCOMPacket();
						OutPkt.SubNetworked = SubNetworked;
						OutPkt.SubnetMasterAddress = SubnetMasterAddress;
						// Later code indexes SANum and Data directly, so every new INCOMPacket in
						// this method gets both three-byte arrays before use.
						OutPkt.SANum = new byte[3];
						OutPkt.Data = new byte[3];
						OutPkt.DeviceType = DeviceTypes.Digitrip1150;
						// The cast expects every PktInfos entry of this driver to be a CHPktInfo;
						// any exception it raises ends the poll through the catch below.
						OutPkt.CD = ((CHPktInfo)PktInfos[PktId]).CD;
						OutPkt.BCD = 0;
						OutPkt.INST = ((CHPktInfo)PktInfos[PktId]).INST;
						OutPkt.COMM = ((CHPktInfo)PktInfos[PktId]).COMM;
						OutPkt.SCOMM = ((CHPktInfo)PktInfos[PktId]).SCOMM;
						// The byte cast keeps only the low eight bits of Address.
						OutPkt.Addr = (byte)Address;
						OutPkt.Response = true;
						OutPkt.Name = Name;
						OutPkt.ExpBufNum = ((CHPktInfo)PktInfos[PktId]).ExpBufNum;
						OutPkt.SANum[2] = 0;
						OutPkt.SANum[1] = 0;
						OutPkt.SANum[0] = 0;
						// A fresh zeroed buffer per packet, so any byte not written by the FormB
						// or configuration code goes out as 0.
						byte[]	Out = new byte[OUTBUFSIZE];
						// Held as a ushort, so the sums wrap modulo 65536 before the low and high
						// bytes are split out.
						ushort	CheckSum = 0;

						switch (PktId)
						{
							case 28:
								// The sequence goes out only while the clock's seconds are 15 to
								// 31. At 12:00:40 it breaks and the flag stays set, so a later
								// poll retries; at 12:00:20 it sends.
								if (Time.Second < 15 || Time.Second > (30 + 1)) break;
								((INCOMProtocol)S).SendPacket(OutPkt, LCB, this, OutPkt, TypeName) ;
								// Three data packets with BCD set follow the header: 0x02, 0x00
								// and hour; then minute, second and month; then day, year modulo
								// 100 and day of week. Only the last one asks for a response.
								OutPkt = new INCOMPacket();
								OutPkt.SubNetworked = SubNetworked;
								OutPkt.SubnetMasterAddress = SubnetMasterAddress;
								OutPkt.SANum = new byte[3];
								OutPkt.Data = new byte[3];
								OutPkt.DeviceType = DeviceTypes.Digitrip1150;
								OutPkt.CD = 0;
								OutPkt.BCD = 1;
								OutPkt.Data[0] = 0x02;
								OutPkt.Data[1] = 0x00;
								OutPkt.Data[2] = (byte)Time.Hour;
								OutPkt.Response = false;
								OutPkt.Addr = (byte)Address;
								OutPkt.Name = Name;
								((INCOMProtocol)S).SendPacket(OutPkt, LCB, this, OutPkt, TypeName) ;
								OutPkt = new INCOMPacket();
								OutPkt.SubNetworked = SubNetworked;
								OutPkt.SubnetMasterAddress = SubnetMasterAddress;
								OutPkt.SANum = new byte[3];
								OutPkt.Data = new byte[3];
								OutPkt.DeviceType = DeviceTypes.Digitrip1150;
								OutPkt.CD = 0;
								OutPkt.BCD = 1;
								OutPkt.Data[0] = (byte)Time.Minute;
								OutPkt.Data[1] = (byte)Time.Second;
								OutPkt.Data[2] = (byte)Time.Month;
								OutPkt.Response = false;
								OutPkt.Addr = (byte)Address;
								OutPkt.Name = Name;
								((INCOMProtocol)S).SendPacket(OutPkt, LCB, this, OutPkt, TypeName) ;
								OutPkt = new INCOMPacket();
								OutPkt.SubNetworked = SubNetworked;
								OutPkt.SubnetMasterAddress = SubnetMasterAddress;
								OutPkt.SANum = new byte[3];
								OutPkt.Data = new byte[3];
								OutPkt.DeviceType = DeviceTypes.Digitrip1150;
								OutPkt.CD = 0;
								OutPkt.BCD = 1;
								OutPkt.Data[0] = (byte)Time.Day;
								OutPkt.Data[1] = (byte)(Time.Year % 100);
								// DayOfWeek cast to byte gives 0 for Sunday through 6 for
								// Saturday.
								OutPkt.Data[2] = (byte)Time.DayOfWeek;
								OutPkt.Response = true;
								OutPkt.Addr = (byte)Address;
								OutPkt.Name = Name;
								((INCOMProtocol)S).SendPacket(OutPkt, LCB, this, OutPkt, TypeName) ;
								// Recorded only after all four packets have been handed to the
								// protocol, which holds off the hourly trigger until another hour
								// passes.
								LastTimeSetTick = Time.Ticks;
								break;
						
							case 27:	//	Reset Notify
								// Each register in this range with a pending set request gets its
								// own packet: packet 27's header with that register's sub-address
								// bytes in SANum. The flag is cleared before sending, so each
								// request is sent once.
								for (int RegId = 558; RegId <= 576; RegId++)
								{
									if ( Regs[RegId].SetRequest )
									{
										Regs[RegId].SetRequest = false;
										OutPkt.CD = ((CHPktInfo)PktInfos[PktId]).CD;
										OutPkt.BCD = 0;
										OutPkt.INST = ((CHPktInfo)PktInfos[PktId]).INST;
										OutPkt.COMM = ((CHPktInfo)PktInfos[PktId]).COMM;
										OutPkt.SCOMM = ((CHPktInfo)PktInfos[PktId]).SCOMM;
										OutPkt.Addr = (byte)Address;
										OutPkt.Response = true;
										OutPkt.Name = Name;
										OutPkt.ExpBufNum = ((CHPktInfo)PktInfos[PktId]).ExpBufNum;
										OutPkt.SANum[2] = ((CHRegPktInfo)RegPktInfos[RegId]).Byte2;
										OutPkt.SANum[1] = ((CHRegPktInfo)RegPktInfos[RegId]).Byte1;
										OutPkt.SANum[0] = ((CHRegPktInfo)RegPktInfos[RegId]).Byte0;
										((INCOMProtocol)S).SendPacket(OutPkt, LCB, this, OutPkt, TypeName);
										// A new object is built for the next register instead of
										// changing the one just passed to SendPacket.
										OutPkt = new INCOMPacket();
										OutPkt.SubNetworked = SubNetworked;
										OutPkt.SubnetMasterAddress = SubnetMasterAddress;
										OutPkt.SANum = new byte[3];
										OutPkt.Data = new byte[3];
										OutPkt.DeviceType = DeviceTypes.Digitrip1150;
									}
								}
								break;
						
							case 26:	//	FormB
								// The FormB header carries the value of register 314, so until
								// that register is valid it is only polled, and packet 26 waits
								// for a later poll.
								if (!Regs[314].ValueValid())
								{
									Regs[314].Poll();
									break;
								}
								bool AnyRegsRequested = false;
								// The block goes out only if at least one register from 317 to 557
								// is waiting to be read.
								for (int RegId = 317; RegId <= 557; RegId++)
								{
									if (Regs[RegId].GetRequest)
									{
										AnyRegsRequested = true;
									}
								}
								if (!AnyRegsRequested) break;
								// The header overrides the packet's own COMM and SCOMM with 0x0f
								// and 0x0b; the per-register reads below take them from PktInfos
								// again.
								OutPkt.COMM = 0x0f;
								OutPkt.SCOMM = 0x0b;
								((INCOMProtocol)S).SendPacket(OutPkt, LCB, this, OutPkt, TypeName);
								Out[0] = (byte)0x02;
					
								// Register 314's value is split low byte first into Out[1] and
								// Out[2]; for example 4660 gives Out[1] = 52 (0x34) and Out[2] =
								// 18 (0x12).
								int TempInt = (int)dValue(Regs[314]);
								Out[1] = (byte)(TempInt % 256);             	
								Out[2] = (byte)(TempInt / 256);
								Out[3] = 0;  // holds mode
								Out[4] = 0;  // spare
								Out[5] = 0;  // spare
					
								// The value 123 in register 496 acts as a one-shot flag: it is
								// reset to 0 here, and the first two bytes of register 497's
								// pending output replace Out[1] and Out[2].
								if (Regs[496].OutValue[0] == 123)    // DB rquesting mode change
								{
									Out[5] = 0;
									Regs[496].OutValue[0] = 0; 
									Out[1] = Regs[497].OutValue[0];
									Out[2] = Regs[497].OutValue[1];
								}
					
						 
								// Checksum over the six data bytes. Its low byte goes to Out[6]
								// and its high byte to Out[7], and Out[8] is Out[6] with all bits
								// inverted. For Out[0..5] = 2, 52, 18, 0, 0, 0 the sum is 72,
								// giving 72, 0 and 183.
								for (int i = 0; i < 6; i++) CheckSum += Out[i];

								Out[6] = (byte)(CheckSum % 256);
								Out[7] = (byte)(CheckSum / 256);
								Out[8] = (byte)(Out[6] ^ 0xFF);
					
								// The nine bytes go out as three packets of three: j = 1 sends
								// Out[0..2], j = 2 sends Out[3..5] and j = 3 sends Out[6..8].
								for (int j = 1; j <= 3; j++)
								{
									OutPkt = new INCOMPacket();
									OutPkt.SubNetworked = SubNetworked;
									OutPkt.SubnetMasterAddress = SubnetMasterAddress;
									OutPkt.SANum = new byte[3];
									OutPkt.Data = new byte[3];
									OutPkt.DeviceType = DeviceTypes.Digitrip1150;
									OutPkt.CD = 0;
									OutPkt.BCD = 0;
									OutPkt.Data[0] = Out[(j - 1) * 3];
									OutPkt.Data[1] = Out[(j - 1) * 3 + 1];
									OutPkt.Data[2] = Out[(j - 1) * 3 + 2];
									OutPkt.Response = true;
									OutPkt.Addr = (byte)Address;
									OutPkt.Name = Name;
									OutPkt.ExpBufNum = 0;
									OutPkt.SANum[2] = 0;
									OutPkt.SANum[1] = 0;
									OutPkt.SANum[0] = 0;
									((INCOMProtocol)S).SendPacket(OutPkt, LCB, this, OutPkt, TypeName);
								}
					
								// x, y and z start at 0xFF and then hold the INST, COMM and SCOMM
								// of the last requested register handled. A read is sent only when
								// all three differ from them.
								byte x = 0xFF;
								byte y = 0xFF;
								byte z = 0xFF;
								// Each requested register from 317 to 557 gets a read built from
								// packet 26's header and its own sub-address bytes. GetRequest
								// stays set here; Receive clears it.
								for (int RegId = 317; RegId <= 557; RegId++)
								{
									if ( Regs[RegId].GetRequest )
									{
										OutPkt = new INCOMPacket();
										OutPkt.SubNetworked = SubNetworked;
										OutPkt.SubnetMasterAddress = SubnetMasterAddress;
										OutPkt.SANum = new byte[3];
										OutPkt.Data = new byte[3];
										OutPkt.DeviceType = DeviceTypes.Digitrip1150;
										OutPkt.CD = ((CHPktInfo)PktInfos[PktId]).CD;
										OutPkt.BCD = 0;
										OutPkt.INST = ((CHPktInfo)PktInfos[PktId]).INST;
										OutPkt.COMM = ((CHPktInfo)PktInfos[PktId]).COMM;
										OutPkt.SCOMM = ((CHPktInfo)PktInfos[PktId]).SCOMM;
										OutPkt.Addr = (byte)Address;
										OutPkt.Response = true;
										OutPkt.Name = Name;
										OutPkt.ExpBufNum = ((CHPktInfo)PktInfos[PktId]).ExpBufNum;
										OutPkt.SANum[2] = ((CHRegPktInfo)RegPktInfos[RegId]).Byte2;
										OutPkt.SANum[1] = ((CHRegPktInfo)RegPktInfos[RegId]).Byte1;
										OutPkt.SANum[0] = ((CHRegPktInfo)RegPktInfos[RegId]).Byte0;
										if (OutPkt.INST != x && OutPkt.COMM != y && OutPkt.SCOMM != z)
										{
											((INCOMProtocol)S).SendPacket(OutPkt, LCB, this, OutPkt, TypeName);
										}
										x = ((CHPktInfo)PktInfos[PktId]).INST;
										y = ((CHPktInfo)PktInfos[PktId]).COMM;
										z = ((CHPktInfo)PktInfos[PktId]).SCOMM;
									}
								}
								// The sequence closes with one packet that uses packet 27's header
								// and the sub-address of register 567.
								OutPkt = new INCOMPacket();
								OutPkt.SubNetworked = SubNetworked;
								OutPkt.SubnetMasterAddress = SubnetMasterAddress;
								OutPkt.SANum = new byte[3];
								OutPkt.Data = new byte[3];
								OutPkt.DeviceType = DeviceTypes.Digitrip1150;
								OutPkt.CD = ((CHPktInfo)PktInfos[27]).CD;
								OutPkt.BCD = 0;
								OutPkt.INST = ((CHPktInfo)PktInfos[27]).INST;
								OutPkt.COMM = ((CHPktInfo)PktInfos[27]).COMM;
								OutPkt.SCOMM = ((CHPktInfo)PktInfos[27]).SCOMM;
								OutPkt.Addr = (byte)Address;
								OutPkt.Response = true;
								OutPkt.Name = Name;
								OutPkt.ExpBufNum = ((CHPktInfo)PktInfos[27]).ExpBufNum;
								OutPkt.SANum[2] = ((CHRegPktInfo)RegPktInfos[567]).Byte2;
								OutPkt.SANum[1] = ((CHRegPktInfo)RegPktInfos[567]).Byte1;
								OutPkt.SANum[0] = ((CHRegPktInfo)RegPktInfos[567]).Byte0;
								((INCOMProtocol)S).SendPacket(OutPkt, LCB, this, OutPkt, TypeName);
								break;
						
							case 30:	//	Configuration	
								// Configuration is written as one whole block, so every register
								// from 113 to 308 that belongs to packet 30 must either be valid
								// or have a pending set. Any that is neither is queued for reading
								// and the block waits; Send stays true, so this check repeats each
								// poll until those reads come back.
								bool AllConfigValid = true;
								for (int RegId = 113; RegId <= 308; RegId++)
								{
									if (RegPktInfos[RegId].SetPkt == 30 && !Regs[RegId].SetRequest && !Regs[RegId].ValueValid())
									{
										Regs[RegId].GetRequest = true;
										AllConfigValid = false;
									}
								}
								if (!AllConfigValid) break;
								((INCOMProtocol)S).SendPacket(OutPkt, LCB, this, OutPkt, TypeName);
						
								// For packet 30, Send is cleared right after the header goes out
								// instead of waiting for Receive.
								Pkts[30].Send = false;

								for (int k = 0; k < OUTBUFSIZE; k++) Out[k] = 0; 
						
								Out[0] = (byte)0x3d;   // 5 bits in each byte of following null bytes are significant

								// Registers with a pending set contribute their OutValue and have
								// the request cleared; the rest contribute their current Value.
								// Each value is ASCII hex text packed into nibbles, and GetOffset
								// counts nibbles, so the target byte is GetOffset / 2.
								for (int RegId = 113; RegId <= 308; RegId++)
								{
									if ( RegPktInfos[RegId].SetPkt == 30 )
									{
										if ( Regs[RegId].SetRequest )
										{
											Regs[RegId].SetRequest = false;
								    
											// A one-character register fills one nibble. A
											// character above '9' has 0x37 subtracted, so 'A'
											// (0x41) gives 10; otherwise 0x30 is subtracted, so
											// '7' gives 7. An odd GetOffset writes the high nibble
											// and an even one the low nibble, so for GetOffset 7
											// and 'C' the upper half of Out[3] becomes 0xC and its
											// lower half is kept.
											if (Regs[RegId].Info.Size == 1)
											{
												byte val;
												if ((byte)Regs[RegId].OutValue[0] > (byte)0x39 ) // >  '9'
													val = (byte)(Regs[RegId].OutValue[0] - 0x37);
												else 
													val = (byte)(Regs[RegId].OutValue[0] - 0x30);
									
												if (RegPktInfos[RegId].GetOffset % 2 != 0) // odd byte, mask off lower nibble
												{
													Out[RegPktInfos[RegId].GetOffset / 2] &= (byte)0x0f;
													Out[RegPktInfos[RegId].GetOffset / 2] |= (byte)(val << 4);
												}
												else 
												{
													Out[RegPktInfos[RegId].GetOffset / 2] &= (byte)0xf0;
													Out[RegPktInfos[RegId].GetOffset / 2] |= val;
												}
									
									
											}
											else
											{
												// Longer registers take two characters per byte,
												// placed at GetOffset / 2 + i. The first character
												// of each pair becomes the low nibble and the second
												// the high nibble, so "1A" gives 1 + (10 << 4) =
												// 0xA1. With an odd Size, the last character is not
												// used.
												for (int i = 0; i < (Regs[RegId].Info.Size / 2); i++)
												{
										    
													if ((byte)Regs[RegId].OutValue[i * 2] > (byte)0x39) // > '9' 
													{
														if ((byte)Regs[RegId].OutValue[i * 2 + 1] > (byte)0x39)
															Out[RegPktInfos[RegId].GetOffset / 2 + i] =
																(byte)(Regs[RegId].OutValue[i * 2] - 0x37 + ((Regs[RegId].OutValue[i * 2 + 1] - 0x37) << 4));
										        
														else
															Out[RegPktInfos[RegId].GetOffset / 2 + i] =
																(byte)(Regs[RegId].OutValue[i * 2] - 0x37 + ((Regs[RegId].OutValue[i * 2 + 1] - 0x30) << 4));
													}
													else
													{
														if ((byte)Regs[RegId].OutValue[i * 2 + 1] > (byte)0x39)
															Out[RegPktInfos[RegId].GetOffset / 2 + i] =
																(byte)(Regs[RegId].OutValue[i * 2] - 0x30 + ((Regs[RegId].OutValue[i * 2 + 1] - 0x37) << 4));
										        
														else
															Out[RegPktInfos[RegId].GetOffset / 2 + i] =
																(byte)(Regs[RegId].OutValue[i * 2] - 0x30 + ((Regs[RegId].OutValue[i * 2 + 1] - 0x30) << 4));
													}
										    
												}
											}
										}
										else
										{
											// A register that is not yet valid was already queued
											// for reading by the check before the header, which
											// holds the block back, so this break is only a
											// safeguard.
											if (! Regs[RegId].ValueValid())
											{
												Regs[RegId].GetRequest = true;
												break;
											}
									
											// The same nibble packing as above, but taken from the
											// register's current Value instead of its pending
											// OutValue.
											if (Regs[RegId].Info.Size == 1)
											{
												byte val;
												if ((byte)Regs[RegId].Value[0] > (byte)0x39) // > '9'
													val = (byte)(Regs[RegId].Value[0] - 0x37);
												else 
													val = (byte)(Regs[RegId].Value[0] - 0x30);
									
												if (RegPktInfos[RegId].GetOffset % 2 != 0) // odd byte, mask off lower nibble
												{
													Out[RegPktInfos[RegId].GetOffset / 2] &= (byte)0x0f;
													Out[RegPktInfos[RegId].GetOffset / 2] |= (byte)(val << 4);
												}
												else 
												{
													Out[RegPktInfos[RegId].GetOffset / 2] &= (byte)0xf0;
													Out[RegPktInfos[RegId].GetOffset / 2] |= val;
												}
									
									
											}
											else
											{
												for (int i = 0; i < (Regs[RegId].Info.Size / 2); i++)
												{
										    
													if ((byte)Regs[RegId].Value[i * 2] > (byte)0x39) // > '9' 
													{
														if ((byte)Regs[RegId].Value[i * 2 + 1] > (byte)0x39)
															Out[RegPktInfos[RegId].GetOffset / 2 + i] =
																(byte)(Regs[RegId].Value[i * 2] - 0x37 + ((Regs[RegId].Value[i * 2 + 1] - 0x37) << 4));
										        
														else
															Out[RegPktInfos[RegId].GetOffset / 2 + i] =
																(byte)(Regs[RegId].Value[i * 2] - 0x37 + ((Regs[RegId].Value[i * 2 + 1] - 0x30) << 4));
													}
													else
													{
														if ((byte)Regs[RegId].Value[i * 2 + 1] > (byte)0x39)
															Out[RegPktInfos[RegId].GetOffset / 2 + i] =
																(byte)(Regs[RegId].Value[i * 2] - 0x30 + ((Regs[RegId].Value[i * 2 + 1] - 0x37) << 4));
										        
														else
															Out[RegPktInfos[RegId].GetOffset / 2 + i] =
																(byte)(Regs[RegId].Value[i * 2] - 0x30 + ((Regs[RegId].Value[i * 2 + 1] - 0x30) << 4));
										        
													}
										    
												}
											}
									
										}
									}
								}
                
								// These two fixed bytes are written after the registers, so they
								// override anything a register placed at those positions.
								Out[170] = 0x03;
								Out[171] = 30;
                
								CheckSum = 0;
								// The sum covers all 186 bytes, including 183 to 185, which are
								// still 0 unless a register wrote there. It then fills those three
								// bytes the same way as the FormB checksum.
								for (int i = 0; i < 186; i++)
								{
									CheckSum += Out[i];
								}
                
								Out[183] = (byte)(CheckSum % 256);
								Out[184] = (byte)(CheckSum / 256);
								Out[185] = (byte)(Out[183] ^ 0xFF);
                
								// Sixty-two packets of three bytes carry Out[0] through Out[185]
								// in order; unlike the FormB data packets, they carry packet 30's
								// ExpBufNum.
								for (int j = 1; j <= CONFIGMESSAGECOUNT; j++)
								{
									OutPkt = new INCOMPacket();
									OutPkt.SubNetworked = SubNetworked;
									OutPkt.SubnetMasterAddress = SubnetMasterAddress;
									OutPkt.SANum = new byte[3];
									OutPkt.Data = new byte[3];
									OutPkt.DeviceType = DeviceTypes.Digitrip1150;
									OutPkt.CD = 0;
									OutPkt.BCD = 0;
									OutPkt.Data[0] = Out[(j - 1) * 3];
									OutPkt.Data[1] = Out[(j - 1) * 3 + 1];
									OutPkt.Data[2] = Out[(j - 1) * 3 + 2];
									OutPkt.Response = true;
									OutPkt.Addr = (byte)Address;
									OutPkt.Name = Name;
									OutPkt.ExpBufNum = ((CHPktInfo)PktInfos[PktId]).ExpBufNum;
									OutPkt.SANum[2] = 0;
									OutPkt.SANum[1] = 0;
									OutPkt.SANum[0] = 0;
									((INCOMProtocol)S).SendPacket(OutPkt, LCB, this, OutPkt, TypeName);
								}
								break;
							
							// Any other packet goes out as the header alone, built from its
							// CHPktInfo.
							default:
								((INCOMProtocol)S).SendPacket(OutPkt, LCB, this, OutPkt, TypeName);
								break;
						}
					}
				}
			}
			catch(Exception Ex)
			{
				// Any exception ends the rest of this poll; packets not yet reached keep their
				// Send flags and are tried on the next poll.
				this.LogWriteEntry( LogLevel.DEBUG, "Error in DDI1150.Poll " + Ex.Message, EventLogEntryType.Error );
			}
		}

		/// <summary> 
		///Matches a response to the packets and registers it answers.
		/// </summary>
		public override void Receive(RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm)
		{
			LogWriteEntry(LogLevel.VERBOSE, "DDI1150: Receive called.  Err = " + Err.ToString() + " Pkt.Len = " + Pkt.Len.ToString(), EventLogEntryType.Information);
			// The base class runs first and may set Failed, in which case the reply is ignored.
			base.Receive(Pkt, Err, P1, P2, Frm);
			if (Failed) return;

			int Len = Pkt.Len;
			// A length under 6 is taken as 256 more, so 2 becomes 258. Len only bounds the
			// register copy below.
			if (Len < 6) Len += 256;

			// P2 is cast to the INCOMPacket whose header and sub-address the reply is matched
			// against; without it nothing can be matched.
			if (P2 == null) return;
			INCOMPacket InPkt = (INCOMPacket)P2;

			// When the second frame byte is 0x31, nothing is cleared or updated. With 0x32, the
			// packet flags are cleared below but no register data is taken.
			if (Frm[1] == 0x31) return;

			// Every packet whose INST, COMM, SCOMM and ExpBufNum all match has its Send flag
			// cleared, so entries that share one header are cleared together.
			for (int PktId = 0; PktId < NumPkts; PktId++)
			{
				CHPktInfo Info = (CHPktInfo)PktInfos[PktId];
				if (InPkt.INST == Info.INST && InPkt.COMM == Info.COMM && InPkt.SCOMM == Info.SCOMM && InPkt.ExpBufNum == Info.ExpBufNum)
				{
					Pkts[PktId].Send = false;
				}
			}

			if (Frm[1] == 0x32) return;

			// The last two registers are never updated from a reply. A register matches when its
			// read packet's header matches and its three sub-address bytes equal the reply's
			// SANum.
			for (int RegId = 0; RegId < NumRegs - 2; RegId++)
			{
				int GetPkt = RegPktInfos[RegId].GetPkt;
				if (GetPkt < 0 || GetPkt >= NumPkts) continue;
				CHPktInfo Info = (CHPktInfo)PktInfos[GetPkt];
				if (InPkt.INST == Info.INST && InPkt.COMM == Info.COMM && InPkt.SCOMM == Info.SCOMM && InPkt.ExpBufNum == Info.ExpBufNum &&
					InPkt.SANum[2] == ((CHRegPktInfo)RegPktInfos[RegId]).Byte2 &&
					InPkt.SANum[1] == ((CHRegPktInfo)RegPktInfos[RegId]).Byte1 &&
					InPkt.SANum[0] == ((CHRegPktInfo)RegPktInfos[RegId]).Byte0)
				{
					// Data is copied only if the register fits inside the reply length: for
					// GetOffset 10 and Size 4, Len must be at least 14. The request is cleared,
					// ValueSet is raised and callbacks run even when the copy is skipped.
					if (RegPktInfos[RegId].GetOffset + Regs[RegId].Info.Size <= Len)
					{
						Regs[RegId].Valuememcpy(Pkt.Data, (int)RegPktInfos[RegId].GetOffset, (int)Regs[RegId].Info.Size);
					}
					Regs[RegId].GetRequest = false;
					Regs[RegId].ValueSet = true;
					Regs[RegId].DoCallBacks();
				}
			}
		}

		/// <summary> 
		///Uninteresting garbage, required by base class
		/// </summary>
		public override bool WaveInterface()
		{
			return false;
		}

		//  This is to output SQL code to add this DDI to the database,
		//  it has nothng to do with the Poll() or Receive() functions.
		public static string DBRegAdd()
		{
			try
			{
				// The connection comes from a shared static helper; a null result ends the method
				// with an error text before anything is written.
				System.Data.SqlClient.SqlConnection sqlConnection = GetAEM_DB_Static();
				// Got Connection Successfully?			
				if(sqlConnection == null)
				{
					return "Error opening database";
				}
				int DevTypeID = (int)(DeviceTypes.Digitrip1150);
				// Fills RegInfos, which the register loop below reads.
				InitStaticRegInfo();
				sqlConnection.Open();
				try
				{
					// Add protocols
					System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
					sqlCommand.Connection = sqlConnection;

					// Each lookup row is inserted in its own try with an empty catch, so a failing
					// insert, such as for a row already present, is ignored and the next one still
					// runs.
					try 
					{
						sqlCommand.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (3, 'INCOM');";
						sqlCommand.ExecuteNonQuery();
					}
					catch {}

					// Add Connectivity types
					try 
					{
						sqlCommand.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
						sqlCommand.ExecuteNonQuery();
					}
					catch {}
					try
					{
						sqlCommand.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
						sqlCommand.ExecuteNonQuery();
					}
					catch {}

					try
					{
						sqlCommand.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
						sqlCommand.ExecuteNonQuery();
					}
					catch {}
					try
					{
						sqlCommand.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
						sqlCommand.ExecuteNonQuery();
					}
					catch {}
						
					// Add Connection Types
					try
					{
						sqlCommand.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (6, 3, 2, 2);";
						sqlCommand.ExecuteNonQuery();
					}
					catch {}
					try
					{
						sqlCommand.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (5, 3, 1, 1);";
						sqlCommand.ExecuteNonQuery();
					}
					catch {}

					// Add Device Type
					try
					{
						sqlCommand.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (802, 'Digitrip 1150', 18014398509482500);";
						sqlCommand.ExecuteNonQuery();
					}
					catch {}

					// Add Device Connections
					try
					{
						sqlCommand.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (802, 6);";
						sqlCommand.ExecuteNonQuery();
					}
					catch {}
					try
					{
						sqlCommand.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (802, 5);";
						sqlCommand.ExecuteNonQuery();
					}
					catch {}
					
					// Clear the registry
					sqlCommand.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID.ToString() + ";";
					// All register rows of this device type are deleted first, so each run leaves
					// exactly the rows the loop below writes.
					sqlCommand.ExecuteNonQuery();
						
					for (int RegID=0; RegID<582; RegID++)
					{
						// The numeric fields are joined into the SQL text, while Name and DDEName
						// go in as parameters, with null stored as an empty string. DataTypeID is
						// always 8, and the category is mapped through DevMgr.RegCat2AEMCat.
						sqlCommand.CommandText ="INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (" +
							DevTypeID.ToString() + ", " + RegID.ToString() + ", @Name, " +
							DevMgr.RegCat2AEMCat((int)RegInfos[RegID].Category).ToString() + ", @DDEName, 8, " + ((int)RegInfos[RegID].RegType).ToString() + ");";
						sqlCommand.Parameters.Clear();
						sqlCommand.Parameters.AddWithValue("@Name", RegInfos[RegID].Name ?? "");
						sqlCommand.Parameters.AddWithValue("@DDEName", RegInfos[RegID].DDEName ?? "");
						sqlCommand.ExecuteNonQuery();
					}
					
					// Success is reported only after all 582 inserts; a failure once the
					// connection is open closes it and returns the exception message.
					sqlConnection.Close();
					return 582.ToString() + " registers OK";
  				}
				catch (Exception e)
				{
					sqlConnection.Close();
					return e.Message;
				}
			}
			catch (Exception e)
			{   
				return e.Message;
			}
		}
		
		//  This function is only required for the "proof" function in EDIT
		public static string DBRegCheck()
		{
			try
			{
				System.Data.SqlClient.SqlConnection sqlConnection = GetAEM_DB_Static();
				if (sqlConnection == null) return "Error opening database";
				int DevTypeID = (int)(DeviceTypes.Digitrip1150);
				InitStaticRegInfo();
				sqlConnection.Open();
				try
				{
					System.Data.SqlClient.SqlCommand SqlCommand = new System.Data.SqlClient.SqlCommand();
					SqlCommand.Connection = sqlConnection;
					
					// Rows are read in RegisterID order and compared one by one with RegInfos, so
					// the first differing or missing id is the one reported. Rows past id 581 are
					// never read.
					SqlCommand.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = " + 
						DevTypeID.ToString() + " ORDER BY RegisterID";
					System.Data.SqlClient.SqlDataReader SqlDataReader = SqlCommand.ExecuteReader(); 

					for (int RegID = 0; RegID < 582; RegID++)
					{
						if (SqlDataReader.Read())
						{
							// GetInt32 or GetString on a NULL column throws, and the catch below
							// returns that exception's message.
							int      SQLDevTypeID = SqlDataReader.GetInt32(0);
							int      SQLRegID = SqlDataReader.GetInt32(1);
							string   SQLName = SqlDataReader.GetString(2);
							int      SQLCat = SqlDataReader.GetInt32(3);
							string   SQLDDEName = SqlDataReader.GetString(4);
							int      SQLDataTypeID = SqlDataReader.GetInt32(5);
							int      SQLRegType = SqlDataReader.GetInt32(6);

							// Every field must equal what DBRegAdd writes, including DataTypeID 8
							// and the mapped category.
							if (SQLDevTypeID != DevTypeID || SQLRegID != RegID || SQLRegType != (int)RegInfos[RegID].RegType || 
								SQLName != RegInfos[RegID].Name || 
								SQLCat != DevMgr.RegCat2AEMCat((int)RegInfos[RegID].Category) || 
								SQLDDEName != RegInfos[RegID].DDEName || SQLDataTypeID != 8)
							{	
								sqlConnection.Close();
								return "Register mismatch at RegID = " + RegID.ToString();
							}
						}
						else
						{
							sqlConnection.Close();
							return "Ran out of database registry entries at RegID = " + RegID.ToString();
						}
					}
				}
				catch (Exception e) 
				{
					sqlConnection.Close();
					return e.Message;
				}
				sqlConnection.Close();

				// Reached only when all 582 expected rows were found and matched.
				return 582.ToString() + " registers OK";
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		/// <summary>
		/// A per-register map entry that adds three sub-address bytes: Poll copies them into SANum,
		/// and Receive compares them with a reply's SANum.
		/// </summary>
		public class CHRegPktInfo : RegPktInfo
		{	
			public byte Byte2;
			public byte Byte1;
			public byte Byte0;

			/// <summary>
			/// The sub-address bytes default to 0.
			/// </summary>
			public CHRegPktInfo(short SP, short SO, short GP, short GO)
			{
				SetPkt = SP;
				SetOffset = SO;
				GetPkt = GP;
				GetOffset = GO;
				Byte2 = 0;
				Byte1 = 0;
				Byte0 = 0;
			}
			public CHRegPktInfo(short SP, short SO, short GP, short GO, byte B2, byte B1, byte B0)
			{
				SetPkt = SP;
				SetOffset = SO;
				GetPkt = GP;
				GetOffset = GO;
				Byte2 = B2;
				Byte1 = B1;
				Byte0 = B0;
			}
		}

		/// <summary>
		/// Header fields of one INCOM packet. Poll uses them to build outbound headers, and Receive
		/// uses them to recognise replies, where INST, COMM, SCOMM and ExpBufNum must all match.
		/// </summary>
		public class CHPktInfo : PktInfo
		{	
			public byte CD;
			public byte INST;
			public byte COMM;
			public byte SCOMM;
			public uint ExpBufNum;
		
			/// <summary>
			/// ExpBufNum defaults to 0 here.
			/// </summary>
			public CHPktInfo(byte CD, byte INST, byte COMM, byte SCOMM)
			{
				this.CD = CD;
				this.INST = INST;
				this.COMM = COMM;
				this.SCOMM = SCOMM;
				this.ExpBufNum = 0;
			}

			public CHPktInfo(byte CD, byte INST, byte COMM, byte SCOMM, uint ExpBufNum)
			{
				this.CD = CD;
				this.INST = INST;
				this.COMM = COMM;
				this.SCOMM = SCOMM;
				this.ExpBufNum = ExpBufNum;
			}
		}
	}
}
#pragma	warning	restore	219,	0168,	1591
