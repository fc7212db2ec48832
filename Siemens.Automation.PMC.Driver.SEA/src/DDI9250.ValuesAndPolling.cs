/*
 * Converts raw register words of one meter type into engineering values and back, and exchanges
 * those words with the device over Modbus. dValue and Setd derive full-scale ranges from
 * configuration registers 39, 40, 41 and 63. Types 18 to 21 and 31 therefore read zero until those
 * registers hold valid values. Poll turns pending GetRequest, ContinGet and SetRequest flags into
 * three kinds of packet: batched reads, batched function-0x10 writes and single writes. It uses
 * the static MBRegPktInfos table for each register's address span and write function. Receive maps
 * each word of a read reply back onto the registers covering its address, completes them and fires
 * their callbacks, while DBRegAdd writes this device type's lookup rows and register list into the
 * database.
 */
using System;

using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDI9250 : DDI
	{
		/// <summary>
		/// Per-register Modbus layout, indexed like Regs. RegNum is the first Modbus address, Type
		/// is the number of further addresses the register spans (it spans Type + 1 words), and
		/// WriteFn is the function code used to write it.
		/// </summary>
		public static RegPktInfoList MBRegPktInfos;

		/// <summary>
		/// Get the value of a register as a double
		/// </summary>
		/// <param name="R">Register to get value of</param>
		/// <returns>value of R as a double</returns>
		public override double dValue(Register R)
		{
			double Vmax;
			double Imax;
			double d;

			// Register types 15 to 31 are converted here and every other type falls through to the
			// base conversion; most scaled types map a raw count of 0..9999 linearly onto a range.
			switch (R.Info.Type)
			{
				#region GET - Device Register Translation
				//This region is used to provide a 
				//per-device scaling algorithm for each independent
				//register type.

				case 18:  //Get Voltage Scale
					// Full-scale voltage comes from register 40, adjusted by a bit of register 63,
					// and without both valid the reading is 0. Example: register 40 reading 2 with
					// the bit clear gives Vmax = 288, so a raw 5000 reads about 144.01.
					if(Regs[63].ValueValid() &&
						Regs[40].ValueValid())
					{
						if((Regs[63].Value[1] & 0x02) !=0)	//means samping disabled, currents vrange 
						{	
							// With the bit set, a range value of about 10 pins the full scale to
							// 828 instead of 1440.
							if((dValue(Regs[40]) >9.5)&&(dValue(Regs[40]) <10.5))//vrange 1, this is 10
							{
								Vmax=828; //144*5.75
							}
							else
							{
								Vmax=144.0*dValue(Regs[40]);
							}
						}		
						else
						{
							Vmax=144.0*dValue(Regs[40]);
						}
						return ((double)R.ushortValue() *Vmax/9999.0);
					}
					return (0.0);

				case 19:	 //Get Current Scale
					if(Regs[41].ValueValid())
					{
						// Example: register 41 reading 5 gives Imax = 7.5, so raw 9999 reads 7.5
						// and raw 0 reads 0.
						Imax=1.5*dValue(Regs[41]);
						return ((double)R.ushortValue() *Imax/9999.0);
					}
					return (0.0);

				case 20:			//Get Power Scale
					if(Regs[63].ValueValid() &&
						Regs[40].ValueValid() &&
						Regs[41].ValueValid() &&
						Regs[39].ValueValid())
					{	
						if((Regs[63].ushortValue() & 0x02) !=0)	//means samping disabled, currents vrange 
						{	
							if((dValue(Regs[40]) >9.5)&&(dValue(Regs[40]) <10.5))//vrange 1, this is 10
							{
								Vmax=828; //144*5.75
							}
							else
							{
								Vmax=144.0*dValue(Regs[40]);
							}
						}		
						else
						{
							Vmax=144.0*dValue(Regs[40]);
						}
						Imax=1.5*dValue(Regs[41]);
										
						// Connection code 1 or 5 multiplies by three, and any other code by two.
						// Example: Vmax 288 and Imax 7.5 with code 1 give a full scale of 288 *
						// 7.5 * 3 / 1000 = 6.48.
						if(Regs[39].ushortValue()==1 || Regs[39].ushortValue()==5)	//Wye
						{
							d=Vmax*Imax*3/1000.0;
						}
						else											//Delta or single Phase multiply by 2
						{
							d=Vmax*Imax*2/1000.0;
						}
					
						return ((double) R.ushortValue() *d/9999.0);
					}
					return (0.0);

				case 21:				//Get Q and S 
					if(Regs[63].ValueValid() &&
						Regs[40].ValueValid() &&
						Regs[41].ValueValid()	&&
						Regs[39].ValueValid())
					{			
						if((Regs[63].ushortValue() & 0x02) !=0)	//means samping disabled, currents vrange 
						{	
							if(dValue(Regs[40]) > 9.5 && 
								dValue(Regs[40]) < 10.5)
							{//vrange 1, this is 10	
								Vmax = 828; //144*5.75
							}
							else
							{
								Vmax = 144.0 * dValue(Regs[40]);
							}
						}		
						else
						{
							Vmax = 144.0 * dValue(Regs[40]);
						}
					
						Imax = 1.5 * dValue(Regs[41]);
					
						if (Regs[39].ushortValue() == 1 || 
							Regs[39].ushortValue() == 5)	//Wye
						{
							d = Vmax * Imax * 3.0 / 1000.0;
						}
						else													//Delta or single Phase multiply by 2
						{
							d= Vmax * Imax * 2.0 / 1000.0;
						}
					
						// Signed quantity centred on half scale: raw 0 gives -d, raw 9999 gives
						// +d, and raw 5000 is close to zero.
						return ((double)R.ushortValue() * d * 2.0 / 9999.0 - d);
					}
					return (0.0);

				case 23://Power Factor
					// Raw 0 maps to -1 and raw 9999 to +1.
					return ((double) R.ushortValue() * 2 / 9999.0 - 1.0);

				case 24:	//Balanced Current,Voltage
					return ((double) R.ushortValue() / 9999.0);

				case 22:	//Scaled 0..300
					return ((double)R.ushortValue() * 300.0 / 9999.0);

				case 26:	//Frequency, 45..65
					// Raw 0 gives 45 and raw 9999 gives 65, so each count is worth 0.002.
					return ((double)R.ushortValue() * 20 / 9999.0 + 45.0);

				case 27:	//Angle, 0..100
					return ((double)R.ushortValue() * 100 / 9999.0);

				case 16:	//PT Ratio
					// Stored in tenths, so raw 125 reads 12.5; Setd type 16 writes the inverse.
					return ((double)R.ushortValue() / 10.0);

				case 15:
					return R.ushortValue();

				case 17:
					return (double)R.ushortValue() * 10000.0;

				case 28:
				case 29:
				case 30:
					return R.ushortValue();

				case 25:	//Energy, low and high word
					// The word from ushortValue(2) counts ten-thousands, so a low word of 1234
					// with 5 there reads as 51234.
					return (double)R.ushortValue() + (double)R.ushortValue(2) * 10000.0;

				case 31:	//General Conversion
				{
					// General conversion needs all four configuration registers valid, and
					// otherwise reads 0.
					if(!Regs[63].ValueValid() || !Regs[40].ValueValid() ||
						!Regs[41].ValueValid() || !Regs[39].ValueValid())
						return (0.0);

					int RegIndex = -1;
					// R is located by reference identity among registers 241 to 336, and a
					// register outside that block reads 0.
					for(int i = 241; i <= 336; i++)
					{
						if(object.ReferenceEquals(Regs[i], R))
						{
							RegIndex = i;
							break;
						}
					}
					if(RegIndex == -1)
						return (0.0);

					// Registers come in groups of six whose first member holds a code selecting
					// the range. Example: Regs[250] is in group (250 - 241) / 6 = 1, so its code
					// comes from Regs[247].
					RegIndex = (RegIndex - 241) / 6;
					double Max = 1.0;
					double Min = 0.0;

					// The code is assembled with Value[1] as the high byte and Value[0] as the low
					// byte.
					int iT = Regs[241 + RegIndex*6].Value[1] * 256 + Regs[241 + RegIndex*6].Value[0];

					switch (iT)
					{
						case 0x0000:
						case 0x8901:
						case 0x8902:
							// These codes return 0 directly, without applying Scale and Offset.
							return (0.0);

						case 0x0E00:
						case 0x1300:
						case 0x1600:
						case 0x1601:
						case 0x1602:
						case 0x8D00:
						case 0x9200:	//Voltage
							if(Regs[63].ValueValid() && Regs[40].ValueValid())
							{
								if((Regs[63].Value[1] & 0x02) !=0)	//means samping disabled, currents vrange 
								{	
									if((dValue(Regs[40]) > 9.5)&&(dValue(Regs[40]) <10.5))//vrange 1, this is 10
									{
										Vmax=828; //144*5.75
									}
									else
									{
										Vmax=144.0*dValue(Regs[40]);
									}
								}		
								else
								{
									Vmax=144.0*dValue(Regs[40]);
								}
								Max=Vmax;
							}
							break;

						case 0x0E01:
						case 0x1103:
						case 0x1104:
						case 0x1105:
						case 0x1301:
						case 0x1501:
						case 0x1603:
						case 0x1604:
						case 0x1605:
						case 0x8D01:
						case 0x9103:
						case 0x9104:
						case 0x9105:
						case 0x9201:	//Current
							if(Regs[41].ValueValid())
							{
								Imax = 1.5 * dValue(Regs[41]);
								Max = Imax;
							}
							break;

						case 0x1402:
						case 0x1406:
						case 0x1407:
						case 0x1408:
						case 0x1409:
						case 0x1606:
						case 0x1608:
						case 0x1609:
						case 0x160B:
						case 0x160F:
						case 0x1611:
						case 0x1612:
						case 0x1614:	//Power, signed
							// Power codes span -d..+d, so a raw value near half scale reads near
							// zero.
							if(Regs[63].ValueValid() && Regs[40].ValueValid() &&
								Regs[41].ValueValid() && Regs[39].ValueValid())
							{
								if((Regs[63].ushortValue() & 0x02) !=0)	//means samping disabled, currents vrange 
								{	
									if((dValue(Regs[40]) > 9.5)&&(dValue(Regs[40]) <10.5))//vrange 1, this is 10
									{
										Vmax=828; //144*5.75
									}
									else
									{
										Vmax=144.0*dValue(Regs[40]);
									}
								}		
								else
								{
									Vmax=144.0*dValue(Regs[40]);
								}
						
								Imax=1.5*dValue(Regs[41]);
					
								if(Regs[39].ushortValue()==1 || Regs[39].ushortValue()==5)	//Wye
								{
									d=Vmax*Imax*3.0/1000.0;
								}
								else											//Delta or single Phase multiply by 2
								{
									d=Vmax*Imax*2.0/1000.0;
								}
								Max = d;
								Min = -d;
							}
							break;

						case 0x1002:
						case 0x1502:
						case 0x9002:
						case 0x9502:
							Max = 100.0;
							break;

						case 0x9404:
						case 0x9405:
							Max = 1.0;
							break;

						// Unlisted codes keep the default 0..1 range.
						default:
							break;
					}
					// Example: Min -6.48, Max 6.48 and raw 9999 give 6.48 before Scale and Offset
					// are applied.
					d = (double)R.uintValue() / 9999.0 * (Max - Min) + Min;
					// The register's own Scale and Offset are then applied to the scaled value.
					return (R.Scale * d + R.Offset);
				}
				#endregion

				default:
					return base.dValue(R);
			}
		}

		/// <summary>
		/// Set the value of a register with a double
		/// </summary>
		/// <param name="R">Register to get value of</param>
		/// <param name="V">value as a double</param>
		public override void Setd(Register R, double V)
		{
			// Holds the bytes passed to R.Set; the cases here fill only the leading two or four.
			byte[] Temp=new byte[8];
			int		i, RegIndex;

			switch(R.Info.Type)
			{
				#region SET - Device Register Translation

				// Types 19 and 21 write zero whatever V is, and type 25 writes a zero double word.
				case 19:
				case 21:
					DDI.SetUShort(ref Temp, 0);	
					break;
				case 25:	//Reset Energy
					DDI.SetUInt(ref Temp, 0);	
					break;

				case 16: //Set PT
					// V is stored in tenths, high byte first: V = 12.5 gives 125, so Temp[0] = 0
					// and Temp[1] = 125. The ushort cast truncates, so 12.57 also gives 125.
					Temp[0]=(byte)((((ushort)(V*10.0) /256) ) ) ;
					Temp[1]=(byte)((((ushort)(V*10.0) % 256) ) ) ;
					break;
				case 8:
				case 15:
				case 28:
				case 29:
				case 30:
					// Raw 16-bit value, high byte first, with the fractional part of V truncated.
					Temp[0]=(byte)((((ushort)(V) /256) ) ) ;
					Temp[1]=(byte)((((ushort)(V) % 256) ) ) ;
					break;

				case 31:	//General Conversion
					// Same register location and group lookup as dValue; missing configuration or
					// a register outside 241..336 leaves R unwritten.
					if(!Regs[63].ValueValid() || !Regs[40].ValueValid() ||
						!Regs[41].ValueValid() || !Regs[39].ValueValid())
						return;

					RegIndex = -1;
					for(i = 241; i <= 336; i++)
					{
						if(object.ReferenceEquals(Regs[i], R))
						{
							RegIndex = i;
							break;
						}
					}
					if(RegIndex == -1)
						return;

				{
					double Vmax,d,Imax;

					RegIndex = (RegIndex - 241)/ 6;
					d=1.0;
					double TempFact = 0.0;

					// Here the code is taken from OutValue, with byte 0 as the high byte.
					int iT = Regs[241 + RegIndex*6].OutValue[0] * 256 + Regs[241 + RegIndex*6].OutValue[1];

					switch (iT)
					{
						case 0x0000:
						case 0x8901:
						case 0x8902:
							// These codes return before R.Set, so nothing is written to R.
							DDI.SetUInt(ref Temp, 0);
							return;

						case 0x0E00:
						case 0x1300:
						case 0x1600:
						case 0x1601:
						case 0x1602:
						case 0x8D00:
						case 0x9200:	//Voltage
							if(Regs[63].ValueValid() && Regs[40].ValueValid())
							{
								if((Regs[63].Value[1] & 0x02) !=0)	//means samping disabled, currents vrange 
								{	
									if((dValue(Regs[40]) > 9.5)&&(dValue(Regs[40]) <10.5))//vrange 1, this is 10
									{
										Vmax=828; //144*5.75
									}
									else
									{
										Vmax=144.0*dValue(Regs[40]);
									}
								}		
								else
								{
									Vmax=144.0*dValue(Regs[40]);
								}
								d=Vmax;
							}
							break;

						case 0x0E01:
						case 0x1103:
						case 0x1104:
						case 0x1105:
						case 0x1301:
						case 0x1501:
						case 0x1603:
						case 0x1604:
						case 0x1605:
						case 0x8D01:
						case 0x9103:
						case 0x9104:
						case 0x9105:
						case 0x9201:	//Current
							if(Regs[41].ValueValid())
							{
								Imax = 1.5 * dValue(Regs[41]);
								d = Imax;
							}
							break;

						case 0x1402:
						case 0x1406:
						case 0x1407:
						case 0x1408:
						case 0x1409:
						case 0x1606:
						case 0x1608:
						case 0x1609:
						case 0x160B:
						case 0x160F:
						case 0x1611:
						case 0x1612:
						case 0x1614:	//Power, signed
							if(Regs[63].ValueValid() && Regs[40].ValueValid() &&
								Regs[41].ValueValid() && Regs[39].ValueValid())
							{
								if((Regs[63].ushortValue() & 0x02) !=0)	//means samping disabled, currents vrange 
								{	
									if((dValue(Regs[40]) > 9.5)&&(dValue(Regs[40]) <10.5))//vrange 1, this is 10
									{
										Vmax=828; //144*5.75
									}
									else
									{
										Vmax=144.0*dValue(Regs[40]);
									}
								}		
								else
								{
									Vmax=144.0*dValue(Regs[40]);
								}
						
								Imax=1.5*dValue(Regs[41]);
					
								if(Regs[39].ushortValue()==1 || Regs[39].ushortValue()==5)	//Wye
								{
									d=Vmax*Imax*3.0/1000.0;
								}
								else											//Delta or single Phase multiply by 2
								{
									d=Vmax*Imax*2.0/1000.0;
								}
								// For power, d is the positive full scale and TempFact its
								// negative, so the target range is -d..+d.
								TempFact = -d;
							}
							break;

						case 0x1002:
						case 0x1502:
						case 0x9002:
						case 0x9502:
							d = 100.0;
							break;

						case 0x9404:
						case 0x9405:
							d = 1.0;  
							break;

						default:
							break;	
					}
					// Inverse of the range map in dValue. Example: power with d = 6.48 and V = 0
					// gives 9999 * 6.48 / 12.96 = 4999.5, which the rounding below turns into
					// 5000.
					double temp = 9999.0*(V-TempFact)/(d-TempFact);

					// Adding 0.5 before the cast rounds to nearest. Bytes 0 and 1 hold the low 16
					// bits and bytes 2 and 3 the next 16 bits, each pair high byte first.
					Temp[0]=(byte)((((ushort)(temp+0.5) /256)) );
					Temp[1]=(byte)((((ushort)(temp+0.5) % 256)));
					Temp[2]=(byte)((((ulong)(temp+0.5) /65536)/256 ) );
					Temp[3]=(byte)((((ulong)(temp+0.5) /65536) %256) );
				}
					break; 
				#endregion

				default:
					// Other types are converted and stored by the base class, so the R.Set below
					// is skipped.
					base.Setd(R,V);
					return;
			}
			R.Set(Temp);
		}

		/// <summary>
		/// Creates a fresh request for this device: function 0x03, read holding registers, with Len
		/// 4 for the start offset and count in Data[0..3]. The 260-byte buffer leaves room for the
		/// write payloads Poll appends.
		/// </summary>
		private ModbusPacket GetNewPkt(string Name, bool Resp, byte Address)
		{
			ModbusPacket P = new ModbusPacket();
			P.Data = new byte[260];
			P.Name = Name;
			P.Response = Resp;
			P.Addr = (byte) Address;
			P.MsgT = 0x03;
			P.Len = 4;

			P.DeviceType = DeviceTypes.SEA9250;

			return P;
		}

		#region SetCustomNaming (int RegID, string Name, double Scale, double Offset)
		/// <summary>
		/// This sets the description everywhere a registers description is needed.
		/// Usefull when users want to rename a Hex Address to a user friendly description
		/// </summary>
		/// <param name="objClientSecPerms">From Client</param>
		/// <param name="RegID">RegisterID</param>
		/// <param name="Name">String Description Name</param>
		/// <param name="Scale">Optional Scaling Factor, else 1.0</param>
		/// <param name="Offset">Optional Scaling OffSet, else 0.0</param>
		public override void SetCustomNaming(ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset)
		{
			// A new RegisterInfo is built from the shared table entry and given the name, so only
			// this device's register is assigned the renamed info object.
			RegisterInfo objCustomRegInfo = new RegisterInfo(RegInfos[RegID]);
			objCustomRegInfo.Name = Name;
			
			Regs[RegID].Info = objCustomRegInfo;
			// Scale and Offset are narrowed to float and are applied by the general conversion in
			// dValue.
			Regs[RegID].Scale = (float)Scale;
			Regs[RegID].Offset = (float)Offset;

			// The same values are persisted per device only when the database is in use.
			if (UseAEM_DB)
			{
				DAL.Registers REG = new DAL.Registers();
				REG.SetCustomRegister(objClientSecPerms, DevID, RegID,  Name, (float)Scale, (float)Offset);
			}
		}
		#endregion


		/// <summary>
		/// Poll the Device for Register Data
		/// </summary>
		public override void Poll()
		{
			LogWriteEntry(LogLevel.DEBUG, "Poll ()", System.Diagnostics.EventLogEntryType.Information);

			try
			{
				ModbusPacket P = GetNewPkt(Name, true, (byte)Address);
				// Flags indexed by Modbus address: they first mark addresses to read and are later
				// reused for addresses to write in bulk.
				bool[] RegToRegPollFail = new bool[65536];
				int i;
				long start = -1;
				long end = -1;
				
				for(i = 40000; i < 65536; ++i)
				{
					RegToRegPollFail[i] = false;
				}

				// Loops cover register indices 0 to NumRegs - 3. A register needing a read flags
				// addresses RegNum through RegNum + Type, one per 16-bit word.
				for(i = 0; i < NumRegs - 2; i++)
				{
					if(Regs[i].GetRequest || Regs[i].ContinGet > 0)
					{
						for(int j = 0; j <= ((MBRegPktInfo)MBRegPktInfos[i]).Type; j++)
						{
							if((((MBRegPktInfo)MBRegPktInfos[i]).RegNum + j) < 65537)
								RegToRegPollFail[((MBRegPktInfo)MBRegPktInfos[i]).RegNum + j] = true;
						}
					}
				}

				// Flagged addresses are grouped into read packets. A new packet starts when the
				// next flagged address lies more than 4 past the last one, or once the run spans
				// 60 addresses or more; smaller gaps are read along with the run. Example: flags
				// at 40010, 40011 and 40017 send a read of 2 words at offset 9, then open a new
				// run at 40017.
				for(i=40000; i<65536; i++)
				{
					
					if(RegToRegPollFail[i])
					{
						if(start == -1)
						{
							start = i;
						}
						else if((end != -1) && ((i - end) > 4)
							|| ((end - start) >= 60))
						{
							// The start is sent as an offset from 40001, high byte first, followed
							// by the word count.
							P.Data[0] = (byte)((start-40001) / 256);	
							P.Data[1] = (byte)((start-40001) % 256);
							P.Data[2] = (byte)((end-start + 1) / 256);
							P.Data[3] = (byte)((end-start + 1) % 256);
							((ModbusProtocol)S).SendPacket(P, LCB, this, P, TypeName); 
							P = GetNewPkt(Name, true, (byte)Address);
							start = i;
						}					
						end = i;
					}
				}

				// The run still open when the scan ends is sent here.
				if(start != -1)
				{
					if(end == -1)	//Continguous End
						end = start;
					P.Data[0] = (byte)((start-40001) / 256);
					P.Data[1] = (byte)((start-40001) % 256);
					P.Data[2] = (byte)((end-start + 1) / 256);
					P.Data[3] = (byte)((end-start + 1) % 256);
					((ModbusProtocol)S).SendPacket(P, LCB, this, P, TypeName); 
					P = GetNewPkt(Name, true, (byte)Address);
				}

				//Reset Register Poll Fail, Then For Each Set Reg Do a Poll with a Func Call of per Register
				for(i = 40000; i < 65536; ++i)
				{
					RegToRegPollFail[i] = false;
				}

				// Only pending writes whose function is 0x10 are batched; their SetRequest is
				// cleared here so the single-write pass below skips them.
				for(i = 0; i < NumRegs - 2; i++)	//For Sets
				{
					if(Regs[i].SetRequest && (((MBRegPktInfo)MBRegPktInfos[i]).WriteFn==0x10))
					{
						Regs[i].SetRequest = false;
						for(int j = 0; j <= ((MBRegPktInfo)MBRegPktInfos[i]).Type; j++)
						{
							if((((MBRegPktInfo)MBRegPktInfos[i]).RegNum + j) < 65537)
								RegToRegPollFail[((MBRegPktInfo)MBRegPktInfos[i]).RegNum + j] = true;
						}
					}
				}

				P.MsgT = 0x10;		//Write Function Code Only For Sets
				start = -1;
				end = -1;

				// Write runs break at any gap between flagged addresses or once 60 addresses are
				// spanned, because a block write must carry a word for every address.
				for(i=40000; i<65536; i++)
				{
					
					if(RegToRegPollFail[i])
					{
						if(start == -1)
						{
							start = i;
						}
						else if((end != -1) && ((i - end) > 1) || ((end - start) >= 60))
						{
							P.Data[0] = (byte)((start-40001) / 256);
							P.Data[1] = (byte)((start-40001) % 256);
							P.Data[2] = (byte)((end-start + 1) / 256);
							P.Data[3] = (byte)((end-start + 1) % 256);
							// The byte count is two per address, and Len covers the five header
							// bytes plus the data. Example: one register at 40100 with Type 1
							// gives count 2, byte count 4 and Len 9.
							P.Data[4] = (byte)((end-start + 1)*2);

							P.Len = (byte)(5 + P.Data[4]);
							int dindex = 5;	
							// Each address takes its two bytes from the first 0x10 register whose
							// span covers it, at word offset (address - RegNum); setting l to
							// NumRegs ends the search.
							for(int j = (int)start ; j <= (int)end; j++)//For Each Register
							{
								for (int l = 0; l < NumRegs - 2; ++l)	//Find Out Where The Register Is
								{
									if((((MBRegPktInfo)MBRegPktInfos[l]).WriteFn == 0x10) 
										&& (((MBRegPktInfo)MBRegPktInfos[l]).RegNum <= j) 
										&& ((((MBRegPktInfo)MBRegPktInfos[l]).RegNum + ((MBRegPktInfo)MBRegPktInfos[l]).Type)>= j))
									{
										// 16bit two bytes per address, 32 bit 2 addresses*2 bytes, 64bit 4 addresses
										DDI.memcpy(ref P.Data, dindex, Regs[l].OutValue, (j-((MBRegPktInfo)MBRegPktInfos[l]).RegNum)*2, 2); 
										dindex = dindex + 2;
										l= NumRegs;
									}
								}
							}
							((ModbusProtocol)S).SendPacket(P, LCB, this, P, TypeName); 
							P = GetNewPkt(Name, true, (byte)Address);
							// A fresh packet defaults to function 0x03, so the write function and
							// an empty byte count are set again.
							P.MsgT = 0x10;
							P.Data[4] = 0;
							P.Len = 5;
							start = i;
						}	
						end = i;
					}
				}

				// The last write run is sent the same way, once the scan has ended.
				if(start != -1)
				{
					if(end == -1)				//Continguous End
						end = start;
					P.Data[0] = (byte)((start-40001) / 256);
					P.Data[1] = (byte)((start-40001) % 256);
					P.Data[2] = (byte)((end-start + 1) / 256);
					P.Data[3] = (byte)((end-start + 1) % 256);
					P.Data[4] = (byte)((end-start + 1)*2);	//Modbus 16bit Address Space Is Two Bytes

					P.Len = (byte)(5 + P.Data[4]);
					int dindex = 5;	

					for(int j = (int)start ; j <= (int)end; j++)//For Each Register
					{
						for (int l = 0; l < NumRegs - 2; ++l)	//Find Out Where The Register Is
						{
							if((((MBRegPktInfo)MBRegPktInfos[l]).WriteFn == 0x10) 
								&& (((MBRegPktInfo)MBRegPktInfos[l]).RegNum <= j) 
								&& ((((MBRegPktInfo)MBRegPktInfos[l]).RegNum + ((MBRegPktInfo)MBRegPktInfos[l]).Type)>= j))
							{
								// 16bit two bytes per address, 32 bit 2 addresses*2 bytes, 64bit 4 addresses
								DDI.memcpy(ref P.Data, dindex, Regs[l].OutValue, (j-((MBRegPktInfo)MBRegPktInfos[l]).RegNum)*2, 2); 
								dindex = dindex + 2;
								l= NumRegs;
							}
						}
					}
					((ModbusProtocol)S).SendPacket(P, LCB, this, P, TypeName); 
					P = GetNewPkt(Name, true, (byte)Address);

				}


				//Finally Do The Individual Writes
				for(i = 0; i < NumRegs - 2; i++)	//For Sets
				{
					if(Regs[i].SetRequest)
					{
						Regs[i].SetRequest = false;
						P.MsgT = ((MBRegPktInfo)MBRegPktInfos[i]).WriteFn;
						P.Data[0] = Regs[i].OutValue[1];
						P.Data[1] = Regs[i].OutValue[0];
						P.Data[2] = (byte)((((MBRegPktInfo)MBRegPktInfos[i]).RegNum)/256);
						P.Data[3] = (byte)((((MBRegPktInfo)MBRegPktInfos[i]).RegNum)% 256);
						P.Len = 4;

						//Reset registers are sent as the reset energy command
						if(i==424)
						{
							P.Data[0]=(byte)0x0C;
							P.Data[1]=(byte)0xAC;
							P.Data[2]=(byte)0x00;
							P.Data[3]=(byte)0x00;
						}
						else if(i==425)
						{
							P.Data[0]=(byte)0x0C;
							P.Data[1]=(byte)0xAC;
							P.Data[2]=(byte)0x00;
							P.Data[3]=(byte)0x01;
						}	
						else if(i==426)
						{			
							P.Data[0]=(byte)0x0C;
							P.Data[1]=(byte)0xAC;
							P.Data[2]=(byte)0x00;
							P.Data[3]=(byte)0x02;
						}

						((ModbusProtocol)S).SendPacket(P, LCB, this, P, TypeName); 
						P = GetNewPkt(Name, true, (byte)Address);
					}
				}
			}
			catch(Exception E)
			{
				// Any exception stops the rest of this poll and is only logged; request flags not
				// yet cleared remain set for the next poll.
				LogWriteEntry(LogLevel.DEBUG,"Error in DDI9250.Poll " + E.Message, System.Diagnostics.EventLogEntryType.Error);
			}
		}

		/// <summary>
		/// Receive Polled Data from the Serial Comm Port
		/// </summary>
		/// <param name="Pkt">Serail Polled Packet Header</param>
		/// <param name="Err">Error Code</param>
		/// <param name="P1">?</param>
		/// <param name="P2">?</param>
		/// <param name="Frm">Raw Packet</param>
		public override void Receive(RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm)
		{
			LogWriteEntry(LogLevel.DEBUG, "DDI9250: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, System.Diagnostics.EventLogEntryType.Information);
         
			// The base class handles the reply first, and a failed exchange is dropped without
			// touching any register.
			base.Receive(Pkt, Err, P1, P2, Frm);
			if (Failed)
			{
				return;
			}

			ModbusPacket P=(ModbusPacket)P2;

			// Replies with the high bit set in the function code are Modbus exception responses
			// and are ignored.
			if ((Pkt.MsgT & 0x80) != 0)
			{
				return;
			}

			long start=0;
			long end=0;

			switch(Pkt.MsgT)
			{
				case 0x03:
					// The address range is rebuilt from the request bytes Poll wrote into P2's
					// Data. Example: 00 09 00 02 with function 0x03 gives start 40010 and end
					// 40011; function 0x04 counts from 30001 instead.
					start=40001 + P.Data[0]*256 + P.Data[1];
					end=start+P.Data[2]*256+P.Data[3]-1;
					break;
				case 0x04:
					start=30001+P.Data[0]*256 + P.Data[1];
					end=start+P.Data[2]*256+P.Data[3]-1;	
					break;
				default:
					break;
			}
			


			switch(Pkt.MsgT)
			{
				//Modbus Polling
				case 0x03:
				case 0x04:
				{
					// j is the byte offset of the current word in the reply data, and the loop
					// stops once fewer than two bytes remain within Pkt.Len.
					int j = 0;
					for(int i=(int)start; i<=(int)end; i++)
					{
						if(j + 2 > Pkt.Len)
							return;
						// Every register whose span covers the address receives the word, not only
						// the first match.
						for(int r = 0; r < NumRegs - 2; ++r)
						{
							//Get start address difference
							int k = i - ((MBRegPktInfo)MBRegPktInfos[r]).RegNum;

							if(i >= ((MBRegPktInfo)MBRegPktInfos[r]).RegNum && k <= ((MBRegPktInfo)MBRegPktInfos[r]).Type)
							{
								// Words arrive high byte first.
								uint n = Pkt.Data[j]*256u + Pkt.Data[j+1];

								// 16bit one register one address, 32 bit 2 addresses, 64bit 4 addresses
								if (((MBRegPktInfo)MBRegPktInfos[r]).Type > 0)
								{
									// For a multi-word register, word k goes to byte offset k*2
									// when the register is large enough. Example: a register at
									// 40100 with Type 1 takes word 40100 at offset 0 and word
									// 40101 at offset 2, and is completed on the second.
									if (RegInfos[r].Size >= (k+1)*2) 
										Regs[r].ValueSetUShort(k*2, (ushort)n); 

									// contiguous addresses, the last one completes the register
									if (((MBRegPktInfo)MBRegPktInfos[r]).Type == k)
									{
										Regs[r].ValueSet = true;
										Regs[r].GetRequest = false;
										Regs[r].DoCallBacks();
									}
								}
								else
								{
									// for 16 bit regs
									if (RegInfos[r].Size == 2) 
										Regs[r].ValueSetShort((short)n);

									// A single-word register completes at once, but its value is
									// stored only when its size is 2.
									Regs[r].ValueSet = true;
									Regs[r].GetRequest = false;
									Regs[r].DoCallBacks();
								}
							}
						}
						j += 2;
					}// i is Memory address loop
				}
					break;

				//Modbus Writing Single Register
				case 0x05:
					// Write and diagnostic replies update no register here.
					break;
				case 0x06:
					break;

				//Modbus Diagnositc on Serial
				case 0x07:
					break;
				case 0x08:
					break;

				//Memory Address Writting Multiple Register 0x0010
				case 0x10:
					break;
				default:
					break;
			}//end Switch
		}//end Receive

		/// <summary>
		/// Initialize The Driver Database
		/// </summary>
		/// <returns>Status of the Driver Database and Driver Registers</returns>
		public static string DBRegAdd()
		{
			try
			{
				// This line shouldn't have a SqlCmnd in it since DDI isn't supposed
				// to know anything to do with SQL 7.
				System.Data.SqlClient.SqlConnection Conn = DDI.GetAEM_DB_Static();

				if(Conn == null)
					return "Error opening database";

				int DEV_TYPE = (int)DeviceTypes.SEA9250;

				// Static register info is built before any register rows are written from
				// RegInfos.
				InitStaticRegInfo();

				Conn.Open();
				System.Data.SqlClient.SqlCommand Cmnd;

				try
				{
					Cmnd = new System.Data.SqlClient.SqlCommand();
					Cmnd.Connection = Conn;

					// Each lookup row is inserted on its own with failures ignored, so a row that
					// already exists, or any other insert error, does not stop the rest.
					try
					{
						Cmnd.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (2, 'Modbus');";
						Cmnd.ExecuteNonQuery();
					}
					catch { }
					try
					{
						Cmnd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
						Cmnd.ExecuteNonQuery();
					}
					catch { }
					try
					{
						Cmnd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
						Cmnd.ExecuteNonQuery();
					}
					catch { }
					try
					{
						Cmnd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
						Cmnd.ExecuteNonQuery();
					}
					catch { }
					try
					{
						Cmnd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
						Cmnd.ExecuteNonQuery();
					}
					catch { }
					try
					{
						Cmnd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (4, 2, 2, 2);";
						Cmnd.ExecuteNonQuery();
					}
					catch {}
					try
					{
						Cmnd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (3, 2, 1, 1);";
						Cmnd.ExecuteNonQuery();
					}
					catch { }
					try
					{
						Cmnd.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (402, 'Aldelia 9250', 511);";	//511 is all capabilities
						Cmnd.ExecuteNonQuery();
					}
					catch {}
					try
					{
						Cmnd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (402, 4);";
						Cmnd.ExecuteNonQuery();
					}
					catch { }
					try
					{
						Cmnd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (402, 3);";
						Cmnd.ExecuteNonQuery();
					}
					catch { }

					// Existing register rows of this device type are removed and all 429 are
					// rewritten, so a rerun replaces the rows rather than duplicating them.
					Cmnd.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DEV_TYPE + ";";
					Cmnd.ExecuteNonQuery();

					for(int i=0; i<429; i++)
					{
						Cmnd.CommandText =
							"INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (" 
							+ "@DevTypeID, @RegisterID, @Name, @CategoryID, @DDEName, 8, @RegTypeID);";
						// Parameters are cleared on each pass because the same command object is
						// reused. Null names become empty strings, and DataTypeID is fixed at 8.
						Cmnd.Parameters.Clear();
						Cmnd.Parameters.AddWithValue("@DevTypeID", DEV_TYPE);
						Cmnd.Parameters.AddWithValue("@RegisterID", i);
						Cmnd.Parameters.AddWithValue("@Name", RegInfos[i].Name ?? "");
						Cmnd.Parameters.AddWithValue("@CategoryID", DevMgr.RegCat2AEMCat((int) RegInfos[i].Category));
						Cmnd.Parameters.AddWithValue("@DDEName", RegInfos[i].DDEName ?? "");
						Cmnd.Parameters.AddWithValue("@RegTypeID", (int) RegInfos[i].RegType);
						Cmnd.ExecuteNonQuery();
					}

					Conn.Close();
					return 429 + " registers OK";
				}
				catch (Exception E)
				{
					// An error after the connection opened closes it and returns the message
					// instead of throwing.
					Conn.Close();
					return E.Message;
				}
			}
			catch (Exception E)
			{
				// Errors outside the inner block, such as failing to open the connection, are also
				// returned as the message.
				return E.Message;
			}
		}
	}
}
