using System;
using System.Diagnostics;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
    /// <summary>
    /// The Trims logic retrieves, adds, updates and deletes trim schedules and performs trims.
    /// </summary>
    public class Trims : MarshalByRefObject
    {
        /// <summary>
        /// A DAO proxy.
        /// </summary>
        private DAO m_DAO;
        public Trims()
        {
            m_DAO = new DAO();
        }
        public DataSet GetTrims( ClientSecPerms i_objCS)
        {
            DataSet l_dsTrims = new DataSet();
            try
            {
                //Use this to just run raw data into dataset, Table and column names left intact
                DataTableMapping tmTable = new DataTableMapping("Table", "tblTrims");   
			    
                SqlParameter[] l_oSProcParams = { 
                                              };

			    m_DAO.RunSP( "sp_GetTrims", l_oSProcParams, tmTable, l_dsTrims );
                l_dsTrims.DataSetName = "dsTrimList";

            }
            catch ( Exception e )
            {
                l_dsTrims = null;
                throw( e );
            }

            return l_dsTrims;
        }



        /// <summary>
        ///  Adds a new  trim schedule
        /// </summary>
        /// <param name="i_objCS">ClientSecurity object</param>
        /// <param name="i_nScheduleTypeID">Schedule type</param>
        /// <param name="i_nTablesMask">Mask of the tables to trim</param>
        /// <param name="i_nTrimBefore">Number of days of data to keep</param>
        /// <param name="i_nDateOptionTypeID">Date option type</param>
        /// <param name="i_strScheduleRunTime">Run time of the schedule</param>
        /// <returns>Result of the stored procedure</returns>
        public int AddTrim( ClientSecPerms i_objCS,
            int i_nScheduleTypeID, int i_nTablesMask, int i_nTrimBefore,
            int i_nDateOptionTypeID, string i_strScheduleRunTime)
        {
            int l_nTrimID = 0;
            try
            {
                l_nTrimID = 0;

                SqlParameter[] oTrimParams =
					{
                        new SqlParameter("@TablesMask", SqlDbType.Int, 4),
						new SqlParameter("@TrimBefore", SqlDbType.Int, 4 ),
						new SqlParameter("@ScheduleTypeID", SqlDbType.Int, 4 ),
						new SqlParameter("@DateOptionTypeID", SqlDbType.Int, 4 ),
						new SqlParameter("@ScheduleRunTime", SqlDbType.Char, 4 )
					};
                oTrimParams[0].Value = i_nTablesMask;
                oTrimParams[1].Value = i_nTrimBefore;
                oTrimParams[2].Value = i_nScheduleTypeID;
                oTrimParams[3].Value = i_nDateOptionTypeID;
                oTrimParams[4].Value = i_strScheduleRunTime;

                l_nTrimID = m_DAO.RunSP("sp_Add_Trim", oTrimParams);
                if (-1 == l_nTrimID)
                {
                    throw (new Exception(Constants.SPROCERROR));
                }
            }
            catch (Exception e)
            {
                EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
                throw (e);
            }
            return l_nTrimID;

        }  


        /// <summary>
        ///  Updates a  trim schedule
        /// </summary>
        /// <param name="i_objCS">ClientSecurity object</param>
        /// <param name="i_nScheduleTypeID">Schedule type</param>
        /// <param name="i_nTrimID">Trim schedule to update</param>
        /// <param name="i_nTablesMask">Mask of the tables to trim</param>
        /// <param name="i_nTrimBefore">Number of days of data to keep</param>
        /// <param name="i_nDateOptionTypeID">Date option type</param>
        /// <param name="i_strScheduleRunTime">Run time of the schedule</param>
        /// <returns>Result of the stored procedure</returns>
        public int UpdateTrim( ClientSecPerms i_objCS,
            int i_nScheduleTypeID, int i_nTrimID, int i_nTablesMask, 
            int i_nTrimBefore, int i_nDateOptionTypeID, string i_strScheduleRunTime)
        {
            int l_nTrimID = 0;
            try
            {
                l_nTrimID = 0;

                SqlParameter[] oTrimParams =
					{
					    new SqlParameter("@TrimID", SqlDbType.Int, 4),
                        new SqlParameter("@TablesMask", SqlDbType.Int, 4),
						new SqlParameter("@TrimBefore", SqlDbType.Int, 4 ),
						new SqlParameter("@ScheduleTypeID", SqlDbType.Int, 4 ),
						new SqlParameter("@DateOptionTypeID", SqlDbType.Int, 4 ),
						new SqlParameter("@ScheduleRunTime", SqlDbType.Char, 4 )
					};

                oTrimParams[0].Value = i_nTrimID;
                oTrimParams[1].Value = i_nTablesMask;
                oTrimParams[2].Value = i_nTrimBefore;
                oTrimParams[3].Value = i_nScheduleTypeID;
                oTrimParams[4].Value = i_nDateOptionTypeID;
                oTrimParams[5].Value = i_strScheduleRunTime;

                l_nTrimID = m_DAO.RunSP("sp_Update_Trim", oTrimParams);
                if (-1 == l_nTrimID)
                {
                    throw (new Exception(Constants.SPROCERROR));
                }
            }
            catch (Exception e)
            {
                EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
                throw (e);
            }
            return l_nTrimID;

        }  

        /// <summary>
        /// This function removes a  trim schedule from database.
        /// </summary>
        public void DeleteTrim( ClientSecPerms i_objCS, int i_nTrimID)
        {
            try
            {
                SqlParameter[] l_oTrimParam = { new SqlParameter( "@TrimID", SqlDbType.Int, 4 ) };
                l_oTrimParam[0].Value = i_nTrimID;
                m_DAO.RunSP( "sp_Delete_Trim", l_oTrimParam );
            }
            catch ( Exception e )
            {
                EventLog.WriteEntry( DBMgr.Source, e.ToString( ), EventLogEntryType.Error );
                throw ( e );
            }
        }

        /// <summary>
        /// This function trims the selected tables of data older than the given number of days.
        /// </summary>
        public void PerformTrim(ClientSecPerms i_objCS, int TablesMask, int TrimBefore)
        {
            try
            {

                SqlParameter[] oSqlParam = { 
                                                  new SqlParameter( "@TablesMask", SqlDbType.Int, 4 ),
                                                  new SqlParameter( "@TrimDate", SqlDbType.DateTime )
                                           };
                DateTime dtTrim;

                dtTrim = System.DateTime.Now ;
                TimeSpan TSp = new TimeSpan(TrimBefore,0,0,0);
                dtTrim = dtTrim.Subtract(TSp);



                oSqlParam[0].Value = TablesMask;
                oSqlParam[1].Value = dtTrim;

                m_DAO.RunSP("sp_Trim", oSqlParam);
            }
            catch ( Exception e )
            {
                EventLog.WriteEntry( DBMgr.Source, e.ToString( ), EventLogEntryType.Error );
                throw ( e );
            }
       }
    }
}
