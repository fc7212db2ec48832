/*
 * Maintains the ISGS device type's register catalogue in a SQL Server database, and holds constant
 * tables for the partial class. DBRegAdd seeds the shared SEA lookup rows, links the device type
 * to two connection types, then deletes and rewrites all 758 register rows from RegInfos.
 * DBRegCheck reads those rows back in RegisterID order and compares them with the same RegInfos
 * values, so the two methods must agree on every column, including the fixed data type 8. Both
 * call InitStaticRegInfo before indexing RegInfos and report their outcome as a string instead of
 * throwing. DelegateClass issues one register request, signals an AutoResetEvent when its callback
 * runs and keeps its remoting lease alive until then.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Util;
using System.Threading;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting;
using log4net;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDIISGS: DDI
	{
		#region Static Database Updater


		/// <summary>
		/// Seeds reference rows for the SEA protocol, connectivities, port tables and connection
		/// types, registers the ISGS device type with both connection types, then rewrites its
		/// register rows. The result is either "758 registers OK" or the message of the exception
		/// that stopped it, so callers can tell success from failure only by the text.
		/// </summary>
		public static string DBRegAdd()
		{
			/* safety check first */
			try
			{
				SqlConnection dbconnection = GetAEM_DB_Static();
				// A null connection is reported as text, and nothing is opened or written.
				if (dbconnection == null)
				{
					return "Error opening database";
				}

				// A compile-time constant from the enum, so every statement below, whether
				// string-built or parameterised, carries the same integer.
				const int devtypeid = (int)Comm.DeviceTypes.ISGS;

				// Runs before the connection opens and before the register loop indexes RegInfos;
				// an exception here is returned by the outer catch.
				InitStaticRegInfo();

				// Opened inside the outer try, so a failure to open is returned as its message by
				// the outer catch.
				dbconnection.Open();
				try
				{
					// One command object is reused for every statement; only CommandText and, in
					// the register loop, the parameter collection change between executions.
					SqlCommand mycommand = new SqlCommand();
					mycommand.Connection = dbconnection;

					// the SEA protocol, connectivities, port tables and connection types
					// may already exist, so ignore exceptions
					try
					{
						// Each reference insert has its own try with an empty catch, so a
						// duplicate key or any other failure on one row is ignored and the next
						// insert still runs.
						mycommand.CommandText = "INSERT INTO SEA_EProtocols" +
							" (ID, Label)" +
							" VALUES (" +
							// ID
							1 + ", " +
							// Label
							"'SEAbus'" +
							// end
							");";
						mycommand.ExecuteNonQuery();
					}
					catch
					{
					}

					try
					{
						// Connectivity IDs 1 and 2 are the values that connection types 1 and 2
						// refer to below.
						mycommand.CommandText = "INSERT INTO SEA_EConnectivities" +
							" (ID, Label)" +
							" VALUES (" +
							// ID
							1 + ", " +
							// Label
							"'COM'" +
							// end
							");";
						mycommand.ExecuteNonQuery();
					}
					catch
					{
					}

					try
					{
						mycommand.CommandText = "INSERT INTO SEA_EConnectivities" +
							" (ID, Label)" +
							" VALUES (" +
							// ID
							2 + ", " +
							// Label
							"'Ethernet'" +
							// end
							");";
						mycommand.ExecuteNonQuery();
					}
					catch
					{
					}

					try
					{
						// Port table IDs 1 and 2 are likewise the PortInfoID values used by the
						// two connection types.
						mycommand.CommandText = "INSERT INTO SEA_EPortTableIDs" +
							" (ID, Label)" +
							" VALUES (" +
							// ID
							1 + ", " +
							// Label
							"'SEA_CommPortInfo'" +
							// end
							");";
						mycommand.ExecuteNonQuery();
					}
					catch
					{
					}

					try
					{
						mycommand.CommandText = "INSERT INTO SEA_EPortTableIDs" +
							" (ID, Label)" +
							" VALUES (" +
							// ID
							2 + ", " +
							// Label
							"'SEA_EthernetInfo'" +
							// end
							");";
						mycommand.ExecuteNonQuery();
					}
					catch
					{
					}

					try
					{
						// Connection type 1 ties protocol 1 to connectivity 1 (COM) and port table
						// 1 (SEA_CommPortInfo); the rows with those IDs are inserted above, before
						// this row that names them.
						mycommand.CommandText = "INSERT INTO SEA_ConnectionTypes" +
							" (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID)" +
							" VALUES (" +
							// ConnectionTypeID
							1 + ", " +
							// ProtocolID
							1 + ", " +
							// ConnectivityID
							1 + ", " +
							// PortInfoID
							1 +
							// end
							");";
						mycommand.ExecuteNonQuery();
					}
					catch
					{
					}

					try
					{
						// Connection type 2 pairs the same protocol with connectivity 2 (Ethernet)
						// and port table 2 (SEA_EthernetInfo).
						mycommand.CommandText = "INSERT INTO SEA_ConnectionTypes" +
							" (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID)" +
							" VALUES (" +
							// ConnectionTypeID
							2 + ", " +
							// ProtocolID
							1 + ", " +
							// ConnectivityID
							2 + ", " +
							// PortInfoID
							2 +
							// end
							");";
						mycommand.ExecuteNonQuery();
					}
					catch
					{
					}

					// the device type may already exist, so ignore exceptions
					try
					{
						// The capabilities value is a literal; if this insert fails, for example
						// because the row exists, the failure is ignored and an existing row keeps
						// its old name and capabilities.
						mycommand.CommandText = "INSERT INTO SEA_DeviceTypes" +
							" (DevTypeID, Name, Capabilities)" +
							" VALUES (" +
							devtypeid + ", " +
							"'ISGS', " +
							"3692951694443807236" +
							");";
						mycommand.ExecuteNonQuery();
					}
					catch
					{
					}

					try
					{
						// Links the device type to connection types 1 and 2 in turn; as above, a
						// failed insert is ignored silently.
						mycommand.CommandText = "INSERT INTO SEA_DevConnections" +
							" (DeviceTypeID, ConnectionTypeID)" +
							" VALUES (" +
							// DeviceTypeID
							devtypeid + ", " +
							// ConnectionTypeID
							1 +
							// end
							");";
						mycommand.ExecuteNonQuery();
					}
					catch
					{
					}

					try
					{
						mycommand.CommandText = "INSERT INTO SEA_DevConnections" +
							" (DeviceTypeID, ConnectionTypeID)" +
							" VALUES (" +
							// DeviceTypeID
							devtypeid + ", " +
							// ConnectionTypeID
							2 +
							// end
							");";
						mycommand.ExecuteNonQuery();
					}
					catch
					{
					}

					// the device type may have pre-existing registers, so delete them first
					mycommand.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " +
						devtypeid + ";";
					// Unlike the inserts above, the delete is not wrapped, so a failure here
					// reaches the catch below and no register rows are written. Deleting first
					// lets the loop insert RegisterIDs 0 to 757 without colliding with rows from
					// an earlier run.
					mycommand.ExecuteNonQuery();

					// The count 758 is fixed here, in DBRegCheck and in both return strings;
					// RegInfos must hold at least that many entries, or the index exception ends
					// the loop through the catch below. There is no transaction, so rows inserted
					// before a failure stay in the table.
					for (int i = 0; i < 758; ++i)
					{
						// DataTypeID is the literal 8 for every register, the value DBRegCheck
						// requires when it reads the rows back.
						mycommand.CommandText = "INSERT INTO SEA_DTRegisters" +
							" (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID)" +
							" VALUES (@DevTypeID, @RegisterID, @Name, @CategoryID, @DDEName, 8, @RegTypeID);";
						// Cleared on each pass because the same command object is reused; without
						// it the command would carry the same parameter names twice.
						mycommand.Parameters.Clear();
						mycommand.Parameters.AddWithValue("@DevTypeID", devtypeid);
						mycommand.Parameters.AddWithValue("@RegisterID", i);
						// Null names and DDE names are stored as empty strings.
						mycommand.Parameters.AddWithValue("@Name", RegInfos[i].Name ?? string.Empty);
						// The category is stored as converted by DevMgr.RegCat2AEMCat, and
						// DBRegCheck compares against the same conversion, so both methods must
						// keep using it.
						mycommand.Parameters.AddWithValue("@CategoryID", DevMgr.RegCat2AEMCat((int)RegInfos[i].Category));
						mycommand.Parameters.AddWithValue("@DDEName", RegInfos[i].DDEName ?? string.Empty);
						mycommand.Parameters.AddWithValue("@RegTypeID", (int)RegInfos[i].RegType);
						mycommand.ExecuteNonQuery();
					}

					// Reached only when the delete and every register insert succeeded.
					dbconnection.Close();

					// The count in the text is the loop bound, not a count of rows affected.
					return 758 + " registers OK";
				}
				catch (Exception e)
				{
					// Closes the connection on any failure after Open, then returns the exception
					// text in place of the count.
					dbconnection.Close();
					return e.Message;
				}
			}
			catch (Exception e)
			{
				/* catch connection instantiation exceptions here */
				return e.Message;
			}
		}

		/// <summary>
		/// Checks that the database rows for the ISGS device type match RegInfos, register by
		/// register. For each i from 0 to 757 it reads the next row in RegisterID order and
		/// compares all seven columns. It returns at the first difference or the first missing row,
		/// naming that index, and returns "758 registers OK" only when all 758 rows matched; rows
		/// after the 758th are not read.
		/// </summary>
		public static string DBRegCheck()
		{
			try
			{
				// instantiate access to the database
				SqlConnection dbconnection = GetAEM_DB_Static();
				if (dbconnection == null)
				{
					return "Error opening database";
				}

				const int devtypeid = (int)Comm.DeviceTypes.ISGS;

				// Must run before RegInfos is indexed in the comparison loop, the same order
				// DBRegAdd uses.
				InitStaticRegInfo();

				dbconnection.Open();
				try
				{
					// form and execute the desired command
					SqlCommand mycommand = new SqlCommand();
					mycommand.Connection = dbconnection;
					// ORDER BY RegisterID lets row n be compared with RegInfos[n] by position
					// alone.
					mycommand.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters" +
						" WHERE DevTypeID = " + devtypeid +
						" ORDER BY RegisterID";
					// The reader stays open on this connection; every return path below closes the
					// connection.
					SqlDataReader myreader = mycommand.ExecuteReader();

					// read and process all this data
					for (int i = 0; i < 758; ++i)
					{
						// A missing register shows up as a shift: if RegisterID 5 is absent, the
						// sixth row read has RegisterID 6, tmpRID != 5, and the result is
						// "Register mismatch at RegID = 5". If only 757 rows exist, Read fails at
						// i = 757 and the message names 757.
						if (myreader.Read())
						{
							// GetInt32 and GetString need non-null columns of matching SQL types;
							// a NULL or differently typed column throws and is returned as its
							// message by the catch below.
							int tmpDID = myreader.GetInt32(0);			// temp device type id
							int tmpRID = myreader.GetInt32(1);			// temp register id
							string tmpRName = myreader.GetString(2);	// temp name
							int tmpCatID = myreader.GetInt32(3);		// temp category id
							string tmpDDEName = myreader.GetString(4);	// temp ddename
							int tmpDataID = myreader.GetInt32(5);		// temp data type id
							int tmpRegTypeID = myreader.GetInt32(6);	// temp register type id

							// Each column is checked against what DBRegAdd writes for index i: the
							// device type, RegisterID equal to i, the register type, the name, the
							// converted category, the DDE name and the fixed data type 8. String
							// comparison here is ordinal and case-sensitive.
							if (tmpDID != devtypeid ||
								tmpRID != i ||
								tmpRegTypeID != (int)RegInfos[i].RegType ||
								tmpRName != RegInfos[i].Name ||
								tmpCatID != DevMgr.RegCat2AEMCat((int)RegInfos[i].Category) ||
								tmpDDEName != RegInfos[i].DDEName ||
								tmpDataID != 8)
							{
								// Each early return closes the connection itself, since returning
								// skips the Close after the try.
								dbconnection.Close();
								return "Register mismatch at RegID = " + i;
							}
						}
						else
						{
							dbconnection.Close();
							return "Ran out of database registry entries at RegID = " + i;
						}
					}
				}
				catch (Exception e)
				{
					// Any exception from the query or the reads closes the connection and returns
					// the exception message.
					dbconnection.Close();
					return e.Message;
				}
				// Reached only when all 758 rows were read and matched.
				dbconnection.Close();
				return 758 + " registers OK";
			}
				/* safety exception catch */
			catch (Exception e)
			{
				// Catches failures before or during Open, when no opened connection exists to
				// close.
				return e.Message;
			}
		}

		#endregion Static Database Updater

		#region Event Names

		/// <summary>
		/// Holds two texts per event entry, coming_name and going_name, both public and writable;
		/// as a struct, each array element holds its own copy. EventNames below is built from these
		/// pairs. No entry carries a numeric code, so lookups in it can go only by position or by
		/// name. Some names, such as PF Lag Setpoint ON, occur at more than one position.
		/// </summary>
		public struct EventNamesStruct
		{
			public string coming_name;
			public string going_name;

			/// <summary>
			/// Sets both fields in argument order, the coming name first.
			/// </summary>
			public EventNamesStruct(string c, string g)
			{
				coming_name = c;
				going_name = g;
			}
		}

		/* ---------------------------------------------------------------------------------------- */
		
		private static readonly EventNamesStruct[] EventNames = new EventNamesStruct[]{
			new EventNamesStruct("Start Wfm Capt", ""),
			new EventNamesStruct("Block 50", ""),
			new EventNamesStruct("Block 50N", ""),
			new EventNamesStruct("Block 51N", ""),
			new EventNamesStruct("Device Operative", ""),
			new EventNamesStruct("Startup", ""),
			new EventNamesStruct("Target Reset", ""),
			new EventNamesStruct("Pri Param Active", ""),
			new EventNamesStruct("Sec Param Active", ""),
			new EventNamesStruct("Internal 15V Error", "15V Error OK"),
			new EventNamesStruct("Internal 5V Error", "5V Error OK"),
			new EventNamesStruct("Internal 0V Error", "0V Error OK"),
			new EventNamesStruct("Internal Error Trip", ""),
			new EventNamesStruct("Event Log Overflow", ""),
			new EventNamesStruct("Trip Log full", ""),
			new EventNamesStruct("Checksum Invalid", "Checksum Valid"),
			new EventNamesStruct("Checksum Pri Invalid", "Checksum Pri Valid"),
			new EventNamesStruct("Checksum Sec Invalid", "Checksum Sec Valid"),
			new EventNamesStruct("50Ph Enabled", "50Ph Disabled"),
			new EventNamesStruct("*50Ph Disabled*", ""),
			new EventNamesStruct("50Ph Pickup", "50Ph Dropout"),
			new EventNamesStruct("50Ph Dropout", ""),
			new EventNamesStruct("50Ph Trip", ""),
			new EventNamesStruct("50N Enabled", "50N Disabled"),
			new EventNamesStruct("*50N Disabled*", ""),
			new EventNamesStruct("50N Pickup", "50N Dropout"),
			new EventNamesStruct("50N Dropout", ""),
			new EventNamesStruct("50N Trip", ""),
			new EventNamesStruct("51Ph Pickup", ""),
			new EventNamesStruct("51Ph Dropout", ""),
			new EventNamesStruct("51Ph Trip", ""),
			new EventNamesStruct("51N Enabled", "51N Disabled"),
			new EventNamesStruct("*51N Disabled*", ""),
			new EventNamesStruct("51N Pickup", "51N Dropout"),
			new EventNamesStruct("51N Dropout", ""),
			new EventNamesStruct("51N Trip", ""),
			new EventNamesStruct("Phase 1", ""),
			new EventNamesStruct("Phases 1,N", ""),
			new EventNamesStruct("Phase 2", ""),
			new EventNamesStruct("Phases 2,N", ""),
			new EventNamesStruct("Phases 1,2", ""),
			new EventNamesStruct("Phases 1,2,N", ""),
			new EventNamesStruct("Phase 3", ""),
			new EventNamesStruct("Phases 3,N", ""),
			new EventNamesStruct("Phases 1,3", ""),
			new EventNamesStruct("Phases 1,3,N", ""),
			new EventNamesStruct("Phases 2,3", ""),
			new EventNamesStruct("Phases 2,3,N", ""),
			new EventNamesStruct("Phases 1,2,3", ""),
			new EventNamesStruct("Phases 1,2,3,N", ""),
			new EventNamesStruct("Phase N", ""),
			new EventNamesStruct("Over Amps Dmd ON", "Over Amps Dmd OFF"),
			new EventNamesStruct("Over Amps Dmd OFF", ""),
			new EventNamesStruct("Over Amps Dmd Pickup", "Over Amps Dmd Dropout"),
			new EventNamesStruct("Over Amps Dmd Dropout", ""),
			new EventNamesStruct("Over kW Dmd ON", "Over kW Dmd OFF"),
			new EventNamesStruct("*Over kW Dmd OFF*", ""),
			new EventNamesStruct("Over kW Dmd Pickup", "Over kW Dmd Dropout"),
			new EventNamesStruct("*Over kW Dmd Dropout*", ""),
			new EventNamesStruct("Over KVar ON", "Over KVar OFF"),
			new EventNamesStruct("*Over KVar OFF*", ""),
			new EventNamesStruct("Over KVar Pickup", "Over KVar Dropout"),
			new EventNamesStruct("*Over KVar Dropout*", ""),
			new EventNamesStruct("Over KVa ON", "Over KVa OFF"),
			new EventNamesStruct("*Over KVa OFF*", ""),
			new EventNamesStruct("Over KVa Pickup", "Over KVa Dropout"),
			new EventNamesStruct("*Over KVa Dropout*", ""),
			new EventNamesStruct("PF Lag Setpoint ON", "PF Lag Setpoint OFF"),
			new EventNamesStruct("*PF Lag Setpoint OFF*", ""),
			new EventNamesStruct("PF Lag Setpoint Pickup", "PF Lag Setpoint Dropout"),
			new EventNamesStruct("*PF Lag Setpoint Dropout*", ""),
			new EventNamesStruct("PF Lead Setpoint ON", "PF Lead Setpoint OFF"),
			new EventNamesStruct("*PF Lead Setpoint OFF*", ""),
			new EventNamesStruct("PF Lead Setpoint Pickup", "PF Lead Setpoint Dropout"),
			new EventNamesStruct("*PF Lead Setpt Dropout*", ""),
			new EventNamesStruct("Breaker Failure ON", "Breaker Failure OFF"),
			new EventNamesStruct("*Breaker Failure OFF*", ""),
			new EventNamesStruct("Breaker Failure Pickup", "Breaker Failure Dropout"),
			new EventNamesStruct("Breaker Failure Dropout", ""),
			new EventNamesStruct("Breaker Failure TRIP", ""),
			new EventNamesStruct("Source Impedance ON", "Source Impedance OFF"),
			new EventNamesStruct("*Source Impedance OFF*", ""),
			new EventNamesStruct("Source Impedance Pickup", "Source Impedance Dropout"),
			new EventNamesStruct("*Source Impedance Dropout*", ""),
			new EventNamesStruct("Coil Continuity ON", "Coil Continuity OFF"),
			new EventNamesStruct("*Coil Continuity OFF*", ""),
			new EventNamesStruct("Coil Continuity Pickup", "Coil Continuity Dropout"),
			new EventNamesStruct("*Coil Continuity Dropout*", ""),
			new EventNamesStruct("Breaker Mechanism ON", "Breaker Mechanism OFF"),
			new EventNamesStruct("*Breaker Mechanism OFF*", ""),
			new EventNamesStruct("Breaker Mechanism Pickup", "Breaker Mechanism Dropout"),
			new EventNamesStruct("*Breaker Mechanism Dropout*", ""),
			new EventNamesStruct("Breaker Opened", "Breaker Closed"),
			new EventNamesStruct("Breaker Closed", ""),
			new EventNamesStruct("*Relay Failed*", ""),
			new EventNamesStruct("*Relay Fail OK*", ""),
			new EventNamesStruct("Time Set: Keypad", ""),
			new EventNamesStruct("kWH Reset: Keypad", ""),
			new EventNamesStruct("Min/Max Cleared: Keypad", ""),
			new EventNamesStruct("Trip Log Reset: Keypad", ""),
			new EventNamesStruct("Comm Event 1", ""),
			new EventNamesStruct("Comm Event 2", ""),
			new EventNamesStruct("Comm Event 3", ""),
			new EventNamesStruct("Comm Event 4", ""),
			new EventNamesStruct("Comm Event 5", ""),
			new EventNamesStruct("Min/Max Log Cleared: Comm", ""),
			new EventNamesStruct("Trip Log Reset: Comm", ""),
			new EventNamesStruct("kWH Reset: Comm", ""),
			new EventNamesStruct("Comm Parameter Range Error", ""),
			new EventNamesStruct("*OpPWchangedCom*", ""),
			new EventNamesStruct("*CfgPWchangedCom*", ""),
			new EventNamesStruct("Param Set Switch: Comm", ""),
			new EventNamesStruct("Remote Paramztn Blocked", ""),
			new EventNamesStruct("Remote Paramztn Enabled", "Remote Paramztn Disabled"),
			new EventNamesStruct("*Remote Paramztn Disabled*", ""),
			new EventNamesStruct("Relay Fail OK", "Relay Fail"),
			new EventNamesStruct("No Frequency", ""),
			new EventNamesStruct("Freq Range Exceeded", ""),
			new EventNamesStruct("67Ph Enabled", "67Ph Disabled"),
			new EventNamesStruct("67Ph Pickup", "67Ph Dropout"),
			new EventNamesStruct("67Ph Dropout", ""),
			new EventNamesStruct("67Ph Trip", ""),
			new EventNamesStruct("67N Enabled", "67N Disabled"),
			new EventNamesStruct("67N Pickup", "67N Dropout"),
			new EventNamesStruct("67N Dropout", ""),
			new EventNamesStruct("67N Trip", ""),
			new EventNamesStruct("NSOC Enabled", "NSOC Disabled"),
			new EventNamesStruct("NSOC Pickup", "NSOC Dropout"),
			new EventNamesStruct("NSOC Dropout", ""),
			new EventNamesStruct("NSOC Trip", ""),
			new EventNamesStruct("27 Enabled", "27 Disabled"),
			new EventNamesStruct("27 Pickup", "27 Dropout"),
			new EventNamesStruct("27 Dropout", ""),
			new EventNamesStruct("27 Trip", ""),
			new EventNamesStruct("59 Enabled", "59 Disabled"),
			new EventNamesStruct("59 Pickup", "59 Dropout"),
			new EventNamesStruct("59 Dropout", ""),
			new EventNamesStruct("59 Trip", ""),
			new EventNamesStruct("47 Enabled", "47 Disabled"),
			new EventNamesStruct("47 Pickup", "47 Dropout"),
			new EventNamesStruct("47 Dropout", ""),
			new EventNamesStruct("47 Trip", ""),
			new EventNamesStruct("PF Lag Setpoint ON", "PF Lag Setpoint OFF"),
			new EventNamesStruct("PF Lag Pickup", "PF Lag Dropout"),
			new EventNamesStruct("PF Lead Setpoint ON", "PF Lead Setpoint OFF"),
			new EventNamesStruct("PF Lead Pickup", "PF Lead Dropout"),
			new EventNamesStruct("Com Freeze Wave 1", ""),
			new EventNamesStruct("Com Freeze Wave 2", ""),
			new EventNamesStruct("Event Log Invalid", ""),
			new EventNamesStruct("Trip Log Invalid", ""),
			new EventNamesStruct("Breaker Status Invalid", ""),
			new EventNamesStruct("Target LEDs Invalid", ""),
			new EventNamesStruct("47N Dropout", ""),
			new EventNamesStruct("47N Enabled", "47N Disabled"),
			new EventNamesStruct("47N Pickup", "47N Dropout"),
			new EventNamesStruct("47N Trip", ""),
			new EventNamesStruct("50HS Dropout", ""),
			new EventNamesStruct("50HS Enabled", "50HS Disabled"),
			new EventNamesStruct("50HS Pickup", "50HS Dropout"),
			new EventNamesStruct("50HS Trip", ""),
			new EventNamesStruct("50HSG Dropout", ""),
			new EventNamesStruct("50HSG Enabled", "50HSG Disabled"),
			new EventNamesStruct("50HSG Pickup", "50HSG Dropout"),
			new EventNamesStruct("50HSG Trip", ""),
			new EventNamesStruct("81O Dropout", ""),
			new EventNamesStruct("81O Enabled", "81O Disabled"),
			new EventNamesStruct("81O Pickup", "81O Dropout"),
			new EventNamesStruct("81O Trip", ""),
			new EventNamesStruct("81U Dropout", ""),
			new EventNamesStruct("81U Enabled", "81U Disabled"),
			new EventNamesStruct("81U Pickup", "81U Dropout"),
			new EventNamesStruct("81U Trip", ""),
			new EventNamesStruct("Binary Input 1 Active", "Binary Input 1 Inactive"),
			new EventNamesStruct("Binary Input 2 Active", "Binary Input 2 Inactive"),
			new EventNamesStruct("Binary Input 3 Active", "Binary Input 3 Inactive"),
			new EventNamesStruct("Binary Input 4 Active", "Binary Input 4 Inactive"),
			new EventNamesStruct("Binary Input Blocks PF27", ""),
			new EventNamesStruct("Binary Input Blocks PF47", ""),
			new EventNamesStruct("Binary Input Blocks PF47N", ""),
			new EventNamesStruct("Binary Input Blocks PF50BF", ""),
			new EventNamesStruct("Binary Input Blocks PF50HS", ""),
			new EventNamesStruct("Binary Input Blocks PF50HSG", ""),
			new EventNamesStruct("Binary Input Blocks PF59", ""),
			new EventNamesStruct("Binary Input Blocks PF67N", ""),
			new EventNamesStruct("Binary Input Blocks PF67", ""),
			new EventNamesStruct("Binary Input Blocks PF81O", ""),
			new EventNamesStruct("Binary Input Blocks PF81U", ""),
			new EventNamesStruct("Binary Input Freeze Wave 1", ""),
			new EventNamesStruct("Binary Input Freeze Wave 2", ""),
			new EventNamesStruct("Binary Input Target Reset", ""),
			new EventNamesStruct("50HS Block PF50N", ""),
			new EventNamesStruct("50HSG Block PF50N", ""),
			new EventNamesStruct("50HS Block PF50", ""),
			new EventNamesStruct("50HSG Block PF50", ""),
			new EventNamesStruct("50HS Block PF51N", ""),
			new EventNamesStruct("50HSG Block PF51N", ""),
			new EventNamesStruct("50HS Block PF51", ""),
			new EventNamesStruct("50HSG Block PF51", ""),
			new EventNamesStruct("Coil Continuity Error", ""),
			new EventNamesStruct("Trip Log Full", ""),
			new EventNamesStruct("Over Breaker Amps Enable", "Over Breaker Amps Disable"),
			new EventNamesStruct("Over Breaker Amps Pickup", "Over Breaker Amps Dropout"),
			new EventNamesStruct("Over Breaker Oprtns Enable", "Over Breaker Oprtns Disable"),
			new EventNamesStruct("Over Breaker Oprtns Pickup", "Over Breaker Oprtns Dropout"),
			new EventNamesStruct("Undervoltage Block PF81O", ""),
			new EventNamesStruct("Undervoltage Block PF81U", ""),
			new EventNamesStruct("", "")};

		/* ---------------------------------------------------------------------------------------- */
		
		#endregion Event Names
		#region Delegate Class
			
		public class DelegateClass: RemotelyDelegatableObject, ISponsor
		{
			/* ---------------------------------------------------------------------------------------- */
		
			Register R;
			/// <summary>
			/// Signalled by the callback; an AutoResetEvent releases one waiter per Set and then
			/// resets itself.
			/// </summary>
			public AutoResetEvent E;
			/// <summary>
			/// Set in the callback after E is signalled; Renewal reads it to decide whether to keep
			/// the lease alive.
			/// </summary>
			public bool Done;
			/// <summary>
			/// Holds the delegate passed to CBRequestList, so it stays reachable for as long as
			/// this object is.
			/// </summary>
			DDICallback DCB;

			/* ---------------------------------------------------------------------------------------- */
		
			public DelegateClass(Register R, AutoResetEvent E)
			{
				// Done starts false, so the lease is renewed from construction until the callback
				// runs.
				this.R = R;
				this.E = E;
				this.Done = false;
			}

			/* ---------------------------------------------------------------------------------------- */
		
			public void Start()
			{
				// Callback is not declared in this class; the DDICallback override below is the
				// method that signals E and sets Done.
				DCB = new DDICallback(Callback);
				R.GetRequest = true;
				// The request list holds one entry, the RegID of R, so each DelegateClass makes
				// one request; R.GetRequest is set to true before it is issued.
				int[] RegList = new int[1];
				RegList[0] = R.RegID;
				// Start itself does not wait on E; a caller needing completion has to wait on E or
				// poll Done.
				R.D.CBRequestList(RegList, DCB, false);
			}

			/* ---------------------------------------------------------------------------------------- */

			protected override void DDICallback(object RegisterClass, EventArgs ea)
			{
				// E is set before Done, so a thread woken by E may still read Done as false for a
				// moment, and Renewal could then grant one more 30-second renewal.
				E.Set();
				Done = true;
			}

			/* ---------------------------------------------------------------------------------------- */
		
			public override Object InitializeLifetimeService()
			{
				// Sets up the .NET remoting lease that governs how long this object stays
				// reachable when it is exposed remotely.
				ILease lease = (ILease)base.InitializeLifetimeService();

				// Lease times can only be changed while the lease is in its Initial state, which
				// is why the assignments are guarded.
				if (lease.CurrentState == LeaseState.Initial)
				{
					// Each value starts at one minute: the initial lifetime, the minimum remaining
					// time after each remote call, and how long the lease manager waits for a
					// sponsor's reply.
					lease.InitialLeaseTime = TimeSpan.FromMinutes(1);
					lease.RenewOnCallTime = TimeSpan.FromMinutes(1);
					lease.SponsorshipTimeout = TimeSpan.FromMinutes(1);
				}
				// Registers this object as its own sponsor, so Renewal is asked for more time
				// whenever the lease is about to expire.
				lease.Register((ISponsor)this);
				return lease;
			}

			/* ---------------------------------------------------------------------------------------- */
		
			public TimeSpan Renewal(ILease lease)
			{
				// Example: until the callback runs, each expiry gets another 30 seconds, so a
				// request taking two minutes is kept alive by repeated renewals. Once Done is
				// true, returning zero grants no more time and the lease ends.
				if (Done)
				{
					return TimeSpan.FromSeconds(0);		// let it expire
				}
				return TimeSpan.FromSeconds(30);		// renew the lease for another 30 seconds
			}

			/* ---------------------------------------------------------------------------------------- */
		}

		#endregion Delegate Class

		#region Protocol Constants

		/* ---------------------------------------------------------------------------------------- */

		public enum PktEnum
		{
			/// <summary>
			/// Values are implicit, starting at 0 in declaration order, so inserting or removing a
			/// member shifts every value after it.
			/// </summary>
			SetAddr_ISGS,
			GetAddr_ISGS,
			SetBaud_ISGS,
			SetTime_ISGS,
			GetVersion_ISGS,
			GetConfig_ISGS,
			GetSerial_ISGS,
			SetUserString_ISGS,
			GetServiceBuf_ISGS,
			GetPasswords_ISGS,
			SetPasswords_ISGS,
			SetCT_ISGS,
			SetVT_ISGS,
			SetVTMode_ISGS,
			SetRot_ISGS,
			SetBrkr_ISGS,
			GetBrkr_ISGS,
			SetLCD_ISGS,
			GetLCD_ISGS,
			SetComm_ISGS,
			GetComm_ISGS,

			Set51_ISGS,
			Matrix51_ISGS,
			Set51N_ISGS,
			Matrix51N_ISGS,
			Set50_ISGS,
			Matrix50_ISGS,
			Set50N_ISGS,
			Matrix50N_ISGS,
			Set47_ISGS,
			Matrix47_ISGS,
			Set27_ISGS,
			Matrix27_ISGS,
			Set59_ISGS,
			Matrix59_ISGS,
			Set67_ISGS,
			Matrix67_ISGS,
			Set67N_ISGS,
			Matrix67N_ISGS,
			Set50BF_ISGS,
			Matrix50BF_ISGS,
			Set47N_ISGS,
			Matrix47N_ISGS,
			Set81O_ISGS,
			Matrix81O_ISGS,
			Set81U_ISGS,
			Matrix81U_ISGS,
			Set50HS_ISGS,
			Matrix50HS_ISGS,
			Set50HSG_ISGS,
			Matrix50HSG_ISGS,
			GetProt_ISGS,		
			SetCurve_ISGS,
			GetCurve_ISGS,
			
			SetDemand_ISGS,
			SetSetpoints_ISGS,
			SetBMSetpoints_ISGS,
			GetSetpoints_ISGS,
			SetValueSupv_ISGS,
			GetValueSupv_ISGS,
			
			ReqSummary_ISGS,
			ReqDetail_ISGS,
			GetRAMParm_ISGS,
			GetParm_ISGS,
			SelectRAMParm_ISGS,
			SelectParm_ISGS,
			SetEvent1_ISGS,
			SetEvent2_ISGS,
			SetEvent3_ISGS,
			SetEvent4_ISGS,
			SetEvent5_ISGS,
			MatrixEvents_ISGS,
			GetEvents_ISGS,
			Reset_ISGS,
			GetBIMatrix_ISGS,
			SetBIMatrix_ISGS,
			Commit_ISGS,
			Capture1_ISGS,
			Capture2_ISGS,
			SetCapture_ISGS,
			GetCapture_ISGS,
			GetWaveInfo_ISGS,
			GetWaveBuf_ISGS,
			GetBrkrOp_ISGS,
			GetMin_ISGS,
			GetMax_ISGS,
			GetStatus_ISGS,
			GetTripLog_ISGS,
			GetEventLog_ISGS,
			SetBrkrOp_ISGS,
			CopyFmCBPM_ISGS,
			CopyToCBPM_ISGS,
			GetCBPM_ISGS,
			SetCBPM_ISGS,
			/// <summary>
			/// NumPkts follows the last packet kind, so its value is the number of kinds before it,
			/// 94; a kind added just before it keeps it a count.
			/// </summary>
			NumPkts
		};

		/* ---------------------------------------------------------------------------------------- */

		private enum DataTypes: ushort
		{
			/// <summary>
			/// The underlying type is ushort and values are implicit from 0: Char is 0, Other is
			/// 14, and TRot_ISGS, the first ISGS-specific kind, is 15. Changing the order changes
			/// every later value.
			/// </summary>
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
			TRot_ISGS,
			TVMode_ISGS,
			TInv_ISGS,
			TNom_ISGS,
			TMLFB_ISGS,
			TDate_ISGS,
			TBrkrConn_ISGS,
			TSerial_ISGS,
			TCurve_ISGS,
			TWave_ISGS,
			T4BDate_ISGS,
			TPF_ISGS,
			TFreq_ISGS,
			TNomFreq_ISGS,
			TCTSec_ISGS,
			TVTSec_ISGS,
			TSVersion_ISGS,
			TTrip_ISGS,
			TEvent_ISGS,
			TBrkr_ISGS,
			TTripSol_ISGS,
			TTripSImp_ISGS,
			TBrkrFail_ISGS,
			TRelayFail_ISGS,
			TPickup_ISGS,
			TNewMax_ISGS,
			TNewMin_ISGS,
			TLogStat_ISGS,
			TBI1Stat_ISGS,
			TBI2Stat_ISGS,
			TBI3Stat_ISGS,
			TBI4Stat_ISGS,
			TTripLED_ISGS,
			TTRIP1Stat_ISGS,
			TTRIP2Stat_ISGS,
			TTRIP3Stat_ISGS,
			TBO1Stat_ISGS,
			TBO2Stat_ISGS,
			TString16WONULL_ISGS,
			TCBPMStat_ISGS,
			TCBPMFn_ISGS,
			TCBPMPh_ISGS,
			TUShort10ths_ISGS,
			TUInt10ths_ISGS,
			TTripAmps_ISGS,
			TTripNAmps_ISGS,
			TTripVolts_ISGS,
			TripFn_ISGS,
			/// <summary>
			/// TripPhase_ISGS is the last member, with value 63.
			/// </summary>
			TripPhase_ISGS
		};

		/* ---------------------------------------------------------------------------------------- */

		#endregion Protocol Constants
	}
}
