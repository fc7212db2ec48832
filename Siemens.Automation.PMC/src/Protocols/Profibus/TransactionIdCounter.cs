// ReSharper disable once CheckNamespace
namespace Siemens.Automation.PMC.Protocols.Profibus {

    /// <summary>
    /// Hands out ids made of a fixed prefix and a counter, with the counter update done under a
    /// lock so concurrent callers get distinct values.
    /// </summary>
    public class TransactionIdCounter {
        readonly string m_Identifier;
        readonly object m_Lock = new object();
        int m_CurrentTransactionId;

        public TransactionIdCounter(string identifer) {
            m_CurrentTransactionId = 0;
            m_Identifier = identifer;
        }

        /// <summary>
        /// Counts from 1. When the counter reaches int.MaxValue it is reset, so the next id ends in
        /// 1 again. Example: prefix "tx" gives "tx1", then "tx2".
        /// </summary>
        public string GetNextId() {
            lock (m_Lock) {
                if (m_CurrentTransactionId == int.MaxValue) {
                    m_CurrentTransactionId = 0;    
                }
                m_CurrentTransactionId++;
                return m_Identifier + m_CurrentTransactionId;
            }
        }
    }
}
