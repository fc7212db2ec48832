/*
 * Defines a configuration section that holds a default culture and a default text, each stored in
 * the base section's property collection under a fixed key. The culture is kept as a string and
 * turned into a CultureInfo on each read, while writing a CultureInfo stores only its two-letter
 * language name.
 */
#region Using Directives

using System.Globalization;
using System.Configuration;

#endregion

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings {
    /// <summary>
    /// Summary description for LocalizationSectionHandler.
    /// </summary>
    public sealed class LocalizationSectionHandler : ConfigurationSection
    {
        #region Constants

        /// <summary>
        /// XMLTag for Section.
        /// </summary>
        private const string DEFAULTCULTUREINFOPROPERTY = "DefaultCultureInfo";

        /// <summary>
        /// XMLTag for Section.
        /// </summary>
        private const string DEFAULTTEXTPROPERTY = "DefaultText";

        /// <summary>
        /// XMLTag for Section.
        /// </summary>
        public static string SECTIONNAME = "Localization";

        #endregion

        #region Constructors

        public LocalizationSectionHandler()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// When the configuration file has no such attribute, the base indexer returns the declared
        /// default, so the getter yields "en".
        /// </summary>
        [ConfigurationPropertyAttribute(DEFAULTCULTUREINFOPROPERTY, DefaultValue="en")]
        public string DefaultCultureInfoAsString
        {
            get { return (string)base[DEFAULTCULTUREINFOPROPERTY]; }
            set { base[DEFAULTCULTUREINFOPROPERTY] = value; }
        }

        public CultureInfo DefaultCultureInfo
        {
            // A new CultureInfo is built on every read, so a stored name that CultureInfo does not
            // recognise makes this getter throw.
            get { return new CultureInfo(DefaultCultureInfoAsString); }
            // Region data is dropped: setting "de-DE" stores "de", and reading it back gives the
            // neutral culture "de".
            set { DefaultCultureInfoAsString = value.TwoLetterISOLanguageName; }
        }

        /// <summary>
        /// An absent attribute reads as the empty string, not null.
        /// </summary>
        [ConfigurationPropertyAttribute(DEFAULTTEXTPROPERTY, DefaultValue = "")]
        public string DefaultText
        {
            get { return (string)base[DEFAULTTEXTPROPERTY]; }
            set { base[DEFAULTTEXTPROPERTY] = value; }
        }

        #endregion
    }
}
