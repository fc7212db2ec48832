/*
 * Defines a store of known server entries that supports listing, lookup by name, remembering the
 * last selected server, and adding, updating or removing entries, with each change reporting
 * success as a bool.
 */
using System.Collections.Generic;

using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Base.Communication
{
    public interface ServerStoreInterface
    {
        List<ServerInformation> ServerList
        {
            get;
        }

        ServerInformation GetServer(string name);
        ServerInformation GetLastSelectedServer();
        bool SetLastSelectedServer(string serverName);

        bool Add(ServerInformation server);

        bool Update(ServerInformation server);

        bool Remove(ServerInformation server);
    }
}
