using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Collections;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Driver.SEA.Utils;
using System.Resources;
using System.Data.SqlClient;
using System.IO;
using Siemens.Automation.PMC.Driver.SEA.DAL;
using log4net;
using System.Reflection;

namespace Siemens.Automation.PMC.Driver.SEA
{
	[Serializable]
	public abstract class DDI : MarshalByRefObject, IDisposable
	{
		private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public const int NOT_A_PACKET = -1;
		public const int NOT_AN_OFFSET = -1;
		public const int NORMAL_POLLING_PRIORITY = 5;

		EventLog Log;
        
		public bool UseAEM_DB;	//if TRUE also updates Access Energy Manager database
		
		public string TheNumber;
		
		public Device		Dev;		//Instance of Device Class which manages/instantiates this DDI
		public int			DevID;		//ID from Device_Prop DB table
		
		public bool			Polled;		//We're polled or not polled?
		public uint			PollPriority;//Priority (0-unlimited, 1-highest, ..., 255-lowest)
		uint				PollCount;  //Count used in pollpri

		public int		NumRegs;	//How many registers in this DDI object?
		public RegisterList	Regs;	//Hash table-based register list

		public int		NumPkts;	//How many packets in this unit?
		public PacketList	Pkts;	//Hash table-based packet list

		public Port	P;		//Comm Port object we're attached to
		public Protocol	S;		//Protocol object

		public bool		Communicated;//Did I communicate at all in the last poll?
		public bool		Failed;		//CommFail status ... was last operation successful/complete communication?
		public bool		LogCallbacks = new System.Diagnostics.BooleanSwitch("LogCallbacks", "Callback Logging").Enabled;
		public LogLevel	Logging = LogLevel.NONE;
		public bool		LogWaveforms = new System.Diagnostics.BooleanSwitch ("LogWaveforms","Waveform Status Logging").Enabled;
		public bool		LogSnapshots = new System.Diagnostics.BooleanSwitch ("LogSnapshots","Snapshot Status Logging").Enabled;
		public bool		LogPacketIO = new System.Diagnostics.BooleanSwitch ("LogPackets","Packet I/O Logging").Enabled;
		public bool		LogIONInfo = new System.Diagnostics.BooleanSwitch ("LogIONInfo","ION Information Download Logging").Enabled;

		public long		Address;	//Address of the device we're connecting to on the port
		public string		Name;		//Name of device
		public string		TypeName;	//That is, "Siemens 9330 Power Management"
		public DeviceTypes	Type;
		public bool		SubNetworked;
		public ushort		SubnetMasterAddress;
		public long		LastTimeSetTick;
		public string DropInFilename;
		public LLICallback	LCB;
		public bool		Route;
		public int[]		Routes;
		public bool		WaveAutosave;

		static TraceSwitch m_TraceSwitchDDI = new TraceSwitch("TraceSwitchDDI","DDI Trace Switch");

		public enum LogLevel{EVERYTHING, DEBUG, INFO, ALWAYS, NONE, ERROR = ALWAYS,
			VERBOSE = EVERYTHING, DETAILED = DEBUG, LIGHTDEBUG = DEBUG, DDI = DEBUG, MSG = INFO, WARN = INFO, Information = INFO, INFORMATION = INFO, HIGH = ALWAYS};

		/// <summary>
		/// Event ids (log categories) of the driver's own log entries.
		/// </summary>
		public enum DriverEventId : short
		{
			ENTER_DO_CALLBACKS = 600,
			ENTER_DO_CALLBACKS_NOTO = 601,
			ENTER_DO_CALLBACKS_TO = 602,
			CALLBACK_EXCEPTION = 603
		}

		/// <summary>
		/// Codes of R.Info.Type that the default formatting understands: the DDIBaseDataTypes,
		/// plus STDBOOL for explicit TRUE/FALSE strings.
		/// </summary>
		private static class RegTypes
		{
			public const ushort TCHAR = (ushort)DDIBaseDataTypes.Char;
			public const ushort BYTE = (ushort)DDIBaseDataTypes.UChar;
			public const ushort SHORT = (ushort)DDIBaseDataTypes.Short;
			public const ushort USHORT = (ushort)DDIBaseDataTypes.UShort;
			public const ushort INT = (ushort)DDIBaseDataTypes.Int;
			public const ushort UINT = (ushort)DDIBaseDataTypes.UInt;
			public const ushort STRING = (ushort)DDIBaseDataTypes.String;
			public const ushort DISCRETE = (ushort)DDIBaseDataTypes.TDiscrete;
			public const ushort FLOAT = (ushort)DDIBaseDataTypes.Float;
			public const ushort DOUBLE = (ushort)DDIBaseDataTypes.Double;
			public const ushort BF = (ushort)DDIBaseDataTypes.TBitField;
			public const ushort DATETIME = (ushort)DDIBaseDataTypes.TimeType;
			public const ushort STDBOOL = 15;
		}
		public enum LogType{Waveforms, Snapshots, PacketIO, IONInfo};

		/// <summary>
		/// Column ordinals of the custom register list (register ID, name, scale, offset).
		/// </summary>
		public enum CustomField{CustReg_RegisterID, CustReg_Name, CustReg_Scale, CustReg_Offset};

		/// <summary>
		/// Register slot of the last snapshot time.
		/// </summary>
		public const int MAXSS = 864;

		/// <summary>
		/// ION value types beside the IONTYPE codes 0..21.
		/// </summary>
		public const int INT16 = 22, INT32 = 23, UINT32 = 24, FLOAT32 = 25, FLOAT64 = 26, FCOMPLEX = 27;

		public abstract void Poll();

		public void SetLogLevel(LogLevel L) { Logging = L; }

		public void LogWriteEntry (LogLevel Level, string Msg)
		{
			LogWriteEntry (Level, Msg, EventLogEntryType.Information, 1);
		}

		public void LogWriteEntry (LogLevel Level, string Msg, EventLogEntryType ET)
		{
			LogWriteEntry (Level, Msg, ET, 0);
		}

		public void LogWriteEntry (LogLevel Level, string Msg, EventLogEntryType ET, Int16 Cat)
		{
			
			// A negative DevID marks a DDI that has no database row. 20000 is sent in its place as
			// the device ID to the monitor log.
			int DeviceID = DevID;
			if (DeviceID < 0)
				DeviceID = 20000;
            
			// Monitor Log
			//Level: Logging definition
			//EventLogEntryType.Information: no used
			//DeviceID: Device ID
			//(Port.LogCategory) category
			P.MonitorLogSend (DateTime.Now, Environment.TickCount, "Device: " + Name + " Type: " + TypeName + "\r\n" + Msg , (Port.LogLevel)Level, EventLogEntryType.Information, DeviceID, (Port.LogCategory)Cat);

			// EVERYTHING and NONE have no case here, so those messages go only to the monitor log
			// above and never to log4net.
			switch (Level) 
			{
				case LogLevel.INFO:
					if (logger.IsInfoEnabled)
                        logger.Info("[Device: " + Name + " Type: " + TypeName + "] " + Msg);
                    break;
				case LogLevel.DEBUG:
					if (logger.IsDebugEnabled)
                        logger.Debug("[Device: " + Name + " Type: " + TypeName + "] " + Msg);
                    break;
				case LogLevel.ALWAYS:
					// separated from Event Log in .NET framework 2.0 using Trace Switches
					if (logger.IsErrorEnabled)
						logger.Error("[Device: " + Name + " Type: " + TypeName + "] " + Msg);
					break;
			}

		}

		/// <summary>
		/// The message always goes to the monitor log. The Windows event log gets it only when the
		/// switch for its LogType is on, using category 500 to 503 by type.
		/// </summary>
		public void LogMsg (string Msg, LogType LT)
		{
			EventLogEntryType ET = EventLogEntryType.Information;
			Boolean Log = false;
			string St = "";
			Int16 Cat = 0;

			switch (LT)
			{
				case LogType.Waveforms:	
					St = "Waveforms: "; Cat=500; if (LogWaveforms) Log=true; break;
				case LogType.Snapshots:
					St = "Snapshots: "; Cat=501; if (LogSnapshots) Log=true; break;
				case LogType.PacketIO:
					St = "PacketIO: "; Cat=502; if (LogPacketIO) Log=true; break;
				case LogType.IONInfo:
					St = "IONInfo: "; Cat=503; if (LogIONInfo) Log=true; break;
			}

			int DeviceID = DevID;
			if (DeviceID < 0)
				DeviceID = 20000;

			// Monitor Log
			//Info: Logging definition
			//EventLogEntryType.Information: no used
			//DeviceID: Device ID
			//(Port.LogCategory) category
			P.MonitorLogSend (DateTime.Now, Environment.TickCount, "Device: " + Name + " Type: " + TypeName + "\r\n" + St + Msg , Port.LogLevel.INFO, EventLogEntryType.Information, DeviceID, (Port.LogCategory)Cat); 
			
			if(!Log)return;
			
			// A failure writing to the Windows event log, for example an unregistered source, is
			// dropped so that logging never stops the caller.
			try
			{
				this.Log.WriteEntry (System.Environment.TickCount  + "\r\nDevice: " + Name + " Type: " + TypeName + "\r\n" + St + "\t" + Msg, ET, DeviceID, Cat);
			}
			catch(Exception E)
			{
				string x = E.Message;
			}

		}

		/// <summary>
		/// Get a connection to the AEM Database
		/// </summary>
		public static SqlConnection GetAEM_DB_Static()
		{
			SqlConnection con = null;

			try
			{
				string userid = "sa";
				string password = "";
				string server = "localhost";

				// Registry key to read the path to where the SysX folder is: "D:\SysX".
				Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine;
				rk = rk.OpenSubKey("SOFTWARE\\SIEMENS\\AEM\\PATH");
				string path = rk.GetValue("SysxPath").ToString();

				// Registry key to read the path at which the Access database is present.
				rk = Microsoft.Win32.Registry.LocalMachine;
				rk = rk.OpenSubKey("SOFTWARE\\SIEMENS\\AEM\\PATH");
				string databasepath = rk.GetValue("DBPath").ToString();
				databasepath = databasepath + "\\";

				StreamReader srScriptFile = new StreamReader(File.OpenRead(path + @"\DAL\Database\Scripts\dbscript.sql"));
				// In the script file, the first line is skipped and the next three lines are
				// server, user id and password, in that order.
				srScriptFile.ReadLine();
				server = srScriptFile.ReadLine();
				userid = srScriptFile.ReadLine();
				password = srScriptFile.ReadLine();
				srScriptFile.Close();

				string datasourcename = "SysX";

				con = new SqlConnection("Data Source=" + server + @";Initial Catalog=SysX_Projects;Pooling = 'true';User Id=" + userid + @";Password=" + password + @"");
				string sSQL = "SELECT DatabaseName FROM SEA_Projects WHERE DefaultProject = 1";
				SqlCommand oCmd = new SqlCommand(sSQL);
				oCmd.Connection = con;

				con.Open();
				// If the project query fails or returns no row, the catalog stays "SysX".
				try
				{
					SqlDataReader drProjectDB = oCmd.ExecuteReader();
					drProjectDB.Read();
					datasourcename = drProjectDB.GetString(0);
				}
				catch (Exception ee)
				{

				}
				// The first connection only locates the project database and is closed here.
				// Callers get the second one and must Open and Close it themselves.
				con.Close();
				con = new SqlConnection("Data Source=" + server + @";Initial Catalog=" + datasourcename + @";Pooling = 'true';User Id=" + userid + @";Password=" + password + @"");

			}
			catch (Exception E)
			{
				return null;
			}

			return con;
		}

		/// <summary>
		/// Get a connection to the AEM Database
		/// </summary>
		public SqlConnection GetAEM_DB()
		{
			// Gated by UseAEM_DB. ConfigRead and ConfigWrite call GetAEM_DB_Static directly, so
			// they reach the database whatever UseAEM_DB is.
			if (!UseAEM_DB)
				return null;

			return GetAEM_DB_Static();
		}

		/// <summary>
		/// DDI superclass constructor - must call from subclass constructor.
		/// </summary>
		public DDI (Port P, int Addr, string Name, DeviceTypes Type, int DevID, bool UseDB)
		{
			this.P = P;
			this.Address = Addr;
			this.Name = Name;
			this.Type = Type;
			this.DevID = DevID;
			this.UseAEM_DB = UseDB;

			this.Polled = true;		//Presume true ...
			this.PollPriority = NORMAL_POLLING_PRIORITY;
			this.PollCount = 0;		//Initial polling of this DDI is allowed
			this.Dev = null;	      //Set to null - unattached DDIs do not have a Device object!
   
			SubNetworked = false;	// Presume no sub-network (default behavior)
			SubnetMasterAddress = 0;

			TheNumber = null;

			Log = new System.Diagnostics.EventLog ("Application");
			Log.Source = "Access Energy Manager DDI";

			// Configure Logging Level via static configuration entry
			Logging = LogLevel.NONE;
			// TraceSwitch levels include every lower level, so these checks run from least to most
			// verbose and the last one that matches wins. Verbose therefore gives EVERYTHING.
			if (m_TraceSwitchDDI.TraceError) Logging = LogLevel.ALWAYS;
			if (m_TraceSwitchDDI.TraceWarning) Logging = LogLevel.INFO;
			if (m_TraceSwitchDDI.TraceInfo) Logging = LogLevel.DEBUG;
			if (m_TraceSwitchDDI.TraceVerbose) Logging = LogLevel.EVERYTHING;

			LogIONInfo = true;
		}

		/// <summary>
		/// Poll Now
		/// </summary>
		public void PollBump () 
		{
			// With priority 5 this sets the count to 3. The next PollPri call makes it 4 and the
			// one after reaches 5 and polls, so the poll happens on the second call instead of up
			// to five calls later.
			PollCount = PollPriority - 2;
			if (PollPriority < 2) PollCount = 0;
		}

		// Force language pack update
		public virtual void UpdateLanguagePackage()
		{
		}


		/// <summary>
		/// PollPri: Does this DDI need polling?
		///		On a loop (eg. one time a second), call every DDI's
		///		PollPri() method and an individual DDI will do it's job
		///		of requesting data if it's time.
		///
		///		EXAMPLE CODE: If the polling loop is every five seconds
		///		you've got a 5th priority DDI, you'd do the following:
		///
		///			Priority 1: PollPri in the 5 second loop
		///			Priority 2: two polls in the five second loop
		///			Priority 3: three polls in the 5 second loop
		///			Priority 4: four polls in the 5 second loop
		///			Priority 5: one poll in the 5 second loop
		///			Priority 6: poll this DDI every six seconds, once
		///			Priority 7 and lower: poll this DDI every seven seconds
		///
		///		To attain the behavior of Priority 5 with a DDI, do the
		///		following:
		///
		///			DDI foo;	// DDI pointer
		///			int loop = 0;
		///			while(1)	// Forever!
		///			{
		///				Sleep (5000);	// Sleep five seconds
		///				if (!(loop % 5))	// We'll poll only on multiples of five
		///					foo->Poll();	// Poll DDI
		///				
		///				loop++;
		///			}
		/// </summary>
		/// <returns>Does the calling thread need to perform a poll delay?</returns>
		public bool PollPri ()
		{	if (++PollCount >= PollPriority)
			{	PollCount = 0;
				Poll();
				return true;
			}
			return false;
		}


		/// <summary>
		/// LanguageSupport: (DEPRECATED) Access Energy Manager language support is via central .edb file
		/// </summary>
		public virtual void LanguageSupport (ResourceManager rm)
		{

		}

		//This virtual function should work with devices that don't implement
		//  configuration dialogs.

		/// <summary>
		/// ConfigurationDialog: Return a configuration dialog for manipulation of this DDI's settings
		/// </summary>
		/// <returns>DDI-specific dialog form, or null if no such thing exists.</return>
		public virtual System.Windows.Forms.Form ConfigurationDialog ()
		{	return null;
		}
		/// <summary>
		/// ConfigurationControl: Return control for manipulation of DDI's settings
		/// </summary>
		/// <returns>DDI-specific settings, or null if no such thing exists.</return>
		public virtual System.Windows.Forms.UserControl ConfigurationControl ()
		{	return null;
		}


		//**TimeoutDelay Returns the number of miliseconds you need to wait in straight-
		//  line time after performing a poll cycle to wait for responses to
		//  packets you've sent  (You can use the Monitor.Wait using this delay).

		/// <summary>
		/// TimeoutDelay: Returns the number of miliseconds you need to wait in straight-line time after performing a poll cycle
		///    to wait for responses to packets you've sent
		/// </summary>
		/// <returns>number of ms to wait after a poll</returns>
		public virtual int TimeoutDelay ()
		{	return 3000;
		}
		
		/// <summary>
		/// TheNumber is loaded from two sources in turn. The remoting DAL sets it first, then a
		/// non-null TheNumber column from SEA_Devices overwrites it. Errors in either step are
		/// ignored and the other step still runs.
		/// </summary>
		public void ReadTheNumber()
		{
            try
            {
                if (!UseAEM_DB) return;
                
                DBMgr.RegisterClientSideRemoting();
                DDI_DB oDDI = new DDI_DB();
                oDDI.DevMgr_ReadTheNumber(DevID, ref TheNumber);            
            }
            catch (Exception E)
            {
                string x = E.Message;
            }


            try
            {

                SqlConnection con = GetAEM_DB();

                if (con == null)
                    return;

                con.Open();
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = con;
                    cmd.CommandText = "SELECT * FROM SEA_Devices WHERE DeviceID = @DeviceID";
                    cmd.Parameters.AddWithValue("@DeviceID", DevID);
                    SqlDataReader r = cmd.ExecuteReader();
                    r.Read();
                    for (int i = 0; i < r.FieldCount; i++)
                    {
                        if (!r.IsDBNull(i))
                        {
                            string name = r.GetName(i);
                            switch (name)
                            {
                                case "TheNumber":
                                    TheNumber = r.GetString(i);
                                    break;

                            }
                        }
                    }


                }

                catch (Exception E)
                {
                    string x = E.Message;
                }



                con.Close();
            }
            catch (Exception E)
            {
                string x = E.Message;
            }

		}
		public void WriteTheNumber()
		{
            try
            {
                if (!UseAEM_DB) return;
                
                DBMgr.RegisterClientSideRemoting();
                DDI_DB oDDI = new DDI_DB();
                oDDI.DevMgr_WriteTheNumber(DevID, this.TheNumber);               
           
            }
            catch (Exception E)
            {
                E = null;
            }

            try
            {

                SqlConnection con = GetAEM_DB();

                if (con == null)
                    return;

                con.Open();
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = con;
                    cmd.CommandText =
                        "UPDATE SEA_Devices SET TheNumber=@TheNumber"
                        + "  WHERE DeviceID=@DeviceID";
                    // A null TheNumber is stored as an empty string, because a null parameter
                    // value would be rejected by SqlClient.
                    cmd.Parameters.AddWithValue("@TheNumber", TheNumber ?? "");
                    cmd.Parameters.AddWithValue("@DeviceID", DevID);


                    cmd.ExecuteNonQuery();
                }
                catch (Exception E)
                {
                    string err = E.Message;
                }

                con.Close();

            }
            catch
            {          
                return;
            }
		}

		//This does all the initialization of a register, given some standard
		//  parameters.  The idea here is that the DDI is given a pointer
		//  to the register data structure, and that the base structure points
		//  to an INFO structure which is created as necessary.  Info
		//  structures are the things, which have things like ASCII names and
		//  data types (eg. strings).

		/// <summary>
		/// InitReg: This does all the initialization of a register, given some standard parameters.
		///          The idea here is that the DDI is given a pointer to the register data structure, and 
		///          that the base structure points to an INFO structure which is created as necessary.
		///          Info structures are the things, which have things like ASCII names and data types (eg. strings).
		/// </summary>
		public void InitReg (ref RegInfoList RegInfos,
		               string Name,
		                 string DDEName,

		               int R,
		               ushort Size,
		               ushort Type,
		               RegCategories Cat)
		{
			RegisterInfo newinfo;

			if (RegInfos[R] == null)	// Register info doesn't exist yet
			{	newinfo = new RegisterInfo (Name, DDEName, Size, Type, Cat);
				RegInfos[R] = newinfo;		// Create new info structure

			}

			Register newreg = new Register (RegInfos[R], this);	// Create a register
			Regs[R] = newreg;	// Add it to the register list
			newreg.RegID = R;	// Set the back pointer to this register's index in the array

		}

		/// <summary>
		/// Receive: This must be overridden by all DDIs.  This is the point where the DDI gets read/write registers.
		/// </summary>
		public virtual void Receive (RawPacket Raw,//Pointer to actual packet that was sent by the port
		                  uint Err,  //List of one-bit flags - zero means no errors
		                  object P1,  //Port-specific ... Each port implementation decides what p1 and p2 are going to be.
		                  object P2,
		                  byte[] Frm) //Device -> PC data "frame" required to disassemble the data of the RawPacket - described later.
		{
			//Presume last two registers are commstatus and commfails
			try
			{	Regs[NumRegs-2].ValueSet = true;
				Regs[NumRegs-2].GetRequest = false;
				Regs[NumRegs-1].ValueSet = true;
				Regs[NumRegs-1].GetRequest = false;
				if (Err != 0)
				{	Failed = true;
					Regs[NumRegs-2].Value[0] = 0;	      // No comm.
					Regs[NumRegs-2].DoCallBacks();
					// The failure count is one byte and stops at 255 instead of wrapping back to
					// 0.
					if (Regs[NumRegs-1].Value[0] < 255)   // Accumulate commfails with saturation
						Regs[NumRegs-1].Value[0]++;
					Regs[NumRegs-1].DoCallBacks();
					// After the increment above the count is at least 1, so every register except
					// the last two then gets its timeout callbacks.
					if (Regs[NumRegs-1].dValue() > 0)	// Only after repeated failures
						for (int i = 0; i < NumRegs-2; i++)
							Regs[i].DoTOCallBacks();	// Registers send 'no comm' status
					// On failure, Communicated and Failed=false are not reached, so Communicated
					// keeps whatever value it had before.
					return;
				}
				else
				{	Regs[NumRegs-2].Value[0] = 1;	      // Yes comm.
					Regs[NumRegs-2].DoCallBacks();
					Regs[NumRegs-1].Value[0] = 0;	      // No commfails
					Regs[NumRegs-1].DoCallBacks();
				}
				Communicated = true;
				Failed = false;
			}
			catch (Exception e)
			{
				LogMsg ("DDI: Receive exception: " + e.Message + "[" + e.StackTrace + "]", LogType.PacketIO);
			}
		}


		//Deallocate a DDI - this should, at the least, Release() its ports and
		//  do any cleanup necessary (close log files, etc).

		/// <summary>
		/// Dispose: Deallocate a DDI - Do any cleanup necessary (close log files, etc).
		/// </summary>
		public virtual void Dispose ()
		{
		}


		/// <summary>
		/// Remove a specific callback from the calling register
		/// </summary>
		public void Remove (DDICallback DCB, Object O)
		{
		}


		/// <summary>
		/// Sprintf: This always needs to be overwritten in your DDI - it converts internal data of 
		///  a register, which is stored as   byte[]  into an ASCII representation.
		/// </summary>
		public virtual void Sprintf (Register R, out string Buf)
		{	switch(R.Info.Type)	// Convert easy types to float first - we'll template it out later
			{	case RegTypes.TCHAR:	// 8 bit 0 - 0xFF
					if (R.Value[0] > 0)
						Buf = String.Format ("{0}", (int)(R.Scale * (R.Offset + R.Value[0]) + 0.5));
					else
 						Buf = String.Format ("{0}", (int)(R.Scale * (R.Offset + R.Value[0]) - 0.5));
						break;
				case RegTypes.BYTE:		// U8 0 - 255
					Buf = String.Format ("{0}", (byte)(R.Scale * (R.Offset + R.Value[0]) + 0.5));
					break;
				case RegTypes.SHORT:	// 16 bits signed twos complement
					if (R.shortValue() > 0)
						Buf = String.Format ("{0}", (short) (R.Scale * (R.Offset + R.shortValue()) + 0.5));
					else
						Buf = String.Format ("{0}", (short) (R.Scale * (R.Offset + R.shortValue()) - 0.5));
					 break;
				case RegTypes.USHORT:	// Math class uses floats for everything, really.  Add error.
					Buf = String.Format ("{0}", (ushort) (R.Scale * (R.Offset + R.ushortValue()) + 0.5));
					break;
				case RegTypes.INT:	// Twos complement
					if (R.intValue() > 0)
						Buf = String.Format ("{0}", (int) (R.Scale * (R.Offset + R.intValue()) + 0.5) );
					else
						Buf = String.Format ("{0}", (int) (R.Scale * (R.Offset + R.intValue()) - 0.5) );
					break;
				case RegTypes.UINT:
					Buf = String.Format ("{0}", (uint) (R.Scale * (R.Offset + R.uintValue()) + 0.5) );
					break;
				case RegTypes.STRING:
					Buf = "";
					for (int i = 0; i < R.Info.Size; i++)	// Null terminated output string
					{	if (R.Value[i] == 0) break;
						Buf = Buf + (char) R.Value[i];
					} 
					break;



           
				case RegTypes.DISCRETE:	// Translate to strings
			
					// Returns the string of the first entry whose StrValue matches the raw byte.
					// The Unknown text is used only when no entry matches.
					for(int x = 0; x < R.Info.NumStrings; x++)
					  if(R.Info.StrValues[x] == R.Value[0])
						{Buf = R.Info.Strings[x];
							return;
						}
        
					Buf = "Unknown TDiscrete value";
							return;
      
				case RegTypes.STDBOOL:	// explicit TRUE/FALSE strings
					// STDBOOL treats any raw byte value of 5 or more as true (Strings[1]). Values
					// 0 to 4 are false (Strings[0]).
					if (R.Value[0] >= 5) Buf = R.Info.Strings[1];
					else Buf = R.Info.Strings[0];
					break;
				case RegTypes.FLOAT:	// Floating point
					Buf = String.Format ("{0}", (float) (R.Scale * (R.Offset + Float (R.Value))) );
					break;
				case RegTypes.DOUBLE:
					Buf = String.Format ("{0}", (double) (R.Scale * (R.Offset + Double (R.Value))) );
					break;	// Really nice for energy ...
				case RegTypes.BF:    // Comprehensive support for bitfields (eg. Alarm register)
					if (R.Info.BitMasks == null)
					{	Buf = "Bit masks not set.";
						break;
					}
					Buf = "";
					for(int x = 0; x < R.Info.NumStrings; x++)
							 if(R.Info.StrValues[x] == (R.Value[0]+ 256 * R.Value[1] & R.Info.BitMasks[x]))
								Buf = Buf + R.Info.Strings[x];
					break;
				
				case RegTypes.DATETIME:

					DateTime t = UIntToDateTime (R.uintValue());
					Buf = t.ToString ("ddd MMM dd HH:mm:ss yyyy");
					break;

				default:	// Should never get here ...
					Buf = String.Format ("Unknown data type ({0})", R.Info.Type);
					break;
			}
		}

		//To translate values into floats.

		/// <summary>
		/// to translate values into floats
		/// </summary>
		public virtual double dValue (Register R)
		{
			// Takes the lock on this DDI, so dValue and dValueList calls on the same DDI run one
			// at a time.
			lock (this)
			{
				switch(R.Info.Type)
				{	case RegTypes.TCHAR:
						return (double) R.Scale * (R.Offset + R.Value[0]);
					case RegTypes.BYTE:
						return (double) R.Scale * (R.Offset + R.Value[0]);
					case RegTypes.SHORT:
						return (double) R.Scale * (R.Offset + Short (R.Value));
					case RegTypes.USHORT:
						return (double) R.Scale * (R.Offset + UShort (R.Value));
					case RegTypes.INT:
						return (double) R.Scale * (R.Offset + Int (R.Value));
					case RegTypes.UINT:
						return (double) R.Scale * (R.Offset + UInt (R.Value));


					case RegTypes.DISCRETE:
						return R.Value[0];
					case RegTypes.STDBOOL:
						if (R.Scale * (R.Value[0] + R.Offset) >= 5)
							return (double) R.Scale * (R.Value[0] + R.Offset);
						return 0;
					case RegTypes.FLOAT:
						return (double) R.Scale * (R.Offset + Float (R.Value));
					case RegTypes.DOUBLE:
						return R.Scale * (R.Offset + Double (R.Value));	// Really nice for energy
					case RegTypes.BF:    // Comprehensive support for bitfields (eg. Alarm register)
						ushort temp = 0;
						for (int i = 0; i < R.Info.NumStrings; i++)
						{
							// Each mask result that matches its StrValue is ORed in, so the result
							// holds only the bits of recognized states.
							ushort compare = (ushort) (R.ushortValue() & R.Info.BitMasks[i]);
							if (R.Info.StrValues[i] == compare)
								temp = (ushort) (temp | compare);
						}
						return temp;
					case RegTypes.DATETIME:
						return R.uintValue();
					default:
						// 999999999.0 is the value returned for a type that has no case here.
						return 999999999.0;
				
				}
			}
		}

		/// <summary>
		/// Similar to sprintf()
		/// </summary>
		//Similar to sprintf(), but uses a float value instead of the meaningless
		//  Value[] array.
		public virtual void SprintfdValue (Register R, double V, out string Buf)
		{	switch(R.Info.Type)	// Convert easy types to float first - we'll template it out later
			{	case RegTypes.TCHAR:
					Buf = String.Format ("{0}", (sbyte) V);
					break;
				case RegTypes.BYTE:
					Buf = String.Format ("{0}", (byte) V);
					break;
				case RegTypes.SHORT:
					Buf = String.Format ("{0}", (short) V);
					break;
				case RegTypes.USHORT:
					Buf = String.Format ("{0}", (ushort) V);
					break;
				case RegTypes.INT:
					Buf = String.Format ("{0}", (int) V);
					break;
				case RegTypes.UINT:
					Buf = String.Format ("{0}", (uint) V);
					break;
				case RegTypes.DISCRETE:
					for(int x = 0; x < R.Info.NumStrings; x++)
					if(R.Info.StrValues[x] == (byte) V)
						{Buf = R.Info.Strings[x];
							return;
						}
					
					Buf = "Unknown value";
					break;
				
				case RegTypes.STDBOOL:	// explicit TRUE/FALSE strings
					if ((byte)V >= 5) Buf = R.Info.Strings[1];		// True
					else Buf = R.Info.Strings[0]; 		// False
					break;
				case RegTypes.FLOAT:
					Buf = String.Format ("{0}", (float) V);
					break;
				case RegTypes.DOUBLE:
					Buf = String.Format ("{0}", V);
					break;
				case RegTypes.BF:
					Buf = "";
					for(int x = 0; x < R.Info.NumStrings; x++)
					{	uint tmp = (uint) V & R.Info.BitMasks[x];
						if(R.Info.StrValues[x] == tmp) 
							Buf = Buf + R.Info.Strings[x];

					}
					break;
				
				case RegTypes.DATETIME:
					DateTime t = UIntToDateTime ((uint) V);
					Buf = t.ToString ("ddd MMM dd HH:mm:ss yyyy");
					break;
			
				default:	// Should never get here ...
					Buf = "Unknown type";
					break;
			}	// End of switch
		}
		// End of sprintfd ()


		/// <summary>
		/// Sets a double value.
		///
		/// Call with Register, and new "local data value".  Note that "local data
		/// value" is scaled to floating point representation of VALUE INSIDE THE DDI,
		/// NOT WHAT GETS SENT TO THE DEVICE!
		/// 
		/// The implementation of this makes an assumption that the new value will be 
		///  an integer: 3229.332f, for example, will be set to 3229 because of the
		///  explicit type conversion (casting) to uint or whatever intermediate type
		///  you're using.
		/// If you deal with floating point variables in devices buy good drivers,
		///  then you need to get a better implementation of Setd().
		/// </summary>
		public virtual void Setd (Register R, double V)
		{	R.ValueSet = false;
			switch(R.Info.Type)	// Convert easy types to float first
			{	case RegTypes.TCHAR:
					R.OutValue[0] = (byte) V;
					break;
				case RegTypes.BYTE:
					R.OutValue[0] = (byte) V;
					break;
				case RegTypes.SHORT:
					// Bytes are stored low byte first. For example 300 gives OutValue[0]=44 and
					// OutValue[1]=1, because 300 = 1*256 + 44.
					R.OutValue[0] = (byte) ((short) V & 0xFF);
					R.OutValue[1] = (byte) (((short) V >> 8) & 0xFF);
					break;
				case RegTypes.USHORT:
					R.OutValue[0] = (byte) ((ushort) V % 256);
					R.OutValue[1] = (byte) ((ushort) V / 256);
					break;
				case RegTypes.INT:
					// Going through long and shifting keeps the two's complement bytes of negative
					// values. The bytes are split low byte first like UINT below, for example
					// 65536 gives 0,0,1,0.
					R.OutValue[0] = (byte) ((long) V        & 0xFF);
					R.OutValue[1] = (byte) ((((long) V) >> 8) & 0xFF);
					R.OutValue[2] = (byte) ((((long) V) >> 16) & 0xFF);
					R.OutValue[3] = (byte) ((((long) V) >> 24) & 0xFF);
					break;
				case RegTypes.UINT:
					R.OutValue[0] = (byte) ((uint) V        %256);
					R.OutValue[1] = (byte) ((((uint) V)/256) %256);
					R.OutValue[2] = (byte) ((((uint) V)/65536) %256);
					R.OutValue[3] = (byte) ((((uint) V)/16777216) %256);
					break;
				case RegTypes.DISCRETE:
				case RegTypes.BF:
					R.OutValue[0] = (byte) V;
					break;
				case RegTypes.FLOAT:
					byte[] Out = R.OutValue;
					SetFloat (ref Out, (float) V);
					R.OutValue = Out;
					break;
				case RegTypes.DOUBLE:
					byte[] DOut = R.OutValue;
					SetDouble (ref DOut, V);
					R.OutValue = DOut;
					break;
			}
			R.SetRequest = true;
		}

		/// <summary>
		/// Create a grouping of registers that are always polled and returned
		/// as quickly as possible.  Normally, when you ask for a register, the
		/// port determines what to poll based on priorities the device has
		/// assigned to registers (number of polls of a register in one second),
		/// and a register is represented by AT MOST one packet on the network.
		/// If you need to poll a group of registers quickly, then this will allow
		/// you to tell the port to poll those registers IMMEDIATELY.  Note that
		/// when all (or more) the registers you've requested are returned, the
		/// callback is fired.
		/// 
		/// To use this function, assemble a list of registers to be grouped,
		/// assemble an array containing all the indexes, allocate a callback
		/// pointer for the callback you want to apply, and then assign the
		/// return value of CBRequestList () to the callback pointer.  To
		/// stop the grouping of registers, Release and delete the callback
		/// pointer.
		/// 
		/// CHANGED TO AUTOMATICALLY RELEASE CALLBACKS - YOU MUST Allocate
		///  a new callback every time you call this function in the future.
		///  
		/// Example:
		/// 
		///		DDI from446;
		///		DDICallback callresult;
		///
		///		group[] = { RMS_CURR_AVG, VOLT_AL, VOLT_AVERAGE}
		///		from446 -> CBRequestList (group, mycallback);
		///
		///
		/// </summary>
		public void CBRequestList (int []Rs,
			DDICallback DCB,
			bool RetValStr
			)
		{
			CBRequestList (Rs, DCB, RetValStr, false);
		}

		/// <summary>
		/// Create a grouping of registers that are always polled and returned
		/// as quickly as possible.  Normally, when you ask for a register, the
		/// port determines what to poll based on priorities the device has
		/// assigned to registers (number of polls of a register in one second),
		/// and a register is represented by AT MOST one packet on the network.
		/// If you need to poll a group of registers quickly, then this will allow
		/// you to tell the port to poll those registers IMMEDIATELY.  Note that
		/// when all (or more) the registers you've requested are returned, the
		/// callback is fired.
		/// 
		/// To use this function, assemble a list of registers to be grouped,
		/// assemble an array containing all the indexes, allocate a callback
		/// pointer for the callback you want to apply, and then assign the
		/// return value of CBRequestList () to the callback pointer.  To
		/// stop the grouping of registers, Release and delete the callback
		/// pointer.
		/// 
		/// CHANGED TO AUTOMATICALLY RELEASE CALLBACKS - YOU MUST Allocate
		///  a new callback every time you call this function in the future.
		///  
		/// Example:
		/// 
		///		DDI from446;
		///		DDICallback callresult;
		///
		///		group[] = { RMS_CURR_AVG, VOLT_AL, VOLT_AVERAGE}
		///		from446 -> CBRequestList (group, mycallback);
		///
		/// </summary>
		public void CBRequestList (int []Rs,
			DDICallback DCB,
			bool RetValStr,
			bool HighPriority)
		{
			// Every register in Rs gets the group's callback and is marked for reading. The group
			// then calls DCB once all of them have reported, so each call needs its own DCB.
			GroupCB group = new GroupCB (this, Rs, RetValStr);
			DDICallback groupdcb = new DDICallback (group.DDICallThis);
			group.RCallBack = groupdcb;		// Assign things

			group.CallBack += DCB;		// Assign things
			group.DCB = DCB;		// Assign things

			for (int i = 0; i < Rs.Length; i++)		// Assign the new callback, so we get all the indexes
				Regs[Rs[i]].CallBack += groupdcb;

			for (int i = 0; i < Rs.Length; i++)
				Regs[Rs[i]].GetRequest = true;		// Get request state of each register

			// HighPriority asks the port to serve this device's address ahead of others.
			if (HighPriority)
				P.HighPriority (Address);

		}


		/// <summary>
		/// CBRequestListRet: Create a grouping of registers that are always polled and returned as quickly as possible.
		/// </summary>
		public GroupCB CBRequestListRet (int []Rs,
			DDICallback DCB,
			bool RetValStr,
			bool HighPriority)
		{
			GroupCB group = new GroupCB (this, Rs, RetValStr);
			DDICallback groupdcb = new DDICallback (group.DDICallThis);
			group.RCallBack = groupdcb;		// Assign things

			group.CallBack += DCB;		// Assign things
			group.DCB = DCB;		// Assign things

			for (int i = 0; i < Rs.Length; i++)		// Assign the new callback, so we get all the indexes
				Regs[Rs[i]].CallBack += groupdcb;

			for (int i = 0; i < Rs.Length; i++)
				Regs[Rs[i]].GetRequest = true;		// Get request state of each register

			if (HighPriority)
				P.HighPriority (Address);

			return group;
		}


		/// <summary>
		/// CBRequestListRetTO: Special time-out variant of CBRequestListRet
		/// </summary>
		public GroupCBTO CBRequestListRetTO (int []Rs,
			DDICallback DCB,
			bool RetValStr,
			bool HighPriority)
		{
			if (LogCallbacks)
				LogWriteEntry (LogLevel.ALWAYS, Name + ": " + Name + ".CBRequestListRetTO ()", EventLogEntryType.Information, 8010);
			GroupCBTO group = new GroupCBTO (this, Rs, RetValStr);
			DDICallback groupdcb = new DDICallback (group.DDICallThis);
			group.RCallBack = groupdcb;		// Assign things

			group.CallBack += DCB;		// Assign things
			group.DCB = DCB;		// Assign things

			// This variant hooks the timeout callbacks instead of the normal ones, so the group is
			// told when these registers lose communication.
			for (int i = 0; i < Rs.Length; i++)		// Assign the new callback, so we get all the indexes
				Regs[Rs[i]].TOCallBack += groupdcb;

			for (int i = 0; i < Rs.Length; i++)
				Regs[Rs[i]].GetRequest = true;		// Get request state of each register

			// Poll runs before the port is asked for high priority, so the new GetRequest flags
			// are already part of the poll.
			if (HighPriority)
			{	Poll ();
				P.HighPriority (Address);
			}

			return group;
		}


		/// <summary>
		/// Special variant of sprintf() for GUI applications that requests a list
		/// of data from several registers.
		/// </summary>
		// Special variant of sprintf() for GUI applications that requests a list
		//  of data from several registers.
		public void  SprintfList (ArrayList Rs, out ArrayList Bufs)
		{	ArrayList Temp = System.Collections.ArrayList.Synchronized (new ArrayList());
			string NewBuf;
			foreach (Register R in Rs)
			{	Sprintf (R, out NewBuf);
				Temp.Add (NewBuf);
			}
			Bufs = Temp;
		}

		/// <summary>
		/// Special variant of sprintf() for GUI applications that requests a list
		/// of data from several registers.
		/// </summary>
		public void  SprintfList (int []Rs, out string[] Bufs)
		{	
			Bufs = new string[Rs.Length];
			for (int x = 0; x < Rs.Length; x++)
				Sprintf (Regs[Rs[x]], out Bufs[x]);
		}


		//Special variant of dValue() for GUI applications that requests a list
		//  of data from several registers.
		public void dValueList (ArrayList Rs, out ArrayList Vals)
		{
			lock (this)
			{
				ArrayList Temp = ArrayList.Synchronized (new ArrayList());
				
				foreach (Register R in Rs)
					Temp.Add (dValue (R)); 

				Vals = Temp;
			}
		}

		//Special variant of Setd() for GUI applications that sends a list
		//  of values at an array of registers.
		public void SetdList (ArrayList Rs, ArrayList Vals)
		{	for (int i = 0; i < Rs.Count; i++)
				Setd ((Register) Rs[i], (double) Vals[i]);
		}


	 


		/// <summary>
		/// Set the custom naming of a register in this device
		/// </summary>
		public virtual void SetCustomNaming (ClientSecPerms objClientSecPerms, int RegID, string Name,
			double Scale, double Offset)
		{
		}

		/// <summary>
		/// Get a list of valid register IDs which are namable
		/// </summary>
		public int[] GetNameableRegs(ClientSecPerms objClientSecPerms)
		{
			// Holds the indexes of every register whose info is marked Nameable, in ascending
			// order.
			ArrayList RegNambas = ArrayList.Synchronized(new ArrayList());
			
			for (int i = 0; i < Regs.Length; i++)	// all registers
			{	if (Regs[i].Info.Nameable)
				{   RegNambas.Add (i);
				}
			}
			// Now copy into static array - this way is easier to iterate over in gui management
			//  forms which are not aware of the ArrayList structure ...
			int[] Result = new int[RegNambas.Count];
			for (int i = 0; i < RegNambas.Count; i++)
				Result[i] = (int)RegNambas[i];

			return Result;
		}





		/// <summary>
		/// ConfigRead: Read the configuration of this device from the database
		/// </summary>
		public virtual void ConfigRead ()
		{
            try
            {
                SqlConnection con = GetAEM_DB_Static();

                if (con == null)
                    return;

                con.Open();
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = con;
                    cmd.CommandText = "SELECT WaveAutosave FROM SEA_Devices WHERE DeviceID = @DeviceID";
                    cmd.Parameters.AddWithValue("@DeviceID", DevID);
                    SqlDataReader r = cmd.ExecuteReader();
                    r.Read();
                    // A NULL column means autosave is off.
                    if (r.IsDBNull(0))
                    {
                        this.WaveAutosave = false;
                    }
                    else
                    {
                        this.WaveAutosave = r.GetBoolean(0);
                    }
                    cmd.Cancel();
                    r.Close();

                }

                catch (Exception E)
                {
                    string x = E.Message;
                }



                con.Close();
            }
            catch (Exception E)
            {
                string x = E.Message;
            }




		}	// End of ConfigRead ()


		/// <summary>
		/// ConfigWrite: Write the configuration of this device to the database
		/// </summary>
		public virtual void ConfigWrite ()
		{
            try
            {

                SqlConnection con = GetAEM_DB_Static();

                if (con == null)
                    return;

                con.Open();

                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = con;
                    // The 1 or 0 is part of the SQL text itself. Only DeviceID is passed as a
                    // parameter.
                    if (this.WaveAutosave)
                    {
                        cmd.CommandText =
                            "UPDATE SEA_Devices SET WaveAutosave='" + 1
                        + "' WHERE DeviceID=@DeviceID";

                    }
                    else
                    {
                        cmd.CommandText =
                            "UPDATE SEA_Devices SET WaveAutosave='" + 0
                        + "' WHERE DeviceID=@DeviceID";

                    }
                    cmd.Parameters.AddWithValue("@DeviceID", DevID);


                    cmd.ExecuteNonQuery();
                }
                catch (Exception E)
                {
                    string err = E.Message;
                    LogWriteEntry (LogLevel.ALWAYS, "ConfigWrite: " + err, EventLogEntryType.Error);
                }

                con.Close();

            }
            catch (Exception E)
            {
                string x = E.Message;
            }


		}	// End of ConfigWrite ()

		/// <summary>
		/// Poll device immediately, don't wait for next poll
		/// </summary>
		public void PollNow()
		{
			Poll();
		}

		/// <summary>
		/// GetRegNames: Get a list of sorted register indexes and their names
		/// </summary>
		public SortedList GetRegNames()
		{
			SortedList RetVal = new SortedList();
			foreach (Register R in Regs)
				RetVal.Add (R.RegID, R.Info.Name);
			return RetVal;
		}
 
		/// <summary>
		/// GetRegNames: Accepts the Category Identifier as an input and 
		///              returns a list of sorted register indexes and their names
		///              pertaining to the category specified.
		/// </summary>
		public SortedList GetRegNames(int nCategoryID)
		{
			SortedList RetVal = new SortedList();
			foreach (Register R in Regs)
				if((int)R.Info.Category == nCategoryID)
					RetVal.Add (R.RegID, R.Info.Name);
			return RetVal;
		}

		/// <summary>
		/// Returns the model type of the device currently being used.
		/// </summary>
		public virtual string Model ()
		{
			return "";
		}

		#region Solarstat subsystem abstractions

		public virtual bool SSInterface()
		{
			return false;
		}

		public virtual int SSLogs()
		{
			return 0;
		}

		// Delegate for SSCfgEvt
		public delegate void SSCfgEventHandler (int Log, int[] Rgs, int Intv);

		// fired when device configuration is available
		public event SSCfgEventHandler SSCfgEvt;

		// gets configuration for a device (log, register set)
		public virtual void SSGetCfg(int Log)
		{
		}
		
		public void SSCfgEvt_Fire (int Log, int[] Rgs, int Intv)
		{
			if (SSCfgEvt != null)
				SSCfgEvt (Log, Rgs, Intv);
		}

		// Delegate for SSCntEvt
		public delegate void SSCntEventHandler (int Log, uint Depth, uint Idx);

		// fired when device count is available
		public event SSCntEventHandler SSCntEvt;

		// get the count parameters
		public virtual void SSGetCount(int Log)
		{
		}
		
		public void SSCntEvt_Fire (int Log, uint Depth, uint Idx)
		{
			if (SSCntEvt != null)
				SSCntEvt (Log, Depth, Idx);
		}

		// Delegate for SSDataEvt
		public delegate void SSDataEventHandler (int Log, uint RecN, string strData, double[] Data, DateTime ts, uint MicroS, uint ActualOldest);

		// fired when device data is available
		public event SSDataEventHandler SSDataEvt;

		// get specific records
		public virtual bool SSGetData(int Log, uint RecN)
		{
			return false;
		}

		public void SSDataEvt_Fire (int Log, uint RecN, string strData, double[] Data, DateTime ts, uint MicroS)
		{
			SSDataEvt_Fire(Log, RecN, strData, Data, ts, MicroS, 0);
		}
		
		public void SSDataEvt_Fire (int Log, uint RecN, string strData, double[] Data, DateTime ts, uint MicroS, uint ActualOldest)
		{
			if (SSDataEvt != null)
				SSDataEvt (Log, RecN, strData, Data, ts, MicroS, ActualOldest);
		}
		#endregion


		#region Waveform subsystem abstractions

		public virtual bool WaveInterface()
		{
			return false;
		}

		// Set values in the driver from the database regarding Waveform Capture
		public virtual void WaveSetup ()
		{
		}

		public virtual bool WaveDateAxis()
		{
			return false;
		}

		public virtual string WavePhaseShortName (int Phase)
		{
			switch (Phase)
			{
				case 0:
					return "Data Point";
					
				case 1:
					return "Volt A";
					
				case 2:
					return "Volt B";
					
				case 3:
					return "Volt C";
					
				case 4:
					return "Volt Aux";
					
				case 5:
					return "Amp A";
					
				case 6:
					return "Amp B";
					
				case 7:
					return "Amp C";
					
				case 8:
					return "Amp 4";
					
				default:
					return "Data Point";
			}
		}
		public virtual string WavePhaseName (int Phase)
		{
			switch (Phase)
			{
				case 0:
					return "Data Point";
					
				case 1:
					return "Volts Phase A";
					
				case 2:
					return "Volts Phase B";
					
				case 3:
					return "Volts Phase C";
					
				case 4:
					return "Volts Aux.";
					
				case 5:
					return "Amps Phase A";
					
				case 6:
					return "Amps Phase B";
					
				case 7:
					return "Amps Phase C";
					
				case 8:
					return "Amps 4";
					
				default:
					return "Data Point";
			}
		}

		public virtual bool WavePhaseAvail (int Phase)
		{
			return true;
		}

		public virtual int WaveBufferCount ()
		{
			return 1;
		}

		public virtual bool[] WaveBuffersAvail ()
		{
			bool[] bRetVal = { true };
			return bRetVal;
		}

		/// <summary>
		/// The Buffer argument is ignored here. The call goes on to the two-argument overload that
		/// drivers override.
		/// </summary>
		public virtual int WaveSampleCnt(int Type, int Phase,int Buffer)
		{
			return WaveSampleCnt (Type, Phase);
		}

		public virtual int WaveSampleCnt (int Type, int Phase)
		{
			return 8;
		}

		public virtual double[] WaveData(int Type, int Phase,int Buffer)
		{
			return WaveData (Type, Phase);
		}

		public virtual double[] WaveData (int Type, int Phase)
		{	
			double[] Rslt = new double[8];
			switch (Phase)
			{	case 0:
					for (int i = 0; i < 8; i++)
						Rslt[i] = (double) i;
					break;
				default:
					// Phase 0 gives a 0 to 7 ramp. Other phases give a fixed 8-point wave shifted
					// by Phase. For example, Phase 1 puts 0 at index 1 and 4 at index 2.
					Rslt[Phase%8] = 0;
					Rslt[(1+Phase)%8] = 4;
					Rslt[(2+Phase)%8] = 6;
					Rslt[(3+Phase)%8] = 4;
					Rslt[(4+Phase)%8] = 0;
					Rslt[(5+Phase)%8] = -4;
					Rslt[(6+Phase)%8] = -6;
					Rslt[(7+Phase)%8] = -4;
					break;

			}
			return Rslt;
		}

		public virtual double WaveStartTime(int Buffer)
		{
			return DateTimeToUInt (DateTime.Now);
		}
		public virtual double WaveEndTime(int Buffer)
		{
			return DateTimeToUInt (DateTime.Now);
		}

		public virtual double WaveTriggerTime(int Buffer)
		{
			// This is the only wave time that calls ToLocalTime first. DateTimeToUInt converts to
			// UTC either way.
			return DateTimeToUInt (DateTime.Now.ToLocalTime ());
		}
			
		public virtual bool WaveTriggerSupported ()
		{
			return false;
		}

		public virtual void WaveTrigger (int Buffer, int Type)
		{
		}

		public virtual bool WaveRearmSupported ()
		{
			return false;
		}

		public virtual void WaveRearm (int Buffer, int Type)
		{
		}

		public virtual int WaveTypeCount ()
		{
			return 1;
		}

		public virtual string[] WaveTypeNames ()
		{
			string[] Rslt = { "Standard type" };
			return Rslt;
		}

		public virtual int WaveGetRegNum (int Phase, int Type, int Buffer)
		{
			return 0;
		}

		public virtual bool WaveTypeReset ()
		{
			return false;
		}

		public virtual bool WaveAutosaveExclusive ()
		{
			return true;
		}
		#endregion // WaveformAbstractions



		// Static methods!


		/**************************
		C# Byte[] array manipulation
		**************************/

		//This is the one bit of ugli-ness that you'll have to deal with.  The
		//  Access Energy Manager Package uses C# intensively, which
		//  contains a structure named Reg[], which is basically a structure
		//  that holds an array of byte[], representing a device's register
		//  in essentially raw form.  This means we need a bunch of functions
		//  to make conversion between floats, strings, ints, and so forth 
		//  and byte[] arrays easier.  (Remember that in many cases, the
		//  default Reg[] accessors provide a "native" view of data, namely
		//  perform the conversion to a structure.)
		//
		//
		//The number is always stored LSB first, as is customary on an 8080,
		//  on byte boundaries.

		[StructLayout(LayoutKind.Explicit)]
		public struct Union
        {
			// Simulates a C union
			[FieldOffset(0)] public byte B0;
			[FieldOffset(1)] public byte B1;
			[FieldOffset(2)] public byte B2;
			[FieldOffset(3)] public byte B3;
			[FieldOffset(4)] public byte B4;
			[FieldOffset(5)] public byte B5;
			[FieldOffset(6)] public byte B6;
			[FieldOffset(7)] public byte B7;
			[FieldOffset(0)] public float F;
			[FieldOffset(0)] public double D;
			[FieldOffset(0)] public uint UI;
			[FieldOffset(0)] public int I;
			[FieldOffset(0)] public ushort US;
			[FieldOffset(0)] public short S;
			/// <summary>
			/// UIoff2 overlaps bytes 2 to 5, the upper half of the first 8 bytes.
			/// </summary>
			[FieldOffset(2)] public int UIoff2;	// Offsets inside unions
		};

		/// <summary>
		/// Set a short in a local byte-ordered buffer with specified offset
		/// </summary>
		public static void SetShort(ref byte[]Dest, int Offset, short Val)
		{
			Union U = new Union();
			U.B0 = 0;
			U.B1 = 0;
			U.S = Val;
			Dest[Offset] = U.B0;
			Dest[Offset+1] = U.B1;
		}
		/// <summary>
		/// Set a ushort in a local byte-ordered buffer with specified offset
		/// </summary>
		public static void SetUShort(ref byte[]Dest, int Offset, ushort Val)
		{
			Dest[Offset] = (byte) (Val % 256);
			Dest[Offset+1] = (byte) (Val / 256);
		}
		/// <summary>
		/// Set an int in a local byte-ordered buffer with specified offset
		/// </summary>
		public static void SetInt(ref byte[]Dest, int Offset, int Val)
		{
			Union U = new Union();
			U.B0 = 0;
			U.B1 = 0;
			U.B2 = 0;
			U.B3 = 0;
			U.I = Val;
			Dest[Offset] = U.B0;
			Dest[Offset+1] = U.B1;
			Dest[Offset+2] = U.B2;
			Dest[Offset+3] = U.B3;
		}
		/// <summary>
		/// Set an uint in a local byte-ordered buffer with specified offset
		/// </summary>
		public static void SetUInt(ref byte[]Dest, int Offset, uint Val)
		{
			Dest[Offset] = (byte) (Val % 256);
			Dest[Offset+1] = (byte) (Val / 256 % 256);
			Dest[Offset+2] = (byte) (Val / 65536 % 256);
			Dest[Offset+3] = (byte) (Val / 16777216 % 256);
		}
		/// <summary>
		/// Set a float in a local byte-ordered buffer with specified offset
		/// </summary>
		public static void SetFloat(ref byte[]Dest, int Offset, float Val)
		{
			Union U = new Union();
			U.B0 = 0;
			U.B1 = 0;
			U.B2 = 0;
			U.B3 = 0;
			U.F = Val;
			Dest[Offset] = U.B0;
			Dest[Offset+1] = U.B1;
			Dest[Offset+2] = U.B2;
			Dest[Offset+3] = U.B3;
		}
		/// <summary>
		/// Set a double in a local byte-ordered buffer with specified offset
		/// </summary>
		public static void SetDouble(ref byte[]Dest, int Offset, double Val)
		{
			Union U = new Union();
			U.B0 = 0;
			U.B1 = 0;
			U.B2 = 0;
			U.B3 = 0;
			U.B4 = 0;
			U.B5 = 0;
			U.B6 = 0;
			U.B7 = 0;
			U.D = Val;
			Dest[Offset] = U.B0;
			Dest[Offset+1] = U.B1;
			Dest[Offset+2] = U.B2;
			Dest[Offset+3] = U.B3;
			Dest[Offset+4] = U.B4;
			Dest[Offset+5] = U.B5;
			Dest[Offset+6] = U.B6;
			Dest[Offset+7] = U.B7;
		}

		/// <summary>
		/// Set a short in a local byte-ordered buffer
		/// </summary>
		public static void SetShort(ref byte[]Dest, short Val)
		{
			SetShort(ref Dest, 0, Val);
		}
		/// <summary>
		/// Set a ushort in a local byte-ordered buffer
		/// </summary>
		public static void SetUShort(ref byte[]Dest, ushort Val)
		{
			SetUShort(ref Dest, 0, Val);
		}
		/// <summary>
		/// Set an int in a local byte-ordered buffer
		/// </summary>
		public static void SetInt(ref byte[]Dest, int Val)
		{
			SetInt(ref Dest, 0, Val);
		}
		/// <summary>
		/// Set an uint in a local byte-ordered buffer
		/// </summary>
		public static void SetUInt(ref byte[]Dest, uint Val)
		{
			SetUInt(ref Dest, 0, Val);
		}
		/// <summary>
		/// Set a float in a local byte-ordered buffer
		/// </summary>
		public static void SetFloat(ref byte[]Dest, float Val)
		{
			SetFloat(ref Dest, 0, Val);
		}
		/// <summary>
		/// Set a double in a local byte-ordered buffer
		/// </summary>
		public static void SetDouble(ref byte[]Dest, double Val)
		{
			SetDouble(ref Dest, 0, Val);
		}


		/// <summary>
		/// Get a short from a local byte-ordered buffer
		/// </summary>
		public static short Short(byte[]Buf)
		{
			return Short(Buf, 0);
		}
		/// <summary>
		/// Get a short from a non-local byte-ordered buffer (e.g. big-endian) - access with offset!
		/// </summary>
		public static short ShortSwap(byte[]Buf)
		{
			return ShortSwap(Buf, 0);
		}

		/// <summary>
		/// Get a ushort from a local byte-ordered buffer
		/// </summary>
		public static ushort UShort(byte[]Buf)
		{
			return UShort(Buf, 0);
		}
		/// <summary>
		/// Get a ushort from a non-local byte-ordered buffer (e.g. big-endian) - access with offset!
		/// </summary>
		public static ushort UShortSwap(byte[]Buf)
		{
			return UShortSwap(Buf, 0);
		}

		/// <summary>
		/// Get an int from a local byte-ordered buffer
		/// </summary>
		public static int Int(byte[]Buf)
		{
			return Int(Buf, 0);
		}
		/// <summary>
		/// Get an int from a non-local byte-ordered buffer (e.g. big-endian) - access with offset!
		/// </summary>
		public static int IntSwap(byte[]Buf)
		{
			return IntSwap(Buf, 0);
		}

		/// <summary>
		/// Get an uint from a local byte-ordered buffer
		/// </summary>
		public static uint UInt(byte[]Buf)
		{
			return UInt(Buf, 0);
		}
		/// <summary>
		/// Get an uint from a non-local byte-ordered buffer (e.g. big-endian) - access with offset!
		/// </summary>
		public static uint UIntSwap(byte[]Buf)
		{
			return UIntSwap(Buf, 0);
		}

		/// <summary>
		/// Get a float from a local byte-ordered buffer
		/// </summary>
		public static float Float(byte[]Buf)
		{
			return Float(Buf, 0);
		}
		/// <summary>
		/// Get a float from a non-local byte-ordered buffer (e.g. big-endian)
		/// </summary>
		public static float FloatSwap(byte[]Buf)
		{
			return FloatSwap(Buf, 0);
		}
		/// <summary>
		/// Get a double from a local byte-ordered buffer
		/// </summary>
		public static double Double(byte[]Buf)
		{
			return Double(Buf, 0);
		}
		/// <summary>
		/// Get a double from a non-local byte-ordered buffer (e.g. big-endian)
		/// </summary>
		public static double DoubleSwap(byte[]Buf)
		{
			return DoubleSwap(Buf, 0);
		}


		/// <summary>
		/// Get a short from a local byte-ordered buffer with specified offset
		/// </summary>
		public static short Short(byte[]Buf, int Offset)
		{
			// The sum is an int from 0 to 65535. The short cast keeps the low 16 bits in an
			// unchecked context, so bytes 0xFF,0xFF give -1.
			return (short) (Buf[Offset] + Buf[Offset+1]*256);
		}
		/// <summary>
		/// Get a short from a non-local byte-ordered buffer (e.g. big-endian) with specified offset
		/// </summary>
		public static short ShortSwap(byte[]Buf, int Offset)
		{
			// Same as Short, but the first byte is the high byte.
			return (short) (Buf[Offset+1] + Buf[Offset]*256);
		}

		/// <summary>
		/// Get a ushort from a local byte-ordered buffer with specified offset
		/// </summary>
		public static ushort UShort(byte[]Buf, int Offset)
		{
			return (ushort) (Buf[Offset] + (ulong)Buf[Offset+1]*256);
		}
		/// <summary>
		/// Get a ushort from a non-local byte-ordered buffer (e.g. big-endian) with specified offset
		/// </summary>
		public static ushort UShortSwap(byte[]Buf, int Offset)
		{
			return (ushort) (Buf[Offset+1] + (ulong)Buf[Offset]*256);
		}

		/// <summary>
		/// Get an int from a local byte-ordered buffer with specified offset
		/// </summary>
		public static int Int(byte[]Buf, int Offset)
		{
			// The sum is built as ulong and cut to 32 bits, so a high byte of 0x80 or more gives a
			// negative int.
			return (int) (Buf[Offset] + Buf[Offset+1]*256ul + Buf[Offset+2]*65536ul + Buf[Offset+3]*16777216ul);
		}
		/// <summary>
		/// Get an int from a non-local byte-ordered buffer (e.g. big-endian) with specified offset
		/// </summary>
		public static int IntSwap(byte[]Buf, int Offset)
		{
			return (int) (Buf[Offset+3] + (ulong)Buf[Offset+2]*256 + (ulong)Buf[Offset+1]*65536 + (ulong)Buf[Offset]*16777216);
		}

		/// <summary>
		/// Get an uint from a local byte-ordered buffer with specified offset
		/// </summary>
		public static uint UInt(byte[]Buf, int Offset)
		{
			return (uint) (Buf[Offset] + Buf[Offset+1]*256ul + Buf[Offset+2]*65536ul + Buf[Offset+3]*16777216ul);
		}
		/// <summary>
		/// Get an uint from a non-local byte-ordered buffer (e.g. big-endian) with specified offset
		/// </summary>
		public static uint UIntSwap(byte[]Buf, int Offset)
		{
			return (uint) (Buf[Offset+3] + (ulong)Buf[Offset+2]*256 + (ulong)Buf[Offset+1]*65536 + (ulong)Buf[Offset]*16777216);
		}

		/// <summary>
		/// Get a float from a local byte-ordered buffer with specified offset
		/// </summary>
		public static float Float(byte[]Buf, int Offset)
		{	Union U = new Union();
			// The float is zeroed first so the struct is fully assigned before the bytes overwrite
			// it. The bytes are taken in machine order.
			U.F = 0.0f;
			U.B0 = Buf[Offset];
			U.B1 = Buf[Offset+1];
			U.B2 = Buf[Offset+2];
			U.B3 = Buf[Offset+3];
			return U.F;
		}
		/// <summary>
		/// Get a float from a non-local byte-ordered buffer (e.g. big-endian) with specified offset
		/// </summary>
		public static float FloatSwap(byte[]Buf, int Offset)
		{	Union U = new Union();
			U.F = 0.0f;
			// Byte order is reversed. The first buffer byte becomes the most significant byte of
			// the float on a least-significant-first machine.
			U.B3 = Buf[Offset];
			U.B2 = Buf[Offset+1];
			U.B1 = Buf[Offset+2];
			U.B0 = Buf[Offset+3];
			return U.F;
		}
		/// <summary>
		/// Get a double from a local byte-ordered buffer with specified offset
		/// </summary>
		public static double Double(byte[]Buf, int Offset)
		{	Union U = new Union();
			U.D = 0.0;
			U.B0 = Buf[Offset];
			U.B1 = Buf[Offset+1];
			U.B2 = Buf[Offset+2];
			U.B3 = Buf[Offset+3];
			U.B4 = Buf[Offset+4];
			U.B5 = Buf[Offset+5];
			U.B6 = Buf[Offset+6];
			U.B7 = Buf[Offset+7];
			return U.D;
		}
		/// <summary>
		/// Get a double from a non-local byte-ordered buffer (e.g. big-endian) with specified offset
		/// </summary>
		public static double DoubleSwap(byte[]Buf, int Offset)
		{	Union U = new Union();
			U.D = 0.0;
			U.B7 = Buf[Offset];
			U.B6 = Buf[Offset+1];
			U.B5 = Buf[Offset+2];
			U.B4 = Buf[Offset+3];
			U.B3 = Buf[Offset+4];
			U.B2 = Buf[Offset+5];
			U.B1 = Buf[Offset+6];
			U.B0 = Buf[Offset+7];
			return U.D;
		}

		// Get a string from a register's byte array ...
		public static string BytesToString (byte[] Str, int Offset)
		{	return BytesToString (Str, Offset, -1);	// Null terminator is end of string
		}
		// Get a string from a register's byte array, but cut-off maximum length
		// at MaxLength
		public static string BytesToString (byte[] Str, int Offset, int MaxLength)
		{
			// A MaxLength of -1 means read up to the terminating zero byte. Any other MaxLength
			// caps the length.
			int MyLen = (MaxLength == -1) ? strlen (Str, Offset) : Math.Min (MaxLength, strlen (Str, Offset));
			return Encoding.ASCII.GetString (Str, Offset, MyLen);
		}

		//
		// Standard possibly optimal loop construct for a C# memcpy
		//

		/// <summary>
		/// memcpy (with offsets)
		/// </summary>
		public static void memcpy (ref byte[] Dest, byte[] Src, int SrcOffset, int Size)
		{ memcpy (ref Dest, 0, Src, SrcOffset, Size);
		}
		/// <summary>
		///  memcpy (with offsets)
		/// </summary>
		public static void memcpy (ref byte[] Dest, int DestOffset, byte[] Src, int Size)
		{ memcpy (ref Dest, DestOffset, Src, 0, Size);
		}
		/// <summary>
		/// memcpy (with offsets)
		/// </summary>
		public static void memcpy (ref byte[] Dest, byte[] Src, int Size)
		{memcpy (ref Dest, 0, Src, 0, Size);
		}
		/// <summary>
		/// memcpy (with offsets)
		/// </summary>
		public static void memcpy (ref byte[] Dest, int DestOffset, byte[] Src, int SrcOffset, int Size)
		{
			// No bounds check is made. An index outside either array throws
			// IndexOutOfRangeException to the caller.
			for (int i = 0; i < Size; i++) Dest[DestOffset+i] = Src[SrcOffset+i];
		}

		/// <summary>
		///  strlen (with offset)
		/// </summary>
		public static int strlen (byte[] Str, int Offset)
		{	int i = 0;
			try
			{	for (i = 0; Str[Offset+i] != 0; i++) ;
				return i;
			}
			catch(Exception)	// we may get to a place we don't want to ...
			{return i;
			}

		}

		/// <summary>
		/// strcpy (with offsets)
		/// </summary>
		public static void strcpy (byte[] Dest, int DestOffset, byte[] Src, int SrcOffset)
		{
			int i = 0;
			// The terminating zero is copied too. If either array ends first, Dest[DestOffset] is
			// set to 0, which leaves an empty string.
			try
			{	do
					Dest[DestOffset+i] = Src[SrcOffset+i];
				while (Src[SrcOffset+i++] != 0);
			}
			catch(Exception)
			{	Dest[DestOffset] = 0;	// Make it be terminated wrongly
			}
		}

		/// <summary>
		/// strstr: Search for Str2 inside of Str1.  Return index in Str1, or -1 if not found.
		///  Equivalent to C's strstr, but using managed strings.
		/// </summary>
		public static int strstr (string Str1, string Str2)
		{
			// Returns the first index in Str1 where Str2 starts, or -1 if it is not found. If Str2
			// is longer than Str1, the loop never runs.
			for (int i = 0; i <= (Str1.Length - Str2.Length); i++)	// Crawl inside of Str1
			{	int out2 = 0, in1 = i;
				while ((Str1[in1] == Str2[out2]) && (in1 < Str1.Length))	// Crawl inside of match
				{	in1++;
					out2++;
					if (out2 >= Str2.Length)
						return i;	// Found at offset i
				}
			}
			return -1;	// Not there.
		}

		/// <summary>
		/// ^------------------^ Standard make-believe "date" that means a return of 0 in a date functions 
		/// </summary>
		public static DateTime ZeroDate ()
		{	DateTime ret = new DateTime (1970, 1, 1);
			// Local midnight 1970-01-01 is moved forward by the UTC offset, so converting it to
			// UTC gives the Unix epoch.
			ret = ret.AddTicks (TimeZone.CurrentTimeZone.GetUtcOffset (ret).Ticks);
			ret = ret.ToUniversalTime ();	// Now we have the unix epoch offset, that is, 0, when stored as UTC.
			return ret;
		}



		/// <summary>
		/// Convert a .NET DateTime format into a unix-compatible uint (seconds since epoch)
		/// </summary>
		public static uint DateTimeToUInt (DateTime T)
		{	DateTime zero = ZeroDate ();
			// Seconds since the epoch, counted in UTC. For example 00:01:40 UTC on 1970-01-01
			// gives 100. A time before the epoch gives a negative count, and the uint cast does
			// not keep it.
			return (uint) (T.ToUniversalTime () - zero).TotalSeconds;	// Result is in UTC
		}

		/// <summary>
		/// Convert a unix time_t to a .NET DateTime format
		/// </summary>
		public static DateTime UIntToDateTime (uint t)
		{	DateTime	zero, retnet;

			zero = ZeroDate ();
			// The result is UTC. Use UIntToLocalDateTime for local time.
			retnet= zero.AddSeconds (t);

			//Return type is .NET
			return retnet;
		}


		/// <summary>
		/// Convert a unix time_t to a .NET DateTime format
		/// </summary>
		public static DateTime UIntToLocalDateTime (uint t)
		{	DateTime	zero, retnet;

			zero = ZeroDate ();
			retnet= zero.AddSeconds (t);
			retnet = retnet.ToLocalTime ();

			//Return type is .NET
			return retnet;
		}

	}	// End of class DDI : MarshalByRefObject, IDisposable
}	// End of namespace
