using System;
using System.Diagnostics.CodeAnalysis;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;


namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL
{
    /// <summary>
    /// Abstract base class for 3WL device actions.
    /// </summary>
    public abstract class Action3WL : DeviceAction
    {
        /// <summary>
        /// Caches the last successfully read write protection state between calls.
        /// </summary>
        private bool m_IsDeviceWriteProtected;

        /// <summary>
        /// Indicates whether the last read of the write protection state succeeded.
        /// </summary>
        private bool m_IsWriteProtectionRead;

        /// <summary>
        /// Initializes a new instance of the <see cref="Action3WL" /> class.
        /// </summary>
        /// <param name="device">Device on which the action is executed.</param>
        /// <param name="text">Text of the action.</param>
        protected Action3WL(Device device, string text)
            : base(device, text)
        {
        }

        /// <summary>
        /// Gets the Waveform Configuration Record.
        /// </summary>
        /// <returns>Returns the Waveform Configuration Record.</returns>
        protected WaveformConfigurationRecord GetWaveformConfiguration()
        {
            // The record is filled from the "Waveform_Dummy" compound, which the device answers in
            // a single read.
            var waveformConfiguration = new WaveformConfigurationRecord();
            var dummy = Device.ParameterSetProperties.Get<ICompound>("Waveform_Dummy");
            ushort[] requestResponse;
            if (!ReceiveFromDevice(dummy, out requestResponse))
            {
                // Null signals that the device could not be read, and callers must check for it.
                return null;
            }

            // The four trigger elements below are read only after the response is stored in the
            // compound, so this assignment must come first.
            dummy.TransportValue = requestResponse;
            waveformConfiguration.TriggerEventA = Device.ParameterSetProperties.Get<ICompoundElement>("TriggerEventA").Value.ToByte();
            waveformConfiguration.TriggerEventB = Device.ParameterSetProperties.Get<ICompoundElement>("TriggerEventB").Value.ToByte();
            waveformConfiguration.PreTriggerA = Device.ParameterSetProperties.Get<ICompoundElement>("Pretrigger A").Value.ToByte();
            waveformConfiguration.PreTriggerB = Device.ParameterSetProperties.Get<ICompoundElement>("Pretrigger B").Value.ToByte();

            // A trigger event of 0 is not accepted, so it is replaced by 1 and a warning is
            // logged; the same applies to B.
            if (waveformConfiguration.TriggerEventA == 0)
            {
                logger.Warn("'0' not valid value was read for Trigger Event A");
                waveformConfiguration.TriggerEventA = 1;
            }

            if (waveformConfiguration.TriggerEventB == 0)
            {
                logger.Warn("'0' not valid value was read for Trigger Event B");
                waveformConfiguration.TriggerEventB = 1;
            }

            return waveformConfiguration;
        }

        /// <summary>
        /// Read and return the status whether the device is write protected by firmware.
        /// </summary>
        /// <returns>
        /// Returns false if the device has disabled the write access to its variables.
        /// Returns true if the device has enabled the write access to its variables.
        /// </returns>
        public bool CheckWriteProtection()
        {
            var firmwareWriteProtected = IsDeviceWriteProtected();
            // When writes are blocked by the firmware, the error is set on the status and false is
            // returned.
            if (firmwareWriteProtected)
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return false;
            }

            if (!firmwareWriteProtected && m_IsWriteProtectionRead)
            {
                return true;
            }

            Status.SetError<NetworkBrokenError>();
            return false;
        }

        /// <summary>
        /// Read and update write ability status in the device and return.
        /// </summary>
        /// <returns>True, if the device is write protected; otherwise, false.</returns>
        protected bool IsDeviceWriteProtected()
        {
            var _ = WriteProtectionStatus;
            ushort[] requestResponse;
            m_IsWriteProtectionRead = ReceiveFromDevice(WriteProtectionStatus, out requestResponse);
            if (m_IsWriteProtectionRead)
            {
                WriteProtectionStatus.TransportValue = requestResponse;
                // The flag is set unless the first register is exactly 1; for example, a reading
                // of 0 or 2 counts as write protected.
                m_IsDeviceWriteProtected = Math.Abs(WriteProtectionStatus.TransportValue[0] - 1) > 0.0001;
            }

            // If the read fails, the last stored result is returned, so a failed read never
            // changes the flag and the first call reports false.
            return m_IsDeviceWriteProtected;
        }

        internal ICompound WriteProtectionStatus
        {
            get
            {
                // The compound is looked up again on every access.
                return Device.ParameterSetProperties.Get<ICompound>("ControlEnableDPWrite_Dummy");
            }
        }
    }
}
