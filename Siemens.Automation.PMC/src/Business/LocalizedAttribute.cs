/*
 * Attribute that lists name appendixes for a type, with helpers that collect every appendix used
 * in this assembly. Collected appendixes are de-duplicated and each gets a leading underscore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    public class LocalizedAttribute : Attribute
    {
        private readonly string[] m_Appendixes;

        public LocalizedAttribute(params string[] appendixes)
        {
            m_Appendixes = appendixes;
        }

        public string[] Appendixes
        {
            get { return m_Appendixes; }
        }

        /// <summary>
        /// Prefixes a single underscore. For example, "x" becomes "_x" and an empty string becomes
        /// "_".
        /// </summary>
        public static string GetFullAppendix(string appendix)
        {
            return @"_" + appendix;
        }

        /// <summary>
        /// Scans every loadable type in the assembly that declares this attribute. Only attributes
        /// placed directly on a type count, because inherit is false. It flattens their appendixes,
        /// removes duplicates before prefixing, then maps each one through GetFullAppendix. The
        /// query is lazy, so the reflection scan runs again on each enumeration.
        /// </summary>
        public static IEnumerable<string> GetDefinedFullAppendixes()
        {
            return typeof(LocalizedAttribute).Assembly.GetLoadableTypes()
                .SelectMany(
                    type =>
                        type.GetCustomAttributes(typeof(LocalizedAttribute), false).Cast<LocalizedAttribute>(),
                    (type, localizedAttribute) => new
                    {
                        type,
                        localizedAttribute
                    })
                .SelectMany(a => a.localizedAttribute.Appendixes, (a, appendix) => appendix)
                .Distinct()
                .Select(x => GetFullAppendix(x));
        }
    }
}
