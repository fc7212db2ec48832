/*
 * Builds, on its first call, a fixed lookup table in which each position from 0 to 905 gets a
 * RegPktInfo made from three small integers, which the section comments call page, subpage and
 * location. InitRegPktInfo returns at once if the RegPktInfos field is already set. Otherwise it
 * allocates a RegPktInfoList sized by NumRegs, writes every slot with an explicit index, and then
 * scans all NumRegs slots for one left null. Problems go to LogWriteEntry with
 * EventLogEntryType.Error. Exceptions in the body are logged and not rethrown, so the caller gets
 * no failure signal from the method itself.
 */
using System;
using System.IO.Ports;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Util;

//***************************************************************************************
namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDI4720 : DDI
    {
        #region Private Methods

        /// <summary>
        /// Fills RegPktInfos with one entry per position and returns nothing; its only effects are
        /// the assigned field and any log entries. NumRegs must hold its final value before the
        /// first call, because it sizes the list and bounds the completeness scan. A later call
        /// cannot change that size, since the null guard turns every later call into a no-op.
        /// </summary>
        private void InitRegPktInfo()
        {
            // The allocation, every assignment and the final scan all run inside one try. A
            // failure at any assignment therefore ends the fill at that point and becomes a log
            // entry rather than an exception for the caller. Entries written before the failure
            // stay in place.
            try
            {
                // This guard makes the method idempotent: once the allocation below has set the
                // field, a second call returns here and leaves the existing table untouched. The
                // field is set before any slot is filled. So a call after a fill that stopped on
                // an exception, or after the scan found a null slot, also returns here and keeps
                // that table as it is rather than rebuilding it.
                if (null != RegPktInfos)
                    return;

                // The list's capacity comes from NumRegs, while the fill below writes the fixed
                // indices 0 through 905, which is 906 slots. A NumRegs of 906 matches the table
                // exactly. A larger value leaves the tail slots unwritten, and the scan at the end
                // reports the first of them if the list holds null there. With a smaller value,
                // how the writes past the end behave depends on the list's indexer, and any
                // exception it raises ends in the catch block.
                RegPktInfos = new RegPktInfoList(NumRegs);

                // Page 65
                RegPktInfos[0] = new RegPktInfo(65, 9, 0);
                // Every entry in this method has the form RegPktInfos[index] = new RegPktInfo(a,
                // b, c), and the index is written out on each line. The physical order of the
                // lines therefore has no effect; only the index number decides the slot. If two
                // lines carried the same index, the later one would win. A skipped index stays
                // unset until the scan reports it.
                RegPktInfos[1] = new RegPktInfo(65, 10, 0);
                RegPktInfos[2] = new RegPktInfo(65, 11, 0);
                // The subpage order here is not numeric: within each run of four, the lowest value
                // comes last, as in 9, 10, 11, 8 and then 1, 2, 3, 0. So slot 3 holds subpage 8,
                // not subpage 3. The slot for a given subpage has to be read from this table; it
                // cannot be computed from the subpage number.
                RegPktInfos[3] = new RegPktInfo(65, 8, 0);
                RegPktInfos[4] = new RegPktInfo(65, 1, 0);
                RegPktInfos[5] = new RegPktInfo(65, 2, 0);
                RegPktInfos[6] = new RegPktInfo(65, 3, 0);
                // Subpage 0 closes the second group of four at index 7, and subpage 4 closes the
                // third group at index 11. A search by subpage must therefore scan the whole
                // block, not stop at the first larger value.
                RegPktInfos[7] = new RegPktInfo(65, 0, 0);
                RegPktInfos[8] = new RegPktInfo(65, 5, 0);
                RegPktInfos[9] = new RegPktInfo(65, 6, 0);
                RegPktInfos[10] = new RegPktInfo(65, 7, 0);
                RegPktInfos[11] = new RegPktInfo(65, 4, 0);
                RegPktInfos[12] = new RegPktInfo(65, 12, 0);
                // Indices 13 through 24 repeat the same lowest-last order for subpages 16 to 27:
                // 17, 18, 19, 16, then 21, 22, 23, 20, then 25, 26, 27, 24.
                RegPktInfos[13] = new RegPktInfo(65, 17, 0);
                RegPktInfos[14] = new RegPktInfo(65, 18, 0);
                RegPktInfos[15] = new RegPktInfo(65, 19, 0);
                RegPktInfos[16] = new RegPktInfo(65, 16, 0);
                RegPktInfos[17] = new RegPktInfo(65, 21, 0);
                RegPktInfos[18] = new RegPktInfo(65, 22, 0);
                RegPktInfos[19] = new RegPktInfo(65, 23, 0);
                RegPktInfos[20] = new RegPktInfo(65, 20, 0);
                RegPktInfos[21] = new RegPktInfo(65, 25, 0);
                RegPktInfos[22] = new RegPktInfo(65, 26, 0);
                RegPktInfos[23] = new RegPktInfo(65, 27, 0);
                RegPktInfos[24] = new RegPktInfo(65, 24, 0);
                // Subpages 14 and 15 sit at 25 and 26, after subpage 24, and then subpages 28 to
                // 32 run in plain order from index 27.
                RegPktInfos[25] = new RegPktInfo(65, 14, 0);
                RegPktInfos[26] = new RegPktInfo(65, 15, 0);
                RegPktInfos[27] = new RegPktInfo(65, 28, 0);
                RegPktInfos[28] = new RegPktInfo(65, 29, 0);
                RegPktInfos[29] = new RegPktInfo(65, 30, 0);
                RegPktInfos[30] = new RegPktInfo(65, 31, 0);
                RegPktInfos[31] = new RegPktInfo(65, 32, 0);
                // Slot 32 holds subpage 40 and slot 33 holds subpage 36, again out of numeric
                // order. This page 65 block ends at index 33, giving 34 entries, all with 0 as the
                // third argument.
                RegPktInfos[32] = new RegPktInfo(65, 40, 0);
                RegPktInfos[33] = new RegPktInfo(65, 36, 0);

                // Page 66
                RegPktInfos[34] = new RegPktInfo(66, 9, 0);
                // Pages 66, 67 and 99 each take ten slots with the same subpage sequence 9, 10,
                // 11, 8, 17, 18, 19, 16, 20, 24 and location 0. The same subpage therefore sits at
                // the same offset in each block: subpage 16 is at 34 + 7 = 41 for page 66, at 44 +
                // 7 = 51 for page 67 and at 54 + 7 = 61 for page 99.
                RegPktInfos[35] = new RegPktInfo(66, 10, 0);
                RegPktInfos[36] = new RegPktInfo(66, 11, 0);
                RegPktInfos[37] = new RegPktInfo(66, 8, 0);
                RegPktInfos[38] = new RegPktInfo(66, 17, 0);
                RegPktInfos[39] = new RegPktInfo(66, 18, 0);
                RegPktInfos[40] = new RegPktInfo(66, 19, 0);
                RegPktInfos[41] = new RegPktInfo(66, 16, 0);
                RegPktInfos[42] = new RegPktInfo(66, 20, 0);
                RegPktInfos[43] = new RegPktInfo(66, 24, 0);

                // Page 67
                RegPktInfos[44] = new RegPktInfo(67, 9, 0);
                // Page 67's block starts at 44, exactly ten after page 66's block, and carries the
                // identical subpage sequence with only the first argument changed.
                RegPktInfos[45] = new RegPktInfo(67, 10, 0);
                RegPktInfos[46] = new RegPktInfo(67, 11, 0);
                RegPktInfos[47] = new RegPktInfo(67, 8, 0);
                RegPktInfos[48] = new RegPktInfo(67, 17, 0);
                RegPktInfos[49] = new RegPktInfo(67, 18, 0);
                RegPktInfos[50] = new RegPktInfo(67, 19, 0);
                RegPktInfos[51] = new RegPktInfo(67, 16, 0);
                RegPktInfos[52] = new RegPktInfo(67, 20, 0);
                RegPktInfos[53] = new RegPktInfo(67, 24, 0);

                // Page 99
                RegPktInfos[54] = new RegPktInfo(99, 9, 0);
                // Page 99 uses the same ten-slot layout at indices 54 to 63, directly after page
                // 67, even though its page number does not continue the run of 66 and 67.
                RegPktInfos[55] = new RegPktInfo(99, 10, 0);
                RegPktInfos[56] = new RegPktInfo(99, 11, 0);
                RegPktInfos[57] = new RegPktInfo(99, 8, 0);
                RegPktInfos[58] = new RegPktInfo(99, 17, 0);
                RegPktInfos[59] = new RegPktInfo(99, 18, 0);
                RegPktInfos[60] = new RegPktInfo(99, 19, 0);
                RegPktInfos[61] = new RegPktInfo(99, 16, 0);
                RegPktInfos[62] = new RegPktInfo(99, 20, 0);
                RegPktInfos[63] = new RegPktInfo(99, 24, 0);

                // Pages 76 - 79
                RegPktInfos[64] = new RegPktInfo(76, 16, 0);
                // Pages 76 to 79 get three slots each, with subpages 16, 20 and 24 in that order,
                // so slot = 64 + 3 × (page − 76) + position. For page 78, subpage 20 that gives 64
                // + 6 + 1 = 71.
                RegPktInfos[65] = new RegPktInfo(76, 20, 0);
                RegPktInfos[66] = new RegPktInfo(76, 24, 0);
                // Page 77 starts at 67 = 64 + 3 × 1. Each page's three slots are adjacent, so page
                // 79 ends at 64 + 3 × 3 + 2 = 75 and the next block starts at 76.
                RegPktInfos[67] = new RegPktInfo(77, 16, 0);
                RegPktInfos[68] = new RegPktInfo(77, 20, 0);
                RegPktInfos[69] = new RegPktInfo(77, 24, 0);
                RegPktInfos[70] = new RegPktInfo(78, 16, 0);
                RegPktInfos[71] = new RegPktInfo(78, 20, 0);
                RegPktInfos[72] = new RegPktInfo(78, 24, 0);
                RegPktInfos[73] = new RegPktInfo(79, 16, 0);
                RegPktInfos[74] = new RegPktInfo(79, 20, 0);
                RegPktInfos[75] = new RegPktInfo(79, 24, 0);

                // Page 65, subpages 112 - 255
                RegPktInfos[76] = new RegPktInfo(65, 112, 0);
                // This run is strictly ascending with no gaps, so here the slot can be derived:
                // index = 76 + (subpage − 112). Subpage 200 gives 76 + 88 = 164. The 144 entries
                // span indices 76 to 219.
                RegPktInfos[77] = new RegPktInfo(65, 113, 0);
                RegPktInfos[78] = new RegPktInfo(65, 114, 0);
                RegPktInfos[79] = new RegPktInfo(65, 115, 0);
                RegPktInfos[80] = new RegPktInfo(65, 116, 0);
                RegPktInfos[81] = new RegPktInfo(65, 117, 0);
                RegPktInfos[82] = new RegPktInfo(65, 118, 0);
                RegPktInfos[83] = new RegPktInfo(65, 119, 0);
                RegPktInfos[84] = new RegPktInfo(65, 120, 0);
                RegPktInfos[85] = new RegPktInfo(65, 121, 0);
                RegPktInfos[86] = new RegPktInfo(65, 122, 0);
                RegPktInfos[87] = new RegPktInfo(65, 123, 0);
                RegPktInfos[88] = new RegPktInfo(65, 124, 0);
                RegPktInfos[89] = new RegPktInfo(65, 125, 0);
                RegPktInfos[90] = new RegPktInfo(65, 126, 0);
                RegPktInfos[91] = new RegPktInfo(65, 127, 0);
                RegPktInfos[92] = new RegPktInfo(65, 128, 0);
                RegPktInfos[93] = new RegPktInfo(65, 129, 0);
                RegPktInfos[94] = new RegPktInfo(65, 130, 0);
                RegPktInfos[95] = new RegPktInfo(65, 131, 0);
                RegPktInfos[96] = new RegPktInfo(65, 132, 0);
                RegPktInfos[97] = new RegPktInfo(65, 133, 0);
                RegPktInfos[98] = new RegPktInfo(65, 134, 0);
                RegPktInfos[99] = new RegPktInfo(65, 135, 0);
                RegPktInfos[100] = new RegPktInfo(65, 136, 0);
                RegPktInfos[101] = new RegPktInfo(65, 137, 0);
                RegPktInfos[102] = new RegPktInfo(65, 138, 0);
                RegPktInfos[103] = new RegPktInfo(65, 139, 0);
                RegPktInfos[104] = new RegPktInfo(65, 140, 0);
                RegPktInfos[105] = new RegPktInfo(65, 141, 0);
                RegPktInfos[106] = new RegPktInfo(65, 142, 0);
                RegPktInfos[107] = new RegPktInfo(65, 143, 0);
                RegPktInfos[108] = new RegPktInfo(65, 144, 0);
                RegPktInfos[109] = new RegPktInfo(65, 145, 0);
                RegPktInfos[110] = new RegPktInfo(65, 146, 0);
                RegPktInfos[111] = new RegPktInfo(65, 147, 0);
                RegPktInfos[112] = new RegPktInfo(65, 148, 0);
                RegPktInfos[113] = new RegPktInfo(65, 149, 0);
                RegPktInfos[114] = new RegPktInfo(65, 150, 0);
                RegPktInfos[115] = new RegPktInfo(65, 151, 0);
                RegPktInfos[116] = new RegPktInfo(65, 152, 0);
                RegPktInfos[117] = new RegPktInfo(65, 153, 0);
                RegPktInfos[118] = new RegPktInfo(65, 154, 0);
                RegPktInfos[119] = new RegPktInfo(65, 155, 0);
                RegPktInfos[120] = new RegPktInfo(65, 156, 0);
                RegPktInfos[121] = new RegPktInfo(65, 157, 0);
                RegPktInfos[122] = new RegPktInfo(65, 158, 0);
                RegPktInfos[123] = new RegPktInfo(65, 159, 0);
                RegPktInfos[124] = new RegPktInfo(65, 160, 0);
                RegPktInfos[125] = new RegPktInfo(65, 161, 0);
                RegPktInfos[126] = new RegPktInfo(65, 162, 0);
                RegPktInfos[127] = new RegPktInfo(65, 163, 0);
                // Midway through the run, index 128 holds subpage 164, consistent with 76 + (164 −
                // 112) = 128. Throughout this run the subpage exceeds the index by exactly 36,
                // which gives a quick check on any edited line.
                RegPktInfos[128] = new RegPktInfo(65, 164, 0);
                RegPktInfos[129] = new RegPktInfo(65, 165, 0);
                RegPktInfos[130] = new RegPktInfo(65, 166, 0);
                RegPktInfos[131] = new RegPktInfo(65, 167, 0);
                RegPktInfos[132] = new RegPktInfo(65, 168, 0);
                RegPktInfos[133] = new RegPktInfo(65, 169, 0);
                RegPktInfos[134] = new RegPktInfo(65, 170, 0);
                RegPktInfos[135] = new RegPktInfo(65, 171, 0);
                RegPktInfos[136] = new RegPktInfo(65, 172, 0);
                RegPktInfos[137] = new RegPktInfo(65, 173, 0);
                RegPktInfos[138] = new RegPktInfo(65, 174, 0);
                RegPktInfos[139] = new RegPktInfo(65, 175, 0);
                RegPktInfos[140] = new RegPktInfo(65, 176, 0);
                RegPktInfos[141] = new RegPktInfo(65, 177, 0);
                RegPktInfos[142] = new RegPktInfo(65, 178, 0);
                RegPktInfos[143] = new RegPktInfo(65, 179, 0);
                RegPktInfos[144] = new RegPktInfo(65, 180, 0);
                RegPktInfos[145] = new RegPktInfo(65, 181, 0);
                RegPktInfos[146] = new RegPktInfo(65, 182, 0);
                RegPktInfos[147] = new RegPktInfo(65, 183, 0);
                RegPktInfos[148] = new RegPktInfo(65, 184, 0);
                RegPktInfos[149] = new RegPktInfo(65, 185, 0);
                RegPktInfos[150] = new RegPktInfo(65, 186, 0);
                RegPktInfos[151] = new RegPktInfo(65, 187, 0);
                RegPktInfos[152] = new RegPktInfo(65, 188, 0);
                RegPktInfos[153] = new RegPktInfo(65, 189, 0);
                RegPktInfos[154] = new RegPktInfo(65, 190, 0);
                RegPktInfos[155] = new RegPktInfo(65, 191, 0);
                RegPktInfos[156] = new RegPktInfo(65, 192, 0);
                RegPktInfos[157] = new RegPktInfo(65, 193, 0);
                RegPktInfos[158] = new RegPktInfo(65, 194, 0);
                RegPktInfos[159] = new RegPktInfo(65, 195, 0);
                RegPktInfos[160] = new RegPktInfo(65, 196, 0);
                RegPktInfos[161] = new RegPktInfo(65, 197, 0);
                RegPktInfos[162] = new RegPktInfo(65, 198, 0);
                RegPktInfos[163] = new RegPktInfo(65, 199, 0);
                RegPktInfos[164] = new RegPktInfo(65, 200, 0);
                RegPktInfos[165] = new RegPktInfo(65, 201, 0);
                RegPktInfos[166] = new RegPktInfo(65, 202, 0);
                RegPktInfos[167] = new RegPktInfo(65, 203, 0);
                RegPktInfos[168] = new RegPktInfo(65, 204, 0);
                RegPktInfos[169] = new RegPktInfo(65, 205, 0);
                RegPktInfos[170] = new RegPktInfo(65, 206, 0);
                RegPktInfos[171] = new RegPktInfo(65, 207, 0);
                RegPktInfos[172] = new RegPktInfo(65, 208, 0);
                RegPktInfos[173] = new RegPktInfo(65, 209, 0);
                RegPktInfos[174] = new RegPktInfo(65, 210, 0);
                RegPktInfos[175] = new RegPktInfo(65, 211, 0);
                RegPktInfos[176] = new RegPktInfo(65, 212, 0);
                RegPktInfos[177] = new RegPktInfo(65, 213, 0);
                RegPktInfos[178] = new RegPktInfo(65, 214, 0);
                RegPktInfos[179] = new RegPktInfo(65, 215, 0);
                RegPktInfos[180] = new RegPktInfo(65, 216, 0);
                RegPktInfos[181] = new RegPktInfo(65, 217, 0);
                RegPktInfos[182] = new RegPktInfo(65, 218, 0);
                RegPktInfos[183] = new RegPktInfo(65, 219, 0);
                RegPktInfos[184] = new RegPktInfo(65, 220, 0);
                RegPktInfos[185] = new RegPktInfo(65, 221, 0);
                RegPktInfos[186] = new RegPktInfo(65, 222, 0);
                RegPktInfos[187] = new RegPktInfo(65, 223, 0);
                RegPktInfos[188] = new RegPktInfo(65, 224, 0);
                RegPktInfos[189] = new RegPktInfo(65, 225, 0);
                RegPktInfos[190] = new RegPktInfo(65, 226, 0);
                RegPktInfos[191] = new RegPktInfo(65, 227, 0);
                RegPktInfos[192] = new RegPktInfo(65, 228, 0);
                RegPktInfos[193] = new RegPktInfo(65, 229, 0);
                RegPktInfos[194] = new RegPktInfo(65, 230, 0);
                RegPktInfos[195] = new RegPktInfo(65, 231, 0);
                RegPktInfos[196] = new RegPktInfo(65, 232, 0);
                RegPktInfos[197] = new RegPktInfo(65, 233, 0);
                RegPktInfos[198] = new RegPktInfo(65, 234, 0);
                RegPktInfos[199] = new RegPktInfo(65, 235, 0);
                RegPktInfos[200] = new RegPktInfo(65, 236, 0);
                RegPktInfos[201] = new RegPktInfo(65, 237, 0);
                RegPktInfos[202] = new RegPktInfo(65, 238, 0);
                RegPktInfos[203] = new RegPktInfo(65, 239, 0);
                RegPktInfos[204] = new RegPktInfo(65, 240, 0);
                RegPktInfos[205] = new RegPktInfo(65, 241, 0);
                RegPktInfos[206] = new RegPktInfo(65, 242, 0);
                RegPktInfos[207] = new RegPktInfo(65, 243, 0);
                RegPktInfos[208] = new RegPktInfo(65, 244, 0);
                RegPktInfos[209] = new RegPktInfo(65, 245, 0);
                RegPktInfos[210] = new RegPktInfo(65, 246, 0);
                RegPktInfos[211] = new RegPktInfo(65, 247, 0);
                RegPktInfos[212] = new RegPktInfo(65, 248, 0);
                RegPktInfos[213] = new RegPktInfo(65, 249, 0);
                RegPktInfos[214] = new RegPktInfo(65, 250, 0);
                RegPktInfos[215] = new RegPktInfo(65, 251, 0);
                RegPktInfos[216] = new RegPktInfo(65, 252, 0);
                RegPktInfos[217] = new RegPktInfo(65, 253, 0);
                RegPktInfos[218] = new RegPktInfo(65, 254, 0);
                // Subpage 255 closes the ascending run at index 219, matching 76 + (255 − 112).
                // Subpages 104 to 111 of the same page are placed later, at 379 to 386. Page 65's
                // subpages from 104 upward therefore occupy two separate ranges of the table that
                // do not touch.
                RegPktInfos[219] = new RegPktInfo(65, 255, 0);

                // Page 64
                RegPktInfos[220] = new RegPktInfo(64, 0, 0);
                // Page 64 takes 23 slots, 220 to 242. Subpages 0 to 12 come in plain ascending
                // order, followed by 16 to 19, 32, 40 and 48 to 51. Index equals 220 + subpage
                // only for subpages 0 to 12, so subpage 12 is at 232.
                RegPktInfos[221] = new RegPktInfo(64, 1, 0);
                RegPktInfos[222] = new RegPktInfo(64, 2, 0);
                RegPktInfos[223] = new RegPktInfo(64, 3, 0);
                RegPktInfos[224] = new RegPktInfo(64, 4, 0);
                RegPktInfos[225] = new RegPktInfo(64, 5, 0);
                RegPktInfos[226] = new RegPktInfo(64, 6, 0);
                RegPktInfos[227] = new RegPktInfo(64, 7, 0);
                RegPktInfos[228] = new RegPktInfo(64, 8, 0);
                RegPktInfos[229] = new RegPktInfo(64, 9, 0);
                RegPktInfos[230] = new RegPktInfo(64, 10, 0);
                RegPktInfos[231] = new RegPktInfo(64, 11, 0);
                RegPktInfos[232] = new RegPktInfo(64, 12, 0);
                // From here the index no longer follows the subpage: subpage 16 is at 233, not
                // 236, because 13 to 15 are not listed for this page.
                RegPktInfos[233] = new RegPktInfo(64, 16, 0);
                RegPktInfos[234] = new RegPktInfo(64, 17, 0);
                RegPktInfos[235] = new RegPktInfo(64, 18, 0);
                RegPktInfos[236] = new RegPktInfo(64, 19, 0);
                RegPktInfos[237] = new RegPktInfo(64, 32, 0);
                RegPktInfos[238] = new RegPktInfo(64, 40, 0);
                RegPktInfos[239] = new RegPktInfo(64, 48, 0);
                RegPktInfos[240] = new RegPktInfo(64, 49, 0);
                RegPktInfos[241] = new RegPktInfo(64, 50, 0);
                RegPktInfos[242] = new RegPktInfo(64, 51, 0);

                // Page 73, locations 0 and 1
                RegPktInfos[243] = new RegPktInfo(73, 1, 0);
                // Page 73 is the first block with a non-zero third argument. Each subpage gets two
                // adjacent slots, location 0 then location 1, so in the paired part slot = 243 + 2
                // × position + location. Subpage 1 is position 0, giving 243 for location 0 and
                // 244 for location 1.
                RegPktInfos[244] = new RegPktInfo(73, 1, 1);
                RegPktInfos[245] = new RegPktInfo(73, 2, 0);
                RegPktInfos[246] = new RegPktInfo(73, 2, 1);
                RegPktInfos[247] = new RegPktInfo(73, 3, 0);
                RegPktInfos[248] = new RegPktInfo(73, 3, 1);
                // Subpage 0 follows 1, 2 and 3 here, the same lowest-last grouping used for page
                // 65. It therefore lands at 249 and 250 rather than at the start of the block.
                RegPktInfos[249] = new RegPktInfo(73, 0, 0);
                RegPktInfos[250] = new RegPktInfo(73, 0, 1);
                RegPktInfos[251] = new RegPktInfo(73, 5, 0);
                RegPktInfos[252] = new RegPktInfo(73, 5, 1);
                RegPktInfos[253] = new RegPktInfo(73, 6, 0);
                RegPktInfos[254] = new RegPktInfo(73, 6, 1);
                RegPktInfos[255] = new RegPktInfo(73, 7, 0);
                RegPktInfos[256] = new RegPktInfo(73, 7, 1);
                RegPktInfos[257] = new RegPktInfo(73, 4, 0);
                RegPktInfos[258] = new RegPktInfo(73, 4, 1);
                // Subpage 9 follows subpage 4 at 259 and 260, beginning the 9, 10, 11, 8 group,
                // again with each subpage doubled for locations 0 and 1.
                RegPktInfos[259] = new RegPktInfo(73, 9, 0);
                RegPktInfos[260] = new RegPktInfo(73, 9, 1);
                RegPktInfos[261] = new RegPktInfo(73, 10, 0);
                RegPktInfos[262] = new RegPktInfo(73, 10, 1);
                RegPktInfos[263] = new RegPktInfo(73, 11, 0);
                RegPktInfos[264] = new RegPktInfo(73, 11, 1);
                RegPktInfos[265] = new RegPktInfo(73, 8, 0);
                RegPktInfos[266] = new RegPktInfo(73, 8, 1);
                // Subpages 16 to 19 come in plain order, but subpage 24 is placed before 20 to 23,
                // at slots 275 and 276. The pairs for subpage 20 therefore start at 277.
                RegPktInfos[267] = new RegPktInfo(73, 16, 0);
                RegPktInfos[268] = new RegPktInfo(73, 16, 1);
                RegPktInfos[269] = new RegPktInfo(73, 17, 0);
                RegPktInfos[270] = new RegPktInfo(73, 17, 1);
                RegPktInfos[271] = new RegPktInfo(73, 18, 0);
                RegPktInfos[272] = new RegPktInfo(73, 18, 1);
                RegPktInfos[273] = new RegPktInfo(73, 19, 0);
                RegPktInfos[274] = new RegPktInfo(73, 19, 1);
                RegPktInfos[275] = new RegPktInfo(73, 24, 0);
                RegPktInfos[276] = new RegPktInfo(73, 24, 1);
                RegPktInfos[277] = new RegPktInfo(73, 20, 0);
                RegPktInfos[278] = new RegPktInfo(73, 20, 1);
                RegPktInfos[279] = new RegPktInfo(73, 21, 0);
                RegPktInfos[280] = new RegPktInfo(73, 21, 1);
                RegPktInfos[281] = new RegPktInfo(73, 22, 0);
                RegPktInfos[282] = new RegPktInfo(73, 22, 1);
                RegPktInfos[283] = new RegPktInfo(73, 23, 0);
                RegPktInfos[284] = new RegPktInfo(73, 23, 1);
                RegPktInfos[285] = new RegPktInfo(73, 28, 0);
                RegPktInfos[286] = new RegPktInfo(73, 28, 1);
                RegPktInfos[287] = new RegPktInfo(73, 29, 0);
                RegPktInfos[288] = new RegPktInfo(73, 29, 1);
                RegPktInfos[289] = new RegPktInfo(73, 30, 0);
                RegPktInfos[290] = new RegPktInfo(73, 30, 1);
                RegPktInfos[291] = new RegPktInfo(73, 31, 0);
                RegPktInfos[292] = new RegPktInfo(73, 31, 1);
                RegPktInfos[293] = new RegPktInfo(73, 32, 0);
                RegPktInfos[294] = new RegPktInfo(73, 32, 1);
                // The paired part ends at 294 with subpage 32: 26 subpages × 2 locations = 52
                // slots from 243. Subpages 128 to 135 follow with one slot each at location 0, at
                // 295 + (subpage − 128), so subpage 135 is at 302.
                RegPktInfos[295] = new RegPktInfo(73, 128, 0);
                RegPktInfos[296] = new RegPktInfo(73, 129, 0);
                RegPktInfos[297] = new RegPktInfo(73, 130, 0);
                RegPktInfos[298] = new RegPktInfo(73, 131, 0);
                RegPktInfos[299] = new RegPktInfo(73, 132, 0);
                RegPktInfos[300] = new RegPktInfo(73, 133, 0);
                RegPktInfos[301] = new RegPktInfo(73, 134, 0);
                RegPktInfos[302] = new RegPktInfo(73, 135, 0);

                // Pages 74 - 75
                RegPktInfos[303] = new RegPktInfo(74, 8, 0);
                // Pages 74 and 75 take four slots each, with subpages 8, 16, 20 and 24, filling
                // 303 to 310.
                RegPktInfos[304] = new RegPktInfo(74, 16, 0);
                RegPktInfos[305] = new RegPktInfo(74, 20, 0);
                RegPktInfos[306] = new RegPktInfo(74, 24, 0);
                RegPktInfos[307] = new RegPktInfo(75, 8, 0);
                RegPktInfos[308] = new RegPktInfo(75, 16, 0);
                RegPktInfos[309] = new RegPktInfo(75, 20, 0);
                RegPktInfos[310] = new RegPktInfo(75, 24, 0);

                // Page 69, locations 0 and 1
                RegPktInfos[311] = new RegPktInfo(69, 1, 0);
                // Page 69's block repeats page 73's block slot for slot, 68 positions later. For
                // every index i from 243 to 302, the entry at i + 68 has the same second and third
                // arguments with 69 as the page. For example, 243 holds (73, 1, 0) and 311 holds
                // (69, 1, 0); 302 holds (73, 135, 0) and 370 holds (69, 135, 0).
                RegPktInfos[312] = new RegPktInfo(69, 1, 1);
                RegPktInfos[313] = new RegPktInfo(69, 2, 0);
                RegPktInfos[314] = new RegPktInfo(69, 2, 1);
                RegPktInfos[315] = new RegPktInfo(69, 3, 0);
                RegPktInfos[316] = new RegPktInfo(69, 3, 1);
                RegPktInfos[317] = new RegPktInfo(69, 0, 0);
                RegPktInfos[318] = new RegPktInfo(69, 0, 1);
                RegPktInfos[319] = new RegPktInfo(69, 5, 0);
                RegPktInfos[320] = new RegPktInfo(69, 5, 1);
                RegPktInfos[321] = new RegPktInfo(69, 6, 0);
                RegPktInfos[322] = new RegPktInfo(69, 6, 1);
                RegPktInfos[323] = new RegPktInfo(69, 7, 0);
                RegPktInfos[324] = new RegPktInfo(69, 7, 1);
                RegPktInfos[325] = new RegPktInfo(69, 4, 0);
                RegPktInfos[326] = new RegPktInfo(69, 4, 1);
                RegPktInfos[327] = new RegPktInfo(69, 9, 0);
                RegPktInfos[328] = new RegPktInfo(69, 9, 1);
                RegPktInfos[329] = new RegPktInfo(69, 10, 0);
                RegPktInfos[330] = new RegPktInfo(69, 10, 1);
                RegPktInfos[331] = new RegPktInfo(69, 11, 0);
                RegPktInfos[332] = new RegPktInfo(69, 11, 1);
                RegPktInfos[333] = new RegPktInfo(69, 8, 0);
                RegPktInfos[334] = new RegPktInfo(69, 8, 1);
                RegPktInfos[335] = new RegPktInfo(69, 16, 0);
                RegPktInfos[336] = new RegPktInfo(69, 16, 1);
                RegPktInfos[337] = new RegPktInfo(69, 17, 0);
                RegPktInfos[338] = new RegPktInfo(69, 17, 1);
                RegPktInfos[339] = new RegPktInfo(69, 18, 0);
                RegPktInfos[340] = new RegPktInfo(69, 18, 1);
                RegPktInfos[341] = new RegPktInfo(69, 19, 0);
                RegPktInfos[342] = new RegPktInfo(69, 19, 1);
                RegPktInfos[343] = new RegPktInfo(69, 24, 0);
                RegPktInfos[344] = new RegPktInfo(69, 24, 1);
                RegPktInfos[345] = new RegPktInfo(69, 20, 0);
                RegPktInfos[346] = new RegPktInfo(69, 20, 1);
                RegPktInfos[347] = new RegPktInfo(69, 21, 0);
                RegPktInfos[348] = new RegPktInfo(69, 21, 1);
                RegPktInfos[349] = new RegPktInfo(69, 22, 0);
                RegPktInfos[350] = new RegPktInfo(69, 22, 1);
                RegPktInfos[351] = new RegPktInfo(69, 23, 0);
                RegPktInfos[352] = new RegPktInfo(69, 23, 1);
                RegPktInfos[353] = new RegPktInfo(69, 28, 0);
                RegPktInfos[354] = new RegPktInfo(69, 28, 1);
                RegPktInfos[355] = new RegPktInfo(69, 29, 0);
                RegPktInfos[356] = new RegPktInfo(69, 29, 1);
                RegPktInfos[357] = new RegPktInfo(69, 30, 0);
                RegPktInfos[358] = new RegPktInfo(69, 30, 1);
                RegPktInfos[359] = new RegPktInfo(69, 31, 0);
                RegPktInfos[360] = new RegPktInfo(69, 31, 1);
                RegPktInfos[361] = new RegPktInfo(69, 32, 0);
                RegPktInfos[362] = new RegPktInfo(69, 32, 1);
                // As on page 73, subpages 128 to 135 are single-location entries at location 0,
                // here at 363 to 370.
                RegPktInfos[363] = new RegPktInfo(69, 128, 0);
                RegPktInfos[364] = new RegPktInfo(69, 129, 0);
                RegPktInfos[365] = new RegPktInfo(69, 130, 0);
                RegPktInfos[366] = new RegPktInfo(69, 131, 0);
                RegPktInfos[367] = new RegPktInfo(69, 132, 0);
                RegPktInfos[368] = new RegPktInfo(69, 133, 0);
                RegPktInfos[369] = new RegPktInfo(69, 134, 0);
                RegPktInfos[370] = new RegPktInfo(69, 135, 0);

                // Pages 70 - 71
                RegPktInfos[371] = new RegPktInfo(70, 8, 0);
                // Pages 70 and 71 follow the same 68-slot correspondence with pages 74 and 75.
                // Slot 303 (74, 8, 0) corresponds to 371 (70, 8, 0), and 310 (75, 24, 0) to 378
                // (71, 24, 0).
                RegPktInfos[372] = new RegPktInfo(70, 16, 0);
                RegPktInfos[373] = new RegPktInfo(70, 20, 0);
                RegPktInfos[374] = new RegPktInfo(70, 24, 0);
                RegPktInfos[375] = new RegPktInfo(71, 8, 0);
                RegPktInfos[376] = new RegPktInfo(71, 16, 0);
                RegPktInfos[377] = new RegPktInfo(71, 20, 0);
                RegPktInfos[378] = new RegPktInfo(71, 24, 0);

                // Page 65, subpages 104 - 111
                RegPktInfos[379] = new RegPktInfo(65, 104, 0);
                // These eight slots hold page 65 subpages 104 to 111 in ascending order, with
                // index = 379 + (subpage − 104), so subpage 111 is at 386. They sit after pages 69
                // to 71, not next to the run for subpages 112 to 255.
                RegPktInfos[380] = new RegPktInfo(65, 105, 0);
                RegPktInfos[381] = new RegPktInfo(65, 106, 0);
                RegPktInfos[382] = new RegPktInfo(65, 107, 0);
                RegPktInfos[383] = new RegPktInfo(65, 108, 0);
                RegPktInfos[384] = new RegPktInfo(65, 109, 0);
                RegPktInfos[385] = new RegPktInfo(65, 110, 0);
                RegPktInfos[386] = new RegPktInfo(65, 111, 0);

                // Page 32
                RegPktInfos[387] = new RegPktInfo(32, 0, 0);
                // Page 32 takes 58 slots, 387 to 444, all at location 0, in ascending subpage
                // order with gaps. The subpages are 0 and 1, then 4 to 10, 12, 15 to 18, 20, 22,
                // 24, 32, 33, 40, 41, 44 to 66, 72 to 75 and 80 to 89. Because of the gaps, an
                // index has to be looked up in the list; it cannot be computed from the subpage.
                RegPktInfos[388] = new RegPktInfo(32, 1, 0);
                RegPktInfos[389] = new RegPktInfo(32, 4, 0);
                RegPktInfos[390] = new RegPktInfo(32, 5, 0);
                RegPktInfos[391] = new RegPktInfo(32, 6, 0);
                RegPktInfos[392] = new RegPktInfo(32, 7, 0);
                RegPktInfos[393] = new RegPktInfo(32, 8, 0);
                RegPktInfos[394] = new RegPktInfo(32, 9, 0);
                RegPktInfos[395] = new RegPktInfo(32, 10, 0);
                RegPktInfos[396] = new RegPktInfo(32, 12, 0);
                RegPktInfos[397] = new RegPktInfo(32, 15, 0);
                RegPktInfos[398] = new RegPktInfo(32, 16, 0);
                RegPktInfos[399] = new RegPktInfo(32, 17, 0);
                RegPktInfos[400] = new RegPktInfo(32, 18, 0);
                RegPktInfos[401] = new RegPktInfo(32, 20, 0);
                RegPktInfos[402] = new RegPktInfo(32, 22, 0);
                RegPktInfos[403] = new RegPktInfo(32, 24, 0);
                RegPktInfos[404] = new RegPktInfo(32, 32, 0);
                RegPktInfos[405] = new RegPktInfo(32, 33, 0);
                RegPktInfos[406] = new RegPktInfo(32, 40, 0);
                RegPktInfos[407] = new RegPktInfo(32, 41, 0);
                // Subpages 44 to 66 run without gaps from index 408 to 430, so within that stretch
                // index = 364 + subpage. Subpage 60, for example, is at 424.
                RegPktInfos[408] = new RegPktInfo(32, 44, 0);
                RegPktInfos[409] = new RegPktInfo(32, 45, 0);
                RegPktInfos[410] = new RegPktInfo(32, 46, 0);
                RegPktInfos[411] = new RegPktInfo(32, 47, 0);
                RegPktInfos[412] = new RegPktInfo(32, 48, 0);
                RegPktInfos[413] = new RegPktInfo(32, 49, 0);
                RegPktInfos[414] = new RegPktInfo(32, 50, 0);
                RegPktInfos[415] = new RegPktInfo(32, 51, 0);
                RegPktInfos[416] = new RegPktInfo(32, 52, 0);
                RegPktInfos[417] = new RegPktInfo(32, 53, 0);
                RegPktInfos[418] = new RegPktInfo(32, 54, 0);
                RegPktInfos[419] = new RegPktInfo(32, 55, 0);
                RegPktInfos[420] = new RegPktInfo(32, 56, 0);
                RegPktInfos[421] = new RegPktInfo(32, 57, 0);
                RegPktInfos[422] = new RegPktInfo(32, 58, 0);
                RegPktInfos[423] = new RegPktInfo(32, 59, 0);
                RegPktInfos[424] = new RegPktInfo(32, 60, 0);
                RegPktInfos[425] = new RegPktInfo(32, 61, 0);
                RegPktInfos[426] = new RegPktInfo(32, 62, 0);
                RegPktInfos[427] = new RegPktInfo(32, 63, 0);
                RegPktInfos[428] = new RegPktInfo(32, 64, 0);
                RegPktInfos[429] = new RegPktInfo(32, 65, 0);
                RegPktInfos[430] = new RegPktInfo(32, 66, 0);
                RegPktInfos[431] = new RegPktInfo(32, 72, 0);
                RegPktInfos[432] = new RegPktInfo(32, 73, 0);
                RegPktInfos[433] = new RegPktInfo(32, 74, 0);
                RegPktInfos[434] = new RegPktInfo(32, 75, 0);
                // Subpages 80 to 89 close page 32 at 435 to 444, where index = 355 + subpage.
                RegPktInfos[435] = new RegPktInfo(32, 80, 0);
                RegPktInfos[436] = new RegPktInfo(32, 81, 0);
                RegPktInfos[437] = new RegPktInfo(32, 82, 0);
                RegPktInfos[438] = new RegPktInfo(32, 83, 0);
                RegPktInfos[439] = new RegPktInfo(32, 84, 0);
                RegPktInfos[440] = new RegPktInfo(32, 85, 0);
                RegPktInfos[441] = new RegPktInfo(32, 86, 0);
                RegPktInfos[442] = new RegPktInfo(32, 87, 0);
                RegPktInfos[443] = new RegPktInfo(32, 88, 0);
                RegPktInfos[444] = new RegPktInfo(32, 89, 0);

                // Page 2
                RegPktInfos[445] = new RegPktInfo(2, 0, 0);
                // Page 2 takes 30 slots: subpages 0 to 8 at 445 to 453, and subpages 16 to 36 at
                // 454 to 474. In the first run index = 445 + subpage. In the second run index =
                // 438 + subpage, so subpage 30 is at 468.
                RegPktInfos[446] = new RegPktInfo(2, 1, 0);
                RegPktInfos[447] = new RegPktInfo(2, 2, 0);
                RegPktInfos[448] = new RegPktInfo(2, 3, 0);
                RegPktInfos[449] = new RegPktInfo(2, 4, 0);
                RegPktInfos[450] = new RegPktInfo(2, 5, 0);
                RegPktInfos[451] = new RegPktInfo(2, 6, 0);
                RegPktInfos[452] = new RegPktInfo(2, 7, 0);
                RegPktInfos[453] = new RegPktInfo(2, 8, 0);
                RegPktInfos[454] = new RegPktInfo(2, 16, 0);
                RegPktInfos[455] = new RegPktInfo(2, 17, 0);
                RegPktInfos[456] = new RegPktInfo(2, 18, 0);
                RegPktInfos[457] = new RegPktInfo(2, 19, 0);
                RegPktInfos[458] = new RegPktInfo(2, 20, 0);
                RegPktInfos[459] = new RegPktInfo(2, 21, 0);
                RegPktInfos[460] = new RegPktInfo(2, 22, 0);
                RegPktInfos[461] = new RegPktInfo(2, 23, 0);
                RegPktInfos[462] = new RegPktInfo(2, 24, 0);
                RegPktInfos[463] = new RegPktInfo(2, 25, 0);
                RegPktInfos[464] = new RegPktInfo(2, 26, 0);
                RegPktInfos[465] = new RegPktInfo(2, 27, 0);
                RegPktInfos[466] = new RegPktInfo(2, 28, 0);
                RegPktInfos[467] = new RegPktInfo(2, 29, 0);
                RegPktInfos[468] = new RegPktInfo(2, 30, 0);
                RegPktInfos[469] = new RegPktInfo(2, 31, 0);
                RegPktInfos[470] = new RegPktInfo(2, 32, 0);
                RegPktInfos[471] = new RegPktInfo(2, 33, 0);
                RegPktInfos[472] = new RegPktInfo(2, 34, 0);
                RegPktInfos[473] = new RegPktInfo(2, 35, 0);
                RegPktInfos[474] = new RegPktInfo(2, 36, 0);

                // Pages 3, 4, 20, 24, 28
                RegPktInfos[475] = new RegPktInfo(3, 0, 7);
                // This block mixes five pages in 17 slots, 475 to 491, with three different third
                // arguments. Both page 3 entries use 7, all four page 28 entries use 6, and pages
                // 4, 20 and 24 use 0.
                RegPktInfos[476] = new RegPktInfo(3, 1, 7);
                RegPktInfos[477] = new RegPktInfo(4, 0, 0);
                RegPktInfos[478] = new RegPktInfo(4, 1, 0);
                // Page 4 lists subpages 0, 1 and 3, so slot 479 holds subpage 3, directly after
                // subpage 1.
                RegPktInfos[479] = new RegPktInfo(4, 3, 0);
                // Pages 20 and 24 each cover subpages 0 to 3 at location 0, four slots apiece,
                // starting at 480 and 484.
                RegPktInfos[480] = new RegPktInfo(20, 0, 0);
                RegPktInfos[481] = new RegPktInfo(20, 1, 0);
                RegPktInfos[482] = new RegPktInfo(20, 2, 0);
                RegPktInfos[483] = new RegPktInfo(20, 3, 0);
                RegPktInfos[484] = new RegPktInfo(24, 0, 0);
                RegPktInfos[485] = new RegPktInfo(24, 1, 0);
                RegPktInfos[486] = new RegPktInfo(24, 2, 0);
                RegPktInfos[487] = new RegPktInfo(24, 3, 0);
                // Page 28 also covers subpages 0 to 3, at 488 to 491, but with 6 as its third
                // argument.
                RegPktInfos[488] = new RegPktInfo(28, 0, 6);
                RegPktInfos[489] = new RegPktInfo(28, 1, 6);
                RegPktInfos[490] = new RegPktInfo(28, 2, 6);
                RegPktInfos[491] = new RegPktInfo(28, 3, 6);

                // Page 16
                RegPktInfos[492] = new RegPktInfo(16, 4, 0);
                // Page 16's ten slots start with subpages 4 and 5 at location 0. Subpages 0 to 3
                // then follow at location 3 and again at location 4. In those last two groups
                // index = 494 + 4 × (location − 3) + subpage, so subpage 2 at location 4 is 494 +
                // 4 + 2 = 500.
                RegPktInfos[493] = new RegPktInfo(16, 5, 0);
                RegPktInfos[494] = new RegPktInfo(16, 0, 3);
                RegPktInfos[495] = new RegPktInfo(16, 1, 3);
                RegPktInfos[496] = new RegPktInfo(16, 2, 3);
                RegPktInfos[497] = new RegPktInfo(16, 3, 3);
                RegPktInfos[498] = new RegPktInfo(16, 0, 4);
                RegPktInfos[499] = new RegPktInfo(16, 1, 4);
                RegPktInfos[500] = new RegPktInfo(16, 2, 4);
                RegPktInfos[501] = new RegPktInfo(16, 3, 4);

                // Pages 17, 21, 25, 29
                RegPktInfos[502] = new RegPktInfo(17, 0, 0);
                // Each group of three in this block covers subpages 0, 1 and 2 in order, so index
                // = 502 + 3 × group + subpage. Group 3 is page 21, so page 21 subpage 2 is 502 + 9
                // + 2 = 513. The last group, 7, starts at 523.
                RegPktInfos[503] = new RegPktInfo(17, 1, 0);
                RegPktInfos[504] = new RegPktInfo(17, 2, 0);
                RegPktInfos[505] = new RegPktInfo(17, 0, 255);
                RegPktInfos[506] = new RegPktInfo(17, 1, 255);
                RegPktInfos[507] = new RegPktInfo(17, 2, 255);
                RegPktInfos[508] = new RegPktInfo(17, 0, 255);
                RegPktInfos[509] = new RegPktInfo(17, 1, 255);
                RegPktInfos[510] = new RegPktInfo(17, 2, 255);
                RegPktInfos[511] = new RegPktInfo(21, 0, 0);
                RegPktInfos[512] = new RegPktInfo(21, 1, 0);
                RegPktInfos[513] = new RegPktInfo(21, 2, 0);
                RegPktInfos[514] = new RegPktInfo(25, 0, 0);
                RegPktInfos[515] = new RegPktInfo(25, 1, 0);
                RegPktInfos[516] = new RegPktInfo(25, 2, 0);
                // Page 29 carries 6 as its third argument, just as page 28 does in the earlier
                // block, while pages 21 and 25 use 0.
                RegPktInfos[517] = new RegPktInfo(29, 0, 6);
                RegPktInfos[518] = new RegPktInfo(29, 1, 6);
                RegPktInfos[519] = new RegPktInfo(29, 2, 6);
                // Page 17's groups are split. Its location 0 group and two groups with third
                // argument 255 come first, at 502 to 510. Its location 3 and location 4 groups are
                // placed after page 29, at 520 to 525.
                RegPktInfos[520] = new RegPktInfo(17, 0, 3);
                RegPktInfos[521] = new RegPktInfo(17, 1, 3);
                RegPktInfos[522] = new RegPktInfo(17, 2, 3);
                RegPktInfos[523] = new RegPktInfo(17, 0, 4);
                RegPktInfos[524] = new RegPktInfo(17, 1, 4);
                RegPktInfos[525] = new RegPktInfo(17, 2, 4);

                // Page 128
                RegPktInfos[526] = new RegPktInfo(128, 0, 2);
                // Page 128 takes 48 slots: six subpages, 0 to 5, each repeated eight times with
                // location 2. The eight slots of a group are separate objects at separate
                // positions, built from the same three arguments. The first slot of subpage s is
                // 526 + 8 × s, so subpage 3 starts at 550 and subpage 5 at 566.
                RegPktInfos[527] = new RegPktInfo(128, 0, 2);
                RegPktInfos[528] = new RegPktInfo(128, 0, 2);
                RegPktInfos[529] = new RegPktInfo(128, 0, 2);
                RegPktInfos[530] = new RegPktInfo(128, 0, 2);
                RegPktInfos[531] = new RegPktInfo(128, 0, 2);
                RegPktInfos[532] = new RegPktInfo(128, 0, 2);
                RegPktInfos[533] = new RegPktInfo(128, 0, 2);
                RegPktInfos[534] = new RegPktInfo(128, 1, 2);
                RegPktInfos[535] = new RegPktInfo(128, 1, 2);
                RegPktInfos[536] = new RegPktInfo(128, 1, 2);
                RegPktInfos[537] = new RegPktInfo(128, 1, 2);
                RegPktInfos[538] = new RegPktInfo(128, 1, 2);
                RegPktInfos[539] = new RegPktInfo(128, 1, 2);
                RegPktInfos[540] = new RegPktInfo(128, 1, 2);
                RegPktInfos[541] = new RegPktInfo(128, 1, 2);
                // Subpage 2's eight slots start at 542 = 526 + 8 × 2 and end at 549.
                RegPktInfos[542] = new RegPktInfo(128, 2, 2);
                RegPktInfos[543] = new RegPktInfo(128, 2, 2);
                RegPktInfos[544] = new RegPktInfo(128, 2, 2);
                RegPktInfos[545] = new RegPktInfo(128, 2, 2);
                RegPktInfos[546] = new RegPktInfo(128, 2, 2);
                RegPktInfos[547] = new RegPktInfo(128, 2, 2);
                RegPktInfos[548] = new RegPktInfo(128, 2, 2);
                RegPktInfos[549] = new RegPktInfo(128, 2, 2);
                RegPktInfos[550] = new RegPktInfo(128, 3, 2);
                RegPktInfos[551] = new RegPktInfo(128, 3, 2);
                RegPktInfos[552] = new RegPktInfo(128, 3, 2);
                RegPktInfos[553] = new RegPktInfo(128, 3, 2);
                RegPktInfos[554] = new RegPktInfo(128, 3, 2);
                RegPktInfos[555] = new RegPktInfo(128, 3, 2);
                RegPktInfos[556] = new RegPktInfo(128, 3, 2);
                RegPktInfos[557] = new RegPktInfo(128, 3, 2);
                RegPktInfos[558] = new RegPktInfo(128, 4, 2);
                RegPktInfos[559] = new RegPktInfo(128, 4, 2);
                RegPktInfos[560] = new RegPktInfo(128, 4, 2);
                RegPktInfos[561] = new RegPktInfo(128, 4, 2);
                RegPktInfos[562] = new RegPktInfo(128, 4, 2);
                RegPktInfos[563] = new RegPktInfo(128, 4, 2);
                RegPktInfos[564] = new RegPktInfo(128, 4, 2);
                RegPktInfos[565] = new RegPktInfo(128, 4, 2);
                RegPktInfos[566] = new RegPktInfo(128, 5, 2);
                RegPktInfos[567] = new RegPktInfo(128, 5, 2);
                RegPktInfos[568] = new RegPktInfo(128, 5, 2);
                RegPktInfos[569] = new RegPktInfo(128, 5, 2);
                RegPktInfos[570] = new RegPktInfo(128, 5, 2);
                RegPktInfos[571] = new RegPktInfo(128, 5, 2);
                RegPktInfos[572] = new RegPktInfo(128, 5, 2);
                RegPktInfos[573] = new RegPktInfo(128, 5, 2);

                // Page 129
                RegPktInfos[574] = new RegPktInfo(129, 0, 2);
                // Page 129 uses the same eight-per-subpage layout for subpages 0 to 10, which is
                // 88 slots from 574 to 661. The first slot of subpage s is 574 + 8 × s, so subpage
                // 10 starts at 654. Within a group, only the slot number tells the entries apart.
                RegPktInfos[575] = new RegPktInfo(129, 0, 2);
                RegPktInfos[576] = new RegPktInfo(129, 0, 2);
                RegPktInfos[577] = new RegPktInfo(129, 0, 2);
                RegPktInfos[578] = new RegPktInfo(129, 0, 2);
                RegPktInfos[579] = new RegPktInfo(129, 0, 2);
                RegPktInfos[580] = new RegPktInfo(129, 0, 2);
                RegPktInfos[581] = new RegPktInfo(129, 0, 2);
                RegPktInfos[582] = new RegPktInfo(129, 1, 2);
                RegPktInfos[583] = new RegPktInfo(129, 1, 2);
                RegPktInfos[584] = new RegPktInfo(129, 1, 2);
                RegPktInfos[585] = new RegPktInfo(129, 1, 2);
                RegPktInfos[586] = new RegPktInfo(129, 1, 2);
                RegPktInfos[587] = new RegPktInfo(129, 1, 2);
                RegPktInfos[588] = new RegPktInfo(129, 1, 2);
                RegPktInfos[589] = new RegPktInfo(129, 1, 2);
                RegPktInfos[590] = new RegPktInfo(129, 2, 2);
                RegPktInfos[591] = new RegPktInfo(129, 2, 2);
                RegPktInfos[592] = new RegPktInfo(129, 2, 2);
                RegPktInfos[593] = new RegPktInfo(129, 2, 2);
                RegPktInfos[594] = new RegPktInfo(129, 2, 2);
                RegPktInfos[595] = new RegPktInfo(129, 2, 2);
                RegPktInfos[596] = new RegPktInfo(129, 2, 2);
                RegPktInfos[597] = new RegPktInfo(129, 2, 2);
                RegPktInfos[598] = new RegPktInfo(129, 3, 2);
                RegPktInfos[599] = new RegPktInfo(129, 3, 2);
                RegPktInfos[600] = new RegPktInfo(129, 3, 2);
                RegPktInfos[601] = new RegPktInfo(129, 3, 2);
                RegPktInfos[602] = new RegPktInfo(129, 3, 2);
                RegPktInfos[603] = new RegPktInfo(129, 3, 2);
                RegPktInfos[604] = new RegPktInfo(129, 3, 2);
                RegPktInfos[605] = new RegPktInfo(129, 3, 2);
                RegPktInfos[606] = new RegPktInfo(129, 4, 2);
                RegPktInfos[607] = new RegPktInfo(129, 4, 2);
                RegPktInfos[608] = new RegPktInfo(129, 4, 2);
                RegPktInfos[609] = new RegPktInfo(129, 4, 2);
                RegPktInfos[610] = new RegPktInfo(129, 4, 2);
                RegPktInfos[611] = new RegPktInfo(129, 4, 2);
                RegPktInfos[612] = new RegPktInfo(129, 4, 2);
                RegPktInfos[613] = new RegPktInfo(129, 4, 2);
                RegPktInfos[614] = new RegPktInfo(129, 5, 2);
                RegPktInfos[615] = new RegPktInfo(129, 5, 2);
                RegPktInfos[616] = new RegPktInfo(129, 5, 2);
                RegPktInfos[617] = new RegPktInfo(129, 5, 2);
                RegPktInfos[618] = new RegPktInfo(129, 5, 2);
                RegPktInfos[619] = new RegPktInfo(129, 5, 2);
                RegPktInfos[620] = new RegPktInfo(129, 5, 2);
                RegPktInfos[621] = new RegPktInfo(129, 5, 2);
                RegPktInfos[622] = new RegPktInfo(129, 6, 2);
                RegPktInfos[623] = new RegPktInfo(129, 6, 2);
                RegPktInfos[624] = new RegPktInfo(129, 6, 2);
                RegPktInfos[625] = new RegPktInfo(129, 6, 2);
                RegPktInfos[626] = new RegPktInfo(129, 6, 2);
                RegPktInfos[627] = new RegPktInfo(129, 6, 2);
                RegPktInfos[628] = new RegPktInfo(129, 6, 2);
                RegPktInfos[629] = new RegPktInfo(129, 6, 2);
                RegPktInfos[630] = new RegPktInfo(129, 7, 2);
                RegPktInfos[631] = new RegPktInfo(129, 7, 2);
                RegPktInfos[632] = new RegPktInfo(129, 7, 2);
                RegPktInfos[633] = new RegPktInfo(129, 7, 2);
                RegPktInfos[634] = new RegPktInfo(129, 7, 2);
                RegPktInfos[635] = new RegPktInfo(129, 7, 2);
                RegPktInfos[636] = new RegPktInfo(129, 7, 2);
                RegPktInfos[637] = new RegPktInfo(129, 7, 2);
                // Subpage 8 of page 129 starts at 638 = 574 + 8 × 8. Subpages 6 to 10 appear on
                // page 129, while page 128's groups stop at subpage 5.
                RegPktInfos[638] = new RegPktInfo(129, 8, 2);
                RegPktInfos[639] = new RegPktInfo(129, 8, 2);
                RegPktInfos[640] = new RegPktInfo(129, 8, 2);
                RegPktInfos[641] = new RegPktInfo(129, 8, 2);
                RegPktInfos[642] = new RegPktInfo(129, 8, 2);
                RegPktInfos[643] = new RegPktInfo(129, 8, 2);
                RegPktInfos[644] = new RegPktInfo(129, 8, 2);
                RegPktInfos[645] = new RegPktInfo(129, 8, 2);
                RegPktInfos[646] = new RegPktInfo(129, 9, 2);
                RegPktInfos[647] = new RegPktInfo(129, 9, 2);
                RegPktInfos[648] = new RegPktInfo(129, 9, 2);
                RegPktInfos[649] = new RegPktInfo(129, 9, 2);
                RegPktInfos[650] = new RegPktInfo(129, 9, 2);
                RegPktInfos[651] = new RegPktInfo(129, 9, 2);
                RegPktInfos[652] = new RegPktInfo(129, 9, 2);
                RegPktInfos[653] = new RegPktInfo(129, 9, 2);
                RegPktInfos[654] = new RegPktInfo(129, 10, 2);
                RegPktInfos[655] = new RegPktInfo(129, 10, 2);
                RegPktInfos[656] = new RegPktInfo(129, 10, 2);
                RegPktInfos[657] = new RegPktInfo(129, 10, 2);
                RegPktInfos[658] = new RegPktInfo(129, 10, 2);
                RegPktInfos[659] = new RegPktInfo(129, 10, 2);
                RegPktInfos[660] = new RegPktInfo(129, 10, 2);
                RegPktInfos[661] = new RegPktInfo(129, 10, 2);

                // Page 130
                RegPktInfos[662] = new RegPktInfo(130, 0, 2);
                // Page 130 lists subpages 0, 1 and 2 twice in a row, at 662 to 664 and again at
                // 665 to 667, all with location 2. Here the repetition is by a sequence of three
                // rather than by runs of one subpage.
                RegPktInfos[663] = new RegPktInfo(130, 1, 2);
                RegPktInfos[664] = new RegPktInfo(130, 2, 2);
                RegPktInfos[665] = new RegPktInfo(130, 0, 2);
                RegPktInfos[666] = new RegPktInfo(130, 1, 2);
                RegPktInfos[667] = new RegPktInfo(130, 2, 2);

                // Page 160
                RegPktInfos[668] = new RegPktInfo(160, 0, 0);
                // Page 160 has two slots, both with subpage 0: location 0 at 668 and location 5 at
                // 669.
                RegPktInfos[669] = new RegPktInfo(160, 0, 5);

                // Page 161
                RegPktInfos[670] = new RegPktInfo(161, 0, 0);
                // Page 161 takes 184 slots, 670 to 853, in three layouts, each covering subpages 0
                // to 7. At location 0, each subpage has two adjacent slots starting at 670 + 2 ×
                // s, so subpage 7 is at 684 and 685. At location 5, each subpage has one slot at
                // 686 + s. At location 2, each subpage has twenty slots.
                RegPktInfos[671] = new RegPktInfo(161, 0, 0);
                RegPktInfos[672] = new RegPktInfo(161, 1, 0);
                RegPktInfos[673] = new RegPktInfo(161, 1, 0);
                RegPktInfos[674] = new RegPktInfo(161, 2, 0);
                RegPktInfos[675] = new RegPktInfo(161, 2, 0);
                RegPktInfos[676] = new RegPktInfo(161, 3, 0);
                RegPktInfos[677] = new RegPktInfo(161, 3, 0);
                RegPktInfos[678] = new RegPktInfo(161, 4, 0);
                RegPktInfos[679] = new RegPktInfo(161, 4, 0);
                RegPktInfos[680] = new RegPktInfo(161, 5, 0);
                RegPktInfos[681] = new RegPktInfo(161, 5, 0);
                RegPktInfos[682] = new RegPktInfo(161, 6, 0);
                RegPktInfos[683] = new RegPktInfo(161, 6, 0);
                RegPktInfos[684] = new RegPktInfo(161, 7, 0);
                RegPktInfos[685] = new RegPktInfo(161, 7, 0);
                RegPktInfos[686] = new RegPktInfo(161, 0, 5);
                // The location 5 run has one slot per subpage, so subpage 3 is at 689 and subpage
                // 7 at 693.
                RegPktInfos[687] = new RegPktInfo(161, 1, 5);
                RegPktInfos[688] = new RegPktInfo(161, 2, 5);
                RegPktInfos[689] = new RegPktInfo(161, 3, 5);
                RegPktInfos[690] = new RegPktInfo(161, 4, 5);
                RegPktInfos[691] = new RegPktInfo(161, 5, 5);
                RegPktInfos[692] = new RegPktInfo(161, 6, 5);
                RegPktInfos[693] = new RegPktInfo(161, 7, 5);
                RegPktInfos[694] = new RegPktInfo(161, 0, 2);
                // Subpage 0 at location 2 fills twenty slots, 694 to 713. The first slot of
                // subpage s in this layout is 694 + 20 × s, so subpage 7 starts at 834. The 160
                // slots of this layout end at 853.
                RegPktInfos[695] = new RegPktInfo(161, 0, 2);
                RegPktInfos[696] = new RegPktInfo(161, 0, 2);
                RegPktInfos[697] = new RegPktInfo(161, 0, 2);
                RegPktInfos[698] = new RegPktInfo(161, 0, 2);
                RegPktInfos[699] = new RegPktInfo(161, 0, 2);
                RegPktInfos[700] = new RegPktInfo(161, 0, 2);
                RegPktInfos[701] = new RegPktInfo(161, 0, 2);
                RegPktInfos[702] = new RegPktInfo(161, 0, 2);
                RegPktInfos[703] = new RegPktInfo(161, 0, 2);
                RegPktInfos[704] = new RegPktInfo(161, 0, 2);
                RegPktInfos[705] = new RegPktInfo(161, 0, 2);
                RegPktInfos[706] = new RegPktInfo(161, 0, 2);
                RegPktInfos[707] = new RegPktInfo(161, 0, 2);
                RegPktInfos[708] = new RegPktInfo(161, 0, 2);
                RegPktInfos[709] = new RegPktInfo(161, 0, 2);
                RegPktInfos[710] = new RegPktInfo(161, 0, 2);
                RegPktInfos[711] = new RegPktInfo(161, 0, 2);
                RegPktInfos[712] = new RegPktInfo(161, 0, 2);
                RegPktInfos[713] = new RegPktInfo(161, 0, 2);
                RegPktInfos[714] = new RegPktInfo(161, 1, 2);
                RegPktInfos[715] = new RegPktInfo(161, 1, 2);
                RegPktInfos[716] = new RegPktInfo(161, 1, 2);
                RegPktInfos[717] = new RegPktInfo(161, 1, 2);
                RegPktInfos[718] = new RegPktInfo(161, 1, 2);
                RegPktInfos[719] = new RegPktInfo(161, 1, 2);
                RegPktInfos[720] = new RegPktInfo(161, 1, 2);
                RegPktInfos[721] = new RegPktInfo(161, 1, 2);
                RegPktInfos[722] = new RegPktInfo(161, 1, 2);
                RegPktInfos[723] = new RegPktInfo(161, 1, 2);
                RegPktInfos[724] = new RegPktInfo(161, 1, 2);
                RegPktInfos[725] = new RegPktInfo(161, 1, 2);
                RegPktInfos[726] = new RegPktInfo(161, 1, 2);
                RegPktInfos[727] = new RegPktInfo(161, 1, 2);
                RegPktInfos[728] = new RegPktInfo(161, 1, 2);
                RegPktInfos[729] = new RegPktInfo(161, 1, 2);
                RegPktInfos[730] = new RegPktInfo(161, 1, 2);
                RegPktInfos[731] = new RegPktInfo(161, 1, 2);
                RegPktInfos[732] = new RegPktInfo(161, 1, 2);
                RegPktInfos[733] = new RegPktInfo(161, 1, 2);
                RegPktInfos[734] = new RegPktInfo(161, 2, 2);
                RegPktInfos[735] = new RegPktInfo(161, 2, 2);
                RegPktInfos[736] = new RegPktInfo(161, 2, 2);
                RegPktInfos[737] = new RegPktInfo(161, 2, 2);
                RegPktInfos[738] = new RegPktInfo(161, 2, 2);
                RegPktInfos[739] = new RegPktInfo(161, 2, 2);
                RegPktInfos[740] = new RegPktInfo(161, 2, 2);
                RegPktInfos[741] = new RegPktInfo(161, 2, 2);
                RegPktInfos[742] = new RegPktInfo(161, 2, 2);
                RegPktInfos[743] = new RegPktInfo(161, 2, 2);
                RegPktInfos[744] = new RegPktInfo(161, 2, 2);
                RegPktInfos[745] = new RegPktInfo(161, 2, 2);
                RegPktInfos[746] = new RegPktInfo(161, 2, 2);
                RegPktInfos[747] = new RegPktInfo(161, 2, 2);
                RegPktInfos[748] = new RegPktInfo(161, 2, 2);
                RegPktInfos[749] = new RegPktInfo(161, 2, 2);
                RegPktInfos[750] = new RegPktInfo(161, 2, 2);
                RegPktInfos[751] = new RegPktInfo(161, 2, 2);
                RegPktInfos[752] = new RegPktInfo(161, 2, 2);
                RegPktInfos[753] = new RegPktInfo(161, 2, 2);
                // Subpage 3's group starts at 754 = 694 + 20 × 3, following the same twenty-slot
                // stride.
                RegPktInfos[754] = new RegPktInfo(161, 3, 2);
                RegPktInfos[755] = new RegPktInfo(161, 3, 2);
                RegPktInfos[756] = new RegPktInfo(161, 3, 2);
                RegPktInfos[757] = new RegPktInfo(161, 3, 2);
                RegPktInfos[758] = new RegPktInfo(161, 3, 2);
                RegPktInfos[759] = new RegPktInfo(161, 3, 2);
                RegPktInfos[760] = new RegPktInfo(161, 3, 2);
                RegPktInfos[761] = new RegPktInfo(161, 3, 2);
                RegPktInfos[762] = new RegPktInfo(161, 3, 2);
                RegPktInfos[763] = new RegPktInfo(161, 3, 2);
                RegPktInfos[764] = new RegPktInfo(161, 3, 2);
                RegPktInfos[765] = new RegPktInfo(161, 3, 2);
                RegPktInfos[766] = new RegPktInfo(161, 3, 2);
                RegPktInfos[767] = new RegPktInfo(161, 3, 2);
                RegPktInfos[768] = new RegPktInfo(161, 3, 2);
                RegPktInfos[769] = new RegPktInfo(161, 3, 2);
                RegPktInfos[770] = new RegPktInfo(161, 3, 2);
                RegPktInfos[771] = new RegPktInfo(161, 3, 2);
                RegPktInfos[772] = new RegPktInfo(161, 3, 2);
                RegPktInfos[773] = new RegPktInfo(161, 3, 2);
                RegPktInfos[774] = new RegPktInfo(161, 4, 2);
                RegPktInfos[775] = new RegPktInfo(161, 4, 2);
                RegPktInfos[776] = new RegPktInfo(161, 4, 2);
                RegPktInfos[777] = new RegPktInfo(161, 4, 2);
                RegPktInfos[778] = new RegPktInfo(161, 4, 2);
                RegPktInfos[779] = new RegPktInfo(161, 4, 2);
                RegPktInfos[780] = new RegPktInfo(161, 4, 2);
                RegPktInfos[781] = new RegPktInfo(161, 4, 2);
                RegPktInfos[782] = new RegPktInfo(161, 4, 2);
                RegPktInfos[783] = new RegPktInfo(161, 4, 2);
                RegPktInfos[784] = new RegPktInfo(161, 4, 2);
                RegPktInfos[785] = new RegPktInfo(161, 4, 2);
                RegPktInfos[786] = new RegPktInfo(161, 4, 2);
                RegPktInfos[787] = new RegPktInfo(161, 4, 2);
                RegPktInfos[788] = new RegPktInfo(161, 4, 2);
                RegPktInfos[789] = new RegPktInfo(161, 4, 2);
                RegPktInfos[790] = new RegPktInfo(161, 4, 2);
                RegPktInfos[791] = new RegPktInfo(161, 4, 2);
                RegPktInfos[792] = new RegPktInfo(161, 4, 2);
                RegPktInfos[793] = new RegPktInfo(161, 4, 2);
                // Subpage 5 at location 2 starts at 794 = 694 + 20 × 5 and runs through 813.
                RegPktInfos[794] = new RegPktInfo(161, 5, 2);
                RegPktInfos[795] = new RegPktInfo(161, 5, 2);
                RegPktInfos[796] = new RegPktInfo(161, 5, 2);
                RegPktInfos[797] = new RegPktInfo(161, 5, 2);
                RegPktInfos[798] = new RegPktInfo(161, 5, 2);
                RegPktInfos[799] = new RegPktInfo(161, 5, 2);
                RegPktInfos[800] = new RegPktInfo(161, 5, 2);
                RegPktInfos[801] = new RegPktInfo(161, 5, 2);
                RegPktInfos[802] = new RegPktInfo(161, 5, 2);
                RegPktInfos[803] = new RegPktInfo(161, 5, 2);
                RegPktInfos[804] = new RegPktInfo(161, 5, 2);
                RegPktInfos[805] = new RegPktInfo(161, 5, 2);
                RegPktInfos[806] = new RegPktInfo(161, 5, 2);
                RegPktInfos[807] = new RegPktInfo(161, 5, 2);
                RegPktInfos[808] = new RegPktInfo(161, 5, 2);
                RegPktInfos[809] = new RegPktInfo(161, 5, 2);
                RegPktInfos[810] = new RegPktInfo(161, 5, 2);
                RegPktInfos[811] = new RegPktInfo(161, 5, 2);
                RegPktInfos[812] = new RegPktInfo(161, 5, 2);
                RegPktInfos[813] = new RegPktInfo(161, 5, 2);
                RegPktInfos[814] = new RegPktInfo(161, 6, 2);
                RegPktInfos[815] = new RegPktInfo(161, 6, 2);
                RegPktInfos[816] = new RegPktInfo(161, 6, 2);
                RegPktInfos[817] = new RegPktInfo(161, 6, 2);
                RegPktInfos[818] = new RegPktInfo(161, 6, 2);
                RegPktInfos[819] = new RegPktInfo(161, 6, 2);
                RegPktInfos[820] = new RegPktInfo(161, 6, 2);
                RegPktInfos[821] = new RegPktInfo(161, 6, 2);
                RegPktInfos[822] = new RegPktInfo(161, 6, 2);
                RegPktInfos[823] = new RegPktInfo(161, 6, 2);
                RegPktInfos[824] = new RegPktInfo(161, 6, 2);
                RegPktInfos[825] = new RegPktInfo(161, 6, 2);
                RegPktInfos[826] = new RegPktInfo(161, 6, 2);
                RegPktInfos[827] = new RegPktInfo(161, 6, 2);
                RegPktInfos[828] = new RegPktInfo(161, 6, 2);
                RegPktInfos[829] = new RegPktInfo(161, 6, 2);
                RegPktInfos[830] = new RegPktInfo(161, 6, 2);
                RegPktInfos[831] = new RegPktInfo(161, 6, 2);
                RegPktInfos[832] = new RegPktInfo(161, 6, 2);
                RegPktInfos[833] = new RegPktInfo(161, 6, 2);
                RegPktInfos[834] = new RegPktInfo(161, 7, 2);
                RegPktInfos[835] = new RegPktInfo(161, 7, 2);
                RegPktInfos[836] = new RegPktInfo(161, 7, 2);
                RegPktInfos[837] = new RegPktInfo(161, 7, 2);
                RegPktInfos[838] = new RegPktInfo(161, 7, 2);
                RegPktInfos[839] = new RegPktInfo(161, 7, 2);
                RegPktInfos[840] = new RegPktInfo(161, 7, 2);
                RegPktInfos[841] = new RegPktInfo(161, 7, 2);
                RegPktInfos[842] = new RegPktInfo(161, 7, 2);
                RegPktInfos[843] = new RegPktInfo(161, 7, 2);
                RegPktInfos[844] = new RegPktInfo(161, 7, 2);
                RegPktInfos[845] = new RegPktInfo(161, 7, 2);
                RegPktInfos[846] = new RegPktInfo(161, 7, 2);
                RegPktInfos[847] = new RegPktInfo(161, 7, 2);
                RegPktInfos[848] = new RegPktInfo(161, 7, 2);
                RegPktInfos[849] = new RegPktInfo(161, 7, 2);
                RegPktInfos[850] = new RegPktInfo(161, 7, 2);
                RegPktInfos[851] = new RegPktInfo(161, 7, 2);
                RegPktInfos[852] = new RegPktInfo(161, 7, 2);
                RegPktInfos[853] = new RegPktInfo(161, 7, 2);

                // Pages 164 - 165
                RegPktInfos[854] = new RegPktInfo(164, 0, 0);
                // This block holds 50 slots, 854 to 903, mixing pages 164 and 165 with locations
                // 0, 5 and 6. It opens with eight slots of page 164, subpage 0, location 0 at 854
                // to 861. A single page 165, subpage 0, location 0 slot follows at 862.
                RegPktInfos[855] = new RegPktInfo(164, 0, 0);
                RegPktInfos[856] = new RegPktInfo(164, 0, 0);
                RegPktInfos[857] = new RegPktInfo(164, 0, 0);
                RegPktInfos[858] = new RegPktInfo(164, 0, 0);
                RegPktInfos[859] = new RegPktInfo(164, 0, 0);
                RegPktInfos[860] = new RegPktInfo(164, 0, 0);
                RegPktInfos[861] = new RegPktInfo(164, 0, 0);
                RegPktInfos[862] = new RegPktInfo(165, 0, 0);
                // Groups of eight at location 5 follow. Slots 863 to 870 and 879 to 886 both hold
                // page 164, subpage 0, location 5, with the eight page 165 subpages 16 to 23
                // between them.
                RegPktInfos[863] = new RegPktInfo(164, 0, 5);
                RegPktInfos[864] = new RegPktInfo(164, 0, 5);
                RegPktInfos[865] = new RegPktInfo(164, 0, 5);
                RegPktInfos[866] = new RegPktInfo(164, 0, 5);
                RegPktInfos[867] = new RegPktInfo(164, 0, 5);
                RegPktInfos[868] = new RegPktInfo(164, 0, 5);
                RegPktInfos[869] = new RegPktInfo(164, 0, 5);
                RegPktInfos[870] = new RegPktInfo(164, 0, 5);
                // Subpages 16 to 23 run consecutively here
                // at location 5.
                RegPktInfos[871] = new RegPktInfo(165, 16, 5);
                // In that run index = 871 + (subpage − 16), so subpage 20 is at 875 and subpage 23
                // at 878.
                RegPktInfos[872] = new RegPktInfo(165, 17, 5);
                RegPktInfos[873] = new RegPktInfo(165, 18, 5);
                RegPktInfos[874] = new RegPktInfo(165, 19, 5);
                RegPktInfos[875] = new RegPktInfo(165, 20, 5);
                RegPktInfos[876] = new RegPktInfo(165, 21, 5);
                RegPktInfos[877] = new RegPktInfo(165, 22, 5);
                RegPktInfos[878] = new RegPktInfo(165, 23, 5);
                RegPktInfos[879] = new RegPktInfo(164, 0, 5);
                RegPktInfos[880] = new RegPktInfo(164, 0, 5);
                RegPktInfos[881] = new RegPktInfo(164, 0, 5);
                RegPktInfos[882] = new RegPktInfo(164, 0, 5);
                RegPktInfos[883] = new RegPktInfo(164, 0, 5);
                RegPktInfos[884] = new RegPktInfo(164, 0, 5);
                RegPktInfos[885] = new RegPktInfo(164, 0, 5);
                RegPktInfos[886] = new RegPktInfo(164, 0, 5);
                // Page 165, subpage 0, location 5 fills another eight slots, 887 to 894. Location
                // 5 thus accounts for 32 of this block's 50 slots.
                RegPktInfos[887] = new RegPktInfo(165, 0, 5);
                RegPktInfos[888] = new RegPktInfo(165, 0, 5);
                RegPktInfos[889] = new RegPktInfo(165, 0, 5);
                RegPktInfos[890] = new RegPktInfo(165, 0, 5);
                RegPktInfos[891] = new RegPktInfo(165, 0, 5);
                RegPktInfos[892] = new RegPktInfo(165, 0, 5);
                RegPktInfos[893] = new RegPktInfo(165, 0, 5);
                RegPktInfos[894] = new RegPktInfo(165, 0, 5);
                // The location 6 run for page 164 covers subpages 0 to 7 once each from 895, with
                // index = 895 + subpage for subpages 0 to 5.
                RegPktInfos[895] = new RegPktInfo(164, 0, 6);
                RegPktInfos[896] = new RegPktInfo(164, 1, 6);
                RegPktInfos[897] = new RegPktInfo(164, 2, 6);
                RegPktInfos[898] = new RegPktInfo(164, 3, 6);
                RegPktInfos[899] = new RegPktInfo(164, 4, 6);
                RegPktInfos[900] = new RegPktInfo(164, 5, 6);
                // Subpages 7 and 6 appear in swapped order: slot 901 holds 7 and slot 902 holds 6.
                // The index = 895 + subpage rule of the preceding lines does not extend to these
                // two.
                RegPktInfos[901] = new RegPktInfo(164, 7, 6);
                RegPktInfos[902] = new RegPktInfo(164, 6, 6);
                // A single page 165, subpage 0, location 6 slot closes this block at 903.
                RegPktInfos[903] = new RegPktInfo(165, 0, 6);

                // The last two slots, 904 and 905, hold the same three arguments: 0, 0 and 255.
                // Index 905 is the highest one written, so the table uses 906 slots in all.
                RegPktInfos[904] = new RegPktInfo(0, 0, 255);
                RegPktInfos[905] = new RegPktInfo(0, 0, 255);

                //check 
                for (int i = 0; i < NumRegs; i++)
                {
                    // The scan runs to NumRegs, not to a fixed 906, so it checks exactly the slots
                    // the list was sized for. It stops at the first null slot, logs that index and
                    // returns. Later null slots are not reported, and the table is kept as it is,
                    // so the null guard will not rebuild it on a later call.
                    if (null == RegPktInfos[i])
                    {
                        // The entry is written with EventLogEntryType.Error, and the index is
                        // appended by string concatenation. A null slot at 600 would produce a
                        // message ending in ": 600".
                        LogWriteEntry(LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: " + i,
                                   System.Diagnostics.EventLogEntryType.Error);
                        // Returning here ends the method with no exception. The caller cannot tell
                        // this outcome from a complete table except through the log.
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception raised in the body, including one from the allocation or from the
                // list's indexer, becomes a single log entry built from its Message text, and the
                // exception is not rethrown. RegPktInfos keeps whatever was assigned before the
                // failure, and the null guard keeps that partial table on later calls.
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegPktInfo. " + e.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }
        #endregion
    }
}
