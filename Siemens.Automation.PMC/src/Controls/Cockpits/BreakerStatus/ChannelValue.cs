/*
 * Holds one channel sample: a nullable value, its data transfer state, and optional raw words. The
 * constructor sets all three, and the fields are read-only after that.
 */
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    /// <summary>
    /// Combines the value and the DataTransferType together for a channel.
    /// </summary>
    public class ChannelValue
    {
        /*
         * Fields
         */
        private readonly double? m_CurrentValue;
        /// <summary>
        /// The constructor always overwrites this initializer, so the Offline default is never
        /// kept.
        /// </summary>
        private readonly DataTransfer m_DataTransfer = DataTransfer.Offline;
        private readonly ushort[] m_RawValue;

        public ChannelValue(double? value, DataTransfer dataTransfer, ushort[] rawValue = null) {
            m_CurrentValue = value;
            m_DataTransfer = dataTransfer;
            // The array reference is stored as given, so later changes to that array show through
            // RawValue.
            m_RawValue = rawValue;
        }

        public double? CurrentValue {
            get {
                return m_CurrentValue;
            }
        }

        public ushort[] RawValue {
            get {
                return m_RawValue;
            }
        }

        public DataTransfer DataTransfer {
            get {
                return m_DataTransfer;
            }
        }

    }
}
