/*
 * Builds the device's registers in two stages: InitStaticReg fills the class-wide RegInfos table
 * with one RegisterInfo per index, then InitReg wraps that shared entry in a Register held in this
 * instance's Regs. InitReg reads RegInfos[R], so that index must be filled first.
 */
using System;
using log4net;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Driver.SEA;






namespace Siemens.Automation.PMC.Driver.SEA
{
  public partial class DDIQuad4: DDI
  {

      //pointer to the global Reginfo object definition for each PSI packet                                                        
    //pointer to a PSI packet type                                                        



      public static void InitStaticReg(string Name, string DDEName, int R,
                          ushort Size, ushort Type, RegCategories Cat)
      {
        // The first definition for an index wins, and a later call with the same R changes
        // nothing.
        if (RegInfos[R] == null)                            //not yet defined
        {
          RegisterInfo Reg = new RegisterInfo(Name, DDEName, Size, Type, Cat);
          RegInfos[R] = Reg;
        }
      }
      //=========================================================================================
      // InitReg()
      //=========================================================================================
      public new void InitReg(int R)
      {
        Register RegPt = new Register(RegInfos[R], this);
        Regs[R] = RegPt;
        // Stores the index on the register, matching its slot in Regs.
        RegPt.RegID = R;
      }

    }

}
