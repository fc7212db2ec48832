using System.Collections.Generic;
using System.Collections;
using System.Resources;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// This class provides extension methods on classes <see cref="ResourceSet"/>
    /// </summary>
    public static class ResourceSetExtensions
    {
        /// <summary>
        /// Returns all string resources of the <see cref="ResourceSet"/>
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> GetStringResources(this ResourceSet resourceSet)
        {
            // A ResourceSet enumerates DictionaryEntry pairs; entries whose value is not a string
            // (images, streams) are skipped, so the result can be shorter than the set.
            foreach (DictionaryEntry resource in resourceSet)
            {
                if (resource.Value is string s)
                {
                    // Keys of a .resx-based set are strings, so the cast holds for the entries
                    // that reach here.
                    yield return new KeyValuePair<string, string>((string)resource.Key, s);
                }
            }
        }
    }
}
