/*
 * Device action that reads the ATC6300 message log through the shared ATC6x00 read strategy. It
 * decodes entries with the ATC6300 message handler and exposes the entries the strategy collected,
 * along with its last entry.
 */
using Siemens.Automation.PMC.Business.Devices.ATC6300.Messages;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using MessageHandler = Siemens.Automation.PMC.Business.Devices.ATC6300.Messages.ATC6300MessageHandler;

namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    internal class ReadMessageLog : ATC6300DeviceAction, IReadMessageLog
    {
        private readonly ATC6x00ReadMessageLogStrategy m_Strategy;

        public ReadMessageLog(Device device, string actionText) : base(device, actionText)
        {
            m_Strategy = new ATC6x00ReadMessageLogStrategy(this, new MessageHandler ());
        }

        public IMessageLogEntries Messages => m_Strategy?.AllMessageLogEntries;

        /// <summary>
        /// OldMessages, StartOID and Update are plain settable state for callers; nothing in this
        /// class reads them.
        /// </summary>
        public IMessageLogEntries OldMessages { get; set; }

        public uint StartOID { get; set; }

        public IMessageLogEntry LastEntry => m_Strategy?.LastEntry;

        public bool Update { get; set; }

        public override void Execute()
        {
            m_Strategy.Execute();
        }
    }
}
