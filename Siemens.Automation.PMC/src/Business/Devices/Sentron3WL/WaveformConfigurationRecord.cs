/*
 * Holds four waveform trigger settings as bytes and turns their differences into text.
 * GetDifferences treats this record as the online side and the argument as the offline side. For
 * each differing field it appends a label line from the property's display text plus Online and
 * Offline lines; equal records give an empty result. Labels and trigger-event texts come from the
 * Sentron3WLDevice parameter set.
 */
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using System.Text;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL
{
    public class WaveformConfigurationRecord
    {
        public byte TriggerEventA { get; set; }
        public byte TriggerEventB { get; set; }
        public byte PreTriggerA { get; set; }
        public byte PreTriggerB { get; set; }

        public string GetDifferences(WaveformConfigurationRecord compareTo)
        {
            var result = new StringBuilder();

            // Lookup keys are spelled differently from the fields ("Pretrigger A" for
            // PreTriggerA), and ValueToString switches on property.Name, so each property's Name
            // must match a case there to get special formatting.
            CreateConfirmQuestion(TriggerEventA, compareTo.TriggerEventA, Sentron3WLDevice.ParameterSet.DictionaryProperties["TriggerEventA"], result);
            CreateConfirmQuestion(TriggerEventB, compareTo.TriggerEventB, Sentron3WLDevice.ParameterSet.DictionaryProperties["TriggerEventB"], result);
            CreateConfirmQuestion(PreTriggerA, compareTo.PreTriggerA, Sentron3WLDevice.ParameterSet.DictionaryProperties["Pretrigger A"], result);
            CreateConfirmQuestion(PreTriggerB, compareTo.PreTriggerB, Sentron3WLDevice.ParameterSet.DictionaryProperties["Pretrigger B"], result);

            return result.ToString();
        }

        private void CreateConfirmQuestion(byte onlineValue, byte offlineValue, Item property, StringBuilder result)
        {
            if (onlineValue != offlineValue)
            {
                result.AppendFormat("{0}:", Macro.RemoveSubSuperscriptTags(property.Text));
                result.AppendLine();
                result.AppendFormat("  Online : {0}", ValueToString(onlineValue, property.Name));
                result.AppendLine();
                result.AppendFormat("  Offline: {0}", ValueToString(offlineValue, property.Name));
                result.AppendLine();
            }
        }

        /// <summary>
        /// Trigger codes with no list item fall through to the bracket form, e.g. 7 gives
        /// "&lt;7&gt;"; pretrigger values render as percent, e.g. 25 gives "25%".
        /// </summary>
        private string ValueToString(byte value, string propertyName)
        {
            switch (propertyName)
            {
                case "TriggerEventA":
                case "TriggerEventB":
                {
                        var item = Sentron3WLDevice.ParameterSet.GetDropDownCollection("WaveForm_TriggerEvent").FindItemByValueMember(value.ToString());
                        if (item != null)
                        {
                            return item.Text;
                        }
                }
                    break;

                case "Pretrigger A":
                case "Pretrigger B":
                {
                        return value + "%";
                }
            }
            return "<" + value + ">";
        }
    }
}
