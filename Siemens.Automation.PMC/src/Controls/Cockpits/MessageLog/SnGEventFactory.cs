/*
 * Builds a shared registry once, in a static constructor, of every class in the executing assembly
 * that derives from SnGEvent, and indexes it by data point mnemonic and by EventId. The string
 * lookup falls back to SnGEvent.Invalid with a warning, while the id lookup has no fallback.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using log4net;
    using Siemens.Automation.PMC.Business.Devices.MCCB;
    using Siemens.Automation.PMC.Business.Devices.PAC5100;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Utils;

    public static class SnGEventFactory
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly Dictionary<string, ISnGEvent> s_MnemonicDataPoints = new Dictionary<string, ISnGEvent>(64);
        private static readonly Dictionary<EventId, ISnGEvent> s_EventIds = new Dictionary<EventId, ISnGEvent>(64);

        static SnGEventFactory()
        {
            foreach (var type in Assembly.GetExecutingAssembly().GetLoadableTypes())
            {
                if (type.GetBaseTypes().Contains(typeof(SnGEvent)))
                {
                    // Needs a public parameterless constructor; each class gets exactly one
                    // instance, shared by all callers.
                    var eventClass = (ISnGEvent) Activator.CreateInstance(type);
                    // Add throws on a duplicate mnemonic or id, which makes the whole type
                    // initialization fail.
                    s_MnemonicDataPoints.Add(eventClass.GetDataPointMnemonic(), eventClass);
                    s_EventIds.Add(eventClass.Id, eventClass);
                }
            }
            // Added after the scan and only to the id table; GetEvent(string) reaches Invalid
            // through its fallback instead.
            s_EventIds.Add(EventId.Invalid, SnGEvent.Invalid);
        }

        /// <summary>
        /// Gets the event.
        /// </summary>
        /// <param name="mnemonicDataPoint">The mnemonic data point.</param>
        /// <returns>Event class</returns>
        public static ISnGEvent GetEvent(string mnemonicDataPoint)
        {
            ISnGEvent eventObject;
            if (s_MnemonicDataPoints.TryGetValue(mnemonicDataPoint, out eventObject))
            {
                return eventObject;
            }
            s_Logger.WarnFormat("Event mnemonic '{0}' not found", mnemonicDataPoint);
            return SnGEvent.Invalid;
        }

        /// <summary>
        /// Gets the event.
        /// </summary>
        /// <param name="eventId">The event id.</param>
        /// <returns>Event class</returns>
        public static ISnGEvent GetEvent(EventId eventId)
        {
            // The indexer throws KeyNotFoundException for an id that is not registered.
            return s_EventIds[eventId];
        }

        public static string GetEventCategoryText(EventId eventId)
        {
            // Takes the first CompoundProperty in dictionary order whose mnemonic starts with the
            // event's; First throws if none matches, and a short mnemonic can match a longer
            // property's.
            CompoundProperty cp = MCCBDevice.ParameterSet.DictionaryProperties.Values.OfType<CompoundProperty>().First(x => x.Mnemonic.StartsWith(SnGEventFactory.GetEvent(eventId).GetDataPointMnemonic()));
            return cp.Parent.Text;
        }
    }
}
