/*
 * Reads the HKI log file from a BDS device and packs it into a DiagnosticDataWrapper through
 * DiagnosticDataBuilder. DeviceValidation runs first and decides BootloaderMode, which Execute
 * passes to BdsHKIReader and which ReadLog uses to pick the temporary 0xFF address for the file
 * transfer. When the LoadSaveLogs feature toggle is active, ReadLog can take the log bytes from a
 * local .bin file instead of the device, and after a device read it offers to save the bytes to
 * such a file. A failed read yields null bytes, which still go to the builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Business.Devices.BDS.Action._Helper.ExportDiagnosticData;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    internal class ExtractDiagnosticData : BDSDeviceAction
    {
        /// <summary>
        /// Built with this action, so the builder works against the same device action.
        /// </summary>
        private readonly DiagnosticDataBuilder m_DiagnosticDataBuilder;
        /// <summary>
        /// Created once per action; Result exposes this same instance and Execute fills its
        /// Content.
        /// </summary>
        private readonly DiagnosticDataWrapper m_DiagnosticDataWrapper;

        public bool BootloaderMode { get; private set; }

        public ExtractDiagnosticData(BDSDevice device, string actionText)
            : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableCommunicationError = true;
            CheckConfiguration = false;
            m_DiagnosticDataBuilder = new DiagnosticDataBuilder(this);
            m_DiagnosticDataWrapper = new DiagnosticDataWrapper();
        }

        public DiagnosticDataWrapper Result { get { return m_DiagnosticDataWrapper; } }


        /// <summary>
        /// Reports the device valid when it answers at its normal address and passes base
        /// validation, or when it answers only at the temporary address 0xFF, which is taken as
        /// bootloader mode and skips base validation.
        /// </summary>
        public override bool DeviceValidation()
        {
            ushort[] values;
            BootloaderMode = false;
            if (!ReceiveFromDevice(Device.ParameterSetChannels.Get<IAddress>("BDS_GLOBAL_STATE"), out values))
            {
                BootloaderMode = false;
                // A failed read at the normal address is retried at address 0xFF, and only a
                // successful retry sets BootloaderMode.
                RunActionWithTemporaryAddress(0xFF, () =>
                {
                    if (ReceiveFromDevice(Device.ParameterSetChannels.Get<IAddress>("BDS_GLOBAL_STATE"), out values))
                        BootloaderMode = true;
                });
            }

            return BootloaderMode || base.DeviceValidation();
        }

        public override void Execute()
        {
            DisableCommunicationError = true;

            // The reader uses BootloaderMode from DeviceValidation, so validation has to run
            // before Execute.
            BdsHKIReader bdsHKIReader = new BdsHKIReader(Device, BootloaderMode);

            // Each entry pairs a reader with its raw bytes, and the bytes are null if ReadLog
            // failed.
            var logFiles = new List<Tuple<IReader, byte[]>>
            {
                new Tuple<IReader,byte[]>(bdsHKIReader, ReadHKILog(bdsHKIReader)),
            };

            Result.Content = m_DiagnosticDataBuilder.ConstructDiagnosticData(logFiles);
        }

        /// <summary>
        /// Returns the raw HKI log bytes, or null when ReadLog gave no response; the log name is
        /// the reader's ShortName plus "_HKI_LOG".
        /// </summary>
        private byte[] ReadHKILog(IReader reader)
        {
            var response = ReadLog(reader.FileId, reader.ShortName + "_HKI_LOG");
            if (response == null)
                return null;
            return response.Result;
        }

        private IModbusResponseWithData<byte[]> MasterReadFile(SystemFileFileId fileId)
        {
            // The progress callback scales the transfer to at most 95 percent, so step 5 of 10
            // gives 47.5; it always returns true.
            return Master.ReadFile(fileId, (currentStep, stepsCount) =>
                {
                    double progressInPercent = 95d * currentStep / stepsCount;
                    ProgressBarDialog.SetCurrentProgress(progressInPercent, Text);
                    return true;
                });
        }

        /// <summary>
        /// Returns a Finished response holding the log bytes, or null after a device read whose
        /// call state is not Finished; in that case the action Status is set from the call state
        /// and the error is logged.
        /// </summary>
        private IModbusResponseWithData<byte[]> ReadLog(SystemFileFileId fileId, string logName)
        {
            string path;
            if (FeatureToggle.LoadSaveLogs.IsActive)
            {
                // When the user chooses an external file, its whole content comes back as a
                // Finished response and the device is not read at all; answering No or cancelling
                // the dialog falls through to the device read.
                if (FeedbackHandler.Show(
                        "Do you want to load the " + logName + " results from an external file?",
                        string.Empty,
                        PmcFeedbackBoxButton.YesNo,
                        PmcFeedbackBoxIcon.Warning,
                        PmcFeedbackBoxAcceptButton.OK) == System.Windows.Forms.DialogResult.Yes)
                {
                    var options = new FileDialogOptions
                    {
                        DefaultExt = "bin",
                        Filter = "Binary Data (*.bin)|*.bin",
                        Title = "Diagnostic Data " + logName
                    };

                    if (FeedbackHandler.ShowOpenFileDialog(
                            options,
                            out path) == System.Windows.Forms.DialogResult.OK)
                    {
                        using (var filestream = new System.IO.FileStream(path, System.IO.FileMode.Open))
                        {
                            using (var binaryReader = new System.IO.BinaryReader(filestream))
                            {
                                return new ModbusResponseWithData<byte[]>(CallStateEnum.Finished,
                                default(ModbusExceptionEnum), null, binaryReader.ReadBytes((int)filestream.Length));
                            }
                        }
                    }
                }
            }


            IModbusResponseWithData<byte[]> response = null;
            // In bootloader mode the device only answered at address 0xFF during validation, so
            // the file read also runs at that temporary address.
            if (BootloaderMode)
            {
                RunActionWithTemporaryAddress(0xFF, () => { response = MasterReadFile(fileId); });
            }
            else
            {
                response = MasterReadFile(fileId);
            }

            if (response.CallState != CallStateEnum.Finished)
            {
                Status.SetFromCallStateEnum(response.CallState);
                logger.ErrorFormat("Could not read {0} file: {1} (exception code={2}/{3})", logName, response.CallState, response.ExceptionCode, (byte)response.ExceptionCode);
                return null;
            }


            // The save prompt comes only after a successful device read, and the file holds the
            // raw response bytes with nothing added.
            if (FeatureToggle.LoadSaveLogs.IsActive)
            {
                var options = new FileDialogOptions
                {
                    DefaultExt = "bin",
                    Filter = "Binary Data (*.bin)|*.bin",
                    Title = "Diagnostic Data " + logName
                };

                int filterIndex;
                if (FeedbackHandler.ShowSaveFileDialog(
                    options,
                    string.Empty,
                    out path,
                    out filterIndex) == System.Windows.Forms.DialogResult.OK)
                {
                    using (var binaryWriter = new System.IO.BinaryWriter(new System.IO.FileStream(path, System.IO.FileMode.Create)))
                    {
                        binaryWriter.Write(response.Result);
                    }
                }
            }

            return response;
        }
    }
}
