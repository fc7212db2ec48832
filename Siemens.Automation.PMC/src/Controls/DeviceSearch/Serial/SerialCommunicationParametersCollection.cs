/*
 * Remembers up to five serial parameter sets, each stamped with the time it was last added, and
 * drops the oldest stamp when a sixth is added. Add, Contains, Clear, enumeration and WriteXml all
 * take one static lock, so they are serialized across every instance, not just one. ReadXml does
 * not take the lock. The XML form is a flat sequence of pairs: a parameters string followed by its
 * time as DateTime.ToBinary text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    [System.Configuration.SettingsSerializeAsAttribute(System.Configuration.SettingsSerializeAs.Xml)]
    public class SerialCommunicationParametersCollection : IEnumerable<SerialCommunicationParameters>, IXmlSerializable
    {
        /// <summary>
        /// Keys use the equality of SerialCommunicationParameters; the value is the last time the
        /// key was added or read back.
        /// </summary>
        private readonly Dictionary<SerialCommunicationParameters, DateTime> m_SerialCommunicationParameters = new Dictionary<SerialCommunicationParameters, DateTime>();
        private const int MaximumElementCount = 5;
        /// <summary>
        /// Static, so a single lock is shared by all collections.
        /// </summary>
        private static readonly object SLocker = new object();

        public void Add(SerialCommunicationParameters parameters)
        {
            lock (SLocker)
            {
                // Eviction runs before the insert, even when the key is already present. Re-adding
                // an existing entry to a full set therefore still drops the oldest one, possibly
                // the same key, leaving four entries with the re-added one refreshed.
                if (m_SerialCommunicationParameters.Count >= MaximumElementCount)
                {
                    var oldestParameters = m_SerialCommunicationParameters.OrderBy(x => x.Value).Select(x => x.Key).First();
                    m_SerialCommunicationParameters.Remove(oldestParameters);
                }
                // The indexer inserts a new key or refreshes the stamp of an existing one.
                m_SerialCommunicationParameters[parameters] = DateTime.Now;
            }
        }

        public bool Contains(SerialCommunicationParameters parameters)
        {
            lock (SLocker)
            {
                return m_SerialCommunicationParameters.ContainsKey(parameters);
            }
        }

        public void Clear()
        {
            lock (SLocker)
            {
                m_SerialCommunicationParameters.Clear();
            }
        }

        public IEnumerator<SerialCommunicationParameters> GetEnumerator()
        {
            lock (SLocker)
            {
                // Returns an enumerator over a copy, so an enumeration in progress is unaffected
                // by later Add or Clear calls.
                var keys = new List<SerialCommunicationParameters>();
                keys.AddRange(m_SerialCommunicationParameters.Keys);
                return keys.GetEnumerator();
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the wrapper element itself. It adds pairs into the existing entries without
        /// clearing them, and the five-entry limit is not applied here.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // An empty element holds no pairs; it is consumed so the reader moves past it.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            if (reader.IsStartElement("SerialCommunicationParametersCollection"))
            {
                reader.Read();
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    // Any malformed pair stops reading. Pairs read before it are kept.
                    try
                    {
                        reader.ReadStartElement("SerialCommunicationParameters");
                        var parameters = reader.ReadString();
                        reader.ReadEndElement();
                        reader.ReadStartElement("FoundDateTime");
                        var binaryTime = long.Parse(reader.ReadString());
                        reader.ReadEndElement();
                        // FromBinary restores the DateTime together with the Kind saved by
                        // ToBinary.
                        m_SerialCommunicationParameters[SerialCommunicationParameters.CreateFromXmlNode(parameters)] = DateTime.FromBinary(binaryTime);
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
                // After a break the reader may be in the middle of a pair, so the end tag is
                // consumed only if the reader is on one.
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes only the pairs, with no wrapper element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            lock (SLocker)
            {
                foreach (var entry in m_SerialCommunicationParameters)
                {
                    writer.WriteElementString("SerialCommunicationParameters", entry.Key.ToString());
                    writer.WriteElementString("FoundDateTime", entry.Value.ToBinary().ToString(CultureInfo.InvariantCulture));
                }
            }
        }
        #endregion
    }
}
