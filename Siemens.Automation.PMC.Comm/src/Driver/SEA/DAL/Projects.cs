using System;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections;
using System.Diagnostics;
using Microsoft.Win32;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
	/// <summary>
	/// Projects BLL class.
	/// </summary>
	public class Projects : MarshalByRefObject
	{
		private ProjectsDAO m_PDAO;
		
		private static string m_strServerName;
		private static string m_strUserID;
		private static string m_strPasswd;
		private static string m_strInstallPath;
		private static string m_strDBInstallPath;
		private static string m_strSqlFile;
		private static string m_strCurrentProj;
		public static string m_strCurrentProjConn;				//Since project setting is to a static variable

		public Projects()
		{
			GetInstallSettings();
			m_PDAO = new ProjectsDAO(m_strServerName,m_strUserID,m_strPasswd);
		}

		///<summary>
		///This method will fetch the install directory and DB install path as configured by the user
		///in the winsetup program. It will also fetch the sql installation path from the dbscript.sql
		///file that was written during sea installation.
		///</summary>
		private void GetInstallSettings()
		{
			RegistryKey rkInstall = Registry.LocalMachine;
			rkInstall = rkInstall.OpenSubKey("SOFTWARE\\SIEMENS\\AEM\\PATH");
			m_strInstallPath = rkInstall.GetValue("SysxPath").ToString();
			rkInstall.Close();

			rkInstall = Registry.LocalMachine;
			rkInstall = rkInstall.OpenSubKey("SOFTWARE\\SIEMENS\\AEM\\PATH");
			m_strDBInstallPath = rkInstall.GetValue("DBPath").ToString();
			rkInstall.Close();
			m_strDBInstallPath += "\\";

			StreamReader objSr = new StreamReader(File.OpenRead(m_strInstallPath + "\\DAL\\Database\\Scripts\\dbscript.sql"));
			EventLog.WriteEntry(DBMgr.Source, m_strDBInstallPath);
			m_strSqlFile = objSr.ReadLine();
			m_strServerName = objSr.ReadLine();
			m_strUserID = objSr.ReadLine();
			m_strPasswd = objSr.ReadLine();
			objSr.Close();
		}

		///<summary>
		///This method will fetch the name of the last loaded database and load it in the project
		///connection string. If no database exists, then an exception is thrown so that only the new
		///project and load project operations can be performed.
		///</summary> 
		public void LoadDefaultProject()
		{
			m_strCurrentProj = GetDefaultDB();
			if (m_strCurrentProj != null)
				m_strCurrentProjConn = GetProjConnString();
			else
			{
				m_strCurrentProjConn = null;
				Exception objEx = new Exception("No default project present");
				throw objEx;
			}
			EventLog.WriteEntry(DBMgr.Source, m_strCurrentProj, EventLogEntryType.SuccessAudit);
		}

		///<summary>
		///This method builds the database connection string for the current project.
		///</summary>
		private string GetProjConnString()
		{
			return String.Format(@"Data Source="+m_strServerName+";Initial Catalog={0};User Id={1};Password={2};Pooling = 'false'", m_strCurrentProj,m_strUserID,m_strPasswd);
		}

		///<summary>
		///Escapes a value to be placed inside a quoted SQL string literal.
		///</summary>
		private static string QuoteSqlLiteral(string strValue)
		{
			return strValue == null ? null : strValue.Replace("'", "''");
		}

		///<summary>
		///Escapes a value to be placed inside a bracketed SQL identifier.
		///</summary>
		private static string QuoteSqlIdentifier(string strValue)
		{
			return strValue == null ? null : strValue.Replace("]", "]]");
		}

		///<summary>
		///Checks that a value can be used as a single file name part without separators or quotes.
		///</summary>
		private static bool IsPlainFileNamePart(string strValue)
		{
			return !String.IsNullOrEmpty(strValue) && strValue.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
		}

		/// <summary>
		/// This method returns the list of projects in the database in a ADO.NET DataSet
		/// </summary>
		/// <returns>DataSet containing the list of projects</returns>
		public DataSet GetProjectList(ClientSecPerms i_objClientSecPerms)
		{
			DataSet dsProjects = new DataSet();
			try
			{
				DataTableMapping tableMapping = new DataTableMapping("SEA_Projects", "tblProjects");
				m_PDAO.RunSP("sp_Get_Projects", null, tableMapping, dsProjects);
				dsProjects.DataSetName = "dsProjectList";
			}
			catch(Exception e)
			{
				dsProjects = null;
				EventLog.WriteEntry(DBMgr.Source, e.ToString(),EventLogEntryType.Error);
				throw e;
			}
			return dsProjects;
		}

		/// <summary>
		/// This method creates a copy of the empty database and adds it to the list of databases
		/// in the supplied  SQL database.
		/// </summary>
		/// <param name="i_strProjectTitle">The title of the project to add</param>
		/// <param name="i_dtDateCreated">The date when the project was created</param>
		/// <returns>The project ID of the new project</returns>
		public int CreateNewProject(ClientSecPerms i_objClientSecPerms, string i_strProjectTitle, DateTime i_dtDateCreated)
		{
			int objCount = -1;
			try
			{
				//Add to the master directory of projects
				string strCommand = i_strProjectTitle;
				SqlParameter[] parms = new SqlParameter[4];
				parms[0] = new SqlParameter("@DBName", System.Data.SqlDbType.VarChar, 50);
				parms[0].Value = strCommand;
				parms[1] = new SqlParameter(("@DateCreated"), System.Data.SqlDbType.DateTime);
				parms[1].Value = i_dtDateCreated;
				parms[2] = new SqlParameter(("@ProjectTitle"), System.Data.SqlDbType.VarChar, 50);
				parms[2].Value = i_strProjectTitle;
				parms[3] = new SqlParameter(("@Version"), System.Data.SqlDbType.Real, 4);
				parms[3].Value = 2;
				objCount = m_PDAO.RunSP("sp_Add_Project", parms);

				//We make a copy of the empty template database and attach it to sql

				try
				{
					//Copy database from this location to the directory where db resides
					strCommand = "prj" + objCount.ToString();
					string strNewFile = m_strDBInstallPath + strCommand + @"_Data.mdf";
					string strSourceFile = m_strInstallPath + "\\DAL\\Database\\Schema\\Template.mdf";
					EventLog.WriteEntry(DBMgr.Source, "CreateNewProject Copying " + strSourceFile + " to " + strNewFile,EventLogEntryType.Information);
					File.Copy(strSourceFile, strNewFile);
					EventLog.WriteEntry(DBMgr.Source, "CreateNewProject Copy Complete",EventLogEntryType.Information);
						
					//Register this database in master
					Array.Clear(parms, 0, parms.GetLength(0));
					parms[0] = new SqlParameter("@DBName", System.Data.SqlDbType.VarChar, 50);
					parms[0].Value = strCommand;
					parms[1] = new SqlParameter("@PhysName", System.Data.SqlDbType.NVarChar, 260);
					parms[1].Value = strNewFile;
					parms[2] = null;
					
					MasterDAO masterDao = new MasterDAO(m_strServerName,m_strUserID,m_strPasswd);
					masterDao.RunSP("sp_attach_single_file_db", parms);

					//Set this database as the current project database to handle connection string
					m_strCurrentProj = strCommand;
					m_strCurrentProjConn = GetProjConnString();
				}
				catch(Exception e)
				{
					if (objCount != -1)
					{
						EventLog.WriteEntry(DBMgr.Source, "CreateNewProject Inner: " + e.ToString(), EventLogEntryType.Error);
						//Incase of error, we delete the project entry, also we need to maintain the m_strCurrentProj so set it back to the default project before deleting the entry
						try
						{
							LoadDefaultProject();
						}
						catch(Exception exLoad)
						{
							EventLog.WriteEntry(DBMgr.Source, exLoad.ToString(), EventLogEntryType.Warning);
						}
						try
						{
							DeleteProject(null, objCount);
						}
						catch(Exception exDelete)
						{
							EventLog.WriteEntry(DBMgr.Source, exDelete.ToString(), EventLogEntryType.Error);
						}
					}
					throw e;
				}	
			}
			catch(Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}

			return objCount;

		}

		public int AddExistingProject(ClientSecPerms i_objClientSecPerms, string i_strDBName, string i_strProjectTitle)
		{
			int nCount = -1;

			try
			{
				//Add to the master directory of projects
				string strCommand = i_strDBName;
				SqlParameter[] parms = new SqlParameter[4];
				parms[0] = new SqlParameter("@DBName", System.Data.SqlDbType.VarChar, 50);
				parms[0].Value = strCommand;
				parms[1] = new SqlParameter(("@DateCreated"), System.Data.SqlDbType.DateTime);
				parms[1].Value = DateTime.Now;
				parms[2] = new SqlParameter(("@ProjectTitle"), System.Data.SqlDbType.VarChar, 50);
				parms[2].Value = i_strProjectTitle;
				parms[3] = new SqlParameter(("@Version"), System.Data.SqlDbType.Real, 4);
				parms[3].Value = 2;
				nCount = m_PDAO.RunSP("sp_Add_Existing_Project", parms);
			}
			catch(Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
			return nCount;
		}

		/// <summary>
		/// This method sets the selected project as open.
		/// </summary>
		/// <param name="i_nProjectID"></param>
		public void OpenProject(ClientSecPerms i_objClientSecPerms, int i_nProjectID)
		{
			try
			{
				object objResult = m_PDAO.RunScalar(" SELECT DatabaseName FROM SEA_Projects WHERE ProjectID = " + i_nProjectID.ToString());
				//Change the connection string to fetch from the specified DB
				//to handle connection string
				if (objResult != null)
				{
					m_strCurrentProj = objResult.ToString();
					m_strCurrentProjConn = GetProjConnString();
				}
				else
					throw new Exception("Could not open project with ID " + i_nProjectID.ToString());

			}
			catch(Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}
		
		/// <summary>
		/// This method drops the database of the project with the given project ID and deletes
		/// the project from the project list.
		/// </summary>
		/// <param name="i_nProjectID">The project ID of the project to be deleted</param>
		public void DeleteProject(ClientSecPerms i_objClientSecPerms, int i_nProjectID)
		{
			try
			{
				object objResult = m_PDAO.RunScalar(" SELECT DatabaseName FROM SEA_Projects WHERE ProjectID = " + i_nProjectID.ToString());
				if (objResult == null)
					throw new Exception("Wrong input parameters");
				if (m_strCurrentProj == objResult.ToString())
					throw new Exception("cannot delete open project");
					
				string strCommand;
				
				strCommand = "IF EXISTS (SELECT name FROM master.dbo.sysdatabases WHERE name = N'" + QuoteSqlLiteral(objResult.ToString()) + "' ) DROP DATABASE [" + QuoteSqlIdentifier(objResult.ToString()) + "]";
				m_PDAO.RunNonQuery(strCommand, null);
				SqlParameter[] parms = new SqlParameter[1];
				parms[0] = new SqlParameter(@"@ProjectID", System.Data.SqlDbType.Int);
				parms[0].Value = i_nProjectID;
				m_PDAO.RunSP("sp_Delete_Project", parms);
			}
			catch(Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// This method gets the DBName for the last project that the user opened. Else it returns null.
		/// </summary>
		/// <returns>The database name of the default project, or null</returns>
		private string GetDefaultDB()
		{
			string strResult;
			try
			{
				SqlParameter[] parms = new SqlParameter[1];
				parms[0] = new SqlParameter("@DBName", System.Data.SqlDbType.VarChar, 50);
				parms[0].Direction = ParameterDirection.Output;

				ProjectsDAO Proj = new ProjectsDAO(m_strServerName,m_strUserID,m_strPasswd);
				Proj.RunSP("sp_Get_DefaultDB", parms);
				
				if (System.DBNull.Value == parms[0].Value)
					strResult = null;
				else
					strResult = (string)parms[0].Value;
			}
			catch(Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
			return strResult;
		}

		/// <summary>
		/// This method gets the default project. If no project is available it sets the project ID to -1 and
		/// the project title to null.
		/// </summary>
		/// <param name="o_nProjectID">The Project ID of the default project</param>
		/// <param name="o_strProjectTitle">The project title of the default project</param>
		public void GetDefaultProject(ClientSecPerms i_objClientSecPerms, out int o_nProjectID, out string o_strProjectTitle)
		{
			try
			{
				SqlParameter[] parms = new SqlParameter[2];
				parms[0] = new SqlParameter("@ProjectID", System.Data.SqlDbType.Int);
				parms[1] = new SqlParameter("@ProjectTitle", System.Data.SqlDbType.VarChar, 50);
				
				//Set output parameter direction
				parms[0].Direction = ParameterDirection.Output;
				parms[1].Direction = ParameterDirection.Output;
			
				m_PDAO.RunSP("sp_Get_DefaultProject", parms);
				if (System.DBNull.Value == parms[0].Value)
					o_nProjectID = -1;
				else
					o_nProjectID = (int)parms[0].Value;
				
				if (System.DBNull.Value == parms[1].Value)
					o_strProjectTitle = null;
				else
					o_strProjectTitle = (string)parms[1].Value;
			}
			catch(Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// This method sets the default project.
		/// </summary>
		/// <param name="i_nProjectID"></param>
		public void SetDefaultProject(ClientSecPerms i_objClientSecPerms, int i_nProjectID)
		{
			try
			{
				SqlParameter[] parms = new SqlParameter[1];
				parms[0] = new SqlParameter("@ProjectID", System.Data.SqlDbType.Int);
				parms[0].Value = i_nProjectID;

				m_PDAO.RunSP("sp_Set_DefaultProject", parms);
			}
			catch(Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}

		}
		/// <summary>
		/// This method renames the passed project.
		/// </summary>
		/// <param name="i_nProjectID">ProjectID to rename</param>
		/// <param name="i_strProjectTitle">The new project title</param>
		public void RenameProject(ClientSecPerms i_objClientSecPerms, int i_nProjectID, string i_strProjectTitle)
		{
			try
			{
				SqlParameter[] parms = new SqlParameter[2];
				parms[0] = new SqlParameter("@ProjectID", System.Data.SqlDbType.Int);
				parms[1] = new SqlParameter("@ProjectTitle", System.Data.SqlDbType.VarChar, 50);
				parms[0].Value = i_nProjectID;
				parms[1].Value = i_strProjectTitle;
				
				m_PDAO.RunSP("sp_Update_Project", parms);
			}
			catch(Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}
		
		/// <summary>
		/// This method backs up the project DB into the specified destination specified as a file name path.
		/// The path is obtained from the install path in the registry to get the correct directory.
		/// The file name obtained from the back up GUI is changed to append the db project id
		/// so that it may be uniquely identified.
		/// </summary>
		/// <param name="i_strDBName">The name of the DB to be backed up. If null is sent then the current project is written.</param>
		/// <param name="i_strFileName">Name of file</param>
		/// <param name="i_nProjectID">Project ID</param>
		public void BackupProject(ClientSecPerms i_objClientSecPerms, string i_strDBName, string i_strFileName, int i_nProjectID)
		{
			SysLogs objSysLog = new SysLogs();
			try
			{		
				i_strFileName = m_strDBInstallPath + "Backup\\" + i_strFileName + "_" + i_nProjectID.ToString() + ".dat";
				SqlParameter[] parms = new SqlParameter[2];
				parms[0] = new SqlParameter("@FileName", System.Data.SqlDbType.VarChar, 150);
				parms[1] = new SqlParameter("@DBName", System.Data.SqlDbType.VarChar, 25);
				parms[0].Value = i_strFileName;
				if (i_strDBName == null)
				{
					parms[1].Value = m_strCurrentProj;
					i_strDBName = m_strCurrentProj;
				}
				else
					parms[1].Value = i_strDBName;

				m_PDAO.RunSP("sp_Backup_Project", parms);
			}
			catch(Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// This method restores the project DB from the backup file specified as a file name.
		/// The path is obtained from the install path in the registry to get the correct directory.
		/// The file name obtained from the GUI is changed to append the db project id
		/// so that it may be uniquely identified.
		/// </summary>
		/// <param name="i_strDBName">The name of the DB to be restored. If null is sent then the current project is restored.</param>
		/// <param name="i_strFileName">Name of file</param>
		/// <param name="i_nProjectID">Project ID</param>
		public void RestoreProject(ClientSecPerms i_objClientSecPerms, string i_strDBName, string i_strFileName, int i_nProjectID)
		{
			SysLogs objSysLog = new SysLogs();
			try
			{		
				i_strFileName = m_strDBInstallPath + "Backup\\" + i_strFileName + "_" + i_nProjectID.ToString() + ".dat";
				SqlParameter[] parms = new SqlParameter[2];
				parms[0] = new SqlParameter("@FileName", System.Data.SqlDbType.VarChar, 150);
				parms[1] = new SqlParameter("@DBName", System.Data.SqlDbType.VarChar, 25);
				parms[0].Value = i_strFileName;
				if (i_strDBName == null)
				{
					parms[1].Value = m_strCurrentProj;
					i_strDBName = m_strCurrentProj;
				}
				else
					parms[1].Value = i_strDBName;

				m_PDAO.RunSP("sp_Restore_Project", parms);
				objSysLog.WriteEntry(i_objClientSecPerms, 0,
					Common.SEA_EventCategoryID.DatabaseAccessMessage,
					System.DateTime.Now, 16, "Database Action",0, "*system*", System.Environment.MachineName, "Database Restore", i_strDBName);
			}
			catch(Exception e)
			{
				objSysLog.WriteEntry(i_objClientSecPerms, 0,
					Common.SEA_EventCategoryID.RecoverableSEAFault,
					System.DateTime.Now, 16, "Database Action",0, "*system*", System.Environment.MachineName, "Database Restore", i_strDBName);
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Trims a project on the specified criteria
		/// the input parameters are read from trim page and are passed to this method
		/// </summary>
		public void TrimProject(ClientSecPerms i_objClientSecPerms, string DBName, DateTime TrimBefore, bool TrimSnapshots, bool TrimEvents, bool TrimWaveforms)
		{
			SysLogs objSysLog = new SysLogs();
			try 
			{ 
				//Connection String for the Project Database , initialized with the project database name
				string projline="Data Source={0};Initial Catalog={1};User Id={2};Password={3};Pooling = 'false'";
				SqlConnectionStringBuilder csbTrim = new SqlConnectionStringBuilder(String.Format(projline, m_strServerName, String.Empty, m_strUserID, m_strPasswd));
				csbTrim.InitialCatalog = DBName;
				using (SqlConnection sqlConnect = new SqlConnection(csbTrim.ConnectionString))
				{
					sqlConnect.Open();
					//Executing the Stored Procedure against the Database
					SqlCommand mycommand = new SqlCommand("sp_Trim_Project",sqlConnect);
					mycommand.CommandType = CommandType.StoredProcedure; 
					mycommand.CommandTimeout = 600;	
					SqlParameter TrimBeforeParameter = new SqlParameter("@TrimBefore",SqlDbType.DateTime);
					TrimBeforeParameter.Value=TrimBefore;
					mycommand.Parameters.Add(TrimBeforeParameter);
					SqlParameter TrimSnapshotsParameter = new SqlParameter("@TrimSnapshots",SqlDbType.Bit,1);
					TrimSnapshotsParameter.Value=TrimSnapshots;
					mycommand.Parameters.Add(TrimSnapshotsParameter);
					SqlParameter TrimEventsParameter = new SqlParameter("@TrimEvents",SqlDbType.Bit,1);
					TrimEventsParameter.Value=TrimEvents;
					mycommand.Parameters.Add(TrimEventsParameter);
					SqlParameter TrimWaveformsParameter = new SqlParameter("@TrimWaveforms",SqlDbType.Bit,1);
					TrimWaveformsParameter.Value=TrimWaveforms;
					mycommand.Parameters.Add(TrimWaveformsParameter);
					// execute the stored procedure 
					mycommand.ExecuteNonQuery();
				}
			}
			catch(Exception e)
			{
				objSysLog.WriteEntry(i_objClientSecPerms, 0,
					Common.SEA_EventCategoryID.RecoverableSEAFault,
					System.DateTime.Now, 16, "Database Action",0, "*system*", System.Environment.MachineName, "Database Trim", DBName);
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// This methods Clears a project database
		/// - Deletes All Data from all tables of a database (not schema)
		/// </summary>
		public void ClearProject(ClientSecPerms i_objClientSecPerms, string DBName)
		{
			SysLogs objSysLog = new SysLogs();
			try 
			{ 
				//Connection String for the Project Database , initialized with the project database name
				string projline="Data Source={0};Initial Catalog={1};User Id={2};Password={3};Pooling = 'false'";
				SqlConnectionStringBuilder csbClear = new SqlConnectionStringBuilder(String.Format(projline, m_strServerName, String.Empty, m_strUserID, m_strPasswd));
				csbClear.InitialCatalog = DBName;
				using (SqlConnection sqlConnect = new SqlConnection(csbClear.ConnectionString))
				{
					sqlConnect.Open();

					//Executing the Stored Procedure against the Database
					SqlCommand mycommand = new SqlCommand("sp_Clear_Project",sqlConnect);
					mycommand.CommandType = CommandType.StoredProcedure;  
					mycommand.CommandTimeout=600;
					// execute the stored procedure 
					mycommand.ExecuteNonQuery();
				}
			}
			catch(Exception e)
			{
				objSysLog.WriteEntry(i_objClientSecPerms, 0,
					Common.SEA_EventCategoryID.RecoverableSEAFault,
					System.DateTime.Now, 16, "Database Action",0, "*system*", System.Environment.MachineName, "Database Clear", DBName);
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}
		
		/// <summary>
		/// This method restores the project DB from the given backup file, moving the logical files
		/// to the physical files given in the mapping.
		/// </summary>
		/// <param name="i_strDBName">The name of the DB to be restored.</param>
		/// <param name="i_strProjectTitle">Project title</param>
		/// <param name="i_strFileName">Name of the backup file</param>
		/// <param name="i_hPhysMapping">Hashtable containing logical to physical name mappings of the files to be restored</param>
		public void RestoreProject(ClientSecPerms i_objClientSecPerms, string i_strDBName, string i_strProjectTitle, string i_strFileName, Hashtable i_hPhysMapping)
		{
			SysLogs objSysLog = new SysLogs();
			try
			{
				//Determine the file paths based on the logical/physical name mappings supplied
				
				string strCommand;
				strCommand = "RESTORE DATABASE [" + QuoteSqlIdentifier(i_strDBName) + "] FROM DISK = '" + QuoteSqlLiteral(i_strFileName) + "'";
				if ((i_hPhysMapping != null) && (i_hPhysMapping.Count > 0))
				{
					bool bFirst = true;
					strCommand += " WITH ";
					foreach (string strLogName in i_hPhysMapping.Keys)
					{
						if (!bFirst)
							strCommand += ", ";
						else
							bFirst = false;
						strCommand += "MOVE '" + QuoteSqlLiteral(strLogName) + "' TO '" + QuoteSqlLiteral(Convert.ToString(i_hPhysMapping[strLogName])) + "'";
					}
				}

				m_PDAO.RunNonQuery(strCommand, null, 300);
				objSysLog.WriteEntry(i_objClientSecPerms, 0,
					Common.SEA_EventCategoryID.DatabaseAccessMessage,
					System.DateTime.Now, 16, "Database Action",0, "*system*", System.Environment.MachineName, "Database Restore", i_strDBName);
			}
			catch(Exception e)
			{
				objSysLog.WriteEntry(i_objClientSecPerms, 0,
					Common.SEA_EventCategoryID.RecoverableSEAFault,
					System.DateTime.Now, 16, "Database Action",0, "*system*", System.Environment.MachineName, "Database Restore", i_strDBName);
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// Returns the full list of database files that can be restored from
		/// </summary>
		public string[] GetBackupFiles(ClientSecPerms i_objClientSecPerms, int i_nProjectID)
		{
			string[] retval = null;
			try
			{
				int nCharCount, nMatch, nStandardRemoveCount;
				
				//Get a list of relevant backup databases
				string strSearchFolder = m_strDBInstallPath + "Backup";
				string strSearchString = "*_" + i_nProjectID.ToString() + ".dat";
				nCharCount = strSearchFolder.Length + 1; //To account for the additional backslash

				if (Directory.Exists(strSearchFolder))
				{
					retval = Directory.GetFiles(strSearchFolder, strSearchString);

					//Remove standard text
					for (int i=0; i<retval.Length; i++)
					{
						nMatch = retval[i].Length;
						nStandardRemoveCount = nMatch - nCharCount - strSearchString.Length + 1;
						retval[i] = retval[i].Substring(nCharCount, nStandardRemoveCount);
					}
				}
			}
			catch(Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
			return retval;
		}

		/// <summary>
		/// Gets the file information for the database file corresponding to the above projects.
		/// </summary>
		public FileInfo GetFileInfo(ClientSecPerms i_objClientSecPerms, string i_strProj)
		{
			try
			{
				string strFile = m_strDBInstallPath + i_strProj + "_Data.mdf";
				FileInfo fi = new FileInfo(strFile);
				return fi;
			}
			catch(Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		/// <summary>
		/// This method upgrades the version of the database project
		/// </summary>
		public void UpgradeProject(ClientSecPerms i_objClientSecPerms, string i_strProj)
		{
			SysLogs objSysLog = new SysLogs();
			try
			{		
				if (!IsPlainFileNamePart(i_strProj))
					throw new ArgumentException("Invalid project database name", "i_strProj");

				//Get the appropriate database objects
				string strFileName = @m_strInstallPath + "\\DAL\\Database\\Schema\\" + i_strProj + @"Upgrade2.sql";
				string strUpgradeFile = @m_strInstallPath + "\\DAL\\Database\\Schema\\" + @"Upgrade2.sql";
				File.Copy(strUpgradeFile, strFileName, true);
				byte[] original = File.ReadAllBytes(strFileName);
				FileStream fs = File.OpenWrite(strFileName);
				string strUse = "Use " + i_strProj + "\r\nGO\r\n";
				char[] strUseCh = strUse.ToCharArray();
				byte[] toAppend = new byte[strUseCh.Length];
				for (int i=0; i<strUseCh.Length; i++)
				{
					toAppend[i] = Convert.ToByte(strUseCh[i]);
				}
				fs.Write(toAppend, 0, strUse.Length);
				fs.Write(original, 0, original.Length);
				fs.Close();

				string strBinPath = m_strSqlFile;
				string strArgs = "-U " + m_strUserID + " -P " + m_strPasswd + " -i \"" + strFileName + "\" -o \"" + m_strInstallPath + "\\DAL\\Database\\Schema\\" + i_strProj + "Upgrade2.out\"";
				ProcessStartInfo pi = new ProcessStartInfo(strBinPath, strArgs);
				pi.WindowStyle = ProcessWindowStyle.Hidden;
				Process p = Process.Start(pi);
				if (!p.WaitForExit(120000) || p.ExitCode != 0)
					throw new Exception("Upgrade of project " + i_strProj + " did not complete");

				strFileName = "UPDATE SEA_Projects SET DBVersion = " + 2.ToString() + " WHERE DatabaseName = '" + QuoteSqlLiteral(i_strProj) + @"'";
				m_PDAO.RunNonQuery(strFileName, null);
			}	
			catch(Exception e)
			{
				EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
				throw e;
			}
		}

		
		public string CurrentDB
		{
			get { return m_strCurrentProj; }
		}
		public string CurrentProject
		{
			get {return m_strCurrentProj;}
		}
		public string BackupDir
		{
			get{ return m_strDBInstallPath + "Backup";}
		}
	}
}
