/*
 * Handles replies from a device reached through the SYMAX protocol object, and writes or checks
 * that device type's register rows in the SQL database. Receive acknowledges each reply and
 * unescapes its payload in place. It then reads the register addresses from the request packet
 * that caused the reply (passed as P2) and matches them against the shared static SQDRegPktInfos
 * table to update Regs, clear pending flags and fire callbacks. Two special addresses trigger
 * follow-up reads of a block whose start comes from the reply, and move table entries 1399 to 1407
 * onto that block. DBRegAdd and DBRegCheck both call InitStaticRegInfo before reading RegInfos.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDISQDCM : DDI
	{
		/// <summary>
		/// Describes where a register sits in the device address space: in Receive, RegNum is its
		/// first address and Type its length in words, each word taking two address units, so it
		/// spans RegNum up to RegNum + Type * 2 - 1.
		/// </summary>
		public class SQDRegPktInfo : RegPktInfo
		{
			public short RegNum;

			public short Type;

			/// <summary>
			/// The parameters shadow the fields, so the this. qualifiers are required; without them
			/// the assignments would write the parameters back to themselves.
			/// </summary>
			public SQDRegPktInfo(short RegNum, short Type) : base()
			{
				this.RegNum = RegNum;
				this.Type = Type;
			}
		}


		/// <summary>
		/// Fixed-size wrapper over an array sized at construction; changing Length later does not
		/// resize the array.
		/// </summary>
		public class SQDRegPktInfoList
		{
			public int Length;

			private SQDRegPktInfo[] SQDRegPktInfos;

			public SQDRegPktInfo this[int index]
			{
				get
				{
					return this.SQDRegPktInfos[index];
				}
				// Writes are range-checked against Length with a descriptive message, while reads
				// fall back on the array's own bounds check.
				set
				{
					if (index >= 0 && index < this.Length)
					{
						this.SQDRegPktInfos[index] = value;
						return;
					}
					throw new IndexOutOfRangeException("Attempt to add a SQDRegPktInfo past the end of the list, at index " + index.ToString() + " when list size is only " + this.Length.ToString());
				}
			}


			public SQDRegPktInfoList(int Length) : base()
			{
				this.SQDRegPktInfos = new SQDRegPktInfo[Length];
				this.Length = Length;
			}
		}


		/// <summary>
		/// Members take implicit values counting up from 0 in declaration order, so inserting or
		/// reordering a member renumbers every member after it.
		/// </summary>
		private enum DataTypes : ushort
		{
			Char,
			UChar,
			Short,
			UShort,
			Int,
			UInt,
			String,
			UString,
			TDiscrete,
			TFilter,
			Float,
			Double,
			TBitField,
			TimeType,
			Other,
			TShortSwap_SQDCM,
			TShortSwap2_SQDCM,
			TShortSwap2_1_SQDCM,
			TShortSwap2_2_SQDCM,
			TShortSwapH_SQDCM,
			TShortSwap_1_SQDCM,
			TShortSwap_2_SQDCM,
			TShortSwap_3_SQDCM,
			TShortSwap_4_SQDCM,
			TIntSwap_SQDCM,
			TXIntSwap_SQDCM,
			TXXIntSwap_SQDCM,
			TXXIntSwap2_SQDCM,
			TRev_SQDCM,
			T4Char_SQDCM,
			T6Char_SQDCM,
			TDayOfWeek_SQDCM,
			TXShortSwapH_SQDCM,
			TShortSwapH2_SQDCM,
			T6ByteDateTime_SQDCM,
			T3ByteDateTime_SQDCM,
			TOpMode_SQDCM,
			TScale_SQDCM,
			TERFPScale_SQDCM,
			TKYZMode_SQDCM,
			TLimAccess_SQDCM,
			TPowerFactor_SQDCM,
			TPIDIMode_SQDCM,
			TSysConn_SQDCM,
			TShortSwapScaleA_SQDCM,
			TShortSwapScaleB_SQDCM,
			TShortSwapScaleC_SQDCM,
			TShortSwapScaleD_SQDCM,
			TShortSwapScaleE_SQDCM,
			TShortSwapScaleF_SQDCM,
			T16Char_SQDCM,
			TProdID_SQDCM
		}





		/// <summary>
		/// Base.Receive runs first and may set Failed, in which case nothing is acknowledged or
		/// decoded.
		/// </summary>
		public override void Receive(RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm)
		{
			LogWriteEntry(DDI.LogLevel.Information, "DDISQDCM: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, EventLogEntryType.Information);
			base.Receive(Pkt, Err, P1, P2, Frm);
			if (this.Failed)
			{
				return;
			}
			// P2 is expected to be the request packet that produced this reply; its ID is checked
			// against the reply and its Data supplies the register addresses the reply values
			// belong to.
			SYMAXPacket Tsym = (SYMAXPacket)P2;
			// A four-byte acknowledge frame; this variable is reused further down for the
			// follow-up read requests built by GetPkt.
			SYMAXPacket AckNack=new SYMAXPacket() ;
			
			AckNack.Data = new byte[260];
			AckNack.Addr = (byte)this.Address;
			AckNack.Response = false;
			AckNack.Name = this.Name;
			AckNack.Data[0] = 16;
			// 33 + 2 - x maps x to 35 - x, so applying it twice gives back x; this toggles between
			// the two alternating ID values.
			AckNack.Data[1] = (byte)(33 + 2 - this.LastID);
			AckNack.Data[2] = 254;
			AckNack.Data[3] = 254;
			AckNack.Len = 4;
			// An ID mismatch is answered with 21 in the second byte, LastID is toggled, and the
			// reply is dropped without decoding.
			if (Pkt.Data[2] != Tsym.ID)
			{
				AckNack.Data[1] = 21;
				this.P.Send(AckNack.Data, (int)AckNack.Len, RcvState.Finished);
				this.LastID = (byte)(33 + 2 - (int)this.LastID);
				return;
			}
			// On a match the reply's ID is echoed back in the acknowledge and kept as LastID for
			// the next toggle.
			this.LastID = Pkt.Data[2];
			AckNack.Data[1] = this.LastID;
			
			this.P.Send(AckNack.Data, (int)AckNack.Len, RcvState.Finished);
			// Defaults to 7 when no 16, 2 pair is found; a 16 followed by 17 or 18 also stops the
			// scan with this default in place.
			int payloadStart = 7;
			ushort recvState = 0;
			uint i = 0;
			// A two-state scan for a 16 followed by another marker byte, capped at 281 bytes;
			// setting i to 999 ends the loop. For example, a buffer starting 16, 2 gives
			// payloadStart = 2.
			while (i < 281u && i < Pkt.Data.Length)
			{
				if (recvState == 0)
				{
					if (Pkt.Data[i] == 16)
					{
						recvState = 1;
					}
				}
				else if (recvState == 1)
				{
					if (Pkt.Data[i] == 2)
					{
						payloadStart = (int)(i + 1u);
						i = 999u;
					}
					else if (Pkt.Data[i] == 17)
					{
						i = 999u;
					}
					else if (Pkt.Data[i] == 18)
					{
						i = 999u;
					}
					else
					{
						recvState = 0;
					}
				}
				i += 1u;
			}
			int n = payloadStart;
			// The payload is unescaped in place up to the 16, 3 end pair. Each doubled 16 is
			// collapsed by shifting the rest of the buffer left one byte, and n steps past the
			// kept 16 so it is not checked again as the start of a pair.
			while (n < 265 && n + 1 < Pkt.Data.Length && (Pkt.Data[n] != 16 || Pkt.Data[n + 1] != 3))
			{
				if (Pkt.Data[n] == 16 && Pkt.Data[n + 1] == 16)
				{
					// The copy count is capped both at 266 - n and at the bytes left after n + 1,
					// so the shift never reads past the buffer.
					DDI.memcpy(ref Pkt.Data, n, Pkt.Data, n + 1, Math.Min(266 - n, Pkt.Data.Length - (n + 1)));
					n++;
				}
				else
				{
					n++;
				}
			}
			// Counts the doubled 16 bytes skipped so far in Tsym.Data, so each later index into
			// the request lands on the intended byte.
			int extraAdj = 0;
			// The unescape loop above cannot guarantee the function code is inside the buffer, so
			// this check guards the switch read.
			if (payloadStart >= Pkt.Data.Length)
			{
				return;
			}
			// The first payload byte selects the reply kind: 128 clears pending writes, 138
			// carries read data; any other value is ignored.
			switch (Pkt.Data[payloadStart])
			{
			case 128:
			{
				// The address is big-endian in request bytes 2 and 3; a high byte of 16 was sent
				// doubled, so the low byte sits one position later.
				ushort regAddr = (ushort)((int)Tsym.Data[2 + extraAdj] * 256);
				if (Tsym.Data[2 + extraAdj] == 16)
				{
					extraAdj++;
				}
				regAddr += (ushort)Tsym.Data[3 + extraAdj];
				// Every table entry whose start address equals the written address has its write
				// request cleared; the scan does not stop at the first match.
				for (int j = 0; j < 1400; j++)
				{
					if ((int)DDISQDCM.SQDRegPktInfos[j].RegNum == (int)regAddr)
					{
						this.Regs[j].SetRequest = false;
					}
				}
				break;
			}
			case 138:
			{
				int m = 0;
				// Bytes of returned data after the function byte and the one following it, at most
				// 128 and never negative.
				int blockLen = Math.Min(128, Math.Max(0, Pkt.Data.Length - (payloadStart + 2)));
				// One pass per word: m indexes both the address pairs in the request and the
				// two-byte values in the reply, and the loop ends when either runs out.
				while (2 + m * 2 + extraAdj < (int)Tsym.Len && payloadStart + 3 + m * 2 < Pkt.Data.Length)
				{
					// Both address bytes may have been doubled in the request, so extraAdj can
					// grow by two per word and carries over to all later words.
					ushort regAddr = (ushort)((int)Tsym.Data[2 + m * 2 + extraAdj] * 256);
					if (Tsym.Data[2 + m * 2 + extraAdj] == 16)
					{
						extraAdj++;
					}
					regAddr += (ushort)Tsym.Data[3 + m * 2 + extraAdj];
					if (Tsym.Data[3 + m * 2 + extraAdj] == 16)
					{
						extraAdj++;
					}
					for (int k = 0; k < 1400; k++)
					{
						// Matches the entry whose address span contains regAddr. Example: RegNum
						// 100 and Type 3 cover addresses 100 to 105, so regAddr 104 gives byte
						// offset 4.
						if ((int)DDISQDCM.SQDRegPktInfos[k].RegNum <= (int)regAddr && DDISQDCM.SQDRegPktInfos[k].RegNum + DDISQDCM.SQDRegPktInfos[k].Type * 2 > (int)regAddr)
						{
							// The offset is used as a byte offset into the value, and the two-byte
							// write needs offset + 1 inside Info.Size; with offset 4, Size must
							// exceed 5.
							if ((int)regAddr - (int)DDISQDCM.SQDRegPktInfos[k].RegNum + 1 < this.Regs[k].Info.Size)
							{
								this.Regs[k].ValueSetUShort((int)regAddr - (int)DDISQDCM.SQDRegPktInfos[k].RegNum, DDI.UShort(Pkt.Data, payloadStart + 2 + m * 2));
								// After any update to entries 457 to 460, each of those four takes
								// one bit of its own second value byte into its first byte: bits
								// 0, 1, 2 and 3 in turn.
								if (k >= 457 && k <= 460)
								{
									this.Regs[457].Value[0] = (byte)((int)this.Regs[457].Value[1] & 1);
									this.Regs[458].Value[0] = (byte)(((int)this.Regs[458].Value[1] & 2) >> 1);
									this.Regs[459].Value[0] = (byte)(((int)this.Regs[459].Value[1] & 4) >> 2);
									this.Regs[460].Value[0] = (byte)(((int)this.Regs[460].Value[1] & 8) >> 3);
								}
								// Only the reply word for the entry's last address completes it;
								// earlier words of a multi-word register fill the value without
								// firing callbacks.
								if ((int)DDISQDCM.SQDRegPktInfos[k].RegNum + (DDISQDCM.SQDRegPktInfos[k].Type - 1) * 2 == (int)regAddr)
								{
									this.Regs[k].GetRequest = false;
									this.Regs[k].ValueSet = true;
									this.Regs[k].DoCallBacks();
								}
								// Entry 1399 also gets a raw copy of the start of this reply's
								// data block, up to 64 bytes.
								if (k == 1399)
								{
									this.Regs[k].Valuememcpy(Pkt.Data, payloadStart + 2, Math.Min(64, blockLen));
								}
							}
							// For entries outside 456 to 460 the scan jumps to NumRegs after the
							// first match; inside that range it keeps going so later entries
							// covering the same address are also filled.
							if (k < 456 || k > 460)
							{
								k = NumRegs;
							}
						}
					}
					// Address 14636 finishes register 1397; if any of 1400 to 1407 still wait for
					// data, a 37-word block is requested from a start address read from bytes 18
					// and 19 of 1397's value.
					if ((int)regAddr == 14636)
					{
						this.Regs[1397].GetRequest = false;
						if (this.Regs[1400].GetRequest || this.Regs[1401].GetRequest || this.Regs[1402].GetRequest || this.Regs[1403].GetRequest || this.Regs[1404].GetRequest || this.Regs[1405].GetRequest || this.Regs[1406].GetRequest || this.Regs[1407].GetRequest)
						{
							// The start is a big-endian count minus 36, then turned into an
							// address: (n - 1) * 2. Example: bytes 0 and 100 give 64, then 126.
							int startReg = (int)this.Regs[1397].Value[18] * 256 + (int)this.Regs[1397].Value[19] - 36;
							startReg = (startReg - 1) * 2;
							// Each request asks for one word at startReg + 2 * j; address bytes
							// equal to 16 are written twice, the same doubling Receive skips when
							// parsing requests.
							for (int j = 0; j < 37; j++)
							{
								AckNack = this.GetPkt((int)this.Address, this.Name);
								AckNack.Data[2] = 57;
								AckNack.Data[3] = 6;
								int extraAdj2 = 0;
								AckNack.Data[4] = (byte)((startReg + j * 2) / 256);
								if (AckNack.Data[4] == 16)
								{
									extraAdj2++;
									AckNack.Data[4 + extraAdj2] = 16;
								}
								AckNack.Data[5 + extraAdj2] = (byte)((startReg + j * 2) % 256);
								if (AckNack.Data[5 + extraAdj2] == 16)
								{
									extraAdj2++;
									AckNack.Data[5 + extraAdj2] = 16;
								}
								// Adds the two command bytes, the two address bytes and any
								// doubled bytes to the length the packet already had from GetPkt.
								AckNack.Len += (byte)(4 + extraAdj2);
								AckNack.ID = ((SYMAXProtocol)this.S).OddEven;
								((SYMAXProtocol)this.S).SendPacket(AckNack, this.LCB, this, AckNack, this.TypeName);
							}
							// Moves entries 1399 to 1407 onto the requested block so the replies
							// to these reads fall in their spans: 1399 at the block start, and
							// 1400 to 1407 at fixed offsets, each four words long.
							DDISQDCM.SQDRegPktInfos[1399].RegNum = (short)startReg;
							DDISQDCM.SQDRegPktInfos[1400].RegNum = (short)(startReg + 18);
							DDISQDCM.SQDRegPktInfos[1400].Type = 4;
							DDISQDCM.SQDRegPktInfos[1401].RegNum = (short)(startReg + 26);
							DDISQDCM.SQDRegPktInfos[1401].Type = 4;
							DDISQDCM.SQDRegPktInfos[1402].RegNum = (short)(startReg + 34);
							DDISQDCM.SQDRegPktInfos[1402].Type = 4;
							DDISQDCM.SQDRegPktInfos[1403].RegNum = (short)(startReg + 10);
							DDISQDCM.SQDRegPktInfos[1403].Type = 4;
							DDISQDCM.SQDRegPktInfos[1404].RegNum = (short)(startReg + 42);
							DDISQDCM.SQDRegPktInfos[1404].Type = 4;
							DDISQDCM.SQDRegPktInfos[1405].RegNum = (short)(startReg + 50);
							DDISQDCM.SQDRegPktInfos[1405].Type = 4;
							DDISQDCM.SQDRegPktInfos[1406].RegNum = (short)(startReg + 58);
							DDISQDCM.SQDRegPktInfos[1406].Type = 4;
							DDISQDCM.SQDRegPktInfos[1407].RegNum = (short)(startReg + 66);
							DDISQDCM.SQDRegPktInfos[1407].Type = 4;
						}
					}
					else if ((int)regAddr >= (int)DDISQDCM.SQDRegPktInfos[1400].RegNum && (int)regAddr - (int)DDISQDCM.SQDRegPktInfos[1400].RegNum < (int)DDISQDCM.SQDRegPktInfos[1400].Type * 2)
					{
						// Each two-address step here is stored 64 bytes further into the
						// register's value, so with Type 4 the four words go to byte offsets 0,
						// 128, 256 and 384, each taking up to blockLen bytes.
						this.Regs[1400].Valuememcpy(((int)regAddr - (int)DDISQDCM.SQDRegPktInfos[1400].RegNum) * 64, Pkt.Data, payloadStart + 2, blockLen);
						if ((int)regAddr == (int)DDISQDCM.SQDRegPktInfos[1400].RegNum + (int)(DDISQDCM.SQDRegPktInfos[1400].Type - 1) * 2)
						{
							this.Regs[1400].GetRequest = false;
							this.Regs[1400].ValueSet = true;
							this.Regs[1400].DoCallBacks();
						}
					}
					else if ((int)regAddr >= (int)DDISQDCM.SQDRegPktInfos[1401].RegNum && (int)regAddr - (int)DDISQDCM.SQDRegPktInfos[1401].RegNum < (int)DDISQDCM.SQDRegPktInfos[1401].Type * 2)
					{
						this.Regs[1401].Valuememcpy(((int)regAddr - (int)DDISQDCM.SQDRegPktInfos[1401].RegNum) * 64, Pkt.Data, payloadStart + 2, blockLen);
						if ((int)regAddr == (int)DDISQDCM.SQDRegPktInfos[1401].RegNum + (int)(DDISQDCM.SQDRegPktInfos[1401].Type - 1) * 2)
						{
							this.Regs[1401].GetRequest = false;
							this.Regs[1401].ValueSet = true;
							this.Regs[1401].DoCallBacks();
						}
					}
					else if ((int)regAddr >= (int)DDISQDCM.SQDRegPktInfos[1402].RegNum && (int)regAddr - (int)DDISQDCM.SQDRegPktInfos[1402].RegNum < (int)DDISQDCM.SQDRegPktInfos[1402].Type * 2)
					{
						this.Regs[1402].Valuememcpy(((int)regAddr - (int)DDISQDCM.SQDRegPktInfos[1402].RegNum) * 64, Pkt.Data, payloadStart + 2, blockLen);
						if ((int)regAddr == (int)DDISQDCM.SQDRegPktInfos[1402].RegNum + (int)(DDISQDCM.SQDRegPktInfos[1402].Type - 1) * 2)
						{
							this.Regs[1402].GetRequest = false;
							this.Regs[1402].ValueSet = true;
							this.Regs[1402].DoCallBacks();
						}
					}
					else if ((int)regAddr >= (int)DDISQDCM.SQDRegPktInfos[1403].RegNum && (int)regAddr - (int)DDISQDCM.SQDRegPktInfos[1403].RegNum < (int)DDISQDCM.SQDRegPktInfos[1403].Type * 2)
					{
						this.Regs[1403].Valuememcpy(((int)regAddr - (int)DDISQDCM.SQDRegPktInfos[1403].RegNum) * 64, Pkt.Data, payloadStart + 2, blockLen);
						if ((int)regAddr == (int)DDISQDCM.SQDRegPktInfos[1403].RegNum + (int)(DDISQDCM.SQDRegPktInfos[1403].Type - 1) * 2)
						{
							this.Regs[1403].GetRequest = false;
							this.Regs[1403].ValueSet = true;
							this.Regs[1403].DoCallBacks();
						}
					}
					else if ((int)regAddr >= (int)DDISQDCM.SQDRegPktInfos[1404].RegNum && (int)regAddr - (int)DDISQDCM.SQDRegPktInfos[1404].RegNum < (int)DDISQDCM.SQDRegPktInfos[1404].Type * 2)
					{
						this.Regs[1404].Valuememcpy(((int)regAddr - (int)DDISQDCM.SQDRegPktInfos[1404].RegNum) * 64, Pkt.Data, payloadStart + 2, blockLen);
						if ((int)regAddr == (int)DDISQDCM.SQDRegPktInfos[1404].RegNum + (int)(DDISQDCM.SQDRegPktInfos[1404].Type - 1) * 2)
						{
							this.Regs[1404].GetRequest = false;
							this.Regs[1404].ValueSet = true;
							this.Regs[1404].DoCallBacks();
						}
					}
					else if ((int)regAddr >= (int)DDISQDCM.SQDRegPktInfos[1405].RegNum && (int)regAddr - (int)DDISQDCM.SQDRegPktInfos[1405].RegNum < (int)DDISQDCM.SQDRegPktInfos[1405].Type * 2)
					{
						this.Regs[1405].Valuememcpy(((int)regAddr - (int)DDISQDCM.SQDRegPktInfos[1405].RegNum) * 64, Pkt.Data, payloadStart + 2, blockLen);
						if ((int)regAddr == (int)DDISQDCM.SQDRegPktInfos[1405].RegNum + (int)(DDISQDCM.SQDRegPktInfos[1405].Type - 1) * 2)
						{
							this.Regs[1405].GetRequest = false;
							this.Regs[1405].ValueSet = true;
							this.Regs[1405].DoCallBacks();
						}
					}
					else if ((int)regAddr >= (int)DDISQDCM.SQDRegPktInfos[1406].RegNum && (int)regAddr - (int)DDISQDCM.SQDRegPktInfos[1406].RegNum < (int)DDISQDCM.SQDRegPktInfos[1406].Type * 2)
					{
						this.Regs[1406].Valuememcpy(((int)regAddr - (int)DDISQDCM.SQDRegPktInfos[1406].RegNum) * 64, Pkt.Data, payloadStart + 2, blockLen);
						if ((int)regAddr == (int)DDISQDCM.SQDRegPktInfos[1406].RegNum + (int)(DDISQDCM.SQDRegPktInfos[1406].Type - 1) * 2)
						{
							this.Regs[1406].GetRequest = false;
							this.Regs[1406].ValueSet = true;
							this.Regs[1406].DoCallBacks();
						}
					}
					else if ((int)regAddr >= (int)DDISQDCM.SQDRegPktInfos[1407].RegNum && (int)regAddr - (int)DDISQDCM.SQDRegPktInfos[1407].RegNum < (int)DDISQDCM.SQDRegPktInfos[1407].Type * 2)
					{
						this.Regs[1407].Valuememcpy(((int)regAddr - (int)DDISQDCM.SQDRegPktInfos[1407].RegNum) * 64, Pkt.Data, payloadStart + 2, blockLen);
						if ((int)regAddr == (int)DDISQDCM.SQDRegPktInfos[1407].RegNum + (int)(DDISQDCM.SQDRegPktInfos[1407].Type - 1) * 2)
						{
							this.Regs[1407].GetRequest = false;
							this.Regs[1407].ValueSet = true;
							this.Regs[1407].DoCallBacks();
						}
					}
					else if ((int)regAddr == 14596)
					{
						// Same pattern as address 14636, for register 1398: a 97-word block
						// starting 96 words back, with entries 1400 to 1407 relocated as 12-word
						// spans 24 address units apart.
						this.Regs[1398].GetRequest = false;
						if (this.Regs[1400].GetRequest || this.Regs[1401].GetRequest || this.Regs[1402].GetRequest || this.Regs[1403].GetRequest || this.Regs[1404].GetRequest || this.Regs[1405].GetRequest || this.Regs[1406].GetRequest || this.Regs[1407].GetRequest)
						{
							int startReg = (int)this.Regs[1398].Value[18] * 256 + (int)this.Regs[1398].Value[19] - 96;
							startReg = (startReg - 1) * 2;
							for (int j = 0; j < 97; j++)
							{
								AckNack = this.GetPkt((int)this.Address, this.Name);
								AckNack.Data[2] = 56;
								AckNack.Data[3] = 222;
								int extraAdj2 = 0;
								AckNack.Data[4] = (byte)((startReg + j * 2) / 256);
								if (AckNack.Data[4] == 16)
								{
									extraAdj2++;
									AckNack.Data[4 + extraAdj2] = 16;
								}
								AckNack.Data[5 + extraAdj2] = (byte)((startReg + j * 2) % 256);
								if (AckNack.Data[5 + extraAdj2] == 16)
								{
									extraAdj2++;
									AckNack.Data[5 + extraAdj2] = 16;
								}
								AckNack.Len += (byte)(4 + extraAdj2);
								AckNack.ID = ((SYMAXProtocol)this.S).OddEven;
								((SYMAXProtocol)this.S).SendPacket(AckNack, this.LCB, this, AckNack, this.TypeName);
							}
							DDISQDCM.SQDRegPktInfos[1399].RegNum = (short)startReg;
							DDISQDCM.SQDRegPktInfos[1400].RegNum = (short)(startReg + 26);
							DDISQDCM.SQDRegPktInfos[1400].Type = 12;
							DDISQDCM.SQDRegPktInfos[1401].RegNum = (short)(startReg + 50);
							DDISQDCM.SQDRegPktInfos[1401].Type = 12;
							DDISQDCM.SQDRegPktInfos[1402].RegNum = (short)(startReg + 74);
							DDISQDCM.SQDRegPktInfos[1402].Type = 12;
							DDISQDCM.SQDRegPktInfos[1403].RegNum = (short)(startReg + 2);
							DDISQDCM.SQDRegPktInfos[1403].Type = 12;
							DDISQDCM.SQDRegPktInfos[1404].RegNum = (short)(startReg + 98);
							DDISQDCM.SQDRegPktInfos[1404].Type = 12;
							DDISQDCM.SQDRegPktInfos[1405].RegNum = (short)(startReg + 122);
							DDISQDCM.SQDRegPktInfos[1405].Type = 12;
							DDISQDCM.SQDRegPktInfos[1406].RegNum = (short)(startReg + 146);
							DDISQDCM.SQDRegPktInfos[1406].Type = 12;
							DDISQDCM.SQDRegPktInfos[1407].RegNum = (short)(startReg + 170);
							DDISQDCM.SQDRegPktInfos[1407].Type = 12;
						}
					}
					m++;
				}
				break;
			}
			}
		}
		/// <summary>
		/// Returns a status string in all cases instead of throwing: the count on success, or the
		/// exception message or a fixed text on failure.
		/// </summary>
		public static string DBRegAdd()
		{
			string retVal;
			try
			{
				SqlConnection SqlCon = DDI.GetAEM_DB_Static();
				if (SqlCon == null)
				{
					retVal = "Error opening database";
				}
				else
				{
					int DevTypeID = (int)DeviceTypes.SQDCM;
					// RegInfos is read below, so the static register info must be initialised
					// before the insert loop.
					DDISQDCM.InitStaticRegInfo();
					SqlCon.Open();
					try
					{
						SqlCommand Com = new SqlCommand();
						Com.Connection = SqlCon;
						// Each lookup row is inserted in its own try with an empty catch, so a row
						// that already exists or any other failure does not stop the rest from
						// running.
						try
						{
							Com.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (5, 'SYMAX');";
							Com.ExecuteNonQuery();
						}
						catch
						{
						}
						try
						{
							Com.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
							Com.ExecuteNonQuery();
						}
						catch
						{
						}
						try
						{
							Com.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
							Com.ExecuteNonQuery();
						}
						catch
						{
						}
						try
						{
							Com.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
							Com.ExecuteNonQuery();
						}
						catch
						{
						}
						try
						{
							Com.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
							Com.ExecuteNonQuery();
						}
						catch
						{
						}
						try
						{
							Com.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (8, 5, 1, 1);";
							Com.ExecuteNonQuery();
						}
						catch
						{
						}
						try
						{
							Com.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (9, 5, 2, 2);";
							Com.ExecuteNonQuery();
						}
						catch
						{
						}
						try
						{
							Com.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (600, 'Circuit Monitor', 18014398509482500);";
							Com.ExecuteNonQuery();
						}
						catch
						{
						}
						try
						{
							Com.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (600, 8);";
							Com.ExecuteNonQuery();
						}
						catch
						{
						}
						try
						{
							Com.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (600, 9);";
							Com.ExecuteNonQuery();
						}
						catch
						{
						}
						// No transaction is used, so if a later insert fails, the rows deleted
						// here stay deleted and the rows inserted so far remain.
						Com.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID.ToString() + ";";
						Com.ExecuteNonQuery();
						// Writes one row per register ID 0 to 1409; the ID and numeric columns are
						// built into the text, while name and DDE name go in as parameters with
						// null turned into an empty string.
						for (int RegID = 0; RegID < 1410; RegID++)
						{
							Com.CommandText = string.Concat(new string[]
							{
								"INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (",
								DevTypeID.ToString(),
								", ",
								RegID.ToString(),
								", @Name, ",
								DevMgr.RegCat2AEMCat((int)DDISQDCM.RegInfos[RegID].Category).ToString(),
								", @DDEName, 8, ",
								((int)DDISQDCM.RegInfos[RegID].RegType).ToString(),
								");"
							});
							// The same command object is reused for every row, so its old
							// parameters must be cleared before the new ones are added.
							Com.Parameters.Clear();
							Com.Parameters.AddWithValue("@Name", DDISQDCM.RegInfos[RegID].Name ?? string.Empty);
							Com.Parameters.AddWithValue("@DDEName", DDISQDCM.RegInfos[RegID].DDEName ?? string.Empty);
							Com.ExecuteNonQuery();
						}
						SqlCon.Close();
						retVal = 1410.ToString() + " registers OK";
					}
					catch (Exception ex)
					{
						SqlCon.Close();
						retVal = ex.Message;
					}
				}
			}
			catch (Exception ex)
			{
				retVal = ex.Message;
			}
			return retVal;
		}


		/// <summary>
		/// Compares the stored rows against RegInfos in RegisterID order and reports the first
		/// register ID that is missing or differs.
		/// </summary>
		public static string DBRegCheck()
		{
			string retVal;
			try
			{
				SqlConnection SqlCon = DDI.GetAEM_DB_Static();
				if (SqlCon == null)
				{
					retVal = "Error opening database";
				}
				else
				{
					int DevTypeID = (int)DeviceTypes.SQDCM;
					DDISQDCM.InitStaticRegInfo();
					SqlCon.Open();
					try
					{
						SqlCommand Com = new SqlCommand();
						Com.Connection = SqlCon;
						// Ordering by RegisterID lets row i be compared directly with RegInfos[i];
						// any rows after the first 1410 are never read.
						Com.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID.ToString() + " ORDER BY RegisterID";
						SqlDataReader Reader = Com.ExecuteReader();
						for (int RegID = 0; RegID < 1410; RegID++)
						{
							if (!Reader.Read())
							{
								SqlCon.Close();
								return "Ran out of database registry entries at RegID = " + RegID.ToString();
							}
							int DevTypeIDDB = Reader.GetInt32(0);
							int RegIDDB = Reader.GetInt32(1);
							string NameDB = Reader.GetString(2);
							int CategoryIDDB = Reader.GetInt32(3);
							string DDENameDB = Reader.GetString(4);
							int DataTypeIDDB = Reader.GetInt32(5);
							int RegTypeIDDB = Reader.GetInt32(6);
							// Every column must match what DBRegAdd would write, including the
							// fixed data type 8 and the category mapped through RegCat2AEMCat.
							if (DevTypeIDDB != DevTypeID || RegIDDB != RegID || RegTypeIDDB != (int)DDISQDCM.RegInfos[RegID].RegType || NameDB != DDISQDCM.RegInfos[RegID].Name || CategoryIDDB != DevMgr.RegCat2AEMCat((int)DDISQDCM.RegInfos[RegID].Category) || DDENameDB != DDISQDCM.RegInfos[RegID].DDEName || DataTypeIDDB != 8)
							{
								SqlCon.Close();
								return "Register mismatch at RegID = " + RegID.ToString();
							}
						}
					}
					catch (Exception ex)
					{
						SqlCon.Close();
						return ex.Message;
					}
					SqlCon.Close();
					retVal = 1410.ToString() + " registers OK";
				}
			}
			catch (Exception ex)
			{
				retVal = ex.Message;
			}
			return retVal;
		}
	}
}
