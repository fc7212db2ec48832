using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// Map for assigning a firmware version to a package version or versions
    ///
    /// Mapping pair first: package version second: firmware version (semicolon separated list)
    /// </summary>
    public class DataSetVersionFirmwareMap
    {
        /// <summary>
        /// Each pair holds First = package version and Second = a semicolon-separated list of
        /// firmware versions.
        /// </summary>
        public List<Pair<string, string>> Map { get; set; }
        public string DefaultVersion { get; set; }

        [UsedImplicitly]
        public DataSetVersionFirmwareMap()
        {
            Map = new List<Pair<string, string>>();
        }

        /// <summary>
        /// The list is stored by reference, not copied.
        /// </summary>
        public DataSetVersionFirmwareMap(List<Pair<string, string>> map)
        {
            Map = map;
        }

        /// <summary>
        /// Checks,
        /// ...if the installed firmware is present in this mapping.
        /// ...and then checks if the package/version is correct and
        ///     if the map has two matches and the actual package is the newer
        /// </summary>
        /// <param name="package">The package/version value.</param>
        /// <param name="firmware">The firmware value.</param>
        /// <returns>Returns true/false if input is correct/faulty</returns>
        public bool CheckCompatiblePackage(string package, string firmware)
        {
            var isFirmwarePresent = false;
            // Scans from the end; once a pair lists the firmware, that pair and every earlier pair
            // are accepted for the package. With map [(P1,"F1"),(P2,"F2")], firmware F2 accepts P1
            // and P2, while F1 accepts only P1.
            for (var i = Map.Count - 1; i >= 0; i--)
            {
                var pair = Map[i];
                if (!isFirmwarePresent)
                {
                    var firmwareList = pair.Second.SplitTrim(';');
                    if (firmwareList.Any(x => x == firmware))
                    {
                        // found the proper mapping... the mapping will find the oldest map
                        isFirmwarePresent = true;
                    }
                }
                if (isFirmwarePresent && pair.First == package)
                {
                    // found... hurray
                    return true;
                }
            }
            return false;
        }

        public string GetPackage(string supportedFirmware)
        {
            if (Map.Count == 0)
                return DefaultVersion;

            // Only the first firmware of the list is looked up; First throws when no pair contains
            // it.
            var itemFirmware = supportedFirmware.Split(';')[0];
            return Map.First(x => x.Second.Split(';').Select(y => y.Trim()).Contains(itemFirmware)).First;
        }

        public string GetFirmwareVersion(string dataSetVersions)
        {
            if (string.IsNullOrEmpty(dataSetVersions))
                return DefaultVersion;

            var packages = dataSetVersions.SplitTrim(';');
            var i = 0;

            //First assigned version is valid by definition for any other version.
            Pair<string, string> first;
            // Skips leading packages that are not in the map; the first one that matches supplies
            // the base firmware list.
            do
            {
                first = Map.FirstOrDefault(x => x.First == packages[i]);
                i++;
            } while (first == null && i < packages.Length);

            // Returns an empty string, not DefaultVersion, when no package is mapped.
            if (first == null)
                return "";

            //List where all found matches are added. Highest version is the lowest common version required by the set of packages.  
            var found = new List<string>() { first.Second };
            while (i < packages.Length)
            {
                // Packages that are not found are skipped silently.
                var matchPackage = Map.FirstOrDefault(x => x.First == packages[i].Trim());
                if (matchPackage != null)
                    found.Add(matchPackage.Second);
                i++;
            }

            var list = new List<string>();
            foreach (var item in found)
            {
                list.AddRange(item.SplitTrim(';'));
            }
            // The union of the firmware lists is deduplicated and sorted as ordinal text, so "10"
            // sorts before "9". The lists "F1;F2" and "F2;F3" give "F1; F2; F3".
            return list.Distinct().OrderBy(s => s).ToString("; ");
        }

        public string GetFirmwareVersion(string parameterSetItemVersionRange, string dataSetVersions)
        {
            var compatibleVersions = parameterSetItemVersionRange.SplitTrim(';');
            var dataSetVersion = GetFirmwareVersion(dataSetVersions).SplitTrim(';');
            // Keeps only the firmware versions that are both in the item's range and allowed by
            // the data sets, sorted, for example range "A;B" and allowed "B;C" give "B".
            return compatibleVersions.Intersect(dataSetVersion).OrderBy(s => s).ToString("; ");
        }
    }

    internal static class DataSetVersionFirmwareMapExtensions
    {
        internal static bool IsEmpty(this DataSetVersionFirmwareMap mapping)
        {
            // A null mapping counts as empty.
            return mapping == null || mapping.Map.Count == 0;
        }
    }
}
