/*
 * Drives a DevION device in two ways. The constructor picks parallel realtime register, unit and
 * prefix tables, then starts a repeating poll of register 26143, whose callback watches an
 * aggregate setup counter. When that counter changes and no ION reads are pending,
 * AggSetupCallback flags every manager for re-reading and waits on register 26139;
 * SetupDoneCallback then resumes the 26143 poll. Wave autosave is a separate chain:
 * WaveAutosaveRead writes a position into eight registers and requests them, and WaveSaveCallback
 * then gathers eight channels and saves them. Many members cast D to DDIION, so any other DDI type
 * throws InvalidCastException there.
 */
using System;

using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Driver.SEA {
  public class DevION : Device {
    /// <summary>
    /// Last aggregate setup counter read from register 26143. -1 means none has been seen yet, and
    /// -2 means the next pass only stores the current counter, with no log and no manager re-read.
    /// </summary>
    public int AggSetupCtr = -1;
    /// <summary>
    /// Copy of each manager's MgrAggSetupCtr, taken just before all managers are flagged for
    /// re-reading and sized to MgrCnt at that moment.
    /// </summary>
    private int[] PrevMgrSetupCtrs;
  
    #region Constructors
    public DevION(DDI D) : base(D) {
      this.D = D;

      // The callback is hooked before the first poll, so the first reading of 26143 already starts
      // the counter check loop.
      D.Regs[26143].CallBack += new DDICallback(AggSetupCallback);
      D.Regs[26143].Poll();

      // Default realtime list. rt, rtu and rtp are parallel, so index 3 pairs entry 16 with W and
      // kilo, and all three must keep 18 entries in the same order.
      int[] rt = new int[] {3, 8, 12, 16, 20, 24, 25, 26, 30, 31, 77, 82, 87, 92, 97, 102, 117, 122};

      // Create realtime units and prefixes
      Base.Datatypes.Enums.StandardUnitEnum[] rtu = new Base.Datatypes.Enums.StandardUnitEnum[] {
                                                                  Base.Datatypes.Enums.StandardUnitEnum.V,
                                                                  Base.Datatypes.Enums.StandardUnitEnum.A,
                                                                  Base.Datatypes.Enums.StandardUnitEnum.A,
                                                                  Base.Datatypes.Enums.StandardUnitEnum.W,
                                                                  Base.Datatypes.Enums.StandardUnitEnum.var,
                                                                  Base.Datatypes.Enums.StandardUnitEnum.VA,
                                                                  Base.Datatypes.Enums.StandardUnitEnum.Unitless,
                                                                  Base.Datatypes.Enums.StandardUnitEnum.Unitless,
                                                                  Base.Datatypes.Enums.StandardUnitEnum.Unitless,
                                                                  Base.Datatypes.Enums.StandardUnitEnum.Unitless,
                                                                  Base.Datatypes.Enums.StandardUnitEnum.Wh,
                                                                  Base.Datatypes.Enums.StandardUnitEnum.Wh,
                                                                  Base.Datatypes.Enums.StandardUnitEnum.Wh,
                                                                  Base.Datatypes.Enums.StandardUnitEnum.Wh,
                                                                  Base.Datatypes.Enums.StandardUnitEnum.Wh,
                                                                  Base.Datatypes.Enums.StandardUnitEnum.varh,
                                                                  Base.Datatypes.Enums.StandardUnitEnum.Unitless,
                                                                  Base.Datatypes.Enums.StandardUnitEnum.Unitless
                                                                 };
      Base.Datatypes.Enums.QuantityPrefixEnum[] rtp = new Base.Datatypes.Enums.QuantityPrefixEnum[] {
                                                                  Base.Datatypes.Enums.QuantityPrefixEnum.none,
                                                                  Base.Datatypes.Enums.QuantityPrefixEnum.none,
                                                                  Base.Datatypes.Enums.QuantityPrefixEnum.none,
                                                                  Base.Datatypes.Enums.QuantityPrefixEnum.kilo,
                                                                  Base.Datatypes.Enums.QuantityPrefixEnum.kilo,
                                                                  Base.Datatypes.Enums.QuantityPrefixEnum.kilo,
                                                                  Base.Datatypes.Enums.QuantityPrefixEnum.none,
                                                                  Base.Datatypes.Enums.QuantityPrefixEnum.none,
                                                                  Base.Datatypes.Enums.QuantityPrefixEnum.none,
                                                                  Base.Datatypes.Enums.QuantityPrefixEnum.none,
                                                                  Base.Datatypes.Enums.QuantityPrefixEnum.kilo,
                                                                  Base.Datatypes.Enums.QuantityPrefixEnum.kilo,
                                                                  Base.Datatypes.Enums.QuantityPrefixEnum.kilo,
                                                                  Base.Datatypes.Enums.QuantityPrefixEnum.kilo,
                                                                  Base.Datatypes.Enums.QuantityPrefixEnum.kilo,
                                                                  Base.Datatypes.Enums.QuantityPrefixEnum.kilo,
                                                                  Base.Datatypes.Enums.QuantityPrefixEnum.none,
                                                                  Base.Datatypes.Enums.QuantityPrefixEnum.none
                                                                 };

      // When register 4 reports the name "Not available", a shorter 13-entry set of parallel
      // tables replaces the defaults, again matched by index; for example, the last entry 16 pairs
      // with W and kilo.
      if (D.Regs[4].Info.Name == "Not available") {
        rt = new int[] {
                         0,
                         1,
                         2,
                         3,
                         5,
                         6,
                         7,
                         8,
                         9,
                        10,
                        11,
                        12,
                        16
                       };
        rtu = new Base.Datatypes.Enums.StandardUnitEnum[] {
                         Base.Datatypes.Enums.StandardUnitEnum.V,
                         Base.Datatypes.Enums.StandardUnitEnum.V,
                         Base.Datatypes.Enums.StandardUnitEnum.V,
                         Base.Datatypes.Enums.StandardUnitEnum.V,
                         Base.Datatypes.Enums.StandardUnitEnum.A,
                         Base.Datatypes.Enums.StandardUnitEnum.A,
                         Base.Datatypes.Enums.StandardUnitEnum.A,
                         Base.Datatypes.Enums.StandardUnitEnum.A,
                         Base.Datatypes.Enums.StandardUnitEnum.A,
                         Base.Datatypes.Enums.StandardUnitEnum.A,
                         Base.Datatypes.Enums.StandardUnitEnum.A,
                         Base.Datatypes.Enums.StandardUnitEnum.A,
                         Base.Datatypes.Enums.StandardUnitEnum.W
                       };
        rtp = new Base.Datatypes.Enums.QuantityPrefixEnum[] {
                         Base.Datatypes.Enums.QuantityPrefixEnum.none,
                         Base.Datatypes.Enums.QuantityPrefixEnum.none,
                         Base.Datatypes.Enums.QuantityPrefixEnum.none,
                         Base.Datatypes.Enums.QuantityPrefixEnum.none,
                         Base.Datatypes.Enums.QuantityPrefixEnum.none,
                         Base.Datatypes.Enums.QuantityPrefixEnum.none,
                         Base.Datatypes.Enums.QuantityPrefixEnum.none,
                         Base.Datatypes.Enums.QuantityPrefixEnum.none,
                         Base.Datatypes.Enums.QuantityPrefixEnum.none,
                         Base.Datatypes.Enums.QuantityPrefixEnum.none,
                         Base.Datatypes.Enums.QuantityPrefixEnum.none,
                         Base.Datatypes.Enums.QuantityPrefixEnum.none,
                         Base.Datatypes.Enums.QuantityPrefixEnum.kilo
                       };
      }

      // Create and set graph ranges for realtime data
      bool setup = false;
      // Realtime is filled only when it is null or empty, so a list already on the device keeps
      // its own units and prefixes, while MinMax below always takes the chosen rt.
      if (Realtime == null) {
        setup = true;
      } else if (Realtime.Length == 0) {
        setup = true;
      }
      if (setup) {
        Realtime = rt;
        RealtimeUnits = rtu;
        RealtimeQuantityPrefixes = rtp;
      }

      MinMax = rt;
    }

    #endregion Constructors

    #region WavePosition

    /// <summary>
    /// Mode 1 in the bus configuration returns 0; every other mode returns the fixed register
    /// 0x6572.
    /// </summary>
    public override int WavePositionReg() {
      SEAbusConfig PC = D.P.Config;
      if (PC.Mode == 1) { return 0; }

      return 0x6572;
    }
    
    // "Auto save" wave in ION uses 8 registers.
    // We need to read them all before saving the data
    public override void WaveAutosaveRead(int Pos) {
      SEAbusConfig PC = D.P.Config;
      // In mode 1 nothing is written or requested, so WaveSaveCallback never runs for this call.
      if(PC.Mode == 1) { return; }

      DDICallback Done = new DDICallback(WaveSaveCallback);

      int[] ra = new int[] {0x658D, 0x6594, 0x659B,
                            0x65A2, 0x65A9, 0x65B0,
                            0x65B7, 0x65BE             };
      
      // Each of the eight registers gets Pos through both setters, the plain one and the one
      // taking 4, before any of them is requested.
      for (int regi = 0;  regi < 8;  regi++) {
        D.Regs[ra[regi]].OutValueSetUInt((uint)Pos);
        D.Regs[ra[regi]].OutValueSetUInt(4,(uint)Pos);
      }

      // All eight registers are requested as one list with WaveSaveCallback as the completion,
      // which does the actual saving.
      D.CBRequestList(ra,Done,false);
    }

    public void WaveSaveCallback(object o, EventArgs ea) {
      // Channels 1 to 8 of wave index 0 go into slots 0 to 7, one slot for each autosave register.
      double[][] wa = new double[8][];

      wa[   0] = D.WaveData(0,1);
      wa[   1] = D.WaveData(0,2);
      wa[   2] = D.WaveData(0,3);
      wa[   3] = D.WaveData(0,4);
      wa[   4] = D.WaveData(0,5);
      wa[   5] = D.WaveData(0,6);
      wa[   6] = D.WaveData(0,7);
      wa[   7] = D.WaveData(0,8);

      ((DDIION)D).LastPhaseRead = 0;

      double start_time   = D.WaveStartTime(   0); // we want the start of
      double trigger_time = D.WaveTriggerTime( 0); // these all to match up so
      double end_time     = D.WaveEndTime(     0); // use the same index.
      // Saves the eight channels with the index-0 times and fixed cause and description texts.
      WaveSave(wa,start_time,trigger_time,end_time,
                             "Event that caused waveform trigger",
                             "Waveform auto-saved");
    }

    #endregion WavePosition

    /// <summary>
    /// Reports whether any ION read flag in IONInfoRW is still set. Manager flags are checked
    /// first, then, for each module, the module, input, output and setup flags. An output or setup
    /// entry counts whether its value flag or its enum flag is set.
    /// </summary>
    private bool IONReadingFlagged() { 
      // Manager flags are scanned up to HManager.Length outside the try, so an exception here
      // reaches the caller.
      for (int ti= 0; ti<((DDIION)D).IONInfo.HManager.Length; ti++) {
        if (((DDIION)D).IONInfoRW.ReadMgr[ti]) { return true; }
      }
      // In the module scan, a null HOutput or HSetup entry skips its flag arrays. Any exception
      // ends the scan, and the method returns false as if nothing were flagged.
      try {
        for (int mi = 0;  mi < ((DDIION)D).IONInfo.ModCnt; mi++) {
          if (((DDIION)D).IONInfoRW.ReadMod[mi]) { return true; }

          if (((DDIION)D).IONInfoRW.ReadIReg[mi]) { return true; }

          if (((DDIION)D).IONInfo.HOutput[mi] != null) {
            for (int oi = 0;  oi < ((DDIION)D).IONInfo.HOutput[mi].Length; oi++) {
              if (((DDIION)D).IONInfoRW.ReadOReg[mi][oi] || ((DDIION)D).IONInfoRW.ReadORegEnum[mi][oi]) { return true; }
            }
          }

          if (((DDIION)D).IONInfo.HSetup[mi] != null) {
            for (int si = 0; si < ((DDIION)D).IONInfo.HSetup[mi].Length; si++) {
              if (((DDIION)D).IONInfoRW.ReadSReg[mi][si] || ((DDIION)D).IONInfoRW.ReadSRegEnum[mi][si]) { return true; }
            }
          }
        }
      } catch(Exception ex) { ex.ToString(); }

      return false;
    }

    /// <summary>
    /// Runs each time 26143 is read and normally re-polls it at the end, forming a loop. The
    /// counter is compared only when 26139 holds a valid value or no ION read is flagged, so
    /// pending reads delay the check until a later pass.
    /// </summary>
    public void AggSetupCallback(object o, System.EventArgs ea) { 

      // The counter is read as a double and truncated to int.
      int  AggSetupCtrNow = (int) (D.Regs[26143].dValue());
      // 26139 counts as ready only while its value is valid; the re-read branch clears that flag
      // before polling the register.
      bool PollingUnReadItemsInAppList = (D.Regs[26139].ValueValid());
      bool ReadingFlagged = IONReadingFlagged();

      // This code refreshes all ION configuration if the configuration changes
      if (PollingUnReadItemsInAppList || !ReadingFlagged) {
        // Entered on the first pass (-1) or when the counter differs from the stored value. Trace
        // with counter 5 and no managers: the first pass logs, reloads the config when 26139 is
        // not valid, and stores -2. The second pass stores 5, and later passes that still read 5
        // do nothing but re-poll.
        if (AggSetupCtr == -1 || AggSetupCtrNow != AggSetupCtr) {
          // At -2 no log or manager poll happens, and the current counter is stored.
          if (AggSetupCtr != -2) {
            D.LogMsg("Feature Manager AggSetupCtr changed from " + AggSetupCtr + " to " + AggSetupCtrNow + ".\n" +
                     "So we now read all Manager AggSetupCtrs to find which changed.",DDI.LogType.IONInfo);

            // Read all managers and their AggSetupCtrs.
            PrevMgrSetupCtrs = new int[((DDIION)D).IONInfo.MgrCnt];
            // Poll stays false when MgrCnt is 0, which falls through to the reload branch instead
            // of waiting on 26139.
            bool Poll = false;
            for (int mgri = 0; mgri < ((DDIION)D).IONInfo.MgrCnt; ++mgri) {
              // Copies each manager's current counter before its ReadMgr flag requests a re-read.
              PrevMgrSetupCtrs[mgri] = ((DDIION)D).IONInfo.MgrAggSetupCtr[mgri];
              Poll                 = true;
              ((DDIION)D).IONInfoRW.ReadMgr[mgri] = true;
            }

            // Setup to read a flag telling when the reads are done, then read all managers.

            if (Poll) {   
              D.Regs[26139].CallBack += new DDICallback(SetupDoneCallback);   // Define a callback
              D.Regs[26139].ValueSet = false; // Clear valid bit so the setup done reg will not be read yet
              D.Regs[26139].Poll();           // Get it on the to-read list
              AggSetupCtr = AggSetupCtrNow;   // done here so we do not come back in
              // Returning here skips the 26143 poll at the end of the method; SetupDoneCallback
              // restarts that poll once 26139 is read.
              return;// when done (26139), go to callback below
            }
            // Reached only when there are no managers; the reload is skipped while 26139 holds a
            // valid value.
            if(!PollingUnReadItemsInAppList) { ((DDIION)D).ReloadConfig(); }
          }

          // Alternates between the marker and a real counter: coming from -1 or a stored counter
          // it becomes -2, and coming from -2 it becomes the current counter.
          AggSetupCtr = (AggSetupCtr == -2) ? AggSetupCtrNow : -2;
        }
      }
      // Every path except the manager re-read ends here, keeping 26143 on the poll list.
      D.Regs[26143].Poll();
    }

    /// <summary>
    /// Unhooks itself so it runs once per re-read. The removal matches because delegates with the
    /// same target and method compare equal.
    /// </summary>
    public void SetupDoneCallback(object o, System.EventArgs ea) {
      D.Regs[26139].CallBack -= new DDICallback(SetupDoneCallback);
      D.Regs[26143].Poll(); // make sure it is polled
      return;
    }

  } // end class

} // end namespace
