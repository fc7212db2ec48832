/*
 * Stores message providers by id, each with an owner name, an int state and its current
 * MessageEvents. GetMessageProvider returns these stored values through out parameters alongside a
 * bool result.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Runtime.Archiving
{
    public interface IMessageProviderPersistence
    {
        void InsertMessageProvider(int id, String ownerName, int state, MessageEvent[] currentMessages);
        bool RemoveMessageProvider(int id);

        bool GetMessageProvider(int id, out String ownerName, out int state, out MessageEvent[] currentMessages);

        bool ExistsMessageProvider(int id);

        IDictionary<int, int> GetMessageProviderIds();
    }
}
