/*
 * Formats and exchanges register data for a metering device over Modbus. Sprintf turns each
 * register's stored bytes into text by register type, reading every 16-bit word low byte first,
 * and Setd packs a number back into two bytes. Poll walks Regs and the static MBRegInfos table in
 * step, merges the Modbus addresses of registers with pending reads or writes into address blocks,
 * and sends them through S with LCB as the reply callback. Receive gets each reply through LCB,
 * recovers the requested range from the request packet, stores the words into the matching
 * registers and fires their callbacks. The constructor must set S, Regs and LCB before Poll runs.
 */
using System;
using System.Diagnostics;
using System.Text;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver.SEA.Utils;
using Siemens.Automation.PMC.Driver.SEA.DAL;


namespace Siemens.Automation.PMC.Driver.SEA
{
    [Serializable]
    public partial class DDINexus : DDI
    {
        /// <summary>
        /// Static table shared by every DDINexus and indexed in step with Regs. For register i,
        /// RegNum is its first Modbus address and Type is how many further words follow, so its
        /// span is RegNum..RegNum+Type. Poll reads registers whose ReadFn is 3 or 4, and it
        /// block-writes those whose WriteFn is 16.
        /// </summary>
        public static MBRegInfoList MBRegInfos;

        private void AEMSetup()
        {
        }

        // constructor

        public DDINexus(Port Por,
                     int A,
                     string N,
                     int DevID,
                     bool UseDB)
            : base(Por, A, N, DeviceTypes.NEXUS125X, DevID, UseDB)
        {
            TypeName = "Nexus 125x";
            S = new ModbusProtocol(Por);
            // NumRegs sets the size of Regs and bounds every table scan in Poll and Receive. Those
            // scans stop at NumRegs - 2, so MBRegInfos and RegInfos need at least that many
            // entries.
            NumRegs = 5561;
            Regs = new RegisterList(NumRegs);
            InitRegInfo();
            InitMBRegInfo();
            AEMSetup();
            // Receive is wrapped in a delegate once here, and that same delegate is passed to
            // every SendPacket call in Poll.
            LCB = new LLICallback(this.Receive);
        }

        /// <summary>
        /// Picks the display text by R.Info.Type. Receive stores each word low byte first, so
        /// Value[1] is the high byte of the first word and Value[0] its low byte. Multi-word
        /// numbers are built with the first word most significant. Types not listed go to
        /// base.Sprintf.
        /// </summary>
        public override void Sprintf(Register R,
                                     out string Buf)
        {
            try
            {
                int i;
                DateTime d;
                uint j;
                int k;
                short l;
                float m;
                int n;
                short l2;
                short l3;

                switch (R.Info.Type)
                {
                    // Each word gives two characters, high byte then low byte, which restores wire
                    // order. The loop ends at Size or at the first word whose high byte is 0, and
                    // a 0 low byte is skipped. Example: a word sent as 'A','B' is stored as
                    // Value[0]='B', Value[1]='A' and yields "AB".
                    case RegisterTypes.ASCII:
                        {
                            Buf = "";
                            for (i = 0; i < R.Info.Size && (uint)R.Value[i + 1] != 0; i += 2)
                            {
                                Buf = Buf + Convert.ToChar(R.Value[i + 1]).ToString();
                                if ((uint)R.Value[i] != 0) Buf = Buf + Convert.ToChar(R.Value[i]).ToString();
                            }
                            break;
                        }
                    // Prints four characters joined by dots, high byte before low byte within each
                    // word. A space in the first word's high byte drops that leading part.
                    // Example: Value[1]=' ', Value[0]='2', Value[3]='0', Value[2]='5' gives
                    // "2.0.5".
                    case RegisterTypes.REV:
                        {
                            if (R.Value[1] != 32)
                                Buf = ((char)R.Value[1]) + ".";
                            else
                                Buf = "";

                            Buf = Buf + ((char)R.Value[0]) + ".";
                            Buf = Buf + ((char)R.Value[3]) + ".";
                            Buf = Buf + ((char)R.Value[2]);
                            break;
                        }
                    case RegisterTypes.DATE:
                        {
                            // The bytes give century and year (year = Value[1] * 100 + Value[0]),
                            // then month, day, hour, minute, second and hundredths. The hundredths
                            // are multiplied by 10 into milliseconds. An out-of-range field makes
                            // the DateTime constructor throw ArgumentOutOfRangeException, and the
                            // catch at the end turns that into message text.
                            d = new DateTime(R.Value[1] * 100 + R.Value[0], R.Value[3], R.Value[2], R.Value[5], R.Value[4], R.Value[7], R.Value[6] * 10);
                            Buf = d.ToString("MMM dd yyyy ddd HH:mm:ss.ff");
                            break;
                        }
                    case RegisterTypes.DOW:
                        {
                            // Day codes 1 to 7 run Sunday through Saturday; any other code is
                            // reported with its raw number.
                            switch (R.Value[0])
                            {
                                case 1:
                                    Buf = "Sunday";
                                    break;
                                case 2:
                                    Buf = "Monday";
                                    break;
                                case 3:
                                    Buf = "Tuesday";
                                    break;
                                case 4:
                                    Buf = "Wednesday";
                                    break;
                                case 5:
                                    Buf = "Thursday";
                                    break;
                                case 6:
                                    Buf = "Friday";
                                    break;
                                case 7:
                                    Buf = "Saturday";
                                    break;
                                default:
                                    Buf = "Invalid: " + R.Value[0].ToString();
                                    break;
                            }
                            break;
                        }
                    case RegisterTypes.DFT:
                        {
                            // uintValue joins two words with the first word high, and the square
                            // root is divided by 256. Example: a raw value of 65536 has root 256,
                            // which gives 1.0 before Offset and Scale.
                            j = uintValue(R);
                            Buf = String.Format("{0}", (Math.Sqrt(j) / 256 + R.Offset) * R.Scale);
                            break;
                        }
                    case RegisterTypes.DIS:
                        {
                            // The high byte of the first word is shown as the change mask and the
                            // low byte as the state, each as two hex digits.
                            Buf = String.Format("Change: {0:X2}h  State: {1:X2}h", R.Value[1], R.Value[0]);
                            break;
                        }
                    case RegisterTypes.FREQ:
                        {
                            // The signed 32-bit value is fixed point with 16 fraction bits.
                            // Example: 3932160 / 65536 prints 60.000 with Offset 0 and Scale 1.
                            k = intValue(R);
                            Buf = String.Format("{0:F3}", (k / 65536.0 + R.Offset) * R.Scale);
                            break;
                        }
                    case RegisterTypes.PLM:
                        {
                            // The thousands part picks the quadrant (n = l / 1000 + 1) and the
                            // remainder is a three-decimal fraction. Quadrants 1 and 3 print the
                            // fraction as is; 2 and 4 print 1 minus it. Example: 1850 gives n = 2,
                            // m = 0.85 and "Q2, 0.150", while 850 gives "Q1, 0.850". C# division
                            // and remainder truncate toward zero, so a negative raw value keeps a
                            // negative fraction.
                            l = R.shortValue();
                            m = (l % 1000) / 1000.0f;
                            n = (l / 1000) + 1;
                            if (n == 1 || n == 3)
                            {
                                Buf = String.Format("Q{0}, {1:F3}", n, m);
                            }
                            else
                            {
                                Buf = String.Format("Q{0}, {1:F3}", n, (1.0 - m));
                            }
                            break;
                        }
                    case RegisterTypes.DPF:
                        {
                            l2 = R.shortValue();
                            // The value is in hundredths: raw 95 prints 0.95 with Offset 0 and
                            // Scale 1. TPF below works the same way with a percent sign added.
                            Buf = String.Format("{0:F2}", (float)((l2 / 100.0 + R.Offset) * R.Scale));
                            break;
                        }
                    case RegisterTypes.TPF:
                        {
                            l3 = R.shortValue();
                            Buf = String.Format("{0:F2}%", (float)((l3 / 100.0 + R.Offset) * R.Scale));
                            break;
                        }
                    case RegisterTypes.SYSTIME:
                    case RegisterTypes.TOU:
                        {
                            Buf = "";
                            // Each byte holds two BCD digits, high nibble first, and each digit
                            // becomes a character by adding '0'. Bytes are taken high byte before
                            // low byte of each word, so 0x12 in Value[1] puts "12" at the start of
                            // the text.
                            Buf = Buf + (char)(((R.Value[1] & 0xf0) >> 4) + '0'); // mon10
                            Buf = Buf + (char)((R.Value[1] & 0x0f) + '0');      // mon1
                            Buf = Buf + (char)(((R.Value[0] & 0xf0) >> 4) + '0'); // day10
                            Buf = Buf + (char)((R.Value[0] & 0x0f) + '0');      // day 1
                            Buf = Buf + (char)(((R.Value[3] & 0xf0) >> 4) + '0'); // hr10
                            Buf = Buf + (char)((R.Value[3] & 0x0f) + '0');      // hr1
                            Buf = Buf + (char)(((R.Value[2] & 0xf0) >> 4) + '0'); // min10
                            Buf = Buf + (char)((R.Value[2] & 0x0f) + '0');      // min1
                            Buf = Buf + (char)(((R.Value[5] & 0xf0) >> 4) + '0'); // sec10
                            Buf = Buf + (char)((R.Value[5] & 0x0f) + '0');      // sec1
                            Buf = Buf + (char)(((R.Value[4] & 0xf0) >> 4) + '0'); // dyr10
                            Buf = Buf + (char)((R.Value[4] & 0x0f) + '0');      // dyr1
                            Buf = Buf + (char)(((R.Value[7] & 0xf0) >> 4) + '0'); // yr10
                            Buf = Buf + (char)((R.Value[7] & 0x0f) + '0');      // yr1
                            Buf = Buf + (char)(((R.Value[6] & 0xf0) >> 4) + '0'); // dmo10
                            Buf = Buf + (char)((R.Value[6] & 0x0f) + '0');      // dmo1

                            // Leading '0' characters are stripped but one character is always
                            // kept, so an all-zero value prints "0".
                            while (Buf[0] == '0' && Buf.Length > 1)
                            {
                                Buf = Buf.Substring(1, Buf.Length - 1);
                            }
                            break;
                        }
                    case RegisterTypes.KWH:
                    case RegisterTypes.QH:
                        {
                            // ulongValue builds a 64-bit count from four words, first word most
                            // significant. The cast to float holds about seven significant digits
                            // before Offset and Scale are applied.
                            Buf = String.Format("{0}", ((float)ulongValue(R) + R.Offset) * R.Scale);
                            break;
                        }
                    case RegisterTypes.PHASE:
                        {
                            // Code 0 is ABC rotation and 1 is ACB; any other value prints raw.
                            switch (R.Value[0])
                            {
                                case 0: Buf = "ABC"; break;
                                case 1: Buf = "ACB"; break;
                                default: Buf = "Invalid: " + R.Value[0].ToString(); break;
                            }
                            break;
                        }
                    case RegisterTypes.INTCTL:
                        {
                            switch (R.Value[0])
                            {
                                case 0: Buf = "Not yet available"; break;
                                case 1: Buf = "Available"; break;
                                default: Buf = "Invalid: " + R.Value[0].ToString(); break;
                            }
                            break;
                        }
                    case RegisterTypes.PICKUP:
                        {
                            Buf = String.Format("{0:X4}h", R.ushortValueSwap());
                            break;
                        }
                    case RegisterTypes.SDIS:
                        {
                            // SDIS shows only the high byte of the first word, and ADIS below
                            // shows only its low byte.
                            Buf = String.Format("{0:X2}h", R.Value[1]);
                            break;
                        }
                    case RegisterTypes.ADIS:
                        {
                            Buf = String.Format("{0:X2}h", R.Value[0]);
                            break;
                        }
                    case RegisterTypes.INT32:
                        {
                            // The swapped 32-bit value plus Offset is cast to uint before scaling,
                            // so any fractional part of Offset is dropped at that point.
                            Buf = String.Format("{0}", (float)(uint)(R.uintValueSwap() + R.Offset) * R.Scale);
                            break;
                        }
                    case RegisterTypes.DPINT16:
                        {
                            Buf = String.Format("{0}", (float)((R.shortValue() + R.Offset) * R.Scale));
                            break;
                        }
                    case RegisterTypes.PSET:
                        {
                            // Two profile numbers, high byte first.
                            Buf = String.Format("Profile{0}, Profile{1}", R.Value[1], R.Value[0]);
                            break;
                        }
                    case RegisterTypes.PROPT:
                        {
                            // Only the value 1 reads as unused; every other low byte, 0 included,
                            // reads as programmed.
                            if (R.Value[0] == 1)
                            {
                                Buf = "Not used";
                            }
                            else
                            {
                                Buf = "Programmed";
                            }
                            break;
                        }
                    case RegisterTypes.EFFINT:
                        {
                            // Four nibbles, one per quarter hour, are each shown plus 1. The high
                            // and low nibbles of Value[0] cover the first two quarters, then those
                            // of Value[1]. Example: Value[0] = 0x12 gives Reg2 for 00-15 and Reg3
                            // for 15-30.
                            Buf = String.Format("00-15 Reg{0}, 15-30 Reg{1}, 30-45 Reg{2}, 45-59 Reg{3}", (1 + ((R.Value[0] & 0xF0) >> 4)), (1 + (R.Value[0] & 0x0F)), (1 + ((R.Value[1] & 0xF0) >> 4)), (1 + (R.Value[1] & 0x0F)));
                            break;
                        }
                    case RegisterTypes.DST_RULES:
                        {
                            Buf = String.Format("Month 1 day {0} ... Month 2 day {1}", R.Value[1], R.Value[0]);
                            break;
                        }
                    case RegisterTypes.DST:
                        {
                            // The low byte selects the DST mode and the high byte the demand
                            // method. The two texts are joined with a comma, and each unknown code
                            // is printed in its place.
                            switch ((int)R.Value[0])
                            {
                                case 0:
                                    Buf = "DST disabled";
									break;
                                case 1:
                                    Buf = "DST enabled with default settings";
									break;
                                case 2:
                                    Buf = "DST enabled with custom settings";
									break;
                                default:
                                    Buf = "Invalid DST value " + (int)R.Value[0];
									break;
                            }
                            switch ((int)R.Value[1])
                            {
                                case 0:
                                    Buf = Buf + ", Block Window Average";
									break;
                                case 1:
                                    Buf = Buf + ", Rolling Window Average";
									break;
                                case 2:
                                    Buf = Buf + ", Cumulative Demand";
									break;
                                default:
                                    Buf = Buf + ", Invalid Dmd value " + (int)R.Value[1];
									break;
                            }
                            break;
                        }
                    case RegisterTypes.DIAGT:
                        {
                            // The low byte, with Offset and Scale applied, is a sequence number.
                            // The high byte is the action result, coded the same way as
                            // AMFDIAGTYPE below.
                            Buf = String.Format("Seq: {0}", (R.Value[0] + R.Offset) * R.Scale);

                            switch ((int)R.Value[1])
                            {
                                case 0:
                                    Buf = Buf + ", Action Failed";
									break;
                                case 1:
                                    Buf = Buf + ", Action Passed";
									break;
                                case 2:
                                    Buf = Buf + ", Action Not Yet Finished";
									break;
                                default:
                                    Buf = Buf + ", Invalid Action value " + (int)R.Value[1];
                                    break;
                            }
                            break;
                        }
                    case RegisterTypes.KHZ:
                        {
                            // Only the high byte of the first word is used.
                            Buf = String.Format("{0}", (R.Value[1] + R.Offset) * R.Scale);
                            break;
                        }
                    case RegisterTypes.INT16:
                        {
                            Buf = String.Format("{0}", (R.shortValueSwap() + R.Offset) * R.Scale);
                            break;
                        }
                    case RegisterTypes.UINT16:
                        {
                            Buf = String.Format("{0}", (R.ushortValueSwap() + R.Offset) * R.Scale);
                            break;
                        }
                    case RegisterTypes.PROF:
                        {
                            // The range check and the printed value both use the swapped value.
                            if (R.shortValueSwap() >= 0 && R.shortValueSwap() <= 19)
                            {
                                // Example: raw 0 prints "1" and raw 19 prints "20"; raw 20 prints
                                // "Undefined value 21".
                                Buf = (R.shortValueSwap() + 1).ToString();
                            }
                            else
                            {
                                Buf = "Undefined value " + (R.shortValueSwap() + 1);
                            }
                            break;
                        }
                    case RegisterTypes.AMFDIAGTYPE:
                        {
                            switch (R.Value[1])
                            {
                                case 0:
                                    Buf = "Action Failed";
									break;
                                case 1:
                                    Buf = "Action Passed";
									break;
                                case 2:
                                    Buf = "Action Not Yet Finished";
									break;
                                default:
                                    Buf = "Invalid Action value " + (int)R.Value[1];
									break;
                            }
                            break;
                        }
                    case RegisterTypes.TOD:
                        {
                            // Signed hundredths with a C suffix: raw 2512 prints 25.12C with
                            // Offset 0 and Scale 1.
                            Buf = String.Format("{0:F2}C", (float)((R.shortValueSwap() / 100.0 + R.Offset) * R.Scale));
                            break;
                        }
                    case RegisterTypes.DIAGTIME:
                        {
                            Buf = String.Format("{0:X4}h", (R.ushortValueSwap()));
                            break;
                        }
                    case RegisterTypes.MODTEST:
                        {
                            // High byte then low byte, each shown as a count of seconds.
                            Buf = String.Format("{0}s, {1}s", R.Value[1], R.Value[0]);
                            break;
                        }
                    case RegisterTypes.COMSTL:
                        {
                            // COMSTL, COM1FAIL to COM4FAIL, FATFAIL, FLASHFAIL and RAMFAIL all use
                            // this form: the high byte, then the low byte as the state, each as
                            // two hex digits.
                            Buf = String.Format("{0:X2}h  State: {1:X2}h", R.Value[1], R.Value[0]);
                            break;
                        }
                    case RegisterTypes.COM1FAIL:
                        {
                            Buf = String.Format("{0:X2}h  State: {1:X2}h", R.Value[1], R.Value[0]);
                            break;
                        }
                    case RegisterTypes.COM2FAIL:
                        {
                            Buf = String.Format("{0:X2}h  State: {1:X2}h", R.Value[1], R.Value[0]);
                            break;
                        }
                    case RegisterTypes.COM3FAIL:
                        {
                            Buf = String.Format("{0:X2}h  State: {1:X2}h", R.Value[1], R.Value[0]);
                            break;
                        }
                    case RegisterTypes.COM4FAIL:
                        {
                            Buf = String.Format("{0:X2}h  State: {1:X2}h", R.Value[1], R.Value[0]);
                            break;
                        }
                    case RegisterTypes.FATFAIL:
                        {
                            Buf = String.Format("{0:X2}h  State: {1:X2}h", R.Value[1], R.Value[0]);
                            break;
                        }
                    case RegisterTypes.FLASHFAIL:
                        {
                            Buf = String.Format("{0:X2}h  State: {1:X2}h", R.Value[1], R.Value[0]);
                            break;
                        }
                    case RegisterTypes.ADCFAIL:
                        {
                            // Only bit 7 of the high byte matters; when it is set the text is
                            // FAILURE.
                            if ((R.Value[1] & 0x80) == 0x80)
                            {
                                Buf = "FAILURE";
                            }
                            else
                            {
                                Buf = "Ok";
                            }
                            break;
                        }
                    case RegisterTypes.OTHERSTL:
                        {
                            // Bits 7, 6, 5 and 4 of the high byte flag modules 1 to 4 as valid.
                            // Example: a high byte of 0xA0 marks Mod 1 and Mod 3 valid and Mod 2
                            // and Mod 4 invalid.
                            if ((R.Value[1] & 0x80) == 0x80)
                            {
                                Buf = "Mod 1 Valid";
                            }
                            else
                            {
                                Buf = "Mod 1 Invalid";
                            }
                            if ((R.Value[1] & 0x40) == 0x40)
                            {
                                Buf = Buf + ", Mod 2 Valid";
                            }
                            else
                            {
                                Buf = Buf + ", Mod 2 Invalid";
                            }
                            if ((R.Value[1] & 0x20) == 0x20)
                            {
                                Buf = Buf + ", Mod 3 Valid";
                            }
                            else
                            {
                                Buf = Buf + ", Mod 3 Invalid";
                            }
                            if ((R.Value[1] & 0x10) == 0x10)
                            {
                                Buf = Buf + ", Mod 4 Valid";
                            }
                            else
                            {
                                Buf = Buf + ", Mod 4 Invalid";
                            }
                            break;
                        }
                    case RegisterTypes.RAMFAIL:
                        {
                            Buf = String.Format("{0:X2}h  State: {1:X2}h", R.Value[1], R.Value[0]);
                            break;
                        }
                    case RegisterTypes.INT16OFFSCL:
                        {
                            Buf = String.Format("{0}", (R.ushortValue() + R.Offset) * R.Scale);
                            break;
                        }
                    case RegisterTypes.INPUT:
                        {
                            Buf = String.Format("{0}", (R.ushortValue() + R.Offset) * R.Scale);
                            break;
                        }
                    case RegisterTypes.INPUTFAIL:
                        {
                            Buf = String.Format("{0}", (R.Offset * R.Scale));
                            // A zero word means no failure; otherwise both bytes are printed in
                            // hex, high byte first.
                            if (R.ushortValue() == 0)
                            {
                                Buf = "Meter functioning normally";
                            }
                            else
                            {
                                Buf = String.Format("Failure code: {0:X2}h {1:X2}h", R.Value[1], R.Value[0]);
                            }

                            break;
                        }
                    case RegisterTypes.INTP:
                        {
                            // INTP, INTM and INTN rescale the offset, scaled word by 5, 150 and
                            // 1500 over 2048. Example: raw 2048 with Offset 0 and Scale 1 prints
                            // 5, 150 and 1500.
                            Buf = String.Format("{0}", 5 * ((R.ushortValue() + R.Offset) * R.Scale) / 2048.0);
                            break;
                        }
                    case RegisterTypes.INTM:
                        {
                            Buf = String.Format("{0}", 150 * ((R.ushortValue() + R.Offset) * R.Scale) / 2048.0);
                            break;
                        }
                    case RegisterTypes.INTN:
                        {
                            Buf = String.Format("{0}", 1500 * ((R.ushortValue() + R.Offset) * R.Scale) / 2048.0);
                            break;
                        }
                    case RegisterTypes.INT32OFFSCL:
                        {
                            Buf = String.Format("{0}", (R.intValue() + R.Offset) * R.Scale);
                            break;
                        }
                    case RegisterTypes.INPUTC:
                        {
                            // The result is a base of 45 plus the scaled word over 4096: raw 4096
                            // with Offset 0 and Scale 1 gives 46.
                            Buf = String.Format("{0}", (45.0 + (R.ushortValue() + R.Offset) * R.Scale / 4096.0f));
                            break;
                        }
                    case RegisterTypes.INT64:
                        {
                            Buf = String.Format("{0}", (R.longValue() + R.Offset) * R.Scale);
                            break;
                        }
                    case RegisterTypes.CPPSTATUS:
                        {
                            // Codes run in reverse port order, from 0 for port 4 down to 3 for
                            // port 1. Code 4 is the diagnostic port and 0xFF means no port is
                            // locked.
                            switch (R.Value[0])
                            {
                                case 0:
                                    Buf = "Port 4"; break;
                                case 1:
                                    Buf = "Port 3"; break;
                                case 2:
                                    Buf = "Port 2"; break;
                                case 3:
                                    Buf = "Port 1"; break;
                                case 4:
                                    Buf = "Diagnostic"; break;
                                case 0xff:
                                    Buf = "Not locked to any port"; break;
                                default:
                                    Buf = "Invalid value " + (int)R.Value[0]; break;
                            }
                            break;
                        }
                    default:
                        {
                            base.Sprintf(R, out Buf);
                            break;
                        }
                }

			}
			catch (Exception e)
			{
				// Any exception becomes message text, so Buf is always assigned and callers get a
				// string instead of an exception.
				Buf = "Exception in Sprintf, " + e.Message;
			}
        }

		/// <summary>
		/// Every register type goes to base.SprintfdValue. An exception from it is returned in Buf
		/// as text instead of being thrown.
		/// </summary>
		public override void SprintfdValue(Register R,
                                           double V,
                                           out string Buf)
		{
			try
			{
				StringBuilder sb = new StringBuilder();

				switch (R.Info.Type)
                {

					default:
						{
							base.SprintfdValue(R, V, out Buf);
							break;
						}
				}
			}
			catch (Exception e)
			{
				Buf = "Exception in SprintfdValue, " + e.Message;
			}

		}

		/// <summary>
		/// All register types use base.dValue.
		/// </summary>
		public override double dValue(Register R)
		{
			switch (R.Info.Type)
			{
                default:
                    return base.dValue(R);
			}
		}

		/// <summary>
		/// Every type is packed the same way. V is truncated to a 16-bit unsigned value and written
		/// high byte first into the first two bytes of an eight-byte buffer, with the rest left
		/// zero. Example: V = 300.7 becomes 300, so ba[0] = 1 and ba[1] = 44.
		/// </summary>
		public override void Setd(Register R,
                                  double V)
        {
            byte[] ba = new byte[8];

            switch (R.Info.Type)
            {
                default:
					{
						ba[0] = (byte)((ushort)V / 256);
						ba[1] = (byte)((ushort)V % 256);
						R.Set(ba);
						break;
					}
            }
        }

        /// <summary>
        /// Joins two words, with the first word (Value[0..1]) as the high half and the second
        /// (Value[2..3]) as the low half, each stored low byte first. Example: Value = {1, 0, 2, 0}
        /// gives 65536 + 2 = 65538. In the default unchecked context, a top byte of 0x80 or more
        /// wraps the product, which yields the negative two's-complement value.
        /// </summary>
        private int intValue(Register R)
        {
            return (int)R.Value[2] + 256 * (int)R.Value[3] + 65536 * (int)R.Value[0] + 16777216 * (int)R.Value[1];
        }

        /// <summary>
        /// Uses the same word order as intValue, but unsigned.
        /// </summary>
        private uint uintValue(Register R)
        {
            return (uint)R.Value[2] + 256 * (uint)R.Value[3] + 65536 * (uint)R.Value[0] + 16777216 * (uint)R.Value[1];
        }

        /// <summary>
        /// Four words, first most significant: Value[0..1] holds bits 48-63, Value[2..3] bits
        /// 32-47, Value[4..5] bits 16-31 and Value[6..7] bits 0-15. Example: with only Value[2] = 1
        /// set, the result is 4294967296.
        /// </summary>
        private ulong ulongValue(Register R)
        {
            return (uint)R.Value[6] + 256 * (uint)R.Value[7] + 65536 * (uint)R.Value[4] + 16777216 * (uint)R.Value[5] + ((ulong)0x100000000) * ((uint)R.Value[2] + 256 * (uint)R.Value[3] + 65536 * (uint)R.Value[0] + 16777216 * (uint)R.Value[1]);
        }

        /// <summary>
        /// Builds a blank request with MsgT 3 (read holding registers) and Len 4 for the start
        /// address and count. The 260-byte buffer holds the 5-byte write header plus the data of
        /// the largest block Poll builds. Poll takes a fresh packet after each send because the
        /// sent object is also passed to SendPacket, and Receive reads the start and count back
        /// from the packet it gets as P2.
        /// </summary>
        private ModbusPacket GetNewPkt(String Name, bool Resp, byte Address)
        {
            ModbusPacket N = new ModbusPacket();
            N.Data = new byte[260];
            N.Name = Name;
            N.Response = Resp;
            N.Addr = Address;
            N.MsgT = 3;
            N.Len = 4;
            N.DeviceType = DeviceTypes.NEXUS;
            return N;
        }

        /// <summary>
        /// Gives this device's register a new name, scale and offset. A new RegisterInfo is built
        /// from the static RegInfos entry and assigned only to this device's register, so the name
        /// goes onto that new object rather than the shared entry. When UseAEM_DB is set, the same
        /// values are also stored through the Registers data adapter with the given permissions.
        /// </summary>
        public override void SetCustomNaming(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms objClientSecPerms, int RegID, String Name, double Scale, double Offset)
        {
            RegisterInfo R = new RegisterInfo(DDINexus.RegInfos[RegID]);
            R.Name = Name;
            Regs[RegID].Info = R;
            Regs[RegID].Scale = (float)Scale;
            Regs[RegID].Offset = (float)Offset;

            if (UseAEM_DB)
            {
                Siemens.Automation.PMC.Driver.SEA.DAL.Registers regAdaptor = new Siemens.Automation.PMC.Driver.SEA.DAL.Registers();
                regAdaptor.SetCustomRegister(objClientSecPerms, DevID, RegID, Name, (float)Scale, (float)Offset);
            }
        }

        /// <summary>
        /// Runs one request cycle and sends every packet without waiting for replies. Reads come
        /// first, then block writes for pending sets whose WriteFn is 16, then one packet for each
        /// other pending set. SetRequest is cleared as each write is queued, but GetRequest is left
        /// for Receive to clear, so an unanswered read is asked for again on the next Poll.
        /// </summary>
        public override void Poll()
        {
            LogWriteEntry(LogLevel.DEBUG, "Poll ()", EventLogEntryType.Information);
            try
            {
                ModbusPacket Pkt = GetNewPkt(this.Name, true, (byte)this.Address);

                int i, j;
                // Holds one flag per Modbus address. Regs3x covers function 3 across the full
                // 16-bit range, while Regs4x covers function 4 only up to 9999; the checks below
                // drop addresses past these limits.
                bool[] Regs3x = new bool[65536];
                bool[] Regs4x = new bool[10000];

                for (i = 0; i < NumRegs - 2; i++)
                {
                    // A ContinGet above zero keeps a register in every cycle, since Receive clears
                    // only GetRequest. The whole span is marked: RegNum 100 with Type 1 marks 100
                    // and 101.
                    if (Regs[i].GetRequest || Regs[i].ContinGet > 0)
                    {
                        if (MBRegInfos[i].ReadFn == 3)
                        {
                            for (j = 0; j <= MBRegInfos[i].Type; j++)
                            {
                                if (MBRegInfos[i].RegNum + j <= 65535)
                                    Regs3x[MBRegInfos[i].RegNum + j] = true;
                            }
                        }
                        else if (MBRegInfos[i].ReadFn == 4)
                        {
                            for (j = 0; j <= MBRegInfos[i].Type; j++)
                            {
                                if (MBRegInfos[i].RegNum + j <= 9999)
                                    Regs4x[MBRegInfos[i].RegNum + j] = true;
                            }
                        }
                    }
                }

                // Start and End bound the block being built; -1 means no address has been marked
                // yet.
                int Start = -1;
                int End = -1;

                for (i = 0; i <= 65535; i++)
                {
                    if (Regs3x[i])
                    {
                        if (Start == -1)
                        {
                            Start = i;
                        }
                        else if ((End != -1 && i - End > 4) || End - Start >= 60)
                        {
                            // A block closes when the next marked address lies more than 4 past
                            // End, so gaps of up to 3 unused addresses are read with it. It also
                            // closes once it already spans 61 or more words. Because that check
                            // runs before End moves, a block can reach 64 words: an End - Start of
                            // 59 followed by a jump of 4. The address sent is Start - 1, and
                            // Receive adds the 1 back, so Start 101 goes out as bytes 0, 100.
                            Pkt.Data[0] = (byte)((Start - 1) / 256);
                            Pkt.Data[1] = (byte)((Start - 1) % 256);
                            Pkt.Data[2] = (byte)((End - Start + 1) / 256);
                            Pkt.Data[3] = (byte)((End - Start + 1) % 256);
                            S.SendPacket(Pkt, LCB, this, Pkt, this.TypeName);
                            Pkt = GetNewPkt(this.Name, true, (byte)this.Address);
                            Start = i;
                        }
                        End = i;
                    }
                }
                // Flushes the block still open when the scan ends.
                if (Start != -1)
                {
                    if (End == -1) End = Start;
                    Pkt.Data[0] = (byte)((Start - 1) / 256);
                    Pkt.Data[1] = (byte)((Start - 1) % 256);
                    Pkt.Data[2] = (byte)((End - Start + 1) / 256);
                    Pkt.Data[3] = (byte)((End - Start + 1) % 256);
                    S.SendPacket(Pkt, LCB, this, Pkt, this.TypeName);
                    Pkt = GetNewPkt(this.Name, true, (byte)this.Address);
                }

                Start = -1;
                End = -1;
                for (i = 0; i <= 9999; i++)
                {
                    if (Regs4x[i])
                    {
                        if (Start == -1)
                        {
                            Start = i;
                        }
                        else if ((End != -1 && i - End > 4) || End - Start >= 50)
                        {
                            // Function 4 blocks close at 51 or more words instead of 61, so the
                            // largest holds 54. MsgT is set to 4 only on the packet being sent,
                            // because fresh packets start as 3.
                            Pkt.Data[0] = (byte)((Start - 1) / 256);
                            Pkt.Data[1] = (byte)((Start - 1) % 256);
                            Pkt.Data[2] = (byte)((End - Start + 1) / 256);
                            Pkt.Data[3] = (byte)((End - Start + 1) % 256);
                            Pkt.MsgT = 4;
                            S.SendPacket(Pkt, LCB, this, Pkt, this.TypeName);
                            Pkt = GetNewPkt(this.Name, true, (byte)this.Address);
                            Start = i;
                        }
                        End = i;
                    }
                }
                if (Start != -1)
                {
                    if (End == -1) End = Start;
                    Pkt.Data[0] = (byte)((Start - 1) / 256);
                    Pkt.Data[1] = (byte)((Start - 1) % 256);
                    Pkt.Data[2] = (byte)((End - Start + 1) / 256);
                    Pkt.Data[3] = (byte)((End - Start + 1) % 256);
                    Pkt.MsgT = 4;
                    S.SendPacket(Pkt, LCB, this, Pkt, this.TypeName);
                    Pkt = GetNewPkt(this.Name, true, (byte)this.Address);
                }

                // For block writes, each register with SetRequest and WriteFn 16 has its flag
                // cleared here and its span marked. Found skips the 65536-address scan when no
                // such write is pending.
                bool[] Regs10x = new bool[65536];
                bool Found = false;
                for (i = 0; i < NumRegs - 2; i++)
                {
                    if (Regs[i].SetRequest && MBRegInfos[i].WriteFn == 16)
                    {
                        Regs[i].SetRequest = false;
                        for (j = 0; j <= MBRegInfos[i].Type; j++)
                        {
                            if (MBRegInfos[i].RegNum + j < 65536)
                            {
                                Regs10x[MBRegInfos[i].RegNum + j] = true;
                                Found = true;
                            }
                        }
                    }
                }
                // The current fresh packet becomes a function 16 request; later packets in this
                // section set MsgT to 16 themselves.
                Pkt.MsgT = 16;

                Start = -1;
                End = -1;
                if (Found)
                {
                    for (i = 0; i < 65536; i++)
                    {
                        if (Regs10x[i])
                        {
                            if (Start == -1)
                            {
                                Start = i;
                            }
                            else if ((End != -1 && i - End > 1) || End - Start >= 60)
                            {
                                // Write blocks close at any gap (i - End > 1), so a block covers
                                // only consecutive addresses; they also close at 61 words. The
                                // header is the start address minus 1, the word count and the byte
                                // count (2 per word). Len counts those 5 bytes plus the data, so 3
                                // words give Data[4] = 6 and Len = 11.
                                Pkt.Data[0] = (byte)((Start - 1) / 256);
                                Pkt.Data[1] = (byte)((Start - 1) % 256);
                                Pkt.Data[2] = (byte)((End - Start + 1) / 256);
                                Pkt.Data[3] = (byte)((End - Start + 1) % 256);
                                Pkt.Data[4] = (byte)((End - Start + 1) * 2);
                                Pkt.Len = (byte)(5 + Pkt.Data[4]);
                                // n is where the next data word goes, right after the 5-byte
                                // header.
                                int n = 5;
                                for (j = Start; j <= End; j++)
                                {
                                    // Each address is matched to the first register whose span
                                    // RegNum..RegNum+Type covers it, and that register's two
                                    // OutValue bytes for that word are copied. Setting k to
                                    // NumRegs ends the search.
                                    for (int k = 0; k < NumRegs - 2; k++)
                                    {
                                        if (MBRegInfos[k].WriteFn == 16 && j >= MBRegInfos[k].RegNum && j - MBRegInfos[k].RegNum <= MBRegInfos[k].Type)
                                        {
                                            int w = (j - MBRegInfos[k].RegNum) * 2;
                                            Pkt.Data[n] = Regs[k].OutValue[w];
                                            Pkt.Data[n + 1] = Regs[k].OutValue[w + 1];
                                            k = NumRegs;
                                            n = n + 2;
                                        }
                                    }
                                }
                                S.SendPacket(Pkt, LCB, this, Pkt, this.TypeName);
                                Pkt = GetNewPkt(this.Name, true, (byte)this.Address);
                                // The replacement packet is set up as a function 16 request with
                                // an empty byte count, ready for the next block.
                                Pkt.MsgT = 16;
                                Pkt.Data[4] = 0;
                                Pkt.Len = 5;
                                Start = i;
                            }
                            End = i;
                        }
                    }
                }
                // Flushes the last write block with the same header and data copy as above. Here j
                // and k swap roles: k walks the addresses and j walks the registers.
                if (Start != -1)
                {
                    if (End == -1) End = Start;
                    Pkt.Data[0] = (byte)((Start - 1) / 256);
                    Pkt.Data[1] = (byte)((Start - 1) % 256);
                    Pkt.Data[2] = (byte)((End - Start + 1) / 256);
                    Pkt.Data[3] = (byte)((End - Start + 1) % 256);
                    Pkt.Data[4] = (byte)((End - Start + 1) * 2);
                    Pkt.Len = (byte)(5 + Pkt.Data[4]);
                    // Every marked address came from a WriteFn 16 span, so each one finds a
                    // matching register. n therefore ends at 5 + Data[4], which agrees with Len.
                    int n = 5;
                    for (int k = Start; k <= End; k++)
                    {
                        for (j = 0; j < NumRegs - 2; j++)
                        {
                            if (MBRegInfos[j].WriteFn == 16 && k >= MBRegInfos[j].RegNum && k - MBRegInfos[j].RegNum <= MBRegInfos[j].Type)
                            {
                                int w = (k - MBRegInfos[j].RegNum) * 2;
                                Pkt.Data[n] = Regs[j].OutValue[w];
                                Pkt.Data[n + 1] = Regs[j].OutValue[w + 1];
                                j = NumRegs;
                                n = n + 2;
                            }
                        }
                    }
                    S.SendPacket(Pkt, LCB, this, Pkt, this.TypeName);
                    Pkt = GetNewPkt(this.Name, true, (byte)this.Address);
                }

                // Every SetRequest still pending here has a write function other than 16. Each one
                // goes out as its own packet, with the register number first and then the two
                // value bytes.
                for (i = 0; i < NumRegs - 2; i++)
                {
                    // The function code comes from WriteFn. Unlike the block paths, RegNum is sent
                    // without subtracting 1, and OutValue[1] goes before OutValue[0].
                    if (Regs[i].SetRequest)
                    {
                        Regs[i].SetRequest = false;
                        Pkt.MsgT = MBRegInfos[i].WriteFn;
                        Pkt.Data[0] = (byte)(MBRegInfos[i].RegNum / 256);
                        Pkt.Data[1] = (byte)(MBRegInfos[i].RegNum % 256);
                        Pkt.Data[2] = Regs[i].OutValue[1];
                        Pkt.Data[3] = Regs[i].OutValue[0];
                        Pkt.Len = 4;
                        S.SendPacket(Pkt, LCB, this, Pkt, this.TypeName);
                        LogWriteEntry(LogLevel.DEBUG, "Setting command register: " + Regs[i].Info.Name, EventLogEntryType.Information);
                        Pkt = GetNewPkt(this.Name, true, (byte)this.Address);
                    }
                }
            }
            catch (Exception exc)
            {
                // An exception ends the rest of the cycle. Packets already sent stay sent, and
                // SetRequest flags already cleared stay cleared.
                LogWriteEntry(LogLevel.DEBUG, "Error in DDINexus.Poll " + exc.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Handles each reply routed through LCB, after base.Receive has run; when Failed is then
        /// set, nothing is parsed. For read replies, the address range comes from the request
        /// packet, and each two-byte word of the reply is stored into every register whose span
        /// covers its address.
        /// </summary>
        public override void Receive(RawPacket Pkt,
            uint Err,
            Object P1,
            Object P2,
            byte[] Frm)
        {
            LogWriteEntry(LogLevel.DEBUG, "DDINexus: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, EventLogEntryType.Information);
            try
            {
                base.Receive(Pkt, Err, P1, P2, Frm);

                if (Failed) return;

                // P2 is cast to ModbusPacket, the request Poll sent. Its first four data bytes are
                // the start address and the count.
                ModbusPacket Mp = (ModbusPacket)P2;
                // Bit 7 set in the reply's function code marks a Modbus exception reply. The log
                // shows Len, or DevT when Len is 0. No register is touched, so GetRequest stays
                // set and Poll asks again.
                if ((Pkt.MsgT & 0x80) != 0)
                {
                    LogWriteEntry(LogLevel.DEBUG, "DDINexus: Receive found Modbus exception code " + (Pkt.Len != 0 ? Pkt.Len : Pkt.DevT), EventLogEntryType.Error);
                    return;
                }

                long First = 0, Last = 0;
                switch (Pkt.MsgT)
                {
                    case 3:
                        // Adds back the 1 that Poll subtracted: request bytes 0, 100, 0, 2 give
                        // First 101 and Last 102.
                        First = 1 + Mp.Data[0] * 256 + Mp.Data[1];
                        Last = First + Mp.Data[2] * 256 + Mp.Data[3] - 1;
                        break;
                    case 4:
                        First = 1 + Mp.Data[0] * 256 + Mp.Data[1];
                        Last = First + Mp.Data[2] * 256 + Mp.Data[3] - 1;
                        break;
                    default:
                        break;
                }

                switch (Pkt.MsgT)
                {
                    case 3:                 // read analog output register
                    case 4:                 // read analog input register
                        // pp is the offset of the current word in the reply data, two bytes per
                        // address, high byte first. It advances for every address in the range,
                        // including gap addresses that no register claims.
                        int pp = 0, i, j, k;

                        for (i = (int)First; i <= (int)Last; i++)
                        {
                            if (pp <= Pkt.Len)
                            {
                                for (j = 0; j < NumRegs - 2; j++)
                                {
                                    if (i >= MBRegInfos[j].RegNum)
                                    {
                                        // k is the word's index within register j's span. Example:
                                        // RegNum 100, Type 1 and address 101 give k = 1.
                                        if ((k = i - MBRegInfos[j].RegNum) <= MBRegInfos[j].Type)
                                        {
                                            LogWriteEntry(LogLevel.DEBUG, "DDINexus.Receive reading register " + i + " into " + Regs[j].Info.Name, EventLogEntryType.Information);
                                            if (MBRegInfos[j].Type != 0)
                                            {
                                                // For multi-word registers, the word is stored low
                                                // byte first at Value[k*2] only when Size has room
                                                // for it; otherwise an error is logged and the word
                                                // is skipped.
                                                if (DDINexus.RegInfos[j].Size >= (k + 1) * 2)
                                                {
                                                    Regs[j].Value[k * 2] = Pkt.Data[pp + 1];
                                                    Regs[j].Value[k * 2 + 1] = Pkt.Data[pp];
                                                }
                                                else
                                                {
                                                    LogWriteEntry(LogLevel.ALWAYS, "DDINexus.Receive: Register size too small.  Register: " + Regs[j].Info.Name, EventLogEntryType.Error);
                                                }

                                                // Callbacks fire once, when the span's last word (k
                                                // equal to Type) is handled. GetRequest is cleared
                                                // at that same point.
                                                if (MBRegInfos[j].Type == k)
                                                {
                                                    Regs[j].ValueSet = true;
                                                    Regs[j].GetRequest = false;
                                                    Regs[j].DoCallBacks();
                                                }
                                            }
                                            else
                                            {
                                                // For single-word registers, a 2-byte register takes
                                                // the word as is. A 4-byte register also gets its
                                                // upper two bytes filled from the sign bit, so wire
                                                // bytes 0xFF, 0xFE (-2) become Value {0xFE, 0xFF,
                                                // 0xFF, 0xFF}. Other sizes get no copy but still
                                                // reach the callbacks below.
                                                if (DDINexus.RegInfos[j].Size == 2 && MBRegInfos[j].Type == 0)
                                                {
                                                    Regs[j].Value[k * 2] = Pkt.Data[pp + 1];
                                                    Regs[j].Value[k * 2 + 1] = Pkt.Data[pp];
                                                    LogWriteEntry(LogLevel.VERBOSE, "DDINexus.Receive: Copied " + (Regs[j].Value[k * 2] + (Regs[j].Value[k * 2 + 1] * 256)) + " into register " + Regs[j].Info.Name, EventLogEntryType.Information);
                                                }
                                                else if (DDINexus.RegInfos[j].Size == 4 && MBRegInfos[j].Type == 0)
                                                {
                                                    Regs[j].Value[k * 2] = Pkt.Data[pp + 1];
                                                    Regs[j].Value[k * 2 + 1] = Pkt.Data[pp];
                                                    if ((Regs[j].Value[k * 2 + 1] & 0x80) != 0)
                                                    {
                                                        Regs[j].Value[k * 2 + 2] = 0xff; 
                                                        Regs[j].Value[k * 2 + 3] = 0xff;
                                                    }
                                                    else
                                                    {
                                                        Regs[j].Value[k * 2 + 2] = 0;
                                                        Regs[j].Value[k * 2 + 3] = 0;
                                                    }
                                                }
                                                Regs[j].ValueSet = true;
                                                Regs[j].GetRequest = false;
                                                Regs[j].DoCallBacks();
                                                LogWriteEntry(LogLevel.DEBUG, "DDINexus.Receive did callbacks for Modbus Reg #" + i + " value " + Regs[j].Value[0] + (Regs[j].Value[1]* 256) + " copied into " + Regs[j].Info.Name, EventLogEntryType.Information);
                                            }
                                        }
                                    }
                                }
                                pp += 2;
                            }
                        }
                        break;            
                    // Write acknowledgements (5, 6 and 16) and exception-status replies carry
                    // nothing that is stored.
                    case 5:                 // write single coil register
                        break;

                    case 6:                 // write single register           
                        break;

                    case 7:                 // read exception status   
                        break;

                    case 8:                 // loopback test                    
                        // A loopback reply counts as a success only when Len and the first three
                        // data bytes are all zero.
                        if (Pkt.Len == 0 && Pkt.Data[0] == 0 && Pkt.Data[1] == 0 && Pkt.Data[2] == 0)
                            LogWriteEntry(LogLevel.ALWAYS, "DDINexus.Receive: Modbus loopback test succeeded!", EventLogEntryType.Information);
                        break;

                    case 16:                // write multiple holding registers                
                        break;
                }
            }
            catch (Exception e)
            {
                // Any exception while parsing is only logged. Registers already filled from this
                // reply keep their new values.
                LogWriteEntry(LogLevel.DEBUG, "Error in DDINexus.Receive: " + e.Message, EventLogEntryType.Error);
            }

        }
    }
}
