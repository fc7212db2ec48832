/*
 * Holds the resource strings for one name, version and culture in two maps, key to word and word
 * to key. Translation goes backwards through the source text's own pack to find the key, then
 * forwards through the target pack to find the word. Packs for other cultures are built through
 * the factory when needed.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Utils.VersionedLanguagePacks
{
    public class VersionedLanguagePack
    {
        public string Version { get; private set; }
        public CultureInfo Culture { get; private set; }
        public VersionedLanguagePackFactory.Name Name { get; private set; }
        protected readonly Dictionary<string, string> m_KeyToWord = new Dictionary<string, string>();
        private readonly Dictionary<string, string> m_WordToKey = new Dictionary<string, string>();

        public VersionedLanguagePack(VersionedLanguagePackFactory.Name name, string version, CultureInfo culture, IEnumerable<string> resourceStringNames)
        {
            Name = name;
            Version = version;
            Culture = culture;
            // Every pack reads the same resource base name and the culture argument picks the
            // strings; keys absent from the resources return null and are skipped.
            var resourceManager = new ResourceManager("Siemens.Automation.PMC.Properties.Resource", typeof(Resource).Assembly);
            foreach (var resourceStringName in resourceStringNames)
            {
                var translation = resourceManager.GetString(resourceStringName, culture);
                if (translation != null)
                {
                    m_KeyToWord.Add(resourceStringName, translation);
                    // Dictionary.Add throws ArgumentException if the list repeats a key or two
                    // keys share the same translation, so each word must map back to exactly one
                    // key.
                    m_WordToKey.Add(translation, resourceStringName);
                }
            }
        }

        /// <summary>
        /// Rebuilds the pack from the resources using the source pack's keys, rather than copying
        /// its maps.
        /// </summary>
        protected VersionedLanguagePack(VersionedLanguagePack vlp)
            : this(vlp.Name, vlp.Version, vlp.Culture, vlp.m_KeyToWord.Keys)
        {
        }

        public static VersionedLanguagePack Empty()
        {
            return new VersionedLanguagePack(VersionedLanguagePackFactory.Name.Unset, "", CultureInfo.InvariantCulture, new List<string>());
        }

        /// <summary>
        /// Null or empty text gives the shared null object, a source pack with this culture gives
        /// back the same instance, and a word unknown to its own pack returns the original text
        /// unchanged. Otherwise the key is looked up in this pack; a key missing here gives "", so
        /// the new object reports IsNullObject as true.
        /// </summary>
        public StringWithCultureInfo Translate(StringWithCultureInfo textWithOriginalCulture)
        {
            if (textWithOriginalCulture == null || textWithOriginalCulture.IsNullObject)
                return StringWithCultureInfo.NullObject();
            if (textWithOriginalCulture.LanguagePack.Culture.Equals(Culture))
                return textWithOriginalCulture;
            if (string.IsNullOrEmpty(textWithOriginalCulture.LanguagePack.ToKey(textWithOriginalCulture.String)))
                return textWithOriginalCulture;
            return new StringWithCultureInfo(ToWord(textWithOriginalCulture.LanguagePack.ToKey(textWithOriginalCulture.String)), this);
        }

        public StringWithCultureInfo Translate(StringWithCultureInfo textWithCulture, CultureInfo destinationCulture)
        {
            if (textWithCulture == null || textWithCulture.IsNullObject || destinationCulture == null)
                return StringWithCultureInfo.NullObject();
            // When the target is this pack's own culture, no new pack is needed.
            if (destinationCulture.Equals(Culture))
                return Translate(textWithCulture);
            // Any other culture builds a fresh pack from the resources on every call, keeping this
            // pack's name and version.
            var destinationVlp = VersionedLanguagePackFactory.Create(Name, Version, destinationCulture);
            return destinationVlp.Translate(textWithCulture);
        }

        public StringWithCultureInfo Translate(string text, CultureInfo fromCulture)
        {
            // The empty version lets the factory choose its default version for the source pack.
            return Translate(new StringWithCultureInfo(text, VersionedLanguagePackFactory.Create(Name, "", fromCulture)));
        }

        public bool IsKey(StringWithCultureInfo stringWithCultureInfo, string key)
        {
            // Looks the word up in this pack's map, not in the string's own pack. An unknown word
            // gives "", so a key of "" matches any unknown word.
            return ToKey(stringWithCultureInfo.String).Equals(key);
        }

        public string ToWord(string key)
        {
            if (string.IsNullOrEmpty(key))
                return "";
            string word;
            if (m_KeyToWord.TryGetValue(key, out word))
                return word;
            return "";
        }

        private string ToKey(string word)
        {
            if (string.IsNullOrEmpty(word))
                return "";
            string key;
            if (m_WordToKey.TryGetValue(word, out key))
                return key;
            return "";
        }
    }
}
