using System;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Driver.SEA
{
    [Serializable]
    public partial class DDIS7IO : DDI
    {
        //驱动和DDE的静态寄存器列表,有几路连接就有几个这样的static变
        //驱动和DDE的共用更新列表
        //驱动和DDE的附加更新消息列表
        /// <summary>
        /// Creates the shared description for slot R only when that slot is still null, so later
        /// calls with the same R keep the first description and ignore their arguments.
        /// </summary>
        public static void InitStaticReg(String Name, String DDEName, int R, UInt16 Size, UInt16 Type, RegCategories Cat)
        {
            if (RegInfos[R] == null)
            {
                RegisterInfo RegInfo = new RegisterInfo(Name, DDEName, Size, Type, Cat);
                RegInfos[R] = RegInfo;
            }
        }

        public void InitReg(int R)
        {
            // Every connection's register for slot R is built from the one shared description, so
            // RegInfos[R] should already be filled by InitStaticReg.
            Register NewReg = new Register(RegInfos[R], this);
            Regs[R] = NewReg;
            // The register's ID is its slot index R.
            NewReg.RegID = R;
        }

    }
}
