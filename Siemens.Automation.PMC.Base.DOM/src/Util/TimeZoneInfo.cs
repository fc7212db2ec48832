using System;
using System.Globalization;
using Microsoft.Win32;

namespace Siemens.Automation.PMC.Base.Util
{
    /// <summary>
    /// This class represents a Timezone information object.
    /// </summary>
    /// <remarks>
    /// The Timezone information contains a displayname (eg. Europe/London),
    /// the DST (daylight savings time) adjustment and all information about
    /// when the transitions occur.
    /// 
    /// This class was derived from TimeZone, but this caused implementation
    /// problems on windows 95/98/ME and for un-initialized data, therefore
    /// this is now a completly custom class, and does not derive from TimeZone.
    /// </remarks>
    [Serializable()]
    public class TimeZoneInfo
    {
        /// <summary>
        /// Every field is filled only from a registry key in InitFromTimeZoneKey; the private
        /// constructor leaves them at their defaults.
        /// </summary>
        private string displayName;
        private string standardName;
        private string daylightName;

        private int index;

        private bool supportsDst;

        /// <summary>
        /// Bias follows the registry sign convention: the offset is the negated bias, so a zone of
        /// UTC+1 stores a bias of -60 minutes.
        /// </summary>
        private TimeSpan bias;
        /// <summary>
        /// Added to Bias while daylight saving is in effect; for example -60 + -60 gives -120
        /// minutes, that is UTC+2.
        /// </summary>
        private TimeSpan daylightBias;

        private DateTime standardTransitionTimeOfDay;
        /// <summary>
        /// A month of zero means no daylight transition exists; see supportsDst.
        /// </summary>
        private int standardTransitionMonth;
        /// <summary>
        /// A week value of 1 to 4 selects that occurrence of the weekday in the month; any higher
        /// value selects the last one (see GetRelativeDate).
        /// </summary>
        private int standardTransitionWeek;
        /// <summary>
        /// Day of week numbered as in System.DayOfWeek: 0 is Sunday.
        /// </summary>
        private int standardTransitionDayOfWeek;

        private DateTime daylightTransitionTimeOfDay;
        private int daylightTransitionMonth;
        private int daylightTransitionWeek;
        private int daylightTransitionDayOfWeek;

        #region Constructors

        /// <summary>
        /// This method initializes a new instance which doesnt
        /// contain any information.
        /// </summary>
        private TimeZoneInfo()
        {
        }
        #endregion

        #region Overrides

        public override string ToString()
        {
            return this.DisplayName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The display name (Identifier) of the timezone.
        /// </summary>
        /// <remarks>
        /// This is the name which uniquely identifies the
        /// timezone. Usually this consists out of the state and the
        /// major cities location, eg. Europe/London.
        /// </remarks>
        public string DisplayName
        {
            get { return this.displayName; }
        }

        /// <summary>
        /// The name of the timezone when daylight savings are
        /// not active.
        /// </summary>
        public string StandardName
        {
            get { return this.standardName; }
        }

        /// <summary>
        /// The name of the timezone when daylight savings are
        /// active.
        /// </summary>
        public string DaylightName
        {
            get { return this.daylightName; }
        }

        /// <summary>
        /// The index to the timezone table.
        /// </summary>
        public int Index
        {
            get { return this.index; }
        }

        /// <summary>
        /// The supports daylight savings flag.
        /// </summary>
        public bool SupportsDaylightSavings
        {
            get { return this.supportsDst; }
            // The setter allows daylight saving to be forced off (or on) regardless of the
            // registry data.
            set { this.supportsDst = value; }
        }

        /// <summary>
        /// The Bias of the timezone.
        /// </summary>
        /// <remarks>
        /// The bias is the offset of the timezone without
        /// the daylight savings adjustment.
        /// </remarks>
        public TimeSpan Bias
        {
            get { return this.bias; }
        }

        /// <summary>
        /// The bias of the timezone when daylight savings are active.
        /// </summary>
        /// <remarks>
        /// The daylight bias is always relative to the bias of this
        /// timezone. Meaning, that the sum of bias and daylight bias
        /// determines the effective offset of the timezone.
        /// </remarks>
        public TimeSpan DaylightBias
        {
            get { return this.daylightBias; }
        }

        /// <summary>
        /// The time of day when the transition to standard time occours.
        /// </summary>
        public DateTime StandardTransitionTimeOfDay
        {
            get { return this.standardTransitionTimeOfDay; }
        }

        /// <summary>
        /// The month when the transition to standard time occours.
        /// </summary>
        public int StandardTransitionMonth
        {
            get { return this.standardTransitionMonth; }
        }

        /// <summary>
        /// The week when the transition to standard time occours.
        /// </summary>
        public int StandardTransitionWeek
        {
            get { return this.standardTransitionWeek; }
        }

        /// <summary>
        /// The day within the week when the transition 
        /// to standard time occours.
        /// </summary>
        public int StandardTransitionDayOfWeek
        {
            get { return this.standardTransitionDayOfWeek; }
        }

        /// <summary>
        /// The time of day when the transition to daylight
        /// time occours.
        /// </summary>
        public DateTime DaylightTransitionTimeOfDay
        {
            get { return this.daylightTransitionTimeOfDay; }
        }

        /// <summary>
        /// The month when the transition to daylight time occours.
        /// </summary>
        public int DaylightTransitionMonth
        {
            get { return this.daylightTransitionMonth; }
        }

        /// <summary>
        /// The week when the transition to daylight
        /// time occours.
        /// </summary>
        public int DaylightTransitionWeek
        {
            get { return this.daylightTransitionWeek; }
        }

        /// <summary>
        /// The day within the week when the transition to
        /// daylight time occours.
        /// </summary>
        public int DaylightTransitionDayOfWeek
        {
            get { return this.daylightTransitionDayOfWeek; }
        }

        #endregion

        #region Methods

        // build this timezone information from a timezone key.
        protected void InitFromTimeZoneKey(RegistryKey timeZoneKey)
        {
            // copy the timezone properties...
            this.displayName = (string)timeZoneKey.GetValue("Display");
            this.daylightName = (string)timeZoneKey.GetValue("Dlt");
            this.standardName = (string)timeZoneKey.GetValue("Std");
            // The cast assumes the registry value is a DWORD; any other kind makes the cast throw.
            this.index = (int)timeZoneKey.GetValue("Index", 0);

            // get the timezone time information
            byte[] timeInformation = (byte[])timeZoneKey.GetValue("TZI");

            // bias and daylight bias are in minutes
            this.bias = new TimeSpan(0, BitConverter.ToInt32(timeInformation, 0), 0);
            // The fields are read from fixed byte offsets in the TZI blob with the machine's byte
            // order: Int32 at 0 (bias) and at 8 (daylight bias), followed by Int16 fields for each
            // transition.
            this.daylightBias = new TimeSpan(0, BitConverter.ToInt32(timeInformation, 8), 0);
            // The standard transition fields start at offset 12; the Int16 at offset 12 (the year)
            // is not read.
            this.standardTransitionMonth = BitConverter.ToInt16(timeInformation, 14);
            this.standardTransitionDayOfWeek = BitConverter.ToInt16(timeInformation, 16);
            this.standardTransitionWeek = BitConverter.ToInt16(timeInformation, 18);
            // Only the time part of this DateTime carries meaning; year 1, month 1 and day 1 let
            // its Ticks be added to a date later.
            this.standardTransitionTimeOfDay = new DateTime(1, 1, 1,
                BitConverter.ToInt16(timeInformation, 20), // hours
                BitConverter.ToInt16(timeInformation, 22), // minutes
                BitConverter.ToInt16(timeInformation, 24), // seconds
				BitConverter.ToInt16(timeInformation, 26)); // milliseconds
            // The daylight transition fields start at offset 28; the Int16 at offset 28 (the year)
            // is not read.
            this.daylightTransitionMonth = BitConverter.ToInt16(timeInformation, 30);
            this.daylightTransitionDayOfWeek = BitConverter.ToInt16(timeInformation, 32);
            this.daylightTransitionWeek = BitConverter.ToInt16(timeInformation, 34);
			this.daylightTransitionTimeOfDay = new DateTime(1, 1, 1,
                BitConverter.ToInt16(timeInformation, 36), // hours
                BitConverter.ToInt16(timeInformation, 38), // minutes
                BitConverter.ToInt16(timeInformation, 40), // seconds
				BitConverter.ToInt16(timeInformation, 42)); // milliseconds

            // Note: I assume semantics here -- there is no published spec on how the codes exactly should
            // be interpreted -- but for the two zones I tested each, Russian Standard Time (+3h)
            // and Pacific Standard Time (-7, -8h), the following semantics correctly reproduce the
            // windows timezone offsets. My assumption is that a valid daylight saving phase exists
            // whenever the respective month value is not equal to zero.
            // Additional info:
            // The daylightTransitionTimeOfDay seems to be the absolute Utc Time
            // not the local one.
            // That means for daylight savings:
            // - First of all, die calculation of time/date data must be done in synchronisation, otherwise overlappings
            //   can be -1 day for the dates.
            // - Begin of daylight savings: UTC start day, transition time of day + bias
            // - End of daylight savings: UTC end day, transition time of day
            this.supportsDst = this.standardTransitionMonth != 0;
        }

        /// <summary>
        /// Gets the timezone information object of the
        /// local time zone.
        /// </summary>
        /// <remarks>
        /// This method uses some internal magic: The current timezone
        /// is compared to the information in the registry. All timezone
        /// information objects are compared against the TimeZone.StandardName.
        /// This works great in most cases, as daylight time bias is not realized
        /// here, this might result in a wrong timezone object for island windows.
        /// </remarks>
        /// <returns>
        /// The timezone information object of the current Timezone.
        /// </returns>
        // The system time zones with the local zone first.
        private static System.Collections.Generic.List<System.TimeZoneInfo> GetSystemTimeZones()
        {
            System.Collections.Generic.List<System.TimeZoneInfo> zones = new System.Collections.Generic.List<System.TimeZoneInfo>();
            zones.Add(System.TimeZoneInfo.Local);
            zones.AddRange(System.TimeZoneInfo.GetSystemTimeZones());
            return zones;
        }

        // build this timezone information from a system time zone, as InitFromTimeZoneKey does
        // from a registry key: bias is UTC minus local time, the transitions are those of the
        // adjustment rule in force now.
        protected void InitFromSystemTimeZone(System.TimeZoneInfo zone)
        {
            this.displayName = zone.DisplayName;
            this.daylightName = zone.DaylightName;
            this.standardName = zone.StandardName;
            this.index = 0;
            this.bias = zone.BaseUtcOffset.Negate();
            foreach (System.TimeZoneInfo.AdjustmentRule rule in zone.GetAdjustmentRules())
            {
                if (rule.DateStart <= DateTime.Today && DateTime.Today <= rule.DateEnd
                    && !rule.DaylightTransitionStart.IsFixedDateRule)
                {
                    this.daylightBias = rule.DaylightDelta.Negate();
                    System.TimeZoneInfo.TransitionTime toStandard = rule.DaylightTransitionEnd;
                    this.standardTransitionMonth = toStandard.Month;
                    this.standardTransitionDayOfWeek = (int)toStandard.DayOfWeek;
                    this.standardTransitionWeek = toStandard.Week;
                    this.standardTransitionTimeOfDay = new DateTime(1, 1, 1).Add(toStandard.TimeOfDay.TimeOfDay);
                    System.TimeZoneInfo.TransitionTime toDaylight = rule.DaylightTransitionStart;
                    this.daylightTransitionMonth = toDaylight.Month;
                    this.daylightTransitionDayOfWeek = (int)toDaylight.DayOfWeek;
                    this.daylightTransitionWeek = toDaylight.Week;
                    this.daylightTransitionTimeOfDay = new DateTime(1, 1, 1).Add(toDaylight.TimeOfDay.TimeOfDay);
                }
            }
            this.supportsDst = this.standardTransitionMonth != 0;
        }

        public static TimeZoneInfo GetCurrentTimeZoneInfo()
        {
			// Matching is done on the standard name only, so two registry zones with the same
			// standard name cannot be told apart.
			TimeZone milestoneTimeZone = System.TimeZone.CurrentTimeZone;
			
			return GetTimeZoneInfo(milestoneTimeZone.StandardName);
        }

        /// <summary>
        /// Gets the timezone information of a specific timezone.
        /// </summary>
        /// <param name="timeZoneStandardName">
        /// The name of the timezone we want to acquire information about.
        /// </param>
        /// <returns>
        /// The timezone information constructed out of the information
        /// in the registry.
        /// </returns>
        public static TimeZoneInfo GetTimeZoneInfo(string timeZoneStandardName)
        {
            // Stays null when no registry zone has a matching standard name; callers must expect
            // null.
            TimeZoneInfo targetZone = null;

			// This value is not used in this method.
			TimeZone milestoneTimeZone = System.TimeZone.CurrentTimeZone;

            string tzones = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones";

            // OpenSubKey returns null when the key is missing, and the next line would then throw
            // a NullReferenceException.
            using (RegistryKey timeZonesKey = Registry.LocalMachine.OpenSubKey(tzones))
            {
                // Without the Windows registry (Mono) the zones come from the system time zones.
                if (timeZonesKey == null)
                {
                    foreach (System.TimeZoneInfo systemZone in GetSystemTimeZones())
                    {
                        if (timeZoneStandardName == systemZone.StandardName)
                        {
                            targetZone = new TimeZoneInfo();
                            targetZone.InitFromSystemTimeZone(systemZone);
                        }
                    }
                    return targetZone;
                }
                string[] timeZoneNames = timeZonesKey.GetSubKeyNames();
                for (int index = 0; index < timeZoneNames.Length; index++)
                {
                    // The per-zone keys opened here are disposed inside the loop.
                    using (RegistryKey timeZoneKey = timeZonesKey.OpenSubKey(timeZoneNames[index]))
                    {
                    // The loop does not stop on a match, so when several zones share the standard
                    // name the last one enumerated wins.
                    if (timeZoneStandardName == (string)timeZoneKey.GetValue("Std"))
                    {
                        // create a new time zone information object...
                        targetZone = new TimeZoneInfo();
                        targetZone.InitFromTimeZoneKey(timeZoneKey);
                    }
                    }
                }
            }

            return targetZone;
        }

        /// <summary>
        /// Gets all available timezones from the registry.
        /// </summary>
        /// <returns>
        /// The array of timezones sorted by the index field.
        /// </returns>
        public static TimeZoneInfo[] GetTimeZonesFromRegistry()
        {
            // Every subkey is expected to carry the Display, Std, Dlt, Index and TZI values; a
            // subkey missing one makes InitFromTimeZoneKey throw and aborts the whole listing.
            System.Collections.ArrayList timeZones = new System.Collections.ArrayList();

            string tzones = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones";
            using (RegistryKey keyTimeZones = Registry.LocalMachine.OpenSubKey(tzones))
            {
                string[] timeZoneNames = keyTimeZones == null ? new string[0] : keyTimeZones.GetSubKeyNames();
                if (keyTimeZones == null)
                {
                    foreach (System.TimeZoneInfo systemZone in GetSystemTimeZones())
                    {
                        TimeZoneInfo info = new TimeZoneInfo();
                        info.InitFromSystemTimeZone(systemZone);
                        timeZones.Add(info);
                    }
                }
                for (int index = 0; index < timeZoneNames.Length; index++)
                {
                    TimeZoneInfo info = new TimeZoneInfo();
                    using (RegistryKey timeZoneKey = keyTimeZones.OpenSubKey(timeZoneNames[index]))
                    {
                        info.InitFromTimeZoneKey(timeZoneKey);
                    }

                    // and add the info to the arraylist...
                    timeZones.Add(info);
                }
            }

            TimeZoneInfo[] zones = new TimeZoneInfo[timeZones.Count];
            int[] tzIndices = new int[timeZones.Count];

            // copy the timezones from the arraylist
            // to the array and build the sort key at the same time...
            for (int idx = 0; idx < timeZones.Count; idx++)
            {
                TimeZoneInfo info = (TimeZoneInfo)timeZones[idx];

                zones[idx] = info;
                tzIndices[idx] = info.Index;
            }

            // sort the arrays...
            System.Array.Sort(tzIndices, zones);

            // done, return the resulting array...
            return zones;
        }

        // Calculates a relative date -- the dayOfWeek-th day of nth week in the specified month and year, 
        // e.g. the last sunday in October 2003 or the 4th monday in may 2001.
        private static DateTime GetRelativeDate(int year, int month, int targetDayOfWeek, int numberOfSundays)
        {
            // numberOfSundays is the occurrence number, not a count of Sundays; 1 to 4 selects
            // that occurrence and 5 or more selects the last one.
            DateTime firstDayOfMonth;
            if (numberOfSundays <= 4)
            {
                // The (numberOfSunday)th targetDayOfWeek of the month
                firstDayOfMonth = new DateTime(year, month, 1);
                // the (non-zero-based) day of week of the first of the month
                int firstDayOfWeek = (int)firstDayOfMonth.DayOfWeek;

                // if the day of the week on which we want to switch is before the day of the week
                // of the first of the month we have to add a week to find this day in the first week...
                int neededDayOfWeek = targetDayOfWeek - firstDayOfWeek;
                // Example: if the 1st is a Wednesday (3) and Sunday (0) is wanted, -3 becomes 4,
                // so the first Sunday falls on the 5th.
                if (neededDayOfWeek < 0)
                {
                    neededDayOfWeek += 7; // we want the next week i.e. the next sunday, monday, etc.
                }

                // calculate the #n weekday in this month
                neededDayOfWeek += (numberOfSundays - 1) * 7;
                if (neededDayOfWeek > 0)
                {
                    firstDayOfMonth = firstDayOfMonth.AddDays(neededDayOfWeek);
                }
            }
            else
            {
                // The last targetDayOfWeek of the month
                int daysInMonth = DateTime.DaysInMonth(year, month); // year, month index
                // The search starts from the last day of the month and steps backwards.
                firstDayOfMonth = new DateTime(year, month, daysInMonth);

                // the (non-zero-based) day of week of the first of the month
                int firstDayOfWeek = (int)firstDayOfMonth.DayOfWeek;
                // Example: if the 31st is a Tuesday (2) and Sunday (0) is wanted, the difference
                // is 2, so the result is the 29th.
                int neededDayOfWeek = firstDayOfWeek - targetDayOfWeek;

                // if the day of the week on which we want to switch is before the day of the week
                // of the last day in the month we have to go back a week to find this day...
                if (neededDayOfWeek < 0)
                {
                    neededDayOfWeek += 7; // we want the last week i.e. the last sunday, monday, etc.
                }

                // calculate the last weekday in this month
                if (neededDayOfWeek > 0)
                {
                    firstDayOfMonth = firstDayOfMonth.AddDays(-neededDayOfWeek);
                }
            }

            // done, return the DateTime...
            return firstDayOfMonth;
        }

        // return the timezone offset and name of daylight savings for the specified year in specified timezone...
        private static DaylightTime GetDaylightTime(int year, TimeZoneInfo zone)
        {
            // calculate the switch dates and offset...
            TimeSpan offset = zone.DaylightBias;

            // the standard offset is already accounted for, thus everything related to it is omitted.
            DateTime daylightTime = GetRelativeDate(year, zone.DaylightTransitionMonth, zone.DaylightTransitionDayOfWeek, zone.DaylightTransitionWeek);
			// TransitionTimeOfDay is a DateTime object, but only the Time-part must be used
			// and added to the date part, e.g. "1/1/1 01:01:01.123" => Ticks = "idle ticks since year 1" + time part
			DateTime timeObject = zone.DaylightTransitionTimeOfDay;
			// Adding the Ticks of a year-1 date adds only its time of day, because 1/1/1 00:00 has
			// zero ticks.
			daylightTime = daylightTime.AddTicks(timeObject.Ticks);

            DateTime standardTime = GetRelativeDate(year, zone.StandardTransitionMonth,
                zone.StandardTransitionDayOfWeek, zone.StandardTransitionWeek);
            standardTime = standardTime.AddTicks(zone.StandardTransitionTimeOfDay.Ticks);

            return new DaylightTime(daylightTime, standardTime, offset);
        }

        /// <summary>
        /// Checks if the given date is within daylight savings using the specified timezone information.
        /// </summary>
        /// <param name="time">
        /// The time to check if daylight savings applies, in local time.
        /// </param>
        /// <param name="zone">
        /// The timezone information to use for the check.
        /// </param>
        /// <returns>
        /// A flag indicating whether or not daylight savings are in effect or not.
        /// </returns>
        public static bool GetIsDalightSavingsFromLocal(DateTime time, TimeZoneInfo zone)
        {
            // if we obviously dont support dst there is no more to do...
            if (!zone.SupportsDaylightSavings)
            {
                return false;
            }

            // get the daylight time for the year in this time zone...
            DaylightTime daylightTime =
                GetDaylightTime(time.Year, zone);

            // Subtracting the negative daylight bias moves the start later; for example a bias of
            // -60 minutes shifts the start one hour later.
            DateTime start = daylightTime.Start - zone.DaylightBias;
            DateTime end = daylightTime.End;

            bool isDaylightSavings = false;

            // when the start lies after the end (the daylight savings period loops over new year)
            // we check if the given time is after the start or before the end...
            if (start > end)
            {
                if ((time >= start) || (time < end))
                {
                    isDaylightSavings = true;
                }
            }
            else if ((time >= start) && (time < end))
            {
                isDaylightSavings = true;
            }

            // done, return the boolean stating if dst applies or not...
            return isDaylightSavings;
        }

        /// <summary>
        /// Checks if the given date is within daylight savings using the specified timezone information.
        /// </summary>
        /// <param name="time">
        /// The time to check if daylight savings applies, in UTC time. 
        /// Attention: For local timezones where daylight savings are
        /// active, you must specify true as the context to convert the 
        /// local time to UTC.
        /// </param>
        /// <param name="zone">
        /// The timezone information to use for the check.
        /// </param>
        /// <returns>
        /// A flag indicating whether or not daylight savings are in effect or not.
        /// </returns>
        public static bool GetIsDalightSavingsFromUtc(DateTime time, TimeZoneInfo zone)
        {
            // if we obviously dont support dst there is no more to do...
            if (!zone.SupportsDaylightSavings)
            {
                return false;
            }

            // calculate the bias for the local timezone...
            TimeSpan zoneOffset = -zone.Bias;

            // get the daylight time for the year in this time zone...
            DaylightTime daylightTime =
                GetDaylightTime(time.Year, zone);

			// calculate the start time for the daylight savings (utc timezone-based)
            DateTime startDaylightSavingsLocally = daylightTime.Start - zoneOffset;
			// calculate the end time for the daylight savings (utc timezone-based, with 'winter/standard-offset')
			DateTime endDaylightSavingsLocally = daylightTime.End - zoneOffset + zone.DaylightBias;

			bool isDaylightSavings = false;

            // when the daylight savings wouldnt switch the clock
            // for example because the given date is half a year off
            // the selected month code (Jan vs Jun) and its looping over new year
            // (start is greater than end) we have to check if the
            // given time is after the switch start or before the end...
            if (startDaylightSavingsLocally > endDaylightSavingsLocally)
            {
                // Wrap-around case: the period runs from start to year end and from year start to
                // end.
                if ((time < endDaylightSavingsLocally) || (time >= startDaylightSavingsLocally))
                {
                    isDaylightSavings = true;
                }
            }
            else if ((time >= startDaylightSavingsLocally) && (time < endDaylightSavingsLocally))
            {
                isDaylightSavings = true;
            }

            // done, return the dst flag...
            return isDaylightSavings;
        }

        /// <summary>
        /// This method gets the offset of the specified timezone for a specific time.
        /// </summary>
        /// <remarks>
        /// We do some fundamental improvements here: We also check the daylight 
        /// savings setting of the timezone and apply the offset if applicable.
        /// As you may know the offset conversion to utc doesnt include dst (its always
        /// the winter offset fromt this timezones point of view), therefore we need to
        /// convert the given datetime to utc first, so we can check for daylight
        /// savings with this utc time...
        /// To trace about the daylight savings transitions, use the following urls:
        /// http://webexhibits.org/daylightsaving/index.html
        /// http://www.time-zone.org/dst.shtml
        /// </remarks>
        /// <param name="time">
        /// The time in local time to use for offset time checking.
        /// This enables us to apply daylight savings to the specific
        /// offset if applicable.
        /// </param>
        /// <param name="zone">
        /// The zone to get the offset time of.
        /// </param>
        /// <returns>
        /// The time difference between the given timezone and GMT/UTC time.
        /// This time differs during summer and winter if the zone does support dst sometime.
        /// </returns>
        public static TimeSpan GetUtcOffsetFromLocal(DateTime time, TimeZoneInfo zone)
        {
            // calculate the zone offset which is the offset of the
            // zone bias without daylight savings (daylight bias);
            TimeSpan offset = -zone.Bias;

            // switch the zone to dst if applicable...
            bool isDaylightSavings =
                GetIsDalightSavingsFromLocal(time, zone);

            // if we are currently in daylight savings time, 
            // we must substract the daylight bias from the offset;
            offset -= isDaylightSavings ? zone.DaylightBias : TimeSpan.Zero;

            // done...return the zone offset...
            return offset;
        }

        /// <summary>
        /// This method gets the offset of the specified timezone for a specific time.
        /// </summary>
        /// <remarks>
        /// We do some fundamental improvements here: We also check the daylight 
        /// savings setting of the timezone and apply the offset if applicable.
        /// As you may know the offset conversion to utc doesnt include dst (its always
        /// the winter offset fromt this timezones point of view), therefore we need to
        /// convert the given datetime to utc first, so we can check for daylight
        /// savings with this utc time...
        /// To trace about the daylight savings transitions, use the following urls:
        /// http://webexhibits.org/daylightsaving/index.html
        /// http://www.time-zone.org/dst.shtml
        /// </remarks>
        /// <param name="time">
        /// The time in UTC to use for offset time checking.
        /// This enables us to apply daylight savings to the specific
        /// offset if applicable.
        /// </param>
        /// <param name="zone">
        /// The zone to get the offset time of.
        /// </param>
        /// <returns>
        /// The time difference between the given timezone and GMT/UTC time.
        /// This time differs during summer and winter if the zone does support dst sometime.
        /// </returns>
        public static TimeSpan GetUtcOffsetFromUtc(DateTime time, TimeZoneInfo zone)
        {
            // calculate the zone offset which is the offset of the
            // zone bias without daylight savings (daylight bias);
            TimeSpan offset = -zone.Bias;

            // switch the zone to dst if applicable...
            bool isDaylightSavings =
                GetIsDalightSavingsFromUtc(time, zone);

            // if we are currently in daylight savings time, 
            // we must substract the daylight bias from the offset;
            offset -= isDaylightSavings ? zone.DaylightBias : TimeSpan.Zero;

            // done...return the zone offset...
            return offset;
        }



		/// <summary>
		/// Converts a given time defined in this timezone to the equal UTC time.
		/// </summary>
		/// <remarks>
		/// This method converts a given time (in a specific timezone) into its 
		/// equivalent time in UTC. During this conversion, daylight savings and
		/// other factors are of course taken into account.
		/// </remarks>
		/// <param name="time">The local time.</param>
		/// <param name="zone">The timezone.</param>
		/// <returns>
		/// The utc time equivalent of the local time.
		/// </returns>
		public static DateTime ConvertTimeZoneToUtc(DateTime time, TimeZoneInfo zone)
		{
			// The offset is chosen from the local time itself, so times inside the spring gap or
			// the autumn overlap are resolved by the transition boundaries alone.
			TimeSpan zoneOffset = GetUtcOffsetFromLocal(time, zone);

			// now convert the raw time (which is in local time) to utc
			// by subtracting the calculated zone offset...
			DateTime internalUniversalTime =
				new DateTime(time.Ticks - zoneOffset.Ticks);

			// Example: 12:00 local at UTC+2 gives 10:00.
			return internalUniversalTime;
		}
		/// <summary>
		/// Converts a given utc time to the local time defined in this timezone.
		/// </summary>
		/// <remarks>
		/// This method converts a given time (expressed as utc time) into its 
		/// equivalent time in the specified timezone. The timezone is of course
		/// taken into account, as well as daylight savings.
		/// </remarks>
		/// <param name="time">The UTC datetime to convert to the current culture.</param>
		/// <param name="zone">The timezone the time is defined in.</param>
		/// <returns>
		/// The equivalent time of the given utc time in the specified timezone.
		/// </returns>
		public static DateTime ConvertUtcToTimeZone(DateTime time, TimeZoneInfo zone)
		{
			TimeSpan offset = GetUtcOffsetFromUtc(time, zone);

			// Example: 10:00 UTC at UTC+2 gives 12:00; the result again has Kind Unspecified.
			DateTime targetTime = new DateTime(time.Ticks + offset.Ticks);

			return targetTime;
		}
        
        
        /// <summary>
		/// Converts a given time defined in one timezone to the equal local time defined in the second timezone.
		/// </summary>
		/// <remarks>
		/// This method converts a given time (in a specific timezone) into its 
		/// equivalent time in UTC and than into the destination timezone.
		/// </remarks>
		/// <param name="time">The local time in source timezone.</param>
		/// <param name="zoneSource">The source timezone.</param>
		/// <param name="zoneDestination">The destination timezone.</param>
		/// <returns>
		/// The local time equivalent in the destination timezone of the given time in the source timezone.
		/// </returns>
		public static DateTime ConvertTimeZoneToTimeZone(DateTime time, TimeZoneInfo zoneSource, TimeZoneInfo zoneDestination)
		{
			// The conversion goes through UTC, so each zone's daylight rule is applied separately.
			DateTime utcTime = ConvertTimeZoneToUtc(time, zoneSource);
			return ConvertUtcToTimeZone(utcTime, zoneDestination);
		}
		#endregion
 
        /// <summary>
        /// This method returns true if one object instance 
        /// is equal to another.
        /// 
        /// Equal in this case means instance equality and not
        /// property equality. For this feature, please compare this
        /// instance with the 'PropertiesEqual' Method.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>True if both are equal otherwise false.</returns>
        public bool IsEqual(object obj)
        {
            // if the object i.e. the reference is the same
            // than obviously it is equal and we return it...
            if (System.Object.ReferenceEquals(obj, this))
            {
                // Despite the summary, equality here is property equality and not instance
                // identity.
                return true;
            }
            // otherweise if the object is null or 
            // its not of the same type, return this easily...
            else if (
                (obj == null) ||
                (!(obj is TimeZoneInfo)))
            {
                return false;
            }

            // now finally if we have two TimeZones and
            // none of both is null, we must only check
            // for the property equality...
            return
                TimeZoneInfo.PropertiesEquals(obj as TimeZoneInfo, this);
        }

        #region Static methods

        /// <summary>
        /// This static method compares the given two time zone informations
        /// for property equality and returns true or false whichever
        /// is matching.
        /// </summary>
        /// <param name="a">The first time zone info object.</param>
        /// <param name="b">The second time zone info object.</param>
        /// <returns>True if both time zoneinfos are equal otherwise false.</returns>
        public static bool PropertiesEquals(TimeZoneInfo a, TimeZoneInfo b)
        {
            // if the object i.e. the reference is the same
            // than obviously it is equal and we return it...
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }
            // otherweise if one of both is null, return this easily...
            else if (
                (a == null) ||
                (b == null))
            {
                return false;
            }
            // if one of both is null, return this easily...
            if ((a == null) || (b == null))
            {
                return false;
            }

            // check the displayname...
            if (a.displayName != b.displayName)
            {
                return false;
            }
            // check the standard name...
            if (a.standardName != b.standardName)
            {
                return false;
            }
            // check the daylight name...
            if (a.daylightName != b.daylightName)
            {
                return false;
            }
            // check the index...
            if (a.index != b.index)
            {
                return false;
            }
            // check the supports daylight savings flag...
            if (a.supportsDst != b.supportsDst)
            {
                return false;
            }
            // check the bias...
            if (a.bias != b.bias)
            {
                return false;
            }
            // check the daylight bias...
            if (a.daylightBias != b.daylightBias)
            {
                return false;
            }
            // check the standard transition time of day (during winter time)...
            if (a.standardTransitionTimeOfDay != b.standardTransitionTimeOfDay)
            {
                return false;
            }
            // check the standard transition time month (during winter time)...
            if (a.standardTransitionMonth != b.standardTransitionMonth)
            {
                return false;
            }
            // check the standard transition time week (during winter time)...
            if (a.standardTransitionWeek != b.standardTransitionWeek)
            {
                return false;
            }
            // check the standard transition time day of week (during winter time)...
            if (a.standardTransitionDayOfWeek != b.standardTransitionDayOfWeek)
            {
                return false;
            }
            // check the daylight transition time of day (during summer time)...
            if (a.daylightTransitionTimeOfDay != b.daylightTransitionTimeOfDay)
            {
                return false;
            }
            // check the daylight transition time month (during summer time)...
            if (a.daylightTransitionMonth != b.daylightTransitionMonth)
            {
                return false;
            }
            // check the daylight transition time week (during summer time)...
            if (a.daylightTransitionWeek != b.daylightTransitionWeek)
            {
                return false;
            }
            // check the daylight transition time day of week (during summer time)...
            if (a.daylightTransitionDayOfWeek != b.daylightTransitionDayOfWeek)
            {
                return false;
            }

            // everything is ok, return true...
            return true;
        }

        #endregion
    }
}
