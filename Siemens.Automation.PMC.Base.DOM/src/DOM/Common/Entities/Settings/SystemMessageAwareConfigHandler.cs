using System.Configuration;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    #region SystemMessageSectionHandler

    /// <summary>
    /// used to load the systemmessages into the current running process
    /// </summary>
    public sealed class SystemMessageSectionHandler : ConfigurationSection
    {
        /// <summary>
        /// Name under which this section is registered in the configuration file; the other two
        /// handlers keep their names as mutable static fields instead of constants.
        /// </summary>
        public const string SECTIONNAME = "SystemMessages";

        /// <summary>
        /// default ctor
        /// </summary>
        public SystemMessageSectionHandler()
        {
        }

        /// <summary>
        /// systemmessagecollection for custom sectionhandler
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public SystemMessageCollection SystemMessageCollection
        {
            get
            {
                // The empty property name together with IsDefaultCollection lets the message
                // elements sit directly under the section element, without a wrapping collection
                // element.
                return (SystemMessageCollection)base[""];
            }
        }
    }

    #endregion SystemMessageSectionHandler

    #region ObjectLibrarySectionHandler
    /// <summary>
    /// used to load the object libraries into the current running process
    /// </summary>
    public sealed class ObjectLibrarySectionHandler : ConfigurationSection
    {

        /// <summary>
        /// default ctor
        /// </summary>
        public ObjectLibrarySectionHandler()
        {
        }

        /// <summary>
        /// objectlibraryelementcollection for custom sectionhandler
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public ObjectLibraryElementCollection ObjectLibraryElementCollection
        {
            get
            {
                // Empty key selects the default collection, so library entries are read as direct
                // children of the section element.
                return (ObjectLibraryElementCollection)base[""];
            }
        }

        /// <summary>
        /// Static but not readonly, so any code can reassign it; a changed value then no longer
        /// matches the section name in the configuration file.
        /// </summary>
        public static string SECTIONNAME = "ObjectLibraries";

    }
    #endregion ObjectLibrarySectionHandler


    #region LimitMessageSectionHandler

    /// <summary>
    /// used to load the limitmessages into the current running process
    /// </summary>
    public sealed class LimitMessageSectionHandler : ConfigurationSection
    {

        /// <summary>
        /// default ctor
        /// </summary>
        public LimitMessageSectionHandler()
        {
        }

        /// <summary>
        /// limitmessagecollection for custom sectionhandler
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public LimitMessageCollection LimitMessageCollection
        {
            get
            {
                // Same default collection pattern as the other handlers: limit message entries are
                // direct children of the section.
                return (LimitMessageCollection)base[""];
            }
        }

        public static string SECTIONNAME = "LimitMessages";

    }

    #endregion LimitMessageSectionHandler
}
