/*
 * Data access for snapshot configurations and their recorded values, run through a DAO that calls
 * stored procedures and raw SQL. The read methods fill a DataSet from a procedure and rename its
 * tables. They then collapse per-register rows into one row per snapshot and device (or per
 * default snapshot) holding comma-joined register lists, and link the tables with a relation.
 * AddSnapshot inserts a configuration and its register lists under one transaction, then creates a
 * table and an insert procedure named after the new snapshot ID. SetSnapshotData later writes rows
 * through that procedure, so AddSnapshot must have run for the same ID first. Each public method
 * logs a caught exception to the event log under DBMgr.Source before rethrowing it.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
    /// <summary>
    /// Derives from MarshalByRefObject, so a caller in another application domain holds a proxy,
    /// and its calls run against this instance and its DAO.
    /// </summary>
    public class Snapshots : MarshalByRefObject
    {
        /// <summary>
        /// DAO owned by this instance. Every procedure call, scalar query, DDL command and the
        /// AddSnapshot transaction goes through it.
        /// </summary>
        private DAO m_DAO;

        #region Constructor

        /// <summary>
        /// Builds the same state as the parameterless constructor: a new DAO for this instance.
        /// </summary>
        public Snapshots(bool i_bUsingRemoting)
        {
            m_DAO = new DAO();
        }

        public Snapshots()
        {
            m_DAO = new DAO();
        }

        #endregion
        
        #region Get Methods

        /// <summary>
        /// <Description>This method will return the Current Snapshot Information ' </Description>
        /// <param name="i_oCS">Client Security Permissions</param>
        /// </summary>		
        public DataSet GetSnapshotInfo( ClientSecPerms i_oCS)
        {
            DataSet ds = new DataSet();
            
            try
            {    
                // Delegates to the private overload with true, which asks sp_Get_SnapshotList for
                // the current snapshot. The DataSet created above is replaced by the returned one.
                ds = this.GetSnapshotInfo(i_oCS, true);
            }
            catch( Exception e )
            {
                ds = null;
				System.Diagnostics.EventLog.WriteEntry(DBMgr.Source, e.ToString(), System.Diagnostics.EventLogEntryType.Error);
                throw e;
            }
            return ds;			
        }
        
        /// <summary>
        /// <param name="i_oCS">Client Security Permissions</param>
		/// <param name="i_nSnapshotID">Snapshot id</param>
        /// </summary>		
        public DataSet GetSnapshotInfo( ClientSecPerms i_oCS, int i_nSnapshotID)
        {
            DataSet ds = new DataSet();
            
            try
            {    
                SqlParameter[] parms = 
                {
					new SqlParameter("@SSID", SqlDbType.Int, 4),
                };

                parms[0].Value  = i_nSnapshotID;

                // sp_Get_SnapshotInfoByID must return two result sets, snapshot rows then register
                // rows. The renaming below indexes both, so fewer tables make it throw into the
                // catch.
                this.m_DAO.RunSP("sp_Get_SnapshotInfoByID", parms, null, ds);

                ds.DataSetName = "dsSnapshotInfo";
                // tblSnapshot
                ds.Tables[0].TableName = "tblSnapshot";
                // tblRegList
                ds.Tables[1].TableName = "tblRegList";

                //--- Merge Regids
				int iPrevSSID = 0;
				// The previous keys start at 0, so the first row with a nonzero SnapshotID or
				// DevID opens a new group.
				int iCurSSID = 0;
				int iPrevDevID = 0;
				int iCurDevID = 0;

				// Replacement for the raw register table: one row per adjacent run of equal
				// SnapshotID and DevID, with register IDs and names joined by commas.
				DataTable Merged_RegList=new DataTable("tblRegList");
				
				Merged_RegList.Columns.Add("SnapshotID",System.Type.GetType("System.Int32"));
				Merged_RegList.Columns.Add("DevID",System.Type.GetType("System.Int32"));
				Merged_RegList.Columns.Add("DevName",System.Type.GetType("System.String"));
				Merged_RegList.Columns.Add("RegIDs",System.Type.GetType("System.String"));
                Merged_RegList.Columns.Add("RegNames",System.Type.GetType("System.String"));

				
				// Buffer for the group being built. Rows.Add copies its values into a new DataRow,
				// so the same array is reused for every group. Slot 0 stays null until the first
				// group starts.
				object [] objItemArray = new object[5];
				// Only adjacent rows are merged, so rows must arrive ordered by SnapshotID then
				// DevID. Example: (5,1,RegID 10,"A"), (5,1,11,"B"), (5,2,12,"C") yields
				// (5,1,"10,11","A,B") and (5,2,"12","C").
				foreach (DataRow dr in ds.Tables[1].Rows)
				{
					// Both keys are unboxed with (int), so a DBNull or non-Int32 value throws
					// InvalidCastException and goes to the catch.
					iCurSSID = (int)dr["SnapshotID"];
					iCurDevID = (int)dr["DevID"];
					if( (iPrevSSID != iCurSSID) || (iPrevDevID != iCurDevID) )
					{ // Add the prev row. start new row.
						// Skips the flush before the first group, while the buffer is still empty.
						if(objItemArray[0] != null)
						{
							Merged_RegList.Rows.Add(objItemArray);
						}
						// SnapshotID, DevID, DevName and the first RegID and RegName come from the
						// first row of the group.
						objItemArray[0] = iCurSSID; 
                        objItemArray[1] = (int)dr["DevID"];
                        objItemArray[2] = Convert.ToString(dr["DevName"]);
                        objItemArray[3] = Convert.ToString(dr["RegID"]);
                        objItemArray[4] = Convert.ToString(dr["RegName"]);						
					}
					else
					{ // add this row to the prev row
                        // Appends to both lists together, keeping RegIDs and RegNames in step by
                        // position. Convert.ToString turns DBNull into an empty string, so a
                        // missing value leaves an empty slot rather than shifting the list.
                        objItemArray[3] = Convert.ToString(objItemArray[3]) + "," + Convert.ToString(dr["RegID"]);
                        objItemArray[4] = Convert.ToString(objItemArray[4]) + "," + Convert.ToString(dr["RegName"]);
					}
					
					iPrevSSID = iCurSSID;
					iPrevDevID = iCurDevID;
               	}
                // end the last row
				if(objItemArray[0] != null)
				{
					// The loop only flushes a group when the next one starts, so the final group
					// is added here. With no register rows, nothing is added and the merged table
					// stays empty.
					Merged_RegList.Rows.Add(objItemArray);
				}				
                
				// Removes the raw table by name and appends the merged one. With exactly two
				// result tables, the merged table becomes Tables[1], which the relation below
				// reads.
				ds.Tables.Remove("tblRegList");
				// Relations.Add with two columns also creates constraints, so every SnapshotID in
				// the merged table must exist in tblSnapshot or the call throws.
				ds.Tables.Add(Merged_RegList);


                // create a relation between the two tables
                // on SnapshotID column in the mtadata table
                ds.Relations.Add(ds.Tables[0].Columns["SnapshotID"],
                                                  ds.Tables[1].Columns["SnapshotID"]);
            }
            catch( Exception sqlException )
            {
                ds = null;
				// Logs the full exception text, including the stack, before rethrowing to the
				// caller.
				System.Diagnostics.EventLog.WriteEntry(DBMgr.Source, sqlException.ToString(), System.Diagnostics.EventLogEntryType.Error);
                throw sqlException;

            }

            return ds;			
        }

        /// <summary>
        /// <Description> This method returns the Snapshot Infomration of the Previous Snapshots</Description>
        /// <param name="i_oCS">Client Security Permissions</param>        
        /// </summary>		
        public DataSet GetHistSnapshotInfo(ClientSecPerms i_oCS)
        {
            DataSet ds = new DataSet();
            
            try
            {    
                // Same as GetSnapshotInfo(ClientSecPerms) but passes false, so the procedure is
                // asked for the previous snapshots instead of the current one.
                ds = this.GetSnapshotInfo(i_oCS, false);
            }
            catch( Exception e )
            {
                ds = null;
				System.Diagnostics.EventLog.WriteEntry(DBMgr.Source, e.ToString(), System.Diagnostics.EventLogEntryType.Error);
                throw e;
            }
            return ds;			
        }

        /// <summary>
        /// <Description>This method should be called internally from GetSnapshotInfo and GetHistSnapshotInfo only</Description>
		/// <param name="i_oCS">Client Security Permissions</param>        
        /// <param name="i_bCurrent">Current Snapshot(true) / Previous Snapshot(false)</param>        
        /// </summary>		
        private DataSet GetSnapshotInfo(ClientSecPerms i_oCS, bool i_bCurrent)
        {
            DataSet ds = new DataSet();
            
            try
            {    
                SqlParameter[] parms = 
                {
					new SqlParameter("@Current", SqlDbType.Bit, 1),
                };

                parms[0].Value  = i_bCurrent;

                // Same two-table shape and post-processing as the by-ID overload; only the
                // procedure and its @Current filter differ. A change to the merge logic has to be
                // made in both methods.
                this.m_DAO.RunSP("sp_Get_SnapshotList", parms, null, ds);

                ds.DataSetName = "dsSnapshotInfo";
                // tblSnapshotInfo
                ds.Tables[0].TableName = "tblSnapshot";
                // tblRegList
                ds.Tables[1].TableName = "tblRegList";

                //--- Merge Regids
				int iPrevSSID = 0;
				int iCurSSID = 0;
				int iPrevDevID = 0;
				int iCurDevID = 0;

				// Same five columns as the by-ID overload, so callers get an identical tblRegList
				// shape from either method.
				DataTable Merged_RegList=new DataTable("tblRegList");
				
				Merged_RegList.Columns.Add("SnapshotID",System.Type.GetType("System.Int32"));
				Merged_RegList.Columns.Add("DevID",System.Type.GetType("System.Int32"));
				Merged_RegList.Columns.Add("DevName",System.Type.GetType("System.String"));
				Merged_RegList.Columns.Add("RegIDs",System.Type.GetType("System.String"));
                Merged_RegList.Columns.Add("RegNames",System.Type.GetType("System.String"));

				
				object [] objItemArray = new object[5];
				// Same adjacent-run grouping as above. Rows must come back ordered by SnapshotID
				// then DevID, or one device appears in several merged rows.
				foreach (DataRow dr in ds.Tables[1].Rows)
				{
					iCurSSID = (int)dr["SnapshotID"];
					iCurDevID = (int)dr["DevID"];
					if( (iPrevSSID != iCurSSID) || (iPrevDevID != iCurDevID) )
					{ // Add the prev row. start new row.
						if(objItemArray[0] != null)
						{
							Merged_RegList.Rows.Add(objItemArray);
						}
						objItemArray[0] = iCurSSID; 
                        objItemArray[1] = (int)dr["DevID"];
                        objItemArray[2] = Convert.ToString(dr["DevName"]);
                        objItemArray[3] = Convert.ToString(dr["RegID"]);
                        objItemArray[4] = Convert.ToString(dr["RegName"]);						
					}
					else
					{ // add this row to the prev row
                        objItemArray[3] = Convert.ToString(objItemArray[3]) + "," + Convert.ToString(dr["RegID"]);
                        objItemArray[4] = Convert.ToString(objItemArray[4]) + "," + Convert.ToString(dr["RegName"]);
					}
					
					iPrevSSID = iCurSSID;
					iPrevDevID = iCurDevID;
               	}
                // end the last row
				if(objItemArray[0] != null)
				{
					// Flushes the last open group; an empty register result leaves the merged
					// table without rows.
					Merged_RegList.Rows.Add(objItemArray);
				}				
                
				// With two result tables, the merged table ends up at index 1, which the relation
				// below depends on.
				ds.Tables.Remove("tblRegList");
				ds.Tables.Add(Merged_RegList);


                // create a relation between the two tables
                // on SnapshotID column in the mtadata table
                ds.Relations.Add(ds.Tables[0].Columns["SnapshotID"],
                                                  ds.Tables[1].Columns["SnapshotID"]);
            }
            catch( Exception e )
            {
                ds = null;
				System.Diagnostics.EventLog.WriteEntry(DBMgr.Source, e.ToString(), System.Diagnostics.EventLogEntryType.Error);
                throw e;		
            }

            return ds;			
        }

        /// <summary>
        /// <param name="i_oCS">Client Security Permissions</param>        
		///	<param name="i_strSnapshotTitle">Snapshot Title</param>
        /// </summary>			
		public bool IsSnapshotTitleInUse(ClientSecPerms i_objCS, string i_strSnapshotTitle)
		{
			bool bInUse = false;
			try
			{
				SqlParameter[] parms = 
				{
					new SqlParameter("@SnapshotTitle", SqlDbType.VarChar, 50)
				};

				parms[0].Value = i_strSnapshotTitle;

				// Convert.ToBoolean maps a null result to false and a nonzero number to true. A
				// string other than "True" or "False" throws FormatException, which is logged and
				// rethrown.
				bInUse = Convert.ToBoolean(this.m_DAO.RunSP("sp_CheckSnapshotTitle", parms));

			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog.WriteEntry(DBMgr.Source, e.ToString(), System.Diagnostics.EventLogEntryType.Error);
				throw e;
			}

			return bInUse;
		}
		
		/// <summary>
        /// <Description> This method returns Default Snapshot Information</Description>
        /// <param name="i_oCS">Client Security Permissions</param>        
        /// </summary>		
        public DataSet GetDefaultSnapshotInfo(ClientSecPerms i_oCS)
        {
            DataSet dsdefsnapshot = new DataSet();
            
            try
            {    
                // Called without parameters. The procedure must return default snapshot rows
                // followed by register rows, or the table renaming throws.
                this.m_DAO.RunSP("sp_Get_DefaultSnapshotList", null, null, dsdefsnapshot);
                dsdefsnapshot.DataSetName = "dsDefaultSnapshotInfo";
                dsdefsnapshot.Tables[0].TableName = "tblDefaultSnapshot";
                dsdefsnapshot.Tables[1].TableName = "tblRegList";
                // Groups on DefaultSnapshotID alone, unlike the snapshot methods, which also split
                // by device.
                int iPreDefSSID = 0, iCurDefSSID = 0;
                DataTable Merged_RegList = new DataTable("tblRegList");
				Merged_RegList.Columns.Add("DefaultSnapshotID", System.Type.GetType("System.Int32"));
				Merged_RegList.Columns.Add("DevTypeID", System.Type.GetType("System.Int32"));
				Merged_RegList.Columns.Add("RegIDs", System.Type.GetType("System.String"));
                // Three slots: DefaultSnapshotID, DevTypeID and the comma-joined RegIDs.
                object [] objItemArray = new object[3];
				foreach (DataRow dr in dsdefsnapshot.Tables[1].Rows)
				{
                    iCurDefSSID = (int)dr["DefaultSnapshotID"];
                    // A new ID starts a group, and DevTypeID is taken from its first row only.
                    // Example: (3,20,7), (3,20,8), (4,21,9) gives (3,20,"7,8") and (4,21,"9").
                    if (iPreDefSSID != iCurDefSSID)
					{ 
						if(objItemArray[0] != null)
						{
							Merged_RegList.Rows.Add(objItemArray);
						}
                        objItemArray[0] = iCurDefSSID; 
                        objItemArray[1] = (int)dr["DevTypeID"];
                        objItemArray[2] = Convert.ToString(dr["RegID"]);						
					}
					else
					{
					    objItemArray[2] = Convert.ToString(objItemArray[2]) + "," + Convert.ToString(dr["RegID"]);
					}
                    iPreDefSSID = iCurDefSSID;
               	}
				// Adds the last open group, which the loop never flushes itself.
				if(objItemArray[0] != null)
				{
					Merged_RegList.Rows.Add(objItemArray);
				}
				dsdefsnapshot.Tables.Remove("tblRegList");
				dsdefsnapshot.Tables.Add(Merged_RegList);
                // The relation requires each merged DefaultSnapshotID to exist in
                // tblDefaultSnapshot, otherwise Add throws.
                dsdefsnapshot.Relations.Add( dsdefsnapshot.Tables[0].Columns["DefaultSnapshotID"], dsdefsnapshot.Tables[1].Columns["DefaultSnapshotID"]);
            }
            catch( Exception e )
            {
                dsdefsnapshot = null;
				System.Diagnostics.EventLog.WriteEntry(DBMgr.Source, e.ToString(), System.Diagnostics.EventLogEntryType.Error);
                throw e;
            }
            return dsdefsnapshot;			
        }

        /// <summary>
        /// <Description>This method will return smallest snapshot interval value for default snapshot. </Description>
        /// <param name="i_oCS">Client Security Permissions</param>
        /// </summary>		        
        public int GetDefaultSnapshotInterval(ClientSecPerms i_oCS)
        {
            try
            {
                String sqlSelect = "select Min(Interval) from SEA_DefSnapshotConfig";
                
                // Smallest Interval over all rows of SEA_DefSnapshotConfig, read as a single
                // scalar.
                Object objRetVal =  m_DAO.RunScalar(sqlSelect);

                // The result is unboxed with (int), so it must come back as Int32. A null
                // reference falls through to the -1 below.
                if( objRetVal != null)
                       return (int)objRetVal;
            }
            catch (Exception e)
            {
                System.Diagnostics.EventLog.WriteEntry(DBMgr.Source, e.ToString(), System.Diagnostics.EventLogEntryType.Error);
                throw e;
            }
            
            // -1 is returned only when RunScalar returns null.
            return -1;
        }

       #endregion

        #region Manipulate Methods

        /// <summary>
        /// <param name="i_oCS">Client Security Permissions</param>
		/// <param name="i_ds">Dataset containing Snapshot Info</param>
        /// </summary>		
        public int AddSnapshot( ClientSecPerms i_oCS, DataSet i_ds)
        {

            // Writes each table's name, row count, column names and types, and row values to debug
            // output. This runs before validation and does not change the data.
            foreach(DataTable dt in i_ds.Tables) 
            {
                string strTemp="Table: "+ dt.TableName +"("+ dt.Rows.Count +" rows)\n";
                
                // Display the table schema
                foreach(DataColumn dc in dt.Columns)
                {
                    strTemp += "["+ dc.ColumnName + ":" + dc.DataType.ToString() +"]\n";
                }

                // Display the table data
                foreach(DataRow dr in dt.Rows)
                {
                    foreach(object o in dr.ItemArray) 
                    {
                        // DBNull values print as empty strings, so they appear as blank entries
                        // between commas.
                        strTemp+=o.ToString() +", ";
                    }
                    strTemp+="\n";
                }
				System.Diagnostics.Debug.WriteLine(strTemp);
			}

            // Method result. It stays -1 unless sp_Add_Snapshot hands back a new ID.
            int nSnapshotID = -1;
            // Declared outside the try so both catch blocks can pass it to RollBackTransaction.
            SqlTransaction objTran = null;

            try
            {
                int rtnvalue = -1;

                // validate input parameters
                if(i_ds == null || i_ds.Tables[0] == null || i_ds.Tables[0].Rows.Count == 0) 
                {
                    // A missing or empty first table is rejected before any transaction starts.
                    // The exception is logged here and again by the general catch.
                    Exception argException = new Exception("Wrong input parameters");
					System.Diagnostics.EventLog.WriteEntry(DBMgr.Source, argException.ToString(), System.Diagnostics.EventLogEntryType.Error);
                    throw argException;
                }

				// Parameters bound by SourceColumn to tblSnapshot, so each row supplies its own
				// values. @SSID, at index 5, has no source column and becomes the output carrying
				// the new snapshot ID.
				SqlParameter[] paramSnap = 
                {
					new SqlParameter("@Title",         SqlDbType.VarChar, 65, "SnapshotTitle"),
					new SqlParameter("@StartDateTime", SqlDbType.DateTime, 8, "StartDateTime"),
					new SqlParameter("@EndDateTime",   SqlDbType.DateTime, 8, "StopDateTime"),
					new SqlParameter("@Offset_Sec",    SqlDbType.Int, 4, "IntOffset"),
					new SqlParameter("@Interval",      SqlDbType.Int, 4, "Interval"),
                    
					new SqlParameter("@SSID", SqlDbType.Int, 4),
					new SqlParameter("@bOffEnabled",   SqlDbType.Bit, 1, "IntOffsetEnabled"),
					new SqlParameter("@bStartDTEnabled", SqlDbType.Bit, 1, "StartDateTimeEnabled"),
					new SqlParameter("@bStopDTEnabled",   SqlDbType.Bit, 4, "StopDateTimeEnabled"),
                    new SqlParameter("@DefSnapshotID", SqlDbType.Int, 4, "DefaultSnapshotID")
                };

                // For tblRegs rows: @DevID comes from each row, @SnapshotID is fixed to the new
                // ID, and @CNFGID is made an output below.
                SqlParameter[] paramSSID = 
                {
					new SqlParameter("@CNFGID", SqlDbType.Int, 4),
					new SqlParameter("@SnapshotID", SqlDbType.Int, 4),
					new SqlParameter("@DevID", SqlDbType.Int, 4, "DevID"),
                };

                // For tblRegList rows: DevID, RegID and ValueColumn come from each row, and
                // @SnapshotID is fixed to the new ID.
                SqlParameter[] paramSSIDList =
				{
					new SqlParameter("@SnapshotID", SqlDbType.Int, 4),
					new SqlParameter("@DevID", SqlDbType.Int, 4, "DevID"),
					new SqlParameter("@RegID", SqlDbType.Int, 4, "RegID"),
					new SqlParameter("@ValueColumn",  SqlDbType.VarChar, 5, "ValueColumn")
				};
                
                // Must be set before the first RunSP so the procedure's assigned ID can be read
                // back.
                paramSnap[5].Direction = ParameterDirection.Output;
            
                // The three inserts receive objTran, so the catch blocks can roll all of them back
                // together.
                objTran = m_DAO.BeginTransaction();

                rtnvalue = this.m_DAO.RunSP( i_ds, i_ds.Tables["tblSnapshot"], "sp_Add_Snapshot", paramSnap, 1, objTran);

                // Reads the output @SSID. The (int) cast needs an Int32, so a DBNull output throws
                // and triggers the rollback.
                nSnapshotID = (int)paramSnap[5].Value;

                // An ID of -1 is treated as failure and rolls back through the general catch.
                if( -1 == nSnapshotID )
                {
                    throw new Exception("operation Failed");
                }

                // Set once, because every tblRegs row shares the same snapshot ID.
                paramSSID[1].Value = nSnapshotID;

                paramSSID[0].Direction = ParameterDirection.Output;

                rtnvalue = m_DAO.RunSP(i_ds, i_ds.Tables["tblRegs"], "sp_Add_SnapshotRegs", paramSSID, 1, objTran);


                // insert to snapshot list

                paramSSIDList[0].Value = nSnapshotID;

                // Each tblRegList row becomes one register entry; the row count also sets the
                // number of value columns built below.
                rtnvalue = this.m_DAO.RunSP(i_ds, i_ds.Tables["tblRegList"], "sp_Add_SnapshotRegList", paramSSIDList, 1, objTran);

                // A -1 result is treated as failure, and the resulting exception rolls back all
                // three inserts.
                if( -1 == rtnvalue )
                {
                    throw new Exception("operation Failed in SPROC");
                }

                // create a data table

                int nCount = i_ds.Tables["tblRegList"].Rows.Count;
                int i = 1;

                // Per-snapshot table name: ID 42 gives SEA_SnapshotData_42. The insert procedure
                // below and SetSnapshotData depend on this naming.
                string strCreateTableCommand = "SEA_SnapshotData_" + nSnapshotID.ToString();
                string strDBColumns = "";
                string strAddSPColumns = "";
                string strUpdateColumns = "";
                string strSPParms = "";
                // One value column per tblRegList row, numbered from 1. Example: 3 rows give "[V1]
                // [float] NULL, [V2] [float] NULL, [V3] [float] NULL", "@V1 float, @V2 float, @V3
                // float", "V1, V2, V3" and "@V1, @V2, @V3".
                for(i=1; i<=nCount; i++)
                {
                    // The separator goes before every item except the first, keeping all four
                    // lists the same length.
                    if(strDBColumns != "")
                    {
                        strDBColumns += ", ";
                        strAddSPColumns += ", ";
                        strUpdateColumns += ", ";
                        strSPParms += ", ";
                    }
                    strDBColumns     += "[V" + i.ToString() + "] [float] NULL";
                    strAddSPColumns  += "@V" + i.ToString() + " float";
                    strUpdateColumns += "V" + i.ToString();
                    strSPParms       += "@V" + i.ToString();
                }
                
                // create table
                string strCommand = "CREATE TABLE " + strCreateTableCommand + " ( " +
                    " [TimeStamp] [datetime] NOT NULL, " +
                    " [SnapshotID] [int] NOT NULL, " +
                    strDBColumns +
                    " )";
                
                // Creates a table with TimeStamp, SnapshotID and V1..Vn, where n is the tblRegList
                // row count.
                rtnvalue = this.m_DAO.RunNonQuery(strCommand, null);

                // Create Add SP
                string strAddSPName = "sp_Set_SnapshotData_" + nSnapshotID.ToString();

                // Insert procedure whose parameters follow the table's column order: @TimeStamp,
                // @SnapshotID, then @V1..@Vn. SetSnapshotData builds its parameters with these
                // names.
                strCommand = "CREATE PROCEDURE " + strAddSPName + 
                    " ( " + 
                    "@TimeStamp datetime, @SnapshotID int, " + strAddSPColumns + 
                    " ) AS " +
                    "INSERT INTO " +	strCreateTableCommand + 
                    " ( TimeStamp, SnapshotID, " + strUpdateColumns +
                    " ) VALUES ( @TimeStamp, @SnapshotID, " + strSPParms + " )";

                rtnvalue = this.m_DAO.RunNonQuery(strCommand, null);

                // The commit happens before the foreign key is added, so the constraint is applied
                // to an already committed table.
                this.m_DAO.CommitTransaction(objTran);

                // Add table constraints
                string strAddConstraints = "ALTER TABLE " + strCreateTableCommand + 
                    " ADD CONSTRAINT [FK_" + strCreateTableCommand + "_SEA_SnapshotConfig] FOREIGN KEY " + 
                    " ( [SnapshotID] ) REFERENCES SEA_SnapshotConfig ( [SnapshotID] ) ON DELETE CASCADE  ON UPDATE CASCADE ";

                // Ties each data row to SEA_SnapshotConfig. ON DELETE CASCADE removes a snapshot's
                // data rows when its configuration row is deleted.
                rtnvalue = this.m_DAO.RunNonQuery(strAddConstraints, null);

            }
            catch (SqlException sqlException)
            {
				// SQL errors roll back the transaction. Error number 2627 is rethrown as
				// DuplicateNameException with the original as its inner exception; other SQL
				// errors are rethrown unchanged.
				this.m_DAO.RollBackTransaction(objTran);
				System.Diagnostics.EventLog.WriteEntry(DBMgr.Source, sqlException.ToString(), System.Diagnostics.EventLogEntryType.Error);
				if ( sqlException.Number == 2627 ) 
                {
					Siemens.Automation.PMC.Driver.SEA.Common.DuplicateNameException e = new Siemens.Automation.PMC.Driver.SEA.Common.DuplicateNameException( sqlException.Message, sqlException );
					throw e;
				}
				else 
                {
					throw sqlException;
				}
            }
            catch (Exception e )
            {
				// Any other failure, including the -1 checks and the input validation above, also
				// rolls back.
				this.m_DAO.RollBackTransaction(objTran);

				System.Diagnostics.EventLog.WriteEntry(DBMgr.Source, e.ToString(), System.Diagnostics.EventLogEntryType.Error);

                throw e;
            }

            return nSnapshotID; 
        }

        /// <summary>
        /// <param name="i_oCS">Client Security Permissions</param>
        /// </summary>		
        public void ModifySnapshot( ClientSecPerms i_oCS, int i_nSnapshotID, string i_strSnapshotTitle ,
            bool i_bStartDTEnabled, DateTime i_dtStartDateTime,
            bool i_bStopDTEnabled, DateTime i_dtStopDateTime,
            int i_nInterval,
            bool i_bIntOffsetEnabled, int i_nIntOffset)
        {
            try
            {
                // Unlike AddSnapshot, no DefaultSnapshotID is sent, and every value comes from the
                // method arguments rather than a DataSet row.
                SqlParameter[] parms = 
                {
					new SqlParameter("@SnapshotID",     SqlDbType.Int, 4),
					new SqlParameter("@Title",          SqlDbType.VarChar, 65),
					new SqlParameter("@StartDateTime",  SqlDbType.DateTime, 8),
					new SqlParameter("@EndDateTime",    SqlDbType.DateTime, 8),
					new SqlParameter("@Offset_Sec",     SqlDbType.Int, 4),
					new SqlParameter("@Interval",       SqlDbType.Int, 4),
					new SqlParameter("@bOffEnabled",    SqlDbType.Bit, 1, "IntOffsetEnabled"),
					new SqlParameter("@bStartDTEnabled", SqlDbType.Bit, 1, "StartDateTimeEnabled"),
					new SqlParameter("@bStopDTEnabled", SqlDbType.Bit, 4, "StopDateTimeEnabled")
                };

                parms[0].Value = i_nSnapshotID;
                parms[1].Value = i_strSnapshotTitle;
                parms[2].Value = i_dtStartDateTime;
                parms[3].Value = i_dtStopDateTime;
                parms[4].Value = i_nIntOffset;
                parms[5].Value = i_nInterval;
                parms[6].Value = i_bIntOffsetEnabled;
                parms[7].Value = i_bStartDTEnabled;
                parms[8].Value = i_bStopDTEnabled;

                // Single procedure call with no transaction.
                this.m_DAO.RunSP("sp_Update_Snapshot", parms);

            }
            catch (SqlException e) 
            {
				System.Diagnostics.EventLog.WriteEntry(DBMgr.Source, e.ToString(), System.Diagnostics.EventLogEntryType.Error);
                // Mapped to DuplicateNameException the same way as in AddSnapshot, so callers
                // handle add and modify alike.
                if ( e.Number == 2627 ) 
                {
                    Siemens.Automation.PMC.Driver.SEA.Common.DuplicateNameException newEx = new Siemens.Automation.PMC.Driver.SEA.Common.DuplicateNameException( e.Message, e );
                    throw newEx;
                }
                else 
                {
                    throw e;
                }
            }
            catch (Exception e )
            {
				System.Diagnostics.EventLog.WriteEntry(DBMgr.Source, e.ToString(), System.Diagnostics.EventLogEntryType.Error);
                throw e;
            }
        }

        /// <summary>
        /// <param name="i_oCS">Client Security Permissions</param>
        /// </summary>		
        public void DeleteSnapshot( ClientSecPerms i_oCS, int i_nSnapshotID)
        {
            try
            {
                SqlParameter[] parms = 
                {
					new SqlParameter("@SnapshotID", SqlDbType.Int, 4)
                };

                parms[0].Value = i_nSnapshotID;

                // Same procedure that DeleteSnapshots binds to its rows, here given one explicit
                // ID.
                this.m_DAO.RunSP("sp_Delete_Snapshot", parms);

            }
            catch (Exception e )
            {
				System.Diagnostics.EventLog.WriteEntry(DBMgr.Source, e.ToString(), System.Diagnostics.EventLogEntryType.Error);
                throw e;
            }
        }

        /// <summary>
        /// <param name="i_oCS">Client Security Permissions</param>
        /// </summary>		
        public void DeleteSnapshots( ClientSecPerms i_oCS, ArrayList i_aSnapshotIDs)
        {
            try
            {
                // Wraps the ID list in a one-column table, so each row can feed @SnapshotID
                // through the column named SSID.
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                // No type is given, so this is a string column and each ID is stored in its string
                // form.
                dt.Columns.Add("SSID");
                ds.Tables.Add(dt);

                DataRow dr;
                // An empty list produces an empty table.
                for(int i =0; i<i_aSnapshotIDs.Count;i++)
                {
                    dr = dt.NewRow();
                    dr["SSID"] = i_aSnapshotIDs[i];
                    ds.Tables[0].Rows.Add(dr);
                }

                SqlParameter[] parms =
                {
                    new SqlParameter("@SnapshotID", SqlDbType.Int, 4)
                };

                // Binds the parameter to each row's SSID value instead of setting a single Value.
                parms[0].SourceColumn = "SSID";

                this.m_DAO.RunSP( ds, ds.Tables[0], "sp_Delete_Snapshot", parms, 3);
            }
            catch (Exception e )
            {
				System.Diagnostics.EventLog.WriteEntry(DBMgr.Source, e.ToString(), System.Diagnostics.EventLogEntryType.Error);
                throw e;
            }
        }

        /// <summary>
        /// <param name="i_oCS">Client Security Permissions</param>
		/// <param name="i_nSnapshotID">Snapshot id</param>
        /// </summary>		
        public DataSet GetSnapshotData( ClientSecPerms i_oCS, int i_nSnapshotID, 
            DateTime i_dtStartDateTime, DateTime i_dtStopDateTime)
        {
            DataSet ds = new DataSet();
            
            try
            {    
                SqlParameter[] parms = 
                {
					new SqlParameter("@SnapshotID", SqlDbType.Int, 4),
					new SqlParameter("@dtStart", SqlDbType.DateTime),
					new SqlParameter("@dtStop", SqlDbType.DateTime)
                };

                parms[0].Value  = i_nSnapshotID;
                parms[1].Value  = i_dtStartDateTime;
                parms[2].Value  = i_dtStopDateTime;

                // @dtStart and @dtStop are passed through as given. The procedure must return two
                // result sets, or the renaming below throws.
                this.m_DAO.RunSP("sp_Get_SnapshotData", parms, null, ds);

                ds.DataSetName = "dsSnapshotData";

                // Register rows come first and data rows second; this order is fixed by the
                // procedure's result sets.
                ds.Tables[0].TableName = "tblRegister";
                ds.Tables[1].TableName = "tblSnapshotData";
                
            }
            catch( Exception e )
            {
                ds = null;
				System.Diagnostics.EventLog.WriteEntry(DBMgr.Source, e.ToString(), System.Diagnostics.EventLogEntryType.Error);
                throw e;
            }

            return ds;			
        }

        /// <summary>
        /// <param name="i_oCS">Client Security Permissions</param>
		/// <param name="i_nSnapshotID">Snapshot id</param>
		/// <param name="i_ds">Snapshot Data</param>
        /// </summary>		
        public void SetSnapshotData( ClientSecPerms i_oCS, int i_nSnapshotID, DataSet i_ds)
        {
            try
            {
                 
                // validate input parameters
                if(i_ds == null || i_ds.Tables[0] == null || i_ds.Tables[0].Rows.Count == 0) 
                {
                    // Rejected before any parameter is built. The exception is logged by the catch
                    // below.
                    Exception argException = new Exception("Wrong input parameters");
                    throw argException;
                }

                int rtnvalue = 0;

                // Parameter count equals the first table's column count: TimeStamp, SnapshotID,
                // then one V column per register. Example: 5 columns give @TimeStamp, @SnapshotID,
                // @V1, @V2 and @V3 in slots 0 to 4.
                int nCount = i_ds.Tables[0].Columns.Count;

                SqlParameter[] paramSnapData = new SqlParameter[nCount];

                paramSnapData[0] = new SqlParameter("@TimeStamp", SqlDbType.DateTime, 8, "TimeStamp");
               	paramSnapData[1] = new SqlParameter("@SnapshotID", SqlDbType.Int, 4, "SnapshotID");

                // k runs from 1 to count-2 and places @Vk at slot k+1. The data columns must be
                // named V1..Vn for the source-column binding to find them.
                for( int k=1; k<= (i_ds.Tables[0].Columns.Count-2); k++)
                {
                   	SqlParameter param = new SqlParameter("@V" + k.ToString(), SqlDbType.Float, 8, "V" + k.ToString());
                    paramSnapData[k+1] = param;
                }

               	// Rows come from tblSnapshotData while the count came from Tables[0], so both must
               	// have the same columns. The procedure name uses the snapshot ID, so AddSnapshot
               	// must have created it.
               	rtnvalue = this.m_DAO.RunSP( i_ds, i_ds.Tables["tblSnapshotData"], 
					"sp_Set_SnapshotData_" + i_nSnapshotID.ToString(), paramSnapData, 1, null);

                // A -1 result is turned into an exception, which is logged and rethrown.
                if( -1 == rtnvalue )
                {
                    throw new Exception("operation Failed in SPROC");
                }

            }
            catch (Exception e )
            {
				System.Diagnostics.EventLog.WriteEntry(DBMgr.Source, e.ToString(), System.Diagnostics.EventLogEntryType.Error);
                throw e;
            }
        }

        /// <summary>
        /// <param name="i_oCS">Client Security Permissions</param>        
		///	<param name="i_strSnapshotname">Snapshot name</param>
        /// </summary>			
		public DataSet GetHistSnapshotInfoByName(ClientSecPerms i_objClientSecPerms, string i_strSnapshotname)
		{
			DataSet dsSnapshotInfo = new DataSet();
			try
			{
				SqlParameter[] parms = 
				{
					new SqlParameter("@SnapshotName", SqlDbType.VarChar, 65)
				};

				parms[0].Value = i_strSnapshotname;
				// The name is sent as VarChar(65), the same length AddSnapshot and ModifySnapshot
				// use for titles.
				this.m_DAO.RunSP ("sp_Get_HistSnapshotListByName", parms, null, dsSnapshotInfo);
				dsSnapshotInfo.DataSetName = "dsSnapshotConfig";

				// Only the first result table is renamed; any further tables keep their default
				// names.
				dsSnapshotInfo.Tables[0].TableName = "tblSnapshotConfig";
			}
			catch (Exception e)
			{
				dsSnapshotInfo = null;
				System.Diagnostics.EventLog.WriteEntry(DBMgr.Source, e.ToString(), System.Diagnostics.EventLogEntryType.Error);
				throw e;
			}
            return dsSnapshotInfo;			
		}
        #endregion
    }
}
