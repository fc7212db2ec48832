using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// Body of an item of the project tree. Each body gets its own id when made, so a copy read
    /// back from XML gets a new one. The parameter set instances are built from the type's
    /// parameter set on first use unless they were given (DeviceCreator).
    /// </summary>
    public abstract class ProjectItem
    {
        private Guid m_ID = Guid.NewGuid();
        private string m_Name = string.Empty;
        private ParameterSetInstances m_ParameterSetProperties;
        private ParameterSetInstances m_ParameterSetChannels;
        private ParameterSetInstances m_ParameterSetCommands;
        private ParameterSetInstances m_ParameterSetDeviceCommands;

        public Guid ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        /// <summary>
        /// The item's name in the project tree (its handle's); the parameter set's Name property,
        /// which a device shows as its Text, is kept in step with it.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set
            {
                m_Name = value;
                Text = value;
            }
        }

        public abstract string Text { get; set; }

        public Project Project { get; set; }

        public IProjectItemHandle Handle { get; set; }

        public IProjectItemHandle GetHandle()
        {
            return Handle;
        }

        /// <summary>
        /// The cockpits of the item's parameter set by name.
        /// </summary>
        public Dictionary<string, Cockpit> Cockpits
        {
            get { return GetParameterSet().GetCockpits(); }
        }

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
            ParameterDependencies parameterDependencies = GetParameterDependencies();
            if (parameterDependencies != null)
            {
                parameterDependencies.SetValue((Device)this, property, value);
            }
            else
            {
                property.SetValueRaw(value);
            }
        }

        /// <summary>
        /// Sets the property to the value of its drop-down entry of that name; an unknown name
        /// leaves the value as it is.
        /// </summary>
        internal virtual void SetValueDropDown(IProperty property, string dropDownListItemName)
        {
            DropDownListItem item = property.DropDownCollection == null ? null : property.DropDownCollection.FindItemByName(dropDownListItemName);
            if (item != null)
            {
                property.Value.SetDropDownValue(item, 0);
            }
        }

        /// <summary>
        /// A new item starts with the default of every property of its parameter set.
        /// </summary>
        internal void InitializeNewDevice(ParameterSet parameterSet)
        {
            if (parameterSet == null)
            {
                return;
            }
            foreach (IProperty property in ParameterSetProperties.GetAll<IProperty>())
            {
                property.Value.SetDefault();
            }
        }

        public EditStatusEnum EditStatus
        {
            get { return Handle == null ? EditStatusEnum.Undefined : Handle.EditStatus; }
            set
            {
                if (Handle != null)
                {
                    Handle.EditStatus = value;
                }
            }
        }

        /// <summary>
        /// Reads the item's properties as text by name.
        /// </summary>
        public PropertiesAccessor PropertiesAccess
        {
            get { return new PropertiesAccessor(this); }
        }

        /// <summary>
        /// Item notifications raised inside the returned scope reach their subscribers together
        /// when it is disposed.
        /// </summary>
        public IDisposable BeginUpdate()
        {
            INotificationHandler notificationHandler = Project == null ? null : Project.NotificationHandler.GetService<INotificationHandler>();
            return notificationHandler == null ? new Disposable(null) : notificationHandler.StartRecording();
        }

        /// <summary>
        /// Loads the parameter set of the given name (folder and file below the program folder) in
        /// the given language, and its parameter dependencies when the folder holds them.
        /// </summary>
        internal static Tuple<ParameterSet, ParameterDependencies> InitializeParameterData(Language language, string parameterSetName)
        {
            if (language != null)
            {
                Thread.CurrentThread.CurrentUICulture = language.CultureInfoUi;
            }
            ParameterSet parameterSet = ParameterSet.OpenFromName(parameterSetName);
            string dependenciesFileName = Path.Combine(Path.Combine(PowerManagement.GetCurrentDirectory(), parameterSetName), parameterSetName + ".ParameterDependencies.xml");
            ParameterDependencies parameterDependencies = parameterSet != null && File.Exists(dependenciesFileName)
                ? ParameterDependencies.Load(dependenciesFileName, parameterSet)
                : new ParameterDependencies();
            return Tuple.Create(parameterSet, parameterDependencies);
        }

        public class PropertiesAccessor
        {
            private readonly ProjectItem m_Item;

            internal PropertiesAccessor(ProjectItem item)
            {
                m_Item = item;
            }

            public string GetString(string name, string defaultValue)
            {
                IProperty property = m_Item.ParameterSetProperties.Get<IProperty>(name);
                return property == null || property.Value.IsNull ? defaultValue : property.Value.ToDisplayString();
            }

            public string GetText(string name)
            {
                return GetString(name, string.Empty);
            }
        }
    }
}
