using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial;

namespace Siemens.Automation.PMC.Controls.DeviceSearch
{
    /// <summary>
    /// Hosts the device search: it creates found devices in the project of the ProjectHandler and
    /// runs the serial discovers on its own SerialDiscoverManager, which CancelSearch stops.
    /// </summary>
    public class SearchDevices : XtraUserControl
    {
        /// <summary>
        /// User settings of the search, stored with the application settings.
        /// </summary>
        public class Settings
        {
        }

        private ProjectHandler m_ProjectHandler;

        internal SearchFunctionality SearchFunctionality { get; private set; }

        internal SerialDiscoverManager SerialDiscoverManager => SerialDiscoverManager.GetManager(typeof(SearchDevices).FullName);

        public SerialCommunicationParametersCollection LastKnownSerialCommunicationParameters { get; set; }

        public Settings UserSettings { get; set; }

        public ProjectHandler ProjectHandler
        {
            get { return m_ProjectHandler; }
            set
            {
                m_ProjectHandler = value;
                SearchFunctionality = value == null ? null : new SearchFunctionality(value);
                RefreshBarStates();
            }
        }

        /// <summary>
        /// Searching and creating devices needs an open project.
        /// </summary>
        public void RefreshBarStates()
        {
            Enabled = m_ProjectHandler != null && m_ProjectHandler.Project != null;
        }

        public void CancelSearch()
        {
            SerialDiscoverManager.Cancel();
        }

        /// <summary>
        /// No result grid is hosted yet, so no differences to the project are marked.
        /// </summary>
        public void CancelShowingDifferences()
        {
        }
    }
}
