/*
 * Reads the measure history through a ReadMeasureHistoryStrategy bound to this action. Execute
 * hands LastKnownEntry to the strategy and runs it, and Entries exposes the strategy's results.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.MeasureHistory;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Action
{
    public class ReadMeasureHistory : Sentron3WL10DeviceAction, IReadMeasureHistories
    {
        private readonly ReadMeasureHistoryStrategy m_Strategy;

        public MeasureHistoryParsedValues LastKnownEntry { get; set; }

        public IEnumerable<MeasureHistoryParsedValues> Entries => m_Strategy.Entries;

        public ReadMeasureHistory(Device device, string actionText) : base(device, actionText)
        {
            m_Strategy = new ReadMeasureHistoryStrategy(this);
        }

        public override void Execute()
        {
            // Copied at each Execute, so a later change to LastKnownEntry affects only the next
            // run.
            m_Strategy.LastKnownEntry = LastKnownEntry;
            m_Strategy.Execute();
        }
    }
}
