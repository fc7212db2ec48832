namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages
{
    /// <summary>
    /// <para>
    /// These constants are used as the op code between PC-Station and all CPU
    /// when PC-Station invokes "Device Search" according to S7-Project
    /// Guideline Ethernet Device Search.
    /// </para>
    /// <para>
    /// For more information about "Device Search", see the file "CR2846-2003 E
    /// S7-Projektierrichtlinie Erreichtbarkeit von Geraeten im Ethernet v3 0 8.doc".
    /// </para>
    /// </summary>
    public class OpCodes
    {
        /// <summary>
        /// Each request code pairs with exactly one response code; keep RequestForResponse and
        /// ResponseForRequest in step when adding a pair.
        /// </summary>
        public const byte DiscoverRequest = 0x31;
        public const byte DiscoverResponse = 0x32;
        public const byte QueryRequest = 0x35;
        public const byte QueryResponse = 0x36;

        public const byte ConfigureRequest = 0x42;
        public const byte ConfigureResponse = 0x43;

        public const byte IdentifyRequest = 0x49;
        public const byte IdentifyResponse = 0x69;

        /// <summary>
        /// Reboot has no response code, so neither mapping method accepts it and both throw for it.
        /// </summary>
        public const byte RebootRequest = 0x44;

        /// <summary>
        /// Maps a received response code back to the request that caused it; any unpaired code,
        /// including RebootRequest, throws ArgumentOutOfRangeException.
        /// </summary>
        public static byte RequestForResponse(byte responseCode)
        {
            switch (responseCode)
            {
                case QueryResponse: return QueryRequest;
                case DiscoverResponse: return DiscoverRequest;
                case ConfigureResponse: return ConfigureRequest;
                case IdentifyResponse: return IdentifyRequest;
                default: throw new System.ArgumentOutOfRangeException("responseCode");
            }
        }

        /// <summary>
        /// Inverse of RequestForResponse; throws for RebootRequest and any unknown code.
        /// </summary>
        public static byte ResponseForRequest(byte requestCode)
        {
            switch (requestCode)
            {
                case QueryRequest: return QueryResponse;
                case DiscoverRequest: return DiscoverResponse;
                case ConfigureRequest: return ConfigureResponse;
                case IdentifyRequest: return IdentifyResponse;
                default: throw new System.ArgumentOutOfRangeException("requestCode");
            }            
        }
    }
}
