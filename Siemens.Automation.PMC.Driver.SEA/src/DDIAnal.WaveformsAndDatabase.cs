/*
 * Part of the analyzer device driver class that turns captured waveform registers into scaled
 * sample arrays, works out capture and trigger timestamps, and writes or checks the device type's
 * register list in a SQL Server database. WaveGetRegNum marks and polls the buffer register, the
 * time register and the four chunk registers of one phase. WaveData later decodes those same
 * chunks from hex text into 512 bytes and then into 256 samples, and it stores the window type in
 * LastTypeUsed, which WaveEndTime reads to choose its added length. The three time methods parse
 * one-digit-per-byte fields of register 575 and return the current time if anything throws.
 * DBRegAdd seeds lookup rows and replaces the 754 register rows for the device type, and
 * DBRegCheck compares the stored rows one by one against the same static register info.
 */
namespace Siemens.Automation.PMC.Driver.SEA
{
	using System;
	using Siemens.Automation.PMC.Base;
	using Siemens.Automation.PMC.Base.DOM;
	using log4net;
	using S = Siemens.Automation.PMC.Driver.SEA;

	//************************************************************
	// CLASS DDIAnalyzer
	//
	// The DDI contains the pkt definitions and reg info for a device
	//************************************************************
	public partial class DDIAnal : S.DDI 
	{
		//**********************************************
		// CLASS pktInfo (holds packet data from DD file)
		//**********************************************
		public class CHPktInfo : PktInfo
		{
			public byte CD   ;		// the packet's Command byte
			public byte INST ;		// the packet's Instance byte
			public byte COMM ;		// the packet's Command Data byte
			public byte SCOMM;		// the packet's Scratchpad Command Data byte
			public byte ExpBufNum; // the expanded buffer number in the Instance byte (Meter only!!!)
			//
			// --------------------------
			public CHPktInfo(byte CD, byte INST, byte COMM, byte SCOMM)
			{
				this.CD    = CD   ;
				this.INST  = INST ;
				this.COMM  = COMM ;
				this.SCOMM = SCOMM;
				// The four-argument form leaves ExpBufNum at zero; the five-argument constructor
				// below differs only in storing the given ExpBufNum.
				ExpBufNum  = 0 ;
			}
			public CHPktInfo(byte CD, byte INST, byte COMM, byte SCOMM, byte ExpBufNum)
			{
				this.CD    = CD   ;
				this.INST  = INST ;
				this.COMM  = COMM ;
				this.SCOMM = SCOMM;
				this.ExpBufNum = ExpBufNum;
			}
		}// CLASS CHPktInfo
		//***************************************************
		// CLASS CHRegPktInfo (holds pkt nums for this device)
		//***************************************************
		public class CHRegPktInfo : RegPktInfo
		{
			/// <summary>
			/// Three extra bytes kept next to the set/get packet numbers and offsets inherited from
			/// RegPktInfo; the four-argument constructor sets all three to zero.
			/// </summary>
			public byte Byte2;
			public byte Byte1;
			public byte Byte0;
			//
			// ------------------------------
			public CHRegPktInfo(short SP, short SO, short GP, short GO)
			{
				SetPkt =SP;
				SetOffset =SO;
				GetPkt =GP;
				GetOffset =GO;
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
		} //CLASS CHRegPktInfo
		//- - - PUBLIC - - -
		//- - - PRIVATE - - -
		enum DataTypes:ushort 
		{
			/// <summary>
			/// Members are numbered from 0 in declaration order and stored as ushort, so inserting
			/// or reordering a member shifts every value after it.
			/// </summary>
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
			TFloat_Anal,
			TFloatPF_Anal,
			TFloatFreq_Anal,
			TUInt24_Anal,
			TUnits_Anal,
			TUInt_Anal,
			TInt_Anal,
			TUShort_Anal,
			TShort_Anal,
			TUChar_Anal,
			TChar_Anal,
			TFlag_Anal,
			TFirm_Anal,
			TBCDTime_Anal,
			TBCD100Time_Anal,
			TBCD100DayTime_Anal,
			TBCD100NoYrTime_Anal,
			TCnt_Anal,
			TVMode_Anal,
			TDmdIntvlLen_Anal,
			TPerm_Anal,
			TAnalogKey_Anal,
			TAnalogScale_Anal,
			TEventParm_Anal,
			TEventPgFn_Anal,
			TEventDel_Anal,
			TDigInp1_Anal,
			TDigInp2_Anal,
			TDigInp3_Anal,
			TRelOutDefn_Anal,
			TRelOutParm_Anal,
			TAnalogOff_Anal,
			TPTSec_Anal,
			TEventCause_Anal,
			TWaveStat_Anal,
			TWaveCause_Anal,
			TPONIMode_Anal,
			TRelay1_Anal,
			TRelay2_Anal,
			TRelay3_Anal,
			TRelay4_Anal,
			TPRot_Anal,
			TDmdTyp_Anal,
			THex_Anal,
			TDiv_Anal,
			TCommV_Anal,
			TPID_Anal,
			TPSt_Anal,
			TNewEv_Anal,
			TStdSt_Anal,
			TOpRem_Anal,
			TPwrOn_Anal,
			TPrdSp_Anal,
			TWFloat_Anal,
			TWhUInt_Anal,
			TWhInt_Anal,
			TREWFloat_Anal,
			TTrigCause_Anal,
			TTrig_Anal
		};
		//
		public enum PktEnum: int {
			/// <summary>
			/// Numbered from 0 in order, so NumPkts equals the count of members before it (54) and
			/// stays correct only if new members are added above it.
			/// </summary>
			ReqStat_Anal,                 
			ReqAll_Anal,
			ReqCurrent_Anal,
			ReqVoltLL_Anal,
			ReqVoltLN_Anal,
			ReqPower1_Anal,
			ReqPower2_Anal,
			ReqEnergy_Anal,
			ReqExpTemp_Anal,
			ReqExpPkDmd_Anal,
			ReqExpCurrent_Anal,
			ReqExpLLVolt_Anal,
			ReqExpLNVolt_Anal,
			ReqExpPower_Anal,
			ReqExpPhPower_Anal,
			ReqExpEnergy_Anal,
			ReqExpTHD_Anal,
			ReqExpPkDmdCur_Anal,
			ReqExpPhDmdCur_Anal,
			ReqExpPkDmdPower_Anal,
			ReqExpMinMaxAmp_Anal,
			ReqExpMinMaxLLVolt_Anal,
			ReqExpMinMaxLNVolt_Anal,
			ReqExpMinMaxPFDisp_Anal,
			ReqExpMinMaxPFApp_Anal,
			ReqExpMinMaxPower_Anal,
			ReqExpMinMaxAmpTHD_Anal,
			ReqExpMinMaxVoltTHD_Anal,
			ReqExpCF_Anal,
			ReqExpMinMaxkW_Anal,
			ReqExpMinMaxkvar_Anal,
			ReqExpMinMaxkVA_Anal,
			ReqFLAGs_Anal,
			ReqSETPOINTs_Anal,
			ReqFactSet_Anal,   
			ReqTSEvent_Anal,	
			ReqWaveSum_Anal,
			ReqCounters_Anal,
			ReqTrigSum_Anal,
			ReqTransExpBuf_Anal,
			ReqSlaveAction_Anal,
			ReqSubNet_Anal,           
			ReqDate_Anal,             
			ReqAddr_Anal,             
			ReqGeneral_Anal,          
			ReqSetpoints_Anal,        
			ReqBroadSave_Anal,	
			ReqBroadReset_Anal,	
			ReqBroadCapture_Anal,	
			ReqBroadSync_Anal,
			ReqPONI_Anal,
			ReqStats_Anal,
			ReqPStats_Anal,
			ReqSubStats_Anal,
			NumPkts
		};

		//

		//*************************************************************
		// WAVE
		//*************************************************************
		// --------------------------------
		public override double[] WaveData(int Type, int Phase, int Buffer)
		{
			//return the waveform
			int i;
			// Builds 256 samples for one phase and window type: it picks a chunk offset,
			// hex-decodes four chunk registers into x, optionally rotates the samples, then scales
			// them to amperes or volts.
			int j;
			int RegNum=0;

			// Phases 1 to 3 map to 5, 6 and 7 (scaled as voltage below, since RegNum 5 and above
			// is voltage), phase 4 maps to 3, phases 5 to 7 map to 0, 1 and 2, and phase 8 maps to
			// 4 (current). Any other Phase keeps RegNum 0 and is decoded like phase 5.
			switch( Phase )
			{
				case 1 : RegNum = 5 ; break ;
				case 2 : RegNum = 6 ; break ;
				case 3 : RegNum = 7 ; break ;
				case 4 : RegNum = 3 ; break ;
				case 5 : RegNum = 0 ; break ;
				case 6 : RegNum = 1 ; break ;
				case 7 : RegNum = 2 ; break ;
				case 8 : RegNum = 4 ; break ;
			}
			// Set before any early return, so WaveEndTime, which takes no type argument, uses the
			// most recently requested window even when this call then returns null.
			LastTypeUsed = Type;
			try 
			{
				// x receives four 128-byte chunks (512 bytes), which Short reads two bytes at a
				// time to give 256 samples.
				double[] Wave = new double[256];
				// All four factor and scale registers are read for either phase kind, so a failure
				// on any of them sends the call to the catch and a null result.
				double VFactor = dValue(Regs[561]);
				double CFactor = dValue(Regs[562]);
				double ScaleCurrent = dValue(Regs[566]); //scale
				double ScaleVoltage = dValue(Regs[565]); //scale
				byte[] x = new byte[512];
				// Type 1 reads chunk registers 631, 642, 653 and 664 plus RegNum (stride 11); any
				// other Type reads 599, 607, 615 and 623 plus RegNum (stride 8).
				if( Type == 1 )
					// 8-cycle window
				{
					// Only the fourth chunk is checked for validity; if it holds no valid value
					// the method returns null without decoding anything.
					if( !Regs[664+RegNum].ValueValid() )
					{
						return null;
					}
					// Each Value holds hex text from index 2 on, with two characters per output
					// byte: the first gives the low nibble and the second the high nibble. A code
					// above 57 ('9') counts as a letter and has 55 subtracted ('A' becomes 10);
					// otherwise 48 is subtracted. Example: '3' then 'A' gives 3 + (10 << 4) =
					// 0xA3. Indexes 2 to 257 are read, so a shorter Value throws and the catch
					// returns null.
					for( i=1; i<129; i++)
					{
						if(Regs[631+RegNum].Value[i*2] > 57) // A-F
						{
							if(Regs[631+RegNum].Value[i*2+1] > 57) // A-F
							{
								x[i-1] = (byte)(
									((byte)(Regs[631+RegNum].Value[i*2] - 55)) +
									((Regs[631+RegNum].Value[i*2+1] - 55) << 4));
							}
							else  // 0-9
							{
								x[i-1] = (byte)(
									((byte)(Regs[631+RegNum].Value[i*2] - 55)) +
									((Regs[631+RegNum].Value[i*2+1] - 48) << 4));
							}
						}
						else // 0-9
						{
							if(Regs[631+RegNum].Value[i*2+1] > 57) // A-F
							{
								x[i-1] = (byte)(
									((byte)(Regs[631+RegNum].Value[i*2] - 48)) +
									((Regs[631+RegNum].Value[i*2+1] - 55) << 4));
							}
							else  // 0-9
							{
								x[i-1] = (byte)(
									((byte)(Regs[631+RegNum].Value[i*2] - 48)) +
									((Regs[631+RegNum].Value[i*2+1] - 48) << 4));
							}
						}

					}// for i=1 to 128
					// Same decoding for the second chunk, written to x[128..255].
					for( i=1; i<129; i++)
					{
						if(Regs[642+RegNum].Value[i*2] > 57) // A-F
						{
							if(Regs[642+RegNum].Value[i*2+1] > 57) // A-F
							{
								x[128+i-1] = (byte)(
									((byte)(Regs[642+RegNum].Value[i*2] - 55)) +
									((Regs[642+RegNum].Value[i*2+1] - 55) << 4));
							}
							else  // 0-9
							{
								x[128+i-1] = (byte)(
									((byte)(Regs[642+RegNum].Value[i*2] - 55)) +
									((Regs[642+RegNum].Value[i*2+1] - 48) << 4));
							}
						}
						else // 0-9
						{
							if(Regs[642+RegNum].Value[i*2+1] > 57) // A-F
							{
								x[128+i-1] = (byte)(
									((byte)(Regs[642+RegNum].Value[i*2] - 48)) +
									((Regs[642+RegNum].Value[i*2+1] - 55) << 4));
							}
							else  // 0-9
							{
								x[128+i-1] = (byte)(
									((byte)(Regs[642+RegNum].Value[i*2] - 48)) +
									((Regs[642+RegNum].Value[i*2+1] - 48) << 4));
							}
						}

					}// for i=1 to 128
					// Third chunk, written to x[256..383].
					for( i=1; i<129; i++)
					{
						if(Regs[653+RegNum].Value[i*2] > 57) // A-F
						{
							if(Regs[653+RegNum].Value[i*2+1] > 57) // A-F
							{
								x[256+i-1] = (byte)(
									((byte)(Regs[653+RegNum].Value[i*2] - 55)) +
									((Regs[653+RegNum].Value[i*2+1] - 55) << 4));
							}
							else  // 0-9
							{
								x[256+i-1] = (byte)(
									((byte)(Regs[653+RegNum].Value[i*2] - 55)) +
									((Regs[653+RegNum].Value[i*2+1] - 48) << 4));
							}
						}
						else // 0-9
						{
							if(Regs[653+RegNum].Value[i*2+1] > 57) // A-F
							{
								x[256+i-1] = (byte)(
									((byte)(Regs[653+RegNum].Value[i*2] - 48)) +
									((Regs[653+RegNum].Value[i*2+1] - 55) << 4));
							}
							else  // 0-9
							{
								x[256+i-1] = (byte)(
									((byte)(Regs[653+RegNum].Value[i*2] - 48)) +
									((Regs[653+RegNum].Value[i*2+1] - 48) << 4));
							}
						}

					}// for i=1 to 128
					// Fourth chunk, the register checked above, written to x[384..511].
					for( i=1; i<129; i++)
					{
						if(Regs[664+RegNum].Value[i*2] > 57) // A-F
						{
							if(Regs[664+RegNum].Value[i*2+1] > 57) // A-F
							{
								x[384+i-1] = (byte)(
									((byte)(Regs[664+RegNum].Value[i*2] - 55)) +
									((Regs[664+RegNum].Value[i*2+1] - 55) << 4));
							}
							else  // 0-9
							{
								x[384+i-1] = (byte)(
									((byte)(Regs[664+RegNum].Value[i*2] - 55)) +
									((Regs[664+RegNum].Value[i*2+1] - 48) << 4));
							}
						}
						else // 0-9
						{
							if(Regs[664+RegNum].Value[i*2+1] > 57) // A-F
							{
								x[384+i-1] = (byte)(
									((byte)(Regs[664+RegNum].Value[i*2] - 48)) +
									((Regs[664+RegNum].Value[i*2+1] - 55) << 4));
							}
							else  // 0-9
							{
								x[384+i-1] = (byte)(
									((byte)(Regs[664+RegNum].Value[i*2] - 48)) +
									((Regs[664+RegNum].Value[i*2+1] - 48) << 4));
							}
						}

					}// for i=1 to 128
					// Register 552 gives where the first sample sits, in steps of two samples;
					// values outside 0 to 128 fall back to 0, which means no rotation.
					int Loc = (int)dValue(Regs[552]); //offset into buffer where sample 1 is located
					if( Loc < 0 || Loc > 128 )
					{
						Loc = 0;
					}
					// Rotates the circular buffer so that sample Loc*2 comes first. Example: Loc =
					// 10 moves samples 20..255 to Wave[0..235] and samples 0..19 to
					// Wave[236..255]. Loc = 128 leaves this loop empty, and the next loop then
					// copies all 256 samples in order.
					for( i=Loc*2; i<256; ++i )
					{
						Wave[i-Loc*2] = Short(x,i*2);
					}
					for( j=0; j<(Loc*2); ++j ) 
					{
						Wave[j+(256-Loc*2)] = Short(x,j*2);
					}
				} 
				else
					// 2-cycle window
				{
					// The 2-cycle path checks its fourth chunk (623 + RegNum) the same way and,
					// unlike the 8-cycle path, copies samples in stored order with no rotation.
					if( !Regs[623+RegNum].ValueValid() )
					{
						return null;
					}
					// Same hex decoding as the 8-cycle loops, filling the same four 128-byte
					// ranges of x from registers 599, 607, 615 and 623 plus RegNum.
					for( i=1; i<129; i++)
					{
						if(Regs[599+RegNum].Value[i*2] > 57) // A-F
						{
							if(Regs[599+RegNum].Value[i*2+1] > 57) // A-F
							{
								x[i-1] = (byte)(
									((byte)(Regs[599+RegNum].Value[i*2] - 55)) +
									((Regs[599+RegNum].Value[i*2+1] - 55) << 4));
							}
							else  // 0-9
							{
								x[i-1] = (byte)(
									((byte)(Regs[599+RegNum].Value[i*2] - 55)) +
									((Regs[599+RegNum].Value[i*2+1] - 48) << 4));
							}
						}
						else // 0-9
						{
							if(Regs[599+RegNum].Value[i*2+1] > 57) // A-F
							{
								x[i-1] = (byte)(
									((byte)(Regs[599+RegNum].Value[i*2] - 48)) +
									((Regs[599+RegNum].Value[i*2+1] - 55) << 4));
							}
							else  // 0-9
							{
								x[i-1] = (byte)(
									((byte)(Regs[599+RegNum].Value[i*2] - 48)) +
									((Regs[599+RegNum].Value[i*2+1] - 48) << 4));
							}
						}
					}
					for( i=1; i<129; i++)
					{
						if(Regs[607+RegNum].Value[i*2] > 57) // A-F
						{
							if(Regs[607+RegNum].Value[i*2+1] > 57) // A-F
							{
								x[128+i-1] = (byte)(
									((byte)(Regs[607+RegNum].Value[i*2] - 55)) +
									((Regs[607+RegNum].Value[i*2+1] - 55) << 4));
							}
							else  // 0-9
							{
								x[128+i-1] = (byte)(
									((byte)(Regs[607+RegNum].Value[i*2] - 55)) +
									((Regs[607+RegNum].Value[i*2+1] - 48) << 4));
							}
						}
						else // 0-9
						{
							if(Regs[607+RegNum].Value[i*2+1] > 57) // A-F
							{
								x[128+i-1] = (byte)(
									((byte)(Regs[607+RegNum].Value[i*2] - 48)) +
									((Regs[607+RegNum].Value[i*2+1] - 55) << 4));
							}
							else  // 0-9
							{
								x[128+i-1] = (byte)(
									((byte)(Regs[607+RegNum].Value[i*2] - 48)) +
									((Regs[607+RegNum].Value[i*2+1] - 48) << 4));
							}
						}
					}
					for( i=1; i<129; i++)
					{
						if(Regs[615+RegNum].Value[i*2] > 57) // A-F
						{
							if(Regs[615+RegNum].Value[i*2+1] > 57) // A-F
							{
								x[256+i-1] = (byte)(
									((byte)(Regs[615+RegNum].Value[i*2] - 55)) +
									((Regs[615+RegNum].Value[i*2+1] - 55) << 4));
							}
							else  // 0-9
							{
								x[256+i-1] = (byte)(
									((byte)(Regs[615+RegNum].Value[i*2] - 55)) +
									((Regs[615+RegNum].Value[i*2+1] - 48) << 4));
							}
						}
						else // 0-9
						{
							if(Regs[615+RegNum].Value[i*2+1] > 57) // A-F
							{
								x[256+i-1] = (byte)(
									((byte)(Regs[615+RegNum].Value[i*2] - 48)) +
									((Regs[615+RegNum].Value[i*2+1] - 55) << 4));
							}
							else  // 0-9
							{
								x[256+i-1] = (byte)(
									((byte)(Regs[615+RegNum].Value[i*2] - 48)) +
									((Regs[615+RegNum].Value[i*2+1] - 48) << 4));
							}
						}
					}
					for( i=1; i<129; i++)
					{
						if(Regs[623+RegNum].Value[i*2] > 57) // A-F
						{
							if(Regs[623+RegNum].Value[i*2+1] > 57) // A-F
							{
								x[384+i-1] = (byte)(
									((byte)(Regs[623+RegNum].Value[i*2] - 55)) +
									((Regs[623+RegNum].Value[i*2+1] - 55) << 4));
							}
							else  // 0-9
							{
								x[384+i-1] = (byte)(
									((byte)(Regs[623+RegNum].Value[i*2] - 55)) +
									((Regs[623+RegNum].Value[i*2+1] - 48) << 4));
							}
						}
						else // 0-9
						{
							if(Regs[623+RegNum].Value[i*2+1] > 57) // A-F
							{
								x[384+i-1] = (byte)(
									((byte)(Regs[623+RegNum].Value[i*2] - 48)) +
									((Regs[623+RegNum].Value[i*2+1] - 55) << 4));
							}
							else  // 0-9
							{
								x[384+i-1] = (byte)(
									((byte)(Regs[623+RegNum].Value[i*2] - 48)) +
									((Regs[623+RegNum].Value[i*2+1] - 48) << 4));
							}
						}
					}
					for( i=0; i<256; ++i )
					{
						Wave[i] = Short(x,i*2);
					}
				}
				//
				if( RegNum<5 ) // current
				{
					// Convert the short int to scaled Amperes
					for( j=0; j<256; ++j )
					{
						// Current: sample * CFactor * ScaleCurrent / 5 / 16777216 (2^24). Example:
						// sample 1000 with CFactor 4 and ScaleCurrent 1 gives 4000 / 5 / 16777216,
						// about 4.77e-5.
						Wave[j] = Wave[j]*CFactor*ScaleCurrent/5.0/16777216.0;
					}
				} else // voltage
				{ 
					// Convert the short int to scaled Volts
					for( j=0; j<256; ++j )
					{
						// Voltage uses VFactor and ScaleVoltage and divides by 120 instead of 5,
						// again over 2^24.
						Wave[j] = Wave[j]*VFactor*ScaleVoltage/120.0/16777216.0;
					}
				}
				return Wave;
			}
			catch(Exception e) 
				{
					// Any exception ends in a null result; the message is kept only in a local
					// variable.
					string s = e.Message;
					return null;
				}// try catch
		}// Wave

		//-----------------------------
		public override double WaveStartTime(int Buffer)
		{
			// Each field takes two bytes of register 575 with one decimal digit in each low
			// nibble, and the higher index holds the tens digit. Example: Value[9] = 0x31 and
			// Value[8] = 0x34 give hour 1*10 + 4 = 14.
			try
			{
				int hour = (Regs[575].Value[9]&(byte)0x0F)*10 + (Regs[575].Value[8]&(byte)0x0F); 
				int min = (Regs[575].Value[11]&(byte)0x0F)*10 + (Regs[575].Value[10]&(byte)0x0F);
				int sec = (Regs[575].Value[13]&(byte)0x0F)*10 + (Regs[575].Value[12]&(byte)0x0F); 
				// Month is stored as 1 to 12 and made 0-based here; 1 is added back when the
				// DateTime is built.
				int month = (Regs[575].Value[15]&(byte)0x0F)*10 + (Regs[575].Value[14]&(byte)0x0F) - 1; 
				int day = (Regs[575].Value[17]&(byte)0x0F)*10 + (Regs[575].Value[16]&(byte)0x0F);
				// Two year digits plus 100 give years since 1900: digits 24 give 124, and the
				// constructor then uses 1900 + 124 = 2024.
				int year = (Regs[575].Value[19]&(byte)0x0F)*10+(Regs[575].Value[18]&(byte)0x0F)+100; // year in VMETER device is year-1900
				// Out-of-range fields get fallback values instead of failing, and the year check
				// keeps two-digit years 00 to 35. Day is checked only against 1 to 31, so a day
				// too large for its month still makes the DateTime constructor throw, and the
				// catch then returns the current time.
				if( month < 0 || month > 11 ) month = 0;
				if( day < 1 || day > 31 ) day=1;
				if( year < 80 || year > 135 ) year = 80;//1980 to 2035
				if( hour < 0 || hour > 23 ) hour = 0;
				if( min < 0 || min > 59 ) min = 0;
				if( sec < 0 || sec > 59 ) sec = 0;
				DateTime dt = new DateTime(1900 + year,1 + month,day,hour,min,sec);
				string s = dt.ToString();
				// The DateTime has unspecified kind, which ToLocalTime treats as UTC and shifts to
				// local time before DDI.DateTimeToUInt converts it.
				double WTime = (double)DDI.DateTimeToUInt( dt.ToLocalTime() );
				// Bytes 6 and 7 add hundredths in the same digit layout: digits 4 and 5 add 0.45
				// to the whole value.
				int Hist = (Regs[575].Value[7]&(byte)0x0F)*10+(Regs[575].Value[6]&(byte)0x0F);
				WTime += (double)Hist / 100.0;
				return WTime;
			}
			catch(Exception e)
			{
				string s = e.Message;
				// Any failure in parsing or building the DateTime returns the current time
				// instead.
				return DDI.DateTimeToUInt( DateTime.Now.ToLocalTime() );
				// just ignore if currupted
			}
		}// WaveStartTime
		//------------------------------
		public override double WaveEndTime(int Buffer)
		{
			try
			{
				// Reads the same start fields as WaveStartTime, then adds a fixed length for the
				// window type.
				int hour = (Regs[575].Value[9]&(byte)0x0F)*10 + (Regs[575].Value[8]&(byte)0x0F); 
				int min = (Regs[575].Value[11]&(byte)0x0F)*10 + (Regs[575].Value[10]&(byte)0x0F);
				int sec = (Regs[575].Value[13]&(byte)0x0F)*10 + (Regs[575].Value[12]&(byte)0x0F); 
				int month = (Regs[575].Value[15]&(byte)0x0F)*10 + (Regs[575].Value[14]&(byte)0x0F) - 1; 
				int day = (Regs[575].Value[17]&(byte)0x0F)*10 + (Regs[575].Value[16]&(byte)0x0F);
				int year = (Regs[575].Value[19]&(byte)0x0F)*10+(Regs[575].Value[18]&(byte)0x0F)+100; // year in VMETER device is year-1900
				if( month < 0 || month > 11 ) month = 0;
				if( day < 1 || day > 31 ) day=1;
				if( year < 80 || year > 135 ) year = 80;//1980 to 2035
				if( hour < 0 || hour > 23 ) hour = 0;
				if( min < 0 || min > 59 ) min = 0;
				if( sec < 0 || sec > 59 ) sec = 0;
				DateTime dt = new DateTime(1900 + year,1 + month,day,hour,min,sec);
				string s = dt.ToString();
				double WTime = (double)DDI.DateTimeToUInt( dt.ToLocalTime() );
				int Hist = (Regs[575].Value[7]&(byte)0x0F)*10+(Regs[575].Value[6]&(byte)0x0F);
				WTime += (double)Hist / 100.0;
				// LastTypeUsed is set by WaveData and not by an argument here, so the 7.5 or 30.0
				// matches the window only if WaveData ran for it first.
				if( LastTypeUsed == 1 ) // 8-cycle
				{
					WTime += 7.5;
				}
				else // 2-cycle
				{ 
					WTime += 30.0;
				}
				return WTime;
			}
			catch(Exception e)
			{
				string s = e.Message;
				// The fallback returns the current time without adding any window length.
				return DDI.DateTimeToUInt( DateTime.Now.ToLocalTime() );
				// just ignore if currupted
			}
		}// WaveEndTime
		//------------------------------
		public override double WaveTriggerTime(int Buffer)
		{
			try
			{
				// Same digit layout as the start time but at bytes 92 to 103 of register 575, with
				// hundredths at bytes 90 and 91.
				int hour = (Regs[575].Value[93]&(byte)0x0F)*10 + (Regs[575].Value[92]&(byte)0x0F); 
				int min = (Regs[575].Value[95]&(byte)0x0F)*10 + (Regs[575].Value[94]&(byte)0x0F);
				int sec = (Regs[575].Value[97]&(byte)0x0F)*10 + (Regs[575].Value[96]&(byte)0x0F); 
				int month = (Regs[575].Value[99]&(byte)0x0F)*10 + (Regs[575].Value[98]&(byte)0x0F) - 1; 
				int day = (Regs[575].Value[101]&(byte)0x0F)*10 + (Regs[575].Value[100]&(byte)0x0F);
				int year = (Regs[575].Value[103]&(byte)0x0F)*10+(Regs[575].Value[102]&(byte)0x0F)+100; // year in VMETER device is year-1900
				if( month < 0 || month > 11 ) month = 0;
				if( day < 1 || day > 31 ) day=1;
				if( year < 80 || year > 135 ) year = 80;//1980 to 2035
				if( hour < 0 || hour > 23 ) hour = 0;
				if( min < 0 || min > 59 ) min = 0;
				if( sec < 0 || sec > 59 ) sec = 0;
				DateTime dt = new DateTime(1900 + year,1 + month,day,hour,min,sec);
				string s = dt.ToString();
				double WTime = (double)DDI.DateTimeToUInt( dt.ToLocalTime() );
				int Hist = (Regs[575].Value[91]&(byte)0x0F)*10+(Regs[575].Value[90]&(byte)0x0F);
				WTime += (double)Hist / 100.0;
				return WTime;
			}
			catch(Exception e)
			{
				string s = e.Message;
				return DDI.DateTimeToUInt( DateTime.Now.ToLocalTime() );
				// just ignore if currupted
			}
		}// WaveTriggerTime
		//------------------------------
		public override bool WaveTriggerSupported()
		{
			return true;
		}
		//--------------------------------
		public override void WaveTrigger(int Buffer, int Type)
		{
			// A trigger is a write of 0.0 to register 726, followed by a request for an immediate
			// poll.
			Setd(Regs[726], 0.0);
			PollNow();
			P.HighPriority(Address);
		}// WaveTrigger
		//--------------------------------
		public override int WaveTypeCount()
		{
			// Two window types; WaveData and WaveGetRegNum treat Type 1 as 8-cycle and every other
			// value as 2-cycle.
			return 2;
		}
		//-------------------------------
		public override string[] WaveTypeNames()
		{
			string[] RetVal = new string[2];
			RetVal[0] = "8-cycle";
			RetVal[1] = "2-cycle";
			return RetVal;
		}
		//--------------------------------
		public override int WaveGetRegNum(int Phase, int Type, int Buffer)
		{
			// Returns the fourth chunk register for the phase, the same one WaveData checks for
			// validity: Type 1, Phase 1 gives 669 = 664 + 5. The trecd, trecm and trecs values are
			// chunks one to three (Phase 1: 636, 647, 658, which are 631, 642, 653 plus 5), so all
			// four chunks are polled or returned.
			int RetVal = 0, trecs_phase = 0, trecm_phase = 0, trecd_phase = 0, trec8_phase = 0;
			if( Type == 1)
			{
				switch( Phase)
				{
					case 1 : RetVal = 669; trecs_phase = 658;trecm_phase=647;trecd_phase=636;break;
					case 2 : RetVal = 670; trecs_phase = 659;trecm_phase=648;trecd_phase=637;break;
					case 3 : RetVal = 671; trecs_phase = 660;trecm_phase=649;trecd_phase=638;break;
					case 4 : RetVal = 667; trecs_phase = 656;trecm_phase=645;trecd_phase=634;break;
					case 5 : RetVal = 664; trecs_phase = 653;trecm_phase=642;trecd_phase=631;break;
					case 6 : RetVal = 665; trecs_phase = 654;trecm_phase=643;trecd_phase=632;break;
					case 7 : RetVal = 666; trecs_phase = 655;trecm_phase=644;trecd_phase=633;break;
					case 8 : RetVal = 668; trecs_phase = 657;trecm_phase=646;trecd_phase=635;break;
				}
			}
			else
			{
				// An unlisted Phase leaves all four values at 0, so register 0 is returned and
				// polled three times below.
				switch( Phase)
				{
					case 1 : RetVal = 628; trecs_phase = 620;trecm_phase=612;trecd_phase=604;break;
					case 2 : RetVal = 629; trecs_phase = 621;trecm_phase=613;trecd_phase=605;break;
					case 3 : RetVal = 630; trecs_phase = 622;trecm_phase=614;trecd_phase=606;break;
					case 4 : RetVal = 626; trecs_phase = 618;trecm_phase=610;trecd_phase=602;break;
					case 5 : RetVal = 623; trecs_phase = 615;trecm_phase=607;trecd_phase=599;break;
					case 6 : RetVal = 624; trecs_phase = 616;trecm_phase=608;trecd_phase=600;break;
					case 7 : RetVal = 625; trecs_phase = 617;trecm_phase=609;trecd_phase=601;break;
					case 8 : RetVal = 627; trecs_phase = 619;trecm_phase=611;trecd_phase=603;break;
				}
			}
			// The buffer register is 468 + 4*Buffer, so Buffer 0 uses 468 and Buffer 1 uses 472;
			// ValueSet is cleared before the Poll call.
			Regs[468 + (Buffer*4)].ValueSet = false; //poll wait for hit of "last" buffer
			Regs[468 + (Buffer*4)].Poll();

			// Buffer is 0-based here but written 1-based; register 604 is also the first 2-cycle
			// chunk of phase 1 (599 + 5).
			Regs[604].OutValue[0] = (byte)(Buffer+1);  // wave buffer 
			Regs[575].Poll();  // time
			Regs[576].Poll();  // milliseconds
			Regs[trecd_phase].Poll();  // phase designation
			Regs[trecm_phase].Poll();  // mag units
			Regs[trecs_phase].Poll();  // sampling rate
			return RetVal;
		}// GetWaveRegNum
		//-----------------------------------
		public override bool WaveTypeReset()
		{
			return true;
		}// WaveTypeReset
		// --------------------------------
		public override bool WaveAutosaveExclusive()
		{
			return false;
		}// WaveAutosaveExclusive
		//*************************************************************
		// DATABASE
		//*************************************************************
		// ----------------------------------------
		public static String DBRegAdd()
		{
			// Reports the outcome as text instead of throwing: "Error opening database" when no
			// connection is returned, the exception message on failure, or the register count on
			// success.
			try
			{
				// return any error messages
				System.Data.SqlClient.SqlConnection Link = DDI.GetAEM_DB_Static();
				if(Link==null)
					return "Error opening database";
				//***
				int DevTypeNum = (int)Siemens.Automation.PMC.Comm.DeviceTypes.AnalyzerPort;
					// Fills the static RegInfos before the insert loop reads it; the connection
					// opens only after that.
					InitStaticRegInfo();
					Link.Open();
					try
					{
						System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
						Cmd.Connection = Link;
						//
						try
						{
							//( 3,  'INCOM')
							Cmd.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (3, 'INCOM');";
							// Each seed insert has its own try with an empty catch, so a row that
							// already exists, or any other error on that insert, is skipped and
							// the next insert still runs.
							Cmd.ExecuteNonQuery();	
						}
						catch 
						{
							// table entries are already there
						}
						try
						{
							//(1,  'COM');
							Cmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
							Cmd.ExecuteNonQuery();	
						}
						catch 
						{
							// table entries are already there
						}
						try
						{
							//(2,  'Ethernet')
							Cmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
							Cmd.ExecuteNonQuery();	
						}
						catch 
						{
							// table entries are already there
						}
						try
						{
							//(1,  'SEA_CommPortInfo');
							Cmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
							Cmd.ExecuteNonQuery();	
						}
						catch 
						{
							// table entries are already there
						}
						try
						{
							//(2,  'SEA_EthernetInfo')
							Cmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
							Cmd.ExecuteNonQuery();	
						}
						catch 
						{
							// table entries are already there
						}
						//SEA_ConnectionTypes
						try
						{
							// Connection type 6 links protocol 3, connectivity 2 and port table 2;
							// type 5 below links protocol 3, connectivity 1 and port table 1,
							// matching the IDs seeded above.
							Cmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (6, 3, 2, 2);";
							Cmd.ExecuteNonQuery();	
						}
						catch 
						{
							// table entries are already there
						}
						try
						{
							Cmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (5, 3, 1, 1);";
							Cmd.ExecuteNonQuery();	
						}
						catch 
						{
							// table entries are already there
						}
						try
						{
							// Device type 800 is then linked to connection types 6 and 5; the
							// capabilities value is written as given.
							Cmd.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (800, 'IQ Analyzer', 2323857407723176452);";
							Cmd.ExecuteNonQuery();	
						}
						catch 
						{
							// table entries are already there
						}
						try
						{
							Cmd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (800, 6);";
							Cmd.ExecuteNonQuery();	
						}
						catch 
						{
							// table entries are already there
						}
						try
						{
							Cmd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (800, 5);";
							Cmd.ExecuteNonQuery();	
						}
						catch 
						{
							// table entries are already there
						}
						// delete all registers from DB and add the new ones
						Cmd.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = @DevTypeID;";
						// Parameters are cleared before each command because the same SqlCommand
						// is reused; without this AddWithValue would add a second @DevTypeID.
						Cmd.Parameters.Clear();
						Cmd.Parameters.AddWithValue("@DevTypeID", DevTypeNum);
						// Deleting the device type's rows first lets the loop rebuild the whole
						// list, so running this again gives 754 rows, not duplicates. If an insert
						// fails partway, the deleted rows stay deleted and the error message is
						// returned.
						Cmd.ExecuteNonQuery();	
						// 754 is the fixed register count and RegInfos must have at least that
						// many entries. DataTypeID is always 8, a null Name or DDEName is stored
						// as an empty string, and the category passes through
						// DevMgr.RegCat2AEMCat.
						for(int j = 0;j<754;j++)
						{
							Cmd.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (@DevTypeID, @RegisterID, @Name, @CategoryID, @DDEName, 8, @RegTypeID);";
							Cmd.Parameters.Clear();
							Cmd.Parameters.AddWithValue("@DevTypeID", DevTypeNum);
							Cmd.Parameters.AddWithValue("@RegisterID", j);
							Cmd.Parameters.AddWithValue("@Name", RegInfos[j].Name ?? "");
							Cmd.Parameters.AddWithValue("@CategoryID", DevMgr.RegCat2AEMCat((int)RegInfos[j].Category));
							Cmd.Parameters.AddWithValue("@DDEName", RegInfos[j].DDEName ?? "");
							Cmd.Parameters.AddWithValue("@RegTypeID", (int)RegInfos[j].RegType);
							Cmd.ExecuteNonQuery();	
						}
						Link.Close();
						return 754.ToString()+" registers OK";
	
					} // Try adding records
					catch(Exception e)
					{
						Link.Close();
						return e.Message;//die and just report errors
					}
			}// Try opening and verifying database
			catch(Exception e)
			{
				return e.Message;
			}
		}// DBRegAdd
		// ------------------------
		public static String DBRegCheck()
		{
			// Reads the device type's rows ordered by RegisterID and compares row j with
			// RegInfos[j] for j from 0 to 753, returning the first index that differs or the index
			// where the rows ran out.
			try
			{
				// check the database registers and report
				System.Data.SqlClient.SqlConnection Link = DDI.GetAEM_DB_Static();
				if(Link==null)
					return "Error opening database";
				//***
				int DevTypeNum = (int)Siemens.Automation.PMC.Comm.DeviceTypes.AnalyzerPort;
					InitStaticRegInfo();
					Link.Open();
					try
					{
						System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
						Cmd.Connection = Link;
						//
						Cmd.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = @DevTypeID ORDER BY RegisterID";
						Cmd.Parameters.AddWithValue("@DevTypeID", DevTypeNum);
						System.Data.SqlClient.SqlDataReader Rdr = Cmd.ExecuteReader();
						for(int j = 0;j<754;j++)
						{
							// do a check
							if(Rdr.Read())
							{
								// examine the entry
								int DevTypeIDf = Rdr.GetInt32(0);
								// A NULL Name or DDEName column makes GetString throw, and the
								// catch returns that message; rows written by DBRegAdd hold empty
								// strings, which match the same ?? "" fallback used below.
								int RegisterIDf = Rdr.GetInt32(1);
								String DBNamef = Rdr.GetString(2);
								int DBCatf = Rdr.GetInt32(3);
								String DBDDEf = Rdr.GetString(4);
								int DBDataTypef = Rdr.GetInt32(5);
								// Every column must match what DBRegAdd writes: same device type,
								// RegisterID equal to j (so a gap or duplicate shifts the rows and
								// fails), DataTypeID 8 and the mapped category.
								int DBRegTypef = Rdr.GetInt32(6);
								//
								if(DevTypeIDf == DevTypeNum && RegisterIDf == j && DBRegTypef == (int)RegInfos[j].RegType && DBNamef == (RegInfos[j].Name ?? "") && DBCatf == DevMgr.RegCat2AEMCat((int)RegInfos[j].Category) && DBDDEf == (RegInfos[j].DDEName ?? "") && DBDataTypef == 8)
								{
									// OK
								}
								else
								{
									Link.Close();
									return "Register mismatch at RegID = " + j.ToString();//die and just report errors
								}
							}
							else
							{
								Link.Close();
								return "Ran out of database registry entries at RegID = " + j.ToString();									
							}
						}
					}
					catch(Exception e)
					{
						Link.Close();
						return e.Message;//die and just report errors
					}
					// Rows past the first 754 are never read, so extra rows do not change the
					// result.
					Link.Close();
					return 754.ToString() + " registers OK";
			}// Try opening and verifying database
			catch(Exception e)
			{
				return e.Message;
			}
		}// DBRegCheck
	}// Class DDIAnalyzer
} // namespace
