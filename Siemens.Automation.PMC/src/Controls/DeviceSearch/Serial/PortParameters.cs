/*
 * Holds the connection settings for a search: the communication type, a timeout pair, and the
 * serial and TCP parts.
 */
using System;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    public class PortParameters
    {
        public static PortParameters Empty { get; } = new PortParameters();
        
        public CommunicationType CommunicationType { get; private set; }
        public Tuple<int, int> TimeOut { get; private set; } 
        public SerialPortParameters SerialPortParameters { get; private set; }
        public TcpParameters TcpParameters { get; private set; }
        
        /// <summary>
        /// Empty fills every part with an empty object and sets the timeout pair to (1, 1).
        /// </summary>
        private PortParameters()
        {
            SerialPortParameters = SerialPortParameters.Empty;
            TcpParameters = TcpParameters.Empty;
            TimeOut = Tuple.Create(1, 1);
        }

        /// <summary>
        /// Unlike Empty, any argument left out stays null. Callers must not assume a non-null part
        /// unless they supplied it.
        /// </summary>
        public PortParameters(CommunicationType communicationType, Tuple<int, int> timeout = null, SerialPortParameters serialPortParameters = null, TcpParameters tcpParameters = null)
        {
            CommunicationType = communicationType;
            SerialPortParameters = serialPortParameters;
            TcpParameters = tcpParameters;
            TimeOut = timeout;
        }
    }
}
