namespace Siemens.Automation.PMC.Base.Serialisation
{
    /// <summary>
    /// Summary description for PMCSerialisationFactory.
    /// </summary>
    public class PMCSerialisationFactory
    {

        /// <summary>
        /// Private variables
        /// </summary>
        private static int m_CurrentSessionId;

        /// <summary>
        /// Creator / Default Constructor
        /// </summary>
        public PMCSerialisationFactory()
        {
        }

        #region public interface implementation

        /// <summary>
        /// GetIdentification
        /// </summary>
        /// <returns></returns>
        public static IPMCIdentification GetIdentification()
        {
            // Each call returns a new, empty instance.
            return new PMCIdentification();
        }

        /// <summary>
        /// GetContent
        /// </summary>
        /// <returns></returns>
        public static IPMCContent GetContent()
        {
            return new PMCContent();
        }

        /// <summary>
        /// GetNewSession
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static IPMCSession GetNewSession(IPMCContent content)
        {
            // The first session gets id 0; each later call gets the next id: 0, 1, 2, and so on.
            IPMCSession session = new PMCSession(m_CurrentSessionId, content);

            // A static counter with a plain increment and no locking; it wraps to negative after
            // int.MaxValue.
            m_CurrentSessionId++;

            return session;
        }

        #endregion

    }
}
