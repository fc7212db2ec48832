/*
 * Encodes an INCOM packet into ten-byte ASCII frames, queues them on the port's transmit queue,
 * and checks received frames. Each frame is STX, a command digit, six payload characters written
 * least significant digit first, and a two-character checksum. The checksum makes the digit values
 * plus STX plus the checksum total zero modulo 256. SendPacket may queue a subnet addressing frame
 * before the command frame. For three specific command codes it also queues a data frame after it.
 * IsValid is attached to every queued frame.
 */
using System;
using QClass = System.Collections.Queue;

namespace Siemens.Automation.PMC.Comm
{
	public class INCOMProtocol : Protocol
	{
		public INCOMProtocol(Port P) : base(P)
		{
		}

		public void SendPacket(INCOMPacket Pkt, 
			LLICallback CB,
			Object CBP, Object CBP2,
			string Name)
		{
			// Frame layout: byte 0 STX, byte 1 command digit, bytes 2-7 payload, bytes 8-9
			// checksum low nibble then high nibble.
			ValidPacket V = new ValidPacket();
			V.Byte = new byte[10];
			V.Byte[0] = 0x02;
			V.Byte[1] = (byte)(Pkt.CD + '0');

			// BCD packets split data bytes into decimal digits and others into hex nibbles; with
			// Radix 10 no digit exceeds 9, so the later hex fix-up leaves them unchanged.
			int Radix;
			if(Pkt.BCD != 0)
				Radix = 10;
			else
				Radix = 16;

			V.Subnetworked = Pkt.SubNetworked;

			IsPktValid IP = new IsPktValid(IsValid);

			// Subnetworked CD 1 packets first queue a separate frame with the subnet master
			// address and no callback, so it goes out ahead of the command frame.
			if(Pkt.SubNetworked && Pkt.CD == 1)
			{
				V.Byte[2] = (byte)'3';
				V.Byte[3] = (byte)'D';
				V.Byte[4] = (byte)'1';
				// Address nibbles are written low first: 0x2A5 gives '5', then 10+'0' (':' later
				// moved to 'A'), then '2'.
				V.Byte[5] = (byte)(Pkt.SubnetMasterAddress	   % 16   + '0');
				V.Byte[6] = (byte)((Pkt.SubnetMasterAddress/16	 % 16)  + '0');
				V.Byte[7] = (byte)((Pkt.SubnetMasterAddress/256 % 16)  + '0');
			
				byte Sum = 0;
				Sum += (byte)(2);										//STX
				Sum += (byte)(Pkt.CD);									//CD
				
				Sum += (byte)(3);										//DI = 3D1
				Sum += (byte)(0xD);
				Sum += (byte)(1);
				
				Sum +=(byte)(Pkt.SubnetMasterAddress		   % 16);
				Sum +=(byte)((Pkt.SubnetMasterAddress/16	 % 16));
				Sum +=(byte)((Pkt.SubnetMasterAddress/256 % 16));
				// Byte arithmetic wraps modulo 256, so this gives the value that brings the total
				// back to zero; a sum of 0x1C gives 0xE4, sent as '4' then 'E'.
				Sum = (byte)(256 - Sum);
			
				V.Byte[8] = (byte)((Sum % 16) + '0');
				V.Byte[9] = (byte)((Sum /16)  + '0');
			
				for(int i = 2 ; i <= 9 ; ++i)
				{
					// Values 10-15 land on ':'..'?' after adding '0'; adding 7 moves them to
					// 'A'..'F'.
					if(V.Byte[i]  > '9' && V.Byte[i]  < 'A')
						V.Byte[i] +=7;								//convert to HEX
				}

				V.CallBack = null;
				V.CallBackParm = CBP;
				V.CallBackParm2 = null;
				V.IsValid = IP;
				V.Name = Pkt.Name;
				V.Response = Pkt.Response;

				P.TxPktQ.Enqueue(V);

				// A new frame object is started for the command itself, because the previous one
				// is already in the queue and must not be overwritten.
				V = new ValidPacket();
				V.Byte = new byte[10];
				V.Byte[0] = 0x02;
				V.Byte[1] = (byte)(Pkt.CD + '0');
				V.Subnetworked = Pkt.SubNetworked;
			}

			if(Pkt.CD == 1)
			{
				if(Pkt.SubNetworked)
				{
					// The subnetworked command frame sends '0' as its command digit and moves
					// SCOMM after the address; the checksum reads byte 1, so the CD term becomes
					// 0.
					V.Byte[1] = (byte)'0';
					V.Byte[2] = (byte)(Pkt.INST	+ '0');
					V.Byte[3] = (byte)(Pkt.COMM + '0');
					V.Byte[4] = (byte)(Pkt.Addr		 % 16	+ '0');
					V.Byte[5] = (byte)((Pkt.Addr/16	 % 16)  + '0');
					V.Byte[6] = (byte)((Pkt.Addr/256 % 16)  + '0');
					V.Byte[7] = (byte)(Pkt.SCOMM	+ '0');
				}
				else
				{
					V.Byte[2] = (byte)(Pkt.INST	+ '0');
					V.Byte[3] = (byte)(Pkt.COMM + '0');
					V.Byte[4] = (byte)(Pkt.SCOMM	+ '0');
					V.Byte[5] = (byte)(Pkt.Addr		 % 16	+ '0');
					V.Byte[6] = (byte)((Pkt.Addr/16	 % 16)  + '0');
					V.Byte[7] = (byte)((Pkt.Addr/256 % 16)  + '0');
				}
			}
			else
			{
				// Each of the three data bytes becomes two digits, least significant first.
				V.Byte[2] = (byte)(Pkt.Data[0]		% Radix	   + '0');
				V.Byte[3] = (byte)((Pkt.Data[0]/Radix	% Radix) + '0');

				V.Byte[4] = (byte)(Pkt.Data[1]		% Radix	   + '0');
				V.Byte[5] = (byte)((Pkt.Data[1]/Radix	% Radix) + '0');

				V.Byte[6] = (byte)(Pkt.Data[2]		% Radix	   + '0');
				V.Byte[7] = (byte)((Pkt.Data[2]/Radix	% Radix) + '0');
			}

			byte Sum1 = 0;
			Sum1 += (byte)(2);										//STX
			// Uses the digit actually written in byte 1 rather than Pkt.CD, which differs in the
			// subnetworked case where byte 1 was overwritten with '0'.
			Sum1 += (byte)(V.Byte[1] - '0');						//CD
			
			if(Pkt.CD == 1)
			{
				// Field order differs between the two CD 1 layouts, but the sum covers the same
				// values either way.
				Sum1 += (byte)(Pkt.INST);								//Rest
				Sum1 += (byte)(Pkt.COMM);
				Sum1 += (byte)(Pkt.SCOMM);
				Sum1 += (byte)(Pkt.Addr		 % 16);
				Sum1 += (byte)((Pkt.Addr/16	 % 16));
				Sum1 += (byte)((Pkt.Addr/256 % 16));
			}
			else
			{
				Sum1 += (byte)(Pkt.Data[0]	   % Radix);			//Rest
				Sum1 += (byte)((Pkt.Data[0]/Radix % Radix));
				Sum1 += (byte)(Pkt.Data[1]	   % Radix);
				Sum1 += (byte)((Pkt.Data[1]/Radix % Radix));
				Sum1 += (byte)(Pkt.Data[2]	   % Radix);
				Sum1 += (byte)((Pkt.Data[2]/Radix % Radix));
			}

			Sum1 = (byte)(256 - Sum1);

			V.Byte[8] = (byte)((Sum1 %16)	+ '0');
			V.Byte[9] = (byte)((Sum1/16)  + '0');

			for(int i = 2 ; i <= 9 ; ++i)
			{
				if(V.Byte[i]  > '9' && V.Byte[i]  < 'A')
					V.Byte[i] +=7;								//convert to HEX
			}

			V.CallBack= CB;
			V.CallBackParm= CBP;
			V.CallBackParm2= CBP2;

			V.IsValid = IP;
			V.Name = Pkt.Name;
			V.Response = Pkt.Response;

			// For these three command codes the command frame drops CallBackParm2; the follow-up
			// frame queued below carries CBP2 instead.
			if(Pkt.CD == 1 && Pkt.INST==3 && Pkt.COMM==0 && Pkt.SCOMM==0x0F)
				V.CallBackParm2 = null;

			if(Pkt.CD == 1 && Pkt.INST==3 && Pkt.COMM==0xD && Pkt.SCOMM==0)
				V.CallBackParm2 = null;

			if(Pkt.CD == 1 && Pkt.INST==3 && Pkt.COMM==0xC && Pkt.SCOMM==0x0F)
				V.CallBackParm2 = null;


			V.PortType = P.PortType;
			V.DeviceType = Pkt.DeviceType;
			V.DeviceTypeName = Name;
			P.TxPktQ.Enqueue(V);

			if(Pkt.CD == 1 && Pkt.INST==3 && Pkt.COMM==0 && Pkt.SCOMM==0x0F)
			{
				V = new ValidPacket();
				V.Subnetworked = Pkt.SubNetworked;
				V.Byte = new byte[10];
				V.Byte[0] = 0x02;
				V.Byte[1] = (byte)'0';
				/// Bei dem Details legt immer das Letzte Byte hinten.
				String S = new string('0',7); 
				// X6 yields uppercase hex digits, so bytes 2-7 need no conversion; they are
				// reversed so the least significant comes first, e.g. 0x01A2B3 sends
				// '3','B','2','A','1','0'.
				S = String.Format("{0:X6}",Pkt.ExpBufNum);

				V.Byte[2] = (byte)S[5];
				V.Byte[3] = (byte)S[4];
				V.Byte[4] = (byte)S[3];
				V.Byte[5] = (byte)S[2];
				V.Byte[6] = (byte)S[1];
				V.Byte[7] = (byte)S[0];

				Sum1 = 0;
				Sum1 += (byte)(2);										//STX
				// The six nibbles are summed numerically; the command digit is '0' and adds
				// nothing.
				Sum1 += (byte)(Pkt.ExpBufNum		 %16);				//Rest
				Sum1 += (byte)((Pkt.ExpBufNum/16	 %16));
				Sum1 += (byte)((Pkt.ExpBufNum/256	 %16));
				Sum1 += (byte)((Pkt.ExpBufNum/4096	%16));
				Sum1 += (byte)((Pkt.ExpBufNum/65536	%16));
				Sum1 += (byte)((Pkt.ExpBufNum/1048576 %16));

				Sum1 = (byte)(256 - Sum1);

				V.Byte[8] = (byte)((Sum1 %16)	+ '0');
				V.Byte[9] = (byte)((Sum1/16)  + '0');

				// Only the checksum characters can still hold '0'-based values above '9' here.
				for(int i = 8 ; i <= 9 ; ++i)
				{
					if(V.Byte[i]  > '9' )
						V.Byte[i] +=7;								//convert to HEX
				}

				V.CallBack= CB;
				V.CallBackParm= CBP;
				V.CallBackParm2= CBP2;
				IP = new IsPktValid(IsValid);
				V.IsValid = IP;
				V.Name = Pkt.Name;
				V.Response = Pkt.Response;

				V.PortType = P.PortType;
				V.DeviceType = Pkt.DeviceType;
				V.DeviceTypeName = Name;
				P.TxPktQ.Enqueue(V);
			}
			else if(Pkt.CD == 1 && Pkt.INST==3 && Pkt.COMM == 0xD && Pkt.SCOMM==0)
			{
				// Follow-up frame sends the three SANum bytes as two hex digits each, low nibble
				// first.
				V = new ValidPacket();
				V.Subnetworked = Pkt.SubNetworked;
				V.Byte = new byte[10];
				V.Byte[0] = 0x02;	// 02D 3 0D00 XX YY ZZ SUM SUM
				V.Byte[1] = (byte)'0';

				V.Byte[2] = (byte)(Pkt.SANum[0] %16	  + '0');
				V.Byte[3] = (byte)((Pkt.SANum[0]/16	  %16)	+ '0');
				V.Byte[4] = (byte)(Pkt.SANum[1] %16	  + '0');
				V.Byte[5] = (byte)((Pkt.SANum[1]/16	  %16)	+ '0');
				V.Byte[6] = (byte)(Pkt.SANum[2] %16	  + '0');
				V.Byte[7] = (byte)((Pkt.SANum[2]/16	  %16)	+ '0');

				Sum1 = 0;
				Sum1 += (byte)(2);										//STX
				Sum1 += (byte)(Pkt.SANum[0] %16);		//Rest
				Sum1 += (byte)((Pkt.SANum[0]/16 %16));
				Sum1 += (byte)(Pkt.SANum[1] %16);
				Sum1 += (byte)((Pkt.SANum[1]/16 %16));
				Sum1 += (byte)(Pkt.SANum[2] %16);
				Sum1 += (byte)((Pkt.SANum[2]/16 %16));

				Sum1 = (byte)(256 - Sum1);

				V.Byte[8] = (byte)((Sum1 %16)	+ '0');
				V.Byte[9] = (byte)((Sum1/16)  + '0');

				for(int i = 2 ; i <= 9 ; ++i)
				{
					if(V.Byte[i]  > '9' )
						V.Byte[i] +=7;								//convert to HEX
				}

				V.CallBack= CB;
				V.CallBackParm= CBP;
				V.CallBackParm2= CBP2;
				IP = new IsPktValid(IsValid);
				V.IsValid = IP;
				V.Name = Pkt.Name;
				V.Response = Pkt.Response;

				V.PortType = P.PortType;
				V.DeviceType = Pkt.DeviceType;
				V.DeviceTypeName = Name;
				P.TxPktQ.Enqueue(V);
			}
			else if(Pkt.CD == 1 && Pkt.INST==3 && Pkt.COMM == 0xC && Pkt.SCOMM==0x0F)
			{
				// Same SANum frame layout as the previous branch, queued after the command frame
				// for COMM 0xC, SCOMM 0x0F.
				V = new ValidPacket();
				V.Subnetworked = Pkt.SubNetworked;
				V.Byte = new byte[10];
				V.Byte[0] = 0x02;
				V.Byte[1] = (byte)'0';

				V.Byte[2] = (byte)(Pkt.SANum[0] %16	  + '0');
				V.Byte[3] = (byte)((Pkt.SANum[0]/16	  %16)	+ '0');
				V.Byte[4] = (byte)(Pkt.SANum[1] %16	  + '0');
				V.Byte[5] = (byte)((Pkt.SANum[1]/16	  %16)	+ '0');
				V.Byte[6] = (byte)(Pkt.SANum[2] %16	  + '0');
				V.Byte[7] = (byte)((Pkt.SANum[2]/16	  %16)	+ '0');
			
				Sum1 = 0;
				Sum1 += (byte)(2);										//STX
				Sum1 += (byte)(Pkt.SANum[0] %16);		//Rest
				Sum1 += (byte)((Pkt.SANum[0]/16 %16));
				Sum1 += (byte)(Pkt.SANum[1] %16);
				Sum1 += (byte)((Pkt.SANum[1]/16 %16));
				Sum1 += (byte)(Pkt.SANum[2] %16);
				Sum1 += (byte)((Pkt.SANum[2]/16 %16));

				Sum1 = (byte)(256 - Sum1);

				V.Byte[8] = (byte)((Sum1 %16)	+ '0');
				V.Byte[9] = (byte)((Sum1/16)  + '0');

				for(int i = 2 ; i <= 9 ; ++i)
				{
					if(V.Byte[i]  > '9' )
						V.Byte[i] +=7;								//convert to HEX
				}

				V.CallBack= CB;
				V.CallBackParm= CBP;
				V.CallBackParm2= CBP2;
				IP = new IsPktValid(IsValid);
				V.IsValid = IP;
				V.Name = Pkt.Name;
				V.Response = Pkt.Response;

				V.PortType = P.PortType;
				V.DeviceType = Pkt.DeviceType;
				V.DeviceTypeName = Name;
				P.TxPktQ.Enqueue(V);
			}


		}


		/// <summary>
		/// Rejects a frame whose byte 1 holds the raw value 1 or 3. Otherwise it recomputes the
		/// checksum over bytes 0-7 and compares it with bytes 8 (low) and 9 (high).
		/// </summary>
		public override bool IsValid(RawPacket Pkt)
		{
			if(Pkt.Data[1] == 1 || Pkt.Data[1] == 3)
				return false;

			byte Sum = 0;											//Fehlersicherung

			int i;

			for(i = 0 ; i < 8 ; ++i)
			{
				// Bytes below '0', such as STX, count at their raw value; '0'..'?' count as 0-15,
				// and letters are offset by '7', so 'A' counts as 10.
				if(Pkt.Data[i] < '0')
					Sum +=Pkt.Data[i];
				else
				if(Pkt.Data[i] < '@')
					Sum += (byte)(Pkt.Data[i] - '0');		//Zahlen
				else
					Sum += (byte)(Pkt.Data[i] - '7');		//Buchstaben
			}

			// A frame whose bytes 0-7 sum to 0x1C must carry '4' in byte 8 and 'E' in byte 9 to
			// match 0xE4.
			Sum = (byte)(256 - Sum);

			byte Sum1;
			if(Pkt.Data[8] < '@')
				Sum1 = (byte)(Pkt.Data[8]-'0');
			else
				Sum1 = (byte)(Pkt.Data[8]-'7');

			if(Pkt.Data[9] < '@')
				Sum1 +=(byte)(16*(Pkt.Data[9]-'0'));
			else
				Sum1 +=(byte)(16*(Pkt.Data[9]-'7'));


			if(Sum != Sum1)
				return false;

			return true;
		}


	}
}
