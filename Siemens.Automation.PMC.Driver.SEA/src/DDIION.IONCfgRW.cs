/*
 * Saves one device's ION configuration to SQL Server tables inside one transaction and keeps
 * per-device read flags and pending-write queues. DBWrite first deletes every row for the device
 * in seven tables, then inserts managers, their owned handles, modules, and each module's inputs,
 * outputs, setups and setup enum strings. It finishes with COMMIT, or ROLLBACK if an error reaches
 * the outer handler. IONCfgRW sizes its flag arrays from the manager and module counts and
 * per-module handle arrays, and stores write requests as entry objects in synchronized FIFO
 * queues. DeleteConfig resets those flags and queues.
 */
using System.Xml.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Globalization;



namespace Siemens.Automation.PMC.Driver.SEA {

    public partial class DDIION : DDI {
      /// <summary>
      /// The values are backed by ushort and numbered from zero in declaration order, so Char is 0,
      /// Other is 14 and TClearM_ION is 40.
      /// </summary>
      public enum DataTypes : ushort {
        Char,
          UChar,
          Short,
          UShort,
          Int,
          UInt,
          String,
          UString,
          TDiscrete,
          TFilter,
          Float,
          Double,
          TBitField,
          TimeType,
          Other,
          /// <summary>
          /// Other is already 14, so the explicit 15 continues the sequence without a gap, and the
          /// members after it count on from 15.
          /// </summary>
          TMgr_ION =   15,
          TDebug_ION,
          TTime_ION,
          TPF_ION,
          TMod_ION,
          TFloat0_ION,
          TBool_ION,
          TNumeric_ION,
          TVoid_ION,
          TWave_ION,
          TWaveState_ION,
          TEvent_ION,
          TTimeStamp_ION,
          TSS_ION,
          TSnap_ION,
          TSnapTime_ION,
          TDString_ION,
          TCalendar_ION,
          TProfile_ION,
          TProfileLabels_ION,
          TStringArray_ION,
          TNumericArray_ION,
          TCorrectionData_ION,
          TClearH_ION,
          TClearD_ION,
          TClearM_ION,
      };

      public partial class IONCfg {
        /// <summary>
        /// Returns true only when COMMIT runs, and false after a ROLLBACK. Every statement runs
        /// through the one cmd, so cmd must already have its connection, and the transaction text
        /// it sends covers all later statements. Rows are keyed by DevID, and the Number columns
        /// hold array positions, not handles.
        /// </summary>
        public bool DBWrite(int DevID, SqlConnection db, SqlCommand cmd, bool NoConstraint) {
            int mgr, ownCnt, own, mod, inputCnt, outputCnt, setupCnt, input, cls, pad, output, pos, setup, enumCnt, setupEnum, enumIdx;
            bool result;

            // Any exception not caught by one of the inner handlers below lands in the outer
            // catch, which rolls back everything done since BEGIN TRANSACTION.
            try {
              // The transaction is opened as plain SQL text on cmd's connection, so the deletes
              // and inserts that follow either all commit together or all roll back together.
              cmd.CommandText = "BEGIN TRANSACTION";
              cmd.ExecuteNonQuery();

              // Initial cleanup of manager/module/enum tables
              try {
                //Add new fiels to old databases
                cmd.CommandText = "ALTER TABLE SEA_IONManagers ADD Number int, Label varchar(100), Capacity int, Class int, UsedCnt int, SetupCtr int";
                // These statements run in order, and the first one that throws ends the block, so
                // a later statement runs only if every earlier one succeeded. The error is
                // swallowed and the save continues.
                cmd.ExecuteNonQuery();
                cmd.CommandText = "ALTER TABLE SEA_IONMgrOwns ADD Number int";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "ALTER TABLE SEA_IONModules ADD Number int, Label varchar(100), InputCnt int, OutputCnt int, SetupCnt int, SetupCtr int";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "ALTER TABLE SEA_IONModInputs ADD Number int, Name varchar(100), MinCnt int, MaxCnt int, EFlag int, Class1 int, Class2 int, Class3 int, Class4 int, Class5 int, Class6 int, Class7 int, Class8 int, Class9 int, Class10 int";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "ALTER TABLE SEA_IONModOutputs ADD Number int, Name varchar(100), Label varchar(100), Class int, ONName varchar(100), ONLabel varchar(100), OFFName varchar(100), OFFLabel varchar(100)";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "ALTER TABLE SEA_IONModSetups ADD Number int, Name varchar(100), Label varchar(100), Class int, ONName varchar(100), ONLabel varchar(100), OFFName varchar(100), OFFLabel varchar(100), MinCnt float, MaxCnt float, EnumCnt int";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "CREATE TABLE SEA_IONRegEnums (DeviceID int, Number int, HModule int, HSetup int, EnumIndex int, EnumStr varchar(100))";
                cmd.ExecuteNonQuery();
              } catch (Exception ex) { ex.ToString(); }

              try {
                // With NoConstraint set, the device foreign keys are dropped for the whole save.
                // They are added again just before COMMIT. A key that does not exist is
                // skipped, and the remaining drops in this block still run.
                if (NoConstraint == true) {
                  cmd.CommandText = "ALTER TABLE SEA_IONManagers DROP CONSTRAINT FK_SEA_IONManagers_SEA_Devices";
                  try { cmd.ExecuteNonQuery(); } catch (Exception ex) { ex.ToString(); }
                  cmd.CommandText = "ALTER TABLE SEA_IONMgrOwns DROP CONSTRAINT FK_SEA_IONMgrOwns_SEA_Devices";
                  try { cmd.ExecuteNonQuery(); } catch (Exception ex) { ex.ToString(); }
                  cmd.CommandText = "ALTER TABLE SEA_IONModInputs DROP CONSTRAINT FK_SEA_IONModInputs_SEA_Devices";
                  try { cmd.ExecuteNonQuery(); } catch (Exception ex) { ex.ToString(); }
                  cmd.CommandText = "ALTER TABLE SEA_IONModOutputs DROP CONSTRAINT FK_SEA_IONModOutputs_SEA_Devices";
                  try { cmd.ExecuteNonQuery(); } catch (Exception ex) { ex.ToString(); }
                  cmd.CommandText = "ALTER TABLE SEA_IONModSetups DROP CONSTRAINT FK_SEA_IONModSetups_SEA_Devices";
                  try { cmd.ExecuteNonQuery(); } catch (Exception ex) { ex.ToString(); }
                  cmd.CommandText = "ALTER TABLE SEA_IONModules DROP CONSTRAINT FK_SEA_IONModules_SEA_Devices";
                  try { cmd.ExecuteNonQuery(); } catch (Exception ex) { ex.ToString(); }
                  cmd.CommandText = "ALTER TABLE SEA_IONRegEnums DROP CONSTRAINT FK_SEA_IONRegEnums_SEA_Devices";
                  try { cmd.ExecuteNonQuery(); } catch (Exception ex) { ex.ToString(); }
                }
              } catch (Exception ex) { ex.ToString(); }

              // Every existing row for this device is removed before anything is inserted, so a
              // save replaces the stored configuration and does not add to it. Because this runs
              // inside the transaction, a rollback brings the old rows back.
              cmd.CommandText = "DELETE FROM SEA_IONManagers WHERE DeviceID = " + DevID;
              cmd.ExecuteNonQuery();

              cmd.CommandText = "DELETE FROM SEA_IONMgrOwns WHERE DeviceID = " + DevID;
              cmd.ExecuteNonQuery();

              cmd.CommandText = "DELETE FROM SEA_IONModules WHERE DeviceID = " + DevID;
              cmd.ExecuteNonQuery();

              cmd.CommandText = "DELETE FROM SEA_IONModInputs WHERE DeviceID = " + DevID;
              cmd.ExecuteNonQuery();

              cmd.CommandText = "DELETE FROM SEA_IONModOutputs WHERE DeviceID = " + DevID;
              cmd.ExecuteNonQuery();

              cmd.CommandText = "DELETE FROM SEA_IONModSetups WHERE DeviceID = " + DevID;
              cmd.ExecuteNonQuery();

              cmd.CommandText = "DELETE FROM SEA_IONRegEnums WHERE DeviceID = " + DevID;
              cmd.ExecuteNonQuery();

              // The device-wide setup counter is stored on the device's own row, not in the ION
              // tables.
              cmd.CommandText = "UPDATE SEA_Devices SET AggSetupCtr=" + AggSetupCtr + " WHERE DeviceID=" + DevID;
              cmd.ExecuteNonQuery();

              // Write Manager Information
              for (mgr = 0; mgr < MgrCnt; mgr++) {
                  // A null owned-handle array counts as zero. The manager row then stores UsedCnt
                  // 0, and the loop below writes no owned-handle rows for it.
                  ownCnt = 0;
                  if (HMgrOwn[mgr] != null)
                      ownCnt = HMgrOwn[mgr].Length;

                  // cmd is reused for every statement, so the parameters left from the previous
                  // insert are cleared first. A null name or label is sent as an empty string.
                  cmd.Parameters.Clear();
                  cmd.Parameters.AddWithValue("@Name", (object)MgrNames[mgr] ?? string.Empty);
                  cmd.Parameters.AddWithValue("@Label", (object)MgrLabels[mgr] ?? string.Empty);
                  // Number is the loop index and Handle comes from HManager. For example, manager
                  // 2 that owns three handles gets Number 2 and UsedCnt 3.
                  cmd.CommandText = "INSERT INTO SEA_IONManagers (DeviceID, Number, Handle, Name, Label, Capacity, Class, UsedCnt, SetupCtr) VALUES ("
                      + DevID + ", " + mgr + ", " + HManager[mgr] + ", @Name, @Label, " + MgrCap[mgr] + ", " + MgrClass[mgr] + ", " + ownCnt + ", " + MgrAggSetupCtr[mgr] + ")";
                  cmd.ExecuteNonQuery();

                  for (own = 0; own < ownCnt; own++) {
                      // Each owned handle is linked to its manager through the manager's handle,
                      // not its index, and Number is its position in that manager's list. No
                      // parameters are needed, so the ones left over from the manager insert are
                      // not used.
                      cmd.CommandText = "INSERT INTO SEA_IONMgrOwns (DeviceID, Number, HManager, Handle) VALUES ("
                          + DevID + ", " + own + ", " + HManager[mgr] + ", " + HMgrOwn[mgr][own] + ")";
                      cmd.ExecuteNonQuery();
                  }
              }

              // Write Module Information
              for (mod = 0; mod < ModCnt; mod++) {
                    // The counts are reset for each module, so a module with null arrays stores
                    // zero counts.
                    inputCnt = 0;
                    outputCnt = 0;
                    setupCnt = 0;

                    // If reading one of these arrays throws, the remaining lines in this block are
                    // skipped and their counts stay at zero.
                    try {
                        if (HInput[mod] != null) inputCnt = HInput[mod].Length;
                        if (HOutput[mod] != null) outputCnt = HOutput[mod].Length;
                        if (HSetup[mod] != null) setupCnt = HSetup[mod].Length;
                    } catch (Exception ex) { ex.ToString(); }

                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@Name", (object)ModNames[mod] ?? string.Empty);
                    cmd.Parameters.AddWithValue("@Label", (object)ModLabels[mod] ?? string.Empty);
                    // The online flag is stored as 1 or 0.
                    cmd.CommandText = "INSERT INTO SEA_IONModules (DeviceID, Number, Handle, Online, ModClass, Name, Label, InputCnt, OutputCnt, SetupCnt, SetupCtr) VALUES ("
                        + DevID + ", " + mod + ", " + HModule[mod] + ", " + (ModOnline[mod] ? 1: 0) + ", " + ModClass[mod] + ", @Name, @Label, " + inputCnt + ", " + outputCnt + ", " + setupCnt + ", " + ModSetupCtr[mod] + ")";
                    cmd.ExecuteNonQuery();


                    // Write Ion Input Information
                    if (HInput[mod] != null) {
                        // Each input is inserted inside its own try. A failing row is skipped
                        // without a rollback, and the remaining inputs and the rest of the save
                        // carry on.
                        for (input = 0; input < HInput[mod].Length; input++) {
                            try {
                                StringBuilder strClasses = new StringBuilder();
                                // The table has exactly ten class columns. The class values are
                                // written first, then the list is padded with zeros up to ten. For
                                // example, classes {3, 7} give ", 3, 7, 0, 0, 0, 0, 0, 0, 0, 0".
                                // With more than ten classes the value list no longer matches the
                                // column list, so the insert throws and that input is skipped.
                                for (cls = 0; cls < HIRegClass[mod][input].Length; cls++)
                                    strClasses.Append(", " + HIRegClass[mod][input][cls].ToString());
                                for (pad = HIRegClass[mod][input].Length; pad < 10; pad++)
                                    strClasses.Append(", 0");

                                cmd.Parameters.Clear();
                                cmd.Parameters.AddWithValue("@Name", (object)HIRegNames[mod][input] ?? string.Empty);
                                cmd.CommandText = "INSERT INTO SEA_IONModInputs (DeviceID, Number, HModule, Handle, Name, MinCnt, MaxCnt, EFlag, "
                                    + "Class1, Class2, Class3, Class4, Class5, Class6, Class7, Class8, Class9, Class10) VALUES ("
                                    + DevID + ", " + input + ", " + HModule[mod] + ", " + HInput[mod][input] + ", @Name, " + HIRegMin[mod][input] + ", " + HIRegMax[mod][input] + ", " + HIRegEFlag[mod][input] + strClasses.ToString() + ")";

                                cmd.ExecuteNonQuery();
                            } catch (Exception ex) { ex.ToString(); }
                        }
                    }

                    // Write Ion Output Information
                    if (HOutput[mod] != null) {
                        // Each output gets its own try, so one failing output does not stop the
                        // others. A failed insert is retried once in the catch below.
                        for (output = 0; output < HOutput[mod].Length; output++) {
                            try {
                                cmd.Parameters.Clear();
                                cmd.Parameters.AddWithValue("@Name", (object)HORegNames[mod][output] ?? string.Empty);
                                cmd.Parameters.AddWithValue("@Label", (object)HORegLabels[mod][output] ?? string.Empty);
                                cmd.Parameters.AddWithValue("@ONName", (object)HORegONName[mod][output] ?? string.Empty);
                                cmd.Parameters.AddWithValue("@ONLabel", (object)HORegONLabel[mod][output] ?? string.Empty);
                                cmd.Parameters.AddWithValue("@OFFName", (object)HORegOFFName[mod][output] ?? string.Empty);
                                cmd.Parameters.AddWithValue("@OFFLabel", (object)HORegOFFLabel[mod][output] ?? string.Empty);
                                cmd.CommandText = "INSERT INTO SEA_IONModOutputs (DeviceID, Number, HModule, Handle, Name, Label, Class, "
                                + "ONName, ONLabel, OFFName, OFFLabel) VALUES ("
                                + DevID + ", " + output + ", " + HModule[mod] + ", " + HOutput[mod][output] + ", @Name, @Label, " + HORegClass[mod][output] + ", "
                                + "@ONName, @ONLabel, @OFFName, @OFFLabel)";

                                cmd.ExecuteNonQuery();
                            } catch (Exception ex) {
                                ex.ToString();

                                // This is a hack to ensure that an apostrophe in the Label does not
                                // prevent a database save from working correctly
                                try {
                                    // Every apostrophe is removed from the label. The removed text
                                    // is stored back into HORegLabels, so the in-memory
                                    // configuration changes as well. After a removal, pos is
                                    // stepped back so the character that moved into that slot is
                                    // checked too; for example, "a''b" becomes "ab". A null label
                                    // throws here and the output is skipped.
                                    for (pos = 0; pos < HORegLabels[mod][output].Length; pos++) {
                                        if (HORegLabels[mod][output][pos] == '\'') {
                                            HORegLabels[mod][output] = HORegLabels[mod][output].Remove(pos, 1);
                                            pos--;
                                        }
                                    }


                                    // The retry builds the same insert with the changed label. If
                                    // it fails again, the error is swallowed and this output gets
                                    // no row.
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.AddWithValue("@Name", (object)HORegNames[mod][output] ?? string.Empty);
                                    cmd.Parameters.AddWithValue("@Label", (object)HORegLabels[mod][output] ?? string.Empty);
                                    cmd.Parameters.AddWithValue("@ONName", (object)HORegONName[mod][output] ?? string.Empty);
                                    cmd.Parameters.AddWithValue("@ONLabel", (object)HORegONLabel[mod][output] ?? string.Empty);
                                    cmd.Parameters.AddWithValue("@OFFName", (object)HORegOFFName[mod][output] ?? string.Empty);
                                    cmd.Parameters.AddWithValue("@OFFLabel", (object)HORegOFFLabel[mod][output] ?? string.Empty);
                                    cmd.CommandText = "INSERT INTO SEA_IONModOutputs (DeviceID, Number, HModule, Handle, Name, Label, Class, "
                                    + "ONName, ONLabel, OFFName, OFFLabel) VALUES ("
                                    + DevID + ", " + output + ", " + HModule[mod] + ", " + HOutput[mod][output] + ", @Name, @Label, " + HORegClass[mod][output] + ", "
                                    + "@ONName, @ONLabel, @OFFName, @OFFLabel)";
                                    cmd.ExecuteNonQuery();
                                } catch (Exception ex2) { ex2.ToString(); }

                            }
                        }
                    }

                    // Write Ion Setup Information
                    if (HSetup[mod] != null) {
                        for (setup = 0; setup < HSetup[mod].Length; setup++) {
                            // A setup with no enum list stores EnumCnt 0.
                            enumCnt = 0;

                            try {
                                // HSRegEnums, or its entry for this module, may be null. A missing
                                // or too-short list only leaves enumCnt at zero.
                                if ((HSRegEnums[mod] != null) && (HSRegEnums[mod][setup] != null))
                                    enumCnt = HSRegEnums[mod][setup].Length;
                            } catch (Exception ex) { ex.ToString(); }

                            try {
                                cmd.Parameters.Clear();
                                cmd.Parameters.AddWithValue("@Name", (object)HSRegNames[mod][setup] ?? string.Empty);
                                cmd.Parameters.AddWithValue("@Label", (object)HSRegLabels[mod][setup] ?? string.Empty);
                                cmd.Parameters.AddWithValue("@ONName", (object)HSRegONName[mod][setup] ?? string.Empty);
                                cmd.Parameters.AddWithValue("@ONLabel", (object)HSRegONLabel[mod][setup] ?? string.Empty);
                                cmd.Parameters.AddWithValue("@OFFName", (object)HSRegOFFName[mod][setup] ?? string.Empty);
                                cmd.Parameters.AddWithValue("@OFFLabel", (object)HSRegOFFLabel[mod][setup] ?? string.Empty);
                                // The min and max values are formatted with the invariant culture,
                                // so 1.5 is written as "1.5" and never as "1,5". A comma would
                                // split the value into two items in the SQL value list.
                                cmd.CommandText = "INSERT INTO SEA_IONModSetups (DeviceID, Number, HModule, Handle, Name, Label, Class, "
                                    + "ONName, ONLabel, OFFName, OFFLabel, MinCnt, MaxCnt, EnumCnt) VALUES ("
                                    + DevID + ", " + setup + ", " + HModule[mod] + ", " + HSetup[mod][setup] + ", @Name, @Label, " + HSRegClass[mod][setup] + ", "
                                    + "@ONName, @ONLabel, @OFFName, @OFFLabel, "
                                    + HSRegMin[mod][setup].ToString(CultureInfo.InvariantCulture) + ", " + HSRegMax[mod][setup].ToString(CultureInfo.InvariantCulture) + ", " + enumCnt + ")";
                                cmd.ExecuteNonQuery();
                            } catch (Exception ex) {
                                ex.ToString();

                                // A NaN bound is formatted as the text "NaN", which SQL Server
                                // does not take as a number. On retry a NaN max becomes 2147483647
                                // and a NaN min becomes -2147483648. The new values are written
                                // back into HSRegMax and HSRegMin. If the retry also fails, the
                                // setup gets no row.
                                try {
                                    if (System.Double.IsNaN(HSRegMax[mod][setup]))
                                        HSRegMax[mod][setup] = Int32.MaxValue;

                                    if (System.Double.IsNaN(HSRegMin[mod][setup]))
                                        HSRegMin[mod][setup] = Int32.MinValue;

                                    cmd.Parameters.Clear();
                                    cmd.Parameters.AddWithValue("@Name", (object)HSRegNames[mod][setup] ?? string.Empty);
                                    cmd.Parameters.AddWithValue("@Label", (object)HSRegLabels[mod][setup] ?? string.Empty);
                                    cmd.Parameters.AddWithValue("@ONName", (object)HSRegONName[mod][setup] ?? string.Empty);
                                    cmd.Parameters.AddWithValue("@ONLabel", (object)HSRegONLabel[mod][setup] ?? string.Empty);
                                    cmd.Parameters.AddWithValue("@OFFName", (object)HSRegOFFName[mod][setup] ?? string.Empty);
                                    cmd.Parameters.AddWithValue("@OFFLabel", (object)HSRegOFFLabel[mod][setup] ?? string.Empty);
                                    cmd.CommandText = "INSERT INTO SEA_IONModSetups (DeviceID, Number, HModule, Handle, Name, Label, Class, "
                                        + "ONName, ONLabel, OFFName, OFFLabel, MinCnt, MaxCnt, EnumCnt) VALUES ("
                                        + DevID + ", " + setup + ", " + HModule[mod] + ", " + HSetup[mod][setup] + ", @Name, @Label, " + HSRegClass[mod][setup] + ", "
                                        + "@ONName, @ONLabel, @OFFName, @OFFLabel, "
                                        + HSRegMin[mod][setup].ToString(CultureInfo.InvariantCulture) + ", " + HSRegMax[mod][setup].ToString(CultureInfo.InvariantCulture) + ", " + enumCnt + ")";
                                    cmd.ExecuteNonQuery();
                                } catch (Exception ex2) { ex2.ToString(); }
                            }
                        }

                        // This second pass runs after all setup rows for the module are written.
                        // It adds one row per enum string, keyed by the module and setup handles,
                        // with EnumIndex holding the string's position in the list. The try covers
                        // a whole setup, so a failure skips that setup's remaining strings.
                        for (setupEnum = 0; setupEnum < HSetup[mod].Length; setupEnum++) {
                            try {
                                if ((HSRegEnums[mod] != null) && (HSRegEnums[mod][setupEnum] != null)) {
                                    for (enumIdx = 0; enumIdx < HSRegEnums[mod][setupEnum].Length; enumIdx++) {
                                        cmd.Parameters.Clear();
                                        cmd.Parameters.AddWithValue("@EnumStr", (object)HSRegEnums[mod][setupEnum][enumIdx] ?? string.Empty);
                                        cmd.CommandText = "INSERT INTO SEA_IONRegEnums (DeviceID, HModule, HSetup, EnumIndex, EnumStr) VALUES ("
                                            + DevID + ", " + HModule[mod] + ", "
                                            + HSetup[mod][setupEnum] + ", " + enumIdx + ", @EnumStr)";
                                        cmd.ExecuteNonQuery();
                                    }
                                }
                            } catch (Exception ex) { ex.ToString(); }
                        }
                    }
              }

              // The enum parameter is cleared so that none is left attached to the constraint
              // statements and COMMIT.
              cmd.Parameters.Clear();

              // The keys are added again WITH NOCHECK, so rows already in the tables are not
              // checked against SEA_Devices, and ON DELETE CASCADE is set again. These statements
              // have no inner handler, so any failure here rolls back the whole save.
              if (NoConstraint == true) {
                cmd.CommandText = "ALTER TABLE SEA_IONManagers WITH NOCHECK ADD CONSTRAINT FK_SEA_IONManagers_SEA_Devices FOREIGN KEY (DeviceID) REFERENCES SEA_Devices (DeviceID) ON DELETE CASCADE";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "ALTER TABLE SEA_IONMgrOwns WITH NOCHECK ADD CONSTRAINT FK_SEA_IONMgrOwns_SEA_Devices FOREIGN KEY (DeviceID) REFERENCES SEA_Devices (DeviceID) ON DELETE CASCADE";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "ALTER TABLE SEA_IONModInputs WITH NOCHECK ADD CONSTRAINT FK_SEA_IONModInputs_SEA_Devices FOREIGN KEY (DeviceID) REFERENCES SEA_Devices (DeviceID) ON DELETE CASCADE";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "ALTER TABLE SEA_IONModOutputs WITH NOCHECK ADD CONSTRAINT FK_SEA_IONModOutputs_SEA_Devices FOREIGN KEY (DeviceID) REFERENCES SEA_Devices (DeviceID) ON DELETE CASCADE";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "ALTER TABLE SEA_IONModSetups WITH NOCHECK ADD CONSTRAINT FK_SEA_IONModSetups_SEA_Devices FOREIGN KEY (DeviceID) REFERENCES SEA_Devices (DeviceID) ON DELETE CASCADE";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "ALTER TABLE SEA_IONModules WITH NOCHECK ADD CONSTRAINT FK_SEA_IONModules_SEA_Devices FOREIGN KEY (DeviceID) REFERENCES SEA_Devices (DeviceID) ON DELETE CASCADE";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "ALTER TABLE SEA_IONRegEnums WITH NOCHECK ADD CONSTRAINT FK_SEA_IONRegEnums_SEA_Devices FOREIGN KEY (DeviceID) REFERENCES SEA_Devices (DeviceID) ON DELETE CASCADE";
                cmd.ExecuteNonQuery();
              }

              // Only this point makes the deletes and inserts lasting, and it is the only path
              // that sets the result to true.
              cmd.CommandText = "COMMIT";
              cmd.ExecuteNonQuery();

              result = true;
            } catch (Exception ex) {
              // After an error the parameters are cleared and the transaction is rolled back. If
              // the ROLLBACK itself throws, that exception leaves the method, because nothing here
              // catches it.
              ex.ToString();
              cmd.Parameters.Clear();
              cmd.CommandText = "ROLLBACK";
              cmd.ExecuteNonQuery();
              result = false;
            }

            return (result);
        }
      }

      /// <summary>
      /// Records which parts of an ION configuration have been read and holds pending write
      /// requests. The queues are wrapped with Queue.Synchronized, so each enqueue or dequeue is
      /// thread-safe on its own, and entries come out in the order they were added.
      /// </summary>
      public class IONCfgRW {
        public bool ReadFeatureMgr;
        /// <summary>
        /// There is one flag per manager and one per module. ReadIReg holds one flag per module,
        /// not one per input register. The arrays are null until AllocateStorage runs and again
        /// after DeleteConfig.
        /// </summary>
        public bool[] ReadMgr;
        public Queue WriteMgrQueue = Queue.Synchronized(new Queue());

        public bool[] ReadMod;
        public Queue WriteModQueue = Queue.Synchronized(new Queue());

        public Queue WriteRegQueue = Queue.Synchronized(new Queue());

        public bool[] ReadIReg;
        /// <summary>
        /// These jagged arrays are indexed as [module][register position]. A module's inner array
        /// stays null when it had no output or setup handles at allocation time.
        /// </summary>
        public bool[][] ReadOReg;
        public bool[][] ReadSReg;
        public bool[][] ReadORegEnum;
        public bool[][] ReadSRegEnum;

        /// <summary>
        /// Each overload fills the slot it does not use with null or 0, so every entry has the same
        /// shape.
        /// </summary>
        public void WriteMgr(uint Handle, int Method, string Parm) {
            WriteMgrEntry Entry = new WriteMgrEntry(Handle, Method, Parm, 0);
            WriteMgrQueue.Enqueue(Entry);
        }

        public void WriteMgr(uint Handle, int Method, uint Parm) {
            WriteMgrEntry Entry = new WriteMgrEntry(Handle, Method, null, Parm);
            WriteMgrQueue.Enqueue(Entry);
        }

        public void WriteMgr(uint Handle, int Method) {
            WriteMgrEntry Entry = new WriteMgrEntry(Handle, Method, null, 0);
            WriteMgrQueue.Enqueue(Entry);
        }

        /// <summary>
        /// The byte-array overload stores the caller's array reference. Later changes the caller
        /// makes to that array show up in the queued entry.
        /// </summary>
        public void WriteMod(uint Handle, int Method, string Parm) {
            WriteModEntry Entry = new WriteModEntry(Handle, Method, Parm, 0, null);
            WriteModQueue.Enqueue(Entry);
        }

        public void WriteMod(uint Handle, int Method, uint Parm) {
            WriteModEntry Entry = new WriteModEntry(Handle, Method, null, Parm, null);
            WriteModQueue.Enqueue(Entry);
        }

        public void WriteMod(uint Handle, int Method, byte[] Parm) {
            WriteModEntry Entry = new WriteModEntry(Handle, Method, null, 0, Parm);
            WriteModQueue.Enqueue(Entry);
        }

        public void WriteMod(uint Handle, int Method) {
            WriteModEntry Entry = new WriteModEntry(Handle, Method, null, 0, null);
            WriteModQueue.Enqueue(Entry);
        }

        /// <summary>
        /// Register writes carry only a label string, alongside the handle and method.
        /// </summary>
        public void WriteReg(uint Handle, int Method, string Label) {
            WriteRegEntry Entry = new WriteRegEntry(Handle, Method, Label);
            WriteRegQueue.Enqueue(Entry);
        }

        /// <summary>
        /// The queues are replaced, not cleared, so pending entries are dropped from this object.
        /// Another object built from this one with the copy constructor keeps the old queues and
        /// their entries.
        /// </summary>
        public void DeleteConfig() {
            ReadFeatureMgr = false;
            ReadMgr = null;
            WriteMgrQueue = Queue.Synchronized(new Queue());

            ReadMod = null;
            WriteModQueue = Queue.Synchronized(new Queue());

            WriteRegQueue = Queue.Synchronized(new Queue());

            ReadIReg = null;
            ReadOReg = null;
            ReadSReg = null;

            ReadORegEnum = null;
            ReadSRegEnum = null;
        }

          /// <summary>
          /// Only references are copied, so both objects share the same flag arrays and queues. A
          /// flag set or entry queued through one is seen by the other until one of them calls
          /// DeleteConfig or AllocateStorage, which replace that object's own references.
          /// </summary>
          public IONCfgRW(IONCfgRW Dup) {
               ReadFeatureMgr = Dup.ReadFeatureMgr;
               ReadMgr = Dup.ReadMgr;
               WriteMgrQueue = Dup.WriteMgrQueue;

               ReadMod = Dup.ReadMod;
               WriteModQueue = Dup.WriteModQueue;

               WriteRegQueue = Dup.WriteRegQueue;

               ReadIReg = Dup.ReadIReg;
               ReadOReg = Dup.ReadOReg;
               ReadSReg = Dup.ReadSReg;

               ReadORegEnum = Dup.ReadORegEnum;
               ReadSRegEnum = Dup.ReadSRegEnum;
          }

          /// <summary>
          /// The queues come from the field initializers, while the flag arrays stay null until
          /// AllocateStorage runs.
          /// </summary>
          public IONCfgRW() {

          }


        /// <summary>
        /// HOutput and HSetup must have at least ModCnt entries, and a null entry leaves that
        /// module's inner arrays null. For example, ModCnt 2 with HOutput {three handles, null}
        /// gives ReadOReg[0] of length 3 and ReadOReg[1] null. Any exception is swallowed, which
        /// leaves the arrays allocated up to that point.
        /// </summary>
        public void AllocateStorage(int MgrCnt, int ModCnt, ushort[][] HOutput, ushort[][] HSetup) {
            int c;

            try {
               ReadMgr = new bool[MgrCnt];
               ReadMod = new bool[ModCnt];
               ReadIReg = new bool[ModCnt];
               ReadOReg = new bool[ModCnt][];
               ReadSReg = new bool[ModCnt][];
               ReadORegEnum = new bool[ModCnt][];
               ReadSRegEnum = new bool[ModCnt][];

               for (c = 0; c < ModCnt; c++) {
                  if (HOutput[c] != null) {
                     ReadOReg[c] = new bool[HOutput[c].Length];
                     ReadORegEnum[c] = new bool[HOutput[c].Length];
                  }

                  if (HSetup[c] != null) {
                     ReadSReg[c] = new bool[HSetup[c].Length];
                     ReadSRegEnum[c] = new bool[HSetup[c].Length];
                  }
               }


               ReadFeatureMgr = false;

               for (c = 0; c < MgrCnt; c++)
                  ReadMgr[c] = false;

               for (c = 0; c < ModCnt; c++)
                  ReadMod[c] = false;
            } catch (Exception) {
            }
        }
      }

      /// <summary>
      /// Holds one queued manager write, with a handle, a method code, and a string or numeric
      /// parameter.
      /// </summary>
      public class WriteMgrEntry {
          public uint Handle;
          public int Method;
          public string strParm;
          public uint nParm;


          public WriteMgrEntry(uint Handle, int Method, string Parm1, uint Parm2) {
              this.Handle = Handle;
              this.Method = Method;
              this.strParm = Parm1;
              this.nParm = Parm2;
          }
      }

      /// <summary>
      /// Holds one queued module write. Besides the string and numeric parameters, it can carry a
      /// byte array.
      /// </summary>
      public class WriteModEntry {
          public uint Handle;
          public int Method;
          public string strParm;
          public uint nParm;
          public byte[] Parm;

          public WriteModEntry(uint Handle, int Method, string Parm1, uint Parm2, byte[] Parm3) {
              this.Handle = Handle;
              this.Method = Method;
              this.strParm = Parm1;
              this.nParm = Parm2;
              this.Parm = Parm3;
          }
      }

      /// <summary>
      /// Holds one queued register write: the register handle, a method code and a label.
      /// </summary>
      public class WriteRegEntry {
          public uint Handle;
          public int Method;
          public string strLabel;

          public WriteRegEntry(uint Handle, int Method, string Label) {
              this.Handle = Handle;
              this.Method = Method;
              this.strLabel = Label;
          }
      }

    }
}
