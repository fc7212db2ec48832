/*
 * Fills a shared index-keyed table of register descriptions once, then builds register objects
 * bound to this instance from them.
 */
using System;




namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDIPRM : DDI
    {
        #region Static implementation (only used once per service port instance)





        public static void InitStaticReg(string Name, string DDEName, int R, 
            ushort Size, ushort Type, RegCategories Cat)
        {
            // Only the first call per index stores a description; later duplicates are ignored.
            if (RegInfos[R] == null)
            {
                RegisterInfo _s=new RegisterInfo(Name, DDEName, 
                    Size, Type, Cat);
                RegInfos[R] = _s;
            }
        }

        #endregion

        #region DDI implements

        public void InitReg(int R)
        {
            // Call InitStaticReg for R first, or RegInfos[R] may still be null here.
            Register _pRegister = new Register(RegInfos[R], this);
            Regs[R] = _pRegister;
            _pRegister.RegID = R;
        }

        #endregion
    }
}
