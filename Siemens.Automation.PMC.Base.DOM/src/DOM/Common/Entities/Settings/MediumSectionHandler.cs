/*
 * Configuration section whose unnamed default collection exposes the configured media as a
 * MediumCollection, read through the System.Configuration indexer with an empty key.
 */
using System.Configuration;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    /// <summary>
    /// Summary description for MediumSectionHandler.
    /// </summary>
    public sealed class MediumSectionHandler : ConfigurationSection
    {
        public static string SECTIONNAME = "Medium";

        public MediumSectionHandler() : base()
        {
        }

        /// <summary>
        /// IsDefaultCollection lets the collection's elements sit directly inside the section
        /// element.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public MediumCollection MediumCollection
        {
            get
            {
                return (MediumCollection)base[""];
            }
        }
    }
}
