/*
 * Builds custom TimeZoneInfo objects for a UTC offset and optional daylight-saving rules, keyed by
 * a text id. GetTimeZoneInfoId turns the offset and each rule into that id. The offset overload
 * looks the id up in a static dictionary by way of the string overload. If nothing is found, it
 * creates a new zone with that id and a readable display name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Siemens.Automation.PMC.Utils
{
    internal static class CustomTimeZones
    {
        private static Dictionary<string, TimeZoneInfo> m_CustomTimeZones = new Dictionary<string, TimeZoneInfo>();

        public static TimeZoneInfo GetCustomTimeZoneInfo(string id)
        {
            // An unknown id gives null rather than an exception, and the offset overload relies on
            // that to decide when to create a zone.
            if (!m_CustomTimeZones.ContainsKey(id))
            {
                return null;
            }
            else
            {
                return m_CustomTimeZones[id];
            }
        }

        public static TimeZoneInfo GetCustomTimeZoneInfo(TimeSpan offset, TimeZoneInfo.AdjustmentRule[] adjustmentRules = null)
        {
            string id = GetTimeZoneInfoId(offset, adjustmentRules);
            TimeZoneInfo tz = GetCustomTimeZoneInfo(id);
            if (tz == null) // create tz only if it doesn't exist
            {
                // The explicit "+" is added only for zero or positive offsets because TimeSpan
                // already prints its own minus sign: 5h30m gives "UTC+05:30:00", -3h gives
                // "UTC-03:00:00".
                string tzDisplayName = "UTC" + (offset >= new TimeSpan(0) ? "+" : "") + offset;
                // Any non-null rules array, even an empty one, adds " DayLightSaving = True".
                tzDisplayName += " DayLightSaving = " + (adjustmentRules != null);
                // The standard and daylight names are left empty, and the framework checks the
                // rules against the offset, throwing if they do not fit.
                tz = TimeZoneInfo.CreateCustomTimeZone(id, offset, tzDisplayName, string.Empty, string.Empty,
                                                     adjustmentRules);
            }
            return tz;
        }

        private static string GetTimeZoneInfoId(TimeSpan offset, TimeZoneInfo.AdjustmentRule[] adjustmentRules = null)
        {
            StringBuilder id = new StringBuilder();

            id.Append("Offset: ");
            // Without adjustment rules the id stops here, after the offset, so each rule-less
            // offset yields its own id.
            id.Append("UTC" + (offset >= new TimeSpan(0) ? "+" : "") + offset);

            // Each rule adds a block "ARn: ..." after a single "|", with spaces between blocks, so
            // two rule sets with the same dates give the same id.
            if (adjustmentRules != null)
            {
                id.Append("|");

                int i = 0;
                foreach (TimeZoneInfo.AdjustmentRule rule in adjustmentRules)
                {
                    i++;
                    id.Append("AR" + i + ": ");

                    id.Append("Start date: ");
                    // DateStart and DateEnd are formatted with the current culture, so the same
                    // rules can give different ids under different cultures.
                    id.Append(rule.DateStart + "|");
                    id.Append("End date: ");
                    id.Append(rule.DateEnd + "|");
                    id.Append("DST offset: ");
                    id.Append((offset >= new TimeSpan(0) ? "+" : ""));
                    id.Append(rule.DaylightDelta + "|");
                    id.Append("DST start: ");
                    // Only Month and Day of each transition go into the id, padded to two digits:
                    // March 25 becomes "03/25".
                    id.Append((rule.DaylightTransitionStart.Month).ToString("d2") + "/");
                    id.Append((rule.DaylightTransitionStart.Day).ToString("d2") + "|");
                    id.Append("DST end: ");
                    id.Append((rule.DaylightTransitionEnd.Month).ToString("d2") + "/");
                    id.Append((rule.DaylightTransitionEnd.Day).ToString("d2"));

                    // A space separates blocks but is not added after the last one.
                    if (i != adjustmentRules.Count())
                    {
                        id.Append(" ");
                    }
                }
            }
            return id.ToString();
        }
    }
}
