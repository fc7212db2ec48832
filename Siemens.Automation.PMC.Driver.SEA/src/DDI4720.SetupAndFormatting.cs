/*
 * Sets up a driver for a register-based device and turns that device's raw register bytes into
 * display text and numbers. The constructor sizes the register list, fills its info tables, flags
 * registers for reading through AEMSetup and one register for writing, and stores Receive as the
 * receive callback. Sprintf picks a text format from R.Info.Type and reads the register's bytes
 * directly. dValue turns the same bytes into a double, and SprintfdValue renders such a double
 * back as text in the style of a register's type. For event records, Sprintf finds the cause and
 * effect registers in RegPktInfos and formats their values through SprintfdValue. Any type code
 * without a case here goes to the DDI base class.
 */
using System;
using System.Text;
using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDI4720 : DDI
    {
        /// <summary>
        /// Marks the registers to be read by setting GetRequest. This only raises flags and reads
        /// nothing, so the order of the lines does not change the result. Every index here
        /// must be below NumRegs.
        /// </summary>
        private void AEMSetup()
        {
            // Only GetRequest is touched in this method. SetRequest and the flags of every other
            // register keep the state that the constructor's RegisterList gave them.
            Regs[401].GetRequest = true;
            Regs[398].GetRequest = true;
            Regs[406].GetRequest = true;
            Regs[407].GetRequest = true;
            Regs[402].GetRequest = true;
            Regs[403].GetRequest = true;
            Regs[404].GetRequest = true;
            Regs[405].GetRequest = true;
            Regs[411].GetRequest = true;
            Regs[410].GetRequest = true;
            Regs[408].GetRequest = true;
            Regs[409].GetRequest = true;
            Regs[399].GetRequest = true;
            Regs[400].GetRequest = true;
            Regs[392].GetRequest = true;
            Regs[431].GetRequest = true;
            Regs[432].GetRequest = true;
            Regs[433].GetRequest = true;
            Regs[434].GetRequest = true;
            Regs[430].GetRequest = true;
            Regs[435].GetRequest = true;
            Regs[436].GetRequest = true;
            Regs[437].GetRequest = true;
            Regs[438].GetRequest = true;
            Regs[439].GetRequest = true;
            Regs[440].GetRequest = true;
            Regs[441].GetRequest = true;
            Regs[442].GetRequest = true;
            Regs[443].GetRequest = true;
            Regs[444].GetRequest = true;
            Regs[662].GetRequest = true;
            Regs[663].GetRequest = true;
            Regs[664].GetRequest = true;
            Regs[665].GetRequest = true;
            Regs[666].GetRequest = true;
            Regs[667].GetRequest = true;
            // The low indices that follow are flagged in the same pass as the higher ones above.
            // Because each flag is a plain boolean, flagging an index again, here or later in the
            // constructor, leaves it set and adds no second request.
            Regs[0].GetRequest = true;
            Regs[1].GetRequest = true;
            Regs[2].GetRequest = true;
            Regs[3].GetRequest = true;
            Regs[8].GetRequest = true;
            Regs[9].GetRequest = true;
            Regs[10].GetRequest = true;
            Regs[11].GetRequest = true;
            Regs[16].GetRequest = true;
            Regs[24].GetRequest = true;
            Regs[20].GetRequest = true;
            Regs[27].GetRequest = true;
            Regs[31].GetRequest = true;
            Regs[73].GetRequest = true;
            Regs[75].GetRequest = true;
            Regs[74].GetRequest = true;
            Regs[4].GetRequest = true;
            Regs[5].GetRequest = true;
            Regs[6].GetRequest = true;
            Regs[7].GetRequest = true;
            Regs[25].GetRequest = true;
            Regs[41].GetRequest = true;
            Regs[52].GetRequest = true;
            Regs[53].GetRequest = true;
            Regs[64].GetRequest = true;
            Regs[65].GetRequest = true;
            Regs[66].GetRequest = true;
            Regs[304].GetRequest = true;
            Regs[309].GetRequest = true;
            Regs[310].GetRequest = true;
        }

        /// <summary>
        /// Always passes DeviceTypes.T9XX as the device type to DDI, whatever else the caller
        /// supplies. Por, A, N, DevID and UseDB go to the base unchanged. The body then builds the
        /// register state step by step, and each step relies on the ones before it.
        /// </summary>
        public DDI4720(Port Por, int A, string N, int DevID, bool UseDB)
            : base(Por, A, N, DeviceTypes.T9XX, DevID, UseDB)
        {
            // A fixed type name. Sprintf prints the same text for registers of type 17.
            TypeName = "4720";
            // The SBP protocol object is built on the same port object that was handed to the base
            // class.
            S = new SBPProtocol(Por);
            // NumRegs has to be set before the list is created, because RegisterList is sized from
            // it. Every index used in this file, up to 894 for LastWaveRead, lies below 906.
            NumRegs = 906;
            Regs = new RegisterList(NumRegs);
            // Register info and packet info are filled before any request flag is set. RegPktInfos
            // is the table that Sprintf later searches by Instance and ClassSubClass to name event
            // causes and effects.
            InitRegInfo();
            InitRegPktInfo();
            AEMSetup();
            // Receive is wrapped as an LLICallback delegate and kept in LCB.
            LCB = new LLICallback(Receive);
            // Register 477 is the only register this constructor marks with SetRequest. Every
            // other flag set here is a GetRequest.
            Regs[477].SetRequest = true;
            // Wave reading starts switched on, with LastWaveRead set to 894, which is below
            // NumRegs.
            LastWaveRead = 894;
            ReadingWave = true;
            // 398 was already flagged by AEMSetup, so setting it again changes nothing. The eight
            // registers after it run from 699 to 839 in steps of 20, since 699 + 7 × 20 = 839.
            Regs[398].GetRequest = true;
            Regs[699].GetRequest = true;
            Regs[719].GetRequest = true;
            Regs[739].GetRequest = true;
            Regs[759].GetRequest = true;
            Regs[779].GetRequest = true;
            Regs[799].GetRequest = true;
            Regs[819].GetRequest = true;
            Regs[839].GetRequest = true;
        }

        /// <summary>
        /// The body is empty. Declaring a finalizer still makes the .NET runtime queue every
        /// instance for finalization before its memory can be reclaimed.
        /// </summary>
        ~DDI4720()
        {
        }

        /// <summary>
        /// Chooses the output text by R.Info.Type, and every path assigns Buf before leaving. Some
        /// cases end with break and others with return, which has the same effect because nothing
        /// follows the switch. Type codes without a case are handed to base.Sprintf.
        /// </summary>
        public override void Sprintf(Register R, out string Buf)
        {
            // SOE and EW hold the two parts of an event timestamp, Result holds the cause text and
            // Effect holds the effect text. All four start empty, so a record whose timestamp is
            // out of range still formats, just without a time.
            string SOE = string.Empty;
            string EW = string.Empty;
            string Result = string.Empty;
            string Effect = string.Empty;

            ushort type = R.Info.Type;

            switch (type)
            {
                // Event record. The timestamp comes from uintValue(). The cause is described by
                // byte 12 (matched against Instance) and byte 13 (matched against ClassSubClass),
                // with a value at offset 14. The effect uses bytes 18 and 19 with a value at
                // offset 20. The number at offset 8 is printed right after the seconds.
                case (ushort)37:
                    // Timestamps below 86400 or above 2147483648 leave SOE and EW empty. For
                    // example, 86399 prints no time, while 86400 is converted. The
                    // weekday-to-seconds part and the year are kept apart so that the number from
                    // offset 8 can be placed between them.
                    if (R.uintValue() < 86400U || R.uintValue() > 2147483648UL)
                    {
                        SOE = "";
                        EW = "";
                    }
                    else
                    {
                        DateTime dateTime = DDI.UIntToDateTime(R.uintValue());
                        SOE = dateTime.ToString("ddd MMM dd HH:mm:ss");
                        EW = dateTime.ToString("yyyy");
                    }
                    // causeReg stays -1 when no packet-info entry matches. The loop condition
                    // stops at the first match, so when several entries share the same Instance
                    // and ClassSubClass, the lowest index wins. The scan covers indices 0 through
                    // NumRegs - 2.
                    int causeReg = -1;
                    string causeValue = "";
                    for (int index = 0; index < NumRegs - 1 && causeReg == -1; ++index)
                    {
                        if (RegPktInfos[index].Instance == (int)R.Value[12] && RegPktInfos[index].ClassSubClass == (int)R.Value[13])
                            causeReg = index;
                    }
                    // causeValue is the cause register's own formatting of the value at offset 14,
                    // so its style follows that register's type. For the types where SprintfdValue
                    // returns an empty string, causeValue stays empty and the text becomes the
                    // name followed by a space.
                    if (causeReg >= 0 && causeReg < NumRegs)
                        SprintfdValue(Regs[causeReg], (double)R.intValue(14), out causeValue);
                    // Byte 13 selects the kind of cause. Class 0 makes the whole record render as
                    // an empty string at once, so no effect text is built for it.
                    switch (R.Value[13])
                    {
                        case 0:
                            Buf = "";
                            return;
                        // For class 1, byte 12 is a code with fixed wording, and some codes append
                        // the value at offset 14. Codes without a case fall back to the matched
                        // register's name and value, or to hex and decimal when no register
                        // matched.
                        case 1:
                            switch (R.Value[12])
                            {
                                case 0:
                                    Result = R.intValue(14) == 0 ? "Powered down" : "Powered up";
                                    break;
                                case 1:
                                    Result = string.Format("Firmware upgraded to V{0}.{1}.{2}.{3}",
                                        (object)((R.intValue(14) & 61440) / 4096),
                                        (object)((R.intValue(14) & 3840) / 256),
                                        (object)((R.intValue(14) & 240) / 16),
                                        (object)(R.intValue(14) & 15));
                                    break;
                                case 2:
                                    Result = "Factory reset";
                                    break;
                                case 3:
                                    Result = "External event";
                                    break;
                                case 4:
                                    Result = "Front panel event";
                                    break;
                                case 5:
                                    Result = "Communication event";
                                    break;
                                case 6:
                                    Result = "Set-up changed";
                                    break;
                                case 7:
                                    Result = "Control initiated";
                                    break;
                                case 8:
                                    Result = "Labels changed";
                                    break;
                                case 9:
                                    Result = "Logs changed";
                                    break;
                                case 16:
                                    Result = string.Format("NV-RAM failed {0}", (object)R.intValue(14));
                                    break;
                                case 17:
                                    Result = string.Format("Initialization failure {0}", (object)R.intValue(14));
                                    break;
                                case 18:
                                    Result = string.Format("ISR failure {0}", (object)R.intValue(14));
                                    break;
                                case 19:
                                    Result = "Clock battery low";
                                    break;
                                case 20:
                                    Result = "NV-RAM battery low";
                                    break;
                                case 21:
                                    Result = "TOU calendar corrupted";
                                    break;
                                case 22:
                                    Result = "TOU calendar changed";
                                    break;
                                case 23:
                                    Result = string.Format("TOU profile changed {0}", (object)R.intValue(14));
                                    break;
                                case 24:
                                    Result = string.Format("TOU configuration changed {0}", (object)R.intValue(14));
                                    break;
                                case 32:
                                    Result = string.Format("TOU register reset {0}", (object)R.intValue(14));
                                    break;
                                case 33:
                                    Result = string.Format("Time left {0}", (object)R.intValue(14));
                                    break;
                                case 39:
                                    Result = string.Format("User task changed {0}", (object)R.intValue(14));
                                    break;
                                case 41:
                                    Result = string.Format("Feature set changed {0}", (object)R.intValue(14));
                                    break;
                                case 48:
                                    Result = string.Format("PML feature set changed {0}", (object)R.intValue(14));
                                    break;
                                case 49:
                                    Result = string.Format("PML options changed {0}", (object)R.intValue(14));
                                    break;
                                case 50:
                                    Result = "DST activated";
                                    break;
                                case 51:
                                    Result = "DST setup changed";
                                    break;
                                case 52:
                                    Result = string.Format("DST time adjusted by {0}", (object)R.intValue(14));
                                    break;
                                default:
                                    // A matched register wins over the raw codes. Without a match,
                                    // X4 prints the short at offset 12 as at least four upper-case
                                    // hex digits, so 2565 prints as "0A05", followed by the
                                    // decimal value at offset 14.
                                    if (causeReg >= 0 && causeReg < NumRegs)
                                    {
                                        Result = string.Format("{0} {1}", (object)Regs[causeReg].Info.Name, (object)causeValue);
                                        break;
                                    }
                                    Result = string.Format("{0:X4} {1}", (object)R.shortValue(12), (object)R.intValue(14));
                                    break;
                            }
                            break;
                        // For class 2, instances 17 through 37 print only the register name, or
                        // the four-digit hex code when no register matched. Every other instance
                        // also prints the value.
                        case 2:
                            switch (R.Value[12])
                            {
                                case 17:
                                case 18:
                                case 19:
                                case 20:
                                case 21:
                                case 22:
                                case 23:
                                case 24:
                                case 25:
                                case 26:
                                case 27:
                                case 28:
                                case 29:
                                case 30:
                                case 31:
                                case 32:
                                case 33:
                                case 34:
                                case 35:
                                case 36:
                                case 37:
                                    if (causeReg >= 0 && causeReg < NumRegs)
                                    {
                                        Result = string.Format("{0}", (object)Regs[causeReg].Info.Name);
                                        break;
                                    }
                                    Result = string.Format("{0:X4}", (object)R.shortValue(12));
                                    break;
                                default:
                                    if (causeReg >= 0 && causeReg < NumRegs)
                                    {
                                        Result = string.Format("{0} {1}", (object)Regs[causeReg].Info.Name, (object)causeValue);
                                        break;
                                    }
                                    Result = string.Format("{0:X4} {1}", (object)R.shortValue(12), (object)R.intValue(14));
                                    break;
                            }
                            break;
                        case 4:
                            // Class 4 follows the same rule keyed on byte 12 alone. Instance 0
                            // prints only the name or hex code, and any other instance adds
                            // causeValue, or the raw value at offset 14 when no register matched.
                            Result = R.Value[12] == (byte)0 ? (causeReg < 0 || causeReg >= NumRegs ? string.Format("{0:X4}", (object)R.shortValue(12)) : string.Format("{0}", (object)Regs[causeReg].Info.Name)) : (causeReg < 0 || causeReg >= NumRegs ? string.Format("{0:X4} {1}", (object)R.shortValue(12), (object)R.intValue(14)) : string.Format("{0} {1}", (object)Regs[causeReg].Info.Name, (object)causeValue));
                            break;
                        // For classes 17 and 20, the short at offset 14 replaces causeValue with a
                        // word. Codes 0, 1, 2, 3, 5 and 7 have words, while 4, 6 and any other
                        // code read "unknown n".
                        case 17:
                        case 20:
                            switch (R.shortValue(14))
                            {
                                case 0:
                                    causeValue = "Off";
                                    break;
                                case 1:
                                    causeValue = "On";
                                    break;
                                case 2:
                                    causeValue = "Forced Off";
                                    break;
                                case 3:
                                    causeValue = "Forced On";
                                    break;
                                case 5:
                                    causeValue = "Pulsed";
                                    break;
                                case 7:
                                    causeValue = "Manually pulsed";
                                    break;
                                default:
                                    causeValue = string.Format("unknown {0}", (object)R.shortValue(14));
                                    break;
                            }
                            if (causeReg >= 0 && causeReg < NumRegs)
                            {
                                // Registers 502 to 504 take their on/off labels from the register
                                // 9 places higher, 511 to 513. For example, causeReg 503 reads
                                // register 512: code 0 uses Strings[1], code 1 uses Strings[0],
                                // and codes 2 and 3 use the same labels with "Forced" in front.
                                // The printed name is still the cause register's own.
                                if (causeReg >= 502 && causeReg <= 504)
                                {
                                    switch (R.shortValue(14))
                                    {
                                        case 0:
                                            Result = string.Format("{0} {1}", (object)Regs[causeReg].Info.Name, (object)Regs[causeReg - 502 + 511].Info.Strings[1]);
                                            break;
                                        case 1:
                                            Result = string.Format("{0} {1}", (object)Regs[causeReg].Info.Name, (object)Regs[causeReg - 502 + 511].Info.Strings[0]);
                                            break;
                                        case 2:
                                            Result = string.Format("{0} Forced {1}", (object)Regs[causeReg].Info.Name, (object)Regs[causeReg - 502 + 511].Info.Strings[1]);
                                            break;
                                        case 3:
                                            Result = string.Format("{0} Forced {1}", (object)Regs[causeReg].Info.Name, (object)Regs[causeReg - 502 + 511].Info.Strings[0]);
                                            break;
                                        default:
                                            Result = string.Format("{0} {1}", (object)Regs[causeReg].Info.Name, (object)causeValue);
                                            break;
                                    }
                                }
                                else
                                    Result = string.Format("{0} {1}", (object)Regs[causeReg].Info.Name, (object)causeValue);
                            }
                            else
                                Result = string.Format("{0:X4} {1}", (object)R.shortValue(12), (object)R.intValue(14));
                            break;
                        // Classes 128 and 129 have a two-state value. The short at offset 14 reads
                        // 0 as "Inactive", 1 as "Active", and anything else as "unknown n".
                        case 128:
                        case 129:
                            switch (R.shortValue(14))
                            {
                                case 0:
                                    causeValue = "Inactive";
                                    break;
                                case 1:
                                    causeValue = "Active";
                                    break;
                                default:
                                    causeValue = string.Format("unknown {0}", (object)R.shortValue(14));
                                    break;
                            }
                            if (causeReg >= 0 && causeReg < NumRegs)
                                Result = string.Format("{0} {1}", (object)Regs[causeReg].Info.Name, (object)causeValue);
                            else
                                Result = string.Format("{0:X4} {1}", (object)R.shortValue(12), (object)R.intValue(14));
                            break;
                        // Any other class prints the matched register's name with its formatted
                        // value, or the raw hex code and decimal value when nothing matched.
                        default:
                            if (causeReg >= 0 && causeReg < NumRegs)
                                Result = string.Format("{0} {1}", (object)Regs[causeReg].Info.Name, (object)causeValue);
                            else
                                Result = string.Format("{0:X4} {1}", (object)R.shortValue(12), (object)R.intValue(14));
                            break;
                    }
                    // The effect is resolved like the cause, but from bytes 18 and 19 with its
                    // value at offset 20. The same first-match search and the same NumRegs - 2
                    // upper bound apply.
                    string effectValue = "";
                    int effectReg = -1;
                    for (int index = 0; index < NumRegs - 1 && effectReg == -1; ++index)
                    {
                        if (RegPktInfos[index].Instance == (int)R.Value[18] && RegPktInfos[index].ClassSubClass == (int)R.Value[19])
                            effectReg = index;
                    }
                    if (effectReg >= 0 && effectReg < NumRegs)
                        SprintfdValue(Regs[effectReg], (double)R.intValue(20), out effectValue);
                    // There is no early return for class 0 on this side, so a zero effect class
                    // reaches the default branch. The class 1 wording uses noun forms, such as
                    // "Set-up change", so the combined text reads as "<cause> Caused <effect>".
                    switch (R.Value[19])
                    {
                        case 1:
                            switch (R.Value[18])
                            {
                                case 0:
                                    Effect = R.intValue(20) == 0 ? "Powered down" : "Powered up";
                                    break;
                                case 1:
                                    Effect = string.Format("Firmware upgraded to V{0}.{1}.{2}.{3}",
                                        (object)((R.intValue(20) & 61440) / 4096),
                                        (object)((R.intValue(20) & 3840) / 256),
                                        (object)((R.intValue(20) & 240) / 16),
                                        (object)(R.intValue(20) & 15));
                                    break;
                                case 2:
                                    Effect = "Factory reset";
                                    break;
                                case 3:
                                    Effect = "External event";
                                    break;
                                case 4:
                                    Effect = "Front panel event";
                                    break;
                                case 5:
                                    Effect = "Communication event";
                                    break;
                                case 6:
                                    Effect = "Set-up change";
                                    break;
                                case 7:
                                    Effect = "Control initiatation";
                                    break;
                                case 8:
                                    Effect = "Label change";
                                    break;
                                case 9:
                                    Effect = "Log change";
                                    break;
                                case 16:
                                    Effect = string.Format("NV-RAM failed {0}", (object)R.intValue(20));
                                    break;
                                case 17:
                                    Effect = string.Format("Initialization failure {0}", (object)R.intValue(20));
                                    break;
                                case 18:
                                    Effect = string.Format("ISR failure {0}", (object)R.intValue(20));
                                    break;
                                case 19:
                                    Effect = "Clock battery low";
                                    break;
                                case 20:
                                    Effect = "NV-RAM battery low";
                                    break;
                                case 21:
                                    Effect = "TOU calendar corruption";
                                    break;
                                case 22:
                                    Effect = "TOU calendar change";
                                    break;
                                case 23:
                                    Effect = string.Format("TOU profile change {0}", (object)R.intValue(20));
                                    break;
                                case 24:
                                    Effect = string.Format("TOU configuration change {0}", (object)R.intValue(20));
                                    break;
                                case 32:
                                    Effect = string.Format("TOU register reset {0}", (object)R.intValue(20));
                                    break;
                                case 33:
                                    Effect = string.Format("Time left {0}", (object)R.intValue(20));
                                    break;
                                case 39:
                                    Effect = string.Format("User task change {0}", (object)R.intValue(20));
                                    break;
                                case 41:
                                    Effect = string.Format("Feature set change {0}", (object)R.intValue(20));
                                    break;
                                case 48:
                                    Effect = string.Format("PML feature set change {0}", (object)R.intValue(20));
                                    break;
                                case 49:
                                    Effect = string.Format("PML options change {0}", (object)R.intValue(20));
                                    break;
                                case 50:
                                    Effect = "DST activation";
                                    break;
                                case 51:
                                    Effect = "DST setup change";
                                    break;
                                case 52:
                                    Effect = string.Format("DST time adjusted by {0}", (object)R.intValue(20));
                                    break;
                                default:
                                    if (effectReg >= 0 && effectReg < NumRegs)
                                    {
                                        Effect = string.Format("{0} {1}", (object)Regs[effectReg].Info.Name, (object)effectValue);
                                        break;
                                    }
                                    Effect = string.Format("{0:X4} {1}", (object)R.shortValue(18), (object)R.intValue(20));
                                    break;
                            }
                            break;
                        // For effect class 2, instances 17 through 37 give the bare register name,
                        // or the hex code of the short at offset 18 when nothing matched. Other
                        // instances add the value.
                        case 2:
                            switch (R.Value[18])
                            {
                                case 17:
                                case 18:
                                case 19:
                                case 20:
                                case 21:
                                case 22:
                                case 23:
                                case 24:
                                case 25:
                                case 26:
                                case 27:
                                case 28:
                                case 29:
                                case 30:
                                case 31:
                                case 32:
                                case 33:
                                case 34:
                                case 35:
                                case 36:
                                case 37:
                                    if (effectReg >= 0 && effectReg < NumRegs)
                                    {
                                        Effect = Regs[effectReg].Info.Name;
                                        break;
                                    }
                                    Effect = string.Format("{0:X4}", (object)R.shortValue(18));
                                    break;
                                default:
                                    if (effectReg >= 0 && effectReg < NumRegs)
                                    {
                                        Effect = string.Format("{0} {1}", (object)Regs[effectReg].Info.Name, (object)effectValue);
                                        break;
                                    }
                                    Effect = string.Format("{0:X4} {1}", (object)R.shortValue(18), (object)R.intValue(20));
                                    break;
                            }
                            break;
                        // For effect class 4, instance 0 gives only the name or hex code, and any
                        // other instance adds effectValue or the raw value at offset 20.
                        case 4:
                            switch (R.Value[18])
                            {
                                case 0:
                                    if (effectReg >= 0 && effectReg < NumRegs)
                                    {
                                        Effect = Regs[effectReg].Info.Name;
                                        break;
                                    }
                                    Effect = string.Format("{0:X4}", (object)R.shortValue(18));
                                    break;
                                default:
                                    if (effectReg >= 0 && effectReg < NumRegs)
                                    {
                                        Effect = string.Format("{0} {1}", (object)Regs[effectReg].Info.Name, (object)effectValue);
                                        break;
                                    }
                                    Effect = string.Format("{0:X4} {1}", (object)R.shortValue(18), (object)R.intValue(20));
                                    break;
                            }
                            break;
                        case 17:
                        case 20:
                            // Maps the short at offset 20 to on/off words the same way as the
                            // cause side. This word is used only in the plain and default paths
                            // below.
                            switch (R.shortValue(20))
                            {
                                case 0:
                                    effectValue = "Off";
                                    break;
                                case 1:
                                    effectValue = "On";
                                    break;
                                case 2:
                                    effectValue = "Forced Off";
                                    break;
                                case 3:
                                    effectValue = "Forced On";
                                    break;
                                case 5:
                                    effectValue = "Pulsed";
                                    break;
                                case 7:
                                    effectValue = "Manually pulsed";
                                    break;
                                default:
                                    effectValue = string.Format("unknown {0}", (object)R.shortValue(20));
                                    break;
                            }
                            if (effectReg >= 0 && effectReg < NumRegs)
                            {
                                // For effect registers 502 to 504, both the name and the labels
                                // come from the paired register effectReg - 502 + 511. The code is
                                // read with intValue(20) instead of shortValue(20), and codes 10
                                // and 11 are treated like 2 and 3. Any other code prints the
                                // effect register's own name with effectValue.
                                if (effectReg >= 502 && effectReg <= 504)
                                {
                                    switch (R.intValue(20))
                                    {
                                        case 0:
                                            Effect = string.Format("{0} {1}", (object)Regs[effectReg - 502 + 511].Info.Name, (object)Regs[effectReg - 502 + 511].Info.Strings[1]);
                                            break;
                                        case 1:
                                            Effect = string.Format("{0} {1}", (object)Regs[effectReg - 502 + 511].Info.Name, (object)Regs[effectReg - 502 + 511].Info.Strings[0]);
                                            break;
                                        case 2:
                                        case 10:
                                            Effect = string.Format("{0} Forced {1}", (object)Regs[effectReg - 502 + 511].Info.Name, (object)Regs[effectReg - 502 + 511].Info.Strings[1]);
                                            break;
                                        case 3:
                                        case 11:
                                            Effect = string.Format("{0} Forced {1}", (object)Regs[effectReg - 502 + 511].Info.Name, (object)Regs[effectReg - 502 + 511].Info.Strings[0]);
                                            break;
                                        default:
                                            Effect = string.Format("{0} {1}", (object)Regs[effectReg].Info.Name, (object)effectValue);
                                            break;
                                    }
                                }
                                else
                                    Effect = string.Format("{0} {1}", (object)Regs[effectReg].Info.Name, (object)effectValue);
                            }
                            else
                                Effect = string.Format("{0:X4} {1}", (object)R.shortValue(18), (object)R.intValue(20));
                            break;
                        case 128:
                        case 129:
                            // On the effect side, codes 1 and 3 both read "Active". Codes other
                            // than 0, 1 and 3 read "unknown n".
                            switch (R.shortValue(20))
                            {
                                case 0:
                                    effectValue = "Inactive";
                                    break;
                                case 1:
                                case 3:
                                    effectValue = "Active";
                                    break;
                                default:
                                    effectValue = string.Format("unknown {0}", (object)R.shortValue(20));
                                    break;
                            }
                            if (effectReg >= 0 && effectReg < NumRegs)
                                Effect = string.Format("{0} {1}", (object)Regs[effectReg].Info.Name, (object)effectValue);
                            else
                                Effect = string.Format("{0:X4} {1}", (object)R.shortValue(18), (object)R.intValue(20));
                            break;
                        // Unlisted effect classes, including class 0, print the matched name and
                        // value, or the hex code of the short at offset 18 with the value at
                        // offset 20.
                        default:
                            if (effectReg >= 0 && effectReg < NumRegs)
                                Effect = string.Format("{0} {1}", (object)Regs[effectReg].Info.Name, (object)effectValue);
                            else
                                Effect = string.Format("{0:X4} {1}", (object)R.shortValue(18), (object)R.intValue(20));
                            break;
                    }
                    // With cause text present, the result has the form "<Result> Caused <Effect>
                    // at <SOE>.<n> <EW>", where n is the int at offset 8. For example, n = 250
                    // puts ".250" right after the seconds. When the timestamp was out of range,
                    // the text still shows " at ." with blank time parts.
                    if (Result != "")
                    {
                        Buf = string.Format("{0} Caused {1} at {2}.{3} {4}", (object)Result, (object)Effect, (object)SOE, (object)R.intValue(8), (object)EW);
                        break;
                    }
                    // When there is no cause text, only the effect text is returned, without a
                    // timestamp.
                    Buf = Effect;
                    break;
                case (ushort)38:
                    // Prints the short at offset 0 as Pointer and the int at offset 2 as Depth.
                    Buf = string.Format("Pointer {0}, Depth {1}", (object)R.shortValue(0), (object)R.intValue(2));
                    break;
                // Stored values below 100 mean Lag, exactly 100 prints "100", and values above 100
                // mean Lead, measured back from 200. For example, 97 prints "Lag 97" and 103
                // prints "Lead 97". dValue and SprintfdValue use the signed form of the same
                // scale.
                case (ushort)15:
                    if (R.intValue() >= 100)
                    {
                        if (R.intValue() == 100)
                        {
                            Buf = "100";
                            break;
                        }
                        Buf = string.Format("Lead {0:F0}", (object)(double)(200 - R.intValue()));
                        break;
                    }
                    Buf = string.Format("Lag {0:F0}", (object)(double)R.intValue());
                    break;
                case (ushort)16:
                    // The int is in hundredths and printed with two decimals, so 12345 prints
                    // "123.45". dValue divides by 100 the same way.
                    Buf = string.Format("{0:F2}", (object)((float)R.intValue() / 100f));
                    break;
                case (ushort)17:
                    // The text is fixed and does not depend on the register bytes. SprintfdValue
                    // returns an empty string for this type.
                    Buf = "4720";
                    break;
                case (ushort)18:
                    Buf = string.Format("V{0}.{1}.{2}.{3}",
                        (object)(byte)(((int)R.Value[1] & 240) / 16),
                        (object)(byte)((int)R.Value[1] & 15),
                        (object)(byte)(((int)R.Value[0] & 240) / 16),
                        (object)(byte)((int)R.Value[0] & 15));
                    break;
                case (ushort)19:
                    // Byte 0 from 0 to 5 picks a rate from 300 to 19200. Any other byte prints
                    // "300", whereas dValue returns 0.0 for the same byte.
                    switch (R.Value[0])
                    {
                        case 0:
                            Buf = "300";
                            return;
                        case 1:
                            Buf = "1200";
                            return;
                        case 2:
                            Buf = "2400";
                            return;
                        case 3:
                            Buf = "4800";
                            return;
                        case 4:
                            Buf = "9600";
                            return;
                        case 5:
                            Buf = "19200";
                            return;
                        default:
                            Buf = "300";
                            return;
                    }
                case (ushort)20:
                    // Codes outside the list print the entry for 0 instead of an empty string. The
                    // same applies to type 21 below.
                    switch (R.Value[0])
                    {
                        case 0:
                            Buf = "RS-232";
                            return;
                        case 1:
                            Buf = "RS-485";
                            return;
                        default:
                            Buf = "RS-232";
                            return;
                    }
                case (ushort)21:
                    switch (R.Value[0])
                    {
                        case 0:
                            Buf = "Active Low";
                            return;
                        case 1:
                            Buf = "Active High";
                            return;
                        default:
                            Buf = "Active Low";
                            return;
                    }
                case (ushort)22:
                    // Zero prints "Never", and any other value prints as a plain decimal integer.
                    if (R.intValue() == 0)
                    {
                        Buf = "Never";
                        break;
                    }
                    Buf = R.intValue().ToString();
                    break;
                case (ushort)23:
                    // Types 23 to 28, 30 and 31 map small integers to fixed labels. Values outside
                    // each list give an empty string rather than a fallback label.
                    switch (R.intValue())
                    {
                        case 0:
                            Buf = "ABC";
                            return;
                        case 1:
                            Buf = "XYZ";
                            return;
                        case 2:
                            Buf = "RYB";
                            return;
                        case 3:
                            Buf = "RST";
                            return;
                        default:
                            Buf = "";
                            return;
                    }
                case (ushort)24:
                    switch (R.intValue())
                    {
                        case 0:
                            Buf = "1,234.5";
                            return;
                        case 1:
                            Buf = "1234,5";
                            return;
                        default:
                            Buf = "";
                            return;
                    }
                case (ushort)25:
                    switch (R.intValue())
                    {
                        case 0:
                            Buf = "Normal";
                            return;
                        case 1:
                            Buf = "Extended";
                            return;
                        default:
                            Buf = "";
                            return;
                    }
                case (ushort)26:
                    switch (R.intValue())
                    {
                        case 0:
                            Buf = "4 wire Wye";
                            return;
                        case 1:
                            Buf = "Delta";
                            return;
                        case 2:
                            Buf = "Single phase";
                            return;
                        case 3:
                            Buf = "Demo";
                            return;
                        case 4:
                            Buf = "3 wire Wye";
                            return;
                        default:
                            Buf = "";
                            return;
                    }
                case (ushort)27:
                    switch (R.intValue())
                    {
                        case 0:
                            Buf = "ABC";
                            return;
                        case 1:
                            Buf = "ACB";
                            return;
                        default:
                            Buf = "";
                            return;
                    }
                case (ushort)28:
                    switch (R.intValue())
                    {
                        case 0:
                            Buf = "60 Hz";
                            return;
                        case 1:
                            Buf = "50 Hz";
                            return;
                        default:
                            Buf = "";
                            return;
                    }
                case (ushort)29:
                    // Zero prints "External sync.", and any other value prints as a plain integer.
                    if (R.intValue() == 0)
                    {
                        Buf = "External sync.";
                        break;
                    }
                    Buf = R.intValue().ToString();
                    break;
                case (ushort)30:
                    switch (R.intValue())
                    {
                        case 0:
                            Buf = "0...20 mA";
                            return;
                        case 1:
                            Buf = "4...20 mA";
                            return;
                        default:
                            Buf = "";
                            return;
                    }
                case (ushort)31:
                    switch (R.intValue())
                    {
                        case 0:
                            Buf = "Don't log";
                            return;
                        case 1:
                            Buf = "Log";
                            return;
                        default:
                            Buf = "";
                            return;
                    }
                case (ushort)32:
                    // This type reads a short from the start of the value, whereas the
                    // neighbouring label types read an int. dValue also uses the short here.
                    switch (R.shortValue())
                    {
                        case 0:
                            Buf = "Setpoint";
                            return;
                        case 1:
                            Buf = "kWh Pulse";
                            return;
                        case 2:
                            Buf = "kvarh Pulse";
                            return;
                        case 3:
                            Buf = "kVAh Pulse";
                            return;
                        default:
                            Buf = "";
                            return;
                    }
                case (ushort)33:
                    // Only the short at offset 2 is shown. dValue returns the same short as a
                    // number.
                    Buf = R.shortValue(2).ToString();
                    break;
                case (ushort)34:
                    // Joins two separate ints with a dot, the one at offset 0 and the one at
                    // offset 4. The second is not padded, so 12 with 5 prints "12.5" and 12 with
                    // 50 prints "12.50".
                    Buf = string.Format("{0}.{1}", (object)R.intValue(), (object)R.intValue(4));
                    break;
                case (ushort)35:
                    // The int is in tenths and is split by integer division and remainder. For
                    // example, 1234 prints "123.4". dValue returns 123.4 for the same value.
                    Buf = string.Format("{0}.{1}", (object)(R.intValue() / 10), (object)(R.intValue() % 10));
                    break;
                case (ushort)36:
                    // Unlike type 37, there is no range check before the conversion, and the year
                    // is part of the same text.
                    DateTime timeStamp = DDI.UIntToDateTime(R.uintValue());
                    Buf = timeStamp.ToString("ddd MMM dd HH:mm:ss yyyy");
                    break;
                default:
                    // Unknown type codes use the base class's formatting.
                    base.Sprintf(R, out Buf);
                    break;
            }
        }

        /// <summary>
        /// Formats a number V in the style of R's type. Sprintf uses it to show a cause or effect
        /// register's value from an event record. Cases that set Buf and then break end with Buf
        /// overwritten by the StringBuilder's contents. Only type 35 writes to the builder, so
        /// types 17 and 19 to 33 come out as an empty string. Types 34, 36 and 38 are not listed
        /// and go to the base class.
        /// </summary>
        public override void SprintfdValue(Register R, double V, out string Buf)
        {
            StringBuilder stringBuilder = new StringBuilder();
            ushort type = R.Info.Type;

            switch (type)
            {
                case (ushort)15:
                    // The signed counterpart of the stored scale. 100 prints "100", positive
                    // values print Lead, and other values print Lag with the sign dropped. So
                    // dValue's -97 prints "Lag 97" and 97 prints "Lead 97", matching Sprintf for
                    // stored values 97 and 103.
                    if (V == 100.0)
                    {
                        Buf = "100";
                        return;
                    }
                    if (V > 0.0)
                    {
                        Buf = string.Format("Lead {0:F0}", (object)V);
                        return;
                    }
                    Buf = string.Format("Lag {0:F0}", (object)-V);
                    return;
                case (ushort)16:
                    Buf = string.Format("{0:F2}", (object)V);
                    return;
                case (ushort)17:
                    Buf = "";
                    break;
                case (ushort)18:
                    Buf = string.Format("V{0:D1}.{1:D1}.{2:D1}.{3:D1}",
                        (object)(((long)V & 61440L) / 4096L),
                        (object)(((long)V & 3840L) / 256L),
                        (object)(((long)V & 240L) / 16L),
                        (object)((long)V & 15L));
                    return;
                case (ushort)19:
                    Buf = "";
                    break;
                case (ushort)20:
                    Buf = "";
                    break;
                case (ushort)21:
                    Buf = "";
                    break;
                case (ushort)22:
                    Buf = "";
                    break;
                case (ushort)23:
                    Buf = "";
                    break;
                case (ushort)24:
                    Buf = "";
                    break;
                case (ushort)25:
                    Buf = "";
                    break;
                case (ushort)26:
                    Buf = "";
                    break;
                case (ushort)27:
                    Buf = "";
                    break;
                case (ushort)28:
                    Buf = "";
                    break;
                case (ushort)29:
                    Buf = "";
                    break;
                case (ushort)30:
                    Buf = "";
                    break;
                case (ushort)31:
                    Buf = "";
                    break;
                case (ushort)32:
                    Buf = "";
                    break;
                case (ushort)33:
                    Buf = "";
                    break;
                case (ushort)35:
                    // One decimal place, so 123.4 prints "123.4". As with the other number formats
                    // here, the decimal separator comes from the current culture.
                    stringBuilder.AppendFormat("{0:F1}", V);
                    break;
                case (ushort)37:
                    // Event-record registers show their value rounded to a whole number.
                    Buf = string.Format("{0:F0}", (object)V);
                    return;
                default:
                    base.SprintfdValue(R, V, out Buf);
                    return;
            }
            // Reached only from the cases that break. The builder's text replaces whatever those
            // cases put into Buf.
            Buf = stringBuilder.ToString();
        }

        /// <summary>
        /// Converts a register's raw bytes to a double, chosen by R.Info.Type, using the same
        /// offsets and scales as Sprintf. The result is what SprintfdValue expects for types 15, 16
        /// and 35.
        /// </summary>
        public override double dValue(Register R)
        {
            switch (R.Info.Type)
            {
                case (ushort)15:
                    // Below 100 the result is negative, and from 100 up it is 200 minus the value.
                    // For example, 97 → -97.0, 100 → 100.0 and 103 → 97.0, which is the signed
                    // form SprintfdValue prints as Lag, "100" or Lead.
                    if (R.intValue() < 100)
                        return (double)-R.intValue();
                    return (double)(200 - R.intValue());
                case (ushort)16:
                    // Hundredths, so 12345 → 123.45.
                    return (double)R.intValue() / 100.0;
                case (ushort)17:
                case (ushort)18:
                case (ushort)20:
                case (ushort)21:
                case (ushort)22:
                case (ushort)23:
                case (ushort)24:
                case (ushort)25:
                case (ushort)26:
                case (ushort)27:
                case (ushort)28:
                case (ushort)29:
                case (ushort)30:
                case (ushort)31:
                case (ushort)38:
                    // All of these types return the stored int unchanged, including the label
                    // types whose text comes only from Sprintf.
                    return (double)R.intValue();
                case (ushort)32:
                    // Types 32 and 33 read shorts at the same offsets Sprintf uses, offset 0 and
                    // offset 2.
                    return (double)R.shortValue();
                case (ushort)33:
                    return (double)R.shortValue(2);
                case (ushort)39:
                    // Type 39 is handled only here. Sprintf and SprintfdValue pass it to the base
                    // class.
                    return (double)R.intValue();
                case (ushort)19:
                    // Byte 0 from 0 to 5 indexes the rate table, so 4 → 9600.0. A byte of 6 or
                    // more returns 0.0 instead of reading past the table.
                    double[] numArray = new double[6] { 300.0, 1200.0, 2400.0, 4800.0, 9600.0, 19200.0 };
                    if (R.Value[0] < (byte)6)
                        return (double)numArray[(int)R.Value[0]];
                    return 0.0;
                case (ushort)35:
                    // Tenths, so 1234 → 123.4. This matches Sprintf's text and the one decimal
                    // place SprintfdValue prints.
                    return (double)R.intValue() / 10.0;
                default:
                    // Types 34, 36 and 37 have no numeric form here and go to the base class like
                    // any other unlisted type.
                    return base.dValue(R);
            }
        }
    }
}
