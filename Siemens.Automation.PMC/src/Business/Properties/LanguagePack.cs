/*
 * Keeps one device's localized strings for one language as a map from resource key to text. The
 * map is filled from a ResourceSet, which comes either from a resource manager looked up by
 * parameter set name or from a resx file whose name is built by the language. Callers then add,
 * rename, change or remove entries in memory. Trim drops keys that belong to no item of a given
 * parameter set. Nothing reaches disk until SaveResx writes the whole map to a resx file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.IO;
using System.CodeDom.Compiler;
using System.Diagnostics;
using Siemens.Automation.PMC.Utils;


namespace Siemens.Automation.PMC.Business.Properties
{
	[DebuggerDisplay("{Device}, {Language}")]
    class LanguagePack
    {
        internal string Device { get; set; }
        internal Language Language {get; set; }

        /// <summary>
        /// Resource name to localized text; values can be null when Add or ChangeValue is given
        /// null.
        /// </summary>
        readonly Dictionary<string, string> m_Dictionary;

        internal LanguagePack()
        {
            Device = "";
            Language = Language.EN;
            m_Dictionary = new Dictionary<string, string>();
        }

        internal string this[string key]
        {
            get
            {
                // TryGetValue leaves result null for an unknown key, so the indexer returns null
                // instead of throwing.
                string result;
                m_Dictionary.TryGetValue(key, out result);
                return result;
            }
        }

        internal void Add(string key, string value)
        {
            ChangeValue(key, value);
        }

        internal void ChangeKey(string keyOld, string keyNew)
        {
            string value;
            if (m_Dictionary.TryGetValue(keyOld, out value))
            {
                m_Dictionary.Remove(keyOld);
            }
            // When keyOld is missing, keyNew is still created from the value passed through
            // ToNotNull, and an existing keyNew entry is overwritten.
            m_Dictionary[keyNew] = value.ToNotNull();
        }

        internal void ChangeValue(string key, string newValue)
        {
            // Inserts a new key or overwrites an existing one, so Add never fails on duplicates.
            m_Dictionary[key] = newValue;
        }

        internal void Clear()
        {
            m_Dictionary.Clear();
        }

        internal bool ContainsKey(string key)
        {
            try
            {
                // A key that is stored with a null value counts as absent here.
                return this[key] != null;
            }
			catch (System.Resources.MissingManifestResourceException)
			{
				return false;
			}
		}

        internal static LanguagePack Open(string parameterSetName, Language language)
        {
            LanguagePack result = new LanguagePack();
            result.Language = language;
            result.Device = parameterSetName;
            // If no resource manager exists for the name, the returned pack is empty but still
            // carries its device and language.
            var resourceManager = Languages.GetResourceManager(parameterSetName);
            if (resourceManager != null)
            {
                // The flags ask the manager to load the set if needed and to fall back to parent
                // cultures.
                result.LoadFromResourceSet(resourceManager.GetResourceSet(language.CultureInfoResources, true, true));
            }
            return result;
        }

        /// <summary>
        /// Opens a specified multi language resx-file.
        /// </summary>
        /// <param name="parameterSetName">Name of the parameter set containing all Items with Resources. Usually the devicename.</param>
        /// <param name="language">The language of the resx-file</param>
        /// <param name="fileNameWithoutExtension">Path and resx-filename with language extension</param>
        /// <returns>LanguagePack with all included language entries</returns>
        internal static LanguagePack Open(string parameterSetName, Language language, string fileNameWithoutExtension)
        {
            // The file name comes from the language and the given base name, and the file is read
            // when the set is constructed.
            var resSet = new System.Resources.ResXResourceSet(language.GetResxFileName(fileNameWithoutExtension));
            LanguagePack result = new LanguagePack();
            result.Language = language;
            result.Device = parameterSetName;
            result.LoadFromResourceSet(resSet);

            return result;
        }

        internal void Remove(string key)
        {
            m_Dictionary.Remove(key);
        }

        internal void SaveResx(string fileName)
        {
            using (var writer = new System.Resources.ResXResourceWriter(Language.GetResxFileName(fileName)))
            {
                // Entries are written sorted by key, so keys "B_Text" and "A_Text" always appear
                // as A_Text then B_Text. Disposing the writer at the end of the using block writes
                // the file.
                foreach (var entry in m_Dictionary.OrderBy(x => x.Key))
                    writer.AddResource(entry.Key, entry.Value);
            }
        }

        internal void Trim(ParameterSet parameterSet)
        {
            // Strips at most one appendix per key: the first in array order that the key ends
            // with. For example, if "_Text" is among them, "Speed_Text" is checked as "Speed".
            var appendicesArray = LocalizedAttribute.GetDefinedFullAppendixes().ToArray();
            var keysForRemove = new List<string>();
            foreach (var key in m_Dictionary.Keys)
			{
				string keyWitoutAppendix = key;
				foreach (string appendix in appendicesArray)
				{
					if (keyWitoutAppendix.EndsWith(appendix))
					{
						keyWitoutAppendix = keyWitoutAppendix.Substring(0, keyWitoutAppendix.Length - appendix.Length);
						break;
					}
				}
				//remove if key is not contained in parameter set
                if (   !parameterSet.DictionaryProperties.ContainsKey(keyWitoutAppendix)
					&& !parameterSet.DictionaryDropDown.ContainsKey(keyWitoutAppendix)
					&& !parameterSet.DictionaryCommands.ContainsKey(keyWitoutAppendix)
					&& !parameterSet.DictionaryHardwareChannels.ContainsKey(keyWitoutAppendix)
					&& !parameterSet.DictionaryChannels.ContainsKey(keyWitoutAppendix)
                    && !parameterSet.DictionaryCockpits.ContainsKey(keyWitoutAppendix))
                {
                    // Keys are collected first and removed after the loop, because removing from
                    // the dictionary while enumerating its Keys throws InvalidOperationException.
                    keysForRemove.Add(key);
                }
            }

            foreach (var key in keysForRemove)
            {
                m_Dictionary.Remove(key);
            }
        }

        private void LoadFromResourceSet(System.Resources.ResourceSet resourceSet)
        {
            foreach (System.Collections.DictionaryEntry de in resourceSet)
            {
                // Later entries with the same key overwrite earlier ones, and a non-string value
                // makes the cast throw InvalidCastException.
                m_Dictionary[(string)de.Key] = (string)de.Value;
            }
        }
    }
}
