using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using Siemens.Automation.PMC.Driver.SEA.Utils;
using SqlClient = System.Data.SqlClient;

namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
	/// <summary>
	/// Class to handle Data activities related to Device.
	/// </summary>
	public class Devices : MarshalByRefObject
	{
		//Class Variables
		private DAO				m_DAO;
		/// <summary>
		/// Constructor to initialize data activity object
		/// </summary>
		public Devices()
		{
			// Each Devices instance owns its own DAO, and every call on this instance goes through
			// it.
			m_DAO			=	new DAO();
		}	//End of Constructor

		/// <summary>
		/// To get count of total number of devices
		/// </summary>
		/// <param name="i_oClientSecPerms">Client's persmissions</param>
		public int GetDeviceCount(ClientSecPerms i_oClientSecPerms)
		{									
			try
			{
				string l_strQry		=	"select count(*) from SEA_Devices";
			
				// The cast assumes count(*) comes back boxed as an int. Any other boxed type
				// throws InvalidCastException.
				return	(int)m_DAO.RunScalar(l_strQry);
			}
			catch(Exception l_oException)
			{
				// Every method follows the same pattern: it writes the full exception text to the
				// event log under DBMgr.Source, then rethrows so the caller still sees the
				// failure.
				EventLog.WriteEntry(DBMgr.Source, l_oException.ToString(), EventLogEntryType.Error);
				throw l_oException;
			}
		}	//End of GetDeviceCount method


		

		/// <summary>
		/// Method to get list of historical devices
		/// </summary>
		/// <param name="i_objCS">Client's information</param>		
		public DataSet GetHistDeviceList(ClientSecPerms i_objCS)
		{
			DataSet				l_objDS			=	new DataSet();

			try
			{
				// The mapping renames the source table SEA_Devices to tblHistDevices in the
				// returned DataSet, and callers look the table up by that name.
				DataTableMapping	l_objDTMap		=	new DataTableMapping("SEA_Devices","tblHistDevices");

				m_DAO.RunSP("sp_GetHistDevices", null, l_objDTMap, l_objDS);

				l_objDS.DataSetName			=	"dsHistDeviceList";

			}			
			catch(Exception l_objException)
			{
				l_objDS						=	null;
				
				EventLog.WriteEntry(DBMgr.Source, l_objException.ToString(),
					System.Diagnostics.EventLogEntryType.Error);

				throw l_objException;
			}
			
			return l_objDS;

		}	//End of GetHistDeviceList

		
		
		/// <summary>
		/// Method to get an array of device ID's based on what deviceTypes the IDS correspond to
		/// </summary>
		/// <param name="i_oClientSecPerms"></param>
		/// <param name="i_aDevTypeIDs">Device Type ID</param>
		public DataSet GetDeviceIDsForDeviceTypes(ClientSecPerms i_oClientSecPerms,  
			System.Collections.ArrayList i_aDevTypeIDs)
		{
			int					l_nRetVal				=	0;
			DataSet				l_oDataSet				=	new DataSet();
			DataSet				l_oResDS				=	new DataSet();

			try
			{
				// A null type list skips all database work and returns a DataSet with no tables
				// and no DataSetName.
				if(i_aDevTypeIDs != null)
				{
					DataTable	l_oDataTable			=	new DataTable();
					l_oDataTable.Columns.Add("DevTypeID",typeof(int));
					l_oDataTable.Columns.Add("col2",typeof(int));

					l_oDataSet.Tables.Add(l_oDataTable);

					DataRow		l_oDataRow;
										
					// Each type ID becomes one row, with col2 always DBNull. An empty list gives a
					// table with no rows, and the insert then has nothing to store.
					for(int l_nCount = 0; l_nCount < i_aDevTypeIDs.Count; ++l_nCount)
					{
						l_oDataRow					=	l_oDataSet.Tables[0].NewRow();

						l_oDataRow["DevTypeID"]		=	i_aDevTypeIDs[l_nCount];
						l_oDataRow["col2"]			=	DBNull.Value;

						l_oDataSet.Tables[0].Rows.Add(l_oDataRow);
					}	//End of for loop for DevType IDs

					// The columns are added untyped, so they hold strings unless the fill from the
					// procedure brings its own types.
					DataTable	l_oDataTable2			=	new DataTable();
					l_oDataTable2.Columns.Add("DeviceTypeID");
					l_oDataTable2.Columns.Add("DeviceID");
					l_oDataTable2.TableName				=	"tblDeviceID";
					l_oResDS.Tables.Add(l_oDataTable2);

					//Name the DataSet sent back with the Device IDs
					l_oResDS.DataSetName		=	"dsDeviceIDs";
					
					// Get the SP parameters
					SqlClient.SqlParameter[]	l_arrSPParams				=	new SqlClient.SqlParameter[]
					{
							new SqlClient.SqlParameter("@nCol1ID", SqlDbType.Int, 4),
							new SqlClient.SqlParameter("@nCol2ID", SqlDbType.Int, 4)
					};
					
					// SourceColumn binds each parameter to a column of l_oDataSet's rows, so the
					// insert takes its values from the rows and not from Value.
					l_arrSPParams[0].SourceColumn=	"DevTypeID";
					l_arrSPParams[1].SourceColumn=	"col2";
										
					// Call the SP - sp_DeleteTemp - to delete all pending records in the temp table
					l_nRetVal			=	m_DAO.RunSP(	"sp_DeleteTemp",			// Method
															null);						// Params

					// Call the SP - sp_InsertToTemp - to store device ids in a temp table
					l_nRetVal			=	m_DAO.RunSP(	l_oDataSet,					// DataSet
															"sp_InsertToTemp",			// Method
															l_arrSPParams,				// Params
															1,							// No.Of Params
															null);
					
					// sp_GetDevByDevType runs only when the temp-table insert reports a nonzero
					// result. If it reports zero, the caller gets tblDeviceID back with its two
					// columns and no rows.
					if(l_nRetVal != 0)
					{
						// Call the SP - sp_GetDevByDevType - to get the device names 
						// treeview and datagrid based on the device types
						DataTableMapping	l_objDTMap	=	new DataTableMapping("SEA_Devices","tblDeviceID");

						l_nRetVal			=	m_DAO.RunSP(	"sp_GetDevByDevType",	// Method
																null,					// Params
																l_objDTMap,
																l_oResDS);
					}
					
				}
			}
			catch(Exception l_oException)
			{
				EventLog.WriteEntry(DBMgr.Source, l_oException.ToString(), EventLogEntryType.Error);
				throw l_oException;
			}
			
			return l_oResDS;
		}	//End of GetDeviceIDsForDeviceTypes method


		/// <summary>
		/// Method to insert new Device into database
		/// </summary>
		/// <param name="i_oClientSecPerms">Client's permissions</param>
		/// <param name="i_ds">DataSet object having the data to be inserted to database</param>
		public int AddDevice(ClientSecPerms i_oClientSecPerms, DataSet i_ds)
		{
			int		l_nResult			=	-1;            // Variable to know the return value of functions

			try
			{
				l_nResult				=	-1;
					
				// This needs a tblDevice table with at least one row. Only row 0 is read, so any
				// further rows are ignored.
				if(i_ds == null || i_ds.Tables["tblDevice"] == null ||
					i_ds.Tables["tblDevice"].Rows.Count == 0)
				{
					Exception	l_oException	=	new Exception("Wrong input parameters");		
					throw l_oException;
				}

				// Get the SP parameters
				SqlClient.SqlParameter[]	l_arrSPParams				=	new SqlClient.SqlParameter[]
				{
						new SqlClient.SqlParameter("@nConnID",		SqlDbType.Int,		4),
						new SqlClient.SqlParameter("@strName",		SqlDbType.VarChar,	25),
						new SqlClient.SqlParameter("@nDevTypID",	SqlDbType.Int,		4),
						new SqlClient.SqlParameter("@nPollPriorID",	SqlDbType.Int,		4),
						new SqlClient.SqlParameter("@nAddress",		SqlDbType.Int,		4),
						new SqlClient.SqlParameter("@nPollStat",	SqlDbType.Bit,		1),
						new SqlClient.SqlParameter("@nSubAddr",		SqlDbType.Int,		4),
						new SqlClient.SqlParameter("@nSubNet",		SqlDbType.Bit,		1)
				
				};
				
				// The column names must match the caller's tblDevice exactly. A missing column
				// throws ArgumentException, which is logged and rethrown.
				l_arrSPParams[0].Value		=	i_ds.Tables["tblDevice"].Rows[0]["ConnectionID"];
				l_arrSPParams[1].Value		=	i_ds.Tables["tblDevice"].Rows[0]["DeviceName"];
				l_arrSPParams[2].Value		=	i_ds.Tables["tblDevice"].Rows[0]["DeviceTypeID"];
				l_arrSPParams[3].Value		=	i_ds.Tables["tblDevice"].Rows[0]["PollPriorityID"];
				l_arrSPParams[4].Value		=	i_ds.Tables["tblDevice"].Rows[0]["Address"];
				l_arrSPParams[5].Value		=	i_ds.Tables["tblDevice"].Rows[0]["PollStatus"];
				l_arrSPParams[6].Value		=	i_ds.Tables["tblDevice"].Rows[0]["SubAddr"];
				l_arrSPParams[7].Value		=	i_ds.Tables["tblDevice"].Rows[0]["SubNet"];

				// Call sp_Add_Device stored procedure to insert a device
				l_nResult					=	m_DAO.RunSP(	"sp_Add_Device",	// Method
																l_arrSPParams);		// Params
			
				// Only -1 counts as failure. Any other value, including 0, is passed back to the
				// caller as the result.
				if(-1 == l_nResult)
				{
					throw new Exception("operation Failed in SPROC");
				}
				return l_nResult;
			}       
			catch(Exception l_objException)
			{
				EventLog.WriteEntry(DBMgr.Source, l_objException.ToString(),
					System.Diagnostics.EventLogEntryType.Error);
				throw l_objException;
			}
		}	//End of AddDevice method with i_oClientSecPerms


		/// <summary>
		/// Method to add a Device to the database
		/// </summary>
		/// <param name="ConnID">Connection ID</param>
		/// <param name="Name">Name of the Device</param>
		/// <param name="DevTypeID">Device Type ID</param>
		/// <param name="PollPri">Poll Priority</param>
		/// <param name="Addr">Address</param>
		/// <param name="Poll">Poll status</param>
		/// <param name="SubAddr">SubAddress</param>
		/// <param name="SubNet">SubNet</param>
		public int AddDevice(int ConnID, string Name, int DevTypeID, int PollPri,
			int Addr, int Poll, int SubAddr, int SubNet)
		{
			try
			{
				// Get the SP parameters
				SqlClient.SqlParameter[]	l_arrSPParams				=	new SqlClient.SqlParameter[]
				{
					new SqlClient.SqlParameter("@nConnID",		SqlDbType.Int,		4),
					new SqlClient.SqlParameter("@strName",		SqlDbType.VarChar,	25),
					new SqlClient.SqlParameter("@nDevTypID",	SqlDbType.Int,		4),
					new SqlClient.SqlParameter("@nPollPriorID",	SqlDbType.Int,		4),
					new SqlClient.SqlParameter("@nAddress",		SqlDbType.Int,		4),
					new SqlClient.SqlParameter("@nPollStat",	SqlDbType.Bit,		1),
					new SqlClient.SqlParameter("@nSubAddr",		SqlDbType.Int,		4),
					new SqlClient.SqlParameter("@nSubNet",		SqlDbType.Bit,		1)
				};
				
				// The Poll and SubNet ints go into Bit parameters and are sent as flags, not as
				// numbers.
				l_arrSPParams[0].Value		=	ConnID;
				l_arrSPParams[1].Value		=	Name;
				l_arrSPParams[2].Value		=	DevTypeID;
				l_arrSPParams[3].Value		=	PollPri;
				l_arrSPParams[4].Value		=	Addr;
				l_arrSPParams[5].Value		=	Poll;
				l_arrSPParams[6].Value		=	SubAddr;
				l_arrSPParams[7].Value		=	SubNet;

				int l_nResult				=	m_DAO.RunSP(	"sp_Add_Device",	// Method
																l_arrSPParams);		// Params
			
				if(-1 == l_nResult)
				{
					throw new Exception("operation Failed in SPROC");
				}
			
				return	l_nResult;
			}
			catch(Exception l_objException)
			{
				EventLog.WriteEntry(DBMgr.Source, l_objException.ToString(),
					System.Diagnostics.EventLogEntryType.Error);
				throw l_objException;
			}
		}	//End of AddDevice method


/// <summary>
		/// Method to modify properties of a Device
		/// </summary>
		/// <param name="i_DevID">Device ID</param>
		/// <param name="i_ds">Dataset having Device properties</param>
		/// <param name="i_oClientSecPerms">Client's permissions</param>
		/// <returns></returns>
		public void ModifyDevice(ClientSecPerms i_oClientSecPerms, int i_DevID, DataSet i_ds)
		{
			try
			{
				// Checking for Null conditions
				if(i_ds == null || i_ds.Tables["tblDevice"] == null ||
					i_ds.Tables["tblDevice"].Rows.Count == 0)
				{
					Exception	l_oException	=	new Exception("Wrong input parameters");		
					throw l_oException;
				}
			
				// Get the SP parameters
				SqlClient.SqlParameter[]	l_arrSPParams				=	new SqlClient.SqlParameter[]
				{
					new SqlClient.SqlParameter("@nDevID",		SqlDbType.Int,		4),
					new SqlClient.SqlParameter("@strName",		SqlDbType.VarChar,	25),
					new SqlClient.SqlParameter("@nPollPriorID",	SqlDbType.Int,		4),
					new SqlClient.SqlParameter("@nAddress",		SqlDbType.Int,		4),
					new SqlClient.SqlParameter("@nPollStat",	SqlDbType.Bit,		1),
					new SqlClient.SqlParameter("@nSubAddr",		SqlDbType.Int,		4),
					new SqlClient.SqlParameter("@nSubNet",		SqlDbType.Bit,		1)
				};
					
				// The device ID comes from the argument, not from the DataSet, so the row does not
				// need a DeviceID column.
				l_arrSPParams[0].Value		=	i_DevID;
				l_arrSPParams[1].Value		=	i_ds.Tables["tblDevice"].Rows[0]["DeviceName"];
				l_arrSPParams[2].Value		=	i_ds.Tables["tblDevice"].Rows[0]["PollPriorityID"];
				l_arrSPParams[3].Value		=	i_ds.Tables["tblDevice"].Rows[0]["Address"];
				l_arrSPParams[4].Value		=	i_ds.Tables["tblDevice"].Rows[0]["PollStatus"];
				l_arrSPParams[5].Value		=	i_ds.Tables["tblDevice"].Rows[0]["SubAddr"];
				l_arrSPParams[6].Value		=	i_ds.Tables["tblDevice"].Rows[0]["SubNet"];

				int l_nResult				=	m_DAO.RunSP(	"sp_Update_Device",	// Method
																l_arrSPParams);		// Params
			
				// sp_Update_Device returning -1 is turned into an exception, so the method returns
				// normally only on other results.
				if(-1 == l_nResult)
				{
					throw new Exception("operation Failed in SPROC");
				}
			}
			catch(Exception l_objException)
			{
				
				EventLog.WriteEntry(DBMgr.Source, l_objException.ToString(),
					System.Diagnostics.EventLogEntryType.Error);

				throw l_objException;
			}
		}	//End of ModifyDevice() method with i_oClientSecPerms



		/// <summary>
		/// Method to modify properties of a Device
		/// </summary>
		/// <param name="DevID">Device ID</param>
		/// <param name="Name">Name of the DEvice</param>
		/// <param name="DevTypeID">Device Type ID</param>
		/// <param name="PollPri">Poll Priority</param>
		/// <param name="Addr">Address</param>
		/// <param name="Poll">Poll status</param>
		/// <param name="SubAddr">SubAddress</param>
		/// <param name="SubNet">SubNet</param>
		/// <returns></returns>
		public int ModifyDevice(int DevID, string Name, int DevTypeID, int PollPri,
			int Addr, int Poll, int SubAddr, int SubNet)
		{
			try
			{
				// Get the SP parameters
				SqlClient.SqlParameter[]	l_arrSPParams				=	new SqlClient.SqlParameter[]
				{
					new SqlClient.SqlParameter("@nDevID",		SqlDbType.Int,		4),
					new SqlClient.SqlParameter("@strName",		SqlDbType.VarChar,	25),
					new SqlClient.SqlParameter("@nPollPriorID",	SqlDbType.Int,		4),
					new SqlClient.SqlParameter("@nAddress",		SqlDbType.Int,		4),
					new SqlClient.SqlParameter("@nPollStat",	SqlDbType.Bit,		1),
					new SqlClient.SqlParameter("@nSubAddr",		SqlDbType.Int,		4),
					new SqlClient.SqlParameter("@nSubNet",		SqlDbType.Bit,		1)
				};
					
				l_arrSPParams[0].Value		=	DevID;
				l_arrSPParams[1].Value		=	Name;
				l_arrSPParams[2].Value		=	PollPri;
				l_arrSPParams[3].Value		=	Addr;
				l_arrSPParams[4].Value		=	Poll;
				l_arrSPParams[5].Value		=	SubAddr;
				l_arrSPParams[6].Value		=	SubNet;

				int l_nResult				=	m_DAO.RunSP(	"sp_Update_Device",	// Method
																l_arrSPParams);		// Params
			
				if(-1 == l_nResult)
				{
					throw new Exception("operation Failed in SPROC");
				}

				return l_nResult;
			}
			catch(Exception l_objException)
			{
				
				EventLog.WriteEntry(DBMgr.Source, l_objException.ToString(),
					System.Diagnostics.EventLogEntryType.Error);

				throw l_objException;
			}
		}	//End of ModifyDevice() method



		/// <summary>
		/// Method to delete Device from database
		/// make it flaged as deleted.
		/// </summary>
		/// <param name="i_oClientSecPerms">Client's permissions</param>
		/// <param name="i_nDeviceID">Device ID</param>
		/// <returns></returns>
		public void DeleteDevice(ClientSecPerms i_oClientSecPerms, int i_nDeviceID)
		{
			try
			{
				// Get the SP parameters
				SqlClient.SqlParameter[]	l_arrSPParams				=	new SqlClient.SqlParameter[]
				{
					new SqlClient.SqlParameter("@nDevID",	SqlDbType.Int,	4)
				};

				// There is no result check here, so whatever sp_Delete_Device returns is ignored.
				// Only an exception reaches the caller.
				l_arrSPParams[0].Value	=	i_nDeviceID;
				// Call sp_delete_Device stored procedure to delete Device
				m_DAO.RunSP("sp_Delete_Device",	l_arrSPParams);
			}
			catch(Exception l_objException)
			{
				
				EventLog.WriteEntry(DBMgr.Source, l_objException.ToString(),
					System.Diagnostics.EventLogEntryType.Error);

				// Rethrow to the calling function
				throw l_objException;
			}
		}	//End of DeleteDevice() method
		    		  
			
		/// <summary>
		/// Method to get list of Devices to client
		/// </summary>
		/// <param name="i_oClientSecPerms">Client's permissions</param>
		public DataSet GetDeviceList(ClientSecPerms i_oClientSecPerms)
		{
			DataSet				l_oDeviceInfo	=	new DataSet();
						
			// Get different tables names for the dataset returned from sp
			DataTableMapping	l_objDTMap		=	new DataTableMapping("SEA_Devices","tblDevices");

			// Call the SP - sp_GetDevices - to get Devices based on the permissions
			try
			{
				m_DAO.RunSP("sp_GetDevices", null, l_objDTMap, l_oDeviceInfo);
				
				l_oDeviceInfo.DataSetName			=	"dsDeviceList";
			}
			catch(Exception l_objException)
			{
				
				EventLog.WriteEntry(DBMgr.Source, l_objException.ToString(),
					System.Diagnostics.EventLogEntryType.Error);

				l_oDeviceInfo					=	null;

				// Rethrow to the calling function
				throw l_objException;
			}

			return l_oDeviceInfo;
		}	//End of GetDeviceList() method
		

		/// <summary>
		/// Method to add Device as a group 
		/// </summary>
		/// <param name="ParentGroupID">Parent Group ID</param>
		/// <param name="DevName">Device Name</param>
		/// <param name="DevID">Device ID</param>
		public int AddToGroup(int ParentGroupID, string DevName, int DevID)
		{
			try
			{
				// Get the SP parameters
				SqlClient.SqlParameter[]	l_arrSPParams		=	new SqlClient.SqlParameter[]
				{
					new SqlClient.SqlParameter("@ParentID",		SqlDbType.Int,		4),
					new SqlClient.SqlParameter("@Name",			SqlDbType.VarChar,	25),
					new SqlClient.SqlParameter("@DeviceID",		SqlDbType.Int,		4)
				};

				// The group entry is keyed by ParentGroupID, and DevName is limited to 25
				// characters by the VarChar size.
				l_arrSPParams[0].Value		=	ParentGroupID;
				l_arrSPParams[1].Value		=	DevName;
				l_arrSPParams[2].Value		=	DevID;

				// Call the SP - sp_Add_Group to insert Device as Group
				int l_nResult			=	m_DAO.RunSP(	"sp_Add_Group",		// Method
															l_arrSPParams);		// Params
			
				if(-1 == l_nResult)
				{
					throw new Exception("operation Failed in SPROC");
				}
			
				return	l_nResult ;
			}
			catch(Exception l_objException)
			{
				EventLog.WriteEntry(DBMgr.Source, l_objException.ToString(),
					System.Diagnostics.EventLogEntryType.Error);

				// Rethrow to the calling function
				throw l_objException;
			}
		}	//End of AddToGroup method

		
		
		/// <summary>
		/// Method to get device type information for a device
		/// </summary>
		/// <param name="i_objCS">Client's information</param>		
		/// <param name="i_nDevID">Device ID</param>
		/// <param name="i_nDevName">Output parameter, device name</param>
		/// <param name="i_nDevTypeID">Output parameter, device type id</param>
		public void GetDeviceTypeInfo(ClientSecPerms i_objCS, 
			int i_nDevID,
			ref int i_nDevTypeID,
			ref string i_nDevName)
		{

			try
			{
				// Get the SP parameters
				SqlClient.SqlParameter[]	l_arrSPParams		=	new SqlClient.SqlParameter[]
				{
					new SqlClient.SqlParameter("@DeviceID",		SqlDbType.Int, 4),
					new SqlClient.SqlParameter("@DeviceTypeID",	SqlDbType.Int, 4),
					new SqlClient.SqlParameter("@DeviceName",	SqlDbType.VarChar, 25)
				};

				// Key value
				l_arrSPParams[0].Value				=	i_nDevID;

				// Output params
				l_arrSPParams[1].Direction			=	ParameterDirection.Output;
				// The name output is sized VarChar 25, the same size used when names are stored.
				l_arrSPParams[2].Direction			=	ParameterDirection.Output;

				// Call the SP - sp_GetDeviceTypeInfo to get type id and name of the device
				m_DAO.RunSP("sp_GetDeviceTypeInfo",	l_arrSPParams);				

				// The casts assume the procedure filled both outputs. A DBNull output makes the
				// cast throw, and that exception is logged and rethrown.
				i_nDevTypeID		=	(int)l_arrSPParams[1].Value;
				i_nDevName			=	(string)l_arrSPParams[2].Value;
			}
			catch(Exception l_objException)
			{			
				// Rethrow to the calling function
				EventLog.WriteEntry(DBMgr.Source, l_objException.ToString(),
					System.Diagnostics.EventLogEntryType.Error);

				throw l_objException;
			}
		} //End of GetDeviceTypeInfo method


		/// <summary>
		/// Method to get device type information for a device
		/// </summary>
		/// <param name="i_objCS">Client's information</param>		
		/// <param name="i_nDevID">Device ID</param>
		/// <param name="i_nCapabilities">Device's capability</param>
		/// <param name="i_nDevName">Output parameter, device name</param>
		/// <param name="i_nDevTypeID">Output parameter, device type id</param>
		public void GetDeviceTypeInfo(ClientSecPerms i_objCS, 
			int i_nDevID,
			ref int i_nDevTypeID,
			ref string i_nDevName,
			ref long i_nCapabilities)
		{
			try
			{
				// Get the SP parameters
				SqlClient.SqlParameter[]	l_arrSPParams		=	new SqlClient.SqlParameter[]
				{
					new SqlClient.SqlParameter("@DeviceID",		SqlDbType.Int, 4),
					new SqlClient.SqlParameter("@DeviceTypeID",	SqlDbType.Int, 4),
					new SqlClient.SqlParameter("@DeviceName",	SqlDbType.VarChar, 25)
				};

				// Key value
				l_arrSPParams[0].Value				=	i_nDevID;

				// Output params
				l_arrSPParams[1].Direction			=	ParameterDirection.Output;
				l_arrSPParams[2].Direction			=	ParameterDirection.Output;

				// Call the SP - sp_GetDeviceTypeInfo to get type id and name of the device
				m_DAO.RunSP("sp_GetDeviceTypeInfo",	l_arrSPParams);				

				// The first procedure fills the type ID and name. A second procedure then fills
				// the capabilities, so a failure in the second leaves the first two ref values
				// already changed.
				i_nDevTypeID		=	(int)l_arrSPParams[1].Value;
				i_nDevName			=	(string)l_arrSPParams[2].Value;

				// Get the SP parameters
				SqlClient.SqlParameter[]	l_arrSPParams1		=	new SqlClient.SqlParameter[]
				{
					new SqlClient.SqlParameter("@DeviceID",			SqlDbType.Int, 4),
					new SqlClient.SqlParameter("@Capabilities",		SqlDbType.BigInt, 8)
				};

				// Key value
				l_arrSPParams1[0].Value				=	i_nDevID;

				// Output params
				l_arrSPParams1[1].Direction			=	ParameterDirection.Output;
				

				// Call the SP - sp_GetDeviceCapabilities to get capabilities of the device
				m_DAO.RunSP("sp_GetDeviceCapabilities",	l_arrSPParams1);				

				// @Capabilities is BigInt, which is why the unboxing cast is to long. The cast
				// throws if the value is DBNull.
				i_nCapabilities		=	(long)l_arrSPParams1[1].Value;
			}
			catch(Exception l_objException)
			{
				
				EventLog.WriteEntry(DBMgr.Source, l_objException.ToString(),
					System.Diagnostics.EventLogEntryType.Error);

				// Rethrow to the calling function
				throw l_objException;
			}
		} //End of GetDeviceTypeInfo method


		
		/// <summary>
		/// Method to get list of Device types
		/// </summary>
		/// <param name="i_oClientSecPerms">Client's permissions</param>
		public DataSet GetDeviceTypes(ClientSecPerms i_oClientSecPerms)
		{
			DataSet				l_oDeviceInfo		=	new DataSet();
						
			// Get different tables names for the dataset returned from sp
			DataTableMapping	l_objDTMap			=	new DataTableMapping("SEA_DeviceTyeps","tblDeviceTypes");

			// Call the SP - sp_Get_DeviceTypes - to get Device types
			try
			{
				m_DAO.RunSP("sp_Get_DeviceTypes", null, l_objDTMap, l_oDeviceInfo);
				
				l_oDeviceInfo.DataSetName			=	"dsDeviceTypes";
			}
			catch(Exception l_objException)
			{				
				EventLog.WriteEntry(DBMgr.Source, l_objException.ToString(),
					System.Diagnostics.EventLogEntryType.Error);

				l_oDeviceInfo						=	null;

				// Rethrow to the calling function
				throw l_objException;
			}

			return l_oDeviceInfo;
		}	//End of GetDeviceTypes method

		
		/// <summary>
		/// Method to get list of device types for templates
		/// </summary>
		/// <param name="i_oClientSecPerms">Client's persmissions</param>		
		public DataSet GetDeviceTypeList(ClientSecPerms i_oClientSecPerms)
		{
			DataSet			l_objDS				=	new DataSet();

			try
			{
				// Rows from SEA_DevConnections are exposed to callers as tblDeviceTypes.
				DataTableMapping	l_objDTMap		=	new DataTableMapping("SEA_DevConnections",
																					"tblDeviceTypes");

				m_DAO.RunSP("sp_GetDevConnTypes", null, l_objDTMap, l_objDS);

				l_objDS.DataSetName			=	"dsDeviceTypeList";
			}
			catch(Exception l_objException)
			{
				l_objDS						=	null;
		
				EventLog.WriteEntry(DBMgr.Source, l_objException.ToString(),
					System.Diagnostics.EventLogEntryType.Error);

				// Rethrow to the calling function
				throw l_objException;
			}
			
			return l_objDS;
		}	//End of GetDeviceTypeList method

		
		/// <summary>
		/// Method to get list of Poll priorities 
		/// </summary>
		/// <param name="i_oClientSecPerms">Client's permissions</param>
		public DataSet GetPollPriorityList(ClientSecPerms i_oClientSecPerms)
		{
			DataSet			l_objDS				=	new DataSet();

			try
			{
				// Rows from SEA_EDevPollPriors are exposed to callers as tblPollPriorities.
				DataTableMapping	l_objDTMap		=	new DataTableMapping("SEA_EDevPollPriors",
																					"tblPollPriorities");

				m_DAO.RunSP("sp_GetPollPrioities", null, l_objDTMap, l_objDS);

				l_objDS.DataSetName			=	"dsPollPriorityList";

			}
			catch(Exception l_objException)
			{
				l_objDS						=	null;
		
				EventLog.WriteEntry(DBMgr.Source, l_objException.ToString(),
					System.Diagnostics.EventLogEntryType.Error);

				// Rethrow to the calling function
				throw l_objException;
			}
			
			return l_objDS;
		}	//End of GetPollPriorityList method

		/// <summary>
		/// Method to get list of devices for Deleted devices grid.
		/// </summary>
		/// <param name="i_objClientSecPerms">Client's information</param>
		/// <returns></returns>
		public DataSet GetDeletedDeviceList(ClientSecPerms i_objClientSecPerms)
		{
			 DataSet		l_objDS				=	new DataSet();

			try
			{
				// Rows from SEA_DelDevices are exposed to callers as tblDelDevices.
				DataTableMapping	l_objDTMap		=	new DataTableMapping("SEA_DelDevices","tblDelDevices");
				m_DAO.RunSP("sp_Get_DelDevices", null, l_objDTMap, l_objDS);
				l_objDS.DataSetName			=	"dsDelDeviceList";
			}			
			catch(Exception l_objException)
			{
				l_objDS						=	null;
				
				EventLog.WriteEntry(DBMgr.Source,l_objException.ToString(),
					System.Diagnostics.EventLogEntryType.Error);

				throw l_objException;
			}
			
			return l_objDS;
		}


		//Method to delete Device information permanantly from database.
		public void DeletedDevicePermanantly(ClientSecPerms i_oClientSecPerms, int i_nDeviceID)
		{
			try
			{
				// Get the SP parameters
				SqlClient.SqlParameter[]	l_arrSPParams				=	new SqlClient.SqlParameter[]
				{
					new SqlClient.SqlParameter("@nDevID",	SqlDbType.Int,	4)
				};

				// This uses the same single-parameter shape as DeleteDevice, and the procedure's
				// return value is not checked.
				l_arrSPParams[0].Value	=	i_nDeviceID;
				// Call sp_Delete_DevicePermanantly stored procedure to delete Device
				m_DAO.RunSP("sp_Delete_DevicePermanantly",	l_arrSPParams);
			}
			catch(Exception l_objException)
			{				
				EventLog.WriteEntry(DBMgr.Source, l_objException.ToString(),
					System.Diagnostics.EventLogEntryType.Error);

				// Rethrow to the calling function
				throw l_objException;
			}
		}	//End of DeletedDevicePermanantly() method

		

	}	//End of Devices Class
}	//End of Namespace
