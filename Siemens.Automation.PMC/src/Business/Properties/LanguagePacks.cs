using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Properties
{
    internal class LanguagePacks : IEnumerable<LanguagePack>
    {
        private readonly List<LanguagePack> m_LanguagePacks = new List<LanguagePack>(2);

        public IEnumerator<LanguagePack> GetEnumerator()
        {
            // Enumerates every language known to Languages, not only the stored packs; Get creates
            // and stores any missing pack, so enumeration can grow m_LanguagePacks.
            return Languages.Instance.GetLanguages().Select(Get).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(LanguagePack languagePack)
        {
            // Ignores a pack whose language is already present; the first pack added for a
            // language wins.
            if (m_LanguagePacks.All(x => x.Language != languagePack.Language))
            {
                m_LanguagePacks.Add(languagePack);
            }
        }

        public LanguagePack Get(Language language)
        {
            var languagePack = m_LanguagePacks.FirstOrDefault(x => x.Language == language);
            if (languagePack == null)
            {
                //create a new language pack and add it
                var baseLanguagePack = m_LanguagePacks.FirstOrDefault();
                var device = "";
                if (baseLanguagePack != null)
                    device = baseLanguagePack.Device;
                languagePack = LanguagePack.Open(device, language);
                m_LanguagePacks.Add(languagePack);
            }

            return languagePack;
        }

        /// <summary>
        ///  Gets the language pack for the current UI culture language
        /// </summary>
        public LanguagePack GetCurrent()
        {
            return Get(Languages.GetCurrentLanguage());
        }

        /// <summary>
        ///     Saves a new key/value pair for all available languages
        /// </summary>
        public void AddResource(string key, string value)
        {
            foreach (LanguagePack language in this)
            {
                language.Add(key, value);
            }
        }

        /// <summary>
        ///     Saves a new key/value pair for all languages
        /// </summary>
        public void AddResource(string key, Dictionary<Language, string> values)
        {
            foreach (LanguagePack language in this)
            {
                // Throws KeyNotFoundException if values has no entry for one of the enumerated
                // languages.
                language.Add(key, values[language.Language]);
            }
        }

        /// <summary>
        ///     Changes the key of a resource item (all languages)
        /// </summary>
        public void ChangeResourceKey(string oldKey, string newKey)
        {
            foreach (LanguagePack language in this)
            {
                language.ChangeKey(oldKey, newKey);
            }
        }

        public void ChangeResourceValueText(ParameterSetItem item, string text)
        {
            // Resource keys for item text follow the pattern "<item name>_Text"; an item named
            // "Speed" uses "Speed_Text".
            var key = item.Name + "_Text";
            GetCurrent().ChangeValue(key, text);
        }

        public void Clear()
        {
            m_LanguagePacks.Clear();
        }

        /// <summary>
        ///     Gets the list of all dictionaries with a specific key (ganze zeile einer resource)
        /// </summary>
        /// <param name="key">Key.</param>
        public Dictionary<Language, string> GetResource(string key)
        {
            var valueDict = new Dictionary<Language, string>();
            foreach (LanguagePack language in this)
            {
                //get the item
                var item = language.ContainsKey(key) ? language[key] : "";
                valueDict.Add(language.Language, item);
            }
            return valueDict;
        }

        /// <summary>
        ///     Removes a resource for all languages
        /// </summary>
        public void RemoveResource(string key)
        {
            // Iterates only the stored packs, so unlike the other methods it creates no missing
            // packs.
            foreach (LanguagePack language in m_LanguagePacks)
            {
                language.Remove(key);
            }
        }

        /// <summary>
        ///     Sets the value of a resource item for a given language.
        /// </summary>
        /// <param name="language">Language.</param>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        public void SetResourceValue(Language language, string key, string value)
        {
            var languagePack = Get(language);
            if (languagePack.ContainsKey(key))
            {
                languagePack.ChangeValue(key, value);
            }
            else
            {
                // A missing key is added for every language with the same value, not only for the
                // requested one.
                AddResource(key, value);
            }
        }

        /// <summary>
        /// ordered items should always mean real used items because here we restructure the language pack...
        /// </summary>
        internal void Trim(ParameterSet parameterSet)
        {
            //remove not used strings
            foreach (var languagePack in m_LanguagePacks.Where(x => x != null))
            {
                languagePack.Trim(parameterSet);
            }
        }
    }
}
