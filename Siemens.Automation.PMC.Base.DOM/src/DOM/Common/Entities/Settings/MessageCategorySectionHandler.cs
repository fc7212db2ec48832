/*
 * Reads the message category preferences configuration section, exposing its unnamed default
 * collection as a typed collection through the empty-key indexer.
 */
using System.Configuration;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    public sealed class MessageCategorySectionHandler : ConfigurationSection
	{
        public static string SECTIONNAME = "MessageCategories";
	
		[ConfigurationProperty("", IsDefaultCollection = true)]
		public MessageCategoryPreferencesCollection MessageCategoryPreferencesCollection
		{
			get
			{
                return (MessageCategoryPreferencesCollection)base[""];
            }
		}
	}
}
