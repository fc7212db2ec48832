namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// Value types of the 4720 register table. The plain ones are the DDIBaseDataTypes; the rest
    /// are the codes DDI4720's Sprintf, SprintfdValue, dValue and Setd switch on.
    /// </summary>
    public class DDIType
    {
        public enum VALUETYPES
        {
            VT_COMM = DDIBaseDataTypes.UChar, VT_SHORT = DDIBaseDataTypes.Short, VT_INT = DDIBaseDataTypes.Int,
            VT_BINARY_STAT = DDIBaseDataTypes.Int, VT_FLOAT = DDIBaseDataTypes.Float, VT_WAVEFORM = DDIBaseDataTypes.Other,
            VT_PF = 15, VT_HARMONIC = 16, VT_UINT = 17, VT_REVISION = 18, VT_BAUD = 19, VT_COMMODE = 20, VT_YESNO = 21,
            VT_TIMEOUT = 22, VT_LABELS = 23, VT_NUMFORMAT = 24, VT_EXTPANEL = 25, VT_VOLTMODE = 26, VT_PHROTATION = 27,
            VT_NOMFREQ = 28, VT_PERLEN = 29, VT_IOUTRANGE = 30, VT_LOGINPUT = 31, VT_RELAY_MODE = 32, VT_RELAY_VALUE = 33,
            VT_TSR_PERIOD = 34, VT_FREQUENCY = 35, VT_TIME = 36, VT_EVENT = 37, VT_EVENT_DEPTH = 38, VT_DEPTH = 39
        }
    }

    public partial class DDI4720 : DDI
    {
        /// <summary>
        /// Indices into the 4720 register table that the SBP receive and waveform code names.
        /// </summary>
        private enum Reg
        {
            I_WF_TYPE0 = 854, I_WF_TYPE1 = 862, V_WF_TYPE0 = 863, V_WF_TYPE0_CPT_MODE = 871,
            I_WF_TYPE0_X1 = 879, I_WF_TYPE0_X2, I_WF_TYPE0_X3, I_WF_TYPE0_X4, I_WF_TYPE0_X5, I_WF_TYPE0_X6, I_WF_TYPE0_X7, I_WF_TYPE0_X8,
            I_WF_TYPE1_X1 = 887, I_WF_TYPE1_X8 = 894, I_WF_TYPE2_X1 = 895, I_WF_TYPE2_X8 = 902, V_WF_TYPE0_CPT_CMD = 903,
            V_WF_TYPE0_BUFFERS = 430, V_WF_TYPE0_FREQ = 480, I_CRCLTEST_STATUS = 525,
            I_TOOLSET_X1 = 526, I_TOOLSET_X48 = 573, I_TOOLSET_X49 = 574, I_TOOLSET_X136 = 661,
            I_SS_ALARM_COUNT = 449, I_SS_ALARM = 668, I_SCAN_LOG1_X = 670, I_SCAN_LOG7_X = 684,
            I_SS_LOG_REC1 = 686, I_SS_LOG_REC8 = 693, I_SS_CFG = 694, I_SS_DATA_REQ = 853, F_END = 904
        }

        /// <summary>SBP message types.</summary>
        private static class MsgT
        {
            public const byte NRML = 0;
            public const byte ERTN = 0x80;
        }

        /// <summary>SBP device type byte of the PC side.</summary>
        private static class DevT
        {
            public const byte STANDoPC = 245;
        }
    }
}
