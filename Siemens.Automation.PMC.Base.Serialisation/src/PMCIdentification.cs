/*
 * Stores a partner's name, version, location and partner kind in plain settable fields. The class
 * is internal, so other assemblies reach it only as IPMCIdentification through
 * PMCSerialisationFactory.GetIdentification, which returns a new, empty instance on each call.
 */
using System;
using Siemens.Automation.PMC.Base.Serialisation;


namespace Siemens.Automation.PMC.Base.Serialisation
{

    /// <summary>
    /// Serialisation identification class
    /// </summary>
    [Serializable]
    class PMCIdentification : IPMCIdentification
    {
        /// <summary>
        /// Private variables
        /// </summary>
        private string m_Name;
        private Version m_Version;
        /// <summary>
        /// PMCFileLocation.Identify fills this with its folder, which both handlers then join with
        /// the content's Location.
        /// </summary>
        private string m_Location;
        /// <summary>
        /// Backs the Partner property and starts at None until Partner is set.
        /// </summary>
        private PMCEnumerations.PMCSerialisationPartner m_Component;

        /// <summary>
        /// Creator / Default Constructor
        /// </summary>
        public PMCIdentification()
        {

        }

        #region properties

        /// <summary>
        /// Version
        /// </summary>
        public Version Version
        {
            get { return m_Version; }
            set { m_Version = value; }
        }

        /// <summary>
        /// Partner
        /// </summary>
        public PMCEnumerations.PMCSerialisationPartner Partner
        {
            get { return m_Component; }
            set { m_Component = value; }
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Location
        /// </summary>
        public string Location
        {
            get { return m_Location; }
            set { m_Location = value; }
        }
        #endregion

    }

}
