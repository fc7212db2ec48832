/*
 * Builds register descriptions and register objects: InitStaticReg stores shared info for an
 * index, and InitReg wraps the info at that same index in a Register tied to this driver.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Driver;
using DOM = Siemens.Automation.PMC.Base.DOM;


namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDISQDCM : DDI
    {



        static public void InitStaticReg(string Name, string DDEName, int R, 
            UInt16 Size, UInt16 Type, RegCategories Cat)
        {
            // The first call for an index wins, and later calls for it are ignored.
            if (RegInfos[R] == null)
            {
                RegisterInfo ri = new RegisterInfo(Name, DDEName, Size, Type, Cat);
                RegInfos[R] = ri;
            }
        }

        public void InitReg(int R)
        {
            Register aReg = new Register(RegInfos[R], this);
            Regs[R] = aReg;
            // The register records its own index.
            aReg.RegID = R;
        }

     }
}
