namespace Siemens.Automation.PMC.Base.Communication
{
    /// <summary>
    /// Class represening the url of a server
    /// </summary>
    public class ServerUrl
    {
        /// <summary>
        /// Server or Ip address
        /// </summary>
        private string ipAddress;
        /// <summary>
        /// Port 
        /// </summary>
        private int port;

        /// <summary>
        /// The server or ip address
        /// </summary>
        public string IPAddress
        {
            get { return ipAddress; }
        }

        /// <summary>
        /// The port to be used for communication
        /// </summary>
        public int Port
        {
            get { return port; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ipAddress">Server or IP address for the url</param>
        /// <param name="port">Port to be used for the url</param>
        public ServerUrl(string ipAddress, int port) 
        {
            this.ipAddress = ipAddress;
            this.port = port;
        }
    }
}
