/*
 * Keeps a static table of register descriptions, filled once per index, and builds this instance's
 * register objects from the entries that InitStaticReg stored.
 */
using System;
using System.Runtime.CompilerServices;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Util;
using log4net;

namespace Siemens.Automation.PMC.Driver.SEA
{
    [Serializable()]
    public partial class DDI9250: DDI
    {
        private const int NUMREGS_PER_SETPOINT = 6;


        public static void InitStaticReg(string Name, string DDEName, int R, ushort Size, ushort Type, RegCategories Cat)
        {
            // The first description stored for an index wins, and later calls for that index are
            // ignored.
            if (RegInfos[R] == null)
            {
                RegisterInfo rI = new RegisterInfo(Name, DDEName, Size, Type, Cat);
                RegInfos[R] = rI;
            }
        }

        public void InitReg(int R)
        {
            Register Reg = new Register(RegInfos[R], this);
        Regs[R] = Reg;
            // Tags the register with its own table index.
            Reg.RegID = R;
        }
    }
}
