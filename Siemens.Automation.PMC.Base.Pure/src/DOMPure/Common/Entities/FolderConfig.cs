/*
 * Stores a folder's settings in a FolderPropertyProvider and exposes them as a data-contract
 * string through Configuration. When the provider raises ConfigurationChanged,
 * OnParameterProviderChanged passes the old and new configuration strings to
 * FireChangedDeviceConfiguration, which raises PropertyChanged. The lastConfiguration field is
 * shared state: every read or write of Configuration updates it. The provider subscription has to
 * be set up again wherever the provider is created: in the constructor, after deserialization, and
 * when Configuration is assigned.
 */
using System;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using log4net;
using System.Reflection;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities
{
    /// <summary>
    /// Only the parameter provider is part of the data contract; ID and the cached configuration
    /// are not.
    /// </summary>
    [DataContract(Name = "FolderConfig")]
    public class FolderConfig : IConfig, IProjectElement
    {
        private static readonly ILog logger = LogManager.GetLogger(
            MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Assigning Configuration replaces this instance, so the ConfigurationChanged handler has
        /// to move to the new provider each time.
        /// </summary>
        [DataMember(Name = "FolderConfigParameterProvider")]
        private FolderPropertyProvider parameterProvider = null;

        private int id = 0;

        /// <summary>
        /// Holds the string from the most recent read or write of Configuration and supplies the
        /// old value in change notifications.
        /// </summary>
        private string lastConfiguration = string.Empty;

        /// <summary>
        /// Deserialization through the data contract does not run this constructor.
        /// </summary>
        public FolderConfig()
        {
            parameterProvider = new FolderPropertyProvider();
            // Without this subscription, edits made through the provider would never reach
            // PropertyChanged.
            parameterProvider.ConfigurationChanged += new EventHandler<ParameterProviderChangedEventArgs>(OnParameterProviderChanged);
        }

        #region IConfig Members

        /// <summary>
        /// Empty when there is no provider or no Name parameter, and the setter then does nothing.
        /// </summary>
        public string Name
        {
            get
            {
                string folderName = string.Empty;

                if (parameterProvider != null)
                {
                    Property prop = null;
                    // Looks up the parameter by the enum member's name as a string key, so a
                    // provider without that entry yields an empty name.
                    if (parameterProvider.TryGetParameter(EntityPropertyEnum.Name.ToString(), out prop))
                        folderName = prop.Text;
                }
                return folderName;
            }
            set
            {
                if (parameterProvider != null)
                {
                    Property prop = null;
                    // Only an existing Name parameter is updated; none is created when it is
                    // absent.
                    if (parameterProvider.TryGetParameter(EntityPropertyEnum.Name.ToString(), out prop))
                        prop.Value = value;
                }
            }
        }

        public int ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// Reading this serializes the provider again and overwrites the cached last configuration.
        /// </summary>
        public string Configuration
        {
            get
            {
                lastConfiguration = SerializerHelpers.SerializeObjectToDataContract(parameterProvider);
                return lastConfiguration;
            }
            // Replaces the provider with a new instance built from the given data.
            set
            {
                lastConfiguration = value;
                if (parameterProvider != null)
                    parameterProvider.ConfigurationChanged -= new EventHandler<ParameterProviderChangedEventArgs>(OnParameterProviderChanged);
                // If deserialization yields null, no handler is attached, Name reads empty and
                // Configuration serializes a null provider.
                parameterProvider = (FolderPropertyProvider) SerializerHelpers.DeserializeObjectFromDataContract(typeof(FolderPropertyProvider), value);
                if (parameterProvider != null)
                    parameterProvider.ConfigurationChanged += new EventHandler<ParameterProviderChangedEventArgs>(OnParameterProviderChanged);
            }
        }

        public IPropertyProvider ParameterProvider
        {
            get { return parameterProvider; }
        }

        public event EventHandler<DeviceConfigurationChangedEventArgs> PropertyChanged;

        /// <summary>
        /// Uses this object as the sender and does nothing when there are no subscribers.
        /// </summary>
        public void FireChangedDeviceConfiguration(DeviceConfigurationChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Data contract deserialization skips the constructor, so this is the only place a
        /// deserialized instance gets its provider subscription.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (parameterProvider != null)
                parameterProvider.ConfigurationChanged += new EventHandler<ParameterProviderChangedEventArgs>(OnParameterProviderChanged);
        }

        private void OnConfigurationPropertyChanged(object sender, DeviceConfigurationChangedEventArgs arg)
        {
            this.FireChangedDeviceConfiguration(arg);

        }

        private void OnParameterProviderChanged(
                        object sender,
                        ParameterProviderChangedEventArgs e)
        {
            // When FireEvent is false, the change is not forwarded and lastConfiguration stays
            // stale until Configuration is next read.
            if (e.FireEvent)
            {
                // If we don't do this now, we will loose our changes !!!
                string oldValue = lastConfiguration;
                // The old value is captured before this.Configuration is read, because that read
                // overwrites lastConfiguration. For example, if the cache held A and the provider
                // now serializes to B, the event carries A then B, and the cache ends up as B.
                this.FireChangedDeviceConfiguration(new DeviceConfigurationChangedEventArgs(
                                                                    ChangeTypeEnum.Propertychanged,
                                                                    EntityPropertyEnum.ConfigurationFolderInfo.ToString(),
                                                                    oldValue,
                                                                    this.Configuration, null,
                                                                    DeviceConfigurationChangedFlags.ExternalPropertyChanged));
            }
        }
    }
}
