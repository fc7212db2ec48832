using System;

namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// Format codes of the Nexus register table, the ones DDINexus's Sprintf switches on.
    /// </summary>
    public static class RegisterTypes
    {
        public const ushort ASCII = 15, REV = 16, DATE = 17, DOW = 18, DFT = 19, DIS = 20, FREQ = 21, PLM = 22,
            DPF = 23, TPF = 24, SYSTIME = 25, TOU = 26, KWH = 27, QH = 28, PHASE = 29, INTCTL = 30, PICKUP = 31,
            SDIS = 32, ADIS = 33, INT32 = 34, DPINT16 = 35, PSET = 36, PROPT = 37, EFFINT = 38, DST_RULES = 39,
            DST = 40, DIAGT = 41, KHZ = 42, INT16 = 43, UINT16 = 44, PROF = 45, AMFDIAGTYPE = 46, TOD = 47,
            DIAGTIME = 48, MODTEST = 49, COMSTL = 50, COM1FAIL = 51, COM2FAIL = 52, COM3FAIL = 53, COM4FAIL = 54,
            FATFAIL = 55, FLASHFAIL = 56, ADCFAIL = 57, OTHERSTL = 58, RAMFAIL = 59, INT16OFFSCL = 60,
            INPUT = 61, INPUTFAIL = 62, INTP = 63, INTM = 64, INTN = 65, INT32OFFSCL = 66, INPUTC = 67,
            INT64 = 68, CPPSTATUS = 69;
    }

    /// <summary>
    /// The Nexus register table in its plainest working form (not a real device's): the two
    /// communication registers the driver keeps last, every other index the code's own "Not
    /// available" register, which has no Modbus read or write function and so is never polled.
    /// </summary>
    public partial class DDINexus : DDI
    {
        public static void InitStaticRegInfo()
        {
            if (RegInfos == null) RegInfos = new RegInfoList(5561);
            InitStaticReg("Communications Status", "Comm", 5559, 1, 8, RegCategories.REG_BINARY_STAT);
            InitStaticReg("Communications Status Filtered", "CommF", 5560, 1, 9, RegCategories.REG_BINARY_STAT);
            for (int r = 0; r < RegInfos.Length; r++)
            InitStaticReg("Not available", "R" + r, r, 4, RegisterTypes.INT32, RegCategories.REG_UNDEF);
        }

        private void InitMBRegInfo()
        {
            if (MBRegInfos != null) return;
            MBRegInfos = new MBRegInfoList(NumRegs);
            for (int r = 0; r < NumRegs; r++)
            MBRegInfos[r] = new RegInfoModbus(0, 0, 0, 0);
        }
    }
}
