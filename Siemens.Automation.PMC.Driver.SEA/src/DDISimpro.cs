using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Driver.SEA;
namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// Driver class
    /// </summary>
    public partial class DDISimpro : DDI
    {


        /// <summary>
        /// initialize static register info list
        /// </summary>
        /// <param name="Name">full register name</param>
        /// <param name="DDEName">DDE name of register</param>
        /// <param name="R">register number</param>
        /// <param name="Size">size</param>
        /// <param name="Type">type</param>
        /// <param name="Cat">categories</param>
        public static void InitStaticReg (String Name, String DDEName, int R, ushort Size, ushort Type, RegCategories Cat)
        {
            // Only the first call for a given register number fills the shared table; later calls
            // with the same R leave the existing entry unchanged, so the first definition wins.
            if (RegInfos[R] == null)
            {
                RegisterInfo Inf = new RegisterInfo (Name, DDEName, Size, Type, Cat);
                RegInfos[R] = Inf;
            }
        }
        /// <summary>
        /// Initialize new registers
        /// </summary>
        /// <param name="R">register number</param>
        public void InitReg (int R)
        {
            // RegInfos[R] must already hold an entry, since every instance builds its register
            // from that shared info and keeps a reference to itself as owner.
            Register Reg = new Register (RegInfos[R], this);
            Regs[R] = Reg;
            // RegID is set after the register is stored, so it always matches its slot R in Regs.
            Reg.RegID = R;
        }
    }
}
