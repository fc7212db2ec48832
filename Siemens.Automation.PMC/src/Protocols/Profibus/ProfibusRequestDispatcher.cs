/*
 * Keeps a static registry that lets several masters share one dispatcher per device reference.
 * Records are keyed by id and hold the dispatcher, a transaction id counter, the connection
 * reference and a list of reference numbers. Creating or looking up a record appends a new number
 * from one process-wide counter. Delete removes a number and, when the list becomes empty, closes
 * the dispatcher and drops the record. AddressCommandPair binds an address to the command whose
 * values are written there.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Protocols.Profibus
{
    public class AddressCommandPair
    {
        public IAddress Address { get; private set; }
        public ActionCommand Command { get; private set; }

        public AddressCommandPair(IAddress address, ActionCommand command)
        {
            Address = address;
            Command = command;
        }
    }

    public abstract class ProfibusRequestDispatcher
    {
        private static readonly Dictionary<string, ProfibusRequestDispatcherRercord> SDispatcherRecords = new Dictionary<string, ProfibusRequestDispatcherRercord>();
        /// <summary>
        /// Increments for every registration; after Int32.MaxValue it wraps to 0.
        /// </summary>
        private static int _sReferenceCounter = 0;

        public abstract ProfibusError DispatcherError { get; }

        public abstract bool Connected { get; }

        public abstract void BeginRequest(ProfibusRequest request);

        public abstract void EndRequest(IAsyncResult request);

        public abstract string Open();

        protected abstract void Close();

        #region Static methods

        /// <summary>
        /// On a hit, issues the next reference number, appends it to the record's list and returns
        /// the shared record; it returns null for an unknown id.
        /// </summary>
        protected static ProfibusRequestDispatcherRercord GetDispatcherRecord(string id)
        {
            if (SDispatcherRecords.ContainsKey(id))
            {
                _sReferenceCounter = (_sReferenceCounter < Int32.MaxValue) ? _sReferenceCounter + 1 : 0;
                ProfibusRequestDispatcherRercord rec = SDispatcherRecords[id];
                (rec.References as List<int>).Add(_sReferenceCounter);
                return rec;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Opens the connection only when the new dispatcher reports no error, otherwise
        /// ConnectionReference stays null. An id that is already registered falls through to
        /// GetDispatcherRecord, so the newDispatcher argument is then not stored.
        /// </summary>
        protected static ProfibusRequestDispatcherRercord CreateNewDispatcherRecord(string id, ProfibusRequestDispatcher newDispatcher)
        {
            if (!SDispatcherRecords.ContainsKey(id))
            {
                _sReferenceCounter = (_sReferenceCounter < Int32.MaxValue) ? _sReferenceCounter + 1 : 0;
                var rec = new ProfibusRequestDispatcherRercord
                    {
                        DeviceRerference = id,
                        Dispatcher = newDispatcher,
                        Counter = new TransactionIdCounter(id)
                    };
                if (rec.Dispatcher.DispatcherError.ErrorType == ProfibusErrorType.NoError)
                    rec.ConnectionReference = rec.Dispatcher.Open();
                (rec.References as List<int>).Add(_sReferenceCounter);
                SDispatcherRecords.Add(id, rec);
                return rec;
            }
            else
                return GetDispatcherRecord(id);
        }

        /// <summary>
        /// An unknown id or a number not in the list is ignored. Removing the last number closes
        /// the dispatcher and removes the record, so a later create builds a new one.
        /// </summary>
        public static void Delete(string dispatcherRecordId, int masterId)
        {
            if (SDispatcherRecords.ContainsKey(dispatcherRecordId) && (SDispatcherRecords[dispatcherRecordId].References as List<int>).Contains(masterId))
            {
                (SDispatcherRecords[dispatcherRecordId].References as List<int>).Remove(masterId);
                if ((SDispatcherRecords[dispatcherRecordId].References as List<int>).Count == 0)
                {
                    SDispatcherRecords[dispatcherRecordId].Dispatcher.Close();
                    SDispatcherRecords.Remove(dispatcherRecordId);
                }
            }
        }
        #endregion
    }

    public class ProfibusRequestDispatcherRercord
    {
        public ProfibusRequestDispatcher Dispatcher { get; set; }
        public TransactionIdCounter Counter { get; set; }
        public string DeviceRerference { get; set; }
        public string ConnectionReference { get; set; }
        /// <summary>
        /// The list is created once per record and has no setter; callers change it through this
        /// getter.
        /// </summary>
        public List<int> References
        {
            get { return m_References; }
        }
        private readonly List<int> m_References = new List<int>();
    }
}
