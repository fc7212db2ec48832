using System;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Interfaces;

namespace Siemens.Automation.PMC.Base.DOM.Runtime.Entities
{
    /// <summary>
    /// remote listener of a session
    /// </summary>
    public class SessionListener : MarshalByRefObject, ISessionListener
    {
        #region ISessionListener Members

        /// <summary>
        /// get the information about the application
        /// </summary>
        public virtual ApplicationInformation ApplicationInformation
        {
            get { return new ApplicationInformation(); }
        }

        /// <summary>
        /// called by the session to check if the listener is still reachable
        /// </summary>
        public virtual void CheckAlive()
        {
        }

        #endregion

        /// <summary>
        /// the listener shall live as long as the application
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // Returning null gives the remoting object an unlimited lease, so it is not collected
            // while the process runs.
            return null;
        }
    }
}
