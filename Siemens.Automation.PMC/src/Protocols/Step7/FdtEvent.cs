/*
 * Receives FDT communication callbacks and hands the latest parsed reply to a thread that is
 * waiting for it. Each callback parses the reply XML into a new ResponseXml under m_Lock, updates
 * the connection state and sets an AutoResetEvent. WaitForResponse polls that event while pumping
 * the Windows message loop, until a reply with the expected transaction id arrives or the time
 * runs out. The LastResponse* properties then read the stored reply under the same lock.
 */
using Interop.Fdt100;
using System.Threading;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Protocols.Step7
{
    public class FdtEvent
        : IFdtCommunicationEvents
    {
        private string m_CommunicationReference = "";
        private bool m_Connected = false;
        /// <summary>
        /// Set by OnAbort for the current reference and cleared only by the next connect response,
        /// so until then every reply reads as failed with the "abort" communication error.
        /// </summary>
        private bool m_Aborted = false;

        /// <summary>
        /// Only disconnect and transaction callbacks write this field; WaitForResponse matches on
        /// the stored reply's own TransactionId instead, so connect replies can be matched too.
        /// </summary>
        private string m_TransactionId; // last response id
        private ResponseXml m_ResponseXml;

        /// <summary>
        /// Signalled by every callback, including those for other transactions, so a waiter has to
        /// check the stored reply's id after waking.
        /// </summary>
        private readonly AutoResetEvent m_ResponseReceivedEvent = new AutoResetEvent(false);

        readonly object m_Lock = new object();

        public bool Connected => m_Connected;
        public string CommunicationReference => m_CommunicationReference;

        public AutoResetEvent ResponseReceivedEvent => m_ResponseReceivedEvent;
        public string TransactionId => m_TransactionId;

        /// <summary>
        /// True only when a reply is stored, no abort is pending and its error code is "00"; the
        /// empty placeholder left by a timed-out wait therefore yields false.
        /// </summary>
        public bool LastResponseState
        {
            get
            {
                lock (m_Lock)
                {
                    if (m_ResponseXml == null || m_Aborted)
                    {
                        return false;
                    }
                    return m_ResponseXml.Success;
                }
            }
        }

        /// <summary>
        /// Gives null rather than "" when the stored reply has no byte array, since
        /// ResponseXml.Data is set only for successful reads.
        /// </summary>
        public string LastResponseData
        {
            get
            {
                lock (m_Lock)
                {
                    if (m_ResponseXml == null)
                    {
                        return "";
                    }
                    return m_ResponseXml.Data;
                }
            }
        }

        /// <summary>
        /// A pending abort wins over anything the stored reply says; replies that are not
        /// communication errors give null here, which the caller's IsNullOrEmpty check treats like
        /// "".
        /// </summary>
        public string LastResponseCommunicationError
        {
            get
            {
                lock (m_Lock)
                {
                    if (m_Aborted)
                    {
                        return "abort";
                    }
                    if (m_ResponseXml == null)
                    {
                        return "";
                    }
                    return m_ResponseXml.CommunicationError;
                }
            }
        }

        public string LastResponseErrorCode
        {
            get
            {
                lock (m_Lock)
                {
                    if (m_ResponseXml == null)
                    {
                        return "";
                    }
                    return m_ResponseXml.ErrorCode;
                }
            }
        }

        public FdtEvent()
        {
            m_ResponseReceivedEvent.Reset();

            m_Connected = false;
            m_CommunicationReference = "";
        }

        /// <summary>
        /// Splits timeout into loopCount slices, e.g. 3000 gives 60 waits of 50 ms and 30 gives 30
        /// waits of 1 ms. A signal for another transaction uses up the event, and the loop keeps
        /// waiting through the remaining slices.
        /// </summary>
        public bool WaitForResponse(int timeout, string transactionId)
        {
            var loopCount = 60;

            // take care about some smaller timeouts 
            if (timeout < loopCount && timeout > 0)
            {
                loopCount = timeout;
            }

            for (var i = 0; i < loopCount; i++)
            {
                // make the events from the FDT-CommServer ready to use...
                Application.DoEvents();

                //wait
                if (m_ResponseReceivedEvent.WaitOne(timeout / loopCount))
                {
                    // is the right response?
                    lock (m_Lock)
                    {
                        // Only a reply carrying the id being waited for ends the wait; an older
                        // reply still stored after a wake-up is ignored.
                        if (m_ResponseXml != null && m_ResponseXml.TransactionId == transactionId)
                        {
                            m_ResponseReceivedEvent.Reset();
                            return true;
                        }
                    }
                }
            }

            // On timeout the stored reply is replaced by an empty one, so LastResponseState
            // becomes false and a stale reply can't pass as this transaction's result.
            lock (m_Lock)
            {
                m_ResponseXml = new ResponseXml();
                m_ResponseReceivedEvent.Reset();
            }
            return false;
        }

        #region Interop.FDT100.IFdtCommunicationEvents Members

        /// <summary>
        /// Aborts for other references are ignored; setting the event only wakes a waiter early,
        /// and the waiter still needs a matching transaction id to return true.
        /// </summary>
        void IFdtCommunicationEvents.OnAbort(string communicationReference)
        {
            if (communicationReference == CommunicationReference)
            {
                m_Connected = false;
                m_Aborted = true;
                m_ResponseReceivedEvent.Set();
            }
        }

        void IFdtCommunicationEvents.OnConnectResponse(string invokeId, string response)
        {
            lock (m_Lock)
            {
                m_ResponseXml = new ResponseXml();
                m_ResponseXml.Parse(invokeId, response);

                // Connected needs both a ConnectResponse element and error code "00"; an invalid
                // or communication-error reply leaves it false.
                m_Connected = (m_ResponseXml.ResponseType == ResponseType.Connect) && m_ResponseXml.Success;
                m_Aborted = false;
                // Open returns this reference, and Disconnect and OnAbort compare against it.
                m_CommunicationReference = m_ResponseXml.CommunicationReference;
                m_ResponseReceivedEvent.Set();
            }
        }

        void IFdtCommunicationEvents.OnDisconnectResponse(string invokeId, string response)
        {
            lock (m_Lock)
            {
                m_ResponseXml = new ResponseXml();
                m_ResponseXml.Parse(invokeId, response);

                m_TransactionId = invokeId;

                // The connection counts as closed whatever error code the disconnect reply
                // carries.
                m_Connected = false;
                m_ResponseReceivedEvent.Set();
            }
        }

        void IFdtCommunicationEvents.OnTransactionResponse(string invokeId, string response)
        {
            lock (m_Lock)
            {
                m_ResponseXml = new ResponseXml();
                m_ResponseXml.Parse(invokeId, response);

                m_TransactionId = invokeId;
                m_ResponseReceivedEvent.Set();
            }
        }

        #endregion
    }
}
