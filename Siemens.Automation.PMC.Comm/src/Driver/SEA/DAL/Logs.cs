using System;
using System.Data;
using System.Data.Common;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
    [Serializable]
    ///<summary>
    ///Class for designing the Logging for Driver
    ///</summary>
    public class Logs
    {
        private DAO m_DAO;

        public Logs()
        {
            m_DAO = new DAO();
        }

        /// <summary>
        /// SEA interface for getting logging parameters
        /// </summary>
        /// <param name="i_oCS">client security object</param>
        /// <returns>dataset</returns>
        public DataSet GetDevLogConfig(ClientSecPerms i_oCS)
        {
            // No query runs here, so callers always get an empty DataSet with no tables.
            DataSet dsResult = new DataSet();

            return dsResult;
        }

        /// <summary>
        /// SEA interface for getting all telegram types from DB for logging on triggering 
        /// configuration screen
        /// </summary>
        /// <param name="i_oCS">client security object</param>
        /// <returns>dataset</returns>
        public DataSet GetDevLogTypes(ClientSecPerms i_oCS)
        {
            DataSet dsResult = new DataSet();
            try
            {
                // Maps the procedure's source table name onto the table name that callers of this
                // DataSet read.
                DataTableMapping oLogTypes = new DataTableMapping(
                    "SEA_DevLogTypes", "tblLogTypes");
                m_DAO.RunSP("sp_GetDevLogTypes", null, oLogTypes, dsResult);
                dsResult.DataSetName = "dsLogTypes";
            }
            catch (Exception ex)
            {
                // On failure the error is written to the event log under DBMgr.Source and
                // rethrown, so callers never get a partial DataSet.
                dsResult = null;
                System.Diagnostics.EventLog.WriteEntry(DBMgr.Source, ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
                throw ex;
            }

            return dsResult;
        }
    }
}
