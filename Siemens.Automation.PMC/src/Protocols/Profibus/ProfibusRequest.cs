/*
 * Defines the request objects handed to the dispatcher. Each holds the connection reference,
 * transaction id, slot and dataset number, builds the XML to send through RequestXml, and names
 * its kind through RequestType. The abstract base doubles as an IAsyncResult: it starts, and
 * returns after Reset, as not completed with Success false, and Completed marks it done and
 * signals its wait handle. ResponseData and Success are set from outside and read by the master
 * after EndRequest.
 */
using System;
using System.Threading;
using Siemens.Automation.PMC.Protocols.Step7;

namespace Siemens.Automation.PMC.Protocols.Profibus
{
    /// <summary>
    /// Carries the bus address and API text into the connect XML; the transaction id is the fixed
    /// text "ConnectionRequest" and the slot and dataset are empty.
    /// </summary>
    internal class ProfibusConnectRequest : ProfibusRequest
    {
        private readonly string m_BusAddress;
        private readonly string m_Api;

        public ProfibusConnectRequest(string tciCommunicationReference, string busAddress, string api)
            : base(tciCommunicationReference, "ConnectionRequest", "", "")
        {
            m_BusAddress = busAddress;
            m_Api = api;
        }

        public override string RequestXml
        {
            get { return Siemens.Automation.PMC.Protocols.Step7.RequestXml.ConnectXml(TciCommunicationReference, m_BusAddress, m_Api); }
        }

        public override RequestType RequestType
        {
            get { return RequestType.Connect; }
        }
    }

    /// <summary>
    /// Mirrors the connect request, with the fixed text "DisconnectRequest" as its transaction id.
    /// </summary>
    internal class ProfibusDisconnectRequest : ProfibusRequest
    {
        private readonly string m_BusAddress;
        private readonly string m_Api;

        public ProfibusDisconnectRequest(string tciCommunicationReference, string busAddress, string api)
            : base(tciCommunicationReference, "DisconnectRequest", "", "")
        {
            m_BusAddress = busAddress;
            m_Api = api;
        }

        public override string RequestXml
        {
            get { return Siemens.Automation.PMC.Protocols.Step7.RequestXml.DisconnectXml(TciCommunicationReference, m_BusAddress, m_Api); }
        }

        public override RequestType RequestType
        {
            get { return RequestType.Disconnect; }
        }
    }

    /// <summary>
    /// Pairs a write and a read on the same slot and dataset. PreRequestXml writes
    /// PreRequestDataToWrite under PreTransactionId, and RequestXml reads the dataset under
    /// TransactionId.
    /// </summary>
    internal class ProfibusFlexibleAccessRequest : ProfibusRequest
    {
        private readonly string m_PreTransactionId;

        public ProfibusFlexibleAccessRequest(string tciCommunicationReference, string transactionId, string preTransactionId, string slotNumber, string datasetNumber, string preRequestDataToWrite)
            : base(tciCommunicationReference, transactionId, slotNumber, datasetNumber)
        {
            PreRequestDataToWrite = preRequestDataToWrite;
            m_PreTransactionId = preTransactionId;
        }

        public string PreRequestDataToWrite { get; protected set; }

        public override string RequestXml
        {
            get { return Siemens.Automation.PMC.Protocols.Step7.RequestXml.ReadXml(TciCommunicationReference, SlotNr, DatasetNumber); }
        }

        public override string PreRequestXml
        {
            get { return Siemens.Automation.PMC.Protocols.Step7.RequestXml.WriteXml(TciCommunicationReference, SlotNr, DatasetNumber, PreRequestDataToWrite); }
        }

        public override string PreTransactionId
        {
            get { return m_PreTransactionId; }
        }

        public override RequestType RequestType
        {
            get { return RequestType.Transaction_WriteRead; }
        }
    }

    /// <summary>
    /// Reads a whole dataset; the dispatcher is expected to put the result in ResponseData.
    /// </summary>
    public class ProfibusReadRequest : ProfibusRequest
    {
        public ProfibusReadRequest(string tciCommunicationReference, string transactionId, string slotNumber, string datasetNumber)
            : base(tciCommunicationReference, transactionId, slotNumber, datasetNumber)
        {
        }

        public override string RequestXml
        {
            get { return Siemens.Automation.PMC.Protocols.Step7.RequestXml.ReadXml(TciCommunicationReference, SlotNr, DatasetNumber); }
        }

        public override RequestType RequestType
        {
            get { return RequestType.Transaction_Read; }
        }
    }

    public abstract class ProfibusRequest : IAsyncResult
    {
        /// <summary>
        /// Manual-reset, starts unsignalled; it stays signalled after Completed until Reset is
        /// called.
        /// </summary>
        private readonly ManualResetEvent m_WaitHandle = new ManualResetEvent(false);
        private bool m_Completed;
        protected readonly string TciCommunicationReference;

        protected ProfibusRequest(string tciCommunicationReference, string transactionId, string slotNumber, string datasetNumber)
        {
            SlotNr = slotNumber;
            DatasetNumber = datasetNumber;
            TciCommunicationReference = tciCommunicationReference;
            TransactionId = transactionId;
            // Puts a new request into the not-completed, not-successful state.
            Reset();
            // Starts with no error on every field, so LastError is never null.
            LastError = new ProfibusError{ CommunicationError = ProfibusCommunicationErrorType.NoError, ErrorCode = "", ErrorType = ProfibusErrorType.NoError};
        }

        public abstract string RequestXml { get; }
        public string SlotNr { get; protected set; }
        public string DatasetNumber { get; protected set; }
        public string TransactionId { get; set; }
        public string ResponseData { get; set; }
        public bool Success { get; set; }
        public ProfibusError LastError { get; private set; }
        public abstract RequestType RequestType { get; }

        /// <summary>
        /// Only requests that set up a pre-write override this and PreTransactionId; on the others
        /// they throw.
        /// </summary>
        public virtual string PreRequestXml
        {
            get { throw new NotImplementedException(); }
        }

        public virtual string PreTransactionId
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Lets the same request object be sent again by clearing its completion and result.
        /// </summary>
        public void Reset()
        {
            m_WaitHandle.Reset();
            Success = false;
            m_Completed = false;
        }

        /// <summary>
        /// The flag is set before the handle is signalled, so a waiter that wakes sees IsCompleted
        /// as true.
        /// </summary>
        public void Completed()
        {
            m_Completed = true;
            m_WaitHandle.Set();
        }

        bool IAsyncResult.IsCompleted
        {
            get { return m_Completed; }
        }

        WaitHandle IAsyncResult.AsyncWaitHandle
        {
            get { return m_WaitHandle; }
        }

        object IAsyncResult.AsyncState
        {
            get { return null; }
        }

        bool IAsyncResult.CompletedSynchronously
        {
            get { return false; }
        }
    }

    /// <summary>
    /// DataToWrite is the full dataset image as hex text, four characters per register, as built by
    /// the master.
    /// </summary>
    internal class ProfibusWriteRequest : ProfibusRequest
    {
        public ProfibusWriteRequest(string tciCommunicationReference, string transactionId, string slotNumber, string datasetNumber, string dataToWrite)
            : base(tciCommunicationReference, transactionId, slotNumber, datasetNumber)
        {
            DataToWrite = dataToWrite;
        }

        public string DataToWrite { get; protected set; }

        public override string RequestXml
        {
            get { return Siemens.Automation.PMC.Protocols.Step7.RequestXml.WriteXml(TciCommunicationReference, SlotNr, DatasetNumber, DataToWrite); }
        }

        public override RequestType RequestType
        {
            get { return RequestType.Transaction_Write; }
        }
    }
}
