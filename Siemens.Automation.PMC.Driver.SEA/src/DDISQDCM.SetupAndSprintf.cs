/*
 * Builds a driver object for a "CM-2X5X" meter on a SYMAX protocol port, and turns raw register
 * bytes into display text. The constructor allocates 1410 registers, runs the register-info,
 * packet-info and AEM setup steps in order, wires the receive callback, and sets GetRequest on the
 * registers it wants read. Sprintf chooses a format from each register's Info.Type. Several scaled
 * formats take their multiplier or decimal places from the second byte of registers 375–380, which
 * the constructor also flags. Types with no case here go to the base DDI.Sprintf.
 */
using System;
using System.Text;
using System.Data;
using Siemens.Automation.PMC.Comm;


namespace Siemens.Automation.PMC.Driver.SEA
{
    [Serializable]
    public partial class DDISQDCM : DDI
    {
        /// <summary>
        /// Set to 123 by the constructor; nothing else in this part of the class reads or writes
        /// it.
        /// </summary>
        private byte LastID;
        #region Constructors

        /// <summary>
        /// Forwards the port, address, name, device ID and database flag to DDI with
        /// DeviceTypes.SQDCM fixed, then builds the protocol, register table and callback for this
        /// device.
        /// </summary>
        public DDISQDCM(Port Por, int A, String N, int DevID, 
            Boolean UseDB)
            : base(Por, A, N, DeviceTypes.SQDCM, DevID, UseDB)
        {
            TypeName = "CM-2X5X";

            // The protocol object is built on the same port object that was passed to the base
            // constructor.
            S = new SYMAXProtocol(Por);
            // Every register index used in this class (up to 382) must stay below this count,
            // because RegisterList is sized from it.
            NumRegs = 1410;
            Regs = new RegisterList(NumRegs);

            // These three steps must run after Regs is allocated, because AEMSetup indexes
            // straight into it.
            InitRegInfo();
            InitRegPktInfo();
            AEMSetup();

            // Wraps this instance's Receive method in an LLICallback and stores it in LCB.
            LCB = new LLICallback(Receive);

            // Registers 375–380 hold the scale codes that Sprintf reads for the *IP and *WP
            // formats. Until a code register is ValueValid(), those formats print "no scale".
            Regs[375].GetRequest = true;
            Regs[376].GetRequest = true;
            Regs[377].GetRequest = true;
            Regs[378].GetRequest = true;
            Regs[379].GetRequest = true;
            Regs[380].GetRequest = true;
            Regs[382].GetRequest = true;
            LastID = 123;

            // Eight route slots, all starting at zero.
            Routes = new int[8];
        }
        #endregion
        #region Functions

        //*****************************************************************************
        //
        //  Sprintf
        //
        //  Public function to get the string version of a device register.
        //
        public override void Sprintf(Register R, out String Buf)
        {
            // Used only by the multi-word cases (U32S3DP, U64S3DP, I64S3DP), which build the value
            // in steps before formatting it.
            double val;

            // Every branch assigns Buf, which an out parameter requires. New types must either
            // assign it here or fall through to base.Sprintf.
            switch (R.Info.Type)
            {
                // Unsigned word formula: Scale * (Offset + raw), cut to uint. With raw 301, Scale
                // 0.5 and Offset 0, the result is 150.5, which prints as "150".
                case Register.U16SS:
                    // The byte pair 0x80, 0x00 is treated as a no-data marker and shown as dashes.
                    // Every scaled 16-bit format below makes the same check.
                    if (R.Value[0] == 0x80 && R.Value[1] == 0x00)
                        Buf = "------";
                    else
                        Buf = String.Format("{0}",
                            (uint)((double)(R.Scale * (R.Offset +
                            (double)R.ushortValueSwap()))));
                    break;

                case Register.I16SS:
                    if (R.Value[0] == 0x80 && R.Value[1] == 0x00)
                        Buf = "------";
                    else
                        Buf = String.Format("{0}",
                            (int)((double)(R.Scale * (R.Offset +
                            (double)R.shortValueSwap()))));
                    break;

                // The second byte of register 375 picks the scaling. 0x01 multiplies by 10, 0xFF
                // divides by 10 and shows one decimal, 0xFE divides by 100 and shows two, and any
                // other code uses the raw value. For example, raw 1234 gives "12340", "123.4",
                // "12.34" or "1234".
                case Register.U16SS0DPCIP:
                    if (R.Value[0] == 0x80 && R.Value[1] == 0x00)
                        Buf = "------";
                    else if (Regs[375].ValueValid())
                    {
                        switch (Regs[375].Value[1])
                        {
                            case 0x01: /* 0 DP and C input */
                                // The multiply is applied to the raw value before Offset is added,
                                // so Offset stays in the raw units of the result.
                                Buf = String.Format("{0}",
                                    (uint)((double)(R.Scale * (R.Offset +
                                    (double)(R.ushortValueSwap() * 10)))));
                                break;

                            case 0xFF:  /* 0.1 DP */
                                Buf = String.Format("{0:F1}",
                                    (float)((double)(R.Scale * (R.Offset +
                                    (double)(R.ushortValueSwap() / 10.0)))));
                                break;

                            case 0xFE:  /* 0.01 DP */
                                Buf = String.Format("{0:F2}",
                                    (float)((double)(R.Scale * (R.Offset +
                                    (double)(R.ushortValueSwap() / 100.0)))));
                                break;

                            case 0x00:  /* normal scaling */
                            default:
                                Buf = String.Format("{0}",
                                    (uint)((double)(R.Scale * (R.Offset +
                                    (double)(R.ushortValueSwap())))));
                                break;
                        }
                    }
                    else
                        Buf = "no scale";
                    break;

                // Same scheme as the case above, but the code comes from register 376.
                case Register.U16SS0DPCVIP:
                    if (R.Value[0] == 0x80 && R.Value[1] == 0x00)
                        Buf = "------";
                    else if (Regs[376].ValueValid())
                    {
                        switch (Regs[376].Value[1])
                        {
                            case 0x01: /* 0 DP and CV input */
                                Buf = String.Format("{0}",
                                    (uint)((double)(R.Scale * (R.Offset +
                                    (double)(R.ushortValueSwap() * 10)))));
                                break;

                            case 0xFF:  /* 0.1 DP */
                                Buf = String.Format("{0:F1}",
                                    (float)((double)(R.Scale * (R.Offset +
                                    (double)(R.ushortValueSwap() / 10.0)))));
                                break;

                            case 0xFE:  /* 0.01 DP */
                                Buf = String.Format("{0:F2}",
                                    (float)((double)(R.Scale * (R.Offset +
                                    (double)(R.ushortValueSwap() / 100.0)))));
                                break;

                            case 0x00:  /* normal scaling */
                            default:
                                Buf = String.Format("{0}",
                                    (uint)((double)(R.Scale * (R.Offset +
                                    (double)(R.ushortValueSwap())))));
                                break;
                        }
                    }
                    else
                        Buf = "no scale";
                    break;

                // Same scheme again, with the code taken from register 377.
                case Register.U16SS0DPIP:
                    if (R.Value[0] == 0x80 && R.Value[1] == 0x00)
                        Buf = "------";
                    else if (Regs[377].ValueValid())
                    {
                        switch (Regs[377].Value[1])
                        {
                            case 0x01: /* 0 DP and Ia,Ib,Ic,I4,I5,I6,In */
                                Buf = String.Format("{0}",
                                    (uint)((double)(R.Scale * (R.Offset +
                                    (double)(R.ushortValueSwap() * 10)))));
                                break;

                            case 0xFF:  /* 0.1 DP */
                                Buf = String.Format("{0:F1}",
                                    (float)((double)(R.Scale * (R.Offset +
                                    (double)(R.ushortValueSwap() / 10.0)))));
                                break;

                            case 0xFE:  /* 0.01 DP */
                                Buf = String.Format("{0:F2}",
                                    (float)((double)(R.Scale * (R.Offset +
                                    (double)(R.ushortValueSwap() / 100.0)))));
                                break;

                            case 0x00:  /* normal scaling */
                            default:
                                Buf = String.Format("{0}",
                                    (uint)((double)(R.Scale * (R.Offset +
                                    (double)(R.ushortValueSwap())))));
                                break;
                        }
                    }
                    else
                        Buf = "no scale";
                    break;

                // Register 378 supplies the code. 0x02 multiplies by 100 and 0x01 by 10. There is
                // no 0xFE case here, so a 0.01 code falls to the default and prints the raw value
                // unscaled.
                case Register.U16SS0DPVIP:
                    if (R.Value[0] == 0x80 && R.Value[1] == 0x00)
                        Buf = "------";
                    else if (Regs[378].ValueValid())
                    {
                        switch (Regs[378].Value[1])
                        {
                            case 0x02: /* 0 DP and V1,V2,V3 input */
                                Buf = String.Format("{0}",
                                    (uint)((double)(R.Scale * (R.Offset +
                                    (double)(R.ushortValueSwap() * 100)))));
                                break;

                            case 0x01: /* 0 DP and V4 input */
                                Buf = String.Format("{0}",
                                    (uint)((double)(R.Scale * (R.Offset +
                                    (double)(R.ushortValueSwap() * 10)))));
                                break;

                            case 0xFF:  /* 0.1 DP */
                                Buf = String.Format("{0:F1}",
                                    (float)((double)(R.Scale * (R.Offset +
                                    (double)(R.ushortValueSwap() / 10.0)))));
                                break;

                            case 0x00:  /* normal scaling */
                            default:
                                Buf = String.Format("{0}",
                                    (uint)((double)(R.Scale * (R.Offset +
                                    (double)(R.ushortValueSwap())))));
                                break;
                        }
                    }
                    else
                        Buf = "no scale";
                    break;

                // Signed variant driven by register 379. It covers ×1000, ×100 and ×10, and
                // divides by 10, 100 or 1000 with matching decimals. Raw −250 with code 0xFE gives
                // "-2.50"; with 0x01 it gives "-2500". Results cast to int truncate toward zero.
                case Register.I16SS0DPIP:
                    if (R.Value[0] == 0x80 && R.Value[1] == 0x00)
                        Buf = "------";
                    else if (Regs[379].ValueValid())
                    {
                        switch (Regs[379].Value[1])
                        {
                            case 0x03: /* 0 DP and Ampere */
                                Buf = String.Format("{0}",
                                    (int)((double)(R.Scale * (R.Offset +
                                    (double)(R.shortValueSwap() * 1000)))));
                                break;

                            case 0x02: /* 0 DP and Volt */
                                Buf = String.Format("{0}",
                                    (int)((double)(R.Scale * (R.Offset +
                                    (double)(R.shortValueSwap() * 100)))));
                                break;

                            case 0x01: /* 0 DP */
                                Buf = String.Format("{0}",
                                    (int)((double)(R.Scale * (R.Offset +
                                    (double)(R.shortValueSwap() * 10)))));
                                break;

                            case 0xFF:  /* 0.1 DP */
                                Buf = String.Format("{0:F1}",
                                    (float)((double)(R.Scale * (R.Offset +
                                    (double)(R.shortValueSwap() / 10.0)))));
                                break;

                            case 0xFE:  /* 0.01 DP */
                                Buf = String.Format("{0:F2}",
                                    (float)((double)(R.Scale * (R.Offset +
                                    (double)(R.shortValueSwap() / 100.0)))));
                                break;

                            case 0xFD:  /* 0.000 DP */
                                Buf = String.Format("{0:F3}",
                                    (float)((double)(R.Scale * (R.Offset +
                                    (double)(R.shortValueSwap() / 1000.0)))));
                                break;

                            case 0x00:  /* normal scaling */
                            default:
                                Buf = String.Format("{0}",
                                    (int)((double)(R.Scale * (R.Offset +
                                    (double)(R.shortValueSwap())))));
                                break;
                        }
                    }
                    else
                        Buf = "no scale";
                    break;

                // Register 380 selects two decimals (0xFE). Every other code, including 0xFF,
                // gives one decimal. The raw word is read through shortValueSwap, so it is treated
                // as signed.
                case Register.U16SS0DPWP:
                    if (R.Value[0] == 0x80 && R.Value[1] == 0x00)
                        Buf = "------";
                    else if (Regs[380].ValueValid())
                    {
                        switch (Regs[380].Value[1])
                        {
                            case 0xFE:  /* 0.01 DP */
                                Buf = String.Format("{0:F2}",
                                    (float)((double)(R.Scale * (R.Offset +
                                    (double)(R.shortValueSwap() / 100.0)))));
                                break;

                            case 0xFF:  /* 0.1 DP */
                            default:
                                Buf = String.Format("{0:F1}",
                                    (float)((double)(R.Scale * (R.Offset +
                                    (double)(R.shortValueSwap() / 10.0)))));
                                break;
                        }
                    }
                    else
                        Buf = "no scale";
                    break;

                // Fixed one-decimal signed format: raw −125 prints "-12.5".
                case Register.I16S1DP:
                    if (R.Value[0] == 0x80 && R.Value[1] == 0x00)
                        Buf = "------";
                    else
                        Buf = String.Format("{0:F1}",
                            (float)((double)(R.Scale * (R.Offset +
                            (double)(R.shortValueSwap() / 10.0)))));
                    break;

                // Fixed two-decimal signed format: raw 1234 prints "12.34".
                case Register.I16S2DP:
                    if (R.Value[0] == 0x80 && R.Value[1] == 0x00)
                        Buf = "------";
                    else
                        Buf = String.Format("{0:F2}",
                            (float)((double)(R.Scale * (R.Offset +
                            (double)(R.shortValueSwap() / 100.0)))));
                    break;

                // Only the second byte is shown, behind a literal "00". A second byte of 0x3A
                // prints "003A", whatever the first byte holds.
                case Register.Hex16:
                    Buf = String.Format("00{0:X2}", R.Value[1]);
                    break;

                // Unsigned fixed-decimal formats divide by 10, 100, 1000 or 10000. For example,
                // raw 12345 prints "1234.5", "123.45", "12.345" or "1.2345" in these four cases.
                case Register.U16S1DP:
                    if (R.Value[0] == 0x80 && R.Value[1] == 0x00)
                        Buf = "------";
                    else
                        Buf = String.Format("{0:F1}",
                            (float)((double)(R.Scale * (R.Offset +
                            (double)(R.ushortValueSwap() / 10.0)))));
                    break;

                case Register.U16S2DP:
                    if (R.Value[0] == 0x80 && R.Value[1] == 0x00)
                        Buf = "------";
                    else
                        Buf = String.Format("{0:F2}",
                            (float)((double)(R.Scale * (R.Offset +
                            (double)(R.ushortValueSwap() / 100.0)))));
                    break;

                case Register.U16S3DP:
                    if (R.Value[0] == 0x80 && R.Value[1] == 0x00)
                        Buf = "------";
                    else
                        Buf = String.Format("{0:F3}",
                            (float)((double)(R.Scale * (R.Offset +
                            (double)(R.ushortValueSwap() / 1000.0)))));
                    break;

                // The value passes through float before F4 formatting, so large raw values can
                // lose low digits.
                case Register.U16S4DP:
                    if (R.Value[0] == 0x80 && R.Value[1] == 0x00)
                        Buf = "------";
                    else
                        Buf = String.Format("{0:F4}",
                            (float)((double)(R.Scale * (R.Offset +
                            (double)(R.ushortValueSwap() / 10000.0)))));
                    break;

                // Two unsigned words combine as word0 + word2 × 65536. Words 5 and 2 give 131077
                // before Scale and Offset, and the result is cut to ulong. No no-data check is
                // made here.
                case Register.U16P1:
                    Buf = String.Format("{0}",
                        (ulong)((double)(R.Scale * (R.Offset + (double)R.ushortValueSwap() +
                        R.ushortValueSwap(2) * 65536.0))));
                    break;

                // Three words at byte offsets 4, 2 and 0 are joined as base-10000 digit groups,
                // not binary. Words 0, 12 and 3456 give 123456, which prints "123.456" after the
                // division by 1000.
                case Register.U32S3DP:
                    val = ((double)R.ushortValueSwap(4) * 10000 +
                        R.ushortValueSwap(2)) * 10000 + R.ushortValueSwap(0);
                    val = R.Scale * (R.Offset + val);

                    Buf = String.Format("{0:F3}", val / 1000.0);
                    break;


                // Four base-10000 groups from offsets 6, 4, 2 and 0. The total is built in double,
                // so very large totals round to double precision.
                case Register.U64S3DP:
                    val = (((double)R.ushortValueSwap(6) * 10000 +
                        R.ushortValueSwap(4)) * 10000 + R.ushortValueSwap(2)) * 10000 +
                        R.ushortValueSwap(0);
                    val = R.Scale * (R.Offset + val);

                    Buf = String.Format("{0:F3}", val / 1000.0);
                    break;
                  
                // The sign comes from the top bit of byte 6. The magnitude is the absolute value
                // of the signed word at offset 6 plus three unsigned base-10000 groups, and the
                // result is negated when the bit is set.
                case Register.I64S3DP:
                    if ((R.Value[6] & 0x80) != 0)
                    {
                        val = ((Math.Abs((double)R.shortValueSwap(6)) *
                            10000 + R.ushortValueSwap(4)) * 10000 +
                            R.ushortValueSwap(2)) * 10000 + R.ushortValueSwap();
                        // The absolute value taken above keeps the magnitude positive, so this
                        // single negation gives the final sign. A set sign bit with all-zero
                        // groups yields −0.
                        val *= -1.0;
                    }
                    else
                    {
                        val = ((Math.Abs((double)R.shortValueSwap(6)) *
                            10000 + R.ushortValueSwap(4)) * 10000 +
                            R.ushortValueSwap(2)) * 10000 + R.ushortValueSwap();
                    }
                    val = R.Scale * (R.Offset + val);

                    // General format, not F3, so the decimals vary. A total of 12300 prints
                    // "12.3", not "12.300".
                    Buf = String.Format("{0}", val / 1000.0);
                    break;

                // The first word is read as hours×100 + minutes: 1345 prints "13:45". Two zero
                // bytes mean no time and print "n/a".
                case Register.U32T:
                    if (R.Value[0] == 0x00 && R.Value[1] == 0x00)
                        Buf = "n/a";
                    else
                        Buf = String.Format("{0:D2}:{1:D2}",
                            R.ushortValueSwap() / 100, R.ushortValueSwap() % 100);
                    break;

                case Register.A16d2:
                    // Fixed byte counts of 4, 6 and 16 are decoded as ASCII with no trimming.
                    // Value must hold at least that many bytes, or Encoding.GetString throws
                    // ArgumentOutOfRangeException.
                    Buf = System.Text.Encoding.ASCII.GetString(R.Value, 0, 4);
                    break;

                case Register.A24d6:
                    Buf = System.Text.Encoding.ASCII.GetString(R.Value, 0, 6);
                    break;

                case Register.A16d16:
                    Buf = System.Text.Encoding.ASCII.GetString(R.Value, 0, 16);
                    break;

                case Register.Day:
                    // Only the second byte is used. 0 through 6 map from Sunday to Saturday, and
                    // any out-of-range value also prints "Sunday".
                    switch(R.Value[0x01])
                    {
                        case 0x00:
                        default:
                            Buf = "Sunday";
                            break;

                        case 0x01:
                            Buf = "Monday";
                            break;

                        case 0x02:
                            Buf = "Tuesday";
                            break;

                        case 0x03:
                            Buf = "Wednesday";
                            break;

                        case 0x04:
                            Buf = "Thursday";
                            break;

                        case 0x05:
                            Buf = "Friday";
                            break;

                        case 0x06:
                            Buf = "Saturday";
                            break;
                    }
                    break;

                case Register.GainCode:
                    // Second byte as two hex digits: 0x0C prints "0C".
                    Buf = string.Format("{0:X2}", R.Value[0x01]);
                    break;

                case Register.RepDefCodes:
                    // Both bytes in hex, first byte first: 0x01, 0xA0 prints "01A0".
                    Buf = string.Format("{0:X2}{1:X2}",
                                         R.Value[0x00], R.Value[0x01]);
                    break;

                // Fields come from single bytes at odd offsets 9, 7, 5, 3 and 1, and the year
                // field is bytes 10–11 read high byte first. For example, bytes 0x01, 0x02 give
                // 258. The field from byte 5 has no zero padding.
                case Register.TimeStamp:
                    Buf = String.Format("{0:D2}/{1:D2}/{2:D4} {3}:{4:D2}:{5:D2}",
                        R.Value[9], R.Value[7], R.Value[0xA] * 256 + R.Value[0xB],
                        R.Value[5], R.Value[3], R.Value[1]);
                    break;

                case Register.MfgDate:
                    // Six consecutive bytes in order, with 1900 added to byte 2, so a stored 100
                    // prints as 2000.
                    Buf = String.Format("{0:D2}/{1:D2}/{2:D4} {3}:{4:D2}:{5:D2}",
                        R.Value[0x00], R.Value[0x01], R.Value[0x02] + 1900, R.Value[0x03],
                        R.Value[0x04], R.Value[0x05]);
                    break;

                // Each flag bit picks one of two labels, joined by ", ". Bits 0–6 of the second
                // byte are read first, then bits 0–3 of the first byte. With 0x03 in the second
                // byte and 0 in the first, the output starts "signed, harm, CM1, ThDmd". Other
                // bits are ignored.
                case Register.Meter_Config:
                    Buf = "";
                    if ((R.Value[1] & 0x01) != 0)
                        Buf += "signed";
                    else
                        Buf += "abs";

                    if ((R.Value[1] & 0x02) != 0)
                        Buf += ", harm";
                    else
                        Buf += ", fund";

                    if ((R.Value[1] & 0x04) != 0)
                        Buf += ", alt";
                    else
                        Buf += ", CM1";

                    if ((R.Value[1] & 0x08) != 0)
                        Buf += ", B/RIDmd";
                    else
                        Buf += ", ThDmd";

                    if ((R.Value[1] & 0x10) != 0)
                        Buf += ", Cmd IF";
                    else
                        Buf += ", In 1";

                    if ((R.Value[1] & 0x20) != 0)
                        Buf += ", cmd I/F";
                    else
                        Buf += ", stat";

                    if ((R.Value[1] & 0x40) != 0)
                        Buf += ", CEA on";
                    else
                        Buf += ", CEA off";

                    if ((R.Value[0] & 0x01) != 0)
                        Buf += ", resp dis";
                    else
                        Buf += ", resp en";

                    if ((R.Value[0] & 0x02) != 0)
                        Buf += ", fcomm dis";
                    else
                        Buf += ", fcomm en";

                    if ((R.Value[0] & 0x04) != 0)
                        Buf += ", fpset dis";
                    else
                        Buf += ", fpset en";

                    if ((R.Value[0] & 0x08) != 0)
                        Buf += ", file dis";
                    else
                        Buf += ", file en";
                    break;

                case Register.Scale_Code:
                    // The second byte is read as a signed power of ten from −3 to 5. 0xFE is −2
                    // and prints "0.01". Any value outside that range prints "1".
                    switch ((SByte)R.Value[0x01])
                    {
                        case -3:
                            Buf = "0.001";
                            break;

                        case -2:
                            Buf = "0.01";
                            break;

                        case -1:
                            Buf = "0.1";
                            break;

                        case 0:
                            Buf = "1";
                            break;

                        case 1:
                            Buf = "10";
                            break;

                        case 2:
                            Buf = "100";
                            break;

                        case 3:
                            Buf = "1000";
                            break;

                        case 4:
                            Buf = "10000";
                            break;

                        case 5:
                            Buf = "100000";
                            break;



                        default:
                            Buf = "1";
                            break;
                    }
                    break;

                case Register.Cea_Range:
                    // Only the eight listed codes name a fixed range. Every other value of the
                    // second byte prints "Autorange".
                    switch(R.Value[0x01])
                    {
                        case 0x0A:/* 999999 KW*/
                            Buf = "999999 kilo";
                            break;

                        case 0x0B:/* 99999.9 KW*/
                            Buf = "99999.9 kilo";
                            break;

                        case 0x0C:/* 9999.99 KW*/
                            Buf = "9999.99 kilo";
                            break;

                        case 0x0D:/* 999.999 KW*/
                            Buf = "999.999 kilo";
                            break;

                        case 0x14:/* 999999 MW*/
                            Buf = "999999 mega";
                            break;

                        case 0x15:/* 99999.9 MW*/
                            Buf = "99999.9 mega";
                            break;

                        case 0x16:/* 9999.99 MW*/
                            Buf = "9999.99 mega";
                            break;

                        case 0x17:/* 999.999 MW*/
                            Buf = "999.999 mega";
                            break;

                        default:
                            Buf = "Autorange";
                            break;
                    }
                    break;

                case Register.CEA_Options:
                    // Codes 0x00 to 0x09 of the second byte name a mode. Unknown codes print
                    // "Normal", the same as 0x00.
                    switch (R.Value[0x01])
                    {
                        case 0x00:
                        default:
                            Buf = "Normal";
                            break;

                        case 0x01:
                            Buf = "Latched";
                            break;

                        case 0x02:
                            Buf = "Timed";
                            break;

                        case 0x03:
                            Buf = "Absolute kWh pulse";
                            break;

                        case 0x04:
                            Buf = "Absolute kVArH pulse";
                            break;

                        case 0x05:
                            Buf = "kVAH pulse";
                            break;

                        case 0x06:
                            Buf = "kWH in pulse";
                            break;

                        case 0x07:
                            Buf = "kVarH in pulse";
                            break;

                        case 0x08:
                            Buf = "kWH out pulse";
                            break;

                        case 0x09:
                            Buf = "kVArH out pulse";
                            break;
                    }
                    break;

                // Only the low four bits of the second byte are decoded. A set bit means disabled:
                // 0x05 gives "Dmd Amps dis, Dmd Pwr en, Energy dis, Min/Max en".
                case Register.Enable_Code:
                    Buf = "";
                    if ((R.Value[0x01] & 0x01) != 0)
                        Buf += "Dmd Amps dis";
                    else
                        Buf += "Dmd Amps en";

                    if ((R.Value[0x01] & 0x02) != 0)
                        Buf += ", Dmd Pwr dis";
                    else
                        Buf += ", Dmd Pwr en";

                    if ((R.Value[0x01] & 0x04) != 0)
                        Buf += ", Energy dis";
                    else
                        Buf += ", Energy en";

                    if ((R.Value[0x01] & 0x08) != 0)
                        Buf += ", Min/Max dis";
                    else
                        Buf += ", Min/Max en";
                    break;

                // The top bit of the first byte selects Lag or Lead. The magnitude is a 10-bit
                // number from the low two bits of the first byte and the whole second byte,
                // divided by 1000. Bytes 0x83, 0xE8 give 1000, which prints "1.000 Lag"; the
                // largest is 1.023.
                case Register.Pfac:
                    if ((R.Value[0x00] & 0x80) != 0)
                        Buf = String.Format("{0:F3} Lag",
                            ((Int16)(((R.Value[0x00] & 0x03) * 256) + R.Value[1])) / 1000.0);
                    else
                        Buf = String.Format("{0:F3} Lead",
                            ((Int16)(((R.Value[0x00] & 0x03) * 256) + R.Value[1])) / 1000.0);
                    break;

                // The second byte picks the sync source. Values other than 1–3 print the same text
                // as 0.
                case Register.Sync_Code:
                    Buf = "";
                    switch (R.Value[0x01])
                    {
                        case 0x00:
                        default:
                            Buf += "Slave to power demand interval";
                            break;

                        case 0x01:
                            Buf += "Slave to incremental energy interval";
                            break;

                        case 0x02:
                            Buf += "Synch to status input 1";
                            break;

                        case 0x03:
                            Buf += "Ext comms synch to command interface";
                            break;
                    }
                    break;

                // The hex codes equal the form numbers in the comments. Any unlisted code prints
                // as 3-wire, the same as form 30.
                case Register.Form_Code:
                    Buf = "";
                    switch (R.Value[0x01])
                    {
                        case 0x1E: /* form 30 */
                        default:
                            Buf += "3-wire mode";
                            break;

                        case 0x28: /* form 40 */
                            Buf += "4-wire with calculated neutral";
                            break;

                        case 0x29: /* form 41 */
                            Buf += "4-wire with metered neutral";
                            break;

                        case 0x2A: /* form 42 */
                            Buf += "4-wire, 2-1/2 element w. calc neutral";
                            break;

                        case 0x2B: /* form 43 */
                            Buf += "4-wire, 2-1/2 element w. met. neutral";
                            break;
                    }
                    break;

                // The signed first word maps 461–465 to model strings. Any other value, 460
                // included, prints "2050".
                case Register.BaseModelCM:
                    switch (R.shortValueSwap())
                    {
                        case 461: Buf = "2150";
                            break;
                        case 462: Buf = "2250";
                            break;
                        case 463: Buf = "2350";
                            break;
                        case 464: Buf = "2450";
                            break;
                        case 465: Buf = "2452";
                            break;
                        case 460:
                        default: Buf = "2050";
                            break;
                    }
                    break;
                    

                // Types not handled in this switch fall to the base driver's formatting.
                default:
                    base.Sprintf(R, out Buf);
                    break;
            }
        }
        #endregion

        #region AEM Setup
        /// <summary>
        /// Sets GetRequest on a fixed set of register indexes, all below the 1410 allocated. It is
        /// called from the constructor after Regs is built. Indexes left out here and in the
        /// constructor keep whatever GetRequest setting the register list or the init steps gave
        /// them.
        /// </summary>
        private void AEMSetup()
        {
            Regs[0].GetRequest = true;
            Regs[1].GetRequest = true;
            Regs[2].GetRequest = true;
            Regs[3].GetRequest = true;
            Regs[10].GetRequest = true;
            Regs[11].GetRequest = true;
            Regs[12].GetRequest = true;
            Regs[13].GetRequest = true;
            Regs[17].GetRequest = true;
            Regs[21].GetRequest = true;
            Regs[25].GetRequest = true;
            Regs[307].GetRequest = true;
            Regs[61].GetRequest = true;
            Regs[43].GetRequest = true;
            Regs[270].GetRequest = true;
            Regs[271].GetRequest = true;
            Regs[287].GetRequest = true;
            // These fill in the indexes between the ones already flagged above, giving 0–25, 43,
            // 58–61, 270–276, 287 and 307–309 in all.
            Regs[4].GetRequest = true;
            Regs[5].GetRequest = true;
            Regs[6].GetRequest = true;
            Regs[7].GetRequest = true;
            Regs[8].GetRequest = true;
            Regs[9].GetRequest = true;
            Regs[14].GetRequest = true;
            Regs[15].GetRequest = true;
            Regs[16].GetRequest = true;
            Regs[18].GetRequest = true;
            Regs[19].GetRequest = true;
            Regs[20].GetRequest = true;
            Regs[22].GetRequest = true;
            Regs[23].GetRequest = true;
            Regs[24].GetRequest = true;
            Regs[58].GetRequest = true;
            Regs[59].GetRequest = true;
            Regs[60].GetRequest = true;
            Regs[272].GetRequest = true;
            Regs[273].GetRequest = true;
            Regs[274].GetRequest = true;
            Regs[275].GetRequest = true;
            Regs[276].GetRequest = true;
            Regs[308].GetRequest = true;
            Regs[309].GetRequest = true;
        }
        #endregion
    }
}
