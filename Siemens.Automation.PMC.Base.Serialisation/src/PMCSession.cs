/*
 * Keeps the state of one session: an id and content fixed at construction, a requester and a
 * target identification, and a session state. PMCSerialisationFactory.GetNewSession builds each
 * session from a static counter and then increments it, so the first session gets id 0 and the
 * next one id 1.
 */
using Siemens.Automation.PMC.Base.Serialisation;

namespace Siemens.Automation.PMC.Base.Serialisation
{
    /// <summary>
    /// PMCSession Class
    /// </summary>
    class PMCSession : IPMCSession
    {
        /// <summary>
        /// Private variables
        /// </summary>
        private int m_SessionId;
        private IPMCIdentification m_Requester;
        private IPMCIdentification m_Target;
        private IPMCContent m_Content;
        /// <summary>
        /// New sessions start as OK rather than None, so a state of None appears only if a caller
        /// sets it.
        /// </summary>
        private PMCEnumerations.PMCSessionState m_SessionState = PMCEnumerations.PMCSessionState.OK;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="content"></param>
        public PMCSession(int id, IPMCContent content)
        {
            // Id and content have no setters, so they stay fixed for the life of the session.
            m_SessionId = id;
            m_Content = content;
        }

        #endregion

        #region properties

        /// <summary>
        /// SessionId
        /// </summary>
        public int SessionId
        {
            get { return m_SessionId; }
        }

        /// <summary>
        /// Content
        /// </summary>
        public IPMCContent Content
        {
            get { return m_Content; }
        }

        /// <summary>
        /// Requester
        /// </summary>
        public IPMCIdentification Requester
        {
            // Requester and Target have setters on the class as well as SetRequester and
            // SetTarget. Callers that hold only IPMCSession must use the Set methods, and both
            // routes write the same field.
            get { return m_Requester; }
            set { m_Requester = value; }
        }

        /// <summary>
        /// Target
        /// </summary>
        public IPMCIdentification Target
        {
            get { return m_Target; }
            set { m_Target = value; }
        }

        /// <summary>
        /// SessionState
        /// </summary>
        public PMCEnumerations.PMCSessionState SessionState
        {
            get { return m_SessionState; }
            set { m_SessionState = value; }
        }

        #endregion

        #region public interface implementation

        /// <summary>
        /// SetRequester
        /// </summary>
        /// <param name="requester"></param>
        public void SetRequester(IPMCIdentification requester)
        {
            m_Requester = requester;
        }

        /// <summary>
        /// SetTarget
        /// </summary>
        /// <param name="target"></param>
        public void SetTarget(IPMCIdentification target)
        {
            m_Target = target;
        }

        #endregion
    }
}
