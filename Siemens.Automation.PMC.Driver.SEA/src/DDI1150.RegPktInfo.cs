/*
 * Fills a fixed lookup table of CHRegPktInfo entries, indexed 0 through 581, as part of DDI1150,
 * then checks that no slot below NumRegs was left null. InitRegPktInfo builds the table into the
 * shared RegPktInfos field, and later calls that find the field set return without touching it.
 * Each entry is built from literal arguments in either a four-argument or a seven-argument form.
 * The entries come in runs that share argument patterns. Problems are reported only through
 * LogWriteEntry and are never thrown to the caller, so a gap or a failure shows up only in the
 * log.
 */
using System;

using System.Messaging;
using System.Runtime.Remoting;

using Siemens.Automation.PMC.Driver;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDI1150 : DDI
	{

		/// <summary>
		/// Does its work only while RegPktInfos is null. The first call allocates the list with
		/// NumRegs slots and writes indices 0 to 581 in ascending order, each exactly once. It then
		/// scans indices 0 to NumRegs − 1 for a null slot. There is no return value and no
		/// exception reaches the caller. Success, a null slot and a thrown exception all end with a
		/// normal return, and only the last two leave a log entry. Code that reads RegPktInfos
		/// after this call cannot rely on every slot being filled.
		/// </summary>
		private void InitRegPktInfo() {
			// The try covers the guard, the allocation, every assignment and the scan. An
			// exception from any of them lands in the catch below instead of propagating.
			try {
				// This guard keeps a table that is already built from being replaced, and it makes
				// repeat calls return at once. It tests only for null, not for completeness.
				if (RegPktInfos != null)
					return;
				// The list is sized by NumRegs, which this method does not set, while the writes
				// below always reach index 581. If NumRegs is 582, the scan covers exactly the
				// written range. If NumRegs is larger, the scan also reaches indices this method
				// never assigns. If it is smaller, the writes go past the size passed here, and
				// the outcome depends on how RegPktInfoList treats that index. The field is
				// assigned before any entry is written, so it is already non-null if a write
				// throws.
				RegPktInfos = new RegPktInfoList(NumRegs);
				// Indices 0 to 56 use the four-argument form with first argument −1 and second 0.
				// The third argument rises from 10 to 20 and never falls within this run. Within
				// each value of the third argument, the fourth strictly rises. For example, third
				// argument 11 takes 6, 12, 18, 24 and 30 at indices 1 to 5.
				RegPktInfos[0] = new CHRegPktInfo(-1,0,10,2);
				RegPktInfos[1] = new CHRegPktInfo(-1,0,11,6);
				RegPktInfos[2] = new CHRegPktInfo(-1,0,11,12);
				RegPktInfos[3] = new CHRegPktInfo(-1,0,11,18);
				RegPktInfos[4] = new CHRegPktInfo(-1,0,11,24);
				RegPktInfos[5] = new CHRegPktInfo(-1,0,11,30);
				RegPktInfos[6] = new CHRegPktInfo(-1,0,12,6);
				RegPktInfos[7] = new CHRegPktInfo(-1,0,12,12);
				RegPktInfos[8] = new CHRegPktInfo(-1,0,12,18);
				RegPktInfos[9] = new CHRegPktInfo(-1,0,12,30);
				RegPktInfos[10] = new CHRegPktInfo(-1,0,12,36);
				RegPktInfos[11] = new CHRegPktInfo(-1,0,13,6);
				RegPktInfos[12] = new CHRegPktInfo(-1,0,13,12);
				RegPktInfos[13] = new CHRegPktInfo(-1,0,13,18);
				RegPktInfos[14] = new CHRegPktInfo(-1,0,13,36);
				RegPktInfos[15] = new CHRegPktInfo(-1,0,13,42);
				RegPktInfos[16] = new CHRegPktInfo(-1,0,13,54);
				RegPktInfos[17] = new CHRegPktInfo(-1,0,13,60);
				RegPktInfos[18] = new CHRegPktInfo(-1,0,13,72);
				RegPktInfos[19] = new CHRegPktInfo(-1,0,13,78);
				RegPktInfos[20] = new CHRegPktInfo(-1,0,14,2);
				RegPktInfos[21] = new CHRegPktInfo(-1,0,14,6);
				RegPktInfos[22] = new CHRegPktInfo(-1,0,14,18);
				RegPktInfos[23] = new CHRegPktInfo(-1,0,14,24);
				RegPktInfos[24] = new CHRegPktInfo(-1,0,14,36);
				RegPktInfos[25] = new CHRegPktInfo(-1,0,14,42);
				RegPktInfos[26] = new CHRegPktInfo(-1,0,14,90);
				RegPktInfos[27] = new CHRegPktInfo(-1,0,15,6);
				RegPktInfos[28] = new CHRegPktInfo(-1,0,15,12);
				RegPktInfos[29] = new CHRegPktInfo(-1,0,15,18);
				RegPktInfos[30] = new CHRegPktInfo(-1,0,15,24);
				RegPktInfos[31] = new CHRegPktInfo(-1,0,15,30);
				RegPktInfos[32] = new CHRegPktInfo(-1,0,15,36);
				RegPktInfos[33] = new CHRegPktInfo(-1,0,15,42);
				RegPktInfos[34] = new CHRegPktInfo(-1,0,15,48);
				RegPktInfos[35] = new CHRegPktInfo(-1,0,15,54);
				RegPktInfos[36] = new CHRegPktInfo(-1,0,15,60);
				RegPktInfos[37] = new CHRegPktInfo(-1,0,16,2);
				RegPktInfos[38] = new CHRegPktInfo(-1,0,16,6);
				RegPktInfos[39] = new CHRegPktInfo(-1,0,16,14);
				RegPktInfos[40] = new CHRegPktInfo(-1,0,16,22);
				RegPktInfos[41] = new CHRegPktInfo(-1,0,16,30);
				RegPktInfos[42] = new CHRegPktInfo(-1,0,17,6);
				RegPktInfos[43] = new CHRegPktInfo(-1,0,17,12);
				RegPktInfos[44] = new CHRegPktInfo(-1,0,17,18);
				RegPktInfos[45] = new CHRegPktInfo(-1,0,17,24);
				RegPktInfos[46] = new CHRegPktInfo(-1,0,17,30);
				RegPktInfos[47] = new CHRegPktInfo(-1,0,18,6);
				RegPktInfos[48] = new CHRegPktInfo(-1,0,18,12);
				RegPktInfos[49] = new CHRegPktInfo(-1,0,18,18);
				RegPktInfos[50] = new CHRegPktInfo(-1,0,18,24);
				RegPktInfos[51] = new CHRegPktInfo(-1,0,18,30);
				RegPktInfos[52] = new CHRegPktInfo(-1,0,19,6);
				RegPktInfos[53] = new CHRegPktInfo(-1,0,19,12);
				RegPktInfos[54] = new CHRegPktInfo(-1,0,19,24);
				RegPktInfos[55] = new CHRegPktInfo(-1,0,19,30);
				RegPktInfos[56] = new CHRegPktInfo(-1,0,20,2);
				// From index 57 to 97 the third argument restarts at 0 and climbs to 9. Here the
				// fourth argument is not ordered within a group. Under third argument 0 it goes 0,
				// 0, 1, 2, 4, 4, 5, 4, 5 and so on, and under 6 it is 6, 12, then 0. Indices 57
				// and 58 are built from the same four values, as are several other pairs here, so
				// the table maps distinct indices to identical argument sets.
				RegPktInfos[57] = new CHRegPktInfo(-1,0,0,0);
				RegPktInfos[58] = new CHRegPktInfo(-1,0,0,0);
				RegPktInfos[59] = new CHRegPktInfo(-1,0,0,1);
				RegPktInfos[60] = new CHRegPktInfo(-1,0,0,2);
				RegPktInfos[61] = new CHRegPktInfo(-1,0,0,4);
				RegPktInfos[62] = new CHRegPktInfo(-1,0,0,4);
				RegPktInfos[63] = new CHRegPktInfo(-1,0,0,5);
				RegPktInfos[64] = new CHRegPktInfo(-1,0,0,4);
				RegPktInfos[65] = new CHRegPktInfo(-1,0,0,5);
				RegPktInfos[66] = new CHRegPktInfo(-1,0,0,4);
				RegPktInfos[67] = new CHRegPktInfo(-1,0,0,4);
				RegPktInfos[68] = new CHRegPktInfo(-1,0,0,4);
				RegPktInfos[69] = new CHRegPktInfo(-1,0,0,5);
				RegPktInfos[70] = new CHRegPktInfo(-1,0,0,4);
				RegPktInfos[71] = new CHRegPktInfo(-1,0,1,0);
				RegPktInfos[72] = new CHRegPktInfo(-1,0,1,4);
				RegPktInfos[73] = new CHRegPktInfo(-1,0,1,5);
				RegPktInfos[74] = new CHRegPktInfo(-1,0,2,0);
				RegPktInfos[75] = new CHRegPktInfo(-1,0,2,6);
				RegPktInfos[76] = new CHRegPktInfo(-1,0,2,12);
				RegPktInfos[77] = new CHRegPktInfo(-1,0,2,18);
				RegPktInfos[78] = new CHRegPktInfo(-1,0,3,0);
				RegPktInfos[79] = new CHRegPktInfo(-1,0,3,6);
				RegPktInfos[80] = new CHRegPktInfo(-1,0,3,12);
				RegPktInfos[81] = new CHRegPktInfo(-1,0,4,0);
				RegPktInfos[82] = new CHRegPktInfo(-1,0,4,6);
				RegPktInfos[83] = new CHRegPktInfo(-1,0,4,12);
				RegPktInfos[84] = new CHRegPktInfo(-1,0,5,0);
				RegPktInfos[85] = new CHRegPktInfo(-1,0,5,6);
				RegPktInfos[86] = new CHRegPktInfo(-1,0,5,12);
				RegPktInfos[87] = new CHRegPktInfo(-1,0,6,6);
				RegPktInfos[88] = new CHRegPktInfo(-1,0,6,12);
				RegPktInfos[89] = new CHRegPktInfo(-1,0,6,0);
				RegPktInfos[90] = new CHRegPktInfo(-1,0,7,0);
				RegPktInfos[91] = new CHRegPktInfo(-1,0,8,4);
				RegPktInfos[92] = new CHRegPktInfo(-1,0,8,6);
				RegPktInfos[93] = new CHRegPktInfo(-1,0,8,14);
				RegPktInfos[94] = new CHRegPktInfo(-1,0,8,22);
				RegPktInfos[95] = new CHRegPktInfo(-1,0,9,4);
				RegPktInfos[96] = new CHRegPktInfo(-1,0,9,6);
				RegPktInfos[97] = new CHRegPktInfo(-1,0,9,14);
				// Indices 98 to 103 are six entries with identical arguments, third 21 and fourth
				// 0. Indices 104 to 112 then use third argument 22, with the fourth stepping by 6
				// from 6 to 54. That gives nine values for the nine indices.
				RegPktInfos[98] = new CHRegPktInfo(-1,0,21,0);
				RegPktInfos[99] = new CHRegPktInfo(-1,0,21,0);
				RegPktInfos[100] = new CHRegPktInfo(-1,0,21,0);
				RegPktInfos[101] = new CHRegPktInfo(-1,0,21,0);
				RegPktInfos[102] = new CHRegPktInfo(-1,0,21,0);
				RegPktInfos[103] = new CHRegPktInfo(-1,0,21,0);
				RegPktInfos[104] = new CHRegPktInfo(-1,0,22,6);
				RegPktInfos[105] = new CHRegPktInfo(-1,0,22,12);
				RegPktInfos[106] = new CHRegPktInfo(-1,0,22,18);
				RegPktInfos[107] = new CHRegPktInfo(-1,0,22,24);
				RegPktInfos[108] = new CHRegPktInfo(-1,0,22,30);
				RegPktInfos[109] = new CHRegPktInfo(-1,0,22,36);
				RegPktInfos[110] = new CHRegPktInfo(-1,0,22,42);
				RegPktInfos[111] = new CHRegPktInfo(-1,0,22,48);
				RegPktInfos[112] = new CHRegPktInfo(-1,0,22,54);
				// Indices 113 to 308 all use 24 as the third argument and either 30 or −1 as the
				// first. This run holds every entry in the table whose first and third arguments
				// are both non-negative. Within the run, the second argument mirrors the fourth.
				RegPktInfos[113] = new CHRegPktInfo(30,2,24,2);
				RegPktInfos[114] = new CHRegPktInfo(30,4,24,4);
				RegPktInfos[115] = new CHRegPktInfo(30,6,24,6);
				RegPktInfos[116] = new CHRegPktInfo(30,8,24,8);
				RegPktInfos[117] = new CHRegPktInfo(30,12,24,12);
				RegPktInfos[118] = new CHRegPktInfo(30,28,24,28);
				// Between indices 119 and 190, each entry whose first argument is −1 is directly
				// followed by an entry with 30 and the same second and fourth values. Examples are
				// 119 and 120 at 30, and 126 and 127 at 44. Each such pair covers one value with
				// two indices that differ only in the first argument.
				RegPktInfos[119] = new CHRegPktInfo(-1,30,24,30);
				RegPktInfos[120] = new CHRegPktInfo(30,30,24,30);
				RegPktInfos[121] = new CHRegPktInfo(30,34,24,34);
				RegPktInfos[122] = new CHRegPktInfo(30,36,24,36);
				RegPktInfos[123] = new CHRegPktInfo(30,38,24,38);
				RegPktInfos[124] = new CHRegPktInfo(30,40,24,40);
				RegPktInfos[125] = new CHRegPktInfo(30,42,24,42);
				RegPktInfos[126] = new CHRegPktInfo(-1,44,24,44);
				RegPktInfos[127] = new CHRegPktInfo(30,44,24,44);
				RegPktInfos[128] = new CHRegPktInfo(30,46,24,46);
				RegPktInfos[129] = new CHRegPktInfo(30,48,24,48);
				RegPktInfos[130] = new CHRegPktInfo(30,50,24,50);
				RegPktInfos[131] = new CHRegPktInfo(30,52,24,52);
				RegPktInfos[132] = new CHRegPktInfo(30,54,24,54);
				RegPktInfos[133] = new CHRegPktInfo(30,56,24,56);
				RegPktInfos[134] = new CHRegPktInfo(30,58,24,58);
				RegPktInfos[135] = new CHRegPktInfo(30,60,24,60);
				RegPktInfos[136] = new CHRegPktInfo(-1,62,24,62);
				RegPktInfos[137] = new CHRegPktInfo(30,62,24,62);
				RegPktInfos[138] = new CHRegPktInfo(30,64,24,64);
				RegPktInfos[139] = new CHRegPktInfo(30,66,24,66);
				RegPktInfos[140] = new CHRegPktInfo(30,68,24,68);
				RegPktInfos[141] = new CHRegPktInfo(30,70,24,70);
				RegPktInfos[142] = new CHRegPktInfo(30,72,24,72);
				RegPktInfos[143] = new CHRegPktInfo(30,74,24,74);
				RegPktInfos[144] = new CHRegPktInfo(-1,78,24,78);
				RegPktInfos[145] = new CHRegPktInfo(30,78,24,78);
				RegPktInfos[146] = new CHRegPktInfo(30,80,24,80);
				RegPktInfos[147] = new CHRegPktInfo(30,82,24,82);
				RegPktInfos[148] = new CHRegPktInfo(30,84,24,84);
				RegPktInfos[149] = new CHRegPktInfo(30,86,24,86);
				RegPktInfos[150] = new CHRegPktInfo(30,88,24,88);
				RegPktInfos[151] = new CHRegPktInfo(-1,90,24,90);
				RegPktInfos[152] = new CHRegPktInfo(30,90,24,90);
				RegPktInfos[153] = new CHRegPktInfo(30,92,24,92);
				RegPktInfos[154] = new CHRegPktInfo(30,94,24,94);
				RegPktInfos[155] = new CHRegPktInfo(30,96,24,96);
				RegPktInfos[156] = new CHRegPktInfo(30,98,24,98);
				RegPktInfos[157] = new CHRegPktInfo(30,100,24,100);
				RegPktInfos[158] = new CHRegPktInfo(-1,102,24,102);
				RegPktInfos[159] = new CHRegPktInfo(30,102,24,102);
				RegPktInfos[160] = new CHRegPktInfo(30,104,24,104);
				RegPktInfos[161] = new CHRegPktInfo(30,106,24,106);
				RegPktInfos[162] = new CHRegPktInfo(30,108,24,108);
				RegPktInfos[163] = new CHRegPktInfo(30,110,24,110);
				RegPktInfos[164] = new CHRegPktInfo(30,112,24,112);
				RegPktInfos[165] = new CHRegPktInfo(-1,114,24,114);
				RegPktInfos[166] = new CHRegPktInfo(30,114,24,114);
				RegPktInfos[167] = new CHRegPktInfo(30,116,24,116);
				RegPktInfos[168] = new CHRegPktInfo(30,118,24,118);
				RegPktInfos[169] = new CHRegPktInfo(30,120,24,120);
				RegPktInfos[170] = new CHRegPktInfo(30,122,24,122);
				RegPktInfos[171] = new CHRegPktInfo(30,124,24,124);
				RegPktInfos[172] = new CHRegPktInfo(-1,126,24,126);
				RegPktInfos[173] = new CHRegPktInfo(30,126,24,126);
				RegPktInfos[174] = new CHRegPktInfo(30,128,24,128);
				RegPktInfos[175] = new CHRegPktInfo(30,130,24,130);
				RegPktInfos[176] = new CHRegPktInfo(30,132,24,132);
				RegPktInfos[177] = new CHRegPktInfo(30,134,24,134);
				RegPktInfos[178] = new CHRegPktInfo(30,136,24,136);
				RegPktInfos[179] = new CHRegPktInfo(30,138,24,138);
				RegPktInfos[180] = new CHRegPktInfo(30,140,24,140);
				RegPktInfos[181] = new CHRegPktInfo(30,140,24,138);
				RegPktInfos[182] = new CHRegPktInfo(30,144,24,144);
				RegPktInfos[183] = new CHRegPktInfo(30,146,24,146);
				RegPktInfos[184] = new CHRegPktInfo(30,150,24,150);
				RegPktInfos[185] = new CHRegPktInfo(30,150,24,150);
				RegPktInfos[186] = new CHRegPktInfo(30,156,24,156);
				RegPktInfos[187] = new CHRegPktInfo(30,156,24,156);
				RegPktInfos[188] = new CHRegPktInfo(30,162,24,162);
				RegPktInfos[189] = new CHRegPktInfo(-1,168,24,168);
				RegPktInfos[190] = new CHRegPktInfo(30,168,24,168);
				RegPktInfos[191] = new CHRegPktInfo(30,170,24,170);
				RegPktInfos[192] = new CHRegPktInfo(30,172,24,172);
				RegPktInfos[193] = new CHRegPktInfo(30,174,24,174);
				// From index 194 to 224 every entry has first argument 30. The shared value grows
				// from 180 to 300 in mixed steps of 2, 4 and 6, with no −1 partner and no repeats.
				RegPktInfos[194] = new CHRegPktInfo(30,180,24,180);
				RegPktInfos[195] = new CHRegPktInfo(30,186,24,186);
				RegPktInfos[196] = new CHRegPktInfo(30,192,24,192);
				RegPktInfos[197] = new CHRegPktInfo(30,198,24,198);
				RegPktInfos[198] = new CHRegPktInfo(30,200,24,200);
				RegPktInfos[199] = new CHRegPktInfo(30,204,24,204);
				RegPktInfos[200] = new CHRegPktInfo(30,210,24,210);
				RegPktInfos[201] = new CHRegPktInfo(30,212,24,212);
				RegPktInfos[202] = new CHRegPktInfo(30,216,24,216);
				RegPktInfos[203] = new CHRegPktInfo(30,220,24,220);
				RegPktInfos[204] = new CHRegPktInfo(30,222,24,222);
				RegPktInfos[205] = new CHRegPktInfo(30,226,24,226);
				RegPktInfos[206] = new CHRegPktInfo(30,228,24,228);
				RegPktInfos[207] = new CHRegPktInfo(30,232,24,232);
				RegPktInfos[208] = new CHRegPktInfo(30,234,24,234);
				RegPktInfos[209] = new CHRegPktInfo(30,238,24,238);
				RegPktInfos[210] = new CHRegPktInfo(30,240,24,240);
				RegPktInfos[211] = new CHRegPktInfo(30,244,24,244);
				RegPktInfos[212] = new CHRegPktInfo(30,246,24,246);
				RegPktInfos[213] = new CHRegPktInfo(30,250,24,250);
				RegPktInfos[214] = new CHRegPktInfo(30,252,24,252);
				RegPktInfos[215] = new CHRegPktInfo(30,256,24,256);
				RegPktInfos[216] = new CHRegPktInfo(30,258,24,258);
				RegPktInfos[217] = new CHRegPktInfo(30,262,24,262);
				RegPktInfos[218] = new CHRegPktInfo(30,264,24,264);
				RegPktInfos[219] = new CHRegPktInfo(30,270,24,270);
				RegPktInfos[220] = new CHRegPktInfo(30,276,24,276);
				RegPktInfos[221] = new CHRegPktInfo(30,282,24,282);
				RegPktInfos[222] = new CHRegPktInfo(30,288,24,288);
				RegPktInfos[223] = new CHRegPktInfo(30,294,24,294);
				RegPktInfos[224] = new CHRegPktInfo(30,300,24,300);
				// From index 225 the −1 entries come in runs of identical arguments: eight at 306
				// (225 to 232), eight at 308, eight at 310 and five at 312 (249 to 253). Any index
				// inside one of these runs returns the same argument set as its neighbours.
				RegPktInfos[225] = new CHRegPktInfo(-1,306,24,306);
				RegPktInfos[226] = new CHRegPktInfo(-1,306,24,306);
				RegPktInfos[227] = new CHRegPktInfo(-1,306,24,306);
				RegPktInfos[228] = new CHRegPktInfo(-1,306,24,306);
				RegPktInfos[229] = new CHRegPktInfo(-1,306,24,306);
				RegPktInfos[230] = new CHRegPktInfo(-1,306,24,306);
				RegPktInfos[231] = new CHRegPktInfo(-1,306,24,306);
				RegPktInfos[232] = new CHRegPktInfo(-1,306,24,306);
				RegPktInfos[233] = new CHRegPktInfo(-1,308,24,308);
				RegPktInfos[234] = new CHRegPktInfo(-1,308,24,308);
				RegPktInfos[235] = new CHRegPktInfo(-1,308,24,308);
				RegPktInfos[236] = new CHRegPktInfo(-1,308,24,308);
				RegPktInfos[237] = new CHRegPktInfo(-1,308,24,308);
				RegPktInfos[238] = new CHRegPktInfo(-1,308,24,308);
				RegPktInfos[239] = new CHRegPktInfo(-1,308,24,308);
				RegPktInfos[240] = new CHRegPktInfo(-1,308,24,308);
				RegPktInfos[241] = new CHRegPktInfo(-1,310,24,310);
				RegPktInfos[242] = new CHRegPktInfo(-1,310,24,310);
				RegPktInfos[243] = new CHRegPktInfo(-1,310,24,310);
				RegPktInfos[244] = new CHRegPktInfo(-1,310,24,310);
				RegPktInfos[245] = new CHRegPktInfo(-1,310,24,310);
				RegPktInfos[246] = new CHRegPktInfo(-1,310,24,310);
				RegPktInfos[247] = new CHRegPktInfo(-1,310,24,310);
				RegPktInfos[248] = new CHRegPktInfo(-1,310,24,310);
				RegPktInfos[249] = new CHRegPktInfo(-1,312,24,312);
				RegPktInfos[250] = new CHRegPktInfo(-1,312,24,312);
				RegPktInfos[251] = new CHRegPktInfo(-1,312,24,312);
				RegPktInfos[252] = new CHRegPktInfo(-1,312,24,312);
				RegPktInfos[253] = new CHRegPktInfo(-1,312,24,312);
				// This single 30 entry closes the 306 to 312 runs and repeats their first value,
				// 306, not the last. The next two groups have the same shape. Eight −1 entries at
				// 318 and seven at 320 are closed by a 30 entry at 318 (index 270). Eight at 324
				// and seven at 326 are closed by a 30 entry at 324 (index 286).
				RegPktInfos[254] = new CHRegPktInfo(30,306,24,306);
				RegPktInfos[255] = new CHRegPktInfo(-1,318,24,318);
				RegPktInfos[256] = new CHRegPktInfo(-1,318,24,318);
				RegPktInfos[257] = new CHRegPktInfo(-1,318,24,318);
				RegPktInfos[258] = new CHRegPktInfo(-1,318,24,318);
				RegPktInfos[259] = new CHRegPktInfo(-1,318,24,318);
				RegPktInfos[260] = new CHRegPktInfo(-1,318,24,318);
				RegPktInfos[261] = new CHRegPktInfo(-1,318,24,318);
				RegPktInfos[262] = new CHRegPktInfo(-1,318,24,318);
				RegPktInfos[263] = new CHRegPktInfo(-1,320,24,320);
				RegPktInfos[264] = new CHRegPktInfo(-1,320,24,320);
				RegPktInfos[265] = new CHRegPktInfo(-1,320,24,320);
				RegPktInfos[266] = new CHRegPktInfo(-1,320,24,320);
				RegPktInfos[267] = new CHRegPktInfo(-1,320,24,320);
				RegPktInfos[268] = new CHRegPktInfo(-1,320,24,320);
				RegPktInfos[269] = new CHRegPktInfo(-1,320,24,320);
				RegPktInfos[270] = new CHRegPktInfo(30,318,24,318);
				RegPktInfos[271] = new CHRegPktInfo(-1,324,24,324);
				RegPktInfos[272] = new CHRegPktInfo(-1,324,24,324);
				RegPktInfos[273] = new CHRegPktInfo(-1,324,24,324);
				RegPktInfos[274] = new CHRegPktInfo(-1,324,24,324);
				RegPktInfos[275] = new CHRegPktInfo(-1,324,24,324);
				RegPktInfos[276] = new CHRegPktInfo(-1,324,24,324);
				RegPktInfos[277] = new CHRegPktInfo(-1,324,24,324);
				RegPktInfos[278] = new CHRegPktInfo(-1,324,24,324);
				RegPktInfos[279] = new CHRegPktInfo(-1,326,24,326);
				RegPktInfos[280] = new CHRegPktInfo(-1,326,24,326);
				RegPktInfos[281] = new CHRegPktInfo(-1,326,24,326);
				RegPktInfos[282] = new CHRegPktInfo(-1,326,24,326);
				RegPktInfos[283] = new CHRegPktInfo(-1,326,24,326);
				RegPktInfos[284] = new CHRegPktInfo(-1,326,24,326);
				RegPktInfos[285] = new CHRegPktInfo(-1,326,24,326);
				RegPktInfos[286] = new CHRegPktInfo(30,324,24,324);
				// Indices 287 to 308 switch to runs of 30 entries with no −1 partner: eight at
				// 330, eight at 332 and six at 334.
				RegPktInfos[287] = new CHRegPktInfo(30,330,24,330);
				RegPktInfos[288] = new CHRegPktInfo(30,330,24,330);
				RegPktInfos[289] = new CHRegPktInfo(30,330,24,330);
				RegPktInfos[290] = new CHRegPktInfo(30,330,24,330);
				RegPktInfos[291] = new CHRegPktInfo(30,330,24,330);
				RegPktInfos[292] = new CHRegPktInfo(30,330,24,330);
				RegPktInfos[293] = new CHRegPktInfo(30,330,24,330);
				RegPktInfos[294] = new CHRegPktInfo(30,330,24,330);
				RegPktInfos[295] = new CHRegPktInfo(30,332,24,332);
				RegPktInfos[296] = new CHRegPktInfo(30,332,24,332);
				RegPktInfos[297] = new CHRegPktInfo(30,332,24,332);
				RegPktInfos[298] = new CHRegPktInfo(30,332,24,332);
				RegPktInfos[299] = new CHRegPktInfo(30,332,24,332);
				RegPktInfos[300] = new CHRegPktInfo(30,332,24,332);
				RegPktInfos[301] = new CHRegPktInfo(30,332,24,332);
				RegPktInfos[302] = new CHRegPktInfo(30,332,24,332);
				RegPktInfos[303] = new CHRegPktInfo(30,334,24,334);
				RegPktInfos[304] = new CHRegPktInfo(30,334,24,334);
				RegPktInfos[305] = new CHRegPktInfo(30,334,24,334);
				RegPktInfos[306] = new CHRegPktInfo(30,334,24,334);
				RegPktInfos[307] = new CHRegPktInfo(30,334,24,334);
				RegPktInfos[308] = new CHRegPktInfo(30,334,24,334);
				// Indices 309 to 316 return to the four-argument form, with first argument −1 and
				// third 25. The fourth argument rises from 2 to 24 in uneven steps.
				RegPktInfos[309] = new CHRegPktInfo(-1,0,25,2);
				RegPktInfos[310] = new CHRegPktInfo(-1,0,25,6);
				RegPktInfos[311] = new CHRegPktInfo(-1,0,25,12);
				RegPktInfos[312] = new CHRegPktInfo(-1,0,25,14);
				RegPktInfos[313] = new CHRegPktInfo(-1,0,25,16);
				RegPktInfos[314] = new CHRegPktInfo(-1,0,25,18);
				RegPktInfos[315] = new CHRegPktInfo(-1,0,25,22);
				RegPktInfos[316] = new CHRegPktInfo(-1,0,25,24);
				// From here to index 557 every entry uses the seven-argument form, with first −1,
				// second 0 and third 26. The fifth and sixth arguments mark the group. Indices 317
				// to 338 carry fifth and sixth 0 and seventh 1, with the fourth rising from 6 to
				// 108.
				RegPktInfos[317] = new CHRegPktInfo(-1,0,26,6,0,0,1);
				RegPktInfos[318] = new CHRegPktInfo(-1,0,26,12,0,0,1);
				RegPktInfos[319] = new CHRegPktInfo(-1,0,26,18,0,0,1);
				RegPktInfos[320] = new CHRegPktInfo(-1,0,26,20,0,0,1);
				RegPktInfos[321] = new CHRegPktInfo(-1,0,26,22,0,0,1);
				RegPktInfos[322] = new CHRegPktInfo(-1,0,26,26,0,0,1);
				RegPktInfos[323] = new CHRegPktInfo(-1,0,26,30,0,0,1);
				RegPktInfos[324] = new CHRegPktInfo(-1,0,26,44,0,0,1);
				RegPktInfos[325] = new CHRegPktInfo(-1,0,26,46,0,0,1);
				RegPktInfos[326] = new CHRegPktInfo(-1,0,26,48,0,0,1);
				RegPktInfos[327] = new CHRegPktInfo(-1,0,26,52,0,0,1);
				RegPktInfos[328] = new CHRegPktInfo(-1,0,26,56,0,0,1);
				RegPktInfos[329] = new CHRegPktInfo(-1,0,26,70,0,0,1);
				RegPktInfos[330] = new CHRegPktInfo(-1,0,26,72,0,0,1);
				RegPktInfos[331] = new CHRegPktInfo(-1,0,26,74,0,0,1);
				RegPktInfos[332] = new CHRegPktInfo(-1,0,26,78,0,0,1);
				RegPktInfos[333] = new CHRegPktInfo(-1,0,26,82,0,0,1);
				RegPktInfos[334] = new CHRegPktInfo(-1,0,26,96,0,0,1);
				RegPktInfos[335] = new CHRegPktInfo(-1,0,26,98,0,0,1);
				RegPktInfos[336] = new CHRegPktInfo(-1,0,26,100,0,0,1);
				// Five blocks of 27 entries, one for each sixth argument from 2 to 6, start at
				// 361, 388, 415, 442 and 469, which is 361 + 27 × (sixth − 2). Within a block the
				// fourth argument steps by 4 from 2 to 102, uses 62 in one slot,
				// and ends at 104. Changing one block's layout means changing all five to keep the
				// stride at 27.
				RegPktInfos[337] = new CHRegPktInfo(-1,0,26,104,0,0,1);
				RegPktInfos[338] = new CHRegPktInfo(-1,0,26,108,0,0,1);
				// Indices 339 to 355 set the fifth and sixth arguments to 1 and 1, and the fourth
				// argument starts over at 2. Values such as 6, 12 and 18 therefore appear both
				// here and in the group above. The two groups are told apart only by the fifth and
				// sixth arguments.
				RegPktInfos[339] = new CHRegPktInfo(-1,0,26,2,1,1,1);
				RegPktInfos[340] = new CHRegPktInfo(-1,0,26,4,1,1,1);
				RegPktInfos[341] = new CHRegPktInfo(-1,0,26,6,1,1,1);
				RegPktInfos[342] = new CHRegPktInfo(-1,0,26,10,1,1,1);
				RegPktInfos[343] = new CHRegPktInfo(-1,0,26,12,1,1,1);
				RegPktInfos[344] = new CHRegPktInfo(-1,0,26,14,1,1,1);
				RegPktInfos[345] = new CHRegPktInfo(-1,0,26,16,1,1,1);
				RegPktInfos[346] = new CHRegPktInfo(-1,0,26,18,1,1,1);
				RegPktInfos[347] = new CHRegPktInfo(-1,0,26,20,1,1,1);
				RegPktInfos[348] = new CHRegPktInfo(-1,0,26,22,1,1,1);
				RegPktInfos[349] = new CHRegPktInfo(-1,0,26,26,1,1,1);
				RegPktInfos[350] = new CHRegPktInfo(-1,0,26,30,1,1,1);
				RegPktInfos[351] = new CHRegPktInfo(-1,0,26,34,1,1,1);
				RegPktInfos[352] = new CHRegPktInfo(-1,0,26,54,1,1,1);
				RegPktInfos[353] = new CHRegPktInfo(-1,0,26,68,1,1,1);
				RegPktInfos[354] = new CHRegPktInfo(-1,0,26,72,1,1,1);
				RegPktInfos[355] = new CHRegPktInfo(-1,0,26,74,1,1,1);
				// Indices 356 to 360 hold the fourth argument at 0 and the fifth at 3, while the
				// sixth counts from 2 to 6. So index = 354 + sixth; for example, sixth 4 gives
				// index 358.
				RegPktInfos[356] = new CHRegPktInfo(-1,0,26,0,3,2,1);
				RegPktInfos[357] = new CHRegPktInfo(-1,0,26,0,3,3,1);
				RegPktInfos[358] = new CHRegPktInfo(-1,0,26,0,3,4,1);
				RegPktInfos[359] = new CHRegPktInfo(-1,0,26,0,3,5,1);
				RegPktInfos[360] = new CHRegPktInfo(-1,0,26,0,3,6,1);
				RegPktInfos[361] = new CHRegPktInfo(-1,0,26,2,5,2,1);
				RegPktInfos[362] = new CHRegPktInfo(-1,0,26,6,5,2,1);
				RegPktInfos[363] = new CHRegPktInfo(-1,0,26,10,5,2,1);
				RegPktInfos[364] = new CHRegPktInfo(-1,0,26,14,5,2,1);
				RegPktInfos[365] = new CHRegPktInfo(-1,0,26,18,5,2,1);
				RegPktInfos[366] = new CHRegPktInfo(-1,0,26,22,5,2,1);
				RegPktInfos[367] = new CHRegPktInfo(-1,0,26,26,5,2,1);
				RegPktInfos[368] = new CHRegPktInfo(-1,0,26,30,5,2,1);
				RegPktInfos[369] = new CHRegPktInfo(-1,0,26,34,5,2,1);
				RegPktInfos[370] = new CHRegPktInfo(-1,0,26,38,5,2,1);
				RegPktInfos[371] = new CHRegPktInfo(-1,0,26,42,5,2,1);
				RegPktInfos[372] = new CHRegPktInfo(-1,0,26,46,5,2,1);
				RegPktInfos[373] = new CHRegPktInfo(-1,0,26,50,5,2,1);
				RegPktInfos[374] = new CHRegPktInfo(-1,0,26,54,5,2,1);
				RegPktInfos[375] = new CHRegPktInfo(-1,0,26,58,5,2,1);
				RegPktInfos[376] = new CHRegPktInfo(-1,0,26,62,5,2,1);
				RegPktInfos[377] = new CHRegPktInfo(-1,0,26,66,5,2,1);
				RegPktInfos[378] = new CHRegPktInfo(-1,0,26,70,5,2,1);
				RegPktInfos[379] = new CHRegPktInfo(-1,0,26,74,5,2,1);
				RegPktInfos[380] = new CHRegPktInfo(-1,0,26,78,5,2,1);
				RegPktInfos[381] = new CHRegPktInfo(-1,0,26,82,5,2,1);
				RegPktInfos[382] = new CHRegPktInfo(-1,0,26,86,5,2,1);
				RegPktInfos[383] = new CHRegPktInfo(-1,0,26,90,5,2,1);
				RegPktInfos[384] = new CHRegPktInfo(-1,0,26,94,5,2,1);
				RegPktInfos[385] = new CHRegPktInfo(-1,0,26,98,5,2,1);
				RegPktInfos[386] = new CHRegPktInfo(-1,0,26,102,5,2,1);
				RegPktInfos[387] = new CHRegPktInfo(-1,0,26,104,5,2,1);
				RegPktInfos[388] = new CHRegPktInfo(-1,0,26,2,5,3,1);
				RegPktInfos[389] = new CHRegPktInfo(-1,0,26,6,5,3,1);
				RegPktInfos[390] = new CHRegPktInfo(-1,0,26,10,5,3,1);
				RegPktInfos[391] = new CHRegPktInfo(-1,0,26,14,5,3,1);
				RegPktInfos[392] = new CHRegPktInfo(-1,0,26,18,5,3,1);
				RegPktInfos[393] = new CHRegPktInfo(-1,0,26,22,5,3,1);
				RegPktInfos[394] = new CHRegPktInfo(-1,0,26,26,5,3,1);
				RegPktInfos[395] = new CHRegPktInfo(-1,0,26,30,5,3,1);
				RegPktInfos[396] = new CHRegPktInfo(-1,0,26,34,5,3,1);
				RegPktInfos[397] = new CHRegPktInfo(-1,0,26,38,5,3,1);
				RegPktInfos[398] = new CHRegPktInfo(-1,0,26,42,5,3,1);
				RegPktInfos[399] = new CHRegPktInfo(-1,0,26,46,5,3,1);
				// As a check of the block layout, index 400 lies 12 slots into the block that
				// starts at 388. Its fourth argument is 2 + 4 × 12 = 50 and its sixth is 3, which
				// matches this entry.
				RegPktInfos[400] = new CHRegPktInfo(-1,0,26,50,5,3,1);
				RegPktInfos[401] = new CHRegPktInfo(-1,0,26,54,5,3,1);
				RegPktInfos[402] = new CHRegPktInfo(-1,0,26,58,5,3,1);
				RegPktInfos[403] = new CHRegPktInfo(-1,0,26,62,5,3,1);
				RegPktInfos[404] = new CHRegPktInfo(-1,0,26,66,5,3,1);
				RegPktInfos[405] = new CHRegPktInfo(-1,0,26,70,5,3,1);
				RegPktInfos[406] = new CHRegPktInfo(-1,0,26,74,5,3,1);
				RegPktInfos[407] = new CHRegPktInfo(-1,0,26,78,5,3,1);
				RegPktInfos[408] = new CHRegPktInfo(-1,0,26,82,5,3,1);
				RegPktInfos[409] = new CHRegPktInfo(-1,0,26,86,5,3,1);
				RegPktInfos[410] = new CHRegPktInfo(-1,0,26,90,5,3,1);
				RegPktInfos[411] = new CHRegPktInfo(-1,0,26,94,5,3,1);
				RegPktInfos[412] = new CHRegPktInfo(-1,0,26,98,5,3,1);
				RegPktInfos[413] = new CHRegPktInfo(-1,0,26,102,5,3,1);
				RegPktInfos[414] = new CHRegPktInfo(-1,0,26,104,5,3,1);
				RegPktInfos[415] = new CHRegPktInfo(-1,0,26,2,5,4,1);
				RegPktInfos[416] = new CHRegPktInfo(-1,0,26,6,5,4,1);
				RegPktInfos[417] = new CHRegPktInfo(-1,0,26,10,5,4,1);
				RegPktInfos[418] = new CHRegPktInfo(-1,0,26,14,5,4,1);
				RegPktInfos[419] = new CHRegPktInfo(-1,0,26,18,5,4,1);
				RegPktInfos[420] = new CHRegPktInfo(-1,0,26,22,5,4,1);
				RegPktInfos[421] = new CHRegPktInfo(-1,0,26,26,5,4,1);
				RegPktInfos[422] = new CHRegPktInfo(-1,0,26,30,5,4,1);
				RegPktInfos[423] = new CHRegPktInfo(-1,0,26,34,5,4,1);
				RegPktInfos[424] = new CHRegPktInfo(-1,0,26,38,5,4,1);
				RegPktInfos[425] = new CHRegPktInfo(-1,0,26,42,5,4,1);
				RegPktInfos[426] = new CHRegPktInfo(-1,0,26,46,5,4,1);
				RegPktInfos[427] = new CHRegPktInfo(-1,0,26,50,5,4,1);
				RegPktInfos[428] = new CHRegPktInfo(-1,0,26,54,5,4,1);
				RegPktInfos[429] = new CHRegPktInfo(-1,0,26,58,5,4,1);
				RegPktInfos[430] = new CHRegPktInfo(-1,0,26,62,5,4,1);
				RegPktInfos[431] = new CHRegPktInfo(-1,0,26,66,5,4,1);
				RegPktInfos[432] = new CHRegPktInfo(-1,0,26,70,5,4,1);
				RegPktInfos[433] = new CHRegPktInfo(-1,0,26,74,5,4,1);
				RegPktInfos[434] = new CHRegPktInfo(-1,0,26,78,5,4,1);
				RegPktInfos[435] = new CHRegPktInfo(-1,0,26,82,5,4,1);
				RegPktInfos[436] = new CHRegPktInfo(-1,0,26,86,5,4,1);
				RegPktInfos[437] = new CHRegPktInfo(-1,0,26,90,5,4,1);
				RegPktInfos[438] = new CHRegPktInfo(-1,0,26,94,5,4,1);
				RegPktInfos[439] = new CHRegPktInfo(-1,0,26,98,5,4,1);
				RegPktInfos[440] = new CHRegPktInfo(-1,0,26,102,5,4,1);
				RegPktInfos[441] = new CHRegPktInfo(-1,0,26,104,5,4,1);
				RegPktInfos[442] = new CHRegPktInfo(-1,0,26,2,5,5,1);
				RegPktInfos[443] = new CHRegPktInfo(-1,0,26,6,5,5,1);
				RegPktInfos[444] = new CHRegPktInfo(-1,0,26,10,5,5,1);
				RegPktInfos[445] = new CHRegPktInfo(-1,0,26,14,5,5,1);
				RegPktInfos[446] = new CHRegPktInfo(-1,0,26,18,5,5,1);
				RegPktInfos[447] = new CHRegPktInfo(-1,0,26,22,5,5,1);
				RegPktInfos[448] = new CHRegPktInfo(-1,0,26,26,5,5,1);
				RegPktInfos[449] = new CHRegPktInfo(-1,0,26,30,5,5,1);
				RegPktInfos[450] = new CHRegPktInfo(-1,0,26,34,5,5,1);
				RegPktInfos[451] = new CHRegPktInfo(-1,0,26,38,5,5,1);
				RegPktInfos[452] = new CHRegPktInfo(-1,0,26,42,5,5,1);
				RegPktInfos[453] = new CHRegPktInfo(-1,0,26,46,5,5,1);
				RegPktInfos[454] = new CHRegPktInfo(-1,0,26,50,5,5,1);
				RegPktInfos[455] = new CHRegPktInfo(-1,0,26,54,5,5,1);
				RegPktInfos[456] = new CHRegPktInfo(-1,0,26,58,5,5,1);
				RegPktInfos[457] = new CHRegPktInfo(-1,0,26,62,5,5,1);
				RegPktInfos[458] = new CHRegPktInfo(-1,0,26,66,5,5,1);
				RegPktInfos[459] = new CHRegPktInfo(-1,0,26,70,5,5,1);
				RegPktInfos[460] = new CHRegPktInfo(-1,0,26,74,5,5,1);
				RegPktInfos[461] = new CHRegPktInfo(-1,0,26,78,5,5,1);
				RegPktInfos[462] = new CHRegPktInfo(-1,0,26,82,5,5,1);
				RegPktInfos[463] = new CHRegPktInfo(-1,0,26,86,5,5,1);
				RegPktInfos[464] = new CHRegPktInfo(-1,0,26,90,5,5,1);
				RegPktInfos[465] = new CHRegPktInfo(-1,0,26,94,5,5,1);
				RegPktInfos[466] = new CHRegPktInfo(-1,0,26,98,5,5,1);
				RegPktInfos[467] = new CHRegPktInfo(-1,0,26,102,5,5,1);
				RegPktInfos[468] = new CHRegPktInfo(-1,0,26,104,5,5,1);
				RegPktInfos[469] = new CHRegPktInfo(-1,0,26,2,5,6,1);
				RegPktInfos[470] = new CHRegPktInfo(-1,0,26,6,5,6,1);
				RegPktInfos[471] = new CHRegPktInfo(-1,0,26,10,5,6,1);
				RegPktInfos[472] = new CHRegPktInfo(-1,0,26,14,5,6,1);
				RegPktInfos[473] = new CHRegPktInfo(-1,0,26,18,5,6,1);
				RegPktInfos[474] = new CHRegPktInfo(-1,0,26,22,5,6,1);
				RegPktInfos[475] = new CHRegPktInfo(-1,0,26,26,5,6,1);
				RegPktInfos[476] = new CHRegPktInfo(-1,0,26,30,5,6,1);
				RegPktInfos[477] = new CHRegPktInfo(-1,0,26,34,5,6,1);
				RegPktInfos[478] = new CHRegPktInfo(-1,0,26,38,5,6,1);
				RegPktInfos[479] = new CHRegPktInfo(-1,0,26,42,5,6,1);
				RegPktInfos[480] = new CHRegPktInfo(-1,0,26,46,5,6,1);
				RegPktInfos[481] = new CHRegPktInfo(-1,0,26,50,5,6,1);
				RegPktInfos[482] = new CHRegPktInfo(-1,0,26,54,5,6,1);
				RegPktInfos[483] = new CHRegPktInfo(-1,0,26,58,5,6,1);
				RegPktInfos[484] = new CHRegPktInfo(-1,0,26,62,5,6,1);
				RegPktInfos[485] = new CHRegPktInfo(-1,0,26,66,5,6,1);
				RegPktInfos[486] = new CHRegPktInfo(-1,0,26,70,5,6,1);
				RegPktInfos[487] = new CHRegPktInfo(-1,0,26,74,5,6,1);
				RegPktInfos[488] = new CHRegPktInfo(-1,0,26,78,5,6,1);
				RegPktInfos[489] = new CHRegPktInfo(-1,0,26,82,5,6,1);
				RegPktInfos[490] = new CHRegPktInfo(-1,0,26,86,5,6,1);
				RegPktInfos[491] = new CHRegPktInfo(-1,0,26,90,5,6,1);
				RegPktInfos[492] = new CHRegPktInfo(-1,0,26,94,5,6,1);
				RegPktInfos[493] = new CHRegPktInfo(-1,0,26,98,5,6,1);
				RegPktInfos[494] = new CHRegPktInfo(-1,0,26,102,5,6,1);
				RegPktInfos[495] = new CHRegPktInfo(-1,0,26,104,5,6,1);
				// Indices 496 to 527 use fifth 6 and sixth 1. The fourth argument rises from 2 to
				// 162 in uneven steps, with no repeats.
				RegPktInfos[496] = new CHRegPktInfo(-1,0,26,2,6,1,1);
				RegPktInfos[497] = new CHRegPktInfo(-1,0,26,4,6,1,1);
				RegPktInfos[498] = new CHRegPktInfo(-1,0,26,6,6,1,1);
				RegPktInfos[499] = new CHRegPktInfo(-1,0,26,8,6,1,1);
				RegPktInfos[500] = new CHRegPktInfo(-1,0,26,22,6,1,1);
				RegPktInfos[501] = new CHRegPktInfo(-1,0,26,30,6,1,1);
				RegPktInfos[502] = new CHRegPktInfo(-1,0,26,36,6,1,1);
				RegPktInfos[503] = new CHRegPktInfo(-1,0,26,42,6,1,1);
				RegPktInfos[504] = new CHRegPktInfo(-1,0,26,48,6,1,1);
				RegPktInfos[505] = new CHRegPktInfo(-1,0,26,54,6,1,1);
				RegPktInfos[506] = new CHRegPktInfo(-1,0,26,60,6,1,1);
				RegPktInfos[507] = new CHRegPktInfo(-1,0,26,66,6,1,1);
				RegPktInfos[508] = new CHRegPktInfo(-1,0,26,72,6,1,1);
				RegPktInfos[509] = new CHRegPktInfo(-1,0,26,78,6,1,1);
				RegPktInfos[510] = new CHRegPktInfo(-1,0,26,84,6,1,1);
				RegPktInfos[511] = new CHRegPktInfo(-1,0,26,90,6,1,1);
				RegPktInfos[512] = new CHRegPktInfo(-1,0,26,96,6,1,1);
				RegPktInfos[513] = new CHRegPktInfo(-1,0,26,102,6,1,1);
				RegPktInfos[514] = new CHRegPktInfo(-1,0,26,108,6,1,1);
				RegPktInfos[515] = new CHRegPktInfo(-1,0,26,114,6,1,1);
				RegPktInfos[516] = new CHRegPktInfo(-1,0,26,120,6,1,1);
				RegPktInfos[517] = new CHRegPktInfo(-1,0,26,126,6,1,1);
				RegPktInfos[518] = new CHRegPktInfo(-1,0,26,130,6,1,1);
				RegPktInfos[519] = new CHRegPktInfo(-1,0,26,134,6,1,1);
				RegPktInfos[520] = new CHRegPktInfo(-1,0,26,138,6,1,1);
				RegPktInfos[521] = new CHRegPktInfo(-1,0,26,140,6,1,1);
				RegPktInfos[522] = new CHRegPktInfo(-1,0,26,142,6,1,1);
				RegPktInfos[523] = new CHRegPktInfo(-1,0,26,144,6,1,1);
				RegPktInfos[524] = new CHRegPktInfo(-1,0,26,146,6,1,1);
				RegPktInfos[525] = new CHRegPktInfo(-1,0,26,150,6,1,1);
				RegPktInfos[526] = new CHRegPktInfo(-1,0,26,156,6,1,1);
				RegPktInfos[527] = new CHRegPktInfo(-1,0,26,162,6,1,1);
				// Indices 528 to 557 form a grid with fourth argument 0 and fifth 20. The sixth
				// argument runs from 2 to 6 fastest and the seventh from 1 to 6 slowest, so index
				// = 528 + 5 × (seventh − 1) + (sixth − 2). For sixth 4 and seventh 3 that gives
				// 528 + 10 + 2 = 540, whose entry holds 20, 4, 3. Adding a sixth value would shift
				// every later index in the grid and beyond.
				RegPktInfos[528] = new CHRegPktInfo(-1,0,26,0,20,2,1);
				RegPktInfos[529] = new CHRegPktInfo(-1,0,26,0,20,3,1);
				RegPktInfos[530] = new CHRegPktInfo(-1,0,26,0,20,4,1);
				RegPktInfos[531] = new CHRegPktInfo(-1,0,26,0,20,5,1);
				RegPktInfos[532] = new CHRegPktInfo(-1,0,26,0,20,6,1);
				RegPktInfos[533] = new CHRegPktInfo(-1,0,26,0,20,2,2);
				RegPktInfos[534] = new CHRegPktInfo(-1,0,26,0,20,3,2);
				RegPktInfos[535] = new CHRegPktInfo(-1,0,26,0,20,4,2);
				RegPktInfos[536] = new CHRegPktInfo(-1,0,26,0,20,5,2);
				RegPktInfos[537] = new CHRegPktInfo(-1,0,26,0,20,6,2);
				RegPktInfos[538] = new CHRegPktInfo(-1,0,26,0,20,2,3);
				RegPktInfos[539] = new CHRegPktInfo(-1,0,26,0,20,3,3);
				RegPktInfos[540] = new CHRegPktInfo(-1,0,26,0,20,4,3);
				RegPktInfos[541] = new CHRegPktInfo(-1,0,26,0,20,5,3);
				RegPktInfos[542] = new CHRegPktInfo(-1,0,26,0,20,6,3);
				RegPktInfos[543] = new CHRegPktInfo(-1,0,26,0,20,2,4);
				RegPktInfos[544] = new CHRegPktInfo(-1,0,26,0,20,3,4);
				RegPktInfos[545] = new CHRegPktInfo(-1,0,26,0,20,4,4);
				RegPktInfos[546] = new CHRegPktInfo(-1,0,26,0,20,5,4);
				RegPktInfos[547] = new CHRegPktInfo(-1,0,26,0,20,6,4);
				RegPktInfos[548] = new CHRegPktInfo(-1,0,26,0,20,2,5);
				RegPktInfos[549] = new CHRegPktInfo(-1,0,26,0,20,3,5);
				RegPktInfos[550] = new CHRegPktInfo(-1,0,26,0,20,4,5);
				RegPktInfos[551] = new CHRegPktInfo(-1,0,26,0,20,5,5);
				RegPktInfos[552] = new CHRegPktInfo(-1,0,26,0,20,6,5);
				RegPktInfos[553] = new CHRegPktInfo(-1,0,26,0,20,2,6);
				RegPktInfos[554] = new CHRegPktInfo(-1,0,26,0,20,3,6);
				RegPktInfos[555] = new CHRegPktInfo(-1,0,26,0,20,4,6);
				RegPktInfos[556] = new CHRegPktInfo(-1,0,26,0,20,5,6);
				RegPktInfos[557] = new CHRegPktInfo(-1,0,26,0,20,6,6);
				// Indices 558 to 576 use first argument 27 and third −1, and only the fifth, sixth
				// and seventh arguments vary. With fifth and sixth 0, the seventh takes 1, 2, 3,
				// 4, 32, 64 and 128. With sixth 1 it takes 1, 4, 5, 13 and 44. Fifth 1 and fifth 3
				// then carry their own seventh values. No two entries in this run share all seven
				// arguments.
				RegPktInfos[558] = new CHRegPktInfo(27,0,-1,0,0,0,1);
				RegPktInfos[559] = new CHRegPktInfo(27,0,-1,0,0,0,2);
				RegPktInfos[560] = new CHRegPktInfo(27,0,-1,0,0,0,3);
				RegPktInfos[561] = new CHRegPktInfo(27,0,-1,0,0,0,4);
				RegPktInfos[562] = new CHRegPktInfo(27,0,-1,0,0,0,32);
				RegPktInfos[563] = new CHRegPktInfo(27,0,-1,0,0,0,64);
				RegPktInfos[564] = new CHRegPktInfo(27,0,-1,0,0,0,128);
				RegPktInfos[565] = new CHRegPktInfo(27,0,-1,0,0,1,1);
				RegPktInfos[566] = new CHRegPktInfo(27,0,-1,0,0,1,4);
				RegPktInfos[567] = new CHRegPktInfo(27,0,-1,0,0,1,5);
				RegPktInfos[568] = new CHRegPktInfo(27,0,-1,0,0,1,13);
				RegPktInfos[569] = new CHRegPktInfo(27,0,-1,0,0,1,44);
				RegPktInfos[570] = new CHRegPktInfo(27,0,-1,0,1,0,0);
				RegPktInfos[571] = new CHRegPktInfo(27,0,-1,0,1,0,1);
				RegPktInfos[572] = new CHRegPktInfo(27,0,-1,0,3,0,1);
				RegPktInfos[573] = new CHRegPktInfo(27,0,-1,0,3,0,2);
				RegPktInfos[574] = new CHRegPktInfo(27,0,-1,0,3,0,3);
				RegPktInfos[575] = new CHRegPktInfo(27,0,-1,0,3,0,6);
				RegPktInfos[576] = new CHRegPktInfo(27,0,-1,0,3,0,7);
				// Indices 577 to 579 use the four-argument form with third argument −1 and fourth
				// 2. Indices 577 and 578 both have first argument 29, so their arguments are
				// identical, and 579 differs only in its first argument, 28.
				RegPktInfos[577] = new CHRegPktInfo(29,0,-1,2);
				RegPktInfos[578] = new CHRegPktInfo(29,0,-1,2);
				RegPktInfos[579] = new CHRegPktInfo(28,0,-1,2);
				// Entries 580 and 581 are the only ones with −1 as both first and third argument,
				// with 0 for the second and fourth. Index 581 is the highest written, so the table
				// as filled here spans 582 slots.
				RegPktInfos[580] = new CHRegPktInfo(-1,0,-1,0);
				RegPktInfos[581] = new CHRegPktInfo(-1,0,-1,0);
				// The scan reports only the first empty slot and then stops. The table stays
				// assigned with that slot still null, so lookups of that register, or of any later
				// gap, still see null. Any index skipped above turns up here rather than at
				// compile time.
				for (int i=0; i < NumRegs; i++)
					if (RegPktInfos[i] == null) {
						// The message ends with the index of the first null slot. For example, it
						// ends with "initialized: 582" when slot 582 is the first one left null.
						// It uses the same level and entry type as the exception path below, so
						// only the message text tells the two apart.
						LogWriteEntry(LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: " + i, System.Diagnostics.EventLogEntryType.Error);
						return;
					}
			}
			catch (Exception ex) {
				// Only ex.Message is logged, without the exception type or stack trace. Entries
				// written before the throw stay in RegPktInfos. Because the field is already
				// non-null, later calls skip the fill. The method then returns normally, so the
				// caller sees no difference from a successful run.
				LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegPktInfo. " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
			}			
		}
	}
}
