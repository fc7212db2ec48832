using System;

namespace Siemens.Automation.PMC.Base.Serialisation
{
    /// <summary>
    /// Contents loader for PMC Application programming objects
    /// </summary>
    [Serializable]
    public class PMCContent : IDisposable, IPMCPartner, IPMCContent
    {
        /// <summary>
        /// Holds a reference to the source data
        /// </summary>
        private object  m_SourceData;

        /// <summary>
        /// Holds a reference to the Destination data
        /// </summary>
        private object  m_DestData;

        /// <summary>
        /// Flag to signal that the object was disposed
        /// </summary>
        private bool    m_IsDisposed;
        
        /// <summary>
        /// Holds the reference to the Content header
        /// </summary>
        private IPMCHeader	m_Header = new PMCHeader();

        /// <summary>
        /// Holds the location of the loaded content
        /// </summary>
        private string m_Location = "[no location]";

        /// <summary>
        /// Defaul contructor
        /// </summary>
        public PMCContent()
        {
        }

        #region IPMCContent Members
        /// <summary>
        /// Facility to free used resources
        /// </summary>
        /// <param name="disposeManagedRes">Flag to specify that the managed resources should be released
        /// </param>
        protected virtual void Dispose(bool disposeManagedRes)
        {
            if (!m_IsDisposed)
            {
                // The flag is set before any release work, so a second Dispose call returns at
                // once.
                m_IsDisposed = true;

                if (disposeManagedRes)
                {
                }
            }
        }

        /// <summary>
        /// Standard Dispose call
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // This stops a finalizer declared in a derived class from running again after explicit
            // disposal.
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// Method for locating the content definition
        /// </summary>
        /// <returns>Returns the Content definition as an IPMCIdentification object</returns>
        public IPMCIdentification Identify()
        {
            // A fresh record is built on every call, so changes a caller makes to it do not reach
            // this content.
            IPMCIdentification  id = new PMCIdentification();

            id.Partner  = PMCEnumerations.PMCSerialisationPartner.Content;
            id.Version  = m_Header.ContentVersion;
            // The name is the enum member's name, or its numeric text when the value matches no
            // defined member.
            id.Name     = m_Header.ContentType.ToString();
            id.Location = m_Location;

            return id;
        }
        
        /// <summary>
        /// Methos for setting the content type
        /// </summary>
        /// <param name="type">PMCContentType</param>
        public void SetContentType(PMCEnumerations.PMCContentType type)
        {
            m_Header.ContentType = type;
        }
        
        /// <summary>
        /// Method to set the header
        /// </summary>
        /// <param name="header">IPMCHeader</param>
        public void SetHeader(object header)
        {
            m_Header = header as IPMCHeader;
        }
        
        /// <summary>
        /// Method to set the 'inside' object to load for serialization purposes
        /// </summary>
        /// <param name="parameters">Array of paramaeter objects</param>
        public void SetSourceData(
                            params object[] parameters)
        {
            // An object[] argument binds to this overload and is stored as that same array; two or
            // more arguments, or none, are stored as a new array built at the call site, empty
            // when none. A single non-array argument binds to the object overload instead.
            m_SourceData = parameters;
        }
        
        /// <summary>
        /// Method to set the source data
        /// </summary>
        /// <param name="data">object</param>
        public void SetSourceData(object data)
        {
            m_SourceData = data;
        }
        
        /// <summary>
        /// Method to set the destination data
        /// </summary>
        /// <param name="data">object</param>
        public void SetDestinationData(object data)
        {
            m_DestData = data;
        }

        /// <summary>
        /// Method to set the 'inside' object to load for serialization purposes
        /// </summary>
        /// <param name="parameters">Array of paramaeter objects</param>
        public void SetDestinationData(params object[] parameters)
        {
            // Binds as the source overload does: an object[] argument is stored as that array,
            // several or no arguments become a new array, and a single non-array argument takes
            // the object overload.
            m_DestData = parameters;
        }
        #endregion
        
        #region IPMCContent Properties
        /// <summary>
        /// Property for accessing the source data object
        /// </summary>
        public object SourceData
        {
            get { return m_SourceData; }
        }

        /// <summary>
        /// Property for accessing the destination data object
        /// </summary>
        public object DestinationData
        {
            get { return m_DestData; }
        }
        
        /// <summary>
        /// Property for accessing the content header
        /// </summary>
        public IPMCHeader  Header
        {
            get { return m_Header; }
            set { m_Header = value; }
        }
       
        /// <summary>
        /// Property for accessing the Content location
        /// </summary>
        public string Location
        {
            get { return m_Location; }
            set { m_Location = value; }
        }
        #endregion
    }

}
