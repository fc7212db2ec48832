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
    public abstract class DeviceParameterProvider : PropertyProvider, ISerializable, IDeviceParameterProvider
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
            parameters = (IDictionary<string, IDeviceParameter>)SerializerHelpers.DeserializeObjectFromString(info.GetString("parameters"));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("parameters", SerializerHelpers.SerializeObjectToString(new Dictionary<string, IDeviceParameter>(parameters)));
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

        public bool TryGetParameter(string name, out IDeviceParameter parameter)
        {
            return parameters.TryGetValue(name, out parameter);
        }

        public new IEnumerator<IDeviceParameter> GetParameters()
        {
            return parameters.Values.GetEnumerator();
        }

        public new IEnumerator<IDeviceParameter> GetParametersByCategory(string category)
        {
            List<IDeviceParameter> list = new List<IDeviceParameter>();
            foreach (IDeviceParameter parameter in parameters.Values)
            {
                if (parameter.Category == category)
                    list.Add(parameter);
            }
            return list.GetEnumerator();
        }

        public new void SetParameter(string name, string val)
        {
            SetParameter(name, val, (IDeviceParameterProviderErrorHandler)null);
        }

        public new void SetParameter(string name, object val)
        {
            SetParameter(name, val, (IDeviceParameterProviderErrorHandler)null);
        }

        /// <summary>
        /// 013's setters: the text is converted to the parameter's type in the provider's culture
        /// </summary>
        public void SetParameter(string name, string val, IDeviceParameterProviderErrorHandler errorHandler)
        {
            IDeviceParameter parameter;
            if (!TryGetParameter(name, out parameter))
            {
                NotifyError(name, val, errorHandler, ParameterErrorEnum.parameterNotFound);
                return;
            }
            object value;
            try
            {
                value = parameter.PropertyType.IsEnum ? Enum.Parse(parameter.PropertyType, val) : Convert.ChangeType(val, parameter.PropertyType, cultureInfo);
            }
            catch (Exception e)
            {
                if (errorHandler != null)
                    errorHandler.Notify(e.Message);
                return;
            }
            SetParameter(name, value, errorHandler);
        }

        public void SetParameter(string name, object val, IDeviceParameterProviderErrorHandler errorHandler)
        {
            IDeviceParameter parameter;
            if (!TryGetParameter(name, out parameter))
            {
                NotifyError(name, val, errorHandler, ParameterErrorEnum.parameterNotFound);
                return;
            }
            parameter.Value = val;
            Checker();
            OnConfigurationChanged(new ParameterProviderChangedEventArgs(true));
        }

        /// <summary>
        /// a parameter whose texts are set later by LocalizeParameter: name and category stand for them
        /// </summary>
        public void CreateDeviceParameter(string name, object value, string category, Type type, bool isImportant)
        {
            CreateDeviceParameter(name, name, value, category, category, type, isImportant);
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

        public void FireChangedConfiguration(ParameterProviderChangedEventArgs e)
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
