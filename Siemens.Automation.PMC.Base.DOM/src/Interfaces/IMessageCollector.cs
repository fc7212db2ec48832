/*
 * Extends IMessageProviderRuntime, so a collector is itself a message provider. Other providers
 * are added by reference but removed by int id, and a third call unregisters every provider at
 * once.
 */
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Runtime.Messages;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;


namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface IMessageCollector : IMessageProviderRuntime
    {
        void AddMessageProvider(IMessageProviderRuntime messageProvider);
        void RemoveMessageProviderByID(int id);
        void UnregisterAllMessageProviders();
    }
}
