/*
 * Holds the metadata for one piece of content: its type and version, which partner and version
 * created it, who created it and when, when it was last saved, and a project GUID. Each property
 * is a plain field accessor except ProjectId, which is read-only and set only by CreateProjectId.
 * Because the class is [Serializable], .NET formatters store its private fields by name, so
 * renaming a field changes the serialised form.
 */
using System;
using Siemens.Automation.PMC.Base.Serialisation;


namespace Siemens.Automation.PMC.Base.Serialisation
{

    /// <summary>
    /// Serialisation Header class
    /// </summary>
    [Serializable]
    public class PMCHeader : IPMCHeader
    {

        /// <summary>
        /// Private variables
        /// </summary>
        private PMCEnumerations.PMCContentType m_ContentType;
        /// <summary>
        /// The version fields stay null until a caller assigns them.
        /// </summary>
        private Version m_ContentVersion;
        private string m_CreatedBy;
        private DateTime m_LastSaved;
        /// <summary>
        /// new DateTime(1, 1, 1) equals DateTime.MinValue, the same value m_LastSaved holds until
        /// it is assigned.
        /// </summary>
        private DateTime m_Created = new DateTime(1, 1, 1);
        /// <summary>
        /// Starts as None (0) until Creator is set.
        /// </summary>
        private PMCEnumerations.PMCSerialisationPartner m_Creator;
        private Version m_CreatorVersion;
        private Guid m_ProjectId;
        
        /// <summary>
        /// Creator / Default Constructor
        /// </summary>
        public PMCHeader()
        {
        }

        #region properties

        /// <summary>
        /// ProjectId
        /// </summary>
        public Guid ProjectId
        {
            get { return m_ProjectId; }
        }

        /// <summary>
        /// ContentVersion
        /// </summary>
        public Version ContentVersion
        {
            get { return m_ContentVersion; }
            set{ m_ContentVersion = value; }
        }

        /// <summary>
        /// ContentType
        /// </summary>
        public PMCEnumerations.PMCContentType ContentType
        {
            get { return m_ContentType; }
            set { m_ContentType = value; }
        }

        /// <summary>
        /// Creator
        /// </summary>
        public PMCEnumerations.PMCSerialisationPartner Creator
        {
            get { return m_Creator; }
            set { m_Creator = value; }
        }

        /// <summary>
        /// CreatorVersion
        /// </summary>
        public Version CreatorVersion
        {
            get { return m_CreatorVersion; }
            set { m_CreatorVersion = value; }
        }

        /// <summary>
        /// Created
        /// </summary>
        public DateTime Created
        {
            get { return m_Created; }
            set { m_Created = value; }
        }

        /// <summary>
        /// LastSaved
        /// </summary>
        public DateTime LastSaved
        {
            get { return m_LastSaved; }
            set { m_LastSaved = value; }
        }

        /// <summary>
        /// CreatedBy
        /// </summary>
        public string CreatedBy
        {
            get { return m_CreatedBy; }
            set { m_CreatedBy = value; }
        }

        #endregion

        #region public interface implementation

        /// <summary>
        /// CreateProjectId
        /// </summary>
        public void CreateProjectId()
        {
            // Each call replaces the id with a newly generated GUID, so calling it again on an
            // existing header gives the project a different identity.
            m_ProjectId = System.Guid.NewGuid();
        }

        #endregion
    }
}
