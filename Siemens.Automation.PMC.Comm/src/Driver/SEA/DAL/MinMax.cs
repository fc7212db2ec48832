using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
	/// <summary>
	/// Data Access Layer class for handling Min Max Data
	/// </summary>
	public class MinMax:MarshalByRefObject
	{
        #region Data Members
        DAO m_DAO;
        #endregion

        #region Public Methods

        #region Constructor
        public MinMax()
		{
         
            //Construct DAO object
            m_DAO = new DAO();
        }
        #endregion
                
        #region GetMinMaxData
        /// <summary>
        /// Gets the min and max data (and the timestamps)for specific position 
        /// register on a given device ID between the given period
        /// </summary>
        /// <param name="i_objCS">Login object (for validating login state)</param>
        /// <param name="i_nDevID">Device ID</param>
        /// <param name="i_nRegID">Register ID</param>
        /// <param name="i_dtStart">Start Date</param>
        /// <param name="i_dtStop">End Date</param>
        /// <returns>dataset</returns>
        public DataSet GetMinMaxData(ClientSecPerms i_objCS, int i_nDevID, int i_nRegID, DateTime i_dtStart, DateTime i_dtStop)
        {
            DataSet ds1 = new DataSet();
            
            try
            {
                SqlParameter[] Parms = new SqlParameter[4];
				Parms[0] = new SqlParameter("@DevID", SqlDbType.Int, 4);
                Parms[1] = new SqlParameter("@RegID", SqlDbType.Int, 4);
                Parms[2] = new SqlParameter("@dtStart", SqlDbType.DateTime);
                Parms[3] = new SqlParameter("@dtStop", SqlDbType.DateTime);
             
                Parms[0].Value = i_nDevID;
                Parms[1].Value = i_nRegID;
                Parms[2].Value = i_dtStart;
                Parms[3].Value = i_dtStop;

                m_DAO.RunSP("sp_Get_MinMaxData", Parms, null, ds1);

                ds1.DataSetName = "dsMinMaxData";
                //ds.Tables[0] is reserved in the Proc for the actual data (which is
                //usually refreshed) whereas ds.Tables[1] is the summary which needs
                //'retained'
                ds1.Tables[0].TableName = "tblMinMaxData";
                ds1.Tables[1].TableName = "tblMinMaxSummary";

                DataTable dtMinMaxSummary = ds1.Tables[1];
                GetMinMaxTimes(ref ds1, ref dtMinMaxSummary);
            }
            catch(Exception ex)
            {
                ds1 = null;
                EventLog.WriteEntry(Siemens.Automation.PMC.Driver.SEA.DAL.DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
                throw ex;
            }

            return ds1;
        }

        #endregion

        #region GetMinMaxSummary
        /// <summary>
        /// Gets summary for all provided device and register keys
        /// </summary>
        /// <param name="i_objCS">Login object (for validating login state)</param>
        /// <param name="i_aDevIDRegID">Device and register keys</param>
        /// <param name="i_dtStart">Start DateTime</param>
        /// <param name="i_dtStop">Stop DateTime</param>
        /// <returns></returns>
        public DataSet GetMinMaxSummary(ClientSecPerms i_objCS, System.Collections.ArrayList i_aDevIDRegID, DateTime i_dtStart, DateTime i_dtStop)
        {
            DataSet dataSet = new DataSet();
            DataSet ds1 = new DataSet();

            try
            {
                DataTable dt1;
                DataRow dr;
                int i;

                //Construct an in-memory table of the passed register keys                
                if(i_aDevIDRegID != null)
                {
                    dt1 = new DataTable();
                    dt1.Columns.Add("DevID",System.Type.GetType("System.Int32"));
                    dt1.Columns.Add("RegID",System.Type.GetType("System.Int32"));
                    dataSet.Tables.Add(dt1);

                    for(i = 0; i < i_aDevIDRegID.Count; i++)
                    {
                        //Create the data row and populate device and register ids
                        dr = dataSet.Tables[0].NewRow();
                        dr["DevID"] = ((Siemens.Automation.PMC.Driver.SEA.Common.RegKey)i_aDevIDRegID[i]).m_nDevID;
                        dr["RegID"] = ((Siemens.Automation.PMC.Driver.SEA.Common.RegKey)i_aDevIDRegID[i]).m_nRegID;
                        dataSet.Tables[0].Rows.Add(dr);
                    }
                }
                
                //Do a batch update with the created tables. Then call the procedure.
                //The procedure has to use the Temp table for internally doing table
                //joins rather than passing the parameters ...
                SqlParameter[] ParmsN = new SqlParameter[2];
                ParmsN[0] = new SqlParameter("@nCol1ID", SqlDbType.Int, 4);
                ParmsN[1] = new SqlParameter("@nCol2ID", SqlDbType.Int, 4);
                ParmsN[0].SourceColumn = "DevID";
                ParmsN[1].SourceColumn = "RegID";

                 //Clean temp before inserting new data
                m_DAO.RunSP("sp_DeleteTemp", null);

                //Insert the data to temp ...
                m_DAO.RunSP(dataSet, "sp_InsertToTemp", ParmsN, 1, null);

                SqlParameter[] Parms = new SqlParameter[2];
                Parms[0] = new SqlParameter("@dtStart", SqlDbType.DateTime);
                Parms[1] = new SqlParameter("@dtStop", SqlDbType.DateTime);

                Parms[0].Value = i_dtStart;
                Parms[1].Value = i_dtStop;

                m_DAO.RunSP("sp_Get_MinMaxSummary", Parms, null, ds1);

                ds1.DataSetName = "dsMinMaxSummary";
                ds1.Tables[0].TableName = "tblMinMaxSummary";

                DataTable dtMinMaxSummary = ds1.Tables[0];
                GetMinMaxTimes(ref ds1,ref dtMinMaxSummary);
            }
            catch(Exception ex)
            {
                ds1 = null;
                EventLog.WriteEntry(Siemens.Automation.PMC.Driver.SEA.DAL.DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
                throw ex;
            }

            return ds1;
        }

        //retrieves the timestamp (first occurance) for min and max values per register in the summary dataset passed        
        private void GetMinMaxTimes(ref DataSet ds, ref DataTable dt)
        {
            try
            {
                for(int idx = 0; idx < dt.Rows.Count; idx++)
                    dt.Rows[idx]["MinTimeStamp"] = System.DateTime.Now;

                SqlParameter[] parms = new SqlParameter[4];
				parms[0] = new SqlParameter("@DevID", SqlDbType.Int, 4);
                parms[1] = new SqlParameter("@RegID", SqlDbType.Int, 4);
                parms[2] = new SqlParameter("@Min", SqlDbType.Float, 8);
                parms[3] = new SqlParameter("@Max", SqlDbType.Float, 8);

                parms[0].SourceColumn = "DeviceID";
                parms[1].SourceColumn = "RegisterID";
                parms[2].SourceColumn = "Min";
                parms[3].SourceColumn = "Max";

                m_DAO.RunSP(ds, dt, "sp_Get_MinMaxTimes", parms, 1);
            }
            catch(Exception ex)
            {
                ds = null;
                EventLog.WriteEntry(Siemens.Automation.PMC.Driver.SEA.DAL.DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
                throw ex;
            }
        }
        #endregion

        #region SetMinMaxData
        /// <summary>
        /// Stores the min, max values and corresponding timestamps for data 
        /// provided int he data set param
        /// </summary>
        /// <param name="i_objCS">Login object (for validating login state)</param>
        /// <param name="i_ds">Min Max dataset</param>
        public void SetMinMaxData(ClientSecPerms i_objCS, DataSet i_ds)
        {
            try
            {
                int nRetVal = 0;

                if((i_ds == null) || (i_ds.Tables == null) || (i_ds.Tables[0].Rows.Count == 0))
                {
                    Exception ex = new Exception("Wrong input parameters");
                    EventLog.WriteEntry(Siemens.Automation.PMC.Driver.SEA.DAL.DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
                    throw ex;
                }

                SqlParameter[] Parms = new SqlParameter[5];
                
                Parms[0] = new SqlParameter("@TimeStamp", SqlDbType.DateTime, 8, "TimeStamp");
                Parms[1] = new SqlParameter("@DevID", SqlDbType.Int, 4, "DeviceID");
                Parms[2] = new SqlParameter("@RegID", SqlDbType.Int, 4, "RegisterID");
                Parms[3] = new SqlParameter("@MinValue", SqlDbType.Float, 8, "MinValue");
                Parms[4] = new SqlParameter("@MaxValue", SqlDbType.Float, 8, "MaxValue");

                nRetVal = m_DAO.RunSP(i_ds, i_ds.Tables["tblMinMaxData"], "sp_Set_MinMaxData", Parms, 1, null);

                if(-1 == nRetVal)
                {
                    throw new Exception("operation Failed in SPROC");
                }
            }
            catch(Exception ex)
            {
                EventLog.WriteEntry(Siemens.Automation.PMC.Driver.SEA.DAL.DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
                throw ex;
            }
        }
        #endregion

        #region DeleteMinMaxData
        /// <summary>
        /// Deletes min max data within the given time span (not inclusive)
        /// </summary>
        /// <param name="i_objCS">Login object (for validating login state)</param>
        /// <param name="i_dtStart">Start Date</param>
        /// <param name="i_dtStop">End Date</param>
        public void DeleteMinMaxData(ClientSecPerms i_objCS, DateTime i_dtStart, DateTime i_dtStop)
        {
            try
            {
                int nRetVal = 0;

                SqlParameter[] Parms = new SqlParameter[2];
                Parms[0] = new SqlParameter("@dtStart", SqlDbType.DateTime, 8);
                Parms[1] = new SqlParameter("@dtStop", SqlDbType.DateTime, 8);

                Parms[0].Value = i_dtStart;
                Parms[1].Value = i_dtStop;

                nRetVal = m_DAO.RunSP("sp_Delete_MinMaxData", Parms);

                if(-1 == nRetVal)
                {
                    throw new Exception("operation Failed in SPROC");
                }
            }
            catch(Exception ex)
            {
                EventLog.WriteEntry(Siemens.Automation.PMC.Driver.SEA.DAL.DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
                throw ex;
            }
        }
        #endregion

        #region GetLongTermMinMax
        /// <summary>
        /// Gets long term min max data for the given time period for the given device and register
        /// </summary>
        /// <param name="i_objCS"></param>
        /// <param name="i_nDevID"></param>
        /// <param name="i_nRegID"></param>
        /// <param name="i_dtStart"></param>
        /// <param name="i_dtStop"></param>
        /// <returns></returns>
        public DataSet GetLongTermMinMax(ClientSecPerms i_objCS, int i_nDevID, int i_nRegID, DateTime i_dtStart, DateTime i_dtStop)
        {
            DataSet ds1 = new DataSet();
            
            try
            {
                SqlParameter[] Parms = new SqlParameter[4];
                Parms[0] = new SqlParameter("@DevID", SqlDbType.Int, 4);
                Parms[1] = new SqlParameter("@RegID", SqlDbType.Int, 4);
                Parms[2] = new SqlParameter("@dtStart", SqlDbType.DateTime);
                Parms[3] = new SqlParameter("@dtStop", SqlDbType.DateTime);
             
                Parms[0].Value = i_nDevID;
                Parms[1].Value = i_nRegID;
                Parms[2].Value = i_dtStart;
                Parms[3].Value = i_dtStop;

                m_DAO.RunSP("sp_Get_MinMaxSummaryData", Parms, null, ds1);

                ds1.DataSetName = "dsLongTermMinMax";
                ds1.Tables[0].TableName = "tblLongTermMinMax";
            }
            catch(Exception ex)
            {
                ds1 = null;
                EventLog.WriteEntry(Siemens.Automation.PMC.Driver.SEA.DAL.DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
                throw ex;
            }

            return ds1;
        }
        #endregion

        #region SetLongTermMinMax
        /// <summary>
        /// Stores the min, max values and corresponding timestamps for data 
        /// provided int the data set param
        /// </summary>
        /// <param name="i_objCS">Login object (for validating login state)</param>
        /// <param name="i_ds">Min Max dataset</param>
        public void SetLongTermMinMax(ClientSecPerms i_objCS, DataSet i_ds)
        {
            try
            {
                int nRetVal = 0;

                if((i_ds == null) || (i_ds.Tables == null) || (i_ds.Tables[0].Rows.Count == 0))
                {
                    Exception ex = new Exception("Wrong input parameters");
                    EventLog.WriteEntry(Siemens.Automation.PMC.Driver.SEA.DAL.DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
                    throw ex;
                }

                SqlParameter[] Parms = new SqlParameter[11];
                
                Parms[0] = new SqlParameter("@TimeStamp", SqlDbType.DateTime, 8, "TimeStamp");
                Parms[1] = new SqlParameter("@DevID", SqlDbType.Int, 4, "DeviceID");
                Parms[2] = new SqlParameter("@RegID", SqlDbType.Int, 4, "RegisterID");
                Parms[3] = new SqlParameter("@MinValue", SqlDbType.Float, 8, "Min");
                Parms[4] = new SqlParameter("@MaxValue", SqlDbType.Float, 8, "Max");
                Parms[5] = new SqlParameter("@AvgMin", SqlDbType.Float, 8, "AvgMin");
                Parms[6] = new SqlParameter("@AvgMax", SqlDbType.Float, 8, "AvgMax");	
                Parms[7] = new SqlParameter("@AvgDiff", SqlDbType.Float, 8, "AvgDiff");
                Parms[8] = new SqlParameter("@MaxDiff", SqlDbType.Float, 8, "MaxDiff");
                Parms[9] = new SqlParameter("@MinTimeStamp", SqlDbType.DateTime, 8, "MinTimeStamp");
                Parms[10] = new SqlParameter("@MaxTimeStamp", SqlDbType.DateTime, 8, "MaxTimeStamp");

                nRetVal = m_DAO.RunSP(i_ds, i_ds.Tables["tblLongTermMinMax"], "sp_Set_MinMaxSummaryData", Parms, 1, null);

                if(-1 == nRetVal)
                {
                    throw new Exception("operation Failed in SPROC");
                }
            }
            catch(Exception ex)
            {
                EventLog.WriteEntry(Siemens.Automation.PMC.Driver.SEA.DAL.DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
                throw ex;
            }
        }
        #endregion

        #region DeleteLongTermMinMax
        /// <summary>
        /// Deletes min max data within the given time span (not inclusive)
        /// </summary>
        /// <param name="i_objCS">Login object (for validating login state)</param>
        /// <param name="i_dtStart">Start Date</param>
        /// <param name="i_dtStop">End Date</param>
        public void DeleteLongTermMinMax(ClientSecPerms i_objCS, DateTime i_dtStart, DateTime i_dtStop)
        {
            try
            {
                int nRetVal = 0;

                SqlParameter[] Parms = new SqlParameter[2];
                Parms[0] = new SqlParameter("@dtStart", SqlDbType.DateTime, 8);
                Parms[1] = new SqlParameter("@dtStop", SqlDbType.DateTime, 8);

                Parms[0].Value = i_dtStart;
                Parms[1].Value = i_dtStop;

                nRetVal = m_DAO.RunSP("sp_Delete_MinMaxSummaryData", Parms);

                if(-1 == nRetVal)
                {
                    throw new Exception("operation Failed in SPROC");
                }
            }
            catch(Exception ex)
            {
                EventLog.WriteEntry(Siemens.Automation.PMC.Driver.SEA.DAL.DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
                throw ex;
            }
        }
        #endregion
        #endregion

    } //end of class MinMax
} //end of namespace Siemens.Automation.PMC.Driver.SEA.DAL
