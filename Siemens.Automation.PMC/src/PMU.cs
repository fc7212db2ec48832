using System;

namespace Siemens.Automation.PMC
{
    /// <summary>
    /// 物理值类型
    /// </summary>
    public enum CharacteristicType
    {
        /// <summary>
        /// 无
        /// </summary>
        [Unit("")]
        None,

        /// <summary>
        /// 电压
        /// </summary>
        [Unit("V")]
        Voltage,

        /// <summary>
        /// 电流
        /// </summary>
        [Unit("A")]
        Current,

        /// <summary>
        /// 频率
        /// </summary>
        [Unit("Hz")]
        Frequency,

        /// <summary>
        /// 电压总谐波畸变
        /// </summary>
        [Unit("%")]
        THDVoltage,

        /// <summary>
        /// 无功功率。
        /// </summary>
        [Unit("kvar")]
        ReactivePower,

        /// <summary>
        /// 视在功率。
        /// </summary>
        [Unit("VA")]
        ApparentPower,

        /// <summary>
        /// 功率因数
        /// </summary>
        [Unit("")]
        PowerFactor,

        /// <summary>
        /// 波峰因数。波峰因数是周期波形中的波峰值与真实均方根值之比
        /// </summary>
        [Unit("")]
        CrestFactor,

        /// <summary>
        /// 波形因数.波形因数是均方根值与指定半波周期区间中波形整流值的平均值之比，该周期与初始相位偏离与所计算波形因数的一种复合信号的周期相同
        /// </summary>
        [Unit("")]
        FormFactor,

        /// <summary>
        /// 短闪变
        /// </summary>
        [Unit("")]
        FlickerPst,

        /// <summary>
        /// 长闪变
        /// </summary>
        [Unit("")]
        FlickerPlt,

        /// <summary>
        /// 不平衡系数
        /// </summary>
        BalanceCurrent,

        /// <summary>
        /// 不平衡系数
        /// </summary>
        BalanceVoltage,

        /// <summary>
        /// 有功能量. 输入/输出。
        /// </summary>
        [Unit("kWh")]
        ActiveEnergy,

        /// <summary>
        /// 有功能量. 输出。
        /// </summary>
        [Unit("kWh")]
        ActiveEnergyExport,

        /// <summary>
        /// 有功能量. 输入。
        /// </summary>
        [Unit("kWh")]
        ActiveEnergyImport,

        /// <summary>
        /// 有功功率. 全象限值为正值。
        /// </summary>
        [Unit("kW")]
        ActivePower,

        /// <summary>
        /// 保留项
        /// </summary>
        [Unit("kW")]
        ActivePowerEx,

        /// <summary>
        /// 有功功率. 仅输出。
        /// </summary>
        [Unit("kW")]
        ActivePowerExport,

        /// <summary>
        /// 有功功率. 仅输入。
        /// </summary>
        [Unit("kW")]
        ActivePowerImport,

        /// <summary>
        /// 保留项
        /// </summary>
        [Unit("kW")]
        ActivePowerExportEx,

        /// <summary>
        /// 保留项
        /// </summary>
        [Unit("kW")]
        ActivePowerImportEx,

        /// <summary>
        /// 无功能量. 输入/输出。
        /// </summary>
        [Unit("kvarh")]
        ReactiveEnergy,

        /// <summary>
        /// 无功能量. 输出。
        /// </summary>
        [Unit("kvarh")]
        ReactiveEnergyExport,

        /// <summary>
        /// 无功能量. 输入。
        /// </summary>
        [Unit("kvarh")]
        ReactiveEnergyImport,

        /// <summary>
        /// 视在能量. 输入/输出。
        /// </summary>
        [Unit("VAh")]
        ApparentEnergy,

        /// <summary>
        /// 长闪变
        /// </summary>
        [Unit("")]
        FlickerAst,

        /// <summary>
        /// 长闪变
        /// </summary>
        [Unit("")]
        FlickerAlt,

        /// <summary>
        /// 电流总谐波畸变
        /// </summary>
        THDCurrent,
        /// <summary>
        /// 保留项
        /// </summary>
        ReactivePowerEx,
        /// <summary>
        /// 保留项
        /// </summary>
        ApparentPowerEx,
        /// <summary>
        /// 保留项
        /// </summary>
        PowerFactorEx,
        /// <summary>
        /// 保留项
        /// </summary>
        ActiveEnergyEx,
        /// <summary>
        /// 保留项
        /// </summary>
        ActiveEnergyExportEx,
        /// <summary>
        /// 保留项
        /// </summary>
        ActiveEnergyImportEx,
        /// <summary>
        /// 保留项
        /// </summary>
        ReactiveEnergyEx,
        /// <summary>
        /// 保留项
        /// </summary>
        ReactiveEnergyExportEx,
        /// <summary>
        /// 保留项
        /// </summary>
        ReactiveEnergyImportEx,
        /// <summary>
        /// 保留项
        /// </summary>
        ApparentEnergyEx,
        /// <summary>
        /// CO2气体需量
        /// </summary>
        CarbonDioxide,
        /// <summary>
        /// 辐射性废气需量
        /// </summary>
        RadioActiveWaste,
        /// <summary>
        /// Nox气体需量
        /// </summary>
        NitrogenOxide,
        /// <summary>
        /// Sox
        /// </summary>
        SulfurDioxide,
        /// <summary>
        /// 粉尘
        /// </summary>
        DustPollution,
        /// <summary>
        /// 谐波，包含直流，奇数，奇数整数倍，偶数，偶数整数倍
        /// </summary>
        Harmonics,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage000 = 256,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage001 = 257,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage002 = 258,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage003 = 259,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage004 = 260,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage005 = 261,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage006 = 262,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage007 = 263,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage008 = 264,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage009 = 265,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage010 = 266,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage011 = 267,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage012 = 268,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage013 = 269,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage014 = 270,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage015 = 271,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage016 = 272,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage017 = 273,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage018 = 274,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage019 = 275,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage020 = 276,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage021 = 277,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage022 = 278,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage023 = 279,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage024 = 280,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage025 = 281,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage026 = 282,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage027 = 283,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage028 = 284,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage029 = 285,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage030 = 286,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage031 = 287,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage032 = 288,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage033 = 289,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage034 = 290,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage035 = 291,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage036 = 292,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage037 = 293,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage038 = 294,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage039 = 295,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage040 = 296,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage041 = 297,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage042 = 298,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage043 = 299,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage044 = 300,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage045 = 301,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage046 = 302,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage047 = 303,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage048 = 304,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage049 = 305,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage050 = 306,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage051 = 307,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage052 = 308,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage053 = 309,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage054 = 310,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage055 = 311,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage056 = 312,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage057 = 313,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage058 = 314,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage059 = 315,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage060 = 316,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage061 = 317,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage062 = 318,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage063 = 319,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage064 = 320,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage065 = 321,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage066 = 322,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage067 = 323,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage068 = 324,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage069 = 325,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage070 = 326,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage071 = 327,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage072 = 328,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage073 = 329,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage074 = 330,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage075 = 331,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage076 = 332,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage077 = 333,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage078 = 334,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage079 = 335,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage080 = 336,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage081 = 337,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage082 = 338,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage083 = 339,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage084 = 340,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage085 = 341,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage086 = 342,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage087 = 343,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage088 = 344,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage089 = 345,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage090 = 346,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage091 = 347,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage092 = 348,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage093 = 349,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage094 = 350,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage095 = 351,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage096 = 352,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage097 = 353,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage098 = 354,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage099 = 355,
        /// <summary>
        /// 电压
        /// </summary>
        HarmonicVoltage100 = 356,

        /// <summary>
        /// 谐波，电压
        /// </summary>
        HarmonicVoltage = 511,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent000 = 512,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent001 = 513,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent002 = 514,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent003 = 515,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent004 = 516,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent005 = 517,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent006 = 518,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent007 = 519,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent008 = 520,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent009 = 521,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent010 = 522,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent011 = 523,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent012 = 524,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent013 = 525,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent014 = 526,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent015 = 527,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent016 = 528,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent017 = 529,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent018 = 530,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent019 = 531,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent020 = 532,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent021 = 533,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent022 = 534,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent023 = 535,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent024 = 536,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent025 = 537,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent026 = 538,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent027 = 539,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent028 = 540,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent029 = 541,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent030 = 542,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent031 = 543,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent032 = 544,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent033 = 545,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent034 = 546,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent035 = 547,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent036 = 548,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent037 = 549,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent038 = 550,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent039 = 551,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent040 = 552,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent041 = 553,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent042 = 554,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent043 = 555,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent044 = 556,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent045 = 557,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent046 = 558,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent047 = 559,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent048 = 560,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent049 = 561,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent050 = 562,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent051 = 563,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent052 = 564,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent053 = 565,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent054 = 566,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent055 = 567,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent056 = 568,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent057 = 569,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent058 = 570,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent059 = 571,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent060 = 572,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent061 = 573,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent062 = 574,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent063 = 575,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent064 = 576,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent065 = 577,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent066 = 578,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent067 = 579,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent068 = 580,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent069 = 581,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent070 = 582,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent071 = 583,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent072 = 584,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent073 = 585,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent074 = 586,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent075 = 587,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent076 = 588,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent077 = 589,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent078 = 590,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent079 = 591,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent080 = 592,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent081 = 593,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent082 = 594,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent083 = 595,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent084 = 596,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent085 = 597,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent086 = 598,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent087 = 599,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent088 = 600,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent089 = 601,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent090 = 602,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent091 = 603,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent092 = 604,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent093 = 605,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent094 = 606,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent095 = 607,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent096 = 608,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent097 = 609,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent098 = 610,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent099 = 611,

        /// <summary>
        /// 电流
        /// </summary>
        HarmonicCurrent100 = 612,

        /// <summary>
        /// 谐波，电流
        /// </summary>
        HarmonicCurrent = 767,
        /// <summary>
        /// 脉冲数
        /// </summary>
        Counter = 768,

        /// <summary>
        /// 运行时间
        /// </summary>
        OperatingHour,

        /// <summary>
        /// 液体流量
        /// </summary>
        LiquidVolume,

        /// <summary>
        /// 液体质量
        /// </summary>
        LiquidMass,

        /// <summary>
        /// 液体流速
        /// </summary>
        LiquidFlowCapacity,

        /// <summary>
        /// 气体流量
        /// </summary>
        GasVolume,

        /// <summary>
        /// 气体质量
        /// </summary>
        GasMass,

        /// <summary>
        /// 气体流速
        /// </summary>
        GasFlowCapacity,

        /// <summary>
        /// 热功率
        /// </summary>
        HeatPower,

        /// <summary>
        /// 热能
        /// </summary>
        HeatEnergy,

        /// <summary>
        /// 气体功率
        /// </summary>
        GasPower,

        /// <summary>
        /// 气体能量
        /// </summary>
        GasEnergy,

        /// <summary>
        /// 温度
        /// </summary>
        Temperature,

        /// <summary>
        /// 压力
        /// </summary>
        Pressure,

        /// <summary>
        /// 金额
        /// </summary>
        Money,

        /// <summary>
        /// 计时
        /// </summary>
        TimeSpan,
    }

    /// <summary>
    /// 显示格式类型
    /// </summary>
    public enum DisplayFormatType
    {
        /// <summary>
        /// X*10^E
        /// </summary>
        Scale = 0,

        /// <summary>
        /// 没有格式
        /// </summary>
        None = 1,

        /// <summary>
        /// X*10^E 时间戳
        /// </summary>
        Scale_Timestamp = 2,

        /// <summary>
        /// X^Y
        /// </summary>
        ScaleMinToX = 3,

        /// <summary>
        /// X^Y 时间戳
        /// </summary>
        ScaleMinToX_Timestamp = 4,

        /// <summary>
        /// X^Y 组
        /// </summary>
        ScaleMinToX_X = 5,

        /// <summary>
        /// X^Y 组 时间戳
        /// </summary>
        ScaleMinToX_X_Timestamp = 6,

        /// <summary>
        /// XX^Y
        /// </summary>
        ScaleMinToX_XX = 7,

        /// <summary>
        /// XX^Y 时间戳
        /// </summary>
        ScaleMinToX_XX_Timestamp = 8,

        /// <summary>
        /// XXX^Y
        /// </summary>
        ScaleMinToX_XXX = 9,

        /// <summary>
        /// XXX^Y 时间戳
        /// </summary>
        ScaleMinToX_XXX_Timestamp = 10,

        /// <summary>
        /// 下拉列表框
        /// </summary>
        Dropdown = 11,

        /// <summary>
        /// 时间戳 下拉列表框
        /// </summary>
        Timestamp_Dropdown = 12,

        /// <summary>
        /// X
        /// </summary>
        X = 13,

        /// <summary>
        /// X 组
        /// </summary>
        X_X = 14,

        /// <summary>
        /// X 组 时间戳
        /// </summary>
        X_X_Timestamp = 15,

        /// <summary>
        /// XX
        /// </summary>
        X_XX = 16,

        /// <summary>
        /// XX 时间戳
        /// </summary>
        X_XX_Timestamp = 17,

        /// <summary>
        /// XXX
        /// </summary>
        X_XXX = 18,

        /// <summary>
        /// XXX 时间戳
        /// </summary>
        X_XXX_Timestamp = 19,

        /// <summary>
        /// XXXXXXXXX
        /// </summary>
        X_XXXXXXXXX = 20,
        /// <summary>
        /// XXXXXXXXX 时间戳
        /// </summary>
        X_XXXXXXXXX_Timestamp = 21,
        /// <summary>
        /// 仅时间戳
        /// </summary>
        Timestamp = 22,
        /// <summary>
        /// 操作时间，区间0到429,4967,2846小时
        /// </summary>
        Hours = 23,
        /// <summary>
        /// XXXkUnit
        /// </summary>
        X_XXkUnit = 24,
        /// <summary>
        /// X/10
        /// </summary>
        X_Div_10 = 25,
        /// <summary>
        /// yyyy-MM-dd tt hh:mm:ss.fff
        /// </summary>
        NormalDateTime = 26,
        /// <summary>
        /// HH:mm:ss
        /// </summary>
        HH_MM_SS = 27,
        /// <summary>
        /// HH:mm:ss XXX
        /// </summary>
        HH_MM_SS_XXX = 28,
        /// <summary>
        /// 3个字节时间戳
        /// </summary>
        Timestamp_3Bytes = 29,
        /// <summary>
        /// X/1000/60,返回分钟数 0~n之间
        /// </summary>
        X_1_650 = 30,
        /// <summary>
        /// 时间段的开始、结束时间，只由开始和结束时间组成
        /// </summary>
        TimePeriod = 31,
        /// <summary>
        /// DD:HH:mm:ss
        /// </summary>
        DD_HH_MM_SS = 32,
        /// <summary>
        /// 温度
        /// </summary>
        Temperature = 33,

        /// <summary>
        /// 温度 时间戳
        /// </summary>
        Temperature_Timestamp = 34
    }

    /// <summary>
    /// 测量数据格式类型
    /// </summary>
    public enum MeasurementFormatType
    {
        /// <summary>
        /// 无
        /// </summary>
        None,
        /// <summary>
        /// 获取测量值，double类型
        /// </summary>
        Double,
        /// <summary>
        /// 获取测量值，float类型
        /// </summary>
        Float,
        /// <summary>
        /// 获取测量值和时间戳，float类型
        /// </summary>
        FloatTimestamp,

        /// <summary>
        /// 整数
        /// </summary>
        Integer,

        /// <summary>
        /// 无符号值
        /// </summary>
        Unsigned,

        /// <summary>
        /// 64位有符号整数
        /// </summary>
        Integer64,

        /// <summary>
        /// 32位有符号整数
        /// </summary>
        Integer32,

        /// <summary>
        /// 32位有符号整数，两个寄存器交换
        /// </summary>
        Integer32RegistersSwaped,

        /// <summary>
        /// 16位有符号整数
        /// </summary>
        Integer16,

        /// <summary>
        /// 64位无符号整数
        /// </summary>
        Unsigned64,

        /// <summary>
        /// 32位无符号整数
        /// </summary>
        Unsigned32,

        /// <summary>
        /// 32位无符号整数
        /// </summary>
        Unsigned32BytesSwaped,

        /// <summary>
        /// 32位无符号整数
        /// </summary>
        Unsgined32BytesSwapedTimeStamp,

        /// <summary>
        /// 32位无符号整数
        /// </summary>
        Unsgined32RegistersSwappedTimeStamp3WL10,

        /// <summary>
        /// 32位无符号整数
        /// </summary>
        Unsgined32RegistersSwappedTimeStamp,

        /// <summary>
        /// 32位浮点，时间戳
        /// </summary>
        FloatBytesSwappedTimeStamp3WL10,

        /// <summary>
        /// 32位浮点，时间戳
        /// </summary>
        FloatBytesSwapedTimeStamp,

        /// <summary>
        /// 16位无符号整数
        /// </summary>
        Unsigned16,

        /// <summary>
        /// 16位无符号整数，时间戳
        /// </summary>
        Unsigned16TimeStamp,

        /// <summary>
        /// 混合类型，如大小尖峰中的数据
        /// </summary>
        Compound,

        /// <summary>
        /// 消息类型
        /// </summary>
        GroupMessage,

        /// <summary>
        /// 8位无符号整数
        /// </summary>
        Byte,

        /// <summary>
        /// 1位无符号整数
        /// </summary>
        Bit,

        /// <summary>
        /// 文本类型
        /// </summary>
        Text,

        /// <summary>
        /// 离散类型
        /// </summary>
        Discrete,

        /// <summary>
        /// 时间戳类型
        /// </summary>
        Timestamp,

        /// <summary>
        /// 低字节
        /// </summary>
        LowByte,

        /// <summary>
        /// 高字节
        /// </summary>
        HighByte,

        /// <summary>
        /// 低字节，有符号
        /// </summary>
        LowByteSigned,

        /// <summary>
        /// 高字节，有符号
        /// </summary>
        HighByteSigned,

        /// <summary>
        /// 谐波。格式暂时只用于读三相4线9600
        /// </summary>
        Harmonics_3WL,

        /// <summary>
        /// NTP.
        /// </summary>
        ProfibusTime_3WL,

        /// <summary>
        ///  格式7.格式暂时只用于读取三相4线仪表时间。先Seconds Count再Fraction of Seconds
        /// </summary>
        Format7_3WL,

        /// <summary>
        ///  格式10>时间戳类型：时分秒毫秒
        /// </summary>
        Format10_3WL,

        /// <summary>
        /// 格式103>Timestamp3 transport coded time-of-day[3]
        /// </summary>
        Format103_3WL,

        /// <summary>
        /// 138
        /// </summary>
        Format138_3WL,

        /// <summary>
        /// 格式10>16个字节描述事件
        /// </summary>
        Format406_3WL,

        /// <summary>
        /// 格式10>40个字节描述事件
        /// </summary>
        Format412_3WL,

        /// <summary>
        /// 消息格式
        /// </summary>
        MessageFormat_3WL,

        /// <summary>
        /// 8位无符号整数
        /// </summary>
        Unsigned8,

        /// <summary>
        /// 8位有符号整数
        /// </summary>
        Integer8,

        /// <summary>
        /// snm时间戳
        /// </summary>
        SnGTimestamp,

        /// <summary>
        /// snm浮点时间戳
        /// </summary>
        FloatSnGTimestamp,

        /// <summary>
        /// 16位有符号整数
        /// </summary>
        Integer32_PAC1500,

        /// <summary>
        /// 16位有符号整数
        /// </summary>
        Integer64_PAC1500,

        /// <summary>
        /// 时间戳
        /// </summary>
        PACTimeStamp,

        /// <summary>
        /// 节点id
        /// </summary>
        UUID_BCM,

        /// <summary>
        /// 3个字节时间戳
        /// </summary>
        TimestampOn3Bytes,

        /// <summary>
        /// 反转寄存器的获取
        /// </summary>
        RevesreRegisters,

        /// <summary>
        /// 32位有符号整数
        /// </summary>
        Integer32_PAC1600,

        /// <summary>
        /// 32位无符号整数
        /// </summary>
        Unsigned32_PAC1600,

        /// <summary>
        /// PAC3120写保护状态，仅第3、4、5个bit有效
        /// </summary>
        WriteProtectionForPAC3x20,

        /// <summary>
        /// 文本,带时间
        /// </summary>
        TextTimeStamp,

        /// <summary>
        /// 浮点算法
        /// </summary>
        Float_ModbusDevice,

        /// <summary>
        /// 有符号整数
        /// </summary>
        Integer16_ModbusDevice,

        /// <summary>
        /// 有符号整数
        /// </summary>
        Integer32_ModbusDevice,

        /// <summary>
        /// 有符号整数
        /// </summary>
        Integer64_ModbusDevice,

        /// <summary>
        /// 无符号整数
        /// </summary>
        Unsigned16_ModbusDevice,

        /// <summary>
        /// 无符号整数
        /// </summary>
        Unsigned32_ModbusDevice,

        /// <summary>
        /// 无符号整数
        /// </summary>
        Unsigned64_ModbusDevice,

        /// <summary>
        /// IP地址
        /// </summary>
        IPAddress
    }

    /// <summary>
    /// 测量类型
    /// </summary>
    public enum MeasurementType
    {
        /// <summary>
        /// 无类型
        /// </summary>
        None,

        /// <summary>
        /// 采样值
        /// </summary>
        Instantaneous,

        /// <summary>
        /// 需量集
        /// </summary>
        Aggregation,

        /// <summary>
        /// 需量
        /// </summary>
        Interval,

        /// <summary>
        /// 需量当前值
        /// </summary>
        DemandValue,

        /// <summary>
        /// 需量平均值
        /// </summary>
        MeanValue,

        /// <summary>
        /// 需量最小值
        /// </summary>
        MinValue,

        /// <summary>
        /// 需量最大值
        /// </summary>
        MaxValue,

        /// <summary>
        /// 历史最大值
        /// </summary>
        AllTimeHigh,

        /// <summary>
        /// 历史最小值
        /// </summary>
        AllTimeLow,

        /// <summary>
        /// 采样值峰值，大小尖峰
        /// </summary>
        Sample,

        /// <summary>
        /// 二进制类型
        /// </summary>
        Binary,

        /// <summary>
        /// 违规事件
        /// </summary>
        ViolationEvent,

        /// <summary>
        /// 脉冲数
        /// </summary>
        Counter,

        /// <summary>
        /// 表盘数
        /// </summary>
        EnergyCounter,

        /// <summary>
        /// 机时运行小时
        /// </summary>
        CounterInHours,

        /// <summary>
        /// 费用管理
        /// </summary>
        CostManagement
    }

    /// <summary>
    /// PMC 电器相位，
    /// </summary>
    public enum PhaseIdentifierType
    {
        /// <summary>
        /// 欧式
        /// </summary>
        IEC,

        /// <summary>
        /// 美式
        /// </summary>
        ANSI,

        UL = ANSI,
    }

    /// <summary>
    /// 相位连接模式
    /// </summary>
    public enum PhaseModes
    {
        /// <summary>
        /// 相位-中线
        /// </summary>
        LN,

        /// <summary>
        /// 相位-相位
        /// </summary>
        LL,

        /// <summary>
        /// 相位
        /// </summary>
        L
    }

    /// <summary>
    /// 相位类型
    /// </summary>
    [Flags]
    public enum PhaseType
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0x0,

        /// <summary>
        /// N线
        /// </summary>
        N = 0x1,

        /// <summary>
        /// 第１相与N线
        /// </summary>
        L1N = 0x2,

        /// <summary>
        /// 第２相与N线
        /// </summary>
        L2N = 0x4,

        /// <summary>
        /// 第３相与N线
        /// </summary>
        L3N = 0x8,

        /// <summary>
        /// 相位１－２
        /// </summary>
        L1L2 = 0x10,

        /// <summary>
        /// 第2相与第3相
        /// </summary>
        L2L3 = 0x20,

        /// <summary>
        /// 第3相与第1相
        /// </summary>
        L3L1 = 0x40,

        /// <summary>
        /// 相位１－３
        /// </summary>
        L1L3 = 0x80,

        /// <summary>
        /// 第１相
        /// </summary>
        L1 = 0x100,

        /// <summary>
        /// 第２相
        /// </summary>
        L2 = 0x200,

        /// <summary>
        /// 第３相
        /// </summary>
        L3 = 0x400,

        /// <summary>
        /// 第4相
        /// </summary>
        L4 = 0x800,

        /// <summary>
        /// 各相之和
        /// </summary>
        Sum = 0x1000,

        /// <summary>
        /// 各相均值
        /// </summary>
        Average = 0x2000,

        /// <summary>
        /// 相位-相位均值
        /// </summary>
        AveragePhasePhase = 0x4000,

        /// <summary>
        /// 相位-大地均值
        /// </summary>
        AveragePhaseGround = 0x8000,

        /// <summary>
        /// 相位--中线
        /// </summary>
        LN = 0x10000,
        /// <summary>
        /// 相位-相位中值
        /// </summary>
        LL = 0x20000,
        /// <summary>
        /// 相位-接地中值
        /// </summary>
        LG = 0x40000,
        /// <summary>
        /// 接地
        /// </summary>
        G = 0x80000,
        /// <summary>
        /// No particular phase (default of computed channels)
        /// </summary>
        Any = 0x100000,
    }

    /// <summary>
    /// 属性的字节排序
    /// </summary>
    public enum PropertyByteFormatType
    {
        /// <summary>
        /// 低位在前
        /// </summary>
        LowByte = 0,

        /// <summary>
        /// 高位在前
        /// </summary>
        HighByte = 1
    }

    /// <summary>
    /// 模块位置
    /// </summary>
    public enum SlotAssignment
    {
        /// <summary>
        /// 设备
        /// </summary>
        Device,

        /// <summary>
        /// 模块1
        /// </summary>
        Slot1,

        /// <summary>
        /// 模块2
        /// </summary>
        Slot2,

        /// <summary>
        /// 模块3
        /// </summary>
        Slot3,

        /// <summary>
        /// 模块4
        /// </summary>
        Slot4,
    }

    /// <summary>
    /// 状态类型
    /// </summary>
    public enum StatusType
    {
        /// <summary>
        /// 数字输入
        /// </summary>
        DigitalInput,

        /// <summary>
        /// 数字输出
        /// </summary>
        DigitalOutput,

        /// <summary>
        /// 状态
        /// </summary>
        Status,

        /// <summary>
        /// 时间戳
        /// </summary>
        Timestamp
    }

    /// <summary>
    /// 温度单位
    /// </summary>
    public enum TemperatureUnitType
    {
        /// <summary>
        /// 摄氏度
        /// </summary>
        Celsius,

        /// <summary>
        /// 华氏度
        /// </summary>
        Fahrenheit
    }
}
