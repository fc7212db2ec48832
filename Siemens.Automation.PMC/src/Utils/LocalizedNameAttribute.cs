using System;
using System.Reflection;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Utils
{
    public enum LocalizeFrom
    {
        Resource = 0,
        ParameterSetDropDownCollections = 1
    }

    /// <summary>
    /// Display name of an enum member: a key of the Resource table, or "collection.item" of a
    /// drop-down collection in the parameter set of the given device type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class LocalizedNameAttribute : Attribute
    {
        private readonly Type m_DeviceType;

        private readonly LocalizeFrom m_LocalizeFrom;

        private readonly string m_Name;

        public LocalizedNameAttribute(string name)
            : this(null, LocalizeFrom.Resource, name)
        {
        }

        public LocalizedNameAttribute(Type deviceType, LocalizeFrom localizeFrom, string name)
        {
            m_DeviceType = deviceType;
            m_LocalizeFrom = localizeFrom;
            m_Name = name;
        }

        public string DisplayName
        {
            get
            {
                if (m_LocalizeFrom == LocalizeFrom.ParameterSetDropDownCollections)
                {
                    string[] parts = m_Name.Split(new[] { '.' }, 2);
                    object parameterSet = m_DeviceType.GetProperty("ParameterSet", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null, null);
                    object collection = parameterSet.GetType().GetMethod("GetDropDownCollection").Invoke(parameterSet, new object[] { parts[0] });
                    object item = collection.GetType().GetMethod("FindItemByName").Invoke(collection, new object[] { parts[1] });
                    return (string)item.GetType().GetProperty("DisplayMember").GetValue(item, null);
                }
                return Resource.ResourceManager.GetString(m_Name) ?? m_Name;
            }
        }
    }
}
