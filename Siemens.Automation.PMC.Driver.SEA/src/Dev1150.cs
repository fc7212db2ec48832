/*
 * Device variant whose wave members are all empty except WavePositionReg, which always returns the
 * fixed register 0x013A. The constructor only hands the DDI to the base and stores it.
 */
using System;

using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Driver.SEA {
  public class Dev1150 : Device {
    #region Constructors
    public Dev1150(DDI D) : base(D) {
      this.D = D;
    }
    #region waving
    public override void WaveAutoSaveStart() { }

    public override int WavePositionReg() { return 0x013A; }

    public void WaveAutosaveCallback(object o, System.EventArgs ea) { }

    public override void WaveAutosaveRead(int Buffer) { }

    private void WaveSaveCallback(object o, System.EventArgs ea) { }
    #endregion waving
    #endregion Constructors
  } // end class

} //end namespace
