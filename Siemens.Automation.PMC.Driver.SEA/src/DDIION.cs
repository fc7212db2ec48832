using System;
using System.Diagnostics;
using System.Text;
using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDIION : DDI
	{
		private void InitRegTypes()
		{
			Regs[2765].Info.RegType = RegTypes.String;
			Regs[2779].Info.RegType = RegTypes.String;
			Regs[2780].Info.RegType = RegTypes.String;
			Regs[2781].Info.RegType = RegTypes.String;
			Regs[2782].Info.RegType = RegTypes.String;
			Regs[2783].Info.RegType = RegTypes.String;
			Regs[2784].Info.RegType = RegTypes.String;
			Regs[2785].Info.RegType = RegTypes.String;
			Regs[2786].Info.RegType = RegTypes.String;
			Regs[2787].Info.RegType = RegTypes.String;
			Regs[26144].Info.RegType = RegTypes.String;
			Regs[26145].Info.RegType = RegTypes.String;
		}

		private void AEMSetup()
		{
			int[] InfoRegs = { 2772, 2773, 2765, 2774, 2775, 2776, 2777, 2779, 2780, 2781, 2782, 2783, 2784, 2785, 2786, 2787 };
			int[] LowRegs = { 0, 1, 2, 4, 3, 5, 6, 7, 8, 9, 10, 11, 12, 16, 13, 14, 15, 24, 21, 22, 23, 20, 17, 18, 19, 31, 27, 28, 29, 30, 25, 26 };
			int r;

			foreach (int Reg in InfoRegs)
			{
				Regs[Reg].GetRequest = true;
			}
			foreach (int Reg in LowRegs)
			{
				Regs[Reg].GetRequest = true;
			}
			for (r = 622; r <= 637; r += 5)
			{
				Regs[r].GetRequest = true;
			}
			for (r = 692; r <= 702; r += 5)
			{
				Regs[r].GetRequest = true;
			}
			for (r = 767; r <= 792; r += 5)
			{
				Regs[r].GetRequest = true;
			}
			for (r = 77; r <= 122; r += 5)
			{
				Regs[r].GetRequest = true;
			}
			Regs[237].GetRequest = true;
			Regs[242].GetRequest = true;
			for (r = 3706; r <= 3880; r += 6)
			{
				Regs[r].GetRequest = true;
			}
			for (r = 3585; r <= 3701; r += 4)
			{
				Regs[r].GetRequest = true;
			}
		} // AEMSetup
		
		/// <summary>
		/// Creates the ION protocol object and initializes the registers.
		/// </summary>
		public DDIION(Port Por, int A, string N, int DevID, bool UseDB) : base(Por, A, N, DeviceTypes.SEA_ION, DevID, UseDB)
		{
			TypeName = "9000";
			S = new IONProtocol(Por);
			NumRegs = 26146;
			Regs = new RegisterList(NumRegs);
			InitRegInfo();
			InitRegPktInfo();
			InitRegPktInfo2();
			InitRegPktInfo3();
			IONInfo = new IONCfg();
			IONInfoRW = new IONCfgRW();
			InitRegTypes();
			AEMSetup();
			WaveSetup();
			LCB = new LLICallback(Receive);
			DeleteConfig();
			// The model text is preset to "9000" before the first read; these registers are then
			// queued so the real values replace the defaults.
			Regs[2857].GetRequest = true;
			Regs[2860].OutValueSetUInt(0);
			Regs[2860].OutValueSetUInt(4, 0);
			Regs[2757].Value[0] = (byte)'9';
			Regs[2757].Value[1] = (byte)'0';
			Regs[2757].Value[2] = (byte)'0';
			Regs[2757].Value[3] = (byte)'0';
			Regs[2757].Value[4] = (byte)'\0';
			TypeName = "9000";
			Regs[2757].GetRequest = true;
			UseNextEvent = false;
			NextEvent = 0;
			for (int g = 26000; g <= 26049; g += 7)
			{
				Regs[g].GetRequest = true;
			}
			PW = 0;
			PWEn = false;
			SSActualOldest = new uint[MaxSSLogs];
			SSActualOldestSet = new bool[MaxSSLogs];
			// No oldest-record position is known yet for any log, so every flag starts false.
			for (int g = 0; g < MaxSSLogs; g++)
			{
				SSActualOldestSet[g] = false;
			}
		} // DDIION
		
		/// <summary>
		/// overrides DDI.Sprintf.
		/// </summary>
		/// <param name="R">register to get and convert to string(ASCII)</param>
		public override void Sprintf(Register R, out string Buf)
		{
			int k, rctr;

			switch (R.Info.Type)
			{
				case 10:
					// The number of decimals shrinks as the magnitude grows, e.g. 12345.6 becomes
					// "12346", 123.456 becomes "123.46" and 5.0 becomes "5.0000". Negative values
					// always fall through to four decimals.
					if ((float)(R.Scale * (R.Offset + R.floatValue())) > 9999.0)
					{
						Buf = string.Format("{0:F0}", (float)(R.Scale * (R.Offset + R.floatValue())));
					}
					else if ((float)(R.Scale * (R.Offset + R.floatValue())) > 999.0)
					{
						Buf = string.Format("{0:F1}", (float)(R.Scale * (R.Offset + R.floatValue())));
					}
					else if ((float)(R.Scale * (R.Offset + R.floatValue())) > 99.0)
					{
						Buf = string.Format("{0:F2}", (float)(R.Scale * (R.Offset + R.floatValue())));
					}
					else if ((float)(R.Scale * (R.Offset + R.floatValue())) > 9.0)
					{
						Buf = string.Format("{0:F3}", (float)(R.Scale * (R.Offset + R.floatValue())));
					}
					else
					{
						Buf = string.Format("{0:F4}", (float)(R.Scale * (R.Offset + R.floatValue())));
					}
					break;
				case 20:
					Buf = string.Format("{0:F0}", (float)(R.Scale * (R.Offset + R.floatValue())));
					break;
				case 15:
					Buf = string.Format("Capacity {0}, Used {1}:", R.uintValue(), R.uintValue(396));
					for (k = 0; (k < R.uintValue(396)) && (k < 10); k++)
					{
						int StringNum = R.Value[250 + (2 * k)] * 256;
						StringNum += R.Value[251 + (2 * k)];
						Buf += string.Format(" {0:D0}", StringNum);
					}
					break;
				case 19:
					Buf = string.Format("Used {0}:", R.uintValue(4));
					for (k = 0; (k < R.uintValue(4)) && (k < 10); k++)
					{
						int InfoRegNum = R.Value[8 + (2 * k)] * 256;
						InfoRegNum += R.Value[9 + (2 * k)];
						Buf += string.Format(" {0:D0}", InfoRegNum);
					}
					break;
				case 16:  // byte array
					Buf = "";
					for (k = 0; k < R.Info.Size; k++)
					{
						Buf = Buf + string.Format(" {0:X2}", R.Value[k]);
					}
					break;
				case 17:	// Time Profile ION Data
					Buf = UIntToDateTime(R.uintValue()).ToString("ddd MMM dd HH:mm:ss yyyy");
					break;
				case 18:  // balance
					// Positive values are shown as Lead and negative as Lag; exactly +100 or -100
					// both show "100.0" with no label, and 0 shows "Lag 0.0".
					if (R.floatValue() > 0.0)
					{
						if (R.floatValue() == 100)
						{
							Buf = "100.0";
						}
						else
						{
							Buf = string.Format("Lead {0:F1}", R.floatValue());
						}
					}
					else
					{
						if (R.floatValue() == -100)
						{
							Buf = "100.0";
						}
						else
						{
							Buf = string.Format("Lag {0:F1}", -R.floatValue());
						}
					}
					break;
				case 24:
					uint timestamp;
					uint msecstamp;

					// The seconds word is stored halved; doubling it and adding the top bit of the
					// next word restores the full second count, e.g. 1000 with the high bit set
					// gives 2001.
					timestamp = R.uintValue(24) * 2;
					if ((R.uintValue(28) & 0x80000000) != 0)
					{
						timestamp += 1;
					}
					msecstamp = (uint)((double)(R.uintValue(28) % 2147483647) / 2147.483648);
					Buf = string.Format("Fq {0:F1} Off {1:F1} Sca {2:F1} Time {3}.{4} Data {5} {6} {7}...",
						R.floatValue(12), R.floatValue(16), R.floatValue(20),
						UIntToDateTime(timestamp).ToLocalTime().ToString("ddd MMM dd HH:mm:ss yyyy"), msecstamp,
						(R.Value[32] * 256) + R.Value[33],
						(R.Value[34] * 256) + R.Value[35],
						(R.Value[36] * 256) + R.Value[37]);
					break;
				case 25:
					if (R.Value[0] != 0)
					{
						Buf = "Full";
					}
					else
					{
						Buf = "Not full";
					}
					break;
				case 26:	// event log entry
					uint tmpTime;
					string tmpTimeS;
					uint tmpmsecstamp;

					// Same halved-seconds layout as the waveform case, here at offsets 4 and 8,
					// with the high bit of the fraction word carrying the low bit of the seconds.
					tmpTime = R.uintValue(4) * 2;
					if ((R.uintValue(8) & 0x80000000) != 0)
						tmpTime += 1;
					tmpmsecstamp = (uint)((double)(R.uintValue(8) % 2147483647) / 2147.483648);
					// A zero time is shown as an empty string, so entries without a timestamp
					// print no "at" clause.
					if (tmpTime != 0)	// Ignore if time if is 0
					{
						// If the conversion to universal time fails, the time falls back to zero
						// and is still formatted rather than aborting the display.
						try
						{
							DateTime tmpDateTime = DDI.UIntToDateTime(tmpTime);
							tmpDateTime = tmpDateTime.ToUniversalTime();
							tmpTime = DDI.DateTimeToUInt(tmpDateTime);
						}
						catch
						{
							tmpTime = 0;
						}
						DateTime t = UIntToDateTime(tmpTime);
						tmpTimeS = string.Format("at {0}.{1:D6}", t.ToString("ddd MMM dd yyyy HH:mm:ss"), tmpmsecstamp);
					}
					else
					{
						tmpTimeS = "";
					}

					// Use the register packet to get the register name 
					ushort handle = (ushort)R.uintValue(24 + DDI.strlen(R.Value, 24) + 1);

					string RegName = string.Format("Unknown Handle 0x{0:X4}", handle);
					string EventLogRegName = RegName;
					// This is a linear search over all registers, and the first packet whose
					// handle matches wins; if none matches, the "Unknown Handle" text stays in
					// place.
					for (rctr = 0; rctr < NumRegs; rctr++)
					{
						if (((IONRegPktInfo)RegPktInfos[rctr]).Handle == handle)
						{
							EventLogRegName = Regs[rctr].Info.Name;
							break;
						}
					}
					// The value follows the name, its terminating NUL and a 4-byte handle field,
					// which is why the value offset is strlen plus 5.
					switch (R.Value[R.Info.Size - 1]) // the last byte is the data type of the value
					{
						case 2:	// floating point value
							Buf = string.Format("{0} - {1} {2} {3}", R.stringValue(24), EventLogRegName, R.floatValue(24 + DDI.strlen(R.Value, 24) + 5), tmpTimeS);

							break;
						case 15:	// text value
							// IndexOf must be greater than 0, so text that begins with "Module
							// Created" does not relabel the register.
							if (R.stringValue(24 + DDI.strlen(R.Value, 24) + 5).IndexOf("Module Created") > 0)
							{
								EventLogRegName = "New";
							}
							Buf = string.Format("{0} - {1} {2} {3}", R.stringValue(24), EventLogRegName, R.stringValue(24 + DDI.strlen(R.Value, 24) + 5), tmpTimeS);
							break;
						default:    // int
							Buf = string.Format("{0} - {1} {2} {3}", R.stringValue(24), EventLogRegName, R.uintValue(24 + DDI.strlen(R.Value, 24) + 5), tmpTimeS);
							break;
					}
					break;
				case 27:
					uint azTime;
					uint aymsecstamp;
					DateTime ay;

					// In this case the seconds and fraction words are at offsets 0 and 4 instead
					// of 4 and 8.
					azTime = R.uintValue() * 2;
					if ((R.uintValue(4) & 0x80000000) != 0)
					{
						azTime += 1;
					}
					aymsecstamp = (uint)((double)(R.uintValue(4) % 2147483647) / 2147.483648);
					if (azTime != 0)  // Ignore if time if is 0
					{
						try
						{
							DateTime tmpDateTime = DDI.UIntToDateTime(azTime);
							tmpDateTime = tmpDateTime.ToUniversalTime();
							azTime = DDI.DateTimeToUInt(tmpDateTime);
						}
						catch
						{
							azTime = 0;
						}
						ay = UIntToDateTime(azTime);
						Buf = ay.ToString("ddd MMM dd yyyy HH:mm:ss");
						Buf += string.Format(".{0:D6}", aymsecstamp);
					}
					else
					{
						Buf = "";
					}
					break;
				case 28:
					uint baTime;
					uint baymsecstamp;
					string strTime = "";
					DateTime bc;

					baTime = R.uintValue(4) * 2;
					if ((R.uintValue(8) & 0x80000000) != 0)
					{
						baTime += 1;
					}
					baymsecstamp = (uint)((double)(R.uintValue(8) % 2147483647) / 2147.483648);
					if (baTime != 0)
					{
						try
						{
							DateTime tmpDateTime = DDI.UIntToDateTime(baTime);
							tmpDateTime = tmpDateTime.ToUniversalTime();
							baTime = DDI.DateTimeToUInt(tmpDateTime);
						}
						catch
						{
							baTime = 0;
						}
						bc = UIntToDateTime(baTime);
						strTime = bc.ToString("ddd MMM dd yyyy HH:mm:ss");
						strTime += string.Format(".{0:D6}", baymsecstamp);
					}
					Buf = string.Format("{0} {1}Data {2:F1}, {3:F1}, {4:F1}...", R.uintValue(), strTime, R.floatValue(12), R.floatValue(16), R.floatValue(20));
					break;
				case 29:	// list of floating point values
					// The entry count is taken from the last four bytes of the register, divided
					// by 4; the floats themselves are read from offset 0 in 4-byte steps.
					uint n_entries = R.uintValue(R.Info.Size - 4) / 4;
					Buf = "";
					for (int l = 0; l < n_entries; l++)
					{
						float Val = R.floatValue(4 * l);
						if (l > 0)
						{
							Buf = Buf + "\t";
						}
						if (Val > 9999.0)
						{
							Buf = Buf + string.Format("{0:F0}", Val);
						}
						else if (Val > 999.0)
						{
							Buf = Buf + string.Format("{0:F1}", Val);
						}
						else if (Val > 99.0)
						{
							Buf = Buf + string.Format("{0:F2}", Val);
						}
						else if (Val > 9.0)
						{
							Buf = Buf + string.Format("{0:F3}", Val);
						}
						else
						{
							Buf = Buf + string.Format("{0:F4}", Val);
						}
					}
					break;
				case 30:	// Startup timestamp
					Buf = UIntToDateTime(R.uintValue()).ToString("ddd MMM dd yyyy HH:mm:ss");
					break;
				case 21:
					if (R.Value[0] != 0)
					{
						Buf = "True";
					}
					else
					{
						Buf = "False";
					}
					break;
				case 31:
					Buf = Encoding.ASCII.GetString(R.Value, 0, strlen(R.Value, 0));
					// A leading '7' in the stored text is shown as '9', so "7xyz" displays as
					// "9xyz".
					if ((Buf.Length > 0) && (Buf.ToCharArray()[0] == '7'))
					{
						Buf = "9" + Buf.Substring(1);
					}
					break;
				case 32:	// date
					uint year = R.uintValue();
					uint month = R.uintValue(4);
					uint day = R.uintValue(8);
					// The output is month/day/year, although the words are stored year, month,
					// day.
					Buf = string.Format("{1}/{2}/{0}", year, month, day);
					break;
				default:
					base.Sprintf(R, out Buf);
					break;
			}	// switch R.Info.Type
		}	// Sprintf
		
		/// <summary>
		/// overrides DDI.SprintfdValue.
		/// </summary>
		/// <param name="R">register to get and convert to string(ASCII)</param>
		/// <param name="V">the double value from which ASCII value is derived</param>
		public override void SprintfdValue(Register R, double V, out string Buf)
		{
			uint utime;

			switch (R.Info.Type)
			{
				case 10:
					if (V > 9999.0)
					{
						Buf = string.Format("{0:F0}", V);
					}
					else if (V > 999.0)
					{
						Buf = string.Format("{0:F1}", V);
					}
					else if (V > 99.0)
					{
						Buf = string.Format("{0:F2}", V);
					}
					else if (V > 9.0)
					{
						Buf = string.Format("{0:F3}", V);
					}
					else
					{
						Buf = string.Format("{0:F4}", V);
					}
					break;
				case 20:
					Buf = string.Format("{0:F0}", V);
					break;
				case 18:	// balance
					if (V > 0)
					{
						if (V == 100.0)
						{
							Buf = "100.0";
						}
						else
						{
							Buf = string.Format("Lead {0:F1}", (float)V);
						}
					}
					else
					{
						if (V == -100)
						{
							Buf = "100.0";
						}
						else
						{
							Buf = string.Format("Lag {0:F1}", (float)-V);
						}
					}
					break;
				case 17:	// Time Profile ION Data
					utime = (uint)V;
					Buf = UIntToDateTime(utime).ToString("ddd MMM dd HH:mm:ss yyyy");
					break;
				case 25:
					if (V != 0)
					{
						Buf = "Full";
					}
					else
					{
						Buf = "Not full";
					}
					break;
				case 30:   // startup time
					DateTime dc;

					utime = (uint)V;
					dc = UIntToDateTime(utime);
					// Unlike Sprintf case 30, this path converts to universal time before
					// formatting.
					dc = dc.ToUniversalTime();
					Buf = dc.ToString("ddd MMM dd HH:mm:ss yyyy");
					break;
				default:
					base.SprintfdValue(R, V, out Buf);
					break;
			}	// switch type
		}	// SprintfdValue

		/// <summary>
		/// overrides DDI.dValue - return's the register's value as a double
		/// </summary>
		/// <param name="R">register to convert to a double</param>
		/// <returns>the double value of the register</returns>
		public override double dValue(Register R)
		{
			switch (R.Info.Type)
			{
				case 10:
				case 18:
				case 20:
					return R.floatValue();
				case 17:	// Time for profiles
					return R.uintValue();
				case 25:
					return R.Value[0];
				case 26:
					return R.uintValue();
				case 30:
					return R.uintValue();
				case 21:
					return R.Value[0];
				default:
					return base.dValue(R);
			}	// switch type
		}	// dValue

		/// <summary>
		/// overrides DDI.Setd
		/// </summary>
		/// <param name="R">the register on which to effect the user command or effect</param>
		/// <param name="V">the data for the register</param>
		public override void Setd(Register R, double V)
		{
			char[] C;
			int i;
			byte[] buf = new byte[8];

			switch (R.Info.Type)
			{
				case 38:
					// These types issue a clear command to the meter instead of writing a value to
					// the register.
					Clear(0x500);	// GENCLEAR
					break;
				case 39:
					Clear(0xA80);	//  VERIFY_RESET
					break;
				case 40:
					Clear(0x601);	// INT_UPGRADE_RESET
					break;
				case 10:
				case 20:
					DDI.SetFloat(ref buf, (float)V);
					R.Set(buf);
					break;
				case 21:
					buf[0] = (byte)V;
					R.Set(buf);
					break;
				case 4:
				case 22:
					DDI.SetInt(ref buf, (int)V);
					R.Set(buf);
					break;
				case 5:
					DDI.SetUInt(ref buf, (uint)V);
					R.Set(buf);
					break;
				case 23:
					R.SetRequest = true;
					break;
				case 6:
					// ToCharArray(0, 7) throws unless the value prints as at least 7 characters,
					// so V must be 1000000 or more, or -100000 or less. Exactly 7 characters are
					// copied and then NUL-terminated.
					C = ((int)V).ToString().ToCharArray(0, 7);
					for (i = 0; i < 7; i++)
					{
						buf[i] = (byte)C[i];
					}
					buf[7] = 0;
					R.Set(buf);
					break;
				default:
					base.Setd(R, V);
					break;
			}	// switch type
		}	// Setd

		/// <summary>
		/// prepares an ION access read or write packet.  Much is common to both
		/// read and write requests, therefore one routine has two uses.
		/// </summary>
		/// <param name="Address">ION register address to get/set</param>
		/// <param name="Name">description</param>
		/// <param name="PWEn">whether or not there is a pulse width in the packet</param>
		/// <param name="PW">pulse width</param>
		/// <returns>a completed IONPacket structure</returns>
		private static IONPacket GetPacket(long Address, string Name, bool PWEn, int PW)
		{
			IONPacket Pkt;
			int PktCtr;

			Pkt = new IONPacket();
			// Data is preallocated, but only Len bytes are meaningful: 22 bytes, or 24 when a
			// pulse width is present.
			Pkt.Data = new byte[3500];
			Pkt.Ctl = 0;
			Pkt.SrcAddr = 0x4E20;
			Pkt.Addr = (short)Address;
			Pkt.Name = Name;
			Pkt.Response = true;
			Pkt.DeviceType = DeviceTypes.SEA_ION;
			Pkt.Data[0] = 0x00;
			Pkt.Data[1] = 0x00;
			Pkt.Data[2] = 0x01;
			PktCtr = 0;
			// With a pulse width, the flag bit 0x02 is set in byte 2 and two extra bytes are
			// inserted at 11 and 12, shifting every later field by PktCtr.
			if (PWEn)
			{
				PktCtr = 2;
				Pkt.Data[2] |= 0x02;
			}
			Pkt.Data[3] = 0x95;
			Pkt.Data[4] = 0x64;
			Pkt.Data[5] = 0x00;
			Pkt.Data[6] = 0x01;
			Pkt.Data[7] = 0x95;
			Pkt.Data[8] = 0x01;
			// The address is written big-endian into two bytes; any bits above 16 are dropped here
			// and also by the short cast in Addr.
			Pkt.Data[9] = (byte)(Address / 0x100);
			Pkt.Data[10] = (byte)(Address % 0x100);
			if (PWEn)
			{
				Pkt.Data[11] = (byte)(PW / 256);
				Pkt.Data[12] = (byte)(PW % 256);
			}
			Pkt.Data[11 + PktCtr] = 0x01;
			Pkt.Data[12 + PktCtr] = 0x00;
			Pkt.Data[13 + PktCtr] = 0x00;
			Pkt.Data[14 + PktCtr] = 0x0F;
			Pkt.Data[15 + PktCtr] = 0x00;
			Pkt.Data[16 + PktCtr] = 0x01;
			Pkt.Data[17 + PktCtr] = 0x01;
			Pkt.Data[18 + PktCtr] = 0x00;
			Pkt.Data[19 + PktCtr] = 0x00;
			Pkt.Data[20 + PktCtr] = 0x00;
			Pkt.Data[21 + PktCtr] = 0xF6;
			Pkt.Len = (short)(22 + PktCtr);
			return Pkt;
		}	// GetPacket
		
		/// <summary>
		/// A utility function to support ION packet parsing when the data is "nibble"
		/// oriented.
		/// </summary>
		/// <param name="Pkt">the ION packet for the data element to identify</param>
		/// <param name="Offset">the offset into the packet where the data element resides</param>
		/// <param name="Nibble">nonzero if the nibble to get is the most significant</param>
		/// <returns></returns>
		private byte GetNibble(byte[] Pkt, ref int Offset, ref int Nibble)
		{
			byte Val;

			// do not read past the end of a frame
			if ((Offset >= MAXFRAMEPKT) || (Offset >= Pkt.Length))
			{
				return (0);
			}

			Val = Pkt[Offset];

			// When Nibble is nonzero the high nibble is returned first and the same byte stays
			// current. The low nibble comes second and then advances Offset, so byte 0xAB yields A
			// and then B.
			if (Nibble != 0)
			{
				Nibble = 0;
				return ((byte)(Val >> 4));
			}
			Nibble = 1;
			Offset++;
			return ((byte)(Val & 0x0F));
		}	// GetNibble
		
		/// <summary>
		/// sibling/mate to GetNibble.  Doesn't parse data passed
		/// but instead prepares a packet to be sent.
		/// </summary>
		/// <param name="Pkt">Packet to be built out</param>
		/// <param name="Offset">Sequential byte in the packet being built out</param>
		/// <param name="Nibble">Most or least significant nibble of the byte</param>
		/// <param name="Val">byte of data to be put into the Nibble part of the Pkt byte at offest</param>
		private void AddNibble(ref byte[] Pkt, ref int Offset, ref int Nibble, byte Val)
		{
			// do not write past the end of a frame
			if (Offset >= MAXFRAMEPKT)
			{
				Nibble = 0;
				return;
			}

			// The high nibble overwrites the byte and the low nibble is added to it, so each byte
			// must be started with Nibble nonzero, or any old contents remain.
			if (Nibble != 0)
			{
				Pkt[Offset] = (byte)(Val << 4);
				Nibble = 0;
				return;
			}
			Pkt[Offset] += Val;
			Nibble = 1;
			Offset++;
		}
		
		/// <summary>
		/// Parses one value from the data of an ION packet.
		/// </summary>
		/// <param name="Data">data contained in the packet to parse</param>
		/// <param name="Offset">the offset in the packet where the data resides</param>
		/// <param name="Value">the data, after parsing and in a form the driver can use</param>
		/// <param name="ValLen">the length of the data as contained in the packet</param>
		/// <param name="ValType">the data type</param>
		/// <param name="LenUsed">the length of the data after parsing by this function</param>
		/// <param name="ConvertToFloats">convert the data to floats before returning</param>
		private void ParseStateA(byte[] Data, ref int Offset, ref byte[] Value, int ValLen, out int ValType, out int LenUsed, bool ConvertToFloats)
		{
			ParseStateA(Data, ref Offset, ref Value, 0, ValLen, out ValType, out LenUsed, ConvertToFloats);
		}	// ParseStateA 1

		/// <summary>
		/// Parses one value from the data of an ION packet into Value at ValueOffset.
		/// </summary>
		/// <param name="Data">the data from the ION packet to be parsed</param>
		/// <param name="Offset">offset into the ION packet data the index is</param>
		/// <param name="Value">parsed data from the ION packet</param>
		/// <param name="ValueOffset">offset into the value array for storing to Value</param>
		/// <param name="ValLen">the length of the Value data element</param>
		/// <param name="ValType">the ION data type</param>
		/// <param name="LenUsed">the length of the data element after parsed</param>
		/// <param name="ConvertToFloats">whether to convert to floats before storing</param>
		/// <remarks>this function kicks out to StateF for structures
		/// and to StateB for the remaining values.
		/// </remarks>
		private void ParseStateA(byte[] Data, ref int Offset, ref byte[] Value, int ValueOffset, int ValLen, out int ValType,
			out int LenUsed, bool ConvertToFloats)
		{
			int Nibble;
			byte N;
			int i;
			int v;
			uint u;
			byte[] Bfld;
			int Ver;

			// Every value starts on a byte boundary with its type in the high nibble.
			Nibble = 1;
			LenUsed = 0;
			N = GetNibble(Data, ref Offset, ref Nibble);
			switch (N)
			{
				case 1:
					ValType = 0;
					break;
				case 2:
					ValType = 1;
					break;
				case 3:
					ValType = 2;
					break;
				case 4:
					ValType = 3;
					break;
				case 5:
					ValType = 4;
					break;
				case 6:
					ValType = 5;
					break;
				case 7:
					ValType = 6;
					ParseStateF(Data, ref Offset, ref Value, ValueOffset, ValLen, out ValType, out LenUsed, ref Nibble);
					return;
				case 8:
					ValType = 7;
					N = GetNibble(Data, ref Offset, ref Nibble);
					if (N != 0)
					{
						break;
					}
					// Structure elements are parsed recursively into Value at offset i until the
					// end marker (F3, which maps to type 10) or the end of the frame.
					i = 0; v = -1;
					do
					{
						ParseStateA(Data, ref Offset, ref Value, ValueOffset + i, ValLen - i, out v, out LenUsed, false);
						// Only elements beyond the first 12 bytes are converted to float in place;
						// an int or uint is replaced by its float form and a pulse by -1.
						if (ConvertToFloats && (i > 11))
						{
							if (v == 3)
							{
								Ver = Int(Value, ValueOffset + i);
								DDI.SetFloat(ref Value, ValueOffset + i, Ver);
							}
							if (v == 5)
							{
								u = UInt(Value, ValueOffset + i);
								DDI.SetFloat(ref Value, ValueOffset + i, u);
							}
							if (v == 11)
							{
								DDI.SetFloat(ref Value, ValueOffset + i, -1);
								LenUsed = 4;
							}
						}
						i += LenUsed;
					} while ((v != 10) && (Offset < MAXFRAMEPKT) && (Offset < Data.Length));
					LenUsed = i;
					// A structure array must close with 0xF9; if that byte is missing, the error
					// is only logged and Offset is not advanced.
					if ((Offset >= Data.Length) || (Data[Offset] != 0xF9))
					{
						LogWriteEntry(DDI.LogLevel.ALWAYS, "Error parsing ION response.  Expected F9h at end of 80h (STRUCTURE_ARRAY).", EventLogEntryType.Error);
					}
					else
					{
						Offset++;
					}
					return;
				case 0xF:
					N = GetNibble(Data, ref Offset, ref Nibble);
					switch (N)
					{
						case 1:
							ValType = 8;
							if ((Value != null) && (1 <= ValLen))
							{
								Value[ValueOffset] = 0;
								LenUsed = 1;
							}
							return;
						case 2:
							ValType = 9;
							if ((Value != null) && (1 <= ValLen))
							{
								Value[ValueOffset] = 1;
								LenUsed = 1;
							}
							return;
						case 3:
							ValType = 10;
							LenUsed = 0;
							return;
						case 4:
							ValType = 11;
							break;
						case 6:
							ValType = 12;
							break;
						case 8:
							ValType = 13;
							LenUsed = 0;
							return;
						case 9:
							ValType = 14;
							break;
						case 0xA:
							ValType = 15;
							break;
						case 0xB:
							ValType = 16;
							break;
						case 0xC:
							ValType = 17;
							break;
						case 0xD:
							ValType = 18;
							break;
						case 0xE:
							ValType = 19;
							break;
						case 0xF:
							GetNibble(Data, ref Offset, ref Nibble);
							switch (GetNibble(Data, ref Offset, ref Nibble))
							{
								case 0:
									ValType = 20;
									break;
								case 1:
									ValType = 21;
									break;
								default:
									ValType = 0;
									LenUsed = 0;
									break;
							}
							break;
						default:
							ValType = 0;
							LenUsed = 0;
							break;
					}
					break;
				default:
					ValType = 0;
					LenUsed = 0;
					break;
			}	// nibble switch

			switch (ValType)
			{
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
					// These types carry a 4-byte count before their data; a count of zero consumes
					// one more nibble, so parsing resumes on a byte boundary with no value.
					Bfld = new byte[4];
					ParseStateE(Data, ref Offset, ref Bfld, 4, ref Nibble);
					v = Int(Bfld);
					if (v == 0)
					{
						GetNibble(Data, ref Offset, ref Nibble);
						return;
					}
					break;
				default:
					break;
			}
			ParseStateB(Data, ref Offset, ref Value, ValueOffset, ValLen, ref ValType, out LenUsed, ref Nibble);
		}	// ParseStateA 2

		/// <summary>
		/// parses the value that follows the type in the packet.
		/// </summary>
		/// <param name="Data">the data from the packet to parse</param>
		/// <param name="Offset">the offset within the packet data where the data to parse resides</param>
		/// <param name="Value">the parsed data element</param>
		/// <param name="ValLen">length of the data element after parsed</param>
		/// <param name="ValType">the ION data type for the data element</param>
		/// <param name="LenUsed">the length of the data after parsed</param>
		/// <param name="Nibble">most or least significant nibble</param>
		private void ParseStateB(byte[] Data, ref int Offset, ref byte[] Value, int ValLen, ref int ValType, out int LenUsed, ref int Nibble)
		{
			ParseStateB(Data, ref Offset, ref Value, 0, ValLen, ref ValType, out LenUsed, ref Nibble);
		} // ParseStateB

	}	// DDIION
}	// Siemens.Automation.PMC.Driver.SEA
