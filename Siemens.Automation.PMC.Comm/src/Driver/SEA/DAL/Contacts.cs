/*
 * Contact records are read, added, updated and deleted through stored procedures. ContactInfo
 * carries one contact's fields by value. Contacts maps those fields onto fixed arrays of
 * SqlParameters and runs them through a single DAO instance. Reads go through GetContacts: it
 * either sends all filters as DBNull with @All set, or builds filters in which empty fields become
 * DBNull. Adds and updates share SetContactInfo, which sends every field plus an @Add flag and
 * treats -1 as failure. Every method writes an exception to the event log under DBMgr.Source and
 * rethrows it.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Data.SqlClient;

using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
    /// <summary>
    /// Object for passing around contact information
    /// </summary>
    [Serializable]
    public class ContactInfo
	{
		/// <summary>
		/// ContactID 0 and the empty-string defaults below mean "not set"; GetContacts turns these
		/// into DBNull filters. Being [Serializable], an instance is copied by value when it
		/// crosses a remoting boundary.
		/// </summary>
		public int			ContactID;
		public string		FirstName = "";
		public string		LastName = "";
    	public string		Company = "";
    	public string		Location = "";
    	public string		Phone = "";
	    public string		Mobile = "";
	    public string		FAX = "";
	    public string		Pager = "";
	    public string		EmailAddress = "";
    }

	/// <summary>
	/// The object for doing business in DAO for Contacts.
	/// </summary>
	public class Contacts : MarshalByRefObject
	{
        /// <summary>
        /// One DAO per Contacts instance runs every stored procedure below. Since Contacts derives
        /// from MarshalByRefObject, remote callers reach this instance by reference.
        /// </summary>
        private DAO		        m_DAO;

		/// <summary>
		/// The DAO is built here, so every public method can rely on m_DAO being non-null.
		/// </summary>
		public Contacts()
		{
			m_DAO = new DAO();
		}

		//=====================PUBLIC METHODS==========================

        //-----------------------------------------------------------------
		/// <summary>
		///	Get List of contacts for display.
		/// </summary>
		/// <param name="i_oCS"></param>
        /// <returns>contact table</returns>
		public DataSet GetContactsList(ClientSecPerms i_oCS)
		{
            // Stays null only if GetContacts throws, and in that case the exception is rethrown
            // instead of returned.
            DataSet		dsTable= null;

			try
			{
				//return get data without where clause
				dsTable = GetContacts(i_oCS, null, true);
            }
			catch(Exception ex)
			{
				// GetContacts has already logged this exception, so one failure appears twice in
				// the event log.
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
			// The DataSet is exactly what sp_Get_ContactInfo filled for the all-contacts request.
			return dsTable;
		}

        //-----------------------------------------------------------------
        /// <summary>
        ///	Get contact information for specified contact
        /// </summary>
        /// <param name="i_oCS"></param>
        /// <param name="i_objContact"></param>
        /// <returns></returns>
        public DataSet GetContactInfo(ClientSecPerms i_oCS, ContactInfo i_objContact)
        {
            DataSet dsTable = null;

            try
            {
                // Passing false makes GetContacts read i_objContact, so a null contact fails there
                // with a NullReferenceException, which is then logged and rethrown.
                dsTable = GetContacts(i_oCS, i_objContact, false);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
                throw ex;
            }

            return dsTable;
        }

        //-----------------------------------------------------------------
        /// <summary>
        ///	Get contact information for specified contact, or all contacts
        /// </summary>
        /// <param name="i_oCS"></param>
        /// <param name="i_objContact"></param>
        /// <param name="i_bAll"></param>
        /// <returns>contact table</returns>
        public DataSet GetContacts(ClientSecPerms i_oCS, ContactInfo i_objContact, bool i_bAll)
        {
            // This DataSet is created before the try block, so the stored procedure fills this
            // same object, and it is what the method returns.
            DataSet dsContact = new DataSet();

            // The array order is fixed: index 0 is @ContactID, 1 to 9 are the text fields, and 10
            // is @All. Both branches below index by position, so reordering or inserting a
            // parameter shifts every later assignment.
            try
            {

                //Pass REQUIRED parameters only
                SqlParameter[] parameters ={new SqlParameter("@ContactID", SqlDbType.Int, 4),  
						                   new SqlParameter("@FirstName", SqlDbType.VarChar, 80),
						                   new SqlParameter("@LastName", SqlDbType.VarChar, 80),		
						                   new SqlParameter("@Company", SqlDbType.VarChar, 80),		
						                   new SqlParameter("@Location", SqlDbType.VarChar, 80),		
						                   new SqlParameter("@Phone", SqlDbType.VarChar, 20),
						                   new SqlParameter("@Mobile", SqlDbType.VarChar, 20),
						                   new SqlParameter("@Fax", SqlDbType.VarChar, 20),
						                   new SqlParameter("@Pager", SqlDbType.VarChar, 20),		
						                   new SqlParameter("@EmailAddress", SqlDbType.VarChar, 1000),
						                   new SqlParameter("@All", SqlDbType.Bit, 1)};

                // In the all-contacts branch i_objContact is never touched, so a null contact is
                // accepted here.
                if (i_bAll)
                {
                    //if not value is passed, set to null
                    parameters[0].Value = DBNull.Value;
                    // Every filter is sent as DBNull rather than left unset, so each declared
                    // parameter still carries a value.
                    parameters[1].Value = DBNull.Value;
                    parameters[2].Value = DBNull.Value;
                    parameters[3].Value = DBNull.Value;
                    parameters[4].Value = DBNull.Value;
                    parameters[5].Value = DBNull.Value;
                    parameters[6].Value = DBNull.Value;
                    parameters[7].Value = DBNull.Value;
                    parameters[8].Value = DBNull.Value;
                    parameters[9].Value = DBNull.Value;
                    // Always true in this branch, since it is only reached when i_bAll is true.
                    parameters[10].Value = i_bAll;
                }
                else
                {
                    // ContactID 0 is the "no ID" marker and becomes a DBNull filter. For example,
                    // a contact with ContactID 0 and only Location "Plant 2" set sends @ContactID
                    // null, @Location "Plant 2", the other eight fields null, and @All false.
                    if (i_objContact.ContactID == 0)
                        parameters[0].Value = DBNull.Value;
                    else
                        parameters[0].Value = i_objContact.ContactID;

                    // Only an exactly empty string is mapped to DBNull. A field holding null is
                    // assigned as is, and a field of spaces is sent as a real filter value.
                    if ("" == i_objContact.FirstName)
                        parameters[1].Value = DBNull.Value;
                    else
                        parameters[1].Value = i_objContact.FirstName;

                    if ("" == i_objContact.LastName)
                        parameters[2].Value = DBNull.Value;
                    else
                        parameters[2].Value = i_objContact.LastName;

                    if ("" == i_objContact.Company)
                        parameters[3].Value = DBNull.Value;
                    else
                        parameters[3].Value = i_objContact.Company;

                    if ("" == i_objContact.Location)
                        parameters[4].Value = DBNull.Value;
                    else
                        parameters[4].Value = i_objContact.Location;

                    if ("" == i_objContact.Phone)
                        parameters[5].Value = DBNull.Value;
                    else
                        parameters[5].Value = i_objContact.Phone;

                    if ("" == i_objContact.Mobile)
                        parameters[6].Value = DBNull.Value;
                    else
                        parameters[6].Value = i_objContact.Mobile;

                    if ("" == i_objContact.FAX)
                        parameters[7].Value = DBNull.Value;
                    else
                        parameters[7].Value = i_objContact.FAX;

                    if ("" == i_objContact.Pager)
                        parameters[8].Value = DBNull.Value;
                    else
                        parameters[8].Value = i_objContact.Pager;

                    if ("" == i_objContact.EmailAddress)
                        parameters[9].Value = DBNull.Value;
                    else
                        parameters[9].Value = i_objContact.EmailAddress;

                    // Always false in this branch.
                    parameters[10].Value = i_bAll;
                }

                // The procedure's result rows are loaded into dsContact, which is passed in rather
                // than returned by RunSP.
                m_DAO.RunSP("sp_Get_ContactInfo", parameters, null, dsContact);
            }
            catch (Exception ex)
            {
                // This exception is logged here and may be logged again by GetContactsList or
                // GetContactInfo.
                EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
                throw ex;
            }

            return dsContact;
        }

        //-----------------------------------------------------------------
        /// <summary>
        ///	Add an element to the Contacts Tables 
        /// </summary>
        /// <param name="i_oCS"></param>
        /// <param name="i_objContact"></param>
        /// <returns></returns>
        public int AddContact(ClientSecPerms i_oCS, ContactInfo i_objContact)
        {
            // The -1 default is returned only if SetContactInfo throws, and in that case the
            // exception propagates instead.
            int nContactID = -1;

            try
            {
                // Passing true sets @Add, so the stored procedure receives this as an insert
                // request. The ID it returns is handed back to the caller.
                nContactID = SetContactInfo(i_oCS, i_objContact, true);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
                throw ex;
            }

            return nContactID;
        }

        //-----------------------------------------------------------------
        /// <summary>
        /// Add or update contact information
        /// </summary>
        /// <param name="i_oCS"></param>
        /// <param name="i_objContact"></param>
        /// <param name="i_bAdd"></param>
        /// <returns>ContactID</returns>
        private int SetContactInfo(ClientSecPerms i_oCS, ContactInfo i_objContact, bool i_bAdd)
        {
            int nContactID;

            // The parameter layout matches GetContacts, except that the last slot is @Add instead
            // of @All.
            try
            {
                //Pass REQUIRED parameters only
                SqlParameter[] parameters ={new SqlParameter("@ContactID", SqlDbType.Int, 4),  
						                   new SqlParameter("@FirstName", SqlDbType.VarChar, 80),
						                   new SqlParameter("@LastName", SqlDbType.VarChar, 80),		
						                   new SqlParameter("@Company", SqlDbType.VarChar, 80),		
						                   new SqlParameter("@Location", SqlDbType.VarChar, 80),		
						                   new SqlParameter("@Phone", SqlDbType.VarChar, 20),
						                   new SqlParameter("@Mobile", SqlDbType.VarChar, 20),
						                   new SqlParameter("@Fax", SqlDbType.VarChar, 20),
						                   new SqlParameter("@Pager", SqlDbType.VarChar, 20),		
						                   new SqlParameter("@EmailAddress", SqlDbType.VarChar, 1000),
						                   new SqlParameter("@Add", SqlDbType.Bit, 1)};

                // Unlike GetContacts, no value is converted to DBNull: ContactID 0 and empty
                // strings are sent exactly as they are.
                parameters[0].Value = i_objContact.ContactID;
                parameters[1].Value = i_objContact.FirstName;
                parameters[2].Value = i_objContact.LastName;
                parameters[3].Value = i_objContact.Company;
                parameters[4].Value = i_objContact.Location;
                parameters[5].Value = i_objContact.Phone;
                parameters[6].Value = i_objContact.Mobile;
                parameters[7].Value = i_objContact.FAX;
                parameters[8].Value = i_objContact.Pager;
                parameters[9].Value = i_objContact.EmailAddress;
                parameters[10].Value = i_bAdd;

                // This RunSP overload returns an int, which is taken as the contact ID.
                nContactID = m_DAO.RunSP("sp_Set_ContactInfo", parameters);
                // A result of -1 is turned into an exception. For example, a return of 42 is
                // passed back to the caller, but -1 raises "operation Failed in SPROC", which is
                // logged here and again by AddContact or UpdateContact.
                if (-1 == nContactID)
                    throw new Exception("operation Failed in SPROC");
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
                throw ex;
            }
            return nContactID;
        }

        //-----------------------------------------------------------------
        /// <summary>
        ///	Update contact information
        /// </summary>
        /// <param name="i_oCS"></param>
        /// <param name="i_objContact"></param>
        public void UpdateContact(ClientSecPerms i_oCS, ContactInfo i_objContact)
        {
            try
            {
                // The returned ID is discarded, but a -1 result still throws inside
                // SetContactInfo, so a failed update does not pass silently.
                SetContactInfo(i_oCS, i_objContact, false);
            }
            catch (Exception ex)
            {
                // SetContactInfo has already logged this failure.
                EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
                throw ex;
            }
        }

        //-----------------------------------------------------------------
        /// <summary>
        ///	delete contact information
        /// </summary>
        /// <param name="i_oCS"></param>
        /// <param name="i_nContactID"></param>
        public void DeleteContact(ClientSecPerms i_oCS, int i_nContactID)
        {
            try
            {
                //Pass REQUIRED parameters only
                SqlParameter[] parameters = { new SqlParameter("@ContactID", SqlDbType.Int, 4)};

                // The ID is sent as given with no 0-to-DBNull mapping, so passing 0 sends a
                // literal 0.
                parameters[0].Value = i_nContactID;

                // The int overload of RunSP is used here too, but its result is ignored, so unlike
                // SetContactInfo a -1 result does not raise an error.
                m_DAO.RunSP("sp_Delete_ContactInfo", parameters);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
                throw ex;
            }
        }
    }
}
