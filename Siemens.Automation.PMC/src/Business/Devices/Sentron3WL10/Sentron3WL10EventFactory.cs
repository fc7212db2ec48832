/*
 * Builds event and trip message instances for a device. Each message gets a UTC time zone and an
 * OID taken from its timestamp's ticks plus a per-tick counter. That way, messages created one
 * after another with the same timestamp still get distinct OIDs. The counter lives in two static
 * fields shared by every call, so the result depends on the order of calls. Event messages get
 * their severity from a fixed table of event numbers, while trip messages are always Alert. Both
 * kinds call ApplyResources with the device as their last step.
 */
using OM = Siemens.Automation.PMC.Business;
using System;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10
{
    /// <summary>
    /// Class to create a new event message.
    /// </summary>
    internal static class Sentron3WL10EventFactory
    {
        /// <summary>
        /// Tick value of the timestamp from the previous call to GetTickModifier; it starts at 0.
        /// </summary>
        private static long m_LastTickCount;
        /// <summary>
        /// Counts how many calls in a row have used the same tick value as m_LastTickCount.
        /// </summary>
        private static uint m_LastTickModifier;

        /// <summary>
        /// Sets only the general event fields; BoilerPlates and the trip-specific properties are
        /// left at their defaults. MessageType comes from the event number, so 209 gives Warning
        /// and 240 gives Alert.
        /// </summary>
        internal static Sentron3WL10EventInst CreateEventMessage(DateTime datetime, int eventNr, Device device)
        {
            // The long sum of ticks and modifier is cast to uint, which in the default unchecked
            // context keeps only its low 32 bits. The mask then leaves that value unchanged.
            var eventInst = new Sentron3WL10EventInst
            {
                Timestamp = datetime,
                TimeZoneInfo = TimeZoneInfo.Utc,
                OID = new OM.OID(((uint)(datetime.Ticks + GetTickModifier(datetime))) & 0xffffffff) { DateTime = datetime },
                MessageType = GetEventType(eventNr),
                EventNr = eventNr,
                TripMessage = false
            };

            // Called only after every field above has been assigned.
            eventInst.ApplyResources(device);
            return eventInst;
        }

        /// <summary>
        /// Carries the trip measurements and parameters unchanged as the given IDeviceProperty
        /// references. The trip type number goes into EventType, not EventNr, and the severity is
        /// fixed at Alert.
        /// </summary>
        internal static Sentron3WL10EventInst CreateTripMessage
            (
            DateTime datetime,
            int tripTypeNr,
            IDeviceProperty tripNr,
            IDeviceProperty valueL1,
            IDeviceProperty valueL2,
            IDeviceProperty valueL3,
            IDeviceProperty valueNe,
            IDeviceProperty contactWear,
            IDeviceProperty param1,
            IDeviceProperty param2,
            IDeviceProperty param3,
            Device device
            )
        {
            var message = new Sentron3WL10EventInst();
            message.Timestamp = datetime;
            message.TimeZoneInfo = TimeZoneInfo.Utc;
            // Uses the same OID derivation as event messages and the same shared counter. An event
            // and a trip created with the same timestamp therefore also get different OIDs.
            message.OID = new OM.OID(((uint)(datetime.Ticks + GetTickModifier(datetime))) & 0xffffffff) { DateTime = datetime };
            message.MessageType = Data.MessageType.Alert;
            // An empty array rather than null.
            message.BoilerPlates = new string[0];
            message.TripMessage = true;
            message.TripNumber = tripNr;
            message.L1 = valueL1;
            message.L2 = valueL2;
            message.L3 = valueL3;
            message.Ne = valueNe;
            message.ContactWear = contactWear;
            message.Param1 = param1;
            message.Param2 = param2;
            message.Param3 = param3;
            message.EventType = tripTypeNr;

            message.ApplyResources(device);

            return message;
        }

        /// <summary>
        /// Returns 0 for the first call with a given tick value, then 1, 2, … for each further call
        /// with that value. Example: three messages at tick T give modifiers 0, 1, 2 and OIDs from
        /// T, T+1, T+2. Any call with a different tick value resets the counter, so T, U, T yields
        /// 0, 0, 0. The fields are read and written without locking.
        /// </summary>
        private static uint GetTickModifier(DateTime dateTime)
        {
            if (dateTime.Ticks == m_LastTickCount)
            {
                m_LastTickModifier++;
                return m_LastTickModifier;
            }

            m_LastTickModifier = 0;
            m_LastTickCount = dateTime.Ticks;
            return 0;
        }

        /// <summary>
        /// Maps an event number to Info, Warning or Alert using three fixed lists. Any number in
        /// none of them, negative ones included, returns Info.
        /// </summary>
        private static Data.MessageType GetEventType(int eventNr)
        {
            switch (eventNr)
            {
                case 1:
                case 2:
                case 67:
                case 68:
                case 70:
                case 71:
                case 72:
                case 73:
                case 129:
                case 130:
                case 131:
                case 133:
                case 134:
                case 135:
                case 138:
                case 139:
                case 141:
                case 142:
                case 144:
                case 145:
                case 146:
                case 147:
                case 259:
                case 10001:
                case 10002:
                case 10033:
                case 10034:
                case 10044:
                case 10045:
                case 10067:
                case 10068:
                case 10070:
                case 10071:
                case 10072:
                case 10073:
                case 10081:
                case 10129:
                case 10130:
                case 10131:
                case 10133:
                case 10134:
                case 10135:
                case 10138:
                case 10139:
                case 10141:
                case 10142:
                case 10144:
                case 10145:
                case 10146:
                case 10147:
                case 10259:
                case 20000:
                case 20001:
                case 20002:
                case 20003:
                case 20004:
                case 20005:
                case 20006:
                case 20009:
                case 20010:
                case 20011:
                case 30010:
                case 30016:
                case 30019:
                case 30026:

                    return Data.MessageType.Info;
                case 209:
                case 210:
                case 211:
                case 212:
                case 218:
                case 219:
                case 220:
                case 221:
                case 222:
                case 223:
                case 224:
                case 227:
                case 229:
                case 230:
                case 231:
                case 232:
                case 233:
                case 235:
                case 236:
                case 237:
                case 238:
                case 239:
                case 242:
                case 243:
                case 244:
                case 245:
                case 247:
                case 248:
                case 255:
                case 260:
                case 265:
                case 271:
                case 272:
                case 10006:
                case 10209:
                case 10210:
                case 10211:
                case 10212:
                case 10218:
                case 10219:
                case 10220:
                case 10221:
                case 10222:
                case 10223:
                case 10224:
                case 10227:
                case 10229:
                case 10230:
                case 10231:
                case 10232:
                case 10233:
                case 10235:
                case 10236:
                case 10237:
                case 10238:
                case 10239:
                case 10242:
                case 10243:
                case 10244:
                case 10245:
                case 10247:
                case 10248:
                case 10255:
                case 10260:
                case 10265:
                case 10271:
                case 10272:
                case 10275:

                    return Data.MessageType.Warning;
                case 240:
                case 241:
                case 246:
                case 10008:
                case 10161:
                case 10162:
                case 10163:
                case 10164:
                case 10165:
                case 10167:
                case 10173:
                case 10174:
                case 10176:
                case 10177:
                case 10180:
                case 10181:
                case 10182:
                case 10183:
                case 10186:
                case 10187:
                case 10188:
                case 10189:
                case 10190:
                case 10191:
                case 10204:
                case 10240:
                case 10241:
                case 10246:

                    return Data.MessageType.Alert;
            }
            return Data.MessageType.Info;
        }
    }
}
