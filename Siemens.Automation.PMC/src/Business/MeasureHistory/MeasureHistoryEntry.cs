using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    /// <summary>
    /// Raw device-side record that groups the compounds of one history item before conversion.
    /// </summary>
    public class MeasureHistoryEntry
    {
        public bool IsNullObject { get; private set; }

        /// <summary>
        /// Zero-based item number of the measurement history item.
        /// </summary>
        public int ItemNumber { get; set; }

        /// <summary>
        /// Root element is a virtual object representation of the compound element
        /// in the DOM. This allows us to share structure of virtual objects with
        /// functioning objects used in parameter set editor.
        /// </summary>
        public IParameterSetItem RootElement { get; set; }

        private ICompound m_PeriodCompound;
        public ICompound PeriodCompound 
        {
            get { return m_PeriodCompound; }
            set { m_PeriodCompound = value; }
        }
        public ICompound CurrentCompound { get; set; }

        public ICompound VoltageCompound { get; set; }

        public ICompound PowerCompound { get; set; }

        public ICompound MeanCurrentCompound { get; set; }

        public IChannel MinCurrentPhase { get; set; }

        public IChannel MinCurrent { get; set; }

        /// <summary>
        /// Only the five compounds read by MeasureHistoryEntryConverter are required. The two
        /// channels are not checked.
        /// </summary>
        public bool IsValid()
        {
            return PeriodCompound != null &&
                   CurrentCompound != null &&
                   VoltageCompound != null &&
                   PowerCompound != null &&
                   MeanCurrentCompound != null;
        }
    }
}
