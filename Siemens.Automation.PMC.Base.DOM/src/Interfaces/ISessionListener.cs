/*
 * Listener passed to ISession.SetListener, exposing application information and a CheckAlive call.
 */
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface ISessionListener
    {
        ApplicationInformation ApplicationInformation { get; }
        void CheckAlive();
    }
}
