/*
 * Reads and changes user records through stored procedures on a per-instance DAO. ValidateUser
 * sends a user ID and password and reads a permission value back from an output parameter.
 * GetUserList fills a DataSet whose result table is mapped to tblUser. AddUser and ModifyUser
 * expect that same tblUser shape: they reject a missing or empty table, then pass the DataSet to
 * RunSP with column-bound parameters and a command code, treating a result of -1 as failure. Each
 * method writes any exception to the Windows event log under DBMgr.Source and rethrows it.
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
    /// Business Logic Layer Users.cs file implements the logic to retrieve, 
    /// update and add users to security database.
    /// </summary>
    public class Users : MarshalByRefObject
    {
        /// <summary>
        /// The data object used to access the security database
        /// </summary>
        private DAO m_DAO;


        /// <summary>
        /// Base constructor
        /// </summary>
        public Users()
        {
            // Each Users instance has its own DAO, shared by all its methods.
            m_DAO = new DAO();
        }

        /// <summary>
        /// This function validates the user supplied password
        /// </summary>
        /// <param name="i_oCS">ClientSecurity object</param>
        /// <param name="i_strUserID">UserID</param>
        /// <param name="i_strPassWd">Password</param>
        /// <returns>long -  Validate UserID\Password returns security permissions; else returns 0</returns>
        public long ValidateUser( ClientSecPerms i_oCS, string i_strUserID, string i_strPassWd )
        {
            // Assigned only on the success path; every failure leaves through the rethrow, so the
            // variable is always set when it is returned.
            long  l_lSecPerm;

            try
            {
                #region Parameters Assignment

                //Get SecurityPermissions for this User
                SqlParameter[] oLogInParams = { 
                                                  new SqlParameter("@UserID", SqlDbType.VarChar, 8),
                                                  new SqlParameter("@Password", SqlDbType.VarChar, 8),
                                                  new SqlParameter("@SecPerm", SqlDbType.BigInt,8),
                                              };
                // Both strings are cut to 8 characters when sent, so only the first 8 characters
                // of a longer password reach sp_Validate_User.
                oLogInParams[0].Value = i_strUserID;
                oLogInParams[1].Value = i_strPassWd;
                // @SecPerm is filled by the procedure and converted to long after RunSP. An output
                // of 0 returns 0, while a DBNull output makes Convert.ToInt64 throw; that
                // exception is logged and rethrown.
                oLogInParams[2].Direction = ParameterDirection.Output;

                #endregion

                //Run procedure
                m_DAO.RunSP( "sp_Validate_User", oLogInParams );

                //Convert back to long data type
                l_lSecPerm = Convert.ToInt64( oLogInParams[2].Value );
            }
            catch ( Exception e )
            {
                // Logs the exception under DBMgr.Source, then rethrows the same exception object,
                // so no permission value is returned on failure.
                EventLog.WriteEntry( DBMgr.Source, e.ToString( ), EventLogEntryType.Error );
                throw ( e );
            }
            return l_lSecPerm;
        }

        ///<summary>
        ///This function returns a dataset containing the User List
        ///</summary> 
        ///<param name="i_oCS">ClientSecurity object</param>
        ///<returns>DataSet:tblUser</returns> 
        public DataSet GetUserList( ClientSecPerms i_oCS )
        {
            // Filled in place by RunSP and returned only when no exception occurs.
            DataSet l_dsUsers = new DataSet( );
            try
            {
                //Use this to just run raw data into dataset, Table and column names left intact
                DataTableMapping oTableMapping = new DataTableMapping( "SEA_Users","tblUser" );

                // No parameters are sent. The mapping pairs the result table name SEA_Users with
                // tblUser, the table that AddUser and ModifyUser expect.
                m_DAO.RunSP( "sp_GetUsers", null, oTableMapping, l_dsUsers );
                // The name is set after filling, so the returned set is always named dsUserList.
                l_dsUsers.DataSetName = "dsUserList";
            }
            catch ( Exception e )
            {
                // Cleared before the rethrow, so callers get the exception and never a null
                // DataSet.
                l_dsUsers = null;
                EventLog.WriteEntry( DBMgr.Source, e.ToString( ), EventLogEntryType.Error );
                throw ( e );
            }
            return  l_dsUsers;
        }

        /// <summary>
        /// This function adds a new user to the database
        /// </summary>
        /// <param name="i_oCS">ClientSecurity object</param>
        /// <param name="i_dsUserInfo">DataSet</param>
        public void AddUser( ClientSecPerms i_oCS, DataSet i_dsUserInfo )
        {
            try
            {
                // Holds the result of RunSP; only exactly -1 counts as failure, so 0 or any other
                // count passes.
                int l_nRecsAff = 0;
                Exception l_errExcep;
                
                // Check Parameters
                if( ( i_dsUserInfo == null ) || ( i_dsUserInfo.Tables[ "tblUser" ] == null ) || ( i_dsUserInfo.Tables[ "tblUser" ].Rows.Count == 0 ) )
                {
                    // Reached when the DataSet is null, has no tblUser table, or tblUser has no
                    // rows. The checks short-circuit in that order, so Tables is never read on a
                    // null DataSet.
                    l_errExcep = new Exception( Constants.PARAMERROR );
                    EventLog.WriteEntry( DBMgr.Source, l_errExcep.ToString( ), EventLogEntryType.Error );
                    throw( l_errExcep );
                }

                // Each parameter is bound by SourceColumn instead of Value, so its value comes
                // from the matching tblUser column of each row. Note that @SecurityPermissions
                // reads the column named Permissions.
                SqlParameter[] l_oAddUserParams = { 
                                                      new SqlParameter("@UserID", SqlDbType.VarChar, 8, "UserID" ),
                                                      new SqlParameter("@UserName", SqlDbType.VarChar, 25, "UserName" ),
                                                      new SqlParameter("@Password", SqlDbType.VarChar, 8, "Password" ),
                                                      new SqlParameter("@SecurityPermissions", SqlDbType.BigInt, 8, "Permissions"),
                                                      new SqlParameter("@Description", SqlDbType.VarChar, 80, "Description" ),
                                                      new SqlParameter("@GroupID", SqlDbType.Int, 4, "GroupID" ), 
                                                  };

                // Command code 1 equals Constants.INSERT_COMMAND, and the DataSet rows are the
                // input rather than single values.
                l_nRecsAff = m_DAO.RunSP( i_dsUserInfo, "sp_Add_Users", l_oAddUserParams, 1, null );
                if( -1 == l_nRecsAff )
                {
                    throw new Exception( Constants.SPROCERROR );
                }
            }
            catch ( Exception e )
            {
                EventLog.WriteEntry( DBMgr.Source, e.ToString( ), EventLogEntryType.Error ); 
                throw ( e );
            }
        }

        /// <summary>
        /// This function modifies a existing user in the database
        /// </summary>
        /// <param name="i_oCS">ClientSecurity object</param>
        /// <param name="i_dsUserInfo">DataSet</param>
        public void ModifyUser( ClientSecPerms i_oCS, DataSet i_dsUserInfo )
        {
            try
            {
                // Holds the result of RunSP; only -1 raises SPROCERROR below.
                int l_nRecsAff = 0;
                Exception l_errExcep;

                // Check Parameters
                if( ( i_dsUserInfo == null ) || ( i_dsUserInfo.Tables[ "tblUser" ] == null ) || ( i_dsUserInfo.Tables[ "tblUser" ].Rows.Count == 0 ) )
                {
                    // The literal equals Constants.PARAMERROR; this exception is logged by the
                    // catch below before it is rethrown.
                    l_errExcep = new Exception("Wrong input parameters");
                    throw( l_errExcep );
                }

                // Created without source columns, which are assigned next; this gives the same
                // binding as AddUser plus @Original_UserID.
                SqlParameter[] l_oModifyUserParams = { 
                                                      new SqlParameter("@UserID", SqlDbType.VarChar, 8),
                                                      new SqlParameter("@UserName", SqlDbType.VarChar, 25),
                                                      new SqlParameter("@Password", SqlDbType.VarChar, 8),
                                                      new SqlParameter("@SecurityPermissions", SqlDbType.BigInt, 8),
                                                      new SqlParameter("@Description", SqlDbType.VarChar, 80),
                                                      new SqlParameter("@GroupID", SqlDbType.Int, 4, "GroupID" ),
                                                      new SqlParameter("@Original_UserID", SqlDbType.VarChar, 8)
                                                  };
                l_oModifyUserParams[0].SourceColumn = "UserID";
                l_oModifyUserParams[1].SourceColumn = "UserName";
                l_oModifyUserParams[2].SourceColumn = "Password";
                l_oModifyUserParams[3].SourceColumn = "Permissions";
                l_oModifyUserParams[4].SourceColumn = "Description";
                l_oModifyUserParams[5].SourceColumn = "GroupID";
                // tblUser must also carry an Original_UserID column for this parameter to bind, in
                // addition to the columns AddUser uses.
                l_oModifyUserParams[6].SourceColumn = "Original_UserID";
                

                // Command code 2 equals Constants.UPDATE_COMMAND; a -1 result is turned into a
                // SPROCERROR exception.
                l_nRecsAff = m_DAO.RunSP( i_dsUserInfo, "sp_Update_Users", l_oModifyUserParams, 2, null );
                if (-1 == l_nRecsAff)
                {
                    throw new Exception(Constants.SPROCERROR);
                }
            }
            catch ( Exception e )
            {
                EventLog.WriteEntry( DBMgr.Source, e.ToString( ), EventLogEntryType.Error );
                throw ( e );
            }
        }

        /// <summary>
        /// This function removes a existing user from the database
        /// </summary>
        /// <param name="i_oCS">ClientSecurity object</param>
        /// <param name="i_strUserID">UserID</param>
        public void DeleteUser(ClientSecPerms i_oCS, string i_strUserID )
        {
            try
            {
                // Deletes by user ID only; the ID is cut to 8 characters when sent, and the result
                // of RunSP is not checked.
                SqlParameter[] l_oUserParam = { 
                                                  new SqlParameter("@UserID", SqlDbType.VarChar, 8)
                                              };
                l_oUserParam[0].Value = i_strUserID;

                m_DAO.RunSP("sp_Delete_User", l_oUserParam);
            }
            catch ( Exception e )
            {
                EventLog.WriteEntry( DBMgr.Source, e.ToString( ), EventLogEntryType.Error );
                throw ( e );
            }
        }

    }

}
