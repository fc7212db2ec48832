/*
 * Builds LocalizedListElement entries for items of one device type in one culture. Create tries
 * the key "<name>_Text", then reloads the resource set and tries a key qualified with the type id,
 * and finally uses the item's own Text. Each chosen string goes through Macro.Expand. The resource
 * set field can be replaced during Create, so later calls use the reloaded set.
 */
using System.Globalization;
using System.Resources;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Utils
{
    internal class LocalizedListElementFactory
    {
        private ResourceSet m_ResourceSet;
        private readonly TypeId m_TypeId;
        private readonly CultureInfo m_CultureInfo;

        internal LocalizedListElementFactory(TypeId typeId, CultureInfo cultureInfo)
        {
            m_CultureInfo = cultureInfo;
            m_TypeId = typeId;
            // Loaded once here; Create loads it again if it is null.
            m_ResourceSet = InitializeResourceSet(typeId, cultureInfo);
        }

        internal LocalizedListElement Create(Item listItem)
        {
            if (listItem == null)
            {
                return LocalizedListElement.Empty;
            }

            if (m_ResourceSet == null)
            {
                m_ResourceSet = InitializeResourceSet(m_TypeId, m_CultureInfo);
            }

            // E.g. an item named "Current" is first looked up under "Current_Text".
            string localizedName = m_ResourceSet.GetString(GetResourceName(listItem.Name));
            if (localizedName != null)
            {
                return new LocalizedListElement(Macro.Expand(localizedName), listItem);
            }
            // try to update resourceset in case of a firmware upgrade with new translations
            m_ResourceSet = InitializeResourceSet(m_TypeId, m_CultureInfo);
            // The set is replaced by the reload above, so this second lookup uses the refreshed set
            // with the qualified key.
            localizedName = m_ResourceSet.GetString(ResourceNameFactory.Create(listItem.Name, m_TypeId));
            if (localizedName != null)
            {
                return new LocalizedListElement(Macro.Expand(localizedName), listItem);
            }
            // When neither key is found, the item's own Text is used, so a non-null item never
            // yields Empty.
            return new LocalizedListElement(Macro.Expand(listItem.Text), listItem);
        }

        private static ResourceSet InitializeResourceSet(TypeId typeId, CultureInfo cultureInfo)
        {
            // The resource manager is chosen by the name of the type's parameter set; the two true
            // flags let the set be loaded if needed and let lookup fall back to parent cultures.
            return Languages.GetResourceManager(typeId.GetParameterSet().Name).GetResourceSet(
                cultureInfo, true, true);
        }

        private static string GetResourceName(string resourceName)
        {
            return $"{resourceName}_Text";
        }
    }

    internal static class ResourceNameFactory
    {
        internal static string Create(string resourceName, TypeId typeId)
        {
            // typeId appears twice through its ToString, e.g. "Current" with a type id printing as
            // "T1" gives
            // "Siemens.Automation.PMC.Business.Devices.T1.InstalledFiles.T1___Current_Text".
            return $"Siemens.Automation.PMC.Business.Devices.{typeId}.InstalledFiles.{typeId}___{resourceName}_Text";
        }
    }
}
