/*
 * Drives request/response traffic for one device over INCOMProtocol. Poll turns pending register
 * set and get requests, plus an hourly clock check, into Send flags on Pkts. It then builds and
 * sends an INCOMPacket for each flagged packet, with multi-frame sequences for indexes 42, 40, 39
 * and 45. Receive clears Send on packets matching a reply and copies reply bytes into every
 * register whose get packet and SANum bytes match, then fires callbacks. The Wave overrides report
 * ten buffers of 256 samples over nine phase names; register 604 carries the waveform type that
 * case 39 reads.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDIAnal : DDI

	{
		/// <summary>
		/// Static, so all DDIAnal instances share one table; per register it gives SetPkt/GetPkt
		/// indexes into Pkts, the reply byte offset GetOffset and, through CHRegPktInfo, three
		/// bytes compared against SANum.
		/// </summary>
		public static RegPktInfoList RegPktInfos;

		public override void Poll ()

		{
			LogWriteEntry (DDI.LogLevel.DEBUG, "Poll ()", EventLogEntryType.Information);
			try {
				// A SetPkt or GetPkt outside 0..NumPkts-1 means the register has no packet of that
				// kind and is skipped.
				for (int i=0; i< NumRegs; i++) {
					if (Regs [i].SetRequest) {
						if (RegPktInfos [i].SetPkt >= 0 && RegPktInfos [i].SetPkt < NumPkts) {
							Pkts [RegPktInfos [i].SetPkt].Send = true;
						}
					}
					// A positive ContinGet keeps the get packet flagged on every poll even after
					// Receive clears GetRequest.
					if (Regs [i].GetRequest || Regs [i].ContinGet > 0) {
						if (RegPktInfos [i].GetPkt >= 0 && RegPktInfos [i].GetPkt < NumPkts) {
							Pkts [RegPktInfos [i].GetPkt].Send = true;
						}
					}
				}
				DateTime dt=DateTime.Now;
				// LastTimeSetTick holds DateTime ticks; at zero it is year 1, so the first poll
				// always flags the time sync. A sync recorded at 10:00:00 flags again only after
				// 11:00:00.
				DateTime dt1=new DateTime(LastTimeSetTick);
				if (dt1.AddHours (1) < dt) {
					Pkts [42].Send = true;
				}
				// Send is not cleared here (except in case 45), so a flagged packet is resent on
				// each poll until Receive clears it.
				for (int PktIndex=0; PktIndex<NumPkts; PktIndex++) {
					if (Pkts [PktIndex].Send == true) {
						INCOMPacket Pkt = new INCOMPacket ();
						Pkt.SubnetMasterAddress = SubnetMasterAddress;
						Pkt.SubNetworked = SubNetworked;
						Pkt.SANum = new byte[3];
						Pkt.Data = new byte[3];
						Pkt.DeviceType = DeviceTypes.MCM2MasterPoll;
						Pkt.CD = ((CHPktInfo)PktInfos [PktIndex]).CD;
						Pkt.BCD = 0;
						Pkt.INST = ((CHPktInfo)PktInfos [PktIndex]).INST;
						Pkt.COMM = ((CHPktInfo)PktInfos [PktIndex]).COMM;
						Pkt.SCOMM = ((CHPktInfo)PktInfos [PktIndex]).SCOMM;
						Pkt.Addr = (byte)Address;
						Pkt.Response = true;
						Pkt.Name = Name;
						Pkt.ExpBufNum = ((CHPktInfo)PktInfos [PktIndex]).ExpBufNum;
						Pkt.SANum [2] = 0;
						Pkt.SANum [1] = 0;
						Pkt.SANum [0] = 0;
						// Scratch buffer for the multi-frame payloads built in cases 39 and 45; it
						// starts zeroed on every packet.
						Byte[] LocBuf = new Byte[300];
						UInt16 Chksum = 0;
						switch (PktIndex) {
						// Runs only between seconds 15 and 31; outside that window Send and
						// LastTimeSetTick are left unchanged, so the sync retries on a later poll.
						// When it runs, it sends the configured packet, then three BCD=1 frames of
						// clock fields in the section order given by the inline comments.
						case 42:
							// Time Sync
							if (dt.Second < 15 || dt.Second > 31)
								break;
							((INCOMProtocol)S).SendPacket (Pkt, LCB, this, Pkt, TypeName);
							Pkt = new INCOMPacket ();
							Pkt.SubnetMasterAddress = SubnetMasterAddress;
							Pkt.SubNetworked = SubNetworked;
							Pkt.SANum = new byte[3];
							Pkt.Data = new byte[3];
							Pkt.DeviceType = DeviceTypes.MCM2MasterPoll;
							Pkt.CD = 0;
							Pkt.BCD = 1;
							Pkt.Data [0] = 2; /* sec 0x02 */
							Pkt.Data [1] = 0; /* sec 0x01 */
							Pkt.Data [2] = (byte)dt.Hour; /* sec 0x00 */
							Pkt.Response = false;
							Pkt.Addr = (byte)Address;
							Pkt.Name = Name;
							((INCOMProtocol)S).SendPacket (Pkt, LCB, this, Pkt, TypeName);
							Pkt = new INCOMPacket ();
							Pkt.SubnetMasterAddress = SubnetMasterAddress;
							Pkt.SubNetworked = SubNetworked;
							Pkt.SANum = new byte[3];
							Pkt.Data = new byte[3];
							Pkt.DeviceType = DeviceTypes.MCM2MasterPoll;
							Pkt.CD = 0;
							Pkt.BCD = 1;
							Pkt.Data [0] = (byte)dt.Minute; /* sec 0x05 */
							Pkt.Data [1] = (byte)dt.Second; /* sec 0x04 */
							Pkt.Data [2] = (byte)dt.Month; /* sec 0x03 */
							Pkt.Response = false;
							Pkt.Addr = (byte)Address;
							Pkt.Name = Name;
							((INCOMProtocol)S).SendPacket (Pkt, LCB, this, Pkt, TypeName);
							Pkt = new INCOMPacket ();
							Pkt.SubnetMasterAddress = SubnetMasterAddress;
							Pkt.SubNetworked = SubNetworked;
							Pkt.SANum = new byte[3];
							Pkt.Data = new byte[3];
							Pkt.DeviceType = DeviceTypes.MCM2MasterPoll;
							Pkt.CD = 0;
							Pkt.BCD = 1;
							Pkt.Data [0] = (byte)dt.Day; /* sec 0x08 */
							Pkt.Data [1] = (byte)(dt.Year % 100); /* sec 0x07 */
							Pkt.Data [2] = (byte)dt.DayOfWeek; /* sec 0x06 */
							Pkt.Response = true;
							Pkt.Addr = (byte)Address;
							Pkt.Name = Name;
							((INCOMProtocol)S).SendPacket (Pkt, LCB, this, Pkt, TypeName);
							// Recording the time here restarts the one-hour wait checked near the
							// top of Poll.
							LastTimeSetTick = dt.Ticks;
							break;
						// Sends one packet per register 675..742 that has SetRequest, with SANum
						// taken from that register. It clears SetRequest first, so each request
						// goes out once. Packet fields are refilled on every iteration because a
						// fresh packet is created after each send.
						case 40:
							for (int i = 675; i <= 742; i++) {
								if (Regs [i].SetRequest) {
									Regs [i].SetRequest = false;
									Pkt.CD = ((CHPktInfo)PktInfos [PktIndex]).CD;
									Pkt.BCD = 0;
									Pkt.INST = ((CHPktInfo)PktInfos [PktIndex]).INST;
									Pkt.COMM = ((CHPktInfo)PktInfos [PktIndex]).COMM;
									Pkt.SCOMM = ((CHPktInfo)PktInfos [PktIndex]).SCOMM;
									Pkt.Addr = (byte)Address;
									Pkt.Response = true;
									Pkt.Name = Name;
									Pkt.ExpBufNum = ((CHPktInfo)PktInfos [PktIndex]).ExpBufNum;
									Pkt.SANum [2] = ((CHRegPktInfo)RegPktInfos [i]).Byte2;
									Pkt.SANum [1] = ((CHRegPktInfo)RegPktInfos [i]).Byte1;
									Pkt.SANum [0] = ((CHRegPktInfo)RegPktInfos [i]).Byte0;
									((INCOMProtocol)S).SendPacket (Pkt, LCB, this, Pkt, TypeName);
									Pkt = new INCOMPacket ();
									Pkt.SubnetMasterAddress = SubnetMasterAddress;
									Pkt.SubNetworked = SubNetworked;
									Pkt.SANum = new byte[3];
									Pkt.Data = new byte[3];
									Pkt.DeviceType = DeviceTypes.MCM2MasterPoll;
								}
							}
							break;
						// Acts only if register 604 holds 1..10 and some register 552..674 has
						// GetRequest. The type selects pointer register 468+(Type-1)*4 (type 3
						// gives 476), which must hold a valid value.
						case 39:
							// Waveform Request
							bool RegRequested = false;
							if (Regs [604].OutValue [0] >= 1 && Regs [604].OutValue [0] <= 10) {
								for (int i = 552; i <= 674; i++) {
									if (Regs [i].GetRequest) {
										RegRequested = true;
									}
								}
							}
							if (!RegRequested)
								break;
							int Type = Regs [604].OutValue [0];
							if (!Regs [468 + (Type - 1) * 4].ValueValid ())
								break;
							// Overrides the configured command on the first packet, which opens
							// the nine-byte pointer transfer that follows.
							Pkt.COMM = 0xF;
							Pkt.SCOMM = 11;
							((INCOMProtocol)S).SendPacket (Pkt, LCB, this, Pkt, TypeName);
							LocBuf [0] = 2;
							// The pointer is split low byte first. For ptr 1000, bytes 1 and 2 are
							// 232 and 3; the 16-bit sum 2+232+3=237 gives bytes 6 and 7 of 237 and
							// 0, and byte 8 is 237^0xFF=18.
							int ptr = (int)dValue (Regs [468 + (Type - 1) * 4]);
							LocBuf [1] = (byte)(ptr % 256);
							LocBuf [2] = (byte)(ptr / 256);
							LocBuf [3] = 0;
							LocBuf [4] = 0;
							LocBuf [5] = 0;
							Chksum = 0;
							for (int i = 0; i < 6; i++) {
								Chksum += LocBuf [i];
							}
							LocBuf [6] = (byte)(Chksum % 256);
							LocBuf [7] = (byte)(Chksum / 256);
							LocBuf [8] = (byte)(LocBuf [6] ^ 0xFF);

							// Sends the nine bytes 0..8 as three 3-byte frames.
							for (int i = 1; i <= 3; i++) {
								Pkt = new INCOMPacket ();
								Pkt.SubnetMasterAddress = SubnetMasterAddress;
								Pkt.SubNetworked = SubNetworked;
								Pkt.SANum = new byte[3];
								Pkt.Data = new byte[3];
								Pkt.DeviceType = DeviceTypes.MCM2MasterPoll;
								Pkt.CD = 0;
								Pkt.BCD = 0;
								Pkt.Data [0] = LocBuf [(i - 1) * 3];
								Pkt.Data [1] = LocBuf [(i - 1) * 3 + 1];
								Pkt.Data [2] = LocBuf [(i - 1) * 3 + 2];
								Pkt.Response = true;
								Pkt.Addr = (byte)Address;
								Pkt.Name = Name;
								Pkt.ExpBufNum = 0;
								Pkt.SANum [2] = 0;
								Pkt.SANum [1] = 0;
								Pkt.SANum [0] = 0;
								((INCOMProtocol)S).SendPacket (Pkt, LCB, this, Pkt, TypeName);
							}
							// Only registers 575..674 are read back here, each with its own SANum
							// bytes.
							for (int i = 575; i <= 674; i++) {
								if (Regs [i].GetRequest) {
									Pkt = new INCOMPacket ();
									Pkt.SubnetMasterAddress = SubnetMasterAddress;
									Pkt.SubNetworked = SubNetworked;
									Pkt.SANum = new byte[3];
									Pkt.Data = new byte[3];
									Pkt.DeviceType = DeviceTypes.MCM2MasterPoll;
									Pkt.CD = ((CHPktInfo)PktInfos [PktIndex]).CD;
									Pkt.BCD = 0;
									Pkt.INST = ((CHPktInfo)PktInfos [PktIndex]).INST;
									Pkt.COMM = ((CHPktInfo)PktInfos [PktIndex]).COMM;
									Pkt.SCOMM = ((CHPktInfo)PktInfos [PktIndex]).SCOMM;
									Pkt.Addr = (byte)Address;
									Pkt.Response = true;
									Pkt.Name = Name;
									Pkt.ExpBufNum = ((CHPktInfo)PktInfos [PktIndex]).ExpBufNum;
									Pkt.SANum [2] = ((CHRegPktInfo)RegPktInfos [i]).Byte2;
									Pkt.SANum [1] = ((CHRegPktInfo)RegPktInfos [i]).Byte1;
									Pkt.SANum [0] = ((CHRegPktInfo)RegPktInfos [i]).Byte0;
									((INCOMProtocol)S).SendPacket (Pkt, LCB, this, Pkt, TypeName);
								}
							}
							// The sequence closes with packet 40's settings addressed by register
							// 687's SANum bytes.
							Pkt = new INCOMPacket ();
							Pkt.SubnetMasterAddress = SubnetMasterAddress;
							Pkt.SubNetworked = SubNetworked;
							Pkt.SANum = new byte[3];
							Pkt.Data = new byte[3];
							Pkt.DeviceType = DeviceTypes.MCM2MasterPoll;
							Pkt.CD = ((CHPktInfo)PktInfos [40]).CD;
							Pkt.BCD = 0;
							Pkt.INST = ((CHPktInfo)PktInfos [40]).INST;
							Pkt.COMM = ((CHPktInfo)PktInfos [40]).COMM;
							Pkt.SCOMM = ((CHPktInfo)PktInfos [40]).SCOMM;
							Pkt.Addr = (byte)Address;
							Pkt.Response = true;
							Pkt.Name = Name;
							Pkt.ExpBufNum = ((CHPktInfo)PktInfos [40]).ExpBufNum;
							Pkt.SANum [2] = ((CHRegPktInfo)RegPktInfos [687]).Byte2;
							Pkt.SANum [1] = ((CHRegPktInfo)RegPktInfos [687]).Byte1;
							Pkt.SANum [0] = ((CHRegPktInfo)RegPktInfos [687]).Byte0;
							((INCOMProtocol)S).SendPacket (Pkt, LCB, this, Pkt, TypeName);
							break;
						// Sends the configured packet and clears Send directly, so this write goes
						// out once per request and does not wait on Receive.
						case 45:
							((INCOMProtocol)S).SendPacket (Pkt, LCB, this, Pkt, TypeName);
							Pkts [45].Send = false;
							// Packs registers 354..425 into LocBuf as hex nibbles. Characters
							// above 57 subtract 55, so 'B' (66) gives 11; others subtract 48. A
							// pending SetRequest uses OutValue; otherwise the current Value is
							// kept.
							for (int i = 354; i <= 425; i++) {
								if (Regs [i].SetRequest) {
									Regs [i].SetRequest = false;
									if (Regs [i].Info.Size == 1) {
										byte tb;
										if (Regs [i].OutValue [0] > 57) {
											tb = (byte)(Regs [i].OutValue [0] - 55);
										} else {
											tb = (byte)(Regs [i].OutValue [0] - 48);
										}
										// GetOffset counts nibbles: an odd offset fills the high
										// nibble of byte offset/2, an even one the low nibble.
										// Offset 7 with 'B' sets the high nibble of byte 3 to 0xB.
										if ((RegPktInfos [i].GetOffset % 2) != 0) {
											LocBuf [RegPktInfos [i].GetOffset / 2] &= 0x000F;
											LocBuf [RegPktInfos [i].GetOffset / 2] |= (byte)(tb << 4);
										} else {
											LocBuf [RegPktInfos [i].GetOffset / 2] &= 0x00F0;
											LocBuf [RegPktInfos [i].GetOffset / 2] |= tb;
										}
									} else {
										// Multi-character values go in pairs, the first character
										// to the low nibble and the second to the high one; "1F"
										// becomes 0x01 + (0x0F<<4) = 0xF1.
										for (int j = 0; j < Regs [i].Info.Size / 2; j++) {
											if (Regs [i].OutValue [j * 2] > 57) {
												if (Regs [i].OutValue [j * 2 + 1] > 57) {
													LocBuf [RegPktInfos [i].GetOffset / 2 + j] = (byte)(Regs [i].OutValue [j * 2] - 55 + ((Regs [i].OutValue [j * 2 + 1] - 55) << 4));
												} else {
													LocBuf [RegPktInfos [i].GetOffset / 2 + j] = (byte)(Regs [i].OutValue [j * 2] - 55 + ((Regs [i].OutValue [j * 2 + 1] - 48) << 4));
												}
											} else {
												if (Regs [i].OutValue [j * 2 + 1] > 57) {
													LocBuf [RegPktInfos [i].GetOffset / 2 + j] = (byte)(Regs [i].OutValue [j * 2] - 48 + ((Regs [i].OutValue [j * 2 + 1] - 55) << 4));
												} else {
													LocBuf [RegPktInfos [i].GetOffset / 2 + j] = (byte)(Regs [i].OutValue [j * 2] - 48 + ((Regs [i].OutValue [j * 2 + 1] - 48) << 4));
												}
											}
										}
									}
								} else {
									if (Regs [i].Info.Size == 1) {
										byte tb;
										if (Regs [i].Value [0] > 57) {
											tb = (byte)(Regs [i].Value [0] - 55);
										} else {
											tb = (byte)(Regs [i].Value [0] - 48);
										}
										if ((RegPktInfos [i].GetOffset % 2) != 0) {
											LocBuf [RegPktInfos [i].GetOffset / 2] &= 0x000F;
											LocBuf [RegPktInfos [i].GetOffset / 2] |= (byte)(tb << 4);
										} else {
											LocBuf [RegPktInfos [i].GetOffset / 2] &= 0x00F0;
											LocBuf [RegPktInfos [i].GetOffset / 2] |= tb;
										}
									} else {
										for (int j = 0; j < Regs [i].Info.Size / 2; j++) {
											if (Regs [i].Value [j * 2] > 57) {
												if (Regs [i].Value [j * 2 + 1] > 57) {
													LocBuf [RegPktInfos [i].GetOffset / 2 + j] = (byte)(Regs [i].Value [j * 2] - 55 + ((Regs [i].Value [j * 2 + 1] - 55) << 4));
												} else {
													LocBuf [RegPktInfos [i].GetOffset / 2 + j] = (byte)(Regs [i].Value [j * 2] - 55 + ((Regs [i].Value [j * 2 + 1] - 48) << 4));
												}
											} else {
												if (Regs [i].Value [j * 2 + 1] > 57) {
													LocBuf [RegPktInfos [i].GetOffset / 2 + j] = (byte)(Regs [i].Value [j * 2] - 48 + ((Regs [i].Value [j * 2 + 1] - 55) << 4));
												} else {
													LocBuf [RegPktInfos [i].GetOffset / 2 + j] = (byte)(Regs [i].Value [j * 2] - 48 + ((Regs [i].Value [j * 2 + 1] - 48) << 4));
												}
											}
										}
									}
								}
							}
							// These fixed bytes are written after the registers, so they override
							// any register data that mapped onto them.
							LocBuf [0] = 42;
							LocBuf [1] = 0;
							LocBuf [2] = 0;
							LocBuf [3] = 0;
							LocBuf [4] = 0;
							LocBuf [5] = 0;
							LocBuf [110] = 0;
							LocBuf [111] = 0;
							LocBuf [112] = 0;
							LocBuf [113] = 0;
							LocBuf [114] = 0;
							LocBuf [115] = 0;
							LocBuf [116] = 0;
							LocBuf [117] = 0;
							LocBuf [120] = 0;
							LocBuf [121] = 0;
							LocBuf [122] = 0;
							LocBuf [123] = 0;
							LocBuf [124] = 0;
							LocBuf [125] = 0;
							Chksum = 0;
							// A 16-bit sum of bytes 0..125 is stored low then high at 126 and 127;
							// byte 128 is the low byte XOR 0xFF.
							for (int i = 0; i < 126; i++) {
								Chksum += LocBuf [i];
							}
							LocBuf [126] = (byte)(Chksum % 256);
							LocBuf [127] = (byte)(Chksum / 256);
							LocBuf [128] = (byte)(LocBuf [126] ^ 0xFF);

							// 43 frames of three bytes carry exactly bytes 0..128.
							for (int i = 1; i <= 43; i++) {
								Pkt = new INCOMPacket ();
								Pkt.SubnetMasterAddress = SubnetMasterAddress;
								Pkt.SubNetworked = SubNetworked;
								Pkt.SANum = new byte[3];
								Pkt.Data = new byte[3];
								Pkt.DeviceType = DeviceTypes.MCM2MasterPoll;
								Pkt.CD = 0;
								Pkt.BCD = 0;
								Pkt.Data [0] = LocBuf [(i - 1) * 3];
								Pkt.Data [1] = LocBuf [(i - 1) * 3 + 1];
								Pkt.Data [2] = LocBuf [(i - 1) * 3 + 2];
								Pkt.Response = true;
								Pkt.Addr = (byte)Address;
								Pkt.Name = Name;
								Pkt.ExpBufNum = ((CHPktInfo)PktInfos [PktIndex]).ExpBufNum;
								Pkt.SANum [2] = 0;
								Pkt.SANum [1] = 0;
								Pkt.SANum [0] = 0;
								((INCOMProtocol)S).SendPacket (Pkt, LCB, this, Pkt, TypeName);
							}
							// Queues a read of register 38 for later polls.
							Regs [38].GetRequest = true;
							break;
						default:
							((INCOMProtocol)S).SendPacket (Pkt, LCB, this, Pkt, TypeName);
							break;
						}
					}
				}
			} catch (Exception e) {
				// Any exception stops the rest of this poll cycle; flags left set are retried on
				// the next Poll.
				LogWriteEntry (DDI.LogLevel.DEBUG, "Error in DDIAnal.Poll " +
				e.Message,
					EventLogEntryType.Error);
			}
		}

		public override void Receive (RawPacket Pkt, UInt32 Err, Object P1, Object P2, byte[] Frm)
		{
			LogWriteEntry (DDI.LogLevel.DEBUG, "DDIAnal: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, EventLogEntryType.Information);
			// Base handling runs first; a Failed result skips all register updates.
			base.Receive (Pkt, Err, P1, P2, Frm);
			if (Failed)
				return;

			int RespLen;
			RespLen = (int)Pkt.Len;
			// Lengths below 6 are treated as having wrapped, so Len 2 becomes 258.
			if (RespLen < 6)
				RespLen += 256;

			if (P2 == null)
				return;

			// P2 is treated as the INCOMPacket that was sent, and its fields identify which
			// packets and registers this reply answers.
			INCOMPacket ip = (INCOMPacket)P2;

			// Sync
			if (Frm [1] == 49) {
				return;
			}
			// Every packet with matching INST, COMM, SCOMM and ExpBufNum is cleared, not only the
			// first.
			for (int i = 0; i < NumPkts; i++) {
				if (ip.INST == ((CHPktInfo)PktInfos [i]).INST &&
				ip.COMM == ((CHPktInfo)PktInfos [i]).COMM &&
				ip.SCOMM == ((CHPktInfo)PktInfos [i]).SCOMM &&
				ip.ExpBufNum == ((CHPktInfo)PktInfos [i]).ExpBufNum) {
					Pkts [i].Send = false;
				}
			}
			// General Negative Response
			if (Frm [1] == 50) {
				return;
			}

			// The last two registers are never filled from replies.
			for (int i=0; i<NumRegs-2; i++) {
				if (RegPktInfos [i].GetPkt >= 0 && RegPktInfos [i].GetPkt < NumPkts &&
				ip.INST == ((CHPktInfo)PktInfos [RegPktInfos [i].GetPkt]).INST &&
				ip.COMM == ((CHPktInfo)PktInfos [RegPktInfos [i].GetPkt]).COMM &&
				ip.SCOMM == ((CHPktInfo)PktInfos [RegPktInfos [i].GetPkt]).SCOMM &&
				ip.ExpBufNum == ((CHPktInfo)PktInfos [RegPktInfos [i].GetPkt]).ExpBufNum &&
				ip.SANum [2] == ((CHRegPktInfo)RegPktInfos [i]).Byte2 &&
				ip.SANum [1] == ((CHRegPktInfo)RegPktInfos [i]).Byte1 &&
				ip.SANum [0] == ((CHRegPktInfo)RegPktInfos [i]).Byte0) {
					// A copy that would run past the reply is cut to the available bytes:
					// GetOffset 250, Size 10 and RespLen 256 copy 6.
					if (RegPktInfos [i].GetOffset + Regs [i].Info.Size <= RespLen) {
						Regs [i].Valuememcpy (Pkt.Data, (int)RegPktInfos [i].GetOffset, (int)Regs [i].Info.Size);
					} else {
						int AvLen = RespLen - (int)RegPktInfos [i].GetOffset;
						Regs [i].Valuememcpy (Pkt.Data, (int)RegPktInfos [i].GetOffset, AvLen);
					}
					// Clearing GetRequest stops Poll from flagging the get packet unless ContinGet
					// is positive.
					Regs [i].GetRequest = false;
					Regs [i].ValueSet = true;
					Regs [i].DoCallBacks ();

				}
			}
		}
		public override bool WaveInterface () { return true; }
		public override void WaveSetup ()
		{
			// 0xFF lies outside 1..10, so case 39 in Poll stays idle until a waveform type is
			// written to register 604.
			Regs [604].OutValue [0] = 0xFF;
		}

		public override bool WaveDateAxis () { return false; }

		/// <summary>
		/// Phase 0 and any phase not listed fall through to "Date/Time".
		/// </summary>
		public override string WavePhaseShortName (int Phase)
		{
			switch (Phase) {
			case 0: /* Date/Time */
				break;
			case 1: /* Volt A */
				return "Volt A";
			case 2: /* Volt B */
				return "Volt B";
			case 3: /* Volt C */
				return "Volt C";
			case 4: /* Amp N */
				return "Amp N";
			case 5: /* Amp A */
				return "Amp A";
			case 6: /* Amp B */
				return "Amp B";
			case 7: /* Amp C */
				return "Amp C";
			case 8: /* Amp G */
				return "Amp G";
			}
			return "Date/Time";
		}

		/// <summary>
		/// Same phase numbering as WavePhaseShortName, with phase 0 and unlisted phases also
		/// returning "Date/Time".
		/// </summary>
		public override string WavePhaseName (int Phase)
		{
			switch (Phase) {
			case 0:
				break;
			case 1:
				return "Volts Phase A";
			case 2:
				return "Volts Phase B";
			case 3:
				return "Volts Phase C";
			case 4:
				return "Amps Neutral";
			case 5:
				return "Amps Phase A";
			case 6:
				return "Amps Phase B";
			case 7:
				return "Amps Phase C";
			case 8:
				return "Amps Ground";
			}
			return "Date/Time";
		}

		public override bool WavePhaseAvail (int Phase) { return true; }
		/// <summary>
		/// Ten buffers, matching the 1..10 type range checked in Poll.
		/// </summary>
		public override int WaveBufferCount () { return 10; }

		public override bool[] WaveBuffersAvail ()
		{
			bool[] s = new bool[10];
			for (int i = 0; i < 10; i++) {
				s [i] = true;
			}
			return s;
		}

		/// <summary>
		/// The count is the same for every type and phase.
		/// </summary>
		public override int WaveSampleCnt (int Type, int Phase) { return 256; }

	}
}
