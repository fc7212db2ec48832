using System;
using Siemens.Automation.PMC.Base.Interfaces;

namespace Siemens.Automation.PMC.Base.Driver.Util
{
    /// <summary>
    /// Standard implementation of IDeviceParameter: a named value with its texts, format and state
    /// </summary>
    [Serializable]
    public class DeviceParameter : IDeviceParameter
    {
        private string name;
        private string localizedName;
        private string localizedGroup;
        private string localizedDescription;
        private object value;
        private string category;
        private string localizedCategory;
        private Type propertyType;
        private int size;
        private bool isImportant;
        private IParameterFormatProvider formatProvider;
        private IParameterStateProvider stateProvider;

        public DeviceParameter(string name, string localizedName, object value, string category, string localizedCategory, Type propertyType, bool isImportant)
        {
            this.name = name;
            this.localizedName = localizedName;
            this.value = value;
            this.category = category;
            this.localizedCategory = localizedCategory;
            this.propertyType = propertyType;
            this.isImportant = isImportant;
            this.stateProvider = new ParameterStateProvider(this);
        }

        public string Name { get { return name; } }
        public string LocalizedName { get { return localizedName; } set { localizedName = value; } }
        public string LocalizedGroup { get { return localizedGroup; } set { localizedGroup = value; } }
        public object Value { get { return value; } set { this.value = value; } }
        public string ValueString { get { return Convert.ToString(value); } }
        public string Category { get { return category; } }
        public string LocalizedCategory { get { return localizedCategory; } set { localizedCategory = value; } }
        public string LocalizedDescription { get { return localizedDescription; } set { localizedDescription = value; } }
        public Type PropertyType { get { return propertyType; } }
        public TypeCode PropertyTypeCode { get { return Type.GetTypeCode(propertyType); } }
        public int Size { get { return size; } set { size = value; } }
        public IParameterFormatProvider FormatProvider { get { return formatProvider; } set { formatProvider = value; } }
        public IParameterStateProvider StateProvider { get { return stateProvider; } }
        public bool IsImportant { get { return isImportant; } }

        // Written from its callers (031 Entity and PconfBaseGridExPresenter): the value as the grids show it, the
        // localized text of a LocalizedStrings parameter, a proposed value or an address as text, else the value itself.
        public static object LoadValue(IDeviceParameter parameter)
        {
            object value = parameter.Value;
            if (value == null)
                return null;
            if (parameter.FormatProvider != null && parameter.FormatProvider.ParameterFormatType == Siemens.Automation.PMC.Base.Datatypes.Drivers.ParameterFormatType.LocalizedStrings
                && parameter.FormatProvider.LocalizedStrings != null && parameter.FormatProvider.LocalizedStrings.ContainsKey(value))
                return parameter.FormatProvider.LocalizedStrings[value];
            if (parameter.FormatProvider != null && parameter.FormatProvider.ParameterFormatType == Siemens.Automation.PMC.Base.Datatypes.Drivers.ParameterFormatType.ProposedValues)
                return value.ToString();
            if (value is System.Net.IPAddress)
                return value.ToString();
            if (value is System.Net.NetworkInformation.PhysicalAddress)
                return BitConverter.ToString(((System.Net.NetworkInformation.PhysicalAddress)value).GetAddressBytes());
            return value;
        }
    }
}
