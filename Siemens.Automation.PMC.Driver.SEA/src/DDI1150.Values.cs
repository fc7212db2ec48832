/*
 * Converts between the ASCII-hex payloads held in each Register and numeric values, for the
 * register type codes this device handles. dValue decodes a register's characters into bytes and
 * picks a formula by R.Info.Type. SprintfdValue turns such a value into display text, and Setd
 * encodes a value back into R.OutValue. Several types are computed from other entries of Regs
 * through recursive dValue calls, so those registers must already hold data. Type codes not listed
 * in a switch fall through to the DDI base class, and SetCustomNaming renames a register and can
 * also store the change in a database.
 */
using System;
using System.Runtime.Remoting;
using Siemens.Automation.PMC.Driver.SEA.Utils;
using Siemens.Automation.PMC.Driver.SEA.DAL;

namespace Siemens.Automation.PMC.Driver.SEA {
        public partial class DDI1150 : DDI {
		
		/// <summary>
		/// Builds the display text for V according to the register's type code. Interpolated
		/// strings use the current culture, so the decimal separator can vary. Integer casts drop
		/// any fraction toward zero before formatting.
		/// </summary>
		public override void SprintfdValue( Register R, double V, out string Buf )
		{
			switch( R.Info.Type )
			{
				// For these three types the number of decimals shrinks as the magnitude grows, so
				// the text keeps a roughly constant number of significant digits. For example
				// 12345.6 gives "12346", 123.456 gives "123.46" and 5.5 gives "5.5000".
				case 15:
				case 48:
				case 49:
					if( V >= 10000.0 || V <= -10000.0 )	Buf = $"{V:F0}";
					else if( V >= 1000.0 || V <= -1000.0 )	Buf = $"{V:F1}";
					else if( V >= 100.0 || V <= -100.0 )	Buf = $"{V:F2}";
					else if( V >= 10.0 || V <= -10.0 )		Buf = $"{V:F3}";
					else							Buf = $"{V:F4}";
					break;
				case 16:
				case 17:
					// Narrowing to float before formatting means the value is rounded to single
					// precision first, then shown with two decimals.
					Buf = $"{(float)V:F2}";
					break;
				case 18:
				case 19:
					Buf = $"{(uint)V}";
					break;
				case 20:
					Buf = $"{(int)V}";
					break;
				case 21:
				case 25:
					Buf = $"{(ushort)V}";
					break;
				case 22:
					Buf = $"{(short)V}";
					break;
				case 23:
					Buf = $"{(byte)V}";
					break;
				case 24:
					Buf = $"{(sbyte)V}";
					break;
				case 26:
					Buf = $"{(float)V:F2}";
					break;
                                case 104:
                                        // The byte cast is applied before the range test, so only
                                        // the low byte of the integer part is checked against 99.
                                        if ( (byte)V > 99 )
                                            Buf = "Invalid data" ;
                                        else
                                            Buf = $"{(byte)V}" ;
                                        break ;
				case 27:
				case 28:
				case 29:
					// The three timestamp types produce no text here.
					Buf = "";
					break;
				case 31:
					// F0 rounds to a whole number, so 12.6 is shown as "13".
					Buf = $"{(float)V:F0}";
					break;
				default:
					// Any type code not listed above uses the base class formatting.
					base.SprintfdValue(R, V, out Buf);
					break;
			}
		}

		/// <summary>
		/// Decodes R.Value into a number. First the ASCII hex characters are packed into the hex
		/// byte array, then R.Info.Type selects how those bytes become a value. Most numeric types
		/// add R.Offset and then multiply by R.Scale. Some types return 99999.0 when the payload's
		/// validity bit is clear.
		/// </summary>
		public override double dValue(Register R)
		{
			// This scratch buffer holds up to 100 decoded bytes. Entries the payload does not
			// reach stay zero, so short payloads read as zero in their upper bytes.
			byte[] hex = new byte[100];

			// A one-character payload yields a single nibble value in hex[0]. A character above
			// '9' is treated as an uppercase letter ('A' minus 55 gives 10); anything else is
			// treated as a digit ('0' minus 48 gives 0).
			if (R.Info.Size == 1)
			{
				if (R.Value[0] > 57)
					hex[0] = (byte)(R.Value[0] - 55);
				else
					hex[0] = (byte)(R.Value[0] - 48);
			}
			else
			{
				// Each pair of characters forms one byte, with the first character as the low
				// nibble and the second as the high nibble. For example "A3" gives 10 + (3 << 4) =
				// 0x3A. A trailing unpaired character is ignored, and at most 100 bytes are
				// decoded.
				for (int i = 0; i < 100 && i * 2 + 1 < R.Info.Size; ++i)
				{
					if (R.Value[i * 2] > 57)
					{
						if (R.Value[i * 2 + 1] > 57)
						{
							// Subtraction binds tighter than the shift, so the high character is
							// converted to its nibble first and only then moved up four bits.
							hex[i] = (byte)(R.Value[i * 2] - 55 + (R.Value[i * 2 + 1] - 55 << 4));
						}
						else
						{
							hex[i] = (byte)(R.Value[i * 2] - 55 + (R.Value[i * 2 + 1] - 48 << 4));
						}
					}
					else
					{
						if (R.Value[i * 2 + 1] > 57)
						{
							hex[i] = (byte)(R.Value[i * 2] - 48 + (R.Value[i * 2 + 1] - 55 << 4));
						}
						else
						{
							hex[i] = (byte)(R.Value[i * 2] - 48 + (R.Value[i * 2 + 1] - 48 << 4));
						}
					}
				}
			}

			// Order in the payload matters: hex[0] is the least significant byte wherever bytes
			// are combined with multipliers of 256 and up.
			switch (R.Info.Type)
			{
				case 43:
					// The mask leaves 0 or 8, not 0 or 1.
					return (float)(hex[0] & 8);

				// hex[2] carries a 5-bit exponent plus flag bits. Bit 0x40 marks the value valid;
				// 0x20 selects base 10; otherwise 0x80 chooses a signed mantissa with base 2, and
				// without it the mantissa is read as unsigned. For example, hex[2] = 0x7E gives
				// exponent 30 - 32 = -2 with base 10, so a mantissa of 1234 becomes 12.34 before
				// offset and scale.
				case 15:
					short mantissa15 = Short(hex);
					sbyte exponent15 = (sbyte)(hex[2] & 0x1F);
					// When bit 0x10 is set, subtracting 32 sign-extends the 5-bit exponent so it
					// becomes negative.
					if ((hex[2] & 0x10) != 0)
					{
						exponent15 = (sbyte)(exponent15 - 32);
					}
					// The validity test comes after the exponent is decoded but before any
					// formula, so an invalid payload always reports 99999.0 whatever its other
					// bits say.
					if ((hex[2] & 0x40) == 0)
					{
						return 99999.0;
					}
					if ((hex[2] & 0x20) != 0)
					{
						// The result is cast to float, so the returned double carries only single
						// precision.
						return (float)((Math.Pow(10.0, exponent15) * (double)mantissa15 + (double)R.Offset) * (double)R.Scale);
					}
					if ((hex[2] & 0x80) != 0)
					{
						return (float)(((double)mantissa15 * Math.Pow(2.0, exponent15) + (double)R.Offset) * (double)R.Scale);
					}
					// Reinterpreting the mantissa as ushort turns a raw 0xFFFF into 65535 rather
					// than -1.
					return (float)(((double)(ushort)mantissa15 * Math.Pow(2.0, exponent15) + (double)R.Offset) * (double)R.Scale);

				// Types 16 and 17 repeat the type 15 decoding exactly; only SprintfdValue and Setd
				// treat them differently.
				case 16:
					short mantissa16 = Short(hex);
					sbyte exponent16 = (sbyte)(hex[2] & 0x1F);
					if ((hex[2] & 0x10) != 0)
					{
						exponent16 = (sbyte)(exponent16 - 32);
					}
					if ((hex[2] & 0x40) == 0)
					{
						return 99999.0;
					}
					if ((hex[2] & 0x20) != 0)
					{
						return (float)((Math.Pow(10.0, exponent16) * (double)mantissa16 + (double)R.Offset) * (double)R.Scale);
					}
					if ((hex[2] & 0x80) != 0)
					{
						return (float)(((double)mantissa16 * Math.Pow(2.0, exponent16) + (double)R.Offset) * (double)R.Scale);
					}
					return (float)(((double)(ushort)mantissa16 * Math.Pow(2.0, exponent16) + (double)R.Offset) * (double)R.Scale);

				case 17:
					short mantissa17 = Short(hex);
					sbyte exponent17 = (sbyte)(hex[2] & 0x1F);
					if ((hex[2] & 0x10) != 0)
					{
						exponent17 = (sbyte)(exponent17 - 32);
					}
					if ((hex[2] & 0x40) == 0)
					{
						return 99999.0;
					}
					if ((hex[2] & 0x20) != 0)
					{
						return (float)((Math.Pow(10.0, exponent17) * (double)mantissa17 + (double)R.Offset) * (double)R.Scale);
					}
					if ((hex[2] & 0x80) != 0)
					{
						return (float)(((double)mantissa17 * Math.Pow(2.0, exponent17) + (double)R.Offset) * (double)R.Scale);
					}
					return (float)(((double)(ushort)mantissa17 * Math.Pow(2.0, exponent17) + (double)R.Offset) * (double)R.Scale);

				// Same encoding as type 15, except the mantissa term is divided by 1000 before the
				// offset is added.
				case 48:
					short mantissa48 = Short(hex);
					sbyte exponent48 = (sbyte)(hex[2] & 0x1F);
					if ((hex[2] & 0x10) != 0)
					{
						exponent48 = (sbyte)(exponent48 - 32);
					}
					if ((hex[2] & 0x40) == 0)
					{
						return 99999.0;
					}
					if ((hex[2] & 0x20) != 0)
					{
						return (float)((Math.Pow(10.0, exponent48) * (double)mantissa48 / 1000.0 + (double)R.Offset) * (double)R.Scale);
					}
					if ((hex[2] & 0x80) != 0)
					{
						return (float)(((double)mantissa48 * Math.Pow(2.0, exponent48) / 1000.0 + (double)R.Offset) * (double)R.Scale);
					}
					return (float)(((double)(ushort)mantissa48 * Math.Pow(2.0, exponent48) / 1000.0 + (double)R.Offset) * (double)R.Scale);

				// Same encoding as type 15, except the mantissa term is multiplied by 10 before
				// the offset is added.
				case 49:
					short mantissa49 = Short(hex);
					sbyte exponent49 = (sbyte)(hex[2] & 0x1F);
					if ((hex[2] & 0x10) != 0)
					{
						exponent49 = (sbyte)(exponent49 - 32);
					}
					if ((hex[2] & 0x40) == 0)
					{
						return 99999.0;
					}
					if ((hex[2] & 0x20) != 0)
					{
						return (float)((Math.Pow(10.0, exponent49) * (double)mantissa49 * 10.0 + (double)R.Offset) * (double)R.Scale);
					}
					if ((hex[2] & 0x80) != 0)
					{
						return (float)(((double)mantissa49 * Math.Pow(2.0, exponent49) * 10.0 + (double)R.Offset) * (double)R.Scale);
					}
					return (float)(((double)(ushort)mantissa49 * Math.Pow(2.0, exponent49) * 10.0 + (double)R.Offset) * (double)R.Scale);

				case 18:
					// A 24-bit little-endian count. For example, bytes 0x10, 0x27, 0x00 give 16 +
					// 256 * 39 = 10000.
					uint count = (uint)(hex[0] + 256u * hex[1] + 65536u * hex[2]);
					return (uint)(((float)count + R.Offset) * R.Scale);

				case 19:
					return (uint)(((float)UInt(hex) + R.Offset) * R.Scale);

				case 20:
					return (int)((Int(hex) + R.Offset) * R.Scale);
                                case 25:
                                                // Types 25, 34, 35 and 21 share one formula. The
                                                // final cast wraps or truncates the scaled value
                                                // into the ushort range.
                                                return (ushort)((UShort(hex) + R.Offset) * R.Scale);

				case 34:
					return (ushort)((UShort(hex) + R.Offset) * R.Scale);
				case 35:
					return (ushort)((UShort(hex) + R.Offset) * R.Scale);
				case 21:
					return (ushort)((UShort(hex) + R.Offset) * R.Scale);

				case 22:
					return (short)((Short(hex) + R.Offset) * R.Scale);

				case 32:
					// Types 32, 33, 36, 104 and 23 all read the single decoded byte, apply offset
					// and scale, and cast back to byte.
					return (byte)((hex[0] + R.Offset) * R.Scale);
				case 33:
					return (byte)((hex[0] + R.Offset) * R.Scale);
				case 36:
					return (byte)((hex[0] + R.Offset) * R.Scale);
			        case 104:
                                                  return (byte)((hex[0] + R.Offset) * R.Scale) ;

				case 23:
					return (byte)((hex[0] + R.Offset) * R.Scale);
				case 24:
					// Reading the byte as sbyte makes 0xFF mean -1 before offset and scale.
					return (sbyte)(((sbyte)hex[0] + R.Offset) * R.Scale);

				case 45:
					// These masks keep single bits of the sign-extended byte, so type 45 yields 0
					// or 32, and type 57 yields 0, 64, 128 or 192, before offset and scale.
					return (byte)((((sbyte)hex[0] & 0x20) + R.Offset) * R.Scale);
				case 57:
					return (byte)((((sbyte)hex[0] & 0xC0) + R.Offset) * R.Scale);

				case 26:
					// hex[1] is the whole part and hex[0] the hundredths. For example, bytes 25
					// and 3 give 3.25.
					return (double)hex[1] + (double)hex[0] / 100.0;

				case 27:
					// Timestamp characters are decimal digits in pairs, with the units digit
					// first: characters 1 and 0 form the hour, 3 and 2 the minute, 5 and 4 the
					// second, 7 and 6 the month, 9 and 8 the day, and 11 and 10 the year after
					// 1900. These characters are read from R.Value directly, not from the decoded
					// bytes. An impossible date makes the DateTime constructor throw.
					DateTime p = new DateTime(((R.Value[11] - 48) * 10) + (R.Value[10] - 48) + 1900, ((R.Value[7] - 48) * 10) + (R.Value[6] - 48), ((R.Value[9] - 48) * 10) + (R.Value[8] - 48), ((R.Value[1] - 48) * 10) + (R.Value[0] - 48), ((R.Value[3] - 48) * 10) + (R.Value[2] - 48), ((R.Value[5] - 48) * 10) + (R.Value[4] - 48));
					return DateTimeToUInt(p);

				case 28:
					// Same layout as type 27 shifted by two characters. The first pair holds
					// hundredths of a second and is added as a fraction to the converted time.
					DateTime p2 = new DateTime(((R.Value[13] - 48) * 10) + (R.Value[12] - 48) + 1900, ((R.Value[9] - 48) * 10) + (R.Value[8] - 48), ((R.Value[11] - 48) * 10) + (R.Value[10] - 48), ((R.Value[3] - 48) * 10) + (R.Value[2] - 48), ((R.Value[5] - 48) * 10) + (R.Value[4] - 48), ((R.Value[7] - 48) * 10) + (R.Value[6] - 48));
                                        return DateTimeToUInt(p2) + (((R.Value[1] - 48) * 10) + R.Value[0] - 48) / 100.0;

				case 29:
					DateTime p3 = new DateTime(((R.Value[13] - 48) * 10) + (R.Value[12] - 48) + 1900, ((R.Value[9] - 48) * 10) + (R.Value[8] - 48), ((R.Value[11] - 48) * 10) + (R.Value[10] - 48), ((R.Value[3] - 48) * 10) + (R.Value[2] - 48), ((R.Value[5] - 48) * 10) + (R.Value[4] - 48), ((R.Value[7] - 48) * 10) + (R.Value[6] - 48));
					return DateTimeToUInt(p3) + (double)(((R.Value[1] - 48) * 10) + R.Value[0] - 48) / 100.0;

				case 31:
					// Bit 0x80 of the sixth decoded byte marks the reading valid. The value itself
					// is 20 bits: two full bytes plus the low nibble of hex[2].
					if ((hex[5] & 0x80) != 0)
					{
						return (uint)(hex[0] + hex[1] * 256 + (hex[2] & 0xF) * 65536);
                                        }
					return 99999.0;

				case 37:
					// Returns the top bit of the first byte as 0 or 1.
					return ((hex[0] & 0x80) >> 7);

				case 62:
					// Derived types are computed from other registers of this device through
					// recursive dValue calls. Each result therefore reflects whatever those
					// registers currently hold, and the index expressions assume Regs is large
					// enough.
					return dValue(Regs[120]) * dValue(Regs[121]) * Math.Pow(10.0, dValue(Regs[125]));
				case 63:
					// These types expose the raw decoded byte with no offset or scale.
					return hex[0];
				case 64:
					return hex[0];
				case 67:
					return hex[0];
				case 70:
					return hex[0];
				case 72:
					return hex[0];
				case 74:
					return hex[0];
				case 75:
					return hex[0];
				case 77:
					return hex[0];
				case 78:
					return hex[0];
				case 80:
					return hex[0];
				case 84:
					return hex[0];
				case 87:
					return hex[0];
				case 91:
					return hex[0];
				case 89:
					return hex[0];
				case 92:
					return hex[0];
				case 93:
					return hex[0];

				case 65:
					return dValue(Regs[129]) * Math.Pow(10.0, dValue(Regs[135]));
				case 66:
					return dValue(Regs[137]) * Math.Pow(10.0, dValue(Regs[143]));
				case 68:
					// Uses register 119 with 145 when 145 is nonzero; otherwise it falls back to
					// register 120 with 147. Both branches use the exponent from 149.
					if (dValue(Regs[145]) != 0.0)
					{
                                                return dValue(Regs[119]) * dValue(Regs[145]) * Math.Pow(10.0, dValue(Regs[149]));
					}
					return dValue(Regs[120]) * dValue(Regs[147]) * Math.Pow(10.0, dValue(Regs[149]));
				case 69:
					return dValue(Regs[152]) * Math.Pow(10.0, dValue(Regs[156]));
				case 71:
					return dValue(Regs[120]) * dValue(Regs[159]) * Math.Pow(10.0, dValue(Regs[163]));
				case 79:
					// Returns register 120 when 179 is zero and 180 is one, or whenever 180 is
					// zero. In every other case it returns ten times register 179.
					if (dValue(Regs[179]) == 0.0 && dValue(Regs[180]) == 1.0)
					{
						return dValue(Regs[120]);
					}
					else if (dValue(Regs[180]) == 0.0)
					{
						return dValue(Regs[120]);
					}
					return dValue(Regs[179]) * 10.0;

				case 73:
					return dValue(Regs[181]) * dValue(Regs[166]) * Math.Pow(10.0, dValue(Regs[170]));
				case 76:
					return dValue(Regs[173]) * Math.Pow(10.0, dValue(Regs[177]));
				case 81:
					return dValue(Regs[120]) * dValue(Regs[184]) / 100.0;
				case 82:
					return dValue(Regs[181]) * dValue(Regs[186]) / 100.0;
				case 83:
					// One decoded byte read as hundredths; for example, 250 gives 2.5.
					return (float)(hex[0] / 100.0);
                                case 86:
					return dValue(Regs[119]) * dValue(Regs[190]) * Math.Pow(10.0, dValue(Regs[191]));

				case 88:
					// A zero first byte reports 60. Otherwise a second byte of 1 reports 50, and
					// anything else reports 0.
					if (hex[0] == 0)
					{
						return 60.0;
					}
					if (hex[1] == 1)
					{
						return 50.0;
					}
					return 0.0;

				case 90:
					// A 16-bit little-endian value in hundredths. The final ushort cast drops the
					// fraction, so raw 1234 with zero offset and unit scale returns 12.
					return (ushort)((((hex[0] + (hex[1] * 256)) / 100.0) + R.Offset) * R.Scale);

				case 94:
					// Each of these types tests one bit of the first byte and returns either 0 or
					// that bit's own weight, from 1 up to 128.
					return hex[0] & 1;
				case 95:
					return hex[0] & 2;
				case 96:
					return hex[0] & 4;
				case 97:
					return hex[0] & 8;
				case 98:
					return hex[0] & 0x10;
				case 99:
					return hex[0] & 0x20;
				case 100:
					return hex[0] & 0x40;
				case 101:
					return hex[0] & 0x80;

                                case 54:
                                        // Register 91 acts as a flag byte for types 54, 55 and 56.
                                        // Bits 0x04, 0x08 and 0x10 enable each type in turn, and
                                        // bit 0x02 selects a fixed-point reading. When the
                                        // enabling bit is clear the result is 0.
                                        System.Byte ucValue = (byte)dValue( Regs[ 91 ] ) ;
                                        if ( ( ucValue & ( System.Byte )0x04 ) == 0x04 )
                                        {
                                                // A 32-bit little-endian value built in double, so
                                                // it stays non-negative even when the top byte is
                                                // 0x80 or above.
                                                double Num = hex[ 0 ] + hex[ 1 ] * 256 + hex[ 2 ] * 65536 + hex[ 3 ] * 16777216 ;
                                                // Dividing by 2^8 treats the low eight bits as a
                                                // fraction; for example, raw 0x180 gives 1.5.
                                                if ( ( ucValue & ( System.Byte )0x02 ) == 0x02 )
                                                    return ( (double)Num / Math.Pow( 2, 8 ) ) ;
                                                 else
                                                    return (double)Num ;
                                        }
                                        else
                                                return (double)0 ;

                                case 55:
                                                {
                                                        byte bValue = (byte)dValue( Regs[ 91 ] ) ;
                                                if ( ( bValue & ( System.Byte )0x08) == 0x08 )
                                                {
                                                        double Num = hex[ 0 ] + hex[ 1 ] * 256 + hex[ 2 ] * 65536 + hex[ 3 ] * 16777216 ;
                                                        if ( ( bValue & ( System.Byte )0x02 ) == 0x02 )
                                                            return ( (double)Num / Math.Pow( 2, 8 ) ) ;
                                                         else
                                                            return (double)Num ;
                                                }
                                                else
                                                        return (double)0 ;
                                                }
                                case 56:
                                                {
                                                        byte bValue = (byte)dValue( Regs[ 91 ] ) ;
                                                if ( ( bValue & ( System.Byte )0x10) == 0x10 )
                                                {
                                                        double Num = hex[ 0 ] + hex[ 1 ] * 256 + hex[ 2 ] * 65536 + hex[ 3 ] * 16777216 ;
                                                        if ( ( bValue & ( System.Byte )0x02 ) == 0x02 )
                                                            return ( (double)Num / Math.Pow( 2, 8 ) ) ;
                                                         else
                                                            return (double)Num ;
                                                }
                                                else
                                                        return (double)0 ;
                                                }

                                default:
					// Unlisted type codes are decoded by the base class.
					return base.dValue(R);
			}
		}

		/// <summary>
		/// Encodes V for writing. Each supported type writes uppercase ASCII hex digits into
		/// R.OutValue, with character k holding nibble k of the value counted from the least
		/// significant. This is the same layout dValue decodes. Only the first 2, 4 or 8 characters
		/// are written; any later characters keep their previous contents.
		/// </summary>
		public override void Setd( Register R, double V )
		{
			// Only the types that call R.Set use this buffer, and nothing in this method writes to
			// it.
			byte[] hex=new byte[8] ;

			// The request flag is raised before encoding, so it is set even when the call is
			// handed on to the base class.
			R.SetRequest = true ;
			switch( R.Info.Type )
			{
				case 20:
					// Going through int first lets negative values wrap to two's complement. For
					// example, -1 becomes 0xFFFFFFFF, encoded as eight 'F' characters.
					uint num = (uint)(int)V;
					// Each digit is (num / 16^k) % 16. Values above 9 map to 'A' through 'F' by
					// adding 55, and others map to '0' through '9' by adding 48.
					if (num / 268435456 % 16 > 9)
						R.OutValue[7] = (byte)(55 + num / 268435456 % 16);
					else
						R.OutValue[7] = (byte)(48 + num / 268435456 % 16);
					if (num / 16777216 % 16 > 9)
						R.OutValue[6] = (byte)(55 + num / 16777216 % 16);
					else
						R.OutValue[6] = (byte)(48 + num / 16777216 % 16);
					if (num / 1048576 % 16 > 9)
						R.OutValue[5] = (byte)(55 + num / 1048576 % 16);
					else
						R.OutValue[5] = (byte)(48 + num / 1048576 % 16);
					if (num / 65536 % 16 > 9)
						R.OutValue[4] = (byte)(55 + num / 65536 % 16);
					else
						R.OutValue[4] = (byte)(48 + num / 65536 % 16);
					if (num / 4096 % 16 > 9)
						R.OutValue[3] = (byte)(55 + num / 4096 % 16);
					else
						R.OutValue[3] = (byte)(48 + num / 4096 % 16);
					if (num / 256 % 16 > 9)
						R.OutValue[2] = (byte)(55 + num / 256 % 16);
					else
						R.OutValue[2] = (byte)(48 + num / 256 % 16);
					if (num / 16 % 16 > 9)
						R.OutValue[1] = (byte)(55 + num / 16 % 16);
					else
						R.OutValue[1] = (byte)(48 + num / 16 % 16);
					// For example, 0x12AB is written as 'B', 'A', '2', '1' in OutValue[0] through
					// OutValue[3].
					if (num % 16 > 9)
						R.OutValue[0] = (byte)(55 + num % 16);
					else
						R.OutValue[0] = (byte)(48 + num % 16);
					break;

				case 19:
					// Unsigned conversion with no int step first, unlike type 20.
					uint num2 = (uint)V;
					if (num2 / 268435456 % 16 > 9)
						R.OutValue[7] = (byte)(55 + num2 / 268435456 % 16);
					else
						R.OutValue[7] = (byte)(48 + num2 / 268435456 % 16);
					if (num2 / 16777216 % 16 > 9)
						R.OutValue[6] = (byte)(55 + num2 / 16777216 % 16);
					else
						R.OutValue[6] = (byte)(48 + num2 / 16777216 % 16);
					if (num2 / 1048576 % 16 > 9)
						R.OutValue[5] = (byte)(55 + num2 / 1048576 % 16);
					else
						R.OutValue[5] = (byte)(48 + num2 / 1048576 % 16);
					if (num2 / 65536 % 16 > 9)
						R.OutValue[4] = (byte)(55 + num2 / 65536 % 16);
					else
						R.OutValue[4] = (byte)(48 + num2 / 65536 % 16);
					if (num2 / 4096 % 16 > 9)
						R.OutValue[3] = (byte)(55 + num2 / 4096 % 16);
					else
						R.OutValue[3] = (byte)(48 + num2 / 4096 % 16);
					if (num2 / 256 % 16 > 9)
						R.OutValue[2] = (byte)(55 + num2 / 256 % 16);
					else
						R.OutValue[2] = (byte)(48 + num2 / 256 % 16);
					if (num2 / 16 % 16 > 9)
						R.OutValue[1] = (byte)(55 + num2 / 16 % 16);
					else
						R.OutValue[1] = (byte)(48 + num2 / 16 % 16);
					if (num2 % 16 > 9)
						R.OutValue[0] = (byte)(55 + num2 % 16);
					else
						R.OutValue[0] = (byte)(48 + num2 % 16);
					break;

				case 22:
					// The short step lets -1 wrap to 0xFFFF, encoded as four 'F' characters.
					ushort num3 = (ushort)(short)V;
					if (num3 / 4096 % 16 > 9)
						R.OutValue[3] = (byte)(55 + num3 / 4096 % 16);
					else
						R.OutValue[3] = (byte)(48 + num3 / 4096 % 16);
					if (num3 / 256 % 16 > 9)
						R.OutValue[2] = (byte)(55 + num3 / 256 % 16);
					else
						R.OutValue[2] = (byte)(48 + num3 / 256 % 16);
					if (num3 / 16 % 16 > 9)
						R.OutValue[1] = (byte)(55 + num3 / 16 % 16);
					else
						R.OutValue[1] = (byte)(48 + num3 / 16 % 16);
					if (num3 % 16 > 9)
						R.OutValue[0] = (byte)(55 + num3 % 16);
					else
						R.OutValue[0] = (byte)(48 + num3 % 16);
					break;

				case 21:
					// Four digits cover the 16-bit range.
					ushort num4 = (ushort)V;
					if (num4 / 4096 % 16 > 9)
						R.OutValue[3] = (byte)(55 + num4 / 4096 % 16);
					else
						R.OutValue[3] = (byte)(48 + num4 / 4096 % 16);
					if (num4 / 256 % 16 > 9)
						R.OutValue[2] = (byte)(55 + num4 / 256 % 16);
					else
						R.OutValue[2] = (byte)(48 + num4 / 256 % 16);
					if (num4 / 16 % 16 > 9)
						R.OutValue[1] = (byte)(55 + num4 / 16 % 16);
					else
						R.OutValue[1] = (byte)(48 + num4 / 16 % 16);
					if (num4 % 16 > 9)
						R.OutValue[0] = (byte)(55 + num4 % 16);
					else
						R.OutValue[0] = (byte)(48 + num4 % 16);
					break;

				case 24:
					// Each single-byte type writes two digits, the low nibble in OutValue[0] and
					// the high nibble in OutValue[1]. For example, 0x3A becomes 'A', '3'.
					byte b = (byte)V;
					if (b / 16 > 9)
						R.OutValue[1] = (byte)(55 + b / 16);
					else
						R.OutValue[1] = (byte)(48 + b / 16);
					if (b % 16 > 9)
						R.OutValue[0] = (byte)(55 + b % 16);
					else
						R.OutValue[0] = (byte)(48 + b % 16);
					break;

				case 32:
					byte b2 = (byte)V;
					if (b2 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b2 / 16);
					else
						R.OutValue[1] = (byte)(48 + b2 / 16);
					if (b2 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b2 % 16);
					else
						R.OutValue[0] = (byte)(48 + b2 % 16);
					break;

				case 33:
					byte b3 = (byte)V;
					if (b3 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b3 / 16);
					else
						R.OutValue[1] = (byte)(48 + b3 / 16);
					if (b3 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b3 % 16);
					else
						R.OutValue[0] = (byte)(48 + b3 % 16);
					break;

				case 62:
					byte b4 = (byte)V;
					if (b4 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b4 / 16);
					else
						R.OutValue[1] = (byte)(48 + b4 / 16);
					if (b4 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b4 % 16);
					else
						R.OutValue[0] = (byte)(48 + b4 % 16);
					break;

				case 63:
					byte b5 = (byte)V;
					if (b5 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b5 / 16);
					else
						R.OutValue[1] = (byte)(48 + b5 / 16);
					if (b5 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b5 % 16);
					else
						R.OutValue[0] = (byte)(48 + b5 % 16);
					break;

				case 64:
					byte b6 = (byte)V;
					if (b6 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b6 / 16);
					else
						R.OutValue[1] = (byte)(48 + b6 / 16);
					if (b6 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b6 % 16);
					else
						R.OutValue[0] = (byte)(48 + b6 % 16);
					break;

				case 67:
					byte b7 = (byte)V;
					if (b7 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b7 / 16);
					else
						R.OutValue[1] = (byte)(48 + b7 / 16);
					if (b7 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b7 % 16);
					else
						R.OutValue[0] = (byte)(48 + b7 % 16);
					break;

				case 70:
					byte b8 = (byte)V;
					if (b8 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b8 / 16);
					else
						R.OutValue[1] = (byte)(48 + b8 / 16);
					if (b8 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b8 % 16);
					else
						R.OutValue[0] = (byte)(48 + b8 % 16);
					break;

				case 72:
					byte b9 = (byte)V;
					if (b9 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b9 / 16);
					else
						R.OutValue[1] = (byte)(48 + b9 / 16);
					if (b9 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b9 % 16);
					else
						R.OutValue[0] = (byte)(48 + b9 % 16);
					break;

				case 74:
					byte b10 = (byte)V;
					if (b10 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b10 / 16);
					else
						R.OutValue[1] = (byte)(48 + b10 / 16);
					if (b10 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b10 % 16);
					else
						R.OutValue[0] = (byte)(48 + b10 % 16);
					break;

				case 75:
					byte b11 = (byte)V;
					if (b11 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b11 / 16);
					else
						R.OutValue[1] = (byte)(48 + b11 / 16);
					if (b11 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b11 % 16);
					else
						R.OutValue[0] = (byte)(48 + b11 % 16);
					break;

				case 84:
					byte b12 = (byte)V;
					if (b12 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b12 / 16);
					else
						R.OutValue[1] = (byte)(48 + b12 / 16);
					if (b12 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b12 % 16);
					else
						R.OutValue[0] = (byte)(48 + b12 % 16);
					break;

				case 87:
					byte b13 = (byte)V;
					if (b13 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b13 / 16);
					else
						R.OutValue[1] = (byte)(48 + b13 / 16);
					if (b13 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b13 % 16);
					else
						R.OutValue[0] = (byte)(48 + b13 % 16);
					break;

				case 77:
					byte b14 = (byte)V;
					if (b14 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b14 / 16);
					else
						R.OutValue[1] = (byte)(48 + b14 / 16);
					if (b14 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b14 % 16);
					else
						R.OutValue[0] = (byte)(48 + b14 % 16);
					break;

				case 78:
					byte b15 = (byte)V;
					if (b15 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b15 / 16);
					else
						R.OutValue[1] = (byte)(48 + b15 / 16);
					if (b15 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b15 % 16);
					else
						R.OutValue[0] = (byte)(48 + b15 % 16);
					break;

				case 80:
					byte b16 = (byte)V;
					if (b16 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b16 / 16);
					else
						R.OutValue[1] = (byte)(48 + b16 / 16);
					if (b16 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b16 % 16);
					else
						R.OutValue[0] = (byte)(48 + b16 % 16);
					break;

				case 88:
					byte b17 = (byte)V;
					if (b17 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b17 / 16);
					else
						R.OutValue[1] = (byte)(48 + b17 / 16);
					if (b17 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b17 % 16);
					else
						R.OutValue[0] = (byte)(48 + b17 % 16);
					break;

				case 89:
					byte b18 = (byte)V;
					if (b18 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b18 / 16);
					else
						R.OutValue[1] = (byte)(48 + b18 / 16);
					if (b18 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b18 % 16);
					else
						R.OutValue[0] = (byte)(48 + b18 % 16);
					break;

				case 91:
					byte b19 = (byte)V;
					if (b19 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b19 / 16);
					else
						R.OutValue[1] = (byte)(48 + b19 / 16);
					if (b19 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b19 % 16);
					else
						R.OutValue[0] = (byte)(48 + b19 % 16);
					break;

				case 92:
					byte b20 = (byte)V;
					if (b20 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b20 / 16);
					else
						R.OutValue[1] = (byte)(48 + b20 / 16);
					if (b20 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b20 % 16);
					else
						R.OutValue[0] = (byte)(48 + b20 % 16);
					break;

				case 93:
					byte b21 = (byte)V;
					if (b21 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b21 / 16);
					else
						R.OutValue[1] = (byte)(48 + b21 / 16);
					if (b21 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b21 % 16);
					else
						R.OutValue[0] = (byte)(48 + b21 % 16);
					break;

				case 81:
					byte b22 = (byte)V;
					if (b22 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b22 / 16);
					else
						R.OutValue[1] = (byte)(48 + b22 / 16);
					if (b22 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b22 % 16);
					else
						R.OutValue[0] = (byte)(48 + b22 % 16);
					break;

				case 82:
					byte b23 = (byte)V;
					if (b23 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b23 / 16);
					else
						R.OutValue[1] = (byte)(48 + b23 / 16);
					if (b23 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b23 % 16);
					else
						R.OutValue[0] = (byte)(48 + b23 % 16);
					break;

				case 83:
					byte b24 = (byte)V;
					if (b24 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b24 / 16);
					else
						R.OutValue[1] = (byte)(48 + b24 / 16);
					if (b24 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b24 % 16);
					else
						R.OutValue[0] = (byte)(48 + b24 % 16);
					break;

				case 23:
					byte b25 = (byte)V;
					if (b25 / 16 > 9)
						R.OutValue[1] = (byte)(55 + b25 / 16);
					else
						R.OutValue[1] = (byte)(48 + b25 / 16);
					if (b25 % 16 > 9)
						R.OutValue[0] = (byte)(55 + b25 % 16);
					else
						R.OutValue[0] = (byte)(48 + b25 % 16);
					break;

				case 90:
					// The value is stored in hundredths to match the type 90 decoding. For
					// example, 12.34 becomes about 1234 = 0x04D2, written as '2', 'D', '4', '0'.
					ushort num5 = (ushort)(V * 100.0);
					if (num5 / 4096 % 16 > 9)
						R.OutValue[3] = (byte)(55 + num5 / 4096 % 16);
					else
						R.OutValue[3] = (byte)(48 + num5 / 4096 % 16);
					if (num5 / 256 % 16 > 9)
						R.OutValue[2] = (byte)(55 + num5 / 256 % 16);
					else
						R.OutValue[2] = (byte)(48 + num5 / 256 % 16);
					if (num5 / 16 % 16 > 9)
						R.OutValue[1] = (byte)(55 + num5 / 16 % 16);
					else
						R.OutValue[1] = (byte)(48 + num5 / 16 % 16);
					if (num5 % 16 > 9)
						R.OutValue[0] = (byte)(55 + num5 % 16);
					else
						R.OutValue[0] = (byte)(48 + num5 % 16);
					break;

				// These types skip the hex encoding and pass the local buffer to R.Set; V is not
				// used on this path.
				case 16:
				case 17:
				case 18:
				case 25:
				case 26:
				case 27:
				case 28:
					R.Set(hex);
					break;

				default:
					// Unlisted types are encoded by the base class.
					base.Setd(R, V);
					break;
			}
		}

		/// <summary>
		/// Gives one register a new name, scale and offset. It updates the in-memory register first
		/// and, when UseAEM_DB is set, also records the change through Registers.SetCustomRegister
		/// for this DevID.
		/// </summary>
		public override void SetCustomNaming(ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset)
		{
			// A new RegisterInfo is built from the RegInfos entry and renamed, then assigned only
			// to Regs[RegID]. The RegInfos entry itself is not renamed by this code.
			RegisterInfo Inf = new RegisterInfo(RegInfos[RegID]);
			Inf.Name = Name;
			Regs[RegID].Info = Inf;

			// Scale and offset are narrowed to float here, so the in-memory register holds
			// single-precision factors. dValue later uses them for this register.
			Regs[RegID].Scale = (float)Scale;
			Regs[RegID].Offset = (float)Offset;

			if (UseAEM_DB == true)
			{
				Registers objReg = new Registers();
				// The database call receives the same float-narrowed scale and offset as the
				// in-memory register.
				objReg.SetCustomRegister(objClientSecPerms, DevID, RegID, Name, (float)Scale, (float)Offset);
			}
		}
	}
}
