/*
 * Defines a configuration section whose Medium elements sit directly inside it, as its unnamed
 * default collection, read through MediumCollection.
 */
using System.Configuration;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Settings
{
    public sealed class MediumSectionHandler : ConfigurationSection
    {
        public static string SECTIONNAME = "Medium";

        public MediumSectionHandler()
        {

        }

        [ConfigurationProperty("", IsDefaultCollection = true)]
        public MediumCollection MediumCollection
        {
            get { return (MediumCollection)base[""]; }
        }

    }
}
