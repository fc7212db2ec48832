using System;

namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// Base for objects that receive DDI callbacks across remoting.
    /// </summary>
    public abstract class RemotelyDelegatableObject : MarshalByRefObject
    {
        public void Callback(object o, EventArgs ea)
        {
            // Exceptions from DDICallback are swallowed so a fault in a subscriber never reaches
            // the caller that raised the event.
            try
            {
                DDICallback(o, ea);
            }
            catch (Exception E)
            {
            }
        }

        /// <summary>
        /// Deriving classes only need to implement this method in order to take advantage
        /// of the Delegation mechanism.
        /// </summary>
        protected abstract void DDICallback(object o, EventArgs ea);
    }
}
