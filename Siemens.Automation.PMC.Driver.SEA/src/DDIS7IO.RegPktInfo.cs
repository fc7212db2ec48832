/*
 * Builds the lookup table of RegPktInfo descriptors for this partial DDIS7IO driver, filling
 * RegPktInfos slot by slot with four short constants per index. InitRegPktInfo is the only method
 * here. It does nothing when RegPktInfos already exists. Otherwise it sizes a RegPktInfoList by
 * NumRegs, writes indexes 0 through 665, then scans the slots up to NumRegs and logs the first one
 * left null. The entries fall into runs that share a first argument (-1, then 1, 3, 4, 5, 6, 7, 8,
 * 0 and -1 again), and inside most runs consecutive indexes repeat the same arguments in blocks of
 * up to eight. Exceptions raised while the table is built are logged rather than passed to the
 * caller.
 */
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Runtime.Remoting.Messaging;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Util;


namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// DDI for PMC SEA
	/// </summary>
	public partial class DDIS7IO : DDI
	{

        /// <summary>
        /// Builds the table only while RegPktInfos is null, so repeat calls return at the first
        /// test. Its result shows only through the RegPktInfos field and the driver log: it returns
        /// nothing and has no throw statement of its own. Indexes 0 through 665 are written
        /// unconditionally, so with a NumRegs below 666 the outcome depends on how RegPktInfoList
        /// handles an index past its size. Any exception from that lands in the catch at the end.
        /// </summary>
        void InitRegPktInfo()
		{
			// Everything, the allocation of the list included, sits inside this try. An exception
			// from the RegPktInfoList constructor, from an indexer write or from a RegPktInfo
			// constructor therefore ends in the catch below and is logged instead of reaching the
			// caller.
			try
			{
                // This guard keeps the table from being rebuilt. RegPktInfos is assigned on the
                // next line before any entry is written. A run that throws part way through
                // therefore leaves a non-null, partly filled list behind. Every later call then
                // returns here without retrying, and the null-slot scan at the end of the method
                // never runs for that list.
                if (RegPktInfos != null) return;
				// The list is sized from NumRegs rather than from the 666 entries written below,
				// so the two counts have to agree. With NumRegs at 666 the closing scan finds
				// every slot filled. A larger NumRegs, say 670, leaves slots 666 to 669 null, and
				// the scan logs index 666.
				RegPktInfos = new RegPktInfoList(NumRegs);

				//============ SWTEM-SEA interface ================== ( Also Referring to New Items: 332,333,334,336,351,357,411,430,473,633,634 )
                // *** NOTE: SEA drivers use the DME descriptions rather than the LLI descriptions.
                //         This means the HMI bit addressses for the SEAs will be 9300+ rather than
                //         what is listed in the CD for SEA.
                //
                // R400	PMC_DMEGroup_PMC_SEA+00 0.0 R_PMC:PMCInterface.PMCInterface[PMC-SEA].StatusControlInterface.TestModeActive 
                // R400	PMC_DMEGroup_PMC_SEA+00 0.1 R_PMC:PMCInterface.PMCInterface[PMC-SEA].StatusControlInterface.AbortSequenceActive 
                // R400	PMC_DMEGroup_PMC_SEA+00 0.2 R_PMC:PMCInterface.PMCInterface[PMC-SEA].StatusControlInterface.BasicSynchronisationDone 
                // R400	PMC_DMEGroup_PMC_SEA+00 0.3 R_PMC:PMCInterface.PMCInterface[PMC-SEA].StatusControlInterface.AbortMotionDone 
                // R400	PMC_DMEGroup_PMC_SEA+00 0.4 R_PMC:PMCInterface.PMCInterface[PMC-SEA].StatusControlInterface.LinkoffPulseActive 
                // R400	PMC_DMEGroup_PMC_SEA+00 0.5 R_PMC:PMCInterface.PMCInterface[PMC-SEA].StatusControlInterface.ProductionTimerStarted 
                // R400	PMC_DMEGroup_PMC_SEA+00 0.6 R_PMC:PMCInterface.PMCInterface[PMC-SEA].StatusControlInterface.WorkpieceCounterActive 
                // R400	PMC_DMEGroup_PMC_SEA+00 0.7 R_PMC:PMCInterface.PMCInterface[PMC-SEA].StatusControlInterface.StatusFlag 
                // R401	PMC_DMEGroup_PMC_SEA+01 0.0 R_PMC:PMCInterface.PMCInterface[PMC-SEA].StatusControlInterface.ReferenceSelectIsValid 
                // R401	PMC_DMEGroup_PMC_SEA+01 0.1 R_PMC:PMCInterface.PMCInterface[PMC-SEA].StatusControlInterface.SpindleSelectIsValid 
                // R401	PMC_DMEGroup_PMC_SEA+01 0.2 R_PMC:PMCInterface.PMCInterface[PMC-SEA].StatusControlInterface.CurrentLimitActive 
                // R401	PMC_DMEGroup_PMC_SEA+01 0.3 R_PMC:PMCInterface.PMCInterface[PMC-SEA].StatusControlInterface.ReferenceErrorActive 
                // R401	PMC_DMEGroup_PMC_SEA+01 0.4 R_PMC:PMCInterface.PMCInterface[PMC-SEA].StatusControlInterface.SpindleErrorActive 
                // R401	PMC_DMEGroup_PMC_SEA+01 0.5 R_PMC:PMCInterface.PMCInterface[PMC-SEA].StatusControlInterface.VelocityFeedbackFault 
                // R401	PMC_DMEGroup_PMC_SEA+01 0.6 R_PMC:PMCInterface.PMCInterface[PMC-SEA].StatusControlInterface.PositionFeedbackFault 
                // R401	PMC_DMEGroup_PMC_SEA+01 0.7 R_PMC:PMCInterface.PMCInterface[PMC-SEA].StatusControlInterface.PosAxisDy0SpindleSelInvCtrlByte 

				RegPktInfos[ 0] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)   1);
                // Indexes 0 through 29 form the first run. Each has first argument -1, second and
                // third arguments 0, and a fourth argument that rises with the index at an uneven
                // step. Index 0 holds 1 and index 1 jumps straight to 3, so no slot in this run
                // carries 2. Each slot is written with its own literal index and value. Moving a
                // line therefore changes nothing, and editing a value affects only that one slot.
                RegPktInfos[ 1] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)   3);
                RegPktInfos[ 2] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)   4);
                RegPktInfos[ 3] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)   5);
                RegPktInfos[ 4] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)   7);
                // Indexes 3 to 6 hold 5, 7, 9 and 11, a step of two. Index 7 then drops back to a
                // step of one with 12. Indexes 1 and 2 (3 and 4) and indexes 2 and 3 (4 and 5)
                // also step by one, so the early slots mix both step sizes.
                RegPktInfos[ 5] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)   9);
                RegPktInfos[ 6] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  11);
                RegPktInfos[ 7] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  12);
                RegPktInfos[ 8] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  13);
                RegPktInfos[ 9] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  14);
                
                // Indexes 10 to 19 continue the step of one, from 15 at index 10 up to 24 at index
                // 19. Across the whole stretch from index 7 (12) to index 22 (27), the fourth
                // argument equals the index plus 5. Index 16, for example, gives 16 + 5 = 21,
                // which matches its line.
                RegPktInfos[10] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  15);
                RegPktInfos[11] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  16);
                RegPktInfos[12] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  17);
                RegPktInfos[13] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  18);
                RegPktInfos[14] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  19);
                RegPktInfos[15] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  20);
                RegPktInfos[16] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  21);
                RegPktInfos[17] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  22);
                RegPktInfos[18] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  23);
                RegPktInfos[19] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  24);
                
                // Indexes 20, 21 and 22 hold 25, 26 and 27, the last three values of the
                // index-plus-5 stretch. Index 22 is the point where the step changes again.
                RegPktInfos[20] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  25);
                RegPktInfos[21] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  26);
                RegPktInfos[22] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  27);
                // From index 23 the fourth argument steps by two: 29 at index 23, 31 at 24, and so
                // on to 41 at index 29. For i in 23..29 the value is 29 + 2 × (i − 23); index 27
                // gives 29 + 8 = 37.
                RegPktInfos[23] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  29);
                RegPktInfos[24] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  31);
                RegPktInfos[25] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  33);
                RegPktInfos[26] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  35);
                RegPktInfos[27] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  37);
                RegPktInfos[28] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  39);
                RegPktInfos[29] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  41);
                
                // Indexes 30 to 37 are the first block of eight slots that all share one argument
                // set, (-1, 0, 0, 43). From here on most of this first run is built from such
                // blocks, with the fourth argument rising by one from one block to the next. After
                // 41 at index 29 the value skips 42 and starts this block at 43.
                RegPktInfos[30] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  43);
                RegPktInfos[31] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  43);
                RegPktInfos[32] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  43);
                RegPktInfos[33] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  43);
                // The appendD remarks on indexes 34 and 37 sit on entries whose arguments are
                // identical to those of the six unmarked slots of the block.
                RegPktInfos[34] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  43); // appendD
                RegPktInfos[35] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  43);
                RegPktInfos[36] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  43);
                RegPktInfos[37] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  43); // appendD

                // Only two indexes, 38 and 39, carry 44, which breaks the block-of-eight rhythm.
                // Because of this short block, the eight-slot blocks that follow start at
                // multiples of eight: 40, 48, 56 and so on up to 80. The appendD remark on index
                // 38 marks the first slot of this short block, not its last.
                RegPktInfos[38] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  44); // appendD
                RegPktInfos[39] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  44);

                // Indexes 40 to 47 hold 45. With the blocks now aligned, the fourth argument for
                // an index i from 40 to 94 is 45 plus the integer part of (i − 40) / 8. Index 61,
                // for example, gives 45 + 21/8 = 45 + 2 = 47, which matches its line.
                RegPktInfos[40] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  45);
                RegPktInfos[41] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  45);
                RegPktInfos[42] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  45);
                RegPktInfos[43] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  45);
                RegPktInfos[44] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  45);
                RegPktInfos[45] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  45);
                RegPktInfos[46] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  45);
                RegPktInfos[47] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  45); // appendD

                // The block for 46 spans indexes 48 to 55 and has no appendD remark. Check: index
                // 55 gives 45 + 15/8 = 45 + 1 = 46, and index 56 gives 45 + 2 = 47, so the value
                // changes exactly at the blank line above index 56.
                RegPktInfos[48] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  46);
                RegPktInfos[49] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  46);
                RegPktInfos[50] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  46);
                RegPktInfos[51] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  46);
                RegPktInfos[52] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  46);
                RegPktInfos[53] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  46);
                RegPktInfos[54] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  46);
                RegPktInfos[55] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  46);

                // The block for 47 spans indexes 56 to 63. Index 63, its last slot, carries an
                // appendD remark, as do the last slots of the blocks for 43, 45, 49 and 50.
                RegPktInfos[56] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  47);
                RegPktInfos[57] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  47);
                RegPktInfos[58] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  47);
                RegPktInfos[59] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  47);
                RegPktInfos[60] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  47);
                RegPktInfos[61] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  47);
                RegPktInfos[62] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  47);
                RegPktInfos[63] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  47); // appendD

                // The block for 48 spans indexes 64 to 71. Like the block for 46 it has no remark
                // on any slot, so its eight entries are identical in arguments and in comments.
                RegPktInfos[64] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  48);
                RegPktInfos[65] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  48);
                RegPktInfos[66] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  48);
                RegPktInfos[67] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  48);
                RegPktInfos[68] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  48);
                RegPktInfos[69] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  48);
                RegPktInfos[70] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  48);
                RegPktInfos[71] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  48);

                // The block for 49 spans indexes 72 to 79. By the same arithmetic, index 75 gives
                // 45 + 35/8 = 45 + 4 = 49, and index 79 gives 45 + 39/8 = 45 + 4 = 49.
                RegPktInfos[72] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  49);
                RegPktInfos[73] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  49);
                RegPktInfos[74] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  49);
                RegPktInfos[75] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  49);
                RegPktInfos[76] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  49);
                RegPktInfos[77] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  49);
                RegPktInfos[78] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  49);
                RegPktInfos[79] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  49); // appendD

                // The block for 50 spans indexes 80 to 87 and ends with appendD on index 87. Index
                // 87 gives 45 + 47/8 = 45 + 5 = 50.
                RegPktInfos[80] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  50);
                RegPktInfos[81] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  50);
                RegPktInfos[82] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  50);
                RegPktInfos[83] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  50);
                RegPktInfos[84] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  50);
                RegPktInfos[85] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  50);
                RegPktInfos[86] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  50);
                RegPktInfos[87] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  50); // appendD

                // Only seven slots, 88 to 94, carry 51, and the last two both bear appendD
                // remarks. The arithmetic from index 40 still gives 51 for index 95 (45 + 55/8 =
                // 45 + 6), but index 95 actually holds 53. That relation therefore ends at index
                // 94.
                RegPktInfos[88] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  51);
                RegPktInfos[89] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  51);
                RegPktInfos[90] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  51);
                RegPktInfos[91] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  51);
                RegPktInfos[92] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  51);
                RegPktInfos[93] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  51); // appendD
                RegPktInfos[94] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  51); // appendD

                // Indexes 95 to 110 leave the block pattern. Each slot gets its own value,
                // stepping by two from 53 at index 95 to 83 at index 110. For i in that range the
                // fourth argument is 53 + 2 × (i − 95); index 104 gives 53 + 18 = 71. The value 52
                // appears in no slot.
                RegPktInfos[95] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  53);
                RegPktInfos[96] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  55);
                RegPktInfos[97] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  57);
                RegPktInfos[98] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  59);
                RegPktInfos[99] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  61);
                
                // Index 100 gives 53 + 2 × 5 = 63 and index 109 gives 53 + 2 × 14 = 81, both
                // matching their lines.
                RegPktInfos[100] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  63);
                RegPktInfos[101] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  65);
                RegPktInfos[102] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  67);
                RegPktInfos[103] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  69);
                RegPktInfos[104] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  71);
                RegPktInfos[105] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  73);
                RegPktInfos[106] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  75);
                RegPktInfos[107] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  77);
                RegPktInfos[108] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  79);
                RegPktInfos[109] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  81);

                // Index 110 closes the step-of-two stretch with 83. The value then jumps by six to
                // 89 at index 111, the first such gap in this run. The same jump of six recurs
                // after 97, 111, 125 and 139, each time directly after a single-slot entry.
                RegPktInfos[110] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  83);

                // Indexes 111 to 174 are eight blocks of eight, with values 89 through 96, each
                // block starting at 111 + 8k. For i in that range the fourth argument is 89 + (i −
                // 111) / 8 with integer division. Index 150 gives 89 + 39/8 = 89 + 4 = 93, and
                // index 174 gives 89 + 63/8 = 89 + 7 = 96.
                RegPktInfos[111] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  89);
                RegPktInfos[112] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  89);
                RegPktInfos[113] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  89);
                RegPktInfos[114] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  89);
                RegPktInfos[115] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  89);
                RegPktInfos[116] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  89);
                RegPktInfos[117] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  89);
                RegPktInfos[118] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  89); // appendD

                // The block for 90 spans indexes 119 to 126. Its last slot, 126, carries appendD,
                // and so do the last slots of the blocks for 89, 91, 92, 93 and 94 (indexes 118,
                // 134, 142, 150 and 158).
                RegPktInfos[119] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  90);
                RegPktInfos[120] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  90);
                RegPktInfos[121] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  90);
                RegPktInfos[122] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  90);
                RegPktInfos[123] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  90);
                RegPktInfos[124] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  90);
                RegPktInfos[125] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  90);
                RegPktInfos[126] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  90); // appendD

                // The block for 91 spans indexes 127 to 134. Index 130 gives 89 + 19/8 = 89 + 2 =
                // 91, which agrees with the block arithmetic from index 111.
                RegPktInfos[127] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  91);
                RegPktInfos[128] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  91);
                RegPktInfos[129] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  91);
                RegPktInfos[130] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  91);
                RegPktInfos[131] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  91);
                RegPktInfos[132] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  91);
                RegPktInfos[133] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  91);
                RegPktInfos[134] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  91); // appendD

                RegPktInfos[135] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  92);
                RegPktInfos[136] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  92);
                RegPktInfos[137] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  92);
                RegPktInfos[138] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  92);
                RegPktInfos[139] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  92);
                RegPktInfos[140] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  92);
                RegPktInfos[141] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  92);
                RegPktInfos[142] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  92); // appendD

                // The block for 93 spans indexes 143 to 150 and the block for 94 spans indexes 151
                // to 158. In both, only the final slot carries appendD.
                RegPktInfos[143] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  93);
                RegPktInfos[144] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  93);
                RegPktInfos[145] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  93);
                RegPktInfos[146] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  93);
                RegPktInfos[147] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  93);
                RegPktInfos[148] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  93);
                RegPktInfos[149] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  93);
                RegPktInfos[150] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  93); // appendD

                RegPktInfos[151] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  94);
                RegPktInfos[152] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  94);
                RegPktInfos[153] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  94);
                RegPktInfos[154] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  94);
                RegPktInfos[155] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  94);
                RegPktInfos[156] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  94);
                RegPktInfos[157] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  94);
                RegPktInfos[158] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  94); // appendD

                // The blocks for 95 (indexes 159 to 166) and 96 (indexes 167 to 174) are the only
                // ones in this stretch with no appendD remark at all.
                RegPktInfos[159] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  95);
                RegPktInfos[160] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  95);
                RegPktInfos[161] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  95);
                RegPktInfos[162] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  95);
                RegPktInfos[163] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  95);
                RegPktInfos[164] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  95);
                RegPktInfos[165] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  95);
                RegPktInfos[166] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  95);

                RegPktInfos[167] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  96);
                RegPktInfos[168] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  96);
                RegPktInfos[169] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  96);
                RegPktInfos[170] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  96);
                RegPktInfos[171] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  96);
                RegPktInfos[172] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  96);
                RegPktInfos[173] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  96);
                RegPktInfos[174] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  96);

                // Index 175 is a single slot carrying 97, one above the last block value, and
                // index 176 jumps by six to 103. From here to index 239 the blank lines in the
                // source no longer fall where the value changes. Each blank comes one slot after a
                // block edge, so the line just above each blank (indexes 184, 192, 200 and on to
                // 232) already carries the next block's value.
                RegPktInfos[175] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short)  97);
                // For i from 176 to 239 the fourth argument is 103 + (i − 176) / 8 with integer
                // division. Index 184 gives 103 + 1 = 104, and index 239 gives 103 + 63/8 = 103 +
                // 7 = 110. The value blocks therefore run 176–183, 184–191 and so on by eights up
                // to 232–239.
                RegPktInfos[176] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 103);
                RegPktInfos[177] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 103);
                RegPktInfos[178] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 103);
                RegPktInfos[179] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 103);
                RegPktInfos[180] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 103);
                RegPktInfos[181] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 103);
                RegPktInfos[182] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 103);
                RegPktInfos[183] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 103); // appendD
                // Index 184 begins the block for 104 even though it is printed in the group above
                // the blank line. When editing this stretch, locate an entry by its bracketed
                // index rather than by counting lines within a visual group.
                RegPktInfos[184] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 104);

                RegPktInfos[185] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 104);
                RegPktInfos[186] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 104);
                RegPktInfos[187] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 104);
                RegPktInfos[188] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 104);
                RegPktInfos[189] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 104);
                RegPktInfos[190] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 104);
                // Each block from 103 to 110 marks its last slot with appendD: indexes 183, 191,
                // 199, 207, 215, 223, 231 and 239. This is the same single-remark pattern as the
                // blocks from 89 to 94.
                RegPktInfos[191] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 104); // appendD
                RegPktInfos[192] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 105);

                RegPktInfos[193] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 105);
                RegPktInfos[194] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 105);
                RegPktInfos[195] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 105);
                RegPktInfos[196] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 105);
                RegPktInfos[197] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 105);
                RegPktInfos[198] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 105);
                RegPktInfos[199] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 105); // appendD
                RegPktInfos[200] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 106);

                RegPktInfos[201] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 106);
                RegPktInfos[202] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 106);
                RegPktInfos[203] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 106);
                RegPktInfos[204] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 106);
                RegPktInfos[205] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 106);
                RegPktInfos[206] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 106);
                RegPktInfos[207] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 106); // appendD
                RegPktInfos[208] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 107);

                RegPktInfos[209] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 107);
                RegPktInfos[210] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 107);
                RegPktInfos[211] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 107);
                RegPktInfos[212] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 107);
                RegPktInfos[213] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 107);
                RegPktInfos[214] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 107);
                RegPktInfos[215] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 107); // appendD
                RegPktInfos[216] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 108);

                RegPktInfos[217] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 108);
                RegPktInfos[218] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 108);
                RegPktInfos[219] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 108);
                RegPktInfos[220] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 108);
                RegPktInfos[221] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 108);
                RegPktInfos[222] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 108);
                RegPktInfos[223] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 108); // appendD
                // Index 224 is the first slot of the block for 109, and index 231 its last. Index
                // 228 gives 103 + 52/8 = 103 + 6 = 109.
                RegPktInfos[224] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 109);

                RegPktInfos[225] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 109);
                RegPktInfos[226] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 109);
                RegPktInfos[227] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 109);
                RegPktInfos[228] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 109);
                RegPktInfos[229] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 109);
                RegPktInfos[230] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 109);
                RegPktInfos[231] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 109); // appendD
                RegPktInfos[232] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 110);

                RegPktInfos[233] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 110);
                RegPktInfos[234] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 110);
                RegPktInfos[235] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 110);
                RegPktInfos[236] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 110);
                RegPktInfos[237] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 110);
                RegPktInfos[238] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 110);
                RegPktInfos[239] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 110); // appendD
                // Index 240 is a single slot holding 111, mirroring index 175 with 97. It is a
                // lone entry one above the last block value, followed by a jump of six, here to
                // 117 at index 241.
                RegPktInfos[240] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 111);

                // Indexes 241 to 304 are eight blocks of eight, with values 117 through 124 and
                // each block starting at 241 + 8k. Here the blank lines again coincide with the
                // value edges. For i in that range the fourth argument is 117 + (i − 241) / 8;
                // index 300 gives 117 + 59/8 = 117 + 7 = 124.
                RegPktInfos[241] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 117);
                RegPktInfos[242] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 117);
                RegPktInfos[243] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 117);
                RegPktInfos[244] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 117);
                RegPktInfos[245] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 117);
                RegPktInfos[246] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 117);
                // In each of these eight blocks the last two slots, rather than one, carry
                // appendD: 247 and 248 here, then 255 and 256, 263 and 264, and so on to 303 and
                // 304. The marked slots have the same arguments as the unmarked ones in their
                // block.
                RegPktInfos[247] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 117); // appendD
                RegPktInfos[248] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 117); // appendD

                RegPktInfos[249] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 118);
                RegPktInfos[250] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 118);
                RegPktInfos[251] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 118);
                RegPktInfos[252] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 118);
                RegPktInfos[253] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 118);
                RegPktInfos[254] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 118);
                RegPktInfos[255] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 118); // appendD
                RegPktInfos[256] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 118); // appendD

                // The block for 119 spans indexes 257 to 264. Index 260 gives 117 + 19/8 = 117 + 2
                // = 119.
                RegPktInfos[257] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 119);
                RegPktInfos[258] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 119);
                RegPktInfos[259] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 119);
                RegPktInfos[260] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 119);
                RegPktInfos[261] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 119);
                RegPktInfos[262] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 119);
                RegPktInfos[263] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 119); // appendD
                RegPktInfos[264] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 119); // appendD

                RegPktInfos[265] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 120);
                RegPktInfos[266] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 120);
                RegPktInfos[267] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 120);
                RegPktInfos[268] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 120);
                RegPktInfos[269] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 120);
                RegPktInfos[270] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 120);
                RegPktInfos[271] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 120); // appendD
                RegPktInfos[272] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 120); // appendD

                RegPktInfos[273] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 121);
                RegPktInfos[274] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 121);
                RegPktInfos[275] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 121);
                RegPktInfos[276] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 121);
                RegPktInfos[277] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 121);
                RegPktInfos[278] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 121);
                RegPktInfos[279] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 121); // appendD
                RegPktInfos[280] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 121); // appendD

                RegPktInfos[281] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 122);
                RegPktInfos[282] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 122);
                RegPktInfos[283] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 122);
                RegPktInfos[284] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 122);
                RegPktInfos[285] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 122);
                RegPktInfos[286] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 122);
                RegPktInfos[287] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 122); // appendD
                RegPktInfos[288] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 122); // appendD

                RegPktInfos[289] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 123);
                RegPktInfos[290] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 123);
                RegPktInfos[291] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 123);
                RegPktInfos[292] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 123);
                RegPktInfos[293] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 123);
                RegPktInfos[294] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 123);
                RegPktInfos[295] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 123); // appendD
                RegPktInfos[296] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 123); // appendD

                RegPktInfos[297] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 124);
                RegPktInfos[298] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 124);
                RegPktInfos[299] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 124);
                RegPktInfos[300] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 124);
                RegPktInfos[301] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 124);
                RegPktInfos[302] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 124);
                RegPktInfos[303] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 124); // appendD
                RegPktInfos[304] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 124); // appendD

                // Index 305 is the lone entry holding 125. It is followed by the usual jump of
                // six, to 131 at index 306.
                RegPktInfos[305] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 125);
                
                // Indexes 306 to 369 are eight blocks of eight, with values 131 through 138, and
                // the index arithmetic is 131 + (i − 306) / 8. Index 333 yields 131 + 27/8 = 131 +
                // 3 = 134, and index 369 yields 131 + 63/8 = 131 + 7 = 138.
                RegPktInfos[306] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 131);
                RegPktInfos[307] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 131);
                RegPktInfos[308] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 131);
                RegPktInfos[309] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 131);
                RegPktInfos[310] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 131);
                RegPktInfos[311] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 131);
                RegPktInfos[312] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 131);
                RegPktInfos[313] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 131); // appendD

                RegPktInfos[314] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 132);
                RegPktInfos[315] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 132);
                RegPktInfos[316] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 132);
                RegPktInfos[317] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 132);
                RegPktInfos[318] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 132);
                RegPktInfos[319] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 132);
                RegPktInfos[320] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 132);
                RegPktInfos[321] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 132); // appendD

                RegPktInfos[322] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 133);
                RegPktInfos[323] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 133);
                RegPktInfos[324] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 133);
                RegPktInfos[325] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 133);
                RegPktInfos[326] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 133);
                RegPktInfos[327] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 133);
                RegPktInfos[328] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 133);
                RegPktInfos[329] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 133); // appendD

                RegPktInfos[330] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 134);
                RegPktInfos[331] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 134);
                // The block for 134 has appendD remarks on four of its eight slots, 332, 333, 334
                // and 336, while 330, 331, 335 and 337 carry none. The earlier blocks placed the
                // remark only on their last one or two slots.
                RegPktInfos[332] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 134); // appendD
                RegPktInfos[333] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 134); // appendD
                RegPktInfos[334] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 134); // appendD
                RegPktInfos[335] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 134);
                RegPktInfos[336] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 134); // appendD
                RegPktInfos[337] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 134);

                RegPktInfos[338] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 135);
                RegPktInfos[339] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 135);
                RegPktInfos[340] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 135);
                RegPktInfos[341] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 135);
                RegPktInfos[342] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 135);
                RegPktInfos[343] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 135);
                RegPktInfos[344] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 135);
                RegPktInfos[345] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 135); // appendD

                RegPktInfos[346] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 136);
                RegPktInfos[347] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 136);
                RegPktInfos[348] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 136);
                RegPktInfos[349] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 136);
                RegPktInfos[350] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 136);
                RegPktInfos[351] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 136); // appendD
                // The blocks for 136 and 137 also mark interior slots: 351 and 353 in the first,
                // and 357, 359, 360 and 361 in the second. The blocks for 131, 132, 133, 135 and
                // 138 keep the single remark on their last slot.
                RegPktInfos[352] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 136);
                RegPktInfos[353] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 136); // appendD

                RegPktInfos[354] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 137);
                RegPktInfos[355] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 137);
                RegPktInfos[356] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 137);
                RegPktInfos[357] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 137); // appendD
                RegPktInfos[358] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 137);
                RegPktInfos[359] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 137); // appendD
                RegPktInfos[360] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 137); // appendD
                RegPktInfos[361] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 137); // appendD

                RegPktInfos[362] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 138);
                RegPktInfos[363] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 138);
                RegPktInfos[364] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 138);
                RegPktInfos[365] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 138);
                RegPktInfos[366] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 138);
                RegPktInfos[367] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 138);
                RegPktInfos[368] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 138);
                RegPktInfos[369] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 138); // appendD

                // Index 370 is the lone entry holding 139, after which the value jumps by six to
                // 145.
                RegPktInfos[370] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 139);
                
                // Indexes 371 to 434 finish the first run with eight blocks of eight, with values
                // 145 through 152, following 145 + (i − 371) / 8. Index 434, the last slot of the
                // run, gives 145 + 63/8 = 145 + 7 = 152. The first run thus spans 435 slots,
                // indexes 0 through 434.
                RegPktInfos[371] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 145);
                RegPktInfos[372] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 145);
                RegPktInfos[373] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 145);
                RegPktInfos[374] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 145);
                RegPktInfos[375] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 145);
                RegPktInfos[376] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 145);
                RegPktInfos[377] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 145);
                RegPktInfos[378] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 145); // appendD

                RegPktInfos[379] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 146);
                RegPktInfos[380] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 146);
                RegPktInfos[381] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 146);
                RegPktInfos[382] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 146);
                RegPktInfos[383] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 146);
                RegPktInfos[384] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 146);
                RegPktInfos[385] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 146);
                RegPktInfos[386] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 146); // appendD

                RegPktInfos[387] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 147);
                RegPktInfos[388] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 147);
                RegPktInfos[389] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 147);
                RegPktInfos[390] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 147);
                RegPktInfos[391] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 147);
                RegPktInfos[392] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 147);
                RegPktInfos[393] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 147);
                RegPktInfos[394] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 147); // appendD

                RegPktInfos[395] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 148);
                RegPktInfos[396] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 148);
                RegPktInfos[397] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 148);
                RegPktInfos[398] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 148);
                RegPktInfos[399] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 148);
                RegPktInfos[400] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 148);
                RegPktInfos[401] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 148);
                RegPktInfos[402] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 148); // appendD

                RegPktInfos[403] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 149);
                RegPktInfos[404] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 149);
                RegPktInfos[405] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 149);
                RegPktInfos[406] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 149);
                RegPktInfos[407] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 149);
                RegPktInfos[408] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 149);
                RegPktInfos[409] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 149);
                RegPktInfos[410] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 149); // appendD

                // The block for 150 carries appendD on 411, 415 and 418, its first slot included.
                // The block for 151 carries it on 424 and 426, and the block for 152 on 430, 432,
                // 433 and 434.
                RegPktInfos[411] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 150); // appendD
                RegPktInfos[412] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 150);
                RegPktInfos[413] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 150);
                RegPktInfos[414] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 150);
                RegPktInfos[415] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 150); // appendD
                RegPktInfos[416] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 150);
                RegPktInfos[417] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 150);
                RegPktInfos[418] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 150); // appendD

                RegPktInfos[419] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 151);
                RegPktInfos[420] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 151);
                RegPktInfos[421] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 151);
                RegPktInfos[422] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 151);
                RegPktInfos[423] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 151);
                RegPktInfos[424] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 151); // appendD
                RegPktInfos[425] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 151);
                RegPktInfos[426] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 151); // appendD

                // The block for 152 spans indexes 427 to 434 and closes the run whose first
                // argument is -1. The next entry changes three of the four argument positions at
                // once.
                RegPktInfos[427] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 152);
                RegPktInfos[428] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 152);
                RegPktInfos[429] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 152);
                RegPktInfos[430] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 152); // appendD
                RegPktInfos[431] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 152);
                RegPktInfos[432] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 152); // appendD
                RegPktInfos[433] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 152); // appendD
                RegPktInfos[434] = new RegPktInfo((short) -1, (short)   0, (short)   0, (short) 152); // appendD


				// Indexes 435 to 499 switch to a first argument of 1, with a third argument of 2
				// in every slot, and the second argument now varies too. In all 65 entries the
				// fourth argument is exactly the second plus one. That gives (0, 1) at index 435,
				// (2, 3) for indexes 436 to 443, and so on up to (10, 11) for indexes 494 to 499.
				RegPktInfos[435] = new RegPktInfo((short)  1, (short)   0, (short)   2, (short)   1);
                // The second argument skips 1. After the single slot with 0 comes a block of eight
                // with 2, so no entry in this run has the pair (1, 2).
                RegPktInfos[436] = new RegPktInfo((short)  1, (short)   2, (short)   2, (short)   3);
                RegPktInfos[437] = new RegPktInfo((short)  1, (short)   2, (short)   2, (short)   3);
                RegPktInfos[438] = new RegPktInfo((short)  1, (short)   2, (short)   2, (short)   3);
                RegPktInfos[439] = new RegPktInfo((short)  1, (short)   2, (short)   2, (short)   3);
                RegPktInfos[440] = new RegPktInfo((short)  1, (short)   2, (short)   2, (short)   3);
                RegPktInfos[441] = new RegPktInfo((short)  1, (short)   2, (short)   2, (short)   3);
                RegPktInfos[442] = new RegPktInfo((short)  1, (short)   2, (short)   2, (short)   3);
                RegPktInfos[443] = new RegPktInfo((short)  1, (short)   2, (short)   2, (short)   3);

                // Only two slots, 444 and 445, carry (3, 4). The blocks that follow are eight long
                // again, starting at 446. For i from 446 to 493 the second argument is 4 + (i −
                // 446) / 8; index 470 gives 4 + 24/8 = 7, and index 493 gives 4 + 47/8 = 4 + 5 =
                // 9.
                RegPktInfos[444] = new RegPktInfo((short)  1, (short)   3, (short)   2, (short)   4);
                RegPktInfos[445] = new RegPktInfo((short)  1, (short)   3, (short)   2, (short)   4);

                RegPktInfos[446] = new RegPktInfo((short)  1, (short)   4, (short)   2, (short)   5);
                RegPktInfos[447] = new RegPktInfo((short)  1, (short)   4, (short)   2, (short)   5);
                RegPktInfos[448] = new RegPktInfo((short)  1, (short)   4, (short)   2, (short)   5);
                RegPktInfos[449] = new RegPktInfo((short)  1, (short)   4, (short)   2, (short)   5);
                RegPktInfos[450] = new RegPktInfo((short)  1, (short)   4, (short)   2, (short)   5);
                RegPktInfos[451] = new RegPktInfo((short)  1, (short)   4, (short)   2, (short)   5);
                RegPktInfos[452] = new RegPktInfo((short)  1, (short)   4, (short)   2, (short)   5);
                RegPktInfos[453] = new RegPktInfo((short)  1, (short)   4, (short)   2, (short)   5);
                
                RegPktInfos[454] = new RegPktInfo((short)  1, (short)   5, (short)   2, (short)   6);
                RegPktInfos[455] = new RegPktInfo((short)  1, (short)   5, (short)   2, (short)   6);
                RegPktInfos[456] = new RegPktInfo((short)  1, (short)   5, (short)   2, (short)   6);
                RegPktInfos[457] = new RegPktInfo((short)  1, (short)   5, (short)   2, (short)   6);
                RegPktInfos[458] = new RegPktInfo((short)  1, (short)   5, (short)   2, (short)   6);
                RegPktInfos[459] = new RegPktInfo((short)  1, (short)   5, (short)   2, (short)   6);
                RegPktInfos[460] = new RegPktInfo((short)  1, (short)   5, (short)   2, (short)   6);
                RegPktInfos[461] = new RegPktInfo((short)  1, (short)   5, (short)   2, (short)   6);

                // The block for (6, 7) spans indexes 462 to 469. Index 465 gives 4 + 19/8 = 4 + 2
                // = 6, with a fourth argument of 6 + 1 = 7.
                RegPktInfos[462] = new RegPktInfo((short)  1, (short)   6, (short)   2, (short)   7);
                RegPktInfos[463] = new RegPktInfo((short)  1, (short)   6, (short)   2, (short)   7);
                RegPktInfos[464] = new RegPktInfo((short)  1, (short)   6, (short)   2, (short)   7);
                RegPktInfos[465] = new RegPktInfo((short)  1, (short)   6, (short)   2, (short)   7);
                RegPktInfos[466] = new RegPktInfo((short)  1, (short)   6, (short)   2, (short)   7);
                RegPktInfos[467] = new RegPktInfo((short)  1, (short)   6, (short)   2, (short)   7);
                RegPktInfos[468] = new RegPktInfo((short)  1, (short)   6, (short)   2, (short)   7);
                RegPktInfos[469] = new RegPktInfo((short)  1, (short)   6, (short)   2, (short)   7);

                RegPktInfos[470] = new RegPktInfo((short)  1, (short)   7, (short)   2, (short)   8);
                RegPktInfos[471] = new RegPktInfo((short)  1, (short)   7, (short)   2, (short)   8);
                RegPktInfos[472] = new RegPktInfo((short)  1, (short)   7, (short)   2, (short)   8);
                // Index 473 carries the only appendD remark in this run. Its arguments match the
                // other seven slots of the (7, 8) block, which spans indexes 470 to 477.
                RegPktInfos[473] = new RegPktInfo((short)  1, (short)   7, (short)   2, (short)   8); // appendD
                RegPktInfos[474] = new RegPktInfo((short)  1, (short)   7, (short)   2, (short)   8);
                RegPktInfos[475] = new RegPktInfo((short)  1, (short)   7, (short)   2, (short)   8);
                RegPktInfos[476] = new RegPktInfo((short)  1, (short)   7, (short)   2, (short)   8);
                RegPktInfos[477] = new RegPktInfo((short)  1, (short)   7, (short)   2, (short)   8);

                RegPktInfos[478] = new RegPktInfo((short)  1, (short)   8, (short)   2, (short)   9);
                RegPktInfos[479] = new RegPktInfo((short)  1, (short)   8, (short)   2, (short)   9);
                RegPktInfos[480] = new RegPktInfo((short)  1, (short)   8, (short)   2, (short)   9);
                RegPktInfos[481] = new RegPktInfo((short)  1, (short)   8, (short)   2, (short)   9);
                RegPktInfos[482] = new RegPktInfo((short)  1, (short)   8, (short)   2, (short)   9);
                RegPktInfos[483] = new RegPktInfo((short)  1, (short)   8, (short)   2, (short)   9);
                RegPktInfos[484] = new RegPktInfo((short)  1, (short)   8, (short)   2, (short)   9);
                RegPktInfos[485] = new RegPktInfo((short)  1, (short)   8, (short)   2, (short)   9);

                RegPktInfos[486] = new RegPktInfo((short)  1, (short)   9, (short)   2, (short)  10);
                RegPktInfos[487] = new RegPktInfo((short)  1, (short)   9, (short)   2, (short)  10);
                RegPktInfos[488] = new RegPktInfo((short)  1, (short)   9, (short)   2, (short)  10);
                RegPktInfos[489] = new RegPktInfo((short)  1, (short)   9, (short)   2, (short)  10);
                RegPktInfos[490] = new RegPktInfo((short)  1, (short)   9, (short)   2, (short)  10);
                RegPktInfos[491] = new RegPktInfo((short)  1, (short)   9, (short)   2, (short)  10);
                RegPktInfos[492] = new RegPktInfo((short)  1, (short)   9, (short)   2, (short)  10);
                RegPktInfos[493] = new RegPktInfo((short)  1, (short)   9, (short)   2, (short)  10);

                // The last block, indexes 494 to 499, has only six slots with (10, 11). The
                // arithmetic from 446 would still give 10 for indexes 500 and 501, but index 500
                // begins a new first argument instead.
                RegPktInfos[494] = new RegPktInfo((short)  1, (short)  10, (short)   2, (short)  11);
                RegPktInfos[495] = new RegPktInfo((short)  1, (short)  10, (short)   2, (short)  11);
                RegPktInfos[496] = new RegPktInfo((short)  1, (short)  10, (short)   2, (short)  11);
                RegPktInfos[497] = new RegPktInfo((short)  1, (short)  10, (short)   2, (short)  11);
                RegPktInfos[498] = new RegPktInfo((short)  1, (short)  10, (short)   2, (short)  11);
                RegPktInfos[499] = new RegPktInfo((short)  1, (short)  10, (short)   2, (short)  11);


				// Indexes 500 to 652 put -1 in the second and third positions and 0 in the fourth
				// in every slot, and vary only the first argument. It is 3 for the nine slots 500
				// to 508, 4 for the 128 slots 509 to 636, and 5 for the sixteen slots 637 to 652.
				RegPktInfos[500] = new RegPktInfo((short)  3, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[501] = new RegPktInfo((short)  3, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[502] = new RegPktInfo((short)  3, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[503] = new RegPktInfo((short)  3, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[504] = new RegPktInfo((short)  3, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[505] = new RegPktInfo((short)  3, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[506] = new RegPktInfo((short)  3, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[507] = new RegPktInfo((short)  3, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[508] = new RegPktInfo((short)  3, (short)  -1, (short)  -1, (short)   0);

                // Index 509 starts the stretch with first argument 4. Its first visual group holds
                // nine lines, indexes 509 to 517. After that the blank lines fall every eight
                // slots from index 518, although no argument changes at any of them.
                RegPktInfos[509] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[510] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[511] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[512] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[513] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[514] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[515] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[516] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[517] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);

                RegPktInfos[518] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[519] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[520] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[521] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[522] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[523] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[524] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[525] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);

                RegPktInfos[526] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[527] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[528] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[529] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[530] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[531] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[532] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[533] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);

                RegPktInfos[534] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[535] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[536] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[537] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[538] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[539] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[540] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[541] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);

                RegPktInfos[542] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[543] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[544] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[545] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[546] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[547] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[548] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[549] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);

                RegPktInfos[550] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[551] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[552] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[553] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[554] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[555] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[556] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[557] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);

                RegPktInfos[558] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[559] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[560] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[561] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[562] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[563] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[564] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[565] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);

                RegPktInfos[566] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[567] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[568] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[569] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[570] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[571] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[572] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[573] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);

                // Nothing changes in the middle of the stretch with first argument 4. Index 574,
                // for example, holds exactly the same four values as index 509 and index 636, so a
                // lookup anywhere in 509..636 yields an equal entry.
                RegPktInfos[574] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[575] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[576] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[577] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[578] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[579] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[580] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[581] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);

                RegPktInfos[582] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[583] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[584] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[585] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[586] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[587] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[588] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[589] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);

                RegPktInfos[590] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[591] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[592] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[593] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[594] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[595] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[596] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[597] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);

                RegPktInfos[598] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[599] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[600] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[601] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[602] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[603] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[604] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[605] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);

                RegPktInfos[606] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[607] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[608] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[609] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[610] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[611] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[612] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[613] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);

                RegPktInfos[614] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[615] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[616] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[617] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[618] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[619] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[620] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[621] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);

                RegPktInfos[622] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[623] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[624] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[625] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[626] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[627] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[628] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[629] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);

                RegPktInfos[630] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[631] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[632] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                // Indexes 633 and 634 carry appendD remarks but hold the same (4, -1, -1, 0) as
                // every other slot from 509 to 636.
                RegPktInfos[633] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0); // appendD
                RegPktInfos[634] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0); // appendD
                RegPktInfos[635] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[636] = new RegPktInfo((short)  4, (short)  -1, (short)  -1, (short)   0);

                // The sixteen slots 637 to 652 take first argument 5 and sit in two visual groups
                // of eight. Index 652 is the last slot before three single entries with first
                // arguments 6, 7 and 8.
                RegPktInfos[637] = new RegPktInfo((short)  5, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[638] = new RegPktInfo((short)  5, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[639] = new RegPktInfo((short)  5, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[640] = new RegPktInfo((short)  5, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[641] = new RegPktInfo((short)  5, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[642] = new RegPktInfo((short)  5, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[643] = new RegPktInfo((short)  5, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[644] = new RegPktInfo((short)  5, (short)  -1, (short)  -1, (short)   0);

                RegPktInfos[645] = new RegPktInfo((short)  5, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[646] = new RegPktInfo((short)  5, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[647] = new RegPktInfo((short)  5, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[648] = new RegPktInfo((short)  5, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[649] = new RegPktInfo((short)  5, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[650] = new RegPktInfo((short)  5, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[651] = new RegPktInfo((short)  5, (short)  -1, (short)  -1, (short)   0);
                RegPktInfos[652] = new RegPktInfo((short)  5, (short)  -1, (short)  -1, (short)   0);
                
                // Index 653 is the only entry with first argument 6. It is also the only entry in
                // the table whose last three arguments are all 0.
                RegPktInfos[653] = new RegPktInfo((short)  6, (short)   0, (short)   0, (short)   0);
                
                // Index 654 is the only entry with first argument 7 and the only entry with -1 in
                // the fourth position. Its second and third arguments are 0.
                RegPktInfos[654] = new RegPktInfo((short)  7, (short)   0, (short)   0, (short)  -1);
                
                // Index 655 has first argument 8, 0 in the second and fourth positions, and -1 in
                // the third. The eight slots below share that same tail of (0, -1, 0).
                RegPktInfos[655] = new RegPktInfo((short)  8, (short)   0, (short)  -1, (short)   0);

				// 9000... R or E
				RegPktInfos[656] = new RegPktInfo((short) 0, (short)0, (short)-1, (short)0); // req
				// Indexes 656 to 663 form four pairs marked req on even indexes and resp on odd
				// ones. All eight hold identical arguments (0, 0, -1, 0). Within this table,
				// nothing in the values tells a req slot from its resp partner, so the pairing
				// shows only in the index parity and the remarks.
				RegPktInfos[657] = new RegPktInfo((short) 0, (short)0, (short)-1, (short)0); // resp
				RegPktInfos[658] = new RegPktInfo((short) 0, (short)0, (short)-1, (short)0); // req
				RegPktInfos[659] = new RegPktInfo((short) 0, (short)0, (short)-1, (short)0); // resp
				RegPktInfos[660] = new RegPktInfo((short) 0, (short)0, (short)-1, (short)0); // req
				RegPktInfos[661] = new RegPktInfo((short) 0, (short)0, (short)-1, (short)0); // resp
				RegPktInfos[662] = new RegPktInfo((short) 0, (short)0, (short)-1, (short)0); // req
				RegPktInfos[663] = new RegPktInfo((short) 0, (short)0, (short)-1, (short)0); // resp
				// Index 664 keeps the resp remark but changes the first argument to -1, leaving
				// the other three as in the pairs above.
				RegPktInfos[664] = new RegPktInfo((short) -1, (short)0, (short)-1, (short)0); // resp
				// Index 665 is the highest index written here and matches 664 without a remark. It
				// brings the total to 666 slots, indexes 0 through 665, which is the size NumRegs
				// needs for the scan below to pass.
				RegPktInfos[665] = new RegPktInfo((short) -1, (short)0, (short)-1, (short)0);
				// This check walks each slot from 0 to NumRegs − 1 and stops at the first null.
				// Only the lowest missing index is reported, even if several are unset. A slot
				// counts as missing only when the list's indexer returns null for it. The check
				// runs only when no exception was thrown while filling.
				for (int i = 0; i < NumRegs; ++i)
					if (RegPktInfos[i] == null)
					{
						// The message appends the index itself, so with NumRegs at 668 it ends in
						// 666. The early return leaves RegPktInfos assigned. The guard at the top
						// of the method then returns on every later call, so the gap is not filled
						// by calling again.
						LogWriteEntry(DDI.LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: "  + i, EventLogEntryType.Error);
						return;
					}
			}
			catch (Exception ex)
			{
				// Only the exception message is logged, not its type or stack trace. The method
				// then returns normally. If the failure came after the list was created,
				// RegPktInfos stays non-null with whatever entries were written. If the
				// RegPktInfoList constructor itself threw, the field keeps its earlier null value
				// and a later call tries again.
				LogWriteEntry(DDI.LogLevel.ALWAYS, "Error in InitRegPktInfo. " + ex.Message,EventLogEntryType.Error);
			}
		}
	}
}
