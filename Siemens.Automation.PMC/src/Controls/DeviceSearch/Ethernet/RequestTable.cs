/*
 * Tracks sent requests awaiting replies, keyed by target MAC address and operation code, so that
 * PollingCycle can match each reply to its request, expire overdue ones and cancel by pathway.
 * Adding a request whose key is already present keeps the stored request and merges the new
 * pathway flags into it. Get maps a reply back to its request's key, keeps discover requests after
 * a match so that replies from many devices can find them, and removes every other matched
 * request. The class does no locking of its own.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet
{
    using System.Collections.Generic;
    using System.Linq;

    using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages;

    public class RequestTable
    {
        /// <summary>
        /// Operation code under which discover requests are stored; Get looks them up with it for
        /// any discover reply.
        /// </summary>
        private const byte DiscoverRequestOpCode = 49;

        protected Dictionary<RequestTableKey, Request> m_RequestDictionary;

        public RequestTable()
        {
            this.m_RequestDictionary = new Dictionary<RequestTableKey, Request>();
        }

        public void Add(Request request)
        {
            // A null request is ignored rather than rejected.
            if (request == null)
            {
                return;
            }

            var key = new RequestTableKey(request.IpLessMessage.MacAddress, request.IpLessMessage.OpCode);
            // Example: a stored Discover request and a new Configure request with the same MAC and
            // operation code leave one entry with pathway Discover | Configure, keeping the first
            // request's message and deadline.
            if (this.m_RequestDictionary.ContainsKey(key))
            {
                if (!m_RequestDictionary[key].RequestPathway.HasFlag(request.RequestPathway))
                {
                    m_RequestDictionary[key].RequestPathway = m_RequestDictionary[key].RequestPathway
                                                              | request.RequestPathway;
                }
            }
            else
            {
                this.m_RequestDictionary[key] = request;
            }
        }

        public void Cancel(RequestPathway pathway)
        {
            // Cancelling both pathways drops every entry.
            if (pathway == (RequestPathway.Configure | RequestPathway.Discover))
            {
                this.m_RequestDictionary.Clear();
            }
            else
            {
                // An index loop with ElementAt is used instead of foreach, because removing from a
                // Dictionary during foreach throws.
                for (var i = this.m_RequestDictionary.Count - 1; i >= 0; i--)
                {
                    var pair = this.m_RequestDictionary.ElementAt(i);
                    // Only an entry whose pathway is exactly the cancelled one is removed.
                    if (pair.Value.RequestPathway == pathway)
                    {
                        this.m_RequestDictionary.Remove(pair.Key);
                    }

                    // Example: an entry with Discover | Configure, cancelled for Discover, stays
                    // with just Configure.
                    if (pair.Value.RequestPathway.HasFlag(pathway))
                    {
                        pair.Value.RequestPathway = pair.Value.RequestPathway ^ pathway;
                    }
                }
            }
        }

        /// <summary>
        /// Removes and returns every request whose deadline is earlier than timeStamp; one whose
        /// deadline equals timeStamp survives this pass. The list is empty when nothing expired.
        /// </summary>
        public IEnumerable<Request> Refresh(long timeStamp)
        {
            var expiredList = new List<Request>();

            for (var i = this.m_RequestDictionary.Count - 1; i >= 0; i--)
            {
                var pair = this.m_RequestDictionary.ElementAt(i);
                if (pair.Value.ValidUntilMillisecs < timeStamp)
                {
                    this.m_RequestDictionary.Remove(pair.Key);
                    expiredList.Add(pair.Value);
                }
            }

            return expiredList;
        }

        /// <summary>
        /// Get Request for the response and removes it.
        /// </summary>
        /// <param name="response">Response to look for.</param>
        /// <returns>Request object.</returns>
        public Request Get(IpLessMessage response)
        {
            // Discover Request stays in the table.
            // Discover Requests should be broadcast (ff:ff:ff:ff:ff:ff) no matter the real MacAddress.
            var key = response.IsDiscoverResponse() ? new RequestTableKey(IpLessDiscoverRequest.BroadCastMacAddress, DiscoverRequestOpCode) : new RequestTableKey(response.MacAddress, OpCodes.RequestForResponse(response.OpCode));            Request request;

            // When no entry matches, request stays null and null is returned.
            m_RequestDictionary.TryGetValue(key, out request);

            // Removing the matched non-discover request means a repeated reply is not matched a
            // second time.
            if (request != null && !request.IpLessMessage.IsDiscoverRequest())
            {
                m_RequestDictionary.Remove(key);
            }

            return request;
        }

        /// <summary>
        /// True only if some entry's pathway includes every flag of requestPathway.
        /// </summary>
        public bool Contains(RequestPathway requestPathway)
        {
            return m_RequestDictionary.Values.Any(x => x.RequestPathway.HasFlag(requestPathway));
        }

        /// <summary>
        /// PollingCycle uses this to hold back a query while another query is outstanding.
        /// </summary>
        public bool Contains(byte opCode)
        {
            return m_RequestDictionary.Values.Any(x => x.IpLessMessage.OpCode == opCode);
        }

        /// <summary>
        /// MAC bytes and operation code, compared by content so that separate arrays with the same
        /// bytes give the same key.
        /// </summary>
        protected class RequestTableKey
        {
            private readonly byte[] m_MacAddress;

            private readonly byte m_OpCode;

            public RequestTableKey(byte[] macAddress, byte opCode)
            {
                this.m_MacAddress = macAddress;
                this.m_OpCode = opCode;
            }

            public bool Equals(RequestTableKey other)
            {
                return this.m_MacAddress.SequenceEqual(other.m_MacAddress) && this.m_OpCode == other.m_OpCode;
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }

                if (ReferenceEquals(this, obj))
                {
                    return true;
                }

                if (obj.GetType() != this.GetType())
                {
                    return false;
                }

                return this.Equals((RequestTableKey)obj);
            }

            /// <summary>
            /// Folds all MAC bytes into one byte with XOR, multiplies by 397 and XORs with the
            /// opcode; equal keys always get equal hashes. Example: MAC bytes 01 02 03 fold to 00,
            /// leaving just the opcode's hash.
            /// </summary>
            public override int GetHashCode()
            {
                unchecked
                {
                    return ((m_MacAddress != null ? m_MacAddress.Aggregate((result, x) => (byte)(result ^ x)) : 0) * 397)
                            ^ m_OpCode.GetHashCode();
                }
            }
        }
    }

}
