/*
 * Lazily builds and caches runtime instances for the items of one parameter-set category of a
 * device, drawing the items from one or more item trees. Lookups by name, compare id, source id or
 * storage id first try their own dictionary. On a miss they search the trees, and
 * CreateParameterSetItemInstance builds an instance suited to the item's type and registers it in
 * each index that applies. Instances exist only after something asks for them, so the indexes fill
 * gradually as callers resolve items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class ParameterSetInstances
    {
        private readonly Device m_Device;
        private readonly ParameterSetCategory m_ParameterSetCategory;
        private readonly ItemTrees m_ItemTree;
        /// <summary>
        /// Primary cache keyed by item name; the other three dictionaries are secondary indexes
        /// filled in the same step, and a miss in any of them triggers a tree search.
        /// </summary>
        private readonly Dictionary<string, IParameterSetItem> m_Instances = new Dictionary<string, IParameterSetItem>();
        private readonly Dictionary<string, IParameterSetItem> m_CompareIds = new Dictionary<string, IParameterSetItem>();
        private readonly Dictionary<int, IParameterSetItem> m_SourceIds = new Dictionary<int, IParameterSetItem>();
        private readonly Dictionary<StorageId, IProperty> m_StorageIds = new Dictionary<StorageId, IProperty>();
        /// <summary>
        /// Only stored and exposed through IsShadow; nothing in this class branches on it.
        /// </summary>
        private readonly bool m_IsShadow;

        public ParameterSetCategory Category
        {
            get { return m_ParameterSetCategory; }
        }

        public Device Device
        {
            get { return m_Device; }
        }

        public bool IsShadow
        {
            get { return m_IsShadow; }
        }

        /// <summary>
        /// Chains to the main constructor with trees chosen by GetItemTrees, so an unsupported
        /// category throws ArgumentOutOfRangeException before any field is assigned, while None
        /// yields an instance with no items.
        /// </summary>
        public ParameterSetInstances(Device device, ParameterSetCategory parameterSetCategory, bool isShadow=false)
            : this(device, parameterSetCategory, isShadow, GetItemTrees(device, parameterSetCategory))
        {
            
        }

        public ParameterSetInstances(Device device, ParameterSetCategory parameterSetCategory, bool isShadow, params ItemTree[] itemTrees)
        {
            m_Device = device;
            m_ParameterSetCategory = parameterSetCategory;
            // All given trees are wrapped in one ItemTrees, so every lookup below searches them
            // together.
            m_ItemTree = new ItemTrees(itemTrees);
            m_IsShadow = isShadow;
        }

        public IEnumerable<IParameterSetItem> GetAll()
        {
            return GetAll<IParameterSetItem>();
        }

        /// <summary>
        /// Walks every item in the trees and resolves each through Get, so enumerating creates and
        /// caches instances as it goes; being lazy, nothing is created until the sequence is
        /// consumed. Items whose instance is null or not a T are skipped.
        /// </summary>
        public IEnumerable<T> GetAll<T>() where T : class
        {
            foreach (var i in m_ItemTree.GetAllItems())
            {
                var x = Get(i.Name) as T;
                if (x != null)
                    yield return x;
            }
        }

        /// <summary>
        /// Unlike GetAll, only items returned by GetFirstItems are resolved, and nothing is
        /// filtered, so a null from Get is yielded as is.
        /// </summary>
        public IEnumerable<IParameterSetItem> GetTree()
        {
            foreach (var i in m_ItemTree.GetFirstItems())
            yield return Get(i.Name);
        }

        /// <summary>
        /// A cache hit returns the stored instance; otherwise one is built and cached. An unknown
        /// name returns null and caches nothing, so it is searched for again on each call.
        /// </summary>
        public IParameterSetItem Get(string name)
        {
            IParameterSetItem item;
            if (!m_Instances.TryGetValue(name, out item))
                item = CreateParameterSetItemInstance(name);
            return item;
        }

        public T Get<T>(string name) where T : class
        {
            return Get(name) as T;
        }

        /// <summary>
        /// On a miss, takes the first item in the trees with that compare id; returns null if none
        /// matches or the instance is not a T.
        /// </summary>
        public T GetByCompareId<T>(string compareId) where T : class, IParameterSetItem
        {
            IParameterSetItem instance;
            if (!m_CompareIds.TryGetValue(compareId, out instance))
            {
                var item = m_ItemTree.GetAllItems().FirstOrDefault(x => x.CompareId == compareId);
                if (item != null)
                    instance = CreateParameterSetItemInstance(item.Name);
            }
            return instance as T;
        }

        public T GetBySourceId<T>(int sourceId) where T : class, IParameterSetItem
        {
            // -1 is the sentinel for "no source id", the same value CreateParameterSetItemInstance
            // refuses to index.
            if (sourceId == -1)
                return null;

            IParameterSetItem instance;
            if (!m_SourceIds.TryGetValue(sourceId, out instance))
            {
                // ChannelLink and PropertyByte items are never put in m_SourceIds, so a source id
                // matching one of them is found only by this linear search, repeated on every
                // call.
                foreach (var item in m_ItemTree.GetAllItems())
                {
                    if (item.GetSourceID() == sourceId)
                    {
                        instance = CreateParameterSetItemInstance(item.Name);
                        break;
                    }
                }
            }
            return instance as T;
        }

        public T GetByStorageId<T>(StorageId storageId) where T : class, IProperty
        {
            IProperty instance;
            if (!m_StorageIds.TryGetValue(storageId, out instance))
            {
                // Only Property items are searched. The instance is cast to T before being held,
                // so a match of another type gives null.
                var item = m_ItemTree.GetAllItems<Property>().FirstOrDefault(x => x.StorageId == storageId);
                if (item != null)
                    instance = CreateParameterSetItemInstance(item.Name) as T;
            }
            return instance as T;
        }

        /// <summary>
        /// Looks the name up in the trees, builds the instance and adds it to every applicable
        /// index. Each add is guarded by ContainsKey, so a duplicate key keeps the first entry
        /// instead of throwing ArgumentException.
        /// </summary>
        private ParameterSetItemInstance CreateParameterSetItemInstance(string name)
        {
            var item = m_ItemTree.GetItem(name);
            if (item != null)
            {
                var instance = CreateParameterSetItemInstance(item);
                if (!m_Instances.ContainsKey(name))
                    m_Instances.Add(name, instance);
                if (!m_CompareIds.ContainsKey(item.CompareId))
                    m_CompareIds.Add(item.CompareId, instance);
                // ChannelLink and PropertyByte items are excluded from the source-id index.
                if (!(item is ChannelLink || item is PropertyByte))
                {
                    var sourceId = item.GetSourceID();
                    if (sourceId != -1 && !m_SourceIds.ContainsKey(sourceId))
                        m_SourceIds.Add(sourceId, instance);
                }
                var property = item as Property;
                if (property != null)
                {
                    // Empty storage ids are not indexed. The cast throws InvalidCastException if
                    // the instance built for a Property does not implement IProperty.
                    if (property.StorageId.IsNotEmpty && !m_StorageIds.ContainsKey(property.StorageId))
                        m_StorageIds.Add(property.StorageId, (IProperty)instance);
                }
                return instance;
            }
            return null;
        }

        /// <summary>
        /// Picks the instance class by the item's runtime type. Since an as-cast also matches
        /// derived types, the first check that succeeds wins, so a type tested earlier takes any
        /// item that also derives from a later one. Items matching none fall back to the plain
        /// ParameterSetItemInstance.
        /// </summary>
        private ParameterSetItemInstance CreateParameterSetItemInstance(ParameterSetItem item)
        {
            var channelLink = item as ChannelLink;
            // ChannelLink items share the channel instance class with Channel items.
            if (channelLink != null)
                return new ParameterSetItemInstanceChannel(this, channelLink);
            
            var externalChannelLink = item as ExternalChannelLink;
            if (externalChannelLink != null)
                return new ParameterSetItemInstanceExternalChannelLink(this, externalChannelLink);

            var channel = item as Channel;
            if (channel != null)
                return new ParameterSetItemInstanceChannel(this, channel);

            var computedValueChannel = item as ComputedValueChannel;
            if (computedValueChannel != null)
                return new ParamterSetItemInstanceComputedValueChannel(this, computedValueChannel);

            var bitCrumb = item as BitCrumb;
            if (bitCrumb != null)
                return new ParameterSetItemInstanceBitCrumb(this, bitCrumb);

            var crumb = item as Crumb;
            if (crumb != null)
                return new ParameterSetItemInstanceCrumb(this, crumb);

            var compoundProperty = item as CompoundProperty;
            if (compoundProperty != null)
                return new ParameterSetItemInstanceCompoundProperty(this, compoundProperty);

            var compoundStatus = item as CompoundStatus;
            if (compoundStatus != null)
                return new ParameterSetItemInstanceCompoundStatus(this, compoundStatus);

            var deviceProperty = item as DeviceProperty;
            if (deviceProperty != null)
                return new ParameterSetItemInstanceDeviceProperty(this, deviceProperty);

            var property = item as Property;
            if (property != null)
                return new ParameterSetItemInstanceProperty(this, property);

            var propertyByte = item as PropertyByte;
            if (propertyByte != null)
                return new ParameterSetItemInstancePropertyByte(this, propertyByte);

            var statusChannel = item as StatusChannel;
            if (statusChannel != null)
                return new ParameterSetItemInstanceStatusChannel(this, statusChannel);

            var command = item as Command;
            if (command != null)
                return new ParameterSetItemInstanceCommand(this, command);

            var deviceCommand = item as DeviceCommand;
            if (deviceCommand != null)
                return new ParameterSetItemInstanceDeviceCommand(this, deviceCommand);

            return new ParameterSetItemInstance(this, item);
        }

        private static ItemTree[] GetItemTrees(ProjectItem device, ParameterSetCategory parameterSetCategory)
        {
            switch (parameterSetCategory)
            {
                case ParameterSetCategory.Properties:
                    return new[] { device.GetParameterSet().PropertyTree };
                case ParameterSetCategory.Channels:
                    // Channels is the only category that draws from two trees, the channel tree
                    // and the hardware channel tree.
                    return new[] { device.GetParameterSet().ChannelTree, device.GetParameterSet().HardwareChannelTree };
                case ParameterSetCategory.Commands:
                    return new[] { device.GetParameterSet().CommandTree };
                case ParameterSetCategory.DeviceCommands:
                    return new[] { device.GetParameterSet().DeviceCommandTree };
                case ParameterSetCategory.Cockpits:
                    return new[] { device.GetParameterSet().CockpitTree };
                // The order of case labels does not affect matching, so None still reaches its own
                // case and returns an empty set.
                default:
                    throw new ArgumentOutOfRangeException("parameterSetCategory");
                case ParameterSetCategory.None:
                    return new ItemTree[] { };
            }
        }

        /// <summary>
        /// Reads a public property by name through reflection. Returns null if no such property
        /// exists; the unboxing cast throws if the property's value is null or not exactly a T.
        /// </summary>
        private T? GetPropertyValue<T>(object o, string propertyName) where T : struct
        {
            var result = o.GetType().GetProperty(propertyName);
            if (result != null)
                return (T)result.GetValue(o, null);
            return null;
        }
    }
}
