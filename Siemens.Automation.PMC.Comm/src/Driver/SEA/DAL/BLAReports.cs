/*
 * Maps report administration calls onto SQL Server stored procedures through one DAO held per
 * instance; deriving from MarshalByRefObject lets callers use an instance by reference across an
 * AppDomain boundary. Each public method builds a SqlParameter array and calls a DAO.RunSP
 * overload. It then returns a named DataSet, copies output parameters into ref arguments, or
 * throws when RunSP returns -1. Report types 1, 2 and 3 share private GetReports, AddReport,
 * ModifyReport and DeleteReport helpers, and the billing, LA and ad hoc wrappers call these with a
 * fixed type. Replace-style updates of devices, TOU segments and holidays delete and then re-add
 * rows inside one DAO transaction. Failures are written to the event log under DBMgr.Source and
 * rethrown, so nested calls can log the same error more than once.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Data.SqlClient;
using System.Diagnostics;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
	/// <summary>
	/// Summary description for BLAReports.
	/// </summary>
	public class BLAReports : MarshalByRefObject
	{
		/// <summary>
		/// Created once in the constructor and used by every method, including the transactions
		/// that the ModifyReportDevices, ModifyBillingReportTOU and ModifyBillingReportHolidays
		/// methods open on it; the class holds no other state.
		/// </summary>
		private DAO m_DAO;

		#region Constructor
		public BLAReports()
		{
			m_DAO = new DAO();
		}
		#endregion

		#region Private Functions

		private DataSet GetReports(ClientSecPerms i_objCS, int i_nRepType)
		{
			DataSet dataset = new DataSet();

			try
			{
				DataTableMapping mapping = new DataTableMapping("SEA_Reports", "tblReports");
				SqlParameter []sqlParams =
					{
						new SqlParameter("@Type", SqlDbType.Int, 4)
					};
				sqlParams[0].Value=i_nRepType;
				
				m_DAO.RunSP("sp_GetReports", sqlParams, mapping, dataset);

				dataset.DataSetName = "dsReportList";
			}
			catch (Exception e)
			{
				dataset = null;
				throw e;
			}

			return dataset;
		}

		/// <summary>
		/// Inserts a report of the given type through sp_Add_Report and hands RunSP's result
		/// unchanged back to AddBillingReport, AddLAReport or AddAdHocReport; a result of -1
		/// becomes an exception instead. The name goes in a VarChar parameter declared with size 25
		/// and the cost XML in one declared with size 300.
		/// </summary>
		private int AddReport(ClientSecPerms i_objCS, int i_nRepType, string i_strReportName, DateTime i_dtStart, 
			DateTime i_dtStop, string i_strCostXML)
		{
			SqlParameter[] sqlParams;
			int nRetval=0;

			try
			{
				nRetval=0;

				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@strReportName", SqlDbType.VarChar, 25),
						new SqlParameter("@dtStart", SqlDbType.DateTime),
						new SqlParameter("@dtStop", SqlDbType.DateTime),
						new SqlParameter("@Type", SqlDbType.Int, 4),
						new SqlParameter("@CostXML", SqlDbType.VarChar, 300)
					};

				sqlParams[0].Value = i_strReportName;
				sqlParams[1].Value = i_dtStart;
				sqlParams[2].Value = i_dtStop;
				sqlParams[3].Value=i_nRepType;
				// A null cost XML is sent as DBNull so the procedure receives SQL NULL, whereas a
				// SqlParameter whose Value is null counts as not supplied. The billing overloads
				// without cost XML and every LA and ad hoc adder pass null here.
				if(i_strCostXML!= null)
					sqlParams[4].Value = i_strCostXML;
				else
					sqlParams[4].Value = System.DBNull.Value;
		
				nRetval = m_DAO.RunSP("sp_Add_Report", sqlParams);
				if(nRetval == -1)
					throw new Exception("operation Failed in SPROC");
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}

			return nRetval;
		}

		private void ModifyReport(ClientSecPerms i_objCS, int i_nRepType, int i_nReportID, string i_strReportName, DateTime i_dtStart, 
								DateTime i_dtStop, string i_strCostXML)
		{
			try
			{
				int nRetval;

				SqlParameter[] sqlParams;
			
				nRetval = 0;

				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@nReportID", SqlDbType.Int, 4),
						new SqlParameter("@strReportName", SqlDbType.VarChar, 25),
						new SqlParameter("@dtStart", SqlDbType.DateTime),
						new SqlParameter("@dtStop", SqlDbType.DateTime),
						new SqlParameter("@Type", SqlDbType.Int, 4),
						new SqlParameter("@CostXML", SqlDbType.VarChar, 300)
					};

				sqlParams[0].Value = i_nReportID;
				sqlParams[1].Value = i_strReportName;
				sqlParams[2].Value = i_dtStart;
				sqlParams[3].Value = i_dtStop;
				sqlParams[4].Value = i_nRepType;
				if(i_strCostXML!= null)
					sqlParams[5].Value = i_strCostXML;
				else
					sqlParams[5].Value = System.DBNull.Value;

				nRetval = m_DAO.RunSP("sp_Update_Report", sqlParams);

				if(nRetval == -1)
					throw new Exception("operation Failed in SPROC");
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Removes a report by id alone through sp_Delete_Report. No type is sent, so
		/// DeleteBillingReport, DeleteAdHocReport and DeleteLAReport all reach the same call. The
		/// RunSP result is not checked, so only an exception signals failure.
		/// </summary>
		private void DeleteReport(ClientSecPerms i_objCS, int i_nReportID)
		{
			try
			{
				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@nReportID", SqlDbType.Int, 4)
					};

				sqlParams[0].Value = i_nReportID;

				m_DAO.RunSP("sp_Delete_Report", sqlParams);
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}
		#endregion


		#region Billing Report Group Methods

		/// <summary>
		/// Links a report to a group through sp_Add_ReportGroup and throws if RunSP returns -1;
		/// ModifyReportGroup sends the same two parameters to sp_Update_ReportGroup.
		/// </summary>
		public void AddReportGroup(ClientSecPerms i_objCS, int i_nReportID, int i_nGroupID)
		{
			try
			{
				int nRetval = 0;

				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@ReportID", SqlDbType.Int, 4),
						new SqlParameter("@GroupID", SqlDbType.Int, 4)
					};
				sqlParams[0].Value = i_nReportID;
				sqlParams[1].Value = i_nGroupID;

				nRetval = m_DAO.RunSP("sp_Add_ReportGroup", sqlParams);
				if(nRetval == -1)
					throw new Exception("operation Failed in SPROC");
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		public void ModifyReportGroup(ClientSecPerms i_objCS, int i_nReportID, int i_nGroupID)
		{
			try
			{
				int nRetval = 0;

				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@ReportID", SqlDbType.Int, 4),
						new SqlParameter("@GroupID", SqlDbType.Int, 4)
					};
				sqlParams[0].Value = i_nReportID;
				sqlParams[1].Value = i_nGroupID;

				nRetval = m_DAO.RunSP("sp_Update_ReportGroup", sqlParams);
				if(nRetval == -1)
					throw new Exception("operation Failed in SPROC");
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Removes the report's group link by report id alone through sp_Delete_ReportGroup; the
		/// RunSP result is not checked.
		/// </summary>
		public void DeleteReportGroup(ClientSecPerms i_objCS, int i_nReportID)
		{
			try
			{	
				SqlParameter[] sqlParams;

				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@ReportID", SqlDbType.Int, 4)
					};

				sqlParams[0].Value=i_nReportID;
		
				m_DAO.RunSP("sp_Delete_ReportGroup", sqlParams);
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

	
		/// <summary>
		/// Reads the report's group through two output parameters of sp_GetReportGroup. Each ref
		/// argument is overwritten only when its output is not DBNull, so the caller's initial
		/// values stay as defaults when the procedure leaves an output NULL. The group name output
		/// is declared VarChar with size 25; SqlClient needs a size on a variable-length output to
		/// read it back.
		/// </summary>
		public void GetReportGroup(ClientSecPerms i_objCS, int i_nReportID, ref int i_nGroupID, ref string o_strGroupName)
		{
			try
			{
				int nRetval = 0;

				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@ReportID", SqlDbType.Int, 4),
						new SqlParameter("@GroupName", SqlDbType.VarChar, 25),
						new SqlParameter("@GroupID", SqlDbType.Int, 4)
					};
				sqlParams[0].Value=i_nReportID;
				sqlParams[1].Direction=ParameterDirection.Output;
				sqlParams[2].Direction=ParameterDirection.Output;
		
				m_DAO.RunSP("sp_GetReportGroup",sqlParams);
				if(sqlParams[1].Value!=System.DBNull.Value)
					o_strGroupName=Convert.ToString(sqlParams[1].Value);
				if(sqlParams[2].Value!=System.DBNull.Value)
					i_nGroupID=Convert.ToInt32(sqlParams[2].Value);
				
				if(nRetval == -1)
					throw new Exception("operation Failed in SPROC");
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		#endregion

		#region Billing Report Schadule Methods

		public void AddReportSchedule(ClientSecPerms i_objCS, int i_nReportID, int i_nScheduleTypeID, int i_nDateOptionTypeID,
									string i_strScheduleRunTime, int i_nScheduleDurationID)
		{
			try
			{
				this.SetReportSchedule(i_objCS, i_nReportID, i_nScheduleTypeID, 
					i_nDateOptionTypeID, i_strScheduleRunTime, i_nScheduleDurationID, true);
			}
			catch(Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		public void ModifyReportSchedule(ClientSecPerms i_objCS, int i_nReportID, int i_nScheduleTypeID,
					int i_nDateOptionTypeID, string i_strScheduleRunTime, int i_nScheduleDurationID)
		{
			try
			{
				this.SetReportSchedule(i_objCS, i_nReportID, i_nScheduleTypeID, 
					i_nDateOptionTypeID, i_strScheduleRunTime, i_nScheduleDurationID, false);
			}
			catch(Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		public void SetReportSchedule(ClientSecPerms i_objCS, int i_nReportID, int i_nScheduleTypeID, int i_nDateOptionTypeID,
						string i_strScheduleRunTime, int i_nScheduleDurationID, bool i_bAdd)
		{
			try
			{
				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@ReportID ", SqlDbType.Int, 4),
						new SqlParameter("@ScheduleTypeID", SqlDbType.Int, 4),
						new SqlParameter("@DateOptionTypeID", SqlDbType.Int, 4),
						new SqlParameter("@ScheduleDurationID", SqlDbType.Int, 4),
						new SqlParameter("@ScheduleRunTime", SqlDbType.Char, 4),
						new SqlParameter("@Add", SqlDbType.Bit, 1)
					};
				sqlParams[0].Value = i_nReportID;
				sqlParams[1].Value = i_nScheduleTypeID;
				sqlParams[2].Value = i_nDateOptionTypeID;
				sqlParams[3].Value = i_nScheduleDurationID;
				sqlParams[4].Value = i_strScheduleRunTime;
				sqlParams[5].Value = i_bAdd;
				

				m_DAO.RunSP("sp_Set_ReportSchedule", sqlParams);
			}
			catch(Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Removes a report's schedule by report id through sp_Delete_ReportSchedule, relying on
		/// exceptions alone to report failure.
		/// </summary>
		public void DeleteReportSchedule(ClientSecPerms i_objCS, int i_nReportID)
		{
			try
			{
				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@ReportID", SqlDbType.Int, 4)
					};

				sqlParams[0].Value = i_nReportID;

				m_DAO.RunSP("sp_Delete_ReportSchedule", sqlParams);

			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Reads a report's schedule through four output parameters of sp_GetReportSchedule, with
		/// the report id as the only input. As in GetReportGroup, each ref argument keeps the
		/// caller's value when its output comes back as DBNull.
		/// </summary>
		public void GetReportSchedule(ClientSecPerms i_objCS, int i_nReportID, ref int o_nScheduleTypeID,
			ref int o_nDateOptionTypeID, ref string o_strScheduleRunTime, ref int o_nScheduleDurationID)
		{
			try
			{
				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@ReportID ", SqlDbType.Int, 4),
						new SqlParameter("@ScheduleTypeID", SqlDbType.Int, 4),
						new SqlParameter("@DateOptionTypeID", SqlDbType.Int, 4),
						new SqlParameter("@ScheduleDurationID", SqlDbType.Int, 4),
						new SqlParameter("@ScheduleRunTime", SqlDbType.Char, 4)
					};
				sqlParams[0].Value = i_nReportID;
				sqlParams[1].Direction = ParameterDirection.Output;
				sqlParams[2].Direction = ParameterDirection.Output;
				sqlParams[3].Direction = ParameterDirection.Output;
				sqlParams[4].Direction = ParameterDirection.Output;

				m_DAO.RunSP("sp_GetReportSchedule", sqlParams);

				if(sqlParams[1].Value!=System.DBNull.Value)
					o_nScheduleTypeID=Convert.ToInt32(sqlParams[1].Value);
				if(sqlParams[2].Value!=System.DBNull.Value)
					o_nDateOptionTypeID=Convert.ToInt32(sqlParams[2].Value);
				if(sqlParams[3].Value!=System.DBNull.Value)
					o_nScheduleDurationID=Convert.ToInt32(sqlParams[3].Value);
				if(sqlParams[4].Value!=System.DBNull.Value)
					o_strScheduleRunTime=Convert.ToString(sqlParams[4].Value);

			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		#endregion

		#region Billing Report Contact Methods

		/// <summary>
		/// Links a contact to a report through sp_Add_ReportContact and throws when RunSP returns
		/// -1; ModifyReportContact mirrors this with sp_Update_ReportContact.
		/// </summary>
		public void AddReportContact(ClientSecPerms i_objCS, int i_nReportID, int i_nContactID)
		{
			try
			{
				int nRetval = 0;

				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@ReportID", SqlDbType.Int, 4),
						new SqlParameter("@ContactID", SqlDbType.Int, 4)
					};
				sqlParams[0].Value = i_nReportID;
				sqlParams[1].Value = i_nContactID;

				nRetval = m_DAO.RunSP("sp_Add_ReportContact", sqlParams);
				if(nRetval == -1)
					throw new Exception("operation Failed in SPROC");

			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		public void ModifyReportContact(ClientSecPerms i_objCS, int i_nReportID, int i_nContactID)
		{
			try
			{
				int nRetval = 0;

				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@ReportID", SqlDbType.Int, 4),
						new SqlParameter("@ContactID", SqlDbType.Int, 4)
					};
				sqlParams[0].Value = i_nReportID;
				sqlParams[1].Value = i_nContactID;

				nRetval = m_DAO.RunSP("sp_Update_ReportContact", sqlParams);
				if(nRetval == -1)
					throw new Exception("operation Failed in SPROC");
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Removes a report's contact link by report id alone through sp_Delete_ReportContact; the
		/// result is not checked.
		/// </summary>
		public void DeleteReportContact(ClientSecPerms i_objCS, int i_nReportID)
		{
			try
			{	
				SqlParameter[] sqlParams;

				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@ReportID", SqlDbType.Int, 4)
					};

				sqlParams[0].Value=i_nReportID;
		
				m_DAO.RunSP("sp_Delete_ReportContact", sqlParams);
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

	
		/// <summary>
		/// Reads a contact id and e-mail address text through outputs of sp_GetReportContact. The
		/// address output is declared with size 1000, and each ref argument is set only when its
		/// output is not DBNull.
		/// </summary>
		public void GetReportContact(ClientSecPerms i_objCS, int i_nReportID, ref int o_nContactID, ref string o_strContactEmailAddress)
		{
			try
			{
				int nRetval = 0;

				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@ReportID", SqlDbType.Int, 4),
						new SqlParameter("@EmailAddress", SqlDbType.VarChar, 1000),
						new SqlParameter("@ContactID", SqlDbType.Int, 4)
					};
				sqlParams[0].Value=i_nReportID;
				sqlParams[1].Direction=ParameterDirection.Output;
				sqlParams[2].Direction=ParameterDirection.Output;
		
				m_DAO.RunSP("sp_GetReportContact",sqlParams);
				if(sqlParams[1].Value!=System.DBNull.Value)
					o_strContactEmailAddress=Convert.ToString(sqlParams[1].Value);
				if(sqlParams[2].Value!=System.DBNull.Value)
					o_nContactID=Convert.ToInt32(sqlParams[2].Value);
				
				if(nRetval == -1)
					throw new Exception("operation Failed in SPROC");
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		#endregion

		#region Billing Report Methods

		/// <summary>
		/// Returns type 1 reports by way of GetReports, in a DataSet named dsReportList holding
		/// table tblReports.
		/// </summary>
		public DataSet GetBillingReports(ClientSecPerms i_objCS)
		{
			DataSet dataset = new DataSet();

			try
			{
				dataset = this.GetReports(i_objCS, 1);
			}
			catch (Exception e)
			{
				dataset = null;
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}

			return dataset;
		}

		/// <summary>
		/// Type 3 is the type that AddAdHocReport and ModifyAdHocReport write, so this lists what
		/// those methods create.
		/// </summary>
		public DataSet GetAdHocReports(ClientSecPerms i_objCS)
		{
			DataSet dataset = new DataSet();

			try
			{
				dataset = this.GetReports(i_objCS, 3);
			}
			catch (Exception e)
			{
				dataset = null;
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}

			return dataset;
		}

		/// <summary>
		/// Creates a type 1 report with no cost XML, which AddReport sends as NULL; the returned
		/// value is AddReport's RunSP result.
		/// </summary>
		public int AddBillingReport(ClientSecPerms i_objCS, string i_strReportName, DateTime i_dtStart, 
			DateTime i_dtStop)
		{
			try
			{
				int nRetval = -1;

				nRetval = this.AddReport(i_objCS, 1, i_strReportName, i_dtStart, i_dtStop,null);

				return nRetval;
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Same as the overload above but forwards the cost XML string; passing null here behaves
		/// exactly like the four-argument overload.
		/// </summary>
		public int AddBillingReport(ClientSecPerms i_objCS, string i_strReportName, DateTime i_dtStart, 
			DateTime i_dtStop, string i_strCostXML)
		{
			try
			{
				int nRetval = -1;

				nRetval = this.AddReport(i_objCS, 1, i_strReportName, i_dtStart, i_dtStop, i_strCostXML);

				return nRetval;
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Always passes a null cost XML, which ModifyReport sends as DBNull; the six-argument
		/// overload below is the one that sends a value.
		/// </summary>
		public void ModifyBillingReport(ClientSecPerms i_objCS, int i_nReportID, string i_strReportName, DateTime i_dtStart,
		DateTime i_dtStop)
		{
			try
			{
				this.ModifyReport(i_objCS, 1, i_nReportID, i_strReportName, i_dtStart, i_dtStop, null);
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		public void ModifyBillingReport(ClientSecPerms i_objCS, int i_nReportID, string i_strReportName, DateTime i_dtStart,
			DateTime i_dtStop, string i_strCostXML)
		{
			try
			{
				this.ModifyReport(i_objCS, 1, i_nReportID, i_strReportName, i_dtStart, i_dtStop, i_strCostXML);
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Deletes by id with no type check; DeleteAdHocReport and DeleteLAReport make the
		/// identical DeleteReport call.
		/// </summary>
		public void DeleteBillingReport(ClientSecPerms i_objCS, int i_nReportID)
		{
			try
			{
				this.DeleteReport(i_objCS, i_nReportID);
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		public void DeleteAdHocReport(ClientSecPerms i_objCS, int i_nReportID)
		{
			try
			{
				this.DeleteReport(i_objCS, i_nReportID);
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}


		/// <summary>
		/// Loads a report's register rows from sp_GetReportRegisters into table tblRepRegisters of
		/// a DataSet named dsReportRegisterList. The mapping's source name SEA_Rep_Devices is the
		/// same one GetReportDevices uses; only the DataSet table name differs.
		/// </summary>
		public DataSet GetReportRegisters(ClientSecPerms i_objCS, int i_nReportID)
		{
			DataSet dataset=new DataSet();

			try
			{
				DataTableMapping mapping = new DataTableMapping("SEA_Rep_Devices", "tblRepRegisters");

				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@ReportID", SqlDbType.Int, 4)
					};

				sqlParams[0].Value = i_nReportID;

				m_DAO.RunSP("sp_GetReportRegisters", sqlParams, mapping, dataset);

				dataset.DataSetName = "dsReportRegisterList";
			}
			catch (Exception e)
			{
				dataset = null;
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}

			return dataset;
		}

		/// <summary>
		/// Same pattern as GetReportRegisters, using sp_GetReportDevices, table tblRepDevices and
		/// DataSet dsReportDeviceList.
		/// </summary>
		public DataSet GetReportDevices(ClientSecPerms i_objCS, int i_nReportID)
		{
			DataSet dataset=new DataSet();

			try
			{
				DataTableMapping mapping = new DataTableMapping("SEA_Rep_Devices", "tblRepDevices");

				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@ReportID", SqlDbType.Int, 4)
					};

				sqlParams[0].Value = i_nReportID;

				m_DAO.RunSP("sp_GetReportDevices", sqlParams, mapping, dataset);

				dataset.DataSetName = "dsReportDeviceList";
			}
			catch (Exception e)
			{
				dataset = null;
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}

			return dataset;
		}

		/// <summary>
		/// Adds devices with only ids and percentages and no transaction; AddReportDevicesDB then
		/// fills RegID with -1 and RegName and SnapshotID with DBNull on every row.
		/// </summary>
		public void AddReportDevices(ClientSecPerms i_objCS, int i_nReportID, ArrayList i_aDevID, ArrayList i_aDevPer)
		{
			try
			{
				AddReportDevicesDB(i_objCS, i_nReportID, i_aDevID, i_aDevPer, null, null, null, null);
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Also adds register ids, names and snapshot ids. Each non-null list is indexed by the
		/// device list's positions, so each must hold at least as many entries as i_aDevID, or
		/// ArrayList throws ArgumentOutOfRangeException.
		/// </summary>
		public void AddReportDevices(ClientSecPerms i_objCS, int i_nReportID, ArrayList i_aDevID, 
										ArrayList i_aDevPer, ArrayList i_aRegID, ArrayList i_aRegNames, ArrayList i_aSnapshots)
		{
			try
			{
				AddReportDevicesDB(i_objCS, i_nReportID, i_aDevID, i_aDevPer, i_aRegID, i_aRegNames, i_aSnapshots, null);
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Turns parallel ArrayLists into rows of an in-memory table, one row per entry in
		/// i_aDevID, then passes the DataSet to RunSP with sp_Add_ReportDevice and the optional
		/// transaction. For example, report 5 with devices [7, 9] and every other list null gives
		/// rows (5, 7, 100, -1, NULL, NULL) and (5, 9, 100, -1, NULL, NULL). An empty device list
		/// gives no rows, and a null one throws at Count.
		/// </summary>
		private void AddReportDevicesDB(ClientSecPerms i_objCS, int i_nReportID, ArrayList i_aDevID, 
												ArrayList i_aDevPer, ArrayList i_aRegID, ArrayList i_aRegNames, ArrayList i_aSnapshots, SqlTransaction i_Trans)
		{
			try
			{
				DataSet dataset = new DataSet();

				DataTable dataTable = new DataTable();
				// Columns added by name alone have type string, so each value is stored in its
				// string form and converted to the SqlParameter's type when sent.
				dataTable.Columns.Add("ReportID");
				dataTable.Columns.Add("DeviceID");
				dataTable.Columns.Add("Percentage");
				dataTable.Columns.Add("RegID");
				dataTable.Columns.Add("RegName");
				dataTable.Columns.Add("SnapshotID");
				dataset.Tables.Add(dataTable);
			
				DataRow row;
				for(int nIndex=0;nIndex<i_aDevID.Count;nIndex++)
				{
					row = dataTable.NewRow();
					row["ReportID"]=i_nReportID;
					row["DeviceID"]=i_aDevID[nIndex];
					// Defaults apply to each list on its own, so a caller may pass some lists and
					// leave others null: no percentages gives every device 100, and no register
					// ids gives -1.
					if(i_aDevPer!=null)
						row["Percentage"]=i_aDevPer[nIndex];
					else
						row["Percentage"]=100;
					if(i_aRegID!=null)
						row["RegID"]=i_aRegID[nIndex];
					else
						row["RegID"]=-1;
					// Missing names and snapshot ids fall back to DBNull rather than to a number.
					if(i_aRegNames!=null)
						row["RegName"]=i_aRegNames[nIndex];
					else
						row["RegName"]=System.DBNull.Value;
					if(i_aSnapshots!=null)
						row["SnapshotID"]=i_aSnapshots[nIndex];
					else
						row["SnapshotID"]=System.DBNull.Value;

					dataset.Tables[0].Rows.Add(row);
				}
				
				SqlParameter[] sqlParams;
				
				// Each SqlParameter names a source column, so the procedure's inputs come from the
				// column of that name in each row. Percentage is sent as SmallInt, so a value
				// outside -32768 to 32767 fails conversion; the register name is declared VarChar
				// with size 25.
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@nReportID", SqlDbType.Int, 4, "ReportID"),
						new SqlParameter("@nDeviceID", SqlDbType.Int, 4, "DeviceID"),
						new SqlParameter("@nPercentage", SqlDbType.SmallInt, 2, "Percentage"),
						new SqlParameter("@nRegID", SqlDbType.Int, 4, "RegID"),
						new SqlParameter("@strRegName", SqlDbType.VarChar, 25, "RegName"),
						new SqlParameter("@nSnapshotID", SqlDbType.Int, 4, "SnapshotID")
					};

				// i_Trans is null for the public AddReportDevices overloads and is the open
				// transaction when ModifyReportDevices calls, so in that case the inserts join its
				// preceding delete.
				m_DAO.RunSP(dataset, "sp_Add_ReportDevice", sqlParams, 1, i_Trans);

				int nRetVal=0;
				if(nRetVal == -1)
					throw new Exception("operation Failed in SPROC");
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Replaces a report's device list. sp_Delete_ReportDevices removes the current rows and
		/// AddReportDevicesDB inserts the new ones in the same transaction, so a failure in either
		/// step rolls back to the previous list. Register, name and snapshot fields get the
		/// defaults set in AddReportDevicesDB.
		/// </summary>
		public void ModifyReportDevices(ClientSecPerms i_objCS, int i_nReportID, ArrayList i_aDevID, ArrayList i_aDevPer)
		{
			SqlTransaction trans=null;
			
			try
			{
				
			
				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@nReportID", SqlDbType.Int, 4)
					};
				sqlParams[0].Value = i_nReportID;

				// The transaction must be open before the delete so that the delete and the
				// inserts share it.
				trans = m_DAO.BeginTransaction();

				m_DAO.RunSP("sp_Delete_ReportDevices", sqlParams, trans);
			
				AddReportDevicesDB(i_objCS, i_nReportID, i_aDevID,
					i_aDevPer, null, null, null, trans);

				m_DAO.CommitTransaction(trans);
			}
			catch (Exception e)
			{
				// trans is still null here if the failure happened before BeginTransaction
				// returned.
				m_DAO.RollBackTransaction(trans);
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Same delete-then-insert transaction as the overload above, but forwards register ids,
		/// names and snapshot ids, which must line up by position with i_aDevID.
		/// </summary>
		public void ModifyReportDevices(ClientSecPerms i_objCS, int i_nReportID, ArrayList i_aDevID, ArrayList i_aDevPer, ArrayList i_aRegID, ArrayList i_aRegNames, ArrayList i_aSnapshots)
		{
			SqlTransaction trans=null;
			
			try
			{
				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@nReportID", SqlDbType.Int, 4)
					};
				sqlParams[0].Value = i_nReportID;

				trans = m_DAO.BeginTransaction();

				m_DAO.RunSP("sp_Delete_ReportDevices", sqlParams, trans);
			
				AddReportDevicesDB(i_objCS, i_nReportID, i_aDevID,
					i_aDevPer, i_aRegID, i_aRegNames, i_aSnapshots, trans);

				m_DAO.CommitTransaction(trans);
			}
			catch (Exception e)
			{
				m_DAO.RollBackTransaction(trans);
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}
	

		/// <summary>
		/// Loads tariff rows for one report from sp_GetReportTarrifs into table tblRepTariffs of a
		/// DataSet named dsReportTariffList.
		/// </summary>
		public DataSet GetBillingReportTariffs(ClientSecPerms i_objCS, int i_nReportID)
		{
			DataSet dataset = new DataSet();

			try
			{
				DataTableMapping mapping = new DataTableMapping("SEA_Rep_Tarrifs", "tblRepTariffs");

				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@ReportID", SqlDbType.Int, 4)
					};

				sqlParams[0].Value = i_nReportID;

				m_DAO.RunSP("sp_GetReportTarrifs", sqlParams, mapping, dataset);

				dataset.DataSetName = "dsReportTariffList";
			}
			catch (Exception e)
			{
				dataset = null;
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}

			return dataset;
		}

		/// <summary>
		/// Adds a tariff for one report and TOU type, with the tariff text sent as VarChar declared
		/// with size 400. The RunSP result is not captured, so only an exception reports failure.
		/// </summary>
		public void AddBillingReportTariff(ClientSecPerms i_objCS, int i_nReportID, int i_nTOUTypeID, string i_strTarrif)
		{
			try
			{
				int nRetval = 0;

				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@nReportID", SqlDbType.Int, 4),
						new SqlParameter("@nTOUTypeID", SqlDbType.Int, 4),
						new SqlParameter("@strTarrif", SqlDbType.VarChar, 400)
					};

				sqlParams[0].Value = i_nReportID;
				sqlParams[1].Value = i_nTOUTypeID;
				sqlParams[2].Value = i_strTarrif;

				m_DAO.RunSP("sp_Add_ReportTarrif", sqlParams);

				if(nRetval == -1)
					throw new Exception("operation Failed in SPROC");
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Updates the tariff for a report and TOU type through sp_Update_ReportTarrif and throws
		/// if RunSP returns -1.
		/// </summary>
		public void ModifyBillingReportTariff(ClientSecPerms i_objCS, int i_nReportID, int i_nTOUTypeID, string i_strTarrif)
		{
			try
			{
				int nRetval=0;

				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@nReportID", SqlDbType.VarChar, 25),
						new SqlParameter("@nTOUTypeID", SqlDbType.Int, 4),
						new SqlParameter("@strTarrif", SqlDbType.VarChar, 400)
					};

				sqlParams[0].Value = i_nReportID;
				sqlParams[1].Value = i_nTOUTypeID;
				sqlParams[2].Value = i_strTarrif;

				nRetval = m_DAO.RunSP("sp_Update_ReportTarrif", sqlParams);
				if(nRetval == -1)
					throw new Exception("operation Failed in SPROC");
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Deletes the tariff of one TOU type for a report. Both ids are sent, unlike the
		/// report-wide deletes elsewhere in this class.
		/// </summary>
		public void DeleteBillingReportTariff(ClientSecPerms i_objCS, int i_nReportID, int i_nTOUTypeID)
		{
			try
			{
				SqlParameter[] sqlParams;
				int nRetval;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@nReportID", SqlDbType.Int, 4),
						new SqlParameter("@nTOUTypeID", SqlDbType.Int, 4)
					};

				sqlParams[0].Value = i_nReportID;
				sqlParams[1].Value = i_nTOUTypeID;

				nRetval= m_DAO.RunSP("sp_Delete_ReportTarrif", sqlParams);
				if(nRetval == -1)
					throw new Exception("operation Failed in SPROC");
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

	
		/// <summary>
		/// Loads TOU segments for one report from sp_GetReportTOUs into table tblRepTOUs of a
		/// DataSet named dsReportTOUList.
		/// </summary>
		public DataSet GetBillingReportTOUs(ClientSecPerms i_objCS, int i_nReportID)
		{
			DataSet dataset = new DataSet();

			try
			{
				DataTableMapping mapping = new DataTableMapping("SEA_Rep_TOUS", "tblRepTOUs");

				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@ReportID", SqlDbType.Int, 4)
					};

				sqlParams[0].Value = i_nReportID;

				m_DAO.RunSP("sp_GetReportTOUs", sqlParams, mapping, dataset);

				dataset.DataSetName = "dsReportTOUList";
			}
			catch (Exception e)
			{
				dataset = null;
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}

			return dataset;
		}

		/// <summary>
		/// Inserts TOU segment rows without a transaction by calling the private overload with
		/// null.
		/// </summary>
		public void AddBillingReportTOU(ClientSecPerms i_objCS, DataSet i_dsTOUSegments)
		{
			try
			{
				AddBillingReportTOU(i_objCS, i_dsTOUSegments, null);
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Sends each row of the caller's DataSet to sp_Add_ReportTOU through column-bound
		/// parameters, so the DataSet must have columns named ReportID, TOUType, DayType, StartTime
		/// and StopTime. DayType is declared Char with size 1 and both times Char with size 4.
		/// </summary>
		private void AddBillingReportTOU(ClientSecPerms i_objCS, DataSet i_dsTOUSegments, SqlTransaction i_Trans)
		{
			try
			{
				SqlParameter[] sqlParams;
				int nRetval;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@nReportID", SqlDbType.Int, 4, "ReportID"),
						new SqlParameter("@nTOUTypeID", SqlDbType.Int, 4, "TOUType"),
						new SqlParameter("@cDayType", SqlDbType.Char, 1, "DayType"),
						new SqlParameter("@cStartTime", SqlDbType.Char, 4, "StartTime"),
						new SqlParameter("@cStopTime", SqlDbType.Char, 4, "StopTime")
					};
		
				m_DAO.RunSP(i_dsTOUSegments, "sp_Add_ReportTOU", sqlParams, 1, i_Trans);

				nRetval= 0;
				if(nRetval == -1)
					throw new Exception("operation Failed in SPROC");
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Replaces a report's TOU segments. The report id comes from the first row of the first
		/// table, sp_Delete_ReportTOU clears that report's segments, and all rows are re-added in
		/// the same transaction. Only that first row's ReportID drives the delete, and an empty
		/// table throws at Rows[0] before any transaction opens.
		/// </summary>
		public void ModifyBillingReportTOU(ClientSecPerms i_objCS,  DataSet i_dsTOUSegments)
		{
			SqlTransaction trans=null;

			try
			{
				SqlParameter[] sqlParams;
				int nRetval=0;
				
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@nReportID", SqlDbType.Int, 4)
					};

				sqlParams[0].Value = i_dsTOUSegments.Tables[0].Rows[0]["ReportID"];

				trans = m_DAO.BeginTransaction();
			
				nRetval=m_DAO.RunSP("sp_Delete_ReportTOU",sqlParams,trans);
			
				this.AddBillingReportTOU(i_objCS, i_dsTOUSegments, trans);

				// The delete's result is checked only after the inserts, but still before commit,
				// so a -1 still rolls back both steps.
				if(nRetval == -1)
					throw new Exception("operation Failed in SPROC");

				m_DAO.CommitTransaction(trans);
			}
			catch (Exception e)
			{
				m_DAO.RollBackTransaction(trans);
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		#region Holiday Methods
		/// <summary>
		/// Loads one report's holidays from sp_GetReportHolidays into table tblRepHolidays of a
		/// DataSet named dsReportHolidayList.
		/// </summary>
		public DataSet GetBillingReportHolidays(ClientSecPerms i_objCS, int i_nReportID)
		{
			DataSet dataset = new DataSet();

			try
			{
				DataTableMapping mapping = new DataTableMapping("SEA_Rep_Holidays", "tblRepHolidays");

				SqlParameter[] sqlParams;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@ReportID", SqlDbType.Int, 4)
					};

				sqlParams[0].Value = i_nReportID;

				m_DAO.RunSP("sp_GetReportHolidays", sqlParams, mapping, dataset);

				dataset.DataSetName = "dsReportHolidayList";
			}
			catch (Exception e)
			{
				dataset = null;
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}

			return dataset;
		}

		/// <summary>
		/// Inserts holiday rows without a transaction by calling the private overload with null.
		/// </summary>
		public void AddBillingReportHolidays(ClientSecPerms i_objCS, DataSet i_ds)
		{
			try
			{
				AddBillingReportHolidays(i_objCS, i_ds, null);
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Binds each row's ReportID, Date, HolidayName and IsCurrent columns to
		/// sp_Add_ReportHoliday, so the caller's DataSet needs those column names. Date is sent as
		/// SmallDateTime, whose range is narrower than DateTime, and the holiday name is declared
		/// with size 25.
		/// </summary>
		private void AddBillingReportHolidays(ClientSecPerms i_objCS, DataSet i_ds, SqlTransaction i_Trans)
		{
			try
			{
				SqlParameter[] sqlParams;
				int nRetval;
			
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@nReportID", SqlDbType.Int, 4, "ReportID"),
						new SqlParameter("@Date", SqlDbType.SmallDateTime, 4, "Date"),
						new SqlParameter("@HolidayName", SqlDbType.VarChar, 25, "HolidayName"),
						new SqlParameter("@IsCurrent", SqlDbType.Bit, 4, "IsCurrent")
					};

				m_DAO.RunSP(i_ds, "sp_Add_ReportHoliday", sqlParams, 1, i_Trans);

				nRetval= 0;
				if(nRetval == 2)
					throw new Exception("operation Failed in SPROC");
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Replaces all holidays of the report named in the first row: sp_Delete_ReportHolidays
		/// runs and then every row is re-added, inside one transaction that is rolled back on any
		/// exception. As with TOU segments, an empty first table throws before the transaction
		/// begins.
		/// </summary>
		public void ModifyBillingReportHolidays(ClientSecPerms i_objCS, DataSet i_ds)
		{
			SqlTransaction trans=null;

			try
			{
				SqlParameter[] sqlParams;
				
				sqlParams = new SqlParameter[] 
					{ 
						new SqlParameter("@nReportID", SqlDbType.Int, 4)
					};

				sqlParams[0].Value = i_ds.Tables[0].Rows[0]["ReportID"];

				trans = m_DAO.BeginTransaction();
			
				m_DAO.RunSP("sp_Delete_ReportHolidays",sqlParams, trans);
			
				this.AddBillingReportHolidays(i_objCS, i_ds, trans);

				m_DAO.CommitTransaction(trans);
			}
			catch (Exception e)
			{
				m_DAO.RollBackTransaction(trans);
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}
		#endregion

		#endregion

		#region LA Report Methods

		/// <summary>
		/// Returns type 2 reports, the type that AddLAReport and ModifyLAReport write.
		/// </summary>
		public DataSet GetLAReports(ClientSecPerms i_objCS)
		{
			DataSet dataset = new DataSet();

			try
			{
				dataset = this.GetReports(i_objCS, 2);
			}
			catch (Exception e)
			{
				dataset = null;
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}

			return dataset;
		}

		/// <summary>
		/// Creates a type 3 report. It sits among the LA methods but uses the type that
		/// GetAdHocReports reads, and it sends no cost XML.
		/// </summary>
		public int AddAdHocReport(ClientSecPerms i_objCS, string i_strReportName, DateTime i_dtStart, 
			DateTime i_dtStop)
		{
			try
			{
				int nRetval = -1;

				nRetval = this.AddReport(i_objCS, 3, i_strReportName, i_dtStart, i_dtStop, null);

				return nRetval;
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Creates a type 2 report with NULL cost XML and returns AddReport's RunSP result.
		/// </summary>
		public int AddLAReport(ClientSecPerms i_objCS, string i_strReportName, DateTime i_dtStart, 
			DateTime i_dtStop)
		{
			try
			{
				int nRetval = -1;

				nRetval = this.AddReport(i_objCS, 2, i_strReportName, i_dtStart, i_dtStop, null);

				return nRetval;
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Rewrites a report as type 3 with NULL cost XML.
		/// </summary>
		public void ModifyAdHocReport(ClientSecPerms i_objCS, int i_nReportID, string i_strReportName, DateTime i_dtStart,DateTime i_dtStop)
		{
			try
			{
				this.ModifyReport(i_objCS, 3, i_nReportID, i_strReportName, i_dtStart, i_dtStop, null);
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Rewrites a report as type 2 with NULL cost XML.
		/// </summary>
		public void ModifyLAReport(ClientSecPerms i_objCS, int i_nReportID, string i_strReportName, DateTime i_dtStart,DateTime i_dtStop)
		{
			try
			{
				this.ModifyReport(i_objCS, 2, i_nReportID, i_strReportName, i_dtStart, i_dtStop, null);
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Deletes by id with no type check, in the same way as the billing and ad hoc deletes.
		/// </summary>
		public void DeleteLAReport(ClientSecPerms i_objCS, int i_nReportID)
		{
			try
			{
				this.DeleteReport(i_objCS, i_nReportID);
			}
			catch (Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		#endregion
	}
}
