/*
 * Converts text values from an imported mass-parameter file into typed values for device
 * properties. Both TryToPropertyValue overloads find the property, one by storage id through the
 * mapper and one by name on the device's parameter set, and pass it to GetPropertyValue.
 * Properties without a drop-down list are parsed directly with the interpreter's culture.
 * Drop-down properties first resolve the text to an item's value member through
 * GetDropDownValueMember, which searches the property's own collection and then the mapped
 * parameter-set collection, and the result is parsed with the invariant culture. Channel matching
 * briefly changes the global PowerManagement phase identifier type and always restores it.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.MassParameterization.Data;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using System;
using System.Globalization;
using System.Linq;

namespace Siemens.Automation.PMC.Business.MassParameterization.ExportImport
{
    internal class MassParameterInterpreter
    {
        /// <summary>
        /// Culture used to parse values of properties without a drop-down list, and to choose the
        /// localized word inserted when COM values are rewritten.
        /// </summary>
        private readonly System.Globalization.CultureInfo m_CultureInfo;
        private readonly MassParameterToPropertyMapper m_MassParameterToPropertyMapper;
        private readonly LocalizedListElementFactory m_LocalizedListElementFactory;

        public MassParameterInterpreter(MassParameterToPropertyMapper mapper, System.Globalization.CultureInfo cultureInfo, TypeId typeId)
        {
            m_CultureInfo = cultureInfo;
            m_MassParameterToPropertyMapper = mapper;
            // Built with the same culture, so that drop-down items are matched by their localized
            // names in that culture.
            m_LocalizedListElementFactory = new LocalizedListElementFactory(typeId, cultureInfo);
        }

        /// <summary>
        /// Returns false with a null value when the mapper knows no property for the storage id;
        /// otherwise returns the result of GetPropertyValue on the parameter's text.
        /// </summary>
        internal bool TryToPropertyValue(MassParameter parameter, out object propertyValue)
        {
            propertyValue = null;
            IProperty property = m_MassParameterToPropertyMapper.FindPropertyByStorageId(parameter.StorageId);
            if (property == null)
            {
                return false; // If previous file is imported, there will be more MassParameters in the file than there are properties (ParameterSets are set)
            }

            string value = parameter.Value;
            return GetPropertyValue(value, property, ref propertyValue);
        }

        /// <summary>
        /// A null device or an empty value returns false before any lookup is done.
        /// </summary>
        internal bool TryToPropertyValue<T>(Device device, string propertyName, string value, out T propertyValue)
        {
            propertyValue = default(T);
            if (device == null || String.IsNullOrEmpty(value))
            {
                return false;
            }

            IProperty property = device.ParameterSetProperties.Get<IProperty>(propertyName);
            if (property == null)
            {
                return false;
            }

            object temporaryPropertyValue = null;

            if (!GetPropertyValue(value, property, ref temporaryPropertyValue))
            {
                return false;
            }

            // The parsed value must have the runtime type T, so a null result, or an int when T is
            // string, gives false and default(T).
            if (temporaryPropertyValue is T)
            {
                propertyValue = (T)temporaryPropertyValue;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tries in a fixed order: channel matching in the property collection and then the
        /// parameter-set collection, then localized-name matching in both, then fallbacks. If
        /// either collection or the property's device is missing, the text is passed through
        /// unchanged and true is returned.
        /// </summary>
        protected bool GetDropDownValueMember(
            string parameterValue,
            IProperty iProperty,
            CultureInfo cultureInfo,
            out string foundValue)
        {
            DropDownCollection propertyCollection = iProperty.DropDownCollection;
            DropDownCollection parameterSetCollection = m_MassParameterToPropertyMapper.FindParameterSetCollectionByStorageId(iProperty.StorageId);

            if (propertyCollection != null && parameterSetCollection != null && iProperty.Device != null)
            {
                // attempt to match by either name or displaymember or
                // by mapping old values on propertycollection to new ones
                if (TryMatchSpecialDropDownItem(parameterValue, propertyCollection, out foundValue))
                {
                    return true;
                }

                if (TryMatchSpecialDropDownItem(parameterValue, parameterSetCollection, out foundValue))
                {
                    return true;
                }

                if (TryMatchDropDownItem(parameterValue, propertyCollection, out foundValue))
                {
                    return true;
                }

                if (TryMatchDropDownItem(parameterValue, parameterSetCollection, out foundValue))
                {
                    return true;
                }

                //Try troubleshooting
                if (TryTroubleShootMatchDropDownItem(iProperty, propertyCollection, out foundValue))
                {
                    // A default or first item found here is left in foundValue, but false is
                    // returned, so callers treat the value as unresolved. TryGetFirstItem returns
                    // true whenever a collection has items, so the bracket check below is reached
                    // only when both collections are empty.
                    return false; // is a hopeless case
                }

                if (TryTroubleShootMatchDropDownItem(iProperty, parameterSetCollection, out foundValue))
                {
                    return false; // is a hopeless case
                }

                // Bracketed text is accepted as a raw value member, so "[5]" yields "5".
                if (parameterValue.StartsWith("[") && parameterValue.EndsWith("]"))
                {
                    foundValue = parameterValue.Trim('[', ']');
                    return true;
                }

                foundValue = "";
                return false;
            }

            foundValue = parameterValue;
            return true;
        }

        /// <summary>
        /// Looks for the item whose display member equals the property's default and takes its
        /// value member, then falls back to the first item. An empty collection gives "" and false.
        /// </summary>
        private static bool TryTroubleShootMatchDropDownItem(IProperty iProperty, DropDownCollection dropDownCollection, out string foundValue)
        {
            //Take device's default -> take first element in List -> "" as last resort item (dd-setting on UI as last resort)
            if (dropDownCollection.Items.Count > 0)
            {
                if (TryFindDefaultValue(iProperty, out foundValue, dropDownCollection))
                {
                    return true; // Found default
                }
                if (TryGetFirstItem(out foundValue, dropDownCollection))
                {
                    return true; // Get 1st element
                }
            }
            foundValue = "";
            return false;
        }

        private static bool TryGetFirstItem(out string foundValue, DropDownCollection ddcProperty)
        {
            // If the first item is not a DropDownListItem, foundValue is "" but true is still
            // returned.
            var firstItem = ddcProperty.Items[0] as DropDownListItem;
            if (firstItem != null)
            {
                foundValue = firstItem.ValueMember;
                return true;
            }

            foundValue = "";
            return true;
        }

        private static bool TryFindDefaultValue(IProperty iProperty, out string foundValue, DropDownCollection ddcProperty)
        {
            DropDownListItem defaultItem = ddcProperty.FindItemByDisplayMember(iProperty.Default);
            if (defaultItem != null)
            {
                foundValue = defaultItem.ValueMember;
                return true;
            }

            foundValue = "";
            return false;
        }

        private bool TryMatchDropDownItem(string parameterValue, DropDownCollection dropDownCollection, out string foundValue)
        {
            // Wraps every item through the factory and searches them by localized name. An empty
            // element means no match, and then foundValue is "".
            var ddcLocalizedListElements = new LocalizedList(dropDownCollection.Items.GetAllItems().Select(m_LocalizedListElementFactory.Create));

            LocalizedListElement ddcLocalizedListElement = ddcLocalizedListElements.FindByLocalizedName(parameterValue);
            if (ddcLocalizedListElement.IsEmpty)
            {
                foundValue = "";
                return false;
            }
            var linkedItem = ddcLocalizedListElement.GetLinkedItem<DropDownListItem>();
            foundValue = linkedItem.ValueMember;
            return true;
        }

        /// <summary>
        /// Applies only to collections named "ChannelsDictionary". Matches the name with the global
        /// phase identifier type set to ANSI and then to IEC, and returns the first hit.
        /// </summary>
        private bool TryMatchSpecialDropDownItem(string parameterValue, DropDownCollection dropDownCollection, out string foundValue)
        {
            foundValue = "";
            if (dropDownCollection.Name != "ChannelsDictionary")
            {
                // only interested in powermanagement channels
                return false;
            }

            // The previous setting is saved so that the finally block restores it after a match,
            // after a miss and after an exception.
            Siemens.Automation.PMC.PhaseIdentifierType oldPhaseIdentifierType = Siemens.Automation.PMC.PowerManagement.PhaseIdentifierType;
            try
            {
                Siemens.Automation.PMC.PowerManagement.PhaseIdentifierType = PhaseIdentifierType.ANSI;
                if (TryMatchDropDownItem(parameterValue, dropDownCollection, out foundValue))
                {
                    return true;
                }

                Siemens.Automation.PMC.PowerManagement.PhaseIdentifierType = PhaseIdentifierType.IEC;
                if (TryMatchDropDownItem(parameterValue, dropDownCollection, out foundValue))
                {
                    return true;
                }

                foundValue = "";
                return false;
            }
            finally
            {
                Siemens.Automation.PMC.PowerManagement.PhaseIdentifierType = oldPhaseIdentifierType;
            }
        }

        private bool GetPropertyValue(string value, IProperty property, ref object propertyValue)
        {
            // Properties without a drop-down list name are parsed with their scale and the
            // interpreter's culture, and this path always reports success.
            if (property.DropDownListName.IsNullOrEmpty())
            {
                propertyValue = property.Value.FromString(value, property.GetScale(), m_CultureInfo);
                return true;
            }
            else
            {
                string ddcValue;
                if (!GetDropDownValueMember(value, property, m_CultureInfo, out ddcValue))
                {    // special property handling
                    // Only the property named "COM" gets a second attempt, using text rewritten by
                    // ChangedOldPropertyValue. Any other unresolved drop-down value fails.
                    if (property.Name == "COM")
                    {
                        var newValue = ChangedOldPropertyValue(value, m_CultureInfo);
                        if (!GetDropDownValueMember(newValue, property, m_CultureInfo, out ddcValue))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false; // Impossible to fulfill
                    }
                }
                // A value member is parsed with the invariant culture, unlike free text, which
                // uses the interpreter's culture.
                propertyValue = property.Value.FromString(ddcValue, property.GetScale(), CultureInfo.InvariantCulture);
                return true;
            }
        }
        /// <summary>
        /// For text that starts with "COM", inserts "module " (en-GB) or "Modul " (de-DE) at index
        /// 6 or 8 when the original text has "(" there. For example, "COM 12(A)" in en-GB becomes
        /// "COM 12module (A)". Text in other cultures is returned unchanged.
        /// </summary>
        private string ChangedOldPropertyValue(string value, CultureInfo m_CultureInfo)
        {
            string newValue = value;
            if (value.Length >= 3 && value.Substring(0, 3) == "COM")
            {
                if (value.Length > 6 && value.Substring(6, 1) == "(")
                {
                    if (m_CultureInfo.Name == "en-GB")
                    {
                        newValue = newValue.Insert(6, "module ");
                    }
                    if (m_CultureInfo.Name == "de-DE")
                    {
                        newValue = newValue.Insert(6, "Modul ");
                    }
                }
                // This check reads the original value, but the insertion is made into newValue,
                // which may already have been lengthened by the step above.
                if (value.Length > 8 && value.Substring(8, 1) == "(")
                {
                    if (m_CultureInfo.Name == "en-GB")
                    {
                        newValue = newValue.Insert(8, "module ");
                    }
                    if (m_CultureInfo.Name == "de-DE")
                    {
                        newValue = newValue.Insert(8, "Modul ");
                    }
                }
            }
            return newValue;
        }
    }
}
