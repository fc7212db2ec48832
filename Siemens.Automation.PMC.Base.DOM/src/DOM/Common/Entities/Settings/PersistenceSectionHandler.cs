/*
 * A .NET configuration section, registered under the name in SECTIONNAME, that holds three string
 * settings for project file extensions. Each property reads and writes the section's base indexer
 * under a private constant key, and that same constant names the configuration attribute.
 */
using System.Configuration;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    public sealed class PersistenceSectionHandler : ConfigurationSection
    {
        public PersistenceSectionHandler()
        {
        }

        /// <summary>
        /// The attribute name and the indexer key come from the same constant, so renaming the
        /// constant changes the expected config attribute too.
        /// </summary>
        [ConfigurationProperty(PROJECTEXTENSIONPROPERTY)]
        public string ProjectExtension
        {
            get
            {
                return (string)base[PROJECTEXTENSIONPROPERTY];
            }
            set
            {
                base[PROJECTEXTENSIONPROPERTY] = value;
            }
        }

        [ConfigurationProperty(PROJECTEXTENSION_SIMATICPOWERCONTROL)]
        public string ProjectExtensionSimaticPowercontrol
        {
            get
            {
                return (string)base[PROJECTEXTENSION_SIMATICPOWERCONTROL];
            }
            set
            {
                base[PROJECTEXTENSION_SIMATICPOWERCONTROL] = value;
            }
        }
        [ConfigurationProperty(PROJECTEXTENSION_SENTRONPOWERCONFIG)]
        public string ProjectExtensionSentronPowerconfig
        {
            get
            {
                return (string)base[PROJECTEXTENSION_SENTRONPOWERCONFIG];
            }
            set
            {
                base[PROJECTEXTENSION_SENTRONPOWERCONFIG] = value;
            }
        }
        /// <summary>
        /// This field is static but not readonly, so any code can reassign it.
        /// </summary>
        public static string SECTIONNAME = "Persistence";

        private const string PROJECTEXTENSIONPROPERTY = "ProjectExtension";
        private const string PROJECTEXTENSION_SIMATICPOWERCONTROL = "ProjectExtensionSimaticPowercontrol";
        private const string PROJECTEXTENSION_SENTRONPOWERCONFIG = "ProjectExtensionSentronPowerconfig";
    }
}
