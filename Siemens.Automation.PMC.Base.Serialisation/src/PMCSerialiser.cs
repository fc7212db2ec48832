namespace Siemens.Automation.PMC.Base.Serialisation
{
    /// <summary>
    /// Summary description for PMCSerialiser.
    /// </summary>
    public abstract class PMCSerialiser : IPMCSerialiser
    {
        /// <summary>
        /// Private variables
        /// </summary>
        private IPMCContent m_Content;

        /// <summary>
        /// Creator / Default Constructor
        /// </summary>
        /// <param name="content"></param>
        public PMCSerialiser(IPMCContent content)
        {
            // The content is fixed at construction and exposed read-only through Content.
            m_Content = content;
        }

        /// <summary>
        /// SerialiseImpl
        /// </summary>
        protected virtual void SerialiseImpl()
        {
        }

        /// <summary>
        /// DeSerialiseImpl
        /// </summary>
        protected virtual void DeSerialiseImpl()
        {
        }

        #region properties

        /// <summary>
        /// Id
        /// </summary>
        public string Id
        {
            // Id is the type's ToString result, which by default is the full type name, so
            // instances of one class share an id.
            get { return ToString(); }
        }

        public IPMCContent Content
        {
            get { return m_Content; }
        }
        #endregion

        #region public interface implementation
        /// <summary>
        /// ExecSerialise
        /// </summary>
        public void ExecSerialise()
        {
            // ExecSerialise and ExecDeserialise are non-virtual entry points; behaviour changes
            // come only through the Impl overrides.
            SerialiseImpl();
        }

        /// <summary>
        /// ExecDeserialise
        /// </summary>
        public void ExecDeserialise()
        {
            DeSerialiseImpl();
        }

        #endregion
    }
}
