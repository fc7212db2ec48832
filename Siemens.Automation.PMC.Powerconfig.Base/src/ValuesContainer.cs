// Written from its callers (Entity and the IPAddress/MACAddress/ProposedValues/LocalizedStrings editors): the values
// the property grid's editors offer, per parameter name.
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// Shared by name across entities; Entity fills it while loading the property specs.
    /// </summary>
    internal static class ValuesContainer
    {
        public static Dictionary<string, IPAddress> IPAddressValuesDictionary = new Dictionary<string, IPAddress>();
        public static Dictionary<string, PhysicalAddress> MACAddressValuesDictionary = new Dictionary<string, PhysicalAddress>();
        public static Dictionary<string, List<object>> ProposedValuesDictionary = new Dictionary<string, List<object>>();
        public static Dictionary<string, Dictionary<object, string>> LocalizedStringsValuesDictionary = new Dictionary<string, Dictionary<object, string>>();
    }
}
