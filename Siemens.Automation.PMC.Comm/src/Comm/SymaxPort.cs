/*
 * Reassembles received serial frames for this port type and can build replies for demo use.
 * GetResponseInfo sets a three-byte initial receive length for response packets and records the
 * LinkEnq flag, which RxPacket reads to choose the SYMAXProtocol length and start-offset variants.
 * RxPacket runs per received chunk: it appends RxBuffer to the shared PktFrame buffer and then
 * either calls ByteReceipt and returns, or trims, unescapes and hands a finished RawPacket to the
 * callback before resetting PktFrameEnd. GetDemoData rewrites a request in place into a reply,
 * using AddSQDItem to write two-byte values with 16 bytes doubled.
 */
using System;
using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Comm
{
	public class SYMAXPort : Port
	{

		/// <summary>
		/// Pi, used only to build the phase and angle of the sine samples in GetDemoData.
		/// </summary>
		const double PI = 3.14159265358979;
    /// <summary>
    /// Set by GetResponseInfo when the packet's second byte is 5; while true, RxPacket passes the
    /// extra true argument to CharPktLen and CharPktStartOffset.
    /// </summary>
    bool LinkEnq;

		public SYMAXPort(ConnectionTypes ConnectionType )
			: base (ConnectionType )
		{
			PortType = PortTypes.SyMax;
			// Even parity is written into the device control block for every port of this type.
			PConfig.Dcb.Parity = (int)SetParity.Even;


		}

		public override void GetResponseInfo( ValidPacket Pkt, ref int nRcvLen, ref RcvState RS)
		{
      // Packets that expect no response leave the receive state unknown with nothing to read.
      if (!Pkt.Response)
      {
        RS = RcvState.State_Unknown;
        nRcvLen = 0;
        return;
      }
      // A response starts with three bytes requested; RxPacket later asks for more through
      // ByteReceipt until a length is found.
      nRcvLen = 3;
      RS = RcvState.State_RxPacket;
      LinkEnq = Pkt.Byte[1] == 5;
    }

		/// <summary>
		/// SYMAX Ports only uses a modified ByteReceipt call to signal when the
    /// Rx Thread gets a packet in this method.
		/// </summary>
		public override void RxLen(uint Err, uint numBytes)
		{
		}
		public override void RxPacket(uint Err, uint numBytes)
		{
			//if packet not empty, return the packet with the proper error.
			const int DEV_FLAG = 1;

			LogWriteEntry((Port.LogLevel)DEV_FLAG, "SYMAX RxPacket called.  Err = " + Err + " numBytes = " + numBytes, System.Diagnostics.EventLogEntryType.Information);

			RawPacket P = new RawPacket();
			LLICallback f;
			// A receive error is counted and reported at once with an empty packet and empty
			// buffer, before any bytes are appended to PktFrame.
			if(Err != 0)
			{
				Status.DataErrorCount ++;
				byte[] EmptyBuf = new byte[0];
				CallBack(P, Err, CallBackParm, CallBackParm2, EmptyBuf);
				return;
			}
      //We need to strip possible leading 254 bytes which can be the first echos from a BCC response
			if(PktFrameEnd + numBytes < 4096)
			{
				for(int I = 0; I < (int) numBytes;I++)
				{
					PktFrame[I + PktFrameEnd] = RxBuffer[I];
				}
				PktFrameEnd += (ushort) numBytes;

        int StripLeadingEchos = 0;
        // Leading 254 bytes are stripped only when this chunk started a new frame, that is, when
        // PktFrame was empty before it. Example: chunk 254,254,16,2 gives StripLeadingEchos 2 and
        // leaves the frame as 16,2 with PktFrameEnd 2.
        if (PktFrameEnd == numBytes)
        {
          // The loop stops at the first byte that is not 254, so StripLeadingEchos counts only the
          // unbroken run at the start.
          for (int I = 0; I < PktFrameEnd && PktFrame[I] == 254;I++)
          {
            StripLeadingEchos = I + 1;
          }

        }
        for (int I = 0; I < PktFrameEnd - StripLeadingEchos; I++)
        {
          PktFrame[I] = PktFrame[I + StripLeadingEchos];
        }
        PktFrameEnd -= (ushort)StripLeadingEchos;

			}
		  int len = SYMAXProtocol.CharPktLen(PktFrame, PktFrameEnd);
      if (LinkEnq)
      {
        len = SYMAXProtocol.CharPktLen(PktFrame, PktFrameEnd, true);
      }
			// A zero length means the frame is not complete yet; the count passed to ByteReceipt
			// depends on the tail: 1 after a 16 followed by 3, 17 or 18, 2 after a lone trailing
			// 16, otherwise 3. The bytes stay in PktFrame for the next call.
			if(len == 0)
			{
				if(PktFrameEnd >= 3)
				{
					if(PktFrame[PktFrameEnd - 2] == 16 && PktFrame[PktFrameEnd - 1] == 3)
					{
						ByteReceipt(1,RcvState.State_RxPacket );
						return;
					}
					if(PktFrame[PktFrameEnd - 2] == 16 && PktFrame[PktFrameEnd - 1] == 17)
					{
						ByteReceipt(1,RcvState.State_RxPacket );
						return;
					}

					if(PktFrame[PktFrameEnd - 2] == 16 && PktFrame[PktFrameEnd - 1] == 18)
					{
						ByteReceipt(1,RcvState.State_RxPacket );
						return;
					}
					if(PktFrame[PktFrameEnd - 1] == 16 )
					{
						ByteReceipt(2,RcvState.State_RxPacket );
						return;
					}
					ByteReceipt(3,RcvState.State_RxPacket );
					return;
				}
				else
				{
					ByteReceipt(3,RcvState.State_RxPacket );
					return;
				}
			}
		  int offset = SYMAXProtocol.CharPktStartOffset(PktFrame, PktFrameEnd);
      if (LinkEnq)
      {
        offset = SYMAXProtocol.CharPktStartOffset(PktFrame, PktFrameEnd, true);
      }
			//If there is stuff in front of the begin sequence, get rid of it.
			if(offset != -1 && offset > 0)
			{
				for( int I = 0; I < PktFrameEnd - offset; I++)
				{
					PktFrame[I] = PktFrame[I + offset];
				}
				PktFrameEnd = (ushort)(PktFrameEnd - offset);
			}
			if(PktFrameEnd >3)
			{
				int offset2;
				// Each embedded response found is removed by shifting the rest of the frame two
				// bytes left, and the search repeats until none remains.
				while((offset2 = SYMAXProtocol.CharPktEmbeddedResponseOffset(PktFrame, PktFrameEnd )) > -1)
				{
					for(int I = offset2; I <  PktFrameEnd - 2; I++)
					{
						PktFrame[I] = PktFrame[I+2];
					}
					PktFrameEnd -=  2;
				}
			}

			//full packet received, copy and return it

			P = new RawPacket();
			// The packet buffer holds at most 267 bytes; longer frames are cut to that size, and
			// Len keeps only the low byte of PktFrameEnd.
			P.Data = new byte[267];
			P.Len = (byte) PktFrameEnd;
			if(PktFrameEnd < 267)
			{
				memcpy(ref P.Data,PktFrame, (int) PktFrameEnd);
			}
			else
			{
				memcpy(ref P.Data, PktFrame, 267);

			}

			// IsValid sees the frame while doubled 16 bytes are still present. A failed check
			// counts a data error and sets Err, but the packet is still delivered below.
			if(IsValid != null)
			{
				if(!IsValid(P))
				{
					Status.DataErrorCount ++;
					Err = (uint)ComStatus.INVALID_PACKET;
				}
			}
			//unmask 0x10 data (if two 0x10 in a row)
			int reductions = 0;
			// Each pair of 16 bytes is reduced to one by shifting the rest left, and the byte
			// after the kept 16 is skipped. Example: 1,16,16,5 becomes 1,16,5 with one reduction
			// and PktFrameEnd 3.
			for(int I = 0; I < PktFrameEnd; I++)
			{
				if(PktFrame[I] == 16 && I < PktFrameEnd - 1 && PktFrame[I+1] == 16 )
				{

					for(int J = I; J < PktFrameEnd - 1; J++)
					{
						PktFrame[J] = PktFrame[J+1];
					}
					I ++;
					reductions ++;
				}
			}
			PktFrameEnd -= (ushort) reductions;
			P.Len = (byte)PktFrameEnd;
			// The packet is copied again so it carries the unescaped bytes and the reduced length.
			if(PktFrameEnd < 267)
			{
				memcpy(ref P.Data, PktFrame, (int) PktFrameEnd);
			}
			else
			{
				memcpy(ref P.Data, PktFrame, 267);

			}
			// Resetting PktFrameEnd makes the next RxPacket call start a new frame, which also
			// re-enables stripping of leading 254 bytes.
			PktFrameEnd = 0;
			f = CallBack;
			byte[] Byte2 = new byte[0];
      // Timing is set through SetT before the callback runs.
      SetT((int)Config.Ta, (int)ChangeCommPortTimes.Lowest);

      f(P, Err, CallBackParm, CallBackParm2, Byte2);
		}
		/// <summary>
		/// Code for modularized SYMAX hack
		/// </summary>
		private static void AddSQDItem(byte[] Data, int Offset, ref int ETen, int Val)
		{
			// The int is cast to uint, so only its low 16 bits reach the two written bytes.
			AddSQDItem(Data, Offset, ref ETen, (uint)Val);
		}
		/// <summary>
		/// Writes Val as high byte then low byte at Offset plus ETen, doubling any byte equal to 16
		/// and increasing ETen by one for each, so later items shift right. Example: 4112 gives
		/// high 16 and low 16, writes 16,16,16,16 and raises ETen by 2; 52501 gives 205,21 with
		/// ETen unchanged.
		/// </summary>
		private static void AddSQDItem(byte[] Data, int Offset, ref int ETen, uint Val)
		{
			Data[Offset + ETen] = (byte) ( Val / 256);
			if(Data[Offset + ETen] == 16)
			{
				ETen ++;
				Data[Offset + ETen] = 16;
			}
			Data[1 + Offset + ETen] = (byte) (Val % 256);
			if(Data[1+ Offset + ETen] == 16)
			{
				ETen ++;
				Data[1 + Offset + ETen]= 16;
			}
		}
		protected override void GetDemoData(
			ref RawPacket P, 
			int DType, 
			string DeviceTypeName)
		{
			// TickCount feeds the modulo terms below, so repeated demo reads return values that
			// move within small ranges.
			int time = System.Environment.TickCount;
			// A request with 16 at byte 0 and 5 at byte 2 gets only its first two bytes set to
			// 16,18, and nothing else is written.
			if(P.Data[0] == 16 && P.Data[2] == 5)
			{
				P.Data[0] = 16;
				P.Data[1]=18;
				return;
			}
			int EscCnt = 0;
			int Preamble = 0;

			int count = 0;
			// Only requests with 4 at byte 7 get data items; any other request gets just the
			// trailer written below at offset 9.
			int InSQD = P.Data[7];
			if(InSQD == 4)
			{
				P.Data[7] = 0x8a;
				byte[] incoming = new byte[260];
				// The request is copied first because P.Data is overwritten with reply values
				// while the addresses are still being read.
				memcpy(ref incoming,P.Data,  260);
				// Each address takes two bytes from offset 9 until the pair 16,3 is reached;
				// EscCnt skips the second byte of every doubled 16. Preamble rises with i, so it
				// counts items written, and each item occupies two bytes plus any escapes counted
				// in count.
				for(int i = Preamble; incoming[9 + i * 2 + EscCnt] != 16 || incoming[10 + i * 2 + EscCnt] != 3; Preamble ++, i ++)
				{
					int Adr= incoming[9 + i * 2 + EscCnt] * 256;
					// Example: request bytes 16,16,7 give high byte 16, EscCnt 1, low byte 7 read
					// one place later, so Adr is 4103.
					if(incoming[9 + i *2 + EscCnt] == 16)
					{
						EscCnt ++;
					}
					Adr += incoming[10 + i * 2+ EscCnt];
					if(incoming[10 + i * 2 + EscCnt] == 16)
					{
						EscCnt ++;
					}
					switch(Adr)
					{
						// Addresses without a case fall to default and return 0; listed ones
						// return the current clock parts, fixed numbers, or numbers that vary with
						// TickCount.
						case 1566: 
							RawPacket Pr = P;
							int dataOffset = 9 + Preamble * 2;
							AddSQDItem(Pr.Data, dataOffset, ref count, DateTime.Now.Second);
							break;
						case 1568: 
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, DateTime.Now.Minute);
							break;
						case 1570: 
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, DateTime.Now.Hour);
							break;
						case 1572: 
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, DateTime.Now.Day);
							break;
						case 1574: 
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, DateTime.Now.Month);
							break;
						case 1576: 
							// Year is sent as an offset from 1900.
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, DateTime.Now.Year - 1900);
							break;

							case 2000:
								AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 6000);
								break;
						case 2004:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1000 + time % 25);
							break;
						case 2006:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1005 + time % 25);
							break;
						case 2008:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1004 + time % 25);
							break;
						case 2012:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 5 + time % 3);
							break;
						case 2014:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1003 + time % 25);
							break;
						case 2034:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 480 + time % 3);
							break;
						case 2036: 
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 480 + time % 3);
							break;
						case 2038:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 480 + time % 3);
							break;
						case 2040:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 480 + time % 3);
							break;
						case 2026:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 277 + time % 2);
							break;
						case 2028: 
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 277 + time % 2);
							break;
						case 2030:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 277 + time % 2);
							break;
						case 2032:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 277 + time % 2);
							break;
						case 2060:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 956 + time % 50);
							break;
						case 2062:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 953 + time % 50);
							break;
						case 2064:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 957 + time % 50);
							break;
						case 0x812:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 955 + time % 50);
							break;
						case 2076:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1485 + time % 19);
							break;
						case 2078:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1487 + time % 19);
							break;
						case 2080:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1488 + time % 19);
							break;
						case 2082:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1484 + time % 19);
							break;
						case 2084:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 45 + time % 9);
							break;
						case 2086:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 47 + time % 9);
							break;
						case 2088:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 48 + time % 9);
							break;
						case 2090:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 44 + time % 9);
							break;
						case 2092:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1517 + time % 21);
							break;
						case 2094:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1516 + time % 21);
							break;
						case 2096:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1512 + time % 21);
							break;
						case 2098:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1515 + time % 21);
							break;
						case 3200:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 0);
							break;
						case 3202:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 0);
							break;
						case 3204:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1883u);
							break;
						case 3206:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 52501u);
							break;
						case 3208:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1);
							break;
						case 3210:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 2);
							break;
						case 3212:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 3);
							break;
						case 3214:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 4);
							break;
						case 3216:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 0);
							break;
						case 3218:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 0);
							break;
						case 3220:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1883u);
							break;
						case 3222:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 52501u);
							break;
						case 3224:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1u);
							break;
						case 3226:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 2u);
							break;
						case 3228:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 3u);
							break;
						case 3230:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 4u);
							break;
						case 3398:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1015);
							break;
						case 3400:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1012);
							break;
						case 3402:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1017);
							break;
						case 3404:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1016);
							break;
						case 3460:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1493);
							break;
						case 3462:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 48);
							break;
						case 3464:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1525);
							break;
						case 3240:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 52501u);
							break;
						case 3242:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1883u);
							break;
						case 3244:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 0u);
							break;
						case 3246:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 0u);
							break;
						case 3248:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 1u);
							break;
						case 3250:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 2u);
							break;
						case 3252:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 3u);
							break;
						case 3254:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 4u);
							break;
						case 3682:
							// These three addresses pack two clock parts into one word, high byte
							// first. Example: month 3, day 14 gives 3 * 256 + 14 = 782.
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, DateTime.Now.Month * 256 + DateTime.Now.Day);
							break;
						case 3684:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, (DateTime.Now.Year - 1900) * 256 + DateTime.Now.Hour);
							break;
						case 3686:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, DateTime.Now.Minute * 256 + DateTime.Now.Second);
							break;
						case 4038:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 0u);
							break;
						case 4042:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 0u);
							break;
						case 4048:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 254u);
							break;
						case 6460:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 0u);
							break;
						case 6464:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 0u);
							break;
						case 6468:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 0u);
							break;
						case 6472:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 0u);
							break;
						case 14560:
						case 14562:
						case 14564:
						case 14566:
						case 14568:
						case 14570:
						case 14572:
						case 14574:
						case 14576:
						case 14578:
						case 14580:
						case 14582:
						case 14584:
						case 14586:
						case 14588:
						case 14590:
						case 14592:
						case 14594:
						case 14596:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 200u);
							break;
						case 14600:
						case 14602:
						case 14604:
						case 14606:
						case 14608:
						case 14610:
						case 14612:
						case 14614:
						case 14616:
						case 14618:
						case 14620:
						case 14622:
						case 14624:
						case 14626:
						case 14628:
						case 14630: 
						case 14632: 
						case 14634: 
						case 14636:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 100u);
							break;
						// This address starts a 64-word block; a second address is read from the
						// bytes after it, reading one byte further when the first address byte was
						// 16.
						case 14598:
							//parse the incoming packet
							//38.4.8
							int Adr2 = incoming[11 + i * 2 + EscCnt] * 256;
							if(incoming[9 + i * 2 + EscCnt] == 16)
							{
								Adr2 += incoming[13 + i * 2  + EscCnt];
							}
							else
							{
								Adr2 += incoming[12 + i * 2 + EscCnt];
							}
							// Any second address below 136 returns three packed clock words
							// instead of samples.
							if((Adr2- 126) < 10)
							{
								AddSQDItem(P.Data, 9 + Preamble * 2, ref count, DateTime.Now.Month * 256 + DateTime.Now.Day);
								AddSQDItem(P.Data, 11 + Preamble * 2, ref count, (DateTime.Now.Year - 1900) * 256 + DateTime.Now.Hour);
								AddSQDItem(P.Data, 13 + Preamble * 2, ref count, DateTime.Now.Minute * 256 + DateTime.Now.Second);
							}
							else
							{
								// Otherwise 64 sine samples centred on 2048 with amplitude 1000
								// are written, with phase set by (Adr2 - 136) / 8 times 2 pi / 3.
								// Example: Adr2 136 gives phase 0, and sample 16 is sin(pi/2) *
								// 1000 + 2048 = 3048.
								int strt = (Adr2 -136) / 8;
								float phase = (float)(strt * 2 * PI / 3.0);
								for(int J = 0; J < 64; J ++)
								{
									AddSQDItem(P.Data, 9 + (J + Preamble) * 2, ref count, (int)(Math.Sin((float)J /64.0 * 2 * PI + phase) * 1000.0 + 2048));
								}
							}
							// Preamble advances by the block size and a 16,3 pair is written into
							// the copy just after the current position, so the loop ends on its
							// next check.
							Preamble += 64;
							i++;
							incoming[9 + (i + 1) * 2 + EscCnt] = 16;
							incoming[10 + (i + 1) * 2 + EscCnt] = 3;
							break;
						// Same block handling as above, with three clock words below 208 and phase
						// from (Adr3 - 208) / 24.
						case 14558:
							//38.4.9
							int Adr3 = incoming[11 + i * 2 + EscCnt] * 256;
							if(incoming[9 + i * 2 + EscCnt] == 16)
							{
								Adr3 += incoming[13 + i * 2  + EscCnt];
							}
							else
							{
								Adr3 += incoming[12 + i * 2 + EscCnt];
							}
							if((Adr3- 206) < 2)
							{
								AddSQDItem(P.Data, 9 + Preamble * 2, ref count, DateTime.Now.Month * 256 + DateTime.Now.Day);
								AddSQDItem(P.Data, 11 + Preamble * 2, ref count, (DateTime.Now.Year - 1900) * 256 + DateTime.Now.Hour);
								AddSQDItem(P.Data, 13 + Preamble * 2, ref count, DateTime.Now.Minute * 256 + DateTime.Now.Second);
							}
							else
							{
								int sect = (Adr3 - 208) /24;
								float phase = (float)(sect * 2 * PI / 3.0);
								for(int J = 0; J < 64; J ++)
								{
									AddSQDItem(P.Data, 9 + (J + Preamble) * 2, ref count, (int)(Math.Sin((float)J /64.0 * 2 * PI + phase) * 1000.0 + 2048));
								}
							}
							Preamble += 64;
							i++;
							incoming[9 + (i + 1) * 2 + EscCnt] = 16;
							incoming[10 + (i + 1) * 2 + EscCnt] = 3;
							break;
						default:
							AddSQDItem(P.Data, 9 + Preamble * 2, ref count, 0);

							break;
					}
				}
			}
			// The item area ends with 16,3, followed by a checksum byte.
			P.Data[9 + Preamble * 2 + count] = 16;
			P.Data[10 + Preamble * 2 + count] = 3;
			P.Data[11 + Preamble * 2 + count] = 0;
			// The checksum adds bytes from index 2 through the 16,3 pair into one byte with
			// wraparound, then negates it, so the bytes summed with it give zero modulo 256.
			// Example: a sum of 0x1234 keeps 0x34 and stores 0xCC.
			for(int j = 2; j < 11 + Preamble * 2 + count; j ++)
			{
				P.Data[11 + Preamble * 2 + count] += P.Data[j];
			}
			P.Data[11 + Preamble * 2 + count] = (byte)(-P.Data[11 + Preamble * 2 + count]);
			// Ten 254 bytes follow the checksum, the same value RxPacket strips when it leads a
			// new frame.
			P.Data[12 + Preamble * 2 + count] = 0xfe;
			P.Data[13 + Preamble * 2 + count] = 0xfe;
			P.Data[14 + Preamble * 2 + count] = 0xfe;
			P.Data[15 + Preamble * 2 + count] = 0xfe;
			P.Data[16 + Preamble * 2 + count] = 0xfe;
			P.Data[17 + Preamble * 2 + count] = 0xfe;
			P.Data[18 + Preamble * 2 + count] = 0xfe;
			P.Data[19 + Preamble * 2 + count] = 0xfe;
			P.Data[20 + Preamble * 2 + count] = 0xfe;
			P.Data[21 + Preamble * 2 + count] = 0xfe;
		}
	}
}
