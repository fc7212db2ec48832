/*
 * Reads and writes alarm definitions and their attached actions through stored procedures run by
 * one DAO instance. Read methods fill a DataSet, rename its tables and, for alarm lists, link the
 * action tables to the alarm table with relations. Write methods build SqlParameter arrays, either
 * with fixed values or bound to DataTable columns through SourceColumn, and hand them to
 * DAO.RunSP. SetAlarms saves the alarm table and eight action tables inside one transaction that
 * is rolled back if any step throws. Every method that catches an exception writes it to the event
 * log under DBMgr.Source and rethrows it.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Collections;
using System.Security.Cryptography;

namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
	/// <summary>
	/// Derives from MarshalByRefObject, so callers in another application domain get a proxy to one
	/// instance instead of a serialized copy.
	/// </summary>
	public class Alarms:MarshalByRefObject
	{
		/// <summary>
		/// Created once per instance and shared by every method, including the transaction that
		/// SetAlarms opens and ends on it.
		/// </summary>
		private DAO m_DAO;
		public Alarms()
		{
			m_DAO = new DAO();
		}

		#region Actions

		public DataSet GetAlarmList(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms)
		{
			return GetAlarmList(i_oClientSecPerms,0);
		}

		public DataSet GetDefaultAlarmList(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms)
		{
			return GetAlarmList(i_oClientSecPerms,1);
		}

		public DataSet GetDefAlarmFactorySettings(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms)
		{
			return GetAlarmList(i_oClientSecPerms,2);
		}

		public DataSet GetCompareTypes(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms)
		{
			DataSet ds = new DataSet();;
			try
			{
				// Maps the source table SEA_ECompareTypes to the DataSet table tblCompareTypes, so
				// callers find the rows under that name.
				DataTableMapping tm = new DataTableMapping("SEA_ECompareTypes", "tblCompareTypes");
				m_DAO.RunSP("sp_EGetCompareTypes", null, tm, ds);
				ds.DataSetName = "dsCompareTypes";
			}
			catch(Exception ex)
			{
				ds = null;
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(),EventLogEntryType.Error);
				throw ex;
			}
			return ds;
		}

		public DataSet GetHWPriorities(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms)
		{
			DataSet ds = new DataSet();;
			try
			{
				// Result rows land in tblHWPriorities through this mapping.
				DataTableMapping tm = new DataTableMapping("SEA_Alarms", "tblHWPriorities");
				m_DAO.RunSP("sp_GetHWAlarmPriorities", null, tm, ds);
				ds.DataSetName = "dsHWPriorities";
			}
			catch(Exception ex)
			{
				ds = null;
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(),EventLogEntryType.Error);
				throw ex;
			}
			return ds;
		}


		public DataSet GetPriorities(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms)
		{
			DataSet ds = new DataSet();;
			try
			{
				// Result rows land in tblPriorities through this mapping.
				DataTableMapping tm = new DataTableMapping("SEA_EAlarmPriorities", "tblPriorities");
				m_DAO.RunSP("sp_EGetAlarmPriorities", null, tm, ds);
				ds.DataSetName = "dsPriorities";
			}
			catch(Exception ex)
			{
				ds = null;
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(),EventLogEntryType.Error);
				throw ex;
			}
			return ds;
		}

		public void AddAlarms(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms,ref DataSet i_ds)
		{
			SetAlarms(i_oClientSecPerms, ref i_ds, 1, false);
		}

		public void AddDefaultAlarms(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms,ref DataSet i_ds)
		{
			SetAlarms(i_oClientSecPerms, ref i_ds, 1, true);
		}

		public void UpdateAlarms(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms, ref DataSet i_ds)
		{
			SetAlarms(i_oClientSecPerms, ref i_ds, 2, false);
		}

		public void UpdateDefaultAlarms(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms, ref DataSet i_ds)
		{
			SetAlarms(i_oClientSecPerms, ref i_ds, 2, true);
		}

		public void DeleteAlarms(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms, ArrayList i_aAlarmIDs)
		{
			DeleteAlarms(i_oClientSecPerms, i_aAlarmIDs, false);
		}

		public void DeleteDefaultAlarms(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms, ArrayList i_aAlarmIDs)
		{
			DeleteAlarms(i_oClientSecPerms, i_aAlarmIDs, true);
		}


		/// <summary>
		/// Runs sp_DeleteAllDefault_Alarms with no parameters and no ID list.
		/// </summary>
		public void DeleteDefaultAlarms(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms)
		{
			try
			{
				m_DAO.RunSP("sp_DeleteAllDefault_Alarms",null);
			}
			catch(Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source,ex.ToString(),EventLogEntryType.Error);
				throw ex;
			}
		}

		public void ChangeDefaultAlarmStatus(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms,int i_nStatus)
		{
			try
			{
				SqlParameter[] rgParams = new SqlParameter[] {
															  new SqlParameter("@ID",SqlDbType.Int, 4),
															  new SqlParameter("@Status",SqlDbType.Int, 4),
															  new SqlParameter("@Type",SqlDbType.Int, 4),
															  new SqlParameter("@Default",SqlDbType.Bit, 1)
														  };
				// @Type 1000 is sent with no ID, so only the status and the default flag reach the
				// procedure.
				rgParams[0].Value = DBNull.Value;
				rgParams[1].Value = (int) i_nStatus;
				rgParams[2].Value = 1000;
				rgParams[3].Value = true;

				m_DAO.RunSP("sp_Change_Alarmstatus",rgParams);
			}
			catch(Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source,ex.ToString(),EventLogEntryType.Error);
				throw ex;
			}
		}

		public void ChangeDefaultAlarmStatus(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms,int i_nDevID,int i_nStatus)
		{
			try
			{
				SqlParameter[] rgParams = new SqlParameter[] {
															   new SqlParameter("@ID",SqlDbType.Int, 4),
															   new SqlParameter("@Status",SqlDbType.Int, 4),
															   new SqlParameter("@Type",SqlDbType.Int, 4),
															   new SqlParameter("@Default",SqlDbType.Bit, 1)
														   };
				rgParams[0].Value = i_nDevID;
				rgParams[1].Value = (int) i_nStatus;
				// @Type 1001 goes with the device ID given in i_nDevID.
				rgParams[2].Value = 1001;
				rgParams[3].Value = true;

				m_DAO.RunSP("sp_Change_Alarmstatus",rgParams);
			}
			catch(Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source,ex.ToString(),EventLogEntryType.Error);
				throw ex;
			}
		}


		public void ChangeDefaultAlarmStatus(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms,ArrayList i_aAlarmIDs,int i_nStatus)
		{
			try
			{
				DataSet ds = new DataSet();
				DataTable dt = new DataTable();
				DataRow dr;
				int i;

				// A column added by name alone has the string type, so each ID is stored as text
				// and converted when it is bound to the Int @ID parameter.
				dt.Columns.Add("AlarmID");
				ds.Tables.Add(dt);

				for(i=0; i<i_aAlarmIDs.Count; i++)
				{
					dr = dt.NewRow();
					dr["AlarmID"] = i_aAlarmIDs[i];
					ds.Tables[0].Rows.Add(dr);
				}

				SqlParameter [] rgParams = new SqlParameter[]{
																new SqlParameter("@ID",SqlDbType.Int, 4), 
																new SqlParameter("@Status",SqlDbType.Int, 4), 
																new SqlParameter("@Type",SqlDbType.Int, 4), 
																new SqlParameter("@Default",SqlDbType.Bit, 1) 
															 };
				// Binding by SourceColumn makes @ID take its value from each row's AlarmID, while
				// the other three parameters keep the same fixed values on every row.
				rgParams[0].SourceColumn = "AlarmID";
				rgParams[1].Value = (int) i_nStatus;
				rgParams[2].Value = 1002;
				rgParams[3].Value = true;
				// The null last argument means no transaction, unlike the calls in SetAlarms.
				m_DAO.RunSP(ds, "sp_Change_Alarmstatus", rgParams,3,null);
			}
			catch(Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(),EventLogEntryType.Error);
				throw ex;
			}
		}

		public void ChangeAlarmStatus(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms,int i_nStatus)
		{
			try
			{
				SqlParameter[] rgParams = new SqlParameter[] {
																 new SqlParameter("@ID",SqlDbType.Int, 4),
																 new SqlParameter("@Status",SqlDbType.Int, 4),
																 new SqlParameter("@Type",SqlDbType.Int, 4),
																 new SqlParameter("@Default",SqlDbType.Bit, 1)
															 };
				rgParams[0].Value = DBNull.Value;
				rgParams[1].Value = (int) i_nStatus;
				rgParams[2].Value = 1000;
				// @Default false marks these as normal alarms; the default overloads above send
				// true.
				rgParams[3].Value = false;

				m_DAO.RunSP("sp_Change_Alarmstatus",rgParams);
			}
			catch(Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source,ex.ToString(),EventLogEntryType.Error);
				throw ex;
			}
		}

		public void ChangeAlarmStatus(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms,int i_nDevID,int i_nStatus)
		{
			try
			{
				SqlParameter[] rgParams = new SqlParameter[] {
																 new SqlParameter("@ID",SqlDbType.Int, 4),
																 new SqlParameter("@Status",SqlDbType.Int, 4),
																 new SqlParameter("@Type",SqlDbType.Int, 4),
																 new SqlParameter("@Default",SqlDbType.Bit, 1)
															 };
				rgParams[0].Value = i_nDevID;
				rgParams[1].Value = (int) i_nStatus;
				rgParams[2].Value = 1001;
				rgParams[3].Value = false;

				m_DAO.RunSP("sp_Change_Alarmstatus",rgParams);
			}
			catch(Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source,ex.ToString(),EventLogEntryType.Error);
				throw ex;
			}
		}


		public void ChangeAlarmStatus(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms,ArrayList i_aAlarmIDs,int i_nStatus)
		{
			try
			{
				DataSet ds = new DataSet();
				DataTable dt = new DataTable();
				DataRow dr;
				int i;

				dt.Columns.Add("AlarmID");
				ds.Tables.Add(dt);

				for(i=0; i<i_aAlarmIDs.Count; i++)
				{
					dr = dt.NewRow();
					dr["AlarmID"] = i_aAlarmIDs[i];
					ds.Tables[0].Rows.Add(dr);
				}

				SqlParameter [] rgParams = new SqlParameter[]{
																 new SqlParameter("@ID",SqlDbType.Int, 4), 
																 new SqlParameter("@Status",SqlDbType.Int, 4), 
																 new SqlParameter("@Type",SqlDbType.Int, 4), 
																 new SqlParameter("@Default",SqlDbType.Bit, 1) 
															 };
				rgParams[0].SourceColumn = "AlarmID";
				rgParams[1].Value = (int) i_nStatus;
				rgParams[2].Value = 1002;
				rgParams[3].Value = false;
				m_DAO.RunSP(ds, "sp_Change_Alarmstatus", rgParams,3,null);
			}
			catch(Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(),EventLogEntryType.Error);
				throw ex;
			}
		}

		/// <summary>
		/// The stored procedure returns one alarm table followed by nine action tables in a fixed
		/// order, so the tables are named by position and index 9 must exist.
		/// </summary>
		public DataSet GetAlarmList(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms, int i_nType)
		{
			DataSet ds = new DataSet();
			try
			{
				SqlParameter [] rgParams = new SqlParameter[]{
																 new SqlParameter("@Type",SqlDbType.Int, 4) 
															 };
				// i_nType reaches the procedure unchanged; 0 selects normal alarms, any other
				// value takes the DefaultAlarmID branch below.
				rgParams[0].Value = i_nType;
				m_DAO.RunSP("sp_GetAlarms", rgParams, null, ds);

				// Set the Tables Names
				ds.DataSetName = "dsAlarmList";
				// Renaming matters because SetAlarms later looks tables up by these names, such as
				// tblAlarms and tblClearAction.
				ds.Tables[0].TableName = "tblAlarms";
				
				  
				// Both branches give the tables the same names; they differ only in the key column
				// used for the relations.
				if(i_nType == 0)
				{
					ds.Tables[1].TableName = "tblClearAction";
					ds.Tables[2].TableName = "tblDiagramAction";
					ds.Tables[3].TableName = "tblLogAction";
					ds.Tables[4].TableName = "tblPagerAction";
					ds.Tables[5].TableName = "tblFaxAction";
					ds.Tables[6].TableName = "tblSoundAction";
					ds.Tables[7].TableName = "tblOutputAction";
					ds.Tables[8].TableName = "tblPopUpAction";
					ds.Tables[9].TableName = "tblEmailAction";

					// Relations.Add creates constraints by default, so AlarmID must be unique in
					// tblAlarms and every action row must point to an existing alarm, or an
					// exception is raised and the method logs and rethrows it.
					ds.Relations.Add(ds.Tables[0].Columns["AlarmID"],ds.Tables[1].Columns["AlarmID"]);
					ds.Relations.Add(ds.Tables[0].Columns["AlarmID"],ds.Tables[2].Columns["AlarmID"]);				
					ds.Relations.Add(ds.Tables[0].Columns["AlarmID"],ds.Tables[3].Columns["AlarmID"]);
					ds.Relations.Add(ds.Tables[0].Columns["AlarmID"],ds.Tables[4].Columns["AlarmID"]);
					ds.Relations.Add(ds.Tables[0].Columns["AlarmID"],ds.Tables[5].Columns["AlarmID"]);
					ds.Relations.Add(ds.Tables[0].Columns["AlarmID"],ds.Tables[6].Columns["AlarmID"]);
					ds.Relations.Add(ds.Tables[0].Columns["AlarmID"],ds.Tables[7].Columns["AlarmID"]);
					ds.Relations.Add(ds.Tables[0].Columns["AlarmID"],ds.Tables[8].Columns["AlarmID"]);
					ds.Relations.Add(ds.Tables[0].Columns["AlarmID"],ds.Tables[9].Columns["AlarmID"]);
				}
				else
				{
					ds.Tables[1].TableName = "tblClearAction";
					ds.Tables[2].TableName = "tblDiagramAction";
					ds.Tables[3].TableName = "tblLogAction";
					ds.Tables[4].TableName = "tblPagerAction";
					ds.Tables[5].TableName = "tblFaxAction";
					ds.Tables[6].TableName = "tblSoundAction";
					ds.Tables[7].TableName = "tblOutputAction";
					ds.Tables[8].TableName = "tblPopUpAction";
					ds.Tables[9].TableName = "tblEmailAction";
					
					// Default alarms are keyed by DefaultAlarmID, so the result must contain that
					// column in all ten tables.
					ds.Relations.Add(ds.Tables[0].Columns["DefaultAlarmID"],ds.Tables[1].Columns["DefaultAlarmID"]);
					ds.Relations.Add(ds.Tables[0].Columns["DefaultAlarmID"],ds.Tables[2].Columns["DefaultAlarmID"]);				
					ds.Relations.Add(ds.Tables[0].Columns["DefaultAlarmID"],ds.Tables[3].Columns["DefaultAlarmID"]);
					ds.Relations.Add(ds.Tables[0].Columns["DefaultAlarmID"],ds.Tables[4].Columns["DefaultAlarmID"]);
					ds.Relations.Add(ds.Tables[0].Columns["DefaultAlarmID"],ds.Tables[5].Columns["DefaultAlarmID"]);
					ds.Relations.Add(ds.Tables[0].Columns["DefaultAlarmID"],ds.Tables[6].Columns["DefaultAlarmID"]);
					ds.Relations.Add(ds.Tables[0].Columns["DefaultAlarmID"],ds.Tables[7].Columns["DefaultAlarmID"]);
					ds.Relations.Add(ds.Tables[0].Columns["DefaultAlarmID"],ds.Tables[8].Columns["DefaultAlarmID"]);
					ds.Relations.Add(ds.Tables[0].Columns["DefaultAlarmID"],ds.Tables[9].Columns["DefaultAlarmID"]);
				}
				
			}
			catch(Exception ex)
			{
				ds = null;
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(),EventLogEntryType.Error);
				throw ex;
			}
			return ds;
		}

		public void DeleteAlarms(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms, ArrayList i_aAlarmIDs, bool i_bDefault)
		{
			try
			{
				DataSet ds = new DataSet();
				DataTable dt = new DataTable();
				DataRow dr;
				int i;

				dt.Columns.Add("AlarmID");
				ds.Tables.Add(dt);

				for(i=0; i<i_aAlarmIDs.Count; i++)
				{
					dr = dt.NewRow();
					dr["AlarmID"] = i_aAlarmIDs[i];
					ds.Tables[0].Rows.Add(dr);
				}

				SqlParameter [] rgParams = new SqlParameter[]{
																new SqlParameter("@AlarmID",SqlDbType.Int, 4), 
																new SqlParameter("@Default",SqlDbType.Bit, 1) 
															 };
				// @AlarmID comes from each row, @Default is the same for every row.
				rgParams[0].SourceColumn = "AlarmID";
				rgParams[1].Value = (bool) i_bDefault;
				m_DAO.RunSP(ds, "sp_Delete_Alarms", rgParams,3,null);
			}
			catch(Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source,ex.ToString(),EventLogEntryType.Error);
				throw ex;
			}
		}

		/// <summary>
		/// i_ds is expected in the shape GetAlarmList returns: a non-empty tblAlarms plus the eight
		/// action tables, all looked up by name.
		/// </summary>
		public void SetAlarms(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms, ref DataSet i_ds, int i_nType, bool i_bDefault)
		{
			// Writes a description of every table to the event log as event 2222 with its name,
			// row count, column names and types, and each row's values joined with commas.
			foreach(DataTable table in i_ds.Tables)
			{			
				string strNote = "Table: " + table.TableName + 
					"(" + table.Rows.Count.ToString() + " rows)\n";
				
				// DEBUG
				// Enumerate DataColumns to build a Table Schema string for debug 
								
				foreach(DataColumn column in table.Columns)
				{
					strNote += "[" + column.ColumnName + ":" + 
						column.DataType.ToString() + "]\n";
				}

				foreach(DataRow row in table.Rows)
				{
					// Format the value of the row for debug 
					foreach(Object item in row.ItemArray)
					{
						strNote += (item.ToString() + ", ");
					}
					strNote += "\n";
				}

				// DEBUG
				// Write note to Event Log 
				try
				{
					// Failing to write this information entry is ignored so the save itself still
					// runs.
					EventLog.WriteEntry(DBMgr.Source, strNote, EventLogEntryType.Information, 2222);
				}
				catch(Exception)
				{
					// Debug note could not be written; the save goes on
				}
			}

			
			SqlTransaction tx = null;
			int nRet =0;
			try
			{
				// A missing or empty tblAlarms stops the save before any transaction is opened.
				if(i_ds == null || i_ds.Tables["tblAlarms"] == null || i_ds.Tables["tblAlarms"].Rows.Count == 0)
				{
					Exception e = new Exception("Wrong SetAlarms input parameters");
					EventLog.WriteEntry(DBMgr.Source,e.ToString());
					throw e;
				}

				// Every RunSP call below gets this transaction, so the alarms and all their
				// actions are committed or rolled back together.
				tx = m_DAO.BeginTransaction();

				SqlParameter [] rgParams = new SqlParameter[]{
																 new SqlParameter("@DeviceID",SqlDbType.Int, 4), 
																 new SqlParameter("@RegisterID",SqlDbType.Int, 4), 
																 new SqlParameter("@CompareTypeID",SqlDbType.Int, 4), 
																 new SqlParameter("@PriorityID",SqlDbType.Int, 4), 
																 new SqlParameter("@Delay",SqlDbType.Int, 4), 
																 new SqlParameter("@Status",SqlDbType.Int, 4), 
																 new SqlParameter("@Value", SqlDbType.Float, 8), 
																 new SqlParameter("@AlarmID",SqlDbType.Int, 4), 
																 new SqlParameter("@Default",SqlDbType.Bit, 1), 
																 new SqlParameter("@Insert",SqlDbType.Bit, 1), 
																 new SqlParameter("@IsHardware",SqlDbType.Bit, 1), 
																 new SqlParameter("@HWPriorityLow",SqlDbType.Int, 4),
																 new SqlParameter("@HWPriorityHigh",SqlDbType.Int, 4),
																 new SqlParameter("@DefaultAlarmID",SqlDbType.Int, 4) 
															 };
				bool bAdd = false;

				// 1 gives @Insert true and 2 gives false; any other value leaves bAdd false and is
				// sent as an update.
				switch(i_nType)
				{
					case 1 :
						bAdd = true;
						break;
					case 2 : 
						bAdd = false;
						break;
				}
				rgParams[9].Value = (bool) bAdd;

				// Normal alarms take the device, alarm ID, delay and default-alarm link from their
				// row.
				if(i_bDefault == false) // normal or process alarm
				{
					rgParams[0].SourceColumn = "DeviceID";
					rgParams[7].SourceColumn = "AlarmID";
					rgParams[4].SourceColumn = "Delay";
					rgParams[13].SourceColumn = "DefaultAlarmID";
					DataTableMapping tm = new DataTableMapping("SEA_Alarms", "tblAlarms");
				}
				else // default device's alarm
				{
					// Default alarms keep their device-type ID in the @DeviceID parameter and
					// their own key in @AlarmID; @Delay and @DefaultAlarmID are sent as null on
					// every row.
					rgParams[0].SourceColumn = "DeviceTypeID";
					rgParams[7].SourceColumn = "DefaultAlarmID";
					rgParams[4].Value = DBNull.Value;
					rgParams[13].Value = DBNull.Value;
					DataTableMapping tm = new DataTableMapping("SEA_DefaultAlarms", "tblAlarms");
				}

				// Common parameters
				rgParams[1].SourceColumn = "RegisterID";
				// These columns are read from each tblAlarms row whichever branch was taken.
				rgParams[2].SourceColumn = "CompareTypeID";
				rgParams[3].SourceColumn = "PriorityID";
				rgParams[5].SourceColumn = "Status";
				rgParams[6].SourceColumn = "Value";
				// @Default is the same value for every row of the batch.
				rgParams[8].Value = (bool) i_bDefault;

				// Hw parameters
				rgParams[10].SourceColumn = "IsHardware";
				// Hardware alarms carry a low and high priority, both read per row.
				rgParams[11].SourceColumn = "HWPriorityLow";
				rgParams[12].SourceColumn = "HWPriorityHigh";

				// running Sp
				m_DAO.RunSP(i_ds, i_ds.Tables["tblAlarms"], "sp_Set_Alarms", rgParams ,1,tx);
				// Array.Clear sets all 14 slots to null; the action calls below refill slots from
				// the start, and any slot not reassigned stays null.
				Array.Clear(rgParams,0,rgParams.GetLength(0));

				// Clear Action
				rgParams[0] = new SqlParameter("@ActionID", SqlDbType.Int, 4);
				rgParams[1] = new SqlParameter("@AlarmID", SqlDbType.Int, 4);
				rgParams[2] = new SqlParameter("@Enabled", SqlDbType.Bit, 1);
				rgParams[3] = new SqlParameter("@DefaultAlarmID", SqlDbType.Int, 4);
				rgParams[4] = new SqlParameter("@Insert", SqlDbType.Bit, 1);

				rgParams[0].SourceColumn = "ActionID";
				rgParams[1].SourceColumn = "AlarmID";
				rgParams[2].SourceColumn = "Enabled";
				rgParams[3].SourceColumn = "DefaultAlarmID";
				rgParams[4].Value = (bool) bAdd;
				// Slots 0 to 4 are shared by all eight action calls; the log actions are written
				// next with exactly these five parameters.
				m_DAO.RunSP(i_ds, i_ds.Tables["tblClearAction"], "sp_Set_Clear_Actions", rgParams,1,tx);

				// Log Action
				m_DAO.RunSP(i_ds, i_ds.Tables["tblLogAction"], "sp_Set_Log_Actions", rgParams,1,tx);
				// Diagram
				rgParams[5] = new SqlParameter("@DiagramID", SqlDbType.Int, 4);
				// Slot 5 is added only for the diagram call and is replaced again before the popup
				// call.
				rgParams[5].SourceColumn = "DiagramID";
				m_DAO.RunSP(i_ds, i_ds.Tables["tblDiagramAction"], "sp_Set_Diagram_Actions", rgParams,1,tx);
				// Popup
				rgParams[5] = new SqlParameter("@Message", SqlDbType.VarChar, 81);
				// Popup actions use the same five common parameters plus a message of up to 81
				// characters.
				rgParams[5].SourceColumn = "Message";
				m_DAO.RunSP(i_ds, i_ds.Tables["tblPopUpAction"], "sp_Set_PopUp_Actions", rgParams,1,tx);

				// Sound
				rgParams[5] = new SqlParameter("@Filename", SqlDbType.VarChar, 81);
				// Sound actions use slots 5 and 6 for the file name and the loop flag.
				rgParams[6] = new SqlParameter("@Loop", SqlDbType.Bit, 1);
				rgParams[5].SourceColumn = "Filename";
				rgParams[6].SourceColumn = "Loop";
				m_DAO.RunSP(i_ds, i_ds.Tables["tblSoundAction"], "sp_Set_Sound_Actions", rgParams,1,tx);

				// Email
				rgParams[5] = new SqlParameter("@ContactID", SqlDbType.Int, 4);
				// Email actions replace both extra slots with the contact and the message.
				rgParams[6] = new SqlParameter("@Message", SqlDbType.VarChar, 81);
				rgParams[5].SourceColumn = "ContactID";
				rgParams[6].SourceColumn = "Message";
				m_DAO.RunSP(i_ds, i_ds.Tables["tblEmailAction"], "sp_Set_Email_Actions", rgParams,1,tx);
				// Pager
				rgParams[5] = new SqlParameter("@Commport", SqlDbType.Int, 4);
				// Pager actions fill slots 5 to 8, so this call receives nine parameters.
				rgParams[6] = new SqlParameter("@Message", SqlDbType.VarChar, 81);
				rgParams[7] = new SqlParameter("@ContactID", SqlDbType.Int, 4);
				rgParams[8] = new SqlParameter("@IDString", SqlDbType.VarChar, 81);

				rgParams[5].SourceColumn = "Commport";
				rgParams[6].SourceColumn = "Message";
				rgParams[7].SourceColumn = "ContactID";
				rgParams[8].SourceColumn = "IDString";

				m_DAO.RunSP(i_ds, i_ds.Tables["tblPagerAction"], "sp_Set_Pager_Actions", rgParams,1,tx);
				// Fax
				rgParams[5] = null;
				// Slots 5 and 8 are cleared, slot 7 gets a fresh ContactID, and slot 6 still holds
				// the Message parameter from the pager call, so fax actions receive it too.
				rgParams[7] = new SqlParameter("@ContactID", SqlDbType.Int, 4);
				rgParams[7].SourceColumn = "ContactID";
				rgParams[8] = null;
				m_DAO.RunSP(i_ds, i_ds.Tables["tblFaxAction"], "sp_Set_Fax_Actions", rgParams,1,tx);
				// Output
				rgParams[5] = new SqlParameter("@ActiveDeviceID", SqlDbType.Int, 4);
				// Output actions use slots 5 to 8 for the active and inactive device and register
				// IDs.
				rgParams[6] = new SqlParameter("@ActiveRegisterID", SqlDbType.Int, 4);
				rgParams[7] = new SqlParameter("@InactiveDeviceID", SqlDbType.Int, 4);
				rgParams[8] = new SqlParameter("@InactiveRegisterID", SqlDbType.Int, 4);

				rgParams[5].SourceColumn = "ActiveDeviceID";
				rgParams[6].SourceColumn = "ActiveRegisterID";
				rgParams[7].SourceColumn = "InactiveDeviceID";
				rgParams[8].SourceColumn = "InactiveRegisterID";
				m_DAO.RunSP(i_ds, i_ds.Tables["tblOutputAction"], "sp_Set_Output_Actions", rgParams,1,tx);
				// Commit Transaction
				m_DAO.CommitTransaction(tx);
				if(-1 == nRet)
				{
					throw(new Exception("Add Failed"));
				}
			
			}//try
			catch(Exception ex)
			{
				// Any step after BeginTransaction that fails rolls back all earlier writes; if the
				// input check failed, tx is still null here.
				m_DAO.RollBackTransaction(tx);
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(),EventLogEntryType.Error);
				throw(ex);
			}
		}

		#endregion
	}
}
