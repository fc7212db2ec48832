/*
 * Decides whether a firmware update from the installed version to a target version is permitted.
 * Every check returns true at once when FeatureToggle.EnableAnyFirmwareUpdate is active.
 * CheckBackwardUpdate requires a strictly newer target. SignedNotSignedCheck bounds COM800/COM100
 * and DSP800 updates by version thresholds. IsItKnownVersion requires the target to match a
 * firmware dropdown entry.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using System;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class FwVersion
    {
        protected bool CheckBackwardUpdate(Version fromVersion, DeviceVersion toVersion)
        {
            // && binds tighter than ||. A null target fails, and an equal target fails as well,
            // for example 4.2.0 to 4.2.0.
            return FeatureToggle.EnableAnyFirmwareUpdate.IsActive || toVersion.Version != null && toVersion.Version.CompareTo(fromVersion) > 0;
        }

        protected bool SignedNotSignedCheck(Version fromVersion, DeviceVersion toVersion, TypeId deviceType)
        {
            if (FeatureToggle.EnableAnyFirmwareUpdate.IsActive)
            {
                return true;
            }
            if (deviceType == TypeId.COM800 || deviceType == TypeId.COM100)
            {
                // A source at 4.2 or later allows any target. Otherwise the target must be below
                // 4.2 or exactly 4.2.0. A target parsed from "4.2" has Build -1 and is therefore
                // rejected.
                if (fromVersion.Major > 4 || (fromVersion.Major == 4 && fromVersion.Minor >= 2))
                    return true;
                if (toVersion.Version != null)
                {
                    if (toVersion.Version.Major < 4)
                        return true;
                    return toVersion.Version.Major == 4 
                        && toVersion.Version.Minor < 2 || 
                        toVersion.Version.Major == 4 
                        && toVersion.Version.Minor == 2 
                        && toVersion.Version.Build == 0;
                }

                return false;
            }
            else if (deviceType == TypeId.DSP800)
            {
                // A source at 2.0.7 or later allows any target. Otherwise the target must be below
                // 2 or 2.0.x with build up to 7; for example, 2.0.5 to 2.1.0 is refused.
                if (fromVersion.Major > 2 || 
                    (fromVersion.Major == 2 && fromVersion.Minor > 0) ||
                    (fromVersion.Major == 2 && fromVersion.Minor == 0 && fromVersion.Build >= 7))
                    return true;
                return toVersion.Version != null && 
                    (toVersion.Version.Major < 2 || 
                    (toVersion.Version.Major == 2 && toVersion.Version.Minor == 0 && toVersion.Version.Build <= 7));
            }
            return true;
        }

        protected bool IsItKnownVersion(DeviceVersion toVersion, DropDownCollection firmwareCollection)
        {
            if (FeatureToggle.EnableAnyFirmwareUpdate.IsActive)
            {
                return true;
            }
            return toVersion.Version != null && firmwareCollection.Items.ToArray().Any(x => this.Compare(((DropDownListItem)x).ValueMember , toVersion.Version.ToString()));
        }

        /// <summary>
        /// Compares only major and minor tokens, and minor only when both strings have one, so "4"
        /// matches "4.3" and "4.2.1" matches "4.2.0".
        /// </summary>
        private bool Compare(string first, string second)
        {
            string[] firstVersionTokens = first.Split('.');
            string[] secondVersionTokens = second.Split('.');
            if (firstVersionTokens[0] != secondVersionTokens[0])
            {
                return false;
            }
            if (firstVersionTokens.Length > 1 && secondVersionTokens.Length > 1 && !(firstVersionTokens[1] == secondVersionTokens[1]))
            {
                return false;
            }
            return true;
        }

    }
}
