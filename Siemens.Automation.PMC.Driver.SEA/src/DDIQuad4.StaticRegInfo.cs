/*
 * Builds the static register table for DDIQuad4 by filling 714 RegInfo entries, numbered 0 to 713,
 * with one InitStaticReg call each. InitStaticRegInfo creates the shared RegInfos list only when
 * it is still null. It then registers 712 entries under REG_REALTIME in grouped blocks, and two
 * status entries under REG_BINARY_STAT that get two-choice string tables by index. Any exception
 * raised while filling the table is caught and written to the Windows Application event log, so it
 * does not reach the caller. A final pass walks every index below numRegs and logs the first one
 * still null, so a gap or an interrupted fill shows up in the log.
 */
namespace Siemens.Automation.PMC.Driver.SEA
{
    using System;
    using System.IO;
    using System.Runtime.Serialization.Formatters;
    using System.Runtime.Serialization.Formatters.Binary;
    using Siemens.Automation.PMC.Base.Datatypes;
    using Siemens.Automation.PMC.Base.Driver;
    using Siemens.Automation.PMC.Base.DOM;

    [Serializable]
    public partial class DDIQuad4 : DDI
    {
        /// <summary>
        /// Fills the static RegInfos table in three steps: make sure the list exists, register all
        /// 714 entries and attach their string tables inside one try block, then scan for gaps.
        /// Because the method is static, it needs no DDIQuad4 instance and works on state shared by
        /// every caller. Exceptions from the fill are caught and logged rather than rethrown, so
        /// when the method returns the table may be only partly filled.
        /// </summary>
        public static void InitStaticRegInfo()
        {
            // numRegs is used twice: as the argument to the RegInfoList constructor and as the
            // bound of the closing null check. It has to equal the highest index registered plus
            // one. The last call passes 713, and 713 + 1 = 714. A register added at 714 without
            // raising this value would fall outside the check loop, and a lower value would stop
            // the check early.
            int numRegs = 714;
            // Everything from creating the list to the last string table sits in one try block. An
            // exception in any call ends the fill at that point, and every call after it is
            // skipped. The check loop after the catch then reports the lowest index that is still
            // null.
            try
            {
                // A list is created only when none exists yet. On a repeat call the existing
                // RegInfos list is kept, and every InitStaticReg call below runs against it again
                // instead of against a fresh list.
                if (RegInfos == null)
                {
                    // RegInfos is used from this static method with no instance, so it is static
                    // state, not per-object data. Creating it here makes sure the list exists
                    // before the first InitStaticReg call runs.
                    RegInfos = new RegInfoList(numRegs);
                }

                // Each call passes a longer label, a short tag, a number, two further numeric
                // arguments and a category. Across all 714 calls the third argument takes every
                // value from 0 to 713 exactly once. The Comm entries pass 712 and 713 and are then
                // reached as RegInfos[712] and RegInfos[713]. Numbers 0 through 64 are
                // placeholders, and all of them share the pair (8, 0x1d).
                InitStaticReg("Not yet available 1", "Reg1", 0, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 2", "Reg2", 1, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 3", "Reg3", 2, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 4", "Reg4", 3, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 5", "Reg5", 4, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 6", "Reg6", 5, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 7", "Reg7", 6, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 8", "Reg8", 7, 8, 0x1d, RegCategories.REG_REALTIME);
                // In this placeholder block the label ordinal and the tag ordinal are one above
                // the third argument: label 9 and tag Reg9 go with 8. So a tag RegN here always
                // goes with number N − 1.
                InitStaticReg("Not yet available 9", "Reg9", 8, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 10", "Reg10", 9, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 11", "Reg11", 10, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 12", "Reg12", 11, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 13", "Reg13", 12, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 14", "Reg14", 13, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 15", "Reg15", 14, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 16", "Reg16", 15, 8, 0x1d, RegCategories.REG_REALTIME);
                // From 16 onward the numbers are written as hexadecimal literals, with 0x10 being
                // 16. Round decimal values still appear inside the run, so both notations describe
                // one unbroken sequence.
                InitStaticReg("Not yet available 17", "Reg17", 0x10, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 18", "Reg18", 0x11, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 19", "Reg19", 0x12, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 20", "Reg20", 0x13, 8, 0x1d, RegCategories.REG_REALTIME);
                // 20 is the decimal form of 0x14, between 0x13 and 0x15. The same switch happens
                // at every multiple of ten (30, 40, 50 and so on), so a search by hex value alone
                // will miss these lines.
                InitStaticReg("Not yet available 21", "Reg21", 20, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 22", "Reg22", 0x15, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 23", "Reg23", 0x16, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 24", "Reg24", 0x17, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 25", "Reg25", 0x18, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 26", "Reg26", 0x19, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 27", "Reg27", 0x1a, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 28", "Reg28", 0x1b, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 29", "Reg29", 0x1c, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 30", "Reg30", 0x1d, 8, 0x1d, RegCategories.REG_REALTIME);
                // 30 is decimal for 0x1e, between Reg30 at 0x1d and Reg32 at 0x1f.
                InitStaticReg("Not yet available 31", "Reg31", 30, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 32", "Reg32", 0x1f, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 33", "Reg33", 0x20, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 34", "Reg34", 0x21, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 35", "Reg35", 0x22, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 36", "Reg36", 0x23, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 37", "Reg37", 0x24, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 38", "Reg38", 0x25, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 39", "Reg39", 0x26, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 40", "Reg40", 0x27, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 41", "Reg41", 40, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 42", "Reg42", 0x29, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 43", "Reg43", 0x2a, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 44", "Reg44", 0x2b, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 45", "Reg45", 0x2c, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 46", "Reg46", 0x2d, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 47", "Reg47", 0x2e, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 48", "Reg48", 0x2f, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 49", "Reg49", 0x30, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 50", "Reg50", 0x31, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 51", "Reg51", 50, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 52", "Reg52", 0x33, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 53", "Reg53", 0x34, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 54", "Reg54", 0x35, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 55", "Reg55", 0x36, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 56", "Reg56", 0x37, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 57", "Reg57", 0x38, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 58", "Reg58", 0x39, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 59", "Reg59", 0x3a, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 60", "Reg60", 0x3b, 8, 0x1d, RegCategories.REG_REALTIME);
                // 60 is decimal for 0x3c, placeholder 61.
                InitStaticReg("Not yet available 61", "Reg61", 60, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 62", "Reg62", 0x3d, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 63", "Reg63", 0x3e, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Not yet available 64", "Reg64", 0x3f, 8, 0x1d, RegCategories.REG_REALTIME);
                // 0x40 is 64, the last placeholder. Counting from 0 that makes 65 placeholder
                // entries, which matches label numbers 1 to 65.
                InitStaticReg("Not yet available 65", "Reg65", 0x40, 8, 0x1d, RegCategories.REG_REALTIME);
                // Real registers start at 0x41 (65), directly after the placeholders, so no number
                // is skipped between the two blocks. Manufacturer and Version share the pair (4,
                // 15), and they are the only entries that use it.
                InitStaticReg("Manufacturer", "Manuf", 0x41, 4, 15, RegCategories.REG_REALTIME);
                InitStaticReg("Version", "Version", 0x42, 4, 15, RegCategories.REG_REALTIME);
                // Revision is the only entry that uses the pair (2, 0x10).
                InitStaticReg("Revision", "Revision", 0x43, 2, 0x10, RegCategories.REG_REALTIME);
                // Tables supported is the only entry with (0x20, 0x11). The other entries whose
                // fourth argument is 0x20 pair it with 0x15 (History) or 14 (the dial causes and
                // conditions, Customer Control Tables and the four PW entries).
                InitStaticReg("Tables supported", "Tables", 0x44, 0x20, 0x11, RegCategories.REG_REALTIME);
                // The Max. block runs from 0x45 to 0x4f, which is 69 to 79: eleven entries that
                // all pass (2, 3). Day of week, the unit and file IDs, and the encoder number and
                // type that follow use the same pair.
                InitStaticReg("Max. Meter Inputs", "MaxMtrInputs", 0x45, 2, 3, RegCategories.REG_REALTIME);
                // 70 is decimal for 0x46, between 0x45 and 0x47.
                InitStaticReg("Max. Sensor Inputs", "MaxSenInputs", 70, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Max. Totals", "MaxTotals", 0x47, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Max. Storage Channels", "MaxStgChans", 0x48, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Max. Summations", "MaxSummations", 0x49, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Max. Rate Peaks", "MaxRatePeaks", 0x4a, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Max. Conc. Values", "MaxConcValues", 0x4b, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Max. Rate Mins", "MaxRateMins", 0x4c, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Max. Data Blocks", "MaxDataBlks", 0x4d, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Max. Self Reads", "MaxSelfReads", 0x4e, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Max. Display Items", "MaxDisplayItems", 0x4f, 2, 3, RegCategories.REG_REALTIME);
                // Time at 80 (0x50) uses (6, 0x12). The same pair appears on Begin Record,
                // LastDump, LastInterval, LastReadTime, PriDialBeg, SecDialBeg, LastIntTime, the
                // EndDateTime, MaxTime and MinTime of each data block, and Customer Last Interval
                // Time.
                InitStaticReg("Time", "Time", 80, 6, 0x12, RegCategories.REG_REALTIME);
                // Time zone Offset and Daylight savings time pass (1, 1). That pair is used later
                // by Demand Resets, CommMode, Baud, the eight Line entries and each data block's
                // Season.
                InitStaticReg("Time zone Offset", "TZOffset", 0x51, 1, 1, RegCategories.REG_REALTIME);
                InitStaticReg("Daylight savings time", "DST", 0x52, 1, 1, RegCategories.REG_REALTIME);
                InitStaticReg("Day of week", "DOW", 0x53, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Unit ID 1", "UnitID1", 0x54, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Unit ID 2", "UnitID2", 0x55, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("File ID", "FileID", 0x56, 2, 3, RegCategories.REG_REALTIME);
                // Unit ID 3 passes (11, 0x13). The only other entries with that pair are the eight
                // Customer Bus entries further down.
                InitStaticReg("Unit ID 3", "UnitID3", 0x57, 11, 0x13, RegCategories.REG_REALTIME);
                InitStaticReg("Begin Record", "BegRec", 0x58, 6, 0x12, RegCategories.REG_REALTIME);
                InitStaticReg("Encoder Number", "EncNum", 0x59, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Encoder Type", "EncTyp", 90, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Power Fail Seconds", "PwrFS", 0x5b, 2, 3, RegCategories.REG_REALTIME);
                // Battery Date is the only entry with (3, 20). Here 20 is a decimal value in the
                // fifth position, not part of the numbering.
                InitStaticReg("Battery Date", "BatDate", 0x5c, 3, 20, RegCategories.REG_REALTIME);
                InitStaticReg("Demand Resets", "DmdRst", 0x5d, 1, 1, RegCategories.REG_REALTIME);
                // Battery Time is the only entry that passes (4, 5).
                InitStaticReg("Battery Time", "BatTime", 0x5e, 4, 5, RegCategories.REG_REALTIME);
                InitStaticReg("History", "History", 0x5f, 0x20, 0x15, RegCategories.REG_REALTIME);
                // Bar Code is the only entry whose fourth argument is 40 (decimal) and whose fifth
                // is 0x16. BadCrcs, next, starts a run of five (2, 3) entries that ends at
                // ErrFlags.
                InitStaticReg("Bar Code", "BarCode", 0x60, 40, 0x16, RegCategories.REG_REALTIME);
                InitStaticReg("BadCrcs", "BadCrcs", 0x61, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("BadPWs", "BadPWs", 0x62, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("SWErrors", "SWErrors", 0x63, 2, 3, RegCategories.REG_REALTIME);
                // 100 is decimal for 0x64, continuing BadCrcs at 0x61, BadPWs at 0x62 and SWErrors
                // at 0x63.
                InitStaticReg("PwrFails", "PwrFails", 100, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("ErrFlags", "ErrFlags", 0x65, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("LastDump", "LastDump", 0x66, 6, 0x12, RegCategories.REG_REALTIME);
                InitStaticReg("LastInterval", "LastInterval", 0x67, 6, 0x12, RegCategories.REG_REALTIME);
                InitStaticReg("MemSize", "MemSize", 0x68, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("RelayStat", "RelayStat", 0x69, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("InputStat", "InputStat", 0x6a, 2, 3, RegCategories.REG_REALTIME);
                // 0x6b to 0x75 (107 to 117) hold LatestRate1 to LatestRate11, and 0x76 to 0x80
                // (118 to 128) hold RateProj1 to RateProj11. Each group has eleven entries, and
                // both use (8, 0x1d) like the placeholders.
                InitStaticReg("LatestRate1", "LatestRate1", 0x6b, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("LatestRate2", "LatestRate2", 0x6c, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("LatestRate3", "LatestRate3", 0x6d, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("LatestRate4", "LatestRate4", 0x6e, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("LatestRate5", "LatestRate5", 0x6f, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("LatestRate6", "LatestRate6", 0x70, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("LatestRate7", "LatestRate7", 0x71, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("LatestRate8", "LatestRate8", 0x72, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("LatestRate9", "LatestRate9", 0x73, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("LatestRate10", "LatestRate10", 0x74, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("LatestRate11", "LatestRate11", 0x75, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("RateProj1", "RateProj1", 0x76, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("RateProj2", "RateProj2", 0x77, 8, 0x1d, RegCategories.REG_REALTIME);
                // 120 is decimal for 0x78, between RateProj2 at 0x77 and RateProj4 at 0x79.
                InitStaticReg("RateProj3", "RateProj3", 120, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("RateProj4", "RateProj4", 0x79, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("RateProj5", "RateProj5", 0x7a, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("RateProj6", "RateProj6", 0x7b, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("RateProj7", "RateProj7", 0x7c, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("RateProj8", "RateProj8", 0x7d, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("RateProj9", "RateProj9", 0x7e, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("RateProj10", "RateProj10", 0x7f, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("RateProj11", "RateProj11", 0x80, 8, 0x1d, RegCategories.REG_REALTIME);
                // Dial1Cause and Dial2Cause (129 and 130) share (0x20, 14). A fifth argument of 14
                // also appears on RateBlocks, SumBlocks, ActiveBlocks, the dial conditions,
                // PriDialDay and the customer table, PW and X entries, with four different widths:
                // 4, 0x10, 0x20 and 0x2e.
                InitStaticReg("Dial1Cause", "Dial1Cause", 0x81, 0x20, 14, RegCategories.REG_REALTIME);
                // 130 is decimal for 0x82.
                InitStaticReg("Dial2Cause", "Dial2Cause", 130, 0x20, 14, RegCategories.REG_REALTIME);
                InitStaticReg("RateBlocks", "RateBlocks", 0x83, 4, 14, RegCategories.REG_REALTIME);
                InitStaticReg("SumBlocks", "SumBlocks", 0x84, 4, 14, RegCategories.REG_REALTIME);
                InitStaticReg("ActiveBlocks", "ActiveBlocks", 0x85, 4, 14, RegCategories.REG_REALTIME);
                // Event is the only entry with (8, 0x17).
                InitStaticReg("Event", "Event", 0x86, 8, 0x17, RegCategories.REG_REALTIME);
                InitStaticReg("LastReadTime", "LastReadTime", 0x87, 6, 0x12, RegCategories.REG_REALTIME);
                // Encoder and MidnightEncoder are the only entries with 0x18 in the fifth
                // position. They differ in the fourth argument, 4 and 8 respectively.
                InitStaticReg("Encoder", "Encoder", 0x88, 4, 0x18, RegCategories.REG_REALTIME);
                InitStaticReg("MidnightEncoder", "MidnightEncoder", 0x89, 8, 0x18, RegCategories.REG_REALTIME);
                InitStaticReg("CommMode", "CommMode", 0x8a, 1, 1, RegCategories.REG_REALTIME);
                InitStaticReg("Baud", "Baud", 0x8b, 1, 1, RegCategories.REG_REALTIME);
                // 140 is decimal for 0x8c, between Baud at 0x8b and AnsBeg at 0x8d.
                InitStaticReg("Rings", "Rings", 140, 2, 3, RegCategories.REG_REALTIME);
                // AnsBeg, AnsEnd, PriDialEnd and SecDialEnd are the only four entries that pass
                // 0x19, each as (2, 0x19).
                InitStaticReg("AnsBeg", "AnsBeg", 0x8d, 2, 0x19, RegCategories.REG_REALTIME);
                InitStaticReg("AnsEnd", "AnsEnd", 0x8e, 2, 0x19, RegCategories.REG_REALTIME);
                InitStaticReg("AnsDay", "AnsDay", 0x8f, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Dial1Cond", "Dial1Cond", 0x90, 0x20, 14, RegCategories.REG_REALTIME);
                InitStaticReg("Dial2Cond", "Dial2Cond", 0x91, 0x20, 14, RegCategories.REG_REALTIME);
                // PhNum1 and PhNum2 are the only entries with (0x10, 0x1a).
                InitStaticReg("PhNum1", "PhNum1", 0x92, 0x10, 0x1a, RegCategories.REG_REALTIME);
                InitStaticReg("PhNum2", "PhNum2", 0x93, 0x10, 0x1a, RegCategories.REG_REALTIME);
                // PriDialBeg and SecDialBeg take (6, 0x12), while their matching End entries take
                // (2, 0x19). So the begin and end of each dial window are registered with
                // different pairs.
                InitStaticReg("PriDialBeg", "PriDialBeg", 0x94, 6, 0x12, RegCategories.REG_REALTIME);
                InitStaticReg("PriDialEnd", "PriDialEnd", 0x95, 2, 0x19, RegCategories.REG_REALTIME);
                // 150 is decimal for 0x96, after PriDialEnd at 0x95.
                InitStaticReg("SecDialBeg", "SecDialBeg", 150, 6, 0x12, RegCategories.REG_REALTIME);
                InitStaticReg("SecDialEnd", "SecDialEnd", 0x97, 2, 0x19, RegCategories.REG_REALTIME);
                InitStaticReg("EveryDayDial", "EveryDayDial", 0x98, 2, 3, RegCategories.REG_REALTIME);
                // PriDialDay has the largest fourth argument in the table, 0x2e (46). The next
                // largest are Bar Code at 40 and the 0x20 entries at 32.
                InitStaticReg("PriDialDay", "PriDialDay", 0x99, 0x2e, 14, RegCategories.REG_REALTIME);
                // Inputs 1 to 16 follow in groups of five (STime, Form, UOM, Pulse, TRatio),
                // starting at 0x9a (154). Input n starts at 154 + 5 × (n − 1). So input 2 starts
                // at 159 (0x9f) and input 16 at 229 (0xe5), and the block ends at 233 (0xe9).
                InitStaticReg("Input1STime", "Input1STime", 0x9a, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input1Form", "Input1Form", 0x9b, 2, 3, RegCategories.REG_REALTIME);
                // Input1UOM passes (2, 0x1b). The same pair is used by UOM1 to UOM8, every data
                // block UOM entry and CUOM1 to CUOM8.
                InitStaticReg("Input1UOM", "Input1UOM", 0x9c, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Input1Pulse", "Input1Pulse", 0x9d, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input1TRatio", "Input1TRatio", 0x9e, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input2STime", "Input2STime", 0x9f, 2, 3, RegCategories.REG_REALTIME);
                // 160 is decimal for 0xa0. In this block the decimal values fall on 160, 170, 180,
                // 190, 200, 210, 220 and 230, and each of them is the Form entry of an
                // even-numbered input.
                InitStaticReg("Input2Form", "Input2Form", 160, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input2UOM", "Input2UOM", 0xa1, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Input2Pulse", "Input2Pulse", 0xa2, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input2TRatio", "Input2TRatio", 0xa3, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input3STime", "Input3STime", 0xa4, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input3Form", "Input3Form", 0xa5, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input3UOM", "Input3UOM", 0xa6, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Input3Pulse", "Input3Pulse", 0xa7, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input3TRatio", "Input3TRatio", 0xa8, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input4STime", "Input4STime", 0xa9, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input4Form", "Input4Form", 170, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input4UOM", "Input4UOM", 0xab, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Input4Pulse", "Input4Pulse", 0xac, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input4TRatio", "Input4TRatio", 0xad, 8, 0x1d, RegCategories.REG_REALTIME);
                // Input 5 starts at 0xae (174), which is 154 + 5 × 4.
                InitStaticReg("Input5STime", "Input5STime", 0xae, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input5Form", "Input5Form", 0xaf, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input5UOM", "Input5UOM", 0xb0, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Input5Pulse", "Input5Pulse", 0xb1, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input5TRatio", "Input5TRatio", 0xb2, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input6STime", "Input6STime", 0xb3, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input6Form", "Input6Form", 180, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input6UOM", "Input6UOM", 0xb5, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Input6Pulse", "Input6Pulse", 0xb6, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input6TRatio", "Input6TRatio", 0xb7, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input7STime", "Input7STime", 0xb8, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input7Form", "Input7Form", 0xb9, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input7UOM", "Input7UOM", 0xba, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Input7Pulse", "Input7Pulse", 0xbb, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input7TRatio", "Input7TRatio", 0xbc, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input8STime", "Input8STime", 0xbd, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input8Form", "Input8Form", 190, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input8UOM", "Input8UOM", 0xbf, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Input8Pulse", "Input8Pulse", 0xc0, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input8TRatio", "Input8TRatio", 0xc1, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input9STime", "Input9STime", 0xc2, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input9Form", "Input9Form", 0xc3, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input9UOM", "Input9UOM", 0xc4, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Input9Pulse", "Input9Pulse", 0xc5, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input9TRatio", "Input9TRatio", 0xc6, 8, 0x1d, RegCategories.REG_REALTIME);
                // Input 10 starts at 0xc7 (199), which is 154 + 5 × 9. Its Form entry at 200 is
                // written in decimal.
                InitStaticReg("Input10STime", "Input10STime", 0xc7, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input10Form", "Input10Form", 200, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input10UOM", "Input10UOM", 0xc9, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Input10Pulse", "Input10Pulse", 0xca, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input10TRatio", "Input10TRatio", 0xcb, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input11STime", "Input11STime", 0xcc, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input11Form", "Input11Form", 0xcd, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input11UOM", "Input11UOM", 0xce, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Input11Pulse", "Input11Pulse", 0xcf, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input11TRatio", "Input11TRatio", 0xd0, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input12STime", "Input12STime", 0xd1, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input12Form", "Input12Form", 210, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input12UOM", "Input12UOM", 0xd3, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Input12Pulse", "Input12Pulse", 0xd4, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input12TRatio", "Input12TRatio", 0xd5, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input13STime", "Input13STime", 0xd6, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input13Form", "Input13Form", 0xd7, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input13UOM", "Input13UOM", 0xd8, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Input13Pulse", "Input13Pulse", 0xd9, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input13TRatio", "Input13TRatio", 0xda, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input14STime", "Input14STime", 0xdb, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input14Form", "Input14Form", 220, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input14UOM", "Input14UOM", 0xdd, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Input14Pulse", "Input14Pulse", 0xde, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input14TRatio", "Input14TRatio", 0xdf, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input15STime", "Input15STime", 0xe0, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input15Form", "Input15Form", 0xe1, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input15UOM", "Input15UOM", 0xe2, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Input15Pulse", "Input15Pulse", 0xe3, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Input15TRatio", "Input15TRatio", 0xe4, 8, 0x1d, RegCategories.REG_REALTIME);
                // Input 16 takes 0xe5 to 0xe9 (229 to 233), the last five numbers before the
                // storage channel block at 0xea.
                InitStaticReg("Input16STime", "Input16STime", 0xe5, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input16Form", "Input16Form", 230, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input16UOM", "Input16UOM", 0xe7, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input16Pulse", "Input16Pulse", 0xe8, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Input16TRatio", "Input16TRatio", 0xe9, 2, 3, RegCategories.REG_REALTIME);
                // Eight storage channel groups of six follow from 0xea (234): DataSize,
                // IntervalMin, Channels, Bus, Line and PulseVal. Group n starts at 234 + 6 × (n −
                // 1). So group 2 starts at 240 and group 8 at 276 (0x114), and the block ends with
                // PulseVal8 at 281 (0x119).
                InitStaticReg("DataSize1", "DataSize1", 0xea, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("IntervalMin1", "IntervalMin1", 0xeb, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Channels1", "Channels1", 0xec, 2, 3, RegCategories.REG_REALTIME);
                // Bus entries pass (1, 0x1c), and they are the only entries with 0x1c in the fifth
                // position. The 0x1c on the Item entries is in the fourth position instead.
                InitStaticReg("Bus1", "Bus1", 0xed, 1, 0x1c, RegCategories.REG_REALTIME);
                InitStaticReg("Line1", "Line1", 0xee, 1, 1, RegCategories.REG_REALTIME);
                InitStaticReg("PulseVal1", "PulseVal1", 0xef, 8, 0x1d, RegCategories.REG_REALTIME);
                // 240 is decimal for 0xf0, the first entry of group 2.
                InitStaticReg("DataSize2", "DataSize2", 240, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("IntervalMin2", "IntervalMin2", 0xf1, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Channels2", "Channels2", 0xf2, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Bus2", "Bus2", 0xf3, 1, 0x1c, RegCategories.REG_REALTIME);
                InitStaticReg("Line2", "Line2", 0xf4, 1, 1, RegCategories.REG_REALTIME);
                InitStaticReg("PulseVal2", "PulseVal2", 0xf5, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DataSize3", "DataSize3", 0xf6, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("IntervalMin3", "IntervalMin3", 0xf7, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Channels3", "Channels3", 0xf8, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Bus3", "Bus3", 0xf9, 1, 0x1c, RegCategories.REG_REALTIME);
                InitStaticReg("Line3", "Line3", 250, 1, 1, RegCategories.REG_REALTIME);
                InitStaticReg("PulseVal3", "PulseVal3", 0xfb, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DataSize4", "DataSize4", 0xfc, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("IntervalMin4", "IntervalMin4", 0xfd, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Channels4", "Channels4", 0xfe, 2, 3, RegCategories.REG_REALTIME);
                // Bus4 at 0xff (255) and Line4 at 0x100 (256) are neighbours; the numbering
                // continues across 255 and 256 with no gap.
                InitStaticReg("Bus4", "Bus4", 0xff, 1, 0x1c, RegCategories.REG_REALTIME);
                InitStaticReg("Line4", "Line4", 0x100, 1, 1, RegCategories.REG_REALTIME);
                InitStaticReg("PulseVal4", "PulseVal4", 0x101, 8, 0x1d, RegCategories.REG_REALTIME);
                // Group 5 starts at 0x102 (258), which is 234 + 6 × 4.
                InitStaticReg("DataSize5", "DataSize5", 0x102, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("IntervalMin5", "IntervalMin5", 0x103, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Channels5", "Channels5", 260, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Bus5", "Bus5", 0x105, 1, 0x1c, RegCategories.REG_REALTIME);
                InitStaticReg("Line5", "Line5", 0x106, 1, 1, RegCategories.REG_REALTIME);
                InitStaticReg("PulseVal5", "PulseVal5", 0x107, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DataSize6", "DataSize6", 0x108, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("IntervalMin6", "IntervalMin6", 0x109, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Channels6", "Channels6", 0x10a, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Bus6", "Bus6", 0x10b, 1, 0x1c, RegCategories.REG_REALTIME);
                InitStaticReg("Line6", "Line6", 0x10c, 1, 1, RegCategories.REG_REALTIME);
                InitStaticReg("PulseVal6", "PulseVal6", 0x10d, 8, 0x1d, RegCategories.REG_REALTIME);
                // 270 is decimal for 0x10e. DataSize7 opens group 7, and 234 + 6 × 6 = 270.
                InitStaticReg("DataSize7", "DataSize7", 270, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("IntervalMin7", "IntervalMin7", 0x10f, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Channels7", "Channels7", 0x110, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Bus7", "Bus7", 0x111, 1, 0x1c, RegCategories.REG_REALTIME);
                InitStaticReg("Line7", "Line7", 0x112, 1, 1, RegCategories.REG_REALTIME);
                InitStaticReg("PulseVal7", "PulseVal7", 0x113, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DataSize8", "DataSize8", 0x114, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("IntervalMin8", "IntervalMin8", 0x115, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Channels8", "Channels8", 0x116, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Bus8", "Bus8", 0x117, 1, 0x1c, RegCategories.REG_REALTIME);
                // 280 is decimal for 0x118, Line8, the fifth entry of group 8 (276 + 4).
                InitStaticReg("Line8", "Line8", 280, 1, 1, RegCategories.REG_REALTIME);
                InitStaticReg("PulseVal8", "PulseVal8", 0x119, 8, 0x1d, RegCategories.REG_REALTIME);
                // UOM1 to UOM8 take 0x11a to 0x121 (282 to 289), directly after PulseVal8 at 281.
                InitStaticReg("Unit Of Measure 1", "UOM1", 0x11a, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Unit Of Measure 2", "UOM2", 0x11b, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Unit Of Measure 3", "UOM3", 0x11c, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Unit Of Measure 4", "UOM4", 0x11d, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Unit Of Measure 5", "UOM5", 0x11e, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Unit Of Measure 6", "UOM6", 0x11f, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Unit Of Measure 7", "UOM7", 0x120, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Unit Of Measure 8", "UOM8", 0x121, 2, 0x1b, RegCategories.REG_REALTIME);
                // LastIntTime at 0x122 (290) is followed by IntData1 to IntData8 at 291 to 298.
                // The first four pass (2, 3) and the last four pass (8, 0x1d).
                InitStaticReg("LastIntTime", "LastIntTime", 0x122, 6, 0x12, RegCategories.REG_REALTIME);
                InitStaticReg("IntData1", "IntData1", 0x123, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("IntData2", "IntData2", 0x124, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("IntData3", "IntData3", 0x125, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("IntData4", "IntData4", 0x126, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("IntData5", "IntData5", 0x127, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("IntData6", "IntData6", 0x128, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("IntData7", "IntData7", 0x129, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("IntData8", "IntData8", 0x12a, 8, 0x1d, RegCategories.REG_REALTIME);
                // The numbering jumps here. The next sixteen calls pass 0x277 to 0x286 (631 to
                // 646), and the data block entries after them resume at 0x12b (299), right where
                // IntData8 stopped. The numbers 299 to 630 are supplied further down, and
                // CustItem65 ends at 0x276 (630), one below this entry. So call order does not
                // follow numeric order, and any check for duplicates or gaps has to compare the
                // numbers themselves, not the position of the lines.
                InitStaticReg("Customer Control Tables", "CustCtrlTables", 0x277, 0x20, 14, RegCategories.REG_REALTIME);
                // Utility Read PW through Customer Write PW are four consecutive entries (632 to
                // 635), all passing (0x20, 14) like Customer Control Tables.
                InitStaticReg("Utility Read PW", "UtilRead", 0x278, 0x20, 14, RegCategories.REG_REALTIME);
                InitStaticReg("Utility Write PW", "UtilWrite", 0x279, 0x20, 14, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Read PW", "CustRead", 0x27a, 0x20, 14, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Write PW", "CustWrite", 0x27b, 0x20, 14, RegCategories.REG_REALTIME);
                // Utility X and Customer X (636 and 637) pass (0x10, 14), the same width as PhNum1
                // and PhNum2 but a different fifth argument.
                InitStaticReg("Utility X", "UtilX", 0x27c, 0x10, 14, RegCategories.REG_REALTIME);
                InitStaticReg("Customer X", "CustX", 0x27d, 0x10, 14, RegCategories.REG_REALTIME);
                // Customer Max Storage Channels through Customer Max Logical ORs are nine (2, 3)
                // entries from 0x27e to 0x286 (638 to 646). 646 is the last number of this early
                // block, and the customer storage groups later resume at 647.
                InitStaticReg("Customer Max Storage Channels", "CustMxStgCh", 0x27e, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Max Storage Bytes", "CustMxStgBy", 0x27f, 2, 3, RegCategories.REG_REALTIME);
                // 640 is decimal for 0x280.
                InitStaticReg("Customer Max Date Events", "CustMxDatEv", 640, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Max Seasons", "CustMxSeas", 0x281, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Max Daily Events", "CustMxDaiEv", 0x282, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Max Daily Schedules", "CustMxDaiSc", 0x283, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Max Time Indicate", "CustMxTimIn", 0x284, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Max Threshold", "CustMxThres", 0x285, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Max Logical ORs", "CustMxLogOR", 0x286, 2, 3, RegCategories.REG_REALTIME);
                // Four data blocks of fifty entries follow. Each has EndDateTime, Season, nine Sum
                // values each followed by its UOM, MaxTime, nine Max values, the nine Max UOMs,
                // MinTime, nine Min values and CumRate: 1 + 1 + 18 + 1 + 9 + 9 + 1 + 9 + 1 = 50.
                // Block 1 runs from 0x12b to 0x15c (299 to 348), so block n starts at 299 + 50 ×
                // (n − 1).
                InitStaticReg("Data Block 1 EndDateTime", "DB1EndDateTime", 0x12b, 6, 0x12, RegCategories.REG_REALTIME);
                // 300 is decimal for 0x12c. Each Season falls on a round decimal (300, 350, 400,
                // 450) because it is the second entry of a block that starts at 299 + 50 × k.
                InitStaticReg("Data Block 1 Season", "DB1Season", 300, 1, 1, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Sum 1", "DB1Sum1", 0x12d, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Sum 1 UOM", "DB1Sum1UOM", 0x12e, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Sum 2", "DB1Sum2", 0x12f, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Sum 2 UOM", "DB1Sum2UOM", 0x130, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Sum 3", "DB1Sum3", 0x131, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Sum 3 UOM", "DB1Sum3UOM", 0x132, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Sum 4", "DB1Sum4", 0x133, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Sum 4 UOM", "DB1Sum4UOM", 0x134, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Sum 5", "DB1Sum5", 0x135, 8, 0x1d, RegCategories.REG_REALTIME);
                // 310 is decimal for 0x136, DB1Sum5UOM. The Sum and UOM pairs start at 301 (Sum1)
                // and step by two, so Sum5's UOM is 301 + 2 × 4 + 1 = 310.
                InitStaticReg("Data Block 1 Sum 5 UOM", "DB1Sum5UOM", 310, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Sum 6", "DB1Sum6", 0x137, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Sum 6 UOM", "DB1Sum6UOM", 0x138, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Sum 7", "DB1Sum7", 0x139, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Sum 7 UOM", "DB1Sum7UOM", 0x13a, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Sum 8", "DB1Sum8", 0x13b, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Sum 8 UOM", "DB1Sum8UOM", 0x13c, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Sum 9", "DB1Sum9", 0x13d, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Sum 9 UOM", "DB1Sum9UOM", 0x13e, 2, 0x1b, RegCategories.REG_REALTIME);
                // MaxTime is always the block start + 20: 299 + 20 = 319 (0x13f) for block 1, and
                // 369, 419 and 469 for blocks 2 to 4.
                InitStaticReg("Data Block 1 Max Time", "DB1MaxTime", 0x13f, 6, 0x12, RegCategories.REG_REALTIME);
                // A block lists its nine Max values together and their UOMs after them. This
                // differs from the Sum entries, where each UOM directly follows its value. The Min
                // values have no UOM entries at all.
                InitStaticReg("Data Block 1 Max 1", "DB1Max1", 320, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Max 2", "DB1Max2", 0x141, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Max 3", "DB1Max3", 0x142, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Max 4", "DB1Max4", 0x143, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Max 5", "DB1Max5", 0x144, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Max 6", "DB1Max6", 0x145, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Max 7", "DB1Max7", 0x146, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Max 8", "DB1Max8", 0x147, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Max 9", "DB1Max9", 0x148, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Max 1 UOM", "DB1Max1UOM", 0x149, 2, 0x1b, RegCategories.REG_REALTIME);
                // 330 is decimal for 0x14a, DB1Max2UOM. The Max UOMs start at 329, nine after
                // DB1Max1 at 320.
                InitStaticReg("Data Block 1 Max 2 UOM", "DB1Max2UOM", 330, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Max 3 UOM", "DB1Max3UOM", 0x14b, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Max 4 UOM", "DB1Max4UOM", 0x14c, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Max 5 UOM", "DB1Max5UOM", 0x14d, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Max 6 UOM", "DB1Max6UOM", 0x14e, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Max 7 UOM", "DB1Max7UOM", 0x14f, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Max 8 UOM", "DB1Max8UOM", 0x150, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Max 9 UOM", "DB1Max9UOM", 0x151, 2, 0x1b, RegCategories.REG_REALTIME);
                // MinTime is always the block start + 39: 299 + 39 = 338 (0x152) for block 1, and
                // 388, 438 and 488 for blocks 2 to 4.
                InitStaticReg("Data Block 1 Min Time", "DB1MinTime", 0x152, 6, 0x12, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Min 1", "DB1Min1", 0x153, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Min 2", "DB1Min2", 340, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Min 3", "DB1Min3", 0x155, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Min 4", "DB1Min4", 0x156, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Min 5", "DB1Min5", 0x157, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Min 6", "DB1Min6", 0x158, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Min 7", "DB1Min7", 0x159, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Min 8", "DB1Min8", 0x15a, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Data Block 1 Min 9", "DB1Min9", 0x15b, 8, 0x1d, RegCategories.REG_REALTIME);
                // CumRate closes block 1 at 0x15c (348), which is the block start + 49. Blocks 2
                // to 4 use the short tag as the label too, while block 1 spells its labels out.
                InitStaticReg("Data Block 1CumRate", "DB1CumRate", 0x15c, 8, 0x1d, RegCategories.REG_REALTIME);
                // Block 2 runs from 0x15d to 0x18e (349 to 398) with the same fifty-entry layout
                // as block 1.
                InitStaticReg("DB2EndDateTime", "DB2EndDateTime", 0x15d, 6, 0x12, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Season", "DB2Season", 350, 1, 1, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Sum1", "DB2Sum1", 0x15f, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Sum1UOM", "DB2Sum1UOM", 0x160, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Sum2", "DB2Sum2", 0x161, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Sum2UOM", "DB2Sum2UOM", 0x162, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Sum3", "DB2Sum3", 0x163, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Sum3UOM", "DB2Sum3UOM", 0x164, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Sum4", "DB2Sum4", 0x165, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Sum4UOM", "DB2Sum4UOM", 0x166, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Sum5", "DB2Sum5", 0x167, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Sum5UOM", "DB2Sum5UOM", 360, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Sum6", "DB2Sum6", 0x169, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Sum6UOM", "DB2Sum6UOM", 0x16a, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Sum7", "DB2Sum7", 0x16b, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Sum7UOM", "DB2Sum7UOM", 0x16c, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Sum8", "DB2Sum8", 0x16d, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Sum8UOM", "DB2Sum8UOM", 0x16e, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Sum9", "DB2Sum9", 0x16f, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Sum9UOM", "DB2Sum9UOM", 0x170, 2, 0x1b, RegCategories.REG_REALTIME);
                // DB2MaxTime at 0x171 is 369, which is 349 + 20.
                InitStaticReg("DB2MaxTime", "DB2MaxTime", 0x171, 6, 0x12, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Max1", "DB2Max1", 370, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Max2", "DB2Max2", 0x173, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Max3", "DB2Max3", 0x174, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Max4", "DB2Max4", 0x175, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Max5", "DB2Max5", 0x176, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Max6", "DB2Max6", 0x177, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Max7", "DB2Max7", 0x178, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Max8", "DB2Max8", 0x179, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Max9", "DB2Max9", 0x17a, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Max1UOM", "DB2Max1UOM", 0x17b, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Max2UOM", "DB2Max2UOM", 380, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Max3UOM", "DB2Max3UOM", 0x17d, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Max4UOM", "DB2Max4UOM", 0x17e, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Max5UOM", "DB2Max5UOM", 0x17f, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Max6UOM", "DB2Max6UOM", 0x180, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Max7UOM", "DB2Max7UOM", 0x181, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Max8UOM", "DB2Max8UOM", 0x182, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Max9UOM", "DB2Max9UOM", 0x183, 2, 0x1b, RegCategories.REG_REALTIME);
                // DB2MinTime at 0x184 is 388, which is 349 + 39.
                InitStaticReg("DB2MinTime", "DB2MinTime", 0x184, 6, 0x12, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Min1", "DB2Min1", 0x185, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Min2", "DB2Min2", 390, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Min3", "DB2Min3", 0x187, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Min4", "DB2Min4", 0x188, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Min5", "DB2Min5", 0x189, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Min6", "DB2Min6", 0x18a, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Min7", "DB2Min7", 0x18b, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Min8", "DB2Min8", 0x18c, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2Min9", "DB2Min9", 0x18d, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB2CumRate", "DB2CumRate", 0x18e, 8, 0x1d, RegCategories.REG_REALTIME);
                // Block 3 runs from 0x18f to 0x1c0 (399 to 448). Its Season takes 400, written in
                // decimal.
                InitStaticReg("DB3EndDateTime", "DB3EndDateTime", 0x18f, 6, 0x12, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Season", "DB3Season", 400, 1, 1, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Sum1", "DB3Sum1", 0x191, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Sum1UOM", "DB3Sum1UOM", 0x192, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Sum2", "DB3Sum2", 0x193, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Sum2UOM", "DB3Sum2UOM", 0x194, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Sum3", "DB3Sum3", 0x195, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Sum3UOM", "DB3Sum3UOM", 0x196, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Sum4", "DB3Sum4", 0x197, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Sum4UOM", "DB3Sum4UOM", 0x198, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Sum5", "DB3Sum5", 0x199, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Sum5UOM", "DB3Sum5UOM", 410, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Sum6", "DB3Sum6", 0x19b, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Sum6UOM", "DB3Sum6UOM", 0x19c, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Sum7", "DB3Sum7", 0x19d, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Sum7UOM", "DB3Sum7UOM", 0x19e, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Sum8", "DB3Sum8", 0x19f, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Sum8UOM", "DB3Sum8UOM", 0x1a0, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Sum9", "DB3Sum9", 0x1a1, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Sum9UOM", "DB3Sum9UOM", 0x1a2, 2, 0x1b, RegCategories.REG_REALTIME);
                // DB3MaxTime at 0x1a3 is 419, which is 399 + 20.
                InitStaticReg("DB3MaxTime", "DB3MaxTime", 0x1a3, 6, 0x12, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Max1", "DB3Max1", 420, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Max2", "DB3Max2", 0x1a5, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Max3", "DB3Max3", 0x1a6, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Max4", "DB3Max4", 0x1a7, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Max5", "DB3Max5", 0x1a8, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Max6", "DB3Max6", 0x1a9, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Max7", "DB3Max7", 0x1aa, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Max8", "DB3Max8", 0x1ab, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Max9", "DB3Max9", 0x1ac, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Max1UOM", "DB3Max1UOM", 0x1ad, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Max2UOM", "DB3Max2UOM", 430, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Max3UOM", "DB3Max3UOM", 0x1af, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Max4UOM", "DB3Max4UOM", 0x1b0, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Max5UOM", "DB3Max5UOM", 0x1b1, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Max6UOM", "DB3Max6UOM", 0x1b2, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Max7UOM", "DB3Max7UOM", 0x1b3, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Max8UOM", "DB3Max8UOM", 0x1b4, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Max9UOM", "DB3Max9UOM", 0x1b5, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB3MinTime", "DB3MinTime", 0x1b6, 6, 0x12, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Min1", "DB3Min1", 0x1b7, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Min2", "DB3Min2", 440, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Min3", "DB3Min3", 0x1b9, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Min4", "DB3Min4", 0x1ba, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Min5", "DB3Min5", 0x1bb, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Min6", "DB3Min6", 0x1bc, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Min7", "DB3Min7", 0x1bd, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Min8", "DB3Min8", 0x1be, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3Min9", "DB3Min9", 0x1bf, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB3CumRate", "DB3CumRate", 0x1c0, 8, 0x1d, RegCategories.REG_REALTIME);
                // Block 4 runs from 0x1c1 to 0x1f2 (449 to 498) and ends just before Item1.
                InitStaticReg("DB4EndDateTime", "DB4EndDateTime", 0x1c1, 6, 0x12, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Season", "DB4Season", 450, 1, 1, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Sum1", "DB4Sum1", 0x1c3, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Sum1UOM", "DB4Sum1UOM", 0x1c4, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Sum2", "DB4Sum2", 0x1c5, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Sum2UOM", "DB4Sum2UOM", 0x1c6, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Sum3", "DB4Sum3", 0x1c7, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Sum3UOM", "DB4Sum3UOM", 0x1c8, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Sum4", "DB4Sum4", 0x1c9, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Sum4UOM", "DB4Sum4UOM", 0x1ca, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Sum5", "DB4Sum5", 0x1cb, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Sum5UOM", "DB4Sum5UOM", 460, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Sum6", "DB4Sum6", 0x1cd, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Sum6UOM", "DB4Sum6UOM", 0x1ce, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Sum7", "DB4Sum7", 0x1cf, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Sum7UOM", "DB4Sum7UOM", 0x1d0, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Sum8", "DB4Sum8", 0x1d1, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Sum8UOM", "DB4Sum8UOM", 0x1d2, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Sum9", "DB4Sum9", 0x1d3, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Sum9UOM", "DB4Sum9UOM", 0x1d4, 2, 0x1b, RegCategories.REG_REALTIME);
                // DB4MaxTime at 0x1d5 is 469, which is 449 + 20.
                InitStaticReg("DB4MaxTime", "DB4MaxTime", 0x1d5, 6, 0x12, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Max1", "DB4Max1", 470, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Max2", "DB4Max2", 0x1d7, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Max3", "DB4Max3", 0x1d8, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Max4", "DB4Max4", 0x1d9, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Max5", "DB4Max5", 0x1da, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Max6", "DB4Max6", 0x1db, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Max7", "DB4Max7", 0x1dc, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Max8", "DB4Max8", 0x1dd, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Max9", "DB4Max9", 0x1de, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Max1UOM", "DB4Max1UOM", 0x1df, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Max2UOM", "DB4Max2UOM", 480, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Max3UOM", "DB4Max3UOM", 0x1e1, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Max4UOM", "DB4Max4UOM", 0x1e2, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Max5UOM", "DB4Max5UOM", 0x1e3, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Max6UOM", "DB4Max6UOM", 0x1e4, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Max7UOM", "DB4Max7UOM", 0x1e5, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Max8UOM", "DB4Max8UOM", 0x1e6, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Max9UOM", "DB4Max9UOM", 0x1e7, 2, 0x1b, RegCategories.REG_REALTIME);
                // DB4MinTime at 0x1e8 is 488, which is 449 + 39.
                InitStaticReg("DB4MinTime", "DB4MinTime", 0x1e8, 6, 0x12, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Min1", "DB4Min1", 0x1e9, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Min2", "DB4Min2", 490, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Min3", "DB4Min3", 0x1eb, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Min4", "DB4Min4", 0x1ec, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Min5", "DB4Min5", 0x1ed, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Min6", "DB4Min6", 0x1ee, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Min7", "DB4Min7", 0x1ef, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Min8", "DB4Min8", 0x1f0, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("DB4Min9", "DB4Min9", 0x1f1, 8, 0x1d, RegCategories.REG_REALTIME);
                // DB4CumRate at 0x1f2 (498) is 449 + 49, the last entry of the four data blocks.
                InitStaticReg("DB4CumRate", "DB4CumRate", 0x1f2, 8, 0x1d, RegCategories.REG_REALTIME);
                // Item1 to Item65 take 0x1f3 to 0x233 (499 to 563), all with (0x1c, 0x1e). Item n
                // is at 498 + n, so Item65 is at 563. The only other entries with this pair are
                // the 65 CustItem entries further down.
                InitStaticReg("Item1", "Item1", 0x1f3, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                // 500 is decimal for 0x1f4, Item2.
                InitStaticReg("Item2", "Item2", 500, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item3", "Item3", 0x1f5, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item4", "Item4", 0x1f6, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item5", "Item5", 0x1f7, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item6", "Item6", 0x1f8, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item7", "Item7", 0x1f9, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item8", "Item8", 0x1fa, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item9", "Item9", 0x1fb, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item10", "Item10", 0x1fc, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item11", "Item11", 0x1fd, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item12", "Item12", 510, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item13", "Item13", 0x1ff, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item14", "Item14", 0x200, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item15", "Item15", 0x201, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item16", "Item16", 0x202, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item17", "Item17", 0x203, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item18", "Item18", 0x204, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item19", "Item19", 0x205, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item20", "Item20", 0x206, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item21", "Item21", 0x207, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item22", "Item22", 520, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item23", "Item23", 0x209, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item24", "Item24", 0x20a, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item25", "Item25", 0x20b, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item26", "Item26", 0x20c, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item27", "Item27", 0x20d, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item28", "Item28", 0x20e, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item29", "Item29", 0x20f, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item30", "Item30", 0x210, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item31", "Item31", 0x211, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item32", "Item32", 530, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item33", "Item33", 0x213, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item34", "Item34", 0x214, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item35", "Item35", 0x215, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item36", "Item36", 0x216, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item37", "Item37", 0x217, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item38", "Item38", 0x218, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item39", "Item39", 0x219, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item40", "Item40", 0x21a, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item41", "Item41", 0x21b, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item42", "Item42", 540, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item43", "Item43", 0x21d, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item44", "Item44", 0x21e, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item45", "Item45", 0x21f, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item46", "Item46", 0x220, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item47", "Item47", 0x221, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item48", "Item48", 0x222, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item49", "Item49", 0x223, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item50", "Item50", 0x224, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item51", "Item51", 0x225, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item52", "Item52", 550, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item53", "Item53", 0x227, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item54", "Item54", 0x228, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item55", "Item55", 0x229, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item56", "Item56", 0x22a, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item57", "Item57", 0x22b, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item58", "Item58", 0x22c, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item59", "Item59", 0x22d, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item60", "Item60", 0x22e, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item61", "Item61", 0x22f, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item62", "Item62", 560, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item63", "Item63", 0x231, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item64", "Item64", 0x232, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("Item65", "Item65", 0x233, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                // AllTable17 (564) and CustDelay (565) sit between the two item lists and both
                // pass (2, 3).
                InitStaticReg("AllTable17", "AllTable17", 0x234, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("CustDelay", "CustDelay", 0x235, 2, 3, RegCategories.REG_REALTIME);
                // CustItem1 to CustItem65 take 0x236 to 0x276 (566 to 630), and CustItem n is at
                // 565 + n. CustItem65 at 630 is one below the customer table entries already
                // registered at 631.
                InitStaticReg("CustItem1", "CustItem1", 0x236, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem2", "CustItem2", 0x237, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem3", "CustItem3", 0x238, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem4", "CustItem4", 0x239, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                // 570 is decimal for 0x23a, CustItem5 (565 + 5).
                InitStaticReg("CustItem5", "CustItem5", 570, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem6", "CustItem6", 0x23b, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem7", "CustItem7", 0x23c, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem8", "CustItem8", 0x23d, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem9", "CustItem9", 0x23e, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem10", "CustItem10", 0x23f, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem11", "CustItem11", 0x240, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem12", "CustItem12", 0x241, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem13", "CustItem13", 0x242, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem14", "CustItem14", 0x243, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem15", "CustItem15", 580, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem16", "CustItem16", 0x245, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem17", "CustItem17", 0x246, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem18", "CustItem18", 0x247, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem19", "CustItem19", 0x248, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem20", "CustItem20", 0x249, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem21", "CustItem21", 0x24a, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem22", "CustItem22", 0x24b, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem23", "CustItem23", 0x24c, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem24", "CustItem24", 0x24d, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem25", "CustItem25", 590, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem26", "CustItem26", 0x24f, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem27", "CustItem27", 0x250, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem28", "CustItem28", 0x251, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem29", "CustItem29", 0x252, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem30", "CustItem30", 0x253, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem31", "CustItem31", 0x254, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem32", "CustItem32", 0x255, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem33", "CustItem33", 0x256, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem34", "CustItem34", 0x257, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem35", "CustItem35", 600, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem36", "CustItem36", 0x259, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem37", "CustItem37", 0x25a, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem38", "CustItem38", 0x25b, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem39", "CustItem39", 0x25c, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem40", "CustItem40", 0x25d, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem41", "CustItem41", 0x25e, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem42", "CustItem42", 0x25f, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem43", "CustItem43", 0x260, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem44", "CustItem44", 0x261, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem45", "CustItem45", 610, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem46", "CustItem46", 0x263, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem47", "CustItem47", 0x264, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem48", "CustItem48", 0x265, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem49", "CustItem49", 0x266, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem50", "CustItem50", 0x267, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem51", "CustItem51", 0x268, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem52", "CustItem52", 0x269, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem53", "CustItem53", 0x26a, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem54", "CustItem54", 0x26b, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem55", "CustItem55", 620, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem56", "CustItem56", 0x26d, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem57", "CustItem57", 0x26e, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem58", "CustItem58", 0x26f, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem59", "CustItem59", 0x270, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem60", "CustItem60", 0x271, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem61", "CustItem61", 0x272, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem62", "CustItem62", 0x273, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem63", "CustItem63", 0x274, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                InitStaticReg("CustItem64", "CustItem64", 0x275, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                // 630 (0x276) closes the range left open when 631 to 646 were registered earlier.
                // From here the numbering resumes at 647.
                InitStaticReg("CustItem65", "CustItem65", 630, 0x1c, 0x1e, RegCategories.REG_REALTIME);
                // Eight customer storage groups of six follow, in the same DataSize, IntervalMin,
                // Channels, Bus, Line, PulseVal order as the earlier storage channels. They run
                // from 0x287 (647) to 0x2b6 (694), and group n starts at 647 + 6 × (n − 1). For
                // example, group 6 starts at 677, so its Bus entry falls on 680, which is written
                // in decimal below.
                InitStaticReg("Customer DataSize1", "CDataSize1", 0x287, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer IntervalMin1", "CIntervalMin1", 0x288, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Channels1", "CChannels1", 0x289, 2, 3, RegCategories.REG_REALTIME);
                // Customer Bus passes (11, 0x13) and Customer Line passes (2, 3), not the (1,
                // 0x1c) and (1, 1) used by the Bus and Line entries above. Copying a line from one
                // storage block to the other therefore means changing these two arguments as well.
                InitStaticReg("Customer Bus1", "CBus1", 0x28a, 11, 0x13, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Line1", "CLine1", 0x28b, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer PulseVal1", "CPulseVal1", 0x28c, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Customer DataSize2", "CDataSize2", 0x28d, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer IntervalMin2", "CIntervalMin2", 0x28e, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Channels2", "CChannels2", 0x28f, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Bus2", "CBus2", 0x290, 11, 0x13, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Line2", "CLine2", 0x291, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer PulseVal2", "CPulseVal2", 0x292, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Customer DataSize3", "CDataSize3", 0x293, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer IntervalMin3", "CIntervalMin3", 0x294, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Channels3", "CChannels3", 0x295, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Bus3", "CBus3", 0x296, 11, 0x13, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Line3", "CLine3", 0x297, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer PulseVal3", "CPulseVal3", 0x298, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Customer DataSize4", "CDataSize4", 0x299, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer IntervalMin4", "CIntervalMin4", 0x29a, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Channels4", "CChannels4", 0x29b, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Bus4", "CBus4", 0x29c, 11, 0x13, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Line4", "CLine4", 0x29d, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer PulseVal4", "CPulseVal4", 0x29e, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Customer DataSize5", "CDataSize5", 0x29f, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer IntervalMin5", "CIntervalMin5", 0x2a0, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Channels5", "CChannels5", 0x2a1, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Bus5", "CBus5", 0x2a2, 11, 0x13, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Line5", "CLine5", 0x2a3, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer PulseVal5", "CPulseVal5", 0x2a4, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Customer DataSize6", "CDataSize6", 0x2a5, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer IntervalMin6", "CIntervalMin6", 0x2a6, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Channels6", "CChannels6", 0x2a7, 2, 3, RegCategories.REG_REALTIME);
                // 680 is decimal for 0x2a8, Customer Bus6, which is 677 + 3.
                InitStaticReg("Customer Bus6", "CBus6", 680, 11, 0x13, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Line6", "CLine6", 0x2a9, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer PulseVal6", "CPulseVal6", 0x2aa, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Customer DataSize7", "CDataSize7", 0x2ab, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer IntervalMin7", "CIntervalMin7", 0x2ac, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Channels7", "CChannels7", 0x2ad, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Bus7", "CBus7", 0x2ae, 11, 0x13, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Line7", "CLine7", 0x2af, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer PulseVal7", "CPulseVal7", 0x2b0, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Customer DataSize8", "CDataSize8", 0x2b1, 2, 3, RegCategories.REG_REALTIME);
                // 690 is decimal for 0x2b2. CDataSize8 is at 647 + 6 × 7 = 689, and CIntervalMin8
                // follows at 690.
                InitStaticReg("Customer IntervalMin8", "CIntervalMin8", 690, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Channels8", "CChannels8", 0x2b3, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Bus8", "CBus8", 0x2b4, 11, 0x13, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Line8", "CLine8", 0x2b5, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer PulseVal8", "CPulseVal8", 0x2b6, 8, 0x1d, RegCategories.REG_REALTIME);
                // CUOM1 to CUOM8 take 0x2b7 to 0x2be (695 to 702), mirror UOM1 to UOM8, and pass
                // (2, 0x1b).
                InitStaticReg("Customer Unit Of Measure 1", "CUOM1", 0x2b7, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Unit Of Measure 2", "CUOM2", 0x2b8, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Unit Of Measure 3", "CUOM3", 0x2b9, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Unit Of Measure 4", "CUOM4", 0x2ba, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Unit Of Measure 5", "CUOM5", 0x2bb, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Unit Of Measure 6", "CUOM6", 700, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Unit Of Measure 7", "CUOM7", 0x2bd, 2, 0x1b, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Unit Of Measure 8", "CUOM8", 0x2be, 2, 0x1b, RegCategories.REG_REALTIME);
                // Customer Last Interval Time at 703 and Customer Interval Data 1 to 8 at 704 to
                // 711 mirror LastIntTime and IntData1 to IntData8, with the same split: the first
                // four pass (2, 3) and the last four pass (8, 0x1d).
                InitStaticReg("Customer Last Interval Time", "CLastIntTime", 0x2bf, 6, 0x12, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Interval Data 1", "CIntData1", 0x2c0, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Interval Data 2", "CIntData2", 0x2c1, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Interval Data 3", "CIntData3", 0x2c2, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Interval Data 4", "CIntData4", 0x2c3, 2, 3, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Interval Data 5", "CIntData5", 0x2c4, 8, 0x1d, RegCategories.REG_REALTIME);
                InitStaticReg("Customer Interval Data 6", "CIntData6", 0x2c5, 8, 0x1d, RegCategories.REG_REALTIME);
                // 710 is decimal for 0x2c6, Customer Interval Data 7 (703 + 7).
                InitStaticReg("Customer Interval Data 7", "CIntData7", 710, 8, 0x1d, RegCategories.REG_REALTIME);
                // CIntData8 at 0x2c7 (711) is the last REG_REALTIME entry. Every call from the
                // first placeholder to here passes that category.
                InitStaticReg("Customer Interval Data 8", "CIntData8", 0x2c7, 8, 0x1d, RegCategories.REG_REALTIME);

                // Communications Status
                InitStaticReg("Communications Status", "Comm", 712, 1, 8, RegCategories.REG_BINARY_STAT);
                // The two status entries come last and take 712 and 713. After each call the entry
                // is reached as RegInfos[712] or RegInfos[713] and given a two-choice string
                // table. If that index were still null, these property writes would throw a
                // NullReferenceException, which the catch below would log. NumStrings is set to 2
                // to match the arrays created next.
                RegInfos[712].NumStrings = 2;
                // Strings, StrValues and BitMasks are parallel arrays of the same length, and
                // element i of each describes the same choice. Adding a third choice means
                // enlarging all three arrays and raising NumStrings to match.
                RegInfos[712].Strings = new string[2];
                RegInfos[712].StrValues = new int[2];
                // BitMasks holds ushort values, so each mask has room for 16 bits. The masks set
                // below use only the low eight.
                RegInfos[712].BitMasks = new ushort[2];
                // Choice 0 pairs the text Ok with the value 1.
                RegInfos[712].Strings[0] = "Ok";
                RegInfos[712].StrValues[0] = 1;
                // 255 is 0xFF, the low eight bits set. Both choices carry the same mask, so they
                // differ only in text and value.
                RegInfos[712].BitMasks[0] = 255;
                // Choice 1 pairs FAIL with the value 0. Together the two choices map the values 1
                // and 0 to Ok and FAIL respectively.
                RegInfos[712].Strings[1] = "FAIL";
                RegInfos[712].StrValues[1] = 0;
                RegInfos[712].BitMasks[1] = 255;

                // Communications Status Filtered
                InitStaticReg("Communications Status Filtered", "CommF", 713, 1, 9, RegCategories.REG_BINARY_STAT);
                // The filtered status entry at 713 gets the same two-choice table as entry 712 and
                // takes the last number, numRegs − 1. Apart from the label and tag, its call
                // differs from the one for 712 only in the fifth argument, 9 instead of 8.
                RegInfos[713].NumStrings = 2;
                RegInfos[713].Strings = new string[2];
                RegInfos[713].StrValues = new int[2];
                // Each entry gets its own newly allocated arrays, not references to the ones at
                // 712, so changing one entry's choices later leaves the other unchanged.
                RegInfos[713].BitMasks = new ushort[2];
                RegInfos[713].Strings[0] = "Ok";
                RegInfos[713].StrValues[0] = 1;
                RegInfos[713].BitMasks[0] = 255;
                // The values and masks repeat those of entry 712: 1 for Ok, 0 for FAIL, mask 255
                // on both.
                RegInfos[713].Strings[1] = "FAIL";
                RegInfos[713].StrValues[1] = 0;
                RegInfos[713].BitMasks[1] = 255;
            }
            catch (Exception e_InitException)
            {
                // The catch only logs. The method then carries on to the check loop and returns
                // normally, so callers see no failure and the table may be partly filled. A new
                // EventLog object is opened on the Application log for this one entry.
                System.Diagnostics.EventLog eventLog = new System.Diagnostics.EventLog("Application");
                // WriteEntry writes under this source name. If the source is not yet registered on
                // the machine, the EventLog class tries to register it, which needs sufficient
                // rights. An exception thrown there would leave the catch block and reach the
                // caller.
                eventLog.Source = "Access Energy Manager DDI";
                // Only the exception's Message is logged, without the stack trace or the index of
                // the failing call. The check loop below then logs the lowest null index. Because
                // call order is not numeric order, that index need not be the failing call itself.
                eventLog.WriteEntry("Error in InitStaticRegInfo. " + e_InitException.Message, System.Diagnostics.EventLogEntryType.Error);
                // Dispose releases the EventLog opened for this single write.
                eventLog.Dispose();
            }

            // The check runs after the try/catch whether or not the fill finished, and it walks 0
            // to numRegs − 1, that is 0 to 713.
            for (int ctr = 0; ctr < numRegs; ctr++)
            {
                // All 714 numbers are supplied by the calls above, so a null here means the fill
                // stopped before reaching that index, or a call left its entry unset.
                if (RegInfos[ctr] == null)
                {
                    // This logging uses the same Application log and source as the catch block,
                    // through its own short-lived EventLog object.
                    System.Diagnostics.EventLog eventLog = new System.Diagnostics.EventLog("Application");
                    eventLog.Source = "Access Energy Manager DDI";
                    // The message ends with the index. For example, if a first run stopped at the
                    // call for 300 (DB1Season), then 0 to 299 and 631 to 646 are already filled,
                    // and the entry reports 300.
                    eventLog.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " + ctr, System.Diagnostics.EventLogEntryType.Error);
                    eventLog.Dispose();
                    // break stops at the first gap, so each call writes at most one such log entry
                    // however many indices are missing. Later gaps only show up once the earlier
                    // ones are filled.
                    break;
                }
            }
        }
    }
}
