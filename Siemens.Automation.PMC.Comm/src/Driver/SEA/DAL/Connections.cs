using System;
using System. Data;
using System. Data. Common;
using System. Data. SqlClient;
using System. Data. OleDb;
using Siemens.Automation.PMC.Driver.SEA.Utils;
using System.IO;
using System. Text;
using System.Diagnostics;


namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
	/// <summary>  
	/// This class is used to access the Drive connections in DB and to modify,delete and add
	/// new Connection in DB
	/// </summary>
	public class Connections: MarshalByRefObject 
	{
		/// <summary>
		/// One DAO is created per Connections instance and used for every call it makes.
		/// </summary>
		private DAO m_DAO = null;
		/// <summary>
		/// The class derives from MarshalByRefObject, so callers in another application domain get
		/// a proxy and every call runs here.
		/// </summary>
		public Connections() 
		{
			m_DAO = new DAO();
		}
		/// <summary>
		/// This function adds a new connection to the DB.
		/// It can handle addition of the following connections:
		///		1. File Connection
		///     2. Ethernet connection
		///     3. Com connection
		///     4. Math Logic connection
		/// </summary>
		/// <param name="i_oClientSecPerms">Security Permission object to check the 
		///   permissions level
		/// </param>
		/// <param name="i_ds">Dataset containing the data from DB</param>
		/// <returns>
		/// Returns the Connection ID if the connection addition is succcessful. 
		/// </returns>
		public int AddConnection(
						 ClientSecPerms i_oClientSecPerms,
						 DataSet i_ds)
		{
			int nReturn = -1; 
			try
			{
				if (i_ds == null || i_ds.Tables == null)
					{
						Exception e1 = new Exception("Wrong input parameters");
						// This entry is logged here and again by the catch below, so the input
						// error appears twice in the event log.
						EventLog.WriteEntry(DBMgr.Source, e1.ToString(), EventLogEntryType.Error);
						throw e1;
					}
				// Com connection addition
				if(i_ds.Tables["tblComPortInfo"] != null &&i_ds.Tables["tblComPortInfo"].Rows.Count != 0 )
				{
			  // Parameter sizes limit the strings sent. For example, a connection name longer than
			  // 25 characters is cut to 25.
			  SqlParameter[] _Paras = {
									   new SqlParameter("@nConnTypeID", SqlDbType.Int, 4),
                                          new SqlParameter("@strName", SqlDbType.VarChar, 25),
										  new SqlParameter("@bSimulationMode",  SqlDbType.Bit,1),
										  new SqlParameter("@nPortNumber", SqlDbType.Int, 4),
										  new SqlParameter("@nBaudRateID", SqlDbType.Int, 4)
								  };

			// tblConnections must exist and hold at least one row in every branch, or the indexer
			// throws before the procedure runs.
			_Paras[0].Value = i_ds.Tables["tblConnections"].Rows[0]["ConnectionTypeID"];
			_Paras[1].Value = i_ds.Tables["tblConnections"].Rows[0]["ConnectionName"];
			// Convert.ToSByte turns true into 1 and false into 0. A DBNull value or a number
			// outside -128..127 throws.
			_Paras[2].Value = Convert.ToSByte(i_ds.Tables["tblConnections"].Rows[0]["SimulationMode"]);
			_Paras[3].Value = i_ds.Tables["tblComPortInfo"].Rows[0]["PortNumber"];
			_Paras[4].Value = i_ds.Tables["tblComPortInfo"].Rows[0]["BaudRateID"];
          nReturn = m_DAO.RunSP("sp_Add_CommportConnection", _Paras);
				}
				//Ethernet connection addition
				else if (i_ds.Tables["tblEthernetPortInfo"] != null && i_ds.Tables["tblEthernetPortInfo"].Rows.Count != 0)				
				{
			  SqlParameter[] _Paras = {
									   new SqlParameter("@nConnTypeID", SqlDbType.Int, 4),
                                          new SqlParameter("@strName", SqlDbType.VarChar, 25),
										  new SqlParameter("@bSimulationMode",  SqlDbType.Bit,1),
										  new SqlParameter("@nPortNumber", SqlDbType.Int, 4),
										  new SqlParameter("@strIPAddress", SqlDbType.VarChar, 80),
								  };

			_Paras[0].Value = i_ds.Tables["tblConnections"].Rows[0]["ConnectionTypeID"];
			_Paras[1].Value = i_ds.Tables["tblConnections"].Rows[0]["ConnectionName"];
			_Paras[2].Value = Convert.ToSByte(i_ds.Tables["tblConnections"].Rows[0]["SimulationMode"]);
			_Paras[3].Value = i_ds.Tables["tblEthernetPortInfo"].Rows[0]["PortNumber"];
			_Paras[4].Value = i_ds.Tables["tblEthernetPortInfo"].Rows[0]["IPAddress"];
          nReturn = m_DAO.RunSP("sp_Add_EthernetConnection", _Paras);
				}
				// File Connection Data addition
				else if (i_ds.Tables["tblFilePortInfo"] != null && i_ds.Tables["tblFilePortInfo"].Rows.Count != 0)
				{
			  SqlParameter[] _Paras = {
									   new SqlParameter("@nConnTypeID", SqlDbType.Int, 4),
                                          new SqlParameter("@strName", SqlDbType.VarChar, 25),
										  new SqlParameter("@bSimulationMode",  SqlDbType.Bit,1),
										  new SqlParameter("@strPath", SqlDbType.VarChar, 256),
										  new SqlParameter("@strHostName",  SqlDbType.VarChar,50),
										  new SqlParameter("@strUserName", SqlDbType.VarChar, 25),
										  new SqlParameter("@strPassword", SqlDbType.VarChar, 25)
								  };

			_Paras[0].Value = i_ds.Tables["tblConnections"].Rows[0]["ConnectionTypeID"];
			_Paras[1].Value = i_ds.Tables["tblConnections"].Rows[0]["ConnectionName"];
			_Paras[2].Value = Convert.ToSByte(i_ds.Tables["tblConnections"].Rows[0]["SimulationMode"]);
			_Paras[3].Value = i_ds.Tables["tblFilePortInfo"].Rows[0]["Path"];
			_Paras[4].Value = i_ds.Tables["tblFilePortInfo"].Rows[0]["HostName"];
			_Paras[5].Value = i_ds.Tables["tblFilePortInfo"].Rows[0]["UserName"];
			_Paras[6].Value = i_ds.Tables["tblFilePortInfo"].Rows[0]["Password"];

          nReturn = m_DAO.RunSP("sp_Add_FileConnection", _Paras);
				}
				// Math Logic Connection data addition
				else
				{
			  SqlParameter[] _Paras = {
									   new SqlParameter("@nConnTypeID", SqlDbType.Int, 4),
                                          new SqlParameter("@strName", SqlDbType.VarChar, 25),
										  new SqlParameter("@bSimulationMode",  SqlDbType.Bit,1)
								  };

			_Paras[0].Value = i_ds.Tables["tblConnections"].Rows[0]["ConnectionTypeID"];
			_Paras[1].Value = i_ds.Tables["tblConnections"].Rows[0]["ConnectionName"];
			_Paras[2].Value = Convert.ToSByte(i_ds.Tables["tblConnections"].Rows[0]["SimulationMode"]);
          nReturn = m_DAO.RunSP("sp_Add_MathLogicConnection", _Paras);
				}

				// Only -1 counts as failure. Any other result, including 0, is returned as the new
				// connection ID.
				if(-1 == nReturn)
				{
					throw new Exception("operation Failed in SPROC");
				}
				int connID = nReturn;
				return connID;
			}
			catch(Exception ex)
			{
				// Every failure is written to the event log under DBMgr.Source before it is
				// rethrown to the caller.
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
		}
		/// <summary>
		/// Adds a new file connection
		/// </summary>
		/// <param name="Name">Name of the connection</param>
		/// <param name="PortType">Port type of the connection</param>
		/// <param name="DemoMode">Whether the connection is in demo mode or live</param>
		/// <param name="Path">File Path on the host</param>
		/// <param name="HostName">Name of the host computer</param>
		/// <param name="Username">User name of the file owner of host file system</param>
		/// <param name="Password">Password of the file owner</param>
		/// <returns>Returns the Connection ID of the new connection</returns>
		public int AddConnection(string Name, int PortType, int DemoMode,
			string Path, string HostName, string Username, string Password)
		{
			try
			{
				// The type ID is fixed at 7, the same value that PortType 9 maps to in the
				// Ethernet and COM overloads.
				int nConnTypeID = 7;
			  SqlParameter[] _Paras = 
								  {
									  new SqlParameter("@nConnTypeID", SqlDbType.Int, 4),
									  new SqlParameter("@strName", SqlDbType.VarChar, 25),
									  new SqlParameter("@bSimulationMode",  SqlDbType.Bit,1),
									  new SqlParameter("@strPath", SqlDbType.VarChar, 256),
									  new SqlParameter("@strHostName",  SqlDbType.VarChar,50),
									  new SqlParameter("@strUserName", SqlDbType.VarChar, 25),
									  new SqlParameter("@strPassword", SqlDbType.VarChar, 25)
								  };

			_Paras[0].Value = nConnTypeID;
			_Paras[1].Value = Name;
			// DemoMode is passed as given into the Bit parameter, without the ToSByte step the
			// dataset overloads use.
			_Paras[2].Value = DemoMode;
			_Paras[3].Value = Path;
			_Paras[4].Value = HostName;
			_Paras[5].Value = Username;
			_Paras[6].Value = Password;

          int nReturn = m_DAO.RunSP("sp_Add_FileConnection", _Paras);
				if(-1 == nReturn)
				{
					throw new Exception("operation Failed in SPROC");
				}
				int connID = nReturn;
				return connID;
			}
			catch(Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
		}
		/// <summary>
		/// Adds a new Ethernet connection
		/// </summary>
		/// <param name="Name">Name of the connection</param>
		/// <param name="PortType">Port type of the connection</param>
		/// <param name="DemoMode">Whether the connection is in demo mode or live</param>
		/// <param name="IPPort">Port number to which the ethernet connection is made</param>
		/// <param name="IPAddr">IP Address of the device</param>
		/// <returns>Returns the Connection ID of the new connection</returns>
		public int AddConnection(string Name, int PortType, int DemoMode,
			int IPPort, string IPAddr)
		{
			try
			{
				// The starting value 2 is also the result for any PortType not listed, such as 6,
				// 7, 8 or anything above 10. For example, PortType 4 gives type ID 6.
				int nConnTypeID = 2;
				switch (PortType)
				{
					case 0:
						nConnTypeID = 2;
						break;
					case 1:
						nConnTypeID = 4;
						break;
					case 2:
						nConnTypeID = 11;
						break;
					// PortType 3 maps to 12 here and in the COM overload. That is the same type ID
					// the math logic overload uses.
					case 3:
						nConnTypeID = 12;
						break;
					case 4:
						nConnTypeID = 6;
						break;
					case 5:
						nConnTypeID = 9;
						break;
					// PortType 9 maps to 7 here and in the COM overload, matching the file
					// connection type ID.
					case 9:
						nConnTypeID = 7;
						break;
					case 10:
						nConnTypeID = 14;
						break;
				}
			  SqlParameter[] _Paras =
								  {
									  new SqlParameter("@nConnTypeID", SqlDbType.Int, 4),
									  new SqlParameter("@strName", SqlDbType.VarChar, 25),
									  new SqlParameter("@bSimulationMode",  SqlDbType.Bit,1),
									  new SqlParameter("@nPortNumber", SqlDbType.Int, 4),
									  new SqlParameter("@strIPAddress", SqlDbType.VarChar, 80),
								  };

			_Paras[0].Value = nConnTypeID;
			_Paras[1].Value = Name;
			_Paras[2].Value = DemoMode;
			_Paras[3].Value = IPPort;
			_Paras[4].Value = IPAddr;

          int nReturn = m_DAO.RunSP("sp_Add_EthernetConnection", _Paras);
				if(-1 == nReturn)
				{
					throw new Exception("operation Failed in SPROC");
				}
				int connID = nReturn;
				return connID;
			}
			catch(Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
		}
		/// <summary>
		/// Adds a new Com Port connection
		/// </summary>
		/// <param name="Name">Name of the connection</param>
		/// <param name="PortType">Port type of the connection</param>
		/// <param name="DemoMode">Whether the connection is in demo mode or live</param>
		/// <param name="COMPort">COM Port number of the laptop</param>
		/// <param name="BaudRate">BaudRate at which data transfer is done on the COM port</param>
		/// <returns>Returns the Connection ID of the new connection</returns>
		public int AddConnection(string Name, int PortType, int DemoMode,
			int COMPort, int BaudRate)
		{
			try
			{
				// The starting value 1 is also the result for any PortType not listed. The
				// Ethernet overload uses different IDs for the same PortType, except for 3 and 9.
				// For example, PortType 1 gives 3 here and 4 there.
				int nConnTypeID = 1;
				switch (PortType)
				{
					case 0:
						nConnTypeID = 1;
						break;
					case 1:
						nConnTypeID = 3;
						break;
					case 2:
						nConnTypeID = 10;
						break;
					case 3:
						nConnTypeID = 12;
						break;
					case 4:
						nConnTypeID = 5;
						break;
					case 5:
						nConnTypeID = 8;
						break;
					case 9:
						nConnTypeID = 7;
						break;
					case 10:
						nConnTypeID = 13;
						break;
				}
				// Only the four listed rates map to their own IDs. Any other rate, such as 38400,
				// falls back to ID 3. For example, 4800 gives ID 2.
				int nBaudRateID = 3; // Default Baud Rate is 9600bps
				switch (BaudRate)
				{
					case 2400:
						nBaudRateID = 1;
						break;
					case 4800: 
						nBaudRateID = 2; 
						break; 
					case 9600: 
						nBaudRateID = 3; 
						break; 
					case 19200: 
						nBaudRateID = 4; 
						break;
				}
			  SqlParameter[] _Paras =
								  {
									  new SqlParameter("@nConnTypeID", SqlDbType.Int, 4),
									  new SqlParameter("@strName", SqlDbType.VarChar, 25),
									  new SqlParameter("@bSimulationMode",  SqlDbType.Bit,1),
									  new SqlParameter("@nPortNumber", SqlDbType.Int, 4),
									  new SqlParameter("@nBaudRateID", SqlDbType.Int, 4),
								  };

			_Paras[0].Value = nConnTypeID;
			_Paras[1].Value = Name;
			_Paras[2].Value = DemoMode;
			_Paras[3].Value = COMPort;
			_Paras[4].Value = nBaudRateID;

          int nReturn = m_DAO.RunSP("sp_Add_CommportConnection", _Paras);
				if(-1 == nReturn)
				{
					throw new Exception("operation Failed in SPROC");
				}
				int connID = nReturn;
				return connID;
			}
			catch(Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
		}
		/// <summary>
		/// Adds a new math logic connection
		/// </summary>
		/// <param name="Name">Name of the connection</param>
		/// <param name="PortType">Port type of the connection</param>
		/// <param name="DemoMode">Whether the connection is in demo mode or live</param>
		/// <returns>Returns the Connection ID of the new connection</returns>
		public int AddConnection(string Name, int PortType, int DemoMode)
		{
			try
			{
				// The type ID is fixed at 12, the value PortType 3 maps to in the Ethernet and COM
				// overloads.
				int nConnTypeID = 12;
			  SqlParameter[] _Paras =
								  {
									  new SqlParameter("@nConnTypeID", SqlDbType.Int, 4),
									  new SqlParameter("@strName", SqlDbType.VarChar, 25),
									  new SqlParameter("@bSimulationMode",  SqlDbType.Bit,1)
								  };

			_Paras[0].Value = nConnTypeID;
			_Paras[1].Value = Name;
			_Paras[2].Value = DemoMode;
          int nReturn = m_DAO.RunSP("sp_Add_MathLogicConnection", _Paras);
				if(-1 == nReturn)
				{
					throw new Exception("operation Failed in SPROC");
				}
				int connID = nReturn;
				return connID;
			}
			catch(Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
		}
		/// <summary>
		/// This function modifies an existing connection in the DB
		/// </summary>
		/// <param name="i_oClientSecPerms">Security permissions object to check the permission level</param
		/// >
		/// <param name="i_ConnID">Connection ID of the connection whose information
		///  has to be modified</param>
		/// <param name="i_ds">Dataset object containing the new data of the connection</param>
		public void ModifyConnection(
			ClientSecPerms i_oClientSecPerms,
			int i_ConnID,
			DataSet i_ds)
		{
			try
			{
				// The result starts at 0, so only a -1 from RunSP raises the failure below.
				int nReturn = 0;
				// Unlike AddConnection, this check does not log on its own. The catch below logs
				// it once.
				if (i_ds == null || i_ds.Tables == null)
				{
					Exception e = new Exception("Wrong input parameters");
					throw e;
				}
				//Modifying the Com Port information
				if(i_ds.Tables["tblComPortInfo"] != null &&i_ds.Tables["tblComPortInfo"].Rows.Count != 0 )
				{
			  SqlParameter[] _Paras = {
									      new SqlParameter("@nConnID", SqlDbType.Int, 4),
                                          new SqlParameter("@strName", SqlDbType.VarChar, 25),
										  new SqlParameter("@bSimulationMode",  SqlDbType.Bit,1),
										  new SqlParameter("@nPortNumber", SqlDbType.Int, 4),
										  new SqlParameter("@nBaudRateID", SqlDbType.Int, 4)
								  };

			_Paras[0].Value = i_ConnID;
			_Paras[1].Value = i_ds.Tables["tblConnections"].Rows[0]["ConnectionName"];
			_Paras[2].Value = Convert.ToSByte(i_ds.Tables["tblConnections"].Rows[0]["SimulationMode"]);
			_Paras[3].Value = i_ds.Tables["tblComPortInfo"].Rows[0]["PortNumber"];
			_Paras[4].Value = i_ds.Tables["tblComPortInfo"].Rows[0]["BaudRateID"];
          nReturn = m_DAO.RunSP("sp_Update_CommportConnection", _Paras);
				}
				// Modifying the ethernet port information
				else if (i_ds.Tables["tblEthernetPortInfo"] != null && i_ds.Tables["tblEthernetPortInfo"].Rows.Count != 0)				
				{
			  SqlParameter[] _Paras = {
 									       new SqlParameter("@nConnID", SqlDbType.Int, 4),
                                          new SqlParameter("@strName", SqlDbType.VarChar, 25),
										  new SqlParameter("@bSimulationMode",  SqlDbType.Bit,1),
										  new SqlParameter("@nPortNumber", SqlDbType.Int, 4),
										  new SqlParameter("@strIPAddress", SqlDbType.VarChar, 80),
								  };

			_Paras[0].Value = i_ConnID;
			_Paras[1].Value = i_ds.Tables["tblConnections"].Rows[0]["ConnectionName"];
			_Paras[2].Value = Convert.ToSByte(i_ds.Tables["tblConnections"].Rows[0]["SimulationMode"]);
			_Paras[3].Value = i_ds.Tables["tblEthernetPortInfo"].Rows[0]["PortNumber"];
			_Paras[4].Value = i_ds.Tables["tblEthernetPortInfo"].Rows[0]["IPAddress"];
          nReturn = m_DAO.RunSP("sp_Update_EthernetConnection", _Paras);
				}
				// Modifying the File connection information
				else if (i_ds.Tables["tblFilePortInfo"] != null && i_ds.Tables["tblFilePortInfo"].Rows.Count != 0)
				{
			  SqlParameter[] _Paras = {
									      new SqlParameter("@nConnID", SqlDbType.Int, 4),
                                          new SqlParameter("@strName", SqlDbType.VarChar, 25),
										  new SqlParameter("@bSimulationMode",  SqlDbType.Bit,1),
										  new SqlParameter("@strPath", SqlDbType.VarChar, 256),
										  new SqlParameter("@strHostName",  SqlDbType.VarChar,50),
										  new SqlParameter("@strUserName", SqlDbType.VarChar, 25),
										  new SqlParameter("@strPassword", SqlDbType.VarChar, 25)
								  };

			_Paras[0].Value = i_ConnID;
			_Paras[1].Value = i_ds.Tables["tblConnections"].Rows[0]["ConnectionName"];
			_Paras[2].Value = Convert.ToSByte(i_ds.Tables["tblConnections"].Rows[0]["SimulationMode"]);
			_Paras[3].Value = i_ds.Tables["tblFilePortInfo"].Rows[0]["Path"];
			_Paras[4].Value = i_ds.Tables["tblFilePortInfo"].Rows[0]["HostName"];
			_Paras[5].Value = i_ds.Tables["tblFilePortInfo"].Rows[0]["UserName"];
			_Paras[6].Value = i_ds.Tables["tblFilePortInfo"].Rows[0]["Password"];

          nReturn = m_DAO.RunSP("sp_Update_FileConnection", _Paras);
				}
				else
				{
			  SqlParameter[] _Paras = {
									      new SqlParameter("@nConnID", SqlDbType.Int, 4),
                                          new SqlParameter("@strName", SqlDbType.VarChar, 25),
										  new SqlParameter("@bSimulationMode",  SqlDbType.Bit,1)
								  };

			_Paras[0].Value = i_ConnID;
			_Paras[1].Value = i_ds.Tables["tblConnections"].Rows[0]["ConnectionName"];
			_Paras[2].Value = Convert.ToSByte(i_ds.Tables["tblConnections"].Rows[0]["SimulationMode"]);
          nReturn = m_DAO.RunSP("sp_Update_MathLogicConnection", _Paras);
				}

				// Only -1 is treated as failure. Any other value is accepted and discarded.
				if(-1 == nReturn)
				{
					throw new Exception("operation Failed in SPROC");
				}
			}
			catch(Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
		}
		/// <summary>
		/// Modifies the file connection information
		/// </summary>
		/// <param name="PortID">Connection ID of the file conenction</param>
		/// <param name="Name">Name of the connection</param>
		/// <param name="DemoMode">Whether the connection is in demo mode or live</param>
		/// <param name="Path">File Path on the host</param>
		/// <param name="HostName">Name of the host conputer</param>
		/// <param name="Username">User name of the file owner of host file system </param>
		/// <param name="Password">Password of the file owner</param>
		public void ModifyConnection(int PortID, string Name, int DemoMode,
			string Path, string HostName, string Username, string Password)
		{
			try
			{
			  SqlParameter[] _Paras = 
								  {
									  new SqlParameter("@nConnID", SqlDbType.Int, 4),
									  new SqlParameter("@strName", SqlDbType.VarChar, 25),
									  new SqlParameter("@bSimulationMode",  SqlDbType.Bit,1),
									  new SqlParameter("@strPath", SqlDbType.VarChar, 256),
									  new SqlParameter("@strHostName",  SqlDbType.VarChar,50),
									  new SqlParameter("@strUserName", SqlDbType.VarChar, 25),
									  new SqlParameter("@strPassword", SqlDbType.VarChar, 25)
								  };

			_Paras[0].Value = PortID;
			_Paras[1].Value = Name;
			_Paras[2].Value = DemoMode;
			_Paras[3].Value = Path;
			_Paras[4].Value = HostName;
			_Paras[5].Value = Username;
			_Paras[6].Value = Password;

          int nReturn = m_DAO.RunSP("sp_Update_FileConnection", _Paras);
				if(-1 == nReturn)
				{
					throw new Exception("operation Failed in SPROC");
				}
			}
			catch(Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
		}
		/// <summary>
		/// Modifies the Ethernet connection information
		/// </summary>
		/// <param name="PortID">Connection ID of the file conenction</param>
		/// <param name="Name">Name of the connection</param>
		/// <param name="DemoMode">Whether the connection is in demo mode or live</param>
		/// <param name="IPPort">Port number to which the ethernet connection is made</param>
		/// <param name="IPAddr">IP Address of the device</param>
		public void ModifyConnection(int PortID, string Name, int DemoMode,
			int IPPort, string IPAddr)
		{
			try
			{
			  SqlParameter[] _Paras =
								  {
									  new SqlParameter("@nConnID", SqlDbType.Int, 4),
									  new SqlParameter("@strName", SqlDbType.VarChar, 25),
									  new SqlParameter("@bSimulationMode",  SqlDbType.Bit,1),
									  new SqlParameter("@nPortNumber", SqlDbType.Int, 4),
									  new SqlParameter("@strIPAddress", SqlDbType.VarChar, 80),
								  };

			_Paras[0].Value = PortID;
			_Paras[1].Value = Name;
			_Paras[2].Value = DemoMode;
			_Paras[3].Value = IPPort;
			_Paras[4].Value = IPAddr;

          int nReturn = m_DAO.RunSP("sp_Update_EthernetConnection", _Paras);
				if(-1 == nReturn)
				{
					throw new Exception("operation Failed in SPROC");
				}
			}
			catch(Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
		}

		/// <summary>
		/// Modifies the Com Port Connection information
		/// </summary>
		/// <param name="PortID">Connection ID of the file conenction</param>
		/// <param name="Name">Name of the connection</param>
		/// <param name="DemoMode">Whether the connection is in demo mode or live</param>
		/// <param name="COMPort">COM Port number of the laptop</param>
		/// <param name="BaudRate">BaudRate at which data transfer is done on the COM port</param>
		public void ModifyConnection(int PortID, string Name, int DemoMode,
			int COMPort, int BaudRate)
		{
			try
			{
				// This mapping matches AddConnection. Unlisted rates are stored as ID 3, and 19200
				// gives ID 4.
				int nBaudRateID = 3; // Default Baud Rate is 9600bps
				switch (BaudRate)
				{
					case 2400:
						nBaudRateID = 1;
						break;
					case 4800: 
						nBaudRateID = 2; 
						break; 
					case 9600: 
						nBaudRateID = 3; 
						break; 
					case 19200: 
						nBaudRateID = 4; 
						break;
				}
			  SqlParameter[] _Paras =
								  {
									  new SqlParameter("@nConnID", SqlDbType.Int, 4),
									  new SqlParameter("@strName", SqlDbType.VarChar, 25),
									  new SqlParameter("@bSimulationMode",  SqlDbType.Bit,1),
									  new SqlParameter("@nPortNumber", SqlDbType.Int, 4),
									  new SqlParameter("@nBaudRateID", SqlDbType.Int, 4),
								  };

			// PortID is sent as the connection ID to identify the row to update.
			_Paras[0].Value = PortID;
			_Paras[1].Value = Name;
			_Paras[2].Value = DemoMode;
			_Paras[3].Value = COMPort;
			_Paras[4].Value = nBaudRateID;

          int nReturn = m_DAO.RunSP("sp_Update_CommportConnection", _Paras);
				if(-1 == nReturn)
				{
					throw new Exception("operation Failed in SPROC");
				}
			}
			catch(Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
		}
		/// <summary>
		/// Modifies the math logic connection
		/// </summary>
		/// <param name="Name">Name of the connection</param>
		/// <param name="DemoMode">Whether the connection is in demo mode or live</param>
		public void ModifyConnection(int PortID, string Name, int DemoMode)
		{
			try
			{
			  SqlParameter[] _Paras =
								  {
									  new SqlParameter("@nConnID", SqlDbType.Int, 4),
									  new SqlParameter("@strName", SqlDbType.VarChar, 25),
									  new SqlParameter("@bSimulationMode",  SqlDbType.Bit,1)
								  };

			_Paras[0].Value = PortID;
			_Paras[1].Value = Name;
			_Paras[2].Value = DemoMode;
          int nReturn = m_DAO.RunSP("sp_Update_MathLogicConnection", _Paras);
				if(-1 == nReturn)
				{
					throw new Exception("operation Failed in SPROC");
				}
			}
			catch(Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
		}
        /// <summary>
        /// This function gets the connection list from the db for the Devicemanager
        /// </summary>
        /// <param name="i_oClientSecPerms">Security permission object to check the permission level</param>
        /// <returns>A DB contianing the connections information</returns>
		public DataSet GetConnectionList(ClientSecPerms i_oClientSecPerms)
		{
			DataSet objDS = new DataSet();
			try
			{				
				//Call Stored Procedure here.

				m_DAO.RunSP("sp_GetConnections", null, null, objDS);
				// sp_GetConnections must return at least four result sets in this order:
				// connections, COM port, Ethernet port, file port. With fewer, the indexer throws,
				// the error is logged, and it is rethrown.
				objDS.Tables[0].TableName="tblConnections";
				objDS.Tables[1].TableName="tblComPortInfo";
				objDS.Tables[2].TableName="tblEthernetPortInfo";
				objDS.Tables[3].TableName="tblFilePortInfo";
				objDS.DataSetName="dsConnectionList";
				
				// Relations.Add also creates constraints. ConnectionID must be unique in
				// tblConnections, and every child row must match a parent row, or the add throws.
				objDS.Relations.Add (objDS.Tables ["tblConnections"].Columns ["ConnectionID"], objDS.Tables ["tblComPortInfo"].Columns["ConnectionID"]);
				objDS.Relations.Add (objDS.Tables ["tblConnections"].Columns ["ConnectionID"], objDS.Tables ["tblEthernetPortInfo"].Columns["ConnectionID"]);
				objDS.Relations.Add (objDS.Tables ["tblConnections"].Columns ["ConnectionID"], objDS.Tables ["tblFilePortInfo"].Columns["ConnectionID"]);
			}
			catch(Exception ex)
			{
				// The exception is always rethrown, so callers never get this null back.
				objDS = null;
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
			return objDS;
		}

        /// <summary>
        /// This function gets all the possible connection type  from the db
        /// </summary>
        /// <param name="i_oClientSecPerms">Security permission object to check the permission level</param>
        /// <returns>A Dataset with the connection types</returns>
		public DataSet GetConnectionTypes(ClientSecPerms i_oClientSecPerms)
		{
			DataSet objDS = new DataSet();
			try
			{
				// The mapping pairs the source name SEA_ConnectionTypes with the dataset table
				// tblConnTypes, and it is handed to RunSP.
				DataTableMapping objMapping = new DataTableMapping("SEA_ConnectionTypes", "tblConnTypes");
				//Call Stored Procedure here.
				m_DAO.RunSP("sp_GetConnTypes", null, objMapping, objDS);
				objDS.DataSetName="dsConnectionTypes";
			}
			catch(Exception ex)
			{
				objDS = null;
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
			return objDS;
		}

        /// <summary>
        /// This function gets the possible baud Rates available in the db
        /// </summary>
        /// <param name="i_oClientSecPerms">Security permission object to check the permission level</param>
        /// <returns>A Dataset with baud rate settings</returns>
		public DataSet GetBaudRateList(ClientSecPerms i_oClientSecPerms)
		{
			DataSet objDS = new DataSet();
			try
			{
				// The mapping pairs the source name SEA_EBaudRates with the dataset table
				// tblBaudRates for RunSP.
				DataTableMapping objMapping = new DataTableMapping("SEA_EBaudRates", "tblBaudRates");
				//Call Stored Procedure here.
				m_DAO.RunSP("sp_EGetBaudRates", null, objMapping, objDS);
				objDS.DataSetName="dsBaudRateList";
			}
			catch(Exception ex)
			{
				objDS = null;
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
			return objDS;
		}

        /// <summary>
        /// This function gets the basic connection list from the DB
        /// </summary>
        /// <param name="i_oClientSecPerms">Security permission object to check the permission level</param>
        /// <returns>A Dataset with the basic connection list</returns>
		public DataSet GetShortConnectionList(ClientSecPerms i_oClientSecPerms        )
		{
			DataSet objDS = new DataSet();
			try
			{
				// This uses the same procedure as GetConnectionList but passes a table mapping. It
				// skips the renaming and relations, so the tables come back as RunSP and the
				// mapping leave them.
				DataTableMapping objMapping = new DataTableMapping("SEA_ConnectionTypes", "tblShortConnections");
				//Call Stored Procedure here.
				m_DAO.RunSP("sp_GetConnections", null, objMapping, objDS);
				objDS.DataSetName="dsShortConnectionList";
			}
			catch(Exception ex)
			{
				objDS = null;
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
			return objDS;
		}
       /// <summary>
       /// This function deletes the user selected connection. The connection to be deleted
       /// is identified by the help of the connection id
       /// </summary>
       /// <param name="i_oClientSecPerms">Security permission object to check the permission level</param>
       /// <param name="i_nConnID">Connection ID whose information is to be deleted</param>
		public void DeleteConnection(ClientSecPerms  i_oClientSecPerms,  int i_nConnID)
		{
			try
			{

              // Devices that use this connection are deleted first. sp_Delete_Connection runs only
              // if that statement did not throw, so a failure here leaves the connection row in
              // place.
              m_DAO.RunScalar("DELETE FROM SEA_Devices WHERE ConnectionID = " + i_nConnID.ToString());

				/*Calling the stored procedure. */
            SqlParameter[] _Paras = {
										new SqlParameter("@nConnID", SqlDbType.Int,4),
									  };

			_Paras[0].Value = i_nConnID;

            // The return value of this call is not checked, unlike the add and update paths.
            m_DAO.RunSP("sp_Delete_Connection", _Paras);
			}
			catch(Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
		}
	}
}
