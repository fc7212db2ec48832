using System.Collections.Generic;
using Siemens.Automation.PMC.Business.MeasureHistory;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Provides access to measure histories
    /// </summary>
    public interface IReadMeasureHistories
    {
        /// <summary>
        /// Gets or sets the history entry of 00:00:00 h of the current day, otherwise 00:00:00 h of the next day or the last known entry or <code>null</code>
        /// </summary>
        MeasureHistoryParsedValues LastKnownEntry { get; set; }

        /// <summary>
        /// Gets measure histories
        /// </summary>
        IEnumerable<MeasureHistoryParsedValues> Entries { get; }
    }
}
