/*
 * Points the shared DAO methods at the server's master catalog: the overridden Connection builds a
 * fresh connection from a server, user and password held in static fields. Because those fields
 * are static, the three-argument constructor sets them for every MasterDAO, and an instance made
 * with the empty constructor uses whatever values were set last.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
 
	[Serializable] internal class MasterDAO : DAO
	{

		private static string m_strServer;
		private static string m_strUserName;
		private static string m_strPasswd;

		//Creata an empty DAO object.
		public MasterDAO()
		{

		}

		//Create a DAO object with SqlConnection
		public MasterDAO(string i_strServer, string i_strUserName, string i_strPasswd)
		{
			m_strServer = i_strServer;
			m_strUserName = i_strUserName;
			m_strPasswd = i_strPasswd;
		}

		//Create a DAO object with SqlConnection
		protected override SqlConnection Connection
		{
			get
			{
				try
				{
					m_connection = new SqlConnection();
					// Pooling is off, so closing the connection ends the physical session instead
					// of returning it to a pool.
					m_connection.ConnectionString = "Data Source=" + m_strServer + ";Initial Catalog=master;User Id=" + m_strUserName + ";Password=" + m_strPasswd + ";Pooling = 'false'";
				}
				catch (System.Exception ex)
				{
					Console.WriteLine(ex.ToString());
					EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
					throw ex;
				}
				return m_connection;
			}
			set
			{
				if (m_connection != null)
				{
					if (m_connection.State != ConnectionState.Closed)
						m_connection.Close();
				}

				m_connection = value;
			}
		}
    }
}
