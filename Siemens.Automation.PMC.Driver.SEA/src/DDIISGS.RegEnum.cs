/*
 * Gives each device register a fixed integer value through the nested RegEnum of the partial
 * DDIISGS class. No member up to CommF_ISGS has an explicit value, so each one's value is its
 * position counted from zero: APhA_ISGS is 0 and CommF_ISGS is 757, which makes 758 positional
 * members. Three explicit members close the list. Comm and CommF repeat the values of Comm_ISGS
 * and CommF_ISGS, and NumRegs equals the count of positional members. Related members sit in
 * contiguous runs, and repeated records inside a run have a fixed stride, so any record member is
 * the run's start value plus a fixed offset.
 */
using Siemens.Automation.PMC.Driver.SEA;

namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDIISGS : Siemens.Automation.PMC.Driver.SEA.DDI
    {
        /// <summary>
        /// the enumeration of device register
        /// </summary> 
        public enum RegEnum : int
        {
            /// <summary>
            /// Value 0. Each later positional member is one more than the member before it. Adding,
            /// removing or reordering any member above Comm_ISGS shifts every value after it. The
            /// hard-coded Comm, CommF and NumRegs at the end would then no longer line up with the
            /// members they repeat or count.
            /// </summary>
            APhA_ISGS,  // A-Phase Curr   
            APhB_ISGS,  // B-Phase Curr   
            APhC_ISGS,  // C-Phase Curr   
            AAvg_ISGS,  // Avgerage Curr  
            ANeu_ISGS,  // Neutr Current  
            /// <summary>
            /// The five current readings take values 0 to 4, so the voltage readings start here at
            /// 5 and run to VAvgLL_ISGS at 12.
            /// </summary>
            VPhA_ISGS,  // A-Phase Volts  
            VPhB_ISGS,  // B-Phase Volts  
            VPhC_ISGS,  // C-Phase Volts  
            VAvgLN_ISGS,// A-GV Gny Volts 
            VPhAB_ISGS, // AB Line Volts  
            VPhBC_ISGS, // BC Line Volts  
            VPhCA_ISGS, // CA LIne Volts  
            VAvgLL_ISGS,// Avg Line V     
            /// <summary>
            /// Power, demand, power factor, frequency and the two energy counters run from 13 here
            /// to KVarHr_ISGS at 20. The per-phase demand values follow at 21 to 24, and the two
            /// distortion readings are at 25 and 26.
            /// </summary>
            Kw_ISGS,    // kw Power       
            KVa_ISGS,   // kVA Power      
            KVar_ISGS,  // kVar Power     
            KwD_ISGS,   // kw Demand      
            PF_ISGS,    // Power Factr    
            Freq_ISGS,  // Frequency      
            KwHr_ISGS,  // kwHr Count     
            KVarHr_ISGS,// kVarHr Count   
            ADemA_ISGS, // A-Phase Demand 
            ADemB_ISGS, // B-Phase Demand 
            ADemC_ISGS, // C-Phase Demand 
            ADem_ISGS,  // Max/Avg Demand 
            THDV_ISGS,  // Volt Distortio 
            THDA_ISGS,  // THD Amps       
            /// <summary>
            /// Status values run from 27 here to LogStat_ISGS at 45.
            /// </summary>
            Brkr_ISGS,  // Breaker status 
            TripSol_ISGS,//Bkr Trip Solenoid    
            TripSImp_ISGS,//Bkr Trip Sol Impedance
            BrkrFail_ISGS, //Bkr Failure (-17 if unused)
            BI1Stat_ISGS,   //Dig Input 1 -17 if unused
            BI2Stat_ISGS,   //Dig Input 2-17 if unused
            BI3Stat_ISGS,    //Dig Input 3   -17 if unused
            BI4Stat_ISGS,    //Dig Input 4  -17 if unused
            RelayFail_ISGS,//Failure Status relay
            Pickup_ISGS,    //Overcurrent element pickup (-17 if unused)
            TripLED_ISGS,   //Trip LED Status
            TRIP1Stat_ISGS, //Trip output 1 Status
            TRIP2Stat_ISGS, //Trip output 2 Status
            TRIP3Stat_ISGS, //Trip output 3 Status
            BO1Stat_ISGS, //Aux Output not Bkr Output
            BO2Stat_ISGS,
            NewMax_ISGS,//New Max Flag
            NewMin_ISGS,//new min flag
            LogStat_ISGS,//Event Log Status
            /// <summary>
            /// Transformer and configuration settings run from 46 here to NomFreq_ISGS at 56.
            /// </summary>
            PhaCTPri_ISGS,//Phase CT Primary
            PhaCTSec_ISGS,//Phase CT Secondary
            NeuCTPri_ISGS,//Neutral CT Primary
            NeuCTSec_ISGS,//Neutral CT Secondary
            VTPri_ISGS,//VT Primary
            VTSec_ISGS,//VT Secondary
            VTSec3_ISGS,//3 Terminal VT Secondary
            Rot_ISGS,//Phase Rotation ABC/ACB
            VMode_ISGS,//Mode setting for VT's
            Inv_ISGS,//OC element GE IAW Ph inv, ST v I inv
            NomFreq_ISGS,//Nominal Frequency
            /// <summary>
            /// Identity values run from 57 here to IdOption2_ISGS at 66. The communication address
            /// and speed follow at 67 and 68.
            /// </summary>
            MLFB_ISGS, //Model Number (-17 not avail,-2 needs config
            Date_ISGS, //Current Device Date      
            BrkrConn_ISGS,//Breaker Mechanism die
            SEAbusVersion_ISGS,//SEAbus Version 
            SerialMain_ISGS,//Serial Number Main 
            IdMain_ISGS,//Hardware/Firmware Main
            SerialOption1_ISGS,//Serial Num - Com Op #1
            IdOption1_ISGS,//Hardware/Firmware for option #1 
            SerialOption2_ISGS,//Serial Num - Com Op #2 
            IdOption2_ISGS,//Hardware/Firmware for Op 2 
            Addr_ISGS,//Device Address for Comm
            Baud_ISGS,//Communications Speed 
            /// <summary>
            /// Enable and matrix members for trip, close, breaker failure and communication events
            /// take 69 here through ComEvtInMat_ISGS at 78.
            /// </summary>
            TripSMEnable_ISGS,//Trip & Status Matrix
            TripSFEnable_ISGS,//Trip & Status Filter
            TripCCEnable_ISGS,//Trip & Close Coil
            TripCFEnable_ISGS,//Trip & Close Filter
            BrkrMErrEnable_ISGS,//Breaker Failure
            TripSMMatrix_ISGS,//Trip & Status Matrix
            TripCCMatrix_ISGS,//trip&close matrix
            BrkrMEMatrix_ISGS,//brkr fail matrix
            ComEvtEnable_ISGS,//Communicate Event
            ComEvtInMat_ISGS,//comm event input matrix

            /// <summary>
            /// The blank line above skips no value, because a blank line has no effect on enum
            /// numbering. This member is 79, one more than ComEvtInMat_ISGS at 78.
            /// </summary>
            RemParmEnable_ISGS,  //Remote Access of Parameters
            /// <summary>
            /// Protection element settings run from 80 here to TripMatrix50HSG_ISGS at 208. The
            /// range holds 15 element runs, and every run ends with its PUMatrix member followed by
            /// its TripMatrix member.
            /// </summary>
            Curve51_ISGS,
            TD51_ISGS,
            Pickup51_ISGS, 
            Sense51_ISGS, 
            Wave151_ISGS, 
            Wave251_ISGS, 
            Reset51_ISGS, 
            Block51_ISGS, 
            PUMatrix51_ISGS, 
            TripMatrix51_ISGS, 
            /// <summary>
            /// The 51N run takes 90 to 100. Its first member is Enable51N_ISGS.
            /// </summary>
            Enable51N_ISGS, 
            Curve51N_ISGS, 
            TD51N_ISGS, 
            Pickup51N_ISGS, 
            Sense51N_ISGS, 
            Wave151N_ISGS, 
            Wave251N_ISGS, 
            Reset51N_ISGS, 
            Block51N_ISGS, 
            PUMatrix51N_ISGS, 
            TripMatrix51N_ISGS, 
            /// <summary>
            /// The 50 run and the 50N run have the same eight-member layout, at 101 to 108 and 109
            /// to 116. Matching members are 8 apart, for example Pickup50_ISGS at 102 and
            /// Pickup50N_ISGS at 110.
            /// </summary>
            Enable50_ISGS, 
            Pickup50_ISGS, 
            Delay50_ISGS, 
            Wave150_ISGS, 
            Wave250_ISGS, 
            Block50_ISGS, 
            PUMatrix50_ISGS, 
            TripMatrix50_ISGS, 
            Enable50N_ISGS, 
            Pickup50N_ISGS, 
            Delay50N_ISGS, 
            Wave150N_ISGS, 
            Wave250N_ISGS, 
            Block50N_ISGS, 
            PUMatrix50N_ISGS, 
            TripMatrix50N_ISGS, 
            /// <summary>
            /// The 47 run has five members, at 117 to 121.
            /// </summary>
            Enable47_ISGS, 
            Wave147_ISGS, 
            Wave247_ISGS, 
            PUMatrix47_ISGS, 
            TripMatrix47_ISGS, 
            /// <summary>
            /// The 27 run and the 59 run share a ten-member layout, at 122 to 131 and 132 to 141.
            /// Matching members are 10 apart, for example Pickup27_ISGS at 124 and Pickup59_ISGS at
            /// 134.
            /// </summary>
            Enable27_ISGS, 
            Source27_ISGS, 
            Pickup27_ISGS, 
            TChar27_ISGS, 
            Delay27_ISGS, 
            TD27_ISGS, 
            Wave127_ISGS, 
            Wave227_ISGS, 
            PUMatrix27_ISGS, 
            TripMatrix27_ISGS, 
            Enable59_ISGS, 
            Source59_ISGS, 
            Pickup59_ISGS, 
            TChar59_ISGS, 
            Delay59_ISGS, 
            TD59_ISGS, 
            Wave159_ISGS, 
            Wave259_ISGS, 
            PUMatrix59_ISGS, 
            TripMatrix59_ISGS, 
            /// <summary>
            /// The 67 run and the 67N run share an eleven-member layout, at 142 to 152 and 153 to
            /// 163. For example, ImpAngle67_ISGS is 147 and ImpAngle67N_ISGS is 158.
            /// </summary>
            Enable67_ISGS, 
            Curve67_ISGS, 
            TD67_ISGS, 
            Pickup67_ISGS, 
            Sense67_ISGS, 
            ImpAngle67_ISGS, 
            Direct67_ISGS, 
            Wave167_ISGS, 
            Wave267_ISGS, 
            PUMatrix67_ISGS, 
            TripMatrix67_ISGS, 
            Enable67N_ISGS, 
            Curve67N_ISGS, 
            TD67N_ISGS, 
            Pickup67N_ISGS, 
            Sense67N_ISGS, 
            ImpAngle67N_ISGS, 
            Direct67N_ISGS, 
            Wave167N_ISGS, 
            Wave267N_ISGS, 
            PUMatrix67N_ISGS, 
            TripMatrix67N_ISGS, 
            /// <summary>
            /// The 50BF run takes 164 to 169. The 47N run follows at 170 to 180.
            /// </summary>
            Enable50BF_ISGS, 
            Pickup50BF_ISGS, 
            Delay50BF_ISGS, 
            Mon50BF_ISGS, 
            PUMatrix50BF_ISGS, 
            TripMatrix50BF_ISGS, 
            Enable47N_ISGS, 
            Pickup47N_ISGS, 
            TChar47N_ISGS, 
            Delay47N_ISGS, 
            TD47N_ISGS, 
            MaxTime47N_ISGS, 
            Block47N_ISGS, 
            Wave147N_ISGS, 
            Wave247N_ISGS, 
            PUMatrix47N_ISGS, 
            TripMatrix47N_ISGS, 
            /// <summary>
            /// The 81O run and the 81U run share an eight-member layout, at 181 to 188 and 189 to
            /// 196. Matching members are 8 apart.
            /// </summary>
            Enable81O_ISGS, 
            Pickup81O_ISGS, 
            Block81O_ISGS, 
            Delay81O_ISGS, 
            Wave181O_ISGS, 
            Wave281O_ISGS, 
            PUMatrix81O_ISGS, 
            TripMatrix81O_ISGS, 
            Enable81U_ISGS, 
            Pickup81U_ISGS, 
            Block81U_ISGS, 
            Delay81U_ISGS, 
            Wave181U_ISGS, 
            Wave281U_ISGS, 
            PUMatrix81U_ISGS, 
            TripMatrix81U_ISGS, 
            /// <summary>
            /// The 50HS run and the 50HSG run share a six-member layout, at 197 to 202 and 203 to
            /// 208.
            /// </summary>
            Enable50HS_ISGS, 
            Pickup50HS_ISGS, 
            Wave150HS_ISGS, 
            Wave250HS_ISGS, 
            PUMatrix50HS_ISGS, 
            TripMatrix50HS_ISGS, 
            Enable50HSG_ISGS, 
            Pickup50HSG_ISGS, 
            Wave150HSG_ISGS, 
            Wave250HSG_ISGS, 
            PUMatrix50HSG_ISGS, 
            TripMatrix50HSG_ISGS, 
            /// <summary>
            /// Value 209. The demand settings follow from 210, and the kW and current demand
            /// triples take 214 to 219.
            /// </summary>
            CustCurve_ISGS, 
            DmdInterval_ISGS, 
            DmdPeriods_ISGS, 
            DmdStart_ISGS, 
            Limit_ISGS, 
            KwDmdEnable_ISGS, 
            KwDmdSet_ISGS, 
            KwDmdMatrix_ISGS, 
            IADmdEnable_ISGS, 
            IADmdSet_ISGS, 
            IADmdMatrix_ISGS, 
            /// <summary>
            /// The marked run starts at 220 and ends at CmdGetRAMParm_ISGS, 238. It holds 19
            /// members, and the marker members at both ends are included.
            /// </summary>
            KVarEnable_ISGS,  //strt of Dmd param transfer
            KVarSet_ISGS, 
            KVarDelay_ISGS, 
            KVarMatrix_ISGS, 
            KVaEnable_ISGS, 
            KVaSet_ISGS, 
            KVaDelay_ISGS, 
            KVaMatrix_ISGS, 
            PFLeadEnable_ISGS, 
            PFLeadSet_ISGS, 
            PFLeadSign_ISGS, 
            PFLeadDelay_ISGS, 
            PFLeadMatrix_ISGS, 
            PFLagEnable_ISGS, 
            PFLagSet_ISGS, 
            PFLagSign_ISGS, 
            PFLagDelay_ISGS, 
            PFLagMatrix_ISGS, 
            CmdGetRAMParm_ISGS,  //end of param transfer
            /// <summary>
            /// The four parameter get and select command members are consecutive, at 238 to 241.
            /// </summary>
            CmdGetActiveParm_ISGS,  
            CmdSelRAMParm_ISGS,  
            CmdSelActiveParm_ISGS,    //for cmmand bits, --NC or NO  0x00,0x01,0x02
            /// <summary>
            /// Three five-member runs share an ordinal: Event 242 to 246, MatrixE 247 to 251 and
            /// PEvent 252 to 256. Members with the same number are 5 apart. For example,
            /// Event3_ISGS is 244, MatrixE3_ISGS is 249 and PEvent3_ISGS is 254.
            /// </summary>
            Event1_ISGS, //HW time of occurence for events
            Event2_ISGS, 
            Event3_ISGS, 
            Event4_ISGS, 
            Event5_ISGS, //end of events
            MatrixE1_ISGS, 
            MatrixE2_ISGS, 
            MatrixE3_ISGS, 
            MatrixE4_ISGS, 
            MatrixE5_ISGS, 
            PEvent1_ISGS, 
            PEvent2_ISGS, 
            PEvent3_ISGS, 
            PEvent4_ISGS, 
            PEvent5_ISGS, 
            /// <summary>
            /// The reset commands take 257 to 262. The two capture commands follow at 263 and 264,
            /// and the two WaveSnap members at 265 and 266.
            /// </summary>
            CmdResetMinMax_ISGS, 
            CmdResetTrip_ISGS, 
            CmdResetTarget_ISGS, 
            CmdResetHours_ISGS, 
            CmdResetBrkrOp_ISGS, 
            CmdResetInter_ISGS, 
            CmdCapture1_ISGS,  //command bits
            CmdCapture2_ISGS,  //command bits
            WaveSnap1_ISGS, //HW time of wave capture
            WaveSnap2_ISGS,
            /// <summary>
            /// Each wave capture record has 16 members. Wave0 takes 267 to 282 and Wave1 takes 283
            /// to 298, so each Wave1 member is its Wave0 counterpart plus 16. For example,
            /// Wave0Time_ISGS is 282 and Wave1Time_ISGS is 298.
            /// </summary>
            Wave0Amp_ISGS, //wave capture registers
            Wave0Volt_ISGS, 
            Wave0Point_ISGS, 
            Wave0PointPer_ISGS, 
            Wave0FreezeE_ISGS, 
            Wave0FreezeT_ISGS, 
            Wave0FreezeTms_ISGS, 
            Wave0FreezeI_ISGS, 
            Wave0AmpA_ISGS, 
            Wave0AmpB_ISGS, 
            Wave0AmpC_ISGS, 
            Wave0Amp4_ISGS, 
            Wave0VoltA_ISGS, 
            Wave0VoltB_ISGS, 
            Wave0VoltC_ISGS, 
            Wave0Time_ISGS, 
            /// <summary>
            /// Start of the second capture record, value 283, which is 267 + 16.
            /// </summary>
            Wave1Amp_ISGS, 
            Wave1Volt_ISGS, 
            Wave1Point_ISGS, 
            Wave1PointPer_ISGS, 
            Wave1FreezeE_ISGS, 
            Wave1FreezeT_ISGS, 
            Wave1FreezeTms_ISGS, 
            Wave1FreezeI_ISGS, 
            Wave1AmpA_ISGS, 
            Wave1AmpB_ISGS, 
            Wave1AmpC_ISGS, 
            Wave1Amp4_ISGS, 
            Wave1VoltA_ISGS, 
            Wave1VoltB_ISGS, 
            Wave1VoltC_ISGS, 
            Wave1Time_ISGS, //end of wave capture
            /// <summary>
            /// Value 299. The three SumInt members follow at 300 to 302.
            /// </summary>
            BrkrOps_ISGS, 
            SumInt1_ISGS, 
            SumInt2_ISGS, 
            SumInt3_ISGS, 
            /// <summary>
            /// The minimum run holds 25 value and time pairs, at 303 to 352. The pairs follow the
            /// order of the readings at the top of the enum but skip KwHr_ISGS and KVarHr_ISGS.
            /// Each value member falls at an even offset from 303, and its time member is one
            /// higher. For example, MinKw_ISGS is 329 and MinTKw_ISGS is 330.
            /// </summary>
            MinAPhA_ISGS, 
            MinTAPhA_ISGS, 
            MinAPhB_ISGS, 
            MinTAPhB_ISGS, 
            MinAPhC_ISGS, 
            MinTAPhC_ISGS, 
            MinAAvg_ISGS, 
            MinTAAvg_ISGS, 
            MinANeu_ISGS, 
            MinTANeu_ISGS, 
            MinVPhA_ISGS, 
            MinTVPhA_ISGS, 
            MinVPhB_ISGS, 
            MinTVPhB_ISGS, 
            MinVPhC_ISGS, 
            MinTVPhC_ISGS, 
            MinVAvgLN_ISGS, 
            MinTVAvgLN_ISGS, 
            MinVPhAB_ISGS, 
            MinTVPhAB_ISGS, 
            MinVPhBC_ISGS, 
            MinTVPhBC_ISGS, 
            MinVPhCA_ISGS, 
            MinTVPhCA_ISGS, 
            MinVAvgLL_ISGS, 
            MinTVAvgLL_ISGS, 
            MinKw_ISGS, 
            MinTKw_ISGS, 
            MinKVa_ISGS, 
            MinTKVa_ISGS, 
            MinKVar_ISGS, 
            MinTKVar_ISGS, 
            MinKwD_ISGS, 
            MinTKwD_ISGS, 
            MinPF_ISGS, 
            MinTPF_ISGS, 
            MinFreq_ISGS, 
            MinTFreq_ISGS, 
            MinADemA_ISGS, 
            MinTADemA_ISGS, 
            MinADemB_ISGS, 
            MinTADemB_ISGS, 
            MinADemC_ISGS, 
            MinTADemC_ISGS, 
            MinADem_ISGS, 
            MinTADem_ISGS, 
            MinTHDV_ISGS, 
            MinTTHDV_ISGS, 
            MinTHDA_ISGS, 
            MinTTHDA_ISGS, 
            /// <summary>
            /// The maximum run copies the layout of the minimum run at 353 to 402. Each Max member
            /// is therefore its Min counterpart plus 50. For example, MinKw_ISGS is 329 and
            /// MaxKw_ISGS is 379.
            /// </summary>
            MaxAPhA_ISGS, 
            MaxTAPhA_ISGS, 
            MaxAPhB_ISGS, 
            MaxTAPhB_ISGS, 
            MaxAPhC_ISGS, 
            MaxTAPhC_ISGS, 
            MaxAAvg_ISGS, 
            MaxTAAvg_ISGS, 
            MaxANeu_ISGS, 
            MaxTANeu_ISGS, 
            MaxVPhA_ISGS, 
            MaxTVPhA_ISGS, 
            MaxVPhB_ISGS, 
            MaxTVPhB_ISGS, 
            MaxVPhC_ISGS, 
            MaxTVPhC_ISGS, 
            MaxVAvgLN_ISGS, 
            MaxTVAvgLN_ISGS, 
            MaxVPhAB_ISGS, 
            MaxTVPhAB_ISGS, 
            MaxVPhBC_ISGS, 
            MaxTVPhBC_ISGS, 
            MaxVPhCA_ISGS, 
            MaxTVPhCA_ISGS, 
            MaxVAvgLL_ISGS, 
            MaxTVAvgLL_ISGS, 
            MaxKw_ISGS, 
            MaxTKw_ISGS, 
            MaxKVa_ISGS, 
            MaxTKVa_ISGS, 
            MaxKVar_ISGS, 
            MaxTKVar_ISGS, 
            MaxKwD_ISGS, 
            MaxTKwD_ISGS, 
            MaxPF_ISGS, 
            MaxTPF_ISGS, 
            MaxFreq_ISGS, 
            MaxTFreq_ISGS, 
            MaxADemA_ISGS, 
            MaxTADemA_ISGS, 
            MaxADemB_ISGS, 
            MaxTADemB_ISGS, 
            MaxADemC_ISGS, 
            MaxTADemC_ISGS, 
            MaxADem_ISGS, 
            MaxTADem_ISGS, 
            MaxTHDV_ISGS, 
            MaxTTHDV_ISGS, 
            MaxTHDA_ISGS, 
            MaxTTHDA_ISGS, 
            /// <summary>
            /// Eight trip records of 23 members each take 403 to 586. Trip record k starts at 403 +
            /// 23k, and each field keeps the same offset in every record. For example, Trip3_ISGS
            /// is 403 + 69 = 472, and Trip3AmpA_ISGS at offset 6 is 478.
            /// </summary>
            Trip0_ISGS, //start of trip regs
            Trip0Num_ISGS, 
            Trip0Fn_ISGS, 
            Trip0Time_ISGS, 
            Trip0Timems_ISGS, 
            Trip0Phase_ISGS, 
            Trip0AmpA_ISGS, 
            Trip0AmpB_ISGS, 
            Trip0AmpC_ISGS, 
            Trip0AmpNeu_ISGS, 
            Trip0VoltA_ISGS, 
            Trip0VoltB_ISGS, 
            Trip0VoltC_ISGS, 
            Trip0ToPUTime_ISGS, 
            Trip0PUTime_ISGS, 
            Trip0PUTimems_ISGS, 
            Trip0PUAmpA_ISGS, 
            Trip0PUAmpB_ISGS, 
            Trip0PUAmpC_ISGS, 
            Trip0PUAmpNeu_ISGS, 
            Trip0PUVoltA_ISGS, 
            Trip0PUVoltB_ISGS, 
            Trip0PUVoltC_ISGS, 
            /// <summary>
            /// Start of record 1, value 426, which is 403 + 23.
            /// </summary>
            Trip1_ISGS, 
            Trip1Num_ISGS, 
            Trip1Fn_ISGS, 
            Trip1Time_ISGS, 
            Trip1Timems_ISGS, 
            Trip1Phase_ISGS, 
            Trip1AmpA_ISGS, 
            Trip1AmpB_ISGS, 
            Trip1AmpC_ISGS, 
            Trip1AmpNeu_ISGS, 
            Trip1VoltA_ISGS, 
            Trip1VoltB_ISGS, 
            Trip1VoltC_ISGS, 
            Trip1ToPUTime_ISGS, 
            Trip1PUTime_ISGS, 
            Trip1PUTimems_ISGS, 
            Trip1PUAmpA_ISGS, 
            Trip1PUAmpB_ISGS, 
            Trip1PUAmpC_ISGS, 
            Trip1PUAmpNeu_ISGS, 
            Trip1PUVoltA_ISGS, 
            Trip1PUVoltB_ISGS, 
            Trip1PUVoltC_ISGS, 
            Trip2_ISGS, 
            Trip2Num_ISGS, 
            Trip2Fn_ISGS, 
            Trip2Time_ISGS, 
            Trip2Timems_ISGS, 
            Trip2Phase_ISGS, 
            Trip2AmpA_ISGS, 
            Trip2AmpB_ISGS, 
            Trip2AmpC_ISGS, 
            Trip2AmpNeu_ISGS, 
            Trip2VoltA_ISGS, 
            Trip2VoltB_ISGS, 
            Trip2VoltC_ISGS, 
            Trip2ToPUTime_ISGS, 
            Trip2PUTime_ISGS, 
            Trip2PUTimems_ISGS, 
            Trip2PUAmpA_ISGS, 
            Trip2PUAmpB_ISGS, 
            Trip2PUAmpC_ISGS, 
            Trip2PUAmpNeu_ISGS, 
            Trip2PUVoltA_ISGS, 
            Trip2PUVoltB_ISGS, 
            Trip2PUVoltC_ISGS, 
            Trip3_ISGS, 
            Trip3Num_ISGS, 
            Trip3Fn_ISGS, 
            Trip3Time_ISGS, 
            Trip3Timems_ISGS, 
            Trip3Phase_ISGS, 
            Trip3AmpA_ISGS, 
            Trip3AmpB_ISGS, 
            Trip3AmpC_ISGS, 
            Trip3AmpNeu_ISGS, 
            Trip3VoltA_ISGS, 
            Trip3VoltB_ISGS, 
            Trip3VoltC_ISGS, 
            Trip3ToPUTime_ISGS, 
            Trip3PUTime_ISGS, 
            Trip3PUTimems_ISGS, 
            Trip3PUAmpA_ISGS, 
            Trip3PUAmpB_ISGS, 
            Trip3PUAmpC_ISGS, 
            Trip3PUAmpNeu_ISGS, 
            Trip3PUVoltA_ISGS, 
            Trip3PUVoltB_ISGS, 
            Trip3PUVoltC_ISGS, 
            Trip4_ISGS, 
            Trip4Num_ISGS, 
            Trip4Fn_ISGS, 
            Trip4Time_ISGS, 
            Trip4Timems_ISGS, 
            Trip4Phase_ISGS, 
            Trip4AmpA_ISGS, 
            Trip4AmpB_ISGS, 
            Trip4AmpC_ISGS, 
            Trip4AmpNeu_ISGS, 
            Trip4VoltA_ISGS, 
            Trip4VoltB_ISGS, 
            Trip4VoltC_ISGS, 
            Trip4ToPUTime_ISGS, 
            Trip4PUTime_ISGS, 
            Trip4PUTimems_ISGS, 
            Trip4PUAmpA_ISGS, 
            Trip4PUAmpB_ISGS, 
            Trip4PUAmpC_ISGS, 
            Trip4PUAmpNeu_ISGS, 
            Trip4PUVoltA_ISGS, 
            Trip4PUVoltB_ISGS, 
            Trip4PUVoltC_ISGS, 
            Trip5_ISGS, 
            Trip5Num_ISGS, 
            Trip5Fn_ISGS, 
            Trip5Time_ISGS, 
            Trip5Timems_ISGS, 
            Trip5Phase_ISGS, 
            Trip5AmpA_ISGS, 
            Trip5AmpB_ISGS, 
            Trip5AmpC_ISGS, 
            Trip5AmpNeu_ISGS, 
            Trip5VoltA_ISGS, 
            Trip5VoltB_ISGS, 
            Trip5VoltC_ISGS, 
            Trip5ToPUTime_ISGS, 
            Trip5PUTime_ISGS, 
            Trip5PUTimems_ISGS, 
            Trip5PUAmpA_ISGS, 
            Trip5PUAmpB_ISGS, 
            Trip5PUAmpC_ISGS, 
            Trip5PUAmpNeu_ISGS, 
            Trip5PUVoltA_ISGS, 
            Trip5PUVoltB_ISGS, 
            Trip5PUVoltC_ISGS, 
            Trip6_ISGS, 
            Trip6Num_ISGS, 
            Trip6Fn_ISGS, 
            Trip6Time_ISGS, 
            Trip6Timems_ISGS, 
            Trip6Phase_ISGS, 
            Trip6AmpA_ISGS, 
            Trip6AmpB_ISGS, 
            Trip6AmpC_ISGS, 
            Trip6AmpNeu_ISGS, 
            Trip6VoltA_ISGS, 
            Trip6VoltB_ISGS, 
            Trip6VoltC_ISGS, 
            Trip6ToPUTime_ISGS, 
            Trip6PUTime_ISGS, 
            Trip6PUTimems_ISGS, 
            Trip6PUAmpA_ISGS, 
            Trip6PUAmpB_ISGS, 
            Trip6PUAmpC_ISGS, 
            Trip6PUAmpNeu_ISGS, 
            Trip6PUVoltA_ISGS, 
            Trip6PUVoltB_ISGS, 
            Trip6PUVoltC_ISGS, 
            /// <summary>
            /// Start of the last trip record, value 564, which is 403 + 23 × 7. Its final member,
            /// Trip7PUVoltC_ISGS, is 586.
            /// </summary>
            Trip7_ISGS, 
            Trip7Num_ISGS, 
            Trip7Fn_ISGS, 
            Trip7Time_ISGS, 
            Trip7Timems_ISGS, 
            Trip7Phase_ISGS, 
            Trip7AmpA_ISGS, 
            Trip7AmpB_ISGS, 
            Trip7AmpC_ISGS, 
            Trip7AmpNeu_ISGS, 
            Trip7VoltA_ISGS, 
            Trip7VoltB_ISGS, 
            Trip7VoltC_ISGS, 
            Trip7ToPUTime_ISGS, 
            Trip7PUTime_ISGS, 
            Trip7PUTimems_ISGS, 
            Trip7PUAmpA_ISGS, 
            Trip7PUAmpB_ISGS, 
            Trip7PUAmpC_ISGS, 
            Trip7PUAmpNeu_ISGS, 
            Trip7PUVoltA_ISGS, 
            Trip7PUVoltB_ISGS, 
            Trip7PUVoltC_ISGS,//end of trip regs
            /// <summary>
            /// The event members take 587 to 592.
            /// </summary>
            Event_ISGS, //start of event regs
            EventsLeft_ISGS, 
            EventCode_ISGS, 
            EventDirect_ISGS, 
            EventTime_ISGS, 
            EventData_ISGS, //end of event regs
            /// <summary>
            /// Value 593. ServiceBufs_ISGS follows at 594.
            /// </summary>
            CustomerId_ISGS, //start of sys event regs
            ServiceBufs_ISGS, 
            /// <summary>
            /// Ten error records of seven members each take 595 to 664. Record k starts at 595 +
            /// 7k, and its members keep the order ErrReac, ErrFn, ErrLoc, ErrInfo0, ErrInfo1, Date,
            /// Ms. The record digit is the last digit of each name. For example, ErrInfo13_ISGS
            /// sits at offset 4 of record 3, which makes it 595 + 21 + 4 = 620.
            /// </summary>
            ErrReac0_ISGS, 
            ErrFn0_ISGS, 
            ErrLoc0_ISGS, 
            ErrInfo00_ISGS, 
            ErrInfo10_ISGS, 
            Date0_ISGS, 
            Ms0_ISGS, 
            ErrReac1_ISGS, 
            ErrFn1_ISGS, 
            ErrLoc1_ISGS, 
            ErrInfo01_ISGS, 
            ErrInfo11_ISGS, 
            Date1_ISGS, 
            Ms1_ISGS, 
            ErrReac2_ISGS, 
            ErrFn2_ISGS, 
            ErrLoc2_ISGS, 
            ErrInfo02_ISGS, 
            ErrInfo12_ISGS, 
            Date2_ISGS, 
            Ms2_ISGS, 
            ErrReac3_ISGS, 
            ErrFn3_ISGS, 
            ErrLoc3_ISGS, 
            ErrInfo03_ISGS, 
            ErrInfo13_ISGS, 
            Date3_ISGS, 
            Ms3_ISGS, 
            ErrReac4_ISGS, 
            ErrFn4_ISGS, 
            ErrLoc4_ISGS, 
            ErrInfo04_ISGS, 
            ErrInfo14_ISGS, 
            Date4_ISGS, 
            Ms4_ISGS, 
            ErrReac5_ISGS, 
            ErrFn5_ISGS, 
            ErrLoc5_ISGS, 
            ErrInfo05_ISGS, 
            ErrInfo15_ISGS, 
            Date5_ISGS, 
            Ms5_ISGS, 
            ErrReac6_ISGS, 
            ErrFn6_ISGS, 
            ErrLoc6_ISGS, 
            ErrInfo06_ISGS, 
            ErrInfo16_ISGS, 
            Date6_ISGS, 
            Ms6_ISGS, 
            ErrReac7_ISGS, 
            ErrFn7_ISGS, 
            ErrLoc7_ISGS, 
            ErrInfo07_ISGS, 
            ErrInfo17_ISGS, 
            Date7_ISGS, 
            Ms7_ISGS, 
            ErrReac8_ISGS, 
            ErrFn8_ISGS, 
            ErrLoc8_ISGS, 
            ErrInfo08_ISGS, 
            ErrInfo18_ISGS, 
            Date8_ISGS, 
            Ms8_ISGS, 
            /// <summary>
            /// Start of the last error record, value 658, which is 595 + 7 × 9. Its final member,
            /// Ms9_ISGS, is 664.
            /// </summary>
            ErrReac9_ISGS, 
            ErrFn9_ISGS, 
            ErrLoc9_ISGS, 
            ErrInfo09_ISGS, 
            ErrInfo19_ISGS, 
            Date9_ISGS, 
            Ms9_ISGS, 
            /// <summary>
            /// The three password members take 665 to 667.
            /// </summary>
            Password1_ISGS, 
            Password2_ISGS, 
            Password3_ISGS, 
            /// <summary>
            /// The SP run takes 668 to 697. It is made of triples and quintuples, and each one ends
            /// with its Mat member.
            /// </summary>
            SP_kWDEn_ISGS, 
            SP_kWDSP_ISGS, 
            SP_kWDMat_ISGS, 
            SP_IAvgEn_ISGS, 
            SP_IAvgSP_ISGS, 
            SP_IAvgMat_ISGS, 
            SP_kvarEn_ISGS, 
            SP_kvarSP_ISGS, 
            SP_kvarDelay_ISGS, 
            SP_kvarMat_ISGS, 
            SP_KVAEn_ISGS, 
            SP_KVASP_ISGS, 
            SP_KVADelay_ISGS, 
            SP_KVAMat_ISGS, 
            SP_PFLdEn_ISGS, 
            SP_PFLdSP_ISGS, 
            SP_PFLdSign_ISGS, 
            SP_PFLdDelay_ISGS, 
            SP_PFLdMat_ISGS, 
            SP_PFLgEn_ISGS, 
            SP_PFLgSP_ISGS, 
            SP_PFLgSign_ISGS, 
            SP_PFLgDelay_ISGS, 
            SP_PFLgMat_ISGS, 
            SP_SumAmpEn_ISGS, 
            SP_SumAmpSP_ISGS, 
            SP_SumAmpMat_ISGS, 
            SP_BrkrOpEn_ISGS, 
            SP_BrkrOpSP_ISGS, 
            SP_BrkrOpMat_ISGS, 
            /// <summary>
            /// Three four-member runs in the same Ena, Thr, Fac, Mat order take 698 to 709.
            /// Matching members are 4 apart.
            /// </summary>
            VS_VBalEna_ISGS, 
            VS_VBalThr_ISGS, 
            VS_VBalFac_ISGS, 
            VS_VBalMat_ISGS, 
            VS_ABalEna_ISGS, 
            VS_ABalThr_ISGS, 
            VS_ABalFac_ISGS, 
            VS_ABalMat_ISGS, 
            VS_ISumEna_ISGS, 
            VS_ISumThr_ISGS, 
            VS_ISumFac_ISGS, 
            VS_ISumMat_ISGS, 
            /// <summary>
            /// The four input matrix members take 710 to 713. The two WaveSnap matrix members
            /// follow at 714 and 715.
            /// </summary>
            BI1Mat_ISGS, 
            BI2Mat_ISGS, 
            BI3Mat_ISGS, 
            BI4Mat_ISGS, 
            WaveSnap1Mat_ISGS, 
            WaveSnap2Mat_ISGS, 
            /// <summary>
            /// The CBPM members take 716 here through CBPMTripTripInPU_ISGS at 755. The eight
            /// string members take 727 to 734, and the trip and pickup members start at 735.
            /// </summary>
            CmdFmCBPM_ISGS, 
            CmdToCBPM_ISGS, 
            CBPMEnable_ISGS, 
            CBPMStatus_ISGS, 
            CBPMBrkrOp_ISGS, 
            CBPMSumIn1_ISGS, 
            CBPMSumIn2_ISGS, 
            CBPMSumIn3_ISGS, 
            CBPMManDate_ISGS, 
            CBPMInsDate_ISGS, 
            CBPMMaiDate_ISGS, 
            CBPMString1_ISGS, 
            CBPMString2_ISGS, 
            CBPMString3_ISGS, 
            CBPMString4_ISGS, 
            CBPMString5_ISGS, 
            CBPMString6_ISGS, 
            CBPMString7_ISGS, 
            CBPMString8_ISGS, 
            CBPMTripPUFn_ISGS, 
            CBPMTripPUPh_ISGS, 
            CBPMTripPUT_ISGS, 
            CBPMTripPUTms_ISGS, 
            CBPMTripPUI1_ISGS, 
            CBPMTripPUI2_ISGS, 
            CBPMTripPUI3_ISGS, 
            CBPMTripPUIE_ISGS, 
            CBPMTripPUV1_ISGS, 
            CBPMTripPUV2_ISGS, 
            CBPMTripPUV3_ISGS, 
            CBPMTripTripFn_ISGS, 
            CBPMTripTripPh_ISGS, 
            CBPMTripTripI1_ISGS, 
            CBPMTripTripI2_ISGS, 
            CBPMTripTripI3_ISGS, 
            CBPMTripTripIE_ISGS, 
            CBPMTripTripV1_ISGS, 
            CBPMTripTripV2_ISGS, 
            CBPMTripTripV3_ISGS, 
            CBPMTripTripInPU_ISGS, 
            /// <summary>
            /// Value 756, and the next member is 757. These are the last two positional members.
            /// </summary>
            Comm_ISGS, 
            CommF_ISGS, 

            /// <summary>
            /// This member has the same value as Comm_ISGS, and CommF has the same value as
            /// CommF_ISGS. Enum.GetValues therefore lists 756 and 757 twice each. Enum.GetName and
            /// ToString on either value may return either name. The values are written as literals,
            /// so they match only while exactly 756 members come before Comm_ISGS.
            /// </summary>
            Comm = 756,
            CommF = 757,
            /// <summary>
            /// Equals the 758 positional members, so valid register values are 0 to 757 and NumRegs
            /// itself is one past the last. An array of length (int)NumRegs has exactly one slot
            /// for each positional member. Comm and CommF fall inside that range because they
            /// repeat existing values.
            /// </summary>
            NumRegs = 758, 
        }
    }
}
