namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// Type codes of the SB/SBEC register table (DDISBEC.StaticRegInfo.cs) that DDISBEC's Sprintf formats.
    /// </summary>
    public enum DDIDefines : ushort
    {
        DDI_X1 = 15, DDI_NOMINAL_OVERLOAD = 16, DDI_X1NZ = 17, DDI_EMB_SCALEINT = 18, DDI_EMB_SCALECNT = 19, DDI_DATETIME = 20,
        SEA_STR_ZONE = 21, SEA_STR_OPERATION = 22, SEA_STR_CONTSTS = 23, SEA_STR_ALARMSTS = 24, SEA_STR_PROTSTS = 25,
        SEA_STR_EMBERROR = 26, SEA_COMM_MSG = 27, SEA_COMM_EN = 28, SEA_VERSION = 29, SEA_FW_MODE = 30, SEA_SYSTEM_MODE = 31,
        SEA_CT_CONFIG = 32, SEA_ZINT_MODE = 33, SEA_LT_DT = 35, ON_OFF_DISCRETE2 = 36, SEA_STR_ISBT_ENTRY = 37,
        SEA_STR_TIME = 38, SEA_HRMM = 39, SEA_PER = 40, SEA_TIME_STAMP = 41,
            SEA_MLOG_MSG = 42, SEA_MLOG_LNTMR = 43, SEA_MLOG_SHRTTMR = 44, SEA_MLOG_INSTTMR = 45, SEA_MLOG_GNDTMR = 46,
            SEA_MLOG_NEUTTMR = 47, SEA_MLOG_CURTMR = 48, SEA_MLOG_UNTMR = 49, SEA_MLOG_OVNTMR = 50, SEA_MLOG_REMCOMTMR = 51,
            SEA_MLOG1_MSG = 52, SEA_MLOG1_LNTMR = 53, SEA_MLOG1_SHRTTMR = 54, SEA_MLOG1_INSTTMR = 55, SEA_MLOG1_GNDTMR = 56,
            SEA_MLOG1_NEUTTMR = 57, SEA_MLOG1_CURTMR = 58, SEA_MLOG1_UNTMR = 59, SEA_MLOG1_OVNTMR = 60, SEA_MLOG1_REMCOMTMR = 61,
            SEA_MLOG2_MSG = 62, SEA_MLOG2_LNTMR = 63, SEA_MLOG2_SHRTTMR = 64, SEA_MLOG2_INSTTMR = 65, SEA_MLOG2_GNDTMR = 66,
            SEA_MLOG2_NEUTTMR = 67, SEA_MLOG2_CURTMR = 68, SEA_MLOG2_UNTMR = 69, SEA_MLOG2_OVNTMR = 70, SEA_MLOG2_REMCOMTMR = 71,
            SEA_MLOG3_MSG = 72, SEA_MLOG3_LNTMR = 73, SEA_MLOG3_SHRTTMR = 74, SEA_MLOG3_INSTTMR = 75, SEA_MLOG3_GNDTMR = 76,
            SEA_MLOG3_NEUTTMR = 77, SEA_MLOG3_CURTMR = 78, SEA_MLOG3_UNTMR = 79, SEA_MLOG3_OVNTMR = 80, SEA_MLOG3_REMCOMTMR = 81,
            SEA_MLOG4_MSG = 82, SEA_MLOG4_LNTMR = 83, SEA_MLOG4_SHRTTMR = 84, SEA_MLOG4_INSTTMR = 85, SEA_MLOG4_GNDTMR = 86,
            SEA_MLOG4_NEUTTMR = 87, SEA_MLOG4_CURTMR = 88, SEA_MLOG4_UNTMR = 89, SEA_MLOG4_OVNTMR = 90, SEA_MLOG4_REMCOMTMR = 91,
            SEA_HARM_THD = 92
    }

    /// <summary>
    /// Type codes of the 9250 register table (DDI9250.2) that DDI9250's Sprintf formats.
    /// </summary>
    public enum DDIFieldTypes : ushort
    {
        Native = 15, UIRatio = 16, SEA9250UndervoltageFormat = 18, SEA9250kVASetpointInVA = 20, SEA9250kWSetpointInWatts = 21,
        SEA9250PFSetpointWithLagLeadFormat = 23, SEA9250PFSetpointWithLagLeadFormat4Digits = 24, IntPoint4Bytes = 25,
        SEA9250FrequencyFormat = 26, SEA9250SyncIntervalEnumeration = 28, SEA9250TriggerEnumeration = 29,
        SEA9250ActionEnumeration = 30, SEA9250PercentOfSetpointScale = 31, SEA9250kvarSetpointInVar = 32,
        SEA9250ANSIPFSetpoint = 33, SEA9250PFSetpointWithLagLeadFormat2Digits = 34, SEA9250PowerFullScale = 35
    }

    /// <summary>
    /// Values of the "Ok"/"FAIL" strings of the communication registers.
    /// </summary>
    public enum BoolDataValues
    {
        VAL_FALSE = 0,
        VAL_TRUE = 1
    }

    /// <summary>
    /// SBP device type byte of the PC side (the one the 4720 sends too).
    /// </summary>
    public enum DevType : byte
    {
        ISGS = 245
    }

    /// <summary>
    /// Modbus function codes.
    /// </summary>
    public enum TModbusFunctions : byte
    {
        eReadHoldingRegisters = 3,
        eReadInputRegisters = 4,
        eMBDiagnostic = 8,
        ePresetMultipleRegisters = 16,
        eMBError = 0x80
    }

    /// <summary>
    /// Holds the request slots of the PRM driver's packet table.
    /// </summary>
    public class PMCDeviceDriver
    {
        /// <summary>
        /// The first slots of DDIPRM's RegPktInfos (its register loop starts at 8).
        /// </summary>
        public enum EnumPMCPRM
        {
            PMCReadArray, PMCReadArrayMixed, PMCReadArrayWord, PMCReadArrayDWord, PMCReadArrayQWord, PMCReadArrayFloat,
            PMCReadSymbolicValue, PMCReadSymbolicValueNoStructs
        }
    }
}
