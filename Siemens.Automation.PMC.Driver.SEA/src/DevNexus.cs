/*
 * Sets up a DevNexus device. The constructor fills Realtime with a fixed 14-entry register list
 * only when no list is present, sets no units or prefixes, and always sets MinMax to an identical
 * but separate array. The wave position register is 0, and every wave, autosave and setup callback
 * is empty.
 */
using System;

using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Driver.SEA {
  public class DevNexus : Device {
    #region Constructors
    public DevNexus(DDI D) : base(D) {
      this.D = D;

      // Create and set graph ranges for realtime data
      int[] rt = new int[] { 61, 62, 63, 65, 66, 67, 70, 71, 72, 76, 80, 84, 85, 89 };
      bool setup = false;
      if (Realtime == null) { setup = true; } else if (Realtime.Length == 0) { setup = true; }
      if (setup) { Realtime = rt; }

      int[] mm = new int[] { 61, 62, 63, 65, 66, 67, 70, 71, 72, 76, 80, 84, 85, 89 };
      MinMax = mm;
    }
    #endregion Constructors

    #region WavePosition
    public override int WavePositionReg() { return 0; }

    // wave autosaving is not applicable to the NEXUS.
    public override void WaveAutosaveRead(int Pos) { }
    public void WaveSaveCallback(object o, EventArgs ea) { }


    public void AggSetupCallback(object o, System.EventArgs ea) { }

    public void SetupDoneCallback(object o, System.EventArgs ea) { }

    #endregion WavePosition

  } // end class


} // end namespace
