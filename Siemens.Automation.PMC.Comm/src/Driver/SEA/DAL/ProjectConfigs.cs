/*
 * Data-access calls for groups, group types and registers, schedules and preferences, all run
 * through one DAO. Groups and lists go through named stored procedures with typed SqlParameters.
 * Preferences go through SQL text built by concatenation, with quotes doubled by EscapeSql. Reads
 * fill a new DataSet through a DataTableMapping that renames the source table, then name the
 * DataSet. Every method but GetSchedules writes the exception to the event log under DBMgr.Source
 * before rethrowing, and none of them reads its ClientSecPerms argument.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Data.Common;
using System.Data.SqlClient;

namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets callers in another application domain use an instance
    /// through a proxy rather than a copy.
    /// </summary>
    public class ProjectConfigs : MarshalByRefObject
    {
        /// <summary>
        /// One DAO per instance, created in the constructor and shared by every call.
        /// </summary>
        private DAO m_DAO;

        public ProjectConfigs()
        {
            m_DAO = new DAO();
        }

        private static string EscapeSql(string i_strValue)
        {
            // Each single quote is doubled, so it's becomes it''s and stays inside the quoted
            // literal; null passes through as null.
            return i_strValue == null ? null : i_strValue.Replace("'", "''");
        }

        public DataSet GetGroupsList(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms)
        {
            DataSet dsRetVal = new DataSet();
            try
            {
                // Maps the source table SEA_Groups to tblGroups in the returned DataSet, so
                // callers find the rows under tblGroups.
                DataTableMapping dtMap = new DataTableMapping("SEA_Groups", "tblGroups");

                // The procedure takes no parameters, hence null.
                m_DAO.RunSP("sp_GetGroups", null, dtMap, dsRetVal);
                dsRetVal.DataSetName = "dsGroups";
            }
            catch (Exception e)
            {
                dsRetVal = null;
                // Logs the full exception text, then rethrows so the caller still sees the
                // failure.
                EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);

                throw e;
            }
            return dsRetVal;
        }

        public void AddGroup(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms,
                            string i_strName,
                            int i_nParentID,
                            int i_nDeviceID)
        {
            try
            {
                int nRetVal = 0;
                SqlParameter[] parameters =
                {
                    new SqlParameter("@ParentID", SqlDbType.Int, 4),
                    new SqlParameter("@Name", SqlDbType.VarChar, 25),
                    new SqlParameter("@DeviceID", SqlDbType.Int, 4)
                };

                parameters[0].Value = i_nParentID;
                parameters[1].Value = i_strName;
                // A device ID of 0 reaches the procedure as SQL NULL rather than as the number 0.
                if (i_nDeviceID == 0)
                    parameters[2].Value = DBNull.Value;
                else
                    parameters[2].Value = i_nDeviceID;
                // Only the parameters are passed, with no mapping or DataSet, because no rows are
                // handed back to the caller.
                m_DAO.RunSP("sp_Add_Group", parameters);
                if (-1 == nRetVal)
                    throw new Exception("operation Failed in SPROC");
            }
            catch (Exception e)
            {
                EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
                throw e;
            }
        }

        public void RenameGroup(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms,
                            int i_nGroupID,
                            string i_strName)
        {
            try
            {
                int nRetVal = 0;
                SqlParameter[] parameters =
                {
                    new SqlParameter("@GroupID", SqlDbType.Int, 4),
                    new SqlParameter("@Name", SqlDbType.VarChar, 25)
                };

                parameters[0].Value = i_nGroupID;
                parameters[1].Value = i_strName;

                // Both the ID and the new name go to the procedure; what happens for an unknown ID
                // is left to the procedure.
                m_DAO.RunSP("sp_Update_Group", parameters);
                if (-1 == nRetVal)
                    throw new Exception("operation Failed in SPROC");
            }
            catch (Exception e)
            {
                EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
                throw e;
            }
        }

        public void DeleteGroup(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms,
                            int i_nGroupID)
        {
            try
            {
                int nRetVal = 0;
                SqlParameter[] parameters =
                {
                    new SqlParameter("@GroupID", SqlDbType.Int, 4)
                };
                parameters[0].Value = i_nGroupID;
                // Deletion is by group ID only, and any effect on child groups rests with the
                // procedure.
                m_DAO.RunSP("sp_Delete_Group", parameters);
                if (-1 == nRetVal)
                    throw new Exception("operation Failed in SPROC");
            }
            catch (Exception e)
            {
                EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
                throw e;
            }
        }

        public void AddPreference(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms,
                            string i_strLabel,
                            string i_strValue)
        {
            try
            {
                // Both values are escaped and wrapped in single quotes, so a value of it's is sent
                // as 'it''s'.
                string strSQLStmt = "Insert into SEA_EPreferences(Label,Value) Values ('" + EscapeSql(i_strLabel) + "','" + EscapeSql(i_strValue) + "')";
                m_DAO.RunScalar(strSQLStmt);
            }
            catch (Exception e)
            {
                EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
                throw e;
            }
        }

        public void UpdatePreference(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms,
                            string i_strLabel,
                            string i_strValue)
        {
            try
            {
                // Sets Value on every row whose Label matches, so duplicate labels all receive the
                // new value.
                string strSQLStmt = "Update SEA_EPreferences set value = '" + EscapeSql(i_strValue) + "' where Label = ('" + EscapeSql(i_strLabel) + "')";
                m_DAO.RunScalar(strSQLStmt);
            }
            catch (Exception e)
            {
                EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
                throw e;
            }
        }

        public void DeletePreference(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms,
                            string i_strLabel)
        {
            try
            {
                // Removes every row whose Label matches, duplicates included.
                string strSQLStmt = "Delete from SEA_EPreferences where Label = ('" + EscapeSql(i_strLabel) + "')";
                m_DAO.RunScalar(strSQLStmt);
            }
            catch (Exception e)
            {
                EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
                throw e;
            }
        }

        public string GetPreferenceValue(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms,
                            string i_strLabel)
        {
            try
            {
                // Returns this empty string when RunScalar gives null; any other result is
                // converted with ToString.
                string strValue = "";
                string strSQLStmt = "Select Value from SEA_EPreferences where Label = ('" + EscapeSql(i_strLabel) + "')";
                object oValue = m_DAO.RunScalar(strSQLStmt);
                if (oValue != null)
                    strValue = oValue.ToString();
                return strValue;
            }
            catch (Exception e)
            {
                EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);
                throw e;
            }
        }

        public DataSet GetGroupTypes(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_cs)
        {
            DataSet dsRetVal = new DataSet();
            try
            {
                // Source table SEA_EGroupTypes appears in the result as tblGroupTypes.
                DataTableMapping dtMap = new DataTableMapping("SEA_EGroupTypes", "tblGroupTypes");

                m_DAO.RunSP("sp_EGetGroupTypes", null, dtMap, dsRetVal);
                dsRetVal.DataSetName = "dsGroupTypes";
            }
            catch (Exception e)
            {
                dsRetVal = null;
                EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);

                throw e;
            }
            return dsRetVal;
        }

        public DataSet GetGroupRegisters(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_cs, int i_nGroupTypeID)
        {
            DataSet dsRetVal = new DataSet();
            try
            {
                // Source table SEA_EGroupRegisters appears in the result as tblGroupRegs.
                DataTableMapping dtMap = new DataTableMapping("SEA_EGroupRegisters", "tblGroupRegs");

                SqlParameter[] parameters =
                {
                    new SqlParameter("@GroupTypeID", SqlDbType.Int, 4)
                };
                // Only the group type filters the registers here; the by-device variant below adds
                // the device.
                parameters[0].Value = i_nGroupTypeID;
                m_DAO.RunSP("sp_GetGroupRegisters", parameters, dtMap, dsRetVal);
                dsRetVal.DataSetName = "dsGroupRegs";
            }
            catch (Exception e)
            {
                dsRetVal = null;
                EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);

                throw e;
            }
            return dsRetVal;
        }

        public DataSet GetGroupRegsByDevice(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_cs, int i_nDeviceID, int i_GroupTypeID)
        {
            DataSet dsRetVal = new DataSet();
            try
            {
                DataTableMapping dtMap = new DataTableMapping("SEA_DTGroupRegisters", "tblGroupRegList");

                SqlParameter[] parameters =
                {
                    new SqlParameter("@GroupTypeID", SqlDbType.Int, 4),
                    new SqlParameter("@DeviceID", SqlDbType.Int, 4)
                };
                // @GroupTypeID takes the third argument and @DeviceID the second, so callers must
                // mind the argument order.
                parameters[0].Value = i_GroupTypeID;
                parameters[1].Value = i_nDeviceID;
                m_DAO.RunSP("sp_GetGroupRegistersByDevice", parameters, dtMap, dsRetVal);
                dsRetVal.DataSetName = "dsGroupRegList";
            }
            catch (Exception e)
            {
                dsRetVal = null;
                EventLog.WriteEntry(DBMgr.Source, e.ToString(), EventLogEntryType.Error);

                throw e;
            }
            return dsRetVal;
        }

        public DataSet GetSchedules(Utils.ClientSecPerms i_objCS)
        {
            DataSet dsRetVal = new DataSet();
            try
            {
                DataTableMapping dtMap = new DataTableMapping("SEA_Schedules", "tblSchedules");
                
                m_DAO.RunSP("sp_Get_Schedules",null, dtMap, dsRetVal);
                dsRetVal.DataSetName = "dsSchedules";
            }
            catch (Exception e)
            {
                dsRetVal = null;

                // Unlike the other methods, this one rethrows without writing to the event log.
                throw e;
            }
            return dsRetVal;
        }
    }
}
