using System.Collections.Generic;

using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Runtime.Archiving
{
    /// <summary>
    /// An interface to access the persistence of the message history.
    /// </summary>
    public interface IMessagesArchive
    {
        /// <summary>
        /// Get the messages of given sources within the given time range.
        /// 
        /// <para />
        /// 
        /// NOTE: only returns fully finished runtimes.
        /// </summary>
        /// <param name="sourcesIds">The messages sources.</param>
        /// <param name="sourceNames">The source monitor names (to restore the names after a system restart).</param>
        /// <param name="tr">The time range.</param>
        /// <param name="ci">The format provider.</param>
        /// <returns>The runtimes.</returns>
        MessageRuntime[] GetMessageRuntimesBySourceId(IList<int> sourcesIds, IDictionary<int, string> sourceNames,
                                                      TimeRange tr, System.Globalization.CultureInfo ci);
        
        /// <summary>
        /// Gets the last saved message.
        /// 
        /// <para />
        /// 
        /// Do not use this for important tasks, it is using an internal trigger to ensure that
        /// the messages are inserted. It is designed to fullfill statistical tasks.
        /// </summary>
        /// <param name="sourcesIds">The messages sources.</param>
        /// <returns>The message events.</returns>
        MessageEvent[] GetLastMessageEventsBySourceId(IList<int> sourcesIds);
    }
}
