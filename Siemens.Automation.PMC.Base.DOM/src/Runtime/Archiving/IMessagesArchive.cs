/*
 * Reads archived messages by source ids: MessageRuntime records for a TimeRange, localized by
 * CultureInfo and labeled through an id-to-name map, or the last MessageEvents for those sources.
 */
using System.Collections.Generic;
using System.Globalization;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Runtime.Archiving
{
    public interface IMessagesArchive
    {
        MessageRuntime[] GetMessageRuntimesBySourceId(IList<int> sourcesIds, IDictionary<int, string> sourceNames, TimeRange tr, CultureInfo ci);
        MessageEvent[] GetLastMessageEventsBySourceId(IList<int> sourcesIds);
    }

}
