using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Runtime.Archiving
{
    /// <summary>
    /// An interface to access the persistence of the message provider.
    /// </summary>
    public interface IMessageProviderPersistence
    {
        /// <summary>
        /// inserts a new line in the table of messageproviders with the given values.
        /// </summary>
        void InsertMessageProvider(int id, string ownerName, int state, MessageEvent[] currentMessages);

        /// <summary>
        /// removes a line from the messageprovider table wiith that id.
        /// </summary>
        bool RemoveMessageProvider(int id);

        /// <summary>
        /// returns the line from the messageprovider table, where the passed id is used as ID. returns true if an entry is found
        /// </summary>
        bool GetMessageProvider(int id, out string ownerName, out int state, out MessageEvent[] currentMessages);

        /// <summary>
        /// checks if there is an entry with the given ID in the table of messageproviders. Returns True if it exists.
        /// </summary>
        bool ExistsMessageProvider(int id);

        /// <summary>
        /// gets the ids of the messageprovider table.
        /// </summary>
        IDictionary<int, int> GetMessageProviderIds();
    }
}
