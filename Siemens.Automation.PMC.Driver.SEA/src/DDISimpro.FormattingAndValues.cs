using System;
using System.Data;
using System.Text;
using Siemens.Automation.PMC.Driver.SEA.Utils;
using Siemens.Automation.PMC.Comm;


namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDISimpro : DDI
	{
		#region MEMBERS







		#endregion


		#region CONSTRUCTORS

		/// <summary>
		/// To construct a new object. Only call this constructor if there are
		/// no existing records in the database; otherwise, use the other
		/// (2-argument) constructor.
		/// </summary>
		/// <param name="Por"> The port that this device is attached to.</param>
		/// <param name="A"> The modbus address of this device.</param>
		/// <param name="N"> Name of device.</param>
		/// <param name="DevID"> The device ID. </param>
		/// <param name="UseDB"> To use AEM DB. </param>
		public DDISimpro(Port Por, int A, string N, int DevID, bool UseDB) : base (Por, A, N, DeviceTypes.Simpro, DevID, UseDB)
		{
			// General Type
			TypeName = "Simpro";

			// Create a new modbus protocol instance for this device
			S = new ModbusProtocol(Por);

			// Set the register number.
			NumRegs = 896;

			// Create and init the regs
			Regs = new RegisterList(NumRegs);

			// Init register info.
			InitRegInfo();

			//Initialize the pkt info
			InitRegPktInfo();

			// Set the callback method to be called when
			// each packet is received.
			LCB = new LLICallback(Receive);

			// Initialize LastEvent to read first log.
			LastEvent = 1;

			// Initialize PendingEvent member.
			PendingEvent = 0;

			// Initialize LastWave to read first log.
			LastWave = 1;

			// Initialize PendingWave member.
			PendingWave = 0;
		}

		#endregion


		#region ABSTRACT OVERRIDES

		/// <summary>
		/// Format a value into a usable string, based on a register info type.
		/// <param name="R"> The register to print.</param>
		/// <param name="Buf"> The string into which the sprintf should be encoded.</param>
		/// </summary>
		public override void Sprintf(Register R, out string Buf)
		{
			Buf = "Invalid type";
			switch (R.Info.Type)
			{
				case 15:
					// TEN_UINT16
					Buf = String.Format("{0:F1}", (R.Scale*(R.shortValue() + R.Offset))/10.0);
					return;

				case 16:
					// TEN_UINT16
					Buf = String.Format("{0:F2}", (R.Scale*(R.shortValue() + R.Offset))/100.0);
					return;

				case 17:
					// HUNDTH_SIG_SINT16
					Buf = String.Format("{0:F2}", (float)Math.Abs((float)R.Scale*(R.shortValue() + R.Offset)/100.0));
					return;

				case 3022:
					// Battery Voltage
					Buf = String.Format("{0}:{1}", R.Value[1], R.Value[0]);
					return;

				case 18:
					// HH:MM:SS.CS
					if (R.ushortValue() == (ushort)65535)
					{
						Buf = "Reset";
						return;
					}
					Buf = String.Format("{0}:{1:D2}:{2:D2}.{3:D2}",
						R.Value[1], R.Value[0], R.shortValue(2)/100, R.shortValue(2)%100);
					return;

				case 19:
					// MMM DD, YYYY
					string[] Months = {"Jan", "Feb", "Mar", "Apr", "May", "Jun",
						 "Jul", "Aug", "Sep", "Oct", "Nov", "Dec"};

					if (R.ushortValue() == (ushort)65535) {
						Buf = "Reset";
						return;
					}
					if ((R.Value[1] > 12) || (R.Value[1] < 1)) R.Value[1] = 1;
					Buf = String.Format("{0} {1}, {2:D4}",
						Months[R.Value[1]-1], R.Value[0], R.shortValue(2));
					return;

				case 20:
					// RTD Info
					if ((R.shortValue() < 482) && (R.shortValue() > -58))
					{
						Buf = R.shortValue().ToString();
						return;
					}			
					//fault information for RTDs that are shorted or open.
					switch (R.ushortValue()) 
					{
						case 32766:
							Buf = "Fail";
							break;
						case 32752:
							Buf = "Not Available";
							break;
						case 32768:
							Buf = "RTD Shorted";
							break;
						case 32767:
							Buf = "RTD Open";
							break;
						case 65535:
							Buf = "Reset";
							break;
						case 32764:
							Buf = "SIMPRO-RTD Communication Failure";
							break;
						case 32760:
							Buf = "SIMPRO-RTD Self-Test Status Failure";
							break;
						default:
							Buf = "Out of Range";
							break;
					}			
					break;

				case 21:
					// TEN_UINT16
					Buf = ((R.ushortValue() == (ushort)65535)?
						"Reset" : String.Format("{0}",(ushort)((R.Scale)*(R.Offset+R.ushortValue())+0.5)));
					return;

				case 22:
					// Operating State
					if ((R.Value[0] & 128) == 128)
						Buf = "Starting";
					else if ((R.Value[0] & 64) == 64)
						Buf = "Running";
					else if ((R.Value[0] & 32) == 32)
						Buf = "Stopped";
					else Buf = "Undefined";
					return;

				case 23:
					// TNT Alarm State
					Buf = "";
					if ((R.Value[0] & 16) == 16) Buf += " Load-Jam";
					else if ((R.Value[0] & 4) == 4) Buf += " Load-Loss";
					else if ((R.Value[0] & 1) == 1) Buf += " 46-Phase Current unbalance";
					else if ((R.Value[3] & 64) == 64) Buf += " 49-Thermal overload";
					
					else if ((R.Value[2] & 128) == 128) Buf += " 50-Level 1 Definite Time Phase Overcurrent";
					else if ((R.Value[2] & 64) == 64) Buf += " 50-Level 2 Definite Time Phase Overcurrent";
					else if ((R.Value[2] & 32) == 32) Buf += " 50-Level 1 Definite Time Neutral Overcurrent";
					else if ((R.Value[2] & 16) == 16) Buf += " 50-Level 2 Definite Time Neutral Overcurrent";
					else if ((R.Value[2] & 8) == 8) Buf += " 50-Negative Sequence";
					else if ((R.Value[2] & 4) == 4) Buf += " 50-Motor Start Overcurrent";
					else if ((R.Value[2] & 2) == 2) Buf += " 50-Level 1 Definite Time Residual Overcurrent";
					else if ((R.Value[2] & 1) == 1) Buf += " 50-Level 2 Definite Time Residual Overcurrent";

					else if ((R.Value[5] & 128) == 128) Buf += " 47-Phase Reversal";
					else if ((R.Value[5] & 8) == 8) Buf += " Speed Switch";
					
					else if ((R.Value[4] & 64) == 64) Buf += " Winding Temperature";
					else if ((R.Value[4] & 16) == 16) Buf += " Bearing Temperature";
					else if ((R.Value[4] & 4) == 4) Buf += " Ambient Temperature";
					else if ((R.Value[4] & 1) == 1) Buf += " Other Temperature";
					
					else if ((R.Value[7] & 128) == 128) Buf += " 27-Level 1 Phase Undervoltage";
					else if ((R.Value[7] & 64) == 64) Buf += " 27-Level 2 Phase Undervoltage";
					else if ((R.Value[7] & 32) == 32) Buf += " 59-Level 1 Phase Overvoltage";
					else if ((R.Value[7] & 16) == 16) Buf += " 59-Level 2 Phase Overvoltage";
					else if ((R.Value[7] & 8) == 8) Buf += " 59-Residual Overvoltage";
					else if ((R.Value[7] & 4) == 4) Buf += " 81-Level 1 Definite Time Over/Under Frequency";
					else if ((R.Value[7] & 2) == 2) Buf += " 81-Level 2 Definite Time Over/Under Frequency";
					else if ((R.Value[7] & 1) == 1) Buf += " 81-Level 3 Definite Time Over/Under Frequency";
					else if ((R.Value[6] & 64) == 64) Buf += " 37-Underpower";
					else if ((R.Value[6] & 16) == 16) Buf += " 55-Power Factor";
					else if ((R.Value[6] & 4) == 4) Buf += " Reactive Power";
					
					else if ((R.Value[8] & 8) == 8) Buf += " Control Variable 1";
					else if ((R.Value[8] & 4) == 4) Buf += " Control Variable 2";
					else if ((R.Value[8] & 2) == 2) Buf += " Control Variable 3";
					else if ((R.Value[8] & 1) == 1) Buf += " Control Variable 4";

					else Buf = "None";	
					return;

				case 24:
					// TNT-E Alarm State
					Buf = "";
					if ((R.Value[0] & 8) == 8) Buf += " Load-Loss";
					else if ((R.Value[0] & 2) == 2) Buf += " 46-Current unbalance";
					else if ((R.Value[3] & 128) == 128) Buf += " 49-Thermal overload";
					else if ((R.Value[5] & 16) == 16) Buf += " 52A";
					else if ((R.Value[5] & 2) == 2) Buf += " RTD Bias";
					else if ((R.Value[5] & 1) == 1) Buf += " RTD Fault";
					
					else if ((R.Value[4] & 128) == 128) Buf += " Winding Temperature";
					else if ((R.Value[4] & 32) == 32) Buf += " Bearing Temperature";
					else if ((R.Value[4] & 8) == 8) Buf += " Ambient Temperature";
					else if ((R.Value[4] & 2) == 2) Buf += " Other Temperature";
					
					else if ((R.Value[6] & 128) == 128) Buf += " 37-Underpower";
					else if ((R.Value[6] & 32) == 32) Buf += " 55-Power Factor";
					else if ((R.Value[6] & 8) == 8) Buf += " Reactive Power";
					
					else if ((R.Value[8] & 128) == 128) Buf += " Control Variable 1";
					else if ((R.Value[8] & 64) == 64) Buf += " Control Variable 2";
					else if ((R.Value[8] & 32) == 32) Buf += " Control Variable 3";
					else if ((R.Value[8] & 16) == 16) Buf += " Control Variable 4";
					
					else Buf = "None";	
					return;

				case 25:
					// TPR Alarm State
					Buf = "";
					if ((R.Value[3] & 32) == 32) Buf += " Thermal Element";
					else if ((R.Value[3] & 16) == 16) Buf += " Number of Starts (per hour)";
					else if ((R.Value[3] & 8) == 8) Buf += " Min. Time Between Starts";
					else if ((R.Value[3] & 4) == 4) Buf += " Anti-backspin Timer";
					
					else Buf = "None";	
					return;

				case 26:
					// VAR_CHAR
					Buf = String.Format("{0}", (char)R.Value[0]);
					return;

				case 27:
					// FAULT_TRIP_EVT
					Buf = String.Format("{0:X2} {1:X2}  {2:X2} {3:X2}  {4:X2} {5:X2}  {6:X2} {7:X2}  {8:X2} {9:X2}  {10:X2} {11:X2}",
						R.Value[0], R.Value[1], R.Value[2], R.Value[3], R.Value[4], R.Value[5],
						R.Value[6], R.Value[7], R.Value[8], R.Value[9], R.Value[10], R.Value[11]);
					return;

				case 28:
					// TEN_SINT16
					Buf = ((R.ushortValue() == (ushort)65535)?
						"Reset" : ((R.shortValue()) > 0) ? 
						String.Format("{0}",(short)((R.Scale)*(R.Offset+R.shortValue())+0.5)) : 
						String.Format("{0}",(short)((R.Scale)*(R.Offset+R.shortValue())-0.5)));
					return;

				case 29:
					// TEN_UINT16
					Buf = ((R.ushortValue() == (ushort)65535)?
						"Reset" : String.Format("{0}", (ushort)(R.Scale * (R.Offset + R.ushortValue()) + 0.5)));
					return;

				case 30:
					// SER_NUM_LOG
					byte[] test = new byte[500];
					for(int i = 0;(i+1) < R.Info.Size && i <=498;i+=2)
					{
						test[i]=R.Value[(i+1)];
						test[i+1]=R.Value[i];
					}
					Buf=Encoding.ASCII.GetString(test,0,test.Length);
					return;

				case 31:
					// MMM DD, YYYY
					string[] MonthNames = {"Jan", "Feb", "Mar", "Apr", "May", "Jun",
						 "Jul", "Aug", "Sep", "Oct", "Nov", "Dec"};

					if ((R.Value[1] > 12) || (R.Value[1] < 1)) R.Value[1] = 1;
					Buf = String.Format("{0} {1}, {2}",
						MonthNames[R.Value[1]-1], R.Value[0], R.shortValue(2));
					return;

				case 32:
					// XX:XX:XX.XX
					Buf = String.Format("{0}:{1}:{2}.{3:D2}",
						R.Value[1], R.Value[0], R.shortValue(2)/100, R.shortValue(2)%100);
					return;

				default:
					// All others: pickup default processing 
					base.Sprintf(R, out Buf);
					return;
			}
		}
		#endregion

		#region OVERRIDED METHODS
		/// <summary>
		/// To format a value into a usable string.
		/// </summary>
		/// <param name="R"> The register handling query.</param>
		/// <param name="V"> The var from which the display is to be derived.</param>
		/// <param name="Buf"> The string into which the format should be encoded.</param>
		public override void SprintfdValue(Register R, double V, out string Buf)
		{
			Buf = "Invalid type";

			switch(R.Info.Type)
			{
				case 15:
					// TEN_UINT16
					Buf = String.Format("{0:F1}", (float)V);
					return;

				case 16:
					// TEN_UINT16
					Buf = String.Format("{0:F2}", (float)V);
					return;

				case 17:
					// HUNDTH_SIG_SINT16
					Buf = String.Format("{0}", (short)V);
					return;

				case 3022:
					// Battery Voltage
					Buf = String.Format("{0:D2}:{1:D2}",(((ushort)V & 0xFF00) >> 8), ((ushort)V & 0x00FF));
					return;

				case 18:
					// HH:MM:SS.CS
					if ((ushort)V == (ushort)65535) 
					{
						Buf = "Reset";
					}
					else
					{
						ulong hours, minutes, centis;
						hours = ((ulong)V / 0x10000) % 0x100;
						minutes = ((ulong)V / 0x1000000) % 0x100;
						centis = ((ulong)V % 0x10000);
						Buf = String.Format("{0}:{1:D2}:{2:D2}.{3:D2}",
							hours, minutes, centis / 100, centis % 100);
					}
					return;

				case 19:
					// MMM DD, YYYY
					string[] Months={"Jan", "Feb", "Mar", "Apr", "May", "Jun",
						"Jul", "Aug", "Sep", "Oct", "Nov", "Dec"};
					ulong d, mo, y;
					
					if ((ushort)V == (ushort)65535) 
					{
						Buf = "Reset";
					}
					else
					{
						d = ((ulong)V / 0x1000000) % 0x100;
						mo = ((ulong)V / 0x10000) % 0x100;
						y = ((ulong)V % 0x10000);
						if ((mo > 12) || (mo < 1)) mo = 1;
						Buf = String.Format("{0} {1}, {2:D4}", 
							Months[mo-1], d, y);
					}
					return;

				case 20:
					// RTD Info
					if (((short)V < 482) && ((short)V > -58)) 
					{
						Buf = ((short)V).ToString();
						return;
					}			
					//fault information for RTDs that are shorted or open.
					switch ((ushort)V) 
					{
                        case 32766:
                            Buf = "Fail";
                            break;
						case 32752:
							Buf = "Not Available";
							break;
                        case 32768:
                            Buf = "RTD Shorted";
                            break;
                        case 32767:
                            Buf = "RTD Open";
                            break;
                        case 65535:
                            Buf = "Reset";
                            break;
                        case 32764:
                            Buf = "SIMPRO-RTD Communication Failure";
                            break;
                        case 32760:
                            Buf = "SIMPRO-RTD Self-Test Status Failure";
                            break;
                        default:
                            Buf = "Out of Range";
                            break;
					}			
					break;

				case 21:
					// TEN_UINT16
					Buf = (((ushort)V == (ushort)65535)?
						"Reset" : ((ushort)V).ToString());
					return;

				case 22:
					// Operating State
					if (((ushort)V & 128) == 128)
						Buf = "Starting";
					else if (((ushort)V & 64) == 64)
						Buf = "Running";
					else if (((ushort)V & 32) == 32)
						Buf = "Stopped";
					else Buf = "Undefined";
					return;

				case 26:
					// VAR_CHAR
					byte[] str = {(byte) V};
					Buf = Encoding.ASCII.GetString(str);
					return;

				case 28:
					// TEN_SINT16
					Buf = (((ushort)V == (ushort)65535)?
						"Reset" : String.Format("{0}",(short)V));
					return;

				case 29:
					// TEN_UINT16
					Buf = (((ushort)V == (ushort)65535)?
						"Reset" : String.Format("{0}",((ushort)V)));
					return;

				case 31:
					// XX JAN 2000
					DateTime x = new DateTime((long)V);
					Buf = x.ToString("dd MMM yyyy");
					return;

				case 32:
					// XX:XX:XX.XX
					ulong h = ((ulong)V / 0x1000000) % 0x100;
					ulong m = ((ulong)V / 0x10000) % 0x100;
					ulong s = ((ulong)V / 0x100) % 0x100;
					ulong tm = ((ulong)V % 0x100);
					
					Buf = String.Format("{0}:{1:D2}:{2:D2}.{3:D2}", h, m, s, tm);			
					return;

				default:
					// All others: pickup default processing 
					base.SprintfdValue(R, V, out Buf);
					return;
			}
		}

		/// <summary>
		/// To retrieve a double value out of a register.
		/// </summary>
		/// <param name="R"> The register to get the value from.</param>
		/// <returns> The var representing the value.</returns>
		public override double dValue(Register R)
		{
			switch (R.Info.Type)
			{
				case 15:
					// TEN_UINT16
					return (double)((R.Scale)*(R.shortValue())/10.0);

				case 16:
					// TEN_UINT16
					return (double)((R.Scale)*(R.shortValue())/100.0);

				case 22:
					// Operating State
					if ((R.Value[0] & 128) == 128)
						return 1;
					else if ((R.Value[0] & 64) == 64)
						return 2;
					else if ((R.Value[0] & 32) == 32)
						return 0;
					else return 99;

				case 17:
					// HUNDTH_SIG_SINT16
					return (double)((R.Scale)*(R.shortValue() + R.Offset)/100.0);

				case 21:
				case 25:
				case 29:
					// TEN_UINT16
					// TPR Alarm State
					return (double)(R.Scale * (R.ushortValue() + R.Offset));

				case 28:
					// TEN_SINT16
					return (double)(R.Scale * (R.shortValue() + R.Offset));

				case 18:
				case 19:
				case 20:
				case 23:
				case 24:
				case 26:
					// Time, Date, RTD, TNT Alarm State, TNT-E Alarm State, Char
					return R.Scale * (R.ushortValue() + R.Offset);

				case 31:
					// XX MMM YYYY
					if ((R.Value[1] > 12) || (R.Value[1] < 1))
						R.Value[1] = 1;
					DateTime CDate;
					try 
					{
						CDate =	new DateTime(R.shortValue(2),R.Value[1],
                            R.Value[0]);
					}
					catch
					{
						CDate = DDI.ZeroDate();
					}
					CDate = CDate.AddTicks(TimeZone.CurrentTimeZone.GetUtcOffset(CDate).Ticks); 
					return (double)(CDate.Ticks);

				case 32:
					// XX:XX:XX.XX
					return R.uintValue();

				default:
					// All others: pickup default processing 
					return base.dValue(R);
			}
		}

		/// <summary>
		/// To set a double value in a register.
		/// </summary>
		/// <param name="R"> The register to set the value in.</param>
		/// <param name="V"> The var holding the value to be set.</param>
		public override void Setd(Register R, double V)
		{
			// All types: pickup default processing 
			base.Setd(R, V);
		}
		#endregion

		#region METHODS

		/// <summary>
		/// To get a new packet from the packet pools. If no packet available,
		/// a new one is created from the free store.
		/// </summary>
		/// <param name="Name"> The name of the packet to get.</param>
		/// <param name="Resp"> True, get a response packet; false, get command pkt.</param>
		/// <param name="Address"> Get packet addressed for this dev.</param>
		/// <returns> A fresh packet.</returns>
		private ModbusPacket GetNewPkt(string Name, bool Resp, byte Address)
		{
			ModbusPacket Pkt = new ModbusPacket();
			Pkt.Data = new byte[260];
			Pkt.Name = Name;
			Pkt.Response = Resp;
			Pkt.Addr = Address;
			Pkt.MsgT = 3; // Note: Most common type is read (cmd is 3)
			Pkt.Len = 4;  // Note: this is also the most common value
			Pkt.DeviceType = DeviceTypes.Simpro;
			return Pkt;
		}
		private void EventRead(int StartReg, int EndReg, int Log)
		{
			// First, what the hell, if someone blindly calls me, 
			// screw em. Only activate if the reg regs read are the same as the
			// current log number being read, otherwise, ignore.
			if (Log != LastEvent)
				return;

			bool First = false;
			for (int i = StartReg; i <= EndReg; i++)
			{
				if (Regs[i].GetRequest)
				{
					First = true;
				}
			}
			if (First)
				PendingEvent++;
			else
			{
				PendingEvent = 0;
				if (++LastEvent > 14)
					LastEvent = 1;
				return;
			}
			if ((PendingEvent > 1) && (PendingEvent < 10))
				return;

			ModbusPacket  Pkt = GetNewPkt(Name, true, (byte)Address);
			Pkt.MsgT = 16;
			Pkt.Data[0] = 0x03;
			// Requesting the Event Log Info: 
			Pkt.Data[1] = 0x71;
			Pkt.Data[2] = 0;
			Pkt.Data[3] = 1;
			Pkt.Data[4] = 2;
			Pkt.Data[5] = 0;
			Pkt.Data[6] = (byte)Log;
			Pkt.Len = (byte)(5 + Pkt.Data[4]);

			((ModbusProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);

			Pkt = GetNewPkt(Name, true, (byte)Address);
			Pkt.Data[0] = 0x03;
			// Actually reading the Event Log:
			Pkt.Data[1] = 0x72;
			Pkt.Data[2] = 0;
			Pkt.Data[3] = 36; 

			((ModbusProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
			return;
		}

		private void WaveRead(int WaveReg, int Log)
		{
			// First, what the hell, if someone blindly calls me, 
			// screw em. Only activate if the reg regs read are the same as the
			// current log number being read, otherwise, ignore.
			if (Log != LastWave)
				return;

			bool First = false;

			if (Regs[WaveReg].GetRequest)
			{
				First = true;
			}
			if (First)
				PendingWave++;
			else
			{
				PendingWave = 0;
				if (++LastWave > 196)
					LastWave = 1;
				return;
			}
			if ((PendingWave > 1) && (PendingWave < 10))
				return;

			ModbusPacket  Pkt = GetNewPkt(Name, true, (byte)Address);
			Pkt.MsgT = 16;
			Pkt.Data[0] = 0x03;
			// Requesting the Wave Log Info: 
			Pkt.Data[1] = 0xA1;
			Pkt.Data[2] = 0;
			Pkt.Data[3] = 2;
			Pkt.Data[4] = 4;
			Pkt.Data[5] = 0;
			Pkt.Data[6] = (byte)(((LastWave-1)/14)+1);
			Pkt.Data[7] = 0;
			Pkt.Data[8] = (byte)(((LastWave-1)%14)+1);
			Pkt.Len = (byte)(5 + Pkt.Data[4]);

			((ModbusProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);

			Pkt = GetNewPkt(Name, true, (byte)Address);
			Pkt.Data[0] = 0x03;
			// Actually reading the Wave Log:
			Pkt.Data[1] = 0xA3;
			Pkt.Data[2] = 0;
			Pkt.Data[3] = 60; 

			((ModbusProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
			return;
		}
		#endregion //METHODS
		
		/// <summary>
		/// This method is not called during Initialize().  It is called 
		/// by the form when someone saves a custom name change to an IED
		/// </summary>
		/// <param name="RegID">Register ID that CustomName needs to be applied to</param>
		/// <param name="Name">Name to be applied to specified register</param>
		/// <param name="Scale">Scaling to be set on specified register</param>
		/// <param name="Offset">Offset to be set on specified register</param>
		/// <param name="objClientSecPerms">Client'd authentication info needed for setting the custom name change</param>
		public override void SetCustomNaming(ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset)
		{
			RegisterInfo temp = new RegisterInfo(RegInfos[RegID]);
			temp.Name = Name;
			Regs[RegID].Info = temp;
			Regs[RegID].Scale = (float)Scale;
			Regs[RegID].Offset = (float)Offset;

			//Save changes made to the database
			if(this.UseAEM_DB)
			{
				DAL.Registers objRegistersDAL = new DAL.Registers();
				//Perform a direct database update of this register's naming characteristics
				objRegistersDAL.SetCustomRegister(objClientSecPerms, this.DevID , RegID, Name, (float)Scale, (float)Offset);
			}//if(this.UseAEM_DB)
		}

	}
}//namespace Siemens.Automation.PMC.Driver.SEA
