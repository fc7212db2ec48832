using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Utils
{
    public static class LocalizeFromExtensions
    {
        /// <summary>
        /// Text of name: a key of the Resource table, or "collection.item" of a drop-down collection
        /// in the parameter set of typeId (as LocalizedNameAttribute reads it).
        /// </summary>
        public static string Get(LocalizeFrom localizeFrom, TypeId typeId, string name)
        {
            if (localizeFrom == LocalizeFrom.ParameterSetDropDownCollections)
            {
                string[] parts = name.Split(new[] { '.' }, 2);
                return typeId.GetParameterSet().GetDropDownCollection(parts[0]).FindItemByName(parts[1]).DisplayMember;
            }
            return Resource.ResourceManager.GetString(name) ?? name;
        }
    }
}
