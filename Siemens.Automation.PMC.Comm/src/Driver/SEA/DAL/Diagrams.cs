/*
 * Runs the diagram stored procedures (list, add, delete, update) through one DAO object created
 * per Diagrams instance. Each method builds a SqlParameter array, calls DAO.RunSP, and turns a
 * return value of -1 into an exception. Any exception is written to the Windows event log under
 * DBMgr.Source and then rethrown, so callers still see the failure.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using Siemens.Automation.PMC.Driver.SEA.Utils;


namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
    [Serializable] 
	public class Diagrams
	{
	    /// <summary>
	    /// Runs every stored procedure for this instance; the constructor creates it before any
	    /// method can run.
	    /// </summary>
	    private DAO m_DAO = null;


		public Diagrams() 
		{
			m_DAO = new DAO();
		}
        
        /// <summary>
        /// Call the stored procedures
        /// </summary>
        /// <returns> DataSet with the diagram list
        /// </returns>
		public DataSet GetDiagramList(ClientSecPerms i_oCS)
		{
		    DataSet ds = new DataSet();
		    
		    try
            {
                DataTableMapping tm; 

                // The mapping renames the procedure's source table "SEA_Diagrams" to "tblDiagram"
                // in the filled DataSet, so callers must look the table up by the second name.
                tm = new DataTableMapping("SEA_Diagrams", "tblDiagram");
                m_DAO.RunSP("sp_Get_Diagrams", null, tm, ds);
                ds.DataSetName ="dsDiagrams";
            }
		    catch(Exception ex)
		    {
                ds = null;
                // Logging happens before the rethrow, so each failure shows up in the event log
                // even if a caller swallows the exception.
                EventLog.WriteEntry(DBMgr.Source, ex.ToString(), 
                    EventLogEntryType.Error);
                throw ex;
		    }
            return ds;
		}
        
        // sp_Add_Diagram
        public int AddDiagram(ClientSecPerms i_oCS, string i_strTitle, string i_strFileName,
            DateTime i_dtDateCreated)
        {
            int nRet = 0;
            try
            {
                SqlParameter[] prmArr = new SqlParameter[3];
                // Title and file name are sent as VarChar with size 25, so the data provider
                // truncates longer strings to 25 characters.
                prmArr[0] = new SqlParameter("@Title", SqlDbType.VarChar, 25);
                prmArr[1] = new SqlParameter("@FileName", SqlDbType.VarChar, 25);
                prmArr[2] = new SqlParameter("@DateCreated", SqlDbType.DateTime, 8);
                
                prmArr[0].Value =i_strTitle;
                prmArr[1].Value =i_strFileName;
                prmArr[2].Value =i_dtDateCreated;

                // A result of -1 becomes an exception, which is logged and rethrown below; any
                // other RunSP result is returned to the caller.
                nRet = m_DAO.RunSP("sp_Add_Diagram", prmArr);
                if (nRet == -1)
                {
                    throw new System.Exception("operation Failed");
                }
           	}
		    catch(Exception ex)
		    {
                EventLog.WriteEntry(DBMgr.Source, ex.ToString(), 
                    EventLogEntryType.Error);
                throw ex;
		    }
            return nRet;
		}
        
        //sp_Delete_Diagram
        public void DeleteDiagram(ClientSecPerms i_oCS, int i_nDiagramID)
        {
            int nRet = 0;
            try
            {
                SqlParameter[] prmArr = new SqlParameter[1];
                // The diagram ID is the only input, sent as a 4-byte int.
                prmArr[0] = new SqlParameter("@DiagramID", SqlDbType.Int, 4);
                
                prmArr[0].Value =i_nDiagramID;
           
                // The result is used only to detect -1 and is not returned, so callers learn of
                // failure only through the exception.
                nRet = m_DAO.RunSP("sp_Delete_Diagram", prmArr);
                if (nRet == -1)
                {
                    throw new System.Exception("operation Failed");
                }
           	}
		    catch(Exception ex)
		    {
                EventLog.WriteEntry(DBMgr.Source, ex.ToString(), 
                    EventLogEntryType.Error);
                throw ex;
		    }
        }
        
        //sp_Update_Diagram
        public void ModifyDiagram(ClientSecPerms i_oCS ,int i_nDiagramID, string i_strTitle, string i_strFileName,
            DateTime i_dtDateCreated)
        {
            try
            {
                int nRet = 0;
                SqlParameter[] prmArr = new SqlParameter[4];
                prmArr[0] = new SqlParameter("@Title", SqlDbType.VarChar, 25);
                prmArr[1] = new SqlParameter("@FileName", SqlDbType.VarChar, 25);
                prmArr[2] = new SqlParameter("@DateCreated", SqlDbType.DateTime, 8);
                // The same three fields as AddDiagram, plus the ID of the diagram being updated.
                prmArr[3] = new SqlParameter("@DiagramID", SqlDbType.Int,4);
                prmArr[0].Value = i_strTitle;
                prmArr[1].Value = i_strFileName;
                prmArr[2].Value = i_dtDateCreated;
                prmArr[3].Value =i_nDiagramID;

                // As in the other methods, -1 from RunSP is turned into an exception.
                nRet = m_DAO.RunSP("sp_Update_Diagram", prmArr);
                if (nRet == -1)
                {
                    throw new System.Exception("operation Failed");
                }
            }
		    catch(Exception ex)
		    {
                EventLog.WriteEntry(DBMgr.Source, ex.ToString(), 
                    EventLogEntryType.Error);
                throw ex;
		    }
        }
	}
}
