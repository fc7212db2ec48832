/*
 * Stores, lists, loads and deletes captured waveforms and a device's real-time register list in a
 * SQL Server database reached through DDI.GetAEM_DB_Static. It also watches a wave position
 * register so that a subclass can read newly captured waveforms. Device wraps the DDI passed to
 * its constructor and reaches registers, configuration and waveform data only through it. The
 * autosave path runs from WaveAutoSaveStart, which hooks a register callback, into
 * WaveAutosaveCallback, which re-polls after every notification and passes position deltas to the
 * overridable WaveAutosaveRead. The waveform database methods open the shared connection per call
 * and catch failures, handing back default outputs instead of throwing; Dev9200S supplies default
 * register lists.
 */
using System;
using System.Text;
using Siemens.Automation.PMC.Driver;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Base;
using System.Data.SqlClient;
using System.Data;
using System.Messaging;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// Derives from MarshalByRefObject so that a remote caller works on this instance through a
    /// proxy, not on a copy.
    /// </summary>
    public class Device : MarshalByRefObject
    {
        /// <summary>
        /// Every register, configuration and database flag used below is read through this DDI, so
        /// it must be set before any other member is called.
        /// </summary>
        public DDI D;
        public Device(DDI D)
        {
            this.D = D;
        }

        /// <summary>
        /// The last wave position that has already been handled; it has meaning only while
        /// LastWavePosSet is true.
        /// </summary>
        int LastWavePos;
        /// <summary>
        /// False until the first callback after WaveAutoSaveStart has recorded a baseline, so
        /// positions reached before watching began are not treated as new waveforms.
        /// </summary>
        bool LastWavePosSet;

        /// <summary>
        /// Set this up and it will use this class to watch the wave position register.
        /// When the position reg changes, a callback is invoked.
        /// </summary>
        public virtual void WaveAutoSaveStart()
        {
            // Autosave is skipped unless the DDI has autosave enabled, has a wave interface, and
            // the connection mode is not ConnectExistingSilent.
            if (!D.WaveAutosave)
                return;
            if (!D.WaveInterface())
                return;
            SEAbusConfig cfg = D.P.Config;
            if (cfg.Mode == ConnectionMode.ConnectExistingSilent)
                return;
            int i = WavePositionReg();
            // Clearing the flag makes the first callback only record the current position instead
            // of reading waveforms.
            LastWavePosSet = false;
            D.Regs[i].CallBack += new DDICallback(WaveAutosaveCallback);
            // Starts the chain: each WaveAutosaveCallback ends by polling again, so one poll here
            // keeps the register watched.
            D.Regs[i].Poll();
        }

        /// <summary>
        /// Device-specific: Add DDI support for wave autosave, lives in: Driver.SEA_DDI/Source/DDI/Device.cs
        /// </summary>
        public virtual int WavePositionReg()
        {
            // The base class has no wave position register and returns index 0; a device subclass
            // overrides this with its real register index.
            return 0;
        }

        /// <summary>
        /// Runs on each poll of the position register and moves LastWavePos toward the new value by
        /// one step per call. For example, with LastWavePos 5 and a new value 8, it sets
        /// LastWavePos to 6 and calls WaveAutosaveRead(2). Later polls still reading 8 give
        /// WaveAutosaveRead(1), then WaveAutosaveRead(0), and after that nothing, because the
        /// values are equal.
        /// </summary>
        private void WaveAutosaveCallback(object o, EventArgs ea)
        {
            int i = WavePositionReg();
            // dValue returns a double that is cast to an int, so any fractional part of the
            // register value is dropped.
            int val = (int)D.Regs[i].dValue();
            if (!LastWavePosSet)
            {
                LastWavePos = val;
                LastWavePosSet = true;
                D.Regs[i].Poll();
                return;
            }
            SEAbusConfig cfg = D.P.Config;
            // The mode is checked again on every callback because the configuration can change
            // after WaveAutoSaveStart passed its own check.
            if ((cfg.Mode != ConnectionMode.ConnectExistingSilent) && (val != LastWavePos))
            {
                ++LastWavePos;
                WaveAutosaveRead(val - LastWavePos);
            }
            D.Regs[i].Poll();
        }

        /// <summary>
        /// Device-specific: Add DDI support for wave autosave, lives in: Driver.SEA_DDI/Source/DDI/Device.cs
        /// </summary>
        public virtual void WaveAutosaveRead(int Pos)
        {
        }

        /// <summary>
        /// Collects wave 0 as eight channels, numbered 1 to 8 in the DDI call, into the order
        /// WaveSave expects: four voltage and then four current columns. The cast requires D to be
        /// a DDIION at runtime, or it throws InvalidCastException.
        /// </summary>
        private void WaveSaveCallback(object o, EventArgs ea)
        {
            double[][] waves = new double[8][];
            waves[0] = D.WaveData(0, 1);
            waves[1] = D.WaveData(0, 2);
            waves[2] = D.WaveData(0, 3);
            waves[3] = D.WaveData(0, 4);
            waves[4] = D.WaveData(0, 5);
            waves[5] = D.WaveData(0, 6);
            waves[6] = D.WaveData(0, 7);
            waves[7] = D.WaveData(0, 8);
            ((DDIION)D).LastPhaseRead = 0;
            // Comes out in seconds
            double StartTime = D.WaveStartTime(0);
            // Like the start time, the trigger and end times are in seconds; WaveSave adds them to
            // DDI.ZeroDate.
            double TrigTime = D.WaveTriggerTime(0);
            double EndTime = D.WaveEndTime(0);

            WaveSave(waves, StartTime, TrigTime, EndTime, "Event that caused waveform trigger", "Waveform auto-saved");
        }

        /// <summary>
        /// Inserts one waveform row. V must have at least eight entries, with indexes 0 to 3 mapped
        /// to VPhA, VPhB, VPhC, VPh4 and indexes 4 to 7 to APhA, APhB, APhC, APh4. A null entry
        /// leaves its column out of the INSERT. Every failure is caught and dropped, so callers get
        /// no sign of whether the row was written.
        /// </summary>
        public void WaveSave(double[][] V, double StartTime, double TriggerTime, double EndTime, String Event, String Note)
        {
            try
            {
                // Returns without touching the database when the DDI has the AEM database turned
                // off or no connection is available.
                if (!D.UseAEM_DB)
                    return;
                SqlConnection AEM_DB = DDI.GetAEM_DB_Static();
                if (AEM_DB == null)
                    return;
                AEM_DB.Open();
                // The inner try makes sure that a failed INSERT still reaches AEM_DB.Close.
                try
                {
                    SqlCommand wc = new SqlCommand();
                    wc.Connection = AEM_DB;
                    try
                    {
                        // Creating the table and its index is tried on every save; once the table
                        // exists these statements fail, and the catch below drops that error so
                        // the insert still runs.
                        wc.CommandText = "CREATE TABLE SEA_Waveform (WaveID int, DeviceID int, DeviceName varchar(80), StartTime datetime, TrigTime datetime, EndTime datetime, VPhA image, VPhB image, VPhC image, VPh4 image, APhA image, APhB image, APhC image, APh4 image, Event varchar(100), Note varchar(500))";
                        wc.ExecuteNonQuery();
                        wc.CommandText = "CREATE INDEX DevIdx ON SEA_Waveform (DeviceID)";
                        wc.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        String E = e.Message;
                    }

                    byte[] vPhABuf = null;
                    if (V[0] != null)
                    {
                        // Each sample is narrowed to a 4-byte float, so 1024 samples give a
                        // 4096-byte image value; WaveLoad reads the bytes back four at a time.
                        vPhABuf = new byte[V[0].Length * 4];
                        for (int x = 0; x < V[0].Length; x++)
                            DDI.SetFloat(ref vPhABuf, x * 4, (float)V[0][x]);
                    }

                    byte[] vPhBBuf = null;
                    if (V[1] != null)
                    {
                        vPhBBuf = new byte[V[1].Length * 4];
                        for (int x = 0; x < V[1].Length; x++)
                            DDI.SetFloat(ref vPhBBuf, x * 4, (float)V[1][x]);
                    }

                    byte[] vPhCBuf = null;
                    if (V[2] != null)
                    {
                        vPhCBuf = new byte[V[2].Length * 4];
                        for (int x = 0; x < V[2].Length; x++)
                            DDI.SetFloat(ref vPhCBuf, x * 4, (float)V[2][x]);
                    }

                    byte[] vPh4Buf = null;
                    if (V[3] != null)
                    {
                        vPh4Buf = new byte[V[3].Length * 4];
                        for (int x = 0; x < V[3].Length; x++)
                            DDI.SetFloat(ref vPh4Buf, x * 4, (float)V[3][x]);
                    }

                    byte[] aPhABuf = null;
                    if (V[4] != null)
                    {
                        aPhABuf = new byte[V[4].Length * 4];
                        for (int x = 0; x < V[4].Length; x++)
                            DDI.SetFloat(ref aPhABuf, x * 4, (float)V[4][x]);
                    }

                    byte[] aPhBBuf = null;
                    if (V[5] != null)
                    {
                        aPhBBuf = new byte[V[5].Length * 4];
                        for (int x = 0; x < V[5].Length; x++)
                            DDI.SetFloat(ref aPhBBuf, x * 4, (float)V[5][x]);
                    }

                    byte[] aPhCBuf = null;
                    if (V[6] != null)
                    {
                        aPhCBuf = new byte[V[6].Length * 4];
                        for (int x = 0; x < V[6].Length; x++)
                            DDI.SetFloat(ref aPhCBuf, x * 4, (float)V[6][x]);
                    }

                    byte[] aPh4Buf = null;
                    if (V[7] != null)
                    {
                        aPh4Buf = new byte[V[7].Length * 4];
                        for (int x = 0; x < V[7].Length; x++)
                            DDI.SetFloat(ref aPh4Buf, x * 4, (float)V[7][x]);
                    }

                    // Each time is built by adding its seconds to DDI.ZeroDate, converted to local
                    // time, and written into the SQL text as a quoted string in the current
                    // culture's format.
                    DateTime t = DDI.ZeroDate().AddSeconds(StartTime).ToLocalTime();
                    String SD = t.ToString();
                    t = DDI.ZeroDate().AddSeconds(TriggerTime).ToLocalTime();
                    String TD = t.ToString();
                    t = DDI.ZeroDate().AddSeconds(EndTime).ToLocalTime();
                    String ED = t.ToString();
                    // The column list and the VALUES list are built with the same null checks in
                    // the same channel order; they must stay in step or the values land in the
                    // wrong columns.
                    StringBuilder sb = new StringBuilder("INSERT INTO SEA_Waveform (WaveID, DeviceID, DeviceName, StartTime, TrigTime, EndTime", 200);
                    if (vPhABuf != null) sb = sb.Append(", VPhA");
                    if (vPhBBuf != null) sb = sb.Append(", VPhB");
                    if (vPhCBuf != null) sb = sb.Append(", VPhC");
                    if (vPh4Buf != null) sb = sb.Append(", VPh4");
                    if (aPhABuf != null) sb = sb.Append(", APhA");
                    if (aPhBBuf != null) sb = sb.Append(", APhB");
                    if (aPhCBuf != null) sb = sb.Append(", APhC");
                    if (aPh4Buf != null) sb = sb.Append(", APh4");
                    sb = sb.Append(", Event, Note) VALUES (");
                    // WaveID is the remainder of Environment.TickCount divided by 50000, so its
                    // magnitude stays below 50000. WaveDelete and WaveLoad later select rows by
                    // this value.
                    sb = sb.Append(Environment.TickCount % 50000);
                    sb = sb.Append(", ");
                    sb = sb.Append(D.DevID);
                    sb = sb.Append(", @DeviceName, '");
                    // The device name, event and note go in as parameters, while the device ID and
                    // the times are put directly into the SQL text.
                    wc.Parameters.AddWithValue("@DeviceName", D.Name ?? String.Empty);
                    sb = sb.Append(SD);
                    sb = sb.Append("', '");
                    sb = sb.Append(TD);
                    sb = sb.Append("', '");
                    sb = sb.Append(ED);
                    sb = sb.Append("'");
                    if (vPhABuf != null)
                    {
                        sb = sb.Append(", @VPhA");
                        wc.Parameters.Add("@VPhA", SqlDbType.Image, vPhABuf.Length).Value = vPhABuf;
                    }
                    if (vPhBBuf != null)
                    {
                        sb = sb.Append(", @VPhB");
                        wc.Parameters.Add("@VPhB", SqlDbType.Image, vPhBBuf.Length).Value = vPhBBuf;
                    }
                    if (vPhCBuf != null)
                    {
                        sb = sb.Append(", @VPhC");
                        wc.Parameters.Add("@VPhC", SqlDbType.Image, vPhCBuf.Length).Value = vPhCBuf;
                    }
                    if (vPh4Buf != null)
                    {
                        sb = sb.Append(", @VPh4");
                        wc.Parameters.Add("@VPh4", SqlDbType.Image, vPh4Buf.Length).Value = vPh4Buf;
                    }
                    if (aPhABuf != null)
                    {
                        sb = sb.Append(", @APhA");
                        wc.Parameters.Add("@APhA", SqlDbType.Image, aPhABuf.Length).Value = aPhABuf;
                    }
                    if (aPhBBuf != null)
                    {
                        sb = sb.Append(", @APhB");
                        wc.Parameters.Add("@APhB", SqlDbType.Image, aPhBBuf.Length).Value = aPhBBuf;
                    }
                    if (aPhCBuf != null)
                    {
                        sb = sb.Append(", @APhC");
                        wc.Parameters.Add("@APhC", SqlDbType.Image, aPhCBuf.Length).Value = aPhCBuf;
                    }
                    if (aPh4Buf != null)
                    {
                        sb = sb.Append(", @APh4");
                        wc.Parameters.Add("@APh4", SqlDbType.Image, aPh4Buf.Length).Value = aPh4Buf;
                    }
                    sb = sb.Append(", @Event, @Note)");
                    wc.Parameters.AddWithValue("@Event", Event ?? String.Empty);
                    wc.Parameters.AddWithValue("@Note", Note ?? String.Empty);
                    wc.CommandText = sb.ToString();

                    // A single ExecuteNonQuery sends the statement together with every parameter
                    // that was added above.
                    wc.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    String E = e.Message;
                }
                AEM_DB.Close();
            }
            catch (Exception e1)
            {
                String E = e1.Message;
            }
        }

        /// <summary>
        /// Returns the number of stored waveform rows and fills six parallel arrays of that length,
        /// one entry per row. When the database is disabled or any step fails, it returns 0 but
        /// gives arrays of length 1, so callers must rely on the return value and not on the array
        /// lengths.
        /// </summary>
        public int WaveDBList(out int[] WaveID, out String[] Timestamp, out String[] Device, out int[] DeviceID, out String[] Event, out String[] Note)
        {
            try
            {
                if (!D.UseAEM_DB)
                {
                    WaveID = new int[1];
                    Timestamp = new String[1];
                    Device = new String[1];
                    DeviceID = new int[1];
                    Event = new String[1];
                    Note = new String[1];
                    return 0;
                }
                // With no connection and the database enabled, the inner check does not return,
                // and the failure at Open is handled by the outer catch, which gives the same
                // zero-count outputs.
                SqlConnection AEM_DB = DDI.GetAEM_DB_Static();
                if (AEM_DB == null)
                    if (!D.UseAEM_DB)
                    {
                        WaveID = new int[1];
                        Timestamp = new String[1];
                        Device = new String[1];
                        DeviceID = new int[1];
                        Event = new String[1];
                        Note = new String[1];
                        return 0;
                    }
                AEM_DB.Open();
                int cnt = 0;
                try
                {
                    SqlCommand c = new SqlCommand();
                    c.Connection = AEM_DB;
                    c.CommandText = "SELECT WaveID, TrigTime, DeviceName, DeviceID, Event, Note FROM SEA_Waveform";
                    // The first pass only counts rows so the output arrays can be sized; the same
                    // command is then run again to fill them.
                    SqlDataReader r = c.ExecuteReader();
                    while (r.Read())
                        ++cnt;
                    c.Cancel();
                    r.Close();
                    WaveID = new int[cnt];
                    Timestamp = new String[cnt];
                    Device = new String[cnt];
                    DeviceID = new int[cnt];
                    Event = new String[cnt];
                    Note = new String[cnt];
                    r = c.ExecuteReader();
                    for (int i = 0; i < cnt; ++i)
                    {
                        r.Read();
                        WaveID[i] = r.GetInt32(0);
                        // The trigger time is returned as the DataTable value's ToString text;
                        // WaveLoad matches on TrigTime using the Timestamp string it is given.
                        Timestamp[i] = r.GetValue(1).ToString();
                        Device[i] = r.GetString(2);
                        DeviceID[i] = r.GetInt32(3);
                        // A NULL event or note becomes a single space rather than null.
                        if (r.IsDBNull(4))
                            Event[i] = " ";
                        else
                            Event[i] = r.GetString(4);
                        if (r.IsDBNull(5))
                            Note[i] = " ";
                        else
                            Note[i] = r.GetString(5);
                    }
                    c.Cancel();
                    r.Close();
                }
                catch (Exception e)
                {
                    String E = e.Message;
                    AEM_DB.Close();
                    WaveID = new int[1];
                    Timestamp = new String[1];
                    Device = new String[1];
                    DeviceID = new int[1];
                    Event = new String[1];
                    Note = new String[1];
                    return 0;
                }
                AEM_DB.Close();

                return cnt;
            }
            catch (Exception e1)
            {
                String E = e1.Message;
                WaveID = new int[1];
                Timestamp = new String[1];
                Device = new String[1];
                DeviceID = new int[1];
                Event = new String[1];
                Note = new String[1];
                return 0;
            }
        }

        /// <summary>
        /// Loads the first row matching the trigger time, device ID and wave ID into eight channel
        /// arrays in the column order used by WaveSave. A missing channel becomes an empty array.
        /// On failure, it returns false and puts the exception message in all three time outputs;
        /// when the database is disabled, the time outputs read "Database disabled".
        /// </summary>
        public bool WaveLoad(string Timestamp, int DeviceID, int WaveID, out double[][] Waves, out string StartTime, out string TrigTime, out string EndTime)
        {
            try
            {
                if (!D.UseAEM_DB)
                {
                    Waves = new double[0][];
                    StartTime = "Database disabled";
                    TrigTime = "Database disabled";
                    EndTime = "Database disabled";
                    return false;
                }
                SqlConnection AEM_DB = DDI.GetAEM_DB_Static();
                if (AEM_DB == null)
                    if (!D.UseAEM_DB)
                    {
                        Waves = new double[0][];
                        StartTime = "Database disabled";
                        TrigTime = "Database disabled";
                        EndTime = "Database disabled";
                        return false;
                    }
                AEM_DB.Open();
                try
                {
                    SqlCommand c = new SqlCommand();
                    c.Connection = AEM_DB;
                    c.CommandText = "SELECT StartTime, TrigTime, EndTime, VPhA, VPhB, VPhC, VPh4, APhA, APhB, APhC, APh4 FROM SEA_Waveform WHERE TrigTime=@TrigTime AND DeviceID=" + DeviceID + " AND WaveID=" + WaveID;
                    c.Parameters.AddWithValue("@TrigTime", Timestamp ?? String.Empty);
                    SqlDataReader r = c.ExecuteReader();
                    // The result of Read is not checked; when no row matches, the GetValue below
                    // throws and the catch returns false with that error's message.
                    r.Read();
                    StartTime = r.GetValue(0).ToString();
                    TrigTime = r.GetValue(1).ToString();
                    EndTime = r.GetValue(2).ToString();
                    // Blobs are read into a fixed 100000-byte buffer. GetBytes returning the full
                    // buffer size is treated as possible truncation, so the largest accepted
                    // channel is 99999 bytes, which holds 24999 samples.
                    int l = 100000;
                    byte[] temp = new byte[l];
                    Waves = new double[8][];

                    for (int i = 0; i < 8; ++i)
                        if (r.IsDBNull(i + 3))
                            Waves[i] = new double[0];
                        else
                        {
                            int bc = Convert.ToInt32(r.GetBytes(i + 3, 0, temp, 0, l));
                            if (bc == l)
                                throw new Exception("Waveform data is larger than temp buffer size of " + l + " bytes");
                            // The byte count is divided by 4 to give the number of samples; for
                            // example, 4096 bytes give 1024 doubles, each widened from the stored
                            // float.
                            Waves[i] = new double[bc / 4];
                            for (int j = 0; j < bc / 4; ++j)
                                Waves[i][j] = DDI.Float(temp, j * 4);
                        }
                    c.Cancel();
                    r.Close();
                }
                catch (Exception e)
                {
                    String E = e.Message;
                    AEM_DB.Close();
                    Waves = new double[0][];
                    StartTime = e.Message;
                    TrigTime = e.Message;
                    EndTime = e.Message;
                    return false;
                }
                AEM_DB.Close();

                return true;
            }
            catch (Exception e1)
            {
                String E = e1.Message;
                Waves = new double[0][];
                StartTime = e1.Message;
                TrigTime = e1.Message;
                EndTime = e1.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes every row with the given WaveID, whatever device it belongs to; errors are
        /// caught and dropped.
        /// </summary>
        public void WaveDelete(int WaveID)
        {
            try
            {
                if (!D.UseAEM_DB)
                    return;
                SqlConnection AEM_DB = DDI.GetAEM_DB_Static();
                if (AEM_DB == null)
                    return;
                AEM_DB.Open();
                try
                {
                    SqlCommand c = new SqlCommand();
                    c.Connection = AEM_DB;
                    c.CommandText = "DELETE FROM SEA_Waveform WHERE WaveID = " + WaveID;
                    c.ExecuteNonQuery();
                }
                catch (Exception e1)
                {
                    String E = e1.Message;
                }
                AEM_DB.Close();
            }
            catch (Exception e2)
            {
                String E = e2.Message;
            }
        }

        /// <summary>
        /// The cached real-time register indexes; null means they have not been loaded yet.
        /// </summary>
        int[] RTRegs;
        /// <summary>
        /// By default, this routine populates the RTRegs array from the database.
        /// </summary>
        public virtual int[] Realtime
        {
            get
            {
                // The first read loads the list from the database. LoadRTRegs sets an empty array
                // when there is no connection, so later reads do not query again.
                if (RTRegs == null)
                {
                    LoadRTRegs();
                    return RTRegs;
                }
                return RTRegs;
            }
            // Setting the list changes only the in-memory copy; SaveRTRegs must be called to write
            // it to the database.
            set
            {
                RTRegs = value;
            }
        }

        /// <summary>
        /// Saves the real-time register list of the device to the AEM DB
        /// </summary>
        public void SaveRTRegs()
        {
            // Unlike the waveform methods, this does not check D.UseAEM_DB and writes whenever a
            // connection is available.
            SqlConnection AEM_DB = DDI.GetAEM_DB_Static();
            if (AEM_DB == null)
                return;
            AEM_DB.Open();
            SqlCommand c = new SqlCommand();
            c.Connection = AEM_DB;
            try
            {
                // Clearing the flag on every register of the device first means that registers
                // dropped from RTRegs end with CurRT=0.
                c.CommandText = "UPDATE SEA_DevRegisters SET CurRT=0 WHERE DeviceID=" + D.DevID;
                c.ExecuteNonQuery();
                foreach (int I in RTRegs)
                {
                    c.CommandText = "UPDATE SEA_DevRegisters SET CurRT=1 WHERE DeviceID=" + D.DevID + " AND RegisterID=" + I;
                    int AffectedRows = c.ExecuteNonQuery();
                    // When no existing row is updated, a new row is inserted with the flag already
                    // set, using category 1, data type 8 and a DDE name of "Reg" followed by the
                    // index.
                    if (AffectedRows == 0)
                    {
                        c.CommandText = "INSERT INTO SEA_DevRegisters (RegisterID, DeviceID, Name, CategoryID, DDEName, DataTypeID, DisplayName, CurRT) VALUES (" + I + ", " +
                            D.DevID + ", @Name, 1, 'Reg" + I + "', 8, @DisplayName, 1)";
                        // Parameters are cleared before and after the insert because the command
                        // object is reused for the next UPDATE.
                        c.Parameters.Clear();
                        c.Parameters.AddWithValue("@Name", D.Regs[I].Info.Name ?? String.Empty);
                        c.Parameters.AddWithValue("@DisplayName", D.Name ?? String.Empty);
                        c.ExecuteNonQuery();
                        c.Parameters.Clear();
                    }
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }
            AEM_DB.Close();
        }

        /// <summary>
        /// Load the real-time register list of the device from the AEM DB.
        /// </summary>
        public void LoadRTRegs()
        {
            // A missing connection gives an empty list instead of null, which stops the Realtime
            // getter from retrying.
            SqlConnection AEM_DB = DDI.GetAEM_DB_Static();
            if (AEM_DB == null)
            {
                RTRegs = new int[0];
                return;
            }
            AEM_DB.Open();
            try
            {
            SqlCommand c = new SqlCommand();
            c.Connection = AEM_DB;
            c.CommandText = "SELECT RegisterID FROM SEA_DevRegisters WHERE DeviceID=" + D.DevID + " AND CurRT=1";
            // Like WaveDBList, this counts the matching rows first, sizes RTRegs, then runs the
            // query again to fill it.
            SqlDataReader r = c.ExecuteReader();
            int Cnt = 0;
            while (r.Read())
                ++Cnt;
            c.Cancel();
            r.Close();
            // RTRegs is assigned before the second pass, so a failure in that pass leaves the
            // unfilled entries at 0.
            RTRegs = new int[Cnt];
            try
            {
                r = c.ExecuteReader();
                for (int i = 0; i < Cnt; ++i)
                {
                    r.Read();
                    RTRegs[i] = r.GetInt32(0);
                }
                c.Cancel();
                r.Close();
            }
            catch (Exception e)
            {
                e.ToString();
            }
            }
            finally
            {
                // The finally block closes the connection even when the count query throws, and
                // that exception still reaches the caller.
                AEM_DB.Close();
            }
        }

        /// <summary>
        /// Unit per real-time register; nothing in this class fills it, so it stays unset until
        /// assigned through the property.
        /// </summary>
        private StandardUnitEnum[] RTUnits;
        public virtual StandardUnitEnum[] RealtimeUnits
        {
            get
            {
                // When nothing is set, each read returns a new empty array, which is not stored.
                if (RTUnits == null)
                    return new StandardUnitEnum[0];
                return RTUnits;
            }
            set
            {
                RTUnits = value;
            }
        }

        /// <summary>
        /// Quantity prefixes for the real-time registers; they stay null until assigned, and reads
        /// return empty arrays until then.
        /// </summary>
        private QuantityPrefixEnum[] RTQuantityPrefixes;
        public virtual QuantityPrefixEnum[] RealtimeQuantityPrefixes
        {
            get
            {
                if (RTQuantityPrefixes == null)
                    return new QuantityPrefixEnum[0];
                return RTQuantityPrefixes;
            }
            set
            {
                RTQuantityPrefixes = value;
            }
        }

        /// <summary>
        /// Min/max register indexes; unlike Realtime, these are never loaded from the database.
        /// </summary>
        private int[] MMRegs;
        /// <summary>
        /// These are regs to record min/max/avg for.
        /// By default, an empty array.
        /// </summary>
        public virtual int[] MinMax
        {
            get
            {
                if (MMRegs == null)
                    return new int[0];
                return MMRegs;
            }
            set
            {
                MMRegs = value;
            }
        }
    }

    public class Dev9200S : Device
    {
        /// <summary>
        /// Starts at -1; nothing in the code shown here reads or changes it.
        /// </summary>
        public int AggSetupCtr = -1;

        public Dev9200S(DDI D)
            : base(D)
        {
            // Repeats the assignment already made by the base constructor.
            this.D = D;
            // The default register list, used when the database holds no real-time registers for
            // this device.
            int[] REGS = new int[] { 3, 7, 11, 12, 13, 15, 16, 20, 21, 22, 32, 33 };
            bool d = false;
            // Reading Realtime here runs the getter, which may call LoadRTRegs and query the
            // database during construction.
            if (Realtime == null)
                d = true;
            else
                if (Realtime.Length == 0)
                d = true;
            if (d)
                Realtime = REGS;
            // MinMax always gets the default list, whatever the database held for Realtime, and it
            // shares the same array instance when Realtime was defaulted too.
            MinMax = REGS;
        }
    }
}
