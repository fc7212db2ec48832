/*
 * Configuration section whose LimitMessage children sit directly under the section element and are
 * read as the default collection stored under the empty property name; SECTIONNAME holds the
 * section name.
 */
using System.Configuration;
using log4net;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Settings
{
    public sealed class LimitMessageSectionHandler : ConfigurationSection
    {
        public LimitMessageSectionHandler() : base() { }

        [ConfigurationProperty("", IsDefaultCollection = true)]
        public LimitMessageCollection LimitMessageCollection
        {
            get
            {
                return (LimitMessageCollection)base[""];
            }
        }

        public static string SECTIONNAME = "LimitMessages";
    }
}
