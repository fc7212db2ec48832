/*
 * Reads and writes waveform records through stored procedures run by a per-instance DAO. One read
 * path stages device and waveform ID pairs in a database temp table and then returns a reader over
 * the matching data. Another reads the waveform IDs for a device and time window and pivots them
 * into one row per occurrence, with a column per item name. Writes push DataSet rows of recorder
 * counters or waveform samples by binding parameters to column names. Failures are logged under
 * DBMgr.Source and rethrown.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using System.Data.Common;
using System.Diagnostics;

using Siemens.Automation.PMC.Driver.SEA.Utils;
using Siemens.Automation.PMC.Driver.SEA.Common;

namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
	[Serializable]
	public sealed class Waveforms
	{
		DAO m_DAO;
		public Waveforms()
		{
			m_DAO = new DAO();
		}

		/// <summary>
		/// Get latest N waveforms
		/// </summary>
		public string GetLatestNLogs(ClientSecPerms i_oClientSecPerms, int i_nDevID, int i_nNLogs)
		{
			DataSet Logs = new DataSet();
			return Logs.GetXml();
		}

		/// <summary>
		/// Get waveform data for a set of waveform Ids from DB.
		/// </summary>
		public SqlDataReader GetWaveformData(ClientSecPerms i_oClientSecPerms, int i_nDevID, ArrayList i_anWFID)
		{
			// Returns a data reader rather than a DataSet. This method does not close that reader,
			// so the caller must. The result is null when the staging insert returns 0.
			DataSet ds = new DataSet();
			SqlDataReader dr = null;

			int nRet = 0;
			try
			{
				// Each requested waveform ID becomes one row paired with the same device ID. A
				// null list fails at Count, and that error is logged and rethrown.
				DataTable tblDev = new DataTable();
				tblDev.Columns.Add("DevID");
				tblDev.Columns.Add("WFID");
				ds.Tables.Add( tblDev );

				DataRow newRow;
				for( int i=0; i<i_anWFID.Count; i++)
				{
					newRow = tblDev.NewRow();
					newRow["DevID"] = i_nDevID;
					newRow["WFID"] = i_anWFID[i];
					ds.Tables[0].Rows.Add(newRow);
				}

				SqlParameter[] p_SqlParams ={
							new SqlParameter("@nCol1ID",SqlDbType.Int,4),
							new SqlParameter("@nCol2ID",SqlDbType.Int,4)};

				// SourceColumn binds each parameter to a DataTable column, so the DAO takes values
				// from each row instead of a fixed Value.
				p_SqlParams[0].SourceColumn = "DevID";
				p_SqlParams[1].SourceColumn = "WFID";

				//Delete from Temp table
				nRet = m_DAO.RunSP("sp_DeleteTemp", null);

                //This fills up the temp table in DB with these Device
                //Ids.
                nRet = m_DAO.RunSP( ds, "sp_InsertToTemp", p_SqlParams, 1, (SqlTransaction)null);
				// The order matters: the temp table is emptied, refilled with this request's
				// pairs, and only then queried. The data query runs only when the insert step
				// returns a nonzero result.
				if((nRet != 0))
				{
					nRet = m_DAO.RunSP("sp_Get_Waveform_Data", null, ref dr);
				}
			}
			catch( Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
			return dr;
		}
        
		/// <summary>
		/// Builds a WaveformList table for one device between i_dtStart and i_dtStop. Each row is
		/// one waveform occurrence, with one ID column for each item from volta to ampg.
		/// </summary>
		public DataSet GetWaveformIDs(ClientSecPerms i_oClientSecPerms, int i_nDeviceID, DateTime i_dtStart,
			DateTime i_dtStop)
		{
			DataSet ds = new DataSet();			
			SqlDataReader dr = null;
			try
			{

				SqlParameter[] systemTagParam ={
							new SqlParameter("@DevID", SqlDbType.Int, 4),
							new SqlParameter("@StartTime",SqlDbType.DateTime),
							new SqlParameter("@StopTime",SqlDbType.DateTime)};

				systemTagParam[0].Value = i_nDeviceID;
				systemTagParam[1].Value = i_dtStart;
				systemTagParam[2].Value = i_dtStop;
		
				m_DAO.RunSP("sp_Get_Waveform_IDs", systemTagParam, ref dr);
				
				ds.DataSetName = "WaveformLists";
				ds.Tables.Add( new DataTable("WaveformList") );

				ds.Tables[0].Columns.Add( new DataColumn("TimeStamp", Type.GetType("System.DateTime")) );
				ds.Tables[0].Columns.Add( new DataColumn("WaveformRecorderID", Type.GetType("System.Int32")) );
				ds.Tables[0].Columns.Add( new DataColumn("volta", Type.GetType("System.Int32")) );
				ds.Tables[0].Columns.Add( new DataColumn("voltb", Type.GetType("System.Int32")) );
				ds.Tables[0].Columns.Add( new DataColumn("voltc", Type.GetType("System.Int32")) );
				ds.Tables[0].Columns.Add( new DataColumn("voltg", Type.GetType("System.Int32")) );
				ds.Tables[0].Columns.Add( new DataColumn("ampa", Type.GetType("System.Int32")) );
				ds.Tables[0].Columns.Add( new DataColumn("ampb", Type.GetType("System.Int32")) );
				ds.Tables[0].Columns.Add( new DataColumn("ampc", Type.GetType("System.Int32")) );
				ds.Tables[0].Columns.Add( new DataColumn("ampg", Type.GetType("System.Int32")) );

				// Every column accepts DBNull because an occurrence need not include every item,
				// and items that are not present stay null.
				int nCounter;
				for( nCounter=0; nCounter < ds.Tables[0].Columns.Count; nCounter++)
				{
					ds.Tables[0].Columns[nCounter].AllowDBNull = true;
				}

				int i;
				DateTime dtWFOccTime = Convert.ToDateTime(null);
				DataRow newRows = null;
				while(dr.Read())
				{					
					// A new output row starts when the occurrence time differs from the previous
					// reader row, or when the recorder ID is 9, which always gets its own row.
					// Only neighbouring rows are compared, so rows of one occurrence must arrive
					// consecutively. For example, reader rows (t1, volta, 11), (t1, ampa, 12) and
					// (t2, volta, 13) from recorder 3 give two rows: t1 with volta 11 and ampa 12,
					// and t2 with volta 13.
					if( dtWFOccTime != Convert.ToDateTime(dr["WFOccurTime"]) 
						|| (9 == Convert.ToInt32(dr["RecorderID"])) )
					{						
						newRows = ds.Tables[0].NewRow();						
						newRows["TimeStamp"] = dr["WFOccurTime"];
						newRows["WaveformRecorderID"] = dr["RecorderID"];
						dtWFOccTime = Convert.ToDateTime(dr["WFOccurTime"]);
						int nWFRecID = Convert.ToInt32(dr["RecorderID"]);
						if( null != newRows )
						{
							ds.Tables[0].Rows.Add( newRows );
						}
					}
					for( i=0; i < dr.FieldCount; i++)
					{
						// The item name chooses which column of the current output row receives
						// ID_WVFrm. Unknown names set nothing.
						switch( dr["ItemName"].ToString())
						{
							case "volta":
								newRows["volta"] = dr["ID_WVFrm"];
								break;
							case "voltb":
								newRows["voltb"] = dr["ID_WVFrm"];
								break;
							case "voltc":
								newRows["voltc"] = dr["ID_WVFrm"];
								break;
							case "voltg":
								newRows["voltg"] = dr["ID_WVFrm"];
								break;
							case "ampa":
								newRows["ampa"] = dr["ID_WVFrm"];
								break;
							case "ampb":
								newRows["ampb"] = dr["ID_WVFrm"];
								break;
							case "ampc":
								newRows["ampc"] = dr["ID_WVFrm"];
								break;
							case "ampg":
								newRows["ampg"] = dr["ID_WVFrm"];
								break;
							default:
								break;
						}

					}
				}
			}
			catch( Exception e)
			{
				ds = null;
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
			finally
			{
				// This runs on success and on failure, so the reader is closed before the DataSet
				// is returned or the exception leaves the method.
				if( null != dr )
				{
					dr.Close();
				}
			}
			return ds;
		}

		/// <summary>
		/// Retrieves Minimum and Maximum WF recorders Counter values 
		/// the device. Every device has its own counter values.
		/// </summary>
		/// <param name="i_oClientSecPerms">Client security permissions</param>
		/// <returns>DataSet containing the 2 fields of each record : 'recorderID' & 'counter'.</returns>
		public DataSet GetWFRecCounters( ClientSecPerms i_oClientSecPerms )
		{
			DataSet thisDataSet = new DataSet();

			try
			{
				// Maps results arriving under the source name SEA_WFRecorderConfig to a table
				// named tblWFCounters.
				DataTableMapping tmap = new DataTableMapping("SEA_WFRecorderConfig", "tblWFCounters");
				m_DAO.RunSP("sp_GetWFRecCounters", null, tmap, thisDataSet);

				thisDataSet.DataSetName = "WFCounterList";

			}
			catch( Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
			return thisDataSet;
		}

		/// <summary>
		/// Sets DDB data counters in DB.
		/// </summary>
		/// <param name="i_oClientSecPerms">Client security permissions</param>
		/// <param name="ds">DataSet containing Rows of Counters to store into DB</param>
		public void SetWFRecCounters(ClientSecPerms i_oClientSecPerms, DataSet ds)
		{
			try
			{
				int nReturn = 0;
				Exception eTemp;
				// A null DataSet, or a first table with no rows, is rejected before any database
				// call. The exception is logged and rethrown like any other.
				if(ds == null || ds.Tables[0] == null || 0 == ds.Tables[0].Rows.Count)
				{
					eTemp = new Exception("Wrong SetWFCounters input parameters");
					throw eTemp;
				}

				// The fourth constructor argument is the source column, so each row's DeviceID,
				// RecorderID and Counter values feed these parameters.
				SqlParameter[] p_SqlParams = new SqlParameter[]{
					new SqlParameter("@DeviceID",SqlDbType.Int,4, "DeviceID"),
					new SqlParameter("@WFRecorderID",SqlDbType.Int,4, "RecorderID"),
					new SqlParameter("@WFCounter",SqlDbType.Int,4, "Counter")
				};
				// Foreach row in DataSet, Insert SQL data
				nReturn = m_DAO.RunSP(ds, ds.Tables[0], "sp_Set_WFCounters", p_SqlParams, 2);
				// A result of -1 marks failure and is raised as an exception. Other values are not
				// passed back to the caller.
				if(-1 == nReturn)
				{
					throw new Exception("set WFCounters Failed");
				}
			}
			catch( Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Insert waveform data in the DB. 
		/// </summary>
		/// <param name="i_oClientSecPerms">Security related info for use during DB access</param>
		/// <param name="i_dsLogData">Dataset containing data to insert in DB</param>
		public int SetWFData( ClientSecPerms i_oClientSecPerms, DataSet i_dsLogData )
		{
			int nRet;
			try
			{
				// There are seventeen parameters. Each is bound below to the column whose name
				// matches the parameter name without its @ sign.
				SqlParameter[] p_SqlParams = {
											 new SqlParameter("@RecorderID", SqlDbType.Int, 4),
											 new SqlParameter("@WFOccTime", SqlDbType.DateTime, 8),
											 new SqlParameter("@WFLastAccessTime", SqlDbType.DateTime, 8),
											 new SqlParameter("@WFOccurTimeDevice", SqlDbType.DateTime, 8),
											 new SqlParameter("@TimeOfFirstPoint", SqlDbType.DateTime, 8),
											 new SqlParameter("@DeviceID", SqlDbType.Int,4),
											 new SqlParameter("@ItemName", SqlDbType.VarChar,50),
											 new SqlParameter("@NumberOfSamples", SqlDbType.Int, 4),
											 new SqlParameter("@SampleFrequency", SqlDbType.Float, 8),
											 new SqlParameter("@Scale", SqlDbType.Float, 8),
											 new SqlParameter("@SampleValues", SqlDbType.Text),
											 new SqlParameter("@Reserved1", SqlDbType.Int, 4),
											 new SqlParameter("@Reserved2", SqlDbType.Int, 4),
											 new SqlParameter("@Reserved3", SqlDbType.Int, 4),
											 new SqlParameter("@Reserved4", SqlDbType.Int, 4),
											 new SqlParameter("@Offset", SqlDbType.Int, 4),
											 new SqlParameter("@Counter", SqlDbType.Int, 4, "Counter")
										 };

				p_SqlParams[0].SourceColumn = "RecorderID";
				p_SqlParams[1].SourceColumn = "WFOccTime";
				p_SqlParams[2].SourceColumn = "WFLastAccessTime";
				p_SqlParams[3].SourceColumn = "WFOccurTimeDevice";
				p_SqlParams[4].SourceColumn = "TimeOfFirstPoint";
				p_SqlParams[5].SourceColumn = "DeviceID";
				p_SqlParams[6].SourceColumn = "ItemName";
				p_SqlParams[7].SourceColumn = "NumberOfSamples";
				p_SqlParams[8].SourceColumn = "SampleFrequency";
				p_SqlParams[9].SourceColumn = "Scale";
				p_SqlParams[10].SourceColumn = "SampleValues";
				p_SqlParams[11].SourceColumn = "Reserved1";
				p_SqlParams[12].SourceColumn = "Reserved2";
				p_SqlParams[13].SourceColumn = "Reserved3";
				p_SqlParams[14].SourceColumn = "Reserved4";
				p_SqlParams[15].SourceColumn = "Offset";
				p_SqlParams[16].SourceColumn = "Counter";

				// Returns the DAO's result unchanged. Unlike SetWFRecCounters, no result value is
				// treated as failure here.
				nRet = m_DAO.RunSP( i_dsLogData, "sp_Add_Waveforms", p_SqlParams, 1, (SqlTransaction)null);
			}
			catch( Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
			return nRet;
		}
    }
}
