using System.Collections.Generic;
using System.Globalization;
using Siemens.Automation.PMC.Business.MeasureHistory;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.MeasureHistory
{
    /// <summary>
    /// The measured values of a measure history entry: each element shows the value the imported
    /// entry holds for it instead of the device's offline value.
    /// </summary>
    internal class HistoricalMeasuredValues : MeasuredValues
    {
        private readonly MeasureHistoryParsedValues m_EntryModel;

        internal HistoricalMeasuredValues(IEnumerable<IParameterSetItem> channels, MeasureHistoryParsedValues entryModel)
            : base(channels, false)
        {
            m_EntryModel = entryModel;
            FilterCollection(channels, 0);
        }

        protected override void SetOfflineValue(MeasuredValue val, IRuntimeInfo runtimeInfo)
        {
            ICompoundElement compoundElement = val.Item as ICompoundElement;
            if (compoundElement == null)
            {
                base.SetOfflineValue(val, runtimeInfo);
                return;
            }
            val.Content = m_EntryModel.GetValueForCompoundElement(compoundElement);
            // the chart draws the number the content shows ("120 A")
            double value;
            if (val.Content != null && double.TryParse(val.Content.Split(' ')[0], NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                val.Value = value;
        }
    }
}
