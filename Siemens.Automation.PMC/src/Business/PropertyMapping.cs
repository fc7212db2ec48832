using System;
using System.Linq;
using System.Reflection;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// Hold the info for the mapping of an object property to a ParameterSetItem.
    /// </summary>
    public class PropertyMapping
    {
        private readonly PropertyInfo m_PropertyInfo;

        private readonly Func<CommunicationParameters, object> m_ObjectSelector;

        /// <summary>
        /// Name of the object property that needs to be mapped to a ParameterSetItem.
        /// </summary>
        internal string PropertyName { get; private set; }

        /// <summary>
        /// Name of the ParameterSetItem that needs to be mapped to the object property.
        /// </summary>
        internal string ParameterSetItemName { get; private set; }

        /// <summary>
        /// Additional predicate that has to be met (to be able to offer the ParameterSetItem
        /// to be calculated) so that Supervisor or PROFITRACE understands the Connection.
        /// </summary>
        internal Func<CommunicationParameters, bool> Predicate { get; private set; }

        /// <summary>
        /// Ctor: Create an instance.
        /// </summary>
        /// <param name="propertyName">Name of the object property that needs to be mapped to a ParameterSetItem.</param>
        /// <param name="parameterSetItemName">Name of the ParameterSetItem that needs to be mapped to the object property.</param>
        /// <param name="predicate">Additional predicate that has to be met (to be able to offer the ParameterSetItem
        /// to be calculated) so that Supervisor or PROFITRACE understands the Connection..</param>
        internal PropertyMapping(string propertyName, string parameterSetItemName, Func<CommunicationParameters, bool> predicate = null)
        {
            PropertyName = propertyName;
            ParameterSetItemName = parameterSetItemName;
            // A missing predicate always holds, so callers can evaluate Predicate without a null
            // check.
            Predicate = predicate ?? (x => true);

            // NonPublic is included so that mappings can target internal or private properties
            // too.
            var bindingAttrs = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public;

            if (propertyName.Contains("."))
            {
                var parts = propertyName.Split('.');
                if (parts[0] == "Handle")
                {
                    // "Handle.Links.X" needs at least three parts; a two-part "Handle.Links" falls
                    // to the branch below and looks up a property named Links on
                    // IProjectItemHandle.
                    if (parts.Length > 2 && parts[1] == "Links")
                    {
                        // The selector yields null when Handle is null, which SetPropertyValue
                        // treats as nothing to set.
                        m_ObjectSelector = (x => x.Handle == null ? null : x.Handle.Links);
                        m_PropertyInfo = typeof(ProjectItemHandleLinks).GetProperty(parts[2], bindingAttrs);
                    }
                    else
                    {
                        m_ObjectSelector = (x => x.Handle);
                        m_PropertyInfo = typeof(IProjectItemHandle).GetProperty(parts[1], bindingAttrs);
                    }
                }

                if (parts[0] == "Profibus")
                {
                    m_ObjectSelector = (x => x.Profibus);
                    m_PropertyInfo = typeof(CommunicationParameters.ProfibusParameters).GetProperty(parts[1], bindingAttrs);
                }

                if (parts[0] == "Rs485")
                {
                    m_ObjectSelector = (x => x.Rs485);
                    m_PropertyInfo = typeof(CommunicationParameters.Rs485Parameters).GetProperty(parts[1], bindingAttrs);
                }

                if (parts[0] == "Tcp")
                {
                    m_ObjectSelector = (x => x.Tcp);
                    m_PropertyInfo = typeof(CommunicationParameters.TcpParameters).GetProperty(parts[1], bindingAttrs);
                }
            }
            else
            {
                m_ObjectSelector = x => x;
                m_PropertyInfo = typeof(CommunicationParameters).GetProperty(propertyName, bindingAttrs);
            }
        }

        /// <summary>
        /// Gets the property value from the CommunicationParameters.
        /// </summary>
        /// <param name="p">CommunicationParameters.</param>
        /// <returns>Project item property value.</returns>
        internal object GetPropertyValue(CommunicationParameters p)
        {
            // The selector may return null (for example with no Handle), in which case there is
            // no value to read.
            var parentObj = m_ObjectSelector(p);
            if (parentObj == null)
            {
                return null;
            }

            return m_PropertyInfo.GetValue(parentObj, null);
        }

        /// <summary>
        /// Set the property value for the CommunicationParameters.
        /// </summary>
        /// <param name="p">CommunicationParameters.</param>
        /// <param name="itemValue">ParameterSetItem value.</param>
        internal void SetPropertyValue(CommunicationParameters p, Properties.IParameterSetItemValue itemValue)
        {
            object value;
            // The type is matched by its simple name, so ObjectId values are built from the item's
            // Guid and not passed to Convert.ChangeType.
            if (m_PropertyInfo.PropertyType.Name == "ObjectId")
            {
                // Handle ObjectId exceptions!
                value = ObjectId.FromGuid(itemValue.ToGuid());
            }
            else
            {
                value = itemValue.Value;
            }

            SetPropertyValue(p, value);
        }

        /// <summary>
        /// Set the property value for the CommunicationParameters.
        /// </summary>
        /// <param name="p">CommunicationParameters.</param>
        /// <param name="value">Value.</param>
        internal void SetPropertyValue(CommunicationParameters p, object value)
        {
            var parentObj = m_ObjectSelector(p);
            // With no parent object the value is dropped and no error is raised.
            if (parentObj == null)
            {
                return;
            }

            // Enums go through Enum.ToObject, so a stored integer such as 2 becomes the enum
            // member with value 2; Convert.ChangeType cannot produce an enum.
            if (m_PropertyInfo.PropertyType.IsEnum)
            {
                value = Enum.ToObject(m_PropertyInfo.PropertyType, value);
            }
            else
            {
                value = Convert.ChangeType(value, m_PropertyInfo.PropertyType);
            }

            m_PropertyInfo.SetValue(parentObj, value, null);
        }
    }
}
