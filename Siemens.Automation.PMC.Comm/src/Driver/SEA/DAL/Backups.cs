/*
 * Manages database backups by running SQL Server stored procedures and one raw query through a DAO
 * created per instance. It lists, adds, updates and deletes backup schedules, starts a backup of a
 * named database, and reads the file list of a backup file. Every method builds its own
 * SqlParameter array, so calls share nothing beyond the DAO. All methods except the listing one
 * write any exception to the event log under DBMgr.Source and then rethrow it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Diagnostics;

using Siemens.Automation.PMC.Driver.SEA.Utils;
using Siemens.Automation.PMC.Driver.SEA.Common;

namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
	public class Backups : MarshalByRefObject
	{
		DAO m_DAO;
		#region Constructor 
		public Backups()
		{
			// One DAO per Backups instance, created here and used by every method afterwards.
			m_DAO = new DAO();
		}

		#endregion 
		#region retrieve methods

		public DataSet GetBackups( ClientSecPerms i_objCS )
		{
			DataSet dsBackupList = new DataSet();
			try
			{
				// "Table" is the adapter's default source table name, so this mapping makes the
				// result appear as tblBackups in the returned DataSet.
				DataTableMapping m_datamap = new DataTableMapping("Table","tblBackups");
				SqlParameter[] p_aSqlParams = new SqlParameter[0];

				m_DAO.RunSP("sp_GetBackups", p_aSqlParams, m_datamap, dsBackupList);
				dsBackupList.DataSetName = "dsBackupList";
			}
			catch(Exception e)
			{
				dsBackupList = null;
				throw e;
			}
			return dsBackupList;
		}

        /// <summary>
        /// Inserts a backup schedule. A DAO result of -1 becomes an exception, and any other value
        /// is returned unchanged.
        /// </summary>
        public int AddBackup(ClientSecPerms i_objCS, int i_nScheduleTypeID, string i_strBackupType, string i_strBackupDir, int i_nDateOptionTypeID, string i_strScheduleRunTime)
        {

            int nReturn = 0;
            try
            {
                nReturn = 0;
                SqlParameter[] p_Params ={
					new SqlParameter("@BackupType",SqlDbType.VarChar,1),
					new SqlParameter("@BackupDir",SqlDbType.VarChar,255),
					new SqlParameter("@ScheduleTypeID",SqlDbType.Int,4),
					new SqlParameter("@DateOptionTypeID",SqlDbType.Int,4),
					new SqlParameter("@ScheduleRunTime",SqlDbType.Char,4)};

                p_Params[0].Value = i_strBackupType;
                p_Params[1].Value = i_strBackupDir;
                p_Params[2].Value = i_nScheduleTypeID;
                p_Params[3].Value = i_nDateOptionTypeID;
                p_Params[4].Value = i_strScheduleRunTime;


                nReturn = m_DAO.RunSP("sp_Add_Backup", p_Params);
                // The check sits inside the try, so this failure is logged by the catch below like
                // any other error.
                if (-1 == nReturn)
                    throw new Exception("operation Failed in SPROC");


                return nReturn;
            }
            catch (Exception e)
            {
                // The error is logged before it is rethrown, so it is recorded even when the
                // caller handles it.
                EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
                throw e;
            }

        }

        public int UpdateBackup(ClientSecPerms i_objCS, int i_nScheduleTypeID, int i_nBackupID, string i_strBackupType, string i_strBackupDir, int i_nDateOptionTypeID, string i_strScheduleRunTime)
        {

            int nReturn = 0;
            try
            {
                nReturn = 0;
                SqlParameter[] p_Params ={
					new SqlParameter("@BackupID",SqlDbType.Int,4),
					new SqlParameter("@BackupType",SqlDbType.VarChar,1),
					new SqlParameter("@BackupDir",SqlDbType.VarChar,255),
					new SqlParameter("@ScheduleTypeID",SqlDbType.Int,4),
					new SqlParameter("@DateOptionTypeID",SqlDbType.Int,4),
					new SqlParameter("@ScheduleRunTime",SqlDbType.Char,4)};

                p_Params[0].Value = i_nBackupID;
                p_Params[1].Value = i_strBackupType;
                p_Params[2].Value = i_strBackupDir;
                p_Params[3].Value = i_nScheduleTypeID;
                p_Params[4].Value = i_nDateOptionTypeID;
                p_Params[5].Value = i_strScheduleRunTime;


                nReturn = m_DAO.RunSP("sp_Update_Backup", p_Params);
                if (-1 == nReturn)
                    throw new Exception("operation Failed in SPROC");


                return nReturn;
            }
            catch (Exception e)
            {
                EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
                throw e;
            }

        }

        /// <summary>
        /// Unlike add and update, this method does not inspect the DAO's return value, so only an
        /// exception counts as failure.
        /// </summary>
        public void DeleteBackup(ClientSecPerms i_objCS, int i_nBackupID)
		{
			try
			{
				SqlParameter[] p_aSqlParams = new SqlParameter[1];
				p_aSqlParams[0]= new SqlParameter("@BackupID", SqlDbType.Int, 4);
				p_aSqlParams[0].Value = i_nBackupID;

				m_DAO.RunSP("sp_Delete_Backup", p_aSqlParams );

			}
			catch( Exception e)
			{
                EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

        /// <summary>
        /// Starts a backup of DBName through sp_Backup, writing to a file whose name is built from
        /// the project and the current local time.
        /// </summary>
        public void PerformBackup(ClientSecPerms i_objCS, string DBName, int ProjID, string ProjName, char cBackupType, string strBackupDir)
        {

            try
            {
                DateTime dt;
                string BackupFile;
                dt = System.DateTime.Now;
                // 'P' selects a _DIFF_ name, and any other character gives _FULL_. The stamp is a
                // two-digit year, an abbreviated month, the day, then 24-hour time to the second.
                // For example, directory D:\Bk, project Plant and ID 7 give
                // D:\Bk\Plant_DIFF_<stamp>_7.dat. Two backups of one project in the same second
                // get the same name.
                if (cBackupType == 'P')
                    BackupFile = strBackupDir + "\\" + ProjName + "_DIFF_" + dt.ToString("yyMMMdd-HHmmss") + "_" + ProjID.ToString() + ".dat";
                else
                    BackupFile = strBackupDir + "\\" + ProjName + "_FULL_" + dt.ToString("yyMMMdd-HHmmss") + "_" + ProjID.ToString() + ".dat";


                SqlParameter[] p_SqlParams ={
					new SqlParameter("@DBName",SqlDbType.VarChar,30),
					new SqlParameter("@FileName",SqlDbType.VarChar,255),
					new SqlParameter("@BackupType",SqlDbType.Char,1) };

                p_SqlParams[0].Value = DBName;
                p_SqlParams[1].Value = BackupFile;
                p_SqlParams[2].Value = cBackupType;
                m_DAO.RunSP("sp_Backup", p_SqlParams);
            }
            catch (Exception e)
            {
                EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
                throw e;
            }
        }

        /// <summary>
        /// Runs RESTORE FILELISTONLY as plain text against the given backup file and returns the
        /// listed files in a table named FileList.
        /// </summary>
        public DataSet FileListOnly(ClientSecPerms i_objCS, string BackupFile)
        {
            try
            {
                DataTableMapping m_datamap = new DataTableMapping("Table", "FileList");
                DataSet ds = new DataSet();
                // Doubling each single quote keeps a path such as Ops'dir inside the T-SQL string
                // literal. A null path concatenates as an empty string, which gives DISK = ''.
                string strSafeFile = (BackupFile == null) ? null : BackupFile.Replace("'", "''");
                m_DAO.RunQuery("RESTORE FILELISTONLY FROM DISK = '" + strSafeFile + "';", m_datamap, ds, 10);
                return ds;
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
