/*
 * Keeps a shared static table of register descriptions indexed by register number, from which each
 * instance builds its own register objects at the same index.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Base.Datatypes;
namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDINexus : DDI
    {
        static public void InitStaticReg(String Name, String DDEName, int R, ushort Size, ushort Type, RegCategories Cat)
        {
            // Only the first description stored for an index is kept; later calls for it do
            // nothing.
            if (RegInfos[R] == null)
            {
                RegisterInfo RI;
                RI = new RegisterInfo(Name, DDEName, Size, Type, Cat);
                RegInfos[R] = RI;
            }
        }
        static public void InitStaticReg(String Name, String DDEName, int R, ushort Size, ushort Type, RegCategories Cat, RegTypes RT)
        {
            if (RegInfos[R] == null)
            {
                RegisterInfo RI;
                RI = new RegisterInfo(Name, DDEName, Size, Type, Cat, RT);
                RegInfos[R] = RI;
            }
        }
        public void InitReg(int R)
        {
            Register Reg;
            // Built from the shared description and tied to this instance, then stored and tagged
            // with index R.
            Reg = new Register(RegInfos[R], this);
            Regs[R] = Reg;
            Reg.RegID = R;
        }


    }
}
