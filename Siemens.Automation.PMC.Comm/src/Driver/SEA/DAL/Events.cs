using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using Siemens.Automation.PMC.Driver.SEA.Utils;

// Set of methods to manage alarm/system logs

namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
	[Serializable]
	public sealed class Events
	{
		private DAO			m_DAO;

		/// <summary>
		/// Default Constructor
		/// </summary>
		public Events()
		{
			m_DAO			= new DAO();
		}

		/// <summary>
		/// Get the Event Log for a specified start and stop time, merged with the waveform IDs
		/// </summary>
		/// <param name="i_nDevID">Device ID of this Event</param>
		/// <param name="i_dtStart">Start Time</param>
		/// <param name="i_dtStop">Stop Time</param>
		/// <returns>DataSet containing the Event Log</returns>
		public DataSet GetEventLog(ClientSecPerms i_oClientSecPerms, int i_nDevID, DateTime i_dtStart, DateTime i_dtStop)
		{
			DataSet ds = new DataSet();
			try
			{
				DataSet dsNested = new DataSet();

				// Waveform contained IDs
				Waveforms objWaveforms = new Waveforms();
				dsNested = objWaveforms.GetWaveformIDs(i_oClientSecPerms, i_nDevID, i_dtStart, i_dtStop);
				// The stored procedure result is mapped from SEA_Events into this table, so it
				// must exist under the name "Events" before RunSP fills it.
				dsNested.Tables.Add("Events");

				// Build the mapping
				DataTableMapping DSMapping	= new DataTableMapping("SEA_Events", "Events");
				SqlParameter[] oParams		= 
					{
						new SqlParameter("@DevID",		SqlDbType.Int, 4),
						new SqlParameter("@StartTime",	SqlDbType.DateTime),
						new SqlParameter("@StopTime",	SqlDbType.DateTime)
					};

				oParams[0].Value			= i_nDevID;
				oParams[1].Value			= i_dtStart;
				oParams[2].Value			= i_dtStop;
			
				// Run the query
				m_DAO.RunSP("sp_Get_EventLog", oParams, DSMapping, dsNested);
				dsNested.DataSetName = "EventLogIP";

				// Merging both Tables Events & WaveformList
				DataTable dtEvent = new DataTable("Event");
				foreach(DataColumn oColumn in dsNested.Tables["Events"].Columns)
				{
					// Columns are added untyped, so every merged value is stored as a string in
					// the returned table.
					dtEvent.Columns.Add(oColumn.ColumnName);
				}
				foreach(DataColumn oColumn in dsNested.Tables["WaveformList"].Columns)
				{
					// TimeStamp is taken from the event row only; the waveform copy would collide
					// with the column of the same name.
					if(oColumn.ColumnName != "TimeStamp")
					{
						dtEvent.Columns.Add(oColumn.ColumnName);
					}
				}
				
				bool blMatch = false;
				foreach(DataRow oRow1 in dsNested.Tables["Events"].Rows)
				{
					// Inner join on equal TimeStamp: an event matching k waveform rows yields k
					// output rows, one per waveform, so the result can hold more rows than the
					// event log.
					foreach(DataRow oRow2 in dsNested.Tables["WaveformList"].Rows)
					{
						if(oRow1["TimeStamp"].Equals(oRow2["TimeStamp"]))
						{
							blMatch = true;
							DataRow dNewRow = dtEvent.NewRow();
							foreach(DataColumn oColumn in dsNested.Tables["Events"].Columns)
							{
								dNewRow[oColumn.ColumnName] = oRow1[oColumn.ColumnName];
							}
							foreach(DataColumn oColumn in dsNested.Tables["WaveformList"].Columns)
							{
								if(oColumn.ColumnName != "TimeStamp")
								{
									dNewRow[oColumn.ColumnName] = oRow2[oColumn.ColumnName];
								}
							}
							dtEvent.Rows.Add(dNewRow);
						}
					}
					// Events with no waveform on the same TimeStamp are kept once, with the
					// waveform columns left null.
					if(!blMatch)
					{
						DataRow dNewRow = dtEvent.NewRow();
						foreach(DataColumn oColumn in dsNested.Tables["Events"].Columns)
						{
							dNewRow[oColumn.ColumnName] = oRow1[oColumn.ColumnName];
						}
						dtEvent.Rows.Add(dNewRow);						
					}
					else
						blMatch = false;							
				}

				dtEvent.TableName = "Event";
				ds.Tables.Add     (dtEvent);
				ds.DataSetName = "EventLog";

			}
			catch(Exception allex)
			{
				// Any failure is written to the event log and passed on to the caller.
				EventLog.WriteEntry(DBMgr.Source, allex.ToString(), EventLogEntryType.Error);
				// rethrow
				throw;
			}

			return ds;
		}

		/// <summary>
		/// Get the latest N Event Logs for a specified device
		/// </summary>
		/// <param name="i_nDevID">Device ID of this Event</param>
		/// <param name="i_nNLogs">Number of logs to return</param>
		/// <returns>XML string containing the Event Log</returns>
		public string GetLatestNLogs(ClientSecPerms i_oClientSecPerms, int i_nDevID, int i_nNLogs)
		{
			DataSet ds = new DataSet();

			// Build the mapping
			DataTableMapping DSMapping	= new DataTableMapping("Event", "Event");
			SqlParameter[] oParams		= 
								{
									new SqlParameter("@DevID", SqlDbType.Int, 4),
									new SqlParameter("@NLogs", SqlDbType.Int, 4)
								};

			oParams[0].Value			= i_nDevID;
			oParams[1].Value			= i_nNLogs;
			
			// Run the query
			m_DAO.RunSP("sp_LatestN_Event_Logs", oParams, DSMapping, ds);
			ds.DataSetName = "EventLog";

			try
			{
				// get my timestamp (test for the time conversion)
				DateTime dt = Convert.ToDateTime(ds.Tables["Event"].Rows[0][2]);		
				dt.ToString();
			}
			catch(Exception event_ex)
			{               
				System.Console.WriteLine(event_ex.ToString());
			} 

			// The prolog claims utf-8, while GetXml returns a .NET string; whoever writes it out
			// must use that encoding for the header to hold.
			return "<?xml version='1.0' encoding='utf-8' ?>" + ds.GetXml();
		}

		/// <summary>
		/// Set an Log event data PMC Driver.
		/// </summary>
		public int SetEventData(ClientSecPerms i_oClientSecPerms, DataSet i_dsLogData)
		{			
			SqlParameter[] oParamsLog = 
				{
					new SqlParameter("@EventID",	SqlDbType.Int, 4, "EventID"),
					new SqlParameter("@DeviceID",	SqlDbType.Int, 4, "DeviceID"),
					new SqlParameter("@PriorityID",	SqlDbType.Int, 4, "PriorityID"),
					new SqlParameter("@Time",		SqlDbType.DateTime, 8, "Time"),
					new SqlParameter("@EventType",	SqlDbType.VarChar, 255, "EventType"),					
					new SqlParameter("@EventCause",	SqlDbType.VarChar, 255, "EventCause"),
					new SqlParameter("@CauseValue",	SqlDbType.VarChar, 255, "CauseValue"),
					new SqlParameter("@EventEffect",SqlDbType.VarChar, 255, "EventEffect"),
					new SqlParameter("@EffectValue",SqlDbType.VarChar, 255, "EffectValue"),
					new SqlParameter("@Counter",	SqlDbType.Int, 4, "Counter")
				};

			// Each row of the input DataSet is sent to sp_Add_Events as an added row; the source
			// column names must match those bound to each parameter above.
			return m_DAO.RunSP(i_dsLogData, "sp_Add_Events", oParamsLog, (int)StoredProcedureAction.eAddRows, (SqlTransaction)null);
		} // End SetEventData

		/// <summary>
		/// Get Event Recorders counters for all devices
		/// </summary>
		/// <returns>DataSet containing the list of all Device IDs and Event Recorders counters</returns>
		public DataSet GetEventRecCounters(ClientSecPerms i_oClientSecPerms)
		{
			DataSet ds = new DataSet();
			try
			{
				// Build the mapping            
				DataTableMapping DSMapping	= new DataTableMapping("SEA_EventRecorderConfig", "tblEventCounters");
            
				// Run the query
				m_DAO.RunSP("sp_GetEventRecCounters", null, DSMapping, ds);
				ds.DataSetName = "EventCounterList";
			}
			catch(Exception eEx)
			{
				EventLog.WriteEntry(DBMgr.Source, eEx.ToString(), EventLogEntryType.Error);
				// rethrow
				throw eEx;
			}
			return ds;
		}		

		/// <summary>
		/// Set Event Recorders counters
		/// </summary>
		/// <param name="ds">DataSet containing the list of all Device IDs and Event Recorders counters</param>
		public void SetEventRecCounters(ClientSecPerms i_oClientSecPerms, DataSet ds)
		{
			try
			{
				int nRes				= 0;
				// An empty or missing first table is rejected before any call, and the error is
				// logged to the event log as well as thrown.
				if(ds==null || ds.Tables[0]==null || ds.Tables[0].Rows.Count == 0)
				{
					Exception eEx = new Exception("Wrong SetEventCounters input parameters");
					EventLog.WriteEntry(DBMgr.Source, eEx.ToString(), EventLogEntryType.Error);
					throw eEx;
				}

				SqlParameter[] oSqlParams = 
					{
						new SqlParameter("@DeviceID",		SqlDbType.Int, 4, "DeviceID"),
						new SqlParameter("@EventCounter",	SqlDbType.Int, 4, "EventCounter")
					};

				// Only the first table of the DataSet is used; rows are matched to DeviceID and
				// EventCounter by column name.
				nRes = m_DAO.RunSP(ds, ds.Tables[0], "sp_Set_EventCounters", oSqlParams, (int)StoredProcedureAction.eUpdateRows);
				if(-1 == nRes)
				{
					throw new Exception("set EventCounters Failed");
				}
			}
			catch(Exception eEx)
			{
				EventLog.WriteEntry(DBMgr.Source, eEx.ToString(), EventLogEntryType.Error);
				// rethrow
				throw eEx;
			}
		}
	}
}
