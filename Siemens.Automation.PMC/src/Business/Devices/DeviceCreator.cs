using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    ///     This class is used by the DataItemFactory to create a device object.
    ///     Furthermore it is used to specify the properties and channels that should
    ///     be created inside the device.
    /// </summary>
    public class DeviceCreator
    {
        /// <summary>
        /// A handle is made for every device, so the device has a project handle before any
        /// properties exist.
        /// </summary>
        private readonly IProjectItemHandle m_Handle;
        private readonly Device m_Device;
        private readonly ItemCollection m_Channels;
        private readonly ItemCollection m_Properties;

        /// <summary>
        ///     Initializes a new instance of the DeviceCreator class.
        /// </summary>
        /// <param name = "typeId">The type that should be used for this device.</param>
        public DeviceCreator(TypeId typeId)
        {
            // The device is created at once; every Add call reads names from its parameter set.
            m_Device = typeId.Create<Device>();
            m_Handle = new ProjectItemHandle(null, null, ObjectId.New(), "", m_Device);
            m_Channels = new ItemCollection();
            m_Properties = new ItemCollection();
        }

        /// <summary>
        ///     Adds a channel to the device.
        /// </summary>
        /// <param name = "channelName">The name of the channel.</param>
        /// <returns>this</returns>
        public DeviceCreator AddChannel(string channelName)
        {
            // Throws KeyNotFoundException for an unknown channel name, while AddProperty ignores
            // unknown names.
            m_Channels.Add(m_Device.GetParameterSet().DictionaryChannels[channelName]);
            return this;
        }

        /// <summary>
        ///     Adds a property to the device.
        /// </summary>
        /// <param name = "propertyName">The name of the property</param>
        /// <returns>this</returns>
        public DeviceCreator AddProperty(string propertyName)
        {
            Item item;
            if (m_Device.GetParameterSet().DictionaryProperties.TryGetValue(propertyName, out item))
            {
                // Unknown property names are skipped silently, so a misspelled name leaves the
                // property out without any error.
                m_Properties.Add(item);
            }
            return this;
        }

        /// <summary>
        ///     Adds all properties to the device
        /// </summary>
        /// <returns>this</returns>
        public DeviceCreator AddProperties()
        {
            // Adds the top-level tree items, not the flattened dictionary, so nested items come
            // along with their parents.
            foreach (object item in m_Device.GetParameterSet().PropertyTree.Items)
            {
                m_Properties.Add(item);
            }
            return this;
        }

        /// <summary>
        ///     Adds all properties that match the given pattern to the device.
        /// </summary>
        /// <param name = "propertyNamePattern">The name pattern of the properties.</param>
        /// <returns>this</returns>
        public DeviceCreator AddProperties(string propertyNamePattern)
        {
            // The pattern is not anchored, so "Volt" also matches "MaxVoltage"; anchor it with ^
            // and $ to match whole names.
            var regex = new System.Text.RegularExpressions.Regex(propertyNamePattern);

            foreach (Item item in m_Device.GetParameterSet().DictionaryProperties.Values)
            {
                if (regex.IsMatch(item.Name))
                {
                    // Calling this with overlapping patterns, or together with AddProperty, can
                    // add the same item more than once.
                    m_Properties.Add(item);
                }
            }
            return this;
        }

        /// <summary>
        ///     Creates the device based on the previous configuration.
        /// </summary>
        /// <returns>a new instance of the device</returns>
        public Device Create()
        {
            // Replaces the parameter sets with ones built only from the chosen items. Calling
            // Create again returns the same device instance, not a new one.
            m_Device.ParameterSetProperties = new ParameterSetInstances(m_Device,
                                                                        ParameterSetCategory.Properties,
                                                                        false,
                                                                        new ItemTree { Items = m_Properties }.InitializeDictionary());
            m_Device.ParameterSetChannels = new ParameterSetInstances(m_Device,
                                                                      ParameterSetCategory.Channels,
                                                                      false,
                                                                      new ItemTree { Items = m_Channels }.InitializeDictionary());
            return m_Device;
        }
    }

    /// <summary>
    ///     This class is used by the DataItemFactory to create a device object.
    ///     Furthermore it is used to specify the properties and channels that should
    ///     be created inside the device.
    /// </summary>
    public class DeviceCreator<T> : DeviceCreator where T : Device
    {
        /// <summary>
        /// Takes the type id from T, so Create can cast the result to T.
        /// </summary>
        public DeviceCreator() : base(TypeId.FromType(typeof(T))) { }

        /// <summary>
        /// Adds a channel to the device.
        /// </summary>
        /// <param name="channelName">The name of the channel.</param>
        /// <returns>this</returns>
        public new DeviceCreator<T> AddChannel(string channelName)
        {
            base.AddChannel(channelName);
            return this;
        }

        /// <summary>
        /// Adds a property to the device.
        /// </summary>
        /// <param name="propertyName">The name of the property</param>
        /// <returns>this</returns>
        public new DeviceCreator<T> AddProperty(string propertyName)
        {
            base.AddProperty(propertyName);
            return this;
        }

        /// <summary>
        /// Adds all properties to the device
        /// </summary>
        /// <returns>this</returns>
        public new DeviceCreator<T> AddProperties()
        {
            base.AddProperties();
            return this;
        }

        /// <summary>
        /// Adds all properties that match the given pattern to the device.
        /// </summary>
        /// <param name="propertyNamePattern">The name pattern of the properties.</param>
        /// <returns>this</returns>
        public new DeviceCreator<T> AddProperties(string propertyNamePattern)
        {
            base.AddProperties(propertyNamePattern);
            return this;
        }
        
        /// <summary>
        /// Creates the device based on the previous configuration.
        /// </summary>
        /// <returns>a new instance of the device</returns>
        public new T Create()
        {
            // The cast fails if the type id of T creates a device that is not a T.
            return (T)base.Create();
        }
    }
}
