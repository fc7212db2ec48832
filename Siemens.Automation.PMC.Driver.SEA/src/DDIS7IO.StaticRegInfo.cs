/*
 * Fills the shared, static register table of the DDIS7IO driver with 666 fixed entries, one for
 * each index from 0 through 665. Each entry gets a display name, a short name, two small integers
 * and a category. InitStaticRegInfo creates the table only when none exists yet. It then calls
 * InitStaticReg once per index in ascending order, and right after each binary-status registration
 * it attaches a label table of states. Any exception stops the remaining registrations and is
 * written to the Windows Application event log, after which a final pass logs the first index
 * still left empty.
 */
using System;

namespace Siemens.Automation.PMC.Driver.SEA 
{
  public partial class DDIS7IO : DDI
  {
    /// <summary>
    /// Static, so it works on the class-wide RegInfos table rather than on one driver instance, and
    /// every DDIS7IO object sees the same entries. The method returns nothing and reports problems
    /// only through the event log, so a caller cannot tell from the call itself whether the table
    /// is complete.
    /// </summary>
    public static void InitStaticRegInfo()
    {
    // Sets both the capacity passed to the list and the bound of the completeness check below. The
    // highest index registered is 665, so 666 entries cover indices 0 through 665 with no gap. A
    // register added past 665 needs this number raised, because the check loop only inspects
    // indices below it.
    int iMaxReg = 666;

    // All the registrations and label assignments run inside one try block. A failure at any index
    // therefore abandons every later index, not just the faulty one. The catch only logs, and
    // control then falls through to the completeness check.
    try{
    // The list is allocated only on the first call. A later call reuses the existing list and
    // registers into it again rather than starting from a fresh one. The capacity argument is the
    // same 666 that bounds the check loop.
    if (RegInfos == null) {RegInfos = new RegInfoList(iMaxReg);}

// Status group at indices 0 to 21, all REG_STATUS. Each call passes the display name, the short
// name, the table index, then two integers and the category. In this table, entries of the same
// kind repeat the same pair of integers. Here counters and scan times use 2 and 3, while flags,
// identifiers and errors use 1 and 1.
InitStaticReg("Event Counter","EventCtr",   0,  2,  3,  RegCategories.REG_STATUS);
InitStaticReg("Power Up","PowerUp",   1,  1,  1,  RegCategories.REG_STATUS);
InitStaticReg("Data Lost","DataLost",   2,  1,  1,  RegCategories.REG_STATUS);
// Scan time and its minimum and maximum sit at 3 to 5 and share the event counter's pair, 2 and 3.
// The power-up and data-lost flags at 1 and 2 use 1 and 1.
InitStaticReg("Scan Time","ScanTime",   3,  2,  3,  RegCategories.REG_STATUS);
InitStaticReg("Min Scan","MinScan",   4,  2,  3,  RegCategories.REG_STATUS);
InitStaticReg("Max Scan","MaxScan",   5,  2,  3,  RegCategories.REG_STATUS);
// The CPU identifier and error come first, followed by identifier and error pairs for each module.
// Module n sits at 8 + 2n and its error at 9 + 2n, so module 6 uses 20 and 21 and closes the
// status group.
InitStaticReg("CPU ID","CPUID",   6,  1,  1,  RegCategories.REG_STATUS);
InitStaticReg("CPU Error","CPUError",   7,  1,  1,  RegCategories.REG_STATUS);
InitStaticReg("Module 0 ID","Mod0ID",   8,  1,  1,  RegCategories.REG_STATUS);
InitStaticReg("Module 0 Error","Mod0Error",   9,  1,  1,  RegCategories.REG_STATUS);
InitStaticReg("Module 1 ID","Mod1ID",   10,  1,  1,  RegCategories.REG_STATUS);
InitStaticReg("Module 1 Error","Mod1Error",   11,  1,  1,  RegCategories.REG_STATUS);
InitStaticReg("Module 2 ID","Mod2ID",   12,  1,  1,  RegCategories.REG_STATUS);
InitStaticReg("Module 2 Error","Mod2Error",   13,  1,  1,  RegCategories.REG_STATUS);
InitStaticReg("Module 3 ID","Mod3ID",   14,  1,  1,  RegCategories.REG_STATUS);
InitStaticReg("Module 3 Error","Mod3Error",   15,  1,  1,  RegCategories.REG_STATUS);
InitStaticReg("Module 4 ID","Mod4ID",   16,  1,  1,  RegCategories.REG_STATUS);
InitStaticReg("Module 4 Error","Mod4Error",   17,  1,  1,  RegCategories.REG_STATUS);
InitStaticReg("Module 5 ID","Mod5ID",   18,  1,  1,  RegCategories.REG_STATUS);
InitStaticReg("Module 5 Error","Mod5Error",   19,  1,  1,  RegCategories.REG_STATUS);
InitStaticReg("Module 6 ID","Mod6ID",   20,  1,  1,  RegCategories.REG_STATUS);
InitStaticReg("Module 6 Error","Mod6Error",   21,  1,  1,  RegCategories.REG_STATUS);
// Eight per-input counters at 22 to 29, REG_REALTIME, using the same 2 and 3 pair as the event
// counter. Input k sits at 21 + k, so Input 8 lands on 29, the slot just before the first loop
// starts at 30.
InitStaticReg("Input 1 (I0.0) Counter","Input1Ctr",   22,  2,  3,  RegCategories.REG_REALTIME);
InitStaticReg("Input 2 (I0.1) Counter","Input2Ctr",   23,  2,  3,  RegCategories.REG_REALTIME);
InitStaticReg("Input 3 (I0.2) Counter","Input3Ctr",   24,  2,  3,  RegCategories.REG_REALTIME);
InitStaticReg("Input 4 (I0.3) Counter","Input4Ctr",   25,  2,  3,  RegCategories.REG_REALTIME);
InitStaticReg("Input 5 (I0.4) Counter","Input5Ctr",   26,  2,  3,  RegCategories.REG_REALTIME);
InitStaticReg("Input 6 (I0.5) Counter","Input6Ctr",   27,  2,  3,  RegCategories.REG_REALTIME);
InitStaticReg("Input 7 (I0.6) Counter","Input7Ctr",   28,  2,  3,  RegCategories.REG_REALTIME);
InitStaticReg("Input 8 (I0.7) Counter","Input8Ctr",   29,  2,  3,  RegCategories.REG_REALTIME);
// Registers 64 binary-status entries at indices 30 to 93 (30 + 63 = 93). The loop must run exactly
// 64 times because the analog group below is hard-coded to start at 94. Fewer passes would leave a
// gap that the final check reports.
for (int j=0; j < 64; ++j)
{
// Both names are built by appending the loop counter to fixed text, so all 64 entries share one
// prefix and differ only by their numeric suffix. The pair 1 and 8 is used for every
// REG_BINARY_STAT entry in this table except the filtered communications entry at 665.
InitStaticReg("Output 1 (Q0.0)"+j,"Output1"+j,   30+j,  1,  8,  RegCategories.REG_BINARY_STAT);
// These assignments index RegInfos at 30 + j directly, so they depend on InitStaticReg having
// placed an entry at exactly that index. If the slot were empty, the member access would throw,
// the catch would log it, and all later registrations would be skipped.
RegInfos[30+j].NumStrings=2;
RegInfos[30+j].Strings=new string[2];
// StrValues is created with the same length as Strings because the two arrays are read as parallel
// columns. When adding a state, NumStrings and both array lengths must be raised together.
RegInfos[30+j].StrValues=new int[2];
// Label and value are paired by array position: Strings[0] "On" goes with StrValues[0] = 1, and
// Strings[1] "Off" with StrValues[1] = 0. Reordering one array without the other would swap the
// meaning of the two states.
RegInfos[30+j].Strings[0]="On";
RegInfos[30+j].StrValues[0]=1;
RegInfos[30+j].Strings[1]="Off";
RegInfos[30+j].StrValues[1]=0;
}
// Sixteen analog slots at 94 to 109, REG_REALTIME, with the pair 2 and 2. The labels in
// parentheses step by two (AI00, AI02, AI04), and every fourth slot (97, 101, 105 and 109) is
// labelled "(n/a)". As a result the display numbering runs 1 to 12 over 16 indices, while the
// short names keep counting 1 to 16.
InitStaticReg("Analog Input 1 (AI00)","AInput1",   94,  2,  2,  RegCategories.REG_REALTIME);
InitStaticReg("Analog Input 2 (AI02)","AInput2",   95,  2,  2,  RegCategories.REG_REALTIME);
InitStaticReg("Analog Input 3 (AI04)","AInput3",   96,  2,  2,  RegCategories.REG_REALTIME);
// This placeholder keeps index 97 occupied, so the completeness check passes. Every index here is
// a literal, so removing the entry would not shift later entries down; it would just leave 97
// empty and logged as a gap.
InitStaticReg("(n/a)","AInput4",   97,  2,  2,  RegCategories.REG_REALTIME);
// Display numbering resumes at 4 while the short name is AInput5. The short name tracks the slot
// position (98 - 93 = 5), whereas the display name counts only labelled slots.
InitStaticReg("Analog Input 4 (AI08)","AInput5",   98,  2,  2,  RegCategories.REG_REALTIME);
InitStaticReg("Analog Input 5 (AI10)","AInput6",   99,  2,  2,  RegCategories.REG_REALTIME);
InitStaticReg("Analog Input 6 (AI12)","AInput7",   100,  2,  2,  RegCategories.REG_REALTIME);
InitStaticReg("(n/a)","AInput8",   101,  2,  2,  RegCategories.REG_REALTIME);
InitStaticReg("Analog Input 7 (AI16)","AInput9",   102,  2,  2,  RegCategories.REG_REALTIME);
InitStaticReg("Analog Input 8 (AI18)","AInput10",   103,  2,  2,  RegCategories.REG_REALTIME);
InitStaticReg("Analog Input 9 (AI20)","AInput11",   104,  2,  2,  RegCategories.REG_REALTIME);
InitStaticReg("(n/a)","AInput12",   105,  2,  2,  RegCategories.REG_REALTIME);
InitStaticReg("Analog Input 10 (AI24)","AInput13",   106,  2,  2,  RegCategories.REG_REALTIME);
InitStaticReg("Analog Input 11 (AI26)","AInput14",   107,  2,  2,  RegCategories.REG_REALTIME);
InitStaticReg("Analog Input 12 (AI28)","AInput15",   108,  2,  2,  RegCategories.REG_REALTIME);
InitStaticReg("(n/a)","AInput16",   109,  2,  2,  RegCategories.REG_REALTIME);
// A single timestamp entry at 110 with the pair 6 and 15, the pair used by every time value in
// this table. It is REG_REALTIME, unlike Change2 to Change5, which are REG_EVENT_LOG, even though
// each of them is also followed by a block of 64 entries.
InitStaticReg("Time of Last Change","Change1",   110,  6,  15,  RegCategories.REG_REALTIME);
// Second loop of 64 binary-status entries at indices 111 to 174 (111 + 63), with the same On/Off
// label table as the output loop. It ends one index before the hard-coded 175 of the next block.
for (int j=0; j < 64; ++j)
{
// As in the output loop, the names are fixed text plus the loop counter. The index expression 111
// + j here must match the one used in the label assignments that follow, or the labels would land
// on a different entry.
InitStaticReg("Input 1 (I0.0)"+j,"Input1"+j,   111+j,  1,  8,  RegCategories.REG_BINARY_STAT);
RegInfos[111+j].NumStrings=2;
RegInfos[111+j].Strings=new string[2];
RegInfos[111+j].StrValues=new int[2];
RegInfos[111+j].Strings[0]="On";
RegInfos[111+j].StrValues[0]=1;
RegInfos[111+j].Strings[1]="Off";
RegInfos[111+j].StrValues[1]=0;
}
// Four event-log blocks follow, each 65 indices long: one timestamp entry with 6 and 15, then 64
// entries with 1 and 1. They start at 175, 240, 305 and 370, each 65 above the previous (175 + 65
// = 240). The last block ends at 434.
InitStaticReg("Time of Change 2","Change2",   175,  6,  15,  RegCategories.REG_EVENT_LOG);
// Within a block, slot k lies at start + k, so E2Input1 is 176 and E2Input64 is 239. The short
// names keep the slot number even where the display text differs from it.
InitStaticReg("E2Input 1","E2Input1",   176,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 2","E2Input2",   177,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 3","E2Input3",   178,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 4","E2Input4",   179,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 5","E2Input5",   180,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 6","E2Input6",   181,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 7","E2Input7",   182,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 8","E2Input8",   183,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 9","E2Input9",   184,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 10","E2Input10",   185,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 11","E2Input11",   186,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 12","E2Input12",   187,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 13","E2Input13",   188,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 14","E2Input14",   189,  1,  1,  RegCategories.REG_EVENT_LOG);
// Slots 15 and 16 of each event block are labelled "(n/a)", here and in the three later blocks
// alike. They keep those indices occupied for the completeness check while the display numbering
// pauses.
InitStaticReg("(n/a)","E2Input15",   190,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("(n/a)","E2Input16",   191,  1,  1,  RegCategories.REG_EVENT_LOG);
// From here on, the display number is the slot number minus 2. Short name E2Input17 shows as
// "E2Input 15", and slot 64 shows as "E2Input 62", so each block has 62 labelled entries.
InitStaticReg("E2Input 15","E2Input17",   192,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 16","E2Input18",   193,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 17","E2Input19",   194,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 18","E2Input20",   195,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 19","E2Input21",   196,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 20","E2Input22",   197,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 21","E2Input23",   198,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 22","E2Input24",   199,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 23","E2Input25",   200,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 24","E2Input26",   201,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 25","E2Input27",   202,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 26","E2Input28",   203,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 27","E2Input29",   204,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 28","E2Input30",   205,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 29","E2Input31",   206,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 30","E2Input32",   207,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 31","E2Input33",   208,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 32","E2Input34",   209,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 33","E2Input35",   210,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 34","E2Input36",   211,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 35","E2Input37",   212,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 36","E2Input38",   213,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 37","E2Input39",   214,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 38","E2Input40",   215,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 39","E2Input41",   216,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 40","E2Input42",   217,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 41","E2Input43",   218,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 42","E2Input44",   219,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 43","E2Input45",   220,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 44","E2Input46",   221,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 45","E2Input47",   222,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 46","E2Input48",   223,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 47","E2Input49",   224,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 48","E2Input50",   225,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 49","E2Input51",   226,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 50","E2Input52",   227,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 51","E2Input53",   228,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 52","E2Input54",   229,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 53","E2Input55",   230,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 54","E2Input56",   231,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 55","E2Input57",   232,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 56","E2Input58",   233,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 57","E2Input59",   234,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 58","E2Input60",   235,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 59","E2Input61",   236,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 60","E2Input62",   237,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E2Input 61","E2Input63",   238,  1,  1,  RegCategories.REG_EVENT_LOG);
// Last entry of block 2, at 239. The next block's timestamp must sit at 240 for the 65-index
// stride to hold.
InitStaticReg("E2Input 62","E2Input64",   239,  1,  1,  RegCategories.REG_EVENT_LOG);
// Block 3 begins at 240 and repeats block 2's layout exactly, including the placeholders at slots
// 15 and 16 (indices 255 and 256).
InitStaticReg("Time of Change 3","Change3",   240,  6,  15,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 1","E3Input1",   241,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 2","E3Input2",   242,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 3","E3Input3",   243,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 4","E3Input4",   244,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 5","E3Input5",   245,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 6","E3Input6",   246,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 7","E3Input7",   247,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 8","E3Input8",   248,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 9","E3Input9",   249,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 10","E3Input10",   250,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 11","E3Input11",   251,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 12","E3Input12",   252,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 13","E3Input13",   253,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 14","E3Input14",   254,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("(n/a)","E3Input15",   255,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("(n/a)","E3Input16",   256,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 15","E3Input17",   257,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 16","E3Input18",   258,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 17","E3Input19",   259,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 18","E3Input20",   260,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 19","E3Input21",   261,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 20","E3Input22",   262,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 21","E3Input23",   263,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 22","E3Input24",   264,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 23","E3Input25",   265,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 24","E3Input26",   266,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 25","E3Input27",   267,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 26","E3Input28",   268,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 27","E3Input29",   269,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 28","E3Input30",   270,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 29","E3Input31",   271,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 30","E3Input32",   272,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 31","E3Input33",   273,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 32","E3Input34",   274,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 33","E3Input35",   275,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 34","E3Input36",   276,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 35","E3Input37",   277,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 36","E3Input38",   278,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 37","E3Input39",   279,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 38","E3Input40",   280,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 39","E3Input41",   281,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 40","E3Input42",   282,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 41","E3Input43",   283,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 42","E3Input44",   284,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 43","E3Input45",   285,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 44","E3Input46",   286,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 45","E3Input47",   287,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 46","E3Input48",   288,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 47","E3Input49",   289,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 48","E3Input50",   290,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 49","E3Input51",   291,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 50","E3Input52",   292,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 51","E3Input53",   293,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 52","E3Input54",   294,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 53","E3Input55",   295,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 54","E3Input56",   296,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 55","E3Input57",   297,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 56","E3Input58",   298,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 57","E3Input59",   299,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 58","E3Input60",   300,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 59","E3Input61",   301,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 60","E3Input62",   302,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 61","E3Input63",   303,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E3Input 62","E3Input64",   304,  1,  1,  RegCategories.REG_EVENT_LOG);
// Block 4 begins at 305, with placeholders at 320 and 321 and its last slot at 369.
InitStaticReg("Time of Change 4","Change4",   305,  6,  15,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 1","E4Input1",   306,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 2","E4Input2",   307,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 3","E4Input3",   308,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 4","E4Input4",   309,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 5","E4Input5",   310,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 6","E4Input6",   311,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 7","E4Input7",   312,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 8","E4Input8",   313,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 9","E4Input9",   314,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 10","E4Input10",   315,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 11","E4Input11",   316,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 12","E4Input12",   317,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 13","E4Input13",   318,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 14","E4Input14",   319,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("(n/a)","E4Input15",   320,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("(n/a)","E4Input16",   321,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 15","E4Input17",   322,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 16","E4Input18",   323,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 17","E4Input19",   324,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 18","E4Input20",   325,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 19","E4Input21",   326,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 20","E4Input22",   327,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 21","E4Input23",   328,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 22","E4Input24",   329,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 23","E4Input25",   330,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 24","E4Input26",   331,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 25","E4Input27",   332,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 26","E4Input28",   333,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 27","E4Input29",   334,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 28","E4Input30",   335,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 29","E4Input31",   336,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 30","E4Input32",   337,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 31","E4Input33",   338,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 32","E4Input34",   339,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 33","E4Input35",   340,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 34","E4Input36",   341,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 35","E4Input37",   342,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 36","E4Input38",   343,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 37","E4Input39",   344,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 38","E4Input40",   345,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 39","E4Input41",   346,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 40","E4Input42",   347,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 41","E4Input43",   348,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 42","E4Input44",   349,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 43","E4Input45",   350,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 44","E4Input46",   351,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 45","E4Input47",   352,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 46","E4Input48",   353,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 47","E4Input49",   354,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 48","E4Input50",   355,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 49","E4Input51",   356,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 50","E4Input52",   357,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 51","E4Input53",   358,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 52","E4Input54",   359,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 53","E4Input55",   360,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 54","E4Input56",   361,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 55","E4Input57",   362,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 56","E4Input58",   363,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 57","E4Input59",   364,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 58","E4Input60",   365,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 59","E4Input61",   366,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 60","E4Input62",   367,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 61","E4Input63",   368,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E4Input 62","E4Input64",   369,  1,  1,  RegCategories.REG_EVENT_LOG);
// Block 5 begins at 370, with placeholders at 385 and 386. Its slot 64, at 434, is the last
// REG_EVENT_LOG entry in the table.
InitStaticReg("Time of Change 5","Change5",   370,  6,  15,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 1","E5Input1",   371,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 2","E5Input2",   372,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 3","E5Input3",   373,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 4","E5Input4",   374,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 5","E5Input5",   375,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 6","E5Input6",   376,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 7","E5Input7",   377,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 8","E5Input8",   378,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 9","E5Input9",   379,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 10","E5Input10",   380,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 11","E5Input11",   381,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 12","E5Input12",   382,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 13","E5Input13",   383,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 14","E5Input14",   384,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("(n/a)","E5Input15",   385,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("(n/a)","E5Input16",   386,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 15","E5Input17",   387,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 16","E5Input18",   388,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 17","E5Input19",   389,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 18","E5Input20",   390,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 19","E5Input21",   391,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 20","E5Input22",   392,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 21","E5Input23",   393,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 22","E5Input24",   394,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 23","E5Input25",   395,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 24","E5Input26",   396,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 25","E5Input27",   397,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 26","E5Input28",   398,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 27","E5Input29",   399,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 28","E5Input30",   400,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 29","E5Input31",   401,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 30","E5Input32",   402,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 31","E5Input33",   403,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 32","E5Input34",   404,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 33","E5Input35",   405,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 34","E5Input36",   406,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 35","E5Input37",   407,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 36","E5Input38",   408,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 37","E5Input39",   409,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 38","E5Input40",   410,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 39","E5Input41",   411,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 40","E5Input42",   412,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 41","E5Input43",   413,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 42","E5Input44",   414,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 43","E5Input45",   415,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 44","E5Input46",   416,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 45","E5Input47",   417,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 46","E5Input48",   418,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 47","E5Input49",   419,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 48","E5Input50",   420,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 49","E5Input51",   421,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 50","E5Input52",   422,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 51","E5Input53",   423,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 52","E5Input54",   424,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 53","E5Input55",   425,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 54","E5Input56",   426,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 55","E5Input57",   427,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 56","E5Input58",   428,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 57","E5Input59",   429,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 58","E5Input60",   430,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 59","E5Input61",   431,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 60","E5Input62",   432,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 61","E5Input63",   433,  1,  1,  RegCategories.REG_EVENT_LOG);
InitStaticReg("E5Input 62","E5Input64",   434,  1,  1,  RegCategories.REG_EVENT_LOG);
// Pulse group, REG_REALTIME: one Pulse Width value with the pair 2 and 3 at 435, then 64 entries
// with 1 and 1 at 436 to 499.
InitStaticReg("Pulse Width","PulseWidth",   435,  2,  3,  RegCategories.REG_REALTIME);
// Pulse n sits at 435 + n. Its label names output byte (n - 1) / 8 and bit (n - 1) % 8, using
// integer division. For Pulse 10, (10 - 1) / 8 = 1 and (10 - 1) % 8 = 1, giving Q1.1 at index 445.
InitStaticReg("Pulse 1 (Q0.0)","Pulse1",   436,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 2 (Q0.1)","Pulse2",   437,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 3 (Q0.2)","Pulse3",   438,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 4 (Q0.3)","Pulse4",   439,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 5 (Q0.4)","Pulse5",   440,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 6 (Q0.5)","Pulse6",   441,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 7 (Q0.6)","Pulse7",   442,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 8 (Q0.7)","Pulse8",   443,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 9 (Q1.0)","Pulse9",   444,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 10 (Q1.1)","Pulse10",   445,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 11 (Q1.2)","Pulse11",   446,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 12 (Q1.3)","Pulse12",   447,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 13 (Q1.4)","Pulse13",   448,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 14 (Q1.5)","Pulse14",   449,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 15 (Q1.6)","Pulse15",   450,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 16 (Q1.7)","Pulse16",   451,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 17 (Q2.0)","Pulse17",   452,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 18 (Q2.1)","Pulse18",   453,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 19 (Q2.2)","Pulse19",   454,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 20 (Q2.3)","Pulse20",   455,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 21 (Q2.4)","Pulse21",   456,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 22 (Q2.5)","Pulse22",   457,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 23 (Q2.6)","Pulse23",   458,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 24 (Q2.7)","Pulse24",   459,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 25 (Q3.0)","Pulse25",   460,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 26 (Q3.1)","Pulse26",   461,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 27 (Q3.2)","Pulse27",   462,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 28 (Q3.3)","Pulse28",   463,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 29 (Q3.4)","Pulse29",   464,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 30 (Q3.5)","Pulse30",   465,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 31 (Q3.6)","Pulse31",   466,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 32 (Q3.7)","Pulse32",   467,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 33 (Q4.0)","Pulse33",   468,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 34 (Q4.1)","Pulse34",   469,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 35 (Q4.2)","Pulse35",   470,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 36 (Q4.3)","Pulse36",   471,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 37 (Q4.4)","Pulse37",   472,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 38 (Q4.5)","Pulse38",   473,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 39 (Q4.6)","Pulse39",   474,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 40 (Q4.7)","Pulse40",   475,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 41 (Q5.0)","Pulse41",   476,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 42 (Q5.1)","Pulse42",   477,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 43 (Q5.2)","Pulse43",   478,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 44 (Q5.3)","Pulse44",   479,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 45 (Q5.4)","Pulse45",   480,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 46 (Q5.5)","Pulse46",   481,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 47 (Q5.6)","Pulse47",   482,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 48 (Q5.7)","Pulse48",   483,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 49 (Q6.0)","Pulse49",   484,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 50 (Q6.1)","Pulse50",   485,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 51 (Q6.2)","Pulse51",   486,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 52 (Q6.3)","Pulse52",   487,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 53 (Q6.4)","Pulse53",   488,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 54 (Q6.5)","Pulse54",   489,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 55 (Q6.6)","Pulse55",   490,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 56 (Q6.7)","Pulse56",   491,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 57 (Q7.0)","Pulse57",   492,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 58 (Q7.1)","Pulse58",   493,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 59 (Q7.2)","Pulse59",   494,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 60 (Q7.3)","Pulse60",   495,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 61 (Q7.4)","Pulse61",   496,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 62 (Q7.5)","Pulse62",   497,  1,  1,  RegCategories.REG_REALTIME);
InitStaticReg("Pulse 63 (Q7.6)","Pulse63",   498,  1,  1,  RegCategories.REG_REALTIME);
// Pulse 64 at 499 (435 + 64) ends the group, and 500 is where the command group is fixed to start.
InitStaticReg("Pulse 64 (Q7.7)","Pulse64",   499,  1,  1,  RegCategories.REG_REALTIME);
// Command group, REG_COMMAND, at indices 500 to 652. Every clear, set and reset command uses the
// pair 0 and 14, which no non-command entry uses. Index 500 covers all counters at once, and 501
// to 508 clear one input counter each, at 500 + k.
InitStaticReg("Clear All Counters","CmdClrCtrs",   500,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Clear Input 1 Counter","CmdClrCtr1",   501,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Clear Input 2 Counter","CmdClrCtr2",   502,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Clear Input 3 Counter","CmdClrCtr3",   503,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Clear Input 4 Counter","CmdClrCtr4",   504,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Clear Input 5 Counter","CmdClrCtr5",   505,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Clear Input 6 Counter","CmdClrCtr6",   506,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Clear Input 7 Counter","CmdClrCtr7",   507,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Clear Input 8 Counter","CmdClrCtr8",   508,  0,  14,  RegCategories.REG_COMMAND);
// Set commands for outputs 1 to 64 sit at 508 + n, so output 64 lands on 572 (508 + 64).
InitStaticReg("Set Output 1","CmdSet1",   509,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 2","CmdSet2",   510,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 3","CmdSet3",   511,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 4","CmdSet4",   512,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 5","CmdSet5",   513,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 6","CmdSet6",   514,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 7","CmdSet7",   515,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 8","CmdSet8",   516,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 9","CmdSet9",   517,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 10","CmdSet10",   518,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 11","CmdSet11",   519,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 12","CmdSet12",   520,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 13","CmdSet13",   521,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 14","CmdSet14",   522,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 15","CmdSet15",   523,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 16","CmdSet16",   524,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 17","CmdSet17",   525,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 18","CmdSet18",   526,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 19","CmdSet19",   527,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 20","CmdSet20",   528,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 21","CmdSet21",   529,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 22","CmdSet22",   530,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 23","CmdSet23",   531,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 24","CmdSet24",   532,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 25","CmdSet25",   533,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 26","CmdSet26",   534,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 27","CmdSet27",   535,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 28","CmdSet28",   536,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 29","CmdSet29",   537,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 30","CmdSet30",   538,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 31","CmdSet31",   539,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 32","CmdSet32",   540,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 33","CmdSet33",   541,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 34","CmdSet34",   542,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 35","CmdSet35",   543,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 36","CmdSet36",   544,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 37","CmdSet37",   545,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 38","CmdSet38",   546,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 39","CmdSet39",   547,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 40","CmdSet40",   548,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 41","CmdSet41",   549,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 42","CmdSet42",   550,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 43","CmdSet43",   551,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 44","CmdSet44",   552,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 45","CmdSet45",   553,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 46","CmdSet46",   554,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 47","CmdSet47",   555,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 48","CmdSet48",   556,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 49","CmdSet49",   557,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 50","CmdSet50",   558,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 51","CmdSet51",   559,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 52","CmdSet52",   560,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 53","CmdSet53",   561,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 54","CmdSet54",   562,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 55","CmdSet55",   563,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 56","CmdSet56",   564,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 57","CmdSet57",   565,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 58","CmdSet58",   566,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 59","CmdSet59",   567,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 60","CmdSet60",   568,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 61","CmdSet61",   569,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 62","CmdSet62",   570,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 63","CmdSet63",   571,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Set Output 64","CmdSet64",   572,  0,  14,  RegCategories.REG_COMMAND);
// Reset commands for outputs 1 to 64 sit at 572 + n, running from 573 to 636. Set and reset for
// the same output are therefore 64 indices apart, for example 509 and 573 for output 1.
InitStaticReg("Reset Output 1","CmdReset1",   573,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 2","CmdReset2",   574,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 3","CmdReset3",   575,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 4","CmdReset4",   576,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 5","CmdReset5",   577,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 6","CmdReset6",   578,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 7","CmdReset7",   579,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 8","CmdReset8",   580,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 9","CmdReset9",   581,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 10","CmdReset10",   582,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 11","CmdReset11",   583,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 12","CmdReset12",   584,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 13","CmdReset13",   585,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 14","CmdReset14",   586,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 15","CmdReset15",   587,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 16","CmdReset16",   588,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 17","CmdReset17",   589,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 18","CmdReset18",   590,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 19","CmdReset19",   591,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 20","CmdReset20",   592,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 21","CmdReset21",   593,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 22","CmdReset22",   594,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 23","CmdReset23",   595,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 24","CmdReset24",   596,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 25","CmdReset25",   597,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 26","CmdReset26",   598,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 27","CmdReset27",   599,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 28","CmdReset28",   600,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 29","CmdReset29",   601,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 30","CmdReset30",   602,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 31","CmdReset31",   603,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 32","CmdReset32",   604,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 33","CmdReset33",   605,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 34","CmdReset34",   606,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 35","CmdReset35",   607,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 36","CmdReset36",   608,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 37","CmdReset37",   609,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 38","CmdReset38",   610,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 39","CmdReset39",   611,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 40","CmdReset40",   612,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 41","CmdReset41",   613,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 42","CmdReset42",   614,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 43","CmdReset43",   615,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 44","CmdReset44",   616,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 45","CmdReset45",   617,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 46","CmdReset46",   618,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 47","CmdReset47",   619,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 48","CmdReset48",   620,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 49","CmdReset49",   621,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 50","CmdReset50",   622,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 51","CmdReset51",   623,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 52","CmdReset52",   624,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 53","CmdReset53",   625,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 54","CmdReset54",   626,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 55","CmdReset55",   627,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 56","CmdReset56",   628,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 57","CmdReset57",   629,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 58","CmdReset58",   630,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 59","CmdReset59",   631,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 60","CmdReset60",   632,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 61","CmdReset61",   633,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 62","CmdReset62",   634,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 63","CmdReset63",   635,  0,  14,  RegCategories.REG_COMMAND);
InitStaticReg("Reset Output 64","CmdReset64",   636,  0,  14,  RegCategories.REG_COMMAND);
// Sixteen analog output commands sit at 636 + n, indices 637 to 652. They use the pair 2 and 2,
// the same as the analog inputs, rather than the 0 and 14 of the switching commands.
InitStaticReg("Analog Output 1","CmdAnalog1",   637,  2,  2,  RegCategories.REG_COMMAND);
InitStaticReg("Analog Output 2","CmdAnalog2",   638,  2,  2,  RegCategories.REG_COMMAND);
InitStaticReg("Analog Output 3","CmdAnalog3",   639,  2,  2,  RegCategories.REG_COMMAND);
InitStaticReg("Analog Output 4","CmdAnalog4",   640,  2,  2,  RegCategories.REG_COMMAND);
InitStaticReg("Analog Output 5","CmdAnalog5",   641,  2,  2,  RegCategories.REG_COMMAND);
InitStaticReg("Analog Output 6","CmdAnalog6",   642,  2,  2,  RegCategories.REG_COMMAND);
InitStaticReg("Analog Output 7","CmdAnalog7",   643,  2,  2,  RegCategories.REG_COMMAND);
InitStaticReg("Analog Output 8","CmdAnalog8",   644,  2,  2,  RegCategories.REG_COMMAND);
InitStaticReg("Analog Output 9","CmdAnalog9",   645,  2,  2,  RegCategories.REG_COMMAND);
InitStaticReg("Analog Output 10","CmdAnalog10",   646,  2,  2,  RegCategories.REG_COMMAND);
InitStaticReg("Analog Output 11","CmdAnalog11",   647,  2,  2,  RegCategories.REG_COMMAND);
InitStaticReg("Analog Output 12","CmdAnalog12",   648,  2,  2,  RegCategories.REG_COMMAND);
InitStaticReg("Analog Output 13","CmdAnalog13",   649,  2,  2,  RegCategories.REG_COMMAND);
InitStaticReg("Analog Output 14","CmdAnalog14",   650,  2,  2,  RegCategories.REG_COMMAND);
InitStaticReg("Analog Output 15","CmdAnalog15",   651,  2,  2,  RegCategories.REG_COMMAND);
InitStaticReg("Analog Output 16","CmdAnalog16",   652,  2,  2,  RegCategories.REG_COMMAND);
// The only two REG_CONFIG entries in the table: the address at 653 with the pair 1 and 1, and the
// baud rate at 654 with 2 and 3.
InitStaticReg("Address","Addr",   653,  1,  1,  RegCategories.REG_CONFIG);
InitStaticReg("Baud Rate","Baud",   654,  2,  3,  RegCategories.REG_CONFIG);
// A clock entry at 655, then per-input last-pulse times at 655 + k for inputs 1 to 8 (656 to 663).
// All are REG_REALTIME with the timestamp pair 6 and 15.
InitStaticReg("Time / Date","Time",   655,  6,  15,  RegCategories.REG_REALTIME);
InitStaticReg("Input 1 Time of last pulse","I1Time",   656,  6,  15,  RegCategories.REG_REALTIME);
InitStaticReg("Input 2 Time of last pulse","I2Time",   657,  6,  15,  RegCategories.REG_REALTIME);
InitStaticReg("Input 3 Time of last pulse","I3Time",   658,  6,  15,  RegCategories.REG_REALTIME);
InitStaticReg("Input 4 Time of last pulse","I4Time",   659,  6,  15,  RegCategories.REG_REALTIME);
InitStaticReg("Input 5 Time of last pulse","I5Time",   660,  6,  15,  RegCategories.REG_REALTIME);
InitStaticReg("Input 6 Time of last pulse","I6Time",   661,  6,  15,  RegCategories.REG_REALTIME);
InitStaticReg("Input 7 Time of last pulse","I7Time",   662,  6,  15,  RegCategories.REG_REALTIME);
InitStaticReg("Input 8 Time of last pulse","I8Time",   663,  6,  15,  RegCategories.REG_REALTIME);
// Two communications entries close the table at 664 and 665; 665 is the highest index, which is
// why the table size is 666. Both are REG_BINARY_STAT, but unlike the loop entries they carry bit
// masks as well as labels and values.
InitStaticReg("Communications Status","Comm",   664,  1,  8,  RegCategories.REG_BINARY_STAT);
RegInfos[664].NumStrings=2;
RegInfos[664].Strings=new string[2];
RegInfos[664].StrValues=new int[2];
// A BitMasks array of length 2 is allocated here, one mask per state, so NumStrings and all three
// per-state arrays agree in length.
RegInfos[664].BitMasks=new ushort[2];
// Position 0 pairs "Ok" with value 1 and position 1 pairs "FAIL" with value 0, in the same order
// as On/Off above. Both states use the mask 255, which is 0x00FF and covers the low eight bits of
// the 16-bit ushort.
RegInfos[664].Strings[0]="Ok";
RegInfos[664].StrValues[0]=1;
RegInfos[664].BitMasks[0]=255;
RegInfos[664].Strings[1]="FAIL";
RegInfos[664].StrValues[1]=0;
RegInfos[664].BitMasks[1]=255;
// The filtered entry at 665 repeats the label, value and mask setup of 664 exactly. The only
// difference in its registration is the fifth argument: 9 instead of the 8 used by every other
// binary-status entry.
InitStaticReg("Communications Status Filtered","CommF",   665,  1,  9,  RegCategories.REG_BINARY_STAT);
RegInfos[665].NumStrings=2;
RegInfos[665].Strings=new string[2];
RegInfos[665].StrValues=new int[2];
RegInfos[665].BitMasks=new ushort[2];
RegInfos[665].Strings[0]="Ok";
RegInfos[665].StrValues[0]=1;
RegInfos[665].BitMasks[0]=255;
RegInfos[665].Strings[1]="FAIL";
RegInfos[665].StrValues[1]=0;
RegInfos[665].BitMasks[1]=255;
    }
	    catch(Exception exception)
        {
          // Reached only when something in the try block throws. The exception is not rethrown, so
          // the method still returns normally and the failure shows up only in the Windows
          // Application event log.
          System.Diagnostics.EventLog Eventlog = new System.Diagnostics.EventLog("Application");
          // Source sets the name the entry is filed under in the Application log. The completeness
          // check below uses the same source text, so both kinds of message carry one source name.
          Eventlog.Source = "Access Energy Manager DDI";
          // The entry carries only the exception message, not the stack trace or the index being
          // registered. The check that follows reports the first empty index, if there is one.
          Eventlog.WriteEntry("Error in InitStaticRegInfo. " + exception.Message,System.Diagnostics.EventLogEntryType.Error);
          // Releases the EventLog object once its single entry has been written.
          Eventlog.Dispose();
	    }

	// Runs after the try/catch whether or not an exception was thrown, walking indices 0 to
	// iMaxReg - 1, that is 0 to 665. It logs only the first empty index and then returns, so if
	// indices 300 and 301 were both empty, the log would name 300 alone.
	for (int i=0; i < iMaxReg; ++i)
      {if(RegInfos[i]==null)
      {System.Diagnostics.EventLog Eventlog = new System.Diagnostics.EventLog("Application");
       Eventlog.Source = "Access Energy Manager DDI";
       // The index is appended to the message, so the log shows where the gap is. Because the loop
       // stops at the first gap, filling it may reveal the next one on a later run.
       Eventlog.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: "+i,System.Diagnostics.EventLogEntryType.Error);
       Eventlog.Dispose();
       // Ends the method at the first gap. When no entry is empty, the loop simply finishes and
       // the method returns without logging anything.
       return;}
       }

    }
  }
}
