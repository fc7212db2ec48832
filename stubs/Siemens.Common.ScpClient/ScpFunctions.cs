// Stand-in for the Siemens.Common.ScpClient assembly (client of the SCP remote-server channel).
// No remote server is reachable here: opening fails and nothing is sent.
using System;
using Siemens.Common.ScpContainer;

namespace Siemens.Common.ScpClient
{
    public class ScpFunctions : IDisposable
    {
        public bool ScpOpen(string environmentInfo, int instance, out SCP_ERRORS error)
        {
            error = SCP_ERRORS.ERROR;
            return false;
        }

        public bool ScpSendReceive(int id, out SCP_ERRORS error, SCPREQUEST request, out SCPRESPONSE response, SCP_VALUES waitTime, SCP_VALUES retries)
        {
            error = SCP_ERRORS.ERROR;
            response = null;
            return false;
        }

        public void EnableReportOfCommunicationErrorsWithinScpSendReceive(bool enable)
        {
        }

        public void Dispose()
        {
        }
    }
}
