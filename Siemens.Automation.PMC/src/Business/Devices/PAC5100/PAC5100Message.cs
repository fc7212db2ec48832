using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business.Devices.PAC5100
{
   using Controls.Cockpits.MessageLog;
    using PMC.Business.Properties;
    using System.Diagnostics;
    using System.Threading;
    using Annotations;
    using Devices = Business.Devices;

    /// <summary>
    /// Represents a message for the PAC5100 device.
    /// </summary>
    public class PAC5100Message: IMessageLogEntry
   {
      /// <summary>
      /// Gets or sets the event type.
      /// </summary>
      /// <value>
      /// The event type.
      /// </value>
      public MessageEventType EventType { get; set; }
      /// <summary>
      /// Gets or sets the OID
      /// </summary>
      public OID OID { get; set; }
      /// <summary>
      /// Gets or sets the timestamp.
      /// </summary>
      /// <value>
      /// The timestamp.
      /// </value>
      public DateTime Timestamp { get; set; }

      /// <summary>
      ///    Gets or sets text.
      /// </summary>
      /// <value>
      ///    Text description.
      /// </value>
      public string Text { get; set; }

      /// <summary>
      /// Gets the category.
      /// </summary>
      /// <value>
      /// The category.
      /// </value>
      public string Category
      {
         get { return ""; }
      }

      /// <summary>
      /// Gets the event ID.
      /// </summary>
      /// <value>
      /// The event ID.
      /// </value>
      public int EventID { get; }

      /// <summary>
      /// Event instance local date time.
      /// </summary>
      public DateTime DateTime
      {
         get
         {
            // Timestamp is treated as UTC and shown in the device time zone, falling back to the
            // local zone.
            return TimeZoneInfo.ConvertTime(Timestamp, TimeZoneInfo.Utc, TimeZoneInfo);
         }
      }

      /// <summary>
      /// State of time this event instance refers to.
      /// </summary>
      public DateTimeState DateTimeState
      {
         get { return DateTimeState.Valid; }
      }

      /// <summary>
      /// Gets or sets the device UTC time zone.
      /// </summary>
      /// <value>
      /// The device UTC time zone. If it is not set, the local UTC time zone is used.
      /// </value>
      public TimeZoneInfo TimeZoneInfo
      {
         // Null means not set; the local zone is used instead.
         get { return timeZoneInfo ?? TimeZoneInfo.Local; }
         set { timeZoneInfo = value; }
      }

      /// <summary>
      /// Specifies the target of property grid.
      /// </summary>
      /// <value>
      /// target of property grid .
      /// </value>
      public PropertyGridProperties Details
      {
         get
         {
            var eventsDict = PAC5100Device.ParameterSet.DictionaryCockpits["CockpitProperties"];
            // Built on each read; the four providers must be set before Details is accessed, or
            // the call throws.
            var temp = new PropertyGridProperties("...")
            {
               new PropertyGridProperty(VoltageName(), Voltage(), eventsDict.Text, -1),
               new PropertyGridProperty(TimeDurationName(), TimeDuration(), eventsDict.Text, -1),
               new PropertyGridProperty(InfluencedPhasesName(), InfluencedPhases.ToString(Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator + " "), eventsDict.Text, -1)
            };
            return temp;
         }
      }

      /// <summary>
      /// Gets or sets the resource name of the event.
      /// </summary>
      public Func<string> EventName { get; set; }

      /// <summary>
      /// Gets or sets the provider of the voltage value.
      /// </summary>
      public Func<string> Voltage { get; set; }
      
      /// <summary>
      /// Gets or sets the provider of the voltage caption.
      /// </summary>
      public Func<string> VoltageName { get; set; }

      /// <summary>
      /// Gets or sets the provider of the time duration value.
      /// </summary>
      public Func<string> TimeDuration { get; set; }

      /// <summary>
      /// Gets or sets the provider of the time duration caption.
      /// </summary>
      public Func<string> TimeDurationName { get; set; }

      /// <summary>
      /// Gets or sets the provider of the influenced phases caption.
      /// </summary>
      public Func<string> InfluencedPhasesName { get; set; }

      /// <summary>
      /// Gets or sets the influenced phases.
      /// </summary>
      public List<string> InfluencedPhases { get; set; }

      /// <summary>
      /// Evaluates a string presented of placeholders and appended strings.
      /// </summary>
      /// <param name="boilerPlates">A string array with the placeholders and appended strings.</param>
      /// <returns>The evaluated string.</returns>
      public static string StringFormat(string[] boilerPlates)
      {
         // Element 0 is the format and the rest are its arguments, e.g. {"{0} V", "230"} gives
         // "230 V". An empty array throws.
         string format = boilerPlates[0];
         object[] arguments = boilerPlates.Skip(1).ToArray();
         Debug.Assert(format != null, "format != null");
         Debug.Assert(arguments != null, "arguments != null");

         return string.Format(format, arguments);
      }

      /// <summary>
      /// Apply the resources of the message.
      /// </summary>
      /// <param name="device"></param>
      /// <exception cref="NullReferenceException"></exception>
      public void ApplyResources([NotNull] Device device)
      {
         // An empty second element is passed alongside the event name; the result is formatted and
         // then macro-expanded into Text.
         var boilerPlates = device.ParameterSet.BoilerPlatesFormat(new[] { this.EventName(), "" });
         this.Text = Business.Properties.Macro.Expand(StringFormat(boilerPlates));
      }

      /// <summary>
      /// The type of the MessageLogEntry.
      /// </summary>
      public MessageLogType Type
      {
         get { return MessageLogType.Information; }
      }

      private TimeZoneInfo timeZoneInfo;
   }
}
