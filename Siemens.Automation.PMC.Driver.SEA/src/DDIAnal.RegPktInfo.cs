/*
 * Fills the RegPktInfos list once per instance with a fixed table of CHRegPktInfo entries, one for
 * each index from 0 to 753, then checks that no index below NumRegs is empty. InitRegPktInfo reads
 * NumRegs to size the list and writes the RegPktInfos field. It reports problems through
 * LogWriteEntry instead of throwing. NumRegs must hold its final value before the first call,
 * because the list is sized from it once and never resized. Once RegPktInfos is non-null, later
 * calls leave it alone, so the table from the first call is the one every later reader of
 * RegPktInfos sees.
 */
#region Using Directives

using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Lifetime;
using System.Diagnostics;

using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.DOM;

using log4net;

#endregion

namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// Implements an analog input device.
    /// </summary>
    public partial class DDIAnal:DDI
    {

        /// <summary>
        /// Builds the table with one hard-coded assignment per index, in ascending index order,
        /// then scans 0 to NumRegs-1 for an entry that reads as null. The method returns nothing
        /// and never lets an exception escape. Both a gap and an exception end up as a single Error
        /// entry written at LogLevel.ALWAYS. A caller cannot learn from the call itself whether the
        /// table is complete. The only visible result is that RegPktInfos is non-null afterwards,
        /// whenever the list allocation succeeded.
        /// </summary>
        private void InitRegPktInfo()
        {
            // Everything, including the early-return guard and the final check, sits inside this
            // try. An exception from the RegPktInfoList constructor, from any CHRegPktInfo
            // constructor or from an indexer assignment is therefore caught at the bottom. If the
            // exception comes partway through the fill, RegPktInfos already refers to the new list
            // and keeps the entries assigned before the failure.
            try
            {
                // Only initialize when necessary
                if (RegPktInfos != null)
                {
                    // Returning here makes repeated calls cheap and leaves any existing list as it
                    // is, including one that an earlier call filled only partly. To rebuild the
                    // table, RegPktInfos has to be set back to null first. Editing a row below has
                    // no effect on an instance that has already run this method.
                    return;
                }

                // The list is sized from NumRegs alone, while the assignments below always write
                // indices 0 through 753, 754 entries in all. With NumRegs equal to 754 the written
                // indices cover 0 to NumRegs-1 exactly. The field is assigned before any entry is
                // added, so the guard above sees a non-null list from this point on, even if a
                // later row fails.
                RegPktInfos = new RegPktInfoList(NumRegs);

                // Up to index 350, every row uses the four-argument constructor with first
                // argument (short)-1 and second argument 0, and only the third and fourth values
                // change. In this opening group the third value is 10 and the fourth climbs 6, 12,
                // 18, 24, 30, 36 in steps of 6 across indices 0 to 5. Each row creates its own
                // CHRegPktInfo, so rows with equal arguments elsewhere in the table still yield
                // distinct objects.
                RegPktInfos[0] = new CHRegPktInfo((short)-1,     0, 10, 6);  
                RegPktInfos[1] = new CHRegPktInfo((short)-1,     0, 10, 12); 
                RegPktInfos[2] = new CHRegPktInfo((short)-1,     0, 10, 18); 
                RegPktInfos[3] = new CHRegPktInfo((short)-1,     0, 10, 24); 
                RegPktInfos[4] = new CHRegPktInfo((short)-1,     0, 10, 30); 
                RegPktInfos[5] = new CHRegPktInfo((short)-1,     0, 10, 36); 
                // Indices 6 to 9 repeat the step-of-6 pattern with third value 11, but stop after
                // four rows at 24 instead of running to 36. Groups are not padded to a common
                // length, so index offsets differ from group to group.
                RegPktInfos[6] = new CHRegPktInfo((short)-1,     0, 11, 6);  
                RegPktInfos[7] = new CHRegPktInfo((short)-1,     0, 11, 12); 
                RegPktInfos[8] = new CHRegPktInfo((short)-1,     0, 11, 18); 
                RegPktInfos[9] = new CHRegPktInfo((short)-1,     0, 11, 24); 
                // Third value 12 covers indices 10 to 14, with fourth values 6 through 30 in steps
                // of 6, five rows.
                RegPktInfos[10]= new CHRegPktInfo((short)-1,     0, 12, 6);  
                RegPktInfos[11]= new CHRegPktInfo((short)-1,     0, 12, 12); 
                RegPktInfos[12]= new CHRegPktInfo((short)-1,     0, 12, 18); 
                RegPktInfos[13]= new CHRegPktInfo((short)-1,     0, 12, 24); 
                RegPktInfos[14]= new CHRegPktInfo((short)-1,     0, 12, 30); 
                // Third value 13 starts here at indices 15 to 19 with fourth values 6 to 30, but
                // its sequence is split across the table. Index 20 interrupts it, indices 21 and
                // 22 carry 42 and 48, and the 36 sits far away at index 327. Lookups by index get
                // the right row, but a scan for a run of equal third values would see three
                // separate pieces.
                RegPktInfos[15]= new CHRegPktInfo((short)-1,     0, 13, 6);  
                RegPktInfos[16]= new CHRegPktInfo((short)-1,     0, 13, 12); 
                RegPktInfos[17]= new CHRegPktInfo((short)-1,     0, 13, 18); 
                RegPktInfos[18]= new CHRegPktInfo((short)-1,     0, 13, 24); 
                RegPktInfos[19]= new CHRegPktInfo((short)-1,     0, 13, 30); 
                // Index 20 is the only row near the start with third value 6, and it uses fourth
                // value 0 amid step-of-6 values. The other third-value-6 rows (6,6 and 6,12) are
                // at indices 325 and 326.
                RegPktInfos[20]= new CHRegPktInfo((short)-1,     0, 6, 0);   
                RegPktInfos[21]= new CHRegPktInfo((short)-1,     0, 13, 42); 
                RegPktInfos[22]= new CHRegPktInfo((short)-1,     0, 13, 48); 
                // Third value 14 covers indices 23 to 37, fifteen rows, with fourth values 6 to 90
                // in steps of 6. The index is 23 + (fourth-6)/6, so fourth 48 sits at 23 + 7 = 30,
                // as listed.
                RegPktInfos[23]= new CHRegPktInfo((short)-1,     0, 14, 6);  
                RegPktInfos[24]= new CHRegPktInfo((short)-1,     0, 14, 12); 
                RegPktInfos[25]= new CHRegPktInfo((short)-1,     0, 14, 18); 
                RegPktInfos[26]= new CHRegPktInfo((short)-1,     0, 14, 24); 
                RegPktInfos[27]= new CHRegPktInfo((short)-1,     0, 14, 30); 
                RegPktInfos[28]= new CHRegPktInfo((short)-1,     0, 14, 36); 
                RegPktInfos[29]= new CHRegPktInfo((short)-1,     0, 14, 42); 
                RegPktInfos[30]= new CHRegPktInfo((short)-1,     0, 14, 48); 
                RegPktInfos[31]= new CHRegPktInfo((short)-1,     0, 14, 54); 
                RegPktInfos[32]= new CHRegPktInfo((short)-1,     0, 14, 60); 
                RegPktInfos[33]= new CHRegPktInfo((short)-1,     0, 14, 66); 
                RegPktInfos[34]= new CHRegPktInfo((short)-1,     0, 14, 72); 
                RegPktInfos[35]= new CHRegPktInfo((short)-1,     0, 14, 78); 
                RegPktInfos[36]= new CHRegPktInfo((short)-1,     0, 14, 84); 
                RegPktInfos[37]= new CHRegPktInfo((short)-1,     0, 14, 90); 
                // Third value 15 starts with a single fourth value of 2 at index 38. The values
                // then run 6, 14, 22, and so on up to 62 in steps of 8. Index 39 holds 6, and 62
                // lands at 39 + (62-6)/8 = 46.
                RegPktInfos[38]= new CHRegPktInfo((short)-1,     0, 15, 2);  
                RegPktInfos[39]= new CHRegPktInfo((short)-1,     0, 15, 6);  
                RegPktInfos[40]= new CHRegPktInfo((short)-1,     0, 15, 14); 
                RegPktInfos[41]= new CHRegPktInfo((short)-1,     0, 15, 22); 
                RegPktInfos[42]= new CHRegPktInfo((short)-1,     0, 15, 30); 
                RegPktInfos[43]= new CHRegPktInfo((short)-1,     0, 15, 38); 
                RegPktInfos[44]= new CHRegPktInfo((short)-1,     0, 15, 46); 
                RegPktInfos[45]= new CHRegPktInfo((short)-1,     0, 15, 54); 
                RegPktInfos[46]= new CHRegPktInfo((short)-1,     0, 15, 62); 
                // Third value 16 returns to steps of 6, with fourth values 6 through 60 over
                // indices 47 to 56, ten rows.
                RegPktInfos[47]= new CHRegPktInfo((short)-1,     0, 16, 6);  
                RegPktInfos[48]= new CHRegPktInfo((short)-1,     0, 16, 12); 
                RegPktInfos[49]= new CHRegPktInfo((short)-1,     0, 16, 18); 
                RegPktInfos[50]= new CHRegPktInfo((short)-1,     0, 16, 24); 
                RegPktInfos[51]= new CHRegPktInfo((short)-1,     0, 16, 30); 
                RegPktInfos[52]= new CHRegPktInfo((short)-1,     0, 16, 36); 
                RegPktInfos[53]= new CHRegPktInfo((short)-1,     0, 16, 42); 
                RegPktInfos[54]= new CHRegPktInfo((short)-1,     0, 16, 48); 
                RegPktInfos[55]= new CHRegPktInfo((short)-1,     0, 16, 54); 
                RegPktInfos[56]= new CHRegPktInfo((short)-1,     0, 16, 60); 
                // Third value 8 switches to steps of 2, with fourth values 2 through 26 over
                // indices 57 to 69, thirteen rows. The index is 56 + fourth/2, so fourth 14 is at
                // index 63.
                RegPktInfos[57]= new CHRegPktInfo((short)-1,     0, 8, 2);   
                RegPktInfos[58]= new CHRegPktInfo((short)-1,     0, 8, 4);   
                RegPktInfos[59]= new CHRegPktInfo((short)-1,     0, 8, 6);   
                RegPktInfos[60]= new CHRegPktInfo((short)-1,     0, 8, 8);   
                RegPktInfos[61]= new CHRegPktInfo((short)-1,     0, 8, 10);  
                RegPktInfos[62]= new CHRegPktInfo((short)-1,     0, 8, 12);  
                RegPktInfos[63]= new CHRegPktInfo((short)-1,     0, 8, 14);  
                RegPktInfos[64]= new CHRegPktInfo((short)-1,     0, 8, 16);  
                RegPktInfos[65]= new CHRegPktInfo((short)-1,     0, 8, 18);  
                RegPktInfos[66]= new CHRegPktInfo((short)-1,     0, 8, 20);  
                RegPktInfos[67]= new CHRegPktInfo((short)-1,     0, 8, 22);  
                RegPktInfos[68]= new CHRegPktInfo((short)-1,     0, 8, 24);  
                RegPktInfos[69]= new CHRegPktInfo((short)-1,     0, 8, 26);  
                // Third value 9 covers indices 70 to 73 with 6 to 24 in steps of 6. The third
                // values so far (10 to 16, then 8, then 9) are not in ascending order. Rows are
                // ordered by index only.
                RegPktInfos[70]= new CHRegPktInfo((short)-1,     0, 9, 6);   
                RegPktInfos[71]= new CHRegPktInfo((short)-1,     0, 9, 12);  
                RegPktInfos[72]= new CHRegPktInfo((short)-1,     0, 9, 18);  
                RegPktInfos[73]= new CHRegPktInfo((short)-1,     0, 9, 24);  
                // Third value 17 starts the irregular groups. Indices 74 to 79 carry 2, 6, 12, 24,
                // 30, 42: after 6, the gaps alternate between 6 and 12 rather than following one
                // step.
                RegPktInfos[74]= new CHRegPktInfo((short)-1,     0, 17, 2);  
                RegPktInfos[75]= new CHRegPktInfo((short)-1,     0, 17, 6);  
                RegPktInfos[76]= new CHRegPktInfo((short)-1,     0, 17, 12); 
                RegPktInfos[77]= new CHRegPktInfo((short)-1,     0, 17, 24); 
                RegPktInfos[78]= new CHRegPktInfo((short)-1,     0, 17, 30); 
                RegPktInfos[79]= new CHRegPktInfo((short)-1,     0, 17, 42); 
                // Third value 18 covers indices 80 to 88: 6, 12, 18, then a jump to 36, followed
                // by 42, 54, 60, 72, 78 with gaps alternating between 6 and 12.
                RegPktInfos[80]= new CHRegPktInfo((short)-1,     0, 18, 6);  
                RegPktInfos[81]= new CHRegPktInfo((short)-1,     0, 18, 12); 
                RegPktInfos[82]= new CHRegPktInfo((short)-1,     0, 18, 18); 
                RegPktInfos[83]= new CHRegPktInfo((short)-1,     0, 18, 36); 
                RegPktInfos[84]= new CHRegPktInfo((short)-1,     0, 18, 42); 
                RegPktInfos[85]= new CHRegPktInfo((short)-1,     0, 18, 54); 
                RegPktInfos[86]= new CHRegPktInfo((short)-1,     0, 18, 60); 
                RegPktInfos[87]= new CHRegPktInfo((short)-1,     0, 18, 72); 
                RegPktInfos[88]= new CHRegPktInfo((short)-1,     0, 18, 78); 
                // Third value 19 covers indices 89 to 100. It has a leading 2, then 6, 12, 18, 24.
                // From 36 onward it has pairs 6 apart whose starts are 18 apart (36/42, 54/60,
                // 72/78), ending with a single 90.
                RegPktInfos[89]= new CHRegPktInfo((short)-1,     0, 19, 2);  
                RegPktInfos[90]= new CHRegPktInfo((short)-1,     0, 19, 6);  
                RegPktInfos[91]= new CHRegPktInfo((short)-1,     0, 19, 12); 
                RegPktInfos[92]= new CHRegPktInfo((short)-1,     0, 19, 18); 
                RegPktInfos[93]= new CHRegPktInfo((short)-1,     0, 19, 24); 
                RegPktInfos[94]= new CHRegPktInfo((short)-1,     0, 19, 36); 
                RegPktInfos[95]= new CHRegPktInfo((short)-1,     0, 19, 42); 
                RegPktInfos[96]= new CHRegPktInfo((short)-1,     0, 19, 54); 
                RegPktInfos[97]= new CHRegPktInfo((short)-1,     0, 19, 60); 
                RegPktInfos[98]= new CHRegPktInfo((short)-1,     0, 19, 72); 
                RegPktInfos[99]= new CHRegPktInfo((short)-1,     0, 19, 78); 
                RegPktInfos[100]= new CHRegPktInfo((short)-1,     0, 19, 90); 
                // Third value 20 covers indices 101 to 121 in pairs. Pair k, counted from 0, holds
                // 6+18k and 12+18k at indices 101+2k and 102+2k. For k = 5 that gives 96 and 102
                // at indices 111 and 112, as listed. The final 186 at index 121 is the first half
                // of pair k = 10, with no partner.
                RegPktInfos[101]= new CHRegPktInfo((short)-1,     0, 20, 6);  
                RegPktInfos[102]= new CHRegPktInfo((short)-1,     0, 20, 12); 
                RegPktInfos[103]= new CHRegPktInfo((short)-1,     0, 20, 24); 
                RegPktInfos[104]= new CHRegPktInfo((short)-1,     0, 20, 30); 
                RegPktInfos[105]= new CHRegPktInfo((short)-1,     0, 20, 42); 
                RegPktInfos[106]= new CHRegPktInfo((short)-1,     0, 20, 48); 
                RegPktInfos[107]= new CHRegPktInfo((short)-1,     0, 20, 60); 
                RegPktInfos[108]= new CHRegPktInfo((short)-1,     0, 20, 66); 
                RegPktInfos[109]= new CHRegPktInfo((short)-1,     0, 20, 78); 
                RegPktInfos[110]= new CHRegPktInfo((short)-1,     0, 20, 84); 
                RegPktInfos[111]= new CHRegPktInfo((short)-1,     0, 20, 96); 
                RegPktInfos[112]= new CHRegPktInfo((short)-1,     0, 20, 102);
                RegPktInfos[113]= new CHRegPktInfo((short)-1,     0, 20, 114);
                RegPktInfos[114]= new CHRegPktInfo((short)-1,     0, 20, 120);
                RegPktInfos[115]= new CHRegPktInfo((short)-1,     0, 20, 132);
                RegPktInfos[116]= new CHRegPktInfo((short)-1,     0, 20, 138);
                RegPktInfos[117]= new CHRegPktInfo((short)-1,     0, 20, 150);
                RegPktInfos[118]= new CHRegPktInfo((short)-1,     0, 20, 156);
                RegPktInfos[119]= new CHRegPktInfo((short)-1,     0, 20, 168);
                RegPktInfos[120]= new CHRegPktInfo((short)-1,     0, 20, 174);
                RegPktInfos[121]= new CHRegPktInfo((short)-1,     0, 20, 186);
                // Third value 21 uses the same paired layout for pairs k = 0 to 5, at indices 122
                // to 133 (6/12 through 96/102). It then ends with 108 at index 134, only 6 after
                // 102 instead of the usual 18-step pair start.
                RegPktInfos[122]= new CHRegPktInfo((short)-1,     0, 21, 6);  
                RegPktInfos[123]= new CHRegPktInfo((short)-1,     0, 21, 12); 
                RegPktInfos[124]= new CHRegPktInfo((short)-1,     0, 21, 24); 
                RegPktInfos[125]= new CHRegPktInfo((short)-1,     0, 21, 30); 
                RegPktInfos[126]= new CHRegPktInfo((short)-1,     0, 21, 42); 
                RegPktInfos[127]= new CHRegPktInfo((short)-1,     0, 21, 48); 
                RegPktInfos[128]= new CHRegPktInfo((short)-1,     0, 21, 60); 
                RegPktInfos[129]= new CHRegPktInfo((short)-1,     0, 21, 66); 
                RegPktInfos[130]= new CHRegPktInfo((short)-1,     0, 21, 78); 
                RegPktInfos[131]= new CHRegPktInfo((short)-1,     0, 21, 84); 
                RegPktInfos[132]= new CHRegPktInfo((short)-1,     0, 21, 96); 
                RegPktInfos[133]= new CHRegPktInfo((short)-1,     0, 21, 102);
                RegPktInfos[134]= new CHRegPktInfo((short)-1,     0, 21, 108);
                // Third values 22 through 26 each use the paired layout over 17 rows, fourth
                // values 6 up to 150. The eight full pairs are followed by the lone first half of
                // pair k = 8. The five groups start at indices 135, 152, 169, 186 and 203. In
                // each, index start+2k holds 6+18k.
                RegPktInfos[135]= new CHRegPktInfo((short)-1,     0, 22, 6);  
                RegPktInfos[136]= new CHRegPktInfo((short)-1,     0, 22, 12); 
                RegPktInfos[137]= new CHRegPktInfo((short)-1,     0, 22, 24); 
                RegPktInfos[138]= new CHRegPktInfo((short)-1,     0, 22, 30); 
                RegPktInfos[139]= new CHRegPktInfo((short)-1,     0, 22, 42); 
                RegPktInfos[140]= new CHRegPktInfo((short)-1,     0, 22, 48); 
                RegPktInfos[141]= new CHRegPktInfo((short)-1,     0, 22, 60); 
                RegPktInfos[142]= new CHRegPktInfo((short)-1,     0, 22, 66); 
                RegPktInfos[143]= new CHRegPktInfo((short)-1,     0, 22, 78); 
                RegPktInfos[144]= new CHRegPktInfo((short)-1,     0, 22, 84); 
                RegPktInfos[145]= new CHRegPktInfo((short)-1,     0, 22, 96); 
                RegPktInfos[146]= new CHRegPktInfo((short)-1,     0, 22, 102);
                RegPktInfos[147]= new CHRegPktInfo((short)-1,     0, 22, 114);
                RegPktInfos[148]= new CHRegPktInfo((short)-1,     0, 22, 120);
                RegPktInfos[149]= new CHRegPktInfo((short)-1,     0, 22, 132);
                RegPktInfos[150]= new CHRegPktInfo((short)-1,     0, 22, 138);
                RegPktInfos[151]= new CHRegPktInfo((short)-1,     0, 22, 150);
                // Group for third value 23, indices 152 to 168. Index 152 + 2·4 = 160 holds 6 +
                // 18·4 = 78, as listed.
                RegPktInfos[152]= new CHRegPktInfo((short)-1,     0, 23, 6);  
                RegPktInfos[153]= new CHRegPktInfo((short)-1,     0, 23, 12); 
                RegPktInfos[154]= new CHRegPktInfo((short)-1,     0, 23, 24); 
                RegPktInfos[155]= new CHRegPktInfo((short)-1,     0, 23, 30); 
                RegPktInfos[156]= new CHRegPktInfo((short)-1,     0, 23, 42); 
                RegPktInfos[157]= new CHRegPktInfo((short)-1,     0, 23, 48); 
                RegPktInfos[158]= new CHRegPktInfo((short)-1,     0, 23, 60); 
                RegPktInfos[159]= new CHRegPktInfo((short)-1,     0, 23, 66); 
                RegPktInfos[160]= new CHRegPktInfo((short)-1,     0, 23, 78); 
                RegPktInfos[161]= new CHRegPktInfo((short)-1,     0, 23, 84); 
                RegPktInfos[162]= new CHRegPktInfo((short)-1,     0, 23, 96); 
                RegPktInfos[163]= new CHRegPktInfo((short)-1,     0, 23, 102);
                RegPktInfos[164]= new CHRegPktInfo((short)-1,     0, 23, 114);
                RegPktInfos[165]= new CHRegPktInfo((short)-1,     0, 23, 120);
                RegPktInfos[166]= new CHRegPktInfo((short)-1,     0, 23, 132);
                RegPktInfos[167]= new CHRegPktInfo((short)-1,     0, 23, 138);
                RegPktInfos[168]= new CHRegPktInfo((short)-1,     0, 23, 150);
                // Group for third value 24, indices 169 to 185. Its fourth values match the 22 and
                // 23 groups row for row, and only the third value differs.
                RegPktInfos[169]= new CHRegPktInfo((short)-1,     0, 24, 6);  
                RegPktInfos[170]= new CHRegPktInfo((short)-1,     0, 24, 12); 
                RegPktInfos[171]= new CHRegPktInfo((short)-1,     0, 24, 24); 
                RegPktInfos[172]= new CHRegPktInfo((short)-1,     0, 24, 30); 
                RegPktInfos[173]= new CHRegPktInfo((short)-1,     0, 24, 42); 
                RegPktInfos[174]= new CHRegPktInfo((short)-1,     0, 24, 48); 
                RegPktInfos[175]= new CHRegPktInfo((short)-1,     0, 24, 60); 
                RegPktInfos[176]= new CHRegPktInfo((short)-1,     0, 24, 66); 
                RegPktInfos[177]= new CHRegPktInfo((short)-1,     0, 24, 78); 
                RegPktInfos[178]= new CHRegPktInfo((short)-1,     0, 24, 84); 
                RegPktInfos[179]= new CHRegPktInfo((short)-1,     0, 24, 96); 
                RegPktInfos[180]= new CHRegPktInfo((short)-1,     0, 24, 102);
                RegPktInfos[181]= new CHRegPktInfo((short)-1,     0, 24, 114);
                RegPktInfos[182]= new CHRegPktInfo((short)-1,     0, 24, 120);
                RegPktInfos[183]= new CHRegPktInfo((short)-1,     0, 24, 132);
                RegPktInfos[184]= new CHRegPktInfo((short)-1,     0, 24, 138);
                RegPktInfos[185]= new CHRegPktInfo((short)-1,     0, 24, 150);
                // Group for third value 25, indices 186 to 202, with the same 17 fourth values
                // ending at 150.
                RegPktInfos[186]= new CHRegPktInfo((short)-1,     0, 25, 6);  
                RegPktInfos[187]= new CHRegPktInfo((short)-1,     0, 25, 12); 
                RegPktInfos[188]= new CHRegPktInfo((short)-1,     0, 25, 24); 
                RegPktInfos[189]= new CHRegPktInfo((short)-1,     0, 25, 30); 
                RegPktInfos[190]= new CHRegPktInfo((short)-1,     0, 25, 42); 
                RegPktInfos[191]= new CHRegPktInfo((short)-1,     0, 25, 48); 
                RegPktInfos[192]= new CHRegPktInfo((short)-1,     0, 25, 60); 
                RegPktInfos[193]= new CHRegPktInfo((short)-1,     0, 25, 66); 
                RegPktInfos[194]= new CHRegPktInfo((short)-1,     0, 25, 78); 
                RegPktInfos[195]= new CHRegPktInfo((short)-1,     0, 25, 84); 
                RegPktInfos[196]= new CHRegPktInfo((short)-1,     0, 25, 96); 
                RegPktInfos[197]= new CHRegPktInfo((short)-1,     0, 25, 102);
                RegPktInfos[198]= new CHRegPktInfo((short)-1,     0, 25, 114);
                RegPktInfos[199]= new CHRegPktInfo((short)-1,     0, 25, 120);
                RegPktInfos[200]= new CHRegPktInfo((short)-1,     0, 25, 132);
                RegPktInfos[201]= new CHRegPktInfo((short)-1,     0, 25, 138);
                RegPktInfos[202]= new CHRegPktInfo((short)-1,     0, 25, 150);
                // Group for third value 26, indices 203 to 219, the last of the five equal-length
                // paired groups.
                RegPktInfos[203]= new CHRegPktInfo((short)-1,     0, 26, 6);  
                RegPktInfos[204]= new CHRegPktInfo((short)-1,     0, 26, 12); 
                RegPktInfos[205]= new CHRegPktInfo((short)-1,     0, 26, 24); 
                RegPktInfos[206]= new CHRegPktInfo((short)-1,     0, 26, 30); 
                RegPktInfos[207]= new CHRegPktInfo((short)-1,     0, 26, 42); 
                RegPktInfos[208]= new CHRegPktInfo((short)-1,     0, 26, 48); 
                RegPktInfos[209]= new CHRegPktInfo((short)-1,     0, 26, 60); 
                RegPktInfos[210]= new CHRegPktInfo((short)-1,     0, 26, 66); 
                RegPktInfos[211]= new CHRegPktInfo((short)-1,     0, 26, 78); 
                RegPktInfos[212]= new CHRegPktInfo((short)-1,     0, 26, 84); 
                RegPktInfos[213]= new CHRegPktInfo((short)-1,     0, 26, 96); 
                RegPktInfos[214]= new CHRegPktInfo((short)-1,     0, 26, 102);
                RegPktInfos[215]= new CHRegPktInfo((short)-1,     0, 26, 114);
                RegPktInfos[216]= new CHRegPktInfo((short)-1,     0, 26, 120);
                RegPktInfos[217]= new CHRegPktInfo((short)-1,     0, 26, 132);
                RegPktInfos[218]= new CHRegPktInfo((short)-1,     0, 26, 138);
                RegPktInfos[219]= new CHRegPktInfo((short)-1,     0, 26, 150);
                // Third value 27 extends the paired layout to 25 rows, indices 220 to 244. It ends
                // at 222, the first half of pair k = 12 (6 + 18·12), at index 220 + 24.
                RegPktInfos[220]= new CHRegPktInfo((short)-1,     0, 27, 6);  
                RegPktInfos[221]= new CHRegPktInfo((short)-1,     0, 27, 12); 
                RegPktInfos[222]= new CHRegPktInfo((short)-1,     0, 27, 24); 
                RegPktInfos[223]= new CHRegPktInfo((short)-1,     0, 27, 30); 
                RegPktInfos[224]= new CHRegPktInfo((short)-1,     0, 27, 42); 
                RegPktInfos[225]= new CHRegPktInfo((short)-1,     0, 27, 48); 
                RegPktInfos[226]= new CHRegPktInfo((short)-1,     0, 27, 60); 
                RegPktInfos[227]= new CHRegPktInfo((short)-1,     0, 27, 66); 
                RegPktInfos[228]= new CHRegPktInfo((short)-1,     0, 27, 78); 
                RegPktInfos[229]= new CHRegPktInfo((short)-1,     0, 27, 84); 
                RegPktInfos[230]= new CHRegPktInfo((short)-1,     0, 27, 96); 
                RegPktInfos[231]= new CHRegPktInfo((short)-1,     0, 27, 102);
                RegPktInfos[232]= new CHRegPktInfo((short)-1,     0, 27, 114);
                RegPktInfos[233]= new CHRegPktInfo((short)-1,     0, 27, 120);
                RegPktInfos[234]= new CHRegPktInfo((short)-1,     0, 27, 132);
                RegPktInfos[235]= new CHRegPktInfo((short)-1,     0, 27, 138);
                RegPktInfos[236]= new CHRegPktInfo((short)-1,     0, 27, 150);
                RegPktInfos[237]= new CHRegPktInfo((short)-1,     0, 27, 156);
                RegPktInfos[238]= new CHRegPktInfo((short)-1,     0, 27, 168);
                RegPktInfos[239]= new CHRegPktInfo((short)-1,     0, 27, 174);
                RegPktInfos[240]= new CHRegPktInfo((short)-1,     0, 27, 186);
                RegPktInfos[241]= new CHRegPktInfo((short)-1,     0, 27, 192);
                RegPktInfos[242]= new CHRegPktInfo((short)-1,     0, 27, 204);
                RegPktInfos[243]= new CHRegPktInfo((short)-1,     0, 27, 210);
                RegPktInfos[244]= new CHRegPktInfo((short)-1,     0, 27, 222);
                // Third value 28 goes back to a single step. It has a leading 2 at index 245, then
                // 6 to 42 in steps of 4 at indices 246 to 255. The index is 246 + (fourth-6)/4, so
                // 42 is at 255.
                RegPktInfos[245]= new CHRegPktInfo((short)-1,     0, 28, 2);  
                RegPktInfos[246]= new CHRegPktInfo((short)-1,     0, 28, 6);  
                RegPktInfos[247]= new CHRegPktInfo((short)-1,     0, 28, 10); 
                RegPktInfos[248]= new CHRegPktInfo((short)-1,     0, 28, 14); 
                RegPktInfos[249]= new CHRegPktInfo((short)-1,     0, 28, 18); 
                RegPktInfos[250]= new CHRegPktInfo((short)-1,     0, 28, 22); 
                RegPktInfos[251]= new CHRegPktInfo((short)-1,     0, 28, 26); 
                RegPktInfos[252]= new CHRegPktInfo((short)-1,     0, 28, 30); 
                RegPktInfos[253]= new CHRegPktInfo((short)-1,     0, 28, 34); 
                RegPktInfos[254]= new CHRegPktInfo((short)-1,     0, 28, 38); 
                RegPktInfos[255]= new CHRegPktInfo((short)-1,     0, 28, 42); 
                // Third values 29, 30 and 31 each hold 13 rows of the paired layout, ending at 114
                // (the first half of pair k = 6). The groups start at indices 256, 269 and 282.
                RegPktInfos[256]= new CHRegPktInfo((short)-1,     0, 29, 6);  
                RegPktInfos[257]= new CHRegPktInfo((short)-1,     0, 29, 12); 
                RegPktInfos[258]= new CHRegPktInfo((short)-1,     0, 29, 24); 
                RegPktInfos[259]= new CHRegPktInfo((short)-1,     0, 29, 30); 
                RegPktInfos[260]= new CHRegPktInfo((short)-1,     0, 29, 42); 
                RegPktInfos[261]= new CHRegPktInfo((short)-1,     0, 29, 48); 
                RegPktInfos[262]= new CHRegPktInfo((short)-1,     0, 29, 60); 
                RegPktInfos[263]= new CHRegPktInfo((short)-1,     0, 29, 66); 
                RegPktInfos[264]= new CHRegPktInfo((short)-1,     0, 29, 78); 
                RegPktInfos[265]= new CHRegPktInfo((short)-1,     0, 29, 84); 
                RegPktInfos[266]= new CHRegPktInfo((short)-1,     0, 29, 96); 
                RegPktInfos[267]= new CHRegPktInfo((short)-1,     0, 29, 102);
                RegPktInfos[268]= new CHRegPktInfo((short)-1,     0, 29, 114);
                // Group for third value 30, indices 269 to 281, with the same fourth values as the
                // group for 29.
                RegPktInfos[269]= new CHRegPktInfo((short)-1,     0, 30, 6);  
                RegPktInfos[270]= new CHRegPktInfo((short)-1,     0, 30, 12); 
                RegPktInfos[271]= new CHRegPktInfo((short)-1,     0, 30, 24); 
                RegPktInfos[272]= new CHRegPktInfo((short)-1,     0, 30, 30); 
                RegPktInfos[273]= new CHRegPktInfo((short)-1,     0, 30, 42); 
                RegPktInfos[274]= new CHRegPktInfo((short)-1,     0, 30, 48); 
                RegPktInfos[275]= new CHRegPktInfo((short)-1,     0, 30, 60); 
                RegPktInfos[276]= new CHRegPktInfo((short)-1,     0, 30, 66); 
                RegPktInfos[277]= new CHRegPktInfo((short)-1,     0, 30, 78); 
                RegPktInfos[278]= new CHRegPktInfo((short)-1,     0, 30, 84); 
                RegPktInfos[279]= new CHRegPktInfo((short)-1,     0, 30, 96); 
                RegPktInfos[280]= new CHRegPktInfo((short)-1,     0, 30, 102);
                RegPktInfos[281]= new CHRegPktInfo((short)-1,     0, 30, 114);
                // Group for third value 31, indices 282 to 294, the last paired group in the
                // table.
                RegPktInfos[282]= new CHRegPktInfo((short)-1,     0, 31, 6);  
                RegPktInfos[283]= new CHRegPktInfo((short)-1,     0, 31, 12); 
                RegPktInfos[284]= new CHRegPktInfo((short)-1,     0, 31, 24); 
                RegPktInfos[285]= new CHRegPktInfo((short)-1,     0, 31, 30); 
                RegPktInfos[286]= new CHRegPktInfo((short)-1,     0, 31, 42); 
                RegPktInfos[287]= new CHRegPktInfo((short)-1,     0, 31, 48); 
                RegPktInfos[288]= new CHRegPktInfo((short)-1,     0, 31, 60); 
                RegPktInfos[289]= new CHRegPktInfo((short)-1,     0, 31, 66); 
                RegPktInfos[290]= new CHRegPktInfo((short)-1,     0, 31, 78); 
                RegPktInfos[291]= new CHRegPktInfo((short)-1,     0, 31, 84); 
                RegPktInfos[292]= new CHRegPktInfo((short)-1,     0, 31, 96); 
                RegPktInfos[293]= new CHRegPktInfo((short)-1,     0, 31, 102);
                RegPktInfos[294]= new CHRegPktInfo((short)-1,     0, 31, 114);
                // Indices 295 to 304 all use third value 0 with small fourth values 0, 0, 1, 2, 4,
                // 4, 5, 5, 5, 4. Several adjacent indices carry identical arguments (295 and 296,
                // 299 and 300, 301 to 303), and each still gets its own entry. The arguments alone
                // do not tell these rows apart, so only the index identifies them.
                RegPktInfos[295]= new CHRegPktInfo((short)-1,     0, 0, 0);   
                RegPktInfos[296]= new CHRegPktInfo((short)-1,     0, 0, 0);   
                RegPktInfos[297]= new CHRegPktInfo((short)-1,     0, 0, 1);   
                RegPktInfos[298]= new CHRegPktInfo((short)-1,     0, 0, 2);   
                RegPktInfos[299]= new CHRegPktInfo((short)-1,     0, 0, 4);   
                RegPktInfos[300]= new CHRegPktInfo((short)-1,     0, 0, 4);   
                RegPktInfos[301]= new CHRegPktInfo((short)-1,     0, 0, 5);   
                RegPktInfos[302]= new CHRegPktInfo((short)-1,     0, 0, 5);   
                RegPktInfos[303]= new CHRegPktInfo((short)-1,     0, 0, 5);   
                RegPktInfos[304]= new CHRegPktInfo((short)-1,     0, 0, 4);   
                // Indices 305 to 307 repeat third 32 and fourth 2 three times, and indices 308 to
                // 311 go back to third 0 and fourth 4. The same 32 and 2 pair appears once more at
                // index 329, so four indices share it.
                RegPktInfos[305]= new CHRegPktInfo((short)-1,     0, 32, 2);  
                RegPktInfos[306]= new CHRegPktInfo((short)-1,     0, 32, 2);  
                RegPktInfos[307]= new CHRegPktInfo((short)-1,     0, 32, 2);  
                RegPktInfos[308]= new CHRegPktInfo((short)-1,     0, 0, 4);   
                RegPktInfos[309]= new CHRegPktInfo((short)-1,     0, 0, 4);   
                RegPktInfos[310]= new CHRegPktInfo((short)-1,     0, 0, 4);   
                RegPktInfos[311]= new CHRegPktInfo((short)-1,     0, 0, 4);   
                // Indices 312 to 326 step through third values 2, 3, 4, 5 and 6, with fourth
                // values in steps of 6. Third value 2 has four rows (0, 6, 12, 18), while 3, 4 and
                // 5 have three each (0, 6, 12). Third value 6 has only 6 and 12 here, because its
                // 0 is at index 20.
                RegPktInfos[312]= new CHRegPktInfo((short)-1,     0, 2, 0);   
                RegPktInfos[313]= new CHRegPktInfo((short)-1,     0, 2, 6);   
                RegPktInfos[314]= new CHRegPktInfo((short)-1,     0, 2, 12);  
                RegPktInfos[315]= new CHRegPktInfo((short)-1,     0, 2, 18);  
                RegPktInfos[316]= new CHRegPktInfo((short)-1,     0, 3, 0);   
                RegPktInfos[317]= new CHRegPktInfo((short)-1,     0, 3, 6);   
                RegPktInfos[318]= new CHRegPktInfo((short)-1,     0, 3, 12);  
                RegPktInfos[319]= new CHRegPktInfo((short)-1,     0, 4, 0);   
                RegPktInfos[320]= new CHRegPktInfo((short)-1,     0, 4, 6);   
                RegPktInfos[321]= new CHRegPktInfo((short)-1,     0, 4, 12);  
                RegPktInfos[322]= new CHRegPktInfo((short)-1,     0, 5, 0);   
                RegPktInfos[323]= new CHRegPktInfo((short)-1,     0, 5, 6);   
                RegPktInfos[324]= new CHRegPktInfo((short)-1,     0, 5, 12);  
                RegPktInfos[325]= new CHRegPktInfo((short)-1,     0, 6, 6);   
                RegPktInfos[326]= new CHRegPktInfo((short)-1,     0, 6, 12);  
                // Index 327 supplies the 13 and 36 combination that the third-value-13 rows near
                // the start skip. Index 328 is the only row with third value 7.
                RegPktInfos[327]= new CHRegPktInfo((short)-1,     0, 13, 36); 
                RegPktInfos[328]= new CHRegPktInfo((short)-1,     0, 7, 0);
                // Indices 329 to 338 give third value 32 the fourth values 2 to 20 in steps of 2.
                // The index is 328 + fourth/2, so fourth 12 is at 334.
                RegPktInfos[329]= new CHRegPktInfo((short)-1,     0, 32, 2);  
                RegPktInfos[330]= new CHRegPktInfo((short)-1,     0, 32, 4);  
                RegPktInfos[331]= new CHRegPktInfo((short)-1,     0, 32, 6);  
                RegPktInfos[332]= new CHRegPktInfo((short)-1,     0, 32, 8);  
                RegPktInfos[333]= new CHRegPktInfo((short)-1,     0, 32, 10); 
                RegPktInfos[334]= new CHRegPktInfo((short)-1,     0, 32, 12); 
                RegPktInfos[335]= new CHRegPktInfo((short)-1,     0, 32, 14); 
                RegPktInfos[336]= new CHRegPktInfo((short)-1,     0, 32, 16); 
                RegPktInfos[337]= new CHRegPktInfo((short)-1,     0, 32, 18); 
                RegPktInfos[338]= new CHRegPktInfo((short)-1,     0, 32, 20); 
                // Indices 339 to 350 stay on third value 32 but restart at 6: 6, 10, 14, 16, 18,
                // 20, 22, 24, 26, 30, 34, 38. The values 6, 10, 14, 16, 18 and 20 therefore appear
                // under 32 twice, each at two different indices.
                RegPktInfos[339]= new CHRegPktInfo((short)-1,     0, 32, 6);  
                RegPktInfos[340]= new CHRegPktInfo((short)-1,     0, 32, 10); 
                RegPktInfos[341]= new CHRegPktInfo((short)-1,     0, 32, 14); 
                RegPktInfos[342]= new CHRegPktInfo((short)-1,     0, 32, 16); 
                RegPktInfos[343]= new CHRegPktInfo((short)-1,     0, 32, 18); 
                RegPktInfos[344]= new CHRegPktInfo((short)-1,     0, 32, 20); 
                RegPktInfos[345]= new CHRegPktInfo((short)-1,     0, 32, 22); 
                RegPktInfos[346]= new CHRegPktInfo((short)-1,     0, 32, 24); 
                RegPktInfos[347]= new CHRegPktInfo((short)-1,     0, 32, 26); 
                RegPktInfos[348]= new CHRegPktInfo((short)-1,     0, 32, 30); 
                RegPktInfos[349]= new CHRegPktInfo((short)-1,     0, 32, 34); 
                RegPktInfos[350]= new CHRegPktInfo((short)-1,     0, 32, 38); 
                // Indices 351 and 352 are the first rows whose first argument is not -1. Both have
                // first value 43 and third value -1, and the two rows are identical. From here the
                // -1 can appear in the first position, the third or both: rows 351, 352 and 675 to
                // 743 have third -1, and rows 752 and 753 have both.
                RegPktInfos[351]= new CHRegPktInfo( 43,     0,     -1,  2); 
                RegPktInfos[352]= new CHRegPktInfo( 43,     0,     -1,  2); 
                // Indices 353 to 426 use first value 45 and third value 33. In every one of these
                // rows the second value equals the fourth. They are also the only rows in the
                // table whose second value is not 0. The values mostly rise from 2 to 240, with
                // gaps from 1 up to 18 (for example 218 to 236).
                RegPktInfos[353]= new CHRegPktInfo( 45,     2, 33,  2); 
                RegPktInfos[354]= new CHRegPktInfo( 45,    12, 33, 12); 
                // Indices 355 and 356 both carry 14, and indices 361 and 362 both carry 36, so
                // this run also has identical argument sets at adjacent indices.
                RegPktInfos[355]= new CHRegPktInfo( 45,    14, 33, 14); 
                RegPktInfos[356]= new CHRegPktInfo( 45,    14, 33, 14); 
                RegPktInfos[357]= new CHRegPktInfo( 45,    16, 33, 16); 
                RegPktInfos[358]= new CHRegPktInfo( 45,    20, 33, 20); 
                RegPktInfos[359]= new CHRegPktInfo( 45,    24, 33, 24); 
                RegPktInfos[360]= new CHRegPktInfo( 45,    32, 33, 32); 
                RegPktInfos[361]= new CHRegPktInfo( 45,    36, 33, 36); 
                RegPktInfos[362]= new CHRegPktInfo( 45,    36, 33, 36); 
                RegPktInfos[363]= new CHRegPktInfo( 45,    38, 33, 38); 
                RegPktInfos[364]= new CHRegPktInfo( 45,    40, 33, 40); 
                RegPktInfos[365]= new CHRegPktInfo( 45,    42, 33, 42); 
                RegPktInfos[366]= new CHRegPktInfo( 45,    44, 33, 44); 
                RegPktInfos[367]= new CHRegPktInfo( 45,    46, 33, 46); 
                RegPktInfos[368]= new CHRegPktInfo( 45,    48, 33, 48); 
                RegPktInfos[369]= new CHRegPktInfo( 45,    50, 33, 50); 
                RegPktInfos[370]= new CHRegPktInfo( 45,    52, 33, 52); 
                RegPktInfos[371]= new CHRegPktInfo( 45,    54, 33, 54); 
                RegPktInfos[372]= new CHRegPktInfo( 45,    56, 33, 56); 
                RegPktInfos[373]= new CHRegPktInfo( 45,    60, 33, 60); 
                RegPktInfos[374]= new CHRegPktInfo( 45,    62, 33, 62); 
                RegPktInfos[375]= new CHRegPktInfo( 45,    64, 33, 64); 
                RegPktInfos[376]= new CHRegPktInfo( 45,    68, 33, 68); 
                RegPktInfos[377]= new CHRegPktInfo( 45,    72, 33, 72); 
                RegPktInfos[378]= new CHRegPktInfo( 45,    76, 33, 76); 
                RegPktInfos[379]= new CHRegPktInfo( 45,    78, 33, 78); 
                RegPktInfos[380]= new CHRegPktInfo( 45,    80, 33, 80); 
                RegPktInfos[381]= new CHRegPktInfo( 45,    84, 33, 84); 
                RegPktInfos[382]= new CHRegPktInfo( 45,    88, 33, 88); 
                RegPktInfos[383]= new CHRegPktInfo( 45,    92, 33, 92); 
                RegPktInfos[384]= new CHRegPktInfo( 45,    94, 33, 94); 
                RegPktInfos[385]= new CHRegPktInfo( 45,    96, 33, 96); 
                RegPktInfos[386]= new CHRegPktInfo( 45,    100, 33, 100); 
                RegPktInfos[387]= new CHRegPktInfo( 45,    104, 33, 104); 
                RegPktInfos[388]= new CHRegPktInfo( 45,    108, 33, 108); 
                RegPktInfos[389]= new CHRegPktInfo( 45,    110, 33, 110); 
                RegPktInfos[390]= new CHRegPktInfo( 45,    112, 33, 112); 
                RegPktInfos[391]= new CHRegPktInfo( 45,    116, 33, 116); 
                RegPktInfos[392]= new CHRegPktInfo( 45,    120, 33, 120); 
                RegPktInfos[393]= new CHRegPktInfo( 45,    124, 33, 124); 
                RegPktInfos[394]= new CHRegPktInfo( 45,    126, 33, 126); 
                RegPktInfos[395]= new CHRegPktInfo( 45,    128, 33, 128); 
                RegPktInfos[396]= new CHRegPktInfo( 45,    132, 33, 132); 
                RegPktInfos[397]= new CHRegPktInfo( 45,    136, 33, 136); 
                RegPktInfos[398]= new CHRegPktInfo( 45,    140, 33, 140); 
                RegPktInfos[399]= new CHRegPktInfo( 45,    142, 33, 142); 
                RegPktInfos[400]= new CHRegPktInfo( 45,    144, 33, 144); 
                RegPktInfos[401]= new CHRegPktInfo( 45,    148, 33, 148); 
                RegPktInfos[402]= new CHRegPktInfo( 45,    152, 33, 152); 
                RegPktInfos[403]= new CHRegPktInfo( 45,    156, 33, 156); 
                RegPktInfos[404]= new CHRegPktInfo( 45,    158, 33, 158); 
                RegPktInfos[405]= new CHRegPktInfo( 45,    160, 33, 160); 
                RegPktInfos[406]= new CHRegPktInfo( 45,    164, 33, 164); 
                RegPktInfos[407]= new CHRegPktInfo( 45,    168, 33, 168); 
                // Indices 408 to 410 hold 174, 172 and 173 in that order, so the values step down
                // before resuming at 176 at index 411. 173 is the only odd value in the run. Code
                // that assumes ascending values over this range does not match the table, and
                // lookups here must stay index-based.
                RegPktInfos[408]= new CHRegPktInfo( 45,    174, 33, 174); 
                RegPktInfos[409]= new CHRegPktInfo( 45,    172, 33, 172); 
                RegPktInfos[410]= new CHRegPktInfo( 45,    173, 33, 173); 
                RegPktInfos[411]= new CHRegPktInfo( 45,    176, 33, 176); 
                RegPktInfos[412]= new CHRegPktInfo( 45,    180, 33, 180); 
                RegPktInfos[413]= new CHRegPktInfo( 45,    184, 33, 184); 
                RegPktInfos[414]= new CHRegPktInfo( 45,    188, 33, 188); 
                RegPktInfos[415]= new CHRegPktInfo( 45,    192, 33, 192); 
                RegPktInfos[416]= new CHRegPktInfo( 45,    196, 33, 196); 
                RegPktInfos[417]= new CHRegPktInfo( 45,    200, 33, 200); 
                RegPktInfos[418]= new CHRegPktInfo( 45,    204, 33, 204); 
                RegPktInfos[419]= new CHRegPktInfo( 45,    208, 33, 208); 
                RegPktInfos[420]= new CHRegPktInfo( 45,    210, 33, 210); 
                RegPktInfos[421]= new CHRegPktInfo( 45,    212, 33, 212); 
                RegPktInfos[422]= new CHRegPktInfo( 45,    216, 33, 216); 
                RegPktInfos[423]= new CHRegPktInfo( 45,    218, 33, 218); 
                RegPktInfos[424]= new CHRegPktInfo( 45,    236, 33, 236); 
                RegPktInfos[425]= new CHRegPktInfo( 45,    238, 33, 238); 
                RegPktInfos[426]= new CHRegPktInfo( 45,    240, 33, 240); 
                // Indices 427 to 441 go back to first value -1, with third value 34. Fourth values
                // run 12 to 64 in steps of 4 (index = 427 + (fourth-12)/4, so 64 is at 440),
                // followed by a single jump to 102 at index 441.
                RegPktInfos[427]= new CHRegPktInfo( (short)-1,     0, 34, 12); 
                RegPktInfos[428]= new CHRegPktInfo( (short)-1,     0, 34, 16); 
                RegPktInfos[429]= new CHRegPktInfo( (short)-1,     0, 34, 20); 
                RegPktInfos[430]= new CHRegPktInfo( (short)-1,     0, 34, 24); 
                RegPktInfos[431]= new CHRegPktInfo( (short)-1,     0, 34, 28); 
                RegPktInfos[432]= new CHRegPktInfo( (short)-1,     0, 34, 32); 
                RegPktInfos[433]= new CHRegPktInfo( (short)-1,     0, 34, 36); 
                RegPktInfos[434]= new CHRegPktInfo( (short)-1,     0, 34, 40); 
                RegPktInfos[435]= new CHRegPktInfo( (short)-1,     0, 34, 44); 
                RegPktInfos[436]= new CHRegPktInfo( (short)-1,     0, 34, 48); 
                RegPktInfos[437]= new CHRegPktInfo( (short)-1,     0, 34, 52); 
                RegPktInfos[438]= new CHRegPktInfo( (short)-1,     0, 34, 56); 
                RegPktInfos[439]= new CHRegPktInfo( (short)-1,     0, 34, 60); 
                RegPktInfos[440]= new CHRegPktInfo( (short)-1,     0, 34, 64); 
                RegPktInfos[441]= new CHRegPktInfo( (short)-1,     0, 34, 102); 
                // Third value 35 spans indices 442 to 464: first 0 and 8, then 30 to 138 in steps
                // of 6 at indices 444 to 462, then 142 and 148. The middle run follows index = 444
                // + (fourth-30)/6, so 90 is at index 454.
                RegPktInfos[442]= new CHRegPktInfo( (short)-1,     0, 35, 0); 
                RegPktInfos[443]= new CHRegPktInfo( (short)-1,     0, 35, 8); 
                RegPktInfos[444]= new CHRegPktInfo( (short)-1,     0, 35, 30); 
                RegPktInfos[445]= new CHRegPktInfo( (short)-1,     0, 35, 36); 
                RegPktInfos[446]= new CHRegPktInfo( (short)-1,     0, 35, 42); 
                RegPktInfos[447]= new CHRegPktInfo( (short)-1,     0, 35, 48); 
                RegPktInfos[448]= new CHRegPktInfo( (short)-1,     0, 35, 54); 
                RegPktInfos[449]= new CHRegPktInfo( (short)-1,     0, 35, 60); 
                RegPktInfos[450]= new CHRegPktInfo( (short)-1,     0, 35, 66); 
                RegPktInfos[451]= new CHRegPktInfo( (short)-1,     0, 35, 72); 
                RegPktInfos[452]= new CHRegPktInfo( (short)-1,     0, 35, 78); 
                RegPktInfos[453]= new CHRegPktInfo( (short)-1,     0, 35, 84); 
                RegPktInfos[454]= new CHRegPktInfo( (short)-1,     0, 35, 90); 
                RegPktInfos[455]= new CHRegPktInfo( (short)-1,     0, 35, 96); 
                RegPktInfos[456]= new CHRegPktInfo( (short)-1,     0, 35, 102); 
                RegPktInfos[457]= new CHRegPktInfo( (short)-1,     0, 35, 108); 
                RegPktInfos[458]= new CHRegPktInfo( (short)-1,     0, 35, 114); 
                RegPktInfos[459]= new CHRegPktInfo( (short)-1,     0, 35, 120); 
                RegPktInfos[460]= new CHRegPktInfo( (short)-1,     0, 35, 126); 
                RegPktInfos[461]= new CHRegPktInfo( (short)-1,     0, 35, 132); 
                RegPktInfos[462]= new CHRegPktInfo( (short)-1,     0, 35, 138); 
                RegPktInfos[463]= new CHRegPktInfo( (short)-1,     0, 35, 142); 
                RegPktInfos[464]= new CHRegPktInfo( (short)-1,     0, 35, 148); 
                // Third value 36 spans indices 465 to 505. A leading run 2, 6, 10, 14, 18 comes
                // first, then nine groups of four values. Inside a group the values step by 4, and
                // group starts are 24 apart (30, 54, 78 and so on to 222). Group g, counted from
                // 0, starts at index 470+4g with value 30+24g, so g = 4 starts at index 486 with
                // 126.
                RegPktInfos[465]= new CHRegPktInfo( (short)-1,     0, 36, 2); 
                RegPktInfos[466]= new CHRegPktInfo( (short)-1,     0, 36, 6); 
                RegPktInfos[467]= new CHRegPktInfo( (short)-1,     0, 36, 10); 
                RegPktInfos[468]= new CHRegPktInfo( (short)-1,     0, 36, 14); 
                RegPktInfos[469]= new CHRegPktInfo( (short)-1,     0, 36, 18); 
                RegPktInfos[470]= new CHRegPktInfo( (short)-1,     0, 36, 30); 
                RegPktInfos[471]= new CHRegPktInfo( (short)-1,     0, 36, 34); 
                RegPktInfos[472]= new CHRegPktInfo( (short)-1,     0, 36, 38); 
                RegPktInfos[473]= new CHRegPktInfo( (short)-1,     0, 36, 42); 
                RegPktInfos[474]= new CHRegPktInfo( (short)-1,     0, 36, 54); 
                RegPktInfos[475]= new CHRegPktInfo( (short)-1,     0, 36, 58); 
                RegPktInfos[476]= new CHRegPktInfo( (short)-1,     0, 36, 62); 
                RegPktInfos[477]= new CHRegPktInfo( (short)-1,     0, 36, 66); 
                RegPktInfos[478]= new CHRegPktInfo( (short)-1,     0, 36, 78); 
                RegPktInfos[479]= new CHRegPktInfo( (short)-1,     0, 36, 82); 
                RegPktInfos[480]= new CHRegPktInfo( (short)-1,     0, 36, 86); 
                RegPktInfos[481]= new CHRegPktInfo( (short)-1,     0, 36, 90); 
                RegPktInfos[482]= new CHRegPktInfo( (short)-1,     0, 36, 102); 
                RegPktInfos[483]= new CHRegPktInfo( (short)-1,     0, 36, 106); 
                RegPktInfos[484]= new CHRegPktInfo( (short)-1,     0, 36, 110); 
                RegPktInfos[485]= new CHRegPktInfo( (short)-1,     0, 36, 114); 
                RegPktInfos[486]= new CHRegPktInfo( (short)-1,     0, 36, 126); 
                RegPktInfos[487]= new CHRegPktInfo( (short)-1,     0, 36, 130); 
                RegPktInfos[488]= new CHRegPktInfo( (short)-1,     0, 36, 134); 
                RegPktInfos[489]= new CHRegPktInfo( (short)-1,     0, 36, 138); 
                RegPktInfos[490]= new CHRegPktInfo( (short)-1,     0, 36, 150); 
                RegPktInfos[491]= new CHRegPktInfo( (short)-1,     0, 36, 154); 
                RegPktInfos[492]= new CHRegPktInfo( (short)-1,     0, 36, 158); 
                RegPktInfos[493]= new CHRegPktInfo( (short)-1,     0, 36, 162); 
                RegPktInfos[494]= new CHRegPktInfo( (short)-1,     0, 36, 174); 
                RegPktInfos[495]= new CHRegPktInfo( (short)-1,     0, 36, 178); 
                RegPktInfos[496]= new CHRegPktInfo( (short)-1,     0, 36, 182); 
                RegPktInfos[497]= new CHRegPktInfo( (short)-1,     0, 36, 186); 
                RegPktInfos[498]= new CHRegPktInfo( (short)-1,     0, 36, 198); 
                RegPktInfos[499]= new CHRegPktInfo( (short)-1,     0, 36, 202); 
                RegPktInfos[500]= new CHRegPktInfo( (short)-1,     0, 36, 206); 
                RegPktInfos[501]= new CHRegPktInfo( (short)-1,     0, 36, 210); 
                RegPktInfos[502]= new CHRegPktInfo( (short)-1,     0, 36, 222); 
                RegPktInfos[503]= new CHRegPktInfo( (short)-1,     0, 36, 226); 
                RegPktInfos[504]= new CHRegPktInfo( (short)-1,     0, 36, 230); 
                RegPktInfos[505]= new CHRegPktInfo( (short)-1,     0, 36, 234); 
                // Third value 37 covers indices 506 to 516 with 6 to 46 in steps of 4, eleven rows
                // (index = 506 + (fourth-6)/4).
                RegPktInfos[506]= new CHRegPktInfo( (short)-1,     0, 37, 6); 
                RegPktInfos[507]= new CHRegPktInfo( (short)-1,     0, 37, 10); 
                RegPktInfos[508]= new CHRegPktInfo( (short)-1,     0, 37, 14); 
                RegPktInfos[509]= new CHRegPktInfo( (short)-1,     0, 37, 18); 
                RegPktInfos[510]= new CHRegPktInfo( (short)-1,     0, 37, 22); 
                RegPktInfos[511]= new CHRegPktInfo( (short)-1,     0, 37, 26); 
                RegPktInfos[512]= new CHRegPktInfo( (short)-1,     0, 37, 30); 
                RegPktInfos[513]= new CHRegPktInfo( (short)-1,     0, 37, 34); 
                RegPktInfos[514]= new CHRegPktInfo( (short)-1,     0, 37, 38); 
                RegPktInfos[515]= new CHRegPktInfo( (short)-1,     0, 37, 42); 
                RegPktInfos[516]= new CHRegPktInfo( (short)-1,     0, 37, 46); 
                // Third value 38 spans indices 517 to 551 in seven groups of five rows. Each group
                // starts at 6+36g, holds that value twice, then adds 4, 8 and 22; group 0 is 6, 6,
                // 10, 14, 28. Group g begins at index 517+5g, so g = 3 starts at index 532 with
                // 114. The adjacent duplicates (517 and 518, 522 and 523, and so on) each keep
                // their own index.
                RegPktInfos[517]= new CHRegPktInfo( (short)-1,     0, 38, 6); 
                RegPktInfos[518]= new CHRegPktInfo( (short)-1,     0, 38, 6); 
                RegPktInfos[519]= new CHRegPktInfo( (short)-1,     0, 38, 10); 
                RegPktInfos[520]= new CHRegPktInfo( (short)-1,     0, 38, 14); 
                RegPktInfos[521]= new CHRegPktInfo( (short)-1,     0, 38, 28); 
                RegPktInfos[522]= new CHRegPktInfo( (short)-1,     0, 38, 42); 
                RegPktInfos[523]= new CHRegPktInfo( (short)-1,     0, 38, 42); 
                RegPktInfos[524]= new CHRegPktInfo( (short)-1,     0, 38, 46); 
                RegPktInfos[525]= new CHRegPktInfo( (short)-1,     0, 38, 50); 
                RegPktInfos[526]= new CHRegPktInfo( (short)-1,     0, 38, 64); 
                RegPktInfos[527]= new CHRegPktInfo( (short)-1,     0, 38, 78); 
                RegPktInfos[528]= new CHRegPktInfo( (short)-1,     0, 38, 78); 
                RegPktInfos[529]= new CHRegPktInfo( (short)-1,     0, 38, 82); 
                RegPktInfos[530]= new CHRegPktInfo( (short)-1,     0, 38, 86); 
                RegPktInfos[531]= new CHRegPktInfo( (short)-1,     0, 38, 100); 
                RegPktInfos[532]= new CHRegPktInfo( (short)-1,     0, 38, 114); 
                RegPktInfos[533]= new CHRegPktInfo( (short)-1,     0, 38, 114); 
                RegPktInfos[534]= new CHRegPktInfo( (short)-1,     0, 38, 118); 
                RegPktInfos[535]= new CHRegPktInfo( (short)-1,     0, 38, 122); 
                RegPktInfos[536]= new CHRegPktInfo( (short)-1,     0, 38, 136); 
                RegPktInfos[537]= new CHRegPktInfo( (short)-1,     0, 38, 150); 
                RegPktInfos[538]= new CHRegPktInfo( (short)-1,     0, 38, 150); 
                RegPktInfos[539]= new CHRegPktInfo( (short)-1,     0, 38, 154); 
                RegPktInfos[540]= new CHRegPktInfo( (short)-1,     0, 38, 158); 
                RegPktInfos[541]= new CHRegPktInfo( (short)-1,     0, 38, 172); 
                RegPktInfos[542]= new CHRegPktInfo( (short)-1,     0, 38, 186); 
                RegPktInfos[543]= new CHRegPktInfo( (short)-1,     0, 38, 186); 
                RegPktInfos[544]= new CHRegPktInfo( (short)-1,     0, 38, 190); 
                RegPktInfos[545]= new CHRegPktInfo( (short)-1,     0, 38, 194); 
                RegPktInfos[546]= new CHRegPktInfo( (short)-1,     0, 38, 208); 
                RegPktInfos[547]= new CHRegPktInfo( (short)-1,     0, 38, 222); 
                RegPktInfos[548]= new CHRegPktInfo( (short)-1,     0, 38, 222); 
                RegPktInfos[549]= new CHRegPktInfo( (short)-1,     0, 38, 226); 
                RegPktInfos[550]= new CHRegPktInfo( (short)-1,     0, 38, 230); 
                RegPktInfos[551]= new CHRegPktInfo( (short)-1,     0, 38, 244); 
                // Index 552 starts the seven-argument constructor. The first four arguments follow
                // the same layout as before, and three more small values follow. Through index 575
                // the extra three are 1, 1, 1 and the third value stays 39. The fourth value rises
                // irregularly from 2 to 254 and then drops to 0 at index 575.
                RegPktInfos[552]= new CHRegPktInfo( (short)-1,     0, 39, 2,     1,  1,  1 ); 
                RegPktInfos[553]= new CHRegPktInfo( (short)-1,     0, 39, 6,     1,  1,  1 ); 
                RegPktInfos[554]= new CHRegPktInfo( (short)-1,     0, 39, 22,    1,  1,  1 ); 
                RegPktInfos[555]= new CHRegPktInfo( (short)-1,     0, 39, 26,    1,  1,  1 ); 
                RegPktInfos[556]= new CHRegPktInfo( (short)-1,     0, 39, 86,    1,  1,  1 ); 
                RegPktInfos[557]= new CHRegPktInfo( (short)-1,     0, 39, 90,    1,  1,  1 ); 
                RegPktInfos[558]= new CHRegPktInfo( (short)-1,     0, 39, 106,    1,  1,  1 ); 
                RegPktInfos[559]= new CHRegPktInfo( (short)-1,     0, 39, 122,    1,  1,  1 ); 
                RegPktInfos[560]= new CHRegPktInfo( (short)-1,     0, 39, 124,    1,  1,  1 ); 
                RegPktInfos[561]= new CHRegPktInfo( (short)-1,     0, 39, 126,    1,  1,  1 ); 
                RegPktInfos[562]= new CHRegPktInfo( (short)-1,     0, 39, 134,    1,  1,  1 ); 
                RegPktInfos[563]= new CHRegPktInfo( (short)-1,     0, 39, 142,    1,  1,  1 ); 
                RegPktInfos[564]= new CHRegPktInfo( (short)-1,     0, 39, 146,    1,  1,  1 ); 
                RegPktInfos[565]= new CHRegPktInfo( (short)-1,     0, 39, 150,    1,  1,  1 ); 
                RegPktInfos[566]= new CHRegPktInfo( (short)-1,     0, 39, 158,    1,  1,  1 ); 
                RegPktInfos[567]= new CHRegPktInfo( (short)-1,     0, 39, 162,    1,  1,  1 ); 
                RegPktInfos[568]= new CHRegPktInfo( (short)-1,     0, 39, 166,    1,  1,  1 ); 
                RegPktInfos[569]= new CHRegPktInfo( (short)-1,     0, 39, 238,    1,  1,  1 ); 
                RegPktInfos[570]= new CHRegPktInfo( (short)-1,     0, 39, 240,    1,  1,  1 ); 
                RegPktInfos[571]= new CHRegPktInfo( (short)-1,     0, 39, 242,   1,  1,  1 ); 
                RegPktInfos[572]= new CHRegPktInfo( (short)-1,     0, 39, 246,    1,  1,  1 ); 
                RegPktInfos[573]= new CHRegPktInfo( (short)-1,     0, 39, 250,   1,  1,  1 ); 
                RegPktInfos[574]= new CHRegPktInfo( (short)-1,     0, 39, 254,    1,  1,  1 ); 
                // Indices 575 and 576 both have fourth value 0 and differ only in the last value
                // (1 versus 2). From 576 through 674 the fourth value is always 0, and only the
                // last three values tell rows apart.
                RegPktInfos[575]= new CHRegPktInfo( (short)-1,     0, 39, 0,     1,  1,  1 ); 
                RegPktInfos[576]= new CHRegPktInfo( (short)-1,     0, 39, 0,     1,  1,  2 ); 
                // Indices 577 to 598 fix the fifth value at 4. The sixth runs 2 to 9 and then 11,
                // 12, 13, with 10 never used. The seventh is 1 for the first eleven rows and 2 for
                // the next eleven. The index is 577 + 11·(seventh-1) + the sixth value's position
                // in that list, so sixth 11 with seventh 2 is 577 + 11 + 8 = 596.
                RegPktInfos[577]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  2,  1 ); 
                RegPktInfos[578]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  3,  1 ); 
                RegPktInfos[579]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  4,  1 ); 
                RegPktInfos[580]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  5,  1 ); 
                RegPktInfos[581]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  6,  1 ); 
                RegPktInfos[582]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  7,  1 ); 
                RegPktInfos[583]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  8,  1 ); 
                RegPktInfos[584]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  9,  1 ); 
                RegPktInfos[585]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  11,  1 ); 
                RegPktInfos[586]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  12,  1 ); 
                RegPktInfos[587]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  13,  1 ); 
                RegPktInfos[588]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  2,  2 ); 
                RegPktInfos[589]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  3,  2 ); 
                RegPktInfos[590]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  4,  2 ); 
                RegPktInfos[591]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  5,  2 ); 
                RegPktInfos[592]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  6,  2 ); 
                RegPktInfos[593]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  7,  2 ); 
                RegPktInfos[594]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  8,  2 ); 
                RegPktInfos[595]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  9,  2 ); 
                RegPktInfos[596]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  11,  2 ); 
                RegPktInfos[597]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  12,  2 ); 
                RegPktInfos[598]= new CHRegPktInfo( (short)-1,     0, 39, 0,     4,  13,  2 ); 
                // Indices 599 to 630 fix the fifth value at 3 and form a full 8-by-4 grid: sixth 2
                // to 9 and seventh 1 to 4, with the sixth varying fastest. The index is 599 +
                // 8·(seventh-1) + (sixth-2), so sixth 5 and seventh 3 give 599 + 16 + 3 = 618.
                RegPktInfos[599]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  2,  1 ); 
                RegPktInfos[600]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  3,  1 ); 
                RegPktInfos[601]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  4,  1 ); 
                RegPktInfos[602]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  5,  1 ); 
                RegPktInfos[603]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  6,  1 ); 
                RegPktInfos[604]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  7,  1 ); 
                RegPktInfos[605]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  8,  1 ); 
                RegPktInfos[606]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  9,  1 ); 
                RegPktInfos[607]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  2,  2 ); 
                RegPktInfos[608]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  3,  2 ); 
                RegPktInfos[609]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  4,  2 ); 
                RegPktInfos[610]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  5,  2 ); 
                RegPktInfos[611]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  6,  2 ); 
                RegPktInfos[612]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  7,  2 ); 
                RegPktInfos[613]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  8,  2 ); 
                RegPktInfos[614]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  9,  2 ); 
                RegPktInfos[615]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  2,  3 ); 
                RegPktInfos[616]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  3,  3 ); 
                RegPktInfos[617]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  4,  3 ); 
                RegPktInfos[618]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  5,  3 ); 
                RegPktInfos[619]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  6,  3 ); 
                RegPktInfos[620]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  7,  3 ); 
                RegPktInfos[621]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  8,  3 ); 
                RegPktInfos[622]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  9,  3 ); 
                RegPktInfos[623]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  2,  4 ); 
                RegPktInfos[624]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  3,  4 ); 
                RegPktInfos[625]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  4,  4 ); 
                RegPktInfos[626]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  5,  4 ); 
                RegPktInfos[627]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  6,  4 ); 
                RegPktInfos[628]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  7,  4 ); 
                RegPktInfos[629]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  8,  4 ); 
                RegPktInfos[630]= new CHRegPktInfo( (short)-1,     0, 39, 0,     3,  9,  4 ); 
                // Indices 631 to 674 fix the fifth value at 2, with eleven sixth values (2 to 10,
                // then 201 and 202) and seventh 1 to 4, 44 rows in all. With the same layout,
                // sixth 201 (position 9) and seventh 3 land at 631 + 11·2 + 9 = 662.
                RegPktInfos[631]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  2,  1 ); 
                RegPktInfos[632]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  3,  1 ); 
                RegPktInfos[633]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  4,  1 ); 
                RegPktInfos[634]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  5,  1 ); 
                RegPktInfos[635]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  6,  1 ); 
                RegPktInfos[636]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  7,  1 ); 
                RegPktInfos[637]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  8,  1 ); 
                RegPktInfos[638]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  9,  1 ); 
                RegPktInfos[639]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  10,  1 ); 
                RegPktInfos[640]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  201,  1 ); 
                RegPktInfos[641]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  202,  1 ); 
                RegPktInfos[642]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  2,  2 ); 
                RegPktInfos[643]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  3,  2 ); 
                RegPktInfos[644]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  4,  2 ); 
                RegPktInfos[645]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  5,  2 ); 
                RegPktInfos[646]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  6,  2 ); 
                RegPktInfos[647]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  7,  2 ); 
                RegPktInfos[648]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  8,  2 ); 
                RegPktInfos[649]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  9,  2 ); 
                RegPktInfos[650]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  10,  2 ); 
                RegPktInfos[651]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  201,  2 ); 
                RegPktInfos[652]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  202,  2 ); 
                RegPktInfos[653]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  2,  3 ); 
                RegPktInfos[654]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  3,  3 ); 
                RegPktInfos[655]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  4,  3 ); 
                RegPktInfos[656]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  5,  3 ); 
                RegPktInfos[657]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  6,  3 ); 
                RegPktInfos[658]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  7,  3 ); 
                RegPktInfos[659]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  8,  3 ); 
                RegPktInfos[660]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  9,  3 ); 
                RegPktInfos[661]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  10,  3 ); 
                RegPktInfos[662]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  201,  3 ); 
                RegPktInfos[663]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  202,  3 ); 
                RegPktInfos[664]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  2,  4 ); 
                RegPktInfos[665]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  3,  4 ); 
                RegPktInfos[666]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  4,  4 ); 
                RegPktInfos[667]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  5,  4 ); 
                RegPktInfos[668]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  6,  4 ); 
                RegPktInfos[669]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  7,  4 ); 
                RegPktInfos[670]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  8,  4 ); 
                RegPktInfos[671]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  9,  4 ); 
                RegPktInfos[672]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  10,  4 ); 
                RegPktInfos[673]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  201,  4 ); 
                RegPktInfos[674]= new CHRegPktInfo( (short)-1,     0, 39, 0,     2,  202,  4 ); 
                // Indices 675 to 742 use first value 40, third -1 and fourth 0, and only the last
                // three values change. The first eight rows keep the fifth and sixth at 0 and
                // double the seventh each time from 1 to 128. Index 675+n holds 2 to the power n,
                // so index 679 holds 16.
                RegPktInfos[675]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 0, 1 ); 
                RegPktInfos[676]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 0, 2 ); 
                RegPktInfos[677]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 0, 4 ); 
                RegPktInfos[678]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 0, 8 ); 
                RegPktInfos[679]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 0, 16 ); 
                RegPktInfos[680]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 0, 32 ); 
                RegPktInfos[681]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 0, 64 ); 
                RegPktInfos[682]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 0, 128 ); 
                // Sixth value 1 (fifth still 0) covers indices 683 to 697. The seventh values are
                // 1 to 6, then 13 to 20, then 22; 7 to 12 and 21 never appear. A single offset
                // from the seventh value therefore does not give the index in this stretch.
                RegPktInfos[683]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 1, 1 ); 
                RegPktInfos[684]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 1, 2 ); 
                RegPktInfos[685]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 1, 3 ); 
                RegPktInfos[686]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 1, 4 ); 
                RegPktInfos[687]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 1, 5 ); 
                RegPktInfos[688]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 1, 6 ); 
                RegPktInfos[689]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 1, 13 ); 
                RegPktInfos[690]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 1, 14 ); 
                RegPktInfos[691]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 1, 15 ); 
                RegPktInfos[692]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 1, 16 ); 
                RegPktInfos[693]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 1, 17 ); 
                RegPktInfos[694]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 1, 18 ); 
                RegPktInfos[695]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 1, 19 ); 
                RegPktInfos[696]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 1, 20 ); 
                RegPktInfos[697]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 1, 22 ); 
                // With fifth 0, sixth 2 covers indices 698 to 704 with seventh 1 to 7. Sixth 3
                // covers 705 to 710 with 1 to 6, and sixth 4 covers 711 to 713 with 1 to 3.
                RegPktInfos[698]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 2, 1 ); 
                RegPktInfos[699]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 2, 2 ); 
                RegPktInfos[700]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 2, 3 ); 
                RegPktInfos[701]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 2, 4 ); 
                RegPktInfos[702]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 2, 5 ); 
                RegPktInfos[703]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 2, 6 ); 
                RegPktInfos[704]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 2, 7 ); 
                RegPktInfos[705]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 3, 1 ); 
                RegPktInfos[706]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 3, 2 ); 
                RegPktInfos[707]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 3, 3 ); 
                RegPktInfos[708]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 3, 4 ); 
                RegPktInfos[709]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 3, 5 ); 
                RegPktInfos[710]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 3, 6 ); 
                RegPktInfos[711]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 4, 1 ); 
                RegPktInfos[712]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 4, 2 ); 
                RegPktInfos[713]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 0, 4, 3 ); 
                // From index 714 the fifth value is non-zero. Fifth 1 with sixth 0 has seventh 0,
                // 1, 2 at indices 714 to 716. Fifth 2 starts from 1 instead of 0, with seventh 1
                // to 8 at indices 717 to 724.
                RegPktInfos[714]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 1, 0, 0 ); 
                RegPktInfos[715]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 1, 0, 1 ); 
                RegPktInfos[716]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 1, 0, 2 ); 
                RegPktInfos[717]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 2, 0, 1 ); 
                RegPktInfos[718]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 2, 0, 2 ); 
                RegPktInfos[719]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 2, 0, 3 ); 
                RegPktInfos[720]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 2, 0, 4 ); 
                RegPktInfos[721]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 2, 0, 5 ); 
                RegPktInfos[722]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 2, 0, 6 ); 
                RegPktInfos[723]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 2, 0, 7 ); 
                RegPktInfos[724]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 2, 0, 8 ); 
                // Fifth 3 (sixth 0) takes seventh 0 to 6 at indices 725 to 731, starting from 0 as
                // fifth 1 does.
                RegPktInfos[725]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 3, 0, 0 ); 
                RegPktInfos[726]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 3, 0, 1 ); 
                RegPktInfos[727]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 3, 0, 2 ); 
                RegPktInfos[728]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 3, 0, 3 ); 
                RegPktInfos[729]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 3, 0, 4 ); 
                RegPktInfos[730]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 3, 0, 5 ); 
                RegPktInfos[731]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 3, 0, 6 ); 
                // Among rows with a non-zero fifth value, fifth 4 is the only one whose sixth
                // value is not 0. Sixth 1 and sixth 2 each take seventh 1 to 4 at indices 732 to
                // 739. The index is 732 + 4·(sixth-1) + seventh-1, so sixth 2 and seventh 3 is
                // 738.
                RegPktInfos[732]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 4, 1, 1 ); 
                RegPktInfos[733]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 4, 1, 2 ); 
                RegPktInfos[734]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 4, 1, 3 ); 
                RegPktInfos[735]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 4, 1, 4 ); 
                RegPktInfos[736]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 4, 2, 1 ); 
                RegPktInfos[737]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 4, 2, 2 ); 
                RegPktInfos[738]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 4, 2, 3 ); 
                RegPktInfos[739]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 4, 2, 4 ); 
                // Fifth 5 closes this run with seventh 1, 2 and 4 at indices 740 to 742; 3 does
                // not appear.
                RegPktInfos[740]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 5, 0, 1 ); 
                RegPktInfos[741]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 5, 0, 2 ); 
                RegPktInfos[742]= new CHRegPktInfo( (short)40,     0, (short)-1, 0, 5, 0, 4 ); 
                // Index 743 goes back to the four-argument form, with first value 42, third -1 and
                // fourth 2. It is the only row with first value 42.
                RegPktInfos[743]= new CHRegPktInfo( (short)42,     0, (short)-1,  2 ); 
                // Indices 744 to 751 use third value 50 twice and 51 six times, all with fourth 0.
                // Rows with the same third value are told apart only by their index.
                RegPktInfos[744]= new CHRegPktInfo( (short)-1,     0, 50, 0); 
                RegPktInfos[745]= new CHRegPktInfo( (short)-1,     0, 50, 0); 
                RegPktInfos[746]= new CHRegPktInfo( (short)-1,     0, 51, 0); 
                RegPktInfos[747]= new CHRegPktInfo( (short)-1,     0, 51, 0); 
                RegPktInfos[748]= new CHRegPktInfo( (short)-1,     0, 51, 0); 
                RegPktInfos[749]= new CHRegPktInfo( (short)-1,     0, 51, 0); 
                RegPktInfos[750]= new CHRegPktInfo( (short)-1,     0, 51, 0); 
                RegPktInfos[751]= new CHRegPktInfo( (short)-1,     0, 51, 0); 
                // Indices 752 and 753, the last two assignments, are the only rows with -1 in both
                // the first and the third position. Index 753 is the highest one written, so any
                // index from 754 up to NumRegs-1 has no assignment here.
                RegPktInfos[752]= new CHRegPktInfo( (short)-1,     0, -1, 0); 
                RegPktInfos[753]= new CHRegPktInfo( (short)-1,     0, -1, 0); 

                // Verify that every register has an entry
                for (int i = 0; i < NumRegs; i++)
                {
                    // Walks 0 to NumRegs-1 and stops at the first entry that reads as null. Every
                    // index from 0 to 753 is assigned above, so with NumRegs at 760 the first
                    // index this test can catch is 754.
                    if (RegPktInfos[i] == null)
                    {
                        // Only the first empty index is reported, appended to the message as in
                        // "...initialized: 754". Later empty indices are neither checked nor
                        // logged. The entry uses the same level and entry type as the exception
                        // path, so the log alone does not tell the two cases apart except by
                        // message text.
                        LogWriteEntry(DDI.LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: " + i, EventLogEntryType.Error);
                        // Returning leaves RegPktInfos assigned with the gap still in it. The
                        // guard at the top then makes every later call return at once, and the
                        // incomplete table stays in use until RegPktInfos is set back to null.
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, not the exception type or stack trace, so the entry
                // does not say which row raised it. The exception is not rethrown. RegPktInfos
                // keeps whatever was assigned before the failure, unless the RegPktInfoList
                // constructor itself threw. In that case the field is still null, and the next
                // call tries the whole build again.
                LogWriteEntry(DDI.LogLevel.ALWAYS, "Error in InitRegPktInfo. " + ex.Message, EventLogEntryType.Error);
            }
        }
    }
}
