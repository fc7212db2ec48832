/*
 * Builds the table of MBRegPktInfo entries held in MBRegPktInfos for DDI9250. InitRegPktInfo
 * allocates a RegPktInfoList sized by NumRegs, then writes 429 entries, slots 0 through 428, each
 * from four literal constructor arguments. Later calls find the field non-null and return at once,
 * so the table is built at most once while MBRegPktInfos stays set. Any exception raised while
 * allocating or filling the table is caught and handed to LogWriteEntry instead of reaching the
 * caller. The slot index is the only key written here, and several slots share the same first
 * argument.
 */
using System;
using Siemens.Automation.PMC.Base.DOM;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes;


namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDI9250 : DDI
    {

        /// <summary>
        /// Takes no input and returns nothing; its only effect is assigning MBRegPktInfos and
        /// filling its slots. Every slot uses 3 as second argument except the last two, and 16 as
        /// third argument except slots 424 to 428. The fourth argument takes only the values 0, 1
        /// or -1. There is no loop or shared constant, so changing a group's pattern means editing
        /// each of its lines.
        /// </summary>
        private void InitRegPktInfo()
        {
            // The whole build sits in one try block. A failure at any slot stops the remaining
            // assignments and jumps to the catch at the end, so no slot after the failing one is
            // written.
            try
            {

                // Once MBRegPktInfos holds a list, the method returns without touching it, even if
                // an earlier failed call filled that list only partly. The field is assigned on
                // the next line, before any slot is written. A failure midway therefore leaves a
                // non-null field, and every later call keeps the partial table. To force a
                // rebuild, MBRegPktInfos has to be set to null first.
                if (null != MBRegPktInfos)
                    return;

                // The writes below reach index 428, so NumRegs has to allow at least 429 slots for
                // every assignment to succeed. If NumRegs is larger, slots from 429 up are left as
                // the list constructor made them. If the list rejects an index, the exception
                // lands in the catch below, and the slots before it stay filled.
                MBRegPktInfos = new RegPktInfoList(NumRegs);

                // Slots 0 through 27 take consecutive first values, 0x9d41 up to 0x9d5c, each with
                // the same 3, 16, 0 tail. Slot n here holds 0x9d41 + n: slot 10 holds 0x9d41 + 10
                // = 0x9d4b, and slot 27 holds 0x9d41 + 27 = 0x9d5c.
                MBRegPktInfos[0] = new MBRegPktInfo(0x9d41, 3, 16, 0);
                MBRegPktInfos[1] = new MBRegPktInfo(0x9d42, 3, 16, 0);
                MBRegPktInfos[2] = new MBRegPktInfo(0x9d43, 3, 16, 0);
                MBRegPktInfos[3] = new MBRegPktInfo(0x9d44, 3, 16, 0);
                MBRegPktInfos[4] = new MBRegPktInfo(0x9d45, 3, 16, 0);
                MBRegPktInfos[5] = new MBRegPktInfo(0x9d46, 3, 16, 0);
                MBRegPktInfos[6] = new MBRegPktInfo(0x9d47, 3, 16, 0);
                MBRegPktInfos[7] = new MBRegPktInfo(0x9d48, 3, 16, 0);
                MBRegPktInfos[8] = new MBRegPktInfo(0x9d49, 3, 16, 0);
                MBRegPktInfos[9] = new MBRegPktInfo(0x9d4a, 3, 16, 0);
                MBRegPktInfos[10] = new MBRegPktInfo(0x9d4b, 3, 16, 0);
                MBRegPktInfos[11] = new MBRegPktInfo(0x9d4c, 3, 16, 0);
                MBRegPktInfos[12] = new MBRegPktInfo(0x9d4d, 3, 16, 0);
                MBRegPktInfos[13] = new MBRegPktInfo(0x9d4e, 3, 16, 0);
                MBRegPktInfos[14] = new MBRegPktInfo(0x9d4f, 3, 16, 0);
                MBRegPktInfos[15] = new MBRegPktInfo(0x9d50, 3, 16, 0);
                MBRegPktInfos[16] = new MBRegPktInfo(0x9d51, 3, 16, 0);
                MBRegPktInfos[17] = new MBRegPktInfo(0x9d52, 3, 16, 0);
                MBRegPktInfos[18] = new MBRegPktInfo(0x9d53, 3, 16, 0);
                MBRegPktInfos[19] = new MBRegPktInfo(0x9d54, 3, 16, 0);
                MBRegPktInfos[20] = new MBRegPktInfo(0x9d55, 3, 16, 0);
                MBRegPktInfos[21] = new MBRegPktInfo(0x9d56, 3, 16, 0);
                MBRegPktInfos[22] = new MBRegPktInfo(0x9d57, 3, 16, 0);
                MBRegPktInfos[23] = new MBRegPktInfo(0x9d58, 3, 16, 0);
                MBRegPktInfos[24] = new MBRegPktInfo(0x9d59, 3, 16, 0);
                MBRegPktInfos[25] = new MBRegPktInfo(0x9d5a, 3, 16, 0);
                MBRegPktInfos[26] = new MBRegPktInfo(0x9d5b, 3, 16, 0);
                MBRegPktInfos[27] = new MBRegPktInfo(0x9d5c, 3, 16, 0);
                // Slots 28 to 30 break the 0x9d run with 0xbedc, 0xbedd and 0xbede. The same three
                // values, with identical arguments, are written again at slots 236 to 238.
                MBRegPktInfos[28] = new MBRegPktInfo(0xbedc, 3, 16, 0);
                MBRegPktInfos[29] = new MBRegPktInfo(0xbedd, 3, 16, 0);
                MBRegPktInfos[30] = new MBRegPktInfo(0xbede, 3, 16, 0);
                // Slots 31 to 35 are the first with 1 as fourth argument. Their first values step
                // by two instead of by one: 0x9d60, 0x9d62, 0x9d64 and 0x9d66, then a jump to
                // 0x9d6e. The next 0 entry, 0x9d70, again sits two above the last 1 entry.
                MBRegPktInfos[31] = new MBRegPktInfo(0x9d60, 3, 16, 1);
                MBRegPktInfos[32] = new MBRegPktInfo(0x9d62, 3, 16, 1);
                MBRegPktInfos[33] = new MBRegPktInfo(0x9d64, 3, 16, 1);
                MBRegPktInfos[34] = new MBRegPktInfo(0x9d66, 3, 16, 1);
                MBRegPktInfos[35] = new MBRegPktInfo(0x9d6e, 3, 16, 1);
                // Fourth argument is back to 0: slots 36 to 38 take 0x9d70, 0x9d71 and 0x9d72 in
                // single steps.
                MBRegPktInfos[36] = new MBRegPktInfo(0x9d70, 3, 16, 0);
                MBRegPktInfos[37] = new MBRegPktInfo(0x9d71, 3, 16, 0);
                MBRegPktInfos[38] = new MBRegPktInfo(0x9d72, 3, 16, 0);
                // Slots 39 to 47 start an 0xa5 group. Their first values climb by one from 0xa541
                // to 0xa547, then skip to 0xa549 and 0xa54c. From here on, a slot index no longer
                // maps to its first value by a simple offset.
                MBRegPktInfos[39] = new MBRegPktInfo(0xa541, 3, 16, 0);
                MBRegPktInfos[40] = new MBRegPktInfo(0xa542, 3, 16, 0);
                MBRegPktInfos[41] = new MBRegPktInfo(0xa543, 3, 16, 0);
                MBRegPktInfos[42] = new MBRegPktInfo(0xa544, 3, 16, 0);
                MBRegPktInfos[43] = new MBRegPktInfo(0xa545, 3, 16, 0);
                MBRegPktInfos[44] = new MBRegPktInfo(0xa546, 3, 16, 0);
                MBRegPktInfos[45] = new MBRegPktInfo(0xa547, 3, 16, 0);
                MBRegPktInfos[46] = new MBRegPktInfo(0xa549, 3, 16, 0);
                MBRegPktInfos[47] = new MBRegPktInfo(0xa54c, 3, 16, 0);
                // Slots 48 to 50 (0xa589 to 0xa58b) come before slots 51 to 54 (0xa56a to 0xa56d),
                // so first values are not sorted by slot. Code walking the list in slot order
                // meets them in this written order.
                MBRegPktInfos[48] = new MBRegPktInfo(0xa589, 3, 16, 0);
                MBRegPktInfos[49] = new MBRegPktInfo(0xa58a, 3, 16, 0);
                MBRegPktInfos[50] = new MBRegPktInfo(0xa58b, 3, 16, 0);
                MBRegPktInfos[51] = new MBRegPktInfo(0xa56a, 3, 16, 0);
                MBRegPktInfos[52] = new MBRegPktInfo(0xa56b, 3, 16, 0);
                MBRegPktInfos[53] = new MBRegPktInfo(0xa56c, 3, 16, 0);
                MBRegPktInfos[54] = new MBRegPktInfo(0xa56d, 3, 16, 0);
                // Slots 55 to 59 take 0xa98d, 0xa98e, 0xa991, 0xa992 and 0xa99d. Slots 60 to 62
                // then return to the 0xa6 range with gaps between values.
                MBRegPktInfos[55] = new MBRegPktInfo(0xa98d, 3, 16, 0);
                MBRegPktInfos[56] = new MBRegPktInfo(0xa98e, 3, 16, 0);
                MBRegPktInfos[57] = new MBRegPktInfo(0xa991, 3, 16, 0);
                MBRegPktInfos[58] = new MBRegPktInfo(0xa992, 3, 16, 0);
                MBRegPktInfos[59] = new MBRegPktInfo(0xa99d, 3, 16, 0);
                MBRegPktInfos[60] = new MBRegPktInfo(0xa641, 3, 16, 0);
                MBRegPktInfos[61] = new MBRegPktInfo(0xa643, 3, 16, 0);
                MBRegPktInfos[62] = new MBRegPktInfo(0xa646, 3, 16, 0);
                // The first value 0xa647 is written five times, at slots 63 to 67, and 0xa648
                // twice, at slots 68 and 69. Each line creates a separate object with identical
                // arguments, so these slots differ only by position.
                MBRegPktInfos[63] = new MBRegPktInfo(0xa647, 3, 16, 0);
                MBRegPktInfos[64] = new MBRegPktInfo(0xa647, 3, 16, 0);
                MBRegPktInfos[65] = new MBRegPktInfo(0xa647, 3, 16, 0);
                MBRegPktInfos[66] = new MBRegPktInfo(0xa647, 3, 16, 0);
                MBRegPktInfos[67] = new MBRegPktInfo(0xa647, 3, 16, 0);
                MBRegPktInfos[68] = new MBRegPktInfo(0xa648, 3, 16, 0);
                MBRegPktInfos[69] = new MBRegPktInfo(0xa648, 3, 16, 0);
                MBRegPktInfos[70] = new MBRegPktInfo(0xa9bd, 3, 16, 0);
                // A single 0xa9bd sits at slot 70, then slots 71 through 87 all hold 0xa9c0:
                // seventeen slots with identical arguments. Every index is a literal, so inserting
                // an entry means renumbering each later line by hand. Otherwise a later assignment
                // with the same index overwrites an existing slot.
                MBRegPktInfos[71] = new MBRegPktInfo(0xa9c0, 3, 16, 0);
                MBRegPktInfos[72] = new MBRegPktInfo(0xa9c0, 3, 16, 0);
                MBRegPktInfos[73] = new MBRegPktInfo(0xa9c0, 3, 16, 0);
                MBRegPktInfos[74] = new MBRegPktInfo(0xa9c0, 3, 16, 0);
                MBRegPktInfos[75] = new MBRegPktInfo(0xa9c0, 3, 16, 0);
                MBRegPktInfos[76] = new MBRegPktInfo(0xa9c0, 3, 16, 0);
                MBRegPktInfos[77] = new MBRegPktInfo(0xa9c0, 3, 16, 0);
                MBRegPktInfos[78] = new MBRegPktInfo(0xa9c0, 3, 16, 0);
                MBRegPktInfos[79] = new MBRegPktInfo(0xa9c0, 3, 16, 0);
                MBRegPktInfos[80] = new MBRegPktInfo(0xa9c0, 3, 16, 0);
                MBRegPktInfos[81] = new MBRegPktInfo(0xa9c0, 3, 16, 0);
                MBRegPktInfos[82] = new MBRegPktInfo(0xa9c0, 3, 16, 0);
                MBRegPktInfos[83] = new MBRegPktInfo(0xa9c0, 3, 16, 0);
                MBRegPktInfos[84] = new MBRegPktInfo(0xa9c0, 3, 16, 0);
                MBRegPktInfos[85] = new MBRegPktInfo(0xa9c0, 3, 16, 0);
                MBRegPktInfos[86] = new MBRegPktInfo(0xa9c0, 3, 16, 0);
                MBRegPktInfos[87] = new MBRegPktInfo(0xa9c0, 3, 16, 0);
                // 0xa9c1 appears once, at slot 88, between the 0xa9c0 and 0xa9d3 runs.
                MBRegPktInfos[88] = new MBRegPktInfo(0xa9c1, 3, 16, 0);
                // Slots 89 to 105 repeat 0xa9d3, again seventeen slots, the same length as the
                // 0xa9c0 run above.
                MBRegPktInfos[89] = new MBRegPktInfo(0xa9d3, 3, 16, 0);
                MBRegPktInfos[90] = new MBRegPktInfo(0xa9d3, 3, 16, 0);
                MBRegPktInfos[91] = new MBRegPktInfo(0xa9d3, 3, 16, 0);
                MBRegPktInfos[92] = new MBRegPktInfo(0xa9d3, 3, 16, 0);
                MBRegPktInfos[93] = new MBRegPktInfo(0xa9d3, 3, 16, 0);
                MBRegPktInfos[94] = new MBRegPktInfo(0xa9d3, 3, 16, 0);
                MBRegPktInfos[95] = new MBRegPktInfo(0xa9d3, 3, 16, 0);
                MBRegPktInfos[96] = new MBRegPktInfo(0xa9d3, 3, 16, 0);
                MBRegPktInfos[97] = new MBRegPktInfo(0xa9d3, 3, 16, 0);
                MBRegPktInfos[98] = new MBRegPktInfo(0xa9d3, 3, 16, 0);
                MBRegPktInfos[99] = new MBRegPktInfo(0xa9d3, 3, 16, 0);
                MBRegPktInfos[100] = new MBRegPktInfo(0xa9d3, 3, 16, 0);
                MBRegPktInfos[101] = new MBRegPktInfo(0xa9d3, 3, 16, 0);
                MBRegPktInfos[102] = new MBRegPktInfo(0xa9d3, 3, 16, 0);
                MBRegPktInfos[103] = new MBRegPktInfo(0xa9d3, 3, 16, 0);
                MBRegPktInfos[104] = new MBRegPktInfo(0xa9d3, 3, 16, 0);
                MBRegPktInfos[105] = new MBRegPktInfo(0xa9d3, 3, 16, 0);
                // Slots 106 to 115 repeat 0xa9d4, ten slots, which closes the runs of repeated
                // values in this group.
                MBRegPktInfos[106] = new MBRegPktInfo(0xa9d4, 3, 16, 0);
                MBRegPktInfos[107] = new MBRegPktInfo(0xa9d4, 3, 16, 0);
                MBRegPktInfos[108] = new MBRegPktInfo(0xa9d4, 3, 16, 0);
                MBRegPktInfos[109] = new MBRegPktInfo(0xa9d4, 3, 16, 0);
                MBRegPktInfos[110] = new MBRegPktInfo(0xa9d4, 3, 16, 0);
                MBRegPktInfos[111] = new MBRegPktInfo(0xa9d4, 3, 16, 0);
                MBRegPktInfos[112] = new MBRegPktInfo(0xa9d4, 3, 16, 0);
                MBRegPktInfos[113] = new MBRegPktInfo(0xa9d4, 3, 16, 0);
                MBRegPktInfos[114] = new MBRegPktInfo(0xa9d4, 3, 16, 0);
                MBRegPktInfos[115] = new MBRegPktInfo(0xa9d4, 3, 16, 0);
                // Slots 116 and 117 hold single entries, 0xb641 and 0xb781, each with fourth
                // argument 0.
                MBRegPktInfos[116] = new MBRegPktInfo(0xb641, 3, 16, 0);
                MBRegPktInfos[117] = new MBRegPktInfo(0xb781, 3, 16, 0);
                // Slots 118 to 121 carry fourth argument 1, with first values two apart: 0xb7d1,
                // 0xb7d3, 0xb7d5 and 0xb7d7. This is the same stepping seen at slots 31 to 34.
                MBRegPktInfos[118] = new MBRegPktInfo(0xb7d1, 3, 16, 1);
                MBRegPktInfos[119] = new MBRegPktInfo(0xb7d3, 3, 16, 1);
                MBRegPktInfos[120] = new MBRegPktInfo(0xb7d5, 3, 16, 1);
                MBRegPktInfos[121] = new MBRegPktInfo(0xb7d7, 3, 16, 1);
                // Slots 122 to 139 run by one from 0xb821 to 0xb832, eighteen values. Slot 122 + k
                // holds 0xb821 + k, so slot 139 holds 0xb821 + 17 = 0xb832.
                MBRegPktInfos[122] = new MBRegPktInfo(0xb821, 3, 16, 0);
                MBRegPktInfos[123] = new MBRegPktInfo(0xb822, 3, 16, 0);
                MBRegPktInfos[124] = new MBRegPktInfo(0xb823, 3, 16, 0);
                MBRegPktInfos[125] = new MBRegPktInfo(0xb824, 3, 16, 0);
                MBRegPktInfos[126] = new MBRegPktInfo(0xb825, 3, 16, 0);
                MBRegPktInfos[127] = new MBRegPktInfo(0xb826, 3, 16, 0);
                MBRegPktInfos[128] = new MBRegPktInfo(0xb827, 3, 16, 0);
                MBRegPktInfos[129] = new MBRegPktInfo(0xb828, 3, 16, 0);
                MBRegPktInfos[130] = new MBRegPktInfo(0xb829, 3, 16, 0);
                MBRegPktInfos[131] = new MBRegPktInfo(0xb82a, 3, 16, 0);
                MBRegPktInfos[132] = new MBRegPktInfo(0xb82b, 3, 16, 0);
                MBRegPktInfos[133] = new MBRegPktInfo(0xb82c, 3, 16, 0);
                MBRegPktInfos[134] = new MBRegPktInfo(0xb82d, 3, 16, 0);
                MBRegPktInfos[135] = new MBRegPktInfo(0xb82e, 3, 16, 0);
                MBRegPktInfos[136] = new MBRegPktInfo(0xb82f, 3, 16, 0);
                MBRegPktInfos[137] = new MBRegPktInfo(0xb830, 3, 16, 0);
                MBRegPktInfos[138] = new MBRegPktInfo(0xb831, 3, 16, 0);
                MBRegPktInfos[139] = new MBRegPktInfo(0xb832, 3, 16, 0);
                // After a gap, slots 140 to 142 continue with 0xb83f, 0xb840 and 0xb841.
                MBRegPktInfos[140] = new MBRegPktInfo(0xb83f, 3, 16, 0);
                MBRegPktInfos[141] = new MBRegPktInfo(0xb840, 3, 16, 0);
                MBRegPktInfos[142] = new MBRegPktInfo(0xb841, 3, 16, 0);
                // From here to slot 168, short runs of consecutive first values are separated by
                // jumps. The runs are 0xb899 to 0xb89c, then 0xb8c2 to 0xb8c5, then a longer run
                // at slots 151 to 168 from 0xb8e9 to 0xb8fa. In that run, 168 - 151 = 17 matches
                // 0xb8fa - 0xb8e9 = 17.
                MBRegPktInfos[143] = new MBRegPktInfo(0xb899, 3, 16, 0);
                MBRegPktInfos[144] = new MBRegPktInfo(0xb89a, 3, 16, 0);
                MBRegPktInfos[145] = new MBRegPktInfo(0xb89b, 3, 16, 0);
                MBRegPktInfos[146] = new MBRegPktInfo(0xb89c, 3, 16, 0);
                MBRegPktInfos[147] = new MBRegPktInfo(0xb8c2, 3, 16, 0);
                MBRegPktInfos[148] = new MBRegPktInfo(0xb8c3, 3, 16, 0);
                MBRegPktInfos[149] = new MBRegPktInfo(0xb8c4, 3, 16, 0);
                MBRegPktInfos[150] = new MBRegPktInfo(0xb8c5, 3, 16, 0);
                MBRegPktInfos[151] = new MBRegPktInfo(0xb8e9, 3, 16, 0);
                MBRegPktInfos[152] = new MBRegPktInfo(0xb8ea, 3, 16, 0);
                MBRegPktInfos[153] = new MBRegPktInfo(0xb8eb, 3, 16, 0);
                MBRegPktInfos[154] = new MBRegPktInfo(0xb8ec, 3, 16, 0);
                MBRegPktInfos[155] = new MBRegPktInfo(0xb8ed, 3, 16, 0);
                MBRegPktInfos[156] = new MBRegPktInfo(0xb8ee, 3, 16, 0);
                MBRegPktInfos[157] = new MBRegPktInfo(0xb8ef, 3, 16, 0);
                MBRegPktInfos[158] = new MBRegPktInfo(0xb8f0, 3, 16, 0);
                MBRegPktInfos[159] = new MBRegPktInfo(0xb8f1, 3, 16, 0);
                MBRegPktInfos[160] = new MBRegPktInfo(0xb8f2, 3, 16, 0);
                MBRegPktInfos[161] = new MBRegPktInfo(0xb8f3, 3, 16, 0);
                MBRegPktInfos[162] = new MBRegPktInfo(0xb8f4, 3, 16, 0);
                MBRegPktInfos[163] = new MBRegPktInfo(0xb8f5, 3, 16, 0);
                MBRegPktInfos[164] = new MBRegPktInfo(0xb8f6, 3, 16, 0);
                MBRegPktInfos[165] = new MBRegPktInfo(0xb8f7, 3, 16, 0);
                MBRegPktInfos[166] = new MBRegPktInfo(0xb8f8, 3, 16, 0);
                MBRegPktInfos[167] = new MBRegPktInfo(0xb8f9, 3, 16, 0);
                MBRegPktInfos[168] = new MBRegPktInfo(0xb8fa, 3, 16, 0);
                // Slots 169 to 171 hold 0xb907 to 0xb909. Two groups of four follow: 0xb961 to
                // 0xb964 at slots 172 to 175, and 0xb98a to 0xb98d at slots 176 to 179.
                MBRegPktInfos[169] = new MBRegPktInfo(0xb907, 3, 16, 0);
                MBRegPktInfos[170] = new MBRegPktInfo(0xb908, 3, 16, 0);
                MBRegPktInfos[171] = new MBRegPktInfo(0xb909, 3, 16, 0);
                MBRegPktInfos[172] = new MBRegPktInfo(0xb961, 3, 16, 0);
                MBRegPktInfos[173] = new MBRegPktInfo(0xb962, 3, 16, 0);
                MBRegPktInfos[174] = new MBRegPktInfo(0xb963, 3, 16, 0);
                MBRegPktInfos[175] = new MBRegPktInfo(0xb964, 3, 16, 0);
                MBRegPktInfos[176] = new MBRegPktInfo(0xb98a, 3, 16, 0);
                MBRegPktInfos[177] = new MBRegPktInfo(0xb98b, 3, 16, 0);
                MBRegPktInfos[178] = new MBRegPktInfo(0xb98c, 3, 16, 0);
                MBRegPktInfos[179] = new MBRegPktInfo(0xb98d, 3, 16, 0);
                // Slots 180 to 194 are not all consecutive. Values 0xb9b1 to 0xb9b7 step by one.
                // Then 0xb9b9, 0xb9ba, 0xb9bc, 0xb9c0, 0xb9c2, 0xb9c3, 0xb9c5 and 0xb9c6 skip some
                // values.
                MBRegPktInfos[180] = new MBRegPktInfo(0xb9b1, 3, 16, 0);
                MBRegPktInfos[181] = new MBRegPktInfo(0xb9b2, 3, 16, 0);
                MBRegPktInfos[182] = new MBRegPktInfo(0xb9b3, 3, 16, 0);
                MBRegPktInfos[183] = new MBRegPktInfo(0xb9b4, 3, 16, 0);
                MBRegPktInfos[184] = new MBRegPktInfo(0xb9b5, 3, 16, 0);
                MBRegPktInfos[185] = new MBRegPktInfo(0xb9b6, 3, 16, 0);
                MBRegPktInfos[186] = new MBRegPktInfo(0xb9b7, 3, 16, 0);
                MBRegPktInfos[187] = new MBRegPktInfo(0xb9b9, 3, 16, 0);
                MBRegPktInfos[188] = new MBRegPktInfo(0xb9ba, 3, 16, 0);
                MBRegPktInfos[189] = new MBRegPktInfo(0xb9bc, 3, 16, 0);
                MBRegPktInfos[190] = new MBRegPktInfo(0xb9c0, 3, 16, 0);
                MBRegPktInfos[191] = new MBRegPktInfo(0xb9c2, 3, 16, 0);
                MBRegPktInfos[192] = new MBRegPktInfo(0xb9c3, 3, 16, 0);
                MBRegPktInfos[193] = new MBRegPktInfo(0xb9c5, 3, 16, 0);
                MBRegPktInfos[194] = new MBRegPktInfo(0xb9c6, 3, 16, 0);
                // Slots 195 to 208 all use fourth argument 1, fourteen entries with odd first
                // values. 0xb9d9 and 0xb9db are followed by gaps to 0xb9e1, 0xb9e3 and 0xb9e9.
                // Then 0xba01 to 0xba11 run in steps of two at slots 200 to 208, since (0x11 -
                // 0x01) / 2 = 8 = 208 - 200.
                MBRegPktInfos[195] = new MBRegPktInfo(0xb9d9, 3, 16, 1);
                MBRegPktInfos[196] = new MBRegPktInfo(0xb9db, 3, 16, 1);
                MBRegPktInfos[197] = new MBRegPktInfo(0xb9e1, 3, 16, 1);
                MBRegPktInfos[198] = new MBRegPktInfo(0xb9e3, 3, 16, 1);
                MBRegPktInfos[199] = new MBRegPktInfo(0xb9e9, 3, 16, 1);
                MBRegPktInfos[200] = new MBRegPktInfo(0xba01, 3, 16, 1);
                MBRegPktInfos[201] = new MBRegPktInfo(0xba03, 3, 16, 1);
                MBRegPktInfos[202] = new MBRegPktInfo(0xba05, 3, 16, 1);
                MBRegPktInfos[203] = new MBRegPktInfo(0xba07, 3, 16, 1);
                MBRegPktInfos[204] = new MBRegPktInfo(0xba09, 3, 16, 1);
                MBRegPktInfos[205] = new MBRegPktInfo(0xba0b, 3, 16, 1);
                MBRegPktInfos[206] = new MBRegPktInfo(0xba0d, 3, 16, 1);
                MBRegPktInfos[207] = new MBRegPktInfo(0xba0f, 3, 16, 1);
                MBRegPktInfos[208] = new MBRegPktInfo(0xba11, 3, 16, 1);
                // Fourth argument returns to 0 for the rest of this group. The values form pairs
                // and short runs in the 0xbd and 0xbe ranges, starting with 0xbd21 to 0xbd26 at
                // slots 209 to 214.
                MBRegPktInfos[209] = new MBRegPktInfo(0xbd21, 3, 16, 0);
                MBRegPktInfos[210] = new MBRegPktInfo(0xbd22, 3, 16, 0);
                MBRegPktInfos[211] = new MBRegPktInfo(0xbd23, 3, 16, 0);
                MBRegPktInfos[212] = new MBRegPktInfo(0xbd24, 3, 16, 0);
                MBRegPktInfos[213] = new MBRegPktInfo(0xbd25, 3, 16, 0);
                MBRegPktInfos[214] = new MBRegPktInfo(0xbd26, 3, 16, 0);
                MBRegPktInfos[215] = new MBRegPktInfo(0xbd49, 3, 16, 0);
                MBRegPktInfos[216] = new MBRegPktInfo(0xbd4a, 3, 16, 0);
                MBRegPktInfos[217] = new MBRegPktInfo(0xbd4b, 3, 16, 0);
                MBRegPktInfos[218] = new MBRegPktInfo(0xbd4c, 3, 16, 0);
                MBRegPktInfos[219] = new MBRegPktInfo(0xbd72, 3, 16, 0);
                MBRegPktInfos[220] = new MBRegPktInfo(0xbd73, 3, 16, 0);
                MBRegPktInfos[221] = new MBRegPktInfo(0xbe61, 3, 16, 0);
                MBRegPktInfos[222] = new MBRegPktInfo(0xbe62, 3, 16, 0);
                MBRegPktInfos[223] = new MBRegPktInfo(0xbe63, 3, 16, 0);
                MBRegPktInfos[224] = new MBRegPktInfo(0xbe64, 3, 16, 0);
                MBRegPktInfos[225] = new MBRegPktInfo(0xbe65, 3, 16, 0);
                MBRegPktInfos[226] = new MBRegPktInfo(0xbe66, 3, 16, 0);
                MBRegPktInfos[227] = new MBRegPktInfo(0xbe89, 3, 16, 0);
                MBRegPktInfos[228] = new MBRegPktInfo(0xbe8a, 3, 16, 0);
                MBRegPktInfos[229] = new MBRegPktInfo(0xbe8b, 3, 16, 0);
                MBRegPktInfos[230] = new MBRegPktInfo(0xbe8c, 3, 16, 0);
                MBRegPktInfos[231] = new MBRegPktInfo(0xbeb2, 3, 16, 0);
                MBRegPktInfos[232] = new MBRegPktInfo(0xbeb3, 3, 16, 0);
                // Slots 233 to 238 run by one from 0xbed9 to 0xbede. Slots 239 and 240 add 0xbee2
                // and 0xbee4 to close this run.
                MBRegPktInfos[233] = new MBRegPktInfo(0xbed9, 3, 16, 0);
                MBRegPktInfos[234] = new MBRegPktInfo(0xbeda, 3, 16, 0);
                MBRegPktInfos[235] = new MBRegPktInfo(0xbedb, 3, 16, 0);
                MBRegPktInfos[236] = new MBRegPktInfo(0xbedc, 3, 16, 0);
                MBRegPktInfos[237] = new MBRegPktInfo(0xbedd, 3, 16, 0);
                MBRegPktInfos[238] = new MBRegPktInfo(0xbede, 3, 16, 0);
                MBRegPktInfos[239] = new MBRegPktInfo(0xbee2, 3, 16, 0);
                MBRegPktInfos[240] = new MBRegPktInfo(0xbee4, 3, 16, 0);

                // Slots 241 to 336 follow one repeated shape: sixteen blocks of six slots. Each
                // block starts at a first value b. It holds b, b+1, b+2 and b+3 with fourth
                // argument 0, then b+4 and b+6 with fourth argument 1, and the next block starts
                // at b+8. In the first block b is 0xa651, so slots 245 and 246 hold 0xa655 and
                // 0xa657, and slot 247 starts the next block at 0xa659.
                MBRegPktInfos[241] = new MBRegPktInfo(0xa651, 3, 16, 0);
                MBRegPktInfos[242] = new MBRegPktInfo(0xa652, 3, 16, 0);
                MBRegPktInfos[243] = new MBRegPktInfo(0xa653, 3, 16, 0);
                MBRegPktInfos[244] = new MBRegPktInfo(0xa654, 3, 16, 0);
                MBRegPktInfos[245] = new MBRegPktInfo(0xa655, 3, 16, 1);
                MBRegPktInfos[246] = new MBRegPktInfo(0xa657, 3, 16, 1);
                MBRegPktInfos[247] = new MBRegPktInfo(0xa659, 3, 16, 0);
                MBRegPktInfos[248] = new MBRegPktInfo(0xa65a, 3, 16, 0);
                MBRegPktInfos[249] = new MBRegPktInfo(0xa65b, 3, 16, 0);
                MBRegPktInfos[250] = new MBRegPktInfo(0xa65c, 3, 16, 0);
                MBRegPktInfos[251] = new MBRegPktInfo(0xa65d, 3, 16, 1);
                MBRegPktInfos[252] = new MBRegPktInfo(0xa65f, 3, 16, 1);
                MBRegPktInfos[253] = new MBRegPktInfo(0xa661, 3, 16, 0);
                MBRegPktInfos[254] = new MBRegPktInfo(0xa662, 3, 16, 0);
                MBRegPktInfos[255] = new MBRegPktInfo(0xa663, 3, 16, 0);
                MBRegPktInfos[256] = new MBRegPktInfo(0xa664, 3, 16, 0);
                MBRegPktInfos[257] = new MBRegPktInfo(0xa665, 3, 16, 1);
                MBRegPktInfos[258] = new MBRegPktInfo(0xa667, 3, 16, 1);
                MBRegPktInfos[259] = new MBRegPktInfo(0xa669, 3, 16, 0);
                MBRegPktInfos[260] = new MBRegPktInfo(0xa66a, 3, 16, 0);
                MBRegPktInfos[261] = new MBRegPktInfo(0xa66b, 3, 16, 0);
                MBRegPktInfos[262] = new MBRegPktInfo(0xa66c, 3, 16, 0);
                MBRegPktInfos[263] = new MBRegPktInfo(0xa66d, 3, 16, 1);
                MBRegPktInfos[264] = new MBRegPktInfo(0xa66f, 3, 16, 1);
                MBRegPktInfos[265] = new MBRegPktInfo(0xa671, 3, 16, 0);
                MBRegPktInfos[266] = new MBRegPktInfo(0xa672, 3, 16, 0);
                MBRegPktInfos[267] = new MBRegPktInfo(0xa673, 3, 16, 0);
                MBRegPktInfos[268] = new MBRegPktInfo(0xa674, 3, 16, 0);
                MBRegPktInfos[269] = new MBRegPktInfo(0xa675, 3, 16, 1);
                MBRegPktInfos[270] = new MBRegPktInfo(0xa677, 3, 16, 1);
                MBRegPktInfos[271] = new MBRegPktInfo(0xa679, 3, 16, 0);
                MBRegPktInfos[272] = new MBRegPktInfo(0xa67a, 3, 16, 0);
                MBRegPktInfos[273] = new MBRegPktInfo(0xa67b, 3, 16, 0);
                MBRegPktInfos[274] = new MBRegPktInfo(0xa67c, 3, 16, 0);
                MBRegPktInfos[275] = new MBRegPktInfo(0xa67d, 3, 16, 1);
                MBRegPktInfos[276] = new MBRegPktInfo(0xa67f, 3, 16, 1);
                // Block k starts at slot 241 + 6k with first value 0xa651 + 8k. For k = 6, that
                // gives slot 277 and 0xa651 + 48 = 0xa681, which is the value written here.
                MBRegPktInfos[277] = new MBRegPktInfo(0xa681, 3, 16, 0);
                MBRegPktInfos[278] = new MBRegPktInfo(0xa682, 3, 16, 0);
                MBRegPktInfos[279] = new MBRegPktInfo(0xa683, 3, 16, 0);
                MBRegPktInfos[280] = new MBRegPktInfo(0xa684, 3, 16, 0);
                MBRegPktInfos[281] = new MBRegPktInfo(0xa685, 3, 16, 1);
                MBRegPktInfos[282] = new MBRegPktInfo(0xa687, 3, 16, 1);
                MBRegPktInfos[283] = new MBRegPktInfo(0xa689, 3, 16, 0);
                MBRegPktInfos[284] = new MBRegPktInfo(0xa68a, 3, 16, 0);
                MBRegPktInfos[285] = new MBRegPktInfo(0xa68b, 3, 16, 0);
                MBRegPktInfos[286] = new MBRegPktInfo(0xa68c, 3, 16, 0);
                MBRegPktInfos[287] = new MBRegPktInfo(0xa68d, 3, 16, 1);
                MBRegPktInfos[288] = new MBRegPktInfo(0xa68f, 3, 16, 1);
                MBRegPktInfos[289] = new MBRegPktInfo(0xa691, 3, 16, 0);
                MBRegPktInfos[290] = new MBRegPktInfo(0xa692, 3, 16, 0);
                MBRegPktInfos[291] = new MBRegPktInfo(0xa693, 3, 16, 0);
                MBRegPktInfos[292] = new MBRegPktInfo(0xa694, 3, 16, 0);
                MBRegPktInfos[293] = new MBRegPktInfo(0xa695, 3, 16, 1);
                MBRegPktInfos[294] = new MBRegPktInfo(0xa697, 3, 16, 1);
                MBRegPktInfos[295] = new MBRegPktInfo(0xa699, 3, 16, 0);
                MBRegPktInfos[296] = new MBRegPktInfo(0xa69a, 3, 16, 0);
                MBRegPktInfos[297] = new MBRegPktInfo(0xa69b, 3, 16, 0);
                MBRegPktInfos[298] = new MBRegPktInfo(0xa69c, 3, 16, 0);
                MBRegPktInfos[299] = new MBRegPktInfo(0xa69d, 3, 16, 1);
                MBRegPktInfos[300] = new MBRegPktInfo(0xa69f, 3, 16, 1);
                MBRegPktInfos[301] = new MBRegPktInfo(0xa6a1, 3, 16, 0);
                MBRegPktInfos[302] = new MBRegPktInfo(0xa6a2, 3, 16, 0);
                MBRegPktInfos[303] = new MBRegPktInfo(0xa6a3, 3, 16, 0);
                MBRegPktInfos[304] = new MBRegPktInfo(0xa6a4, 3, 16, 0);
                MBRegPktInfos[305] = new MBRegPktInfo(0xa6a5, 3, 16, 1);
                MBRegPktInfos[306] = new MBRegPktInfo(0xa6a7, 3, 16, 1);
                MBRegPktInfos[307] = new MBRegPktInfo(0xa6a9, 3, 16, 0);
                MBRegPktInfos[308] = new MBRegPktInfo(0xa6aa, 3, 16, 0);
                MBRegPktInfos[309] = new MBRegPktInfo(0xa6ab, 3, 16, 0);
                MBRegPktInfos[310] = new MBRegPktInfo(0xa6ac, 3, 16, 0);
                MBRegPktInfos[311] = new MBRegPktInfo(0xa6ad, 3, 16, 1);
                MBRegPktInfos[312] = new MBRegPktInfo(0xa6af, 3, 16, 1);
                MBRegPktInfos[313] = new MBRegPktInfo(0xa6b1, 3, 16, 0);
                MBRegPktInfos[314] = new MBRegPktInfo(0xa6b2, 3, 16, 0);
                MBRegPktInfos[315] = new MBRegPktInfo(0xa6b3, 3, 16, 0);
                MBRegPktInfos[316] = new MBRegPktInfo(0xa6b4, 3, 16, 0);
                MBRegPktInfos[317] = new MBRegPktInfo(0xa6b5, 3, 16, 1);
                MBRegPktInfos[318] = new MBRegPktInfo(0xa6b7, 3, 16, 1);
                MBRegPktInfos[319] = new MBRegPktInfo(0xa6b9, 3, 16, 0);
                MBRegPktInfos[320] = new MBRegPktInfo(0xa6ba, 3, 16, 0);
                MBRegPktInfos[321] = new MBRegPktInfo(0xa6bb, 3, 16, 0);
                MBRegPktInfos[322] = new MBRegPktInfo(0xa6bc, 3, 16, 0);
                MBRegPktInfos[323] = new MBRegPktInfo(0xa6bd, 3, 16, 1);
                MBRegPktInfos[324] = new MBRegPktInfo(0xa6bf, 3, 16, 1);
                MBRegPktInfos[325] = new MBRegPktInfo(0xa6c1, 3, 16, 0);
                MBRegPktInfos[326] = new MBRegPktInfo(0xa6c2, 3, 16, 0);
                MBRegPktInfos[327] = new MBRegPktInfo(0xa6c3, 3, 16, 0);
                MBRegPktInfos[328] = new MBRegPktInfo(0xa6c4, 3, 16, 0);
                MBRegPktInfos[329] = new MBRegPktInfo(0xa6c5, 3, 16, 1);
                MBRegPktInfos[330] = new MBRegPktInfo(0xa6c7, 3, 16, 1);
                // The sixteenth and last block starts at slot 241 + 6 × 15 = 331, with 0xa651 + 8
                // × 15 = 0xa6c9. It ends at slot 336 with 0xa6cf, which is b+6.
                MBRegPktInfos[331] = new MBRegPktInfo(0xa6c9, 3, 16, 0);
                MBRegPktInfos[332] = new MBRegPktInfo(0xa6ca, 3, 16, 0);
                MBRegPktInfos[333] = new MBRegPktInfo(0xa6cb, 3, 16, 0);
                MBRegPktInfos[334] = new MBRegPktInfo(0xa6cc, 3, 16, 0);
                MBRegPktInfos[335] = new MBRegPktInfo(0xa6cd, 3, 16, 1);
                MBRegPktInfos[336] = new MBRegPktInfo(0xa6cf, 3, 16, 1);

                // Slots 337 and 338 are a lone pair, 0xa78d and 0xa78e, and slot 339 is a single
                // 0xa8ed. All three fall outside the block patterns around them.
                MBRegPktInfos[337] = new MBRegPktInfo(0xa78d, 3, 16, 0);
                MBRegPktInfos[338] = new MBRegPktInfo(0xa78e, 3, 16, 0);

                MBRegPktInfos[339] = new MBRegPktInfo(0xa8ed, 3, 16, 0);

                // Slots 340 to 423 repeat a different shape: twelve blocks of seven slots. Each
                // block holds b to b+5 with fourth argument 0 and b+6 with fourth argument 1. The
                // next block begins at b+8, so b+7 is skipped. In the first block b = 0xac8f: slot
                // 346 holds 0xac95 with 1, and slot 347 begins the next block at 0xac97.
                MBRegPktInfos[340] = new MBRegPktInfo(0xac8f, 3, 16, 0);
                MBRegPktInfos[341] = new MBRegPktInfo(0xac90, 3, 16, 0);
                MBRegPktInfos[342] = new MBRegPktInfo(0xac91, 3, 16, 0);
                MBRegPktInfos[343] = new MBRegPktInfo(0xac92, 3, 16, 0);
                MBRegPktInfos[344] = new MBRegPktInfo(0xac93, 3, 16, 0);
                MBRegPktInfos[345] = new MBRegPktInfo(0xac94, 3, 16, 0);
                MBRegPktInfos[346] = new MBRegPktInfo(0xac95, 3, 16, 1);
                MBRegPktInfos[347] = new MBRegPktInfo(0xac97, 3, 16, 0);
                MBRegPktInfos[348] = new MBRegPktInfo(0xac98, 3, 16, 0);
                MBRegPktInfos[349] = new MBRegPktInfo(0xac99, 3, 16, 0);
                MBRegPktInfos[350] = new MBRegPktInfo(0xac9a, 3, 16, 0);
                MBRegPktInfos[351] = new MBRegPktInfo(0xac9b, 3, 16, 0);
                MBRegPktInfos[352] = new MBRegPktInfo(0xac9c, 3, 16, 0);
                MBRegPktInfos[353] = new MBRegPktInfo(0xac9d, 3, 16, 1);
                MBRegPktInfos[354] = new MBRegPktInfo(0xac9f, 3, 16, 0);
                MBRegPktInfos[355] = new MBRegPktInfo(0xaca0, 3, 16, 0);
                MBRegPktInfos[356] = new MBRegPktInfo(0xaca1, 3, 16, 0);
                MBRegPktInfos[357] = new MBRegPktInfo(0xaca2, 3, 16, 0);
                MBRegPktInfos[358] = new MBRegPktInfo(0xaca3, 3, 16, 0);
                MBRegPktInfos[359] = new MBRegPktInfo(0xaca4, 3, 16, 0);
                MBRegPktInfos[360] = new MBRegPktInfo(0xaca5, 3, 16, 1);
                MBRegPktInfos[361] = new MBRegPktInfo(0xaca7, 3, 16, 0);
                MBRegPktInfos[362] = new MBRegPktInfo(0xaca8, 3, 16, 0);
                MBRegPktInfos[363] = new MBRegPktInfo(0xaca9, 3, 16, 0);
                MBRegPktInfos[364] = new MBRegPktInfo(0xacaa, 3, 16, 0);
                MBRegPktInfos[365] = new MBRegPktInfo(0xacab, 3, 16, 0);
                MBRegPktInfos[366] = new MBRegPktInfo(0xacac, 3, 16, 0);
                MBRegPktInfos[367] = new MBRegPktInfo(0xacad, 3, 16, 1);
                MBRegPktInfos[368] = new MBRegPktInfo(0xacaf, 3, 16, 0);
                MBRegPktInfos[369] = new MBRegPktInfo(0xacb0, 3, 16, 0);
                MBRegPktInfos[370] = new MBRegPktInfo(0xacb1, 3, 16, 0);
                MBRegPktInfos[371] = new MBRegPktInfo(0xacb2, 3, 16, 0);
                MBRegPktInfos[372] = new MBRegPktInfo(0xacb3, 3, 16, 0);
                MBRegPktInfos[373] = new MBRegPktInfo(0xacb4, 3, 16, 0);
                MBRegPktInfos[374] = new MBRegPktInfo(0xacb5, 3, 16, 1);
                // Block k starts at slot 340 + 7k with 0xac8f + 8k. For k = 5, slot 375 holds
                // 0xac8f + 40 = 0xacb7, and that block's 1 entry at slot 381 holds 0xacbd, six
                // above.
                MBRegPktInfos[375] = new MBRegPktInfo(0xacb7, 3, 16, 0);
                MBRegPktInfos[376] = new MBRegPktInfo(0xacb8, 3, 16, 0);
                MBRegPktInfos[377] = new MBRegPktInfo(0xacb9, 3, 16, 0);
                MBRegPktInfos[378] = new MBRegPktInfo(0xacba, 3, 16, 0);
                MBRegPktInfos[379] = new MBRegPktInfo(0xacbb, 3, 16, 0);
                MBRegPktInfos[380] = new MBRegPktInfo(0xacbc, 3, 16, 0);
                MBRegPktInfos[381] = new MBRegPktInfo(0xacbd, 3, 16, 1);
                MBRegPktInfos[382] = new MBRegPktInfo(0xacbf, 3, 16, 0);
                MBRegPktInfos[383] = new MBRegPktInfo(0xacc0, 3, 16, 0);
                MBRegPktInfos[384] = new MBRegPktInfo(0xacc1, 3, 16, 0);
                MBRegPktInfos[385] = new MBRegPktInfo(0xacc2, 3, 16, 0);
                MBRegPktInfos[386] = new MBRegPktInfo(0xacc3, 3, 16, 0);
                MBRegPktInfos[387] = new MBRegPktInfo(0xacc4, 3, 16, 0);
                MBRegPktInfos[388] = new MBRegPktInfo(0xacc5, 3, 16, 1);
                MBRegPktInfos[389] = new MBRegPktInfo(0xacc7, 3, 16, 0);
                MBRegPktInfos[390] = new MBRegPktInfo(0xacc8, 3, 16, 0);
                MBRegPktInfos[391] = new MBRegPktInfo(0xacc9, 3, 16, 0);
                MBRegPktInfos[392] = new MBRegPktInfo(0xacca, 3, 16, 0);
                MBRegPktInfos[393] = new MBRegPktInfo(0xaccb, 3, 16, 0);
                MBRegPktInfos[394] = new MBRegPktInfo(0xaccc, 3, 16, 0);
                MBRegPktInfos[395] = new MBRegPktInfo(0xaccd, 3, 16, 1);
                MBRegPktInfos[396] = new MBRegPktInfo(0xaccf, 3, 16, 0);
                MBRegPktInfos[397] = new MBRegPktInfo(0xacd0, 3, 16, 0);
                MBRegPktInfos[398] = new MBRegPktInfo(0xacd1, 3, 16, 0);
                MBRegPktInfos[399] = new MBRegPktInfo(0xacd2, 3, 16, 0);
                MBRegPktInfos[400] = new MBRegPktInfo(0xacd3, 3, 16, 0);
                MBRegPktInfos[401] = new MBRegPktInfo(0xacd4, 3, 16, 0);
                MBRegPktInfos[402] = new MBRegPktInfo(0xacd5, 3, 16, 1);
                MBRegPktInfos[403] = new MBRegPktInfo(0xacd7, 3, 16, 0);
                MBRegPktInfos[404] = new MBRegPktInfo(0xacd8, 3, 16, 0);
                MBRegPktInfos[405] = new MBRegPktInfo(0xacd9, 3, 16, 0);
                MBRegPktInfos[406] = new MBRegPktInfo(0xacda, 3, 16, 0);
                MBRegPktInfos[407] = new MBRegPktInfo(0xacdb, 3, 16, 0);
                MBRegPktInfos[408] = new MBRegPktInfo(0xacdc, 3, 16, 0);
                MBRegPktInfos[409] = new MBRegPktInfo(0xacdd, 3, 16, 1);
                MBRegPktInfos[410] = new MBRegPktInfo(0xacdf, 3, 16, 0);
                MBRegPktInfos[411] = new MBRegPktInfo(0xace0, 3, 16, 0);
                MBRegPktInfos[412] = new MBRegPktInfo(0xace1, 3, 16, 0);
                MBRegPktInfos[413] = new MBRegPktInfo(0xace2, 3, 16, 0);
                MBRegPktInfos[414] = new MBRegPktInfo(0xace3, 3, 16, 0);
                MBRegPktInfos[415] = new MBRegPktInfo(0xace4, 3, 16, 0);
                MBRegPktInfos[416] = new MBRegPktInfo(0xace5, 3, 16, 1);
                MBRegPktInfos[417] = new MBRegPktInfo(0xace7, 3, 16, 0);
                MBRegPktInfos[418] = new MBRegPktInfo(0xace8, 3, 16, 0);
                MBRegPktInfos[419] = new MBRegPktInfo(0xace9, 3, 16, 0);
                MBRegPktInfos[420] = new MBRegPktInfo(0xacea, 3, 16, 0);
                MBRegPktInfos[421] = new MBRegPktInfo(0xaceb, 3, 16, 0);
                MBRegPktInfos[422] = new MBRegPktInfo(0xacec, 3, 16, 0);
                // This slot ends the last block. It starts at slot 340 + 7 × 11 = 417 with 0xac8f
                // + 88 = 0xace7, and 0xace7 + 6 = 0xaced is written here with fourth argument 1.
                MBRegPktInfos[423] = new MBRegPktInfo(0xaced, 3, 16, 1);
                // Slots 424 to 426 all hold 0xa8f6 with third argument 6, the only entries whose
                // third argument is neither 16 nor 0. The three slots are identical apart from
                // position.
                MBRegPktInfos[424] = new MBRegPktInfo(0xa8f6, 3, 6, 0);

                MBRegPktInfos[425] = new MBRegPktInfo(0xa8f6, 3, 6, 0);
                MBRegPktInfos[426] = new MBRegPktInfo(0xa8f6, 3, 6, 0);
                // Slots 427 and 428 are written with 0x0000, 0, 0 and -1. They are the only
                // entries whose second argument is not 3 and the only ones with fourth argument
                // -1. As the highest indices set, they are the last values met by code that walks
                // the list in slot order up to 428.
                MBRegPktInfos[427] = new MBRegPktInfo(0x0000, 0, 0, -1);
                MBRegPktInfos[428] = new MBRegPktInfo(0x0000, 0, 0, -1);
            }
            catch (System.Exception ex)
            {
                // Any exception from the list constructor, a slot write or an MBRegPktInfo
                // constructor ends up here. It is logged at LogLevel.ALWAYS as
                // EventLogEntryType.Error, with only ex.Message appended to the text, so the stack
                // trace never reaches LogWriteEntry. The exception is not rethrown: the caller
                // returns normally, whatever state MBRegPktInfos was left in.
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegPktInfo. " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }
    }
}
