/*
 * Writes system log entries and reads or deletes them through stored procedures run by a
 * per-instance DAO. Each method fills a SqlParameter array and hands it to m_DAO.RunSP. Where a
 * method filters, it first replaces a LOGTYPES.ALL or ERRORTYPES.ALL code with DBNull. Reads also
 * pass a table mapping and a DataSet to fill. WriteEntry, GetAEMEventLog and DeleteAEMEventLog
 * write any exception to the Windows event log under DBMgr.Source and rethrow it, so callers still
 * see the failure. The three named getters only fix the log type before calling GetAEMEventLog.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
    /// <summary>
    /// The SysLogs.cs file implements the logic to retrieve and add SeaView System Logs to database.
    /// </summary>
    public class SysLogs : MarshalByRefObject
    {
        public enum LOGTYPES: int
        {
            SYSTEM = 0,
            SECURITY,
            ALARM,
            ALL,

        };
        public enum ERRORTYPES: int
        {
            INFORMATION = 0,
            SUCCESS,
            FAILURE,
            WARNING,
            ERROR,
            ALL,

        };
        /// <summary>
        /// Created in the constructor and used for every stored procedure call made by this
        /// instance.
        /// </summary>
        private DAO m_DAO;
        public SysLogs( )
        {
            m_DAO = new DAO();
        }
        /// <summary>
        /// Inserts one log entry via sp_Write_SysLogEntry and returns nothing; no result from the
        /// procedure is checked.
        /// </summary>
        public void WriteEntry( ClientSecPerms i_objClientSecPerms, 
            int i_nLogType, int i_nEntryType, DateTime i_dtOccTime,
            int i_nSourceID, string i_strCategory,  int i_nEventID, 
            string i_strUserID, string i_strComputerName, string i_strMessage,
            string i_strData )
        {
            try
            {
                // The sizes bound what is sent: a string longer than its size is cut, so a
                // 100-character message reaches the procedure as its first 80 characters.
                SqlParameter[] oSysLogParams = { 
                                                   new SqlParameter( "@LogType", SqlDbType.Int, 4 ),
                                                   new SqlParameter( "@EntryType", SqlDbType.Int, 4 ),
                                                   new SqlParameter( "@TimeOfOccurance", SqlDbType.DateTime ),
                                                   new SqlParameter( "@SourceID", SqlDbType.Int, 4 ),
                                                   new SqlParameter( "@Category", SqlDbType.VarChar, 25 ),
                                                   new SqlParameter( "@EventID", SqlDbType.Int, 4 ),
                                                   new SqlParameter( "@UserID", SqlDbType.Char, 8 ),
                                                   new SqlParameter( "@ComputerName", SqlDbType.VarChar, 25 ),
                                                   new SqlParameter( "@Message", SqlDbType.VarChar, 80 ),
                                                   new SqlParameter( "@Data", SqlDbType.VarChar, 80 )
                                               };
                // Values are assigned by index, so their order must follow the parameter array
                // above.
                oSysLogParams[0].Value = i_nLogType;
                oSysLogParams[1].Value = i_nEntryType;
                oSysLogParams[2].Value = i_dtOccTime ;
                oSysLogParams[3].Value = i_nSourceID;
                oSysLogParams[4].Value = i_strCategory;
                oSysLogParams[5].Value = i_nEventID;
                oSysLogParams[6].Value = i_strUserID;
                oSysLogParams[7].Value = i_strComputerName ;
                oSysLogParams[8].Value = i_strMessage ;
                oSysLogParams[9].Value = i_strData ;
                
                m_DAO.RunSP( "sp_Write_SysLogEntry", oSysLogParams );

            }
			catch ( Exception e )
			{
                // Records the full exception text, then rethrows the same exception object to the
                // caller.
                EventLog.WriteEntry( DBMgr.Source,e.ToString(), EventLogEntryType.Error );
			    throw( e );
			}
      
        }

        /// <summary>
        /// Alarm entries use log type Constants.ALARMLOG (1).
        /// </summary>
        public DataSet GetAlarmEventLog( ClientSecPerms i_objClientSecPerms, DateTime i_dtStart, DateTime i_dtStop )
        {
            return GetAEMEventLog( Constants.ALARMLOG, i_objClientSecPerms, i_dtStart, i_dtStop );
        }

        /// <summary>
        /// System entries use log type Constants.SYSEVENTLOG (2).
        /// </summary>
        public DataSet GetSystemEventLog( ClientSecPerms i_objClientSecPerms, DateTime i_dtStart, DateTime i_dtStop )
        {
           return GetAEMEventLog( Constants.SYSEVENTLOG, i_objClientSecPerms, i_dtStart, i_dtStop );
        }

        /// <summary>
        /// Security entries use log type Constants.SECURITYLOG (3).
        /// </summary>
        public DataSet GetSecurityEventLog( ClientSecPerms i_objClientSecPerms, DateTime i_dtStart, DateTime i_dtStop )
        {
            return GetAEMEventLog( Constants.SECURITYLOG, i_objClientSecPerms, i_dtStart, i_dtStop );
        }

        /// <summary>
        /// Runs sp_Get_SysEventLogs for one log type and time range and returns the filled DataSet
        /// named dsLog. On failure the exception is logged and rethrown instead of returning.
        /// </summary>
        public DataSet GetAEMEventLog( int i_nLogType, ClientSecPerms i_objClientSecPerms, DateTime i_dtStart, DateTime i_dtStop )
        {
            DataSet l_dsSysLog = new DataSet();
            try
            {

                SqlParameter[] l_oSysLogParams = { 
                                                   new SqlParameter( "@LogType", SqlDbType.Int, 4 ),
                                                   new SqlParameter( "@StartTime", SqlDbType.DateTime ),
                                                   new SqlParameter( "@StopTime", SqlDbType.DateTime )
                                               };
                // A log type of 3 (LOGTYPES.ALL) is sent as DBNull and any other number is sent as
                // given; for example 1 goes out as 1, and 3 as NULL.
                if ( (int) LOGTYPES.ALL == i_nLogType)
                    l_oSysLogParams[0].Value = DBNull.Value;
                else
                    l_oSysLogParams[0].Value = i_nLogType;

                l_oSysLogParams[1].Value =  i_dtStart;
                l_oSysLogParams[2].Value = i_dtStop;

                //Use this to just run raw data into dataset, Table and column names left intact
                DataTableMapping tmTable = new DataTableMapping( "SEA_SysEventLogs","tblLog" );

                // The mapping pairs the result table name SEA_SysEventLogs with tblLog, so the
                // filled table can be found under tblLog.
                m_DAO.RunSP( "sp_Get_SysEventLogs", l_oSysLogParams, tmTable, l_dsSysLog );

                // Setting it here so that ComboBox.DataSource works for 
                // Logs Viewer. There is some strange behavior in .NET names
                // not staying set..
                l_dsSysLog.DataSetName = "dsLog";

            }
			catch ( Exception e )
			{
                l_dsSysLog = null;
                EventLog.WriteEntry( DBMgr.Source,e.ToString(), EventLogEntryType.Error );
			    throw( e );
			}      

            return l_dsSysLog;

        }


        /// <summary>
        /// Deletes entries through sp_Delete_SysEventLogs, filtered by log type, entry type and
        /// time range, and returns nothing.
        /// </summary>
        public void DeleteAEMEventLog( ClientSecPerms i_objClientSecPerms, int i_nLogType, int i_nEntryType, DateTime i_dtStart, DateTime i_dtStop )
        {
            
            try
            {
                SqlParameter[] l_oSysLogParams = { 
                                                   new SqlParameter( "@LogType", SqlDbType.Int, 4 ),
                                                   new SqlParameter( "@EntryType", SqlDbType.Int, 4 ), 
                                                   new SqlParameter( "@StartTime", SqlDbType.DateTime ),
                                                   new SqlParameter( "@StopTime", SqlDbType.DateTime )
                                               };

                // Each ALL code is replaced with DBNull on its own: log type 3 with entry type 2
                // sends @LogType as NULL and @EntryType as 2.
                if ( (int) LOGTYPES.ALL == i_nLogType )
                    l_oSysLogParams[0].Value = DBNull.Value;
                else
                    l_oSysLogParams[0].Value = i_nLogType;

                if ( (int) ERRORTYPES.ALL == i_nEntryType )
                    l_oSysLogParams[1].Value = DBNull.Value;
                else
                    l_oSysLogParams[1].Value = i_nEntryType;

                l_oSysLogParams[2].Value =  i_dtStart;
                l_oSysLogParams[3].Value = i_dtStop;

                DataTableMapping tmTable = new DataTableMapping( "SEA_SysEventLogs","tblLog" );

                // Runs with parameters only; no DataSet or mapping is passed for the delete.
                m_DAO.RunSP( "sp_Delete_SysEventLogs", l_oSysLogParams );
      
            }
            catch ( Exception e )
			{
                EventLog.WriteEntry( DBMgr.Source,e.ToString(), EventLogEntryType.Error );
			    throw( e );
			}      
        }
    }
}
