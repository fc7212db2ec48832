/*
 * Reads and writes device register records, register lists, virtual-device registers and trend
 * definitions by calling named stored procedures through one DAO instance. Reads return either a
 * SqlDataReader, which keeps its connection open until the caller closes it, or a DataSet filled
 * with a DataTableMapping. Writes either pass scalar parameter values or hand over a built
 * DataTable whose columns feed the parameters through their source-column names. The multi-step
 * writes share one SqlTransaction taken from the DAO and commit only after every step, and where a
 * write checks the procedure's return, -1 is turned into an exception. Most failure paths write
 * the exception text to the event log under DBMgr.Source before rethrowing.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA.DAL 
{
	/// <summary>
	/// Deriving from MarshalByRefObject lets a caller in another application domain use an instance
	/// through a remoting proxy rather than a serialized copy, so the DAO calls run where the
	/// object was created.
	/// </summary>
	public class Registers : MarshalByRefObject
	{
		/// <summary>
		/// Created once in the constructor and shared by every method; transactions begun on it are
		/// passed back into its own RunSP, CommitTransaction and RollBackTransaction calls.
		/// </summary>
		private DAO m_DAO = null;

		/// <summary>
		/// Constructor for Registers.
		/// </summary>
		public Registers()
		{
			m_DAO = new DAO ();
		}

		/// <summary>
		/// Counts the SEA_DevRegisters rows for the device with a scalar COUNT query built as text;
		/// a device with no registers yields 0.
		/// </summary>
		public int GetRegisterCount (ClientSecPerms i_oClientSecPerms, int i_nDevID)
		{
			try
			{
				string strGetRegCount = "select count(*) from "
					+ "SEA_DevRegisters where DeviceID = " + i_nDevID.ToString ();
				return Convert.ToInt32 (m_DAO.RunScalar (strGetRegCount));
			}
			catch (Exception e)
			{
				// Logs the full exception text, including its stack trace, then rethrows; the
				// methods below follow the same pattern.
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
		}
	
		/// <summary>
		/// Add the registers of the specified device.
		/// </summary>
		/// <param name="i_oClientSecPerms">The ClientSecPerms Info.</param>
		/// <param name="i_nDevID">represents the device ID.</param>		
		
		public void AddRegisterInfo (ClientSecPerms i_oClientSecPerms, 
			int i_nDevID)
		{
			try
			{
				int nReturnValue = 0;
	
				SqlParameter [] aParams = new SqlParameter[]
					{
						new SqlParameter("@nDevID",
							SqlDbType.Int,4)};
				aParams[0].Value = i_nDevID;

				// sp_Add_DT_Registers receives only the device ID, and only a return of -1 is
				// treated as failure; any other value passes.
				nReturnValue = m_DAO.RunSP  ("sp_Add_DT_Registers", aParams );
		
		
				if(nReturnValue == -1)
				{
					throw new Exception ("operation Failed in SPROC");
				}	
			}
			catch (Exception e)
			{
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
		}
			
		/// <summary>
		/// Delete the specified registers of the device.
		/// </summary>
		/// <param name="i_oClientSecPerms">The ClientSecPerms Info.</param>
		/// <param name="i_nDevID">represents the device ID.</param>
		/// <param name="i_aRegIDs">represents the list of register ids 
		///				to be deleted.</param>
		
		public void DeleteRegisterInfo (ClientSecPerms i_oClientSecPerms, 
			int i_nDevID, ArrayList i_aRegIDs)
		{
			try
			{
				// Builds one row per register ID, each paired with the same device ID, so the
				// procedure's parameters can be fed from the rows; an empty list produces an empty
				// table.
				DataSet ds = new DataSet();
				DataTable table = new DataTable();
				table.Columns.Add("RegID");
				table.Columns.Add("DevID");
				ds.Tables.Add(table);
				for (int i = 0; i < i_aRegIDs.Count; i ++)
				{
					DataRow row;			
					row = table.NewRow();
					row ["RegID"] = i_aRegIDs[i];
					row ["DevID"] = i_nDevID;
					ds.Tables[0].Rows.Add(row);				
				}
				
				// The fourth constructor argument names the source column, which is how each row's
				// DevID and RegID reach the procedure instead of a fixed Value.
				SqlParameter [] aParams = new SqlParameter[]
					{
						new SqlParameter("@nDevID",
						SqlDbType.Int,4,"DevID"),
						new SqlParameter("@nRegID",
						SqlDbType.Int,4, "RegID")
					};

				// The table is renamed to SEA_DevRegisters before RunSP receives the DataSet, as
				// SetRegs also does.
				ds.Tables[0].TableName = "SEA_DevRegisters";
				m_DAO.RunSP (ds, "sp_Delete_Registers", aParams, 3, null);
			}
			catch (Exception e)
			{
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Available for specified or all Registers in SEA_RegList table
		/// depending on the requested input parameters.
		/// </summary>
		/// <param name="i_oClientSecPerms">The ClientSecPerms Info.</param>
		/// <param name="i_nDevID">represents the device ID.</param>
		/// <param name="i_aRegIDs">represents the register ids 
		/// to be checked.</param>
		/// <returns>A SqlDataReader with the registers
		///	based on the requested inputs: if i_aRegIDs
		///	is passed all the specified device registers will 
		///	be available, else all the registers for this 
		///	device will be returned.</returns>

		public SqlDataReader GetRegisterInfo (ClientSecPerms i_oClientSecPerms, 
			int i_nDevID, ArrayList i_aRegIDs) 
		{
			DataSet ds = new DataSet();

			SqlDataReader sqldrReg = null;
			try
			{
				// A non-null list, even an empty one, takes the temp-table path; only null falls
				// back to every register of the device through sp_GetAllRegInfo.
				if (i_aRegIDs != null)
				{
					DataTable table = new DataTable();
					table.Columns.Add("RegID");
					table.Columns.Add("DevID");
					ds.Tables.Add(table);

					for (int i = 0; i < i_aRegIDs.Count; i ++)
					{
						DataRow row;			
						row = table.NewRow();
						row ["DevID"] = i_nDevID;
						row ["RegID"] = i_aRegIDs[i];
						ds.Tables[0].Rows.Add(row);				
					}

					SqlParameter [] aParams_InsertTemp = new SqlParameter[]
						{
							new SqlParameter("@nCol1ID",
							SqlDbType.Int,4, "DevID"),
							new SqlParameter("@nCol2ID",
							SqlDbType.Int,4, "RegID")
						};

					// Order matters: the temp table is emptied, then filled with the DevID and
					// RegID pairs, and sp_GetRegisterInfo is called with no parameters, so the
					// register list reaches it only through the rows sp_InsertToTemp has just
					// written. The three calls are not wrapped in a transaction.
					m_DAO.RunSP ("sp_DeleteTemp", null);
					m_DAO.RunSP (ds, "sp_InsertToTemp", aParams_InsertTemp, (int) CommandType.Text, null);
				
					m_DAO.RunSP ("sp_GetRegisterInfo", null, ref sqldrReg);
				}
				else
				{
					SqlParameter [] aParams = new SqlParameter[]
						{
							new SqlParameter("@nDevID",
							SqlDbType.Int, 4)
						};

					aParams[0].Value =  i_nDevID;

					m_DAO.RunSP ("sp_GetAllRegInfo", aParams, ref sqldrReg);
				}
			}
			catch (Exception e)
			{
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}	

			// The reader is left open for the caller, who must close it to release its connection;
			// on failure the method throws rather than returning null.
			return sqldrReg;
		}
		
		/// <summary>
		/// Available for specified or all Registers in SEA_RegList table
		/// depending on the requested input parameters.
		/// </summary>
		/// <param name="i_oClientSecPerms">The ClientSecPerms Info.</param>
		/// <param name="i_nDevID">represents the device ID.</param>
		/// <param name="i_aRegIDs">represents the register ids 
		/// to be checked.</param>
		/// <returns>A DataSet with the registers
		///	based on the requested inputs: if i_aRegIDs
		///	is passed all the specified device registers will 
		///	be available, else all the registers for this 
		///	device will be returned.</returns>
		
		public DataSet GetRegisterInfoDS (ClientSecPerms i_oClientSecPerms, 
			int i_nDevID, ArrayList i_aRegIDs) 
		{
			// Same selection as GetRegisterInfo, but the rows are filled into a new DataSet, with
			// the mapping handed to the DAO pairing SEA_DevRegisters with tblRegInfo.
			DataSet dsResults = new DataSet();
		
			DataSet DS = new DataSet();
			try
			{
				DataTableMapping mapping = new DataTableMapping ("SEA_DevRegisters","tblRegInfo"); 
				if (i_aRegIDs != null)
				{
					DataTable table = new DataTable();
					table.Columns.Add("RegID");
					table.Columns.Add("DevID");
					DS.Tables.Add(table);

					// prepare the input list
					for (int i = 0; i < i_aRegIDs.Count; i ++)
					{
						DataRow row;			
						row = table.NewRow();
						row ["DevID"] = i_nDevID;
						row ["RegID"] = i_aRegIDs[i];
						DS.Tables[0].Rows.Add(row);				
					}

					SqlParameter [] aParams_InsertTemp = new SqlParameter[]
						{
							new SqlParameter("@nCol1ID",
							SqlDbType.Int,4, "DevID"),
							new SqlParameter("@nCol2ID",
							SqlDbType.Int,4, "RegID")
						};

					m_DAO.RunSP ("sp_DeleteTemp", null);
					m_DAO.RunSP (DS, "sp_InsertToTemp", aParams_InsertTemp, (int) CommandType.Text, null);
				
					m_DAO.RunSP ("sp_GetRegisterInfo", null, mapping, dsResults);
					// Only the list branch names the DataSet dsRegInfo; the sp_GetAllRegInfo
					// branch leaves the default name.
					dsResults.DataSetName = "dsRegInfo";
				}
				else
				{
					SqlParameter [] aParams = new SqlParameter[]
						{
							new SqlParameter("@nDevID",
							SqlDbType.Int, 4)
						};

					aParams[0].Value =  i_nDevID;

					m_DAO.RunSP ("sp_GetAllRegInfo", aParams, mapping, dsResults);
				}
			}
			catch (Exception e)
			{
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}	

			return dsResults;
		}	
		
		/// <summary>
		/// Get the registers of the DeviceType from the SEA_DevRegisters table.
		/// </summary>
		/// <param name="i_oClientSecPerms">The ClientSecPerms Info.</param>
		/// <param name="i_nDevTypeID">represents the device type ID</param>
		
		public SqlDataReader GetDeviceTypeRegisterList (
			ClientSecPerms i_oClientSecPerms, int i_nDevTypeID)
		{
			SqlDataReader sqldrRegList = null;
			
			try
			{
				// Passes 1000 as the category, the same value GetRegisterList sends as @Type when
				// no category is given.
				sqldrRegList = GetDTRegList (i_oClientSecPerms, i_nDevTypeID, 1000);
			}
			catch (Exception e)
			{
				// Clearing the local has no effect on the caller because the exception is
				// rethrown; GetDTRegList has already logged the same exception, so it appears
				// twice in the event log.
				sqldrRegList = null;
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
			
			return sqldrRegList;
		}
	
		/// <summary>
		/// Get the registers of the DeviceType by Category ID from the SEA_DevRegisters table.
		/// </summary>
		/// <param name="i_oClientSecPerms">The ClientSecPerms Info.</param>
		/// <param name="i_nDevTypeID">represents the device type ID</param>
		
		public SqlDataReader GetDeviceTypeRegisterList (
			ClientSecPerms i_oClientSecPerms, int i_nDevTypeID, int i_nCategoryID)
		{
			SqlDataReader sqldrRegList = null;
			
			try
			{
				sqldrRegList = GetDTRegList (i_oClientSecPerms, i_nDevTypeID, i_nCategoryID);
			}
			catch (Exception e)
			{
				sqldrRegList = null;
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
			
			return sqldrRegList;
		}

		private SqlDataReader GetDTRegList (ClientSecPerms i_oClientSecPerms, 
			int i_nDevTypeID, int i_nCategoryID)
		{
			SqlDataReader sqldrRegList = null;
			try
			{
				SqlParameter [] aParams_GetRegList = new SqlParameter[]
					{
						new SqlParameter("@DevTypeID",
						SqlDbType.Int,4),	// DevTypeID
						new SqlParameter("@CategoryID",
						SqlDbType.Int,4)	// CategoryID
					};
				aParams_GetRegList[0].Value = i_nDevTypeID;
				aParams_GetRegList[1].Value = i_nCategoryID;
	
				m_DAO.RunSP ("sp_GetDTReglist", aParams_GetRegList, ref sqldrRegList);
			}
			catch (Exception e)
			{
				sqldrRegList = null;
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
			
			return sqldrRegList;
		}
		
		public SqlDataReader GetRegisterList (ClientSecPerms i_oClientSecPerms, 
			int i_nDevID)
		{
			SqlDataReader sqldrRegList = null;
			
			try
			{
				SqlParameter [] aParams_GetRegList = new SqlParameter[]
					{
						new SqlParameter("@DevID",
						SqlDbType.Int,4),
						new SqlParameter("@Type",
						SqlDbType.Int,4)
					};
				aParams_GetRegList[0].Value = i_nDevID;
				aParams_GetRegList[1].Value = 1000;
	
				m_DAO.RunSP ("sp_GetRegList", aParams_GetRegList, ref sqldrRegList);
			}
			catch (Exception e)
			{
				sqldrRegList = null;
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
			
			return sqldrRegList;
		}
		public DataSet GetRegisterListDS (ClientSecPerms i_oClientSecPerms, 
			int i_nDevID)
		{
			DataSet dsResults = new DataSet();
			
			try
			{
				DataTableMapping mapping = new DataTableMapping ("SEA_DevRegisters", "Reg"); 
				SqlParameter [] aParams_GetRegList = new SqlParameter[]
					{
						new SqlParameter("@DevID",
						SqlDbType.Int,4),
						new SqlParameter("@Type",
						SqlDbType.Int,4)
					};
				aParams_GetRegList[0].Value = i_nDevID;
				aParams_GetRegList[1].Value = 1000;
	
				m_DAO.RunSP ("sp_GetRegList", aParams_GetRegList, mapping, dsResults);
				dsResults.DataSetName = "RegList";
				
			}
			catch (Exception e)
			{
				dsResults = null;
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
			
			return dsResults;
		}
		public DataSet GetRegisterListDS (ClientSecPerms i_oClientSecPerms, 
			int i_nDevID, int i_nCategoryID)
		{
			DataSet dsResults = new DataSet();
			
			try
			{
				DataTableMapping mapping = new DataTableMapping ("SEA_DevRegisters", "Reg"); 
				SqlParameter [] aParams_GetRegList = new SqlParameter[]
					{
						new SqlParameter("@DevID",
						SqlDbType.Int,4),
						new SqlParameter("@Type",
						SqlDbType.Int,4)
					};
				aParams_GetRegList[0].Value = i_nDevID;
				aParams_GetRegList[1].Value = i_nCategoryID;
	
				m_DAO.RunSP ("sp_GetRegList", aParams_GetRegList, mapping, dsResults);
				dsResults.DataSetName = "RegList";
				
			}
			catch (Exception e)
			{
				dsResults = null;
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}			
			return dsResults;
		}

		public SqlDataReader GetRegisterList (
			ClientSecPerms i_oClientSecPerms, int i_nDevID, int i_nCategoryID)
		{
			SqlDataReader sqldrRegList = null;
			
			try
			{
				SqlParameter [] aParams_GetRegList = new SqlParameter[]
					{
						new SqlParameter("@DevID",
						SqlDbType.Int,4),
						new SqlParameter("@Type",
						SqlDbType.Int,4)
					};
				aParams_GetRegList[0].Value = i_nDevID;
				aParams_GetRegList[1].Value = i_nCategoryID;
	
				m_DAO.RunSP ("sp_GetRegList", aParams_GetRegList, ref sqldrRegList);
			}
			catch (Exception e)
			{
				sqldrRegList = null;
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
			
			return sqldrRegList;
		}

		/// <summary>
		/// Reads the device's custom registers from sp_GetCustomRegs; the open reader belongs to
		/// the caller.
		/// </summary>
		public SqlDataReader GetCustomRegisterList (
			ClientSecPerms i_oClientSecPerms, int i_nDevID)
		{
			SqlDataReader sqldrRegList = null;
			
			try
			{
				SqlParameter [] aParams_GetRegList = new SqlParameter[]
					{
						new SqlParameter("@DevID",
						SqlDbType.Int,4)		// Device ID
					};
				aParams_GetRegList[0].Value = i_nDevID;
				m_DAO.RunSP ("sp_GetCustomRegs", aParams_GetRegList, ref sqldrRegList);
			}
			catch (Exception e)
			{
				sqldrRegList = null;
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
			
			return sqldrRegList;
		}
		/// <summary>
		/// Same shape as GetCustomRegisterList, but calls sp_GetNameableRegs.
		/// </summary>
		public SqlDataReader GetNameableRegisterList (
			ClientSecPerms i_oClientSecPerms, int i_nDevID)
		{
			SqlDataReader sqldrRegList = null;
			
			try
			{
				SqlParameter [] aParams_GetRegList = new SqlParameter[]
					{
						new SqlParameter("@DevID",
						SqlDbType.Int,4)		// Device ID
					};
				aParams_GetRegList[0].Value = i_nDevID;
				m_DAO.RunSP ("sp_GetNameableRegs", aParams_GetRegList, ref sqldrRegList);
			}
			catch (Exception e)
			{
				sqldrRegList = null;
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
			
			return sqldrRegList;
		}

		public void SetCustomRegister (ClientSecPerms i_oClientSecPerms, 
			int i_nDevID, int i_RegID, string s_Name, float f_Scale, float f_Offset)
		{
			SqlTransaction Trans = null;
			try
			{
				SqlParameter [] aParams = new SqlParameter[]
					{
						new SqlParameter("@DevID",
						SqlDbType.Int,4),		
						new SqlParameter("@RegID",
						SqlDbType.Int,4),	
						new SqlParameter("@Name",
						SqlDbType.VarChar, 80),	
						new SqlParameter("@Scale",
						SqlDbType.Real, 4),	
						new SqlParameter("@Offset",
						SqlDbType.Real, 4)		
					};

				aParams[0].Value = i_nDevID;
				aParams[1].Value = i_RegID;
				aParams[2].Value = s_Name;
				aParams[3].Value = f_Scale;
				aParams[4].Value = f_Offset;

				Trans = m_DAO.BeginTransaction();
				int Result = m_DAO.RunSP ("sp_SetCustomReg", aParams, Trans);

				// A -1 from the procedure rolls back and then throws; the catch below receives
				// that same exception.
				if (Result == -1)
				{
					m_DAO.RollBackTransaction (Trans);
					throw new System.Exception ("Wrong input parameters");
				}
	
				m_DAO.CommitTransaction (Trans);
			}
			catch (Exception e)
			{
				// After a commit or rollback SqlTransaction.Connection returns null, so this check
				// skips a second rollback when the -1 branch has already rolled back, and Trans is
				// still null if the failure came before BeginTransaction.
				if (Trans != null && Trans.Connection != null)
					m_DAO.RollBackTransaction (Trans);
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
		}
		
		public DataSet GetMinMaxRegs (ClientSecPerms i_oClientSecPerms, 
			int i_nDevID)
		{
			
			DataSet dsResults = new DataSet();
			
			try
			{
				DataTableMapping mapping = new DataTableMapping ("SEA_DevRegisters", "Regs"); 
				SqlParameter [] aParams_GetRegList = new SqlParameter[]
					{
						new SqlParameter("@DevID",
						SqlDbType.Int,4),
						new SqlParameter("@Type",
						SqlDbType.Int,4)
					};
				aParams_GetRegList[0].Value = i_nDevID;
				aParams_GetRegList[1].Value = 1001;
	
				m_DAO.RunSP ("sp_GetRegList", aParams_GetRegList, mapping, dsResults);
				dsResults.DataSetName = "Regs";
				
			}
			catch (Exception e)
			{
				dsResults = null;
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}			
			return dsResults;
		}
		public DataSet GetRTRegs (ClientSecPerms i_oClientSecPerms, 
			int i_nDevID)
		{
			
			DataSet dsResults = new DataSet();
			
			try
			{
				DataTableMapping mapping = new DataTableMapping ("SEA_DevRegisters", "Regs"); 
				SqlParameter [] aParams = new SqlParameter[]
					{
						new SqlParameter("@DevID",
						SqlDbType.Int,4),		
						new SqlParameter("@Type",
						SqlDbType.Int,4)		
					};
				aParams[0].Value = i_nDevID;
				aParams[1].Value = 1002;
	
				m_DAO.RunSP ("sp_GetRegList", aParams, mapping, dsResults);
				dsResults.DataSetName = "Regs";
				
			}
			catch (Exception e)
			{
				dsResults = null;
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}			
			return dsResults;
		}
		public DataSet GetSDRegs (ClientSecPerms i_oClientSecPerms, 
			int i_nDevID)
		{
			
			DataSet dsResults = new DataSet();
			
			try
			{
				DataTableMapping mapping = new DataTableMapping ("SEA_DevRegisters", "Regs"); 
				SqlParameter [] aParams_GetRegList = new SqlParameter[]
					{
						new SqlParameter("@DevID",
						SqlDbType.Int,4),
						new SqlParameter("@Type",
						SqlDbType.Int,4)
					};
				aParams_GetRegList[0].Value = i_nDevID;
				aParams_GetRegList[1].Value = 1003;
	
				m_DAO.RunSP ("sp_GetRegList", aParams_GetRegList, mapping, dsResults);
				dsResults.DataSetName = "Regs";
				
			}
			catch (Exception e)
			{
				dsResults = null;
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}			
			return dsResults;
		}
		
		/// <summary>
		/// Replaces the registers marked for one type on a device in two passes inside one
		/// transaction: every register currently listed for the type goes to sp_SetRegisterList
		/// with Value false, then every row of i_ds goes with Value true. For example, if registers
		/// 5 and 7 are current and i_ds holds 7 and 9, the procedure first receives 5 and 7 with
		/// false, then 7 and 9 with true, leaving 7 and 9 set.
		/// </summary>
		private void SetRegs (ClientSecPerms i_oClientSecPerms, int i_nType, 
			int i_nDevID, DataSet i_ds)
		{
			SqlTransaction Trans = null;
			try
			{
				int i,Count;
				//Get current list values and delete associations for rows existing in the i_ds:
				DataSet ds=null;
				// Only 1001 and 1002 have a read case. The current list is read before the
				// transaction begins, so that read is outside it.
				switch(i_nType)
				{
					case 1002:
						ds = GetRTRegs(i_oClientSecPerms,i_nDevID);
						break;
					case 1001:
						ds = GetMinMaxRegs(i_oClientSecPerms,i_nDevID);
						break;
				}
				// Remove throws if the column is absent, so the getter's result must include
				// RegName; the Type, DevID and Value columns the parameters bind to are then added
				// as Int32, Int32 and Boolean.
				ds.Tables[0].Columns.Remove("RegName");
				ds.Tables[0].Columns.Add("Type", Type.GetType("System.Int32"));
				ds.Tables[0].Columns.Add("DevID", Type.GetType("System.Int32"));
				ds.Tables[0].Columns.Add("Value", Type.GetType("System.Boolean"));
				for (int j = 0; j < ds.Tables[0].Rows.Count; j ++)
				{
					ds.Tables[0].Rows[j]["Type"] = i_nType;
					ds.Tables[0].Rows[j]["DevID"] = i_nDevID;
					ds.Tables[0].Rows[j]["Value"] = false;
				}
				//Set commands for delete association
				SqlParameter [] aParams = new SqlParameter[]
					{
						new SqlParameter("@Type",
						SqlDbType.Int,4,"Type"),
						new SqlParameter("@DevID",
						SqlDbType.Int,4,"DevID"),	
						new SqlParameter("@RegID",
						SqlDbType.Int,4,"RegID"),
						new SqlParameter("@Value",
						SqlDbType.Bit,4,"Value")
					};
				Count = ds.Tables[0].Rows.Count;
				Trans = m_DAO.BeginTransaction();
				
				ds.Tables[0].TableName = "SEA_DevRegisters";
				// A device with no current registers of this type skips the clearing pass.
				if ( Count != 0 )
				{
					//Run Delete association
					i = m_DAO.RunSP (ds, "sp_SetRegisterList", aParams, 2, Trans);
					if (i == -1)
					{
						throw new System.Exception ("Wrong input parameters");
					}
				}
				//Add and Associate Tags
				Count = i_ds.Tables[0].Rows.Count;

				// The caller's DataSet is changed in place: these columns are added to its first
				// table and it is renamed, so the same DataSet cannot be passed here twice, since
				// adding an existing column name throws.
				i_ds.Tables[0].Columns.Add("Type", Type.GetType ("System.Int32"));
				i_ds.Tables[0].Columns.Add("DevID", Type.GetType ("System.Int32"));
				i_ds.Tables[0].Columns.Add("Value", Type.GetType ("System.Boolean"));
				for (int j = 0; j < i_ds.Tables[0].Rows.Count; j ++)
				{
					i_ds.Tables[0].Rows[j]["Type"] = i_nType;
					i_ds.Tables[0].Rows[j]["DevID"] = i_nDevID;
					i_ds.Tables[0].Rows[j]["Value"] = true;
				}
				
				i_ds.Tables[0].TableName = "SEA_DevRegisters";
				if ( Count != 0 )
				{
					//Run insert and associate tags
					i = m_DAO.RunSP (i_ds, "sp_SetRegisterList", aParams, 2, Trans);
					if (i == -1)
					{
						throw new System.Exception ("Wrong input parameters");
					}
				}
				// Commit comes only after both passes; any exception, including a -1 from either
				// pass, rolls both back in the catch.
				m_DAO.CommitTransaction (Trans);
			}
			catch (Exception e)
			{
				m_DAO.RollBackTransaction (Trans);
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
		}
		/// <summary>
		/// Runs SetRegs for type 1002, the list GetRTRegs reads.
		/// </summary>
		public void SetRTRegs (ClientSecPerms i_oClientSecPerms, 
			int i_nDevID, DataSet i_ds)
		{
			SetRegs(i_oClientSecPerms, 1002, i_nDevID, i_ds);
		}

		/// <summary>
		/// Runs SetRegs for type 1001, the list GetMinMaxRegs reads.
		/// </summary>
		public void SetMinMaxRegs (ClientSecPerms i_oClientSecPerms, 
			int i_nDevID, DataSet i_ds)
		{
			SetRegs(i_oClientSecPerms, 1001, i_nDevID, i_ds);
		}

		/// <summary>
		/// Fills the register categories from sp_EGetRegisterCategories with no parameters, mapping
		/// SEA_ERegCats to Reg.
		/// </summary>
		public DataSet GetRegisterCategories(ClientSecPerms i_oClientSecPerms)
		{
			DataSet dsResults = new DataSet();
					
				try
				{
					DataTableMapping mapping = new DataTableMapping ("SEA_ERegCats","Reg"); 
					
					m_DAO.RunSP ("sp_EGetRegisterCategories", null, mapping, dsResults);
					// To set a specific name to the result set table
					dsResults.DataSetName = "RegisterCatergoryList";
				}
			catch (Exception e)
			{
				dsResults = null;
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
			
			return dsResults;
		}

		public DataSet GetVirtualDeviceRegs (ClientSecPerms i_oClientSecPerms, int i_nDevID)
		{
			DataSet dsResults = new DataSet();

			try
			{
				SqlParameter [] aParams = new SqlParameter[]
					{
						new SqlParameter("@DevID",
						SqlDbType.Int,4)
					};
				aParams[0].Value = i_nDevID;
				
				// The procedure must return two result sets: the first becomes tblVDRegisters and
				// the second tblVDComponentList; indexing Tables[1] throws if only one comes back.
				m_DAO.RunSP("sp_GetVDRegisters", aParams, null, dsResults);
				dsResults.DataSetName = "dsVirtualDeviceRegList";
				dsResults.Tables[0].TableName = "tblVDRegisters";
				dsResults.Tables[1].TableName = "tblVDComponentList";

				// The relation makes each component row a child of the register row with the same
				// VDRegisterID; it also adds a unique constraint on the parent column and a
				// foreign-key constraint on the child, so a component whose VDRegisterID has no
				// matching register makes this call throw.
				dsResults.Relations.Add(dsResults.Tables[0].Columns["VDRegisterID"],
					dsResults.Tables[1].Columns["VDRegisterID"]);
			}

			catch (Exception e)
			{
				dsResults = null;
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}

			return dsResults;
		}

		public void AddVirtualDeviceRegs(ClientSecPerms i_oClientSecPerms, ref DataSet i_ds)
		{
			SetVirtualDeviceRegs(i_oClientSecPerms, ref i_ds, 1);
		}

		public void UpdateVirtualDeviceRegs(ClientSecPerms i_oClientSecPerms, ref DataSet i_ds)
		{
			SetVirtualDeviceRegs(i_oClientSecPerms, ref i_ds, 2);
		}

		/// <summary>
		/// Writes the virtual registers in tblVDRegisters, then their components in
		/// tblVDComponentList, under one transaction, so a failure in either step rolls back both.
		/// The input must contain a non-empty tblVDRegisters table, and tblVDComponentList is read
		/// by name for the second step.
		/// </summary>
		private void SetVirtualDeviceRegs(ClientSecPerms i_oClientSecPerms, ref DataSet i_ds, int i_nType)
		{
			SqlTransaction Trans = null;
			try
			{
				int nReturnValue = 0;
				// A null DataSet, a missing table or zero rows are rejected before any transaction
				// opens.
				if (i_ds == null || i_ds.Tables["tblVDRegisters"] == null || i_ds.Tables["tblVDRegisters"].Rows.Count== 0)
				{
					Exception ex =  new System.Exception ("Wrong input parameters");
					throw ex;
				}
			
				Trans = m_DAO.BeginTransaction();
				SqlParameter [] sqlparamVDRegisters = new SqlParameter[]
					{
						new SqlParameter("@VDRegisterID",
						SqlDbType.Int,4),
						new SqlParameter("@DeviceID",
						SqlDbType.Int,4),	// DeviceID
						new SqlParameter("@VDRegisterName",
						SqlDbType.VarChar,25),
						new SqlParameter("@DDEName",
						SqlDbType.VarChar,25),
						new SqlParameter("@DataTypeID",
						SqlDbType.Int,4),
						new SqlParameter("@Insert",
						SqlDbType.Bit,1),	// InSert
						new SqlParameter("@temp",
						SqlDbType.Bit,1)
					};	


				// @Insert gets a fixed Value rather than a source column, so every row in the
				// batch is sent with the same flag; a mode other than 1 or 2 leaves it unset.
				switch(i_nType)
				{
					case 1:
						sqlparamVDRegisters[5].Value = true;
						break;
					case 2:
						sqlparamVDRegisters[5].Value = false;
						break;
				}
				DataTableMapping mapping = new DataTableMapping ("SEA_DevRegisters","tblVDRegisters"); 

				// The other five parameters take their values row by row from these columns of
				// tblVDRegisters.
				sqlparamVDRegisters[0].SourceColumn = "VDRegisterID";
				sqlparamVDRegisters[1].SourceColumn = "DeviceID";
				sqlparamVDRegisters[2].SourceColumn = "VDRegisterName";
				sqlparamVDRegisters[3].SourceColumn = "DDEName";
				sqlparamVDRegisters[4].SourceColumn = "DataTypeID";
				sqlparamVDRegisters[6] = null;
			
				nReturnValue = m_DAO.RunSP(i_ds, i_ds.Tables["tblVDRegisters"], "sp_Set_MLRegisters", sqlparamVDRegisters, (int) CommandType.Text, Trans);
				if(nReturnValue == -1)
				{
					throw new Exception ("operation Failed in SPROC");
				}
				
				// The array is cleared and refilled with seven new parameters for the component
				// procedure; the earlier parameter objects are not reused.
				Array.Clear (sqlparamVDRegisters, 0, sqlparamVDRegisters.GetLength (0));	
					
				sqlparamVDRegisters [0] = new SqlParameter ("@Sequence", SqlDbType.Int, 4);
				sqlparamVDRegisters [1] = new SqlParameter ("@VDRegisterID", SqlDbType.Int, 4);
				sqlparamVDRegisters [2] = new SqlParameter ("@VDeviceID", SqlDbType.Int, 4);
				sqlparamVDRegisters [3] = new SqlParameter ("@OperatorID", SqlDbType.Int, 4);
				sqlparamVDRegisters [4] = new SqlParameter ("@Constant", SqlDbType.Real, 4);
				sqlparamVDRegisters [5] = new SqlParameter ("@RealDeviceID", SqlDbType.Int, 4);
				sqlparamVDRegisters [6] = new SqlParameter ("@RealRegID", SqlDbType.Int, 4);

				mapping = new DataTableMapping ("SEA_MLComponents","tblVDComponentList");

				// for MLComponents
				sqlparamVDRegisters [0].SourceColumn = "Sequence";
				sqlparamVDRegisters [1].SourceColumn = "VDRegisterID";
				sqlparamVDRegisters [2].SourceColumn = "VDeviceID";
				sqlparamVDRegisters [3].SourceColumn = "OperatorID";
				sqlparamVDRegisters [4].SourceColumn = "Constant";
				// The component's real device and register IDs come from the DeviceID and
				// RegisterID columns, so tblVDComponentList must carry those names, not
				// RealDeviceID and RealRegID.
				sqlparamVDRegisters [5].SourceColumn = "DeviceID";
				sqlparamVDRegisters [6].SourceColumn = "RegisterID";

				nReturnValue = m_DAO.RunSP(i_ds, i_ds.Tables["tblVDComponentList"], "sp_Set_MLComponents", sqlparamVDRegisters, (int) CommandType.Text, Trans);

				if(nReturnValue == -1)
				{
					throw new Exception ("operation Failed in SPROC");
				}	

				m_DAO.CommitTransaction (Trans);
			}

			catch (Exception e)
			{
				m_DAO.RollBackTransaction (Trans);
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Builds one row per virtual register ID with the same device ID and hands the table to
		/// sp_Delete_MLRegisters with a null transaction; an empty list produces an empty table.
		/// </summary>
		public void DeleteVirtualDeviceRegs(
			ClientSecPerms i_oClientSecPerms, 
			int i_nDeviceID, ArrayList i_aRegID)
		{
			try
			{
				DataSet ds = new DataSet();
				DataTable table = new DataTable();
				table.Columns.Add("VDRegisterID");
				table.Columns.Add("DeviceID");
				ds.Tables.Add(table);
				for (int i = 0; i < i_aRegID.Count; i ++)
				{
					DataRow row;			
					row = table.NewRow();
					row ["VDRegisterID"] = i_aRegID[i];
					row ["DeviceID"] = i_nDeviceID;
					ds.Tables[0].Rows.Add(row);				
				}
				
				SqlParameter [] aParams = new SqlParameter[]
					{
						new SqlParameter("@VDRegisterID",
						SqlDbType.Int,4,"VDRegisterID"),
						new SqlParameter("@DeviceID",
						SqlDbType.Int,4, "DeviceID")
					};
				aParams[0].SourceColumn = "VDRegisterID";
				aParams[1].SourceColumn = "DeviceID";

				m_DAO.RunSP (ds, "sp_Delete_MLRegisters", aParams, 3, null);
			}
			catch (Exception e)
			{
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
		}
		
		public void AddRTTrend (ClientSecPerms i_oClientSecPerms, ref DataSet i_ds)
		{
			// The transaction is begun before the try, so a failure to begin is not logged here;
			// SetRTTrend and SetTrendRegisters run on it, and it is committed only if both
			// succeed.
			SqlTransaction Trans = m_DAO.BeginTransaction();
			try
			{
				SetRTTrend(ref i_ds, Trans);
				m_DAO.CommitTransaction(Trans);
			}
			catch(Exception e)
			{
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				m_DAO.RollBackTransaction(Trans);
				throw e;
			}
		}

		/// <summary>
		/// Writes the trend header from the first row's TrendID and TrendName, so i_ds must hold at
		/// least one row, and later rows' header values are not sent. The procedure's return value
		/// becomes the trend ID and is written into TrendID on every row before the rows are sent
		/// as the trend's registers.
		/// </summary>
		private void SetRTTrend(ref DataSet i_ds, SqlTransaction i_Trans)
		{
			try
			{
				if (i_Trans == null)
					i_Trans = m_DAO.BeginTransaction();
				SqlParameter [] aParams = {new SqlParameter("@TrendID", SqlDbType.Int, 25), 
											  new SqlParameter("@TrendName", SqlDbType.VarChar, 25)}; 
				aParams[0].Value = i_ds.Tables[0].Rows[0]["TrendID"];
				aParams[1].Value = i_ds.Tables[0].Rows[0]["TrendName"];
				int i = m_DAO.RunSP("sp_Set_RTTrend", aParams, i_Trans);
				if (i == -1)
				{
					throw new Exception ("operation Failed in SPROC");
				}
				// For example, if sp_Set_RTTrend returns 42, every row's TrendID becomes 42, and
				// SetTrendRegisters then sends 42 as @TrendID for each register row.
				for(int j=0;j<i_ds.Tables[0].Rows.Count;j++)
				{
					i_ds.Tables[0].Rows[j]["TrendID"] = i;
				}
				SetTrendRegisters(ref i_ds, i_Trans);
				if (-1 == i)
				{
					throw new Exception ("operation Failed in SPROC");
				}
			}
			catch(Exception e)
			{
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Sends every row of the first table to sp_Set_RTTrendRegisters, with values bound from
		/// the TrendID, DeviceID, RegisterID and Threshold columns, on the caller's transaction.
		/// </summary>
		private void SetTrendRegisters(ref DataSet i_ds, SqlTransaction i_Trans)
		{
			try
			{
				SqlParameter [] aParams = 
					{
						new SqlParameter("@TrendID", SqlDbType.Int, 4, "TrendID"), 
						new SqlParameter("@DeviceID", SqlDbType.Int, 4, "DeviceID"),
						new SqlParameter("@RegisterID", SqlDbType.Int, 4, "RegisterID"),
						new SqlParameter("@Threshold", SqlDbType.Float, 8, "Threshold")
				}; 
				
				m_DAO.RunSP(i_ds, "sp_Set_RTTrendRegisters", aParams, (int)CommandType.Text, i_Trans);

			}
			catch(Exception e)
			{
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Replaces a trend's registers: the existing ones are deleted by the first row's TrendID,
		/// then SetRTTrend rewrites the header and inserts the rows, all in one transaction so a
		/// failure leaves the old registers in place.
		/// </summary>
		public void ModifyRTTrend (ClientSecPerms i_CS, DataSet i_ds)
		{
			SqlTransaction Trans = m_DAO.BeginTransaction();
			try
			{
				DeleteTrendRegisters(Convert.ToInt32(i_ds.Tables[0].Rows[0]["TrendID"]), Trans);
				SetRTTrend (ref i_ds, Trans);
				m_DAO.CommitTransaction(Trans);
			}
			catch(Exception e)
			{
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				m_DAO.RollBackTransaction(Trans);
				throw e;
			}
		}

		/// <summary>
		/// Removes every register of one trend on the given transaction; a -1 from the procedure
		/// becomes an exception, which the caller's catch turns into a rollback.
		/// </summary>
		private void DeleteTrendRegisters(int i_nTrendID, SqlTransaction i_Trans)
		{
			try
			{
				int nReturnValue = -1;
				SqlParameter [] aParams = new SqlParameter[]
										{
											 new SqlParameter ("@TrendID",
												 SqlDbType.Int,4)
										};					

				aParams[0].Value = i_nTrendID;
				nReturnValue = m_DAO.RunSP ("sp_Delete_TrendRegisters",  aParams, i_Trans);
				if (-1 == nReturnValue)
				{
					throw new Exception ("operation Failed in SPROC");
				}
			}
			catch(Exception e)
			{
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
		}

		
		/// <summary>
		/// Deletes a trend through sp_Delete_RTTrend without a transaction; a -1 return is reported
		/// as failure.
		/// </summary>
		public void DeleteRTTrend (ClientSecPerms i_CS, int i_nTrendID)
		{
			try
			{
				int nReturnValue = -1;
				SqlParameter [] aParams = new SqlParameter[]
				{
					new SqlParameter ("@TrendID",
						SqlDbType.Int,4)
				};					

				aParams[0].Value = i_nTrendID;
				nReturnValue = m_DAO.RunSP ("sp_Delete_RTTrend",  aParams);

				if (-1 == nReturnValue)
				{
					throw new Exception ("operation Failed in SPROC");
				}
			}
			catch(Exception e)
			{
				EventLog.WriteEntry (DBMgr.Source,e.ToString(),EventLogEntryType.Error);
				throw e;
			}
		}
		
		/// <summary>
		/// Fills all trends from sp_Get_RTTrends and names the first table tblRTTrend; unlike the
		/// other methods it rethrows without writing to the event log.
		/// </summary>
		public DataSet GetRTTrends (ClientSecPerms i_CS)
		{
			DataSet ds = new DataSet();

			try
			{
				m_DAO.RunSP ("sp_Get_RTTrends", null, null, ds);
				ds.DataSetName = "dsRTTrend";
				ds.Tables[0].TableName = "tblRTTrend";
			}
			catch(Exception e)
			{
				ds = null;
				throw e;
			}
							
			return ds;
		}
		
		public DataSet GetConfigRegIDs(ClientSecPerms i_oClientSecPerms)
		{
			return null;
		}

		public DataSet GetConfigAssociations(ClientSecPerms i_oClientSecPerms)
		{
			return null;
		}
	}
}
