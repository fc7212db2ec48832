using System.Collections.Generic;
using System.ComponentModel;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    /// <summary>
    /// One history item assembled from its five sections, either from device compounds or from a
    /// CSV row.
    /// </summary>
    public class MeasureHistoryParsedValues
    {
        public bool IsNullObject { get; private set; }
        /// <summary>
        /// Zero-based item number of the measurement history item.
        /// </summary>
        public int ItemNumber { get; set; }

        public MeasureHistoryPeriod Period { get; set; }
        public MeasureHistoryCurrent Current { get; set; }
        public MeasureHistoryVoltage Voltage { get; set; }
        public MeasureHistoryPower Power { get; set; }
        public MeasureHistoryMeanCurrent MeanCurrent { get; set; }

        private IParameterSetItem _rootElement;
        /// <summary>
        /// Root element is a virtual object representation of the compound element
        /// in the DOM. This allows us to share structure of virtual objects with
        /// functioning objects used in parameter set editor.
        /// </summary>
        public IParameterSetItem RootElement
        {
            get { return _rootElement; }
            set { _rootElement = value; }
        }

        private readonly Dictionary<string, object> m_NameToValue = new Dictionary<string, object>(25);

        /// <summary>
        /// Asks each section in turn and stops at the first non-null answer. All five sections must
        /// be set, or this throws. Element names must be unique across sections, or the earlier
        /// section wins.
        /// </summary>
        public string GetValueForCompoundElement(ICompoundElement ce)
        {
            string value = Period.GetValueForCompoundElement(ce);
            if (value == null)
            {
                value = Current.GetValueForCompoundElement(ce);
            }
            if (value == null)
            {
                value = Voltage.GetValueForCompoundElement(ce);
            }
            if (value == null)
            {
                value = Power.GetValueForCompoundElement(ce);
            }
            if (value == null)
            {
                value = MeanCurrent.GetValueForCompoundElement(ce);
            }
            return value;
        }

        /// <summary>
        /// The reader compares the CSV header version text against this value's name, not against
        /// its Description.
        /// </summary>
        public enum MeasureHistoryFormatVersion
        {
            [Description("Not set")]
            VersionUnknown = 0,
            [Description("3.10")]
            MeasureHistories_V3_10 = 1,
        }
    }
}
