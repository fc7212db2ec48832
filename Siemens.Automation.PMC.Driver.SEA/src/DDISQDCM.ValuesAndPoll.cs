/*
 * Converts the raw bytes of SQDCM device registers into numbers and display text, encodes values
 * to be written back, and builds the read and write packets for each polling pass. dValue turns a
 * register's words into a double according to its type code, and SprintfdValue renders that double
 * as text. For types 44 to 49, both methods take a power-of-ten exponent from registers 375 to
 * 380, so those registers must hold valid values first. Setd encodes a double into the bytes that
 * Poll later writes. Poll sends one batch per call: the clock write when due, the scale-register
 * reads, every flagged read, one packet per flagged write, and command pairs for registers 1372 to
 * 1383. It builds every packet with GetPkt and maps register indexes through the static
 * SQDRegPktInfos table.
 */
using System;
using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDISQDCM: Siemens.Automation.PMC.Driver.SEA.DDI
	{
		/// <summary>
		/// Shared by every instance and indexed like Regs. Each entry gives the device register
		/// number (RegNum) that Poll writes high byte first into packets. Its Type field gives how
		/// many register numbers, two apart, a read of that register requests.
		/// </summary>
		static public SQDRegPktInfoList SQDRegPktInfos;

		/// <summary>
		/// Chooses a text form by the register's type code and passes unhandled codes to the base
		/// class. V is expected to come from dValue for the same register, so the decimals chosen
		/// here match the scaling applied there.
		/// </summary>
		public override void SprintfdValue(Register R, double V, out string Buf)
		{
			switch(R.Info.Type)
			{
				case 15:	Buf = String.Format("{0}",(ushort)V);break;
				case 16:	Buf = String.Format("{0}",(short)V);break;
				// Types 44 to 49 pair in order with scale registers 375 to 380. The scale
				// register's second byte is a signed exponent stored as a byte, so 255 means -1
				// and shows one decimal, and 254 shows two. Without a valid scale value the text
				// is "no scale", whatever V is.
				case 44:	if (Regs[375].ValueValid())
							{
								switch (Regs[375].Value[1])
								{
									case 255:	Buf = String.Format("{0:F1}",V);break;
									case 254:	Buf = String.Format("{0:F2}",V);break;
									default:	Buf = String.Format("{0}",(uint)V);break;
								}
							}
							else
							{
								Buf = "no scale";
							}
							break;
				case 45:	if (Regs[376].ValueValid())
							{
								switch (Regs[376].Value[1])
								{
									case 255:	Buf = String.Format("{0:F1}",V);break;
									case 254:	Buf = String.Format("{0:F2}",V);break;
									default:	Buf = String.Format("{0}",(uint)V);break;
								}
							}
							else
							{
								Buf = "no scale";
							}
							break;
				case 46:	if (Regs[377].ValueValid())
							{
								switch (Regs[377].Value[1])
								{
									case 255:	Buf = String.Format("{0:F1}",V);break;
									case 254:	Buf = String.Format("{0:F2}",V);break;
									default:	Buf = String.Format("{0}",(uint)V);break;
								}
							}
							else
							{
								Buf = "no scale";
							}
							break;
				// Type 47 has no two-decimal case, so an exponent of 254 falls to the integer
				// form.
				case 47:	if (Regs[378].ValueValid())
							{
								switch (Regs[378].Value[1])
								{
									case 255:	Buf = String.Format("{0:F1}",V);break;
									default:	Buf = String.Format("{0}",(uint)V);break;
								}
							}
							else
							{
								Buf = "no scale";
							}
							break;
				// Type 48 is signed and allows three decimals, and its integer fallback casts to
				// short to keep the sign.
				case 48:	if (Regs[379].ValueValid())
							{
								switch (Regs[379].Value[1])
								{
									case 255:	Buf = String.Format("{0:F1}",V);break;
									case 254:	Buf = String.Format("{0:F2}",V);break;
									case 253:	Buf = String.Format("{0:F3}",V);break;
									default:	Buf = String.Format("{0}",(short)V);break;
								}
							}
							else
							{
								Buf = "no scale";
							}
							break;
				// Type 49 always shows at least one decimal, matching dValue, which divides it by
				// 10 or 100.
				case 49:	if (Regs[380].ValueValid())
							{
								switch (Regs[380].Value[1])
								{
									case 254:	Buf = String.Format("{0:F2}",V);break;
									default:	Buf = String.Format("{0:F1}",V);break;
								}
							}
							else
							{
								Buf = "no scale";
							}
							break;
				case 17:	Buf = String.Format("{0:F1}",V);break;
				case 18:	Buf = String.Format("{0:F2}",V);break;
				// X2 only sets a minimum of two hex digits, so 0x1A gives "001A" but 0x1234 gives
				// "001234".
				case 19:	Buf = String.Format("00{0:X2}",(ushort)V);break;
				case 20:	Buf = String.Format("{0:F1}",V);break;
				case 21:	Buf = String.Format("{0:F2}",V);break;
				case 22:	Buf = String.Format("{0:F3}",V);break;
				case 23:	Buf = String.Format("{0:F4}",V);break;
				// The ulong cast drops any fraction; dValue builds type 24 from two base-10000
				// words.
				case 24:	Buf = String.Format("{0}",(ulong)V);break;
				case 25:	Buf = String.Format("{0:F3}",V);break;
				case 26:	Buf = String.Format("{0:F3}",V);break;
				case 27:	Buf = String.Format("{0:F3}",V);break;
				// V holds hours times 100 plus minutes, so 1345 gives "13:45"; zero shows as "n/a"
				// rather than "00:00".
				case 28:	if (V == 0)
							{
								Buf = "n/a";
							}
							else
							{
								Buf = String.Format("{0:D2}:{1:D2}",(ushort)V / 100, (ushort)V % 100);
							}
							break;
				// The 32-bit value from dValue is split into four bytes, most significant first,
				// and each byte is read as one ASCII character. Type 50 does the same and appends
				// "...".
				case 29:	Buf = System.Text.Encoding.ASCII.GetString(new byte[] { (byte)((uint)V >> 24), (byte)(((uint)V >> 16) & 0xff), (byte)(((uint)V >> 8) & 0xff), (byte)((uint)V & 0xff) });
							break;
				case 50:	Buf = String.Format("{0}...",System.Text.Encoding.ASCII.GetString(new byte[] { (byte)((uint)V >> 24), (byte)(((uint)V >> 16) & 0xff), (byte)(((uint)V >> 8) & 0xff), (byte)((uint)V & 0xff) }));
							break;
				case 31:	
					// Zero and any value outside 1 to 6 show as Sunday.
					switch ((ushort)V)
				{
					default:	Buf = "Sunday";break;
					case 1:		Buf = "Monday";break;
					case 2:		Buf = "Tuesday";break;
					case 3:		Buf = "Wednesday";break;
					case 4:		Buf = "Thursday";break;
					case 5:		Buf = "Friday";break;
					case 6:		Buf = "Saturday";break;
				}break;
				case 32:	Buf = String.Format("{0:X2}",(ushort)V);break;
				// Prints the high and low bytes as two hex digits each, so 0x0A05 gives "0A05".
				case 33:	Buf = String.Format("{0:X2}{1:X2}",((ushort)V)>>8,((ushort)V)&0xff);break;
				// Bits 0x0001 to 0x0040 and 0x0100 to 0x0800 each add one of two comma-separated
				// labels; bit 0x0080 and bits above 0x0800 add nothing.
				case 36:	Buf = "";
					if (((ushort)V & 0x0001) != 0)	Buf += "signed";
					else							Buf += "abs";
					if (((ushort)V & 0x0002) != 0)	Buf += ", harm";
					else							Buf += ", fund";
					if (((ushort)V & 0x0004) != 0)	Buf += ", alt";
					else							Buf += ", CM1";
					if (((ushort)V & 0x0008) != 0)	Buf += ", B/RIDmd";
					else							Buf += ", ThDmd";
					if (((ushort)V & 0x0010) != 0)	Buf += ", Cmd IF";
					else							Buf += ", In 1";
					if (((ushort)V & 0x0020) != 0)	Buf += ", cmd I/F";
					else							Buf += ", stat";
					if (((ushort)V & 0x0040) != 0)	Buf += ", CEA on";
					else							Buf += ", CEA off";
					if (((ushort)V & 0x0100) != 0)	Buf += ", resp dis";
					else							Buf += ", resp en";
					if (((ushort)V & 0x0200) != 0)	Buf += ", fcomm dis";
					else							Buf += ", fcomm en";
					if (((ushort)V & 0x0400) != 0)	Buf += ", fpset dis";
					else							Buf += ", fpset en";
					if (((ushort)V & 0x0800) != 0)	Buf += ", file dis";
					else							Buf += ", file en";
					break;
				case 37:	
					// V is a power of ten shown as its multiplier, and any value outside -3 to 5
					// shows as "1".
					switch ((short)V)
				{
					case -3:	Buf = "0.001";break;
					case -2:	Buf = "0.01";break;
					case -1:	Buf = "0.1";break;
					default:
					case 0:		Buf = "1";break;
					case 1:		Buf = "10";break;
					case 2:		Buf = "100";break;
					case 3:		Buf = "1000";break;
					case 4:		Buf = "10000";break;
					case 5:		Buf = "100000";break;
				}break;
				// Here, and in types 39, 42, 43 and 51, the default label is stacked on the first
				// case, so any unlisted code shows that label.
				case 38:	switch ((ushort)V)
				{
					default:
					case 0:		Buf = "Autorange";break;

					case 10:	Buf = "999999 kilo";break;
					case 11:	Buf = "99999.9 kilo";break;
					case 12:	Buf = "9999.99 kilo";break;
					case 13:	Buf = "999.999 kilo";break;

					case 20:	Buf = "999999 mega";break;
					case 21:	Buf = "99999.9 mega";break;
					case 22:	Buf = "9999.99 mega";break;
					case 23:	Buf = "999.999 mega";break;


				}break;
				case 39:	switch ((ushort)V)
				{
					default:
					case 0:		Buf = "Normal";break;
					case 1:		Buf = "Latched";break;
					case 2:		Buf = "Timed";break;
					case 3:		Buf = "Absolute kWh pulse";break;
					case 4:		Buf = "Absolute kVArH pulse";break;
					case 5:		Buf = "kVAH pulse";break;
					case 6:		Buf = "kWH in pulse";break;
					case 7:		Buf = "kVarH in pulse";break;
					case 8:		Buf = "kWH out pulse";break;
					case 9:		Buf = "kVArH out pulse";break;

				}break;
				case 40:	Buf = "";
					if (((ushort)V & 0x0001) != 0)	Buf += "Dmd Amps dis";
					else							Buf += "Dmd Amps en";
					if (((ushort)V & 0x0002) != 0)	Buf += ", Dmd Pwr dis";
					else							Buf += ", Dmd Pwr en";
					if (((ushort)V & 0x0004) != 0)	Buf += ", Energy dis";
					else							Buf += ", Energy en";
					if (((ushort)V & 0x0008) != 0)	Buf += ", Min/Max dis";
					else							Buf += ", Min/Max en";
					break;
				// dValue gives type 41 a sign. Here the magnitude is printed with three decimals
				// and the sign becomes "Lag" when negative and "Lead" otherwise, so -0.85 gives
				// "0.850 Lag".
				case 41:	Buf = String.Format("{0:F3} {1}",Math.Abs(V),(V < 0)?"Lag":"Lead");break;
				case 42:	switch ((ushort)V)
				{
					default:
					case 0:		Buf = "Slave to power demand interval";break;
					case 1:		Buf = "Slave to incremental energy interval";break;
					case 2:		Buf = "Synch to status input 1";break;
					case 3:		Buf = "Ext comms synch to command interface";break;
				}break;
				case 43:	switch ((ushort)V)
				{
					default:
					case 30:	Buf = "3-wire mode";break;
					case 40:	Buf = "4-wire with calculated neutral";break;
					case 41:	Buf = "4-wire with metered neutral";break;
					case 42:	Buf = "4-wire, 2-1/2 element w. calc neutral";break;
					case 43:	Buf = "4-wire, 2-1/2 element w. met. neutral";break;
				}break;
				case 51:	switch ((ushort)V)
				{
					default:
					case 460:	Buf = "2050";break;
					case 461:	Buf = "2150";break;
					case 462:	Buf = "2250";break;
					case 463:	Buf = "2350";break;
					case 464:	Buf = "2450";break;
					case 465:	Buf = "2452";break;
				}break;
				
				default: base.SprintfdValue(R, V, out Buf); break;
			}
		}

		/// <summary>
		/// Every type handled here returns Scale * (Offset + raw), where raw is built from the
		/// register's bytes according to the type code. ushortValueSwap(n) and shortValueSwap(n)
		/// read the two-byte word starting at byte n, or byte 0 when n is omitted.
		/// </summary>
		public override double dValue(Register R)
		{
			switch(R.Info.Type)
			{
				case 15:	return R.Scale * (R.Offset + R.ushortValueSwap());
				// The scale register's second byte is an exponent of ten: 0 or an unlisted value
				// leaves the word as is, 1 multiplies by 10, 255 divides by 10 and 254 divides by
				// 100. A word of 1234 with 254 gives 12.34 before Scale and Offset. Without a
				// valid scale value the result is -1.
				case 44:	if (Regs[375].ValueValid())
							{
								switch (Regs[375].Value[1])
								{
								case 0:
								default: return R.Scale * (R.Offset + R.ushortValueSwap());
								case 1:	return R.Scale * (R.Offset + R.ushortValueSwap() * 10.0);
								case 255: return R.Scale * (R.Offset + R.ushortValueSwap()/10.0);			//  -1
								case 254: return R.Scale * (R.Offset + R.ushortValueSwap()/100.0);		//  -2
								}
							}
							return -1;
				case 45:	if (Regs[376].ValueValid())
							{
								switch (Regs[376].Value[1])
								{
									case 0:
									default: return R.Scale * (R.Offset + R.ushortValueSwap());
									case 1:	return R.Scale * (R.Offset + R.ushortValueSwap() * 10.0);
									case 255: return R.Scale * (R.Offset + R.ushortValueSwap()/10.0);			//  -1
									case 254: return R.Scale * (R.Offset + R.ushortValueSwap()/100.0);		//  -2
								}
							}
							return -1;
				case 46:	if (Regs[377].ValueValid())
							{
								switch (Regs[377].Value[1])
								{
									case 0:
									default: return R.Scale * (R.Offset + R.ushortValueSwap());
									case 1:	return R.Scale * (R.Offset + R.ushortValueSwap() * 10.0);
									case 255: return R.Scale * (R.Offset + R.ushortValueSwap()/10.0);			//  -1
									case 254: return R.Scale * (R.Offset + R.ushortValueSwap()/100.0);		//  -2
								}
							}
							return -1;
				// Type 47 also accepts 2 (times 100), but has no 254 case, so 254 leaves the word
				// unscaled.
				case 47:	if (Regs[378].ValueValid())
							{
								switch (Regs[378].Value[1])
								{
									case 0:
									default: return R.Scale * (R.Offset + R.ushortValueSwap());
									case 1:	return R.Scale * (R.Offset + R.ushortValueSwap() * 10.0);
									case 2: return R.Scale * (R.Offset + R.ushortValueSwap() * 100.0);
									case 255: return R.Scale * (R.Offset + R.ushortValueSwap()/10.0);			//  -1
								}
							}
							return -1;

				// Type 48 reads the word as signed and accepts exponents from -3 to 3.
				case 48:	if (Regs[379].ValueValid())
							{
								switch (Regs[379].Value[1])
								{
									case 0:
									default: return R.Scale * (R.Offset + R.shortValueSwap());
									case 1:	return R.Scale * (R.Offset + R.shortValueSwap() * 10.0);
									case 2: return R.Scale * (R.Offset + R.shortValueSwap() * 100.0);
									case 3: return R.Scale * (R.Offset + R.shortValueSwap() * 1000.0);
									case 255: return R.Scale * (R.Offset + R.shortValueSwap()/10.0);			//  -1
									case 254: return R.Scale * (R.Offset + R.shortValueSwap()/100.0);		//  -2
									case 253: return R.Scale * (R.Offset + R.shortValueSwap()/1000.0);		//  -3
								}
							}
							return -1;
				// Type 49 divides by 100 for 254 and by 10 for every other exponent, including 0.
				case 49:	if (Regs[380].ValueValid())
							{
								switch (Regs[380].Value[1])
								{
									case 254: return R.Scale * (R.Offset + R.ushortValueSwap()/100.0);		//  -2
									default: return R.Scale * (R.Offset + R.ushortValueSwap()/10.0);			//  -1
								}
							}
							return -1;
				case 16:	return R.Scale * (R.Offset + R.shortValueSwap());
				case 17:	return R.Scale * (R.Offset + R.shortValueSwap()/10.0);
				case 18:	return R.Scale * (R.Offset + R.shortValueSwap()/100.0);
				case 19:	return R.Scale * (R.Offset + R.ushortValueSwap());
				case 20:	return R.Scale * (R.Offset + R.ushortValueSwap()/10.0);
				case 21:	return R.Scale * (R.Offset + R.ushortValueSwap()/100.0);
				case 22:	return R.Scale * (R.Offset + R.ushortValueSwap()/1000.0);
				case 23:	return R.Scale * (R.Offset + R.ushortValueSwap()/10000.0);
				// The two words are base-10000 digit groups, first word highest, so 12 and 3456
				// give 123456. The integer product stays at most 655,350,000, within int.
				case 24:	return R.Scale * (R.Offset + ((R.ushortValueSwap() * 10000) + R.ushortValueSwap(2)));
				case 28:	return R.Scale * (R.Offset + R.ushortValueSwap());
				case 31:	return R.Scale * (R.Offset + R.ushortValueSwap());
				case 32:	return R.Scale * (R.Offset + R.ushortValueSwap());
				case 33:	return R.Scale * (R.Offset + R.ushortValueSwap());
				case 36:	return R.Scale * (R.Offset + R.ushortValueSwap());
				case 37:	return R.Scale * (R.Offset + R.shortValueSwap());
				case 38:	return R.Scale * (R.Offset + R.ushortValueSwap());
				case 39:	return R.Scale * (R.Offset + R.ushortValueSwap());
				case 40:	return R.Scale * (R.Offset + R.ushortValueSwap());
				// Bit 7 of the first byte is the sign. The low two bits of the first byte and the
				// whole second byte form a 10-bit count of thousandths, so bytes 0x83 0xE8 give
				// 3*256+232 = 1000, which is -1.000.
				case 41:	if ((R.Value[0] & 0x80) != 0)
								return R.Scale * (R.Offset + (((((R.Value[0] & 3) * 256) + R.Value[1])/1000.0) * -1));
							return R.Scale * (R.Offset + (((((R.Value[0] & 3) * 256) + R.Value[1])/1000.0)));
				case 42:	return R.Scale * (R.Offset + R.ushortValueSwap());
				case 43:	
				case 51:	return R.Scale * (R.Offset + R.ushortValueSwap());
				case 29:
				// Two words joined as a 32-bit unsigned value, first word high.
				case 50:	return R.Scale * (R.Offset + (R.ushortValueSwap() * 65536.0) + R.ushortValueSwap(2));
				case 30:
				// Three words joined as a 48-bit value, first word highest.
				case 35:	return R.Scale * (R.Offset + ((R.ushortValueSwap() * 65536.0) + R.ushortValueSwap(2))*65536.0 + R.ushortValueSwap(4));
				// Three base-10000 groups, with the word at byte 4 highest, divided by 1000. Words
				// 5678, 1234 and 12 at bytes 0, 2 and 4 give 1212345678 / 1000 = 1212345.678.
				case 25:	return R.Scale * (R.Offset + ((R.ushortValueSwap(4)*10000.0 + R.ushortValueSwap(2))*10000.0 + R.ushortValueSwap())/1000.0);
				// The same as type 25, with a fourth word at byte 6 as the highest group.
				case 26:	return R.Scale * (R.Offset + (((R.ushortValueSwap(6)*10000.0 + R.ushortValueSwap(4))*10000.0 + R.ushortValueSwap(2))*10000.0 + R.ushortValueSwap())/1000.0);
				// As type 26, but bit 7 of byte 6 is a sign flag, masked off the top word with
				// 0x7fff before the sum is negated.
				case 27:	if ((R.Value[6] & 0x80) != 0)
								return R.Scale * (R.Offset + ((((R.ushortValueSwap(6) & 0x7fff)*10000.0 + R.ushortValueSwap(4))*10000.0 + R.ushortValueSwap(2))*10000.0 + R.ushortValueSwap()) * -1 /1000.0);
							return R.Scale * (R.Offset + (((R.ushortValueSwap(6)*10000.0 + R.ushortValueSwap(4))*10000.0 + R.ushortValueSwap(2))*10000.0 + R.ushortValueSwap())/1000.0);
				// Six words joined in base 65536 into a 96-bit value, first word highest. A double
				// keeps only 53 bits of precision, so large values lose their low digits.
				case 34:	return R.Scale * (R.Offset + (
								((((R.ushortValueSwap() * 65536.0 + 
								R.ushortValueSwap(2))*65536.0 + 
								R.ushortValueSwap(4))*65536.0 +
								R.ushortValueSwap(6))*65536.0 +
								R.ushortValueSwap(8))*65536.0 +
								(R.ushortValueSwap(10))
								));
				default	:	return base.dValue(R);
			}
		}

		/// <summary>
		/// Encodes V as two bytes, high byte first, and passes them to R.Set. Other types go to the
		/// base class and return before R.Set is reached here. For type 16, -2 gives 0xFF 0xFE,
		/// because &gt;&gt;8 keeps the sign and the byte cast keeps the low eight bits of the
		/// negative remainder.
		/// </summary>
		public override void Setd(Register R,double V)
		{
			byte[] V2 = new byte[8];
			switch(R.Info.Type)
			{
				case 15:	V2[0] = (byte)((ushort)V/256); V2[1] = (byte)((ushort)V%256);				break;
				case 16:	V2[0] = (byte)((short)V>>8); V2[1] = (byte)((short)V%256);					break;
				// The value is scaled to a fixed-point integer before the cast. For example, 12.3
				// becomes 123, giving the bytes 0x00 0x7B. A value outside the ushort range wraps.
				case 20:	V2[0] = (byte)((ushort)(V*10)/256); V2[1] = (byte)((ushort)(V*10)%256);		break;
				// The same as type 20, with factors of 100, 1000 and 10000, so a type 23 value
				// above 6.5535 wraps.
				case 21:	V2[0] = (byte)((ushort)(V*100)/256); V2[1] = (byte)((ushort)(V*100)%256);		break;
				case 22:	V2[0] = (byte)((ushort)(V*1000)/256); V2[1] = (byte)((ushort)(V*1000)%256);	break;
				case 23:	V2[0] = (byte)((ushort)(V*10000)/256); V2[1] = (byte)((ushort)(V*10000)%256);	break;
				default:	base.Setd(R, V);															return;
			}
			R.Set(V2);
		}

		/// <summary>
		/// Builds a new packet for the given address with a 255-byte buffer, byte 0 set to 0x04,
		/// byte 1 set to 0x01 and a length of 2, so callers append from byte 2. Poll uses it as is
		/// for reads and sets byte 0 to 0x02 for writes. Poll asks for a new packet after every
		/// send, because the sent one is handed to SendPacket.
		/// </summary>
		private SYMAXPacket GetPkt(int Address, string Name)
		{
			SYMAXPacket Pkt = new SYMAXPacket();
			Pkt.Data = new byte[255];
			Pkt.Addr = (byte)Address;
			Pkt.Response = true;
			Pkt.Name = Name;
			Pkt.Data[0] = 0x04;
			Pkt.Data[1] = 0x01;
			Pkt.Len = 2;
			Pkt.DeviceType = DeviceTypes.SQDCM;
			Pkt.Route = Route;
			Pkt.Routes = Routes;
			return Pkt;
		}

		/// <summary>
		/// Sends two write packets in this order: CIP1Data to register number 0x3C28, then CIData
		/// to 0x3C26. Each value goes high byte first, followed by 0xFF 0xFF. No 0x10 byte is
		/// doubled here; the values Poll passes (1, 2, 4, 8 and 3320 to 3341) contain none.
		/// </summary>
		private void SendCIP1CI(ushort CIP1Data, ushort CIData)
		{	
			SYMAXPacket Pkt = GetPkt((int)Address, Name);
			Pkt.Data[0] = 0x02;
			Pkt.Data[2] = 0x3c;
			Pkt.Data[3] = 0x28;
			Pkt.Data[4] = (byte)(CIP1Data/256);
			Pkt.Data[5] = (byte)(CIP1Data%256);
			Pkt.Data[6] = 0xff;
			Pkt.Data[7] = 0xff;
			Pkt.Len = 8;
			Pkt.ID = ((SYMAXProtocol)S).OddEven;
			S.SendPacket(Pkt, LCB, this, Pkt, TypeName);

			Pkt = GetPkt((int)Address, Name);
			Pkt.Data[0] = 0x02;
			Pkt.Data[2] = 0x3c;
			Pkt.Data[3] = 0x26;
			Pkt.Data[4] = (byte)(CIData/256);
			Pkt.Data[5] = (byte)(CIData%256);
			Pkt.Data[6] = 0xff;
			Pkt.Data[7] = 0xff;
			Pkt.Len = 8;
			Pkt.ID = ((SYMAXProtocol)S).OddEven;
			S.SendPacket(Pkt, LCB, this, Pkt, TypeName);
		}	
		/// <summary>
		/// Builds a new RegisterInfo from the RegInfos entry and renames that new object, so the
		/// RegInfos entry keeps its name. Scale and Offset are stored as float, and dValue then
		/// applies them. When UseAEM_DB is set, the same values are also stored for DevID through
		/// the DAL.
		/// </summary>
		public override void SetCustomNaming(Utils.ClientSecPerms objClientSecPerms,int RegID, string Name, double Scale, double Offset)
		{
			RegisterInfo RInfo = new RegisterInfo((RegisterInfo)RegInfos[RegID]);
			RInfo.Name = Name;
			Regs[RegID].Info = RInfo;
			Regs[RegID].Scale = (float)Scale;
			Regs[RegID].Offset = (float)Offset;
			if (UseAEM_DB) //if using AEM DB
			{     
				Siemens.Automation.PMC.Driver.SEA.DAL.Registers obj = new Siemens.Automation.PMC.Driver.SEA.DAL.Registers();
				obj.SetCustomRegister(objClientSecPerms,DevID, RegID, Name,(float)Scale, (float)Offset);
			}
		}

		public override void Poll()
		{
			LogWriteEntry(LogLevel.DEBUG, "Poll ()", System.Diagnostics.EventLogEntryType.Information);
			// An exception anywhere in the pass skips the rest of it and is only logged; packets
			// already sent stay sent.
			try
			{
				SYMAXPacket Pkt = GetPkt((int)Address, Name);
				int PktReg;
				int tmp;
				int j;

				// Once more than an hour has passed since LastTimeSetTick, the local time is
				// staged in register 343 as month, day, years since 1900, hour, minute and second.
				// The register is flagged so the write loop below sends it in this same pass. With
				// LastTimeSetTick at 0, this check is true on the first pass.
				DateTime Now = DateTime.Now;
				if (new DateTime(LastTimeSetTick).AddHours(1) < Now)
				{
					Regs[343].OutValue[0] = (byte)Now.Month;
					Regs[343].OutValue[1] = (byte)Now.Day;
					Regs[343].OutValue[2] = (byte)(Now.Year-1900);
					Regs[343].OutValue[3] = (byte)Now.Hour;
					Regs[343].OutValue[4] = (byte)Now.Minute;
					Regs[343].OutValue[5] = (byte)Now.Second;
					Regs[343].SetRequest = true;
					LastTimeSetTick = Now.Ticks;
				}

				// Scale registers 375 to 380 are requested first, in a packet of their own, with
				// one register number each and no 0x10 doubling. They are requested again in the
				// main loop, which covers indexes 0 to 1399.
				PktReg = 0;
				for (j = 375; j <= 380; j++)		// look for scale factor registers first
				{
					if (Regs[j].GetRequest)
					{
						Pkt.Data[2+PktReg*2] = (byte)(SQDRegPktInfos[j].RegNum/256);
						Pkt.Data[3+PktReg*2] = (byte)(SQDRegPktInfos[j].RegNum%256);
						PktReg ++;
						Pkt.Len+=2;
					}
				}

				if (PktReg != 0)
				{
					Pkt.ID = ((SYMAXProtocol)S).OddEven;
					S.SendPacket(Pkt, LCB, this, Pkt, TypeName);
					Pkt = GetPkt((int)Address, Name);
				}

				PktReg = 0;
				// Esc counts the extra bytes added by doubling 0x10, so each register number lands
				// at 2 + PktReg*2 + Esc.
				int Esc = 0;
				for (j = 0; j < 1400; j++)
				{
					if (Regs[j].GetRequest)
					{
						// A register whose Type is n is read as n register numbers: RegNum,
						// RegNum+2, and so on.
						for (tmp = 0; tmp < SQDRegPktInfos[j].Type; tmp++)
						{
							Pkt.Data[2+PktReg*2+Esc] = (byte)((SQDRegPktInfos[j].RegNum+(tmp*2))/256);
							if (Pkt.Data[2+PktReg*2+Esc] == 0x10)		// escape character - sent twice
							{
								Pkt.Data[2+PktReg*2+Esc+1] = 0x10;
								Esc++;
								Pkt.Len++;
							}
							Pkt.Data[3+PktReg*2+Esc] = (byte)((SQDRegPktInfos[j].RegNum+(tmp*2))%256);
							if (Pkt.Data[3+PktReg*2+Esc] == 0x10)		// escape character - sent twice
							{
								Pkt.Data[3+PktReg*2+Esc+1] = 0x10;
								Esc++;
								Pkt.Len++;
							}
							PktReg ++;
							Pkt.Len+=2;
							// The packet is sent once it holds 128 register numbers or its length
							// passes 230. One entry adds at most four bytes, so Len stays below
							// 235, within the 255-byte buffer.
							if (PktReg >= 128 || Pkt.Len > 230)
							{
								Pkt.ID = ((SYMAXProtocol)S).OddEven;
								S.SendPacket(Pkt, LCB, this, Pkt, TypeName);
								Pkt = GetPkt((int)Address, Name);
								PktReg = 0;
								Esc = 0;
							}
						}
					}
				}
				// Sends the last, partly filled read packet.
				if (PktReg != 0)
				{
					Pkt.ID = ((SYMAXProtocol)S).OddEven;
					S.SendPacket(Pkt, LCB, this, Pkt, TypeName);
					Pkt = GetPkt((int)Address, Name);
				}

				// Each register flagged for writing gets its own packet: byte 0 becomes 0x02, then
				// come the register number and Info.Size bytes of OutValue, each 0x10 doubled,
				// then 0xFF 0xFF. Register number 0x1005 with value bytes 0x00 0x10 gives 02 01 10
				// 10 05 00 10 10 FF FF, with Len = 6 + 2 + 2 = 10.
				for (j = 0; j < 1400; j++)
				{
					if (Regs[j].SetRequest)
					{
						Esc = 0;
						Pkt.Data[0] = 0x02;
						Pkt.Data[2+Esc] = (byte)(SQDRegPktInfos[j].RegNum/256);
						if (Pkt.Data[2+Esc] == 0x10)		// escape character - sent twice
						{
							Pkt.Data[2+Esc+1] = 0x10;
							Esc++;
						}
						Pkt.Data[3+Esc] = (byte)(SQDRegPktInfos[j].RegNum%256);
						if (Pkt.Data[3+Esc] == 0x10)		// escape character - sent twice
						{
							Pkt.Data[3+Esc+1] = 0x10;
							Esc++;
						}
						for (tmp = 0; tmp < Regs[j].Info.Size; tmp++)
						{
							Pkt.Data[4+tmp+Esc] = Regs[j].OutValue[tmp];
							if (Pkt.Data[4+tmp+Esc] == 0x10)		// escape character - sent twice
							{
								Pkt.Data[4+tmp+Esc+1] = 0x10;
								Esc++;
							}
						}
						Pkt.Data[4+Esc+Regs[j].Info.Size] = 0xff;
						Pkt.Data[5+Esc+Regs[j].Info.Size] = 0xff;
						Pkt.Len = (byte)(6+Esc+Regs[j].Info.Size);
						Pkt.ID = ((SYMAXProtocol)S).OddEven;
						 S.SendPacket(Pkt, LCB, this, Pkt, TypeName);
						Pkt = GetPkt((int)Address, Name);
					}
				}

				// Registers 1372 to 1383 form four groups of three, with CIP1 values 1, 2, 4 and
				// 8. The first two of a group send 3341 followed by 3321 or 3320, and the third
				// sends 3340 only.
				if (Regs[1372].SetRequest)
				{
					SendCIP1CI(1, 3341);
					SendCIP1CI(1, 3321);
				}
				if (Regs[1373].SetRequest)
				{
					SendCIP1CI(1, 3341);
					SendCIP1CI(1, 3320);
				}
				if (Regs[1374].SetRequest)
				{
					SendCIP1CI(1, 3340);
				}
				if (Regs[1375].SetRequest)
				{
					SendCIP1CI(2, 3341);
					SendCIP1CI(2, 3321);
				}
				if (Regs[1376].SetRequest)
				{
					SendCIP1CI(2, 3341);
					SendCIP1CI(2, 3320);
				}
				if (Regs[1377].SetRequest)
				{
					SendCIP1CI(2, 3340);
				}
				if (Regs[1378].SetRequest)
				{
					SendCIP1CI(4, 3341);
					SendCIP1CI(4, 3321);
				}
				if (Regs[1379].SetRequest)
				{
					SendCIP1CI(4, 3341);
					SendCIP1CI(4, 3320);
				}
				if (Regs[1380].SetRequest)
				{
					SendCIP1CI(4, 3340);
				}
				if (Regs[1381].SetRequest)
				{
					SendCIP1CI(8, 3341);
					SendCIP1CI(8, 3321);
				}
				if (Regs[1382].SetRequest)
				{
					SendCIP1CI(8, 3341);
					SendCIP1CI(8, 3320);
				}
				if (Regs[1383].SetRequest)
				{
					SendCIP1CI(8, 3340);
				}
			}
			catch (Exception e)
			{
				// Logged at DEBUG level but with an Error entry type.
				LogWriteEntry (LogLevel.DEBUG, "Error in DDISQDCM.Poll " + e.Message , System.Diagnostics.EventLogEntryType.Error);
			}
		}
	}
}
