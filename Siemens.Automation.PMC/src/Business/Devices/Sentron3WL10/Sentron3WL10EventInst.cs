/*
 * Turns one device log record into a message-log entry: either a trip, described by a trip reason
 * plus measured values, or a plain event, described only by its event number. ApplyResources must
 * run first. It picks the text source from TripMessage, sends it through the device's boiler-plate
 * formatting into Text, and for trips copies the current property values into private fields. The
 * Details grid reads only those copied fields, never the live properties, so it shows defaults
 * (zero or null) until ApplyResources has run. The three raw trip parameters are copied once per
 * instance, and GetParam1, GetParam2 and GetParam3 decode them by EventType.
 */
using System;

using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Siemens.Automation.PMC.Business.Communication;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10
{
   /// <summary>
   /// Describes an event for an instance of a Sentron3WL10Device device.
   /// </summary>
   class Sentron3WL10EventInst : Data.Message,IMessageLogEntry
   {

      /// <summary>
      /// Values copied from the trip properties in ApplyResources and shown by Details. They are
      /// refreshed on every ApplyResources call for a trip message, and stay at their defaults for
      /// non-trip messages.
      /// </summary>
      private ushort m_TripNumber;
      private string m_L1;
      private string m_L2;
      private string m_L3;
      private string m_Ne;
      private string m_ContactWear;

      /// <summary>
      /// Raw parameter words of the trip. How each is read depends on EventType: as a threshold, a
      /// time in milliseconds, half of a 32-bit value, or a bit field. They are decoded only when
      /// Details is built.
      /// </summary>
      private ushort m_Param1;
      private ushort m_Param2;
      private ushort m_Param3;
      /// <summary>
      /// Set after the first copy of Param1 to Param3. Later ApplyResources calls keep the first
      /// values even if the Param properties have changed since.
      /// </summary>
      private bool m_ParamValuesAreSet;

      /// <summary>
      /// Chooses the whole behaviour of the entry. When true, EventType drives the text, values are
      /// copied and Details returns a grid. When false, EventNr drives the text and Details returns
      /// null.
      /// </summary>
      internal bool TripMessage
      {
         get;
         set;
      }

      #region Trip parameter
      /// <summary>
      /// Label and value sources for the trip details. Text supplies the row caption in Details and
      /// Value is read in ApplyResources. All of them must be set before either call on a trip
      /// message, because both dereference them without a null check.
      /// </summary>
      internal Properties.IDeviceProperty TripNumber
      {
         get;
         set;
      }
      internal Properties.IDeviceProperty L1
      {
         get;
         set;
      }
      internal Properties.IDeviceProperty L2
      {
         get;
         set;
      }
      internal Properties.IDeviceProperty L3
      {
         get;
         set;
      }
      internal Properties.IDeviceProperty Ne
      {
         get;
         set;
      }
      internal Properties.IDeviceProperty ContactWear
      {
         get;
         set;
      }
      /// <summary>
      /// Raw parameter sources. Value is read only on the first ApplyResources call of a trip
      /// message, and Text is never used; the row captions come from the parameter set dictionaries
      /// instead.
      /// </summary>
      internal Properties.IDeviceProperty Param1
      {
         get;
         set;
      }
      internal Properties.IDeviceProperty Param2
      {
         get;
         set;
      }
      internal Properties.IDeviceProperty Param3
      {
         get;
         set;
      }
      #endregion
      #region Event parameter
      /// <summary>
      /// Gets or sets the event type.
      /// </summary>
      /// <value>
      /// The event type.
      /// </value>
      internal int EventType
      {
         // For trip messages this number keys the TripReasons lookup in GetTripText and selects
         // the decoding branch in all three GetParam methods.
         get;
         set;
      }

      internal int EventNr
      {
         // Used only when TripMessage is false, as the key for GetEventText.
         get;
         set;
      }
      #endregion
      #region Implmentation of IMessageLogEntry.

      /// <summary>
      /// Property grid for diaply details.
      /// </summary>
      /// <value>
      /// The details.
      /// </value>
      PropertyGridProperties IMessageLogEntry.Details
      {
         get
         {
            // Non-trip entries have no detail grid; callers get null rather than an empty grid.
            if (TripMessage == false)
            {
               return null;
            }
            PropertyGridProperties gridProperties = new PropertyGridProperties("...");
            // Each group of rows takes its category caption from a dictionary item's Text. The
            // trailing integer argument rises (none, 1, 2, 3) for successive rows within the same
            // category.
            Item dictionaryItem = Sentron3WL10Device.ParameterSet.DictionaryProperties["General"];
            // Shows the trip number copied in ApplyResources, not TripNumber.Value, so the grid
            // matches the values at the time the text was applied.
            gridProperties.Add(new PropertyGridProperty(TripNumber.Text, m_TripNumber, dictionaryItem.Text));
            gridProperties.Add(new PropertyGridProperty(ContactWear.Text, m_ContactWear, dictionaryItem.Text, 1));
            // The four current rows share the category caption of the "I" channel.
            dictionaryItem = Sentron3WL10Device.ParameterSet.DictionaryChannels["I"];
            gridProperties.Add(new PropertyGridProperty(L1.Text, m_L1, dictionaryItem.Text));
            gridProperties.Add(new PropertyGridProperty(L2.Text, m_L2, dictionaryItem.Text, 1));
            gridProperties.Add(new PropertyGridProperty(L3.Text, m_L3, dictionaryItem.Text, 2));
            gridProperties.Add(new PropertyGridProperty(Ne.Text, m_Ne, dictionaryItem.Text, 3));

            // All three decoded parameter rows share one category caption.
            dictionaryItem = Sentron3WL10Device.ParameterSet.DictionaryProperties["LastTripParameter1"];
            // A null tuple means the parameter has no meaning for this EventType, and its row is
            // left out. For example, EventType 11 gives three voltage rows, EventType 10 gives
            // only the temperature row, and EventType 3 gives none.
            Tuple<string, string> tuple = GetParam1();
            if (tuple != null)
            {
               gridProperties.Add(new PropertyGridProperty(tuple.Item1, tuple.Item2, dictionaryItem.Text));
            }
            tuple = GetParam2();
            if (tuple != null)
            {
               gridProperties.Add(new PropertyGridProperty(tuple.Item1, tuple.Item2, dictionaryItem.Text, 1));
            }
            tuple = GetParam3();
            if (tuple != null)
            {
               gridProperties.Add(new PropertyGridProperty(tuple.Item1, tuple.Item2, dictionaryItem.Text, 2));
            }

            return gridProperties;
         }
      }
      #endregion

      /// <summary>
      /// Applies the resources.
      /// </summary>
      /// <param name="device">The device.</param>
      public override void ApplyResources(Device device)
      {
         // A trip takes its text from EventType through the TripReasons list; any other event
         // takes it from EventNr through the fixed resource table. Either way the text is a single
         // boiler plate.
         BoilerPlates = TripMessage == true ? new string[] { GetTripText(EventType, device) } : new string[] { GetEventText(EventNr) };
         // The boiler plates are translated by the device's parameter set, then passed through the
         // inherited StringFormat and macro expansion to produce the displayed Text.
         string[] translatedBoilerPlates = device.ParameterSet.BoilerPlatesFormat(BoilerPlates);
         Text = Properties.Macro.Expand(StringFormat(translatedBoilerPlates));

         // The copy happens after Text is built and only for trips. Details depends on this step
         // having run, since it reads these fields.
         if (TripMessage == true)
         {
            // ToUShort and ToDisplayString take the values as they are now; later changes to the
            // properties do not reach the grid until ApplyResources runs again.
            m_TripNumber = TripNumber.Value.ToUShort();
            m_L1 = L1.Value.ToDisplayString();
            m_L2 = L2.Value.ToDisplayString();
            m_L3 = L3.Value.ToDisplayString();
            m_Ne = Ne.Value.ToDisplayString();
            m_ContactWear = ContactWear.Value.ToDisplayString();
            // The guard freezes the raw parameters at their first values, while the currents and
            // contact wear are refreshed on each call.
            if (m_ParamValuesAreSet == false)
            {
               m_Param1 = Param1.Value.ToUShort();
               m_Param2 = Param2.Value.ToUShort();
               m_Param3 = Param3.Value.ToUShort();
               m_ParamValuesAreSet = true;
            }
         }
      }


      #region Method for generating detail information for the TripMessageWindow.

      /// <summary>
      /// Gets the first parameter.
      /// </summary>
      /// <returns></returns>
      private Tuple<string, string> GetParam1()
      {
         // Decodes the first raw word by trip type. Most types are thresholds scaled by 1024, some
         // are two-register values, and types 11, 12 and 24 are voltages. Types with no case, such
         // as 3, 13, 19 and 21 to 38, give null and no row.
         switch (EventType)
         {
            // Example: m_Param1 = 2048 gives GetThreshold(2048) = 2048 / 1024 = "2".
            case 1:
               // Name Parameter
               // Value Parameter
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["LT_IR_A"].Text,
                  GetThreshold(m_Param1));
            case 2:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["ST_ISD_A_I2T"].Text,
                  GetThreshold(m_Param1));
            // Types 4, 5 and 6 share one threshold caption; GetParam2 tells them apart by giving
            // each its own time caption.
            case 4:
            case 5:
            case 6:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["D_IR_A"].Text,
                  GetThreshold(m_Param1));
            case 7:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["INST_II_A"].Text,
                  GetThreshold(m_Param1));
            // Combines m_Param1 and m_Param2 into one 32-bit value and divides it by 10. The
            // "I/Inst/Value/LG" entry must be a Channel for the Unit lookup, because the as-cast
            // yields null otherwise. Since both words are used here, GetParam2 reads the threshold
            // for this type from m_Param3.
            case 8:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryChannels["I/Inst/Value/LG"].Text,
                  GetTwoRegisterValue(m_Param1, m_Param2, (Sentron3WL10Device.ParameterSet.DictionaryChannels["I/Inst/Value/LG"] as Properties.Channel).Unit, 10));
            // Same two-register decoding as type 8, but with a divisor of 100 and the unit of the
            // "I/Inst/Value/LGExt" channel.
            case 9:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryChannels["I/Inst/Value/LGExt"].Text,
                  GetTwoRegisterValue(m_Param1, m_Param2, (Sentron3WL10Device.ParameterSet.DictionaryChannels["I/Inst/Value/LGExt"] as Properties.Channel).Unit, 100));
            // Temperature is shown as the raw word in decimal, with no scaling and no unit.
            case 10:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["Temperature"].Text,
                  m_Param1.ToString());
            // Voltage trips spread the three line-to-line voltages over GetParam1, GetParam2 and
            // GetParam3 (L1L2, L2L3, L3L1). Each is divided by the default factor 10, so 4000
            // shows as "400" followed by the channel unit.
            case 11:
            case 12:
            case 24:
                return new Tuple<string, string>(
                   Sentron3WL10Device.ParameterSet.DictionaryChannels["V_LL/Inst/Value/L1L2"].Text,
                   GetValue(m_Param1, (Sentron3WL10Device.ParameterSet.DictionaryChannels["V_LL/Inst/Value/L1L2"] as Properties.Channel).Unit));
            // Power is a two-register value divided by 10 with the unit of the summed power
            // channel.
            case 14:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryChannels["Power/W/Inst/Value/Sum"].Text,
                  GetTwoRegisterValue(m_Param1, m_Param2, (Sentron3WL10Device.ParameterSet.DictionaryChannels["Power/W/Inst/Value/Sum"] as Properties.Channel).Unit, 10));
            // Frequency trips show the measured frequency divided by 10, so 500 gives "50" plus
            // the channel unit. GetParam2 and GetParam3 add the type-specific threshold and time
            // for 15 and 16.
            case 15:
            case 16:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryChannels["Frequency/Inst/Value/Common"].Text,
                  GetValue(m_Param1, (Sentron3WL10Device.ParameterSet.DictionaryChannels["Frequency/Inst/Value/Common"] as Properties.Channel).Unit));
            // GetValue without a unit: the word divided by 10, so 85 gives "8.5".
            case 17:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["IU_IR_A"].Text,
                  GetValue(m_Param1));
            case 18:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["MCR_A_I3"].Text,
                  GetThreshold(m_Param1));
            // The caption comes from the "I" channel, while the unit comes from "I/Inst/Value/L1".
            // The value is two registers divided by 100.
            case 20:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryChannels["I"].Text,
                  GetTwoRegisterValue(m_Param1, m_Param2, (Sentron3WL10Device.ParameterSet.DictionaryChannels["I/Inst/Value/L1"] as Properties.Channel).Unit, 100));
            case 39:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["Second_I_IR_A"].Text,
                  GetThreshold(m_Param1));
            default:
               break;
         }
         return null;
      }

      /// <summary>
      /// Gets the second parameter.
      /// </summary>
      /// <returns></returns>
      private Tuple<string, string> GetParam2()
      {
         // Decodes the second row by trip type. Most branches read m_Param2 as a time in
         // milliseconds, but types 8 and 9 read m_Param3, because m_Param2 already went into the
         // two-register value of GetParam1.
         switch (EventType)
         {
            case 1:
               // Only bit 0x0100 of m_Param2 is tested. If it is set, the row shows item 1 of
               // STATUS_ENABLE_ENUM, otherwise item 0. Example: 0x0101 selects item 1, and 0x00FF
               // selects item 0. Both items must exist and be DropDownListItem entries.
               if ((m_Param2 & 0x0100) == 0x0100)
               {
                  return new Tuple<string, string>(
                     Sentron3WL10Device.ParameterSet.DictionaryProperties["L_CONFIGURATION_A/L_CONFIGURATION_BITFIELD_L_CONFIGURATION_THERMAL_MEMORY"].Text,
                     (Sentron3WL10Device.ParameterSet.DictionaryDropDown["STATUS_ENABLE_ENUM"].Items[1] as Properties.DropDownListItem).Text);
               }
               else
               {
                  return new Tuple<string, string>(
                     Sentron3WL10Device.ParameterSet.DictionaryProperties["L_CONFIGURATION_A/L_CONFIGURATION_BITFIELD_L_CONFIGURATION_THERMAL_MEMORY"].Text,
                     (Sentron3WL10Device.ParameterSet.DictionaryDropDown["STATUS_ENABLE_ENUM"].Items[0] as Properties.DropDownListItem).Text);
               }
            // GetTime divides milliseconds by 1000, so m_Param2 = 2500 shows as "2.5".
            case 2:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["ST_TSD_A_I2T"].Text,
                  GetTime(m_Param2));
            case 4:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["D_TR_A"].Text,
                  GetTime(m_Param2));
            case 5:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["D_TR_FORWARD_A"].Text,
                  GetTime(m_Param2));
            case 6:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["D_TR_BACKWARD_A"].Text,
                  GetTime(m_Param2));
            case 8:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["GF_ISD_A_I2T"].Text,
                  GetThreshold(m_Param3));
            // Uses a divisor of 730 instead of the default 1024, so m_Param3 = 1460 gives "2".
            case 9:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["Gext_ISD_A_I2T"].Text,
                  GetThreshold(m_Param3, 730));
            case 11:
            case 12:
            case 24:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryChannels["V_LL/Inst/Value/L2L3"].Text,
                  GetValue(m_Param2, (Sentron3WL10Device.ParameterSet.DictionaryChannels["V_LL/Inst/Value/L2L3"] as Properties.Channel).Unit));
            // Scaled by 100 with no unit appended, so 4750 shows as "47.5". Type 16 below decodes
            // the same way under its own caption.
            case 15:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["UF_IR_A"].Text,
                  GetValue(m_Param2, "", 100));
            case 16:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["OF_IR_A"].Text,
                  GetValue(m_Param2, "", 100));
            // Types 17 and 18 read m_Param2 as milliseconds, like the other time rows.
            case 17:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["IU_TR_A"].Text,
                  GetTime(m_Param2));
            case 18:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["MCR_A_MonitorTime"].Text,
                  GetTime(m_Param2));
            default:
               break;
         }
         return null;
      }

      /// <summary>
      /// Gets the third parameter.
      /// </summary>
      /// <returns></returns>
      private Tuple<string, string> GetParam3()
      {
         // Only voltage and frequency trips carry a third row; every other type returns null here.
         switch (EventType)
         {
            case 11:
            case 12:
            case 24:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryChannels["V_LL/Inst/Value/L3L1"].Text,
                  GetValue(m_Param3, (Sentron3WL10Device.ParameterSet.DictionaryChannels["V_LL/Inst/Value/L3L1"] as Properties.Channel).Unit));
            // Frequency trips read m_Param3 scaled by 100 without a unit, the same way as their
            // second row.
            case 15:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["UF_TR_A"].Text,
                  GetValue(m_Param3, "", 100));
            case 16:
               return new Tuple<string, string>(
                  Sentron3WL10Device.ParameterSet.DictionaryProperties["OF_TR_A"].Text,
                  GetValue(m_Param3, "", 100));

            default:
               break;
         }
         return null;
      }

      /// <summary>
      /// Gets a formated threshold string.
      /// </summary>
      /// <param name="threshold">The threshold.</param>
      /// <param name="factor">Scaling factor.</param>
      /// <returns></returns>
      private string GetThreshold(int threshold, int factor = 1024)
      {
         // Float division followed by "0.###" gives at most three decimals with trailing zeros
         // dropped: 1000 / 1024 = 0.9765625 gives "0.977", and 0 gives "0". The decimal separator
         // follows the current culture.
         return ((float)threshold / (float)factor).ToString("0.###");
      }

      /// <summary>
      /// Gets the formatted timing string.
      /// </summary>
      /// <param name="time">The time.</param>
      /// <returns></returns>
      private string GetTime(int time)
      {
         // Converts milliseconds to seconds with up to three decimals, for example 1 gives "0.001"
         // and 60000 gives "60".
         return (time / 1000f).ToString("0.###");
      }

      /// <summary>
      /// The caller's int comes from a ushort word, so the value is never negative. The unit is
      /// appended directly with no space.
      /// </summary>
      private string GetValue(int param, string unit = "", int factor = 10)
      {
         return ((float)param / (float)factor).ToString("0.###") + unit;
      }

      /// <summary>
      /// Combines two 16-bit register words into one 32-bit value, scales it by factor and appends
      /// unit.
      /// </summary>
      private string GetTwoRegisterValue(int param1, int param2, string unit, int factor)
      {
         // Each register is stored high byte first: param1 fills bytes 0 and 1, and param2 fills
         // bytes 2 and 3. Example: param1 = 0x0001 and param2 = 0x86A0 give bytes 00 01 86 A0. The
         // shared converter then turns these four bytes into the Int32.
         byte[] rawValue = new byte[4];
         rawValue[1] = (byte)param1;
         rawValue[0] = (byte)(param1 >> 8);
         rawValue[3] = (byte)param2;
         rawValue[2] = (byte)(param2 >> 8);

         // Like the other helpers, the result is formatted with up to three decimals and the unit
         // is appended with no separator.
         return ((float)Business.Properties.TypeConverters.TransportValueConverter.CrumbsToInt32Swapped(rawValue) / (float)factor).ToString("0.###") + unit;
      }
      #endregion
      #region Resource methods for each event

      /// <summary>
      /// Gets the trip text.
      /// </summary>
      /// <param name="tripNr">The trip nr.</param>
      /// <param name="device">The device.</param>
      /// <returns></returns>
      private static string GetTripText(int tripNr, Device device)
      {
         // The trip number is matched as a string against the value members of the device's
         // TripReasons list. The list must be a DropDownCollection, because the as-cast yields
         // null otherwise. Unlike the GetParam methods, this lookup uses the passed device's
         // parameter set rather than the static Sentron3WL10Device.ParameterSet.
         Properties.DropDownListItem item = (device.ParameterSet.DictionaryDropDown["TripReasons"] as Properties.DropDownCollection).FindItemByValueMember(tripNr.ToString());
         if (item == null)
         {
            // An unmatched trip number yields the unknown-event text joined by a space to the
            // breaker trip text, with tripNr passed as the format argument, so unlisted reasons
            // still produce a message.
            return String.Format(Siemens.Automation.PMC.Properties.Resource.UnknownEvent + " " + Siemens.Automation.PMC.Properties.Resource.BreakerStatusTripText, tripNr);
         }
         else
         {
            return item.Text;
         }
      }

      /// <summary>
      /// Gets the event resource.
      /// </summary>
      /// <param name="eventNr">The event nr.</param>
      /// <returns></returns>
      internal static string GetEventText(int eventNr)
      {
         // Maps an event number to its resource text. Paired cases such as 1 and 10001, or 129 and
         // 10129, go to resources named Off and On respectively. Some numbers, such as 10008 and
         // the 20000 and 30000 ranges, have only an On entry. Any unlisted number, including those
         // partner numbers, falls to the default.
         switch (eventNr)
         {
            case 1:
               return Sentron3WL10Event.Sentron3WL10Event_1_CBClosed_Off;
            case 10001:
               return Sentron3WL10Event.Sentron3WL10Event_1_CBClosed_On;
            case 2:
               return Sentron3WL10Event.Sentron3WL10Event_2_CBIsolatedConnected_Off;
            case 10002:
               return Sentron3WL10Event.Sentron3WL10Event_2_CBIsolatedConnected_On;
            case 10006:
               return Sentron3WL10Event.Sentron3WL10Event_6_CBStatusUndefined_On;
            case 10008:
               return Sentron3WL10Event.Sentron3WL10Event_8_TripCommandFailed_On;

            case 10033:
               return Sentron3WL10Event.Sentron3WL10Event_33_ParameterChanged_On;
            case 10034:
               return Sentron3WL10Event.Sentron3WL10Event_34_TripReset_On;

            case 10044:
               return Sentron3WL10Event.Sentron3WL10Event_44_SignallingReset_On;
            case 10045:
               return Sentron3WL10Event.Sentron3WL10Event_45_EnergyReset_On;
            case 67:
               return Sentron3WL10Event.Sentron3WL10Event_67_TestSessionRunning_Off;
            case 10067:
               return Sentron3WL10Event.Sentron3WL10Event_67_TestSessionRunning_On;
            case 68:
               return Sentron3WL10Event.Sentron3WL10Event_68_TestUnitConnected_Off;
            case 10068:
               return Sentron3WL10Event.Sentron3WL10Event_68_TestUnitConnected_On;

            case 70:
               return Sentron3WL10Event.Sentron3WL10Event_70_SetParInUse_Off;
            case 10070:
               return Sentron3WL10Event.Sentron3WL10Event_70_SetParInUse_On;
            case 71:
               return Sentron3WL10Event.Sentron3WL10Event_71_SupplyFromVaux_Off;
            case 10071:
               return Sentron3WL10Event.Sentron3WL10Event_71_SupplyFromVaux_On;
            case 72:
               return Sentron3WL10Event.Sentron3WL10Event_72_SupplyFromTestConnector_Off;
            case 10072:
               return Sentron3WL10Event.Sentron3WL10Event_72_SupplyFromTestConnector_On;
            case 73:
               return Sentron3WL10Event.Sentron3WL10Event_73_SupplyFromVoltageModule_Off;
            case 10073:
               return Sentron3WL10Event.Sentron3WL10Event_73_SupplyFromVoltageModule_On;
            case 10081:
               return Sentron3WL10Event.Sentron3WL10Event_81_SynchroConditionOk_On;
            case 129:
               return Sentron3WL10Event.Sentron3WL10Event_129_LTiming_Off;
            case 10129:
               return Sentron3WL10Event.Sentron3WL10Event_129_LTiming_On;
            case 130:
               return Sentron3WL10Event.Sentron3WL10Event_130_STiming_Off;
            case 10130:
               return Sentron3WL10Event.Sentron3WL10Event_130_STiming_On;
            case 131:
               return Sentron3WL10Event.Sentron3WL10Event_131_GTiming_Off;
            case 10131:
               return Sentron3WL10Event.Sentron3WL10Event_131_GTiming_On;
            case 133:
               return Sentron3WL10Event.Sentron3WL10Event_133_IUTiming_Off;
            case 10133:
               return Sentron3WL10Event.Sentron3WL10Event_133_IUTiming_On;
            case 134:
               return Sentron3WL10Event.Sentron3WL10Event_134_DFWTiming_Off;
            case 10134:
               return Sentron3WL10Event.Sentron3WL10Event_134_DFWTiming_On;
            case 135:
               return Sentron3WL10Event.Sentron3WL10Event_135_DBWTiming_Off;
            case 10135:
               return Sentron3WL10Event.Sentron3WL10Event_135_DBWTiming_On;
            case 138:
               return Sentron3WL10Event.Sentron3WL10Event_138_UVTiming_Off;
            case 10138:
               return Sentron3WL10Event.Sentron3WL10Event_138_UVTiming_On;
            case 139:
               return Sentron3WL10Event.Sentron3WL10Event_139_OVTiming_Off;
            case 10139:
               return Sentron3WL10Event.Sentron3WL10Event_139_OVTiming_On;

            case 141:
               return Sentron3WL10Event.Sentron3WL10Event_141_GextTiming_Off;
            case 10141:
               return Sentron3WL10Event.Sentron3WL10Event_141_GextTiming_On;
            case 142:
               return Sentron3WL10Event.Sentron3WL10Event_142_DTiming_Off;
            case 10142:
               return Sentron3WL10Event.Sentron3WL10Event_142_DTiming_On;

            case 144:
               return Sentron3WL10Event.Sentron3WL10Event_144_RPTiming_Off;
            case 10144:
               return Sentron3WL10Event.Sentron3WL10Event_144_RPTiming_On;
            case 145:
               return Sentron3WL10Event.Sentron3WL10Event_145_UFTiming_Off;
            case 10145:
               return Sentron3WL10Event.Sentron3WL10Event_145_UFTiming_On;
            case 146:
               return Sentron3WL10Event.Sentron3WL10Event_146_OFTiming_Off;
            case 10146:
               return Sentron3WL10Event.Sentron3WL10Event_146_OFTiming_On;
            case 147:
               return Sentron3WL10Event.Sentron3WL10Event_147_VUTiming_Off;
            case 10147:
               return Sentron3WL10Event.Sentron3WL10Event_147_VUTiming_On;
            case 259:
               return Sentron3WL10Event.Sentron3WL10Event_259_VU_Blocked_off;
            case 10259:
               return Sentron3WL10Event.Sentron3WL10Event_10259_VU_Blocked_On;

            case 10161:
               return Sentron3WL10Event.Sentron3WL10Event_161_LTripped_On;
            case 10162:
               return Sentron3WL10Event.Sentron3WL10Event_162_STripped_On;
            case 10163:
               return Sentron3WL10Event.Sentron3WL10Event_163_ITripped_On;
            case 10164:
               return Sentron3WL10Event.Sentron3WL10Event_164_GTripped_On;

            case 10167:
               return Sentron3WL10Event.Sentron3WL10Event_167_IUTripped_On;
            case 10173:
               return Sentron3WL10Event.Sentron3WL10Event_173_UVTripped_On;
            case 10174:
               return Sentron3WL10Event.Sentron3WL10Event_174_OVTripped_On;

            case 10176:
               return Sentron3WL10Event.Sentron3WL10Event_176_GextTripped_On;
            case 10177:
               return Sentron3WL10Event.Sentron3WL10Event_177_DTripped_On;
            case 10178:
               return Sentron3WL10Event.Sentron3WL10Event_178_TTripped_On;
            case 10180:
               return Sentron3WL10Event.Sentron3WL10Event_180_RPTripped_On;
            case 10181:
               return Sentron3WL10Event.Sentron3WL10Event_181_UFTripped_On;
            case 10182:
               return Sentron3WL10Event.Sentron3WL10Event_182_OFTripped_On;
            case 10183:
               return Sentron3WL10Event.Sentron3WL10Event_183_TestTripped_On;

            case 10186:
               return Sentron3WL10Event.Sentron3WL10Event_186_MCRTripped_On;
            case 10187:
               return Sentron3WL10Event.Sentron3WL10Event_187_RCTripped_On;
            case 10188:
               return Sentron3WL10Event.Sentron3WL10Event_188_RCTestTripped_On;
            case 10189:
               return Sentron3WL10Event.Sentron3WL10Event_189_VUTripped_On;
            case 10190:
               return Sentron3WL10Event.Sentron3WL10Event_190_DFWTripped_On;
            case 10191:
               return Sentron3WL10Event.Sentron3WL10Event_191_DBWTripped_On;
            case 10204:
               return Sentron3WL10Event.Sentron3WL10Event_204_SecondITripped_On;
            case 209:
               return Sentron3WL10Event.Sentron3WL10Event_209_LPreAlarm_Off;
            case 10209:
               return Sentron3WL10Event.Sentron3WL10Event_209_LPreAlarm_On;
            case 210:
               return Sentron3WL10Event.Sentron3WL10Event_210_GPreAlarm_Off;
            case 10210:
               return Sentron3WL10Event.Sentron3WL10Event_210_GPreAlarm_On;
            case 211:
               return Sentron3WL10Event.Sentron3WL10Event_211_Iw1Alarm_Off;
            case 10211:
               return Sentron3WL10Event.Sentron3WL10Event_211_Iw1Alarm_On;
            case 212:
               return Sentron3WL10Event.Sentron3WL10Event_212_GextAlarm_Off;
            case 10212:
               return Sentron3WL10Event.Sentron3WL10Event_212_GextAlarm_On;
            case 218:
               return Sentron3WL10Event.Sentron3WL10Event_218_TripCoilDisconnected_Off;
            case 10218:
               return Sentron3WL10Event.Sentron3WL10Event_218_TripCoilDisconnected_On;
            case 219:
               return Sentron3WL10Event.Sentron3WL10Event_219_LC1Alarm_Off;
            case 10219:
               return Sentron3WL10Event.Sentron3WL10Event_219_LC1Alarm_On;
            case 220:
               return Sentron3WL10Event.Sentron3WL10Event_220_LC2Alarm_Off;
            case 10220:
               return Sentron3WL10Event.Sentron3WL10Event_220_LC2Alarm_On;
            case 221:
               return Sentron3WL10Event.Sentron3WL10Event_221_UVAlarm_Off;
            case 10221:
               return Sentron3WL10Event.Sentron3WL10Event_221_UVAlarm_On;
            case 222:
               return Sentron3WL10Event.Sentron3WL10Event_222_OVAlarm_Off;
            case 10222:
               return Sentron3WL10Event.Sentron3WL10Event_222_OVAlarm_On;
            case 223:
               return Sentron3WL10Event.Sentron3WL10Event_223_GAlarm_Off;
            case 10223:
               return Sentron3WL10Event.Sentron3WL10Event_223_GAlarm_On;
            case 224:
               return Sentron3WL10Event.Sentron3WL10Event_224_GExtAlarm_Off;
            case 10224:
               return Sentron3WL10Event.Sentron3WL10Event_224_GExtAlarm_On;
            case 225:
               return Sentron3WL10Event.Sentron3WL10Event_225_TAlarm_Off;
            case 10225:
               return Sentron3WL10Event.Sentron3WL10Event_225_TAlarm_On;
            case 226:
               return Sentron3WL10Event.Sentron3WL10Event_226_TPreAlarm_Off;
            case 10226:
               return Sentron3WL10Event.Sentron3WL10Event_226_TPreAlarm_On;
            case 227:
               return Sentron3WL10Event.Sentron3WL10Event_227_IUAlarm_Off;
            case 10227:
               return Sentron3WL10Event.Sentron3WL10Event_227_IUAlarm_On;
            case 229:
               return Sentron3WL10Event.Sentron3WL10Event_229_RPAlarm_Off;
            case 10229:
               return Sentron3WL10Event.Sentron3WL10Event_229_RPAlarm_On;
            case 230:
               return Sentron3WL10Event.Sentron3WL10Event_230_UFAlarm_Off;
            case 10230:
               return Sentron3WL10Event.Sentron3WL10Event_230_UFAlarm_On;
            case 231:
               return Sentron3WL10Event.Sentron3WL10Event_231_OFAlarm_Off;
            case 10231:
               return Sentron3WL10Event.Sentron3WL10Event_231_OFAlarm_On;
            case 232:
               return Sentron3WL10Event.Sentron3WL10Event_232_ContactWearPreAlarm_Off;
            case 10232:
               return Sentron3WL10Event.Sentron3WL10Event_232_ContactWearPreAlarm_On;
            case 233:
               return Sentron3WL10Event.Sentron3WL10Event_233_ContactWearAlarm_Off;
            case 10233:
               return Sentron3WL10Event.Sentron3WL10Event_233_ContactWearAlarm_On;
            case 235:
               return Sentron3WL10Event.Sentron3WL10Event_235_L1SensorDisconnected_Off;
            case 10235:
               return Sentron3WL10Event.Sentron3WL10Event_235_L1SensorDisconnected_On;
            case 236:
               return Sentron3WL10Event.Sentron3WL10Event_236_L2SensorDisconnected_Off;
            case 10236:
               return Sentron3WL10Event.Sentron3WL10Event_236_L2SensorDisconnected_On;
            case 237:
               return Sentron3WL10Event.Sentron3WL10Event_237_L3SensorDisconnected_Off;
            case 10237:
               return Sentron3WL10Event.Sentron3WL10Event_237_L3SensorDisconnected_On;
            case 238:
               return Sentron3WL10Event.Sentron3WL10Event_238_NeSensorDisconnected_Off;
            case 10238:
               return Sentron3WL10Event.Sentron3WL10Event_238_NeSensorDisconnected_On;
            case 239:
               return Sentron3WL10Event.Sentron3WL10Event_239_GextSensorDisconnected_Off;
            case 10239:
               return Sentron3WL10Event.Sentron3WL10Event_239_GextSensorDisconnected_On;
            case 240:
               return Sentron3WL10Event.Sentron3WL10Event_240_RatingPlugError_Off;
            case 10240:
               return Sentron3WL10Event.Sentron3WL10Event_240_RatingPlugError_On;
            case 241:
               return Sentron3WL10Event.Sentron3WL10Event_241_InternalError_Off;
            case 10241:
               return Sentron3WL10Event.Sentron3WL10Event_241_InternalError_On;
            case 242:
               return Sentron3WL10Event.Sentron3WL10Event_242_PowerFactorError_Off;
            case 10242:
               return Sentron3WL10Event.Sentron3WL10Event_242_PowerFactorError_On;
            case 243:
               return Sentron3WL10Event.Sentron3WL10Event_243_PhaseCycleError_Off;
            case 10243:
               return Sentron3WL10Event.Sentron3WL10Event_243_PhaseCycleError_On;
            case 244:
               return Sentron3WL10Event.Sentron3WL10Event_244_InvalidDateError_Off;
            case 10244:
               return Sentron3WL10Event.Sentron3WL10Event_244_InvalidDateError_On;
            case 245:
               return Sentron3WL10Event.Sentron3WL10Event_245_DAlarm_Off;
            case 10245:
               return Sentron3WL10Event.Sentron3WL10Event_245_DAlarm_On;
            case 246:
               return Sentron3WL10Event.Sentron3WL10Event_246_CBStatusError_Off;
            case 10246:
               return Sentron3WL10Event.Sentron3WL10Event_246_CBStatusError_On;
            case 247:
               return Sentron3WL10Event.Sentron3WL10Event_247_FrequencyRange_Off;
            case 10247:
               return Sentron3WL10Event.Sentron3WL10Event_247_FrequencyRange_On;
            case 248:
               return Sentron3WL10Event.Sentron3WL10Event_248_RatingPlugInstWarning_Off;
            case 10248:
               return Sentron3WL10Event.Sentron3WL10Event_248_RatingPlugInstWarning_On;
            case 255:
               return Sentron3WL10Event.Sentron3WL10Event_255_Iw2Warning_Off;
            case 10255:
               return Sentron3WL10Event.Sentron3WL10Event_255_Iw2Warning_On;
            case 260:
               return Sentron3WL10Event.Sentron3WL10Event_260_BatteryLowWarning_Off;
            case 10260:
               return Sentron3WL10Event.Sentron3WL10Event_260_BatteryLowWarning_On;
            case 265:
               return Sentron3WL10Event.Sentron3WL10Event_265_MeasuringInstWarning_Off;
            case 10265:
               return Sentron3WL10Event.Sentron3WL10Event_265_MeasuringInstWarning_On;
            case 271:
               return Sentron3WL10Event.Sentron3WL10Event_271_DFWAlarm_Off;
            case 10271:
               return Sentron3WL10Event.Sentron3WL10Event_271_DFWAlarm_On;
            case 272:
               return Sentron3WL10Event.Sentron3WL10Event_272_DBWAlarm_Off;
            case 10272:
               return Sentron3WL10Event.Sentron3WL10Event_272_DBWAlarm_On;

            case 10275:
               return Sentron3WL10Event.Sentron3WL10Event_275_ConfigurationError_On;


            case 20000:
               return Sentron3WL10Event.Sentron3WL10Event_20000_DateChanged_On;
            case 20001:
               return Sentron3WL10Event.Sentron3WL10Event_20001_MarkerEvent_On;
            case 20003:
               return Sentron3WL10Event.Sentron3WL10Event_20003_ParChangedByTestBus_On;
            case 20004:
               return Sentron3WL10Event.Sentron3WL10Event_20004_ParChangedByHmiBus_On;
            case 20005:
               return Sentron3WL10Event.Sentron3WL10Event_20005_ParChangedByLocalBus_On;

            case 20009:
               return Sentron3WL10Event.Sentron3WL10Event_20009_HmiParamChanged_On;

            case 20017:
               return Sentron3WL10Event.Sentron3WL10Event_20017_ConfigSession_On;
            case 20018:
               return Sentron3WL10Event.Sentron3WL10Event_20018_ConfigSession_On;
            case 20019:
               return Sentron3WL10Event.Sentron3WL10Event_20019_FWUpdateOK_On;
            case 20020:
               return Sentron3WL10Event.Sentron3WL10Event_20020_FWUpdateFailed_On;

            case 30010:
               return Sentron3WL10Event.Sentron3WL10Event_30010_TripHistoryRest_On;
            case 30026:
               return Sentron3WL10Event.Sentron3WL10Event_30026_MeasuringHistoryReset_On;
            case 30031:
               return Sentron3WL10Event.Sentron3WL10Event_30031_RemoteOpen_On;
            case 30032:
               return Sentron3WL10Event.Sentron3WL10Event_30032_RemoteClose_On;

            default:
               // Unknown numbers are formatted into the unknown-event resource, so callers always
               // get a string and never null.
               return String.Format(Siemens.Automation.PMC.Properties.Resource.UnknownEvent, eventNr);
         }
      }
      #endregion
   }
}
