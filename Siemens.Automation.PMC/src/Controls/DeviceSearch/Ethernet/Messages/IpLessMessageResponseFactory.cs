namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages
{
    /// <summary>
    /// This factory creates a response message depending on op code.
    /// 
    /// PC-Station invokes "EthernetSearch" process with a broadcast, every
    /// CPU must give PC-Station the appropriate response message according to
    /// ethernet SearchDevice (S7-Project Guideline Ethernet Device Search)
    /// 
    /// For more information about "Device Search", see the file "CR2846-2003 E
    /// S7-Projektierrichtlinie Erreichtbarkeit von Geraeten im Ethernet v3 0 8.doc"
    /// </summary>
    public class IpLessMessageResponseFactory
    {
        /// <summary>
        /// Create a response message
        /// </summary>
        /// <param name="message">the request messages which binray data come from</param>
        /// <returns>a response message</returns>
        public static IpLessMessage Create(byte[] message)
        {
            // A null or empty buffer has no op code byte, so no message is built and null is
            // returned.
            if (message == null || message.Length == 0)
            {
                return null;
            }

            // The first byte is the op code; only response codes are recognised, so a request
            // echoed back on the broadcast also yields null.
            switch (message[0])
            {
                case OpCodes.DiscoverResponse:
                    return new IpLessDiscoverResponse(message);

                case OpCodes.QueryResponse:
                    return new IpLessQueryResponse(message);

                case OpCodes.ConfigureResponse:
                    return new IpLessConfigureResponse(message);
                    
                case OpCodes.IdentifyResponse:
                    return new IpLessIdentifyResponse(message);

                // Callers must handle null for unknown op codes rather than expect an exception.
                default:
                    return null;
            }
        }
    }
}
