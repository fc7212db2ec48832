/*
 * Filters project items against a user search string in which "*" is a wildcard, and returns a
 * flat record for each item that matches. Do turns the string into a regular expression pattern.
 * It then builds one QuickSearchItem per handle by turning the name, the type's default text and
 * the communication settings into strings. It keeps the record when any of those strings matches
 * the pattern. Each record holds the handle, so the caller can get back to the matched item.
 */
using Siemens.Automation.PMC.Utils;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Siemens.Automation.PMC.Business
{
    public class QuickSearch
    {
        public List<QuickSearchItem> Do(ProjectItemHandles handles, string searchString)
        {
            var result = new List<QuickSearchItem>();
            // A null or empty search string returns an empty list, not every item.
            if (string.IsNullOrEmpty(searchString))
            {
                return result;
            }

            // Only "*" acts as a wildcard, because Regex.Escape escapes every other metacharacter.
            // For example, "PAC*1" escapes to "PAC\*1", becomes "PAC.*1" and then ".*PAC.*1", so a
            // match may begin anywhere in a field. In "192.168" the dot stays literal.
            var regexLike = ".*" + Regex.Escape(searchString).Replace("\\*", ".*");

            foreach (IProjectItemHandle item in handles)
            {
                {
                    // Missing strings become string.Empty and missing addresses become empty
                    // strings, so every field holds a string. Numbers use the invariant culture,
                    // so digits match the same way on any system locale.
                    var qsItem = new QuickSearchItem()
                    {
                        Handle = item,
                        Name = item.Name,
                        DeviceType = item.TypeId.GetDefaultText(),
                        OrderNumber = item.Communication.OrderNumber ?? string.Empty,
                        SerialNumber = item.Communication.SerialNumber ?? string.Empty,
                        PlantIdentifier = item.Communication.PlantIdentifier ?? string.Empty,
                        LocationIdentifier = item.Communication.LocationIdentifier ?? string.Empty,
                        IpAddress = item.Communication.Tcp.HostAddress != null ? item.Communication.Tcp.HostAddress.ToDisplayString() : string.Empty,
                        ModbusAddress = item.Communication.ModbusAddress.ToString(CultureInfo.InvariantCulture),
                        ProfibusAddress = item.Communication.Profibus.Address.ToString(CultureInfo.InvariantCulture),
                        FirmwareVersion = item.Communication.Firmware != null ? item.Communication.Firmware.ToString(CultureInfo.InvariantCulture) : string.Empty
                    };

                    // The chain stops at the first field that matches, so each item is added at
                    // most once, in the order the handles are enumerated.
                    if (qsItem.Name.RegexMatch(regexLike)
                        || qsItem.DeviceType.RegexMatch(regexLike)
                        || qsItem.OrderNumber.RegexMatch(regexLike)
                        || qsItem.SerialNumber.RegexMatch(regexLike)
                        || qsItem.PlantIdentifier.RegexMatch(regexLike)
                        || qsItem.LocationIdentifier.RegexMatch(regexLike)
                        || qsItem.IpAddress.RegexMatch(regexLike)
                        || qsItem.ModbusAddress.RegexMatch(regexLike)
                        || qsItem.ProfibusAddress.RegexMatch(regexLike)
                        || qsItem.FirmwareVersion.RegexMatch(regexLike)
                        )
                    {
                        result.Add(qsItem);
                    }
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Holds string copies taken at search time, so later changes to the handle are not reflected
    /// in these fields.
    /// </summary>
    public class QuickSearchItem
    {
        public IProjectItemHandle Handle { get; set; }
        public string Name { get; set; }
        public string DeviceType { get; set; }
        public string OrderNumber { get; set; }
        public string SerialNumber { get; set; }
        public string PlantIdentifier { get; set; }
        public string LocationIdentifier { get; set; }
        public string IpAddress { get; set; }
        public string ModbusAddress { get; set; }
        public string ProfibusAddress { get; set; }
        public string FirmwareVersion { get; set; }
    }
}
