/*
 * Holds measure history entries that come from a device or a file; Source tells which. Entries can
 * be loaded, updated from the device, imported from a file or cleared.
 */
namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    using Siemens.Automation.PMC.Controls.Cockpits.MeasureHistory;

    using System.Collections.Generic;

    public interface IMeasureHistoryRepository
    {
        SourceType Source { get; }

        IEnumerable<MeasureHistoryParsedValues> Entries { get; }

        IEnumerable<MeasureHistoryDisplayDataEntry> DisplayDataEntries { get; }

        void LoadToPC();

        void UpdateFromDevice();

        /// <summary>
        /// Import returns a state value: Valid, or the reason the file was rejected.
        /// </summary>
        MeasureHistoryImporterState ImportFromFile(string fileName);

        void Clear();
    }
}
