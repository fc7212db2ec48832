using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;

namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
	/// <summary>
	/// Summary description for DataLogs.
	/// </summary>
	[Serializable]
	public sealed class DataLogs
	{
        #region DataMembers

        DAO m_DAO;

        #endregion DataMembers

		#region Constructor

        /// <summary>
        /// Initializes DataLogs instance by creating a DAO object
        /// </summary>
		public DataLogs()
		{
            //Construct DAO object
            m_DAO = new DAO();
		}

		#endregion Constructor

		#region Public Methods

        #region Method GetDataLogDevRegList
        /// <summary>
        /// Gets list of registers that are being data logged
        /// </summary>
        /// <param name="i_oClientSecPerms"></param>
        /// <returns></returns>
        public DataSet GetDataLogDevRegList(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms i_oClientSecPerms)
        {
            DataSet ds = new DataSet();

            try
            {
                //Instantiate a DataTable that has a mapping with the table on the DB
                DataTableMapping tm = new DataTableMapping("SEA_SnapshotRegs", "tblDataLogDevRegs");

                m_DAO.RunSP("sp_Get_SnapshotRegList", null, tm, ds);

                //Set dataset name explicitly so that conventional dataset name is preserved
                ds.DataSetName = "dsDataLogDevRegList";
            }
            catch(Exception ex)
            {
                ds = null;
                EventLog.WriteEntry(Siemens.Automation.PMC.Driver.SEA.DAL.DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
                throw ex;
            }
            return ds;
        }
        #endregion Method GetDataLogDevRegList

        #endregion Public Methods

    } //end of class DataLogs
} //end of namespace Siemens.Automation.PMC.Driver.SEA.DAL
