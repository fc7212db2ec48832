/*
 * Builds the RegPktInfos table, which gives each register slot of DDISBEC a RegPktInfo made from
 * four integer arguments, and does so only while RegPktInfos is still null. InitRegPktInfo creates
 * a RegPktInfoList sized by NumRegs and stores it in RegPktInfos straight away. It then assigns
 * slots 0 to 494 by explicit index, grouped under the inline tags. A closing loop walks every slot
 * below NumRegs and logs the first one still null. Exceptions raised inside its try block are
 * logged through LogWriteEntry instead of reaching the caller.
 */
using System;
using System.Diagnostics;
using System.Runtime.Remoting;

using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Driver.SEA
{
    #region DDISBEC class

    /// <summary>
    /// Concrete TOS-handling class for SEA devices with the 'Sercos' protocol
    /// </summary>
    public partial class DDISBEC : DDI
    {
        #region packet_info
        /// <summary>
        /// Takes no input and returns nothing; its result is the state left in RegPktInfos plus,
        /// when something goes wrong, an error entry in the log. Each slot is written with a
        /// literal index, so the order of the statements below has no effect on where an entry
        /// lands: only the bracketed number counts. That index is the only key this method gives an
        /// entry, so changing a bracketed number moves that RegPktInfo to another position. Every
        /// index used must stay below NumRegs for the closing check to cover it.
        /// </summary>
        private void InitRegPktInfo()
        {
            // One try block covers the list creation, all assignments and the closing check. If
            // the RegPktInfoList constructor, a RegPktInfo constructor or the indexer throws,
            // control leaves at that statement and goes to the catch at the end. Slots assigned
            // before it keep their entries, and slots after it are never reached.
            try
            {
                // An existing table is left as it is, so calling this method again costs one
                // comparison. RegPktInfos is assigned on the next statement, before any slot is
                // filled. A later call after a build that stopped part-way therefore also returns
                // here and leaves the unfilled slots as they are.
                if (RegPktInfos != null)
                    return;

                // NumRegs sizes the list here and also bounds the closing loop, so both must agree
                // with the highest index written below. This method fills indices 0 to 494, which
                // is 495 slots. With NumRegs at 495 the loop checks exactly those and finds none
                // null. With NumRegs at 500, and the list reporting an unassigned slot as null,
                // the first unset slot, 495, is the one the loop logs.
                RegPktInfos = new RegPktInfoList(NumRegs);
                // These are all the writable registers
                // 1. NC SERCOS
                //       Process data 
                RegPktInfos[0] = new RegPktInfo(-1, 0, 78, 1);
                // Slot 0 on the line above and slots 1 to 22 here all take -1, 0 and 78 as their
                // first three arguments and differ only in the fourth. That fourth argument starts
                // at 1 and rises by 2 per slot, so slot n gets 2n + 1. Tracing the last one: slot
                // 22 gets 2 × 22 + 1 = 45.
                RegPktInfos[1] = new RegPktInfo(-1, 0, 78, 3);
                RegPktInfos[2] = new RegPktInfo(-1, 0, 78, 5);
                RegPktInfos[3] = new RegPktInfo(-1, 0, 78, 7);
                RegPktInfos[4] = new RegPktInfo(-1, 0, 78, 9);
                RegPktInfos[5] = new RegPktInfo(-1, 0, 78, 11);
                RegPktInfos[6] = new RegPktInfo(-1, 0, 78, 13);
                RegPktInfos[7] = new RegPktInfo(-1, 0, 78, 15);
                RegPktInfos[8] = new RegPktInfo(-1, 0, 78, 17);
                // Slot 9 fits the same rule: 2 × 9 + 1 = 19, which matches its fourth argument.
                // The rule holds for every slot from 0 to 22 and stops at slot 23.
                RegPktInfos[9] = new RegPktInfo(-1, 0, 78, 19);
                RegPktInfos[10] = new RegPktInfo(-1, 0, 78, 21);
                RegPktInfos[11] = new RegPktInfo(-1, 0, 78, 23);
                RegPktInfos[12] = new RegPktInfo(-1, 0, 78, 25);
                RegPktInfos[13] = new RegPktInfo(-1, 0, 78, 27);
                RegPktInfos[14] = new RegPktInfo(-1, 0, 78, 29);
                RegPktInfos[15] = new RegPktInfo(-1, 0, 78, 31);
                RegPktInfos[16] = new RegPktInfo(-1, 0, 78, 33);
                RegPktInfos[17] = new RegPktInfo(-1, 0, 78, 35);
                RegPktInfos[18] = new RegPktInfo(-1, 0, 78, 37);
                RegPktInfos[19] = new RegPktInfo(-1, 0, 78, 39);
                RegPktInfos[20] = new RegPktInfo(-1, 0, 78, 41);
                RegPktInfos[21] = new RegPktInfo(-1, 0, 78, 43);
                RegPktInfos[22] = new RegPktInfo(-1, 0, 78, 45);
                // Virtual Sensor ConfigData
                RegPktInfos[23] = new RegPktInfo(-1, 0, 78, 51);
                // Slots 23 and 24 keep the -1, 0, 78 prefix, but their fourth arguments, 51 and
                // 53, do not follow on from the 45 of slot 22, and slot 25 after them takes 59.
                // Within each small group the step is still 2; between groups the values jump, so
                // none of slots 23 to 25 can be recomputed from the 2n + 1 rule above.
                RegPktInfos[24] = new RegPktInfo(-1, 0, 78, 53);
                // Virtual Sensor Config Data for 2Bit
                RegPktInfos[25] = new RegPktInfo(-1, 0, 78, 59);

                // SERCOS ServiceChannel:
                RegPktInfos[26] /* NCSCOnly:IDN_SCEnableSI */ = new RegPktInfo(-1, 0, 78, 65);
                // Slot 26 above and slots 27 to 31 here keep the -1, 0, 78 prefix with fourth
                // arguments 65, 70, 75, 80, 85 and 90. That is a step of 5, so slot n in this run
                // gets 65 + 5 × (n − 26); for slot 31 that is 65 + 25 = 90. The tag inside each
                // comment is not read by the code; only the bracketed slot number places the
                // entry.
                RegPktInfos[27] /* NCSCOnly:IDN_DriveOff */ = new RegPktInfo(-1, 0, 78, 70);
                RegPktInfos[28] /* NCSCOnly:IDN_DriveOn */ = new RegPktInfo(-1, 0, 78, 75);
                RegPktInfos[29] /* NCSCOnly:IDN_RemClearDrvErrorFromDr */ = new RegPktInfo(-1, 0, 78, 80);
                RegPktInfos[30] /* NCSCOnly:IDN_ResDriveDown */ = new RegPktInfo(-1, 0, 78, 85);
                RegPktInfos[31] /* NCSCOnly:IDN_ResDriveUp */ = new RegPktInfo(-1, 0, 78, 90);
                // From slot 32 the step drops from 5 to 2: slots 32 to 36 take 92, 94, 96, 98 and
                // 100, that is 92 + 2 × (n − 32), so slot 36 gets 92 + 8 = 100. Slot 36 is the
                // last entry in the table whose third argument is 78.
                RegPktInfos[32] /* NCSCOnly:IDN_RemStore2 */ = new RegPktInfo(-1, 0, 78, 92);
                RegPktInfos[33] /* NCSCOnly:IDN_RemStore3 */ = new RegPktInfo(-1, 0, 78, 94);
                RegPktInfos[34] /* NCSCOnly:IDN_RemStore4 */ = new RegPktInfo(-1, 0, 78, 96);
                RegPktInfos[35] /* NCSCOnly:IDN_RemStore5 */ = new RegPktInfo(-1, 0, 78, 98);
                RegPktInfos[36] /* NCSCOnly:IDN_RemStore6 */ = new RegPktInfo(-1, 0, 78, 100);
                // Slots 37 to 40 switch the third argument to 76 and take fourth arguments 10, 20,
                // 30 and 40, one tens value per slot in their order.
                RegPktInfos[37] /* NCSCOnly:IDN_Resolution */ = new RegPktInfo(-1, 0, 76, 10);
                RegPktInfos[38] /* NCSCOnly:IDN_Polarity */ = new RegPktInfo(-1, 0, 76, 20);
                RegPktInfos[39] /* NCSCOnly:IDN_BiPolarity */ = new RegPktInfo(-1, 0, 76, 30);
                RegPktInfos[40] /* NCSCOnly:IDN_RemSoftwareLimit */ = new RegPktInfo(-1, 0, 76, 40);
                // From slot 41 to slot 76 the entries come in nine groups of four, each with -1,
                // 0, 76 in front. Within a group the fourth arguments are k, k + 10, k + 20 and k
                // + 30. k rises by 1 from group to group, from 1 in slots 41 to 44 up to 9 in
                // slots 73 to 76. For any slot s in this range, k is (s − 41) / 4 + 1 with
                // whole-number division, and the added tens are ((s − 41) mod 4) × 10.
                RegPktInfos[41] /* NCSCOnly:IDN_Encoder0ActValN2 */ = new RegPktInfo(-1, 0, 76, 1);
                RegPktInfos[42] /* NCSCOnly:IDN_Resolution02 */ = new RegPktInfo(-1, 0, 76, 11);
                RegPktInfos[43] /* NCSCOnly:IDN_Polarity02 */ = new RegPktInfo(-1, 0, 76, 21);
                RegPktInfos[44] /* NCSCOnly:IDN_BiPolarity02 */ = new RegPktInfo(-1, 0, 76, 31);
                RegPktInfos[45] /* NCSCOnly:IDN_Spindle1 */ = new RegPktInfo(-1, 0, 76, 2);
                RegPktInfos[46] /* NCSCOnly:IDN_Resolution13 */ = new RegPktInfo(-1, 0, 76, 12);
                RegPktInfos[47] /* NCSCOnly:IDN_Polarity13 */ = new RegPktInfo(-1, 0, 76, 22);
                RegPktInfos[48] /* NCSCOnly:IDN_BiPolarity13 */ = new RegPktInfo(-1, 0, 76, 32);
                RegPktInfos[49] /* NCSCOnly:IDN_Spindle2 */ = new RegPktInfo(-1, 0, 76, 3);
                RegPktInfos[50] /* NCSCOnly:IDN_Resolution25 */ = new RegPktInfo(-1, 0, 76, 13);
                RegPktInfos[51] /* NCSCOnly:IDN_Polarity25 */ = new RegPktInfo(-1, 0, 76, 23);
                RegPktInfos[52] /* NCSCOnly:IDN_BiPolarity25 */ = new RegPktInfo(-1, 0, 76, 33);
                // Worked through the rule above: slot 53 gives 53 − 41 = 12, and 12 / 4 = 3, so k
                // = 4; 12 mod 4 = 0 adds nothing, giving the fourth argument 4 seen here. Slot 54
                // next gives 13, again k = 4, and 13 mod 4 = 1 adds 10, so 4 + 10 = 14.
                RegPktInfos[53] /* NCSCOnly:IDN_Spindle3 */ = new RegPktInfo(-1, 0, 76, 4);
                RegPktInfos[54] /* NCSCOnly:IDN_Resolution36 */ = new RegPktInfo(-1, 0, 76, 14);
                RegPktInfos[55] /* NCSCOnly:IDN_Polarity36 */ = new RegPktInfo(-1, 0, 76, 24);
                RegPktInfos[56] /* NCSCOnly:IDN_BiPolarity36 */ = new RegPktInfo(-1, 0, 76, 34);
                RegPktInfos[57] /* NCSCOnly:IDN_Spindle4 */ = new RegPktInfo(-1, 0, 76, 5);
                RegPktInfos[58] /* NCSCOnly:IDN_Resolution47 */ = new RegPktInfo(-1, 0, 76, 15);
                RegPktInfos[59] /* NCSCOnly:IDN_Polarity47 */ = new RegPktInfo(-1, 0, 76, 25);
                RegPktInfos[60] /* NCSCOnly:IDN_BiPolarity47 */ = new RegPktInfo(-1, 0, 76, 35);
                RegPktInfos[61] /* NCSCOnly:IDN_Spindle5 */ = new RegPktInfo(-1, 0, 76, 6);
                RegPktInfos[62] /* NCSCOnly:IDN_Resolution58 */ = new RegPktInfo(-1, 0, 76, 16);
                RegPktInfos[63] /* NCSCOnly:IDN_Polarity58 */ = new RegPktInfo(-1, 0, 76, 26);
                RegPktInfos[64] /* NCSCOnly:IDN_BiPolarity58 */ = new RegPktInfo(-1, 0, 76, 36);
                RegPktInfos[65] /* NCSCOnly:IDN_Spindle6 */ = new RegPktInfo(-1, 0, 76, 7);
                RegPktInfos[66] /* NCSCOnly:IDN_Resolution69 */ = new RegPktInfo(-1, 0, 76, 17);
                RegPktInfos[67] /* NCSCOnly:IDN_Polarity69 */ = new RegPktInfo(-1, 0, 76, 27);
                RegPktInfos[68] /* NCSCOnly:IDN_BiPolarity69 */ = new RegPktInfo(-1, 0, 76, 37);
                RegPktInfos[69] /* NCSCOnly:IDN_Spindle7 */ = new RegPktInfo(-1, 0, 76, 8);
                RegPktInfos[70] /* NCSCOnly:IDN_Resolution710 */ = new RegPktInfo(-1, 0, 76, 18);
                // Slot 71 checks the same way: 71 − 41 = 30, and 30 / 4 = 7, so k = 8; 30 mod 4 =
                // 2 adds 20, giving 28. Slot 72 then gets 38, and the last group ends with slot 76
                // at 39.
                RegPktInfos[71] /* NCSCOnly:IDN_Polarity710 */ = new RegPktInfo(-1, 0, 76, 28);
                RegPktInfos[72] /* NCSCOnly:IDN_BiPolarity710 */ = new RegPktInfo(-1, 0, 76, 38);
                RegPktInfos[73] /* NCSCOnly:IDN_Spindle8 */ = new RegPktInfo(-1, 0, 76, 9);
                RegPktInfos[74] /* NCSCOnly:IDN_Resolution811 */ = new RegPktInfo(-1, 0, 76, 19);
                RegPktInfos[75] /* NCSCOnly:IDN_Polarity811 */ = new RegPktInfo(-1, 0, 76, 29);
                RegPktInfos[76] /* NCSCOnly:IDN_BiPolarity811 */ = new RegPktInfo(-1, 0, 76, 39);
                // Slots 77, 78 and 79 are the first in the table whose first argument is not -1:
                // they take 18, 66 and 9, each with a second argument of 0. Across the whole
                // method, every entry whose first argument is -1 has 0 as its second argument.
                // Entries with another first argument use a range of second arguments, as the
                // groups further down show.
                RegPktInfos[77] /* NCSCOnly:IDN_HandWheelCount */ = new RegPktInfo(18, 0, 24, 1);
                RegPktInfos[78] /* NCSCOnly:IDN_KVDefinition */ = new RegPktInfo(66, 0, 67, 1);
                // Slot 79 is the only entry in the table whose fourth argument is 0 while its
                // third argument is not -1. Every other fourth argument of 0 below belongs to an
                // entry with -1 in third place.
                RegPktInfos[79] /* NCSCOnly:IDN_NCDevDioChRembit */ = new RegPktInfo(9, 0, 8, 0);
                // Slot 80 goes back to -1 in first place and is the only entry with 99 as its
                // third argument.
                RegPktInfos[80] /* NCSCOnly:IDN_UserDataDummy */ = new RegPktInfo(-1, 0, 99, 1);

                // 2. NC FFC
                RegPktInfos[81] /* NCFFCOnly:REGFFC_Voltage */ = new RegPktInfo(3, 0, 0, 1);
                // Slot 81 above and slots 82 and 84 here share the first argument 3, with second
                // arguments 0, 1 and 3, and all of slots 81 to 84 take 0 as their third argument.
                // Slot 83 between them has -1 in first place.
                RegPktInfos[82] /* NCFFCOnly:REGFFC_Clamping */ = new RegPktInfo(3, 1, 0, 2);
                RegPktInfos[83] /* NCFFCOnly:IDN_AxisOnTime */ = new RegPktInfo(-1, 0, 0, 4);
                // In slots 81 and 82 the fourth argument is the second plus one (0 gives 1, 1
                // gives 2). Slot 84 does not follow that, with second argument 3 and fourth
                // argument 6, so the one-higher offset cannot be assumed for this group.
                RegPktInfos[84] /* NCFFCOnly:IDN_AxisOnThld */ = new RegPktInfo(3, 3, 0, 6);
                // 3. NC ADI4
                RegPktInfos[85] /* EA31NCADI4:T_IdnSelect */ = new RegPktInfo(-1, 0, 1, 1);
                // Slots 85 and 86 take -1, 0, 1 with fourth arguments 1 and 3, and slot 87 below
                // pairs first argument 4 with third argument 2, second 0 and fourth 1.
                RegPktInfos[86] /* EA31NCADI4:T_IdnSelect1 */ = new RegPktInfo(-1, 0, 1, 3);
                RegPktInfos[87] /* EA31NCADI4:T_IdnSelects */ = new RegPktInfo(4, 0, 2, 1);
                // 4. EDSRV
                RegPktInfos[88] /* EA31SENSOROnlySI:REGEDSRV_ErrorCorrectionEnable1 */ = new RegPktInfo(14, 0, 19, 1);
                // Slots 88 to 93 pair a first argument with a third argument five higher, 14 with
                // 19 and 15 with 20, and in each of them the fourth argument is the second plus
                // one. Slot 91 shows it: second argument 4 gives fourth argument 4 + 1 = 5, and 14
                // + 5 = 19 sits in third place.
                RegPktInfos[89] /* EA31SENSOROnlySI:REGEDSRV_ErrorCorrectionEnable3 */ = new RegPktInfo(14, 1, 19, 2);
                RegPktInfos[90] /* EA31SENSOROnlySI:REGEDSRV_ErrorCorrectionEnable5 */ = new RegPktInfo(14, 2, 19, 3);
                RegPktInfos[91] /* EA31SENSOROnlySI:REGEDSRV_K5 */ = new RegPktInfo(14, 4, 19, 5);
                RegPktInfos[92] /* EA31SENSOROnlySI:REG_ISourceOfTargetValue */ = new RegPktInfo(15, 0, 20, 1);
                RegPktInfos[93] /* EA31SENSOROnlySI:REGEDSRV_ISourceOfTargetValue1 */ = new RegPktInfo(15, 1, 20, 2);
                // Slot 94 uses -1 in first place with third argument 21, and slot 95 after it
                // pairs 16 with 22, again with 0 and 1 as second and fourth.
                RegPktInfos[94] /* EA31SENSOROnlySI:REGEDSRV_IGrindDetectionControl */ = new RegPktInfo(-1, 0, 21, 1);
                // 5. EDDSSEN
                RegPktInfos[95] /* EA31SENSOROnlySI:REGDSS_IStatusEdssenWheelCAxis */ = new RegPktInfo(16, 0, 22, 1);
                // 6. FAST
                RegPktInfos[96] /* FAST:IDN_MasterLoad */ = new RegPktInfo(17, 0, -1, 0);
                // Slot 96 above is the first entry with -1 in third place, and like every such
                // entry in this method it has 0 as its fourth argument. Slot 97 here takes 23 in
                // both the first and the third place.
                RegPktInfos[97] /* FAST:p_datBitBlockEn */ = new RegPktInfo(23, 0, 23, 1);

                // Slots 98 to 108 take a third argument one higher than the first, 10 with 11 and
                // 12 with 13, and a fourth argument one higher than the second. Slot 104, for
                // instance, has second argument 10 and fourth argument 11, with 10 + 1 = 11 in
                // third place as well. The second arguments in slots 98 to 105 skip values (0, 2,
                // 4, 5, 7, 8, 10, 12), so they cannot be derived from the slot number.
                RegPktInfos[98] /* EDSNSEN:NCSCIDN_KVFeedbackSelection_DriveFcts */ = new RegPktInfo(10, 0, 11, 1);
                RegPktInfos[99] /* EDSNSEN:IDN_NCMon_DSS_ChSel */ = new RegPktInfo(10, 2, 11, 3);
                RegPktInfos[100] /* EDSNSEN:IDN_RemManualCtrlMode2_Edssen */ = new RegPktInfo(10, 4, 11, 5);
                RegPktInfos[101] /* EDSNSEN:IDN_DSSWorkInFEDS */ = new RegPktInfo(10, 5, 11, 6);
                RegPktInfos[102] /* EDSNSEN:IDN_RemToDspRqSafetyDeviceOff_Edssen */ = new RegPktInfo(10, 7, 11, 8);
                RegPktInfos[103] /* EDSNSEN:IDN_NC2SensReq_DSS_SpindleSafety */ = new RegPktInfo(10, 8, 11, 9);
                RegPktInfos[104] /* EDSNSEN:IDN_SpeedLimitAct_Edssen */ = new RegPktInfo(10, 10, 11, 11);
                RegPktInfos[105] /* EDSNSEN:IDN_KalibCtrlcBits_DriveFcts */ = new RegPktInfo(10, 12, 11, 13);
                // Slots 106 to 108 move to first argument 12 and third argument 13, with second
                // arguments 0, 2 and 4 and fourth arguments 1, 3 and 5.
                RegPktInfos[106] /* EDSNSEN:IDN_DSSLimitNC2Sens */ = new RegPktInfo(12, 0, 13, 1);
                RegPktInfos[107] /* EDSNSEN:IDN_DSSLimitSens2NC */ = new RegPktInfo(12, 2, 13, 3);
                RegPktInfos[108] /* EDSNSEN:IDN_DSSLimitSens2NC_Edssen */ = new RegPktInfo(12, 4, 13, 5);
                // Slots 109 to 138 form ten groups of three. The first argument starts at 25 and
                // rises by 1 per group up to 34, and the third argument is always the first plus
                // 10, running from 35 to 44. The second arguments in each group are 0, 1 and 3,
                // and each fourth argument is the second plus one, giving 1, 2 and 4.
                RegPktInfos[109] /* EDSNSEN:IDN_RemVccHoldTime_Edssen */ = new RegPktInfo(25, 0, 35, 1);
                RegPktInfos[110] /* EDSNSEN:IDN_RemCycleTime_Edssen */ = new RegPktInfo(25, 1, 35, 2);
                RegPktInfos[111] /* EDSNSEN:IDN_RemSlipKp_Edssen */ = new RegPktInfo(25, 3, 35, 4);
                RegPktInfos[112] /* EDSNSEN:IDN_RemVCCReductionFactor_Edssen */ = new RegPktInfo(26, 0, 36, 1);
                RegPktInfos[113] /* EDSNSEN:IDN_RemMinVoltageCommand_Edssen */ = new RegPktInfo(26, 1, 36, 2);
                RegPktInfos[114] /* EDSNSEN:IDN_RemPosCtrlDelay_Edssen */ = new RegPktInfo(26, 3, 36, 4);
                RegPktInfos[115] /* EDSNSEN:IDN_RemRecoveryMethod_Edssen */ = new RegPktInfo(27, 0, 37, 1);
                RegPktInfos[116] /* EDSNSEN:IDN_RemMinVelocityCommandDirection_Edssen */ = new RegPktInfo(27, 1, 37, 2);
                RegPktInfos[117] /* EDSNSEN:IDN_RemRefPosScaleFactor_Edssen */ = new RegPktInfo(27, 3, 37, 4);
                // Tracing slot 118: (118 − 109) / 3 = 3 whole groups come before it, so its first
                // argument is 25 + 3 = 28 and its third is 28 + 10 = 38. Being first in its group,
                // it takes second argument 0 and fourth argument 1.
                RegPktInfos[118] /* EDSNSEN:IDN_RemVCCIntegralTimeConst_Edssen */ = new RegPktInfo(28, 0, 38, 1);
                RegPktInfos[119] /* EDSNSEN:IDN_RemCommandK3_Edssen */ = new RegPktInfo(28, 1, 38, 2);
                RegPktInfos[120] /* EDSNSEN:IDN_RemMinWheelSpeed_ValidRange_Edssen */ = new RegPktInfo(28, 3, 38, 4);
                RegPktInfos[121] /* EDSNSEN:IDN_RemMaxWheelSpeed_ValidRange_Edssen */ = new RegPktInfo(29, 0, 39, 1);
                RegPktInfos[122] /* EDSNSEN:IDN_RemVelCommandDirection_Edssen */ = new RegPktInfo(29, 1, 39, 2);
                RegPktInfos[123] /* EDSNSEN:IDN_StabCtrlSampleTime_Edssen */ = new RegPktInfo(29, 3, 39, 4);
                RegPktInfos[124] /* EDSNSEN:IDN_RemControllerLock_Edssen */ = new RegPktInfo(30, 0, 40, 1);
                RegPktInfos[125] /* EDSNSEN:IDN_AccPulseLimit2_Edssen */ = new RegPktInfo(30, 1, 40, 2);
                RegPktInfos[126] /* EDSNSEN:IDN_EDSSMaximumSpindleSpeed_Edssen */ = new RegPktInfo(30, 3, 40, 4);
                RegPktInfos[127] /* EDSNSEN:IDN_RemVCCCtrlParamKp_Edssen */ = new RegPktInfo(31, 0, 41, 1);
                RegPktInfos[128] /* EDSNSEN:IDN_RemCorrTableTransit_Edssen */ = new RegPktInfo(31, 1, 41, 2);
                RegPktInfos[129] /* EDSNSEN:IDN_RemEDSSCoordinateCMaxSpeed_Edssen */ = new RegPktInfo(31, 3, 41, 4);
                RegPktInfos[130] /* EDSNSEN:IDN_RemMinVCC_Edssen */ = new RegPktInfo(32, 0, 42, 1);
                RegPktInfos[131] /* EDSNSEN:IDN_SafetyEnvelope_Edssen */ = new RegPktInfo(32, 1, 42, 2);
                RegPktInfos[132] /* EDSNSEN:IDN_EDSSWarmUpDuration_Edssen */ = new RegPktInfo(32, 3, 42, 4);
                RegPktInfos[133] /* EDSNSEN:IDN_RemMinVelocity_Edssen */ = new RegPktInfo(33, 0, 43, 1);
                RegPktInfos[134] /* EDSNSEN:IDN_RemSafetyEnvelopeSlopeNCFeedsens_Edssen */ = new RegPktInfo(33, 1, 43, 2);
                RegPktInfos[135] /* EDSNSEN:IDN_RemWheelSpeedIntegralDelay_Edssen */ = new RegPktInfo(33, 3, 43, 4);
                RegPktInfos[136] /* EDSNSEN:IDN_WarmUpProcessSpeedLimit_Edssen */ = new RegPktInfo(34, 0, 44, 1);
                RegPktInfos[137] /* EDSNSEN:IDN_WarmUpProcessMinVCC_Edssen */ = new RegPktInfo(34, 1, 44, 2);
                RegPktInfos[138] /* EDSNSEN:IDN_RemIntegralMassFactorPosCtrl_Edssen */ = new RegPktInfo(34, 3, 44, 4);
                // Slots 139 to 186 form eight groups of six, one per DSSHnd tag number. The first
                // argument runs from 45 to 52, and the third argument is always the first plus 8,
                // running from 53 to 60. Inside every group the second arguments are 0, 1, 3, 5, 6
                // and 8, and the fourth arguments are each one higher: 1, 2, 4, 6, 7 and 9.
                RegPktInfos[139] /* DSSHnd1:IDN_AeDefaultRemoteSpindle */ = new RegPktInfo(45, 0, 53, 1);
                RegPktInfos[140] /* DSSHnd1:IDN_AeDataBlockMaxInputValue */ = new RegPktInfo(45, 1, 53, 2);
                RegPktInfos[141] /* DSSHnd1:IDN_AeOutputValueMinLimit */ = new RegPktInfo(45, 3, 53, 4);
                RegPktInfos[142] /* DSSHnd1:IDN_AeSyncTolerance */ = new RegPktInfo(45, 5, 53, 6);
                RegPktInfos[143] /* DSSHnd1:IDN_AeSyncSetTimeStop */ = new RegPktInfo(45, 6, 53, 7);
                RegPktInfos[144] /* DSSHnd1:IDN_ActivatePciSim */ = new RegPktInfo(45, 8, 53, 9);
                RegPktInfos[145] /* DSSHnd2:IDN_AeDefaultRemoteSpindle */ = new RegPktInfo(46, 0, 54, 1);
                RegPktInfos[146] /* DSSHnd2:IDN_AeDataBlockMaxInputValue */ = new RegPktInfo(46, 1, 54, 2);
                RegPktInfos[147] /* DSSHnd2:IDN_AeOutputValueMinLimit */ = new RegPktInfo(46, 3, 54, 4);
                RegPktInfos[148] /* DSSHnd2:IDN_AeSyncTolerance */ = new RegPktInfo(46, 5, 54, 6);
                RegPktInfos[149] /* DSSHnd2:IDN_AeSyncSetTimeStop */ = new RegPktInfo(46, 6, 54, 7);
                RegPktInfos[150] /* DSSHnd2:IDN_ActivatePciSim */ = new RegPktInfo(46, 8, 54, 9);
                RegPktInfos[151] /* DSSHnd3:IDN_AeDefaultRemoteSpindle */ = new RegPktInfo(47, 0, 55, 1);
                RegPktInfos[152] /* DSSHnd3:IDN_AeDataBlockMaxInputValue */ = new RegPktInfo(47, 1, 55, 2);
                RegPktInfos[153] /* DSSHnd3:IDN_AeOutputValueMinLimit */ = new RegPktInfo(47, 3, 55, 4);
                RegPktInfos[154] /* DSSHnd3:IDN_AeSyncTolerance */ = new RegPktInfo(47, 5, 55, 6);
                RegPktInfos[155] /* DSSHnd3:IDN_AeSyncSetTimeStop */ = new RegPktInfo(47, 6, 55, 7);
                RegPktInfos[156] /* DSSHnd3:IDN_ActivatePciSim */ = new RegPktInfo(47, 8, 55, 9);
                RegPktInfos[157] /* DSSHnd4:IDN_AeDefaultRemoteSpindle */ = new RegPktInfo(48, 0, 56, 1);
                RegPktInfos[158] /* DSSHnd4:IDN_AeDataBlockMaxInputValue */ = new RegPktInfo(48, 1, 56, 2);
                RegPktInfos[159] /* DSSHnd4:IDN_AeOutputValueMinLimit */ = new RegPktInfo(48, 3, 56, 4);
                RegPktInfos[160] /* DSSHnd4:IDN_AeSyncTolerance */ = new RegPktInfo(48, 5, 56, 6);
                RegPktInfos[161] /* DSSHnd4:IDN_AeSyncSetTimeStop */ = new RegPktInfo(48, 6, 56, 7);
                // Slot 162 traced: 162 − 139 = 23, and 23 / 6 = 3 whole groups, so the first
                // argument is 45 + 3 = 48 and the third is 48 + 8 = 56. Its position in the group,
                // 23 mod 6 = 5, makes it the sixth member, which takes second argument 8 and
                // fourth argument 9.
                RegPktInfos[162] /* DSSHnd4:IDN_ActivatePciSim */ = new RegPktInfo(48, 8, 56, 9);
                RegPktInfos[163] /* DSSHnd5:IDN_AeDefaultRemoteSpindle */ = new RegPktInfo(49, 0, 57, 1);
                RegPktInfos[164] /* DSSHnd5:IDN_AeDataBlockMaxInputValue */ = new RegPktInfo(49, 1, 57, 2);
                RegPktInfos[165] /* DSSHnd5:IDN_AeOutputValueMinLimit */ = new RegPktInfo(49, 3, 57, 4);
                RegPktInfos[166] /* DSSHnd5:IDN_AeSyncTolerance */ = new RegPktInfo(49, 5, 57, 6);
                RegPktInfos[167] /* DSSHnd5:IDN_AeSyncSetTimeStop */ = new RegPktInfo(49, 6, 57, 7);
                RegPktInfos[168] /* DSSHnd5:IDN_ActivatePciSim */ = new RegPktInfo(49, 8, 57, 9);
                RegPktInfos[169] /* DSSHnd6:IDN_AeDefaultRemoteSpindle */ = new RegPktInfo(50, 0, 58, 1);
                RegPktInfos[170] /* DSSHnd6:IDN_AeDataBlockMaxInputValue */ = new RegPktInfo(50, 1, 58, 2);
                RegPktInfos[171] /* DSSHnd6:IDN_AeOutputValueMinLimit */ = new RegPktInfo(50, 3, 58, 4);
                RegPktInfos[172] /* DSSHnd6:IDN_AeSyncTolerance */ = new RegPktInfo(50, 5, 58, 6);
                RegPktInfos[173] /* DSSHnd6:IDN_AeSyncSetTimeStop */ = new RegPktInfo(50, 6, 58, 7);
                RegPktInfos[174] /* DSSHnd6:IDN_ActivatePciSim */ = new RegPktInfo(50, 8, 58, 9);
                RegPktInfos[175] /* DSSHnd7:IDN_AeDefaultRemoteSpindle */ = new RegPktInfo(51, 0, 59, 1);
                RegPktInfos[176] /* DSSHnd7:IDN_AeDataBlockMaxInputValue */ = new RegPktInfo(51, 1, 59, 2);
                RegPktInfos[177] /* DSSHnd7:IDN_AeOutputValueMinLimit */ = new RegPktInfo(51, 3, 59, 4);
                RegPktInfos[178] /* DSSHnd7:IDN_AeSyncTolerance */ = new RegPktInfo(51, 5, 59, 6);
                RegPktInfos[179] /* DSSHnd7:IDN_AeSyncSetTimeStop */ = new RegPktInfo(51, 6, 59, 7);
                RegPktInfos[180] /* DSSHnd7:IDN_ActivatePciSim */ = new RegPktInfo(51, 8, 59, 9);
                RegPktInfos[181] /* DSSHnd8:IDN_AeDefaultRemoteSpindle */ = new RegPktInfo(52, 0, 60, 1);
                RegPktInfos[182] /* DSSHnd8:IDN_AeDataBlockMaxInputValue */ = new RegPktInfo(52, 1, 60, 2);
                RegPktInfos[183] /* DSSHnd8:IDN_AeOutputValueMinLimit */ = new RegPktInfo(52, 3, 60, 4);
                RegPktInfos[184] /* DSSHnd8:IDN_AeSyncTolerance */ = new RegPktInfo(52, 5, 60, 6);
                RegPktInfos[185] /* DSSHnd8:IDN_AeSyncSetTimeStop */ = new RegPktInfo(52, 6, 60, 7);
                RegPktInfos[186] /* DSSHnd8:IDN_ActivatePciSim */ = new RegPktInfo(52, 8, 60, 9);

               // From slot 187 through slot 474 every entry has -1 as its first argument and 0 as
               // its second, so only the third and fourth arguments vary. Slots 187 to 192 take
               // third argument 79, and slots 193 to 198 take 80. Both runs use fourth arguments
               // 1, 3, 9, 11, 17 and 19: pairs two apart, each pair starting eight after the
               // previous one.
               RegPktInfos[187] /* EDSNSEN:REGEDSRV_IGearCorrectionEdssen (Axis1) */ = new RegPktInfo(-1, 0, 79, 1);
               RegPktInfos[188] /* EDSNSEN:REGEDSRV_IGearCorrectionEdssen (Axis2) */ = new RegPktInfo(-1, 0, 79, 3);
               RegPktInfos[189] /* EDSNSEN:REGEDSRV_IGearCorrectionEdssen (Axis3) */ = new RegPktInfo(-1, 0, 79, 9);
               RegPktInfos[190] /* EDSNSEN:REGEDSRV_IGearCorrectionEdssen (Axis4) */ = new RegPktInfo(-1, 0, 79, 11);
               RegPktInfos[191] /* EDSNSEN:REGEDSRV_IGearCorrectionEdssen (Axis5) */ = new RegPktInfo(-1, 0, 79, 17);
               RegPktInfos[192] /* EDSNSEN:REGEDSRV_IGearCorrectionEdssen (Axis6) */ = new RegPktInfo(-1, 0, 79, 19);
               RegPktInfos[193] /* EDSNSEN:REGEDSRV_IGearCorrectionLimitsEdssen (Axis1) */ = new RegPktInfo(-1, 0, 80, 1);
               RegPktInfos[194] /* EDSNSEN:REGEDSRV_IGearCorrectionLimitsEdssen (Axis2) */ = new RegPktInfo(-1, 0, 80, 3);
               RegPktInfos[195] /* EDSNSEN:REGEDSRV_IGearCorrectionLimitsEdssen (Axis3) */ = new RegPktInfo(-1, 0, 80, 9);
               RegPktInfos[196] /* EDSNSEN:REGEDSRV_IGearCorrectionLimitsEdssen (Axis4) */ = new RegPktInfo(-1, 0, 80, 11);
               RegPktInfos[197] /* EDSNSEN:REGEDSRV_IGearCorrectionLimitsEdssen (Axis5) */ = new RegPktInfo(-1, 0, 80, 17);
               RegPktInfos[198] /* EDSNSEN:REGEDSRV_IGearCorrectionLimitsEdssen (Axis6) */ = new RegPktInfo(-1, 0, 80, 19);
               // Slots 199 to 208 continue the same pair pattern under third argument 80: 25, 27,
               // 33, 35, 41, 43, 49, 51, 57 and 59. Each pair again starts eight after the one
               // before, so slots 193 to 208 together cover pair starts 1, 9, 17, 25, 33, 41, 49
               // and 57.
               RegPktInfos[199] /* EDSNSEN:REGEDSSEN_IWheelBasicData2 */ = new RegPktInfo(-1, 0, 80, 25);
               RegPktInfos[200] /* EDSNSEN:REGEDSRV_IPosCtrlAutSwitchLimitEdssen */ = new RegPktInfo(-1, 0, 80, 27);
               RegPktInfos[201] /* EDSNSEN:REGEDSRV_IVelCtrlAutSwitchLimitEdssen */ = new RegPktInfo(-1, 0, 80, 33);
               RegPktInfos[202] /* EDSNSEN:REGEDSSEN_IPosCtrlAutSwitchEnableEdssen */ = new RegPktInfo(-1, 0, 80, 35);
               RegPktInfos[203] /* EDSNSEN:REGEDSSEN_IGearCorrectionVelWindowEdssen */ = new RegPktInfo(-1, 0, 80, 41);
               RegPktInfos[204] /* EDSNSEN:REGEDSSEN_IPosCtrlAutSwitchAllowed */ = new RegPktInfo(-1, 0, 80, 43);
               RegPktInfos[205] /* EDSNSEN:REGEDSRV_IVelCtrlAutSwitchHystEdssen */ = new RegPktInfo(-1, 0, 80, 49);
               RegPktInfos[206] /* EDSNSEN:REGEDSRV_IPosCtrlAutSwitchHystEdssen */ = new RegPktInfo(-1, 0, 80, 51);
               RegPktInfos[207] /* EDSNSEN:REGEDSSEN_ICtrlSwitchingTimeCorrectionEdssen */ = new RegPktInfo(-1, 0, 80, 57);
               RegPktInfos[208] /* EDSNSEN:REGEDSSEN_IOrientWindowWithToolEdssen */ = new RegPktInfo(-1, 0, 80, 59);
               // Slots 209 and 210 take third argument 81 with 1 and 3. Slots 211 to 222 take 82
               // with the same two-apart pairs, starting at 1, 9, 17, 25, 33 and 41.
               RegPktInfos[209] /* EDSNSEN:REGEDSSEN_ISetWheelGeometryData */ = new RegPktInfo(-1, 0, 81, 1);
               RegPktInfos[210] /* EDSNSEN:REGEDSSEN_ISetWheelGeometryData2 */ = new RegPktInfo(-1, 0, 81, 3);
               RegPktInfos[211] /* EDSNSEN:REGEDSRV_IMinMaxPosCtrlSpeed */ = new RegPktInfo(-1, 0, 82, 1);
               RegPktInfos[212] /* EDSNSEN:REGEDSRV_IMinMaxPosCtrlSpeed2 */ = new RegPktInfo(-1, 0, 82, 3);
               RegPktInfos[213] /* EDSNSEN:REGEDSSEN_IWorkspeindleVelWinEdssen */ = new RegPktInfo(-1, 0, 82, 9);
               RegPktInfos[214] /* EDSNSEN:REGEDSSEN_IStationarySpindleVelWinEdssen */ = new RegPktInfo(-1, 0, 82, 11);
               RegPktInfos[215] /* EDSNSEN:REGEDSSEN_IWheelGeometryCorrection2Edssen */ = new RegPktInfo(-1, 0, 82, 17);
               RegPktInfos[216] /* EDSNSEN:REGEDSSEN_IWheelGeometryCorrection2Edssen2 */ = new RegPktInfo(-1, 0, 82, 19);
               RegPktInfos[217] /* EDSNSEN:REGEDSSEN_IAutoOrientationAccelerationEdssen */ = new RegPktInfo(-1, 0, 82, 25);
               RegPktInfos[218] /* EDSNSEN:REGEDSSEN_IAutoOrientationAccelerationEdssen2 */ = new RegPktInfo(-1, 0, 82, 27);
               RegPktInfos[219] /* EDSNSEN:REGEDSSEN_IPosCtrlAutSwitchLimitEdssen */ = new RegPktInfo(-1, 0, 82, 33);
               RegPktInfos[220] /* EDSNSEN:REGEDSSEN_IPosCtrlAutSwitchLimitEdssen2 */ = new RegPktInfo(-1, 0, 82, 35);
               RegPktInfos[221] /* EDSNSEN:REGEDSSEN_IVelCtrlAutSwitchLimitEdssen */ = new RegPktInfo(-1, 0, 82, 41);
               RegPktInfos[222] /* EDSNSEN:REGEDSSEN_IVelCtrlAutSwitchLimitEdssen2 */ = new RegPktInfo(-1, 0, 82, 43);
               // Slots 223 to 232 under third argument 83, and slots 233 to 236 under 84, use
               // pairs four apart rather than two, with pair starts ten apart: 1 and 5, 11 and 15,
               // 21 and 25, and so on. Slots 237 and 238 end the 84 run with 21 and 23, which are
               // two apart.
               RegPktInfos[223] /* EDSNSEN:REGEDSSEN_ISpindleGearReductionNumerator */ = new RegPktInfo(-1, 0, 83, 1);
               RegPktInfos[224] /* EDSNSEN:REGEDSSEN_ISpindleGearReductionDenominator */ = new RegPktInfo(-1, 0, 83, 5);
               RegPktInfos[225] /* EDSNSEN:REGEDSSEN_IWheelGeometryCorrection3Edssen */ = new RegPktInfo(-1, 0, 83, 11);
               RegPktInfos[226] /* EDSNSEN:REGEDSSEN_IWheelGeometryCorrection3Edssen2 */ = new RegPktInfo(-1, 0, 83, 15);
               RegPktInfos[227] /* EDSNSEN:REGEDSSEN_IPosCtrlAutSwitchLimitClampedEdssen */ = new RegPktInfo(-1, 0, 83, 21);
               RegPktInfos[228] /* EDSNSEN:REGEDSSEN_IPosCtrlAutSwitchLimitClampedEdssen2 */ = new RegPktInfo(-1, 0, 83, 25);
               RegPktInfos[229] /* EDSNSEN:REGEDSSEN_IVelCtrlAutSwitchLimitClampedEdssen */ = new RegPktInfo(-1, 0, 83, 31);
               RegPktInfos[230] /* EDSNSEN:REGEDSSEN_IVelCtrlAutSwitchLimitClampedEdssen2 */ = new RegPktInfo(-1, 0, 83, 35);
               RegPktInfos[231] /* EDSNSEN:REGEDSSEN_IWheelGeometryCorrection4Edssen */ = new RegPktInfo(-1, 0, 83, 41);
               RegPktInfos[232] /* EDSNSEN:REGEDSSEN_IWheelGeometryCorrection4Edssen2 */ = new RegPktInfo(-1, 0, 83, 45);
               RegPktInfos[233] /* EDSNSEN:REGEDSSEN_IPcTransitionTimeEdssen */ = new RegPktInfo(-1, 0, 84, 1);
               RegPktInfos[234] /* EDSNSEN:REGEDSSEN_IPcTransitionTimeEdssen2 */ = new RegPktInfo(-1, 0, 84, 5);
               RegPktInfos[235] /* EDSNSEN:REGEDSSEN_ISpindleGearReductionNumerator2 */ = new RegPktInfo(-1, 0, 84, 11);
               RegPktInfos[236] /* EDSNSEN:REGEDSSEN_ISpindleGearReductionDenominator2 */ = new RegPktInfo(-1, 0, 84, 15);
               RegPktInfos[237] /* EDSNSEN:REGEDSSEN_IMaxPosCtrlSpeed2 */ = new RegPktInfo(-1, 0, 84, 21);
               RegPktInfos[238] /* EDSNSEN:IDN_AeDataBlockMaxInputValue_Edssen2 */ = new RegPktInfo(-1, 0, 84, 23);
               // Slots 239 to 246 take third argument 85 with fourth arguments in pairs one apart,
               // each pair starting seven after the last: 1 and 2, 8 and 9, 15 and 16, 22 and 23.
               // Slots 247 to 252 change to third argument 86 with two-apart pairs 1 and 3, 9 and
               // 11, 17 and 19. Slots 253 and 254 start 87 with 1 and 3.
               RegPktInfos[239] /* DSSHnd1:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 85, 1);

               RegPktInfos[240] /* DSSHnd1:IDN_AeInputValueMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 85, 2);
               RegPktInfos[241] /* DSSHnd2:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 85, 8);
               RegPktInfos[242] /* DSSHnd2:IDN_AeInputValueMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 85, 9);
               RegPktInfos[243] /* DSSHnd3:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 85, 15);
               RegPktInfos[244] /* DSSHnd3:IDN_AeInputValueMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 85, 16);
               RegPktInfos[245] /* DSSHnd4:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 85, 22);
               RegPktInfos[246] /* DSSHnd4:IDN_AeInputValueMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 85, 23);
               RegPktInfos[247] /* DSSHnd5:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 86, 1);
               RegPktInfos[248] /* DSSHnd5:IDN_AeInputValueMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 86, 3);
               RegPktInfos[249] /* DSSHnd6:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 86, 9);
               RegPktInfos[250] /* DSSHnd6:IDN_AeInputValueMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 86, 11);
               RegPktInfos[251] /* DSSHnd7:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 86, 17);
               RegPktInfos[252] /* DSSHnd7:IDN_AeInputValueMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 86, 19);
               RegPktInfos[253] /* DSSHnd8:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 87, 1);
               RegPktInfos[254] /* DSSHnd8:IDN_AeInputValueMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 87, 3);
               // Slots 255 to 268 keep third argument 87 with two-apart pairs, starting at 9 and
               // rising by 8 up to 57 and 59. Slots 269 and 270 then take 88 with 1 and 3.
               RegPktInfos[255] /* DSSHnd1:REG_ACD1_MinInput (2) */ = new RegPktInfo(-1, 0, 87, 9);
               RegPktInfos[256] /* DSSHnd1:REG_ACD1_MaxInput (2) */ = new RegPktInfo(-1, 0, 87, 11);
               RegPktInfos[257] /* DSSHnd2:REG_ACD1_MinInput (2) */ = new RegPktInfo(-1, 0, 87, 17);
               RegPktInfos[258] /* DSSHnd2:REG_ACD1_MaxInput (2) */ = new RegPktInfo(-1, 0, 87, 19);
               RegPktInfos[259] /* DSSHnd3:REG_ACD1_MinInput (2) */ = new RegPktInfo(-1, 0, 87, 25);
               RegPktInfos[260] /* DSSHnd3:REG_ACD1_MaxInput (2) */ = new RegPktInfo(-1, 0, 87, 27);
               RegPktInfos[261] /* DSSHnd4:REG_ACD1_MinInput (2) */ = new RegPktInfo(-1, 0, 87, 33);
               RegPktInfos[262] /* DSSHnd4:REG_ACD1_MaxInput (2) */ = new RegPktInfo(-1, 0, 87, 35);
               RegPktInfos[263] /* DSSHnd5:REG_ACD1_MinInput (2) */ = new RegPktInfo(-1, 0, 87, 41);
               RegPktInfos[264] /* DSSHnd5:REG_ACD1_MaxInput (2) */ = new RegPktInfo(-1, 0, 87, 43);
               RegPktInfos[265] /* DSSHnd6:REG_ACD1_MinInput (2) */ = new RegPktInfo(-1, 0, 87, 49);
               RegPktInfos[266] /* DSSHnd6:REG_ACD1_MaxInput (2) */ = new RegPktInfo(-1, 0, 87, 51);
               RegPktInfos[267] /* DSSHnd7:REG_ACD1_MinInput (2) */ = new RegPktInfo(-1, 0, 87, 57);
               RegPktInfos[268] /* DSSHnd7:REG_ACD1_MaxInput (2) */ = new RegPktInfo(-1, 0, 87, 59);
               RegPktInfos[269] /* DSSHnd8:REG_ACD1_MinInput (2) */ = new RegPktInfo(-1, 0, 88, 1);
               RegPktInfos[270] /* DSSHnd8:REG_ACD1_MaxInput (2) */ = new RegPktInfo(-1, 0, 88, 3);
               // Slots 271 to 286 all take third argument 89 with pairs one apart, starting at 1
               // and rising by 7 per pair. Slot s in this run gets 1 + 7 × ((s − 271) / 2), plus
               // (s − 271) mod 2. For slot 284: 13 / 2 = 6 gives 1 + 42 = 43, and 13 mod 2 adds 1,
               // so 44.
               RegPktInfos[271] /* DSSHnd1:IDN_AeInputValueMaxLimit2 (2) */ = new RegPktInfo(-1, 0, 89, 1);
               RegPktInfos[272] /* DSSHnd1:IDN_AeInputValueMaxLimit3 (2) */ = new RegPktInfo(-1, 0, 89, 2);
               RegPktInfos[273] /* DSSHnd2:IDN_AeInputValueMaxLimit2 (2) */ = new RegPktInfo(-1, 0, 89, 8);
               RegPktInfos[274] /* DSSHnd2:IDN_AeInputValueMaxLimit3 (2) */ = new RegPktInfo(-1, 0, 89, 9);
               RegPktInfos[275] /* DSSHnd3:IDN_AeInputValueMaxLimit2 (2) */ = new RegPktInfo(-1, 0, 89, 15);
               RegPktInfos[276] /* DSSHnd3:IDN_AeInputValueMaxLimit3 (2) */ = new RegPktInfo(-1, 0, 89, 16);
               RegPktInfos[277] /* DSSHnd4:IDN_AeInputValueMaxLimit2 (2) */ = new RegPktInfo(-1, 0, 89, 22);
               RegPktInfos[278] /* DSSHnd4:IDN_AeInputValueMaxLimit3 (2) */ = new RegPktInfo(-1, 0, 89, 23);
               RegPktInfos[279] /* DSSHnd5:IDN_AeInputValueMaxLimit2 (2) */ = new RegPktInfo(-1, 0, 89, 29);
               RegPktInfos[280] /* DSSHnd5:IDN_AeInputValueMaxLimit3 (2) */ = new RegPktInfo(-1, 0, 89, 30);
               RegPktInfos[281] /* DSSHnd6:IDN_AeInputValueMaxLimit2 (2) */ = new RegPktInfo(-1, 0, 89, 36);
               RegPktInfos[282] /* DSSHnd6:IDN_AeInputValueMaxLimit3 (2) */ = new RegPktInfo(-1, 0, 89, 37);
               RegPktInfos[283] /* DSSHnd7:IDN_AeInputValueMaxLimit2 (2) */ = new RegPktInfo(-1, 0, 89, 43);
               RegPktInfos[284] /* DSSHnd7:IDN_AeInputValueMaxLimit3 (2) */ = new RegPktInfo(-1, 0, 89, 44);
               RegPktInfos[285] /* DSSHnd8:IDN_AeInputValueMaxLimit2 (2) */ = new RegPktInfo(-1, 0, 89, 50);
               RegPktInfos[286] /* DSSHnd8:IDN_AeInputValueMaxLimit3 (2) */ = new RegPktInfo(-1, 0, 89, 51);
               // Slot 287 takes third argument 92 with fourth argument 6 and sits between the 89
               // and 90 runs; the other entries with third argument 92 are slots 460 to 466.
               RegPktInfos[287] /* EA31SENSOROnlySI:REGDSS_IWheelRadius (2) */ = new RegPktInfo(-1, 0, 92, 6);
               // Slots 288 to 386, 99 entries, all take third argument 90. Their fourth arguments
               // repeat one nine-value cycle eleven times: 4, 4, 5, 11, 17, 19, 21, 23, 25. Slot s
               // takes the value at position (s − 288) mod 9 of that cycle, counting from 0, so
               // the fourth argument can be read off the slot number without looking at the tag.
               RegPktInfos[288] /* DSSHnd1 EdssenSpindle_1:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[289] /* DSSHnd1 EdssenSpindle_2:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[290] /* DSSHnd1 EdssenSpindle_3:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 5);
               RegPktInfos[291] /* DSSHnd2 EDSSSpind_1:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 11);
               RegPktInfos[292] /* DSSHnd2 EDSSSpind_2:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 17);
               RegPktInfos[293] /* DSSHnd2 EDSSSpind_3:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 19);
               RegPktInfos[294] /* DSSHnd3 EDSSSpind_1:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 21);
               RegPktInfos[295] /* DSSHnd3 EDSSSpind_2:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 23);
               RegPktInfos[296] /* DSSHnd3 EDSSSpind_3:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 25);
               RegPktInfos[297] /* DSSHnd4 EDSSSpind_1:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[298] /* DSSHnd4 EDSSSpind_2:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[299] /* DSSHnd4 EDSSSpind_3:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 5);
               RegPktInfos[300] /* DSSHnd5 EDSSSpind_1:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 11);
               RegPktInfos[301] /* DSSHnd5 EDSSSpind_2:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 17);
               RegPktInfos[302] /* DSSHnd5 EDSSSpind_3:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 19);
               RegPktInfos[303] /* DSSHnd6 EdssenSpindle_1:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 21);
               RegPktInfos[304] /* DSSHnd6 EdssenSpindle_2:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 23);
               RegPktInfos[305] /* DSSHnd6 EdssenSpindle_3:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 25);
               // Slot 306 traced: 306 − 288 = 18, and 18 mod 9 = 0, the first position of the
               // cycle, so its fourth argument is 4. Slot 308, at position 2, gets 5.
               RegPktInfos[306] /* DSSHnd7 EdssenSpindle_1:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[307] /* DSSHnd7 EdssenSpindle_2:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[308] /* DSSHnd7 EdssenSpindle_3:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 5);
               RegPktInfos[309] /* DSSHnd8 EDSSSpind_1:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 11);
               RegPktInfos[310] /* DSSHnd8 EDSSSpind_2:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 17);
               RegPktInfos[311] /* DSSHnd8 EDSSSpind_3:IDN_AeTransitionValueTorqueToCurrent_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 19);
               RegPktInfos[312] /* DSSHnd1 EdssenSpindle_1:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 21);
               RegPktInfos[313] /* DSSHnd1 EdssenSpindle_2:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 23);
               RegPktInfos[314] /* DSSHnd1 EdssenSpindle_3:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 25);
               RegPktInfos[315] /* DSSHnd2 EDSSSpind_1:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[316] /* DSSHnd2 EDSSSpind_2:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[317] /* DSSHnd2 EDSSSpind_3:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 5);
               RegPktInfos[318] /* DSSHnd3 EDSSSpind_1:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 11);
               RegPktInfos[319] /* DSSHnd3 EDSSSpind_2:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 17);
               RegPktInfos[320] /* DSSHnd3 EDSSSpind_3:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 19);
               RegPktInfos[321] /* DSSHnd4 EdssenSpindle_1:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 21);
               RegPktInfos[322] /* DSSHnd4 EdssenSpindle_2:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 23);
               RegPktInfos[323] /* DSSHnd4 EdssenSpindle_3:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 25);
               RegPktInfos[324] /* DSSHnd5 EDSSSpind_1:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[325] /* DSSHnd5 EDSSSpind_2:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[326] /* DSSHnd5 EDSSSpind_3:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 5);
               RegPktInfos[327] /* DSSHnd6 EDSSSpind_1:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 11);
               RegPktInfos[328] /* DSSHnd6 EDSSSpind_2:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 17);
               RegPktInfos[329] /* DSSHnd6 EDSSSpind_3:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 19);
               RegPktInfos[330] /* DSSHnd7 EdssenSpindle_1:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 21);
               RegPktInfos[331] /* DSSHnd7 EdssenSpindle_2:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 23);
               RegPktInfos[332] /* DSSHnd7 EdssenSpindle_3:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 25);
               RegPktInfos[333] /* DSSHnd8 EDSSSpind_1:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[334] /* DSSHnd8 EDSSSpind_2:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[335] /* DSSHnd8 EDSSSpind_3:IDN_AeCurrentMaxLimit_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 5);
               // Slot 336 traced: 336 − 288 = 48, and 48 mod 9 = 3, the fourth position, which is
               // 11. Slot 341, at 53 mod 9 = 8, takes the last value of the cycle, 25.
               RegPktInfos[336] /* DSSHnd1 EdssenSpindle_1:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 11);
               RegPktInfos[337] /* DSSHnd1 EdssenSpindle_2:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 17);
               RegPktInfos[338] /* DSSHnd1 EdssenSpindle_3:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 19);
               RegPktInfos[339] /* DSSHnd1 EdssenSpindle_1:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 21);
               RegPktInfos[340] /* DSSHnd1 EdssenSpindle_2:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 23);
               RegPktInfos[341] /* DSSHnd1 EdssenSpindle_3:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 25);
               RegPktInfos[342] /* DSSHnd2 EDSSSpind_1:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[343] /* DSSHnd2 EDSSSpind_2:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[344] /* DSSHnd2 EDSSSpind_3:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 5);
               RegPktInfos[345] /* DSSHnd3 EDSSSpind_1:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 11);
               RegPktInfos[346] /* DSSHnd3 EDSSSpind_2:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 17);
               RegPktInfos[347] /* DSSHnd3 EDSSSpind_3:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 19);
               RegPktInfos[348] /* DSSHnd4 EdssenSpindle_1:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 21);
               RegPktInfos[349] /* DSSHnd4 EdssenSpindle_2:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 23);
               RegPktInfos[350] /* DSSHnd4 EdssenSpindle_3:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 25);
               RegPktInfos[351] /* DSSHnd5 EDSSSpind_1:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[352] /* DSSHnd5 EDSSSpind_2:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[353] /* DSSHnd5 EDSSSpind_3:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 5);
               RegPktInfos[354] /* DSSHnd6 EDSSSpind_1:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 11);
               RegPktInfos[355] /* DSSHnd6 EDSSSpind_2:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 17);
               RegPktInfos[356] /* DSSHnd6 EDSSSpind_3:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 19);
               RegPktInfos[357] /* DSSHnd7 EdssenSpindle_1:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 21);
               RegPktInfos[358] /* DSSHnd7 EdssenSpindle_2:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 23);
               RegPktInfos[359] /* DSSHnd7 EdssenSpindle_3:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 25);
               RegPktInfos[360] /* DSSHnd8 EDSSSpind_1:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[361] /* DSSHnd8 EDSSSpind_2:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[362] /* DSSHnd8 EDSSSpind_3:IDN_AeTransitionValueSpeedToTorque_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 5);
               RegPktInfos[363] /* DSSHnd1 EdssenSpindle_1:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 11);
               RegPktInfos[364] /* DSSHnd1 EdssenSpindle_2:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 17);
               RegPktInfos[365] /* DSSHnd1 EdssenSpindle_3:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 19);
               // Slot 366 traced: 366 − 288 = 78, and 78 mod 9 = 6, the seventh position, which is
               // 21. The cycle then runs on to slot 386, whose 98 mod 9 = 8 gives 25.
               RegPktInfos[366] /* DSSHnd1 EdssenSpindle_1:IDN_AeDataBlockMaxInputValue_Edssen2 (2) */ = new RegPktInfo(-1, 0, 90, 21);
               RegPktInfos[367] /* DSSHnd1 EdssenSpindle_2:IDN_AeDataBlockMaxInputValue_Edssen2 (2) */ = new RegPktInfo(-1, 0, 90, 23);
               RegPktInfos[368] /* DSSHnd1 EdssenSpindle_3:IDN_AeDataBlockMaxInputValue_Edssen2 (2) */ = new RegPktInfo(-1, 0, 90, 25);
               RegPktInfos[369] /* DSSHnd2 EDSSSpind_1:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[370] /* DSSHnd2 EDSSSpind_2:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[371] /* DSSHnd2 EDSSSpind_3:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 5);
               RegPktInfos[372] /* DSSHnd3 EDSSSpind_1:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 11);
               RegPktInfos[373] /* DSSHnd3 EDSSSpind_2:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 17);
               RegPktInfos[374] /* DSSHnd3 EDSSSpind_3:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 19);
               RegPktInfos[375] /* DSSHnd4 EdssenSpindle_1:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 21);
               RegPktInfos[376] /* DSSHnd4 EdssenSpindle_2:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 23);
               RegPktInfos[377] /* DSSHnd4 EdssenSpindle_3:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 25);
               RegPktInfos[378] /* DSSHnd5 EDSSSpind_1:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[379] /* DSSHnd5 EDSSSpind_2:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 4);
               RegPktInfos[380] /* DSSHnd5 EDSSSpind_3:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 5);
               RegPktInfos[381] /* DSSHnd6 EDSSSpind_1:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 11);
               RegPktInfos[382] /* DSSHnd6 EDSSSpind_2:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 17);
               RegPktInfos[383] /* DSSHnd6 EDSSSpind_3:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 19);
               RegPktInfos[384] /* DSSHnd7 EdssenSpindle_1:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 21);
               RegPktInfos[385] /* DSSHnd7 EdssenSpindle_2:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 23);
               RegPktInfos[386] /* DSSHnd7 EdssenSpindle_3:IDN_AeDataBlockMaxInputValue_Edssen (2) */ = new RegPktInfo(-1, 0, 90, 25);
               // Slots 387 to 459 all take third argument 91, and their fourth argument follows
               // the EIGENSPINDLE number in the tag. Tags with EIGENSPINDLE_1 get 2, 2 and 3 for
               // their three spindle suffixes. EIGENSPINDLE_2 through EIGENSPINDLE_6 get 9, 11,
               // 13, 15 and 17, which is 2 × k + 5 for number k.
               RegPktInfos[387] /* EIGENSPINDLE_1_EdssenSpindle_1:IDN_OvrInchingValPerPulse */ = new RegPktInfo(-1, 0, 91, 2);
               RegPktInfos[388] /* EIGENSPINDLE_1_EdssenSpindle_2:IDN_OvrInchingValPerPulse */ = new RegPktInfo(-1, 0, 91, 2);
               RegPktInfos[389] /* EIGENSPINDLE_1_EdssenSpindle_3:IDN_OvrInchingValPerPulse */ = new RegPktInfo(-1, 0, 91, 3);
               RegPktInfos[390] /* EIGENSPINDLE_2_EDSSSpind_1:IDN_OvrInchingValPerPulse */ = new RegPktInfo(-1, 0, 91, 9);
               RegPktInfos[391] /* EIGENSPINDLE_3_EDSSSpind_2:IDN_OvrInchingValPerPulse */ = new RegPktInfo(-1, 0, 91, 11);
               RegPktInfos[392] /* EIGENSPINDLE_4_EDSSSpind_3:IDN_OvrInchingValPerPulse */ = new RegPktInfo(-1, 0, 91, 13);
               RegPktInfos[393] /* EIGENSPINDLE_5_EdssenSpindle_1:IDN_OvrInchingValPerPulse */ = new RegPktInfo(-1, 0, 91, 15);
               RegPktInfos[394] /* EIGENSPINDLE_6_EdssenSpindle_2:IDN_OvrInchingValPerPulse */ = new RegPktInfo(-1, 0, 91, 17);
               // CAPI
               RegPktInfos[395] /* EIGENSPINDLE_1_EdssenSpindle_1:NCSCIDN_OverrideCullingHaltMode */ = new RegPktInfo(-1, 0, 91, 2);
               // Slot 395 above starts a second run of eight with exactly the same fourth
               // arguments as slots 387 to 394: 2, 2, 3, 9, 11, 13, 15 and 17. The two runs differ
               // only in slot number.
               RegPktInfos[396] /* EIGENSPINDLE_1_EdssenSpindle_2:NCSCIDN_OverrideCullingHaltMode */ = new RegPktInfo(-1, 0, 91, 2);
               RegPktInfos[397] /* EIGENSPINDLE_1_EdssenSpindle_3:NCSCIDN_OverrideCullingHaltMode */ = new RegPktInfo(-1, 0, 91, 3);
               RegPktInfos[398] /* EIGENSPINDLE_2_EDSSSpind_1:NCSCIDN_OverrideCullingHaltMode */ = new RegPktInfo(-1, 0, 91, 9);
               RegPktInfos[399] /* EIGENSPINDLE_3_EDSSSpind_2:NCSCIDN_OverrideCullingHaltMode */ = new RegPktInfo(-1, 0, 91, 11);
               RegPktInfos[400] /* EIGENSPINDLE_4_EDSSSpind_3:NCSCIDN_OverrideCullingHaltMode */ = new RegPktInfo(-1, 0, 91, 13);
               RegPktInfos[401] /* EIGENSPINDLE_5_EdssenSpindle_1:NCSCIDN_OverrideCullingHaltMode */ = new RegPktInfo(-1, 0, 91, 15);
               RegPktInfos[402] /* EIGENSPINDLE_6_EdssenSpindle_2:NCSCIDN_OverrideCullingHaltMode */ = new RegPktInfo(-1, 0, 91, 17);
               // Slots 403 to 459 alternate between two kinds of run. Runs of five carry only
               // EIGENSPINDLE_2 to EIGENSPINDLE_6 tags and take 9, 11, 13, 15 and 17; runs of
               // eight also include the three EIGENSPINDLE_1 entries at 2, 2 and 3. The runs of
               // five start at slots 403, 416, 429, 442 and 455, and the runs of eight at slots
               // 408, 421, 434 and 447.
               RegPktInfos[403] /* EIGENSPINDLE_2_EDSSSpind_1:NCSCIDN_MaxRtMdlSpeedFdb_DriveFcts */ = new RegPktInfo(-1, 0, 91, 9);
               RegPktInfos[404] /* EIGENSPINDLE_3_EDSSSpind_2:NCSCIDN_MaxRtMdlSpeedFdb_DriveFcts */ = new RegPktInfo(-1, 0, 91, 11);
               RegPktInfos[405] /* EIGENSPINDLE_4_EDSSSpind_3:NCSCIDN_MaxRtMdlSpeedFdb_DriveFcts */ = new RegPktInfo(-1, 0, 91, 13);
               RegPktInfos[406] /* EIGENSPINDLE_5_EdssenSpindle_1:NCSCIDN_MaxRtMdlSpeedFdb_DriveFcts */ = new RegPktInfo(-1, 0, 91, 15);
               RegPktInfos[407] /* EIGENSPINDLE_6_EdssenSpindle_2:NCSCIDN_MaxRtMdlSpeedFdb_DriveFcts */ = new RegPktInfo(-1, 0, 91, 17);
               RegPktInfos[408] /* EIGENSPINDLE_1_EdssenSpindle_1:NCSCIDN_VelocityConditionWindowConstant */ = new RegPktInfo(-1, 0, 91, 2);
               RegPktInfos[409] /* EIGENSPINDLE_1_EdssenSpindle_2:NCSCIDN_VelocityConditionWindowConstant */ = new RegPktInfo(-1, 0, 91, 2);
               RegPktInfos[410] /* EIGENSPINDLE_1_EdssenSpindle_3:NCSCIDN_VelocityConditionWindowConstant */ = new RegPktInfo(-1, 0, 91, 3);
               RegPktInfos[411] /* EIGENSPINDLE_2_EDSSSpind_1:NCSCIDN_VelocityConditionWindowConstant */ = new RegPktInfo(-1, 0, 91, 9);
               RegPktInfos[412] /* EIGENSPINDLE_3_EDSSSpind_2:NCSCIDN_VelocityConditionWindowConstant */ = new RegPktInfo(-1, 0, 91, 11);
               RegPktInfos[413] /* EIGENSPINDLE_4_EDSSSpind_3:NCSCIDN_VelocityConditionWindowConstant */ = new RegPktInfo(-1, 0, 91, 13);
               RegPktInfos[414] /* EIGENSPINDLE_5_EdssenSpindle_1:NCSCIDN_VelocityConditionWindowConstant */ = new RegPktInfo(-1, 0, 91, 15);
               RegPktInfos[415] /* EIGENSPINDLE_6_EdssenSpindle_2:NCSCIDN_VelocityConditionWindowConstant */ = new RegPktInfo(-1, 0, 91, 17);
               RegPktInfos[416] /* EIGENSPINDLE_2_EDSSSpind_1:IDN_MultiVelMultiTorqLimitMaxLimit */ = new RegPktInfo(-1, 0, 91, 9);
               RegPktInfos[417] /* EIGENSPINDLE_3_EDSSSpind_2:IDN_MultiVelMultiTorqLimitMaxLimit */ = new RegPktInfo(-1, 0, 91, 11);
               RegPktInfos[418] /* EIGENSPINDLE_4_EDSSSpind_3:IDN_MultiVelMultiTorqLimitMaxLimit */ = new RegPktInfo(-1, 0, 91, 13);
               RegPktInfos[419] /* EIGENSPINDLE_5_EdssenSpindle_1:IDN_MultiVelMultiTorqLimitMaxLimit */ = new RegPktInfo(-1, 0, 91, 15);
               RegPktInfos[420] /* EIGENSPINDLE_6_EdssenSpindle_2:IDN_MultiVelMultiTorqLimitMaxLimit */ = new RegPktInfo(-1, 0, 91, 17);
               // Slot 421 starts a run of eight, so slots 421 to 423 are the EIGENSPINDLE_1
               // entries at 2, 2 and 3. Slot 424 is the first EIGENSPINDLE_2 entry, at 2 × 2 + 5 =
               // 9.
               RegPktInfos[421] /* EIGENSPINDLE_1_EdssenSpindle_1:IDN_VelocityStatusWindowValue */ = new RegPktInfo(-1, 0, 91, 2);
               RegPktInfos[422] /* EIGENSPINDLE_1_EdssenSpindle_2:IDN_VelocityStatusWindowValue */ = new RegPktInfo(-1, 0, 91, 2);
               RegPktInfos[423] /* EIGENSPINDLE_1_EdssenSpindle_3:IDN_VelocityStatusWindowValue */ = new RegPktInfo(-1, 0, 91, 3);
               RegPktInfos[424] /* EIGENSPINDLE_2_EDSSSpind_1:IDN_VelocityStatusWindowValue */ = new RegPktInfo(-1, 0, 91, 9);
               RegPktInfos[425] /* EIGENSPINDLE_3_EDSSSpind_2:IDN_VelocityStatusWindowValue */ = new RegPktInfo(-1, 0, 91, 11);
               RegPktInfos[426] /* EIGENSPINDLE_4_EDSSSpind_3:IDN_VelocityStatusWindowValue */ = new RegPktInfo(-1, 0, 91, 13);
               RegPktInfos[427] /* EIGENSPINDLE_5_EdssenSpindle_1:IDN_VelocityStatusWindowValue */ = new RegPktInfo(-1, 0, 91, 15);
               RegPktInfos[428] /* EIGENSPINDLE_6_EdssenSpindle_2:IDN_VelocityStatusWindowValue */ = new RegPktInfo(-1, 0, 91, 17);
               RegPktInfos[429] /* EIGENSPINDLE_2_EDSSSpind_1:IDN_SafeSpeedLimitsMax */ = new RegPktInfo(-1, 0, 91, 9);
               RegPktInfos[430] /* EIGENSPINDLE_3_EDSSSpind_2:IDN_SafeSpeedLimitsMax */ = new RegPktInfo(-1, 0, 91, 11);
               RegPktInfos[431] /* EIGENSPINDLE_4_EDSSSpind_3:IDN_SafeSpeedLimitsMax */ = new RegPktInfo(-1, 0, 91, 13);
               RegPktInfos[432] /* EIGENSPINDLE_5_EdssenSpindle_1:IDN_SafeSpeedLimitsMax */ = new RegPktInfo(-1, 0, 91, 15);
               RegPktInfos[433] /* EIGENSPINDLE_6_EdssenSpindle_2:IDN_SafeSpeedLimitsMax */ = new RegPktInfo(-1, 0, 91, 17);
               RegPktInfos[434] /* EIGENSPINDLE_1_EdssenSpindle_1:IDN_VelocityFilterWindowValue */ = new RegPktInfo(-1, 0, 91, 2);
               RegPktInfos[435] /* EIGENSPINDLE_1_EdssenSpindle_2:IDN_VelocityFilterWindowValue */ = new RegPktInfo(-1, 0, 91, 2);
               RegPktInfos[436] /* EIGENSPINDLE_1_EdssenSpindle_3:IDN_VelocityFilterWindowValue */ = new RegPktInfo(-1, 0, 91, 3);
               RegPktInfos[437] /* EIGENSPINDLE_2_EDSSSpind_1:IDN_VelocityFilterWindowValue */ = new RegPktInfo(-1, 0, 91, 9);
               RegPktInfos[438] /* EIGENSPINDLE_3_EDSSSpind_2:IDN_VelocityFilterWindowValue */ = new RegPktInfo(-1, 0, 91, 11);
               RegPktInfos[439] /* EIGENSPINDLE_4_EDSSSpind_3:IDN_VelocityFilterWindowValue */ = new RegPktInfo(-1, 0, 91, 13);
               RegPktInfos[440] /* EIGENSPINDLE_5_EdssenSpindle_1:IDN_VelocityFilterWindowValue */ = new RegPktInfo(-1, 0, 91, 15);
               RegPktInfos[441] /* EIGENSPINDLE_6_EdssenSpindle_2:IDN_VelocityFilterWindowValue */ = new RegPktInfo(-1, 0, 91, 17);
               RegPktInfos[442] /* EIGENSPINDLE_2_EDSSSpind_1:IDN_ControllerOutputLimit */ = new RegPktInfo(-1, 0, 91, 9);
               RegPktInfos[443] /* EIGENSPINDLE_3_EDSSSpind_2:IDN_ControllerOutputLimit */ = new RegPktInfo(-1, 0, 91, 11);
               RegPktInfos[444] /* EIGENSPINDLE_4_EDSSSpind_3:IDN_ControllerOutputLimit */ = new RegPktInfo(-1, 0, 91, 13);
               RegPktInfos[445] /* EIGENSPINDLE_5_EdssenSpindle_1:IDN_ControllerOutputLimit */ = new RegPktInfo(-1, 0, 91, 15);
               RegPktInfos[446] /* EIGENSPINDLE_6_EdssenSpindle_2:IDN_ControllerOutputLimit */ = new RegPktInfo(-1, 0, 91, 17);
               RegPktInfos[447] /* EIGENSPINDLE_1_EdssenSpindle_1:IDN_CurrentControllerIntegralAction */ = new RegPktInfo(-1, 0, 91, 2);
               RegPktInfos[448] /* EIGENSPINDLE_1_EdssenSpindle_2:IDN_CurrentControllerIntegralAction */ = new RegPktInfo(-1, 0, 91, 2);
               RegPktInfos[449] /* EIGENSPINDLE_1_EdssenSpindle_3:IDN_CurrentControllerIntegralAction */ = new RegPktInfo(-1, 0, 91, 3);
               RegPktInfos[450] /* EIGENSPINDLE_2_EDSSSpind_1:IDN_CurrentControllerIntegralAction */ = new RegPktInfo(-1, 0, 91, 9);
               RegPktInfos[451] /* EIGENSPINDLE_3_EDSSSpind_2:IDN_CurrentControllerIntegralAction */ = new RegPktInfo(-1, 0, 91, 11);
               RegPktInfos[452] /* EIGENSPINDLE_4_EDSSSpind_3:IDN_CurrentControllerIntegralAction */ = new RegPktInfo(-1, 0, 91, 13);
               RegPktInfos[453] /* EIGENSPINDLE_5_EdssenSpindle_1:IDN_CurrentControllerIntegralAction */ = new RegPktInfo(-1, 0, 91, 15);
               RegPktInfos[454] /* EIGENSPINDLE_6_EdssenSpindle_2:IDN_CurrentControllerIntegralAction */ = new RegPktInfo(-1, 0, 91, 17);
               RegPktInfos[455] /* EIGENSPINDLE_2_EDSSSpind_1:IDN_CurrentControllerPropGain */ = new RegPktInfo(-1, 0, 91, 9);
               RegPktInfos[456] /* EIGENSPINDLE_3_EDSSSpind_2:IDN_CurrentControllerPropGain */ = new RegPktInfo(-1, 0, 91, 11);
               RegPktInfos[457] /* EIGENSPINDLE_4_EDSSSpind_3:IDN_CurrentControllerPropGain */ = new RegPktInfo(-1, 0, 91, 13);
               RegPktInfos[458] /* EIGENSPINDLE_5_EdssenSpindle_1:IDN_CurrentControllerPropGain */ = new RegPktInfo(-1, 0, 91, 15);
               RegPktInfos[459] /* EIGENSPINDLE_6_EdssenSpindle_2:IDN_CurrentControllerPropGain */ = new RegPktInfo(-1, 0, 91, 17);
               // Slots 460 to 466 take third argument 92 with fourth arguments 1, 2, 4, 8, 14, 20
               // and 26, so the gaps between neighbours are 1, 2, 4, 6, 6 and 6.
               RegPktInfos[460] /* DSSHnd1:IDN_ACD2SwitcherMinInput */ = new RegPktInfo(-1, 0, 92, 1);
               RegPktInfos[461] /* DSSHnd2:IDN_ACD2SwitcherMaxInput */ = new RegPktInfo(-1, 0, 92, 2);
               RegPktInfos[462] /* DSSHnd3:IDN_ACD2SwitcherMinOutput */ = new RegPktInfo(-1, 0, 92, 4);
               RegPktInfos[463] /* DSSHnd4:IDN_ACD1SwitcherMinInput */ = new RegPktInfo(-1, 0, 92, 8);
               RegPktInfos[464] /* DSSHnd5:IDN_ACD1SwitcherMaxInput */ = new RegPktInfo(-1, 0, 92, 14);
               RegPktInfos[465] /* DSSHnd6:IDN_ACD1SwitcherMinOutput */ = new RegPktInfo(-1, 0, 92, 20);
               RegPktInfos[466] /* DSSHnd7:IDN_ACD2SwitcherLimits */ = new RegPktInfo(-1, 0, 92, 26);
               // Slots 467 to 473, seven entries, share the same four arguments -1, 0, 93, 2, so
               // nothing but the slot number tells them apart.
               RegPktInfos[467] /* EA31SENSOROnlySI:REGEDSRV_StabCtrlSampleTimeACD1 */ = new RegPktInfo(-1, 0, 93, 2);
               RegPktInfos[468] /* EA31SENSOROnlySI:REGEDSRV_StabCtrlSampleTimeACD2 */ = new RegPktInfo(-1, 0, 93, 2);
               RegPktInfos[469] /* EA31SENSOROnlySI:PowerOnWSIndVelWidACD1 */ = new RegPktInfo(-1, 0, 93, 2);
               RegPktInfos[470] /* EA31SENSOROnlySI:PowerOnWSIndVelWidACD2 */ = new RegPktInfo(-1, 0, 93, 2);
               RegPktInfos[471] /* EA31SENSOROnlySI:p_datEDSRV_PowerOnStopVelocityWindow */ = new RegPktInfo(-1, 0, 93, 2);
               RegPktInfos[472] /* EA31SENSOROnlySI:REGEDSRV_GrindDetectTransVelACD1 */ = new RegPktInfo(-1, 0, 93, 2);
               RegPktInfos[473] /* EA31SENSOROnlySI:REGEDSRV_GrindDetectTransVelACD2 */ = new RegPktInfo(-1, 0, 93, 2);
               // Slot 474 is the only entry with third argument 5, and it closes the stretch of -1
               // first arguments that began at slot 187.
               RegPktInfos[474] /* EIGENSPINDLE:REGEDSRV_IKvDefinition-EigenspindleControl */ = new RegPktInfo(-1, 0, 5, 1);
               // Slot 475 pairs 95 with 96, and second argument 0 with fourth argument 1, the same
               // one-higher offsets seen in the grouped blocks further up.
               RegPktInfos[475] /* EA31NCADI4:REGDSS_DoutEnable */ = new RegPktInfo(95, 0, 96, 1);
               // ArfGen / Onetimer
               RegPktInfos[476] /* FAST:p_datBitArfAndOneTimerCtrl */ = new RegPktInfo(-1, 0, 97, 1);
               // Slots 476 to 485 take third argument 97 with odd fourth arguments from 1 to 19,
               // so slot s gets 2 × (s − 476) + 1; slot 485 gives 2 × 9 + 1 = 19.
               RegPktInfos[477] /* FAST:p_datArfGenFreq1 */ = new RegPktInfo(-1, 0, 97, 3);
               RegPktInfos[478] /* FAST:p_datArfGenSmoothTime1 */ = new RegPktInfo(-1, 0, 97, 5);
               RegPktInfos[479] /* FAST:p_datArfGenShapeEndX1 */ = new RegPktInfo(-1, 0, 97, 7);
               RegPktInfos[480] /* FAST:p_datArfGenShapeEndY1 */ = new RegPktInfo(-1, 0, 97, 9);
               RegPktInfos[481] /* FAST:p_datArfGenMinValueOut1 */ = new RegPktInfo(-1, 0, 97, 11);
               RegPktInfos[482] /* FAST:p_datArfGenMaxValueOut1 */ = new RegPktInfo(-1, 0, 97, 13);
               RegPktInfos[483] /* FAST:p_datDynOneTimerT1 */ = new RegPktInfo(-1, 0, 97, 15);
               RegPktInfos[484] /* FAST:p_datDynOneTimerT2 */ = new RegPktInfo(-1, 0, 97, 17);
               RegPktInfos[485] /* FAST:p_datDynOneTimerOutputValueMin */ = new RegPktInfo(-1, 0, 97, 19);

               // Slots 486 to 492 carry a first argument, 6, 7 and then 61 to 65, but -1 as their
               // third argument and 0 as their second and fourth. That is the same shape as slot
               // 96.
               RegPktInfos[486] /* PS:IDN_ChannelSwitchOverMaxChComb2 */ = new RegPktInfo(6, 0, -1, 0);
               RegPktInfos[487] /* PS:IDN_ChannelSwitchOverMaxChComb3 */ = new RegPktInfo(7, 0, -1, 0);
               RegPktInfos[488] /* PS:IDN_CPUTimeMaxChannel1 */ = new RegPktInfo(61, 0, -1, 0);
               RegPktInfos[489] /* PS:IDN_CPUTimeMaxChannel2 */ = new RegPktInfo(62, 0, -1, 0);
               RegPktInfos[490] /* PS:IDN_CPUTimeMaxChannel3 */ = new RegPktInfo(63, 0, -1, 0);
               RegPktInfos[491] /* PS:IDN_CPUTimeMaxChannel4 */ = new RegPktInfo(64, 0, -1, 0);
               RegPktInfos[492] /* PS:IDN_CPUTimeMaxChannel5 */ = new RegPktInfo(65, 0, -1, 0);
               // Slots 493 and 494 are the only entries with -1 in both the first and the third
               // place, with 0 in the other two.
               RegPktInfos[493] /* EA31NCADI:REGDSS_KVFbSelDrvFcts */ = new RegPktInfo(-1, 0, -1, 0);
               RegPktInfos[494] /* EA31NCADI4:REGDSS_Measurement1SourceValue */ = new RegPktInfo(-1, 0, -1, 0);
                // The closing check runs only after every assignment above has succeeded, since an
                // exception skips straight to the catch. It walks slots 0 to NumRegs − 1 in order.
                // It therefore finds a slot left out of the list above or a NumRegs larger than
                // 495, but it never looks at indices of NumRegs or higher.
                for (int i = 0; i < NumRegs; i++)
                {
                    // Each new RegPktInfo expression yields an object, so a null read here comes
                    // from a slot that none of the assignments above reached.
                    if (RegPktInfos[i] == null)
                    {
                        // The message ends with the first null index, joined by string
                        // concatenation, so with a missing slot 300 the text ends in ": 300". It
                        // is written at LogLevel.ALWAYS as an Error entry, the same level and type
                        // the catch below uses.
                        LogWriteEntry(LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: " + i, EventLogEntryType.Error);
                        // The return stops at the first gap, so later null slots go unreported
                        // until this one is filled. RegPktInfos keeps the incomplete list, and the
                        // early return at the top means a later call does not rebuild it.
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged, without its type or stack trace, and the
                // method then ends normally. If the exception came after the list was assigned,
                // RegPktInfos is no longer null and later calls take the early return at the top.
                // If it came from the RegPktInfoList constructor itself, RegPktInfos stays null
                // and the next call tries again.
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegPktInfo. " + e.Message, EventLogEntryType.Error);
            }

        }

        #endregion
    }
    #endregion
}
