using System;
using Siemens.Automation.PMC.Base.Serialisation;


namespace Siemens.Automation.PMC.Base.Serialisation.Actions
{
    /// <summary>
    /// Summary description for PMCSaveLoadAction.
    /// </summary>
    [Serializable]
    public abstract class PMCSaveLoadAction : IPMCAction
    {
        /// <summary>
        /// Private Variables
        /// </summary>
        private IPMCContent m_Content;
        /// <summary>
        /// Protected so that CreateSerialiser and CreatePropagator in subclasses can read the types
        /// ExecuteImpl chose.
        /// </summary>
        protected PMCEnumerations.PMCSerialiserType m_SerialiserType;
        /// <summary>
        /// Stays null unless a subclass's CreateSerialiser assigns it.
        /// </summary>
        protected IPMCSerialiser m_Serialser;
        protected PMCEnumerations.PMCPropagatorType m_PropagatorType;
        private IPMCContentHandler m_Handler;

        /// <summary>
        /// CreateSerialiser
        /// </summary>
        protected abstract void CreateSerialiser();

        /// <summary>
        /// CreatePropagator
        /// </summary>
        protected abstract void CreatePropagator();

        #region properties

        /// <summary>
        /// Handler
        /// </summary>
        public IPMCContentHandler Handler
        {
            // The handler is fixed at construction.
            get { return m_Handler; }
        }

        /// <summary>
        /// Content
        /// </summary>
        public IPMCContent Content
        {
            get { return m_Content; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Creator / Default Constructor
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="content"></param>
        public PMCSaveLoadAction(IPMCContentHandler handler, IPMCContent content)
        {
            m_Handler = handler;
            m_Content = content;
        }
        #endregion

        #region protected implementation
        /// <summary>
        /// Returns whether a content of a certain version has to be propagated to a destination of a certain version.
        /// </summary>
        /// <param name="versionFrom"></param>
        /// <param name="versionTo"></param>
        /// <returns></returns>
        protected virtual bool IsPropagationNeededImpl(string versionFrom, string versionTo)
        {
            // Dot-separated parts are compared numerically where both parse as numbers, so
            // "10.0" sorts after "9.0".
            return CompareVersions(versionFrom, versionTo) >= 0;
        }

        private static int CompareVersions(string a, string b)
        {
            if (a == null || b == null)
                return string.Compare(a, b);
            string[] pa = a.Split('.');
            string[] pb = b.Split('.');
            for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
            {
                string sa = i < pa.Length ? pa[i] : "0";
                string sb = i < pb.Length ? pb[i] : "0";
                long na, nb;
                int c = (long.TryParse(sa, out na) && long.TryParse(sb, out nb))
                    ? na.CompareTo(nb) : string.Compare(sa, sb);
                if (c != 0)
                    return c;
            }
            return 0;
        }

        /// <summary>
        /// ExecuteImpl
        /// </summary>
        protected virtual void ExecuteImpl()
        {
            // The types must be set before the Create calls below, which read them.
            m_SerialiserType = PMCEnumerations.PMCSerialiserType.DotNetBinary;
            m_PropagatorType = PMCEnumerations.PMCPropagatorType.Project;

            // Serialiser is created before propagator; an override that reorders these must keep
            // any dependency between them.
            CreateSerialiser();
            CreatePropagator();
        }

        /// <summary>
        /// HandleContentAsSender
        /// </summary>
        /// <param name="handler"></param>
        protected virtual void HandleContentAsSender(IPMCContentHandler handler)
        {
            // The handler passed in is used, not necessarily the Handler property.
            handler.HandleContentAsSender(m_Content);
        }

        /// <summary>
        /// HandleContentAsReceiver
        /// </summary>
        /// <param name="handler"></param>
        protected virtual void HandleContentAsReceiver(IPMCContentHandler handler)
        {
            handler.HandleContentAsReceiver(m_Content);
        }

        #endregion

        #region public interface implementation

        #region IPMCAction
        /// <summary>
        /// IPMCAction.IsPropagationNeeded
        /// </summary>
        /// <param name="versionFrom"></param>
        /// <param name="versionTo"></param>
        /// <returns></returns>
        public bool IsPropagationNeeded(string versionFrom, string versionTo)
        {
            return IsPropagationNeededImpl(versionFrom, versionTo);
        }

        /// <summary>
        /// IPMCAction.Execute
        /// </summary>
        public void Execute()
        {
            // Execute runs only setup through ExecuteImpl; sending and receiving are separate
            // protected steps.
            ExecuteImpl();
        }
        #endregion

        #endregion
    }
}
