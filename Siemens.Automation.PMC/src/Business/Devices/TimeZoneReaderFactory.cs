/*
 * Chooses how to read a device's time zone from the runtime type of its device action and returns
 * the result as a TimeZoneInfo. PAC4200 actions read an offset and a daylight saving mode,
 * possibly with a table of up to five fixed-date periods. PAC5100 actions log in, read an offset
 * and a yearly floating rule, then log out. Any other action gets the local machine's zone. The
 * device readers return null when a required read fails and build their result through
 * CustomTimeZones.GetCustomTimeZoneInfo.
 */
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using Siemens.Automation.PMC.Business.Devices.PAC5100;
using Siemens.Automation.PMC.Business.Devices.PAC5100.Modbus;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TimeZoneInfo = System.TimeZoneInfo;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal static class TimeZoneReaderFactory
    {
        public static ITimeZoneReader CreateTimeZoneReader(DeviceAction deviceAction)
        {
            return Resolve(deviceAction);
        }

        /// <summary>
        /// Passing the action as dynamic moves overload resolution to run time, so the most
        /// specific ResolveTimeZoneReader for the action's actual type is called; a static call
        /// would always pick the DeviceAction overload. Subclasses of PAC4200DeviceAction or
        /// PAC5100DeviceAction resolve to their base class's reader.
        /// </summary>
        private static ITimeZoneReader Resolve(dynamic deviceAction)
        {
            return ResolveTimeZoneReader(deviceAction);
        }

        private static ITimeZoneReader ResolveTimeZoneReader(PAC4200DeviceAction deviceAction)
        {
            return new Pac4200TimeZoneReader(deviceAction);
        }

        private static ITimeZoneReader ResolveTimeZoneReader(PAC5100DeviceAction deviceAction)
        {
            return new Pac5x00TimeZoneReader(deviceAction);
        }

        /// <summary>
        /// Fallback for every action type that has no overload of its own.
        /// </summary>
        private static ITimeZoneReader ResolveTimeZoneReader(DeviceAction deviceAction)
        {
            return new DefaultTimeZoneReader();
        }

        private class Pac4200TimeZoneReader : ITimeZoneReader
        {
            /// <summary>
            /// The device table holds five entries, each made of a start date and an end date of
            /// four words, so each entry takes eight words.
            /// </summary>
            private const int NumberOfDaylightSavingTableEntries = 5;
            private const int StartOrStopDateLength = 4;

            private readonly Device m_Device;
            private readonly DeviceAction m_DeviceAction;

            public Pac4200TimeZoneReader(DeviceAction deviceAction)
            {
                m_DeviceAction = deviceAction;
                m_Device = deviceAction.Device;
            }

            /// <summary>
            /// A failed read returns null rather than a partial result. A daylight saving mode
            /// outside 0 to 3 leaves the rules null, the same as mode 0.
            /// </summary>
            public TimeZoneInfo ReadTimeZoneInfo()
            {
                ushort[] receivedData;

                if (!m_DeviceAction.ReceiveFromDevice(
                    m_Device.ParameterSetProperties.Get<Protocols.IAddress>("TimeZone"), out receivedData))
                {
                    return null;
                }

                int timeTimeMinutes = TransportValueConverter.TransportValueToInt32(receivedData);
                // The register holds minutes, and integer division and remainder both keep the
                // sign, so 90 gives +1:30 and -90 gives -1:30.
                TimeSpan timeZoneOffset = new TimeSpan(timeTimeMinutes / 60, timeTimeMinutes % 60, 0);

                if (!m_DeviceAction.ReceiveFromDevice(
                    m_Device.ParameterSetProperties.Get<Protocols.IAddress>("DaylightSavingMode"), out receivedData))
                {
                    return null;
                }

                int daylightSavingMode = TransportValueConverter.TransportValueToInt32(receivedData);

                TimeZoneInfo.AdjustmentRule[] adjustmentRules = null;

                switch (daylightSavingMode)
                {
                    case 0:
                        {
                            adjustmentRules = null;
                            break;
                        }

                    case 1:
                        {
                            // FindSystemTimeZoneById throws TimeZoneNotFoundException when the
                            // machine lacks the zone, and nothing here catches it.
                            adjustmentRules = TimeZoneInfo.FindSystemTimeZoneById("GMT Standard Time").GetAdjustmentRules();
                            break;
                        }

                    case 2:
                        {
                            adjustmentRules = TimeZoneInfo.FindSystemTimeZoneById("Central Standard Time").GetAdjustmentRules();
                            break;
                        }

                    case 3:
                        {
                            adjustmentRules = GetAdjustmentRulesFromDaylightTable();
                            break;
                        }
                }

                return CustomTimeZones.GetCustomTimeZoneInfo(timeZoneOffset, adjustmentRules);
            }

            private TimeZoneInfo.AdjustmentRule[] GetAdjustmentRulesFromDaylightTable()
            {
                var timeSpanDelta = new TimeSpan(1, 0, 0);

                ushort[] daylightSavingTable;

                if (!m_DeviceAction.ReceiveFromDevice(
                    m_Device.ParameterSetProperties.Get<Protocols.IAddress>("DaylightSavingTable"), out daylightSavingTable))
                {
                    return null;
                }

                List<DaylightSavingTable> usedDaylightSavingTable =
                    new List<DaylightSavingTable>(NumberOfDaylightSavingTableEntries);

                // Entry i takes words i*8 to i*8+3 as its start and i*8+4 to i*8+7 as its end;
                // entry 2, for example, uses words 16 to 19 and 20 to 23.
                for (int i = 0; i < NumberOfDaylightSavingTableEntries; ++i)
                {
                    usedDaylightSavingTable.Add(new DaylightSavingTable
                    {
                        StartDate =
                                TransportValueConverter.TransportValueToDateTime(daylightSavingTable.Skip(i * StartOrStopDateLength * 2)
                                                                                                .Take(StartOrStopDateLength)
                                                                                                .ToArray()),
                        EndDate =
                                TransportValueConverter.TransportValueToDateTime(
                                    daylightSavingTable.Skip(i * StartOrStopDateLength * 2 + StartOrStopDateLength)
                                                                                .Take(StartOrStopDateLength)
                                                                                .ToArray())
                    });

                    // TransitionTime needs a time of day on 1 January of year 1, so only the ticks
                    // of the time of day are kept; the month and day are passed separately from
                    // the table date.
                    DateTime adjustmentStartTime = new DateTime(usedDaylightSavingTable[i].StartDate.TimeOfDay.Ticks);
                    DateTime adjustmentEndTime = new DateTime(usedDaylightSavingTable[i].EndDate.TimeOfDay.Ticks);

                    usedDaylightSavingTable[i].StartTime = TimeZoneInfo.TransitionTime.CreateFixedDateRule(adjustmentStartTime,
                        usedDaylightSavingTable[i].StartDate.Month, usedDaylightSavingTable[i].StartDate.Day);
                    usedDaylightSavingTable[i].EndTime = TimeZoneInfo.TransitionTime.CreateFixedDateRule(adjustmentEndTime,
                        usedDaylightSavingTable[i].EndDate.Month, usedDaylightSavingTable[i].EndDate.Day);
                }

                // Distinct relies on the DaylightSavingTable equality overrides to drop repeated
                // entries, and invalid entries are filtered out before CreateAdjustmentRule sees
                // them. Each rule spans its own start to end date, passed without a time of day,
                // with a fixed one-hour shift.
                return usedDaylightSavingTable.Distinct().Where(IsValidDayLightSavingTable).Select
                    (daylightSavingTable =>
                    {
                        return TimeZoneInfo.AdjustmentRule.CreateAdjustmentRule(daylightSavingTable.StartDate.Date,
                                daylightSavingTable.EndDate.Date, timeSpanDelta, daylightSavingTable.StartTime, daylightSavingTable.EndTime);
                    }).ToArray();
            }

            /// <summary>
            /// Rebuilds the full start and end moments from each date plus its transition's time of
            /// day. It requires the start to come strictly before the end and the two transitions
            /// to differ, so an entry whose start and end coincide is dropped.
            /// </summary>
            private bool IsValidDayLightSavingTable(DaylightSavingTable daylightSavingTable)
            {
                DateTime startTime = daylightSavingTable.StartDate.Date.AddTicks(daylightSavingTable.StartTime.TimeOfDay.Ticks);
                DateTime endTime = daylightSavingTable.EndDate.Date.AddTicks(daylightSavingTable.EndTime.TimeOfDay.Ticks);

                return startTime < endTime && daylightSavingTable.StartTime != daylightSavingTable.EndTime;
            }

            /// <summary>
            /// One table entry: the dates as read from the device and the fixed-date transitions
            /// derived from them. Value equality over all four properties, matched by GetHashCode,
            /// lets Distinct find duplicates.
            /// </summary>
            private class DaylightSavingTable
            {
                public DateTime StartDate { get; set; }
                public TimeZoneInfo.TransitionTime StartTime { get; set; }

                public DateTime EndDate { get; set; }
                public TimeZoneInfo.TransitionTime EndTime { get; set; }

                public override bool Equals(object obj)
                {
                    if (obj == null) return false;
                    if (ReferenceEquals(this, obj)) return true;
                    // The exact type is compared, so an instance of another type never counts as
                    // equal even if its values match.
                    return obj.GetType() == GetType() && Equals((DaylightSavingTable)obj);
                }

                private bool Equals(DaylightSavingTable other)
                {
                    return StartDate.Equals(other.StartDate)
                           && StartTime.Equals(other.StartTime)
                           && EndDate.Equals(other.EndDate)
                           && EndTime.Equals(other.EndTime);
                }

                public override int GetHashCode()
                {
                    unchecked
                    {
                        var hashCode = StartDate.GetHashCode();
                        // Multiplying by 397 before each XOR makes the hash depend on the order of
                        // the properties; unchecked lets the arithmetic wrap instead of throwing.
                        hashCode = (hashCode * 397) ^ StartTime.GetHashCode();
                        hashCode = (hashCode * 397) ^ EndDate.GetHashCode();
                        hashCode = (hashCode * 397) ^ EndTime.GetHashCode();
                        return hashCode;
                    }
                }
            }
        }

        private class Pac5x00TimeZoneReader : ITimeZoneReader
        {
            private readonly Device m_Device;
            private readonly DeviceAction m_DeviceAction;

            public Pac5x00TimeZoneReader(DeviceAction deviceAction)
            {
                m_DeviceAction = deviceAction;
                m_Device = deviceAction.Device;
            }

            public TimeZoneInfo ReadTimeZoneInfo()
            {
                // The master is cast for its login and logout calls; an action with a different
                // master type throws InvalidCastException here.
                var pac5x00ModbusMaster = (PAC5100ModbusTcpMaster)m_DeviceAction.Master;

                try
                {
                    // Values are read only after a second-level login that finishes; any other
                    // login result returns null, and the finally block still logs out.
                    if (pac5x00ModbusMaster.LoginToSecondLevel(new Protocols.Address((DeviceCommand)m_Device.ParameterSet.DictionaryDeviceCommands["Login"])) != CallStateEnum.Finished)
                    {
                        return null;
                    }

                    ushort[] receivedData;

                    if (!m_DeviceAction.ReceiveFromDevice(
                    m_Device.ParameterSetProperties.Get<Protocols.IAddress>("TimeZoneOffset"), out receivedData))
                    {
                        return null;
                    }

                    // Minutes again, read as a signed 16-bit value; -330 gives an offset of -5:30.
                    short timeZoneInMinutes = TransportValueConverter.TransportValueToInt16(receivedData);
                    TimeSpan timeZoneOffset = new TimeSpan(timeZoneInMinutes / 60, timeZoneInMinutes % 60, 0);

                    if (!m_DeviceAction.ReceiveFromDevice(
                    m_Device.ParameterSetProperties.Get<Protocols.IAddress>("DaylightSavingActive"), out receivedData))
                    {
                        return null;
                    }

                    short daylightSavingActive = TransportValueConverter.TransportValueToInt16(receivedData);

                    TimeZoneInfo.AdjustmentRule adjustmentRule = null;

                    // pac devices send ids as Transport value
                    if (daylightSavingActive.ToString(CultureInfo.InvariantCulture) ==
                        m_Device.GetParameterSet().GetDropDownCollection("YesNo").FindItemByName("Yes").ValueMember)
                    {
                        adjustmentRule = ConstructAdjustmentRule();
                    }

                    // Without active daylight saving, or when the rule cannot be built, the zone
                    // gets no adjustment rules.
                    return CustomTimeZones.GetCustomTimeZoneInfo(timeZoneOffset, adjustmentRule != null ? new[] { adjustmentRule } : null);
                }
                finally
                {
                    // Logout runs on every exit path, including a failed login, an early null
                    // return or an exception.
                    pac5x00ModbusMaster.Logout(new Protocols.Address((DeviceCommand)m_Device.ParameterSet.DictionaryDeviceCommands["Logout"]));
                }
            }

            /// <summary>
            /// Reads the daylight saving shift and then the start and end transition fields one
            /// register at a time, in a fixed order. The first failed read returns null, which
            /// ReadTimeZoneInfo treats as no daylight saving rather than as a failed read.
            /// </summary>
            private TimeZoneInfo.AdjustmentRule ConstructAdjustmentRule()
            {
                ushort[] receivedData;

                if (!m_DeviceAction.ReceiveFromDevice(
                    m_Device.ParameterSetProperties.Get<Protocols.IAddress>("DSTOffsetToUTC"), out receivedData))
                {
                    return null;
                }

                short daylightSavingOffset = TransportValueConverter.TransportValueToInt16(receivedData);

                if (!m_DeviceAction.ReceiveFromDevice(
                    m_Device.ParameterSetProperties.Get<Protocols.IAddress>("StartOfDSTMonth"), out receivedData))
                {
                    return null;
                }

                short startOfDSTMonth = TransportValueConverter.TransportValueToInt16(receivedData);

                if (!m_DeviceAction.ReceiveFromDevice(
                    m_Device.ParameterSetProperties.Get<Protocols.IAddress>("StartOfDSTWeek"), out receivedData))
                {
                    return null;
                }

                short startOfDSTWeek = TransportValueConverter.TransportValueToInt16(receivedData);

                if (!m_DeviceAction.ReceiveFromDevice(
                    m_Device.ParameterSetProperties.Get<Protocols.IAddress>("StartOfDSTDay"), out receivedData))
                {
                    return null;
                }

                short startOfDSTDay = TransportValueConverter.TransportValueToInt16(receivedData);

                if (!m_DeviceAction.ReceiveFromDevice(
                    m_Device.ParameterSetProperties.Get<Protocols.IAddress>("StartOfDSTHour"), out receivedData))
                {
                    return null;
                }

                short startOfDSTHour = TransportValueConverter.TransportValueToInt16(receivedData);

                if (!m_DeviceAction.ReceiveFromDevice(
                    m_Device.ParameterSetProperties.Get<Protocols.IAddress>("EndOfDSTMonth"), out receivedData))
                {
                    return null;
                }

                short endOfDSTMonth = TransportValueConverter.TransportValueToInt16(receivedData);

                if (!m_DeviceAction.ReceiveFromDevice(
                    m_Device.ParameterSetProperties.Get<Protocols.IAddress>("EndOfDSTWeek"), out receivedData))
                {
                    return null;
                }

                short endOfDSTWeek = TransportValueConverter.TransportValueToInt16(receivedData);

                if (!m_DeviceAction.ReceiveFromDevice(
                    m_Device.ParameterSetProperties.Get<Protocols.IAddress>("EndOfDSTDay"), out receivedData))
                {
                    return null;
                }

                short endOfDSTDay = TransportValueConverter.TransportValueToInt16(receivedData);

                if (!m_DeviceAction.ReceiveFromDevice(
                    m_Device.ParameterSetProperties.Get<Protocols.IAddress>("EndOfDSTHour"), out receivedData))
                {
                    return null;
                }

                short endOfDSTHour = TransportValueConverter.TransportValueToInt16(receivedData);

                // Floating rules repeat every year on a given week and weekday of a month. The
                // hour is added to a default DateTime because TransitionTime needs a time of day
                // on 1 January of year 1. The device's day number is cast directly to DayOfWeek,
                // where 0 is Sunday.
                TimeZoneInfo.TransitionTime daylightSavingDateTimeStart =
                    TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime().AddHours(startOfDSTHour),
                        startOfDSTMonth, startOfDSTWeek, (DayOfWeek)startOfDSTDay);
                TimeZoneInfo.TransitionTime daylightSavingDateTimeEnd =
                    TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime().AddHours(endOfDSTHour),
                        endOfDSTMonth, endOfDSTWeek, (DayOfWeek)endOfDSTDay);

                // Equal start and end transitions would make CreateAdjustmentRule throw, so they
                // are treated as having no rule.
                if (daylightSavingDateTimeStart == daylightSavingDateTimeEnd)
                {
                    return null;
                }

                // Spanning DateTime.MinValue to MaxValue applies the rule to every year. The shift
                // is read in minutes, so 60 gives one hour and 90 gives 1:30.
                return TimeZoneInfo.AdjustmentRule.CreateAdjustmentRule(DateTime.MinValue.Date, DateTime.MaxValue.Date,
                    new TimeSpan(0, daylightSavingOffset / 60, daylightSavingOffset % 60, 0),
                    daylightSavingDateTimeStart, daylightSavingDateTimeEnd);
            }
        }

        private class DefaultTimeZoneReader : ITimeZoneReader
        {
            public TimeZoneInfo ReadTimeZoneInfo()
            {
                // This is the zone of the machine running the code, not anything read from the
                // device.
                return TimeZoneInfo.Local;
            }
        }
    }
}
