/*
 * Copies a TD device's test log to the PC as a parsed TestLogFile. LoadedAmount decides where
 * reading starts: if it is still Unset, Confirmation asks the user. DeviceValidation keeps
 * prompting while the device waits for a test result acknowledgement and refuses while a test is
 * running. Execute then reads the IM0 data, writes the start OID to the device and reads the test
 * results file. If an incremental load comes back empty but the device's current OID is above the
 * stored maximum, it reloads everything. FromOid, TdIm0 and TestLogFile are the state shared
 * between these steps and their callers.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.SnGTestDataModel;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.TD.Action
{
    public class LoadTestDataToPC : TDDeviceAction
    {
        /// <summary>
        /// Unset makes Confirmation ask; All starts at OID 0; FromOid starts one past the highest
        /// OID already stored; Last starts at the device's current OID.
        /// </summary>
        public enum LoadAmount
        {
            Unset,
            All,
            FromOid,
            Last
        }

        ITdBreakerTestsDisplayControlLoadAmountQuestion m_LoadAmountQuestion;

        public LoadAmount LoadedAmount
        {
            get;
            set;
        }

        public ITdBreakerTestsDisplayControlLoadAmountQuestion LoadAmountQuestion
        {
            // Created on first access, so Confirmation works without setup; the setter can replace
            // it before Confirmation runs.
            get => m_LoadAmountQuestion ?? (m_LoadAmountQuestion
                    = new UploadLogDataAmountQuestion());
            set => m_LoadAmountQuestion = value;
        }

        /// <summary>
        /// Set to null by the constructor but dereferenced whenever LoadedAmount is FromOid, so it
        /// must be assigned before such a run.
        /// </summary>
        public Controls.Cockpits.TestDataRoot.MaxOIDContainer FromOid
        {
            get;
            set;
        }

        public TestLogFile.IM0 TdIm0
        {
            get;
            protected set;
        }

        public TestLogFile TestLogFile
        {
            get;
            set;
        }

        public LoadTestDataToPC(Device device, string actionText)
            : base(device, actionText)
        {
            LoadedAmount = LoadAmount.Unset;
            FromOid = null;
        }

        protected override bool Confirmation()
        {
            // A preset amount skips the question; the Latest answer maps to FromOid, not Last.
            if (LoadedAmount == LoadAmount.Unset)
            {
                LoadAmountQuestion.ShowQuestion();
                switch (LoadAmountQuestion.Response)
                {
                    case UploadLogDataAmountQuestion.UploadResponse.All:
                        LoadedAmount = LoadAmount.All;
                        break;
                    case UploadLogDataAmountQuestion.UploadResponse.Latest:
                        LoadedAmount = LoadAmount.FromOid;
                        break;
                    case UploadLogDataAmountQuestion.UploadResponse.Cancel:
                    case UploadLogDataAmountQuestion.UploadResponse.Unset:
                        Status.IsCancelled = true;
                        return false;
                    default:
                        // Any response not covered above is treated as a programming error.
                        throw new ArgumentOutOfRangeException();
                }
            }

            return true;
        }

        public override bool DeviceValidation()
        {
            // The state is read before the first check and again after each Retry, because the
            // acknowledgement flag is only refreshed by ReadStateAndResult; any answer other than
            // Retry cancels.
            ReadStateAndResult();
            while (IsDeviceWaitingForAcknowledge())
            {
                if (FeedbackHandler
                    .Show(
                        Resource.TdManualAckownledgeNeeded_CAT_MESSAGE, "", PmcFeedbackBoxButton.RetryCancel,
                        PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK) != DialogResult.Retry)
                {
                    Status.IsCancelled = true;
                    return false;
                }
                ReadStateAndResult();
            }

            // Uses the state read in the loop above; a running test blocks the upload with a
            // Modbus exception error.
            if (IsDeviceExecutingTest())
            {
                Status.SetError<ModbusExceptionError>();
                return false;
            }

            //do it at the end because we want the ack question be displayed to the user
            return base.DeviceValidation();
        }

        public override void Execute()
        {
            // Progress is split into thirds: one step here, one after the start OID is written,
            // one after the file read; the read callback and the final call also set absolute
            // values.
            const double step = 100.0 / 3;
            ProgressBarDialog.PerformStep( step );

            //transfer test log imdata to host
            TdIm0 = GetTDIm0();
            // If the IM0 read or the log read failed, TestLogFile keeps its previous value.
            if (Status.IsProblematic
                || !ReadTestLog( step, LoadedAmount ))
            {
                return;
            }

            //it can happen, that the current test log is emtpy but the oid has a higher value
            //than the stored max oid => reload all data
            if (LoadedAmount == LoadAmount.FromOid
                && TestLogFile != null
                && TestLogFile.TestRecords.Count == 0)
            {
                var currentOid = GetTestLogCurrentOid();
                // The two-word transport value is converted to a 32-bit OID; for example, with
                // stored maximum 40, an empty result and current OID 45, all data is read again. A
                // failed OID read skips the reload.
                if (currentOid != null && currentOid.TransportValueToUInt32() >
                    FromOid.GetMaxOid( TdIm0 ))
                {
                    // The result is not checked here; a failure shows up in Status.
                    ReadTestLog( step, LoadAmount.All );
                }
            }

            // Sets 100 percent even after the reload, regardless of its outcome.
            ProgressBarDialog.SetCurrentProgress( 100 );
        }

        TestLogFile.IM0 GetTDIm0()
        {
            ushort[] transportValue;
            var im0 = Device.ParameterSetProperties.Get<ICompound>( "TD_IM0_DATA" );
            // The compound is parsed big-endian from offset 0; on a failed read an empty IM0 is
            // returned instead of null, so GetMaxOid always receives an object.
            if (ReceiveFromDevice( (IAddress) im0, out transportValue ))
            {
                return new TestLogFile.IM0(
                    transportValue.TransportValueToCrumbs(), 0,
                    Endianess.BigEndian );
            }

            return new TestLogFile.IM0();
        }

        ushort[] GetTestLogCurrentOid()
        {
            var address = Device.ParameterSetChannels.Get<IAddress>(
                "TestLog/TD_TEST_LOG_CURRENT_OID" );
            ushort[] value;
            // The receive result is ignored; callers treat a null value as a failed read.
            ReceiveFromDevice( address, out value );
            return value;
        }

        bool ReadTestLog(double step, LoadAmount loadedAmount)
        {
            // All keeps this array of two zero words, meaning OID 0.
            var startOid = new ushort[2];
            switch (loadedAmount)
            {
                case LoadAmount.FromOid:
                    // Example: a stored maximum of 41 gives start OID 42, sent as two transport
                    // words.
                    startOid = ( FromOid.GetMaxOid( TdIm0 ) + 1 ).UInt32ToTransportValue();
                    break;
                case LoadAmount.Last:
                    startOid = GetTestLogCurrentOid();
                    // Returns false without setting an error here; Status reflects only what
                    // ReceiveFromDevice recorded.
                    if (startOid == null)
                    {
                        return false;
                    }

                    break;
                case LoadAmount.All:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            logger.InfoFormat( "Reading test log from {{{0}}}", startOid.ToString( "," ) );
            //Set the target start oid so that all logs starting with this oid
            //will be read from device.
            var targetAddress1 = Device.ParameterSetChannels.Get<IAddress>(
                "TestLog/TD_TEST_LOG_START_OID" );
            // The device serves the records from this OID onwards in the results file, so this
            // write must come before ReadFile.
            if (!SendToDevice( targetAddress1, new ActionCommand( startOid ) ))
            {
                logger.ErrorFormat( "Could not set TD_TEST_LOG_START_OID to 0: {0}", Status );
                return false;
            }

            ProgressBarDialog.PerformStep( step );
            // The callback maps read progress onto 0 to 95 percent, for example 10 of 20 steps
            // gives 47.5, and it always returns true.
            var response = Master.ReadFile(
                SystemFileFileIds.TD500_TEST_RESULTS,
                (currentStep, stepsCount) =>
                {
                    var value = 95d * currentStep / stepsCount;
                    ProgressBarDialog.SetCurrentProgress( value, Text );
                    return true;
                } );
            // Any call state other than Finished becomes the action status, and no TestLogFile is
            // built.
            if (response.CallState != CallStateEnum.Finished)
            {
                logger.ErrorFormat( "Could not read test log file: {0}", response.CallState );
                Status.SetFromCallStateEnum( response.CallState );
                return false;
            }

            ProgressBarDialog.PerformStep( step );

            if (FeatureToggle.LoadSaveLogs.IsActive)
            {
                SaveToFile( "Save TD500 Test Log File", "TD500_TestLog.bin", response.Result );
            }

            // A read that finished without data yields null, which also skips the reload check in
            // Execute.
            TestLogFile = response.Result == null
                ? null
                : new TestLogFile( response.Result );
            return true;
        }
    }
}
