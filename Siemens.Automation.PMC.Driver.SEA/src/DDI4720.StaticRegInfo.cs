/*
 * Builds the shared static register table RegInfos, one descriptor for each slot from 0 through
 * 905, by calling InitStaticReg with a label, a short name, the slot index, a size figure, a value
 * type cast to int and a category. Entries run in strict slot order and form regular groups, such
 * as phases, harmonic orders, setpoint blocks and snapshot blocks, whose members sit at
 * predictable offsets. A few binary-status slots get display strings, matching values and, for the
 * two communications slots, masks, all written straight after their call. Any exception is caught,
 * logged to the Windows Application event log and not rethrown. A scan then logs the lowest slot
 * still left null.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Driver.SEA
{
    [Serializable]
    public partial class DDI4720 : DDI
    {
        /// <summary>
        /// Static, parameterless and void, so a caller cannot see whether the table was built: the
        /// catch below swallows every exception, and the scan afterwards only writes to the event
        /// log. Descriptors are created in rising slot order, so on a first run an exception at
        /// some entry leaves every higher slot unfilled while the lower slots stay populated.
        /// Because RegInfos and InitStaticReg are reached from a static method, the table is static
        /// state shared by all users, not data belonging to one DDI4720 object.
        /// </summary>
        public static void InitStaticRegInfo()
        {
            // 906 is the last slot used below, 905, plus one, because slots are numbered from
            // zero. The same constant sizes a newly created list and bounds the completeness scan
            // after the try block. Adding an entry at 906 or above therefore means raising this
            // value, or the scan will never look at the new slot.
            const int MAX_SREGNUM_4720 = 906;

            // A single try block covers list creation and all 906 entries. A failure anywhere ends
            // the sequence at that point: there is no per-entry recovery, and entries already made
            // are not rolled back.
            try
            {
                // A new list is created only when RegInfos is null. An existing list is kept
                // whatever it already holds, and every call below runs against it again.
                if (null == RegInfos) RegInfos = new RegInfoList(MAX_SREGNUM_4720);

                // Slots 0 to 33 are REG_REALTIME readings. The third argument is the slot number:
                // the code after slot 480 indexes RegInfos by that same number, and the final scan
                // expects every slot from 0 to 905 to be filled. Skipping or repeating a number
                // therefore leaves a gap that the scan reports.
                InitStaticReg("Amps Phase A",                   "AmpA",                 0,      4,      (int)DDIType.VALUETYPES.VT_FLOAT,       RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase B",                   "AmpB",                 1,      4,      (int)DDIType.VALUETYPES.VT_FLOAT,       RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase C",                   "AmpC",                 2,      4,      (int)DDIType.VALUETYPES.VT_FLOAT,       RegCategories.REG_REALTIME);
                // The amps group takes slots 0 to 3, with phases A, B and C first and the average
                // last. The two voltage groups that follow use the same four-wide shape.
                InitStaticReg("Amps Avg",                       "AAvg",                 3,      4,      (int)DDIType.VALUETYPES.VT_FLOAT,       RegCategories.REG_REALTIME);
                // The LN voltage group takes slots 4 to 7. Phase n, counting A as 0, sits at 4 +
                // n, so phase C is at 6 and the LN average is at 7.
                InitStaticReg("Volts Phase A",                  "VoltA",                4,      4,      (int)DDIType.VALUETYPES.VT_FLOAT,       RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase B",                  "VoltB",                5,      4,      (int)DDIType.VALUETYPES.VT_FLOAT,       RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase C",                  "VoltC",                6,      4,      (int)DDIType.VALUETYPES.VT_FLOAT,       RegCategories.REG_REALTIME);
                // The LN average at 7 closes its group. Its LL counterpart is four slots later at
                // 11, and the amps average is four slots earlier at 3.
                InitStaticReg("Volts LN Avg",                   "VAvgLN",               7,      4,      (int)DDIType.VALUETYPES.VT_FLOAT,       RegCategories.REG_REALTIME);
                // The LL group takes slots 8 to 11 and uses the same order: phase AB is at 8 + 0,
                // phase BC at 8 + 1 and phase CA at 8 + 2 = 10.
                InitStaticReg("Volts Phase AB",                 "VoltAB",               8,      4,      (int)DDIType.VALUETYPES.VT_FLOAT,       RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase BC",                 "VoltBC",               9,      4,      (int)DDIType.VALUETYPES.VT_FLOAT,       RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase CA",                 "VoltCA",               10,     4,      (int)DDIType.VALUETYPES.VT_FLOAT,       RegCategories.REG_REALTIME);
                // The LL average at 11 ends the three four-wide groups, 0–3, 4–7 and 8–11. Every
                // member of these groups is VT_FLOAT.
                InitStaticReg("Volts LL Avg",                   "VAvgLL",               11,     4,      (int)DDIType.VALUETYPES.VT_FLOAT,       RegCategories.REG_REALTIME);
                // I4 is registered at slot 12, on its own outside the four-wide groups, and is
                // typed VT_FLOAT like the phase amps. Its short name ends in N, which is the
                // suffix the I4 harmonic entries use as well (HDINOdd, H1DIN and so on).
                InitStaticReg("I4",                             "AmpN",                 12,     4,      (int)DDIType.VALUETYPES.VT_FLOAT,       RegCategories.REG_REALTIME);
                // From here through slot 20 the kW and kvar readings are typed VT_INT, while the
                // amps, volts and kVA around them are VT_FLOAT. The type is passed per entry, so
                // retyping one reading is a single-argument edit.
                InitStaticReg("kW Phase A",                     "KwA",                  13,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("kW Phase B",                     "KwB",                  14,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("kW Phase C",                     "KwC",                  15,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // Each power quantity lists phases A, B and C first and then its total, so the
                // total sits at the group start + 3: kW total at 13 + 3 = 16.
                InitStaticReg("kW Total",                       "Kw",                   16,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // The kvar group takes slots 17 to 20 with the same phase-then-total order. Its
                // total is at 17 + 3 = 20.
                InitStaticReg("kvar Phase A",                   "KVarA",                17,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("kvar Phase B",                   "KVarB",                18,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("kvar Phase C",                   "KVarC",                19,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // The kvar total at 20 is the last VT_INT power entry in this block. The kVA group
                // that follows goes back to VT_FLOAT.
                InitStaticReg("kvar Total",                     "KVar",                 20,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // The kVA group takes slots 21 to 24. All four of its entries are VT_FLOAT, and
                // its total is at 21 + 3 = 24.
                InitStaticReg("kVA Phase A",                    "KVaA",                 21,     4,      (int)DDIType.VALUETYPES.VT_FLOAT,       RegCategories.REG_REALTIME);
                InitStaticReg("kVA Phase B",                    "KVaB",                 22,     4,      (int)DDIType.VALUETYPES.VT_FLOAT,       RegCategories.REG_REALTIME);
                InitStaticReg("kVA Phase C",                    "KVaC",                 23,     4,      (int)DDIType.VALUETYPES.VT_FLOAT,       RegCategories.REG_REALTIME);
                // The kVA total at 24 ends the three four-wide power groups, which span 13 to 24,
                // twelve slots in all.
                InitStaticReg("kVA Total",                      "KVa",                  24,     4,      (int)DDIType.VALUETYPES.VT_FLOAT,       RegCategories.REG_REALTIME);
                // The voltage and amp unbalance readings sit at 25 and 26, between the power
                // groups and the power-factor group. Both are plain VT_INT realtime values.
                InitStaticReg("Volt Unbalance",                 "VUnbal",               25,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("Amp Unbalance",                  "AUnbal",               26,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // Power factor has its own VT_PF type. Here the total comes first at 27, followed
                // by phases A, B and C at 28 to 30. This is the reverse of the power groups above,
                // where the total comes last.
                InitStaticReg("Power Factor",                   "PF",                   27,     4,      (int)DDIType.VALUETYPES.VT_PF,          RegCategories.REG_REALTIME);
                // Phase n of the power factor, counting A as 0, sits at 28 + n, so PF phase C is
                // at 30.
                InitStaticReg("PF Phase A",                     "PFA",                  28,     4,      (int)DDIType.VALUETYPES.VT_PF,          RegCategories.REG_REALTIME);
                InitStaticReg("PF Phase B",                     "PFB",                  29,     4,      (int)DDIType.VALUETYPES.VT_PF,          RegCategories.REG_REALTIME);
                InitStaticReg("PF Phase C",                     "PFC",                  30,     4,      (int)DDIType.VALUETYPES.VT_PF,          RegCategories.REG_REALTIME);
                // VT_FREQUENCY is used here and again for the HS frequency at 237 and the
                // frequency maximum and minimum at 293 and 361. Whatever handles that type
                // therefore governs all four entries.
                InitStaticReg("Frequency",                      "Freq",                 31,     4,      (int)DDIType.VALUETYPES.VT_FREQUENCY,   RegCategories.REG_REALTIME);
                // V.Aux. is a VT_INT realtime value at 32. The same channel takes offset 3 of 8 in
                // each harmonic group further down.
                InitStaticReg("V.Aux.",                         "VAux",                 32,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // Phase Reversal at 33 closes the first realtime run. The next entry switches the
                // category to REG_DEMAND.
                InitStaticReg("Phase Reversal",                 "PRev",                 33,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // Slots 34 to 63 are REG_DEMAND, made of three ten-entry runs in one order: amps
                // A, B, C, average, then kW A, B, C, total, then the kvar total and the kVA total.
                // Thermal demand is 34–43, sliding demand 44–53 and predicted 54–63, so each
                // quantity is ten slots from its counterpart in the next run.
                InitStaticReg("Amps Ph A Thermal Demand",       "AmpATD",               34,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("Amps Ph B Thermal Demand",       "AmpBTD",               35,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("Amps Ph C Thermal Demand",       "AmpCTD",               36,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                // The thermal amps average sits at offset 3 of its run. The sliding and predicted
                // versions are at 37 + 10 = 47 and 37 + 20 = 57.
                InitStaticReg("Amps Avg Thermal Demand",        "AAvgTD",               37,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                // Thermal kW phases start at offset 4 of the run, so phase n, counting A as 0,
                // sits at 38 + n.
                InitStaticReg("kW Ph A Thermal Demand",         "KwATD",                38,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("kW Ph B Thermal Demand",         "KwBTD",                39,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("kW Ph C Thermal Demand",         "KwCTD",                40,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                // The thermal kW total sits at offset 7, slot 41. Its sliding and predicted
                // counterparts are at 51 and 61.
                InitStaticReg("kW Thermal Demand",              "KwTD",                 41,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                // Only totals exist for kvar and kVA in the demand runs, at offsets 8 and 9, so
                // each run has ten entries rather than twelve.
                InitStaticReg("kvar Thermal Demand",            "KVarTD",               42,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                // The thermal kVA total at 43 ends the thermal run. The sliding run starts at 44
                // with the same ten-entry order.
                InitStaticReg("kVA Thermal Demand",             "KVaTD",                43,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                // The sliding run starts here. Every demand entry is VT_INT, even for amps whose
                // realtime values at 0 to 3 are VT_FLOAT.
                InitStaticReg("Amps Ph A Sliding Demand",       "AmpASD",               44,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("Amps Ph B Sliding Demand",       "AmpBSD",               45,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("Amps Ph C Sliding Demand",       "AmpCSD",               46,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("Amps Avg Sliding Demand",        "AAvgSD",               47,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("kW Ph A Sliding Demand",         "KwASD",                48,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("kW Ph B Sliding Demand",         "KwBSD",                49,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("kW Ph C Sliding Demand",         "KwCSD",                50,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                // The sliding kW total at 51 is 41 + 10, which confirms the ten-slot stride
                // between the thermal and sliding runs.
                InitStaticReg("kW Sliding Demand",              "KwSD",                 51,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("kvar Sliding Demand",            "KVarSD",               52,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("kVA Sliding Demand",             "KVaSD",                53,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                // The predicted run takes 54 to 63 with the same offsets. Here the amps average is
                // at 54 + 3 = 57 and the kW total at 54 + 7 = 61.
                InitStaticReg("Pred SW Dmd Amp A",              "PSWDmdAmpA",           54,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("Pred SW Dmd Amp B",              "PSWDmdAmpB",           55,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("Pred SW Dmd Amp C",              "PSWDmdAmpC",           56,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("Pred SW Dmd Amp Avg",            "PSWDmdAAvg",           57,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("Pred SW Dmd kW A",               "PSWDmdkWA",            58,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("Pred SW Dmd kW B",               "PSWDmdkWB",            59,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("Pred SW Dmd kW C",               "PSWDmdkWC",            60,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("Pred SW Dmd kW",                 "PSWDmdkW",             61,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                InitStaticReg("Pred SW Dmd kvar",               "PSWDmdkvar",           62,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                // Predicted kVA at 63 is the last REG_DEMAND slot. The energy registers that
                // follow go back to REG_REALTIME.
                InitStaticReg("Pred SW Dmd kVA",                "PSWDmdkVA",            63,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_DEMAND);
                // Energy registers 64 to 75 form four triples, each in the order kWh, kvarh, kVAh:
                // net at 64–66, import at 67–69, export at 70–72 and total at 73–75. A unit keeps
                // the same position in each triple, so kvarh import is 65 + 3 = 68.
                InitStaticReg("kWh Net",                        "KwHrNet",              64,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("kvarh Net",                      "KVarHrNet",            65,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("kVAh Net",                       "KVaHrNet",             66,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // The import triple starts at 67, three slots after net. kVAh import is at 67 + 2
                // = 69.
                InitStaticReg("kWh Import",                     "KwHrImp",              67,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("kvarh Import",                   "KVarHrImp",            68,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("kVAh Import",                    "KVaHrImp",             69,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // The export triple starts at 70. kWh export at 70 is exactly six slots after kWh
                // net at 64.
                InitStaticReg("kWh Export",                     "KwHrExp",              70,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("kvarh Export",                   "KVarHrExp",            71,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("kVAh Export",                    "KVaHrExp",             72,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // The total triple at 73 to 75 ends the energy block. All twelve energy entries
                // are VT_INT.
                InitStaticReg("kWh Total",                      "KwHrTot",              73,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("kvarh Total",                    "KVarHrTot",            74,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("kVAh Total",                     "KVaHrTot",             75,     4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // The harmonic summaries at 76 to 99 are VT_HARMONIC and REG_HARMONIC, in three
                // eight-entry groups: odd at 76–83, even at 84–91 and THD at 92–99. Each group
                // lists volts A, B, C, V.Aux., amps A, B, C and I4 in that order, so a channel
                // keeps its offset in every group: Amp C, at offset 6, is at 82, 90 and 98.
                InitStaticReg("Volt A Odd Harmonics",           "HDVAOdd",              76,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt B Odd Harmonics",           "HDVBOdd",              77,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt C Odd Harmonics",           "HDVCOdd",              78,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("V.Aux. Odd Harmonics",           "HDVAuxOdd",            79,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // The amp channels start at offset 4 in each group, so Amp A odd is at 76 + 4 =
                // 80.
                InitStaticReg("Amp A Odd Harmonics",            "HDIAOdd",              80,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp B Odd Harmonics",            "HDIBOdd",              81,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp C Odd Harmonics",            "HDICOdd",              82,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // I4 is the last channel, at offset 7, so each group ends at its base + 7: here
                // 83.
                InitStaticReg("I4 Odd Harmonics",               "HDINOdd",              83,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // The even group starts at 84 = 76 + 8 and keeps the odd group's channel order.
                InitStaticReg("Volt A Even Harmonics",          "HDVAEven",             84,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt B Even Harmonics",          "HDVBEven",             85,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt C Even Harmonics",          "HDVCEven",             86,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("V.Aux. Even Harmonics",          "HDVAuxEven",           87,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // Amp A even is at 84 + 4 = 88, eight slots after its odd entry at 80.
                InitStaticReg("Amp A Even Harmonics",           "HDIAEven",             88,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp B Even Harmonics",           "HDIBEven",             89,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp C Even Harmonics",           "HDICEven",             90,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("I4 Even Harmonics",              "HDINEven",             91,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // The THD group starts at 92 = 84 + 8 with the same channel order. Volt A THD is
                // therefore 16 slots after Volt A odd.
                InitStaticReg("Volt A THD",                     "HDVA",                 92,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt B THD",                     "HDVB",                 93,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt C THD",                     "HDVC",                 94,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("V.Aux. THD",                     "HDVAux",               95,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp A THD",                      "HDIA",                 96,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp B THD",                      "HDIB",                 97,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp C THD",                      "HDIC",                 98,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // I4 THD at 99 closes the summary groups. The per-order harmonics start at 100.
                InitStaticReg("I4 THD",                         "HDIN",                 99,     4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // Harmonics of order 1 to 15 take slots 100 to 219, eight per order in the summary
                // channel order, so slot = 100 + 8 × (order − 1) + channel offset. For example
                // V.Aux. harmonic 9 is 100 + 64 + 3 = 167, which matches the H9DVAux entry. The
                // last entry, I4 harmonic 15, is 100 + 112 + 7 = 219.
                InitStaticReg("Volt A Harmonic 1",              "H1DVA",                100,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt B Harmonic 1",              "H1DVB",                101,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt C Harmonic 1",              "H1DVC",                102,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // V.Aux. sits at offset 3 here as in the summaries, so order 1 V.Aux. is at 100 +
                // 3 = 103.
                InitStaticReg("V.Aux. Harmonic 1",              "H1DVAux",              103,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp A Harmonic 1",               "H1DIA",                104,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp B Harmonic 1",               "H1DIB",                105,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp C Harmonic 1",               "H1DIC",                106,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // Order 1 ends at I4, slot 107. Order 2 therefore starts exactly eight slots after
                // order 1.
                InitStaticReg("I4 Harmonic 1",                  "H1DIN",                107,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // Order 2 starts at 100 + 8 × 1 = 108. The short names put the order number after
                // H, as in H2DVA, with the same channel suffixes as the summaries.
                InitStaticReg("Volt A Harmonic 2",              "H2DVA",                108,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt B Harmonic 2",              "H2DVB",                109,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt C Harmonic 2",              "H2DVC",                110,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("V.Aux. Harmonic 2",              "H2DVAux",              111,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp A Harmonic 2",               "H2DIA",                112,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp B Harmonic 2",               "H2DIB",                113,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp C Harmonic 2",               "H2DIC",                114,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("I4 Harmonic 2",                  "H2DIN",                115,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // Order 3 starts at 100 + 8 × 2 = 116. Amp B harmonic 3 is at 116 + 5 = 121.
                InitStaticReg("Volt A Harmonic 3",              "H3DVA",                116,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt B Harmonic 3",              "H3DVB",                117,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt C Harmonic 3",              "H3DVC",                118,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("V.Aux. Harmonic 3",              "H3DVAux",              119,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp A Harmonic 3",               "H3DIA",                120,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp B Harmonic 3",               "H3DIB",                121,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp C Harmonic 3",               "H3DIC",                122,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("I4 Harmonic 3",                  "H3DIN",                123,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // Order 4 starts at 100 + 8 × 3 = 124. I4 harmonic 4 is at 124 + 7 = 131.
                InitStaticReg("Volt A Harmonic 4",              "H4DVA",                124,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt B Harmonic 4",              "H4DVB",                125,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt C Harmonic 4",              "H4DVC",                126,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("V.Aux. Harmonic 4",              "H4DVAux",              127,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp A Harmonic 4",               "H4DIA",                128,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp B Harmonic 4",               "H4DIB",                129,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp C Harmonic 4",               "H4DIC",                130,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("I4 Harmonic 4",                  "H4DIN",                131,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // Order 5 starts at 100 + 8 × 4 = 132. Amp B harmonic 5 is at 132 + 5 = 137,
                // matching H5DIB.
                InitStaticReg("Volt A Harmonic 5",              "H5DVA",                132,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt B Harmonic 5",              "H5DVB",                133,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt C Harmonic 5",              "H5DVC",                134,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("V.Aux. Harmonic 5",              "H5DVAux",              135,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp A Harmonic 5",               "H5DIA",                136,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp B Harmonic 5",               "H5DIB",                137,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp C Harmonic 5",               "H5DIC",                138,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("I4 Harmonic 5",                  "H5DIN",                139,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // Order 6 starts at 100 + 8 × 5 = 140. Volt C harmonic 6 is at 140 + 2 = 142.
                InitStaticReg("Volt A Harmonic 6",              "H6DVA",                140,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt B Harmonic 6",              "H6DVB",                141,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt C Harmonic 6",              "H6DVC",                142,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("V.Aux. Harmonic 6",              "H6DVAux",              143,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp A Harmonic 6",               "H6DIA",                144,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp B Harmonic 6",               "H6DIB",                145,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp C Harmonic 6",               "H6DIC",                146,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("I4 Harmonic 6",                  "H6DIN",                147,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // Order 7 starts at 100 + 8 × 6 = 148. Amp A harmonic 7 is at 148 + 4 = 152.
                InitStaticReg("Volt A Harmonic 7",              "H7DVA",                148,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt B Harmonic 7",              "H7DVB",                149,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt C Harmonic 7",              "H7DVC",                150,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("V.Aux. Harmonic 7",              "H7DVAux",              151,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp A Harmonic 7",               "H7DIA",                152,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp B Harmonic 7",               "H7DIB",                153,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp C Harmonic 7",               "H7DIC",                154,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("I4 Harmonic 7",                  "H7DIN",                155,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // Order 8 starts at 100 + 8 × 7 = 156. The block's last slot is 156 + 7 = 163.
                InitStaticReg("Volt A Harmonic 8",              "H8DVA",                156,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt B Harmonic 8",              "H8DVB",                157,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt C Harmonic 8",              "H8DVC",                158,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("V.Aux. Harmonic 8",              "H8DVAux",              159,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp A Harmonic 8",               "H8DIA",                160,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp B Harmonic 8",               "H8DIB",                161,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp C Harmonic 8",               "H8DIC",                162,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("I4 Harmonic 8",                  "H8DIN",                163,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // Order 9 starts at 100 + 8 × 8 = 164. This is the block behind the V.Aux.
                // example, with H9DVAux at 164 + 3 = 167.
                InitStaticReg("Volt A Harmonic 9",              "H9DVA",                164,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt B Harmonic 9",              "H9DVB",                165,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt C Harmonic 9",              "H9DVC",                166,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("V.Aux. Harmonic 9",              "H9DVAux",              167,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp A Harmonic 9",               "H9DIA",                168,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp B Harmonic 9",               "H9DIB",                169,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp C Harmonic 9",               "H9DIC",                170,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("I4 Harmonic 9",                  "H9DIN",                171,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // Order 10 starts at 100 + 8 × 9 = 172, where the short names move to two-digit
                // orders (H10DVA). Only the name changes; the offsets do not.
                InitStaticReg("Volt A Harmonic 10",             "H10DVA",               172,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt B Harmonic 10",             "H10DVB",               173,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt C Harmonic 10",             "H10DVC",               174,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("V.Aux. Harmonic 10",             "H10DVAux",             175,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp A Harmonic 10",              "H10DIA",               176,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp B Harmonic 10",              "H10DIB",               177,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp C Harmonic 10",              "H10DIC",               178,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("I4 Harmonic 10",                 "H10DIN",               179,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // Order 11 starts at 100 + 8 × 10 = 180. Amp C harmonic 11 is at 180 + 6 = 186.
                InitStaticReg("Volt A Harmonic 11",             "H11DVA",               180,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt B Harmonic 11",             "H11DVB",               181,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt C Harmonic 11",             "H11DVC",               182,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("V.Aux. Harmonic 11",             "H11DVAux",             183,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp A Harmonic 11",              "H11DIA",               184,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp B Harmonic 11",              "H11DIB",               185,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp C Harmonic 11",              "H11DIC",               186,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("I4 Harmonic 11",                 "H11DIN",               187,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // Order 12 starts at 100 + 8 × 11 = 188. Volt B harmonic 12 is at 188 + 1 = 189.
                InitStaticReg("Volt A Harmonic 12",             "H12DVA",               188,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt B Harmonic 12",             "H12DVB",               189,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt C Harmonic 12",             "H12DVC",               190,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("V.Aux. Harmonic 12",             "H12DVAux",             191,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp A Harmonic 12",              "H12DIA",               192,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp B Harmonic 12",              "H12DIB",               193,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp C Harmonic 12",              "H12DIC",               194,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("I4 Harmonic 12",                 "H12DIN",               195,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // Order 13 starts at 100 + 8 × 12 = 196. I4 harmonic 13 is at 196 + 7 = 203.
                InitStaticReg("Volt A Harmonic 13",             "H13DVA",               196,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt B Harmonic 13",             "H13DVB",               197,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt C Harmonic 13",             "H13DVC",               198,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("V.Aux. Harmonic 13",             "H13DVAux",             199,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp A Harmonic 13",              "H13DIA",               200,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp B Harmonic 13",              "H13DIB",               201,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp C Harmonic 13",              "H13DIC",               202,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("I4 Harmonic 13",                 "H13DIN",               203,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // Order 14 starts at 100 + 8 × 13 = 204. V.Aux. harmonic 14 is at 204 + 3 = 207.
                InitStaticReg("Volt A Harmonic 14",             "H14DVA",               204,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt B Harmonic 14",             "H14DVB",               205,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt C Harmonic 14",             "H14DVC",               206,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("V.Aux. Harmonic 14",             "H14DVAux",             207,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp A Harmonic 14",              "H14DIA",               208,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp B Harmonic 14",              "H14DIB",               209,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp C Harmonic 14",              "H14DIC",               210,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("I4 Harmonic 14",                 "H14DIN",               211,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // Order 15 starts at 100 + 8 × 14 = 212 and is the last order registered. Adding
                // higher orders would shift every slot from 220 onward.
                InitStaticReg("Volt A Harmonic 15",             "H15DVA",               212,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt B Harmonic 15",             "H15DVB",               213,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Volt C Harmonic 15",             "H15DVC",               214,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("V.Aux. Harmonic 15",             "H15DVAux",             215,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp A Harmonic 15",              "H15DIA",               216,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp B Harmonic 15",              "H15DIB",               217,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("Amp C Harmonic 15",              "H15DIC",               218,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                InitStaticReg("I4 Harmonic 15",                 "H15DIN",               219,    4,      (int)DDIType.VALUETYPES.VT_HARMONIC,    RegCategories.REG_HARMONIC);
                // The HS realtime values take slots 220 to 242 and are all VT_INT except HS
                // Frequency. Their order differs from the block at 0 to 33: each average comes
                // before its phases, and volts come before amps. For example the HS LN average is
                // at 220 with phases A, B and C at 221 to 223, so offsets from the standard block
                // cannot be reused here.
                InitStaticReg("HS Volts LN Avg",                "HSVAvgLN",             220,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HS Volts Phase A",               "HSVoltA",              221,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HS Volts Phase B",               "HSVoltB",              222,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HS Volts Phase C",               "HSVoltC",              223,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // The HS LL group is 224 to 227, with the average at 224 and phases AB, BC and CA
                // after it.
                InitStaticReg("HS Volts LL Avg",                "HSVAvgLL",             224,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HS Volts Phase AB",              "HSVoltAB",             225,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HS Volts Phase BC",              "HSVoltBC",             226,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HS Volts Phase CA",              "HSVoltCA",             227,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // The HS amps group is 228 to 231, average first, and is followed by the HS I4 at
                // 232.
                InitStaticReg("HS Amps Avg",                    "HSAAvg",               228,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HS Amps Phase A",                "HSAmpA",               229,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HS Amps Phase B",                "HSAmpB",               230,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HS Amps Phase C",                "HSAmpC",               231,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HS I4",                          "HSAmpN",               232,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // The HS kW total at 233 comes before its three phases at 234 to 236, the reverse
                // of slot 16 in the standard block, where the total follows the phases.
                InitStaticReg("HS kW",                          "HSKw",                 233,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HS kW Phase A",                  "HSKwA",                234,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HS kW Phase B",                  "HSKwB",                235,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HS kW Phase C",                  "HSKwC",                236,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // HS Frequency at 237 is the only entry in this run that is not VT_INT.
                InitStaticReg("HS Frequency",                   "HSFreq",               237,    4,      (int)DDIType.VALUETYPES.VT_FREQUENCY,   RegCategories.REG_REALTIME);
                InitStaticReg("HS V.Aux.",                      "HSVAux",               238,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // The four I2T readings at 239 to 242 repeat the average-first layout and close
                // the HS run at 242.
                InitStaticReg("HS I2T Avg",                     "HSI2TAvg",             239,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HS I2T Phase A",                 "HSI2TA",               240,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HS I2T Phase B",                 "HSI2TB",               241,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HS I2T Phase C",                 "HSI2TC",               242,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // Maxima take 243 to 310 under REG_MINMAX. From 243 to 294 each value is followed
                // by its time stamp, typed VT_TIME, so values sit at odd slots and times at the
                // next even slot: Maximum Amp B is at 261 and its time at 262. Values keep a type
                // chosen per quantity, with VT_INT for volts, amps, kW and kvar, VT_PF for power
                // factor and VT_FREQUENCY for frequency.
                InitStaticReg("Maximum Volt A",                 "MaxVoltA",             243,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                // The time entry sits at its value's slot + 1, here 243 + 1 = 244, and all 26 such
                // time entries in the maximum block are VT_TIME.
                InitStaticReg("Maximum Volt A Time",            "MaxTVoltA",            244,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volt B",                 "MaxVoltB",             245,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volt B Time",            "MaxTVoltB",            246,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volt C",                 "MaxVoltC",             247,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volt C Time",            "MaxTVoltC",            248,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                // The LN average maximum at 249 comes after phases A, B and C, like slot 7 in the
                // realtime block, unlike the average-first HS order.
                InitStaticReg("Maximum Volt Avg LN",            "MaxVAvgLN",            249,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volt Avg LN Time",       "MaxTVAvgLN",           250,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                // The LL maxima take 251 to 258, four value/time pairs with the average last.
                InitStaticReg("Maximum Volt AB",                "MaxVoltAB",            251,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volt AB Time",           "MaxTVoltAB",           252,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volt BC",                "MaxVoltBC",            253,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volt BC Time",           "MaxTVoltBC",           254,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volt CA",                "MaxVoltCA",            255,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volt CA Time",           "MaxTVoltCA",           256,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volt Avg LL",            "MaxVAvgLL",            257,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volt Avg LL Time",       "MaxTVAvgLL",           258,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                // The amps maxima take 259 to 266, pairs for A, B, C and then the average.
                InitStaticReg("Maximum Amp A",                  "MaxAmpA",              259,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Amp A Time",             "MaxTAmpA",             260,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Amp B",                  "MaxAmpB",              261,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Amp B Time",             "MaxTAmpB",             262,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Amp C",                  "MaxAmpC",              263,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Amp C Time",             "MaxTAmpC",             264,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Amp Avg",                "MaxAAvg",              265,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Amp Avg Time",           "MaxTAAvg",             266,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                // The kW maxima put the total first at 267 and then phases A, B and C. Each is
                // paired with a time, so this group spans 267 to 274.
                InitStaticReg("Maximum Kw",                     "MaxKw",                267,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Kw Time",                "MaxTKw",               268,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Kw A",                   "MaxKwA",               269,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Kw A Time",              "MaxTKwA",              270,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Kw B",                   "MaxKwB",               271,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Kw B Time",              "MaxTKwB",              272,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Kw C",                   "MaxKwC",               273,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Kw C Time",              "MaxTKwC",              274,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Maximum KVA",                    "MaxKVar",              275,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum KVA Time",               "MaxTKVar",             276,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Maximum kvar",                   "MaxKVA",               277,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum kvar Time",              "MaxTKVA",              278,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                // The kvar phase maxima at 279 to 284 are value/time pairs for A, B and C in
                // order.
                InitStaticReg("Maximum kvar A",                 "MaxKVarA",             279,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum kvar A Time",            "MaxTKVarA",            280,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Maximum kvar B",                 "MaxKVarB",             281,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum kvar B Time",            "MaxTKVarB",            282,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Maximum kvar C",                 "MaxKVarC",             283,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum kvar C Time",            "MaxTKVarC",            284,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                // The power-factor maxima at 285 to 292 are typed VT_PF, still paired with VT_TIME
                // stamps, with the total first as in the realtime block.
                InitStaticReg("Maximum PF",                     "MaxPF",                285,    4,      (int)DDIType.VALUETYPES.VT_PF,          RegCategories.REG_MINMAX);
                InitStaticReg("Maximum PF Time",                "MaxTPF",               286,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Maximum PF A",                   "MaxPFA",               287,    4,      (int)DDIType.VALUETYPES.VT_PF,          RegCategories.REG_MINMAX);
                InitStaticReg("Maximum PF A Time",              "MaxTPFA",              288,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Maximum PF B",                   "MaxPFB",               289,    4,      (int)DDIType.VALUETYPES.VT_PF,          RegCategories.REG_MINMAX);
                InitStaticReg("Maximum PF B Time",              "MaxTPFB",              290,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Maximum PF C",                   "MaxPFC",               291,    4,      (int)DDIType.VALUETYPES.VT_PF,          RegCategories.REG_MINMAX);
                InitStaticReg("Maximum PF C Time",              "MaxTPFC",              292,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                // The frequency maximum and its time at 293 and 294 are the last value/time pair.
                // From 295 on, the maxima have no time slot.
                InitStaticReg("Maximum Frequency",              "MaxFreq",              293,    4,      (int)DDIType.VALUETYPES.VT_FREQUENCY,   RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Frequency Time",         "MaxTFreq",             294,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                // The harmonic-distortion maxima at 295 to 302 carry no time entries. They follow
                // the eight-channel order of the harmonic groups and are typed VT_INT rather than
                // VT_HARMONIC.
                InitStaticReg("Maximum HD VA",                  "MaxHDVA",              295,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum HD VB",                  "MaxHDVB",              296,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum HD VC",                  "MaxHDVC",              297,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum HD VAux",                "MaxHDVAux",            298,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum HD IA",                  "MaxHDIA",              299,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum HD IB",                  "MaxHDIB",              300,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum HD IC",                  "MaxHDIC",              301,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum HD IN",                  "MaxHDIN",              302,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                // The demand maxima take 303 to 310: thermal amps average, kW, kvar and kVA at 303
                // to 306, then the same four for the SW demand at 307 to 310. They are the only
                // maxima without phase entries.
                InitStaticReg("Maximum Therm Dmd AAvg",         "MaxTDmdAAvg",          303,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Therm Dmd kW",           "MaxTDmdkW",            304,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Therm Dmd kvar",         "MaxTDmdkvar",          305,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Therm Dmd kVA",          "MaxTDmdkVA",           306,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum SW Dmd AAvg",            "MaxSWDmdAAvg",         307,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum SW Dmd kW",              "MaxSWDmdkW",           308,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Maximum SW Dmd kvar",            "MaxSWDmdkvar",         309,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                // Slot 310 closes the maximum block, 68 entries in all: 26 value/time pairs plus
                // 16 untimed values.
                InitStaticReg("Maximum SW Dmd kVA",             "MaxSWDmdkVA",          310,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                // The minima at 311 to 378 mirror the maxima entry for entry, so each minimum is
                // exactly 68 slots after its maximum. Minimum Frequency is 293 + 68 = 361 and
                // Minimum HD IN is 302 + 68 = 370. A quantity added to one half without the other
                // breaks this offset for every later entry.
                InitStaticReg("Minimum Volt A",                 "MinVoltA",             311,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                // Minimum times keep the odd-value, even-time pattern: 311 is the value and 312
                // its time, as with 243 and 244 above.
                InitStaticReg("Minimum Volt A Time",            "MinTVoltA",            312,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt B",                 "MinVoltB",             313,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt B Time",            "MinTVoltB",            314,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt C",                 "MinVoltC",             315,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt C Time",            "MinTVoltC",            316,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt Avg LN",            "MinVAvgLN",            317,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt Avg LN Time",       "MinTVAvgLN",           318,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt AB",                "MinVoltAB",            319,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt AB Time",           "MinTVoltAB",           320,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt BC",                "MinVoltBC",            321,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt BC Time",           "MinTVoltBC",           322,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt CA",                "MinVoltCA",            323,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt CA Time",           "MinTVoltCA",           324,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt Avg LL",            "MinVAvgLL",            325,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt Avg LL Time",       "MinTVAvgLL",           326,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                // The amps minima start at 259 + 68 = 327 and keep the A, B, C, average order.
                InitStaticReg("Minimum Amp A",                  "MinAmpA",              327,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Amp A Time",             "MinTAmpA",             328,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Amp B",                  "MinAmpB",              329,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Amp B Time",             "MinTAmpB",             330,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Amp C",                  "MinAmpC",              331,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Amp C Time",             "MinTAmpC",             332,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Amp Avg",                "MinAAvg",              333,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Amp Avg Time",           "MinTAAvg",             334,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                // The kW minima start at 267 + 68 = 335, total first, as in the maximum block.
                InitStaticReg("Minimum Kw",                     "MinKw",                335,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Kw Time",                "MinTKw",               336,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Kw A",                   "MinKwA",               337,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Kw A Time",              "MinTKwA",              338,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Kw B",                   "MinKwB",               339,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Kw B Time",              "MinTKwB",              340,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Kw C",                   "MinKwC",               341,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Kw C Time",              "MinTKwC",              342,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum KVA",                    "MinKVar",              343,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum KVA Time",               "MinTKVar",             344,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum kvar",                   "MinKVA",               345,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum kvar Time",              "MinTKVA",              346,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum kvar A",                 "MinKVarA",             347,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum kvar A Time",            "MinTKVarA",            348,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum kvar B",                 "MinKVarB",             349,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum kvar B Time",            "MinTKVarB",            350,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum kvar C",                 "MinKVarC",             351,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum kvar C Time",            "MinTKVarC",            352,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                // The power-factor minima at 353 to 360 keep VT_PF, matching 285 to 292 plus 68.
                InitStaticReg("Minimum PF",                     "MinPF",                353,    4,      (int)DDIType.VALUETYPES.VT_PF,          RegCategories.REG_MINMAX);
                InitStaticReg("Minimum PF Time",                "MinTPF",               354,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum PF A",                   "MinPFA",               355,    4,      (int)DDIType.VALUETYPES.VT_PF,          RegCategories.REG_MINMAX);
                InitStaticReg("Minimum PF A Time",              "MinTPFA",              356,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum PF B",                   "MinPFB",               357,    4,      (int)DDIType.VALUETYPES.VT_PF,          RegCategories.REG_MINMAX);
                InitStaticReg("Minimum PF B Time",              "MinTPFB",              358,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                InitStaticReg("Minimum PF C",                   "MinPFC",               359,    4,      (int)DDIType.VALUETYPES.VT_PF,          RegCategories.REG_MINMAX);
                InitStaticReg("Minimum PF C Time",              "MinTPFC",              360,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                // The frequency minimum at 361 and its time at 362 are the last timed pair of the
                // block.
                InitStaticReg("Minimum Frequency",              "MinFreq",              361,    4,      (int)DDIType.VALUETYPES.VT_FREQUENCY,   RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Frequency Time",         "MinTFreq",             362,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_MINMAX);
                // The harmonic-distortion minima at 363 to 370 are untimed VT_INT values in the
                // same channel order as 295 to 302.
                InitStaticReg("Minimum HD VA",                  "MinHDVA",              363,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum HD VB",                  "MinHDVB",              364,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum HD VC",                  "MinHDVC",              365,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum HD VAux",                "MinHDVAux",            366,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum HD IA",                  "MinHDIA",              367,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum HD IB",                  "MinHDIB",              368,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum HD IC",                  "MinHDIC",              369,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum HD IN",                  "MinHDIN",              370,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                // The demand minima take 371 to 378: thermal at 371 to 374, SW at 375 to 378,
                // mirroring 303 to 310.
                InitStaticReg("Minimum Therm Dmd AAvg",         "MinTDmdAAvg",          371,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Therm Dmd kW",           "MinTDmdkw",            372,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Therm Dmd kvar",         "MinTDmdkvar",          373,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Therm Dmd kVA",          "MinTDmdkVA",           374,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum SW Dmd AAvg",            "MinSWDmdAAvg",         375,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum SW Dmd kW",              "MinSWDmdkW",           376,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                InitStaticReg("Minimum SW Dmd kvar",            "MinSWDmdkvar",         377,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                // Slot 378 ends the REG_MINMAX range. Everything from 379 on belongs to other
                // categories.
                InitStaticReg("Minimum SW Dmd kVA",             "MinSWDmdkVA",          378,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_MINMAX);
                // The K-factor entries at 379 to 386 are REG_CONFIG, not REG_HARMONIC. There are
                // eight of them, matching the eight-channel count of the harmonic groups, with
                // entry n at 378 + n.
                InitStaticReg("V1 HD K Factor",                 "V1HDKFac",             379,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("V2 HD K Factor",                 "V2HDKFac",             380,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("V3 HD K Factor",                 "V3HDKFac",             381,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("VX HD K Factor",                 "VXHDKFac",             382,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I1 HD K Factor",                 "I1HDKFac",             383,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I2 HD K Factor",                 "I2HDKFac",             384,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I3 HD K Factor",                 "I3HDKFac",             385,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I4 HD K Factor",                 "I4HDKFac",             386,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                // The device and communication settings at 387 to 397 each choose their own value
                // type. The types are cast to int, so InitStaticReg receives only the enum's
                // numeric value.
                InitStaticReg("Device Type",                    "DevType",              387,    4,      (int)DDIType.VALUETYPES.VT_UINT,        RegCategories.REG_CONFIG);
                // VT_REVISION appears only for this entry, and VT_UINT only for the device type
                // just above it.
                InitStaticReg("Software Revision",              "SWRev",                388,    4,      (int)DDIType.VALUETYPES.VT_REVISION,    RegCategories.REG_CONFIG);
                InitStaticReg("Address",                        "Addr",                 389,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                // Baud, communications mode, RTS mode and display timeout at 390 to 393 each use a
                // distinct dedicated type, except the RTS mode, which uses VT_YESNO.
                InitStaticReg("Baud Rate",                      "Baud",                 390,    4,      (int)DDIType.VALUETYPES.VT_BAUD,        RegCategories.REG_CONFIG);
                InitStaticReg("Communications Mode",            "ComMode",              391,    4,      (int)DDIType.VALUETYPES.VT_COMMODE,     RegCategories.REG_CONFIG);
                InitStaticReg("RTS Mode",                       "RTSMode",              392,    4,      (int)DDIType.VALUETYPES.VT_YESNO,       RegCategories.REG_CONFIG);
                InitStaticReg("Display Timeout",                "Timeout",              393,    4,      (int)DDIType.VALUETYPES.VT_TIMEOUT,     RegCategories.REG_CONFIG);
                InitStaticReg("Phase Labels",                   "Labels",               394,    4,      (int)DDIType.VALUETYPES.VT_LABELS,      RegCategories.REG_CONFIG);
                InitStaticReg("Numeric Format",                 "Numeric",              395,    4,      (int)DDIType.VALUETYPES.VT_NUMFORMAT,   RegCategories.REG_CONFIG);
                InitStaticReg("Password",                       "PW",                   396,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Extended Front Panel",           "Panel",                397,    4,      (int)DDIType.VALUETYPES.VT_EXTPANEL,    RegCategories.REG_CONFIG);
                // Volt mode, phase rotation and nominal frequency at 398 to 400 each have a type
                // of their own, unlike the scale entries after them, which are plain VT_INT.
                InitStaticReg("Volt Mode",                      "VMode",                398,    4,      (int)DDIType.VALUETYPES.VT_VOLTMODE,    RegCategories.REG_CONFIG);
                InitStaticReg("Phase Rotation",                 "PRot",                 399,    4,      (int)DDIType.VALUETYPES.VT_PHROTATION,  RegCategories.REG_CONFIG);
                InitStaticReg("Nominal Freq",                   "NomFreq",              400,    4,      (int)DDIType.VALUETYPES.VT_NOMFREQ,     RegCategories.REG_CONFIG);
                // The three scale entries at 401 to 403 cover volts, amps and I4, in that order.
                InitStaticReg("Volt Scale",                     "VScale",               401,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Amp Scale",                      "AScale",               402,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I4 Scale",                       "I4Scale",              403,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                // The demand settings sit at 404 and 405: the period length is typed VT_PERLEN and
                // the period count VT_INT.
                InitStaticReg("kW Demand Period Length",        "DemPerLen",            404,    4,      (int)DDIType.VALUETYPES.VT_PERLEN,      RegCategories.REG_CONFIG);
                InitStaticReg("Number of kW Demand Periods",    "NumDemPer",            405,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                // The V.Aux. and I Out settings take 406 to 411. Only the I Out range at 411 uses
                // a dedicated type, VT_IOUTRANGE.
                InitStaticReg("V.Aux. Full Scale",              "VAuxFull",             406,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("V.Aux. Zero",                    "VAuxZero",             407,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I Out Full Scale",               "IOutFull",             408,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I Out Zero",                     "IOutZero",             409,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I Out Key",                      "IOutKey",              410,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I Out Range",                    "IOutRange",            411,    4,      (int)DDIType.VALUETYPES.VT_IOUTRANGE,   RegCategories.REG_CONFIG);
                // The I2T curve is eight amp/time pairs, with each amp at an even slot from 412 to
                // 426 and its time at the next odd slot. Point n, from 1 to 8, therefore has its
                // amp at 410 + 2n and its time at 411 + 2n, so point 5 is 420 and 421. Tap and
                // Points follow at 428 and 429.
                InitStaticReg("I2T Amp #1",                     "I2TAmp1",              412,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I2T Time #1",                    "I2TTime1",             413,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I2T Amp #2",                     "I2TAmp2",              414,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I2T Time #2",                    "I2TTime2",             415,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I2T Amp #3",                     "I2TAmp3",              416,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I2T Time #3",                    "I2TTime3",             417,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I2T Amp #4",                     "I2TAmp4",              418,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I2T Time #4",                    "I2TTime4",             419,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                // Point 5, at 420 and 421, is the worked example for the 410 + 2n rule above.
                InitStaticReg("I2T Amp #5",                     "I2TAmp5",              420,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I2T Time #5",                    "I2TTime5",             421,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I2T Amp #6",                     "I2TAmp6",              422,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I2T Time #6",                    "I2TTime6",             423,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I2T Amp #7",                     "I2TAmp7",              424,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I2T Time #7",                    "I2TTime7",             425,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I2T Amp #8",                     "I2TAmp8",              426,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I2T Time #8",                    "I2TTime8",             427,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                // The tap and point-count settings close the I2T group, right after point 8's time
                // at 427.
                InitStaticReg("I2T Tap",                        "I2TTap",               428,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("I2T Points",                     "I2TPoints",            429,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                // Recorder depth at 430 is a single VT_INT setting between the I2T curve and the
                // log inputs.
                InitStaticReg("Recorder Depth",                 "RecDepth",             430,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                // The four log inputs at 431 to 434 share VT_LOGINPUT, with input n at 430 + n.
                InitStaticReg("Log Input 1",                    "LogInput1",            431,    4,      (int)DDIType.VALUETYPES.VT_LOGINPUT,    RegCategories.REG_CONFIG);
                InitStaticReg("Log Input 2",                    "LogInput2",            432,    4,      (int)DDIType.VALUETYPES.VT_LOGINPUT,    RegCategories.REG_CONFIG);
                InitStaticReg("Log Input 3",                    "LogInput3",            433,    4,      (int)DDIType.VALUETYPES.VT_LOGINPUT,    RegCategories.REG_CONFIG);
                InitStaticReg("Log Input 4",                    "LogInput4",            434,    4,      (int)DDIType.VALUETYPES.VT_LOGINPUT,    RegCategories.REG_CONFIG);
                // The ten sliding-demand keys take 435 to 444, with key n at 434 + n, so key 10
                // lands at 444. Adding an eleventh key would move every slot after it.
                InitStaticReg("Sliding Demand 1 Key",           "Slide1Key",            435,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Sliding Demand 2 Key",           "Slide2Key",            436,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Sliding Demand 3 Key",           "Slide3Key",            437,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Sliding Demand 4 Key",           "Slide4Key",            438,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Sliding Demand 5 Key",           "Slide5Key",            439,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Sliding Demand 6 Key",           "Slide6Key",            440,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Sliding Demand 7 Key",           "Slide7Key",            441,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Sliding Demand 8 Key",           "Slide8Key",            442,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Sliding Demand 9 Key",           "Slide9Key",            443,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Sliding Demand 10 Key",          "Slide10Key",           444,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                // The counters at 445 to 474 are VT_INT realtime values. The later counters come
                // in runs of four: HV 1, 2, 3 and x at 459 to 462, HVD at 463 to 466, HI 1 to 4 at
                // 467 to 470 and HID at 471 to 474.
                InitStaticReg("StdSPCounter",                   "StdSPCounter",         445,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HiSPCounter",                    "HiSPCounter",          446,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("ConstCounter",                   "ConstCounter",         447,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("SliDmdCounter",                  "SliDmdCounter",        448,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("EventCounter",                   "EventCounter",         449,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("SnapCounter",                    "SnapCounter",          450,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("MMLogCounter",                   "MMLogCounter",         451,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("WaveCCounter",                   "WaveCCounter",         452,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("WaveRCounter",                   "WaveRCounter",         453,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // The single Hours counter at 454 sits among the log counters, before the
                // REG_MINMAX-named counters that start at 455.
                InitStaticReg("HoursCounter",                   "HoursCounter",         454,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("AllMMCounter",                   "AllMMCounter",         455,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("RTMMCounter",                    "RTMMCounter",          456,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("RTDmdCounter",                   "RTDmdCounter",         457,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("DmdMMCounter",                   "DmdMMCounter",         458,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // The HV counters use x for their fourth member, where the HI counters at 467 to
                // 470 use 4.
                InitStaticReg("HV1MMCounter",                   "HV1MMCounter",         459,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HV2MMCounter",                   "HV2MMCounter",         460,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HV3MMCounter",                   "HV3MMCounter",         461,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HVxMMCounter",                   "HVxMMCounter",         462,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HV1DMMCounter",                  "HV1DMMCounter",        463,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HV2DMMCounter",                  "HV2DMMCounter",        464,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HV3DMMCounter",                  "HV3DMMCounter",        465,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HVxDMMCounter",                  "HVxDMMCounter",        466,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HI1MMCounter",                   "HI1MMCounter",         467,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HI2MMCounter",                   "HI2MMCounter",         468,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HI3MMCounter",                   "HI3MMCounter",         469,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HI4MMCounter",                   "HI4MMCounter",         470,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HI1DMMCounter",                  "HI1DMMCounter",        471,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HI2DMMCounter",                  "HI2DMMCounter",        472,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HI3DMMCounter",                  "HI3DMMCounter",        473,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("HI4DMMCounter",                  "HI4DMMCounter",        474,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // DisplayGrp0 and DisplayGrp1 at 475 and 476 are the first entries with a size
                // figure of 256 rather than 4. They are typed VT_WAVEFORM and put in REG_NA.
                InitStaticReg("DisplayGrp0",                    "DisplayGrp0",          475,    256,    (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_NA);
                InitStaticReg("DisplayGrp1",                    "DisplayGrp1",          476,    256,    (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_NA);
                // Time / Date at 477 is typed VT_TIME under REG_REALTIME. Its short name is Sec,
                // and the Microseconds entry follows at 478.
                InitStaticReg("Time / Date",                    "Sec",                  477,    4,      (int)DDIType.VALUETYPES.VT_TIME,        RegCategories.REG_REALTIME);
                InitStaticReg("Microseconds",                   "MicroSec",             478,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // Alarm status at 479 is a plain VT_INT realtime value, not a binary-status entry
                // with strings.
                InitStaticReg("Alarm Status",                   "AlarmStatus",          479,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // This is the first binary-status entry. The lines after it index RegInfos[480]
                // directly, so they rely on this call having stored a descriptor in that very
                // slot. A null slot would throw on the first property access, send control to the
                // catch block and leave every later slot unfilled.
                InitStaticReg("Input 1 Status",                 "Input1",               480,    4,      (int)DDIType.VALUETYPES.VT_BINARY_STAT, RegCategories.REG_BINARY_STAT);
                // NumStrings, Strings and StrValues form one lookup table: the count is set to the
                // array length 2, and Strings[k] names the state whose numeric value is
                // StrValues[k]. All three must change together, because a count that differs from
                // the array length leaves them disagreeing.
                RegInfos[480].NumStrings = 2;
                // New arrays are allocated for each entry, so the four inputs share no array
                // instances, and changing one input's text cannot alter another's.
                RegInfos[480].Strings = new string[2];
                RegInfos[480].StrValues = new int[2];
                // Index 0 pairs On with value 1 and index 1 pairs Off with value 0. The array
                // order therefore lists the larger value first, so the position in the array is
                // not the stored value.
                RegInfos[480].Strings[0] = "On";    RegInfos[480].StrValues[0] = 1;
                RegInfos[480].Strings[1] = "Off";   RegInfos[480].StrValues[1] = 0;
                // Input n's status slot is 479 + n, so input 2 is at 481. Its table is rebuilt
                // with the same On/Off pairs as input 1.
                InitStaticReg("Input 2 Status",                 "Input2",               481,    4,      (int)DDIType.VALUETYPES.VT_BINARY_STAT, RegCategories.REG_BINARY_STAT);
                // The table is set field by field, as for slot 480, and the same null-slot
                // dependence applies to this call.
                RegInfos[481].NumStrings = 2;
                RegInfos[481].Strings = new string[2];
                RegInfos[481].StrValues = new int[2];
                RegInfos[481].Strings[0] = "On";    RegInfos[481].StrValues[0] = 1;
                RegInfos[481].Strings[1] = "Off";   RegInfos[481].StrValues[1] = 0;
                // Input 3 status is at 479 + 3 = 482, with its own copy of the On/Off table.
                InitStaticReg("Input 3 Status",                 "Input3",               482,    4,      (int)DDIType.VALUETYPES.VT_BINARY_STAT, RegCategories.REG_BINARY_STAT);
                RegInfos[482].NumStrings = 2;
                RegInfos[482].Strings = new string[2];
                RegInfos[482].StrValues = new int[2];
                RegInfos[482].Strings[0] = "On";    RegInfos[482].StrValues[0] = 1;
                RegInfos[482].Strings[1] = "Off";   RegInfos[482].StrValues[1] = 0;
                // Input 4 status at 483 is the last input status. All four use VT_BINARY_STAT and
                // REG_BINARY_STAT.
                InitStaticReg("Input 4 Status",                 "Input4",               483,    4,      (int)DDIType.VALUETYPES.VT_BINARY_STAT, RegCategories.REG_BINARY_STAT);
                // This is the last On/Off table. Any later binary-status entry defines its own
                // strings.
                RegInfos[483].NumStrings = 2;
                RegInfos[483].Strings = new string[2];
                RegInfos[483].StrValues = new int[2];
                RegInfos[483].Strings[0] = "On";    RegInfos[483].StrValues[0] = 1;
                RegInfos[483].Strings[1] = "Off";   RegInfos[483].StrValues[1] = 0;
                // The input counters take 484 to 487, with input n at 483 + n. They are realtime
                // VT_INT, unlike the resets that follow.
                InitStaticReg("Input 1 Counter",                "Input1Cntr",           484,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("Input 2 Counter",                "Input2Cntr",           485,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("Input 3 Counter",                "Input3Cntr",           486,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("Input 4 Counter",                "Input4Cntr",           487,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // The counter resets take 488 to 491 under REG_COMMAND, four slots after their
                // counters: input 3's counter is at 486 and its reset at 490.
                InitStaticReg("Input 1 Counter Reset",          "Input1Reset",          488,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_COMMAND);
                InitStaticReg("Input 2 Counter Reset",          "Input2Reset",          489,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_COMMAND);
                InitStaticReg("Input 3 Counter Reset",          "Input3Reset",          490,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_COMMAND);
                InitStaticReg("Input 4 Counter Reset",          "Input4Reset",          491,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_COMMAND);
                // Input OR and Input NAND at 492 and 493 are realtime VT_INT entries that cover
                // all inputs, not one.
                InitStaticReg("Input OR",                       "InputOR",              492,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("Input NAND",                     "InputNAND",            493,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // The active settings take 494 to 497 (input n at 493 + n) and the inactive
                // settings take 498 to 501 (input n at 497 + n), all REG_CONFIG.
                InitStaticReg("Input 1 Active",                 "Input1Active",         494,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Input 2 Active",                 "Input2Active",         495,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Input 3 Active",                 "Input3Active",         496,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Input 4 Active",                 "Input4Active",         497,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Input 1 Inactive",               "Input1Inactive",       498,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Input 2 Inactive",               "Input2Inactive",       499,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Input 3 Inactive",               "Input3Inactive",       500,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Input 4 Inactive",               "Input4Inactive",       501,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                // The three relay command settings take 502 to 504, with relay n at 501 + n.
                InitStaticReg("Relay 1 Command",                "CmdRelay1",            502,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Relay 2 Command",                "CmdRelay2",            503,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Relay 3 Command",                "CmdRelay3",            504,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                // The operate entries at 505 to 507 and the release entries at 508 to 510 pass 0
                // as the size figure, with VT_WAVEFORM under REG_COMMAND. Operate for relay n is
                // at 504 + n and release at 507 + n. The same zero size appears again for the
                // snapshot data at 686 to 693 and the RO waveforms at 863 to 870.
                InitStaticReg("Operate Relay 1",                "OpRelay1",             505,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_COMMAND);
                InitStaticReg("Operate Relay 2",                "OpRelay2",             506,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_COMMAND);
                InitStaticReg("Operate Relay 3",                "OpRelay3",             507,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_COMMAND);
                // Release relay 1 is at 508, three slots after operate relay 1 at 505, which holds
                // for each relay.
                InitStaticReg("Release Relay 1",                "ReRelay1",             508,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_COMMAND);
                InitStaticReg("Release Relay 2",                "ReRelay2",             509,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_COMMAND);
                InitStaticReg("Release Relay 3",                "ReRelay3",             510,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_COMMAND);
                // Each relay status gets a two-string table like the inputs, with Operated for
                // value 1 and Released for 0. Relay n's status is at 510 + n.
                InitStaticReg("Relay 1",                        "Relay1Stat",           511,    4,      (int)DDIType.VALUETYPES.VT_BINARY_STAT, RegCategories.REG_BINARY_STAT);
                // The NumStrings, Strings and StrValues set here must stay the same length, as
                // with the input tables. Only the text differs from the input tables.
                RegInfos[511].NumStrings = 2;
                RegInfos[511].Strings = new string[2];
                RegInfos[511].StrValues = new int[2];
                // Index 0 holds Operated with value 1, and index 1 holds Released with value 0.
                RegInfos[511].Strings[0] = "Operated";    RegInfos[511].StrValues[0] = 1;
                RegInfos[511].Strings[1] = "Released";    RegInfos[511].StrValues[1] = 0;
                // Relay 2's status is at 510 + 2 = 512, with a freshly allocated copy of the
                // Operated/Released table.
                InitStaticReg("Relay 2",                        "Relay2Stat",           512,    4,      (int)DDIType.VALUETYPES.VT_BINARY_STAT, RegCategories.REG_BINARY_STAT);
                RegInfos[512].NumStrings = 2;
                RegInfos[512].Strings = new string[2];
                RegInfos[512].StrValues = new int[2];
                RegInfos[512].Strings[0] = "Operated";    RegInfos[512].StrValues[0] = 1;
                RegInfos[512].Strings[1] = "Released";    RegInfos[512].StrValues[1] = 0;
                // Relay 3's status at 513 ends the relay status entries. Its lines also index the
                // slot just filled.
                InitStaticReg("Relay 3",                        "Relay3Stat",           513,    4,      (int)DDIType.VALUETYPES.VT_BINARY_STAT, RegCategories.REG_BINARY_STAT);
                RegInfos[513].NumStrings = 2;
                RegInfos[513].Strings = new string[2];
                RegInfos[513].StrValues = new int[2];
                RegInfos[513].Strings[0] = "Operated";    RegInfos[513].StrValues[0] = 1;
                RegInfos[513].Strings[1] = "Released";    RegInfos[513].StrValues[1] = 0;
                // The relay counters take 514 to 516 under REG_REALTIME. Their resets at 517 to
                // 519 are three slots later under REG_COMMAND.
                InitStaticReg("Relay 1 Counter",                "Relay1Cntr",           514,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("Relay 2 Counter",                "Relay2Cntr",           515,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                InitStaticReg("Relay 3 Counter",                "Relay3Cntr",           516,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_REALTIME);
                // Reset for relay n is at 516 + n, so relay 2's reset is at 518.
                InitStaticReg("Relay 1 Counter Reset",          "Relay1Reset",          517,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_COMMAND);
                InitStaticReg("Relay 2 Counter Reset",          "Relay2Reset",          518,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_COMMAND);
                InitStaticReg("Relay 3 Counter Reset",          "Relay3Reset",          519,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_COMMAND);
                // The relay active settings take 520 to 522 and the inactive settings 523 to 525,
                // three slots apart per relay.
                InitStaticReg("Relay 1 Active",                 "Relay1Active",         520,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Relay 2 Active",                 "Relay2Active",         521,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Relay 3 Active",                 "Relay3Active",         522,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Relay 1 Inactive",               "Relay1Inactive",       523,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Relay 2 Inactive",               "Relay2Inactive",       524,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Relay 3 Inactive",               "Relay3Inactive",       525,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                // The HS setpoints at 526 to 573 are six blocks of eight entries: flag, trigger,
                // high, low, operate delay, release delay, action 1 and action 2. High and low are
                // VT_INT with size 4, and the other six are VT_SHORT with size 2. Labels count
                // from 1 but short names from 0, so setpoint #n uses HSSet(n−1) and starts at 526
                // + 8 × (n − 1).
                InitStaticReg("High-speed Setpoint #1",         "HSSet0Flag",           526,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 1 Trigger",           "HSSet0Trig",           527,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // High and low are at block offsets 2 and 3. The low entry's short name ends in
                // LowL, not Low.
                InitStaticReg("HSSetpoint 1 High",              "HSSet0High",           528,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 1 Low",               "HSSet0LowL",           529,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                // The operate and release delays sit at offsets 4 and 5, followed by the two
                // actions at 6 and 7.
                InitStaticReg("HSSetpoint 1 Operate Delay",     "HSSet0Oper",           530,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 1 Release Delay",     "HSSet0Rele",           531,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 1 Action 1",          "HSSet0Act1",           532,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 1 Action 2",          "HSSet0Act2",           533,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // Setpoint #2 starts at 526 + 8 = 534 and uses the short-name prefix HSSet1.
                InitStaticReg("High-speed Setpoint #2",         "HSSet1Flag",           534,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 2 Trigger",           "HSSet1Trig",           535,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 2 High",              "HSSet1High",           536,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 2 Low",               "HSSet1LowL",           537,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 2 Operate Delay",     "HSSet1Oper",           538,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 2 Release Delay",     "HSSet1Rele",           539,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 2 Action 1",          "HSSet1Act1",           540,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 2 Action 2",          "HSSet1Act2",           541,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // Setpoint #3 starts at 526 + 16 = 542. Its high entry is at 542 + 2 = 544.
                InitStaticReg("High-speed Setpoint #3",         "HSSet2Flag",           542,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 3 Trigger",           "HSSet2Trig",           543,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 3 High",              "HSSet2High",           544,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 3 Low",               "HSSet2LowL",           545,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 3 Operate Delay",     "HSSet2Oper",           546,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 3 Release Delay",     "HSSet2Rele",           547,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 3 Action 1",          "HSSet2Act1",           548,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 3 Action 2",          "HSSet2Act2",           549,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // Setpoint #4 starts at 526 + 24 = 550. Its high entry is at 550 + 2 = 552,
                // matching HSSet3High.
                InitStaticReg("High-speed Setpoint #4",         "HSSet3Flag",           550,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 4 Trigger",           "HSSet3Trig",           551,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 4 High",              "HSSet3High",           552,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 4 Low",               "HSSet3LowL",           553,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 4 Operate Delay",     "HSSet3Oper",           554,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 4 Release Delay",     "HSSet3Rele",           555,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 4 Action 1",          "HSSet3Act1",           556,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 4 Action 2",          "HSSet3Act2",           557,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // Setpoint #5 starts at 526 + 32 = 558. Its action 1 is at 558 + 6 = 564.
                InitStaticReg("High-speed Setpoint #5",         "HSSet4Flag",           558,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 5 Trigger",           "HSSet4Trig",           559,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 5 High",              "HSSet4High",           560,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 5 Low",               "HSSet4LowL",           561,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 5 Operate Delay",     "HSSet4Oper",           562,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 5 Release Delay",     "HSSet4Rele",           563,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 5 Action 1",          "HSSet4Act1",           564,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 5 Action 2",          "HSSet4Act2",           565,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // Setpoint #6 starts at 526 + 40 = 566. Its action 2 at 573 closes the HS
                // setpoints.
                InitStaticReg("High-speed Setpoint #6",         "HSSet5Flag",           566,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 6 Trigger",           "HSSet5Trig",           567,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 6 High",              "HSSet5High",           568,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 6 Low",               "HSSet5LowL",           569,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 6 Operate Delay",     "HSSet5Oper",           570,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 6 Release Delay",     "HSSet5Rele",           571,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 6 Action 1",          "HSSet5Act1",           572,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("HSSetpoint 6 Action 2",          "HSSet5Act2",           573,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // The standard setpoints at 574 to 661 reuse the HS eight-entry layout in eleven
                // blocks, with setpoint n starting at 574 + 8 × (n − 1). Setpoint 11 starts at 574
                // + 80 = 654, and its action 2 at 661 ends the run. Short names use two digits,
                // from Set00 for #1 to Set10 for 11.
                InitStaticReg("Setpoint #1",                    "Set00Flag",            574,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 1 Trigger",             "Set00Trig",            575,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 1 High",                "Set00High",            576,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 1 Low",                 "Set00LowL",            577,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 1 Operate Delay",       "Set00Oper",            578,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 1 Release Delay",       "Set00Rele",            579,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 1 Action 1",            "Set00Act1",            580,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 1 Action 2",            "Set00Act2",            581,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // Setpoint #2 starts at 574 + 8 = 582 with the short-name prefix Set01.
                InitStaticReg("Setpoint #2",                    "Set01Flag",            582,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 2 Trigger",             "Set01Trig",            583,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 2 High",                "Set01High",            584,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 2 Low",                 "Set01LowL",            585,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 2 Operate Delay",       "Set01Oper",            586,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 2 Release Delay",       "Set01Rele",            587,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 2 Action 1",            "Set01Act1",            588,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 2 Action 2",            "Set01Act2",            589,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // Setpoint #3 starts at 574 + 16 = 590. Its low entry is at 590 + 3 = 593.
                InitStaticReg("Setpoint #3",                    "Set02Flag",            590,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 3 Trigger",             "Set02Trig",            591,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 3 High",                "Set02High",            592,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 3 Low",                 "Set02LowL",            593,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 3 Operate Delay",       "Set02Oper",            594,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 3 Release Delay",       "Set02Rele",            595,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 3 Action 1",            "Set02Act1",            596,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 3 Action 2",            "Set02Act2",            597,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // Setpoint #4 starts at 574 + 24 = 598. Its operate delay is at 598 + 4 = 602.
                InitStaticReg("Setpoint #4",                    "Set03Flag",            598,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 4 Trigger",             "Set03Trig",            599,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 4 High",                "Set03High",            600,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 4 Low",                 "Set03LowL",            601,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 4 Operate Delay",       "Set03Oper",            602,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 4 Release Delay",       "Set03Rele",            603,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 4 Action 1",            "Set03Act1",            604,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 4 Action 2",            "Set03Act2",            605,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // Setpoint #5 starts at 574 + 32 = 606. Its release delay is at 606 + 5 = 611.
                InitStaticReg("Setpoint #5",                    "Set04Flag",            606,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 5 Trigger",             "Set04Trig",            607,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 5 High",                "Set04High",            608,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 5 Low",                 "Set04LowL",            609,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 5 Operate Delay",       "Set04Oper",            610,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 5 Release Delay",       "Set04Rele",            611,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 5 Action 1",            "Set04Act1",            612,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 5 Action 2",            "Set04Act2",            613,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // Setpoint #6 starts at 574 + 40 = 614 and uses the prefix Set05.
                InitStaticReg("Setpoint #6",                    "Set05Flag",            614,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 6 Trigger",             "Set05Trig",            615,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 6 High",                "Set05High",            616,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 6 Low",                 "Set05LowL",            617,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 6 Operate Delay",       "Set05Oper",            618,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 6 Release Delay",       "Set05Rele",            619,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 6 Action 1",            "Set05Act1",            620,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 6 Action 2",            "Set05Act2",            621,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // Setpoint #7 starts at 574 + 48 = 622. Its high entry is at 622 + 2 = 624.
                InitStaticReg("Setpoint #7",                    "Set06Flag",            622,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 7 Trigger",             "Set06Trig",            623,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 7 High",                "Set06High",            624,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 7 Low",                 "Set06LowL",            625,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 7 Operate Delay",       "Set06Oper",            626,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 7 Release Delay",       "Set06Rele",            627,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 7 Action 1",            "Set06Act1",            628,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 7 Action 2",            "Set06Act2",            629,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // Setpoint #8 starts at 574 + 56 = 630. Its action 1 is at 630 + 6 = 636.
                InitStaticReg("Setpoint #8",                    "Set07Flag",            630,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 8 Trigger",             "Set07Trig",            631,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 8 High",                "Set07High",            632,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 8 Low",                 "Set07LowL",            633,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 8 Operate Delay",       "Set07Oper",            634,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 8 Release Delay",       "Set07Rele",            635,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 8 Action 1",            "Set07Act1",            636,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 8 Action 2",            "Set07Act2",            637,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // Setpoint #9 starts at 574 + 64 = 638, with the prefix Set08.
                InitStaticReg("Setpoint #9",                    "Set08Flag",            638,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 9 Trigger",             "Set08Trig",            639,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 9 High",                "Set08High",            640,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 9 Low",                 "Set08LowL",            641,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 9 Operate Delay",       "Set08Oper",            642,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 9 Release Delay",       "Set08Rele",            643,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 9 Action 1",            "Set08Act1",            644,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 9 Action 2",            "Set08Act2",            645,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // Setpoint 10 starts at 574 + 72 = 646, with the prefix Set09.
                InitStaticReg("Setpoint 10",                    "Set09Flag",            646,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 10 Trigger",            "Set09Trig",            647,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 10 High",               "Set09High",            648,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 10 Low",                "Set09LowL",            649,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 10 Operate Delay",      "Set09Oper",            650,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 10 Release Delay",      "Set09Rele",            651,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 10 Action 1",           "Set09Act1",            652,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 10 Action 2",           "Set09Act2",            653,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // Setpoint 11 starts at 654, the last block. Its short names use the prefix Set10.
                InitStaticReg("Setpoint 11",                    "Set10Flag",            654,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 11 Trigger",            "Set10Trig",            655,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 11 High",               "Set10High",            656,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 11 Low",                "Set10LowL",            657,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 11 Operate Delay",      "Set10Oper",            658,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 11 Release Delay",      "Set10Rele",            659,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 11 Action 1",           "Set10Act1",            660,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Setpoint 11 Action 2",           "Set10Act2",            661,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // The relay mode entries at 662 to 664 use VT_RELAY_MODE, and the relay value
                // entries at 665 to 667 use VT_RELAY_VALUE. Relay n's mode is at 661 + n and its
                // value at 664 + n.
                InitStaticReg("Relay 1 Mode",                   "Relay1Mode",           662,    4,      (int)DDIType.VALUETYPES.VT_RELAY_MODE,  RegCategories.REG_CONFIG);
                InitStaticReg("Relay 2 Mode",                   "Relay2Mode",           663,    4,      (int)DDIType.VALUETYPES.VT_RELAY_MODE,  RegCategories.REG_CONFIG);
                InitStaticReg("Relay 3 Mode",                   "Relay3Mode",           664,    4,      (int)DDIType.VALUETYPES.VT_RELAY_MODE,  RegCategories.REG_CONFIG);
                // Relay n's value is three slots after its mode, so relay 2 pairs 663 with 666.
                InitStaticReg("Relay 1 Value",                  "Relay1Val",            665,    4,      (int)DDIType.VALUETYPES.VT_RELAY_VALUE, RegCategories.REG_CONFIG);
                InitStaticReg("Relay 2 Value",                  "Relay2Val",            666,    4,      (int)DDIType.VALUETYPES.VT_RELAY_VALUE, RegCategories.REG_CONFIG);
                InitStaticReg("Relay 3 Value",                  "Relay3Val",            667,    4,      (int)DDIType.VALUETYPES.VT_RELAY_VALUE, RegCategories.REG_CONFIG);
                // Slot 668 holds the event depth and pointer, typed VT_EVENT_DEPTH under
                // REG_EVENT_LOG. It is the only entry in that category.
                InitStaticReg("Event Depth & Pointer",          "EventDP",              668,    4,      (int)DDIType.VALUETYPES.VT_EVENT_DEPTH, RegCategories.REG_EVENT_LOG);
                // Slot 669 is the event record. It has a size figure of 24 and type VT_EVENT but
                // is categorised REG_REALTIME, not REG_EVENT_LOG.
                InitStaticReg("Event",                          "Event",                669,    24,     (int)DDIType.VALUETYPES.VT_EVENT,       RegCategories.REG_REALTIME);
                // The snapshot info takes 670 to 685 as eight pairs. Each pair is a depth entry of
                // size 4 followed by a current-pointer entry of size 2, both typed VT_DEPTH.
                // Snapshot n's pair is at 670 + 2n and 671 + 2n, so snapshot 5 is at 680 and 681.
                InitStaticReg("Snapshot 0 Info Depth",          "Sn0I",                 670,    4,      (int)DDIType.VALUETYPES.VT_DEPTH,       RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 0 Info CurPtr",         "Sn0I2",                671,    2,      (int)DDIType.VALUETYPES.VT_DEPTH,       RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 1 Info Depth",          "Sn1I",                 672,    4,      (int)DDIType.VALUETYPES.VT_DEPTH,       RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 1 Info CurPtr",         "Sn1I2",                673,    2,      (int)DDIType.VALUETYPES.VT_DEPTH,       RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 2 Info Depth",          "Sn2I",                 674,    4,      (int)DDIType.VALUETYPES.VT_DEPTH,       RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 2 Info CurPtr",         "Sn2I2",                675,    2,      (int)DDIType.VALUETYPES.VT_DEPTH,       RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 3 Info Depth",          "Sn3I",                 676,    4,      (int)DDIType.VALUETYPES.VT_DEPTH,       RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 3 Info CurPtr",         "Sn3I2",                677,    2,      (int)DDIType.VALUETYPES.VT_DEPTH,       RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 4 Info Depth",          "Sn4I",                 678,    4,      (int)DDIType.VALUETYPES.VT_DEPTH,       RegCategories.REG_SS_LOG);
                // Snapshot 4's pointer entry is at 671 + 8 = 679. Every pointer entry has the size
                // figure 2, although it shares VT_DEPTH with the depth entry.
                InitStaticReg("Snapshot 4 Info CurPtr",         "Sn4I2",                679,    2,      (int)DDIType.VALUETYPES.VT_DEPTH,       RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 5 Info Depth",          "Sn5I",                 680,    4,      (int)DDIType.VALUETYPES.VT_DEPTH,       RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 5 Info CurPtr",         "Sn5I2",                681,    2,      (int)DDIType.VALUETYPES.VT_DEPTH,       RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 6 Info Depth",          "Sn6I",                 682,    4,      (int)DDIType.VALUETYPES.VT_DEPTH,       RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 6 Info CurPtr",         "Sn6I2",                683,    2,      (int)DDIType.VALUETYPES.VT_DEPTH,       RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 7 Info Depth",          "Sn7I",                 684,    4,      (int)DDIType.VALUETYPES.VT_DEPTH,       RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 7 Info CurPtr",         "Sn7I2",                685,    2,      (int)DDIType.VALUETYPES.VT_DEPTH,       RegCategories.REG_SS_LOG);
                // The snapshot data entries take 686 to 693, with snapshot n at 686 + n. Each
                // passes 0 as its size figure and is typed VT_WAVEFORM under REG_SS_LOG.
                InitStaticReg("Snapshot 0 Data",                "SS0Data",              686,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 1 Data",                "SS1Data",              687,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 2 Data",                "SS2Data",              688,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 3 Data",                "SS3Data",              689,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 4 Data",                "SS4Data",              690,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 5 Data",                "SS5Data",              691,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 6 Data",                "SS6Data",              692,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_SS_LOG);
                InitStaticReg("Snapshot 7 Data",                "SS7Data",              693,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_SS_LOG);
                // The snapshot settings at 694 to 853 are eight blocks of twenty entries. By
                // offset, each block holds Trigger (0), Used (1), Remain (2), Period (3), Offset
                // (4), NumKeys (5), Key00 to Key11 (6 to 17), Operation (18) and Duration (19).
                // Snapshot n starts at 694 + 20n, so snapshot 6's Key03 is 694 + 120 + 6 + 3 =
                // 823.
                InitStaticReg("Snapshot 0 Trigger",             "Sn0Trigger",           694,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 0 Used",                "Sn0Used",              695,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 0 Remain",              "Sn0Remain",            696,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                // Period, Offset and Duration are the only entries in the table with a size figure
                // of 8, and all three are typed VT_TSR_PERIOD.
                InitStaticReg("Snapshot 0 Period",              "Sn0Period",            697,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 0 Offset",              "Sn0Offset",            698,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                // NumKeys is a plain VT_INT. Every block still reserves exactly twelve key slots,
                // whatever that value is.
                InitStaticReg("Snapshot 0 NumKeys",             "Sn0NumKeys",           699,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                // The keys are VT_SHORT with size 2 and sit at block offsets 6 to 17, so snapshot
                // 0's Key11 is at 694 + 17 = 711.
                InitStaticReg("Snapshot 0 Key00",               "Sn0K00",               700,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 0 Key01",               "Sn0K01",               701,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 0 Key02",               "Sn0K02",               702,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 0 Key03",               "Sn0K03",               703,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 0 Key04",               "Sn0K04",               704,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 0 Key05",               "Sn0K05",               705,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 0 Key06",               "Sn0K06",               706,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 0 Key07",               "Sn0K07",               707,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 0 Key08",               "Sn0K08",               708,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 0 Key09",               "Sn0K09",               709,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 0 Key10",               "Sn0K10",               710,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 0 Key11",               "Sn0K11",               711,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                // Operation sits at offset 18, between the last key and Duration, so Duration is
                // the block's final slot, here 694 + 19 = 713.
                InitStaticReg("Snapshot 0 Operation",           "Sn0Operation",         712,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 0 Duration",            "Sn0Duration",          713,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                // Snapshot 1's block starts at 694 + 20 = 714. Its NumKeys is at 714 + 5 = 719.
                InitStaticReg("Snapshot 1 Trigger",             "Sn1Trigger",           714,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 Used",                "Sn1Used",              715,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 Remain",              "Sn1Remain",            716,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 Period",              "Sn1Period",            717,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 Offset",              "Sn1Offset",            718,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 NumKeys",             "Sn1NumKeys",           719,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 Key00",               "Sn1K00",               720,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 Key01",               "Sn1K01",               721,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 Key02",               "Sn1K02",               722,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 Key03",               "Sn1K03",               723,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 Key04",               "Sn1K04",               724,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 Key05",               "Sn1K05",               725,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 Key06",               "Sn1K06",               726,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 Key07",               "Sn1K07",               727,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 Key08",               "Sn1K08",               728,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 Key09",               "Sn1K09",               729,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 Key10",               "Sn1K10",               730,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 Key11",               "Sn1K11",               731,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 Operation",           "Sn1Operation",         732,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 1 Duration",            "Sn1Duration",          733,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                // Snapshot 2's block starts at 694 + 40 = 734. Its Period is at 734 + 3 = 737.
                InitStaticReg("Snapshot 2 Trigger",             "Sn2Trigger",           734,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 Used",                "Sn2Used",              735,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 Remain",              "Sn2Remain",            736,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 Period",              "Sn2Period",            737,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 Offset",              "Sn2Offset",            738,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 NumKeys",             "Sn2NumKeys",           739,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 Key00",               "Sn2K00",               740,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 Key01",               "Sn2K01",               741,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 Key02",               "Sn2K02",               742,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 Key03",               "Sn2K03",               743,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 Key04",               "Sn2K04",               744,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 Key05",               "Sn2K05",               745,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 Key06",               "Sn2K06",               746,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 Key07",               "Sn2K07",               747,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 Key08",               "Sn2K08",               748,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 Key09",               "Sn2K09",               749,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 Key10",               "Sn2K10",               750,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 Key11",               "Sn2K11",               751,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 Operation",           "Sn2Operation",         752,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 2 Duration",            "Sn2Duration",          753,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                // Snapshot 3's block starts at 694 + 60 = 754. Its Key00 is at 754 + 6 = 760.
                InitStaticReg("Snapshot 3 Trigger",             "Sn3Trigger",           754,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 Used",                "Sn3Used",              755,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 Remain",              "Sn3Remain",            756,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 Period",              "Sn3Period",            757,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 Offset",              "Sn3Offset",            758,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 NumKeys",             "Sn3NumKeys",           759,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 Key00",               "Sn3K00",               760,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 Key01",               "Sn3K01",               761,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 Key02",               "Sn3K02",               762,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 Key03",               "Sn3K03",               763,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 Key04",               "Sn3K04",               764,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 Key05",               "Sn3K05",               765,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 Key06",               "Sn3K06",               766,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 Key07",               "Sn3K07",               767,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 Key08",               "Sn3K08",               768,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 Key09",               "Sn3K09",               769,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 Key10",               "Sn3K10",               770,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 Key11",               "Sn3K11",               771,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 Operation",           "Sn3Operation",         772,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 3 Duration",            "Sn3Duration",          773,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                // Snapshot 4's block starts at 694 + 80 = 774. Its Operation is at 774 + 18 = 792.
                InitStaticReg("Snapshot 4 Trigger",             "Sn4Trigger",           774,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 Used",                "Sn4Used",              775,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 Remain",              "Sn4Remain",            776,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 Period",              "Sn4Period",            777,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 Offset",              "Sn4Offset",            778,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 NumKeys",             "Sn4NumKeys",           779,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 Key00",               "Sn4K00",               780,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 Key01",               "Sn4K01",               781,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 Key02",               "Sn4K02",               782,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 Key03",               "Sn4K03",               783,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 Key04",               "Sn4K04",               784,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 Key05",               "Sn4K05",               785,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 Key06",               "Sn4K06",               786,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 Key07",               "Sn4K07",               787,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 Key08",               "Sn4K08",               788,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 Key09",               "Sn4K09",               789,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 Key10",               "Sn4K10",               790,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 Key11",               "Sn4K11",               791,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 Operation",           "Sn4Operation",         792,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 4 Duration",            "Sn4Duration",          793,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                // Snapshot 5's block starts at 694 + 100 = 794. Its Duration is at 794 + 19 = 813.
                InitStaticReg("Snapshot 5 Trigger",             "Sn5Trigger",           794,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 Used",                "Sn5Used",              795,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 Remain",              "Sn5Remain",            796,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 Period",              "Sn5Period",            797,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 Offset",              "Sn5Offset",            798,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 NumKeys",             "Sn5NumKeys",           799,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 Key00",               "Sn5K00",               800,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 Key01",               "Sn5K01",               801,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 Key02",               "Sn5K02",               802,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 Key03",               "Sn5K03",               803,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 Key04",               "Sn5K04",               804,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 Key05",               "Sn5K05",               805,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 Key06",               "Sn5K06",               806,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 Key07",               "Sn5K07",               807,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 Key08",               "Sn5K08",               808,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 Key09",               "Sn5K09",               809,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 Key10",               "Sn5K10",               810,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 Key11",               "Sn5K11",               811,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 Operation",           "Sn5Operation",         812,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 5 Duration",            "Sn5Duration",          813,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                // Snapshot 6's block starts at 694 + 120 = 814, the block of the Key03 example at
                // 823.
                InitStaticReg("Snapshot 6 Trigger",             "Sn6Trigger",           814,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 Used",                "Sn6Used",              815,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 Remain",              "Sn6Remain",            816,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 Period",              "Sn6Period",            817,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 Offset",              "Sn6Offset",            818,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 NumKeys",             "Sn6NumKeys",           819,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 Key00",               "Sn6K00",               820,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 Key01",               "Sn6K01",               821,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 Key02",               "Sn6K02",               822,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 Key03",               "Sn6K03",               823,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 Key04",               "Sn6K04",               824,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 Key05",               "Sn6K05",               825,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 Key06",               "Sn6K06",               826,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 Key07",               "Sn6K07",               827,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 Key08",               "Sn6K08",               828,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 Key09",               "Sn6K09",               829,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 Key10",               "Sn6K10",               830,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 Key11",               "Sn6K11",               831,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 Operation",           "Sn6Operation",         832,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 6 Duration",            "Sn6Duration",          833,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                // Snapshot 7's block starts at 694 + 140 = 834 and is the last. Its Duration at
                // 853 ends the snapshot settings.
                InitStaticReg("Snapshot 7 Trigger",             "Sn7Trigger",           834,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 Used",                "Sn7Used",              835,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 Remain",              "Sn7Remain",            836,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 Period",              "Sn7Period",            837,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 Offset",              "Sn7Offset",            838,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 NumKeys",             "Sn7NumKeys",           839,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 Key00",               "Sn7K00",               840,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 Key01",               "Sn7K01",               841,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 Key02",               "Sn7K02",               842,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 Key03",               "Sn7K03",               843,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 Key04",               "Sn7K04",               844,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 Key05",               "Sn7K05",               845,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 Key06",               "Sn7K06",               846,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 Key07",               "Sn7K07",               847,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 Key08",               "Sn7K08",               848,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 Key09",               "Sn7K09",               849,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 Key10",               "Sn7K10",               850,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 Key11",               "Sn7K11",               851,    2,      (int)DDIType.VALUETYPES.VT_SHORT,       RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 Operation",           "Sn7Operation",         852,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_CONFIG);
                InitStaticReg("Snapshot 7 Duration",            "Sn7Duration",          853,    8,      (int)DDIType.VALUETYPES.VT_TSR_PERIOD,  RegCategories.REG_CONFIG);
                // The wave log entries at 854 to 862 are VT_INT under REG_NA. Their channels run
                // Volt A, Amp A, Volt B, Amp B, Volt C, Amp C, Amp 4, Volt 4, and then the
                // recorder. Every later waveform run keeps this eight-channel order, so a channel
                // sits at the same offset from each run's base.
                InitStaticReg("Wave Volt A Log",                "LogWaveVoltA",         854,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_NA);
                InitStaticReg("Wave Amp A Log",                 "LogWaveAmpA",          855,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_NA);
                InitStaticReg("Wave Volt B Log",                "LogWaveVoltB",         856,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_NA);
                InitStaticReg("Wave Amp B Log",                 "LogWaveAmpB",          857,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_NA);
                InitStaticReg("Wave Volt C Log",                "LogWaveVoltC",         858,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_NA);
                InitStaticReg("Wave Amp C Log",                 "LogWaveAmpC",          859,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_NA);
                // In these runs Amp 4 comes before Volt 4, the reverse of the volt-then-amp order
                // of the A, B and C pairs.
                InitStaticReg("Wave Amp 4 Log",                 "LogWaveAmp4",          860,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_NA);
                InitStaticReg("Wave Volt 4 Log",                "LogWaveVolt4",         861,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_NA);
                // The recorder log at 862 is a ninth entry outside the eight-channel pattern. It
                // is matched later only by the capture command at 903.
                InitStaticReg("Wave Recorder Log",              "LogWaveRec",           862,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_NA);
                // The RO waveforms at 863 to 870 pass 0 as the size figure and are typed
                // VT_WAVEFORM under REG_WAVEFORM. Channel k, counting from 0, is at 863 + k.
                InitStaticReg("Wave RO Volt A",                 "WaveROVoltA",          863,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave RO Amp A",                  "WaveROAmpA",           864,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave RO Volt B",                 "WaveROVoltB",          865,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave RO Amp B",                  "WaveROAmpB",           866,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave RO Volt C",                 "WaveROVoltC",          867,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave RO Amp C",                  "WaveROAmpC",           868,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave RO Amp 4",                  "WaveROAmp4",           869,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave RO Volt 4",                 "WaveROVolt4",          870,    0,      (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                // The RO Rec waveforms at 871 to 878 use a size figure of 1500, the same as the
                // Rec waveforms at 887 to 894.
                InitStaticReg("Wave RO Rec Volt A",             "WaveRORVoltA",         871,    1500,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave RO Rec Amp A",              "WaveRORAmpA",          872,    1500,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave RO Rec Volt B",             "WaveRORVoltB",         873,    1500,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave RO Rec Amp B",              "WaveRORAmpB",          874,    1500,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave RO Rec Volt C",             "WaveRORVoltC",         875,    1500,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave RO Rec Amp C",              "WaveRORAmpC",          876,    1500,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave RO Rec Amp 4",              "WaveRORAmp4",          877,    1500,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave RO Rec Volt 4",             "WaveRORVolt4",         878,    1500,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                // The live waveforms at 879 to 886 use a size figure of 1204, which no other run
                // in the table uses.
                InitStaticReg("Wave Volt A",                    "WaveVoltA",            879,    1204,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave Amp A",                     "WaveAmpA",             880,    1204,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave Volt B",                    "WaveVoltB",            881,    1204,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave Amp B",                     "WaveAmpB",             882,    1204,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave Volt C",                    "WaveVoltC",            883,    1204,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave Amp C",                     "WaveAmpC",             884,    1204,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave Amp 4",                     "WaveAmp4",             885,    1204,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave Volt 4",                    "WaveVolt4",            886,    1204,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                // The Rec waveforms at 887 to 894 repeat the channel order, with channel k at 887
                // + k.
                InitStaticReg("Wave Rec Volt A",                "WaveRVoltA",           887,    1500,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave Rec Amp A",                 "WaveRAmpA",            888,    1500,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave Rec Volt B",                "WaveRVoltB",           889,    1500,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave Rec Amp B",                 "WaveRAmpB",            890,    1500,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave Rec Volt C",                "WaveRVoltC",           891,    1500,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave Rec Amp C",                 "WaveRAmpC",            892,    1500,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave Rec Amp 4",                 "WaveRAmp4",            893,    1500,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave Rec Volt 4",                "WaveRVolt4",           894,    1500,   (int)DDIType.VALUETYPES.VT_WAVEFORM,    RegCategories.REG_WAVEFORM);
                // The capture commands at 895 to 903 are REG_COMMAND VT_INT entries. Channel k
                // sits at base + k in every run: Volt C, at offset 4, has its log, RO, RO Rec,
                // live, Rec and capture entries at 858, 867, 875, 883, 891 and 899.
                InitStaticReg("Capture Wave Volt A",            "CmdWaveVoltA",         895,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_COMMAND);
                InitStaticReg("Capture Wave Amp A",             "CmdWaveAmpA",          896,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_COMMAND);
                InitStaticReg("Capture Wave Volt B",            "CmdWaveVoltB",         897,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_COMMAND);
                InitStaticReg("Capture Wave Amp B",             "CmdWaveAmpB",          898,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_COMMAND);
                InitStaticReg("Capture Wave Volt C",            "CmdWaveVoltC",         899,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_COMMAND);
                InitStaticReg("Capture Wave Amp C",             "CmdWaveAmpC",          900,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_COMMAND);
                InitStaticReg("Capture Wave Amp 4",             "CmdWaveAmp4",          901,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_COMMAND);
                InitStaticReg("Capture Wave Volt 4",            "CmdWaveVolt4",         902,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_COMMAND);
                // The recorder capture at 903 pairs with the recorder log at 862. Neither has a
                // counterpart in the eight-channel waveform runs.
                InitStaticReg("Capture Wave Recorder",          "CmdWaveRec",           903,    4,      (int)DDIType.VALUETYPES.VT_INT,         RegCategories.REG_COMMAND);
                // The communications status at 904 is binary-status with a size figure of 1, not
                // the 4 used by the other binary-status entries. Its lines also index the slot
                // just filled.
                InitStaticReg("Communications Status",          "Comm",                 904,    1,      (int)DDIType.VALUETYPES.VT_BINARY_STAT, RegCategories.REG_BINARY_STAT);
                RegInfos[904].NumStrings = 2;
                RegInfos[904].Strings = new string[2];
                RegInfos[904].StrValues = new int[2];
                // Only the two communications entries allocate BitMasks, a ushort array parallel
                // to Strings and StrValues. The other binary-status entries leave it untouched
                // here.
                RegInfos[904].BitMasks = new ushort[2];
                // Ok pairs with value 1 and FAIL with value 0, and both entries get the same mask,
                // so the mask alone does not tell the two strings apart.
                RegInfos[904].Strings[0] = "Ok";    RegInfos[904].StrValues[0] = 1; RegInfos[904].BitMasks[0] = 0xFF;
                RegInfos[904].Strings[1] = "FAIL";  RegInfos[904].StrValues[1] = 0; RegInfos[904].BitMasks[1] = 0xFF;
                // The filtered status at 905 uses VT_COMM where slot 904 uses VT_BINARY_STAT, but
                // it has the same category, size figure and string table. As the last slot, 905 =
                // MAX_SREGNUM_4720 − 1.
                InitStaticReg("Communications Status Filtered", "CommF",                905,    1,      (int)DDIType.VALUETYPES.VT_COMM,        RegCategories.REG_BINARY_STAT);
                // The same two-string, two-mask table is rebuilt with new arrays, so slots 904 and
                // 905 share no array instances.
                RegInfos[905].NumStrings = 2;
                RegInfos[905].Strings = new string[2];
                RegInfos[905].StrValues = new int[2];
                RegInfos[905].BitMasks = new ushort[2];
                RegInfos[905].Strings[0] = "Ok";    RegInfos[905].StrValues[0] = 1; RegInfos[905].BitMasks[0] = 0xFF;
                // After this last entry every slot from 0 to 905 has been through InitStaticReg,
                // provided nothing threw along the way.
                RegInfos[905].Strings[1] = "FAIL";  RegInfos[905].StrValues[1] = 0; RegInfos[905].BitMasks[1] = 0xFF;
            }
            catch (Exception exc)
            {
                // Logging goes through a using block, so the EventLog is disposed when the block
                // exits. Only the exception message goes into the entry, without its type, stack
                // trace or slot, so the failing slot has to be read from the scan's entry that
                // follows.
                using (EventLog log = new EventLog("Application"))
                {
                    // The source name is fixed text and is shared with the scan below, so both
                    // entries appear under the same source in the Application log.
                    log.Source = "Access Energy Manager DDI";
                    // The entry is written as an Error, and the exception is then dropped.
                    // Execution falls through to the scan rather than returning to the caller.
                    log.WriteEntry("Error in InitStaticRegInfo. " + exc.Message, EventLogEntryType.Error);
                }
            }

            // The scan runs whether or not the try block failed. It walks slots 0 to 905 in order
            // and stops at the first null. For example, if on a first run the call for slot 700
            // throws before storing anything, slots 700 to 905 stay null and the entry names 700.
            for (int i = 0; i < MAX_SREGNUM_4720; i++)
            {
                // Only a null slot counts as a gap. A slot that holds a descriptor left from an
                // earlier run passes, even if this run never reached it.
                if (null == RegInfos[i])
                {
                    // This path creates the EventLog without a using block and releases it with
                    // the explicit Dispose call below.
                    EventLog log = new EventLog("Application");
                    log.Source = "Access Energy Manager DDI";
                    // The slot index is appended to the message text, so the log shows the lowest
                    // missing slot as a number.
                    log.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " + i, System.Diagnostics.EventLogEntryType.Error);
                    log.Dispose();
                    // The break ends the scan after the first report, so a table with several gaps
                    // still produces a single entry.
                    break;
                }
            }
        }
    }
}
