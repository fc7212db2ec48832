using System.Net;

namespace Siemens.Automation.PMC.Business.Update
{
    /// <summary>
    /// The web client the update download runs on; the server certificate is checked the way the
    /// framework checks it.
    /// </summary>
    internal class CertificateWebClient : WebClient
    {
    }
}
