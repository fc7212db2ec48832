/*
 * Converts this device's register contents between their raw form, ASCII hex characters in
 * R.Value, and numeric values. dValue decodes the characters into bytes and then interprets them
 * by R.Info.Type. SprintfdValue formats a decoded value as text. Setd encodes a value back into
 * R.OutValue as hex characters, marks R.SetRequest and, for the bit-packed types, merges the new
 * bits into a companion register. Any type not handled here falls through to the DDI base class.
 * SetCustomNaming replaces a register's name, scale and offset, and optionally stores them through
 * the DAL.
 */
using System;
using Siemens.Automation.PMC.Driver.SEA;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDIAnal : DDI
	{
		/// <summary>
		/// Chooses the text form from R.Info.Type alone, so V should already be the scaled result
		/// from dValue. Integer types are cast before printing, which drops any fraction.
		/// </summary>
		public override void SprintfdValue(Register R, double V, out string Buf)
		{
			switch (R.Info.Type)
			{
				// Fewer decimals as the magnitude grows, keeping about five significant digits:
				// 12345.6 prints as "12346", 123.456 as "123.46", 5.123456 as "5.1235".
				case 15:
				case 68:
				case 71: 
					if (V >= 10000 || V <= -10000) Buf=String.Format("{0:F0}", V);
					else if (V >= 1000 || V <= -1000) Buf=String.Format("{0:F1}", V);
					else if (V >= 100 || V <= -100) Buf=String.Format("{0:F2}", V);
					else if (V >= 10 || V <= -10) Buf=String.Format("{0:F3}", V);
					else Buf=String.Format("{0:F4}", V);
					break;
				case 16:
				case 17:
					Buf=String.Format("{0:F2}", (float)V);
					break;
				case 18:
				case 20: 
					Buf=String.Format("{0}", (uint)V);
					break;
				case 21: 
					Buf=String.Format("{0}", (int)V);
					break;
				// When the first byte of register 38 equals 51, V prints unchanged. Otherwise it
				// prints scaled by 1000, so 1.5 becomes "1500".
				case 69: 
					if (Regs[38].Value[0] == 51) Buf=String.Format("{0}", (uint)V);
					else Buf=String.Format("{0}", (uint)(V * 1000));
					break;
				case 70:
					if (Regs[38].Value[0] == 51) Buf=String.Format("{0}", (int)V);
					else Buf=String.Format("{0}", (int)(V * 1000));
					break;
				case 22:
				case 26: 
					Buf=String.Format("{0}", (ushort)V);
					break;
				case 23: 
					Buf=String.Format("{0}", (short)V);
					break;
				case 24: 
					Buf=String.Format("{0}", (byte)V);
					break;
				case 19:
				case 25: 
					Buf=String.Format("{0}", (byte)V);
					break;
				case 27: 
					Buf=String.Format("{0:F2}", (float)V);
					break;
				// These types print as an empty string whatever V is.
				case 28:
				case 29:
				case 30: 
					Buf="";
					break;
				case 32: 
					Buf=String.Format("{0:F0}", (float)V);
					break;
				default: 
					base.SprintfdValue(R, V, out Buf);
					break;
			}
		}

		/// <summary>
		/// Every type first passes through the same hex-character decoding into HexByte. Any byte
		/// beyond the register's size stays zero.
		/// </summary>
		public override double dValue(Register R)
		{	
			Byte [] HexByte=new Byte [100];

			// A one-character register becomes a single nibble: '0'-'9' minus 0x30, and any
			// character above '9' minus 0x37, so 'A' gives 10.
			if(R.Info.Size==1)
			{
				if (R.Value[0]>0x39) HexByte[0]=(Byte)(R.Value[0]-0x37);
				else HexByte[0]=(Byte)(R.Value[0]-0x30);
			}
			else
			{
				// Each pair of characters forms one byte, with the first character as the low
				// nibble and the second as the high nibble. So "A3" gives 0x3A. Setd writes digits
				// in this same order.
				for(int I=0; I<100 && I*2+1<R.Info.Size;I++)
				{
					if (R.Value[I*2]>0x39)
					{ if (R.Value[I*2+1]>0x39) HexByte[I]=(Byte)((R.Value[I*2] - 0x37) + ((R.Value[I*2+1] - 0x37) << 4)); 
					  else HexByte[I]=(Byte)((R.Value[I*2] - 0x37) + ((R.Value[I*2+1] - 0x30) << 4)); }
					else
					{ if (R.Value[I*2+1]>0x39) HexByte[I]=(Byte)((R.Value[I*2] - 0x30) + ((R.Value[I*2+1] - 0x37) << 4)); 
					  else HexByte[I]=(Byte)((R.Value[I*2] - 0x30) + ((R.Value[I*2+1] - 0x30) << 4)); }
				}
			}

			switch (R.Info.Type)
			{
				// HexByte[2] is a control byte. Bit 0x80 chooses a signed mantissa, bits 0x1F hold
				// a 5-bit exponent, bit 0x20 picks base 10 over base 2, and bit 0x40 must be set
				// for a result. The result is then offset, scaled and returned as float.
				case 15:
				case 16:
				case 17:
					int Mantisse;
					if ((HexByte[2]&0x80)==0) Mantisse=UShort(HexByte);
					else Mantisse=Short(HexByte); //negative Number
					sbyte Exponent=(sbyte)(HexByte[2]&0x1F);
					// Sign-extends the 5-bit exponent. Control byte 0x7E gives 0x1E = 30, and 30 +
					// 0xE0 wraps to -2. With mantissa 1234 and base 10 that is 12.34 before offset
					// and scale.
					if ((HexByte[2]&0x10)!=0) Exponent = (sbyte)(Exponent + 0xE0);
					// Bit 0x40 clear returns the fixed 99999 instead of a measured value.
					if ((HexByte[2]&0x40)==0) return 99999;
					else if((HexByte[2]&0x20)!=0) return (float)((Math.Pow(10, Exponent)*Mantisse + R.Offset)*R.Scale);		//DEZ
					else if((HexByte[2]&0x80)!=0) return (float)(((short)Mantisse * Math.Pow(2, Exponent)+ R.Offset)* R.Scale);	//BIN/HEX
					else return (float)(((ushort)Mantisse * Math.Pow(2, Exponent)+ R.Offset)* R.Scale);
				// Same decoding as types 15-17, with the mantissa result divided by 1000 before
				// the offset.
				case 68:
					int Mantisse2;
					if ((HexByte[2]&0x80)==0) Mantisse2=UShort(HexByte);
					else Mantisse2=Short(HexByte); //negative Number
					sbyte Exponent2=(sbyte)(HexByte[2]&0x1F);
					if ((HexByte[2]&0x10)!=0) Exponent2 = (sbyte)(Exponent2 + 0xE0);
					if ((HexByte[2]&0x40)==0) return 99999;
					else if((HexByte[2]&0x20)!=0) return (float)((Math.Pow(10, Exponent2)*Mantisse2/1000.0 + R.Offset)*R.Scale);		//DEZ
					else if((HexByte[2]&0x80)!=0) return (float)(((short)Mantisse2 * Math.Pow(2, Exponent2)/1000.0 + R.Offset)* R.Scale);	//BIN/HEX
					else return (float)(((ushort)Mantisse2 * Math.Pow(2, Exponent2)/1000.0 + R.Offset)* R.Scale);
				// Same decoding as types 15-17, with the mantissa result multiplied by 10 before
				// the offset.
				case 71:
					int Mantisse3;
					if ((HexByte[2]&0x80)==0) Mantisse3=UShort(HexByte);
					else Mantisse3=Short(HexByte); //negative Number
					sbyte Exponent3=(sbyte)(HexByte[2]&0x1F);
					if ((HexByte[2]&0x10)!=0) Exponent3 = (sbyte)(Exponent3 + 0xE0);
					if ((HexByte[2]&0x40)==0) return 99999;
					else if((HexByte[2]&0x20)!=0) return (float)((Math.Pow(10, Exponent3)*Mantisse3*10.0 + R.Offset)*R.Scale);		//DEZ
					else if((HexByte[2]&0x80)!=0) return (float)(((short)Mantisse3 * Math.Pow(2, Exponent3)*10.0 + R.Offset)* R.Scale);	//BIN/HEX
					else return (float)(((ushort)Mantisse3 * Math.Pow(2, Exponent3)*10.0 + R.Offset)* R.Scale);
				// Little-endian 24-bit unsigned value from the first three decoded bytes.
				case 18: 
					uint Wert=(uint)(HexByte[0] + (HexByte[1]<<8) + (HexByte[2]<<16));
					return (uint)(((float)Wert  + R.Offset)* R.Scale);
				case 20:
					return (uint)(((float)UInt((HexByte))+R.Offset)*R.Scale);
				case 21:
					return (int)((Int((HexByte))+R.Offset)*R.Scale);
				case 69:
					return (uint)(((float)UInt((HexByte))+R.Offset)*R.Scale);
				case 70:
					return (int)((Int((HexByte))+R.Offset)*R.Scale);
				case 22:
				case 26:
				case 40: 
				case 44:
				case 45:
				case 48:
				case 49:
				case 50:
					return (ushort)((UShort((HexByte))+R.Offset)*R.Scale);
				case 23: 
					return (short)((Short((HexByte))+R.Offset)*R.Scale);
				case 24:
				case 35:
				case 36:
				case 37:
				case 38:
				case 39:
				case 46:
				case 47:
				case 51:
					return (byte)((HexByte[0]+R.Offset)*R.Scale);
				// Byte 0 is read as signed before offset and scale.
				case 19:
				case 25: 
					return (Byte)((((sbyte)HexByte[0])+R.Offset)*R.Scale);
				// Byte 1 is the whole part and byte 0 the hundredths: bytes 25 and 5 give 5.25.
				case 27: 
					return(HexByte[1]+(HexByte[0]/100.0));
				case 28:
					// Reads decimal digit characters from the raw R.Value, units digit first, in
					// the order hour, minute, second, month, day, two-digit year. The year is
					// counted from 1900.
					DateTime DT = new DateTime((R.Value[11]-0x30)*10 + (R.Value[10]-0x30) + 1900, 
						(R.Value[7]-0x30)*10 + (R.Value[6]-0x30), (R.Value[9]-0x30)*10 + (R.Value[8]-0x30), 
						(R.Value[1]-0x30)*10 + (R.Value[0]-0x30), (R.Value[3]-0x30)*10 + (R.Value[2]-0x30),
						(R.Value[5]-0x30)*10 + (R.Value[4]-0x30));
					return DDI.DateTimeToUInt(DT);
				case 29: 
				case 30:
					// Same date layout shifted by two characters, so the hour starts at
					// R.Value[2].
					DateTime DT2 = new DateTime((R.Value[13]-0x30)*10 + (R.Value[12]-0x30) + 1900, 
						(R.Value[9]-0x30)*10 + (R.Value[8]-0x30), (R.Value[11]-0x30)*10 + (R.Value[10]-0x30), 
						(R.Value[3]-0x30)*10 + (R.Value[2]-0x30), (R.Value[5]-0x30)*10 + (R.Value[4]-0x30),
						(R.Value[7]-0x30)*10 + (R.Value[6]-0x30));
					return DDI.DateTimeToUInt(DT2);
				// A 20-bit value from bytes 0-1 and the low nibble of byte 2, valid only when bit
				// 0x80 of byte 5 is set; otherwise it returns 99999.
				case 32:
					if ((HexByte[5]&0x80)!=0) return (uint)(HexByte[0] + HexByte[1]*256 + (HexByte[2]&0x0F)*65536);
					else return 99999;
				// The low seven bits of byte 0, leaving out the top bit used by types 56/57.
				case 33: case 34:
					return (HexByte[0]&0x7F);
				// Yields 0 or 1 from the top bit of byte 0, which is bit 3 of the second
				// character.
				case 56: case 57:
					return (HexByte[0]&0x80) >> 7;
				case 41:
					return HexByte[0];
				// A single hex character taken straight from R.Value[0].
				case 42: 
				case 43:
					byte Value;
					if (R.Value[0]>0x39) Value=(Byte)(R.Value[0]-0x37);
					else Value=(Byte)(R.Value[0]-0x30);
					return Value;
				default:
					return base.dValue (R);
			}
		}

		/// <summary>
		/// Writes hex characters into R.OutValue with the least significant nibble at index 0, the
		/// layout dValue expects.
		/// </summary>
		public override void Setd(Register R, double V)
		{				
			Byte[] tempC=new Byte[8];

			// Set before the switch, so every type, the default included, is marked as having a
			// pending write.
			R.SetRequest=true;
			switch(R.Info.Type)
			{
				// Signed value passed through uint as two's complement into eight hex digits: -1
				// becomes "FFFFFFFF" and 300 becomes "C2100000", low nibble first.
				case 21:
					uint ByteValue3=(uint)(int)V;
					if((ByteValue3/268435456)%16>9) 
						R.OutValue[7]=(byte)(0x37+((ByteValue3/268435456)%16));
					else
						R.OutValue[7]=(byte)(0x30+((ByteValue3/268435456)%16));
					if((ByteValue3/16777216)%16>9) 
						R.OutValue[6]=(byte)(0x37+((ByteValue3/16777216)%16));
					else
						R.OutValue[6]=(byte)(0x30+((ByteValue3/16777216)%16));
					if((ByteValue3/1048576)%16>9) 
						R.OutValue[5]=(byte)(0x37+((ByteValue3/1048576)%16));
					else
						R.OutValue[5]=(byte)(0x30+((ByteValue3/1048576)%16));
					if((ByteValue3/65536)%16>9) 
						R.OutValue[4]=(byte)(0x37+((ByteValue3/65536)%16));
					else
						R.OutValue[4]=(byte)(0x30+((ByteValue3/65536)%16));
					if((ByteValue3/4096)%16>9) 
						R.OutValue[3]=(byte)(0x37+((ByteValue3/4096)%16));
					else 
						R.OutValue[3]=(byte)(0x30+((ByteValue3/4096)%16));
					if((ByteValue3/256)%16>9) 
						R.OutValue[2]=(byte)(0x37+((ByteValue3/256)%16));
					else
						R.OutValue[2]=(byte)(0x30+((ByteValue3/256)%16));
					if((ByteValue3/16)%16>9) 
						R.OutValue[1]=(byte)(0x37+((ByteValue3/16)%16));
					else
						R.OutValue[1]=(byte)(0x30+((ByteValue3/16)%16));
					if(ByteValue3%16>9) 
						R.OutValue[0]=(byte)(0x37+(ByteValue3%16));
					else 
						R.OutValue[0]=(byte)(0x30+(ByteValue3%16));
					break;
				// Unsigned 32-bit value written as eight hex digits in the same nibble order.
				case 20:
					uint ByteValue4=(uint)V;
					if(((ByteValue4)/268435456)%16>9) 
						R.OutValue[7]=(byte)(0x37+((ByteValue4/268435456)%16));
					else
						R.OutValue[7]=(byte)(0x30+((ByteValue4/268435456)%16));
					if(((ByteValue4)/16777216)%16>9) 
						R.OutValue[6]=(byte)(0x37+((ByteValue4/16777216)%16));
					else
						R.OutValue[6]=(byte)(0x30+((ByteValue4/16777216)%16));
					if(((ByteValue4)/1048576)%16>9) 
						R.OutValue[5]=(byte)(0x37+((ByteValue4/1048576)%16));
					else
						R.OutValue[5]=(byte)(0x30+((ByteValue4/1048576)%16));
					if(((ByteValue4)/65536)%16>9) 
						R.OutValue[4]=(byte)(0x37+((ByteValue4/65536)%16));
					else
						R.OutValue[4]=(byte)(0x30+((ByteValue4/65536)%16));
					if(((ByteValue4)/4096)%16>9) 
						R.OutValue[3]=(byte)(0x37+((ByteValue4/4096)%16));
					else 
						R.OutValue[3]=(byte)(0x30+((ByteValue4/4096)%16));
					if(((ByteValue4)/256)%16>9) 
						R.OutValue[2]=(byte)(0x37+((ByteValue4/256)%16));
					else
						R.OutValue[2]=(byte)(0x30+((ByteValue4/256)%16));
					if(((ByteValue4)/16)%16>9) 
						R.OutValue[1]=(byte)(0x37+((ByteValue4/16)%16));
					else
						R.OutValue[1]=(byte)(0x30+((ByteValue4/16)%16));
					if((ByteValue4)%16>9) 
						R.OutValue[0]=(byte)(0x37+((ByteValue4)%16));
					else 
						R.OutValue[0]=(byte)(0x30+((ByteValue4)%16));
					break;
				// A short passed through ushort as two's complement into four digits, so -2 gives
				// "E" at index 0 and "F" at indexes 1-3.
				case 23:
					ushort ByteValue=(ushort)(short)V;
					if((ByteValue/4096)%16>9) 
						R.OutValue[3]=(byte)(0x37+((ByteValue/4096)%16));
					else 
						R.OutValue[3]=(byte)(0x30+((ByteValue/4096)%16));
					if((ByteValue/256)%16>9) 
						R.OutValue[2]=(byte)(0x37+((ByteValue/256)%16));
					else
						R.OutValue[2]=(byte)(0x30+((ByteValue/256)%16));
					if((ByteValue/16)%16>9) 
						R.OutValue[1]=(byte)(0x37+((ByteValue/16)%16));
					else
						R.OutValue[1]=(byte)(0x30+((ByteValue/16)%16));
					if((ByteValue)%16>9) 
						R.OutValue[0]=(byte)(0x37+((ByteValue)%16));
					else 
						R.OutValue[0]=(byte)(0x30+((ByteValue)%16));
					break;
				// Four hex digits of a 16-bit unsigned value.
				case 22:
				case 40:
				case 44:
				case 45:
					ushort ByteValue1=(ushort)V;
					if((ByteValue1/4096)%16>9) 
						R.OutValue[3]=(byte)(0x37+((ByteValue1/4096)%16));
					else 
						R.OutValue[3]=(byte)(0x30+((ByteValue1/4096)%16));
					if((ByteValue1/256)%16>9) 
						R.OutValue[2]=(byte)(0x37+((ByteValue1/256)%16));
					else
						R.OutValue[2]=(byte)(0x30+((ByteValue1/256)%16));
					if((ByteValue1/16)%16>9) 
						R.OutValue[1]=(byte)(0x37+((ByteValue1/16)%16));
					else
						R.OutValue[1]=(byte)(0x30+((ByteValue1/16)%16));
					if((ByteValue1)%16>9) 
						R.OutValue[0]=(byte)(0x37+((ByteValue1)%16));
					else 
						R.OutValue[0]=(byte)(0x30+((ByteValue1)%16));
					break;
				// Two hex digits: index 1 is the high nibble and index 0 the low nibble, so 0x3A
				// becomes "A3".
				case 25:
					byte ByteValue8=(byte)V;
					if((ByteValue8/16)>9) R.OutValue[1]=(byte)(0x37+((ByteValue8/16)%16));
					else R.OutValue[1]=(byte)(0x30+((ByteValue8/16)%16));
					if((ByteValue8)%16>9) R.OutValue[0]=(byte)(0x37+((ByteValue8)%16));
					else R.OutValue[0]=(byte)(0x30+((ByteValue8)%16));
					break;
				case 24:
				case 35:
				case 36:
				case 37:
				case 38:
				case 39:
				case 41:
				case 46:
				case 47:
					byte ByteValue2=(byte)V;
					if((ByteValue2/16)>9) R.OutValue[1]=(byte)(0x37+((ByteValue2/16)%16));
					else R.OutValue[1]=(byte)(0x30+((ByteValue2/16)%16));
					if((ByteValue2)%16>9) R.OutValue[0]=(byte)(0x37+((ByteValue2)%16));
					else R.OutValue[0]=(byte)(0x30+((ByteValue2)%16));
					break;
				// Only the low nibble of V is written, as one character.
				case 42: 
				case 43:
					byte ByteValue6=(byte)V;
					if((ByteValue6)%16>9) R.OutValue[0]=(byte)(0x37+((ByteValue6)%16));
					else R.OutValue[0]=(byte)(0x30+((ByteValue6)%16));
					break;
				// Read-modify-write of register 356. Its start is a pending OutValue if a set is
				// queued, else its current valid Value, else "00".
				case 56:
					if(Regs[356].SetRequest) { R.OutValue[0]=Regs[356].OutValue[0]; R.OutValue[1]=Regs[356].OutValue[1]; }
					else if(Regs[356].ValueValid()) { R.OutValue[0]=Regs[356].Value[0]; R.OutValue[1]=Regs[356].Value[1]; }
					else { R.OutValue[0]=(byte)0x30; R.OutValue[1]=(byte)0x30; }
					// Sets or clears value 8 in the hex digit at index 1. '0'-'1' gain 8, '2'-'7'
					// gain 15 to land on 'A'-'F', and clearing reverses this. A digit already in
					// the wanted state is left unchanged.
					if (V != 0)
					{ if (R.OutValue[1]<=0x31) R.OutValue[1]+=8;
					  else if (R.OutValue[1]<0x38) R.OutValue[1]+=15; }		
					else 
					{ if (R.OutValue[1]>=0x41) R.OutValue[1]-=15;
					  else if (R.OutValue[1]>=0x38) R.OutValue[1]-=8; }
					// Passes the merged characters to register 356, so later bit writes start from
					// them.
					Regs[356].Valuememcpy(R.OutValue, (int)R.Info.Size);
					break;
				// Keeps register 355's second character and writes V as a digit character ('0' +
				// V) at index 0.
				case 33:
					if (Regs[355].SetRequest) R.OutValue[1]=Regs[355].OutValue[1];
					else if(Regs[355].ValueValid()) R.OutValue[1]=Regs[355].Value[1];
					else R.OutValue[1]=(byte)0x30;
					R.OutValue[0]=(byte)(48+V);
					Regs[355].Valuememcpy(R.OutValue, (int)R.Info.Size);
					break;
				// Same as type 56 but merged with register 362.
				case 57:
					if(Regs[362].SetRequest) { R.OutValue[0]=Regs[362].OutValue[0]; R.OutValue[1]=Regs[362].OutValue[1]; }
					else if(Regs[362].ValueValid()) { R.OutValue[0]=Regs[362].Value[0]; R.OutValue[1]=Regs[362].Value[1]; }
					else { R.OutValue[0]=(byte)0x30; R.OutValue[1]=(byte)0x30; }
					if (V != 0)
					{ if (R.OutValue[1]<=0x31) R.OutValue[1]+=8;
					  else if (R.OutValue[1]<0x38) R.OutValue[1]+=15; }		
					else 
					{ if (R.OutValue[1]>=0x41) R.OutValue[1]-=15;
					  else if (R.OutValue[1]>=0x38) R.OutValue[1]-=8; }
					Regs[362].Valuememcpy(R.OutValue, (int)R.Info.Size);
					break;
				// Keeps the top bit, taken as register 361's second character being '8' or higher,
				// and adds V as the lower bits.
				case 34:
					byte Bit46=0;
					if(Regs[361].SetRequest) { if(Regs[361].OutValue[1] >= 0x38) Bit46=0x80; }
					else if(Regs[361].ValueValid()) { if(Regs[361].Value[1] >= 0x38) Bit46=0x80; }
					Bit46+=(byte)V;
					R.OutValue[0]=(byte)(0x30 + (Bit46 % 16));
					R.OutValue[1]=(byte)(0x30 + (Bit46 / 16));
					// Digits above '9' are moved up by 7 into 'A'-'F': V = 10 without the top bit
					// gives 0x3A, which becomes 'A'.
					for (int I=0; I<R.Info.Size; I++) if (R.OutValue[I] > 0x39) R.OutValue[I] += 7;
					Regs[361].Valuememcpy(R.OutValue, (int)R.Info.Size);
					break;
				// These types ignore V and pass an all-zero 8-byte buffer to R.Set.
				case 16:
				case 17:
				case 18:
				case 19:
				case 26:
				case 27:
				case 28:
				case 29: //date value
					R.Set(tempC);
					break;
				default:
					base.Setd (R, V);
					break;
			}
		}

		/// <summary>
		/// The scale and offset stored here are the ones dValue applies as (raw + Offset) * Scale.
		/// </summary>
		public override void SetCustomNaming (Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset)
		{
			// Builds a new RegisterInfo from the table entry and assigns it to the register,
			// rather than changing the RegInfos entry.
			Siemens.Automation.PMC.Driver.SEA.RegisterInfo Info = new RegisterInfo (RegInfos [RegID]);
			
			Info.Name = Name;

			Regs [RegID].Info = Info;
			Regs [RegID].Scale = (float) Scale;
			Regs [RegID].Offset = (float) Offset;

			// Only when UseAEM_DB is set are the name, scale and offset also stored by device and
			// register ID, with the caller's permissions object passed along.
			if (UseAEM_DB)
			{
				Siemens.Automation.PMC.Driver.SEA.DAL.Registers registers = new Siemens.Automation.PMC.Driver.SEA.DAL.Registers ();

				registers.SetCustomRegister (objClientSecPerms, DevID, RegID, Name, (float) Scale, (float) Offset);
			}
		}
	}
}
