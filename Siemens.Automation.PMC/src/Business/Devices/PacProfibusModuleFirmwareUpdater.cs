/*
 * Drives a firmware update of a PROFIBUS module plugged into a PAC device slot. Confirmation and
 * Execute both start with PrepareModuleConfiguration, which calls Setup, validates the module
 * configuration and picks the slot and its slot-specific update command through DetectUpdateSlot.
 * Confirmation then has the user pick a file, checks that it carries the "MODULE_PROFIBUS" device
 * code and asks for confirmation. Execute sends the update command and then streams the file in
 * packages, polling device status bits between packages. A failed send, a failed status read or a
 * cancelled status ends the transfer early.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using System;
using System.Text;
using System.Threading;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Business.Devices
{
    class PacProfibusModuleFirmwareUpdater : PacFirmwareUpdater
    {
        /// <summary>
        /// Set only by DetectUpdateSlot from the per-slot command table. Execute writes it to
        /// address 65307 to start the update, so slot detection must succeed before it is sent.
        /// </summary>
        protected ushort UpdateCommand;

        public PacProfibusModuleFirmwareUpdater(PacDeviceAction action)
            : base(action)
        {

        }

        protected override string ExpectedDeviceCode
        {
            get { return "MODULE_PROFIBUS"; }
        }

        /// <summary>
        /// Returns false at the first failing step. Execute reads m_ModuleFirmwareFile, which
        /// ValidateSelectedFile checks here, and Execute does not repeat these file checks.
        /// </summary>
        public bool Confirmation()
        {
            if (PrepareModuleConfiguration() == false)
            {
                return false;
            }

            if (SelectUpdateFile(Resource.FileFilterFirmware) == false)
            {
                return false;
            }

            if (ValidateSelectedFile() == false)
            {
                return false;
            }

            return ConfirmationDialog();
        }

        public void Execute()
        {
            if (PrepareModuleConfiguration() == false)
            {
                return;
            }

            // Hides the progress dialog's control box for the rest of the transfer.
            m_Action.ProgressBarDialog.ShowControlBox(false);

            // The file is handled in 16384-byte blocks (64 * 256). Integer division drops any
            // partial block, so a 40000-byte file gives 2 blocks.
            var numberOfCyclesRequired = m_ModuleFirmwareFile.Length / (64 * 256);
            var currentCycle = 1;

            // Each block needs 69 packages: 68 of 239 bytes (16252 bytes) plus one of 132 bytes,
            // which adds up to exactly 16384.
            var numberOfDataCmdRequired = numberOfCyclesRequired * 69;
            var dataCommandCounter = 0;

            // Offset inside the current block. It grows by 239 per package and is reset after the
            // block's last package.
            var totalFileLength = 0;

            if (m_Action.SendToDevice(new Address((ushort)65307), new ActionCommand(UpdateCommand)) == false)
            {
                return;
            }

            while (dataCommandCounter < numberOfDataCmdRequired)
            {
                // Blocks are sent from the end of the file towards the start. For a 40000-byte
                // file at offset 0, cycle 1 starts at 40000 - 16384 = 23616 and cycle 2 at 7232.
                var currentPosition = m_ModuleFirmwareFile.Length - currentCycle * (64 * 256) + totalFileLength;
                // Packages are 239 bytes while more than 239 bytes remain in the block. After 68
                // packages the offset is 16252, 132 bytes remain, and the last package is 132
                // bytes.
                byte lengthOfPackage = (byte)(((64 * 256) - totalFileLength) > 239 ? (byte)239 : (byte)132);

                // Holds 5 header bytes plus up to 239 data bytes. The unused tail of the short
                // final package stays zero.
                var data = new byte[244];

                // Bytes 0 and 1 take the first two bytes of BitConverter's output for the package
                // counter, and bytes 2 and 3 do the same for the total package count. These are
                // the low bytes on little-endian hosts. Byte 4 holds the package length.
                data[0] = BitConverter.GetBytes(dataCommandCounter)[0];
                data[1] = BitConverter.GetBytes(dataCommandCounter)[1];
                data[2] = BitConverter.GetBytes(numberOfDataCmdRequired)[0];
                data[3] = BitConverter.GetBytes(numberOfDataCmdRequired)[1];
                data[4] = lengthOfPackage;

                Array.Copy(m_ModuleFirmwareFile.Data, currentPosition, data, 5, lengthOfPackage);

                // The 244 bytes become 122 big-endian 16-bit words for the write to address 61502.
                var bigEndianUShortData = BigEndianConverter.ToBigEndianUShortArray(new BigEndianByteArray(data));

                if (m_Action.SendToDevice(new Address((ushort)61502), new ActionCommand(bigEndianUShortData.UShorts)) == false)
                {
                    return;
                }

                var dataReadyFlag = new BitCrumb
                {
                    BitCount = 1,
                    BitOffset = 3
                };

                var fwSyncFlag = new BitCrumb
                {
                    BitCount = 1,
                    BitOffset = m_Action.GetBitOffsetOfUpdateActiveSyncFlag(IndexOfUpdatedSlot)
                };

                // Waits, checking every 100 ms, while bit 3 of the diagnostics/status value is
                // set. While waiting on any package but the last, a cleared update-active sync bit
                // for the slot ends Execute at once. A failed status read makes BitEnabled mark
                // the action cancelled and return false, which leaves this loop and hits the
                // cancel check below.
                while (BitEnabled(m_Action.DeviceDiagnosticsAndStatus, dataReadyFlag))
                {
                    if ((dataCommandCounter < numberOfDataCmdRequired - 1) && (BitEnabled(m_Action.CompoundOfUpdateActiveSyncFlag, fwSyncFlag) == false))
                    {
                        return;
                    }
                    Thread.Sleep(100);
                }

                if (m_Action.Status.IsCancelled)
                {
                    return;
                }

                // After the 69th package the offset is 16491, which exceeds 16384, so it resets to
                // 0 and the next, earlier block starts.
                totalFileLength = totalFileLength + 239;

                if (totalFileLength > 64 * 256)
                {
                    totalFileLength = 0;
                    currentCycle++;

                }

                dataCommandCounter++;

                // The transfer fills progress up to 98 percent; for example, 69 of 138 packages
                // gives 49. 100 is set only after the last package.
                var progress = (dataCommandCounter * 98d) / numberOfDataCmdRequired;
                m_Action.ProgressBarDialog.SetCurrentProgress(progress, Resource.ActUpdDev_TransferFw);


            }

            m_Action.ProgressBarDialog.SetCurrentProgress(100, Resource.ActUpdDev_Finished);
        }

        /// <summary>
        /// Reads the compound from the device and tests the crumb's bits in the received value. A
        /// failed read marks the action cancelled and counts as not set.
        /// </summary>
        private bool BitEnabled(ICompound compound, BitCrumb crumb)
        {
            ushort[] ReceiveData;

            if (!m_Action.ReceiveFromDevice(compound, out ReceiveData))
            {
                m_Action.Status.IsCancelled = true;
                return false;
            }
            if (crumb.GetBitCrumbValue(ReceiveData.TransportValueToInt32()) < 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Setup runs first, so each call re-initializes base state before the configuration check
        /// and slot detection.
        /// </summary>
        private bool PrepareModuleConfiguration()
        {
            Setup();

            if (m_Action.ValidateModuleConfiguration() == false)
            {
                return false;
            }

            if (DetectUpdateSlot() == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Picks the first slot whose Im0Data order ID matches one of the two accepted numbers.
        /// Slot keys are 1-based, so slot 1 takes entry 0 of the command table. With no match it
        /// records a wrong-hardware-configuration error.
        /// </summary>
        protected override bool DetectUpdateSlot()
        {
            foreach (var kvp in m_SlotInfosBeforeUpdate)
            {
                if (kvp.Value.Im0Data.OrderID == "7KM9300-0AB00-0AA0" ||
                    kvp.Value.Im0Data.OrderID == "7KM9300-0AB01-0AA0" )
                {
                    IndexOfUpdatedSlot = kvp.Key;
                    UpdateCommand = m_Action.FW_UPDATE_SLOT_COMMANDS[(IndexOfUpdatedSlot - 1)];
                    return true;
                }
            }

            m_Action.Status.SetError<WrongHardwareConfigurationError>();
            return false;
        }

        /// <summary>
        /// An empty path falls back to FilePath. The file must pass Validate and also carry the
        /// expected device code. Either failure records a wrong-package error when an action is
        /// attached.
        /// </summary>
        protected override bool ValidateSelectedFile(string path = "")
        {
            if (path.IsNullOrEmpty())
            {
                path = FilePath;
            }

            if (m_ModuleFirmwareFile.Validate(path) == false)
            {
                if (m_Action != null)
                    m_Action.Status.SetError<WrongUpdatePackageError>();
                return false;
            }

            if (m_ModuleFirmwareFile.MDeviceCode != ExpectedDeviceCode)
            {
                if (m_Action != null)
                    m_Action.Status.SetError<WrongUpdatePackageError>();
                return false;
            }
            return true;
        }
    }
}
