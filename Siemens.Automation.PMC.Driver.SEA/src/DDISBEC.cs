/*
 * Stores register metadata once per index in the static RegInfos table, then builds per-instance
 * Register objects from it, so InitStaticReg must run for an index before InitReg.
 */
namespace Siemens.Automation.PMC.Driver.SEA
{
    using System;
    using System.Runtime.Remoting;

    public partial class DDISBEC : DDI
    {

        public static void InitStaticReg(string Name, string DDEName, int R, ushort Size, ushort Type, RegCategories Cat)
        {
            // A repeated call for the same index keeps the first metadata and ignores the new
            // values.
            if (RegInfos[R] == null)
            {
              RegisterInfo r = new RegisterInfo(Name, DDEName, Size, Type, Cat);
              RegInfos[R] = r;
            }
        }

        public void InitReg(int R)
        {
            Register r = new Register(RegInfos[R], this);
            // Overwrites any register already at this index.
            Regs[R] = r;
            r.RegID = R;
        }
    }
}
