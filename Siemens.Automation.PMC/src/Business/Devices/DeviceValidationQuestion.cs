/*
 * Compares values read from a device (online) with the configured parameter set (offline) and
 * turns the results into question, denial and details texts. Callers run the CheckDifference,
 * CheckFirmware, CheckVariant, CheckSlotConfiguration and ReadDifference methods first. Each
 * mismatch they find goes through AppendDifference, which sets the shared m_IsDifferent flag and
 * appends to m_DetailsTextDifferenceBuilder; the CheckDifference overloads also keep the online
 * value for each property in m_Differences. The Get methods only read this collected state, so
 * they return empty text until a check has found something. Firmware compatibility checks
 * separately OR problem flags into m_ConsistencyProblem, and ApplyOnlineDifferences copies the
 * kept online values into the offline properties.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using log4net;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
   public class DeviceValidationQuestion
   {
      /// <summary>
      /// One logger shared by all instances; CheckVariant uses it to report an order number that is
      /// not in the variant list.
      /// </summary>
      private static readonly ILog s_Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

      /// <summary>
      /// Flag set built up with |= by the two CheckCompatibility methods; any set flag makes
      /// IsIncompatible true, and zero means no problem was found.
      /// </summary>
      private ConsistencyProblem m_ConsistencyProblem;
      protected readonly string m_DeviceText;
      protected readonly string m_DeviceActionText;
      protected readonly ParameterSetInstances m_ParameterSetProperties;
      /// <summary>
      /// Target for values read from the device. When the constructor gets no shadow set, this is
      /// the same instance as m_ParameterSetProperties.
      /// </summary>
      protected readonly ParameterSetInstances m_ParameterSetPropertiesShadow;
      /// <summary>
      /// Collects one block per difference (name, online line, offline line); derived classes
      /// append their own warnings here too.
      /// </summary>
      protected readonly StringBuilder m_DetailsTextDifferenceBuilder;
      /// <summary>
      /// Set by AppendDifference and by derived classes; it gates GetText, GetDifferentDenialText
      /// and GetDetailsText.
      /// </summary>
      protected bool m_IsDifferent;
      /// <summary>
      /// Set by CheckCompatibilityTdEtu and never cleared; it only changes the text once a
      /// consistency problem is also present.
      /// </summary>
      protected bool m_ConsistencyBreak;

      internal bool IsDifferent
      {
         get { return m_IsDifferent; }
      }

      internal bool IsIncompatible
      {
         get { return this.m_ConsistencyProblem != 0; }
      }

      internal bool Break
      {
         get { return m_ConsistencyBreak; }
      }

      /// <summary>
      /// Key is a message format string from a related device and value is its version, used as
      /// {0}; a repeated message overwrites the earlier version, so each message is shown once.
      /// </summary>
      protected readonly Dictionary<string, string> m_FirmwaresToDisplay = new Dictionary<string, string>(3);
      /// <summary>
      /// Property name mapped to the online value as an invariant string; a later check of the same
      /// property replaces the earlier value.
      /// </summary>
      protected readonly Dictionary<string, string> m_Differences = new Dictionary<string, string>();

      internal DeviceValidationQuestion(string deviceText, string deviceActionText, ParameterSetInstances parameterSetProperties, ParameterSetInstances parameterSetPropertiesShadow = null)
      {
         m_DeviceText = deviceText;
         m_DeviceActionText = deviceActionText;
         m_ParameterSetProperties = parameterSetProperties;
         // Falling back to the offline set lets the ReadDifference methods run even when no
         // separate shadow set was given.
         m_ParameterSetPropertiesShadow = parameterSetPropertiesShadow ?? parameterSetProperties;
         m_DetailsTextDifferenceBuilder = new StringBuilder();
         m_ConsistencyBreak = false;
      }

      internal string GetText()
      {
         StringBuilder questionTextBuilder = new StringBuilder();

         if (m_IsDifferent)
         {
            questionTextBuilder.AppendFormat(Resource.DifferentConfigurationsQuestion_CAT_MESSAGE,
                                             m_DeviceText,
                                             m_DeviceActionText);
         }

         return questionTextBuilder.ToString();
      }

      internal string GetDifferentDenialText()
      {
         StringBuilder errorTextBuilder = new StringBuilder();
         if (m_IsDifferent)
         {
            errorTextBuilder.AppendFormat(Resource.DifferentConfigurations_CAT_MESSAGE, m_DeviceText);
         }
         return errorTextBuilder.ToString();
      }

      /// <summary>
      /// The break text takes priority over the generic incompatibility text. A break with no
      /// consistency problem still returns an empty string.
      /// </summary>
      internal string GetTextIncompatible()
      {
         if (this.IsIncompatible)
         {
            if (this.m_ConsistencyBreak)
            {
               return Resource.ErrorMsgIncompatibilitySAR0639TDQuestion_CAT_MESSAGEDETAILS;
            }
            return Resource.ErrorMsgIncompatibility_CAT_MESSAGE;
         }
         return "";
      }

      internal string GetDifferences()
      {
         return this.m_DetailsTextDifferenceBuilder.ToString();
      }

      internal string GetDetailsText()
      {
         StringBuilder detailsTextBuilder = new StringBuilder();

         if (m_IsDifferent)
         {
            detailsTextBuilder.Append(this.m_DetailsTextDifferenceBuilder);
            detailsTextBuilder.AppendFormat(Resource.ModifyConfigurationDecision_CAT_MESSAGEDETAILS, m_DeviceActionText);
         }

         return detailsTextBuilder.ToString();
      }

      /// <summary>
      /// Each flagged section is added on its own, followed by a blank line, so several problems
      /// can appear together. The firmware lines come last.
      /// </summary>
      internal string GetDetailsTextIncompatible()
      {
         StringBuilder detailsIncompatibleTextBuilder = new StringBuilder();
         if (this.m_ConsistencyProblem.IsSet(ConsistencyProblem.SAR0574) || this.m_ConsistencyProblem.IsSet(ConsistencyProblem.SAR0591))
         {
            detailsIncompatibleTextBuilder.AppendLine(Resource.ErrorMsgIncompatibilitySAR0574SAR0591_CAT_MESSAGEDETAILS);
            detailsIncompatibleTextBuilder.AppendLine();
         }
         if (this.m_ConsistencyProblem.IsSet(ConsistencyProblem.SAR0639BDS))
         {
            detailsIncompatibleTextBuilder.AppendLine(Resource.ErrorMsgIncompatibilitySAR0639BDS_CAT_MESSAGEDETAILS);
            detailsIncompatibleTextBuilder.AppendLine();
         }

         if (this.m_ConsistencyProblem.IsSet(ConsistencyProblem.SAR0639TD))
         {
            detailsIncompatibleTextBuilder.AppendLine(Resource.ErrorMsgIncompatibilitySAR0639TD_CAT_MESSAGEDETAILS);
            detailsIncompatibleTextBuilder.AppendLine();
         }

         if (this.IsIncompatible)
         {
            foreach (var firmware in this.m_FirmwaresToDisplay)
            {
               // The key is used as the format string and the version fills its placeholder.
               detailsIncompatibleTextBuilder.AppendFormat(firmware.Key, firmware.Value);
               detailsIncompatibleTextBuilder.AppendLine();
            }
         }

         return detailsIncompatibleTextBuilder.ToString();
      }

      internal void CheckCompatibilityBdsComEtu(string versionBds, string versionCom, string versionEtu)
      {
         // Every matching problem is ORed in, not just the first, and all its related devices'
         // versions are recorded for the details text.
         foreach (var consistency in ConsistencyProblemsExtension.GetBDSConsistencyProblems())
         {
            if (consistency.Match(versionBds, versionCom, versionEtu))
            {
               this.m_ConsistencyProblem |= consistency;
               foreach (var device in consistency.RelatedDevice())
               {
                  this.m_FirmwaresToDisplay[device.GetMessage()] = device.GetVersion(versionBds, versionCom, versionEtu);
               }
            }
         }
      }

      internal void CheckCompatibilityTdEtu(string versionTd, string versionEtu)
      {
         foreach (var consistency in ConsistencyProblemsExtension.GetTDConsistencyProblems())
         {
            // Break is checked before Match and apart from it, so a break can be flagged for a
            // problem that does not match.
            if (consistency.Break(versionTd, versionEtu))
            {
               m_ConsistencyBreak = true;
            }
            if (consistency.Match(versionTd, versionEtu))
            {
               this.m_ConsistencyProblem |= consistency;
               foreach (var device in consistency.RelatedDevice())
               {
                  this.m_FirmwaresToDisplay[device.GetMessage()] = device.GetVersion(versionTd, versionEtu);
               }
            }
         }
      }

      /// <summary>
      /// The online integer is compared with the offline value. Both are shown as drop-down text
      /// where a list exists, and the online value is stored in invariant form, e.g. 5 becomes "5".
      /// </summary>
      internal void CheckDifference(int value, string propertyName)
      {
         IProperty property = m_ParameterSetProperties.Get<IProperty>(propertyName);
         if (value != property.Value.ToInt())
         {
            string valueString = value.ToString(CultureInfo.InvariantCulture);

            string valueText = FindDropDownText(property, valueString);

            string propertyValueText = FindDropDownText(property, property.Value.ToInt().ToString(CultureInfo.InvariantCulture));
            AppendDifference(property, valueText, propertyValueText);

            if (!m_Differences.ContainsKey(propertyName))
            {
               m_Differences.Add(propertyName, valueString);
            }
            else
            {
               m_Differences[propertyName] = valueString;
            }
         }
      }

      internal void CheckDifference(bool value, string propertyName)
      {
         IProperty property = m_ParameterSetProperties.Get<IProperty>(propertyName);
         if (value != property.Value.ToBool())
         {
            // Bools use "1" and "0" as drop-down value members, so a list with those values shows
            // its text instead.
            string valueString = value ? "1"
                                       : "0";

            string valueText = FindDropDownText(property, valueString);
            string propertyValueText = FindDropDownText(property,
                                                        property.Value.ToBool() ? "1"
                                                                                : "0");
            AppendDifference(property, valueText, propertyValueText);

            if (!m_Differences.ContainsKey(propertyName))
            {
               m_Differences.Add(propertyName, valueString);
            }
            else
            {
               m_Differences[propertyName] = valueString;
            }
         }
      }

      internal void CheckDifference(string value, string propertyName, string regexPattern = "")
      {
         IProperty property = m_ParameterSetProperties.Get<IProperty>(propertyName);
         bool isMatching;
         // Without a pattern, the online value must equal the offline text. With a pattern, only
         // the offline value is tested against it and the online value plays no part in the match.
         if (regexPattern.IsNullOrEmpty())
         {
            isMatching = value == property.Value.ToString();
         }
         else
         {
            isMatching = Regex.IsMatch(property.Value.ToString(), regexPattern);
         }

         if (!isMatching)
         {
            string valueText = FindDropDownText(property, value);
            string propertyValueText = FindDropDownText(property, property.Value.ToString());

            // A mismatch is recorded only if the displayed texts differ. Two raw values that map
            // to the same drop-down text count as equal.
            if (valueText != propertyValueText)
            {
               AppendDifference(property, valueText, propertyValueText);

               if (!m_Differences.ContainsKey(propertyName))
               {
                  m_Differences.Add(propertyName, value);
               }
               else
               {
                  m_Differences[propertyName] = value;
               }
            }
         }
      }

      internal bool CheckFirmware(DeviceAction deviceAction, IMData deviceIm0Data, string name = "Firmware")
      {
         // When the toggle is on, nothing is compared or recorded and the check passes.
         if (FeatureToggle.SkipFWCheck.IsActive)
            return true;

         // The version string is Function.Revision, e.g. Function 2 and Revision 1 give "2.1",
         // which is then looked up in the "<name>List" drop-down.
         string softwareVersion = deviceIm0Data.SoftwareRevision.Function + "." + deviceIm0Data.SoftwareRevision.Revision;
         Item item;
         // The version is validated only if a list for it exists. Without one, the code goes
         // straight to the difference check.
         if (deviceAction.Device.ParameterSet.DictionaryDropDown.TryGetValue(name + "List", out item) &&
            ((DropDownCollection)item).FindItemByValueMember(softwareVersion) == null)
         {
            deviceAction.Status.SetError<DeviceActionError.UnknownFirmwareError>();
            return false;
         }
         CheckDifference(softwareVersion, name);
         return true;
      }

      internal bool CheckVariant(DeviceAction deviceAction, IMData deviceIm0Data)
      {
         Item item;
         if (deviceAction.Device.ParameterSet.DictionaryDropDown.TryGetValue("VariantList", out item))
         {
            var variant = ((DropDownCollection)item).FindItemByValueMember(deviceIm0Data.OrderID);
            if (variant == null)
            {
               s_Logger.ErrorFormat("Unknown MLFB number: {0}", deviceIm0Data.OrderID);
               deviceAction.Status.SetError<DeviceActionError.UnknownMlfbError>();
               return false;
            }
            // A known but hidden variant is treated as a changed device instead of a difference.
            if (variant.Hidden)
            {
               deviceAction.Status.SetError<DeviceActionError.DeviceChangedError>();
               return false;
            }
         }
         CheckDifference(deviceIm0Data.OrderID, "Variant");
         return true;
      }

      /// <summary>
      /// Only text is appended here. Nothing goes into m_Differences, so ApplyOnlineDifferences
      /// leaves the plugged module unchanged.
      /// </summary>
      internal void CheckSlotConfiguration(IProperty pluggedModule, PacDeviceAction.SlotInfo slotInfo)
      {
         if (pluggedModule.Value.ToInt() != (int)slotInfo.ModuleType)
         {
            AppendDifference(pluggedModule,
            Property.ConvertToString(pluggedModule, (int)slotInfo.ModuleType),
            Property.ConvertToString(pluggedModule, pluggedModule.Value.ToInt()));
         }
      }

      /// <summary>
      /// valueText is the online side and propertyValueText the offline side. The property text
      /// loses its sub- and superscript tags before it is shown as a heading.
      /// </summary>
      private void AppendDifference(IProperty property, string valueText, string propertyValueText)
      {
         m_IsDifferent = true;

         m_DetailsTextDifferenceBuilder.AppendFormat("{0}:", Macro.RemoveSubSuperscriptTags(property.Text));
         m_DetailsTextDifferenceBuilder.AppendLine();

         m_DetailsTextDifferenceBuilder.AppendFormat(Resource.DifferenceOnline, valueText);
         m_DetailsTextDifferenceBuilder.AppendLine();
         m_DetailsTextDifferenceBuilder.AppendFormat(Resource.DifferenceOffline, propertyValueText);
         m_DetailsTextDifferenceBuilder.AppendLine();
      }

      /// <summary>
      /// Returns the raw value member when the property has no drop-down list name or the list has
      /// no item for it.
      /// </summary>
      private string FindDropDownText(IProperty property, string valueMember)
      {
         if (!String.IsNullOrEmpty(property.DropDownListName))
         {
            DropDownListItem item = property.DropDownCollection.FindItemByValueMember(valueMember);
            if (item != null)
            {
               return item.Text;
            }
         }

         return valueMember;
      }

      /// <summary>
      /// Parses each stored invariant string with the property's scale before setting it. This is
      /// the step that changes the offline configuration.
      /// </summary>
      public void ApplyOnlineDifferences()
      {
         foreach (var pair in m_Differences)
         {
            IProperty property = m_ParameterSetProperties.Get<IProperty>(pair.Key);
            property.SetValue(property.Value.FromString(pair.Value, property.GetScale(), CultureInfo.InvariantCulture));
         }
      }

      public bool ReadDifferenceCompound(DeviceAction deviceAction, string compoundName, params Tuple<string, string>[] mapOnlineToOffline)
      {
         // Wraps each online/offline name pair with a null converter, so the string comparison is
         // used.
         return ReadDifferenceCompound(deviceAction, compoundName, mapOnlineToOffline.Select(x => new Tuple<string, string, Func<string, bool>>(x.Item1, x.Item2, null)).ToArray());
      }
      public bool ReadDifferenceCompound(DeviceAction deviceAction, string compoundName, params Tuple<string, string, Func<string, bool>>[] mapOnlineToOffline)
      {
         // Reads the whole compound from the device into the shadow set. Each map then pairs a
         // shadow property name (Item1) with an offline property name (Item2).
         IDeviceProperty onlineProperty = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>(compoundName);

         ushort[] buffer;
         // If the read fails, no comparison runs and the caller gets false.
         if (!deviceAction.ReceiveFromDevice(onlineProperty, out buffer)) return false;
         onlineProperty.TransportValue = buffer;

         foreach (var map in mapOnlineToOffline)
         {
            string value = this.m_ParameterSetPropertiesShadow.Get<IProperty>(map.Item1).Value.ToString();
            // Without a converter the shadow text is compared as a string; with one, its bool
            // result goes to the bool overload.
            if (map.Item3 == null) this.CheckDifference(value, map.Item2);
            else CheckDifference(map.Item3(value), map.Item2);
         }

         return true;
      }

      /// <summary>
      /// Reads a single property from the device into the shadow set and compares its text with the
      /// named offline property; returns false only if the read fails.
      /// </summary>
      public bool ReadDifferenceDeviceProperty(DeviceAction deviceAction, string onlineName, string offlineName)
      {
         var onlineProperty = this.m_ParameterSetPropertiesShadow.Get<IDeviceProperty>(onlineName);
         
         ushort[] buffer;
         if (!deviceAction.ReceiveFromDevice(onlineProperty, out buffer)) return false;
         onlineProperty.TransportValue = buffer;

         var value = onlineProperty.Value.ToString();
         this.CheckDifference(value, offlineName);
         return true;
      }
   }
}
