using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    /// <summary>
    /// Interface that has to be implemented by all config classes that want to
    /// make use of the configuration of messages (IMessageConfig).
    /// This interface provides two lists, one list for raw (short) and one list for pre-configured (full) messages.
    /// Furthermore every message has an unique ID in order to be individualised later in the MES3000 configuration process.
    /// </summary>
    public interface IMessageConfigProvider
    {
        /// <summary>
        /// Raw messages are read-only, while configured messages are a mutable dictionary; both use
        /// the message ID as key.
        /// </summary>
        ReadOnlyDictionary<int, IRawMessageConfig> RawMessages { get; }
        IDictionary<int, IMessageConfig> ConfiguredMessages { get; }
    }
}
