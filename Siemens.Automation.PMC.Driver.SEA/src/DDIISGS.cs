/*
 * Detects a step3 unit from register 60, registers each static register description once per
 * index, and creates per-instance registers bound to those descriptions, so InitReg uses whatever
 * InitStaticReg stored at the same index.
 */
using System;
using System.Messaging;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Driver.SEA
{
  #region DDI - SEA

  /// <summary>
  /// DDI Class
  /// </summary>
  [Serializable()]
  public partial class DDIISGS : DDI
  {
    
    private bool IsStep3()
    {
        // Check if Drive and Unit type identify step3
        if ((Regs[60].ValueValid()) &&
            (Short(Regs[60].Value) / 100 == 3))
            return true;
        return false;
    }

    /// <summary>
    /// Init static Register.
    /// </summary>
    public static void InitStaticReg(string Name, string DDEName, int R, ushort Size, ushort Type, RegCategories Cat)
    {
      // The first call for an index wins, and later calls with the same R leave the stored
      // description unchanged.
      if (RegInfos[R] == null)
      {
        RegisterInfo Reg = new RegisterInfo(Name, DDEName, Size, Type, Cat);
        RegInfos[R] = Reg;
      }
    }

    /// <summary>
    /// Init Register.
    /// </summary>
    public void InitReg(int R)
    {
      Register Reg = new Register(RegInfos[R], this);
      Regs[R] = Reg;
      // The register records its own index.
      Reg.RegID = R;
    }
  }

  #endregion
}
