/*
 * Defines, inside the partial DDIModbus class, one 16-bit enum of numeric codes for the kinds of
 * value the Modbus driver handles. Generic primitive kinds sit at 0 to 14. Families with a shared
 * name suffix (such as _4720, _269, _469, _PQM, _750, _489, _745, _EPM) each take their own
 * numeric block. After those come blocks of predefined labels and filters, swap and flag codes,
 * and generic and meter codes. Many blocks tie the number in a member's name to its value by a
 * fixed offset, but the offset rule has exceptions, gaps and two aliased values.
 */
using System;
using System.Windows.Forms;

using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.DOM;

namespace Siemens.Automation.PMC.Driver.SEA
{	
    public partial class DDIModbus : DDI 
    {
        /// <summary>
        /// Backed by UInt16, so every member must lie in 0 to 65535; the highest value shown is
        /// 60004. C# lets any ushort be cast to this enum even when no member has that value, so
        /// converting a raw number does not guarantee that it matches a name.
        /// </summary>
        public enum DataTypes : UInt16
		{


			// Generic Types
			Char = 0,
			UChar = 1,
			Short = 2,
			UShort = 3,
			Int = 4,
			UInt = 5,
			String = 6,
			UString = 7,
			TDiscrete = 8,
			TFilter = 9,
			Float = 10,
			Double = 11,
			TBitField = 12,
			TimeType = 13,
			/// <summary>
			/// Other = 14 closes the generic block, and the next value used is 1011, so 15 to 1010
			/// carry no member.
			/// </summary>
			Other = 14,

			// Siemens Modbus Tables Begin



			// TMB_4720
			TMBPF_4720 = 1011,
			TMBFreq_4720 = 1012,
			TMBDevType_4720 = 1013,
			TMBSWRev_4720 = 1014,
			TMBBaud_4720 = 1015,
			TMBComMode_4720 = 1016,
			TMBRTSMode_4720 = 1017,
			TMBTimeout_4720 = 1018,
			TMBLabels_4720 = 1019,
			TMBNumeric_4720 = 1020,
			TMBPanel_4720 = 1021,
			TMBVMode_4720 = 1022,
			TMBPRot_4720 = 1023,
			TMBNomFreq_4720 = 1024,
			TMBDemPerLen_4720 = 1025,
			TMBIOutRange_4720 = 1026,
			TMBLogInput_4720 = 1027,
			TMBRelayMode_4720 = 1028,
			TMBRelayVal_4720 = 1029,
			TMBTime_4720 = 1030,
			TMBHD_4720 = 1031,
			TMBTimeS_4720 = 1032,
			TMBEventLog_4720 = 1033,

			// TMB_3720
			TMBYear_3720 = 1034,

			// TMB_269
			TMBF1_269 = 2001,
			TMBF2_269 = 2002,
			TMBF3_269 = 2003,
			TMBF4_269 = 2004,
			TMBF5_269 = 2005,
			TMBF6_269 = 2006,
			TMBF7_269 = 2007,
			TMBF8_269 = 2008,
			TMBF9_269 = 2009,
			TMBF10_269 = 2010,
			TMBF11_269 = 2011,
			TMBF12_269 = 2012,
			TMBF13_269 = 2013,
			TMBF14_269 = 2014,
			TMBF15_269 = 2015,
			TMBF16_269 = 2016,
			TMBF17_269 = 2017,
			TMBF18_269 = 2018,
			TMBF19_269 = 2019,
			TMBF20_269 = 2020,
			TMBF21_269 = 2021,
			TMBF22_269 = 2022,
			TMBF23_269 = 2023,
			TMBF24_269 = 2024,
			TMBF25_269 = 2025,
			TMBF26_269 = 2026,
			TMBF27_269 = 2027,
			TMBF28_269 = 2028,
			TMBF29_269 = 2029,
			TMBF30_269 = 2030,
			TMBF31_269 = 2031,
			TMBF32_269 = 2032,
			TMBF33_269 = 2033,

			// TMB_469
			TMBF1_469 = 2101,
			TMBF2_469 = 2102,
			TMBF3_469 = 2103,
			TMBF4_469 = 2104,
			TMBF5_469 = 2105,
			TMBF6_469 = 2106,
			TMBF7_469 = 2107,
			TMBF8_469 = 2108,
			TMBF9_469 = 2109,
			TMBF10_469 = 2110,
			TMBF11_469 = 2111,
			TMBF12_469 = 2112,
			TMBF13_469 = 2113,
			TMBF14_469 = 2114,
			TMBF15_469 = 2115,
			TMBF16_469 = 2116,
			TMBF17_469 = 2117,
			TMBF18_469 = 2118,
			TMBF19_469 = 2119,
			TMBF20_469 = 2120,
			TMBF21_469 = 2121,
			TMBF22_469 = 2122,
			/// <summary>
			/// The names skip 23 here while the values stay consecutive: TMBF24_469 is 2123 and
			/// TMBF25_469 is 2124, so in this stretch the name number is not the value minus 2100.
			/// </summary>
			TMBF24_469 = 2123,
			TMBF25_469 = 2124,
			/// <summary>
			/// The value-minus-2100 rule holds again from here: TMBF100_469 = 2200 up to
			/// TMBF148_469 = 2248.
			/// </summary>
			TMBF100_469 = 2200,
			TMBF101_469 = 2201,
			TMBF102_469 = 2202,
			TMBF103_469 = 2203,
			TMBF104_469 = 2204,
			TMBF105_469 = 2205,
			TMBF106_469 = 2206,
			TMBF107_469 = 2207,
			TMBF108_469 = 2208,
			TMBF109_469 = 2209,
			TMBF110_469 = 2210,
			TMBF111_469 = 2211,
			TMBF112_469 = 2212,
			TMBF113_469 = 2213,
			TMBF114_469 = 2214,
			TMBF115_469 = 2215,
			TMBF116_469 = 2216,
			TMBF117_469 = 2217,
			TMBF118_469 = 2218,
			TMBF119_469 = 2219,
			TMBF120_469 = 2220,
			TMBF121_469 = 2221,
			TMBF122_469 = 2222,
			TMBF123_469 = 2223,
			TMBF124_469 = 2224,
			TMBF125_469 = 2225,
			TMBF126_469 = 2226,
			TMBF127_469 = 2227,
			TMBF128_469 = 2228,
			TMBF129_469 = 2229,
			TMBF130_469 = 2230,
			TMBF131_469 = 2231,
			TMBF132_469 = 2232,
			TMBF133_469 = 2233,
			TMBF134_469 = 2234,
			TMBF135_469 = 2235,
			TMBF136_469 = 2236,
			TMBF137_469 = 2237,
			TMBF138_469 = 2238,
			TMBF139_469 = 2239,
			TMBF140_469 = 2240,
			TMBF141_469 = 2241,
			TMBF142_469 = 2242,
			TMBF143_469 = 2243,
			TMBF144_469 = 2244,
			TMBF145_469 = 2245,
			TMBF146_469 = 2246,
			TMBF147_469 = 2247,
			TMBF148_469 = 2248,

			// TMB_PQM
			TMBF1_PQM = 3001,
			TMBF2_PQM = 3002,
			TMBF3_PQM = 3003,
			TMBF4_PQM = 3004,
			TMBF5_PQM = 3005,
			TMBF6_PQM = 3006,
			TMBF7_PQM = 3007,
			TMBF8_PQM = 3008,
			TMBF9_PQM = 3009,
			TMBF10_PQM = 3010,
			TMBF11_PQM = 3011,
			TMBF12_PQM = 3012,
			TMBF13_PQM = 3013,
			TMBF14_PQM = 3014,
			TMBF15_PQM = 3015,
			TMBF16_PQM = 3016,
			TMBF17_PQM = 3017,
			TMBF18_PQM = 3018,
			TMBF19_PQM = 3019,
			TMBF20_PQM = 3020,
			/// <summary>
			/// No member is named TMBF21_PQM, so 3021 has no name, and TMBF22_PQM keeps the value
			/// 3022 that its name implies.
			/// </summary>
			TMBF22_PQM = 3022,
			TMBF23_PQM = 3023,
			TMBF24_PQM = 3024,
			TMBF25_PQM = 3025,
			TMBF26_PQM = 3026,
			TMBF27_PQM = 3027,
			TMBF28_PQM = 3028,
			TMBF29_PQM = 3029,
			TMBF30_PQM = 3030,
			TMBF31_PQM = 3031,
			TMBF32_PQM = 3032,
			TMBF33_PQM = 3033,
			TMBF34_PQM = 3034,
			TMBF35_PQM = 3035,
			TMBF36_PQM = 3036,
			TMBF37_PQM = 3037,
			TMBF38_PQM = 3038,
			TMBF39_PQM = 3039,
			TMBF40_PQM = 3040,
			TMBF41_PQM = 3041,
			TMBF42_PQM = 3042,
			TMBF43_PQM = 3043,
			TMBF44_PQM = 3044,
			TMBF45_PQM = 3045,
			TMBF46_PQM = 3046,
			TMBF47_PQM = 3047,
			TMBF100_PQM = 3100,
			TMBF101_PQM = 3101,
			TMBF102_PQM = 3102,
			TMBF103_PQM = 3103,
			TMBF104_PQM = 3104,
			TMBF105_PQM = 3105,
			TMBF106_PQM = 3106,
			TMBF107_PQM = 3107,
			TMBF108_PQM = 3108,
			TMBF109_PQM = 3109,
			TMBF110_PQM = 3110,
			TMBF111_PQM = 3111,
			TMBF112_PQM = 3112,

			// Masks for PQM
			TMB_61_OFF_PQM = 3113,
			TMB_101_OFF_PQM = 3114,
			TMB_1201_OFF_PQM = 3115,
			TMB_151_OFF_PQM = 3116,
			TMB_0_OFF_PQM = 3117,
			TMB_ANA_OUT_PQM = 3118,

			// TMB_750
			TMBF1_750 = 4001,
			TMBF2_750 = 4002,
			TMBF3_750 = 4003,
			TMBF4_750 = 4004,
			TMBF5_750 = 4005,
			TMBF6_750 = 4006,
			TMBF7_750 = 4007,
			TMBF8_750 = 4008,
			TMBF9_750 = 4009,
			TMBF10_750 = 4010,
			TMBF11_750 = 4011,
			TMBF12_750 = 4012,
			TMBF13_750 = 4013,
			TMBF14_750 = 4014,
			TMBF15_750 = 4015,
			TMBF16_750 = 4016,
			TMBF17_750 = 4017,
			TMBF18_750 = 4018,
			TMBF19_750 = 4019,
			TMBF20_750 = 4020,
			TMBF21_750 = 4021,
			TMBF22_750 = 4022,
			TMBF23_750 = 4023,
			TMBF24_750 = 4024,
			TMBF25_750 = 4025,
			TMBF26_750 = 4026,
			TMBF27_750 = 4027,
			TMBF28_750 = 4028,
			TMBF29_750 = 4029,
			TMBF30_750 = 4030,
			TMBF31_750 = 4031,
			TMBF32_750 = 4032,
			TMBF33_750 = 4033,
			TMBF34_750 = 4034,
			TMBF35_750 = 4035,
			TMBF36_750 = 4036,
			TMBF37_750 = 4037,
			TMBF38_750 = 4038,
			TMBF39_750 = 4039,
			TMBF40_750 = 4040,
			TMBF41_750 = 4041,
			TMBF42_750 = 4042,
			TMBF43_750 = 4043,
			TMBF44_750 = 4044,
			TMBF45_750 = 4045,
			TMBF46_750 = 4046,
			TMBF47_750 = 4047,
			TMBF48_750 = 4048,
			TMBF49_750 = 4049,
			TMBF50_750 = 4050,
			TMBF51_750 = 4051,
			TMBF52_750 = 4052,
			TMBF53_750 = 4053,
			TMBF54_750 = 4054,
			TMBF55_750 = 4055,
			TMBF56_750 = 4056,
			TMBF57_750 = 4057,
			TMBF58_750 = 4058,
			TMBF59_750 = 4059,
			TMBF61_750 = 4061,
			TMBF62_750 = 4062,
			TMBF63_750 = 4063,
			TMBF64_750 = 4064,
			TMBF65_750 = 4065,
			TMBF66_750 = 4066,
			TMBF68_750 = 4068,
			TMBF69_750 = 4069,
			TMBF70_750 = 4070,
			TMBF71_750 = 4071,
			TMBF72_750 = 4072,
			TMBF73_750 = 4073,
			TMBF74_750 = 4074,
			TMBF75_750 = 4075,
			TMBF76_750 = 4076,
			TMBF77_750 = 4077,
			TMBF78_750 = 4078,
			TMBF79_750 = 4079,
			TMBF80_750 = 4080,
			TMBF81_750 = 4081,
			TMBF82_750 = 4082,
			TMBF83_750 = 4083,
			TMBF84_750 = 4084,
			TMBF85_750 = 4085,
			TMBF86_750 = 4086,
			TMBF87_750 = 4087,
			TMBF88_750 = 4088,
			TMBF89_750 = 4089,
			TMBF90_750 = 4090,

			// Masks for 750
			TMB_OUT0_750 = 4102,
			/// <summary>
			/// 4111 is also the value of TMB_OUT11_750, with the same aliasing effect as the entry
			/// above.
			/// </summary>
			TMB_OUTFF_750 = 4111,
			/// <summary>
			/// TMB_OUT1_750 to TMB_OUT12_750 run from 4101 to 4112, which is value 4100 plus the
			/// name number.
			/// </summary>
			TMB_OUT1_750 = 4101,
			TMB_OUT2_750 = 4102,
			TMB_OUT3_750 = 4103,
			TMB_OUT4_750 = 4104,
			TMB_OUT5_750 = 4105,
			TMB_OUT6_750 = 4106,
			TMB_OUT7_750 = 4107,
			TMB_OUT8_750 = 4108,
			TMB_OUT9_750 = 4109,
			TMB_OUT10_750 = 4110,
			TMB_OUT11_750 = 4111,
			TMB_OUT12_750 = 4112,
			/// <summary>
			/// 4123 leaves 4113 to 4122 without members after TMB_OUT12_750.
			/// </summary>
			LAST_TRIP_750 = 4123,

			// TMB_489
			TMBF1_489 = 5001,
			TMBF2_489 = 5002,
			TMBF3_489 = 5003,
			TMBF4_489 = 5004,
			TMBF5_489 = 5005,
			TMBF6_489 = 5006,
			TMBF10_489 = 5010,
			TMBF12_489 = 5012,
			TMBF13_489 = 5013,
			TMBF14_489 = 5014,
			TMBF15_489 = 5015,
			TMBF16_489 = 5016,
			TMBF18_489 = 5018,
			TMBF19_489 = 5019,
			TMBF22_489 = 5022,
			TMBF24_489 = 5024,
			TMBF50_489 = 5050,
			TMBF100_489 = 5100,
			TMBF101_489 = 5101,
			TMBF102_489 = 5102,
			TMBF103_489 = 5103,
			TMBF104_489 = 5104,
			TMBF105_489 = 5105,
			TMBF106_489 = 5106,
			TMBF107_489 = 5107,
			TMBF109_489 = 5109,
			TMBF115_489 = 5115,
			TMBF117_489 = 5117,
			TMBF118_489 = 5118,
			TMBF120_489 = 5120,
			TMBF121_489 = 5121,
			TMBF122_489 = 5122,
			TMBF123_489 = 5123,
			TMBF124_489 = 5124,
			TMBF126_489 = 5126,
			TMBF127_489 = 5127,
			TMBF128_489 = 5128,
			TMBF129_489 = 5129,
			TMBF130_489 = 5130,
			TMBF131_489 = 5131,
			TMBF132_489 = 5132,
			TMBF133_489 = 5133,
			TMBF134_489 = 5134,
			TMBF136_489 = 5136,
			TMBF138_489 = 5138,
			TMBF139_489 = 5139,
			TMBF140_489 = 5140,
			TMBF141_489 = 5141,
			TMBF142_489 = 5142,
			TMBF200_489 = 5200,
			TMBF201_489 = 5201,
			TMBF202_489 = 5202,
			TMBF203_489 = 5203,
			TMBF204_489 = 5204,
			TMBF205_489 = 5205,
			TMBF206_489 = 5206,
			TMBF207_489 = 5207,
			TMBF208_489 = 5208,
			TMBF209_489 = 5209,
			TMBF210_489 = 5210,
			TMBF211_489 = 5211,
			TMBF212_489 = 5212,
			TMBF213_489 = 5213,
			TMBF214_489 = 5214,
			TMBF215_489 = 5215,
			TMBF216_489 = 5216,
			TMBF217_489 = 5217,
			TMBF218_489 = 5218,
			TMBF219_489 = 5219,

			// TMB_745
			TMBF47_745 = 5347,
			TMBF53_745 = 5353,
			TMBF62_745 = 5362,
			TMBF70T_745 = 5370,
			/// <summary>
			/// TMBF70T_745 takes 5370 and TMBF70P_745 takes 5371, so TMBF70P does not follow the
			/// 5300-plus-number rule; no TMBF71_745 exists to clash with it.
			/// </summary>
			TMBF70P_745 = 5371,
			TMBF78_745 = 5378,
			TMBF79_745 = 5379,
			TMBF80_745 = 5380,
			TMBF81_745 = 5381,
			TMBF82_745 = 5382,
			TMBF83_745 = 5383,
			TMBF87_745 = 5387,
			TMBF88_745 = 5388,
			TMBF90_745 = 5390,
			TMBF91_745 = 5391,
			TMBF93_745 = 5393,
			TMBF94_745 = 5394,
			TMBF95_745 = 5395,
			TMBF96_745 = 5396,
			TMBF97_745 = 5397,
			TMBF98_745 = 5398,
			TMBF101_745 = 5401,


			// Other
			TMB_OPCODE_745 = 5402,

			// Predefined Discrete Labels
			TMB_U16 = 6001,
			TMB_U16_1 = 6002,
			TMB_U16_2 = 6003,
			TMB_U16_4 = 6004,
			TMB_16 = 6005,
			TMB_16_1 = 6006,
			TMB_16_2 = 6007,
			TMB_16_3 = 6008,
			TMB_16_4 = 6009,
			TMB_U32 = 6010,
			TMB_U32_1 = 6011,
			TMB_U32_2 = 6012,
			TMB_U32_3 = 6013,
			TMB_32 = 6014,
			TMB_32_1 = 6015,
			TMB_32_2 = 6016,
			TMB_HR_GE = 6017,
			TMB_2CHAR = 6018,

			// Predefined filters
			TMB_6_OFF = 6019,
			TMB_11_OFF_X_1 = 6020,
			TMB_13_OFF = 6021,
			TMB_13_OFF_X_5 = 6022,
			TMB_31_OFF = 6023,
			TMB_61_OFF = 6024,
			TMB_96_OFF = 6025,
			TMB_100_OFF_X_01 = 6026,
			TMB_101_OFF = 6027,
			TMB_116_OFF = 6028,
			TMB_151_OFF_X_01 = 6029,
			TMB_201_OFF = 6030,
			TMB_251_OFF_X100 = 6031,
			TMB_251_OFF_X_5 = 6032,
			TMB_255_OFF = 6033,
			TMB_1001_OFF = 6034,
			TMB_1001_OFF_X_01 = 6035,
			TMB_1201_OFF = 6036,
			TMB_61_UNL = 6037,
			TMB_0_OFF = 6038,
			TMB_0_OOR_X_1 = 6039,
			TMB_41_025_X_5 = 6040,
			TMB_20_LEARNED = 6041,
			TMB_0_INST_X_5 = 6042,
			TMB_201_NORTD = 6043,
			TMB_65535_NOREADING = 6044,
			TMB_TYPE_AND_2 = 6045,
			TMB_TYPE_SKIP_2_AND_2 = 6046,
			TMB_151_OFF = 6047,

			// EPM
			TMB_INT_EPM = 7001,
			TMB_LONG_EPM = 7002,
			TMB_FLOAT_EPM = 7003,
			TMB_SWREV_EPM = 7004,
			TMB_COCREV_EPM = 7005,
			TMB_PW_EPM = 7006,
			TMB_B1_EPM = 7007,
			TMB_B2_EPM = 7008,
			TMB_B3_EPM = 7009,
			TMB_B4_EPM = 7010,
			TMB_E1_EPM = 7011,
			TMB_E2_EPM = 7012,
			TMB_E3_EPM = 7013,
			TMB_E4_EPM = 7014,
			TMB_E5_EPM = 7015,
			TMB_E6_EPM = 7016,
			TMB_E7_EPM = 7017,
			TMB_E8_EPM = 7018,
			TMB_E9_EPM = 7019,

			// AB50
			TMB_ABDate = 9010,
			TMB_AB1021 = 9011,
			TMB_ABHrs = 9012,

			// SimPro
			TMB_TIME_SIMPRO = 0x2328,
			TMB_DATE_SIMPRO = 0x2329,
			TMB_TEMP_SIMPRO = 0x232A,
			TMB_MAXMIN_VALUE_SIMPRO = 0x232B,

			// New Without Swap
			TMB_NoSwapFloat = 59001,
			TMB_NoSwapInt = 59002,
			TMB_NoSwapUInt = 59003,
			TMB_NoSwapString = 59004,

			// Flags
			TMB_AutoDate = 59998,
			/// <summary>
			/// 0xEA5F is 59999, which makes the flag block one unbroken run from TMB_AutoDate =
			/// 59998 to TMB_AutoClock_3720 = 60004.
			/// </summary>
			TMB_AutoTime = 0xEA5F,
			TMB_AutoTime_PQM = 60000,
			TMB_AutoTime_EPM = 60001,
			TMB_AutoDate_489 = 60002,
			TMB_AutoTime_489 = 60003,
			TMB_AutoClock_3720 = 60004,

			// Siemens Modbus Tables End


			// Generic Modbus Tables Begin
			TMB_Masked = 10000,
			TMB_SInt = 10001,
			TMB_Long = 10002,
			TMB_Long10000 = 10003,
			TMB_VLong10000 = 10004,
			// Generic Modbus Tables End


			// Volt Meter
			TMB_Volt_DMM425 = 10005,

			// Amp Meter
			TMB_Amp_DMM425 = 10006,

			// Power Meter
			TMB_Pwr_CM4000 = 10007,
			TMB_Pwr_PM650 = 10008,

			// Neu Amp Meter
			TMB_NAmp_CM4000 = 10009,

			// Gnd Amp Meter
			TMB_GAmp_CM4000 = 10010,

			// Volt Meter
			TMB_Volt_CM4000 = 10011,
			TMB_Volt_PM650 = 10012,

			// Amp Meter
			TMB_Amp_CM4000 = 10013,
			TMB_Amp_PM650 = 10014,

			// Power Meter
			TMB_PwrU_PM650 = 10015,

			// PT Meter
			TMB_PTPrim_CM4000 = 10016,

			// Power Meter
			TMB_Pw_PM650 = 10017,

			/// <summary>
			/// 10018 follows TMB_Pw_PM650 = 10017, and the final three codes take 10018 to 10020,
			/// so the next free value in this run is 10021.
			/// </summary>
			TMB_ULong10000 = 10018,

			TMB_UMLong10000 = 10019,
			TMB_UVLong10000 = 10020,
		};

    } //end of DDIModbus class
}
