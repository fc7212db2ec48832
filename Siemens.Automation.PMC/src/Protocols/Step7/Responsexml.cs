/*
 * Turns one XML reply from the FDT communication server into flat string properties. Parse looks
 * for the reply element by local name in a fixed order: connect, disconnect, write, read,
 * communication error. The first element found sets ResponseType and decides which attributes are
 * read. An attribute that is missing becomes "". Success is derived from the error code alone, so
 * a new instance or a reply that carries only a communication error counts as failed.
 */
using System.Linq;
using System.Xml.Linq;


namespace Siemens.Automation.PMC.Protocols.Step7
{
    public class ResponseXml
    {
        private const string CONNECT_RESPONSE           = "ConnectResponse";
        private const string DISCONNECT_RESPONSE        = "DisconnectResponse";
        private const string WRITE_RESPONSE             = "WriteResponse";
        private const string READ_RESPONSE              = "ReadResponse";
        private const string COMMUNICATION_DATA         = "CommunicationData";
        private const string COMMUNICATION_ERROR        = "CommunicationError";

        private const string API_ATTRIBUTE                  = "api";
        private const string BUS_ADDRESS_ATTRIBUTE          = "busAddress";
        private const string SLOT_ATTRIBUTE                 = "slot";
        private const string INDEX_ATTRIBUTE                = "index";
        private const string COMMUNICATION_REFERENCE_ATTRIBUTE = "communicationReference";
        private const string ERROR_CODE_ATTRIBUTE           = "errorCode";
        private const string BYTE_ARRAY_ATTRIBUTE           = "byteArray";
        private const string COMMUNICATION_ERROR_ATTRIBUTE  = "communicationError";
        private const string TAG_ATTRIBUTE                  = "tag";
        /// <summary>
        /// Success compares against this exact text, so an error code of "0" or "000" counts as a
        /// failure.
        /// </summary>
        private const string NO_ERROR_CODE                  = "00";

        private const string READ_ONLY_DATASET              = "80b000";

        /// <summary>
        /// Stays NoResponse after Parse when none of the five reply elements is present.
        /// </summary>
        public ResponseType ResponseType { get; private set; }
        public string Api { get; private set; }
        public string BusAddress { get; private set; }
        public string Slot { get; private set; }
        public string Index { get; private set; }
        public string CommunicationReference { get; private set; }
        public string ErrorCode { get; private set; }
        /// <summary>
        /// Set from the invoke id passed to Parse, even when the XML can't be read, so
        /// WaitForResponse can still match a broken reply to its request.
        /// </summary>
        public string TransactionId { get; private set; }
        /// <summary>
        /// Null unless a read reply with error code "00" contains a CommunicationData element.
        /// </summary>
        public string Data { get; private set; }
        /// <summary>
        /// Set only from a CommunicationError element; every other reply type leaves it null.
        /// </summary>
        public string CommunicationError { get; private set; }
        public string Tag { get; private set; }

        public bool Success 
        {
            get { return ErrorCode == NO_ERROR_CODE; }
        }

        /// <summary>
        /// ErrorCode starts as "", so an instance that was never parsed reports Success false;
        /// FdtEvent relies on this for its timeout placeholder.
        /// </summary>
        public ResponseXml()
        {
            ErrorCode = "";
            ResponseType = ResponseType.NoResponse;
        }

        /// <summary>
        /// Returns the same instance so calls can be chained; the FdtEvent callbacks ignore the
        /// return value.
        /// </summary>
        public ResponseXml Parse(string transactionId, string response)
        {
            TransactionId = transactionId;
            try
            {
                // XDocument.Parse throws on malformed or null text, and the catch below turns that
                // into ResponseType.Invalid with ErrorCode still "".
                XDocument doc = XDocument.Parse(response);
                
                // first, try to determine the response type...
                var responseRoot = doc.Descendants().FirstOrDefault(x => x.Name.LocalName == CONNECT_RESPONSE);
                if (responseRoot != null)
                {
                    ParseDefault(responseRoot);
                    ParseConnectDisconnect(responseRoot);
                    ResponseType = ResponseType.Connect;
                    return this;
                }
                
                responseRoot = doc.Descendants().FirstOrDefault(x => x.Name.LocalName == DISCONNECT_RESPONSE);
                if (responseRoot != null)
                {
                    ParseDefault(responseRoot);
                    ParseConnectDisconnect(responseRoot);
                    ResponseType = ResponseType.Disconnect;
                    return this;                    
                }

                responseRoot = doc.Descendants().FirstOrDefault(x => x.Name.LocalName == WRITE_RESPONSE);
                if (responseRoot != null)
                {
                    ParseDefault(responseRoot);
                    ParseReadWrite(responseRoot);
                    ResponseType = ResponseType.Write;
                    return this;
                }

                responseRoot = doc.Descendants().FirstOrDefault(x => x.Name.LocalName == READ_RESPONSE);
                if (responseRoot != null)
                {
                    ParseDefault(responseRoot);
                    ParseReadWrite(responseRoot);
                    // Data is read only when the error code is "00"; a read reply with errorCode
                    // "80c200" leaves Data null.
                    if (Success)
                    {
                        ParseData(responseRoot);
                    }
                    ResponseType = ResponseType.Read;
                    return this;
                }

                // ParseDefault is skipped here, so ErrorCode stays "" and Success is false, while
                // FdtEvent reports the communicationError text.
                responseRoot = doc.Descendants().FirstOrDefault(x => x.Name.LocalName == COMMUNICATION_ERROR);
                if (responseRoot != null)
                {
                    ParseCommunicationError(responseRoot);
                    ResponseType = ResponseType.Error;
                    return this;
                }
            }
            catch
            {
                // Any exception lands here, mainly from XDocument.Parse; the transaction id set
                // before the try is kept.
                ResponseType = ResponseType.Invalid;
            }
            // Also reached when no known element exists, in which case ResponseType remains
            // NoResponse.
            return this;
        }
        
        private void ParseCommunicationError(XElement responseElement)
        {
            CommunicationError = GetAttribute(responseElement, COMMUNICATION_ERROR_ATTRIBUTE);
            Tag = GetAttribute(responseElement, TAG_ATTRIBUTE);           
        }
        
        private void ParseData(XElement responseElement)
        {
            // Takes the first CommunicationData element at any depth below the read reply; without
            // one, Data stays null.
            var communicationDataElement = responseElement.Descendants().FirstOrDefault(x => x.Name.LocalName == COMMUNICATION_DATA);
            if (communicationDataElement != null)
            {
                Data = GetAttribute(communicationDataElement, BYTE_ARRAY_ATTRIBUTE);
            }
                
        }

        private void ParseConnectDisconnect(XElement responseElement)
        {
            Api = GetAttribute(responseElement, API_ATTRIBUTE);
            BusAddress = GetAttribute(responseElement, BUS_ADDRESS_ATTRIBUTE);            
        }

        private void ParseReadWrite(XElement responseElement)
        {
            Slot = GetAttribute(responseElement, SLOT_ATTRIBUTE);
            Index = GetAttribute(responseElement, INDEX_ATTRIBUTE);
        }

        private void ParseDefault(XElement responseElement)
        {
            CommunicationReference = GetAttribute(responseElement, COMMUNICATION_REFERENCE_ATTRIBUTE);
            ErrorCode = GetAttribute(responseElement, ERROR_CODE_ATTRIBUTE);
        }

        /// <summary>
        /// Matches the attribute by local name, ignoring any namespace, and returns "" when it is
        /// absent; a missing errorCode therefore gives "" and Success false.
        /// </summary>
        private string GetAttribute(XElement element, string attributeName)
        {
            XAttribute attribute = element.Attributes().FirstOrDefault(x => x.Name.LocalName == attributeName);
            if (attribute == null)
            {
                return "";
            }
            return attribute.Value;
        }


    }
}
