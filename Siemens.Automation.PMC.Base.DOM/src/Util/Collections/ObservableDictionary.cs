using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Util.Collections
{
    /// <summary>
    /// This class implements an ObservableDictionary which raises events when any change effects the dictionary
    /// </summary>
    public class ObservableDictionary<TKey, TValue> : IDictionary<TKey, TValue>,
                                                      IDictionary, IXmlSerializable
    {
        /// <summary>
        /// Name of the element tag 'Dictionary'
        /// </summary>
        private const string XmlElementNameDictionary = "Dictionary";
        /// <summary>
        /// Name of the element tag 'Item'
        /// </summary>
        private const string XmlElementNameItem = "Item";
        /// <summary>
        /// Name of the element tag 'Key'
        /// </summary>
        private const string XmlElementNameKey = "Key";
        /// <summary>
        /// Name of the element tag 'Value'
        /// </summary>
        private const string XmlElementNameValue = "Value";
        /// <summary>
        /// Event which raises before the collection will be changed
        /// </summary>
        private EventHandler<DictionaryChangeEventArgs> m_CollectionChanging = null;
        /// <summary>
        /// Event which raises after the collection has been changed
        /// </summary>
        private EventHandler<DictionaryChangeEventArgs> m_CollectionChanged = null;
        /// <summary>
        /// data of the collection
        /// </summary>
        private Dictionary<TKey, TValue> encapsulatedDictionary = new Dictionary<TKey, TValue>();
        /// <summary>
        /// object for thread savety
        /// </summary>
        private readonly object syncRoot = new object();
        /// <summary>
        /// Zero means CollectionChanged fires on every successful Add; a positive value means it
        /// fires only when Add brings Count to exactly this size, for example 5 fires once, on the
        /// fifth entry.
        /// </summary>
        private int fireEventAtSize = 0;

        /// <summary>
        /// Event which raises before the collection will be changed
        /// </summary>
        public event EventHandler<DictionaryChangeEventArgs> CollectionChanging
        {
            // The accessors lock on this instance rather than on syncRoot, so subscribing does not
            // wait for a running change, and a handler can subscribe from inside an event.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_CollectionChanging += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_CollectionChanging -= value;
            }
        }
        /// <summary>
        /// Event which raises after the collection has been changed
        /// </summary>
        public event EventHandler<DictionaryChangeEventArgs> CollectionChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_CollectionChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_CollectionChanged -= value;
            }
        }

        public ObservableDictionary()
        {

        }

        /// <summary>
        /// FireEventSize sets the Count at which Add raises CollectionChanged; it does not affect
        /// Remove, Clear or the indexer.
        /// </summary>
        public ObservableDictionary(int FireEventSize)
        {
            this.fireEventAtSize = FireEventSize;
        }
     

        /// <summary>
        /// This method adds a new item to the collection
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            DictionaryChangeEventArgs ev;

            // Both events are raised while syncRoot is held, so handlers run inside the lock and
            // another thread touching this dictionary from a handler will wait.
            lock (syncRoot)
            {
                // The args carry only the new value, not the key, so listeners cannot tell which
                // key is being added.
                ev = new DictionaryChangeEventArgs(ChangeTypeEnum.Add,
                                             null,
                                             value);

                //fire event (before change)
                EventHandler<DictionaryChangeEventArgs> changing = m_CollectionChanging;
                if (changing != null)
                {
                    // CollectionChanging is raised even when the key already exists, in which case
                    // the add is then silently skipped and CollectionChanged is not raised.
                    changing(this, ev);
                    // A cancelling listener makes the whole Add throw instead of returning
                    // quietly, so callers must expect an exception.
                    if (ev.Cancel) throw new Exception("A listener of this collection has denied the change action");
                }

                // A duplicate key is ignored rather than throwing, unlike Dictionary.Add.
                if (!encapsulatedDictionary.ContainsKey(key))
                {
                    //change data
                    encapsulatedDictionary.Add(key, value);

                    //fire event (after change)
                    EventHandler<DictionaryChangeEventArgs> changed = m_CollectionChanged;
                    if (changed != null && Values.Count == fireEventAtSize ||
                        changed != null && fireEventAtSize == 0)//0 cause raising event each new value
                        changed(this, ev);
                }
            }
        }

        /// <summary>
        /// Determines whether the IDictionary contains an element with the specified key.
        /// </summary>
        public bool ContainsKey(TKey key)
        {
            lock (syncRoot)
            {
                return encapsulatedDictionary.ContainsKey(key);
            }
        }

        /// <summary>
        /// Gets the keys of the IDictionary.
        /// <see cref="System.Collections.IDictionary.Keys"/>
        /// </summary>
        public ICollection<TKey> Keys
        {
            get
            {
                lock (syncRoot)
                {
                    // The live key collection of the inner dictionary is returned, so enumerating
                    // it after the lock is released is not protected by syncRoot.
                    return encapsulatedDictionary.Keys;
                }
            }
        }

        /// <summary>
        /// Removes the element with the specified key from the IDictionary.
        /// </summary>
        public bool Remove(TKey key)
        {
            DictionaryChangeEventArgs ev;
            bool retVal;

            lock (syncRoot)
            {
                // The old value is read only when the key exists, so removing a missing key
                // returns false.
                ev = new DictionaryChangeEventArgs(ChangeTypeEnum.Remove,
                                           ContainsKey(key) ? (object)this[key] : null,
                                           null);

                //fire event (before change)
                if (m_CollectionChanging != null && ContainsKey(key))
                {
                    m_CollectionChanging(this, ev);
                    if (ev.Cancel) throw new Exception("A listener of this collection has denied the change action");
                }

                //change data
                retVal = encapsulatedDictionary.Remove(key);

                //fire event (after change)
                if (m_CollectionChanged != null && retVal)
                    m_CollectionChanged(this, ev);

                return retVal;
            }
        }

        /// <summary>
        /// Returns the value associated with the specified key
        /// </summary>
        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (syncRoot)
            {
                return encapsulatedDictionary.TryGetValue(key, out value);
            }

        }

        /// <summary>
        /// Gets the values of the IDictionary.
        /// </summary>
        public ICollection<TValue> Values
        {
            get
            {
                lock (syncRoot)
                {
                    return encapsulatedDictionary.Values;
                }
            }
        }

        /// <summary>
        /// Gets and sets the value associated with the specified key
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                lock (syncRoot)
                {
                    // The lock is reentrant, so calling ContainsKey while holding syncRoot does
                    // not deadlock.
                    if (ContainsKey(key))
                    {
                        return encapsulatedDictionary[key];
                    }
                    else
                    {
                        throw new Exception("no element with " + key.ToString() + " inside the collection");
                    }
                }
            }

            set
            {
                DictionaryChangeEventArgs ev;

                lock (syncRoot)
                {
                    // The args are built before any listener runs, so CollectionChanged always
                    // receives them.
                    ev = ContainsKey(key)
                        ? new DictionaryChangeEventArgs(ChangeTypeEnum.Change, this[key], value)
                        : new DictionaryChangeEventArgs(ChangeTypeEnum.Add, null, value);

                    if (m_CollectionChanging != null)
                    {
                        // An existing key yields a Change event carrying the old and new value; a
                        // new key yields an Add event with no old value.
                        if (ContainsKey(key))
                            ev = new DictionaryChangeEventArgs(ChangeTypeEnum.Change,
                                                            this[key],
                                                            value);
                        else
                            ev = new DictionaryChangeEventArgs(ChangeTypeEnum.Add,
                                                            null,
                                                            value);


                        //fire event (before change)
                        m_CollectionChanging(this, ev);
                        if (ev.Cancel) throw new Exception("A listener of this collection has denied the change action");
                    }

                    // The indexer replaces any existing value, so it never throws on duplicates
                    // the way the object-keyed Add can.
                    encapsulatedDictionary[key] = value;

                    //fire event (after change)
                    if (m_CollectionChanged != null)
                        m_CollectionChanged(this, ev);
                }
            }
        }
        /// <summary>
        /// Adds an item to the ICollection.
        /// </summary>
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            // Add re-enters syncRoot, which is allowed because Monitor locks are reentrant on the
            // same thread.
            lock (syncRoot)
            {
                Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Removes all items from the collection
        /// </summary>
        public void Clear()
        {
            DictionaryChangeEventArgs ev;
            lock (syncRoot)
            {
                ev = new DictionaryChangeEventArgs(ChangeTypeEnum.Clear,
                                                   null,
                                                   null);

                //fire event (before change)
                if (m_CollectionChanging != null)
                {
                    m_CollectionChanging(this, ev);
                    if (ev.Cancel) throw new Exception("A listener of this collection has denied the change action");
                }

                //change data
                encapsulatedDictionary.Clear();

                //fire event (after change)
                if (m_CollectionChanged != null)
                    m_CollectionChanged(this, ev);
            }
        }

        /// <summary>
        /// Determines whether the ObservableCollection contains a specific value.
        /// </summary>
        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            lock (syncRoot)
            {
                // Both the key and the value in item are compared.
                TValue value;
                return encapsulatedDictionary.TryGetValue(item.Key, out value) &&
                       EqualityComparer<TValue>.Default.Equals(value, item.Value);
            }
        }

        /// <summary>
        /// Copies the elements of the ICollection to an Array, starting at a particular Array index.
        /// </summary>
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Gets the number of elements contained in the ICollection.
        /// </summary>
        public int Count
        {
            get
            {
                lock (syncRoot)
                {
                    return encapsulatedDictionary.Count;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the IDictionary is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the ICollection.
        /// </summary>
        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            lock (syncRoot)
            {
                // This overload removes only when the value matches and raises the usual events.
                return Contains(item) && Remove(item.Key);
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            lock (syncRoot)
            {
                // The enumerator is created inside the lock but used after it is released, so a
                // concurrent change can make enumeration throw.
                return (IEnumerator<KeyValuePair<TKey, TValue>>)this.encapsulatedDictionary.GetEnumerator();
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            lock (syncRoot)
            {
                return (IEnumerator)this.encapsulatedDictionary.GetEnumerator();
            }
        }

        /// <summary>
        /// Adds an element with the provided key and value to the IDictionary.
        /// </summary>
        public void Add(object key, object value)
        {
            // The object-keyed Add and Remove below change the inner dictionary directly and raise
            // neither CollectionChanging nor CollectionChanged; the object-keyed indexer raises them.
            lock (syncRoot)
            {
                // A null key fails the type test and is reported as an invalid key type.
                if (key is TKey)
                    if (value is TValue)
                        encapsulatedDictionary.Add((TKey)key, (TValue)value);
                    else
                        throw new ArgumentException("Invalid value type!");
                else
                    throw new ArgumentException("Invalid key type!");
            }
        }

        /// <summary>
        /// Determines whether the IDictionary contains an element with the specified key.
        /// </summary>
        public bool Contains(object key)
        {
            lock (syncRoot)
            {
                if (key is TKey)
                    return encapsulatedDictionary.ContainsKey((TKey)key);
                else
                    throw new ArgumentException("Invalid key type!");
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            lock (syncRoot)
            {
                return (IDictionaryEnumerator)this.encapsulatedDictionary.GetEnumerator();
            }
        }

        /// <summary>
        /// Gets a value indicating whether the IDictionary has a fixed size.
        /// </summary>
        public bool IsFixedSize
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the keys of the IDictionary.
        /// </summary>
        ICollection IDictionary.Keys
        {
            get
            {
                lock (syncRoot)
                {
                    return encapsulatedDictionary.Keys;
                }
            }
        }

        /// <summary>
        /// Removes the element with the specified key from the IDictionary.
        /// </summary>
        public void Remove(object key)
        {
            lock (syncRoot)
            {
                if (key is TKey)
                    encapsulatedDictionary.Remove((TKey)key);
                else
                    throw new ArgumentException("Invalid key type!");
            }
        }

        /// <summary>
        /// Gets the values of the IDictionary.
        /// </summary>
        ICollection IDictionary.Values
        {
            get
            {
                lock (syncRoot)
                {
                    return encapsulatedDictionary.Values;
                }
            }
        }

        /// <summary>
        ///Gets and sets the value associated with the specified key
        /// </summary>
        public object this[object key]
        {
            get
            {
                lock (syncRoot)
                {
                    if (key is TKey)
                        return encapsulatedDictionary[(TKey)key];
                    else
                        throw new ArgumentException("Invalid key type!");
                }
            }

            set
            {
                lock (syncRoot)
                {
                    if (key is TKey)
                        if (value is TValue)
                            this[(TKey)key] = (TValue)value;
                        else
                            throw new ArgumentException("Invalid value type!");
                    else
                        throw new ArgumentException("Invalid key type!");
                }
            }
        }

        /// <summary>
        /// Copies the elements of the ICollection to an Array, starting at a particular Array index.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            lock (syncRoot)
            {
                try
                {
                    // Only keys are copied into the array, not key/value pairs; index is advanced
                    // one slot per key.
                    foreach (TKey key in this.Keys)
                    {
                        array.SetValue(key, index);
                        index++;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is rethrown as a plain Exception carrying only the message, so
                    // the original type and stack are lost.
                    throw new Exception(ex.Message);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether access to the ICollection is synchronized (thread safe).
        /// </summary>
        public bool IsSynchronized
        {
            get { return true; }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the ICollection.
        /// </summary>
        public object SyncRoot
        {
            get { return syncRoot; }
        }

        /// <summary>
        /// Writes an given ObservableDictionary object to an XmlWriter.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter w)
        {
            // Serializers are built for TKey and TValue, so both types must be XML-serializable.
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // Output shape is Dictionary/Item/Key and Value, each wrapping the element the
            // serializer writes; ReadXml expects the same nesting.
            w.WriteStartElement(ObservableDictionary<TKey, TValue>.XmlElementNameDictionary);

            // The inner dictionary is read while holding syncRoot.
            lock (syncRoot)
            foreach (TKey key in this.encapsulatedDictionary.Keys)
            {
                w.WriteStartElement(ObservableDictionary<TKey, TValue>.XmlElementNameItem);

                w.WriteStartElement(ObservableDictionary<TKey, TValue>.XmlElementNameKey);
                keySerializer.Serialize(w, key);
                w.WriteEndElement();

                w.WriteStartElement(ObservableDictionary<TKey, TValue>.XmlElementNameValue);
                TValue value = this.encapsulatedDictionary[key];
                valueSerializer.Serialize(w, value);
                w.WriteEndElement();

                w.WriteEndElement();
            }

            w.WriteEndElement();
        }

        /// <summary>
        /// Deserizalize an ObservableDictionary from the initial Xml data
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader r)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // The first Read moves past the wrapper element the XmlSerializer positions on, so the
            // Dictionary element is next.
            r.Read();
            // An empty Dictionary element is written as one self-closing tag and has no end tag.
            r.MoveToContent();
            bool emptyDictionary = r.IsEmptyElement;
            r.ReadStartElement(ObservableDictionary<TKey, TValue>.XmlElementNameDictionary);

            // Items are read until the closing Dictionary tag; an empty Dictionary element with no
            // children leaves the loop at once.
            while (r.NodeType != XmlNodeType.EndElement)
            {
                r.ReadStartElement(ObservableDictionary<TKey, TValue>.XmlElementNameItem);

                r.ReadStartElement(ObservableDictionary<TKey, TValue>.XmlElementNameKey);
                TKey key = (TKey)keySerializer.Deserialize(r);
                r.ReadEndElement();

                r.ReadStartElement(ObservableDictionary<TKey, TValue>.XmlElementNameValue);
                TValue value = (TValue)valueSerializer.Deserialize(r);
                r.ReadEndElement();

                // Items go straight into the inner dictionary, so no events are raised and a
                // duplicate key in the XML throws.
                this.encapsulatedDictionary.Add(key, value);

                r.ReadEndElement();
                // MoveToContent skips whitespace between items so the end-tag test in the loop
                // sees the next element.
                r.MoveToContent();
            }

            if (!emptyDictionary)
                r.ReadEndElement();
            r.ReadEndElement();
        }

        /// <summary>
        /// This method is just reserved by the IXmlSerializable interface
        /// </summary>
        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

    }
}
