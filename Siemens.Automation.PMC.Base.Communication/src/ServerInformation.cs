using System;

namespace Siemens.Automation.PMC.Base.Communication
{
    /// <summary>
    /// Representation of the ServerInformation node with the properties name, ipAddress and port.
    /// </summary>
    public class ServerInformation
    {
        #region Fields
        private string name;
        private ServerUrl url;
        private ServerProtocolEnum protocol;
        private string description;
        #endregion

        #region Properties
        /// <summary>
        /// Name returns the name of the server.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Url returns the url of the server.
        /// </summary>
        public ServerUrl Url
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// IPAddress returns the IPAddress of the server.
        /// </summary>
        public string IPAddress
        {
            get { return url.IPAddress; }
        }

        /// <summary>
        /// Port returns the port of the server.
        /// </summary>
        public int Port
        {
            get { return url.Port; }
        }

        /// <summary>
        /// Protocol returns the protocol of the server.
        /// </summary>
        public ServerProtocolEnum Protocol
        {
            get { return protocol; }
            set { protocol = value; }
        }

        /// <summary>
        /// Description returns the description for the server.
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Convert the string into a server protocol enumerator
        /// </summary>
        /// <param name="protocol"></param>
        public void SetProtocolByString(string protocol)
        {
            if (protocol.Equals("IPC", StringComparison.OrdinalIgnoreCase))
                this.protocol = ServerProtocolEnum.IPC;
            else if (protocol.Equals("HTTP", StringComparison.OrdinalIgnoreCase))
                this.protocol = ServerProtocolEnum.HTTP;
            else
                this.protocol = ServerProtocolEnum.TCP;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes the ServerInformation with empty properties.
        /// </summary>
        public ServerInformation() : this("", "", 0, ServerProtocolEnum.TCP, "") { }

        /// <summary>
        /// Initializes the ServerInformation with name, ipAddress and port.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="ipaddress"></param>
        /// <param name="port"></param>
        public ServerInformation(string name, string ipaddress, int port, ServerProtocolEnum protocol, string description)
        {
            this.name = name;
            url = new ServerUrl(ipaddress, port);
            this.protocol = protocol;
            this.description = description;
        }

        /// <summary>
        /// Initializes the ServerInformation with name, ipAddress and port.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="ipaddress"></param>
        /// <param name="port"></param>
        public ServerInformation(string name, string ipaddress, int port, string protocol, string description)
        {
            this.name = name;
            url = new ServerUrl(ipaddress, port);
            SetProtocolByString(protocol);
            this.description = description;
        }
        #endregion

        #region Overrided methods
        /// <summary>
        /// Returns a string with the properties of the XML node.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "Name=" + Name + ", Protocol=" + Protocol + ", IP/Address=" + IPAddress + ", Port=" + Port +
                ", Description=" + Description;
        }
        #endregion
    }
}
