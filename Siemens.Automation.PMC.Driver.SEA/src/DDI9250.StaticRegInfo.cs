/*
 * Builds the driver's static register table: one RegInfoList with 429 slots, each filled by an
 * InitStaticReg call that gets a display name, a short name, the slot index, a width-like count, a
 * numeric code and a category. Some entries then get a Strings/StrValues table that pairs each
 * display text with a raw value. Binary status entries also get a BitMasks array whose items line
 * up with those two arrays. Entries are added in ascending index order, grouped as realtime,
 * configuration, command, min/max and setpoint entries. Any exception is written to the Windows
 * Application event log, and a final pass logs the first slot still null.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes;
using Driver.LORVILIX;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDI9250:DDI
    {
        /// <summary>
        /// Must run before anything reads RegInfos by index, because this is the only place the
        /// table is filled. It touches only the static RegInfos field and returns nothing. Running
        /// it again reuses the existing list and repeats every call below. Each string table is
        /// built as a fresh array rather than appended to, so a repeat call leaves one table per
        /// entry, not two. The method never throws. Failures show up only as event log entries,
        /// after which the table may be partly filled.
        /// </summary>
        public static void InitStaticRegInfo()
        {
            // Slot count for the table and the upper bound of the check loop at the end. The last
            // index filled below is 428, so the 429 here equals that index plus one. Adding an
            // entry at index 429 or later needs this raised too. Otherwise the list is created
            // with too little room, and the closing loop never looks at the new slot.
            int maxRegs = 429;

            // Everything that fills the table sits in one try block. The first exception stops all
            // later calls, so every slot after the failing line stays as it was. Execution then
            // goes to the catch and on to the null check loop rather than out of the method.
            try
            {
                // Creates the list only on the first call. When RegInfos already holds a list,
                // that list is kept and the calls below run against it again. The size of a reused
                // list is whatever it was created with, not a fresh maxRegs.
                if (RegInfos == null)
                {
                    RegInfos = new RegInfoList(maxRegs);
                }

                // Indices 0 to 38 form the first realtime block. Across the whole method the third
                // argument is the slot index. The string-table lines that follow some calls read
                // RegInfos at that same index, and the final loop expects every slot from 0 to 428
                // to be non-null, so each call must fill exactly the slot it names. Display names
                // repeat elsewhere in the table (for example "kW" at 19 and 143), so only the
                // short name and the index tell such entries apart.
                InitStaticReg("Volts Phase A", "VPhA", 0, 2, 18, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase B", "VPhB", 1, 2, 18, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase C", "VPhC", 2, 2, 18, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase A", "APhA", 3, 2, 19, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase B", "APhB", 4, 2, 19, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase C", "APhC", 5, 2, 19, RegCategories.REG_REALTIME);
                // Per-phase values come in A, B, C triples at consecutive indices. For example,
                // the kW triple sits at 6, 7 and 8, followed by the kvar triple at 9 to 11 and the
                // kVA triple at 12 to 14. Every entry in a triple gets the same fourth and fifth
                // arguments.
                InitStaticReg("kW Phase A", "kWPhA", 6, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kW Phase B", "kWPhB", 7, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kW Phase C", "kWPhC", 8, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kvar Phase A", "kvarPhA", 9, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kvar Phase B", "kvarPhB", 10, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kvar Phase C", "kvarPhC", 11, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kVA Phase A", "kVAPhA", 12, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kVA Phase B", "kVAPhB", 13, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kVA Phase C", "kVAPhC", 14, 2, 21, RegCategories.REG_REALTIME);
                // Indices 15 to 17 are per phase, and 18 is the overall value. All four take 23 as
                // the fifth argument, as do the other power factor entries in this method except
                // the min and max ones at 218 and 230, which take 24.
                InitStaticReg("Power Factor Phase A", "PFPhA", 15, 2, 23, RegCategories.REG_REALTIME);
                InitStaticReg("Power Factor Phase B", "PFPhB", 16, 2, 23, RegCategories.REG_REALTIME);
                InitStaticReg("Power Factor Phase C", "PFPhC", 17, 2, 23, RegCategories.REG_REALTIME);
                InitStaticReg("Power Factor", "PF", 18, 2, 23, RegCategories.REG_REALTIME);
                // The three totals at 19, 20 and 21 share the fifth argument 21 with the per-phase
                // kW, kvar and kVA entries above. The later kVA entries from 134 on use 20
                // instead.
                InitStaticReg("kW", "kW", 19, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kvar", "kvar", 20, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kVA", "kVA", 21, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Neutral", "AmpN", 22, 2, 19, RegCategories.REG_REALTIME);
                InitStaticReg("Frequency", "Freq", 23, 2, 26, RegCategories.REG_REALTIME);
                // Demand entries at 24 to 30 keep the width of 2 used by most of this block. The
                // three phase-demand entries at 28 to 30 carry an x prefix in their short names
                // and share 19 with the amps entries.
                InitStaticReg("Max kW Demand", "MaxkWD", 24, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("Acc kW Demand", "AcckWD", 25, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("Min kVA Demand", "MinkVAD", 26, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("Acc kVA Demand", "AcckVAD", 27, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("Max Amps Phase A Demand", "xMaxAPhAD", 28, 2, 19, RegCategories.REG_REALTIME);
                InitStaticReg("Max Amps Phase B Demand", "xMaxAPhBD", 29, 2, 19, RegCategories.REG_REALTIME);
                InitStaticReg("Max Amps Phase C Demand", "xMaxAPhCD", 30, 2, 19, RegCategories.REG_REALTIME);
                // Indices 31 to 35 are the first entries with 4 as the fourth argument. The same
                // value is later given to the counters, the energy entries from 195 to 208, the
                // setpoint limits and the min/max parameter values. Every other register here
                // takes 2, except the two communication entries at the end, which take 1. Note
                // that the short name at 35 differs from the one at 199 only in letter case.
                InitStaticReg("kWh", "kWh", 31, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("kWh Reverse", "kWhR", 32, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("kvarh", "pvarh", 33, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("kvarh Reverse", "nvarh", 34, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("kVAh", "kvah", 35, 4, 25, RegCategories.REG_REALTIME);
                // These three demand entries close the first realtime block. The next index, 39,
                // starts the configuration entries, so the realtime block covers 39 slots in
                // total.
                InitStaticReg("kW Demand", "kWD", 36, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kVA Demand", "kVAD", 37, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("PF @ Max kVA Dmd", "PFkVAD", 38, 2, 23, RegCategories.REG_REALTIME);

                // Configuration Registers
                InitStaticReg("Wiring Mode", "WireMode", 39, 2, 8, RegCategories.REG_CONFIG);
                // Wiring Mode is the first entry with a string table. The pattern repeats for
                // every such entry: set NumStrings, then allocate Strings and StrValues with that
                // same length, then fill position i of both arrays together. NumStrings and both
                // array lengths have to agree. Adding a text means raising all three counts, or
                // the extra index throws IndexOutOfRangeException and the catch ends the whole
                // initialisation.
                RegInfos[39].NumStrings = 7;
                RegInfos[39].Strings = new String[7];
                RegInfos[39].StrValues = new int[7];
                // Here each position holds the same number as its value, so raw value 0 pairs with
                // position 0 and raw value 6 with position 6. The texts are kept as written. Any
                // raw value above 6 has no matching text in this table.
                RegInfos[39].Strings[0] = "3OP2"; RegInfos[39].StrValues[0] = 0;
                RegInfos[39].Strings[1] = "4LN3"; RegInfos[39].StrValues[1] = 1;
                RegInfos[39].Strings[2] = "3DIR2"; RegInfos[39].StrValues[2] = 2;
                RegInfos[39].Strings[3] = "4LL3"; RegInfos[39].StrValues[3] = 3;
                RegInfos[39].Strings[4] = "3OP3"; RegInfos[39].StrValues[4] = 4;
                RegInfos[39].Strings[5] = "3LN3"; RegInfos[39].StrValues[5] = 5;
                RegInfos[39].Strings[6] = "3LL3"; RegInfos[39].StrValues[6] = 6;

                // Configuration entries without a string table take either 15 or 16 as the fifth
                // argument. The entries with a string table take 8. Only the category and that
                // argument separate them from realtime entries at the call site.
                InitStaticReg("PT Ratio", "PTRatio", 40, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("CT Primary Amps", "CTPrimAmps", 41, 2, 15, RegCategories.REG_CONFIG);
                InitStaticReg("Power Dmd Period", "PwrDmdPd", 42, 2, 28, RegCategories.REG_CONFIG);
                InitStaticReg("V/A Dmd Period", "VADmdPd", 43, 2, 15, RegCategories.REG_CONFIG);
                InitStaticReg("Avg Buf Size", "AvgBufSz", 44, 2, 15, RegCategories.REG_CONFIG);
                InitStaticReg("Reset en/disable", "Rst10", 45, 2, 8, RegCategories.REG_CONFIG);
                // A two-value table: 0 pairs with "disable" and 1 with "enable". Entry 50 below
                // repeats exactly this table, while entry 48 uses the same two values with
                // different texts.
                RegInfos[45].NumStrings = 2;
                RegInfos[45].Strings = new String[2];
                RegInfos[45].StrValues = new int[2];
                RegInfos[45].Strings[0] = "disable"; RegInfos[45].StrValues[0] = 0;
                RegInfos[45].Strings[1] = "enable"; RegInfos[45].StrValues[1] = 1;

                InitStaticReg("Num Demand Periods", "NumDmdPd", 46, 2, 15, RegCategories.REG_CONFIG);
                InitStaticReg("Nominal Frequency", "NomFrq", 47, 2, 15, RegCategories.REG_CONFIG);
                InitStaticReg("Power Calc Mode", "PCMode", 48, 2, 8, RegCategories.REG_CONFIG);
                RegInfos[48].NumStrings = 2;
                RegInfos[48].Strings = new String[2];
                RegInfos[48].StrValues = new int[2];
                RegInfos[48].Strings[0] = "reactive"; RegInfos[48].StrValues[0] = 0;
                RegInfos[48].Strings[1] = "non-reactive"; RegInfos[48].StrValues[1] = 1;

                InitStaticReg("Energy Rollover Value", "ERVal", 49, 2, 8, RegCategories.REG_CONFIG);
                // Five rollover choices, coded 0 to 4 in the same order as their positions. For
                // example, raw value 2 pairs with "1,000,000" at position 2. The texts contain
                // thousands separators, so they are display strings, not numbers to parse back.
                RegInfos[49].NumStrings = 5;
                RegInfos[49].Strings = new String[5];
                RegInfos[49].StrValues = new int[5];
                RegInfos[49].Strings[0] = "10,000"; RegInfos[49].StrValues[0] = 0;
                RegInfos[49].Strings[1] = "100,000"; RegInfos[49].StrValues[1] = 1;
                RegInfos[49].Strings[2] = "1,000,000"; RegInfos[49].StrValues[2] = 2;
                RegInfos[49].Strings[3] = "10,000,000"; RegInfos[49].StrValues[3] = 3;
                RegInfos[49].Strings[4] = "100,000,000"; RegInfos[49].StrValues[4] = 4;

                InitStaticReg("Phase Energy Calculation Mode", "PHECMode", 50, 2, 8, RegCategories.REG_CONFIG);
                RegInfos[50].NumStrings = 2;
                RegInfos[50].Strings = new String[2];
                RegInfos[50].StrValues = new int[2];
                RegInfos[50].Strings[0] = "disable"; RegInfos[50].StrValues[0] = 0;
                RegInfos[50].Strings[1] = "enable"; RegInfos[50].StrValues[1] = 1;

                InitStaticReg("Interface", "Iface", 51, 2, 8, RegCategories.REG_CONFIG);
                // The only table with a single text. Its one position carries value 2, not 0, so
                // position and value differ here. Raw value 2 is the only one that has a label,
                // and 0 or 1 would find no match in this table.
                RegInfos[51].NumStrings = 1;
                RegInfos[51].Strings = new String[1];
                RegInfos[51].StrValues = new int[1];
                RegInfos[51].Strings[0] = "RS-485"; RegInfos[51].StrValues[0] = 2;

                InitStaticReg("Address", "Addr", 52, 2, 15, RegCategories.REG_CONFIG);
                InitStaticReg("Baud Rate", "Baud", 53, 2, 8, RegCategories.REG_CONFIG);
                // Baud rates are stored as codes 0 to 7, not as the rates themselves. For example,
                // raw code 6 pairs with "9600" and code 7 with "19200". Adding a faster rate means
                // a ninth slot in all three arrays and a raise of NumStrings to 9.
                RegInfos[53].NumStrings = 8;
                RegInfos[53].Strings = new String[8];
                RegInfos[53].StrValues = new int[8];
                RegInfos[53].Strings[0] = "110"; RegInfos[53].StrValues[0] = 0;
                RegInfos[53].Strings[1] = "300"; RegInfos[53].StrValues[1] = 1;
                RegInfos[53].Strings[2] = "600"; RegInfos[53].StrValues[2] = 2;
                RegInfos[53].Strings[3] = "1200"; RegInfos[53].StrValues[3] = 3;
                RegInfos[53].Strings[4] = "2400"; RegInfos[53].StrValues[4] = 4;
                RegInfos[53].Strings[5] = "4800"; RegInfos[53].StrValues[5] = 5;
                RegInfos[53].Strings[6] = "9600"; RegInfos[53].StrValues[6] = 6;
                RegInfos[53].Strings[7] = "19200"; RegInfos[53].StrValues[7] = 7;

                InitStaticReg("Data Format", "DataFmt", 54, 2, 8, RegCategories.REG_CONFIG);
                // Values start at 1, so position 0 pairs with value 1 ("8N") and position 1 with
                // value 2 ("8E"). A raw value of 0 has no entry. Any code that treats a value as
                // an index into Strings would show the wrong text here.
                RegInfos[54].NumStrings = 2;
                RegInfos[54].Strings = new String[2];
                RegInfos[54].StrValues = new int[2];
                RegInfos[54].Strings[0] = "8N"; RegInfos[54].StrValues[0] = 1;
                RegInfos[54].Strings[1] = "8E"; RegInfos[54].StrValues[1] = 2;

                // Command Registers
                InitStaticReg("Clear Total Energy Reg", "ClrER", 55, 2, 15, RegCategories.REG_COMMAND);
                // Command entries run from 55 to 60 and use the REG_COMMAND category. Only 56 and
                // 57 get string tables. The others take 15 as the fifth argument and have no
                // texts.
                InitStaticReg("Clear Total Max Dmd Reg", "ClrTMDR", 56, 2, 8, RegCategories.REG_COMMAND);
                RegInfos[56].NumStrings = 3;
                RegInfos[56].Strings = new String[3];
                RegInfos[56].StrValues = new int[3];
                RegInfos[56].Strings[0] = "all"; RegInfos[56].StrValues[0] = 0;
                RegInfos[56].Strings[1] = "power"; RegInfos[56].StrValues[1] = 1;
                RegInfos[56].Strings[2] = "volt/ampere"; RegInfos[56].StrValues[2] = 2;

                InitStaticReg("Clear Event/Time Counters", "ClrETC", 57, 2, 8, RegCategories.REG_COMMAND);
                // Five choices, coded 0 for "all counters" and 1 to 4 for the single counters, so
                // counter n has code n. The four counters named here match the four Counter
                // entries at 118 to 121.
                RegInfos[57].NumStrings = 5;
                RegInfos[57].Strings = new String[5];
                RegInfos[57].StrValues = new int[5];
                RegInfos[57].Strings[0] = "all counters"; RegInfos[57].StrValues[0] = 0;
                RegInfos[57].Strings[1] = "counter #1"; RegInfos[57].StrValues[1] = 1;
                RegInfos[57].Strings[2] = "counter #2"; RegInfos[57].StrValues[2] = 2;
                RegInfos[57].Strings[3] = "counter #3"; RegInfos[57].StrValues[3] = 3;
                RegInfos[57].Strings[4] = "counter #4"; RegInfos[57].StrValues[4] = 4;

                // These three command entries close the command block at 60. Index 61 starts the
                // status entries, which mix plain realtime values with REG_BINARY_STAT entries
                // that carry bit masks.
                InitStaticReg("Clear Min/Max Log", "ClrMinMax", 58, 2, 15, RegCategories.REG_COMMAND);
                InitStaticReg("Sync Power Dmd Ival", "SyncPDInt", 59, 2, 15, RegCategories.REG_COMMAND);
                InitStaticReg("Instrument Reset", "InstrRst", 60, 2, 15, RegCategories.REG_COMMAND);

                // Realtime Registers
                InitStaticReg("Relay Status", "RlySts", 61, 2, 12, RegCategories.REG_BINARY_STAT);
                // Binary status entries add a BitMasks array of the same length as Strings and
                // StrValues. Both items here carry mask 0x0080. StrValues are 0 and 0x0080, the
                // only two results of ANDing a word with that single-bit mask, so the pair covers
                // both states of that bit.
                RegInfos[61].BitMasks = new ushort[2];
                RegInfos[61].NumStrings = 2;
                RegInfos[61].Strings = new String[2];
                RegInfos[61].StrValues = new int[2];
                // In this entry, value 0 pairs with "operated" and value 0x0080 with "released".
                // That is the opposite orientation from entries 70, 72 to 87 and 117, where 0
                // pairs with "released". Copying one block to make another entry needs the
                // orientation checked, not assumed.
                RegInfos[61].Strings[0] = "operated"; RegInfos[61].StrValues[0] = 0; RegInfos[61].BitMasks[0] = 0x0080;
                RegInfos[61].Strings[1] = "released"; RegInfos[61].StrValues[1] = 0x0080; RegInfos[61].BitMasks[1] = 0x0080;
                // Entries 62, 63 and 68 are plain numeric values with 15 as the fifth argument and
                // no string table, placed among binary status entries of the same realtime
                // section.
                InitStaticReg("Firmware Revision", "FWareRev", 62, 2, 15, RegCategories.REG_REALTIME);
                InitStaticReg("Instrument Options 1", "InstrOp1", 63, 2, 15, RegCategories.REG_REALTIME);
                InitStaticReg("120V Option", "120VOption", 64, 2, 12, RegCategories.REG_BINARY_STAT);
                // Four option entries, 64 to 67, each test one bit: 0x0001, 0x0002, 0x0020 and
                // 0x0400 in turn. Each follows the same two-item layout, with value 0 for the bit
                // clear and the mask itself for the bit set.
                RegInfos[64].BitMasks = new ushort[2];
                RegInfos[64].NumStrings = 2;
                RegInfos[64].Strings = new String[2];
                RegInfos[64].StrValues = new int[2];
                // The text for the clear state is a single space, not an empty string, so a
                // cleared option still produces a non-empty label. Entries 65, 66 and 67 use the
                // same single space.
                RegInfos[64].Strings[0] = " "; RegInfos[64].StrValues[0] = 0; RegInfos[64].BitMasks[0] = 0x0001;
                RegInfos[64].Strings[1] = "120V option"; RegInfos[64].StrValues[1] = 0x0001; RegInfos[64].BitMasks[1] = 0x0001;

                InitStaticReg("690V Option", "690VOption", 65, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[65].BitMasks = new ushort[2];
                RegInfos[65].NumStrings = 2;
                RegInfos[65].Strings = new String[2];
                RegInfos[65].StrValues = new int[2];
                RegInfos[65].Strings[0] = " "; RegInfos[65].StrValues[0] = 0; RegInfos[65].BitMasks[0] = 0x0002;
                RegInfos[65].Strings[1] = "690V option"; RegInfos[65].StrValues[1] = 0x0002; RegInfos[65].BitMasks[1] = 0x0002;

                InitStaticReg("150% Overcurrent", "AOR", 66, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[66].BitMasks = new ushort[2];
                RegInfos[66].NumStrings = 2;
                RegInfos[66].Strings = new String[2];
                RegInfos[66].StrValues = new int[2];
                RegInfos[66].Strings[0] = " "; RegInfos[66].StrValues[0] = 0; RegInfos[66].BitMasks[0] = 0x0020;
                RegInfos[66].Strings[1] = "150% current over-range"; RegInfos[66].StrValues[1] = 0x0020; RegInfos[66].BitMasks[1] = 0x0020;

                InitStaticReg("Relays Option", "RltOp", 67, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[67].BitMasks = new ushort[2];
                RegInfos[67].NumStrings = 2;
                RegInfos[67].Strings = new String[2];
                RegInfos[67].StrValues = new int[2];
                RegInfos[67].Strings[0] = " "; RegInfos[67].StrValues[0] = 0; RegInfos[67].BitMasks[0] = 0x0400;
                RegInfos[67].Strings[1] = "Relays Option"; RegInfos[67].StrValues[1] = 0x0400; RegInfos[67].BitMasks[1] = 0x0400;
                InitStaticReg("Instrument Options 2", "InstrOp2", 68, 2, 15, RegCategories.REG_REALTIME);
                InitStaticReg("Number of Relays", "NumRlys", 69, 2, 12, RegCategories.REG_REALTIME);
                // Unlike the single-bit entries, all four masks are 0x03, so the four values 0 to
                // 3 cover every result of ANDing with that mask. The text is the value plus one:
                // for a raw word whose low two bits are binary 10, the AND gives 0x02, which pairs
                // with "3". This entry keeps the REG_REALTIME category while carrying masks.
                RegInfos[69].BitMasks = new ushort[4];
                RegInfos[69].NumStrings = 4;
                RegInfos[69].Strings = new String[4];
                RegInfos[69].StrValues = new int[4];
                RegInfos[69].Strings[0] = "1"; RegInfos[69].StrValues[0] = 0x00; RegInfos[69].BitMasks[0] = 0x03;
                RegInfos[69].Strings[1] = "2"; RegInfos[69].StrValues[1] = 0x01; RegInfos[69].BitMasks[1] = 0x03;
                RegInfos[69].Strings[2] = "3"; RegInfos[69].StrValues[2] = 0x02; RegInfos[69].BitMasks[2] = 0x03;
                RegInfos[69].Strings[3] = "4"; RegInfos[69].StrValues[3] = 0x03; RegInfos[69].BitMasks[3] = 0x03;

                InitStaticReg("Relay Status", "xRlySts", 70, 2, 12, RegCategories.REG_BINARY_STAT);
                // Value 0 pairs with "released" and mask 0x0001 with "operated". Entry 117 repeats
                // this exact layout under another short name, and entry 61 uses the opposite
                // orientation.
                RegInfos[70].BitMasks = new ushort[2];
                RegInfos[70].NumStrings = 2;
                RegInfos[70].Strings = new String[2];
                RegInfos[70].StrValues = new int[2];
                RegInfos[70].Strings[0] = "released"; RegInfos[70].StrValues[0] = 0; RegInfos[70].BitMasks[0] = 0x0001;
                RegInfos[70].Strings[1] = "operated"; RegInfos[70].StrValues[1] = 0x0001; RegInfos[70].BitMasks[1] = 0x0001;

                // Entry 71 is the plain value, with no string table. Entries 72 to 87 split it
                // into sixteen single-bit statuses. Entry 89, with 90 to 105, follows the same
                // plain-then-bits layout.
                InitStaticReg("SetPoint Status", "xSetpSts", 71, 2, 15, RegCategories.REG_REALTIME);
                InitStaticReg("Setpoint 1 Status", "Setp1Sts", 72, 2, 12, RegCategories.REG_BINARY_STAT);
                // Setpoint n tests mask 1 shifted left by n minus 1. For example, setpoint 1 uses
                // 0x0001, setpoint 5 uses 0x0010 and setpoint 16 uses 0x8000. Together the sixteen
                // entries use every bit of a ushort exactly once.
                RegInfos[72].BitMasks = new ushort[2];
                RegInfos[72].NumStrings = 2;
                RegInfos[72].Strings = new String[2];
                RegInfos[72].StrValues = new int[2];
                RegInfos[72].Strings[0] = "released"; RegInfos[72].StrValues[0] = 0; RegInfos[72].BitMasks[0] = 0x0001;
                RegInfos[72].Strings[1] = "operated"; RegInfos[72].StrValues[1] = 0x0001; RegInfos[72].BitMasks[1] = 0x0001;

                InitStaticReg("Setpoint 2 Status", "Setp2Sts", 73, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[73].BitMasks = new ushort[2];
                RegInfos[73].NumStrings = 2;
                RegInfos[73].Strings = new String[2];
                RegInfos[73].StrValues = new int[2];
                RegInfos[73].Strings[0] = "released"; RegInfos[73].StrValues[0] = 0; RegInfos[73].BitMasks[0] = 0x0002;
                RegInfos[73].Strings[1] = "operated"; RegInfos[73].StrValues[1] = 0x0002; RegInfos[73].BitMasks[1] = 0x0002;

                InitStaticReg("Setpoint 3 Status", "Setp3Sts", 74, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[74].BitMasks = new ushort[2];
                RegInfos[74].NumStrings = 2;
                RegInfos[74].Strings = new String[2];
                RegInfos[74].StrValues = new int[2];
                RegInfos[74].Strings[0] = "released"; RegInfos[74].StrValues[0] = 0; RegInfos[74].BitMasks[0] = 0x0004;
                RegInfos[74].Strings[1] = "operated"; RegInfos[74].StrValues[1] = 0x0004; RegInfos[74].BitMasks[1] = 0x0004;

                InitStaticReg("Setpoint 4 Status", "Setp4Sts", 75, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[75].BitMasks = new ushort[2];
                RegInfos[75].NumStrings = 2;
                RegInfos[75].Strings = new String[2];
                RegInfos[75].StrValues = new int[2];
                RegInfos[75].Strings[0] = "released"; RegInfos[75].StrValues[0] = 0; RegInfos[75].BitMasks[0] = 0x0008;
                RegInfos[75].Strings[1] = "operated"; RegInfos[75].StrValues[1] = 0x0008; RegInfos[75].BitMasks[1] = 0x0008;

                InitStaticReg("Setpoint 5 Status", "Setp5Sts", 76, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[76].BitMasks = new ushort[2];
                RegInfos[76].NumStrings = 2;
                RegInfos[76].Strings = new String[2];
                RegInfos[76].StrValues = new int[2];
                RegInfos[76].Strings[0] = "released"; RegInfos[76].StrValues[0] = 0; RegInfos[76].BitMasks[0] = 0x0010;
                RegInfos[76].Strings[1] = "operated"; RegInfos[76].StrValues[1] = 0x0010; RegInfos[76].BitMasks[1] = 0x0010;

                InitStaticReg("Setpoint 6 Status", "Setp6Sts", 77, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[77].BitMasks = new ushort[2];
                RegInfos[77].NumStrings = 2;
                RegInfos[77].Strings = new String[2];
                RegInfos[77].StrValues = new int[2];
                RegInfos[77].Strings[0] = "released"; RegInfos[77].StrValues[0] = 0; RegInfos[77].BitMasks[0] = 0x0020;
                RegInfos[77].Strings[1] = "operated"; RegInfos[77].StrValues[1] = 0x0020; RegInfos[77].BitMasks[1] = 0x0020;

                InitStaticReg("Setpoint 7 Status", "Setp7Sts", 78, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[78].BitMasks = new ushort[2];
                RegInfos[78].NumStrings = 2;
                RegInfos[78].Strings = new String[2];
                RegInfos[78].StrValues = new int[2];
                RegInfos[78].Strings[0] = "released"; RegInfos[78].StrValues[0] = 0; RegInfos[78].BitMasks[0] = 0x0040;
                RegInfos[78].Strings[1] = "operated"; RegInfos[78].StrValues[1] = 0x0040; RegInfos[78].BitMasks[1] = 0x0040;

                InitStaticReg("Setpoint 8 Status", "Setp8Sts", 79, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[79].BitMasks = new ushort[2];
                RegInfos[79].NumStrings = 2;
                RegInfos[79].Strings = new String[2];
                RegInfos[79].StrValues = new int[2];
                RegInfos[79].Strings[0] = "released"; RegInfos[79].StrValues[0] = 0; RegInfos[79].BitMasks[0] = 0x0080;
                RegInfos[79].Strings[1] = "operated"; RegInfos[79].StrValues[1] = 0x0080; RegInfos[79].BitMasks[1] = 0x0080;

                InitStaticReg("Setpoint 9 Status", "Setp9Sts", 80, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[80].BitMasks = new ushort[2];
                RegInfos[80].NumStrings = 2;
                RegInfos[80].Strings = new String[2];
                RegInfos[80].StrValues = new int[2];
                RegInfos[80].Strings[0] = "released"; RegInfos[80].StrValues[0] = 0; RegInfos[80].BitMasks[0] = 0x0100;
                RegInfos[80].Strings[1] = "operated"; RegInfos[80].StrValues[1] = 0x0100; RegInfos[80].BitMasks[1] = 0x0100;

                InitStaticReg("Setpoint 10 Status", "Setp10Sts", 81, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[81].BitMasks = new ushort[2];
                RegInfos[81].NumStrings = 2;
                RegInfos[81].Strings = new String[2];
                RegInfos[81].StrValues = new int[2];
                RegInfos[81].Strings[0] = "released"; RegInfos[81].StrValues[0] = 0; RegInfos[81].BitMasks[0] = 0x0200;
                RegInfos[81].Strings[1] = "operated"; RegInfos[81].StrValues[1] = 0x0200; RegInfos[81].BitMasks[1] = 0x0200;

                InitStaticReg("Setpoint 11 Status", "Setp11Sts", 82, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[82].BitMasks = new ushort[2];
                RegInfos[82].NumStrings = 2;
                RegInfos[82].Strings = new String[2];
                RegInfos[82].StrValues = new int[2];
                RegInfos[82].Strings[0] = "released"; RegInfos[82].StrValues[0] = 0; RegInfos[82].BitMasks[0] = 0x0400;
                RegInfos[82].Strings[1] = "operated"; RegInfos[82].StrValues[1] = 0x0400; RegInfos[82].BitMasks[1] = 0x0400;

                InitStaticReg("Setpoint 12 Status", "Setp12Sts", 83, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[83].BitMasks = new ushort[2];
                RegInfos[83].NumStrings = 2;
                RegInfos[83].Strings = new String[2];
                RegInfos[83].StrValues = new int[2];
                RegInfos[83].Strings[0] = "released"; RegInfos[83].StrValues[0] = 0; RegInfos[83].BitMasks[0] = 0x0800;
                RegInfos[83].Strings[1] = "operated"; RegInfos[83].StrValues[1] = 0x0800; RegInfos[83].BitMasks[1] = 0x0800;

                InitStaticReg("Setpoint 13 Status", "Setp13Sts", 84, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[84].BitMasks = new ushort[2];
                RegInfos[84].NumStrings = 2;
                RegInfos[84].Strings = new String[2];
                RegInfos[84].StrValues = new int[2];
                RegInfos[84].Strings[0] = "released"; RegInfos[84].StrValues[0] = 0; RegInfos[84].BitMasks[0] = 0x1000;
                RegInfos[84].Strings[1] = "operated"; RegInfos[84].StrValues[1] = 0x1000; RegInfos[84].BitMasks[1] = 0x1000;

                InitStaticReg("Setpoint 14 Status", "Setp14Sts", 85, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[85].BitMasks = new ushort[2];
                RegInfos[85].NumStrings = 2;
                RegInfos[85].Strings = new String[2];
                RegInfos[85].StrValues = new int[2];
                RegInfos[85].Strings[0] = "released"; RegInfos[85].StrValues[0] = 0; RegInfos[85].BitMasks[0] = 0x2000;
                RegInfos[85].Strings[1] = "operated"; RegInfos[85].StrValues[1] = 0x2000; RegInfos[85].BitMasks[1] = 0x2000;

                InitStaticReg("Setpoint 15 Status", "Setp15Sts", 86, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[86].BitMasks = new ushort[2];
                RegInfos[86].NumStrings = 2;
                RegInfos[86].Strings = new String[2];
                RegInfos[86].StrValues = new int[2];
                RegInfos[86].Strings[0] = "released"; RegInfos[86].StrValues[0] = 0; RegInfos[86].BitMasks[0] = 0x4000;
                RegInfos[86].Strings[1] = "operated"; RegInfos[86].StrValues[1] = 0x4000; RegInfos[86].BitMasks[1] = 0x4000;

                InitStaticReg("Setpoint 16 Status", "Setp16Sts", 87, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[87].BitMasks = new ushort[2];
                RegInfos[87].NumStrings = 2;
                RegInfos[87].Strings = new String[2];
                RegInfos[87].StrValues = new int[2];
                RegInfos[87].Strings[0] = "released"; RegInfos[87].StrValues[0] = 0; RegInfos[87].BitMasks[0] = 0x8000;
                RegInfos[87].Strings[1] = "operated"; RegInfos[87].StrValues[1] = 0x8000; RegInfos[87].BitMasks[1] = 0x8000;

                InitStaticReg("Log Status", "xLogSts", 88, 2, 12, RegCategories.REG_BINARY_STAT);
                // A single-bit entry on mask 0x0002. Its texts read "no new logs" for 0 and "new
                // logs recorded" for 0x0002.
                RegInfos[88].BitMasks = new ushort[2];
                RegInfos[88].NumStrings = 2;
                RegInfos[88].Strings = new String[2];
                RegInfos[88].StrValues = new int[2];
                RegInfos[88].Strings[0] = "no new logs"; RegInfos[88].StrValues[0] = 0; RegInfos[88].BitMasks[0] = 0x0002;
                RegInfos[88].Strings[1] = "new logs recorded"; RegInfos[88].StrValues[1] = 0x0002; RegInfos[88].BitMasks[1] = 0x0002;

                InitStaticReg("Setpoint Alarm Status", "xSetpAlSts", 89, 2, 15, RegCategories.REG_REALTIME);
                InitStaticReg("Setpoint Alarm 1 Status", "SetpAl1Sts", 90, 2, 12, RegCategories.REG_BINARY_STAT);
                // The sixteen alarm entries at 90 to 105 reuse the setpoint bit layout: alarm n
                // uses mask 1 shifted left by n minus 1, so alarm 9 gets 0x0100. They pair 0 with
                // "not operated" rather than "released".
                RegInfos[90].BitMasks = new ushort[2];
                RegInfos[90].NumStrings = 2;
                RegInfos[90].Strings = new String[2];
                RegInfos[90].StrValues = new int[2];
                RegInfos[90].Strings[0] = "not operated"; RegInfos[90].StrValues[0] = 0; RegInfos[90].BitMasks[0] = 0x0001;
                RegInfos[90].Strings[1] = "operated"; RegInfos[90].StrValues[1] = 0x0001; RegInfos[90].BitMasks[1] = 0x0001;

                InitStaticReg("Setpoint Alarm 2 Status", "SetpAl2Sts", 91, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[91].BitMasks = new ushort[2];
                RegInfos[91].NumStrings = 2;
                RegInfos[91].Strings = new String[2];
                RegInfos[91].StrValues = new int[2];
                RegInfos[91].Strings[0] = "not operated"; RegInfos[91].StrValues[0] = 0; RegInfos[91].BitMasks[0] = 0x0002;
                RegInfos[91].Strings[1] = "operated"; RegInfos[91].StrValues[1] = 0x0002; RegInfos[91].BitMasks[1] = 0x0002;

                InitStaticReg("Setpoint Alarm 3 Status", "SetpAl3Sts", 92, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[92].BitMasks = new ushort[2];
                RegInfos[92].NumStrings = 2;
                RegInfos[92].Strings = new String[2];
                RegInfos[92].StrValues = new int[2];
                RegInfos[92].Strings[0] = "not operated"; RegInfos[92].StrValues[0] = 0; RegInfos[92].BitMasks[0] = 0x0004;
                RegInfos[92].Strings[1] = "operated"; RegInfos[92].StrValues[1] = 0x0004; RegInfos[92].BitMasks[1] = 0x0004;

                InitStaticReg("Setpoint Alarm 4 Status", "SetpAl4Sts", 93, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[93].BitMasks = new ushort[2];
                RegInfos[93].NumStrings = 2;
                RegInfos[93].Strings = new String[2];
                RegInfos[93].StrValues = new int[2];
                RegInfos[93].Strings[0] = "not operated"; RegInfos[93].StrValues[0] = 0; RegInfos[93].BitMasks[0] = 0x0008;
                RegInfos[93].Strings[1] = "operated"; RegInfos[93].StrValues[1] = 0x0008; RegInfos[93].BitMasks[1] = 0x0008;

                InitStaticReg("Setpoint Alarm 5 Status", "SetpAl5Sts", 94, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[94].BitMasks = new ushort[2];
                RegInfos[94].NumStrings = 2;
                RegInfos[94].Strings = new String[2];
                RegInfos[94].StrValues = new int[2];
                RegInfos[94].Strings[0] = "not operated"; RegInfos[94].StrValues[0] = 0; RegInfos[94].BitMasks[0] = 0x0010;
                RegInfos[94].Strings[1] = "operated"; RegInfos[94].StrValues[1] = 0x0010; RegInfos[94].BitMasks[1] = 0x0010;

                InitStaticReg("Setpoint Alarm 6 Status", "SetpAl6Sts", 95, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[95].BitMasks = new ushort[2];
                RegInfos[95].NumStrings = 2;
                RegInfos[95].Strings = new String[2];
                RegInfos[95].StrValues = new int[2];
                RegInfos[95].Strings[0] = "not operated"; RegInfos[95].StrValues[0] = 0; RegInfos[95].BitMasks[0] = 0x0020;
                RegInfos[95].Strings[1] = "operated"; RegInfos[95].StrValues[1] = 0x0020; RegInfos[95].BitMasks[1] = 0x0020;

                InitStaticReg("Setpoint Alarm 7 Status", "SetpAl7Sts", 96, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[96].BitMasks = new ushort[2];
                RegInfos[96].NumStrings = 2;
                RegInfos[96].Strings = new String[2];
                RegInfos[96].StrValues = new int[2];
                RegInfos[96].Strings[0] = "not operated"; RegInfos[96].StrValues[0] = 0; RegInfos[96].BitMasks[0] = 0x0040;
                RegInfos[96].Strings[1] = "operated"; RegInfos[96].StrValues[1] = 0x0040; RegInfos[96].BitMasks[1] = 0x0040;

                InitStaticReg("Setpoint Alarm 8 Status", "SetpAl8Sts", 97, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[97].BitMasks = new ushort[2];
                RegInfos[97].NumStrings = 2;
                RegInfos[97].Strings = new String[2];
                RegInfos[97].StrValues = new int[2];
                RegInfos[97].Strings[0] = "not operated"; RegInfos[97].StrValues[0] = 0; RegInfos[97].BitMasks[0] = 0x0080;
                RegInfos[97].Strings[1] = "operated"; RegInfos[97].StrValues[1] = 0x0080; RegInfos[97].BitMasks[1] = 0x0080;

                InitStaticReg("Setpoint Alarm 9 Status", "SetpAl9Sts", 98, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[98].BitMasks = new ushort[2];
                RegInfos[98].NumStrings = 2;
                RegInfos[98].Strings = new String[2];
                RegInfos[98].StrValues = new int[2];
                RegInfos[98].Strings[0] = "not operated"; RegInfos[98].StrValues[0] = 0; RegInfos[98].BitMasks[0] = 0x0100;
                RegInfos[98].Strings[1] = "operated"; RegInfos[98].StrValues[1] = 0x0100; RegInfos[98].BitMasks[1] = 0x0100;

                InitStaticReg("Setpoint Alarm 10 Status", "SetpAl10Sts", 99, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[99].BitMasks = new ushort[2];
                RegInfos[99].NumStrings = 2;
                RegInfos[99].Strings = new String[2];
                RegInfos[99].StrValues = new int[2];
                RegInfos[99].Strings[0] = "not operated"; RegInfos[99].StrValues[0] = 0; RegInfos[99].BitMasks[0] = 0x0200;
                RegInfos[99].Strings[1] = "operated"; RegInfos[99].StrValues[1] = 0x0200; RegInfos[99].BitMasks[1] = 0x0200;

                InitStaticReg("Setpoint Alarm 11 Status", "SetpAl11Sts", 100, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[100].BitMasks = new ushort[2];
                RegInfos[100].NumStrings = 2;
                RegInfos[100].Strings = new String[2];
                RegInfos[100].StrValues = new int[2];
                RegInfos[100].Strings[0] = "not operated"; RegInfos[100].StrValues[0] = 0; RegInfos[100].BitMasks[0] = 0x0400;
                RegInfos[100].Strings[1] = "operated"; RegInfos[100].StrValues[1] = 0x0400; RegInfos[100].BitMasks[1] = 0x0400;

                InitStaticReg("Setpoint Alarm 12 Status", "SetpAl12Sts", 101, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[101].BitMasks = new ushort[2];
                RegInfos[101].NumStrings = 2;
                RegInfos[101].Strings = new String[2];
                RegInfos[101].StrValues = new int[2];
                RegInfos[101].Strings[0] = "not operated"; RegInfos[101].StrValues[0] = 0; RegInfos[101].BitMasks[0] = 0x0800;
                RegInfos[101].Strings[1] = "operated"; RegInfos[101].StrValues[1] = 0x0800; RegInfos[101].BitMasks[1] = 0x0800;

                InitStaticReg("Setpoint Alarm 13 Status", "SetpAl13Sts", 102, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[102].BitMasks = new ushort[2];
                RegInfos[102].NumStrings = 2;
                RegInfos[102].Strings = new String[2];
                RegInfos[102].StrValues = new int[2];
                RegInfos[102].Strings[0] = "not operated"; RegInfos[102].StrValues[0] = 0; RegInfos[102].BitMasks[0] = 0x1000;
                RegInfos[102].Strings[1] = "operated"; RegInfos[102].StrValues[1] = 0x1000; RegInfos[102].BitMasks[1] = 0x1000;

                InitStaticReg("Setpoint Alarm 14 Status", "SetpAl14Sts", 103, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[103].BitMasks = new ushort[2];
                RegInfos[103].NumStrings = 2;
                RegInfos[103].Strings = new String[2];
                RegInfos[103].StrValues = new int[2];
                RegInfos[103].Strings[0] = "not operated"; RegInfos[103].StrValues[0] = 0; RegInfos[103].BitMasks[0] = 0x2000;
                RegInfos[103].Strings[1] = "operated"; RegInfos[103].StrValues[1] = 0x2000; RegInfos[103].BitMasks[1] = 0x2000;

                InitStaticReg("Setpoint Alarm 15 Status", "SetpAl15Sts", 104, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[104].BitMasks = new ushort[2];
                RegInfos[104].NumStrings = 2;
                RegInfos[104].Strings = new String[2];
                RegInfos[104].StrValues = new int[2];
                RegInfos[104].Strings[0] = "not operated"; RegInfos[104].StrValues[0] = 0; RegInfos[104].BitMasks[0] = 0x4000;
                RegInfos[104].Strings[1] = "operated"; RegInfos[104].StrValues[1] = 0x4000; RegInfos[104].BitMasks[1] = 0x4000;

                InitStaticReg("Setpoint Alarm 16 Status", "SetpAl16Sts", 105, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[105].BitMasks = new ushort[2];
                RegInfos[105].NumStrings = 2;
                RegInfos[105].Strings = new String[2];
                RegInfos[105].StrValues = new int[2];
                RegInfos[105].Strings[0] = "not operated"; RegInfos[105].StrValues[0] = 0; RegInfos[105].BitMasks[0] = 0x8000;
                RegInfos[105].Strings[1] = "operated"; RegInfos[105].StrValues[1] = 0x8000; RegInfos[105].BitMasks[1] = 0x8000;

                // Entry 106 is plain, and entries 107 to 115 each test one bit. The masks used, in
                // order, are 0x0002, 0x0004, 0x0008, 0x0010, 0x0020, 0x0080, 0x0100, 0x0200 and
                // 0x0400. Bits 0x0001 and 0x0040 are not given an entry. In every self-check
                // entry, 0 pairs with "ok" and the mask with "error".
                InitStaticReg("Self-Check Alarm Status", "xSCAlSts", 106, 2, 15, RegCategories.REG_REALTIME);
                InitStaticReg("Self-check ROM", "SCROM", 107, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[107].BitMasks = new ushort[2];
                RegInfos[107].NumStrings = 2;
                RegInfos[107].Strings = new String[2];
                RegInfos[107].StrValues = new int[2];
                RegInfos[107].Strings[0] = "ok"; RegInfos[107].StrValues[0] = 0; RegInfos[107].BitMasks[0] = 0x0002;
                RegInfos[107].Strings[1] = "error"; RegInfos[107].StrValues[1] = 0x0002; RegInfos[107].BitMasks[1] = 0x0002;

                InitStaticReg("Self-check RAM", "SCRAM", 108, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[108].BitMasks = new ushort[2];
                RegInfos[108].NumStrings = 2;
                RegInfos[108].Strings = new String[2];
                RegInfos[108].StrValues = new int[2];
                RegInfos[108].Strings[0] = "ok"; RegInfos[108].StrValues[0] = 0; RegInfos[108].BitMasks[0] = 0x0004;
                RegInfos[108].Strings[1] = "error"; RegInfos[108].StrValues[1] = 0x0004; RegInfos[108].BitMasks[1] = 0x0004;

                InitStaticReg("Self-check Watchdog", "SCWDog", 109, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[109].BitMasks = new ushort[2];
                RegInfos[109].NumStrings = 2;
                RegInfos[109].Strings = new String[2];
                RegInfos[109].StrValues = new int[2];
                RegInfos[109].Strings[0] = "ok"; RegInfos[109].StrValues[0] = 0; RegInfos[109].BitMasks[0] = 0x0008;
                RegInfos[109].Strings[1] = "error"; RegInfos[109].StrValues[1] = 0x0008; RegInfos[109].BitMasks[1] = 0x0008;

                InitStaticReg("Self-check Sampling", "SCSamp", 110, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[110].BitMasks = new ushort[2];
                RegInfos[110].NumStrings = 2;
                RegInfos[110].Strings = new String[2];
                RegInfos[110].StrValues = new int[2];
                RegInfos[110].Strings[0] = "ok"; RegInfos[110].StrValues[0] = 0; RegInfos[110].BitMasks[0] = 0x0010;
                RegInfos[110].Strings[1] = "error"; RegInfos[110].StrValues[1] = 0x0010; RegInfos[110].BitMasks[1] = 0x0010;

                InitStaticReg("Self-check Out Of Control", "SCOOC", 111, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[111].BitMasks = new ushort[2];
                RegInfos[111].NumStrings = 2;
                RegInfos[111].Strings = new String[2];
                RegInfos[111].StrValues = new int[2];
                RegInfos[111].Strings[0] = "ok"; RegInfos[111].StrValues[0] = 0; RegInfos[111].BitMasks[0] = 0x0020;
                RegInfos[111].Strings[1] = "error"; RegInfos[111].StrValues[1] = 0x0020; RegInfos[111].BitMasks[1] = 0x0020;

                InitStaticReg("Self-check Timing", "SCTim", 112, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[112].BitMasks = new ushort[2];
                RegInfos[112].NumStrings = 2;
                RegInfos[112].Strings = new String[2];
                RegInfos[112].StrValues = new int[2];
                RegInfos[112].Strings[0] = "ok"; RegInfos[112].StrValues[0] = 0; RegInfos[112].BitMasks[0] = 0x0080;
                RegInfos[112].Strings[1] = "error"; RegInfos[112].StrValues[1] = 0x0080; RegInfos[112].BitMasks[1] = 0x0080;

                InitStaticReg("Self-check Loss of Power", "SCLOP", 113, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[113].BitMasks = new ushort[2];
                RegInfos[113].NumStrings = 2;
                RegInfos[113].Strings = new String[2];
                RegInfos[113].StrValues = new int[2];
                RegInfos[113].Strings[0] = "ok"; RegInfos[113].StrValues[0] = 0; RegInfos[113].BitMasks[0] = 0x0100;
                RegInfos[113].Strings[1] = "error"; RegInfos[113].StrValues[1] = 0x0100; RegInfos[113].BitMasks[1] = 0x0100;

                InitStaticReg("Self-check Ext Reset", "SCXRst", 114, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[114].BitMasks = new ushort[2];
                RegInfos[114].NumStrings = 2;
                RegInfos[114].Strings = new String[2];
                RegInfos[114].StrValues = new int[2];
                RegInfos[114].Strings[0] = "ok"; RegInfos[114].StrValues[0] = 0; RegInfos[114].BitMasks[0] = 0x0200;
                RegInfos[114].Strings[1] = "error"; RegInfos[114].StrValues[1] = 0x0200; RegInfos[114].BitMasks[1] = 0x0200;

                InitStaticReg("Self-check Config Corrpt", "SCCfgCpt", 115, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[115].BitMasks = new ushort[2];
                RegInfos[115].NumStrings = 2;
                RegInfos[115].Strings = new String[2];
                RegInfos[115].StrValues = new int[2];
                RegInfos[115].Strings[0] = "ok"; RegInfos[115].StrValues[0] = 0; RegInfos[115].BitMasks[0] = 0x0400;
                RegInfos[115].Strings[1] = "error"; RegInfos[115].StrValues[1] = 0x0400; RegInfos[115].BitMasks[1] = 0x0400;

                // Entry 116 takes the display and short name "None" with the plain realtime
                // layout. It still fills its slot, which the closing loop requires for every
                // index.
                InitStaticReg("None", "None", 116, 2, 15, RegCategories.REG_REALTIME);
                // A third "Relay Status" display name, after 61 and 70. Its short name differs
                // from both, and its bit layout matches entry 70.
                InitStaticReg("Relay Status", "xdRlySts", 117, 2, 12, RegCategories.REG_BINARY_STAT);
                RegInfos[117].BitMasks = new ushort[2];
                RegInfos[117].NumStrings = 2;
                RegInfos[117].Strings = new String[2];
                RegInfos[117].StrValues = new int[2];
                RegInfos[117].Strings[0] = "released"; RegInfos[117].StrValues[0] = 0; RegInfos[117].BitMasks[0] = 0x0001;
                RegInfos[117].Strings[1] = "operated"; RegInfos[117].StrValues[1] = 0x0001; RegInfos[117].BitMasks[1] = 0x0001;

                // Counters 1 to 4 sit at 118 to 121 with width 4, like the energy entries. Counter
                // n is at index 117 + n.
                InitStaticReg("Counter 1", "Count1", 118, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("Counter 2", "Count2", 119, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("Counter 3", "Count3", 120, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("Counter 4", "Count4", 121, 4, 25, RegCategories.REG_REALTIME);
                // Entries 122 to 150 are instantaneous values, and 151 to 179 repeat them as
                // averages in the same order. The average of any entry sits 29 slots later: for
                // example, 122 pairs with 151, 145 with 174 and 150 with 179. Inserting an entry
                // in one group without the other breaks that fixed offset.
                InitStaticReg("Volts Ph A", "xVPhA", 122, 2, 18, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Ph B", "xVPhB", 123, 2, 18, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Ph C", "xVPhC", 124, 2, 18, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Ph A", "xAPhA", 125, 2, 19, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Ph B", "xAPhB", 126, 2, 19, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Ph C", "xAPhC", 127, 2, 19, RegCategories.REG_REALTIME);
                InitStaticReg("kW Ph A", "xkWPhA", 128, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kW Ph B", "xkWPhB", 129, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kW Ph C", "xkWPhC", 130, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kvar Ph A", "xkvarPhA", 131, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kvar Ph B", "xkvarPhB", 132, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kvar Ph C", "xkvarPhC", 133, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kVA Ph A", "xkVAPhA", 134, 2, 20, RegCategories.REG_REALTIME);
                InitStaticReg("kVA Ph B", "xkVAPhB", 135, 2, 20, RegCategories.REG_REALTIME);
                InitStaticReg("kVA Ph C", "xkVAPhC", 136, 2, 20, RegCategories.REG_REALTIME);
                InitStaticReg("PF Ph A", "xPFPhA", 137, 2, 23, RegCategories.REG_REALTIME);
                InitStaticReg("PF Ph B", "xPFPhB", 138, 2, 23, RegCategories.REG_REALTIME);
                InitStaticReg("PF Ph C", "xPFPhC", 139, 2, 23, RegCategories.REG_REALTIME);
                // The line-to-line voltages AB, BC and CA at 140 to 142 come only in this block
                // and its average twin at 169 to 171. The first block at 0 to 38 has per-phase
                // voltages only.
                InitStaticReg("Volts Ph AB", "xVPhAB", 140, 2, 18, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Ph BC", "xVPhBC", 141, 2, 18, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Ph CA", "xVPhCA", 142, 2, 18, RegCategories.REG_REALTIME);
                InitStaticReg("kW", "xkW", 143, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kvar", "xkvar", 144, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("kVA", "xkVA", 145, 2, 20, RegCategories.REG_REALTIME);
                InitStaticReg("PF", "xPF", 146, 2, 23, RegCategories.REG_REALTIME);
                InitStaticReg("Aux Amps Neutral", "AuxANt", 147, 2, 19, RegCategories.REG_REALTIME);
                InitStaticReg("Aux Frequency", "AuxFrq", 148, 2, 27, RegCategories.REG_REALTIME);
                InitStaticReg("Aux Volts Unbalance", "AuxVUnb", 149, 2, 22, RegCategories.REG_REALTIME);
                InitStaticReg("Aux Amps Unbalance", "AuxAUnb", 150, 2, 22, RegCategories.REG_REALTIME);
                // The averages start here, 29 slots after 122. Each average keeps the fifth
                // argument of its instantaneous twin. For example, both kVA entries at 145 and 174
                // use 20, and both frequency entries at 148 and 177 use 27.
                InitStaticReg("Avg Volts Ph A", "AvgVPhA", 151, 2, 18, RegCategories.REG_REALTIME);
                InitStaticReg("Avg Volts Ph B", "AvgVPhB", 152, 2, 18, RegCategories.REG_REALTIME);
                InitStaticReg("Avg Volts Ph C", "AvgVPhC", 153, 2, 18, RegCategories.REG_REALTIME);
                InitStaticReg("Avg Amps Ph A", "AvgAPhA", 154, 2, 19, RegCategories.REG_REALTIME);
                InitStaticReg("Avg Amps Ph B", "AvgAPhB", 155, 2, 19, RegCategories.REG_REALTIME);
                InitStaticReg("Avg Amps Ph C", "AvgAPhC", 156, 2, 19, RegCategories.REG_REALTIME);
                InitStaticReg("Avg kW Ph A", "AvgkWPhA", 157, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("Avg kW Ph B", "AvgkWPhB", 158, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("Avg kW Ph C", "AvgkWPhC", 159, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("Avg kvar Ph A", "AvgkvarPhA", 160, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("Avg kvar Ph B", "AvgkvarPhB", 161, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("Avg kvar Ph C", "AvgkvarPhC", 162, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("Avg kVA Ph A", "AvgkVAPhA", 163, 2, 20, RegCategories.REG_REALTIME);
                InitStaticReg("Avg kVA Ph B", "AvgkVAPhB", 164, 2, 20, RegCategories.REG_REALTIME);
                InitStaticReg("Avg kVA Ph C", "AvgkVAPhC", 165, 2, 20, RegCategories.REG_REALTIME);
                InitStaticReg("Avg PF Ph A", "AvgPFPhA", 166, 2, 23, RegCategories.REG_REALTIME);
                InitStaticReg("Avg PF Ph B", "AvgPFPhB", 167, 2, 23, RegCategories.REG_REALTIME);
                InitStaticReg("Avg PF Ph C", "AvgPFPhC", 168, 2, 23, RegCategories.REG_REALTIME);
                InitStaticReg("Avg Volts Ph AB", "AvgVPhAB", 169, 2, 18, RegCategories.REG_REALTIME);
                InitStaticReg("Avg Volts Ph BC", "AvgVPhBC", 170, 2, 18, RegCategories.REG_REALTIME);
                InitStaticReg("Avg Volts Ph CA", "AvgVPhCA", 171, 2, 18, RegCategories.REG_REALTIME);
                InitStaticReg("Avg kW", "AvgkW", 172, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("Avg kvar", "Avgkvar", 173, 2, 21, RegCategories.REG_REALTIME);
                InitStaticReg("Avg kVA", "AvgkVA", 174, 2, 20, RegCategories.REG_REALTIME);
                InitStaticReg("Avg PF", "AvgPF", 175, 2, 23, RegCategories.REG_REALTIME);
                InitStaticReg("Avg Aux Amps Neutral", "AvgAuxANt", 176, 2, 19, RegCategories.REG_REALTIME);
                InitStaticReg("Avg Aux Frequency", "AvgAuxFrq", 177, 2, 27, RegCategories.REG_REALTIME);
                InitStaticReg("Avg Aux Volts Unb", "AvgAuxVUnb", 178, 2, 22, RegCategories.REG_REALTIME);
                InitStaticReg("Avg Aux Amps Unb", "AvgAuxAUnb", 179, 2, 22, RegCategories.REG_REALTIME);
                // Demand entries at 180 to 194 are all width 2. The last of them, 194, shares 23
                // with the power factor entries, and the rest use 18, 19 or 20.
                InitStaticReg("Volts Ph AB Dmd", "VPhABDmd", 180, 2, 18, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Ph BC Dmd", "VPhBCDmd", 181, 2, 18, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Ph CA Dmd", "VPhCADmd", 182, 2, 18, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Ph AB Dmd", "APhABDmd", 183, 2, 19, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Ph BC Dmd", "APhBCDmd", 184, 2, 19, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Ph CA Dmd", "APhCADmd", 185, 2, 19, RegCategories.REG_REALTIME);
                InitStaticReg("Blk kW Dmd", "BkkWDmd", 186, 2, 20, RegCategories.REG_REALTIME);
                InitStaticReg("Blk kVA Dmd", "BkkVADmd", 187, 2, 20, RegCategories.REG_REALTIME);
                InitStaticReg("SW kW Dmd", "SWkWDmd", 188, 2, 20, RegCategories.REG_REALTIME);
                InitStaticReg("SW kVA Dmd", "SWkVADmd", 189, 2, 20, RegCategories.REG_REALTIME);
                InitStaticReg("Acc kW Dmd in", "AkWDmdIn", 190, 2, 20, RegCategories.REG_REALTIME);
                InitStaticReg("Acc kVA Dmd in", "AkVADmdIn", 191, 2, 20, RegCategories.REG_REALTIME);
                InitStaticReg("Pred SW RP Dmd", "PSWkWDmd", 192, 2, 20, RegCategories.REG_REALTIME);
                InitStaticReg("Pred SW AP Dmd", "PSWkVADmd", 193, 2, 20, RegCategories.REG_REALTIME);
                InitStaticReg("PF@Max SW AP Dmd", "PFSWkVADmd", 194, 2, 23, RegCategories.REG_REALTIME);
                // Energy entries at 195 to 208 all take width 4. After the five totals come three
                // per-phase triples at 200 to 208, with phase A, B and C at consecutive indices in
                // each triple.
                InitStaticReg("kWh import", "kWhin", 195, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("kWh export", "kWhout", 196, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("kvarh import", "kvarhin", 197, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("kvarh export", "kvarhout", 198, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("kVAh", "kVAh", 199, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("kWh Ph A import", "kWhPhAin", 200, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("kWh Ph B import", "kWhPhBin", 201, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("kWh Ph C import", "kWhPhCin", 202, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("kvarh Ph A import", "kvarhPhAin", 203, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("kvarh Ph B import", "kvarhPhBin", 204, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("kvarh Ph C import", "kvarhPhCin", 205, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("kVAh Ph A import", "kVAhin", 206, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("kVAh Ph B import", "kVBhin", 207, 4, 25, RegCategories.REG_REALTIME);
                InitStaticReg("kVAh Ph C import", "kVChin", 208, 4, 25, RegCategories.REG_REALTIME);

                // Min/Max Registers
                InitStaticReg("Min Volts Ph A", "MinVPhA", 209, 2, 18, RegCategories.REG_MINMAX);
                // The min/max section fills 209 to 240 under REG_MINMAX. Minima run from 209 to
                // 220 and maxima from 221 to 232 in the same order, so each maximum sits 12 slots
                // after its minimum. For example, 209 pairs with 221, 215 with 227 and 220 with
                // 232.
                InitStaticReg("Min Volts Ph B", "MinVPhB", 210, 2, 18, RegCategories.REG_MINMAX);
                InitStaticReg("Min Volts Ph C", "MinVPhC", 211, 2, 18, RegCategories.REG_MINMAX);
                InitStaticReg("Min Amps Ph A", "MinAPhA", 212, 2, 19, RegCategories.REG_MINMAX);
                InitStaticReg("Min Amps Ph B", "MinAPhB", 213, 2, 19, RegCategories.REG_MINMAX);
                InitStaticReg("Min Amps Ph C", "MinAPhC", 214, 2, 19, RegCategories.REG_MINMAX);
                InitStaticReg("Min kW", "MinRP", 215, 2, 21, RegCategories.REG_MINMAX);
                InitStaticReg("Min kvar", "Minkvar", 216, 2, 21, RegCategories.REG_MINMAX);
                InitStaticReg("Min kVA", "MinAP", 217, 2, 20, RegCategories.REG_MINMAX);
                InitStaticReg("Min PF", "MinPF", 218, 2, 24, RegCategories.REG_MINMAX);
                InitStaticReg("Min Aux Amps Neutral", "MinAuxANt", 219, 2, 19, RegCategories.REG_MINMAX);
                InitStaticReg("Min Aux Frequency", "MinAuxFrq", 220, 2, 27, RegCategories.REG_MINMAX);
                // The maxima mirror the minima at plus 12, with the same fifth argument. Both
                // power factor extremes at 218 and 230 use 24, where every other power factor
                // entry here uses 23.
                InitStaticReg("Max Volts Ph A", "MaxVPhA", 221, 2, 18, RegCategories.REG_MINMAX);
                InitStaticReg("Max Volts Ph B", "MaxVPhB", 222, 2, 18, RegCategories.REG_MINMAX);
                InitStaticReg("Max Volts Ph C", "MaxVPhC", 223, 2, 18, RegCategories.REG_MINMAX);
                InitStaticReg("Max Amps Ph A", "MaxAPhA", 224, 2, 19, RegCategories.REG_MINMAX);
                InitStaticReg("Max Amps Ph B", "MaxAPhB", 225, 2, 19, RegCategories.REG_MINMAX);
                InitStaticReg("Max Amps Ph C", "MaxAPhC", 226, 2, 19, RegCategories.REG_MINMAX);
                InitStaticReg("Max kW", "MaxRP", 227, 2, 21, RegCategories.REG_MINMAX);
                InitStaticReg("Max kvar", "Maxkvar", 228, 2, 21, RegCategories.REG_MINMAX);
                InitStaticReg("Max kVA", "MaxAP", 229, 2, 20, RegCategories.REG_MINMAX);
                InitStaticReg("Max PF", "MaxPF", 230, 2, 24, RegCategories.REG_MINMAX);
                InitStaticReg("Max Aux Amps Neutral", "MaxAuxANt", 231, 2, 19, RegCategories.REG_MINMAX);
                InitStaticReg("Max Aux Frequency", "MaxAuxFrq", 232, 2, 27, RegCategories.REG_MINMAX);
                // Entries 233 to 240 are the eight demand maxima, with no matching minima. They
                // end the block at 240, just before the setpoint configuration at 241.
                InitStaticReg("Max Volts Ph A Dmd", "MaxVPhADmd", 233, 2, 18, RegCategories.REG_MINMAX);
                InitStaticReg("Max Volts Ph B Dmd", "MaxVPhBDmd", 234, 2, 18, RegCategories.REG_MINMAX);
                InitStaticReg("Max Volts Ph C Dmd", "MaxVPhCDmd", 235, 2, 18, RegCategories.REG_MINMAX);
                InitStaticReg("Max Amps Ph A Dmd", "MaxAPhADmd", 236, 2, 19, RegCategories.REG_MINMAX);
                InitStaticReg("Max Amps Ph B Dmd", "MaxAPhBDmd", 237, 2, 19, RegCategories.REG_MINMAX);
                InitStaticReg("Max Amps Ph C Dmd", "MaxAPhCDmd", 238, 2, 19, RegCategories.REG_MINMAX);
                InitStaticReg("Max SW kW Dmd", "MaxSWkWD", 239, 2, 20, RegCategories.REG_MINMAX);
                InitStaticReg("Max SW kVA Dmd", "MAXSWkVAD", 240, 2, 20, RegCategories.REG_MINMAX);

                // Setpoint Configuration
                InitStaticReg("Setpoint 1 Trig Parm ID", "S1TParmID", 241, 2, 29, RegCategories.REG_CONFIG);
                // Setpoint configuration uses six slots per setpoint, in a fixed order: trigger
                // parameter ID, action, operate delay, release delay, operate limit and release
                // limit. Setpoint n starts at 241 + 6 × (n − 1). For example, setpoint 10 starts
                // at 295 and setpoint 16 at 331, so the block ends at 336.
                InitStaticReg("Setpoint 1 Action", "S1Action", 242, 2, 30, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 1 Operate Delay", "S1OpDly", 243, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 1 Release Delay", "S1RelDly", 244, 2, 16, RegCategories.REG_CONFIG);
                // Only the two limits in each group of six take width 4 and the fifth argument 31.
                // The delays take 16, the trigger ID 29 and the action 30.
                InitStaticReg("Setpoint 1 Operate Limit", "S1OpLim", 245, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 1 Release Limit", "S1RelLim", 246, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 2 Trig Parm ID", "S2TParmID", 247, 2, 29, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 2 Action", "S2Action", 248, 2, 30, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 2 Operate Delay", "S2OpDly", 249, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 2 Release Delay", "S2RelDly", 250, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 2 Operate Limit", "S2OpLim", 251, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 2 Release Limit", "S2RelLim", 252, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 3 Trig Parm ID", "S3TParmID", 253, 2, 29, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 3 Action", "S3Action", 254, 2, 30, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 3 Operate Delay", "S3OpDly", 255, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 3 Release Delay", "S3RelDly", 256, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 3 Operate Limit", "S3OpLim", 257, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 3 Release Limit", "S3RelLim", 258, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 4 Trig Parm ID", "S4TParmID", 259, 2, 29, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 4 Action", "S4Action", 260, 2, 30, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 4 Operate Delay", "S4OpDly", 261, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 4 Release Delay", "S4RelDly", 262, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 4 Operate Limit", "S4OpLim", 263, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 4 Release Limit", "S4RelLim", 264, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 5 Trig Parm ID", "S5TParmID", 265, 2, 29, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 5 Action", "S5Action", 266, 2, 30, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 5 Operate Delay", "S5OpDly", 267, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 5 Release Delay", "S5RelDly", 268, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 5 Operate Limit", "S5OpLim", 269, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 5 Release Limit", "S5RelLim", 270, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 6 Trig Parm ID", "S6TParmID", 271, 2, 29, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 6 Action", "S6Action", 272, 2, 30, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 6 Operate Delay", "S6OpDly", 273, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 6 Release Delay", "S6RelDly", 274, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 6 Operate Limit", "S6OpLim", 275, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 6 Release Limit", "S6RelLim", 276, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 7 Trig Parm ID", "S7TParmID", 277, 2, 29, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 7 Action", "S7Action", 278, 2, 30, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 7 Operate Delay", "S7OpDly", 279, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 7 Release Delay", "S7RelDly", 280, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 7 Operate Limit", "S7OpLim", 281, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 7 Release Limit", "S7RelLim", 282, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 8 Trig Parm ID", "S8TParmID", 283, 2, 29, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 8 Action", "S8Action", 284, 2, 30, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 8 Operate Delay", "S8OpDly", 285, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 8 Release Delay", "S8RelDly", 286, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 8 Operate Limit", "S8OpLim", 287, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 8 Release Limit", "S8RelLim", 288, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 9 Trig Parm ID", "S9TParmID", 289, 2, 29, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 9 Action", "S9Action", 290, 2, 30, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 9 Operate Delay", "S9OpDly", 291, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 9 Release Delay", "S9RelDly", 292, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 9 Operate Limit", "S9OpLim", 293, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 9 Release Limit", "S9RelLim", 294, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 10 Trig Parm ID", "S10TParmID", 295, 2, 29, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 10 Action", "S10Action", 296, 2, 30, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 10 Operate Delay", "S10OpDly", 297, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 10 Release Delay", "S10RelDly", 298, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 10 Operate Limit", "S10OpLim", 299, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 10 Release Limit", "S10RelLim", 300, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 11 Trig Parm ID", "S11TParmID", 301, 2, 29, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 11 Action", "S11Action", 302, 2, 30, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 11 Operate Delay", "S11OpDly", 303, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 11 Release Delay", "S11RelDly", 304, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 11 Operate Limit", "S11OpLim", 305, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 11 Release Limit", "S11RelLim", 306, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 12 Trig Parm ID", "S12TParmID", 307, 2, 29, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 12 Action", "S12Action", 308, 2, 30, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 12 Operate Delay", "S12OpDly", 309, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 12 Release Delay", "S12RelDly", 310, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 12 Operate Limit", "S12OpLim", 311, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 12 Release Limit", "S12RelLim", 312, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 13 Trig Parm ID", "S13TParmID", 313, 2, 29, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 13 Action", "S13Action", 314, 2, 30, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 13 Operate Delay", "S13OpDly", 315, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 13 Release Delay", "S13RelDly", 316, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 13 Operate Limit", "S13OpLim", 317, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 13 Release Limit", "S13RelLim", 318, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 14 Trig Parm ID", "S14TParmID", 319, 2, 29, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 14 Action", "S14Action", 320, 2, 30, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 14 Operate Delay", "S14OpDly", 321, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 14 Release Delay", "S14RelDly", 322, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 14 Operate Limit", "S14OpLim", 323, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 14 Release Limit", "S14RelLim", 324, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 15 Trig Parm ID", "S15TParmID", 325, 2, 29, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 15 Action", "S15Action", 326, 2, 30, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 15 Operate Delay", "S15OpDly", 327, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 15 Release Delay", "S15RelDly", 328, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 15 Operate Limit", "S15OpLim", 329, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 15 Release Limit", "S15RelLim", 330, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 16 Trig Parm ID", "S16TParmID", 331, 2, 29, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 16 Action", "S16Action", 332, 2, 30, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 16 Operate Delay", "S16OpDly", 333, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 16 Release Delay", "S16RelDly", 334, 2, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 16 Operate Limit", "S16OpLim", 335, 4, 31, RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 16 Release Limit", "S16RelLim", 336, 4, 31, RegCategories.REG_CONFIG);

                // Raw 3 has no label. The display text depends on StrValues, not on position.
                InitStaticReg("Output Parm ID", "OutParmID", 337, 2, 8, RegCategories.REG_REALTIME);
                // Positions 0 to 2 hold the same number as their value, but from position 3 on the
                // value runs one ahead: position 3 holds value 4, and position 6 holds value 7. So
                // a raw 5 pairs with "kvarh export" at position 4, and a raw 3 has no text at all.
                RegInfos[337].NumStrings = 7;
                RegInfos[337].Strings = new String[7];
                RegInfos[337].StrValues = new int[7];
                RegInfos[337].Strings[0] = "None"; RegInfos[337].StrValues[0] = 0;
                RegInfos[337].Strings[1] = "kWh import"; RegInfos[337].StrValues[1] = 1;
                RegInfos[337].Strings[2] = "kWh export"; RegInfos[337].StrValues[2] = 2;
                RegInfos[337].Strings[3] = "kvarh import"; RegInfos[337].StrValues[3] = 4;
                RegInfos[337].Strings[4] = "kvarh export"; RegInfos[337].StrValues[4] = 5;
                RegInfos[337].Strings[5] = "kvarh total (abs)"; RegInfos[337].StrValues[5] = 6;
                RegInfos[337].Strings[6] = "kVAh total"; RegInfos[337].StrValues[6] = 7;
                // Entry 338 is a plain value following the output parameter entry. Both sit in the
                // realtime category although they come after the setpoint configuration block.
                InitStaticReg("Unit-Hours / Pulse", "UHpPls", 338, 2, 15, RegCategories.REG_REALTIME);

                // Relay Control Command Status
                InitStaticReg("Relay Control Status", "RlyCtSts", 339, 2, 8, RegCategories.REG_REALTIME);
                // Three relay control states coded 0 to 2 in position order. The command entries
                // at 424, 425 and 426 repeat this exact table, each built with its own arrays
                // rather than sharing these.
                RegInfos[339].NumStrings = 3;
                RegInfos[339].Strings = new String[3];
                RegInfos[339].StrValues = new int[3];
                RegInfos[339].Strings[0] = "Normal"; RegInfos[339].StrValues[0] = 0;
                RegInfos[339].Strings[1] = "Force Operate"; RegInfos[339].StrValues[1] = 1;
                RegInfos[339].Strings[2] = "Force Release"; RegInfos[339].StrValues[2] = 2;

                // Min/Max (second) registers
                InitStaticReg("Min/Max 1 Second", "MM1Sec", 340, 2, 15, RegCategories.REG_MINMAX);
                // Twelve min/max records of seven slots each fill 340 to 423. The slots are
                // second, minute, hour, day, month, year and parameter value. Record k starts at
                // 340 + 7 × (k − 1). For example, record 12 starts at 417, and its parameter value
                // is at 423.
                InitStaticReg("Min/Max 1 Minute", "MM1Min", 341, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 1 Hour", "MM1Hour", 342, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 1 Day", "MM1Day", 343, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 1 Month", "MM1Month", 344, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 1 Year", "MM1Year", 345, 2, 15, RegCategories.REG_MINMAX);
                // Only the seventh slot of each record takes width 4 and 25 as the fifth argument.
                // The six time fields take width 2 and 15.
                InitStaticReg("Min/Max 1 Parm Val", "MM1Parm", 346, 4, 25, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 2 Second", "MM2Sec", 347, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 2 Minute", "MM2Min", 348, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 2 Hour", "MM2Hour", 349, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 2 Day", "MM2Day", 350, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 2 Month", "MM2Month", 351, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 2 Year", "MM2Year", 352, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 2 Parm Val", "MM2Parm", 353, 4, 25, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 3 Second", "MM3Sec", 354, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 3 Minute", "MM3Min", 355, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 3 Hour", "MM3Hour", 356, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 3 Day", "MM3Day", 357, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 3 Month", "MM3Month", 358, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 3 Year", "MM3Year", 359, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 3 Parm Val", "MM3Parm", 360, 4, 25, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 4 Second", "MM4Sec", 361, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 4 Minute", "MM4Min", 362, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 4 Hour", "MM4Hour", 363, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 4 Day", "MM4Day", 364, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 4 Month", "MM4Month", 365, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 4 Year", "MM4Year", 366, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 4 Parm Val", "MM4Parm", 367, 4, 25, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 5 Second", "MM5Sec", 368, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 5 Minute", "MM5Min", 369, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 5 Hour", "MM5Hour", 370, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 5 Day", "MM5Day", 371, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 5 Month", "MM5Month", 372, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 5 Year", "MM5Year", 373, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 5 Parm Val", "MM5Parm", 374, 4, 25, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 6 Second", "MM6Sec", 375, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 6 Minute", "MM6Min", 376, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 6 Hour", "MM6Hour", 377, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 6 Day", "MM6Day", 378, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 6 Month", "MM6Month", 379, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 6 Year", "MM6Year", 380, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 6 Parm Val", "MM6Parm", 381, 4, 25, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 7 Second", "MM7Sec", 382, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 7 Minute", "MM7Min", 383, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 7 Hour", "MM7Hour", 384, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 7 Day", "MM7Day", 385, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 7 Month", "MM7Month", 386, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 7 Year", "MM7Year", 387, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 7 Parm Val", "MM7Parm", 388, 4, 25, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 8 Second", "MM8Sec", 389, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 8 Minute", "MM8Min", 390, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 8 Hour", "MM8Hour", 391, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 8 Day", "MM8Day", 392, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 8 Month", "MM8Month", 393, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 8 Year", "MM8Year", 394, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 8 Parm Val", "MM8Parm", 395, 4, 25, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 9 Second", "MM9Sec", 396, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 9 Minute", "MM9Min", 397, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 9 Hour", "MM9Hour", 398, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 9 Day", "MM9Day", 399, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 9 Month", "MM9Month", 400, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 9 Year", "MM9Year", 401, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 9 Parm Val", "MM9Parm", 402, 4, 25, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 10 Second", "MM10Sec", 403, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 10 Minute", "MM10Min", 404, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 10 Hour", "MM10Hour", 405, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 10 Day", "MM10Day", 406, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 10 Month", "MM10Month", 407, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 10 Year", "MM10Year", 408, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 10 Parm Val", "MM10Parm", 409, 4, 25, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 11 Second", "MM11Sec", 410, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 11 Minute", "MM11Min", 411, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 11 Hour", "MM11Hour", 412, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 11 Day", "MM11Day", 413, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 11 Month", "MM11Month", 414, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 11 Year", "MM11Year", 415, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 11 Parm Val", "MM11Parm", 416, 4, 25, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 12 Second", "MM12Sec", 417, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 12 Minute", "MM12Min", 418, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 12 Hour", "MM12Hour", 419, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 12 Day", "MM12Day", 420, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 12 Month", "MM12Month", 421, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 12 Year", "MM12Year", 422, 2, 15, RegCategories.REG_MINMAX);
                InitStaticReg("Min/Max 12 Parm Val", "MM12Parm", 423, 4, 25, RegCategories.REG_MINMAX);

                // Relay Control Commands
                InitStaticReg("Relay Return", "CmdRlyReturn", 424, 2, 8, RegCategories.REG_COMMAND);
                // Three command entries, each with a copy of the Normal, Force Operate and Force
                // Release table. Because each builds its own arrays, changing one of these tables
                // does not change the others or the table at 339.
                RegInfos[424].NumStrings = 3;
                RegInfos[424].Strings = new String[3];
                RegInfos[424].StrValues = new int[3];
                RegInfos[424].Strings[0] = "Normal"; RegInfos[424].StrValues[0] = 0;
                RegInfos[424].Strings[1] = "Force Operate"; RegInfos[424].StrValues[1] = 1;
                RegInfos[424].Strings[2] = "Force Release"; RegInfos[424].StrValues[2] = 2;
                InitStaticReg("Relay Operate", "CmdRlyOperate", 425, 2, 8, RegCategories.REG_COMMAND);
                RegInfos[425].NumStrings = 3;
                RegInfos[425].Strings = new String[3];
                RegInfos[425].StrValues = new int[3];
                RegInfos[425].Strings[0] = "Normal"; RegInfos[425].StrValues[0] = 0;
                RegInfos[425].Strings[1] = "Force Operate"; RegInfos[425].StrValues[1] = 1;
                RegInfos[425].Strings[2] = "Force Release"; RegInfos[425].StrValues[2] = 2;
                InitStaticReg("Relay Release", "CmdRlyRelease", 426, 2, 8, RegCategories.REG_COMMAND);
                RegInfos[426].NumStrings = 3;
                RegInfos[426].Strings = new String[3];
                RegInfos[426].StrValues = new int[3];
                RegInfos[426].Strings[0] = "Normal"; RegInfos[426].StrValues[0] = 0;
                RegInfos[426].Strings[1] = "Force Operate"; RegInfos[426].StrValues[1] = 1;
                RegInfos[426].Strings[2] = "Force Release"; RegInfos[426].StrValues[2] = 2;
                // The two communication entries are the only ones given width 1. Unlike the other
                // binary status entries, they set NumStrings and the arrays before BitMasks, which
                // is allowed because each array stands on its own.
                InitStaticReg("Communications Status", "Comm", 427, 1, 8, RegCategories.REG_BINARY_STAT);
                RegInfos[427].NumStrings = 2;
                RegInfos[427].Strings = new String[2];
                RegInfos[427].StrValues = new int[2];
                RegInfos[427].BitMasks = new ushort[2];
                // Both masks are 0xff, so the whole low byte is compared. "Ok" pairs with value 1
                // and "FAIL" with 0. Position 0 holds the value 1, so the texts are not in value
                // order, and a lookup by value must search StrValues rather than index Strings.
                RegInfos[427].Strings[0] = "Ok"; RegInfos[427].StrValues[0] = 1; RegInfos[427].BitMasks[0] = 0xff;
                RegInfos[427].Strings[1] = "FAIL"; RegInfos[427].StrValues[1] = 0; RegInfos[427].BitMasks[1] = 0xff;
                // This entry repeats entry 427 in every field except names, index and the fifth
                // argument, which is 9 instead of 8. Index 428 is the last slot, matching maxRegs
                // minus one.
                InitStaticReg("Communications Status Filtered", "CommF", 428, 1, 9, RegCategories.REG_BINARY_STAT);
                RegInfos[428].NumStrings = 2;
                RegInfos[428].Strings = new String[2];
                RegInfos[428].StrValues = new int[2];
                RegInfos[428].BitMasks = new ushort[2];
                RegInfos[428].Strings[0] = "Ok"; RegInfos[428].StrValues[0] = 1; RegInfos[428].BitMasks[0] = 0xff;
                RegInfos[428].Strings[1] = "FAIL"; RegInfos[428].StrValues[1] = 0; RegInfos[428].BitMasks[1] = 0xff;
            }
            catch (Exception ex)
            {
                // Any exception in the try, such as an index out of range in a string table or a
                // null slot read by one of the RegInfos lines, is logged to the Application log
                // under a fixed source name with the exception message. It is not rethrown, so the
                // method goes on to the null check below.
                System.Diagnostics.EventLog evLog = new System.Diagnostics.EventLog("Application");
                evLog.Source = "Access Energy Manager DDI";
                evLog.WriteEntry("Error in InitStaticRegInfo. " + ex.Message, EventLogEntryType.Error);
                // Disposed right after writing, because each failure path creates its own EventLog
                // instance and keeps none of them.
                evLog.Dispose();
            }
            // Walks every slot from 0 to maxRegs − 1, which also runs after a caught exception.
            // Entries are filled in ascending index order, so after a failure mid-way this finds
            // the first index the try block never reached. For example, a throw while building the
            // table for entry 53 leaves 54 onward null, and the log reports 54.
            for (int i = 0; i < maxRegs; i++)
            {
                // A null slot means its InitStaticReg call never ran or did not fill that index.
                // The message appends the index so the failing position can be read from the log.
                if (RegInfos[i] == null)
                {
                    System.Diagnostics.EventLog evLog = new System.Diagnostics.EventLog("Application");
                    evLog.Source = "Access Energy Manager DDI";
                    evLog.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " + i, EventLogEntryType.Error);
                    evLog.Dispose();
                    // Stops at the first null slot, so at most one such entry is logged per call,
                    // even when many slots are empty.
                    return;
                }
            }
        }
    }

}
