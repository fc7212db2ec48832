using System;
using System.Collections;
using System.Diagnostics;
using System.Messaging;
using System.Runtime.Remoting;
using System.Text.RegularExpressions;

using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver;

namespace Siemens.Automation.PMC.Driver.SEA
{	
	public partial class DDI4720: DDI
	{
        /// <summary>
		/// Receive() is used to process raw command packets and extract data and addresses
		/// </summary>
		/// <param name="Pkt"> Packet Received</param>
		///	<param name="Err"> Error Code returned</param>
		///	<param name="P1"> Parameter 1</param>
		///	<param name="P2"> Parameter 2</param>
		/// <param name="PktFrame"> Byte Array</param>
		/// 
        public override void   Receive(RawPacket Pkt, uint Err,object P1,object P2, Byte[] PktFrame) 
		{ 
			int				Level = 1;
			ushort			b, e = 0;

			byte			Instance, Class, Qualifier;
			bool			FoundReg;
			int				i;
			SBPPacket		SendPkt;
			SBPPacket		SendPkt2;

			LogWriteEntry((LogLevel)Level, 
                "DDI4720: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len,
                System.Diagnostics.EventLogEntryType.Information);

			base.Receive(Pkt, Err, P1, P2, PktFrame);
			if(Failed)
			{
				return;
			}

			e = 0;
			if(PktFrame.Length >= 8)
			{
				e = (ushort)(PktFrame[6] + PktFrame[7]*256);
			}
			if(e > 4096)
			{ // Message is too big
				return;
			}

            if (e <= 6)
            {
                return;
            }

			b = 8;
			Qualifier = PktFrame[5];


			if((Pkt.MsgT & MsgT.ERTN) != 0)
			{ // ERTN's are always error messages
				return;
			}

			while (b <= e)
			{
				Instance = PktFrame[b++];
				Class = PktFrame[b++];

				FoundReg = false;
				for (i = 0; !FoundReg && (i < NumRegs); i++)
				{
					if((Class == 0xA4) && (Qualifier == 5))
					{
						Instance = 0;
					}
					if(RegPktInfos[i].ClassSubClass == Class &&
						RegPktInfos[i].Instance == Instance &&
						RegPktInfos[i].Qualifier == Qualifier)
                    {
                        if (i >= (int)Reg.I_WF_TYPE0 &&
                            i < (int)Reg.V_WF_TYPE0)
                        {
                            //waveform header just received. Now request the actual waveform data.
                            SendPkt = new SBPPacket();
                            SendPkt.Data = new byte[1000];
                            SendPkt.DevT = DevT.STANDoPC;
                            SendPkt.MsgT = MsgT.NRML;

                            //following are interface controller-specific
                            SendPkt.Data[0] = 0x40;
                            SendPkt.Data[1] = 0x85;
                            SendPkt.Data[2] = 0x0C;
                            SendPkt.Data[3] = 0x00;
                            //---------------------
                            SendPkt.Data[4] = 5;//Qualifier
                            SendPkt.Addr = (byte)Address;
                            SendPkt.Response = true;
                            SendPkt.Name = Name;

                            SendPkt.Data[7] = RegPktInfos[LastWaveRead].Instance;// Set the read request instance piece
                            SendPkt.Data[8] = RegPktInfos[LastWaveRead].ClassSubClass;// Set the read request class piece
                            if (LastWaveRead >= (int)Reg.I_WF_TYPE1_X1 && LastWaveRead <= (int)Reg.I_WF_TYPE1_X8 &&
                                Regs[LastWaveRead].OutValue[0] == 2)
                            {
                                SendPkt.Data[7] += 16;
                            }
                            if (LastWaveRead == (int)Reg.V_WF_TYPE0_CPT_MODE &&
                                Regs[(int)Reg.V_WF_TYPE0_CPT_MODE].OutValue[0] == 2)
                            {
                                SendPkt.Data[7] += 16;
                            }

                            if ((LastWaveRead >= (int)Reg.I_WF_TYPE0_X1 && LastWaveRead <= (int)Reg.I_WF_TYPE0_X8) ||
                                (LastWaveRead >= (int)Reg.I_WF_TYPE2_X1 && LastWaveRead <= (int)Reg.I_WF_TYPE2_X8))
                            {//for capture waveforms
                                Regs[(int)Reg.V_WF_TYPE0].GetRequest = false;//disable request for header of capture to prevent unnecessary wakeup after waveform data read
                            }
                            else
                            {//for recorder header
                                Regs[(int)Reg.I_WF_TYPE0 + ((LastWaveRead - (int)Reg.V_WF_TYPE0_CPT_MODE) % 8)].GetRequest = false;//disable request for header of recorder to prevent unnecessary wakeup after waveform data read
                            }

                            //the SBPPacket::Len does NOT contain +1 here. Need +1 since it is computed as (Data+Adder)*(trans_size(byte)+adder
                            SetUShort(ref SendPkt.Data, (int)SBPPacket.Offsets.Len, (ushort)12);
                            SetInt(ref SendPkt.Data, 9, Int(PktFrame, b));
                            if (LastWaveRead >= (int)Reg.I_WF_TYPE0_X1 && LastWaveRead <= (int)Reg.I_WF_TYPE0_X8)
                            {// if reading data from PC#2...
                                ushort dtemp;
                                dtemp = UShort(SendPkt.Data, 11);
                                SetUShort(ref SendPkt.Data, 11, UShort(SendPkt.Data, 9));
                                SetUShort(ref SendPkt.Data, 9, dtemp);
                            }
                            SendPkt.Len = (byte)(SendPkt.Data[(int)SBPPacket.Offsets.Len] + 1);

                            S.SendPacket(SendPkt, LCB, this, SendPkt, TypeName);
                        }

                        else if (i == (int)Reg.V_WF_TYPE0)
                        {
                            SendPkt2 = new SBPPacket();
                            SendPkt2.Data = new byte[1000];
                            SendPkt2.DevT = DevT.STANDoPC;
                            SendPkt2.MsgT = MsgT.NRML;
                            SendPkt2.Data[0] = 0x40;
                            SendPkt2.Data[1] = 0x85;
                            SendPkt2.Data[2] = 0x0C;
                            SendPkt2.Data[3] = 0x00;
                            SendPkt2.Data[4] = 5;//Qualifier
                            SendPkt2.Addr = (byte)Address;
                            SendPkt2.Response = true;
                            SendPkt2.Name = Name;

                            SendPkt2.Data[8] = RegPktInfos[LastWaveRead].ClassSubClass;// Set the read request class piece
                                                                                       
                            Regs[(int)Reg.V_WF_TYPE0].Valuememcpy(0, PktFrame, b, Regs[(int)Reg.V_WF_TYPE0].Info.Size);
                            Regs[(int)Reg.V_WF_TYPE0].ValueSet = true;
                            Regs[(int)Reg.V_WF_TYPE0].GetRequest = false;
                            PktFrame[b]--;// decrement the channel select byte becaues DC bus voltage is in channel 1 not channel 0
                            
                            
                            for (int x = (int)Reg.I_WF_TYPE0_X1; x <= (int)Reg.I_WF_TYPE0_X8; x++)
                            {
                                SendPkt2.Data[7]  = RegPktInfos[x].Instance;// Set the read request instance piece
                                if (Regs[x].GetRequest)
                                {
                                    if (Regs[x].OutValue[0] > Short(PktFrame, b + 2))
                                    {//if channel doesn't exist
                                        ReadingWave = false;
                                        Regs[x].ValueSet= false;
                                        Regs[(int)Reg.I_WF_TYPE0_X1].ValueSetInt(8, 0);
                                        Regs[(int)Reg.I_WF_TYPE0_X2].ValueSetInt(8, 0);
                                        Regs[(int)Reg.I_WF_TYPE0_X3].ValueSetInt(8, 0);
                                        Regs[(int)Reg.I_WF_TYPE0_X4].ValueSetInt(8, 0);
                                        Regs[(int)Reg.I_WF_TYPE0_X5].ValueSetInt(8, 0);
                                        Regs[(int)Reg.I_WF_TYPE0_X6].ValueSetInt(8, 0);
                                        Regs[(int)Reg.I_WF_TYPE0_X7].ValueSetInt(8, 0);
                                        Regs[(int)Reg.I_WF_TYPE0_X8].ValueSetInt(8, 0);
                                        Regs[x].GetRequest = false;
                                        Regs[x].DoCallBacks();
                                    }
                                    else
                                    {
                                        if (Regs[x].OutValue[0] != Short(PktFrame, b + 2))
                                        {
                                            PktFrame[b] -= (byte)(PktFrame[b+2] - Regs[x].OutValue[0]);
                                            PktFrame[b + 2] = Regs[x].OutValue[0];
                                        }
                                        PktFrame[b + 2] = 1;//force second read for x2, etc to have an index of 1 since
                                                            //the device rejects read requests of an index that is different than that of 
                                                            //the first request.
                                        SetUShort(ref SendPkt2.Data, (int)SBPPacket.Offsets.Len, (ushort)12);
                                        SendPkt2.Len = (byte)(SendPkt2.Data[(int)SBPPacket.Offsets.Len] + 1);

                                        SetInt(ref SendPkt2.Data, 9, Int(PktFrame, b));
                                        ushort dtemp;
                                        dtemp = UShort(SendPkt2.Data, 11);
                                        SetUShort(ref SendPkt2.Data, 11, UShort(SendPkt2.Data, 9));
                                        SetUShort(ref SendPkt2.Data, 9, dtemp);

                                        S.SendPacket(SendPkt2, LCB, this, SendPkt2, TypeName);
                                    }
                                }
                            }
                        }
                        else if (i >= (int)Reg.I_WF_TYPE0_X1 && i <= (int)Reg.I_WF_TYPE0_X8)
                        {
                            //waveform header for PC #2 just received. Now request the actual waveform data.


                            int LastWaveChannel = (PktFrame[b - 2]) - 16 + (int)Reg.I_WF_TYPE0_X1;
                            if (LastWaveChannel < (int)Reg.I_WF_TYPE0_X1 || LastWaveChannel > (int)Reg.I_WF_TYPE0_X8)
                            {
                                LastWaveChannel = i;
                            }

                            ReadingWave = false;
                            Regs[LastWaveChannel].GetRequest = false;

                            //have to do memcpy since Register is of fixed size (buffer can only hold 1 waveform)

                            if (Regs[(int)Reg.V_WF_TYPE0].Value[2] != 0)//signal is available
                            {
                                long waveLen = ((long)UInt(PktFrame, b + 8) * 2) + 52; // channel size * waveform length + header bytes
                                int byteLen = (int)Math.Min(waveLen, Math.Min((int)Regs[LastWaveChannel].Info.Size, PktFrame.Length - b));
                                Regs[LastWaveChannel].Valuememcpy(0, PktFrame, b, byteLen);
                                Regs[LastWaveChannel].ValueSet = true;
                            }
                            else
                            {
                                Regs[LastWaveChannel].ValueSet = false;
                            }
                            Regs[LastWaveChannel].DoCallBacks();

                            b += (ushort)(36 + PktFrame[b + 4] * ((PktFrame[b + 8] * 2) + 16));
                            b -= Regs[i].Info.Size;// Used to set PktFrame serch index
                        }
                        else if (i >= (int)Reg.V_WF_TYPE0_CPT_MODE && i <= (int)Reg.I_WF_TYPE2_X8)// This catches Capture & Recorder Waveforms
                        {
                            //waveform header for PC #1 just received. Now request the actual waveform data.

                            ReadingWave = false;
                            LogMsg("Received CAPTURE waveform. LastWaveRead (" + LastWaveRead + ") = " + Regs[LastWaveRead].Info.Name, DDI.LogType.Waveforms);
                            
                            //have to do memcpy since Register is of fixed size (buffer can only hold 1 waveform)

                            if (LastWaveRead >= (int)Reg.V_WF_TYPE0_CPT_MODE && LastWaveRead < (int)Reg.I_WF_TYPE0_X1)
                            {// if its a recorder waveform, then copy it according to its channel (to make life easier for the app)
                                int Chan = PktFrame[b + 36];
                                int j;
                                for (j = 0; j < 8; j++)
                                {
                                    Regs[(int)Reg.I_WF_TYPE1_X1 + j].ValueSet = false;
                                }
                                if (Chan > 7)
                                {
                                    Chan = 0;
                                }
                                if (Chan >= 6)
                                {
                                    Chan = 13 - Chan;
                                }
                                Regs[(int)Reg.I_WF_TYPE1_X1 + Chan].Valuememcpy(0, PktFrame, b, Regs[(int)Reg.I_WF_TYPE1_X1 + Chan].Info.Size);
                                Regs[(int)Reg.I_WF_TYPE1_X1 + Chan].ValueSet = true;
                                if (Regs[(int)Reg.I_WF_TYPE1_X1 + Chan].Value[2]== 0)
                                {//waveform not captured
                                    Regs[(int)Reg.I_WF_TYPE1_X1 + Chan].ValueSet = false;
                                    LogMsg("No wave captured yet. LastWaveRead (" + LastWaveRead + ") = " + Regs[LastWaveRead].Info.Name, DDI.LogType.Waveforms);
                                }
                            }
                            else// its capture waveform
                            {
                                if ((PktFrame.Length - b) > Regs[LastWaveRead].Info.Size)
                                {
                                    Regs[LastWaveRead].Valuememcpy(0, PktFrame, b, Regs[LastWaveRead].Info.Size);
                                }
                                else
                                {
                                    Regs[LastWaveRead].Valuememcpy(0, PktFrame, b, PktFrame.Length - b);
                                }
                                Regs[LastWaveRead].ValueSet = true;
                            }
                
                            Regs[LastWaveRead].GetRequest = false;
                            Regs[LastWaveRead].DoCallBacks();

                            b += (ushort)(36 + PktFrame[b + 4] * ((PktFrame[b + 8] * 2) + 16));
                            b -= Regs[i].Info.Size;// Used to set PktFrame serch index
                        }
                        else if((i >= (int)Reg.I_SS_CFG && i <= (int)Reg.I_SS_DATA_REQ) && Qualifier == 2)
                        {//Serial Scan
                            //data is arranged in reg groups of 20 starting at reg 694
                            i = ((i-(int)Reg.I_SS_CFG)/MAX_SSREG_4720)*MAX_SSREG_4720 + (int)Reg.I_SS_CFG;
                            
                            if (PktFrame[(int)SBPPacket.Offsets.MsgID] == 0x8E)
                            {//it was an NTFY Msg
                                for (int k = 0; k < MAX_SSREG_4720; k++)
                                {
                                    Regs[(i + k)].SetRequest = false;
                                }
                            }
                            else
                            {
                                Regs[i].Valuememcpy(0, PktFrame, b, Regs[i].Info.Size);
                                Regs[i + 1].Valuememcpy(0, PktFrame, b + 4, Regs[i + 1].Info.Size);
                                Regs[i + 2].Valuememcpy(0, PktFrame, b + 8, Regs[i + 2].Info.Size);
                                Regs[i + 3].Valuememcpy(0, PktFrame, b + 12, Regs[i + 3].Info.Size);
                                Regs[i + 4].Valuememcpy(0, PktFrame, b + 20, Regs[i + 4].Info.Size);
                                Regs[i + 5].Valuememcpy(0, PktFrame, b + 28, Regs[i + 5].Info.Size);
                                Regs[i + 6].Valuememcpy(0, PktFrame, b + 32, Regs[i + 6].Info.Size);
                                Regs[i + 7].Valuememcpy(0, PktFrame, b + 34, Regs[i + 7].Info.Size);
                                Regs[i + 8].Valuememcpy(0, PktFrame, b + 36, Regs[i + 8].Info.Size);
                                Regs[i + 9].Valuememcpy(0, PktFrame, b + 38, Regs[i + 9].Info.Size);
                                Regs[i + 10].Valuememcpy(0, PktFrame, b + 40, Regs[i + 10].Info.Size);
                                Regs[i + 11].Valuememcpy(0, PktFrame, b + 42, Regs[i + 11].Info.Size);
                                Regs[i + 12].Valuememcpy(0, PktFrame, b + 44, Regs[i + 12].Info.Size);
                                Regs[i + 13].Valuememcpy(0, PktFrame, b + 46, Regs[i + 13].Info.Size);
                                Regs[i + 14].Valuememcpy(0, PktFrame, b + 48, Regs[i + 14].Info.Size);
                                Regs[i + 15].Valuememcpy(0, PktFrame, b + 50, Regs[i + 15].Info.Size);
                                Regs[i + 16].Valuememcpy(0, PktFrame, b + 52, Regs[i + 16].Info.Size);
                                Regs[i + 17].Valuememcpy(0, PktFrame, b + 54, Regs[i + 17].Info.Size);
                                Regs[i + 18].Valuememcpy(0, PktFrame, b + 56, Regs[i + 18].Info.Size);
                                Regs[i + 19].Valuememcpy(0, PktFrame, b + 60, Regs[i + 19].Info.Size);

                                for (int k = 0; k < MAX_SSREG_4720; k++)
                                {
                                    Regs[(i + k)].ValueSet = true;                               
                                    Regs[(i + k)].GetRequest = false;
                                    Regs[(i + k)].DoCallBacks();
                                }
                            }
                            i += 19;//Used to set next Reg read to continue through loop (19 will be incremented again below)
                            b += (ushort)(68 - Regs[i].Info.Size);// Used to set PktFrame serch index
                        }
                        else if((i >= (int)Reg.I_SCAN_LOG1_X && i <= (int)Reg.I_SCAN_LOG7_X) && Qualifier == 0)
                        {//Serial Scan Info specially
                            //data is arranged in reg groups of 2 starting at reg 670
                            int SSIndex = i;
                            int SSNoInst = 2;
                            int SSLogBase = 0;
                            SSLogBase = 7-(((int)Reg.I_SCAN_LOG7_X-SSIndex)/SSNoInst);
                            int bb2 = b;
                            if(b + Regs[i].Info.Size < 3500)
                            {
                            Regs[i].Valuememcpy(0, PktFrame, b, Regs[i].Info.Size);
                            }
                            Regs[i].ValueSet = true;                               
                            Regs[i].GetRequest = false;
                            Regs[i].DoCallBacks();
                            if(b + Regs[i+1].Info.Size < 3500)
                            {
                            Regs[i+1].Valuememcpy(0, PktFrame, b+2, Regs[i+1].Info.Size);
                            }
                            Regs[i+1].ValueSet = true;                               
                            Regs[i+1].GetRequest = false;
                            Regs[i+1].DoCallBacks();

                            SSInfoRcvd(SSLogBase, PktFrame, bb2);
                        }
                        else if((i >= (int)Reg.I_SS_LOG_REC1 && i <= (int)Reg.I_SS_LOG_REC8) && Qualifier == 5)
                        {//Serial Scan Data specially
                            //data is arranged in reg groups of 8 starting at reg 686
                            int SSLogIndex = PktFrame[b-2];
                            ushort USSSeq = UShort(PktFrame, b);
                            ushort USSNFlag = UShort(PktFrame, b+2);
                            uint USSBytes = UInt(PktFrame, b+4);
                            DateTime USSTimeGen = UIntToDateTime ( UInt(PktFrame, b+8));
                            uint USSUSec = UInt(PktFrame, b+12);
                            uint USSIntv = UInt(PktFrame, b+16);

                            Regs[i].ValueSet = true;                               
                            Regs[i].GetRequest = false;
                            Regs[i].DoCallBacks();

                            SSDataRcvd(SSLogIndex, PktFrame, b);

                            b += 4;// For Seq & N-Flag
                            b += 4;// For Bytes Count
                            b += (ushort)(8 + (USSBytes*4));// For Gen Time, USec & Data
                            b -= Regs[i].Info.Size;// Used to set PktFrame serch index
                        }
                        else if ((i >= (int)Reg.I_TOOLSET_X1 && i <= (int)Reg.I_TOOLSET_X48) && Qualifier == 2)
                        {
                            //data is arranged in reg groups of 8 starting at reg 526
                            i = ((i - (int)Reg.I_TOOLSET_X1) / 8) * 8 + (int)Reg.I_TOOLSET_X1;
                            if (PktFrame[(int)SBPPacket.Offsets.MsgID] == 0x8E)
                            {//it was an NTFY Msg
                                for (int k = 0; k < 8; k++)
                                {
                                    Regs[i + k].SetRequest = false;
                                }
                            }
                            else
                            {
                                Regs[i].Valuememcpy(0, PktFrame, b, Regs[i].Info.Size);
                                Regs[i + 1].Valuememcpy(0, PktFrame, b + 2, Regs[i + 1].Info.Size);
                                Regs[i + 2].Valuememcpy(0, PktFrame, b + 4, Regs[i + 2].Info.Size);
                                Regs[i + 3].Valuememcpy(0, PktFrame, b + 8, Regs[i + 3].Info.Size);
                                Regs[i + 4].Valuememcpy(0, PktFrame, b + 12, Regs[i + 4].Info.Size);
                                Regs[i + 5].Valuememcpy(0, PktFrame, b + 14, Regs[i + 5].Info.Size);
                                Regs[i + 6].Valuememcpy(0, PktFrame, b + 16, Regs[i + 6].Info.Size);
                                Regs[i + 7].Valuememcpy(0, PktFrame, b + 18, Regs[i + 7].Info.Size);

                                for (int k = 0; k < 8; k++)
                                {
                                    Regs[(i + k)].ValueSet = true;
                                    Regs[(i + k)].GetRequest = false;
                                    Regs[(i + k)].DoCallBacks();
                                }
                            }
                            i += 7;//Used to set next Reg read to continue through loop (7 will be incremented again below)
                            b += (ushort)(20 - Regs[i].Info.Size);// Used to set PktFrame serch index
                        }
                        else if ((i >= (int)Reg.I_TOOLSET_X49 && i <= (int)Reg.I_TOOLSET_X136) && Qualifier == 2)
                        {
                            //data is arranged in reg groups of 8 starting at reg 574
                            i = ((i - (int)Reg.I_TOOLSET_X49) / 8) * 8 + (int)Reg.I_TOOLSET_X49;
                            if (PktFrame[(int)SBPPacket.Offsets.MsgID] == 0x8E)
                            {//it was an NTFY Msg
                                for (int k = 0; k < 8; k++)
                                {
                                    Regs[i + k].SetRequest = false;
                                }
                            }
                            else
                            {
                                Regs[i].Valuememcpy(0, PktFrame, b, Regs[i].Info.Size);
                                Regs[i + 1].Valuememcpy(0, PktFrame, b + 2, Regs[i + 1].Info.Size);
                                Regs[i + 2].Valuememcpy(0, PktFrame, b + 4, Regs[i + 2].Info.Size);
                                Regs[i + 3].Valuememcpy(0, PktFrame, b + 8, Regs[i + 3].Info.Size);
                                Regs[i + 4].Valuememcpy(0, PktFrame, b + 12, Regs[i + 4].Info.Size);
                                Regs[i + 5].Valuememcpy(0, PktFrame, b + 14, Regs[i + 5].Info.Size);
                                Regs[i + 6].Valuememcpy(0, PktFrame, b + 16, Regs[i + 6].Info.Size);
                                Regs[i + 7].Valuememcpy(0, PktFrame, b + 18, Regs[i + 7].Info.Size);
                                for (int k = 0; k < 8; k++)
                                {
                                    Regs[(i + k)].ValueSet = true;
                                    Regs[(i + k)].GetRequest = false;
                                    Regs[(i + k)].DoCallBacks();
                                }
                            }
                            i += 7;//Used to set next Reg read to continue through loop (7 will be incremented again below)
                            b += (ushort)(20 - Regs[i].Info.Size);// Used to set PktFrame serch index
                        }
                        else if (i == (int)Reg.I_SS_ALARM)
                        {
                            // Treat first 4 bytes of new reply to these messages as they were in old reply
                            if (Int(Regs[i].Value) != Int(PktFrame, b))
                            {
                                SendPkt2 = new SBPPacket();
                                SendPkt2.Data = new byte[1000];
                                SendPkt2.DevT = DevT.STANDoPC;
                                SendPkt2.MsgT = MsgT.NRML;
                                SendPkt2.Data[0] = 0x40;
                                SendPkt2.Data[1] = 0x85;
                                SendPkt2.Data[2] = 0x0C;
                                SendPkt2.Data[3] = 0x00;
                                SendPkt2.Data[4] = 5;//Qualifier
                                SendPkt2.Addr = (byte)Address;
                                SendPkt2.Response = true;
                                SendPkt2.Name = Name;
                                SendPkt2.Data[7] = 0;// 668 & 669 instance; since I_SS_ALARM_COUNT & I_SS_ALARM_CFG are 669 & 668 resp.
                                SendPkt2.Data[8] = 0xA0;// 668 & 669 class; since I_SS_ALARM_COUNT & I_SS_ALARM_CFG are 669 & 668 resp.


                                SetUShort(ref SendPkt2.Data, (int)SBPPacket.Offsets.Len, (ushort)12);
                                SendPkt2.Len = (byte)(SendPkt2.Data[(int)SBPPacket.Offsets.Len] + 1);
                                if (Regs[i].ValueSet)
                                {
                                    if (UShort(PktFrame, b) - UShort(Regs[i].Value) <= 100)
                                    {
                                        SetUShort(ref SendPkt2.Data, 9, (ushort)(UShort(PktFrame, b) - UShort(Regs[i].Value)));
                                        if (UShort(SendPkt2.Data, 9) > 100)
                                        {
                                            SetUShort(ref SendPkt2.Data, 9, (ushort)100);
                                        }
                                    }
                                    else
                                    {
                                        SetUShort(ref SendPkt2.Data, 9, (ushort)100);
                                    }
                                    SetUShort(ref SendPkt2.Data, 11, UShort(Regs[i].Value));
                                }
                                else
                                {
                                    SetUShort(ref SendPkt2.Data, 9, (ushort)1);
                                    SetUShort(ref SendPkt2.Data, 11, (ushort)((UShort(PktFrame, b) - 1)));
                                }
                                SetUShort(ref SendPkt2.Data, (int)SBPPacket.Offsets.Len, (ushort)12);
                                SendPkt2.Len = (byte)(SendPkt2.Data[(int)SBPPacket.Offsets.Len] + 1);

                                S.SendPacket(SendPkt2, LCB, this, SendPkt2, TypeName);
                            }
                            else
                            {
                                //the loop stops only when device's max instance is equal to REG_I_SS_ALARM_COUNT
                                Regs[i + 1].ValueSet = true;
                                Regs[i + 1].GetRequest = false;
                                Regs[i + 1].DoCallBacks();
                            }

                            Regs[i].Valuememcpy(PktFrame, b, Regs[i].Info.Size);
                            Regs[i].ValueSet = true;
                            Regs[i].GetRequest = false;
                      
                            Regs[i].DoCallBacks();
                        }

                        else
                        {
                            if (i == (int)Reg.I_SS_ALARM_COUNT)
                            {
                                Regs[i].Valuememcpy(PktFrame, b, 4); // don't copy Buffer[]
                                for (int k = 0; k < Short(PktFrame, b) && k < 100; k++)
                                {
                                    if (b + 4 + (k * MAX_SSREG_4720) + MAX_SSREG_4720 < 3500)
                                    {
                                        Regs[i].Valuememcpy(4, PktFrame, b + 4 + (k * MAX_SSREG_4720), MAX_SSREG_4720);
                                    }
                                    Regs[i].ValueSet = true;
                                    Regs[i].GetRequest = false;
                                    Regs[i].DoCallBacks();
                                }
                                // Used to set PktFrame serch index
                                b += (ushort)(Regs[i].Info.Size + (MAX_SSREG_4720 * (Short(PktFrame, b) - 1)));
                                break; // There is no F_END after I_SS_ALARM_LIST
                            }
                            else switch (PktFrame[(int)SBPPacket.Offsets.MsgID])
                            {
                                case 0x8E:// NTFY command
                                Regs[i].SetRequest = false;// To avoid wauke up even if there is no change to data
                                break;
                                case 0x8C:
                                if (b + Regs[i].Info.Size < 3500)
                                {
                                    Regs[i].Valuememcpy(PktFrame, b, Regs[i].Info.Size);
                                }
                                Regs[i].ValueSet = true;
                                Regs[i].GetRequest = false;
                                if (i >= (int)Reg.V_WF_TYPE0_FREQ && i <= (int)Reg.I_CRCLTEST_STATUS)
                                {
                                    Regs[i].Value[0] = (byte)(Regs[i].Value[0] & 0x01);
                                }
                                Regs[i].DoCallBacks();
                                break;
                            }
                            }
                        
                        b += Regs[i].Info.Size;
                        FoundReg = false;
                        if(i >= (int)Reg.F_END && i <= (int)Reg.F_END + 2)
                        {
                            b = (ushort)(b - 4);
                        }
                        else
                        {
                            FoundReg = true;
                        }
                    }
				}
			}
		} 



    
		/// <summary>
		/// SSInterface() returns true if device supports serial scan. False otherwise
		/// </summary>
        /// 
		public override bool SSInterface()
		{
			return true;
		}

		/// <summary>
		/// SSLogs() returns the available number of Serial Scan Logs.
		/// </summary>
        /// 
		public override int SSLogs()
		{
			return 8;
		}

	
		
		/// <summary>
		/// DDISSCfgCB() is a call back function called when the SS Config command returns
		/// </summary>
		private void DDISSCfgCB(object RegClass, EventArgs ea)
		{
			Register Reg = (Register)RegClass;
			Reg.CallBack -= new DDICallback(DDISSCfgCB);

			int RegBase= MAX_SSREG_4720;
			int Log = -1;
			int i;
			for(i = 0; i < 8; i++)
			{
				if((Reg == Regs[700 + (i*RegBase)]))
				{
					Log = i;
				}
			}

			int[] Registers;
			int Interval;
			SSCfg(Log, out Registers, out Interval);
			SSCfgEvt_Fire(Log, Registers, Interval);
		}	

		/// <summary>
		/// SSGetCfg() will issue the appropriate commands to get teh serial scan configuration.  When it 
		/// succeeds, it will fire the SSCfgEvt event
		/// </summary>
		public override void SSGetCfg(int Log)
		{
			int RegBase= MAX_SSREG_4720 * Log;

			Regs[700 + RegBase].CallBack += new DDICallback(DDISSCfgCB);
			Regs[697 + RegBase].Poll();
			Regs[699 + RegBase].Poll();
			Regs[700 + RegBase].Poll();
			Regs[701 + RegBase].Poll();
			Regs[702 + RegBase].Poll();
			Regs[703 + RegBase].Poll();
			Regs[704 + RegBase].Poll();
			Regs[705 + RegBase].Poll();
			Regs[706 + RegBase].Poll();
			Regs[707 + RegBase].Poll();
			Regs[708 + RegBase].Poll();
			Regs[709 + RegBase].Poll();
			Regs[710 + RegBase].Poll();
			Regs[711 + RegBase].Poll();
		}

		/// <summary>
		/// SSCfg() will retreive the previously read serial scan configuration if there was one.  
		/// If there was no configuration, return 0
		/// </summary>
		private int SSCfg(int Log, out int[] Regs, out int Intv)
		{
			int RegBase = MAX_SSREG_4720 * Log;
			int j = 0;

			if(this.Regs[699 + RegBase].ValueValid())
			{
				j = (int)this.Regs[699 + RegBase].dValue();
                Regs = new int[j];

                for (int i = 0; i < j; i++)
                {
                    byte Inst = this.Regs[700 + RegBase + i].Value[1];
                    byte Cls = this.Regs[700 + RegBase + i].Value[0];
                    for (int k = 0; k < NumRegs; k++)
                    {
                        if (Inst == RegPktInfos[k].ClassSubClass && Cls == RegPktInfos[k].Instance)
                        {
                            Regs[i] = k;
                            k = NumRegs;
                        }
                    }
                }
			}
			else
			{
				Regs = null;
			}	

			Intv = 61; // Non-polling
			if(this.Regs[697 + RegBase].ValueValid())
			{
				Intv = this.Regs[697 + RegBase].intValue();
			}

			return j;
		}
		

		/// <summary>
		/// DDISSCntCB() is a CB function for the serial scan count command that is called when its reply
		/// is received.
		/// </summary>
		private void DDISSCntCB(object RegClass, EventArgs ea)
		{
			Register Reg = (Register)RegClass;
			Reg.CallBack -= new DDICallback(DDISSCntCB);
		
			int InstMult = 2;
			int Log = -1;
			int i;
			for(i = 0; i < 8; i++)
			{
				if((Reg == Regs[670 + (i*InstMult)]))
				{
					Log = i;
				}
			}

			uint Index;
			uint Count = SSCount(Log, out Index);
			SSCntEvt_Fire(Log, Count, Index);
		}

		/// <summary>
		/// SSGetCount() will make the necessary commands to get the count for the current data log.
		/// When the count is available, it will fire the SSCntEvt event
		/// </summary>
		public override void SSGetCount(int Log)
		{
			int InstMult = 2;
			Regs[670 + (Log*InstMult)].GetRequest = true;
			Regs[670 + (Log*InstMult)].CallBack += new DDICallback(DDISSCntCB);	
		}

		/// <summary>
		/// SSCount() returns the count of data logs from the last received serial scan command. 
        /// Log is the data log requested. Index is a placeholder for the index of the log.
		/// </summary>
		private uint SSCount(int Log, out uint Index)
		{
			int InstMult = 2;
			Index = Regs[670 + (Log*InstMult)].ushortValue(0);
			return Regs[670 + (Log*InstMult)].ushortValue(2);
		}

		/// <summary>
		/// SSGetData() is used to request info about one record ID in a log.  When data is 
		/// available, it will fire the SSDataEvt event.
		/// </summary>
		public override bool SSGetData(int Log, uint RecN)
		{
			int i;

            // Only send one information gathering command to the device
			if (SSRecNs == null)
			{
				SSRecNs = new ArrayList[8];
				for (i = 0; i < 8; i++)
				{
					SSRecNs[i] = ArrayList.Synchronized(new ArrayList());
				}
			}
            								
			bool Found = false;
			for (i = 0; i < SSRecNs[Log].Count; i++)
			{
				if ((uint)SSRecNs[Log][i] == RecN)
				{
					Found = true;
				}
			}				

			if (!Found)
			{
				SSRecNs[Log].Add( RecN );
			}
            Regs[686 + Log].GetRequest = true;	
		
            return true;
		}	

	
		/// <summary>
		/// SSInfoRcvd() is a call back function used when serial scan info is received
		/// </summary>
		private void SSInfoRcvd(int Log, Byte[] PktFrame, int Offset)
		{

		}
 
	
		/// <summary>
		/// SSDataRcvd() is a call back function used when serial scan data is returned 
		/// from a read data command.
		/// </summary>
		private void SSDataRcvd(int Log, Byte[] PktFrame, int Offset)
		{
			try
			{
				// PktFrame-Offset points to Byte 0 (For first Record)

				DDI.UShort(PktFrame, Offset - 1);
						
				ushort LogIndex = DDI.UShort(PktFrame, Offset);
				ushort JIndex = DDI.UShort(PktFrame, Offset+2);
				uint BytesPerRecord = DDI.UInt(PktFrame, Offset+4);
				DateTime LogTime = DDI.UIntToDateTime(DDI.UInt(PktFrame, Offset+8));
				uint Record = DDI.UInt(PktFrame, Offset+12);
				uint RecordLen = DDI.UInt(PktFrame, Offset+16);

				for(int i = 0; i < LogIndex; i++)
				{
					LogTime = DDI.UIntToDateTime(DDI.UInt(PktFrame, Offset+8 + (int)(((BytesPerRecord*4)+8)*(long)i)));
					Record = DDI.UInt(PktFrame, Offset+12 + (int)(((BytesPerRecord*4)+8)*(long)i));
					string Range = null;
					double[] Data = new double[BytesPerRecord];
					if(BytesPerRecord == 0)
					{
						Range = "Empty";										
					}
					for(int j = 0; j < BytesPerRecord; j++)
					{
						if(Range != null)
						{
							Range = Range + ", ";
						}
						Range = Range + DDI.Int(PktFrame, (int)(Offset+16 + (j*4) + (((BytesPerRecord*4)+8)*(long)i))).ToString();
						Data[j] = DDI.Int(PktFrame, (int)(Offset+16 + (j*4) + (((BytesPerRecord*4)+8)*(long)i)));
					}

					// We have Data!  Find requested index and call back
					bool Found = false;
					for (int k = 0; k < SSRecNs[Log].Count; k++)
					{
						uint RecN = (uint)SSRecNs[Log][k];
						if (JIndex + i == RecN)
						{
							Found = true;
							SSRecNs[Log].RemoveAt(k);
							SSDataEvt_Fire(Log, RecN, Range, Data, LogTime, Record);
							k--;
						}
					}			
				}
			}
			catch(Exception Ex)
			{
                String exception = Ex.Message;
			}
		}
		
		
		/// <summary>
		/// WaveInterface() returns true if device supports waveform collection.
		/// </summary>
		public override bool WaveInterface()
		{
			return true;
		}

		/// <summary>
		/// WaveBufferCount() returns the number of available waveform buffers
		/// </summary>
		public override int WaveBufferCount()
		{
			return (int)Regs[(int)Reg.V_WF_TYPE0_BUFFERS].dValue();
		}

		/// <summary>
		/// WaveSampleCnt() returns the number of waveform samples of a given type, phase
		/// and buffer.
		/// </summary>
		public override int WaveSampleCnt(int Type, int PhaseX, int Buffer)
		{
            int Index = 0;
            switch (PhaseX)
            {
                case 1:
                    Index = 0;
                    break;
                case 2:
                    Index = 2;
                    break;
                case 3:
                    Index = 4;
                    break;
                case 4:
                    Index = 7;
                    break;
                case 5:
                    Index = 1;
                    break;
                case 6:
                    Index = 3;
                    break;
                case 7:
                    Index = 5;
                    break;
                case 8:
                    Index = 6;
                    break;
            } 

            if (Type == 1)
            { // Recorder
                return (int)Regs[(int)Reg.I_WF_TYPE0_X1 + Index].uintValue(8);
            }

            return (int)Regs[(int)Reg.I_WF_TYPE1_X1 + Index].uintValue(8);
            
		}

		/// <summary>
		/// WaveData() returns the waveform data as a double array.
		/// </summary>
		public override Double[] WaveData(int Type, int PhaseX, int Buffer)
		{		
            int Index = 0;
            switch (PhaseX)
            {
                case 1:
                    Index = 0;
                    break;
                case 2:
                    Index = 2;
                    break;
                case 3:
                    Index = 4;
                    break;
                case 4:
                    Index = 7;
                    break;
                case 5:
                    Index = 1;
                    break;
                case 6:
                    Index = 3;
                    break;
                case 7:
                    Index = 5;
                    break;
                case 8:
                    Index = 6;
                    break;
            } 

			int i;
            const int DATA_BUF_OFF = 52;
	        int SampleCnt = WaveSampleCnt(Type, PhaseX, 0); // Buffers are reset after reading
            Double [] Data = new double[SampleCnt];
            if (Index < 0)
            {
                for (i = 0; i < SampleCnt; i++)
                {
                    Data[i] = (i);
                }
                return Data;
            }

			switch(Type)
			{
				case 1:
					for (i = 0; (i < SampleCnt && i < 288*2); i++)
					{
						Data[i] = Regs[(int)Reg.I_WF_TYPE0_X1 + Index].shortValue((2*i) + DATA_BUF_OFF);
					}
					break;
				default:
					for (i = 0; (i < SampleCnt && i < 288*2); i++)
					{
						Data[i] = Regs[(int)Reg.I_WF_TYPE1_X1 + Index].shortValue((2*i) + DATA_BUF_OFF);
					}
				break;
			}
			return Data;
		}

		/// <summary>
		/// WaveTriggerTime() returns the trigger time for a buffer
		/// </summary>
		public override Double WaveTriggerTime(int Buffer)
		{	
			if(Buffer == 0)
			{
				if(!Regs[(int)Reg.I_WF_TYPE0_X1].ValueSet)
				{
					return 0;
				}

				ulong Seconds = Regs[(int)Reg.I_WF_TYPE0_X1].uintValue(20);
				DateTime StartTime = new DateTime(1970, 1, 1);
				StartTime = StartTime.AddSeconds(Seconds);
				TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(StartTime);
				StartTime = StartTime.AddTicks(offset.Ticks);
				double TimeInSeconds = DDI.DateTimeToUInt(StartTime.ToLocalTime());
				Regs[(int)Reg.I_WF_TYPE0_X1].uintValue(24);
				TimeInSeconds += ((double)Regs[(int)Reg.I_WF_TYPE0_X1].uintValue(24) / 1000000.0);
					
				return TimeInSeconds;
			}
			else
			{
				ulong Seconds = Regs[(int)Reg.I_WF_TYPE1_X1].uintValue(20);
				DateTime StartTime = new DateTime(1970, 1, 1);
				StartTime = StartTime.AddSeconds(Seconds);
				TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(StartTime);
				StartTime = StartTime.AddTicks(offset.Ticks);
				double TimeInSeconds = DDI.DateTimeToUInt(StartTime.ToLocalTime());
				Regs[(int)Reg.I_WF_TYPE1_X1].uintValue(24);
				TimeInSeconds += ((double)Regs[(int)Reg.I_WF_TYPE1_X1].uintValue(24) / 1000000.0);
		
				return TimeInSeconds;
			}
		}

		/// <summary>
		/// WaveTriggerSupported() returns true if this device supports capturing waveforms via a command.
		/// </summary>
		public override bool WaveTriggerSupported()
		{
			return true;
		}

		/// <summary>
		/// WaveTrigger() triggers a buffer to wait for the a trigger event
		/// </summary>
		public override void WaveTrigger(int Buffer, int Type)
		{
			if(Type >= 2)
			{
				Regs[(int)Reg.I_WF_TYPE1].OutValue[0] = 0x01;
				Regs[(int)Reg.I_WF_TYPE1].OutValue[1] = 0x00;
				Regs[(int)Reg.I_WF_TYPE1].OutValue[2] = 0x00;
				Regs[(int)Reg.I_WF_TYPE1].OutValue[3] = 0x00;
				Regs[(int)Reg.I_WF_TYPE1].SetRequest = true;
			}
			else
			{
				Regs[(int)Reg.V_WF_TYPE0_CPT_CMD].OutValue[0] = 0x01;
				Regs[(int)Reg.V_WF_TYPE0_CPT_CMD].OutValue[1] = 0x00;
				Regs[(int)Reg.V_WF_TYPE0_CPT_CMD].OutValue[2] = 0x00;
				Regs[(int)Reg.V_WF_TYPE0_CPT_CMD].OutValue[3] = 0x00;
				Regs[(int)Reg.V_WF_TYPE0_CPT_CMD].SetRequest = true;
			}
		}

		/// <summary>
		/// WaveRearmSupported() returns true if this device can rearm a waveform collection
		/// </summary>
		public override bool WaveRearmSupported()
		{
			return true;
		}

		/// <summary>
		/// WaveRearm() tells the device to clear out a waveform and get it ready for the next one
		/// </summary>
		public override void WaveRearm(int Buffer, int Type)
		{
			if(Type >= 2)
			{
				Regs[(int)Reg.I_WF_TYPE1].OutValue[0] = 0x00;
				Regs[(int)Reg.I_WF_TYPE1].OutValue[1] = 0x00;
				Regs[(int)Reg.I_WF_TYPE1].OutValue[2] = 0x00;
				Regs[(int)Reg.I_WF_TYPE1].OutValue[3] = 0x00;
				Regs[(int)Reg.I_WF_TYPE1].SetRequest = true;
			}
			else
			{
				Regs[(int)Reg.V_WF_TYPE0_CPT_CMD].OutValue[0] = 0x00;
				Regs[(int)Reg.V_WF_TYPE0_CPT_CMD].OutValue[0] = 0x00;
				Regs[(int)Reg.V_WF_TYPE0_CPT_CMD].OutValue[0] = 0x00;
				Regs[(int)Reg.V_WF_TYPE0_CPT_CMD].OutValue[0] = 0x00;
				Regs[(int)Reg.V_WF_TYPE0_CPT_CMD].SetRequest = true;
			}
		}



		/// <summary>
		/// WaveTypeCount() returns the currently implemented number of waveform data types.
		/// </summary>
		public override int WaveTypeCount()
		{
			return 3;
		}

		/// <summary>
		/// WaveTypeNames() returns the names of the waveform types implemented
		/// </summary>
		public override string[] WaveTypeNames()
		{
			string[] Names = new string[3];
			Names[0] = "Recorder";
			Names[1] = "Capture 1-cycle";
			Names[2] = "Capture 2-cycle";
			return Names;
		}

    }
}
