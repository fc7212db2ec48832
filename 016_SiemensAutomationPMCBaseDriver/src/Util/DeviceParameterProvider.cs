using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Base.Driver.Util
{
    /// <summary>
    /// Base of the device parameter providers: the parameters kept by their name, their categories
    /// and the culture their texts are given in. Only the parameters are serialized.
    /// </summary>
    [Serializable]
    public abstract class DeviceParameterProvider : PropertyProvider, ISerializable
    {
        protected IDictionary<string, IDeviceParameter> parameters = new Dictionary<string, IDeviceParameter>();
        [NonSerialized]
        protected IDictionary<string, string> categories = new Dictionary<string, string>();
        [NonSerialized]
        protected CultureInfo cultureInfo = CultureInfo.CurrentUICulture;

        protected DeviceParameterProvider()
        {
        }

        /// <summary>
        /// the parameters are built by the constructors of the providers, no parameter set is read
        /// </summary>
        protected override void Initialize()
        {
        }

        protected DeviceParameterProvider(SerializationInfo info, StreamingContext context)
        {
            parameters = (IDictionary<string, IDeviceParameter>)info.GetValue("parameters", typeof(Dictionary<string, IDeviceParameter>));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("parameters", new Dictionary<string, IDeviceParameter>(parameters));
        }

        public override CultureInfo CultureInfo
        {
            get { return cultureInfo; }
            set { cultureInfo = value; }
        }

        public new IDeviceParameter GetParameter(string name)
        {
            IDeviceParameter parameter;
            parameters.TryGetValue(name, out parameter);
            return parameter;
        }

        protected void CreateDeviceParameter(string name, string localizedName, object value, string category, string localizedCategory, Type type, bool isImportant)
        {
            parameters.Add(name, new DeviceParameter(name, localizedName, value, category, localizedCategory, type, isImportant));
        }

        /// <summary>
        /// sets the texts of a parameter; an unknown name is skipped
        /// </summary>
        protected void LocalizeParameter(string name, string localizedName, string localizedDescription, string localizedCategory)
        {
            DeviceParameter parameter = GetParameter(name) as DeviceParameter;
            if (parameter == null)
                return;
            parameter.LocalizedName = localizedName;
            parameter.LocalizedDescription = localizedDescription;
            parameter.LocalizedCategory = localizedCategory;
        }

        /// <summary>
        /// collects the categories of the parameters with their localized texts
        /// </summary>
        protected new void RebuildCategoryList()
        {
            categories = new Dictionary<string, string>();
            foreach (IDeviceParameter parameter in parameters.Values)
            {
                if (!categories.ContainsKey(parameter.Category))
                    categories.Add(parameter.Category, parameter.LocalizedCategory);
            }
        }

        protected void FireChangedConfiguration(ParameterProviderChangedEventArgs e)
        {
            OnConfigurationChanged(e);
        }

        protected virtual void NotifyError(string name, object val, IDeviceParameterProviderErrorHandler errorHandler, ParameterErrorEnum error)
        {
            if (errorHandler != null)
                errorHandler.Notify(error + ": " + name);
        }

        public override OnlineHelpInfo OnlineHelp(string category)
        {
            return new OnlineHelpInfo();
        }
    }
}
