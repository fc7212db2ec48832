using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// Body of an item of the project tree. Each body gets its own id when made, so a copy read
    /// back from XML gets a new one. The parameter set instances are built from the type's
    /// parameter set on first use unless they were given (DeviceCreator).
    /// </summary>
    public abstract class ProjectItem
    {
        private readonly Guid m_ID = Guid.NewGuid();
        private ParameterSetInstances m_ParameterSetProperties;
        private ParameterSetInstances m_ParameterSetChannels;
        private ParameterSetInstances m_ParameterSetCommands;
        private ParameterSetInstances m_ParameterSetDeviceCommands;

        public Guid ID
        {
            get { return m_ID; }
        }

        public string Name { get; set; }

        public abstract string Text { get; set; }

        public Project Project { get; set; }

        public IProjectItemHandle Handle { get; set; }

        public ParameterSet ParameterSet
        {
            get { return GetParameterSet(); }
        }

        /// <summary>
        /// The shared parameter set of the item's type; the device classes return their own.
        /// </summary>
        public virtual ParameterSet GetParameterSet()
        {
            return TypeId.FromType(GetType()).GetParameterSet();
        }

        /// <summary>
        /// Every device class that is made returns its own; a type without any has none.
        /// </summary>
        internal virtual ParameterDependencies GetParameterDependencies()
        {
            return null;
        }

        public ParameterSetInstances ParameterSetProperties
        {
            get { return m_ParameterSetProperties ?? (m_ParameterSetProperties = new ParameterSetInstances((Device)this, ParameterSetCategory.Properties)); }
            set { m_ParameterSetProperties = value; }
        }

        public ParameterSetInstances ParameterSetChannels
        {
            get { return m_ParameterSetChannels ?? (m_ParameterSetChannels = new ParameterSetInstances((Device)this, ParameterSetCategory.Channels)); }
            set { m_ParameterSetChannels = value; }
        }

        public ParameterSetInstances ParameterSetCommands
        {
            get { return m_ParameterSetCommands ?? (m_ParameterSetCommands = new ParameterSetInstances((Device)this, ParameterSetCategory.Commands)); }
        }

        public ParameterSetInstances ParameterSetDeviceCommands
        {
            get { return m_ParameterSetDeviceCommands ?? (m_ParameterSetDeviceCommands = new ParameterSetInstances((Device)this, ParameterSetCategory.DeviceCommands)); }
        }

        public T GetProperty<T>(string name) where T : class, IProperty
        {
            return ParameterSetProperties.Get<T>(name);
        }

        internal virtual void SetValue(IProperty property, object value)
        {
            property.SetValue(value);
        }
    }
}
