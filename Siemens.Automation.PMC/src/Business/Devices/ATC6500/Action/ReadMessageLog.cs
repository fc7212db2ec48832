/*
 * Reads the device's message log through an ATC6x00ReadMessageLogStrategy configured with the
 * ATC6500 message handler, which parses event codes and supplies their texts. The collected
 * entries and the last entry are exposed through IReadMessageLog by reading them from the
 * strategy.
 */
using Siemens.Automation.PMC.Business.Devices.ATC6500.Messages;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;

namespace Siemens.Automation.PMC.Business.Devices.ATC6500.Action
{
    class ReadMessageLog : ATC6500DeviceAction, IReadMessageLog
    {
        private readonly ATC6x00ReadMessageLogStrategy m_Strategy;

        public ReadMessageLog(Device device, string actionText)
            : base(device, actionText)
        {
            m_Strategy = new ATC6x00ReadMessageLogStrategy(this, new ATC6500MessageHandler());
        }

        public IMessageLogEntries Messages
        {
            get
            {
                // Returns the strategy's current collection, so its contents depend on whether
                // Execute has run.
                return m_Strategy?.AllMessageLogEntries;
            }
        }
        public IMessageLogEntries OldMessages { get; set; }
        public uint StartOID { get; set; }
        public IMessageLogEntry LastEntry
        {
            get
            {
                return m_Strategy?.LastEntry;
            }
        }
        public bool Update { get; set; }


        /// <summary>
        /// The whole read, including parsing through ATC6500MessageHandler, is done inside the
        /// strategy.
        /// </summary>
        public override void Execute()
        {
            m_Strategy.Execute();
        }
    }
}
