/*
 * Fills the shared register table RegInfos with 582 entries, one for each slot index from 0 to
 * 581. Each entry is made by a call to InitStaticReg, which takes a display name, a short name,
 * the slot index, two integers and a RegCategories value. The list is created only when RegInfos
 * is null, so later calls run the same registrations against the list that already exists. The two
 * communications status rows at the end then get their label tables written straight into their
 * slots. A failure during registration goes to the Windows Application event log instead of
 * reaching the caller, and a final scan logs the first slot still left null.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDI1150 : DDI 
	{
		/// <summary>
		/// Initialize the RegInfos static array to be shared among all instances of the class.
		/// </summary>
		public static void InitStaticRegInfo()
        {
            // This one count sets both the argument handed to RegInfoList and the upper bound of
            // the final null scan. It must equal the number of distinct slot indexes registered
            // below, which run 0 through 581. To add a register, append a call with index 582 and
            // raise this to 583. If the count is raised without a matching call, the scan reports
            // 582 as uninitialized.
            int NumRegIds = 582;

            // Every registration sits inside this try, so an exception from any single call is
            // logged rather than thrown to the caller. The calls after the failing one are skipped
            // for this run, not retried.
            try
            {
                // Only a call that finds RegInfos null creates the list. A repeat call keeps the
                // existing list and runs the same InitStaticReg lines against it, so a changed
                // NumRegIds reaches RegInfoList only while RegInfos is still null.
                if (RegInfos == null)
                {
                    // The list is given NumRegIds, the same count the scan after the catch walks,
                    // which ties the two together.
                    RegInfos = new RegInfoList(NumRegIds);
                }
                // The third argument is the slot index. The final scan checks these slots in
                // order, and the label code at the end reaches slots 580 and 581 directly by
                // literal index, so indexes must stay unique and contiguous from 0. Slot 0 is the
                // only REG_CONFIG row before index 57, and its fifth argument 52 appears on no
                // other row.
                InitStaticReg("Supported Buffer List",                  "SBL",          0,  4,  52,     RegCategories.REG_CONFIG);
                // Indexes 1 through 26 form the first REG_REALTIME run. The per-channel rows 1 to
                // 5 share the argument pair 6, 15, which is the most common pair in the realtime
                // and min/max rows. The kW, kvar and kVA rows at 6 to 8 use 6, 48 instead.
                InitStaticReg("Amps Phase A",                           "APhA",         1,  6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Amps Phase B",                           "APhB",         2,  6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Amps Phase C",                           "APhC",         3,  6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Amps Ground",                            "AGnd",         4,  6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Amps Neutral",                           "ANeu",         5,  6,  15,     RegCategories.REG_REALTIME);
	            // The 6, 48 pair here comes back on the demand rows 21, 22 and 24, on the Std
	            // copies at 84 to 87, and on the two waveform power rows at 510 and 511.
	            InitStaticReg("kW",                                     "W",            6,  6,  48,     RegCategories.REG_REALTIME);
	            InitStaticReg("kvar",                                   "var",          7,  6,  48,     RegCategories.REG_REALTIME);
	            InitStaticReg("kVA",                                    "VA",           8,  6,  48,     RegCategories.REG_REALTIME);
	            // Power Factor uses 6, 16. StdPF at 88 is the only other row with that pair.
	            InitStaticReg("Power Factor",                           "PFApp",        9,  6,  16,     RegCategories.REG_REALTIME);
	            // Frequency uses 6, 17. StdFreq at 89 is the only other row with that pair.
	            InitStaticReg("Frequency",                              "Freq",         10, 6,  17,     RegCategories.REG_REALTIME);
	            // The amp demand rows 11 to 13 run in channel order A, B, C, with no ground or
	            // neutral entry. The peak demand value and time pairs at 14 to 19 follow the same
	            // A, B, C order.
	            InitStaticReg("Amp A Demand",                           "AmpADmd",      11, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Amp B Demand",                           "AmpBDmd",      12, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Amp C Demand",                           "AmpCDmd",      13, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Peak Amp A Demand",                      "PkAmpADmd2",   14, 6,  15,     RegCategories.REG_REALTIME);
	            // Each peak demand value at an even index (14, 16, 18) is followed by its time at
	            // the next odd index. So channel c, counting A as 0, has its time at 15 + 2c, and
	            // channel C gives 19. Every time row in the realtime and min/max groups uses the
	            // pair 12, 27 instead of 6, 15.
	            InitStaticReg("Peak Amp A Demand Time",                 "PkAmpADmd2T",  15, 12, 27,     RegCategories.REG_REALTIME);
	            InitStaticReg("Peak Amp B Demand",                      "PkAmpBDmd2",   16, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Peak Amp B Demand Time",                 "PkAmpBDmd2T",  17, 12, 27,     RegCategories.REG_REALTIME);
	            InitStaticReg("Peak Amp C Demand",                      "PkAmpCDmd2",   18, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Peak Amp C Demand Time",                 "PkAmpCDmd2T",  19, 12, 27,     RegCategories.REG_REALTIME);
	            // Rows 20 to 26 hold the power demand values. The kW and kVA demand rows at 21 and
	            // 22 and the peak at 24 share 6, 48 with the instantaneous kW at 6, while the
	            // period length and interval end rows use 6, 15.
	            InitStaticReg("Power Demand Period Length",             "DmdPerLenP",   20, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("kW Demand",                              "WD",           21, 6,  48,     RegCategories.REG_REALTIME);
	            InitStaticReg("kVA Demand",                             "VAD",          22, 6,  48,     RegCategories.REG_REALTIME);
	            InitStaticReg("Last Power Interval End",                "LastIntvlEndP", 23, 6, 15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Peak kW Demand",                         "PkWD",         24, 6,  48,     RegCategories.REG_REALTIME);
	            // Peak kW Demand Time at 25 and Reset Time Demand at 26 both take 12, 27, like
	            // every other time row in the realtime and min/max groups.
	            InitStaticReg("Peak kW Demand Time",                    "PkWDT",        25, 12, 27,     RegCategories.REG_REALTIME);
	            InitStaticReg("Reset Time Demand",                      "ResetTimeDmd",  26, 12, 27,     RegCategories.REG_REALTIME);
	            // Indexes 27 through 36 switch to REG_MINMAX and alternate Min then Max for each
	            // channel, in the order A, B, C, G, N. A channel's Min sits at 27 + 2k and its Max
	            // at 28 + 2k. For G, k is 3, which gives 33 and 34.
	            InitStaticReg("Min Amp A",                              "MinAmpA",      27, 6,  15,     RegCategories.REG_MINMAX);
	            InitStaticReg("Max Amp A",                              "MaxAmpA",      28, 6,  15,     RegCategories.REG_MINMAX);
	            InitStaticReg("Min Amp B",                              "MinAmpB",      29, 6,  15,     RegCategories.REG_MINMAX);
	            InitStaticReg("Max Amp B",                              "MaxAmpB",      30, 6,  15,     RegCategories.REG_MINMAX);
	            InitStaticReg("Min Amp C",                              "MinAmpC",      31, 6,  15,     RegCategories.REG_MINMAX);
	            InitStaticReg("Max Amp C",                              "MaxAmpC",      32, 6,  15,     RegCategories.REG_MINMAX);
	            InitStaticReg("Min Amp G",                              "MinAmpG",      33, 6,  15,     RegCategories.REG_MINMAX);
	            InitStaticReg("Max Amp G",                              "MaxAmpG",      34, 6,  15,     RegCategories.REG_MINMAX);
	            // Neutral is the last channel in this min/max run, with k = 4. This puts G before
	            // N, the reverse of the THD and crest factor runs further down.
	            InitStaticReg("Min Amp N",                              "MinAmpN",      35, 6,  15,     RegCategories.REG_MINMAX);
	            InitStaticReg("Max Amp N",                              "MaxAmpN",      36, 6,  15,     RegCategories.REG_MINMAX);
	            // The category goes back to REG_REALTIME at 37. Energy Units takes the pair 2, 53.
	            // The three energy counters at 38 to 40 take 8, 19, a pair used again only on slot
	            // 254.
	            InitStaticReg("Energy Units",                           "EUnit",        37, 2,  53,     RegCategories.REG_REALTIME);
	            InitStaticReg("Wh Forward",                             "WhFwd",        38, 8,  19,     RegCategories.REG_REALTIME);
	            InitStaticReg("Wh Reverse",                             "WhRev",        39, 8,  19,     RegCategories.REG_REALTIME);
	            InitStaticReg("VA hours",                               "VAh",          40, 8,  19,     RegCategories.REG_REALTIME);
	            // Hours Last Reset at 41 is another 12, 27 row, but it is categorized REG_REALTIME
	            // rather than REG_MINMAX.
	            InitStaticReg("Hours Last Reset",                       "hLR",          41, 12, 27,     RegCategories.REG_REALTIME);
	            // The % THD rows 42 to 46 take channel order A, B, C, N, G, unlike the min/max run
	            // above, which puts G before N. All five use 6, 15.
	            InitStaticReg("% THD Amp A",                            "THDAmpA",      42, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("% THD Amp B",                            "THDAmpB",      43, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("% THD Amp C",                            "THDAmpC",      44, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("% THD Amp N",                            "THDAmpN",      45, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("% THD Amp G",                            "THDAmpG",      46, 6,  15,     RegCategories.REG_REALTIME);
	            // The crest factor rows 47 to 51 keep the THD channel order, so the same channel
	            // sits exactly five slots later: THDAmpN at 45 pairs with CFAmpN at 50.
	            InitStaticReg("Crest Factor Amp A",                     "CFAmpA",       47, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Crest Factor Amp B",                     "CFAmpB",       48, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Crest Factor Amp C",                     "CFAmpC",       49, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Crest Factor Amp N",                     "CFAmpN",       50, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Crest Factor Amp G",                     "CFAmpG",       51, 6,  15,     RegCategories.REG_REALTIME);
	            // Slots 52 to 55 return to REG_MINMAX for power factor. They are again value and
	            // time pairs, with the time at the odd index using 12, 27.
	            InitStaticReg("Min PF",                                 "MinPF",        52, 6,  15,     RegCategories.REG_MINMAX);
	            InitStaticReg("Min PF Time",                            "MinPFT",       53, 12, 27,     RegCategories.REG_MINMAX);
	            InitStaticReg("Max PF",                                 "MaxPF",        54, 6,  15,     RegCategories.REG_MINMAX);
	            InitStaticReg("Max PF Time",                            "MaxPFT",       55, 12, 27,     RegCategories.REG_MINMAX);
	            // ASCII Device ID at 56 has a fourth argument of 16, the largest of any
	            // REG_REALTIME row. Its fifth argument 53 is shared only with Energy Units at 37.
	            InitStaticReg("ASCII Device ID",                        "ADevID",       56, 16, 53,     RegCategories.REG_REALTIME);
	            // A REG_CONFIG block starts here. Its fifth arguments climb from 38 at 57 to 47 at
	            // 70, skipping the rows at 64 and 66 to 68, which belong to other sequences.
	            InitStaticReg("Status",                                 "Status",       57, 6,  38,     RegCategories.REG_CONFIG);
	            InitStaticReg("Division Code",                          "DivCode",      58, 2,  39,     RegCategories.REG_CONFIG);
	            InitStaticReg("Comm Version",                           "CommVer",      59, 2,  40,     RegCategories.REG_CONFIG);
	            InitStaticReg("Product ID",                             "ProdID",       60, 2,  41,     RegCategories.REG_CONFIG);
	            // Rows 61 to 63 use a fourth argument of 1. That value appears elsewhere only on
	            // 65, 69, 70, 72 and 73 and on the two communications status rows at the end.
	            InitStaticReg("Product Status",                         "ProdStat",     61, 1,  42,     RegCategories.REG_CONFIG);
	            InitStaticReg("New Event",                              "NewEvent",     62, 1,  43,     RegCategories.REG_CONFIG);
	            InitStaticReg("Standard Status",                        "StdStat",      63, 1,  44,     RegCategories.REG_CONFIG);
	            // The category changes row by row here: 64 to 68 are REG_REALTIME, 69 and 70 are
	            // REG_CONFIG, and 71 to 73 are REG_REALTIME again. Read each row's category from
	            // its own argument, not from its position in a range.
	            InitStaticReg("Breaker Position",                       "BrkrPos",      64, 2,  57,     RegCategories.REG_REALTIME);
	            InitStaticReg("Open Remote",                            "OpenRem",      65, 1,  45,     RegCategories.REG_REALTIME);
	            // TRIP, Configuration Changed and Alarm(s) Active at 66 to 68 carry the fifth
	            // arguments 96, 95 and 94, counting down. The same values fall inside the 94 to
	            // 101 cycle used later by the relay and display option rows.
	            InitStaticReg("TRIP",                                   "TRIP",         66, 2,  96,     RegCategories.REG_REALTIME);
	            InitStaticReg("Configuration Changed",                  "CfgCng",       67, 2,  95,     RegCategories.REG_REALTIME);
	            InitStaticReg("Alarm(s) Active",                        "Alarm",        68, 2,  94,     RegCategories.REG_REALTIME);
	            // Power On and Product Spec at 69 and 70 continue the 38 to 47 climb with 46 and
	            // 47 and close that sequence.
	            InitStaticReg("Power On",                               "PwrOn",        69, 1,  46,     RegCategories.REG_CONFIG);
	            InitStaticReg("Product Spec",                           "ProdSpec",     70, 1,  47,     RegCategories.REG_CONFIG);
	            // Trip Target at 71 continues the run that Breaker Position began at 64 with fifth
	            // argument 57. The two status rows after it take 59 and 60.
	            InitStaticReg("Trip Target",                            "COS",          71, 2,  58,     RegCategories.REG_REALTIME);
	            InitStaticReg("Breaker Status",                         "PriStat",      72, 1,  59,     RegCategories.REG_REALTIME);
	            InitStaticReg("Secondary Status",                       "SecStat",      73, 1,  60,     RegCategories.REG_REALTIME);
	            // Indexes 74 to 112 form the second large REG_REALTIME block. The Std rows 74 to
	            // 89 reuse the argument pairs of the matching rows near the top, for example StdPF
	            // at 88 with 6, 16 like PFApp at 9.
	            InitStaticReg("Std Mode Amps Phase A",                  "StdAPhA",      74, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Std Mode Amps Phase B",                  "StdAPhB",      75, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Std Mode Amps Phase C",                  "StdAPhC",      76, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Std Mode Amps Ground",                   "StdAGnd",      77, 6,  15,     RegCategories.REG_REALTIME);
	            // The voltage rows list the three line-to-line pairs at 78 to 80 before the three
	            // per-phase rows at 81 to 83, all with 6, 15.
	            InitStaticReg("Volts Phase AB",                         "StdVPhAB",     78, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Volts Phase BC",                         "StdVPhBC",     79, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Volts Phase CA",                         "StdVPhCA",     80, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Volts Phase A",                          "StdVPhA",      81, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Volts Phase B",                          "StdVPhB",      82, 6,  15,     RegCategories.REG_REALTIME);
	            InitStaticReg("Volts Phase C",                          "StdVPhC",      83, 6,  15,     RegCategories.REG_REALTIME);
	            // Display names repeat in this table: kW at 6 and 84, kvar at 7 and 87, kW Demand
	            // at 21 and 85, Power Factor at 9 and 88, Frequency at 10 and 89. Only the index
	            // tells such rows apart.
	            InitStaticReg("kW",                                     "StdW",         84, 6,  48,     RegCategories.REG_REALTIME);
	            InitStaticReg("kW Demand",                              "StdkWD",       85, 6,  48,     RegCategories.REG_REALTIME);
	            InitStaticReg("kWh",                                    "StdWh",        86, 6,  48,     RegCategories.REG_REALTIME);
	            InitStaticReg("kvar",                                   "Stdvar",       87, 6,  48,     RegCategories.REG_REALTIME);
	            InitStaticReg("Power Factor",                           "StdPF",        88, 6,  16,     RegCategories.REG_REALTIME);
	            InitStaticReg("Frequency",                              "StdFreq",      89, 6,  17,     RegCategories.REG_REALTIME);
	            // StdWh2 at 90 uses 6, 18. That pair recurs on the nine statistic rows 104 to 112,
	            // the test timer at 310, and the waveform rows at 501 and 502.
	            InitStaticReg("Wh",                                     "StdWh2",       90, 6,  18,     RegCategories.REG_REALTIME);
	            // The two flag rows, 91 and 95, take a fourth argument of 2 with fifth arguments
	            // 23 and 22. The energy rows between and after them use 8 with fifth arguments 54,
	            // 55, 56 and then 54, 55 again.
	            InitStaticReg("Energy Flags",                           "StdEFlg",      91, 2,  23,     RegCategories.REG_REALTIME);
	            InitStaticReg("Wh Fwd",                                 "StdWhF",       92, 8,  54,     RegCategories.REG_REALTIME);
	            InitStaticReg("Wh Rev",                                 "StdWhR",       93, 8,  55,     RegCategories.REG_REALTIME);
	            InitStaticReg("VAh",                                    "StdVAh",       94, 8,  56,     RegCategories.REG_REALTIME);
	            InitStaticReg("Reactive Energy Flags",                  "StdREFlg",     95, 2,  22,     RegCategories.REG_REALTIME);
	            // The leading and lagging rows at 96 and 97 reuse the 54 and 55 fifth arguments of
	            // the forward and reverse rows at 92 and 93.
	            InitStaticReg("kvarh Leading",                          "StdkvarhLd",   96, 8,  54,     RegCategories.REG_REALTIME);
	            InitStaticReg("kvarh Lagging",                          "StdkvarhLg",   97, 8,  55,     RegCategories.REG_REALTIME);
	            // Rows 98 to 103 share the pair 6, 31, which no other row uses.
	            InitStaticReg("BCH Error Count",                        "BCHErrCnt",    98, 6,  31,     RegCategories.REG_REALTIME);
	            InitStaticReg("Overrun Count",                          "OverrunCnt",   99, 6,  31,     RegCategories.REG_REALTIME);
	            InitStaticReg("Received packet Count",                  "RxTotal",      100,    6,  31,     RegCategories.REG_REALTIME);
	            InitStaticReg("Broadcast Total",                        "BcastTotal",   101,    6,  31,     RegCategories.REG_REALTIME);
	            InitStaticReg("Failed Slave Action Commands",           "FailSlaveAct", 102,    6,  31,     RegCategories.REG_REALTIME);
	            InitStaticReg("Invalid Command Count",                  "FailCmd",      103,    6,  31,     RegCategories.REG_REALTIME);
	            // PSStat1 through PSStat9 sit in numeric order, so statistic n is at 103 + n.
	            // Statistic 9 at 112 is the last REG_REALTIME row in the table.
	            InitStaticReg("Product Specific Statistic 1",           "PSStat1",      104,    6,  18,     RegCategories.REG_REALTIME);
	            InitStaticReg("Product Specific Statistic 2",           "PSStat2",      105,    6,  18,     RegCategories.REG_REALTIME);
	            InitStaticReg("Product Specific Statistic 3",           "PSStat3",      106,    6,  18,     RegCategories.REG_REALTIME);
	            InitStaticReg("Product Specific Statistic 4",           "PSStat4",      107,    6,  18,     RegCategories.REG_REALTIME);
	            InitStaticReg("Product Specific Statistic 5",           "PSStat5",      108,    6,  18,     RegCategories.REG_REALTIME);
	            InitStaticReg("Product Specific Statistic 6",           "PSStat6",      109,    6,  18,     RegCategories.REG_REALTIME);
	            InitStaticReg("Product Specific Statistic 7",           "PSStat7",      110,    6,  18,     RegCategories.REG_REALTIME);
	            InitStaticReg("Product Specific Statistic 8",           "PSStat8",      111,    6,  18,     RegCategories.REG_REALTIME);
	            InitStaticReg("Product Specific Statistic 9",           "PSStat9",      112,    6,  18,     RegCategories.REG_REALTIME);
	            // Every row from 113 through 308 is REG_CONFIG. The firmware rows and the change
	            // counter at 118 use 2, 23, the pair that also fills most mantissa, min, max, step
	            // and time rows below and every harmonic row.
	            InitStaticReg("Protection Firmware Revision",           "PFirmRev",     113,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Protection Firmware Version",            "PFirmVer",     114,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Firmware Revision",              "DFirmRev",     115,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Firmware Version",               "DFirmVer",     116,    2,  23,     RegCategories.REG_CONFIG);
	            // Supported Setpoint Functions at 117 uses 16, 61. Each setpoint group that
	            // follows opens with a setting row whose fifth argument no other row uses: Ir 62,
	            // LTD 65, TD 66, SDPU 68, SDT 69, InstPU 71, GDPU 73, GDT 76.
	            InitStaticReg("Supported Setpoint Functions",           "SPFunc",       117,    16, 61,     RegCategories.REG_CONFIG);
	            InitStaticReg("Config Change Counter",                  "CfgCtr",       118,    2,  23,     RegCategories.REG_CONFIG);
	            // The Ir group runs from 119 to 125: the setting, then In Rating with 4, 21, then
	            // mantissa, min, max and step with 2, 23, and finally the exponent.
	            InitStaticReg("Ir Setting",                             "Ir",           119,    14, 62,     RegCategories.REG_CONFIG);
	            InitStaticReg("In Rating",                              "InRating",     120,    4,  21,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ir Mantissa",                            "IrMant",       121,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ir Mantissa Min",                        "IrMantMin",    122,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ir Mantissa Max",                        "IrMantMax",    123,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ir Mantissa Step",                       "IrMantStep",   124,    2,  23,     RegCategories.REG_CONFIG);
	            // Every exponent row from here to 177 uses 2, 24: 125, 135, 143, 149, 156, 163,
	            // 170 and 177. HLPUExp at 191 uses 2, 23 instead.
	            InitStaticReg("Ir Exponent",                            "IrExp",        125,    2,  24,     RegCategories.REG_CONFIG);
	            // The Long Delay group runs from 126 to 135. After the setting come curve and
	            // action rows with their own fifth arguments 63 and 64, then the mantissa,
	            // separate I2T and I4T min and max rows at 130 to 133, the shared step at 134, and
	            // the exponent at 135.
	            InitStaticReg("Long Delay Time Setting",                "LTD",          126,    18, 65,     RegCategories.REG_CONFIG);
	            InitStaticReg("Long Delay Curve",                       "LTCurve",      127,    2,  63,     RegCategories.REG_CONFIG);
	            // Here the action row comes before the mantissa rows. The later pickup groups put
	            // their action rows after their exponents.
	            InitStaticReg("Long Delay Action",                      "LTAction",     128,    2,  64,     RegCategories.REG_CONFIG);
	            InitStaticReg("Long Delay Mantissa",                    "LTMant",       129,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Long Delay I2T Mantissa Min",            "LTI2TMantMin", 130,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Long Delay I2T Mantissa Max",            "LTI2TMantMax", 131,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Long Delay I4T Mantissa Min",            "LTI4TMantMin", 132,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Long Delay I4T Mantissa Max",            "LTI4TMantMax", 133,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Long Delay Time Mantissa Step",          "LTMantStep",   134,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Long Delay Time Exponent",               "LTExp",        135,    2,  24,     RegCategories.REG_CONFIG);
	            // The Time Dial group runs from 136 to 143, and its fourth argument 32 is the
	            // largest outside the waveform rows. Its mantissa rows are split by curve family
	            // rather than laid out as a min and max pair: one mantissa for IEEE/IEC, three
	            // minimums at 138 to 140, and a single maximum at 141.
	            InitStaticReg("Time Dial Setting",                      "TD",           136,    32, 66,     RegCategories.REG_CONFIG);
	            InitStaticReg("Time Dial Mantissa for IEEE/IEC",        "TDMantIE",     137,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Time Dial Mantissa min for Normal/ModInv","TDMantMinNMI",138,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Time Dial Mantissa min for VeryInv",     "TDMantMinVI",  139,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Time Dial Mantissa min for ExtInv",      "TDMantMinEI",  140,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Time Dial Mantissa max for IEEE/IEC",    "TDMantMaxIE",  141,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Time Dial Mantissa Step",                "TDMantStep",   142,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Time Dial Exponent",                     "TDExp",        143,    2,  24,     RegCategories.REG_CONFIG);
	            // The pickup and time groups from here use fixed offsets from their setting row:
	            // mantissa +1, min +2, max +3, step +4, exponent +5. Short Delay Pickup at 144
	            // therefore has its exponent at 149, and its action row follows at 150.
	            InitStaticReg("Short Delay Pickup",                     "SDPU",         144,    12, 68,     RegCategories.REG_CONFIG);
	            InitStaticReg("Short Delay Pickup Mantissa",            "SDPUMant",     145,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Short Delay Pickup Mantissa Min",        "SDPUMantMin",  146,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Short Delay Pickup Mantissa Max",        "SDPUMantMax",  147,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Short Delay Pickup Mantissa Step",       "SDPUMantStep", 148,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Short Delay Pickup Exponent",            "SDPUExp",      149,    2,  24,     RegCategories.REG_CONFIG);
	            InitStaticReg("Short Delay Action",                     "SDAction",     150,    2,  67,     RegCategories.REG_CONFIG);
	            // Short Delay Time at 151 keeps the same offsets, so SDTExp is 151 + 5 = 156. Its
	            // curve row follows at +6, which is 157, with fifth argument 70.
	            InitStaticReg("Short Delay Time Setting",               "SDT",          151,    10, 69,     RegCategories.REG_CONFIG);
	            InitStaticReg("Short Delay Time Mantissa",              "SDTMant",      152,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Short Delay Time Mantissa Min",          "SDTMantMin",   153,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Short Delay Time Mantissa Max",          "SDTMantMax",   154,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Short Delay Time Mantissa Step",         "SDTMantStep",  155,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Short Delay Time Exponent",              "SDTExp",       156,    2,  24,     RegCategories.REG_CONFIG);
	            InitStaticReg("Short Delay Time Curve",                 "SDTCurve",     157,    2,  70,     RegCategories.REG_CONFIG);
	            // Instantaneous Pickup at 158 repeats that layout, with the exponent at 158 + 5 =
	            // 163, followed by its action row at 164 with 2, 72.
	            InitStaticReg("Instantaneous Pickup Setting",           "InstPU",       158,    10, 71,     RegCategories.REG_CONFIG);
	            InitStaticReg("Instantaneous Pickup Mantissa",          "InstPUMant",   159,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Instantaneous Pickup Mantissa Min",      "InstPUMantMin",160,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Instantaneous Pickup Mantissa Max",      "InstPUMantMax",161,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Instantaneous Pickup Mantissa Step",     "InstPUMantStep",162,   2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Instantaneous Pickup Exponent",          "InstPUExp",    163,    2,  24,     RegCategories.REG_CONFIG);
	            InitStaticReg("Instantaneous Action",                   "InstAction",   164,    2,  72,     RegCategories.REG_CONFIG);
	            // Ground Delay Pickup (165 to 171) and Ground Delay Time (172 to 178) mirror the
	            // short delay pair at an offset of 21 slots. For example, 144 + 21 = 165, and
	            // SDTCurve at 157 + 21 = 178 matches GDTCurve.
	            InitStaticReg("Ground Delay Pickup",                    "GDPU",         165,    10, 73,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ground Delay Pickup Mantissa",           "GDPUMant",     166,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ground Delay Pickup Mantissa Min",       "GDPUMantMin",  167,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ground Delay Pickup Mantissa Max",       "GDPUMantMax",  168,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ground Delay Pickup Mantissa Step",      "GDPUMantStep", 169,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ground Delay Pickup Exponent",           "GDPUExp",      170,    2,  24,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ground Delay Action",                    "GDAction",     171,    2,  74,     RegCategories.REG_CONFIG);
	            // The Ground Delay Time setting at 172 uses 12, 76. Its curve at 178 takes 2, 75,
	            // one less than the setting's fifth argument.
	            InitStaticReg("Ground Delay Time Setting",              "GDT",          172,    12, 76,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ground Delay Time Mantissa",             "GDTMant",      173,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ground Delay Time Mantissa Min",         "GDTMantMin",   174,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ground Delay Time Mantissa Max",         "GDTMantMax",   175,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ground Delay Time Mantissa Step",        "GDTMantStep",  176,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ground Delay Time Exponent",             "GDTExp",       177,    2,  24,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ground Delay Time Curve",                "GDTCurve",     178,    2,  75,     RegCategories.REG_CONFIG);
	            // Rows 179 to 224 are mostly single settings rather than five-row mantissa groups.
	            // The fifth argument 84 is shared by the rows at 184, 186, 190, 194, 196, 198 and
	            // 221.
	            InitStaticReg("Ext Ground Scale Factor",                "ExtGSF",       179,    2,  77,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ground Current Sensing",                 "GndCurSense",  180,    2,  78,     RegCategories.REG_CONFIG);
	            // Ground Per Unit Value at 181 is the only row with fifth argument 79. Neutral
	            // Ratio at 182 returns to 2, 23.
	            InitStaticReg("Ground Per Unit Value",                  "GndPerUV",     181,    4,  79,     RegCategories.REG_CONFIG);
	            InitStaticReg("Neutral Ratio",                          "NeutRatio",    182,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("4th Pole Neutral Protection Action",     "4PNeuProtAct",  183,   2,  80,     RegCategories.REG_CONFIG);
	            // The neutral and ground alarm pairs alternate: setting 184, pickup 185, setting
	            // 186, pickup 187. Both settings share 2, 84, while the two pickups take 81 and
	            // 82.
	            InitStaticReg("Neutral Alarm Setting",                  "NeutAlarm",    184,    2,  84,     RegCategories.REG_CONFIG);
	            InitStaticReg("Neutral Alarm Pickup",                   "NeutAlarmPU",  185,    2,  81,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ground Alarm Setting",                   "GndAlarm",     186,    2,  84,     RegCategories.REG_CONFIG);
	            InitStaticReg("Ground Alarm Pickup",                    "GndAlarmPU",   187,    2,  82,     RegCategories.REG_CONFIG);
	            InitStaticReg("Power Factor Alarm Pickup",              "PFAlarmPU",    188,    2,  83,     RegCategories.REG_CONFIG);
	            // High Load Alarm Pickup at 189 is the only row with fifth argument 86. Its
	            // mantissa and exponent follow at 190 and 191, but with the pairs 2, 84 and 2, 23
	            // rather than the 2, 23 and 2, 24 of the groups above.
	            InitStaticReg("High Load Alarm Pickup",                 "HLAlarmPU",    189,    6,  86,     RegCategories.REG_CONFIG);
	            InitStaticReg("High Load Pickup Mantissa",              "HLPUMant",     190,    2,  84,     RegCategories.REG_CONFIG);
	            InitStaticReg("High Load Pickup Exponent",              "HLPUExp",      191,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("High Load Time",                         "HLTime",       192,    2,  23,     RegCategories.REG_CONFIG);
	            // Thermal Memory at 193 and Alarm Log Enable at 224 are the only rows with fifth
	            // argument 87.
	            InitStaticReg("Thermal Memory",                         "ThermMem",     193,    2,  87,     RegCategories.REG_CONFIG);
	            InitStaticReg("Phase Loss Trip Time",                   "PhLoss",       194,    2,  84,     RegCategories.REG_CONFIG);
	            InitStaticReg("Nominal Frequency",                      "NomFreq",      195,    2,  88,     RegCategories.REG_CONFIG);
	            InitStaticReg("Auto-wave Interval",                     "AutowaveIntv",  196,   2,  84,     RegCategories.REG_CONFIG);
	            InitStaticReg("Amp Unbalance Time",                     "AmpUnbalTime",  197,   2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Amp Unbalance Trip",                     "AmpUnbalTrip", 198,    2,  84,     RegCategories.REG_CONFIG);
	            // Operations Alarm at 199 uses 4, 85. That pair recurs on the voltage settings at
	            // 202, 204, 210 and 212 and on the demand alarms at 219 and 220. Each voltage
	            // setting is followed by a 2, 23 time row.
	            InitStaticReg("Operations Alarm",                       "OpAlarm",      199,    4,  85,     RegCategories.REG_CONFIG);
	            // Reverse Power Trip Action at 200 is the only row with fifth argument 89, and its
	            // time row follows at 201.
	            InitStaticReg("Reverse Power Trip Action",              "RPTripAction",  200,   2,  89,     RegCategories.REG_CONFIG);
	            InitStaticReg("Reverse Power Trip Time",                "RPTripTime",   201,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Under Voltage Alarm Setting",          "UnderV",       202,    4,  85,     RegCategories.REG_CONFIG);
	            InitStaticReg("Under Voltage Alarm Time",               "UnderVTime",   203,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Over Voltage Alarm Setting",           "OverV",        204,    4,  85,     RegCategories.REG_CONFIG);
	            InitStaticReg("Over Voltage Alarm Time",                "OverVTime",    205,    2,  23,     RegCategories.REG_CONFIG);
	            // The frequency settings at 206, 208, 214 and 216 use 4, 90 instead of 4, 85.
	            // Alarms fill 202 to 209 and trips 210 to 217 in the same order: under V, over V,
	            // under F, over F. So a trip row is its alarm row plus 8, for example 206 + 8 =
	            // 214.
	            InitStaticReg("Under Frequency Alarm Setting",        "UnderF",       206,    4,  90,     RegCategories.REG_CONFIG);
	            InitStaticReg("Under Frequency Alarm Time",             "UnderFTime",   207,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Over Frequency Alarm Setting",         "OverF",        208,    4,  90,     RegCategories.REG_CONFIG);
	            InitStaticReg("Over Frequency Alarm Time",              "OverFTime",    209,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Under Voltage Trip Setting",           "UnderVTrip",   210,    4,  85,     RegCategories.REG_CONFIG);
	            InitStaticReg("Under Voltage Trip Time",                "UnderVTripTime", 211,  2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Over Voltage Trip Setting",            "OverVTrip",    212,    4,  85,     RegCategories.REG_CONFIG);
	            InitStaticReg("Over Voltage Trip Time",                 "OverVTripTime",213,    2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Under Frequency Trip Setting",         "UnderFTrip",   214,    4,  90,     RegCategories.REG_CONFIG);
	            InitStaticReg("Under Frequency Trip Time",              "UnderFTripTime", 215,  2,  23,     RegCategories.REG_CONFIG);
	            InitStaticReg("Over Frequency Trip Setting",          "OverFTrip",    216,    4,  90,     RegCategories.REG_CONFIG);
	            InitStaticReg("Over Frequency Trip Time",               "OverFTripTime",217,    2,  23,     RegCategories.REG_CONFIG);
	            // Rows 218 to 224 are single settings with fifth arguments 91, 85, 85, 84, 92, 93
	            // and 87, in index order.
	            InitStaticReg("Reverse Phase Sequence Alarm",           "RevPhSeqAlarm", 218,   2,  91,     RegCategories.REG_CONFIG);
	            InitStaticReg("kVA Demand Alarm",                       "kVADmdAlarm",  219,    4,  85,     RegCategories.REG_CONFIG);
	            InitStaticReg("kW Demand Alarm",                        "kWDmdAlarm",   220,    4,  85,     RegCategories.REG_CONFIG);
	            InitStaticReg("THD Alarm",                              "THDAlarm",     221,    2,  84,     RegCategories.REG_CONFIG);
	            InitStaticReg("Sliding Window Assignment",              "SlidWin",      222,    2,  92,     RegCategories.REG_CONFIG);
	            InitStaticReg("Pulse Initiation",                       "PulseInit",    223,    2,  93,     RegCategories.REG_CONFIG);
	            InitStaticReg("Alarm Log Enable",                       "ALogEn",       224,    2,  87,     RegCategories.REG_CONFIG);
	            // The Relay A rows run from 225 to 253, one per trip or alarm source. Each has a
	            // fourth argument of 2 and a fifth argument of (index − 225) mod 8 + 94. For 241
	            // that is 0 + 94 = 94, and for 247 it is 6 + 94 = 100.
	            InitStaticReg("Activate Alarm Relay A on LT Trip",      "AlarmRelayALTT", 225,  2,  94,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on ST Trip",      "AlarmRelayASTT",   226,2,  95,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on Inst Trip",    "AlarmRelayAInstT", 227,2,  96,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on Gnd Trip",     "AlarmRelayAGndT",  228,2,  97,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on AUnbal Trip", "AlarmRelayAAUnT",   229,2,  98,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on PhLoss Trip", "AlarmRelayAPhLossT", 230,2,  99,    RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on OverTemp Trip",    "AlarmRelayAOvTmpT",    231,2,  100,RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on Plug Trip",    "AlarmRelayAPlugT", 232,2,  101,    RegCategories.REG_CONFIG);
	            // The cycle wraps here. ExtComm at 233 is eight slots after 225, so it takes 94
	            // again, and the next eight rows repeat 94 to 101.
	            InitStaticReg("Activate Alarm Relay A on ExtComm Trip", "AlarmRelayAExtT",  233,2,  94,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on AccBus Trip",  "AlarmRelayAAccBusT",234,   2,  95,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on UnderV Trip",  "AlarmRelayAUnVT",      235,2,  96,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on OverV Trip",   "AlarmRelayAOvVT",      236,2,  97,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on UnderF Trip",  "AlarmRelayAUnFT",      237,2,  98,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on OverF Trip",   "AlarmRelayAOvFT",      238,2,  99,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on RevPwr Trip",  "AlarmRelayARPT",       239,2,  100,    RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on RevPhSeq",     "AlarmRelayARPS",       240,2,  101,    RegCategories.REG_CONFIG);
	            // The alarm sources begin at 241, which lands on a wrap point, so the ground alarm
	            // row gets 94.
	            InitStaticReg("Activate Alarm Relay A on Gnd Alarm",    "AlarmRelayAGndA",      241,2,  94,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on AmpN Alarm",   "AlarmRelayAAmpNA",     242,2,  95,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on LT Alarm",     "AlarmRelayALTA",   243,2,  96,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on HL Alarm",     "AlarmRelayAHLA",   244,2,  97,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on OpCnt Alarm",  "AlarmRelayAOpCntA",    245,2,  98,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on PF Alarm",     "AlarmRelayAPFA",       246,2,  99,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on THD Alarm",    "AlarmRelayATHDA",      247,2,  100,RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on kWDmd Alarm",  "AlarmRelayAkWDmdA",    248,2,  101,RegCategories.REG_CONFIG);
	            // The last wrap of Relay A starts at 249. The four rows from here take 94 to 97
	            // before the cycle is cut off at 253.
	            InitStaticReg("Activate Alarm Relay A on kVADmd Alarm", "AlarmRelayAkVADmdA", 249,  2,  94,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on OverF Alarm",  "AlarmRelayAOvFA",      250,2,  95,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on UnderF Alarm", "AlarmRelayAUnFA",      251,2,  96,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on OverV Alarm",  "AlarmRelayAOvVA",      252,2,  97,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Alarm Relay A on UnderV Alarm","AlarmRelayAUnVA",       253,2,  98,     RegCategories.REG_CONFIG);
	            // Slot 254 gathers Relay A into one row with 8, 19 instead of 2 and a cycle value.
	            // It follows the 29 single-source rows at 225 to 253.
	            InitStaticReg("Activate Alarm Relay A All Bits",        "AlarmRelayA",  254,    8,  19,     RegCategories.REG_CONFIG);
	            // Latch Relay C at 255 to 269 repeats the first 15 Relay A sources in the same
	            // order, and its cycle restarts at 94. Source k, counting from 0, is at 255 + k
	            // with fifth argument 94 + (k mod 8). RevPwr is k = 14, which gives slot 269 and
	            // value 100.
	            InitStaticReg("Activate Latch Relay C on LT Trip",      "LatchRelayCLTT",       255,2,  94,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Latch Relay C on ST Trip",      "LatchRelayCSTT",   256,2,  95,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Latch Relay C on Inst Trip",    "LatchRelayCInstT", 257,2,  96,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Latch Relay C on Gnd Trip",     "LatchRelayCGndT",  258,2,  97,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Latch Relay C on AUnbal Trip",  "LatchRelayCAUnT",  259,2,  98,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Latch Relay C on PhLoss Trip",  "LatchRelayCPhLossT",260,2, 99,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Latch Relay C on OverTemp Trip","LatchRelayCOvTmpT",261,2,  100,    RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Latch Relay C on Plug Trip",    "LatchRelayCPlugT", 262,2,  101,    RegCategories.REG_CONFIG);
	            // ExtComm at k = 8 wraps the Latch Relay C cycle back to 94, just as it does in
	            // the Relay A run.
	            InitStaticReg("Activate Latch Relay C on ExtComm Trip", "LatchRelayCExtT",  263,2,  94,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Latch Relay C on AccBus Trip",  "LatchRelayCAccBusT", 264, 2,95,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Latch Relay C on UnderV Trip",  "LatchRelayCUnVT",      265,2,  96,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Latch Relay C on OverV Trip",   "LatchRelayCOvVT",  266,2,  97,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Latch Relay C on UnderF Trip",  "LatchRelayCUnFT",  267,2,  98,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Latch Relay C on OverF Trip",   "LatchRelayCOvFT",  268,2,  99,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Latch Relay C on RevPwr Trip",  "LatchRelayCRPT",   269,2,  100,    RegCategories.REG_CONFIG);
	            // The Latch Relay C combined row at 270 uses 4, 21 rather than Relay A's 8, 19.
	            // Block Relay B follows it directly.
	            InitStaticReg("Activate Latch Relay C All Bits",        "LatchRelayC",  270,4,  21,     RegCategories.REG_CONFIG);
	            // Block Relay B at 271 to 285 lists the same 15 sources with the same cycle as
	            // Latch Relay C, 16 slots later. LatchRelayCGndT at 258 maps to BlockRelayBGndT at
	            // 274, and both carry 97.
	            InitStaticReg("Activate Block Relay B on LT Trip",      "BlockRelayBLTT",   271,2,  94,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Block Relay B on ST Trip",      "BlockRelayBSTT",   272,2,  95,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Block Relay B on Inst Trip",    "BlockRelayBInstT", 273,2,  96,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Block Relay B on Gnd Trip",     "BlockRelayBGndT",  274,2,  97,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Block Relay B on AUnbal Trip", "BlockRelayBAUnT",   275,2,  98,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Block Relay B on PhLoss Trip", "BlockRelayBPhLossT",276,2,  99,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Block Relay B on OverTemp Trip","BlockRelayBOvTmpT",277,2,  100,    RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Block Relay B on Plug Trip",    "BlockRelayBPlugT",278, 2,  101,    RegCategories.REG_CONFIG);
	            // ExtComm wraps the Block Relay B cycle to 94 at 279, which is 263 + 16.
	            InitStaticReg("Activate Block Relay B on ExtComm Trip", "BlockRelayBExtT",  279,2,  94,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Block Relay B on AccBus Trip",  "BlockRelayBAccBusT",280,   2,  95,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Block Relay B on UnderV Trip",  "BlockRelayBUnVT",      281,2,  96,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Block Relay B on OverV Trip",   "BlockRelayBOvVT",  282,2,  97,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Block Relay B on UnderF Trip",  "BlockRelayBUnFT",  283,2,  98,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Block Relay B on OverF Trip",   "BlockRelayBOvFT",  284,2,  99,     RegCategories.REG_CONFIG);
	            InitStaticReg("Activate Block Relay B on RevPwr Trip",  "BlockRelayBRPT",   285,2,  100,    RegCategories.REG_CONFIG);
	            // The Block Relay B combined row at 286 also uses 4, 21 and closes the relay rows.
	            InitStaticReg("Activate Block Relay B All Bits",        "BlockRelayB",  286,4,  21,     RegCategories.REG_CONFIG);
	            // The display option rows fill 287 to 308 in three banks, named by the two digits
	            // in each row. Banks 0 and 1 have eight rows each with fifth arguments 94 to 101.
	            // Row "Display Options b n" sits at 287 + 8b + n, so bank 2, item 3 is at 306.
	            InitStaticReg("Display Options 0 0",                    "DispOpt00",    287,2,  94,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 0 1",                    "DispOpt01",    288,2,  95,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 0 2",                    "DispOpt02",    289,2,  96,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 0 3",                    "DispOpt03",    290,2,  97,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 0 4",                    "DispOpt04",    291,2,  98,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 0 5",                    "DispOpt05",    292,2,  99,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 0 6",                    "DispOpt06",    293,2,  100,    RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 0 7",                    "DispOpt07",    294,2,  101,    RegCategories.REG_CONFIG);
	            // Bank 1 starts at 287 + 8 = 295 and restarts the cycle at 94.
	            InitStaticReg("Display Options 1 0",                    "DispOpt10",    295,2,  94,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 1 1",                    "DispOpt11",    296,2,  95,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 1 2",                    "DispOpt12",    297,2,  96,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 1 3",                    "DispOpt13",    298,2,  97,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 1 4",                    "DispOpt14",    299,2,  98,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 1 5",                    "DispOpt15",    300,2,  99,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 1 6",                    "DispOpt16",    301,2,  100,    RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 1 7",                    "DispOpt17",    302,2,  101,    RegCategories.REG_CONFIG);
	            // Bank 2 starts at 303 and stops after six rows, so its last row, 308, carries 99
	            // rather than 101.
	            InitStaticReg("Display Options 2 0",                    "DispOpt20",    303,2,  94,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 2 1",                    "DispOpt21",    304,2,  95,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 2 2",                    "DispOpt22",    305,2,  96,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 2 3",                    "DispOpt23",    306,2,  97,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 2 4",                    "DispOpt24",    307,2,  98,     RegCategories.REG_CONFIG);
	            InitStaticReg("Display Options 2 5",                    "DispOpt25",    308,2,  99,     RegCategories.REG_CONFIG);
	            // Indexes 309 to 316 are the only REG_STATUS rows. They use 4, 21 at 309 and 314,
	            // 6, 18 for the timer at 310, and 2, 23 for the rest.
	            InitStaticReg("Operations Counter",                     "OpCtr",        309,4,  21,     RegCategories.REG_STATUS);
	            InitStaticReg("Test Timer",                             "TTimer",       310,6,  18,     RegCategories.REG_STATUS);
	            InitStaticReg("Min/max Current Change Counter",         "MMAmpCng",     311,2,  23,     RegCategories.REG_STATUS);
	            InitStaticReg("Setpoint Change Counter",                "CfgCng",       312,2,  23,     RegCategories.REG_STATUS);
	            InitStaticReg("Demand Current Updates",                 "DmdUp",        313,2,  23,     RegCategories.REG_STATUS);
	            InitStaticReg("Waveform Index",                         "WvIdx",        314,4,  21,     RegCategories.REG_STATUS);
	            InitStaticReg("Auto-wave Capture Interval",             "AWCap",        315,2,  23,     RegCategories.REG_STATUS);
	            InitStaticReg("Frame Identifier",                       "FrameID",      316,2,  23,     RegCategories.REG_STATUS);
	            // REG_WAVEFORM runs from 317 through 557, the largest category by row count. Its
	            // time rows use 14, 28 rather than the 12, 27 of the realtime and min/max rows.
	            InitStaticReg("Wave Index 2",                           "WaveIndex2",   317,4,  21,     RegCategories.REG_WAVEFORM);
	            // Wave Upload In Progress at 318 is the only waveform row whose fifth argument,
	            // 94, comes from the 94 to 101 cycle.
	            InitStaticReg("Wave Upload In Progress",                "WaveUploadInProg",318, 2,  94,     RegCategories.REG_WAVEFORM);
	            // The four wave blocks from 319 to 338 each hold Status, Cause of Status, Cause of
	            // Capture, Index and Time, in that order. Block k starts at 319 + 5k, so Wave 2
	            // Status is 329 and Wave 3 Time is 334 + 4 = 338.
	            InitStaticReg("Wave 0 Status",                          "Wave0Status",  319,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave 0 Cause of Status",                 "Wave0CauseStatus", 320,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave 0 Cause of Capture",                "Wave0CauseCapture",321,4,  21,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave 0 Index",                           "Wave0Index",   322,4,  21,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave 0 Time",                            "Wave0Time",    323,14, 28,     RegCategories.REG_WAVEFORM);
	            // Block 1 starts at 319 + 5 = 324. Its Cause of Capture and Index rows use 4, 21
	            // like those in block 0.
	            InitStaticReg("Wave 1 Status",                          "Wave1Status",  324,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave 1 Cause of Status",                 "Wave1CauseStatus", 325,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave 1 Cause of Capture",                "Wave1CauseCapture",326,4,  21,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave 1 Index",                           "Wave1Index",   327,4,  21,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave 1 Time",                            "Wave1Time",    328,14, 28,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave 2 Status",                          "Wave2Status",  329,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave 2 Cause of Status",                 "Wave2CauseStatus", 330,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave 2 Cause of Capture",                "Wave2CauseCapture",331,4,  21,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave 2 Index",                           "Wave2Index",   332,4,  21,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave 2 Time",                            "Wave2Time",    333,14, 28,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave 3 Status",                          "Wave3Status",  334,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave 3 Cause of Status",                 "Wave3CauseStatus", 335,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave 3 Cause of Capture",                "Wave3CauseCapture",336,4,  21,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave 3 Index",                           "Wave3Index",   337,4,  21,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave 3 Time",                            "Wave3Time",    338,14, 28,     RegCategories.REG_WAVEFORM);
	            // Rows 339 to 355 hold sampling, calibration and scaling entries. The five
	            // calibration rows 343 to 347 follow channel order a, b, c, n, g.
	            InitStaticReg("Wave Freq",                              "WaveFreq",     339,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Samples Per Cycle",                 "WaveSamplesPer",   340,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Samples",                           "WaveSamples",  341,4,  21,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Sample Valid",                      "WaveSampleValid",  342,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Calibration Ia",                    "WaveCalIa",    343,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Calibration Ib",                    "WaveCalIb",    344,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Calibration Ic",                    "WaveCalIc",    345,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Calibration In",                    "WaveCalIn",    346,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Calibration Ig",                    "WaveCalIg",    347,2,  23,     RegCategories.REG_WAVEFORM);
	            // The two scale rows at 348 and 349 and the index at 350 use 4, 21. The neutral
	            // ratio at 351 returns to 2, 23.
	            InitStaticReg("Wave Scale Ph Cur",                      "WaveScalePhCur",   348,4,  21,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Scale Gnd Cur",                     "WaveScaleGndCur",  349,4,  21,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Index 3",                           "WaveIndex3",   350,4,  21,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Neutral Ratio",                     "WaveNeuRatio", 351,2,  23,     RegCategories.REG_WAVEFORM);
	            // Wave Time at 352 is the fifth 14, 28 row, after the four block time rows.
	            InitStaticReg("Wave Time",                              "WaveTime",     352,14, 28,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Cause",                             "WaveCause",    353,4,  21,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Phases",                            "WavePhases",   354,2,  23,     RegCategories.REG_WAVEFORM);
	            // Wave 0 Cause of Status2 at 355 is a separate slot from Wave0CauseStatus at 320.
	            // The two short names differ only by the trailing 2.
	            InitStaticReg("Wave 0 Cause of Status2",                "Wave0CauseStatus2",    355,2,  23,     RegCategories.REG_WAVEFORM);
	            // The five 1-cycle rows at 356 to 360 are the only ones with a fourth argument of
	            // 258, the largest in the table. They share the fifth argument 14 only with the
	            // REG_COMMAND rows. Channel order is A, B, C, N, G.
	            InitStaticReg("Wave Amp A 1-Cycle",                     "WaveAmpA1Cycle",   356,258,    14,     RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave Amp B 1-Cycle",                     "WaveAmpB1Cycle",   357,258,    14,     RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave Amp C 1-Cycle",                     "WaveAmpC1Cycle",   358,258,    14,     RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave Amp N 1-Cycle",                     "WaveAmpN1Cycle",   359,258,    14,     RegCategories.REG_WAVEFORM);
                InitStaticReg("Wave Amp G 1-Cycle",                     "WaveAmpG1Cycle",   360,258,    14,     RegCategories.REG_WAVEFORM);
	            // The harmonic rows come in five blocks of 27, one per channel in the order A, B,
	            // C, N, G, starting at 361. Harmonic h of channel c (A = 0 through G = 4) is at
	            // 361 + 27c + (h − 1). Channel C, harmonic 5 gives 361 + 54 + 4 = 419.
	            InitStaticReg("Wave Amp A Harmonic 1",                  "WaveAmpAHarm1",    361,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 2",                  "WaveAmpAHarm2",    362,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 3",                  "WaveAmpAHarm3",    363,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 4",                  "WaveAmpAHarm4",    364,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 5",                  "WaveAmpAHarm5",    365,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 6",                  "WaveAmpAHarm6",    366,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 7",                  "WaveAmpAHarm7",    367,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 8",                  "WaveAmpAHarm8",    368,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 9",                  "WaveAmpAHarm9",    369,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 10",                 "WaveAmpAHarm10",   370,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 11",                 "WaveAmpAHarm11",   371,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 12",                 "WaveAmpAHarm12",   372,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 13",                 "WaveAmpAHarm13",   373,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 14",                 "WaveAmpAHarm14",   374,2,  23,     RegCategories.REG_WAVEFORM);
	            // Inside a block, harmonics appear in ascending order with no gaps. Harmonic 15 of
	            // channel A is therefore at 361 + 14 = 375.
	            InitStaticReg("Wave Amp A Harmonic 15",                 "WaveAmpAHarm15",   375,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 16",                 "WaveAmpAHarm16",   376,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 17",                 "WaveAmpAHarm17",   377,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 18",                 "WaveAmpAHarm18",   378,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 19",                 "WaveAmpAHarm19",   379,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 20",                 "WaveAmpAHarm20",   380,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 21",                 "WaveAmpAHarm21",   381,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 22",                 "WaveAmpAHarm22",   382,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 23",                 "WaveAmpAHarm23",   383,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 24",                 "WaveAmpAHarm24",   384,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 25",                 "WaveAmpAHarm25",   385,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A Harmonic 26",                 "WaveAmpAHarm26",   386,2,  23,     RegCategories.REG_WAVEFORM);
	            // Harmonic 27 is the last row of each block. For channel A that is 361 + 26 = 387,
	            // so channel B starts at 388.
	            InitStaticReg("Wave Amp A Harmonic 27",                 "WaveAmpAHarm27",   387,2,  23,     RegCategories.REG_WAVEFORM);

                // The channel B block runs from 388 to 414. Like every harmonic row, it uses 2,
                // 23.
                InitStaticReg("Wave Amp B Harmonic 1",                  "WaveAmpBHarm1",    388,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 2",                  "WaveAmpBHarm2",    389,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 3",                  "WaveAmpBHarm3",    390,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 4",                  "WaveAmpBHarm4",    391,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 5",                  "WaveAmpBHarm5",    392,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 6",                  "WaveAmpBHarm6",    393,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 7",                  "WaveAmpBHarm7",    394,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 8",                  "WaveAmpBHarm8",    395,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 9",                  "WaveAmpBHarm9",    396,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 10",                 "WaveAmpBHarm10",   397,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 11",                 "WaveAmpBHarm11",   398,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 12",                 "WaveAmpBHarm12",   399,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 13",                 "WaveAmpBHarm13",   400,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 14",                 "WaveAmpBHarm14",   401,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 15",                 "WaveAmpBHarm15",   402,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 16",                 "WaveAmpBHarm16",   403,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 17",                 "WaveAmpBHarm17",   404,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 18",                 "WaveAmpBHarm18",   405,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 19",                 "WaveAmpBHarm19",   406,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 20",                 "WaveAmpBHarm20",   407,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 21",                 "WaveAmpBHarm21",   408,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 22",                 "WaveAmpBHarm22",   409,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 23",                 "WaveAmpBHarm23",   410,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 24",                 "WaveAmpBHarm24",   411,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 25",                 "WaveAmpBHarm25",   412,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 26",                 "WaveAmpBHarm26",   413,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B Harmonic 27",                 "WaveAmpBHarm27",   414,2,  23,     RegCategories.REG_WAVEFORM);

                // The channel C block runs from 415 to 441, which is 361 + 54 up to 361 + 80.
                InitStaticReg("Wave Amp C Harmonic 1",                  "WaveAmpCHarm1",    415,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 2",                  "WaveAmpCHarm2",    416,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 3",                  "WaveAmpCHarm3",    417,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 4",                  "WaveAmpCHarm4",    418,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 5",                  "WaveAmpCHarm5",    419,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 6",                  "WaveAmpCHarm6",    420,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 7",                  "WaveAmpCHarm7",    421,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 8",                  "WaveAmpCHarm8",    422,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 9",                  "WaveAmpCHarm9",    423,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 10",                 "WaveAmpCHarm10",   424,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 11",                 "WaveAmpCHarm11",   425,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 12",                 "WaveAmpCHarm12",   426,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 13",                 "WaveAmpCHarm13",   427,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 14",                 "WaveAmpCHarm14",   428,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 15",                 "WaveAmpCHarm15",   429,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 16",                 "WaveAmpCHarm16",   430,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 17",                 "WaveAmpCHarm17",   431,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 18",                 "WaveAmpCHarm18",   432,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 19",                 "WaveAmpCHarm19",   433,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 20",                 "WaveAmpCHarm20",   434,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 21",                 "WaveAmpCHarm21",   435,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 22",                 "WaveAmpCHarm22",   436,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 23",                 "WaveAmpCHarm23",   437,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 24",                 "WaveAmpCHarm24",   438,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 25",                 "WaveAmpCHarm25",   439,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 26",                 "WaveAmpCHarm26",   440,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C Harmonic 27",                 "WaveAmpCHarm27",   441,2,  23,     RegCategories.REG_WAVEFORM);

                // The channel N block runs from 442 to 468. N comes before G here, as in the
                // 1-cycle rows.
                InitStaticReg("Wave Amp N Harmonic 1",                  "WaveAmpNHarm1",    442,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 2",                  "WaveAmpNHarm2",    443,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 3",                  "WaveAmpNHarm3",    444,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 4",                  "WaveAmpNHarm4",    445,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 5",                  "WaveAmpNHarm5",    446,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 6",                  "WaveAmpNHarm6",    447,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 7",                  "WaveAmpNHarm7",    448,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 8",                  "WaveAmpNHarm8",    449,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 9",                  "WaveAmpNHarm9",    450,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 10",                 "WaveAmpNHarm10",   451,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 11",                 "WaveAmpNHarm11",   452,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 12",                 "WaveAmpNHarm12",   453,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 13",                 "WaveAmpNHarm13",   454,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 14",                 "WaveAmpNHarm14",   455,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 15",                 "WaveAmpNHarm15",   456,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 16",                 "WaveAmpNHarm16",   457,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 17",                 "WaveAmpNHarm17",   458,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 18",                 "WaveAmpNHarm18",   459,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 19",                 "WaveAmpNHarm19",   460,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 20",                 "WaveAmpNHarm20",   461,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 21",                 "WaveAmpNHarm21",   462,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 22",                 "WaveAmpNHarm22",   463,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 23",                 "WaveAmpNHarm23",   464,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 24",                 "WaveAmpNHarm24",   465,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 25",                 "WaveAmpNHarm25",   466,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 26",                 "WaveAmpNHarm26",   467,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N Harmonic 27",                 "WaveAmpNHarm27",   468,2,  23,     RegCategories.REG_WAVEFORM);

                // The channel G block runs from 469 to 495. Its last slot is 361 + 27 × 5 − 1 =
                // 495, and the per-event rows start at 496.
                InitStaticReg("Wave Amp G Harmonic 1",                  "WaveAmpGHarm1",    469,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 2",                  "WaveAmpGHarm2",    470,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 3",                  "WaveAmpGHarm3",    471,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 4",                  "WaveAmpGHarm4",    472,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 5",                  "WaveAmpGHarm5",    473,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 6",                  "WaveAmpGHarm6",    474,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 7",                  "WaveAmpGHarm7",    475,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 8",                  "WaveAmpGHarm8",    476,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 9",                  "WaveAmpGHarm9",    477,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 10",                 "WaveAmpGHarm10",   478,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 11",                 "WaveAmpGHarm11",   479,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 12",                 "WaveAmpGHarm12",   480,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 13",                 "WaveAmpGHarm13",   481,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 14",                 "WaveAmpGHarm14",   482,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 15",                 "WaveAmpGHarm15",   483,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 16",                 "WaveAmpGHarm16",   484,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 17",                 "WaveAmpGHarm17",   485,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 18",                 "WaveAmpGHarm18",   486,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 19",                 "WaveAmpGHarm19",   487,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 20",                 "WaveAmpGHarm20",   488,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 21",                 "WaveAmpGHarm21",   489,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 22",                 "WaveAmpGHarm22",   490,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 23",                 "WaveAmpGHarm23",   491,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 24",                 "WaveAmpGHarm24",   492,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 25",                 "WaveAmpGHarm25",   493,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 26",                 "WaveAmpGHarm26",   494,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G Harmonic 27",                 "WaveAmpGHarm27",   495,2,  23,     RegCategories.REG_WAVEFORM);

	            // Rows 496 to 527 are per-event waveform values. The time row at 499 uses 14, 28
	            // like the wave block time rows.
	            InitStaticReg("Wave Trip Data Buf",                     "WaveTripDataBuf",  496,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave UnAcked Event",                     "WaveUnAckedEvent", 497,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Event Cnt",                         "WaveEventCnt", 498,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Event Time",                        "WaveEventTime",    499,14, 28,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Event Type",                        "WaveEventType",    500,2,  23,     RegCategories.REG_WAVEFORM);
	            // The two status rows at 501 and 502 use 6, 18, the pair shared with the test
	            // timer and the statistic rows.
	            InitStaticReg("Wave Fast Stat",                         "WaveFastStat", 501,6,  18,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Stat COS",                          "WaveStatCOS",  502,6,  18,     RegCategories.REG_WAVEFORM);
	            // The measured values at 503 to 516 mostly use 6, 15. The two power rows at 510
	            // and 511 use 6, 48, like kW at 6.
	            InitStaticReg("Wave Amp A",                             "WaveAmpA",     503,6,  15,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B",                             "WaveAmpB",     504,6,  15,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C",                             "WaveAmpC",     505,6,  15,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G",                             "WaveAmpG",     506,6,  15,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Volt AB",                           "WaveVoltAB",   507,6,  15,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Volt BC",                           "WaveVoltBC",   508,6,  15,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Volt CA",                           "WaveVoltCA",   509,6,  15,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Power",                             "WavePower",    510,6,  48,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Power Dmd",                         "WavePowerDmd", 511,6,  48,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Energy",                            "WaveEnergy",   512,6,  15,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Freq2",                             "WaveFreq2",    513,6,  15,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Reactive Power",                    "WaveRPower",   514,6,  15,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave PF",                                "WavePF",       515,6,  15,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Energy2",                           "WaveEnergy2",  516,6,  15,     RegCategories.REG_WAVEFORM);
	            // Reason, status and index at 517 to 519 use 4, 21, as do the demand averages at
	            // 524 and 525 and the operation count at 527.
	            InitStaticReg("Wave Event Reason",                      "WaveEventReason",  517,4,  21,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Event Status",                      "WaveEventStatus",  518,4,  21,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Index 4",                           "WaveIndex4",   519,4,  21,     RegCategories.REG_WAVEFORM);
	            // The four THD rows 520 to 523 are the only rows with fifth argument 104. They
	            // cover channels A, B, C and N, with no G.
	            InitStaticReg("Wave THD Amp A",                         "WaveTHDAmpA",  520,2,  104,    RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave THD Amp B",                         "WaveTHDAmpB",  521,2,  104,    RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave THD Amp C",                         "WaveTHDAmpC",  522,2,  104,    RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave THD Amp N",                         "WaveTHDAmpN",  523,2,  104,    RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Avg kVA Dmd",                       "WaveAvgkVADmd",524,4,  21,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Avg kW Dmd",                        "WaveAvgkWDmd", 525,4,  21,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Neutral",                           "WaveNeutral",  526,6,  15,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Operation Count",                   "WaveOpCount",  527,4,  21,     RegCategories.REG_WAVEFORM);
	            // The 6-cycle rows from 528 to 557 step through cycles in the outer order and
	            // channels A, B, C, N, G in the inner order. This gives 528 + 5(cycle − 1) +
	            // channel, so Wave Amp N 6-Cycle 3 is 528 + 10 + 3 = 541. The harmonic blocks use
	            // the opposite nesting.
	            InitStaticReg("Wave Amp A 6-Cycle 1",                   "WaveAmpA6Cycle1",  528,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B 6-Cycle 1",                   "WaveAmpB6Cycle1",  529,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C 6-Cycle 1",                   "WaveAmpC6Cycle1",  530,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N 6-Cycle 1",                   "WaveAmpN6Cycle1",  531,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G 6-Cycle 1",                   "WaveAmpG6Cycle1",  532,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A 6-Cycle 2",                   "WaveAmpA6Cycle2",  533,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B 6-Cycle 2",                   "WaveAmpB6Cycle2",  534,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C 6-Cycle 2",                   "WaveAmpC6Cycle2",  535,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N 6-Cycle 2",                   "WaveAmpN6Cycle2",  536,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G 6-Cycle 2",                   "WaveAmpG6Cycle2",  537,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A 6-Cycle 3",                   "WaveAmpA6Cycle3",  538,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B 6-Cycle 3",                   "WaveAmpB6Cycle3",  539,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C 6-Cycle 3",                   "WaveAmpC6Cycle3",  540,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N 6-Cycle 3",                   "WaveAmpN6Cycle3",  541,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G 6-Cycle 3",                   "WaveAmpG6Cycle3",  542,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A 6-Cycle 4",                   "WaveAmpA6Cycle4",  543,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B 6-Cycle 4",                   "WaveAmpB6Cycle4",  544,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C 6-Cycle 4",                   "WaveAmpC6Cycle4",  545,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N 6-Cycle 4",                   "WaveAmpN6Cycle4",  546,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G 6-Cycle 4",                   "WaveAmpG6Cycle4",  547,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp A 6-Cycle 5",                   "WaveAmpA6Cycle5",  548,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B 6-Cycle 5",                   "WaveAmpB6Cycle5",  549,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C 6-Cycle 5",                   "WaveAmpC6Cycle5",  550,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N 6-Cycle 5",                   "WaveAmpN6Cycle5",  551,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G 6-Cycle 5",                   "WaveAmpG6Cycle5",  552,2,  23,     RegCategories.REG_WAVEFORM);
	            // Cycle 6 begins at 528 + 25 = 553, and its G row at 557 is the last REG_WAVEFORM
	            // slot.
	            InitStaticReg("Wave Amp A 6-Cycle 6",                   "WaveAmpA6Cycle6",  553,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp B 6-Cycle 6",                   "WaveAmpB6Cycle6",  554,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp C 6-Cycle 6",                   "WaveAmpC6Cycle6",  555,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp N 6-Cycle 6",                   "WaveAmpN6Cycle6",  556,2,  23,     RegCategories.REG_WAVEFORM);
	            InitStaticReg("Wave Amp G 6-Cycle 6",                   "WaveAmpG6Cycle6",  557,2,  23,     RegCategories.REG_WAVEFORM);
	            // Indexes 558 to 576 are the REG_COMMAND rows. Each has a fourth argument of 0, a
	            // value no other row uses, and a fifth argument of 14. Inserting a row anywhere
	            // here shifts 577 to 581, including the literal indexes 580 and 581 used by the
	            // label assignments below.
	            InitStaticReg("Reset Alarm",                            "ResetAlarm",   558,0,  14,     RegCategories.REG_COMMAND);
	            InitStaticReg("Reset Trip",                             "ResetTrip",    559,0,  14,     RegCategories.REG_COMMAND);
	            InitStaticReg("Reset Powerup Indication",               "ResetPwrUpInd",560,0,  14,     RegCategories.REG_COMMAND);
	            InitStaticReg("Reset Peak Dmd W",                       "ResetPeakDmdkW",561,0, 14,     RegCategories.REG_COMMAND);
	            InitStaticReg("Reset TS Event",                         "ResetTSEvent", 562,0,  14,     RegCategories.REG_COMMAND);
	            InitStaticReg("Reset Dmd kW Window",                    "ResetDmdkWWind",563,0, 14,     RegCategories.REG_COMMAND);
	            InitStaticReg("Snapshot Cmd",                           "SnapshotCmd",  564,0,  14,     RegCategories.REG_COMMAND);
	            InitStaticReg("Reset Peak Amp",                         "ResetPeakAmp", 565,0,  14,     RegCategories.REG_COMMAND);
	            InitStaticReg("Reset All MinMax",                       "ResetAllMinMax",566,0, 14,     RegCategories.REG_COMMAND);
	            InitStaticReg("Unlock Wave",                            "UnlockWave",   567,0,  14,     RegCategories.REG_COMMAND);
	            InitStaticReg("Reset Min/Max Amp",                      "ResetMinMaxAmp",568,0, 14,     RegCategories.REG_COMMAND);
	            InitStaticReg("Reset Min/Max PF Apparent",              "ResetMinMaxPFApp", 569,0,14,   RegCategories.REG_COMMAND);
	            // Brkr Open and Brkr Close take adjacent slots, 570 and 571, with identical
	            // arguments, so only the index and names separate them.
	            InitStaticReg("Brkr Open",                              "BrkrOpen",     570,0,  14,     RegCategories.REG_COMMAND);
	            InitStaticReg("Brkr Close",                             "BrkrClose",    571,0,  14,     RegCategories.REG_COMMAND);
	            InitStaticReg("Capture Wave",                           "CaptureWave",  572,0,  14,     RegCategories.REG_COMMAND);
	            InitStaticReg("Reset SI Stat",                          "ResetSIStat",  573,0,  14,     RegCategories.REG_COMMAND);
	            InitStaticReg("Reset PS Stat",                          "ResetPSStat",  574,0,  14,     RegCategories.REG_COMMAND);
	            InitStaticReg("Ack Energy",                             "AckEnergy",    575,0,  14,     RegCategories.REG_COMMAND);
	            InitStaticReg("Ack Setpoint Buffer Change",             "AckSPBufCng",  576,0,  14,     RegCategories.REG_COMMAND);
	            // Address, Baud Rate and Time at 577 to 579 return to REG_CONFIG after the command
	            // run. The fifth arguments 102, 103 and 29 each appear on just one row.
	            InitStaticReg("Address",                                "Addr",         577,4,  102,    RegCategories.REG_CONFIG);
	            InitStaticReg("Baud Rate",                              "Baud",         578,2,  103,    RegCategories.REG_CONFIG);
	            InitStaticReg("Time",                                   "Time",         579,16, 29,     RegCategories.REG_CONFIG);
	            // The last two rows are the only REG_BINARY_STAT entries and the only rows with
	            // fifth arguments 8 and 9. The label assignments that follow each run after the
	            // InitStaticReg call for the same index, so the entry they write into is the one
	            // that call just set up.
	            InitStaticReg("Communications Status",                  "Comm",         580,1,  8,      RegCategories.REG_BINARY_STAT);
	            // NumStrings is set to the same length as the three arrays created next. Position
	            // i of Strings, StrValues and BitMasks together describes one label, so changing
	            // the label count means resizing all three arrays and this field together.
	            RegInfos[580].NumStrings = 2;
	            RegInfos[580].Strings = new String[2];
	            RegInfos[580].StrValues = new int[2];
	            RegInfos[580].BitMasks = new ushort[2];
	            // Label 0 is "Ok" with value 1 under a 0xff mask.
	            RegInfos[580].Strings[0] = "Ok";
	            RegInfos[580].StrValues[0] = 1 ;
	            RegInfos[580].BitMasks[0] = 0xff;
	            // Label 1 is "FAIL" with value 0. Its mask is the same 0xff as label 0's, so the
	            // two labels differ only in StrValues.
	            RegInfos[580].Strings[1] = "FAIL";
	            RegInfos[580].StrValues[1] = 0 ;
	            RegInfos[580].BitMasks[1] = 0xff;
	            // The filtered status row at 581 gets a label table with the same contents as slot
	            // 580, but built from new arrays. Editing one slot's labels therefore leaves the
	            // other's unchanged.
	            InitStaticReg("Communications Status Filtered",     "CommF",    581,1,  9,      RegCategories.REG_BINARY_STAT);
	            RegInfos[581].NumStrings = 2;
	            RegInfos[581].Strings = new String[2];
	            RegInfos[581].StrValues = new int[2];
	            RegInfos[581].BitMasks = new ushort[2];
	            // The strings, values and masks here match slot 580 position by position: "Ok" is
	            // 1 and "FAIL" is 0, both under 0xff.
	            RegInfos[581].Strings[0] = "Ok";
	            RegInfos[581].StrValues[0] = 1 ;
	            RegInfos[581].BitMasks[0] = 0xff;
	            RegInfos[581].Strings[1] = "FAIL";
	            RegInfos[581].StrValues[1] = 0 ;
	            RegInfos[581].BitMasks[1] = 0xff;
            }
            catch (Exception ex)
            {
                // A failure anywhere in the registration sequence becomes an Error entry in the
                // Windows Application log. Control then falls through to the slot scan below
                // instead of rethrowing, so the caller sees no exception from this path.
                EventLog myEventLog = new EventLog("Application");
                // WriteEntry attributes the entry to the Source set here. The scan's error path
                // below uses the same source string and log name.
                myEventLog.Source = "Access Energy Manager DDI";
                myEventLog.WriteEntry("Error in InitStaticRegInfo. " + ex.Message, EventLogEntryType.Error);
                // Each report creates its own EventLog and disposes it right after the single
                // write, rather than keeping one open across calls.
                myEventLog.Dispose();
            }
            // This scan runs whether or not the try block finished. It checks every slot from 0 to
            // NumRegIds − 1 in order.
            for (int i = 0; i < NumRegIds; i++)
            {
                // A null here means no registration line for that index has stored an entry,
                // either because no line uses the index or because the try block stopped before
                // reaching it. If slots 300 and 450 were both empty, only 300 would be reported.
                if (RegInfos[i] == null)
                {
                    EventLog myEventLog = new EventLog("Application");
                    myEventLog.Source = "Access Energy Manager DDI";
                    // The index is appended directly to the message, giving for example
                    // "InitStaticRegInfo: Not all RegInfo classes initialized: 300".
                    myEventLog.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " + i, EventLogEntryType.Error);
                    myEventLog.Dispose();
                    // The method ends after the first report, so later missing slots are not
                    // logged. When every slot is filled, the loop completes and the method returns
                    // without logging anything.
                    return;
                }
            }
		}
	}
}
