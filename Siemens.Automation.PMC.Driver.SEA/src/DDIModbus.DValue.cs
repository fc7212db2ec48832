/*
 * Converts a raw Modbus register into a double, choosing the decoding from the register's type
 * code in R.Info.Type. Cases read the register bytes as unsigned or signed 16-bit words, 32-bit
 * values built from two registers, floats, dates or base-10000 counters, and many multiply by
 * R.Scale or divide by a power of ten. Several cases look up other registers of the same device
 * through GetModbusRegisterIndex and Regs, or the packet table through GetMatchingRegsIndex, to
 * pick a scale, so their result depends on those registers having been read and passing
 * ValueValid. A few cases pack a selector number into the low 16 bits of the result (value * 65536
 * + selector). Type codes not listed fall through to the base class.
 */
#region Using Directives
using System;
using Siemens.Automation.PMC.Driver.SEA;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Driver;
#endregion
namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDIModbus: DDI
	{
        #region Function dValue
        /// <summary>
        /// calculates a decimal value from a modbus register value of a given data type
        /// </summary>
        public override double dValue(Register R)
		{
			// Shared by the cases that rebuild a 32-bit value byte by byte; each of them clears
			// the field it reads before setting its four bytes.
			DDI.Union u = new DDI.Union();
			// Lookup table for type 1015: index 0 gives 0 and indexes 1 to 5 give the listed
			// rates; the float literals widen to double.
			double[] iBaudRate = new double[]{0.0f, 1200.0f, 2400.0f, 4800.0f, 9600.0f, 19200.0f};

			// Each case returns directly; only a type with no matching case reaches the
			// base.dValue call at the end.
			switch (R.Info.Type)
			{
				// 32-bit unsigned reads returned without Scale.
				case 1034: case 6045: case 7004:
					return R.uintValue();
				// Signed 32-bit reads returned without Scale.
				case 1011: case 1013: case 1014: case 1016: case 1017: case 1018: case 1019: case 1020:
				case 1021: case 1022: case 1023: case 1024: case 1025: case 1026: case 1027: case 1033:
					return R.intValue();
				// Signed value with two implied decimals: raw 12345 gives 123.45.
				case 1012:
					return R.intValue() / 100d;
				case 1028:
					return R.shortValue();
				// Same signed 16-bit read as 1028, but starting at offset 2 instead of the
				// default.
				case 1029:
					return R.shortValue(2);
				// The first byte indexes iBaudRate: 4 gives 9600; any byte of 6 or more gives 0
				// instead of running past the table.
				case 1015:
					if (R.Value[0] < 6)
					{
						return iBaudRate[R.Value[0]];
					}
					return 0;
				// One implied decimal: raw 2305 gives 230.5.
				case 1031:
					return (float)R.intValue() / 10d;

				// Unsigned 16-bit times Scale; the groups below add a divisor of 10 to 10000, e.g.
				// type 2103 with Scale 1 and raw 23050 gives 230.5.
				case 2101: case 5001: case 6001:
				case 4001: case 4002: case 4003: case 6024: case 6037: case 6038: case 7001:
					return R.Scale * R.ushortValue();
				case 2102: case 5002: case 6002:
					return R.Scale * R.ushortValue() / 10d;
				case 2103: case 5003: case 6003:
					return R.Scale * R.ushortValue() / 100d;
				case 5353:
					return R.Scale * R.ushortValue() / 1000d;
				case 2124: case 6004:
					return R.Scale * R.ushortValue() / 10000d;

				// Signed 16-bit counterparts of the groups above: raw 0xFF9C reads as -100, so
				// type 2105 with Scale 1 gives -10.0.
				case 2104: case 4004: case 5004: case 6005:
					return R.Scale * R.shortValue();
				case 2105: case 4005: case 5005: case 6006:
					return R.Scale * R.shortValue() / 10d;
				case 2106: case 2121: case 4006: case 5006: case 6007:
					return R.Scale * R.shortValue() / 100d;
				case 2107: case 6008:
					return R.Scale * R.shortValue() / 1000d;
				case 2108: case 6009:
					return R.Scale * R.shortValue() / 10000d;

				// 32-bit unsigned built from the two registers by TwoRegToUnsignedInt, times
				// Scale, with the divisors following below.
				case 2109: case 6010: case 4007: case 4008: case 4009: case 7002:
					return R.Scale * TwoRegToUnsignedInt(R.Value);
				case 2110: case 6011:
					return R.Scale * TwoRegToUnsignedInt(R.Value) / 10d;
				case 2111: case 6012:
					return R.Scale * TwoRegToUnsignedInt(R.Value) / 100d;
				case 2117: case 6013:
					return R.Scale * TwoRegToUnsignedInt(R.Value) / 1000d;

				// 32-bit signed built by TwoRegToInt, times Scale, with the divisors following
				// below.
				case 2112: case 2120: case 6014: case 4010: case 5012:
					return R.Scale * TwoRegToInt(R.Value);
				case 2113: case 4011: case 5010: case 6015:
					return R.Scale * TwoRegToInt(R.Value) / 10d;
				case 2114: case 4012: case 5014: case 6016:
					return R.Scale * TwoRegToInt(R.Value) / 100d;
				case 5013:
					return R.Scale * TwoRegToInt(R.Value) / 1000d;

				// Width taken from the packet table: with no entry for R the fixed value 8995 is
				// returned; a packet Type of 1 or more reads two registers as signed, otherwise
				// one unsigned word; no Scale is applied.
				case 2122: case 3010: case 4033: case 5022: case 6018:
				{
					int ReqCount = GetMatchingRegsIndex(R);
					if (ReqCount == -1) return 8995;
					if (((MBRegPktInfo)MBRegPktInfos[ReqCount]).Type + 1 >= 2)
						return TwoRegToInt(R.Value);
					else
						return R.ushortValue();
				}

				// All these types return the first word as unsigned, with no Scale or divisor.
				case 2001: case 2002: case 2003: case 2004: case 2005: case 2006: case 2007: case 2008: case 2009: case 2010:
				case 2012: case 2013: case 2014: case 2015: case 2017: case 2018: case 2019: case 2020: case 2021: case 2022:
				case 2023: case 2024: case 2025: case 2026: case 2027: case 2028: case 2029: case 2030: case 2031: case 2032:
				case 2033: case 2115: case 2116:
				case 2200: case 2201: case 2202: case 2203: case 2204: case 2205: case 2206: case 2207: case 2208: case 2209:
				case 2210: case 2211: case 2212: case 2213: case 2214: case 2215: case 2216: case 2217: case 2218: case 2219:
				case 2220: case 2221: case 2222: case 2223: case 2224: case 2225: case 2226: case 2227: case 2228: case 2229:
				case 2230: case 2231: case 2232: case 2233: case 2234: case 2235: case 2236: case 2237: case 2238: case 2239:
				case 2240: case 2241: case 2242: case 2243: case 2244: case 2245: case 2246: case 2247: case 2248:
				case 3006: case 3007: case 3008: case 3009:
				case 3011: case 3012: case 3013: case 3014: case 3015: case 3016: case 3017: case 3018: case 3019: case 3020:
				case 3022: case 3023: case 3024: case 3025: case 3026: case 3027: case 3028: case 3029: case 3030: case 3031:
				case 3032: case 3033: case 3034: case 3035: case 3036: case 3037: case 3038: case 3039: case 3040: case 3041:
				case 3043: case 3044: case 3047:
				case 3100: case 3101: case 3102: case 3103: case 3104: case 3105: case 3106: case 3107: case 3108: case 3109:
				case 3110: case 3111: case 3112:
				case 4013: case 4014: case 4015: case 4016: case 4017: case 4018: case 4019: case 4020: case 4021: case 4024:
				case 4026: case 4027: case 4028: case 4029: case 4030: case 4031: case 4032:
				case 4034: case 4035: case 4036: case 4037: case 4038: case 4039: case 4040: case 4041: case 4042: case 4043:
				case 4044: case 4045: case 4046: case 4047: case 4048: case 4049: case 4050: case 4051: case 4052: case 4053:
				case 4054: case 4055: case 4056: case 4057: case 4058: case 4059:
				case 4061: case 4062: case 4063: case 4064: case 4065: case 4066:
				case 4068: case 4069: case 4070: case 4071: case 4072: case 4073: case 4074: case 4075: case 4076: case 4077:
				case 4079: case 4080: case 4081: case 4082: case 4083: case 4084: case 4085:
				case 4087: case 4088: case 4089: case 4090:
				case 5015: case 5016: case 5050:
				case 5100: case 5101: case 5102: case 5103: case 5104: case 5105: case 5106: case 5107:
				case 5109: case 5115: case 5117: case 5118:
				case 5120: case 5121: case 5122: case 5123: case 5124:
				case 5126: case 5127: case 5128: case 5129: case 5130: case 5131: case 5132: case 5133: case 5134:
				case 5136: case 5138: case 5139: case 5140: case 5141: case 5142:
				case 5200: case 5201: case 5202:
				case 5206: case 5207: case 5208: case 5209: case 5210: case 5211: case 5212: case 5213: case 5214: case 5215:
				case 5216: case 5217: case 5218: case 5219:
				case 5347: case 5362: case 5387: case 5388: case 5390: case 5391: case 5401: case 5402:
				case 6017: case 6019: case 6020: case 6021: case 6022: case 6023:
				case 6025: case 6026: case 6027: case 6028: case 6029: case 6030: case 6031: case 6032: case 6033: case 6034:
				case 6035: case 6036:
				case 6039: case 6040: case 6041: case 6042: case 6043: case 6044: case 6047:
				case 7005: case 7007: case 7008: case 7009:
				case 7011: case 7012: case 7013: case 7014: case 7015: case 7016: case 7017: case 7018: case 7019:
					return R.ushortValue();

				// Two registers as a 32-bit unsigned value, with no Scale.
				case 2118: case 2119: case 2123: case 4022: case 4023: case 5018: case 5019: case 5024: case 7010:
				case 59998: case 59999: case 60000:
					return TwoRegToUnsignedInt(R.Value);

				// Builds a 32-bit unsigned value from bytes 0, 1, 4 and 5, so the second register
				// (bytes 2 and 3) is skipped.
				case 6046:
					u.UI = 0;
					u.B0 = R.Value[0];
					u.B1 = R.Value[1];
					u.B2 = R.Value[4];
					u.B3 = R.Value[5];
					return u.UI;

				// Float read times Scale.
				case 7003:
					return (double)R.Scale * R.floatValue();

				// Three words as one 48-bit number, first word most significant: words 1, 0, 5
				// give 4294967301.
				case 7006:
					return R.ushortValue() * 65536d * 65536d + R.ushortValue(2) * 65536d + R.ushortValue(4);

				// Packs a product into the upper part and the TMCS_750 selector into the low 16
				// bits; the selector stays 15 when that register is not in Regs.
				case 4025:
				{
					ushort simNum = 15;
					long ArpmT = 0;

					int index = GetModbusRegisterIndex(TMCS_750);
					if (index != -1)
					{
						// The selector is taken before the validity test, so an invalid selector
						// is still packed while the product stays 0.
						simNum = Regs[index].ushortValue();
						if (Regs[index].ValueValid() == true)
						{
							// The selector picks the multiplier: 0 to 2 use PHCT_750 / 500, 3 uses
							// GNDCT_750 / 500, 4 to 7 use VTRT_750 times VTSECV_750 / 1000, 8 and
							// 9 the raw word, 10 SGCT_750 with no divisor; any other selector
							// leaves 0.
							switch (Regs[index].ushortValue())
							{
								case 0:
								case 1:
								case 2:
								{
									// A missing or invalid CT register leaves the product at 0;
									// e.g. raw 1000 with a CT of 5000 gives 1000 * 5000 / 500 =
									// 10000.
									int ctIndex = GetModbusRegisterIndex(PHCT_750);
									if (ctIndex == -1)
										ArpmT = 0;
									else if (Regs[ctIndex].ValueValid())
										ArpmT = (long)((ulong)R.ushortValue() * (ulong)Regs[ctIndex].ushortValue()) / 500;
									break;
								}
								case 3:
								{
									int ctIndex = GetModbusRegisterIndex(GNDCT_750);
									if (ctIndex == -1)
										ArpmT = 0;
									else if (Regs[ctIndex].ValueValid())
										ArpmT = (long)((ulong)R.ushortValue() * (ulong)Regs[ctIndex].ushortValue()) / 500;
									break;
								}
								case 4:
								case 5:
								case 6:
								case 7:
								{
									// Both VT registers must exist and be valid, otherwise the
									// product stays 0.
									int vtRelationIndex = GetModbusRegisterIndex(VTRT_750);
									int vtSecVoltageIndex = GetModbusRegisterIndex(VTSECV_750);
									if (vtRelationIndex == -1) { ArpmT = 0; }
									else if (vtSecVoltageIndex == -1) { ArpmT = 0; }
									else if (Regs[vtRelationIndex].ValueValid() && Regs[vtSecVoltageIndex].ValueValid())
									{
										// Computed in ulong: three 16-bit factors can reach about
										// 2^48, past the int range.
										ArpmT = (long)((ulong)R.ushortValue() * (ulong)Regs[vtRelationIndex].ushortValue()
											* Regs[vtSecVoltageIndex].ushortValue()) / 1000;
									}
									break;
								}
								case 8:
								case 9:
									ArpmT = R.ushortValue();
									break;
								case 10:
								{
									int ctIndex = GetModbusRegisterIndex(SGCT_750);
									if (ctIndex == -1) { ArpmT = 0; }
									else if (Regs[ctIndex].ValueValid()) { ArpmT = (long)R.ushortValue() * Regs[ctIndex].ushortValue(); }
									break;
								}
							}
						}
					}
					// E.g. product 10000 with selector 0 gives 655360000; the low 16 bits return
					// the selector.
					return ArpmT * 65536d + simNum;
				}

				// Packs value * 65536 plus the selector read from a scale register, with 100 added
				// to the selector when the value is read as 32-bit.
				case 4078:
				{
					ushort simNum = 0;
					long value = 0;
					int matchIndex = GetMatchingRegsIndex(R);
					int scaleRegister = -1;
					if (matchIndex == -1) return 0;
					MBRegPktInfo info = (MBRegPktInfo)MBRegPktInfos[matchIndex];

					// Above DLCS_750, its value 1 to 8 picks CH1S_750 to CH8S_750 and any other
					// value returns 0; below it, the first AOnP_750 constant, tested from 8 down
					// to 1, that the register number exceeds is used.
					if (info.RegNum > DLCS_750)
					{
						int dlcsIndex = GetModbusRegisterIndex(DLCS_750);
						if (dlcsIndex == -1) return 0;
						// If the DLCS_750 register is invalid, scaleRegister stays -1 and the
						// result is 0.
						if (Regs[dlcsIndex].ValueValid())
						{
							switch (Regs[dlcsIndex].ushortValue())
							{
								case 1: scaleRegister = CH1S_750; break;
								case 2: scaleRegister = CH2S_750; break;
								case 3: scaleRegister = CH3S_750; break;
								case 4: scaleRegister = CH4S_750; break;
								case 5: scaleRegister = CH5S_750; break;
								case 6: scaleRegister = CH6S_750; break;
								case 7: scaleRegister = CH7S_750; break;
								case 8: scaleRegister = CH8S_750; break;
								default: return 0;
							}
						}
					}
					else if (info.RegNum > AO8P_750) scaleRegister = AO8P_750;
					else if (info.RegNum > AO7P_750) scaleRegister = AO7P_750;
					else if (info.RegNum > AO6P_750) scaleRegister = AO6P_750;
					else if (info.RegNum > AO5P_750) scaleRegister = AO5P_750;
					else if (info.RegNum > AO4P_750) scaleRegister = AO4P_750;
					else if (info.RegNum > AO3P_750) scaleRegister = AO3P_750;
					else if (info.RegNum > AO2P_750) scaleRegister = AO2P_750;
					else if (info.RegNum > AO1P_750) scaleRegister = AO1P_750;
					else return 0;

					if (scaleRegister != -1)
					{
						int scaleIndex = GetModbusRegisterIndex(scaleRegister);
						if (scaleIndex == -1) return 0;
						// The selector is read before the validity test, so an invalid scale
						// register still yields value 0 plus its selector.
						simNum = Regs[scaleIndex].ushortValue();
						if (Regs[scaleIndex].ValueValid())
						{
							ushort scaleType = Regs[scaleIndex].ushortValue();
							switch (scaleType)
							{
								// These scale types multiply by the ARPEM_750 register: a packet
								// Type of 0 reads a signed word, else a 32-bit int with the
								// selector raised by 100; an invalid ARPEM_750 leaves value 0, but
								// the selector is kept.
								case 16: case 17: case 18: case 23: case 24: case 25: case 28: case 29: case 30: case 31:
								case 33: case 34: case 35: case 37: case 38: case 39: case 41: case 42: case 43:
								{
									int arpmIndex = GetModbusRegisterIndex(ARPEM_750);
									if (arpmIndex == -1) return 0;
									int ArpIndex = GetMatchingRegsIndex(R);
									if (!Regs[arpmIndex].ValueValid()) break;
									if (ArpIndex == -1) return 0;
									if (((MBRegPktInfo)MBRegPktInfos[ArpIndex]).Type + 1 == 1)
									{
										value = R.shortValue() * Regs[arpmIndex].ushortValue();
									}
									else
									{
										simNum += 100;
										value = (long)R.intValue() * Regs[arpmIndex].ushortValue();
									}
									break;
								}
								default:
									// Other scale types from 1 to 80 give the raw unsigned word;
									// outside that range value stays 0.
									if (scaleType >= 1 && scaleType <= 80)
										value = R.ushortValue();
									break;
							}
						}
					}
					// E.g. value 250 with selector 120 gives 250 * 65536 + 120 = 16384120.
					return value * 65536d + simNum;
				}

				// Same ARPEM_750 multiplication as in type 4078, returned without packing; a
				// missing or invalid ARPEM_750 register or a missing packet entry gives 0.
				case 4086:
				{
					int index = GetModbusRegisterIndex(ARPEM_750);
					if (index == -1)
						return 0;

					int matchIndex = GetMatchingRegsIndex(R);
					if (Regs[index].ValueValid() == true)
					{
						if (matchIndex == -1)
							return 0;

						if (((MBRegPktInfo)MBRegPktInfos[matchIndex]).Type + 1 == 1)
							return R.shortValue() * Regs[index].ushortValue();
						else
							return (long)R.intValue() * Regs[index].ushortValue();
					}
					else
					{
						return 0;
					}
				}

				// Date from at least 8 bytes: year from the first word, then month byte 3, day 2,
				// hour 5, minute 4, second 7; byte 6 is not used.
				case 9010:
				{
					if (R.Info.Size < 8) return 0;
					DateTime dt;
					// An out-of-range part makes the DateTime constructor throw; the catch
					// substitutes DDI.ZeroDate() before conversion by DateTimeToUInt.
					try
					{
						dt = new DateTime(R.ushortValue(),
							R.Value[3], R.Value[2], R.Value[5], R.Value[4], R.Value[7]);
					}
					catch { dt = DDI.ZeroDate(); }
					return DDI.DateTimeToUInt(dt);
				}

				// Mantissa times 10 to the power of the second word: 123 and 2 give 12300; the
				// exponent cannot be negative, and above about 38 the float cast gives infinity.
				case 9011:
				{
					if (R.Info.Size < 4) return 0;
					int	nScale;
					int	nValue;
					nValue	= R.ushortValue(0);
					nScale	= R.ushortValue(2);
					return (float)(nValue * System.Math.Pow(10, (double)nScale));
				}

				// Packs the truncated quotient with the TCSI_745 selector in the low 16 bits:
				// selector 0 to 10 divides by 500, 11 by 1000, 12 and 13 use the raw word, others
				// leave 0.
				case 5370:
				{
					ushort TCSI = 0;	// Total Current Scale Info
					long TurnCT = 0;

					int CTtypeIndex = GetModbusRegisterIndex(TCSI_745);
					if (CTtypeIndex != -1)
					{
						// An invalid selector register leaves TCSI at 0, so the divide-by-500
						// branch still runs and packs selector 0.
						if (Regs[CTtypeIndex].ValueValid() == true)
							TCSI = Regs[CTtypeIndex].ushortValue();

						switch (TCSI)
						{
						case 0:
						case 1:
						case 2:
						case 3:
						case 4:
						case 5:
						case 6:
						case 7:
						case 8:
						case 9:
						case 10:
							TurnCT = (long)(R.ushortValue()/500.0);
							break;
						case 11:
							TurnCT = (long)(R.ushortValue()/1000.0);
							break;
						case 12:
						case 13:
							TurnCT = R.ushortValue();
							break;
						}
					}
					// E.g. raw 2500 with selector 5: 2500 / 500 = 5, result 5 * 65536 + 5 =
					// 327685.
					return ((double)TurnCT * (double)0x10000 + (double)TCSI);
				}

				// Same packing as type 5370 with PCSI_745, but selectors 12 and 13 have no branch
				// and leave 0.
				case 5371:
				{
					ushort PCSI = 0;	// Ground Current Scale Info
					long TurnCT = 0;

					int CTtypeIndex = GetModbusRegisterIndex(PCSI_745);
					if (CTtypeIndex != -1)
					{
						if (Regs[CTtypeIndex].ValueValid() == true)
							PCSI = Regs[CTtypeIndex].ushortValue();

						switch (PCSI)
						{
						case 0:
						case 1:
						case 2:
						case 3:
						case 4:
						case 5:
						case 6:
						case 7:
						case 8:
						case 9:
						case 10:
							TurnCT = (long)(R.ushortValue()/500.0);
							break;
						case 11:
							TurnCT = (long)(R.ushortValue()/1000.0);
							break;
						}
					}
					return ((double)TurnCT * (double)0x10000 + (double)PCSI);
				}

				// Unsigned word scaled by the decade of the CT register: up to 2 divides by 1000,
				// up to 20 by 100, up to 200 by 10, up to 2000 is unchanged, above that times 10;
				// a CT of 150 and raw 4321 give 432.1; a missing or invalid CT register gives 0.
				case 5378:
				{
					int CTtypeIndex = GetModbusRegisterIndex(W1PHCT_745);
					if (CTtypeIndex != -1 && Regs[CTtypeIndex].ValueValid())
					{
						if (Regs[CTtypeIndex].ushortValue() <= 2)
							return R.ushortValue() / 1000.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 20)
							return R.ushortValue() / 100.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 200)
							return R.ushortValue() / 10.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 2000)
							return R.ushortValue();

						else
							return 10.0 * R.ushortValue();
					}
					return 0;
				}
				// Same decade scaling as type 5378, using W2PHCT_745.
				case 5379:
				{
					int CTtypeIndex = GetModbusRegisterIndex(W2PHCT_745);
					if (CTtypeIndex != -1 && Regs[CTtypeIndex].ValueValid())
					{
						if (Regs[CTtypeIndex].ushortValue() <= 2)
							return R.ushortValue() / 1000.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 20)
							return R.ushortValue() / 100.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 200)
							return R.ushortValue() / 10.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 2000)
							return R.ushortValue();

						else
							return 10.0 * R.ushortValue();
					}
					return 0;
				}
				// Same decade scaling as type 5378, using W3PHCT_745.
				case 5380:
				{
					int CTtypeIndex = GetModbusRegisterIndex(W3PHCT_745);
					if (CTtypeIndex != -1 && Regs[CTtypeIndex].ValueValid())
					{
						if (Regs[CTtypeIndex].ushortValue() <= 2)
							return R.ushortValue() / 1000.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 20)
							return R.ushortValue() / 100.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 200)
							return R.ushortValue() / 10.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 2000)
							return R.ushortValue();

						else
							return 10.0 * R.ushortValue();
					}
					return 0;
				}
				// Same decade scaling as type 5378, using the ground CT registers W1GNDCT_745 to
				// W3GNDCT_745 for types 5381 to 5383.
				case 5381:
				{
					int CTtypeIndex = GetModbusRegisterIndex(W1GNDCT_745);
					if (CTtypeIndex != -1 && Regs[CTtypeIndex].ValueValid())
					{
						if (Regs[CTtypeIndex].ushortValue() <= 2)
							return R.ushortValue() / 1000.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 20)
							return R.ushortValue() / 100.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 200)
							return R.ushortValue() / 10.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 2000)
							return R.ushortValue();

						else
							return 10.0 * R.ushortValue();
					}
					return 0;
				}
				case 5382:
				{
					int CTtypeIndex = GetModbusRegisterIndex(W2GNDCT_745);
					if (CTtypeIndex != -1 && Regs[CTtypeIndex].ValueValid())
					{
						if (Regs[CTtypeIndex].ushortValue() <= 2)
							return R.ushortValue() / 1000.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 20)
							return R.ushortValue() / 100.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 200)
							return R.ushortValue() / 10.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 2000)
							return R.ushortValue();

						else
							return 10.0 * R.ushortValue();
					}
					return 0;
				}
				case 5383:
				{
					int CTtypeIndex = GetModbusRegisterIndex(W3GNDCT_745);
					if (CTtypeIndex != -1 && Regs[CTtypeIndex].ValueValid())
					{
						if (Regs[CTtypeIndex].ushortValue() <= 2)
							return R.ushortValue() / 1000.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 20)
							return R.ushortValue() / 100.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 200)
							return R.ushortValue() / 10.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 2000)
							return R.ushortValue();

						else
							return 10.0 * R.ushortValue();
					}
					return 0;
				}

				// Signed counterparts of types 5378 to 5383: types 5393 to 5398 apply the same
				// decade rule to shortValue() with the same CT registers in the same order.
				case 5393:
				{
					int CTtypeIndex = GetModbusRegisterIndex(W1PHCT_745);
					if (CTtypeIndex != -1 && Regs[CTtypeIndex].ValueValid())
					{
						if (Regs[CTtypeIndex].ushortValue() <= 2)
							return R.shortValue() / 1000.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 20)
							return R.shortValue() / 100.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 200)
							return R.shortValue() / 10.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 2000)
							return R.shortValue();

						else
							return 10.0 * R.shortValue();
					}
					return 0;
				}
				case 5394:
				{
					int CTtypeIndex = GetModbusRegisterIndex(W2PHCT_745);
					if (CTtypeIndex != -1 && Regs[CTtypeIndex].ValueValid())
					{
						if (Regs[CTtypeIndex].ushortValue() <= 2)
							return R.shortValue() / 1000.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 20)
							return R.shortValue() / 100.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 200)
							return R.shortValue() / 10.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 2000)
							return R.shortValue();

						else
							return 10.0 * R.shortValue();
					}
					return 0;
				}
				case 5395:
				{
					int CTtypeIndex = GetModbusRegisterIndex(W3PHCT_745);
					if (CTtypeIndex != -1 && Regs[CTtypeIndex].ValueValid())
					{
						if (Regs[CTtypeIndex].ushortValue() <= 2)
							return R.shortValue() / 1000.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 20)
							return R.shortValue() / 100.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 200)
							return R.shortValue() / 10.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 2000)
							return R.shortValue();

						else
							return 10.0 * R.shortValue();
					}
					return 0;
				}
				case 5396:
				{
					int CTtypeIndex = GetModbusRegisterIndex(W1GNDCT_745);
					if (CTtypeIndex != -1 && Regs[CTtypeIndex].ValueValid())
					{
						if (Regs[CTtypeIndex].ushortValue() <= 2)
							return R.shortValue() / 1000.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 20)
							return R.shortValue() / 100.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 200)
							return R.shortValue() / 10.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 2000)
							return R.shortValue();

						else
							return 10.0 * R.shortValue();
					}
					return 0;
				}
				case 5397:
				{
					int CTtypeIndex = GetModbusRegisterIndex(W2GNDCT_745);
					if (CTtypeIndex != -1 && Regs[CTtypeIndex].ValueValid())
					{
						if (Regs[CTtypeIndex].ushortValue() <= 2)
							return R.shortValue() / 1000.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 20)
							return R.shortValue() / 100.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 200)
							return R.shortValue() / 10.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 2000)
							return R.shortValue();

						else
							return 10.0 * R.shortValue();
					}
					return 0;
				}
				case 5398:
				{
					int CTtypeIndex = GetModbusRegisterIndex(W3GNDCT_745);
					if (CTtypeIndex != -1 && Regs[CTtypeIndex].ValueValid())
					{
						if (Regs[CTtypeIndex].ushortValue() <= 2)
							return R.shortValue() / 1000.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 20)
							return R.shortValue() / 100.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 200)
							return R.shortValue() / 10.0;

						else if (Regs[CTtypeIndex].ushortValue() <= 2000)
							return R.shortValue();

						else
							return 10.0 * R.shortValue();
					}
					return 0;
				}

				// 32-bit unsigned read starting at offset 4 instead of the default.
				case 4123:
					return R.uintValue(4);

				// Needs at least 4 bytes; the two registers go into the union in swapped order
				// (bytes 2 and 3 first), then the float gets Scale and Offset.
				case 59001:
					if (R.Info.Size < 4) return 0;
					u.F = 0f;
					u.B0 = R.Value[2];
					u.B1 = R.Value[3];
					u.B2 = R.Value[0];
					u.B3 = R.Value[1];
					return (float)(u.F * R.Scale + R.Offset);
				// Same swapped order as type 59001, read as signed int, scaled and offset, then
				// truncated to long.
				case 59002:
					if (R.Info.Size < 4) return 0;
					u.I = 0;
					u.B0 = R.Value[2];
					u.B1 = R.Value[3];
					u.B2 = R.Value[0];
					u.B3 = R.Value[1];
					return (long)(u.I * R.Scale + R.Offset);
				// Same swapped order read as unsigned, scaled and offset in float, then truncated
				// to ulong.
				case 59003:
					if (R.Info.Size < 4) return 0;
					u.UI = 0;
					u.B0 = R.Value[2];
					u.B1 = R.Value[3];
					u.B2 = R.Value[0];
					u.B3 = R.Value[1];
					return (ulong)((float)u.UI * R.Scale + R.Offset);

				// Bit field: counts the zero bits below the lowest set bit of Mask, at most 16,
				// then shifts the masked word down; Mask 0x00F0 with raw 0x1234 gives 3; Mask 0
				// gives 0.
				case 10000:
				{
					int shift = 0;
					int bit = 1;
					int remaining = 16;
					while ((R.Mask & bit) == 0 && remaining-- > 0)
					{
						shift++;
						bit <<= 1;
					}
					return (R.ushortValue() & R.Mask) >> shift;
				}
				// Sign and magnitude: bit 15 is the sign and the low 15 bits the magnitude, so
				// 0x8064 gives -100 times Scale.
				case 10001:
					if ((R.ushortValue() & 0x8000) != 0)
						return -(R.ushortValue() & 0x7FFF) * R.Scale;
					return (R.ushortValue() & 0x7FFF) * R.Scale;
				// Word-swapped signed value times a factor from the PPS_CM4000 register: -2 gives
				// 100, -1 gives 10, 1 gives 0.1, anything else 1; a missing register gives 0.
				case 10002:
				{
					u.I = 0;
					u.B0 = R.Value[2];
					u.B1 = R.Value[3];
					u.B2 = R.Value[0];
					u.B3 = R.Value[1];
					int scaleIndex = GetModbusRegisterIndex(PPS_CM4000);
					if (scaleIndex == -1) return 0;
					float factor;
					switch (Regs[scaleIndex].shortValue())
					{
						case -2: factor = 100f; break;
						case -1: factor = 10f; break;
						case 1: factor = 0.1f; break;
						default: factor = 1f; break;
					}
					return u.I * factor;
				}
				// Two words as base-10000 digits, first word high: 12 and 3456 give 123456; the
				// largest result still fits in int.
				case 10003:
					return R.ushortValue() * 10000 + R.ushortValue(2);
				// Four words as base-10000 digits in long arithmetic, offset 6 highest: words 1,
				// 2, 3, 4 at offsets 0 to 6 give 4000300020001.
				case 10004:
				case 10020:
					return ((R.ushortValue(6) * 10000L + R.ushortValue(4)) * 10000L + R.ushortValue(2)) * 10000L + R.ushortValue();
				// Word-swapped signed value times 10 to the power of the first byte of register
				// 40147 when that byte is 1 to 4, otherwise times 1; type 10006 uses its second
				// byte.
				case 10005:
				{
					u.I = 0;
					u.B0 = R.Value[2];
					u.B1 = R.Value[3];
					u.B2 = R.Value[0];
					u.B3 = R.Value[1];
					int scaleIndex = GetModbusRegisterIndex(40147);
					if (scaleIndex == -1) return 0;
					float factor;
					switch (Regs[scaleIndex].Value[0])
					{
						case 1: factor = 10f; break;
						case 2: factor = 100f; break;
						case 3: factor = 1000f; break;
						case 4: factor = 10000f; break;
						default: factor = 1f; break;
					}
					return u.I * factor;
				}
				case 10006:
				{
					u.I = 0;
					u.B0 = R.Value[2];
					u.B1 = R.Value[3];
					u.B2 = R.Value[0];
					u.B3 = R.Value[1];
					int scaleIndex = GetModbusRegisterIndex(40147);
					if (scaleIndex == -1) return 0;
					float factor;
					switch (Regs[scaleIndex].Value[1])
					{
						case 1: factor = 10f; break;
						case 2: factor = 100f; break;
						case 3: factor = 1000f; break;
						case 4: factor = 10000f; break;
						default: factor = 1f; break;
					}
					return u.I * factor;
				}
				// Unsigned word times a factor chosen by the signed value of a selector register;
				// types 10007 to 10016 differ only in that register and in the selector values
				// they map, and a missing register gives 0.
				case 10007:
				{
					int scaleIndex = GetModbusRegisterIndex(PPS_CM4000);
					if (scaleIndex == -1) return 0;
					float factor;
					switch (Regs[scaleIndex].shortValue())
					{
						case -2: factor = 100f; break;
						case -1: factor = 10f; break;
						case 1: factor = 0.1f; break;
						default: factor = 1f; break;
					}
					return R.ushortValue() * factor;
				}
				case 10008:
				{
					// Maps selectors -3 to 3 to factors 1000 down to 0.001, the widest map here;
					// type 10015 uses the same map.
					int scaleIndex = GetModbusRegisterIndex(PS_PM650);
					if (scaleIndex == -1) return 0;
					float factor;
					switch (Regs[scaleIndex].shortValue())
					{
						case -3: factor = 1000f; break;
						case -2: factor = 100f; break;
						case -1: factor = 10f; break;
						case 1: factor = 0.1f; break;
						case 2: factor = 0.01f; break;
						case 3: factor = 0.001f; break;
						default: factor = 1f; break;
					}
					return R.ushortValue() * factor;
				}
				case 10009:
				{
					int scaleIndex = GetModbusRegisterIndex(PNAS_CM4000);
					if (scaleIndex == -1) return 0;
					float factor;
					switch (Regs[scaleIndex].shortValue())
					{
						case -2: factor = 100f; break;
						case -1: factor = 10f; break;
						case 1: factor = 0.1f; break;
						default: factor = 1f; break;
					}
					return R.ushortValue() * factor;
				}
				case 10010:
				{
					int scaleIndex = GetModbusRegisterIndex(PGAS_CM4000);
					if (scaleIndex == -1) return 0;
					float factor;
					switch (Regs[scaleIndex].shortValue())
					{
						case -2: factor = 100f; break;
						case -1: factor = 10f; break;
						case 1: factor = 0.1f; break;
						default: factor = 1f; break;
					}
					return R.ushortValue() * factor;
				}
				case 10011:
				{
					int scaleIndex = GetModbusRegisterIndex(PVS_CM4000);
					if (scaleIndex == -1) return 0;
					float factor;
					switch (Regs[scaleIndex].shortValue())
					{
						case -1: factor = 10f; break;
						case 1: factor = 0.1f; break;
						case 2: factor = 0.01f; break;
						default: factor = 1f; break;
					}
					return R.ushortValue() * factor;
				}
				case 10012:
				{
					int scaleIndex = GetModbusRegisterIndex(VS_PM650);
					if (scaleIndex == -1) return 0;
					float factor;
					switch (Regs[scaleIndex].shortValue())
					{
						case -1: factor = 10f; break;
						case 1: factor = 0.1f; break;
						case 2: factor = 0.01f; break;
						default: factor = 1f; break;
					}
					return R.ushortValue() * factor;
				}
				case 10013:
				{
					int scaleIndex = GetModbusRegisterIndex(PAS_CM4000);
					if (scaleIndex == -1) return 0;
					float factor;
					switch (Regs[scaleIndex].shortValue())
					{
						case -2: factor = 100f; break;
						case -1: factor = 10f; break;
						case 1: factor = 0.1f; break;
						default: factor = 1f; break;
					}
					return R.ushortValue() * factor;
				}
				case 10014:
				{
					// Only negative selectors raise the value here; 1 or more gives factor 1.
					int scaleIndex = GetModbusRegisterIndex(AS_PM650);
					if (scaleIndex == -1) return 0;
					float factor;
					switch (Regs[scaleIndex].shortValue())
					{
						case -2: factor = 100f; break;
						case -1: factor = 10f; break;
						default: factor = 1f; break;
					}
					return R.ushortValue() * factor;
				}
				case 10015:
				{
					int scaleIndex = GetModbusRegisterIndex(PS_PM650);
					if (scaleIndex == -1) return 0;
					float factor;
					switch (Regs[scaleIndex].shortValue())
					{
						case -3: factor = 1000f; break;
						case -2: factor = 100f; break;
						case -1: factor = 10f; break;
						case 1: factor = 0.1f; break;
						case 2: factor = 0.01f; break;
						case 3: factor = 0.001f; break;
						default: factor = 1f; break;
					}
					return R.ushortValue() * factor;
				}
				case 10016:
				{
					int scaleIndex = GetModbusRegisterIndex(PT_CM4000);
					if (scaleIndex == -1) return 0;
					float factor;
					switch (Regs[scaleIndex].shortValue())
					{
						case -1: factor = 10f; break;
						case 1: factor = 0.1f; break;
						case 2: factor = 0.01f; break;
						default: factor = 1f; break;
					}
					return R.ushortValue() * factor;
				}
				// The PW_PM650 register's unsigned value is the multiplier itself.
				case 10017:
				{
					int scaleIndex = GetModbusRegisterIndex(PW_PM650);
					if (scaleIndex == -1) return 0;
					return R.ushortValue() * Regs[scaleIndex].ushortValue();
				}
				// Same as type 10003 with the words reversed: 3456 at offset 0 and 12 at offset 2
				// give 123456.
				case 10018:
					return R.ushortValue(2) * 10000 + R.ushortValue();
				// Three words in base 10000 with offset 4 highest: 1, 2, 3 at offsets 0, 2, 4 give
				// 300020001.
				case 10019:
					return (R.ushortValue(4) * 10000L + R.ushortValue(2)) * 10000L + R.ushortValue();
			}

			// Type codes with no case here fall back to the base class conversion.
			return base.dValue(R);
		}
        #endregion // Function dValue
    }
}
