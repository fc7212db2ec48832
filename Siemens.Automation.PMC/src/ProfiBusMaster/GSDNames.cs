using System.Collections.Generic;
using Siemens.Automation.PMC.Business;

namespace ProfiBusMaster
{
    /// <summary>
    /// Dictionary for gsd to determine a proper creation of profibus devices
    /// </summary>
    public static class GSDNames
    {
        /// <summary>
        /// Keys are four hex digits in upper case, and lookups compare them with ordinal
        /// case-sensitive rules, so "81a6" finds nothing.
        /// </summary>
        private static readonly Dictionary<string, TypeId> m_GSDDictionary = new Dictionary<string, TypeId>
        {
            { "81A6", TypeId.COM800 },
            { "81B6", TypeId.COM100 },
            { "8163", TypeId.PAC3200 },
            { "8173", TypeId.PAC4200 },
            { "80C0", TypeId.Sentron3VL }
        };

        /// <summary>
        /// This returns the shared mutable dictionary itself, so any caller that adds or removes an
        /// entry changes it for the whole process.
        /// </summary>
        public static Dictionary<string, TypeId> GSDDictionary
        {
            get { return m_GSDDictionary; }
        }
    }
}
