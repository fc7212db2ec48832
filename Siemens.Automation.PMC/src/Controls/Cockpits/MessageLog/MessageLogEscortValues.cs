/*
 * Holds an event's parameter values in order and reads or writes them as a block. On the wire the
 * block starts with one byte holding the total size, followed by each value's bytes. When parsing,
 * that leading byte is skipped, and each value's size comes from the event definition for the
 * given event ID. Add appends raw values one by one and returns the collection so calls can be
 * chained.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public class MessageLogEscortValues : IEnumerable<MessageLogEscortValue>
    {
        #region Private

        private readonly List<MessageLogEscortValue> m_Values = new List<MessageLogEscortValue>();

        #endregion

        #region Construction

        public MessageLogEscortValues()
        {
        }

        public MessageLogEscortValues(EventId eventId, byte[] content, int offset = 0)
        {
            var currentIndex = offset;

            // Skips the leading size byte that GetBinary writes; the sizes used below come from
            // the event definition instead.
            currentIndex += 1;

            var sizes = SnGEventFactory.GetEvent(eventId).GetSizesOfParameter();

            foreach (var size in sizes)
            {
                var value = new MessageLogEscortValue(content, currentIndex, size);
                this.m_Values.Add(value);
                // Advances by the value's actual length, which matches the requested size because
                // a short value is padded with zeros.
                currentIndex += value.GetSize();
            }
        }

        #endregion

        #region Properties

        public MessageLogEscortValue this[int index]
        {
            get { return this.m_Values[index]; }
        }

        #endregion

        #region IEnumerable<MessageLogEscortValue> members

        public IEnumerator<MessageLogEscortValue> GetEnumerator()
        {
            return this.m_Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Raw Value of the escort escape.
        /// </summary>
        public MessageLogEscortValues Add(byte[] value)
        {
            this.m_Values.Add(new MessageLogEscortValue(value));
            return this;
        }

        public IEnumerable<byte> GetBinary()
        {
            // The first byte is the sum of all value sizes cast to a byte. For example, values of
            // 4 and 2 bytes produce 6, then those 6 bytes, for 7 bytes in all.
            IEnumerable<byte> content = new byte[] { (byte)this.GetSize() };
            foreach (var value in this.m_Values)
            {
                content = content.Concat(value.GetBinary());
            }

            return content;
        }

        public int GetSize()
        {
            // With no values the size is 0, so GetBinary then writes a single zero byte.
            if (this.m_Values.Count == 0)
            {
                return 0;
            }

            return this.m_Values.Select(x => x.GetSize()).Sum();
        }

        #endregion
    }
}
