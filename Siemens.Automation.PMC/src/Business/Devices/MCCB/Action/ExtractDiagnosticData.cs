/*
 * Reads four diagnostic logs from an MCCB device, one for each of the metering, protection, Rcd
 * and Seo readers, and passes them to a DiagnosticDataBuilder whose output is stored in Result.
 * Execute creates the readers and fetches each log through ReadHKILog, which marks a reader valid
 * only when bytes came back. It then resets Status and builds the content. ReadLog normally reads
 * the device file through Master, reporting progress up to 95. When the LoadSaveLogs toggle is
 * active, it can instead load the bytes from a file the user picks, or save a fresh read to a
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Dialogs;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Utils;
using CallStateEnum = Siemens.Automation.PMC.Protocols.Modbus.CallStateEnum;
using MeteringFunctionReader = Siemens.Automation.PMC.Business.Devices.MCCB.Action._Helper.ExportDiagnosticData.MeteringFunctionReader;
using ProtectionFunctionReader = Siemens.Automation.PMC.Business.Devices.MCCB.Action._Helper.ExportDiagnosticData.ProtectionFunctionReader;
using RcdReader = Siemens.Automation.PMC.Business.Devices.MCCB.Action._Helper.ExportDiagnosticData.RcdReader;
using SeoReader = Siemens.Automation.PMC.Business.Devices.MCCB.Action._Helper.ExportDiagnosticData.SeoReader;

namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
    class ExtractDiagnosticData : MCCBDeviceAction
    {
        private readonly DiagnosticDataBuilder m_DiagnosticDataBuilder;
        private readonly DiagnosticDataWrapper m_DiagnosticDataWrapper;

        /// <summary>
        /// Returns the same wrapper every time; each Execute replaces its Content.
        /// </summary>
        public DiagnosticDataWrapper Result
        {
            get { return m_DiagnosticDataWrapper; }
        }

        public ExtractDiagnosticData(MCCBDevice device, string actionText)
            : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableCommunicationError = true;
            CheckConfiguration = false;

            m_DiagnosticDataBuilder = new DiagnosticDataBuilder(this);
            m_DiagnosticDataWrapper = new DiagnosticDataWrapper();
        }

        public override void Execute()
        {
            // Only a BDSModbusSerialMaster gets the 20000 response timeout; other masters keep
            // their own setting.
            if (Master is BDSModbusSerialMaster)
            {
                Master.ResponseTimeout = 20000;
            }
            DisableCommunicationError = true;
            var meteringReader = new MeteringFunctionReader(Device);
            var protectionReader = new ProtectionFunctionReader(Device);
            var rcdReader = new RcdReader(Device);
            var seoReader = new SeoReader(Device);

            // The four logs are read one after another in list order. A failed read yields null
            // bytes and a false Valid for that reader, while the remaining readers are still read.
            var readerWithLogData = new List<Tuple<IReader, byte[]>>
            {
                new Tuple<IReader, byte[]>(meteringReader, ReadHKILog(meteringReader)),
                new Tuple<IReader, byte[]>(protectionReader, ReadHKILog(protectionReader)),
                new Tuple<IReader, byte[]>(rcdReader, ReadHKILog(rcdReader)),
                new Tuple<IReader, byte[]>(seoReader, ReadHKILog(seoReader))
            };

            // Clears any status that a failed ReadLog set, so per-reader Valid flags carry the
            // read outcome into the builder.
            Status.Reset();
            Result.Content = m_DiagnosticDataBuilder.ConstructDiagnosticData(readerWithLogData);
        }

        private byte[] ReadHKILog(IReader reader)
        {
            // The log name is the reader's ShortName plus "_HKI_LOG" and is used only in dialog
            // titles, prompts and the error log.
            var response = ReadLog(reader.FileId, reader.ShortName + "_HKI_LOG");

            // A log loaded from a file also counts as valid, since only a null response marks the
            // reader invalid.
            reader.Valid = response != null;
            return response == null ? null : response.Result;
        }

        private IModbusResponseWithData<byte[]> ReadLog(SystemFileFileId fileId, string logName)
        {
            if (FeatureToggle.LoadSaveLogs.IsActive)
            {
                if (FeedbackHandler.Show("Do you want to load the " + logName + " results from an extrnal file?",     // text
                                                                "",                                                  // caption
                                                                PmcFeedbackBoxButton.YesNo,
                                                                PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null) == System.Windows.Forms.DialogResult.Yes)
                {
                    string fileName;
                    if (FeedbackHandler.ShowOpenFileDialog(new FileDialogOptions { DefaultExt = "bin", Filter = "Binary Data (*.bin)|*.bin", Title = "Diagnostic Data " + logName },
                                                       out fileName) == System.Windows.Forms.DialogResult.OK)
                    {
                        using (var stream = new FileStream(fileName, FileMode.Open))
                        using (var reader = new BinaryReader(stream))
                        {
                            // The file bytes are wrapped as a Finished response with no exception,
                            // so callers treat them like a device read and Master.ReadFile is
                            // never called.
                            return new ModbusResponseWithData<byte[]>(CallStateEnum.Finished, ModbusExceptionEnum.NO_EXCEPTION, null,
                                reader.ReadBytes((int)stream.Length));
                        }
                    }
                }
            }

            // readShare is a double, so the division is floating point: step 19 of 20 gives 95 *
            // 19 / 20 = 90.25. The callback always returns true.
            var response = Master.ReadFile(fileId,
                (currentStep, stepsCount) =>
                {
                    const double readShare = 95; //the share of the read compared to the entire process
                    var current = readShare * currentStep / stepsCount;

                    ProgressBarDialog.SetCurrentProgress(current, Text);

                    return true;
                });

            // Any call state other than Finished sets Status from that state, logs the exception
            // code by name and number, and returns null.
            if (response.CallState != CallStateEnum.Finished)
            {
                Status.SetFromCallStateEnum(response.CallState);
                logger.ErrorFormat("Could not read {0} file: {1} (exception code={2}/{3})", logName, response.CallState, response.ExceptionCode, (int)response.ExceptionCode);
                return null;
            }

            // Saving is offered only after a successful device read; a log loaded from a file has
            // already returned and is never saved again.
            if (FeatureToggle.LoadSaveLogs.IsActive)
            {
                string fileName;
                int version;
                if (FeedbackHandler.ShowSaveFileDialog(new FileDialogOptions { DefaultExt = "bin", Filter = "Binary Data (*.bin)|*.bin", Title = "Diagnostic Data " + logName },
                                                   "",
                                                   out fileName,
                                                   out version) == System.Windows.Forms.DialogResult.OK)
                {
                    // FileMode.Create overwrites an existing file of the same name.
                    using (var writer = new BinaryWriter(new FileStream(fileName, FileMode.Create)))
                    {
                        writer.Write(response.Result);
                    }
                }
            }

            return response;
        }
    }
}
