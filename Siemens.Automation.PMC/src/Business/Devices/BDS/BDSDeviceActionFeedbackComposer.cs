/*
 * Composes the detail text shown when a BDS device's online configuration differs from the
 * expected one. FillWrongModuleConfigText must run first. It builds the text from the device's
 * identification data and the slot information, then caches it. GetWrongOnlineConfig later returns
 * that cached text, or falls back to the base text while nothing has been stored.
 */
using System.Collections.Generic;
using System.Text;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.BDS
{
    internal class BDSDeviceActionFeedbackComposer : DeviceActionFeedbackComposer, IBDSDeviceActionFeedbackComposer
    {
        private string m_WrongConfigText;

        public BDSDeviceActionFeedbackComposer(DeviceAction deviceAction) : base(deviceAction)
        {
        }

        public void FillWrongModuleConfigText(IMData deviceIm0Data, Dictionary<int, PacDeviceAction.SlotInfo> slotInfo)
        {
            m_WrongConfigText = GetWrongConfigText(deviceIm0Data, slotInfo);
        }

        /// <summary>
        /// Output shape: a mismatch header and a blank line, then the firmware label with the
        /// device's major.minor version. When slot 1 holds a module, it adds a blank line, then the
        /// slot label with the module's drop-down text (or the unknown text), then the slot label,
        /// the firmware label and V followed by the module's major.minor version.
        /// </summary>
        private string GetWrongConfigText(IMData deviceIm0Data, Dictionary<int, PacDeviceAction.SlotInfo> slotInfo)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Resource.ErrorMsgDetailsOnlineConfigMismatch_CAT_MESSAGEDETAILS).AppendLine();
            sb.AppendFormat("{0}: {1}", DeviceAction.Device.ParameterSetProperties.Get("Firmware").Text, deviceIm0Data.SoftwareRevision.VersionStringMajMin);
            sb.AppendLine();
            // slotInfo is keyed by slot number and only key 1 is read, so a non-empty dictionary
            // must contain that key. A module type of BDSModules.None means no module lines are
            // added.
            if (slotInfo != null && (slotInfo.Count > 0) && (slotInfo[1].ModuleType != BDSModules.None))
            {
                sb.AppendLine();
                string firmwareListName = DeviceAction.Device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").DropDownListName;
                var dropDownCollection = (DropDownCollection) DeviceAction.Device.ParameterSet.DictionaryDropDown[firmwareListName];
                // The drop-down entry is matched by its value member, which is the module type's
                // integer as a string. A type with no entry yields null, and the generic unknown
                // text is used.
                DropDownListItem ddi = dropDownCollection.FindItemByValueMember(((int) slotInfo[1].ModuleType).ToString());
                if (ddi != null)
                {
                    sb.AppendFormat("{0}: {1}", DeviceAction.Device.ParameterSetProperties.Get("Slot1_PluggedModule").Text, ddi.Text);
                    sb.AppendLine();
                }
                else
                {
                    sb.AppendFormat("{0}: {1}", DeviceAction.Device.ParameterSetProperties.Get("Slot1_PluggedModule").Text, Resource.Unknown);
                    sb.AppendLine();
                }
                sb.AppendFormat("{0} {1}: V{2}",
                                DeviceAction.Device.ParameterSetProperties.Get("Slot1_PluggedModule").Text,
                                DeviceAction.Device.ParameterSetProperties.Get("Firmware").Text, slotInfo[1].Im0Data.SoftwareRevision.VersionStringMajMin);
                sb.AppendLine();
            }

            return sb.ToString();
        }

        public override string GetWrongOnlineConfig(string defaultText)
        {
            // A null or empty cached text means nothing usable was filled, so the base composer
            // supplies the text.
            if (string.IsNullOrEmpty(m_WrongConfigText))
            {
                return base.GetWrongOnlineConfig(defaultText);
            }
            return m_WrongConfigText;
        }
    }
}
