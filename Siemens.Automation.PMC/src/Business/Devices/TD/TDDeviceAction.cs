/*
 * Base action for TD devices, built on PacDeviceAction. DeviceValidation runs a fixed chain:
 * identification, update-mode recovery, IM0 data, firmware, VerifyAction, configuration
 * differences and the configuration-update question. Each failing step sets Status or cancels,
 * then returns false. Derived actions override RecoverFromUpdateMode and CheckFirmware to change
 * that chain, and read m_ImData after it has run. The helpers refresh the TD_STATE_AND_RESULT
 * channel and test its flags, and ActivateEtu and WaitUntilExecuted poll it. CloseCommunication
 * leaves remote mode before the base closes the connection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using log4net;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.TD.Action;
using Siemens.Automation.PMC.Business.Devices.TD.Action._Helper;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.TD
{
    public class TDDeviceAction : PacDeviceAction
    {
        static readonly ILog s_Logger =
            LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

        /// <summary>
        /// Used here only to ask whether the device is in update mode.
        /// </summary>
        readonly UpdateSnGDeviceFirmwareZip m_Updater;

        public TDDeviceAction(Device device, string actionText)
            : base(device, actionText)
        {
            m_Updater = new UpdateSnGDeviceFirmwareZip(
                SystemFileDeviceIds.TD500, this, new TDGlobalState(), new TDFirmwareUpdateState(),
                new TDFwVersion(this) );
            ValidateDevice = true;
            CheckConfiguration = true;
            // A full DeviceValidation performs three PerformStep(1) calls: after identification,
            // after the update-mode check and after reading the IM0 data.
            CommunicationSetupSteps = 3;
        }

        /// <summary>
        /// Starts as IMData.NullData and is replaced by CheckImData, even when the read yields a
        /// null object.
        /// </summary>
        protected IMData m_ImData = IMData.NullData;

        public IMData ImData
        {
            get { return m_ImData; }
        }

        public override bool DeviceValidation()
        {
            if (!CheckDeviceIdentification())
            {
                return false;
            }

            if (!RecoverFromUpdateMode())
            {
                Status.SetError<DeviceIsInUpdateModeError>();
                return false;
            }

            ProgressBarDialog.PerformStep(1);
            // With the base RecoverFromUpdateMode this is reached only if the device enters update
            // mode between the two checks; an override that returns true while the device stays in
            // update mode skips all later checks.
            if (m_Updater.IsUpdateMode())
            {
                return true;
            }

            if (!CheckImData())
            {
                return false;
            }

            var question = new DeviceValidationQuestion(
                Device.Text, Text, Device.ParameterSetProperties);
            if (!CheckFirmware(question))
            {
                return false;
            }

            // A refusal from VerifyAction counts as a user cancel, not an error.
            if (!VerifyAction(m_ImData.OrderID, m_ImData.SerialNumber))
            {
                Status.IsCancelled = true;
                return false;
            }

            // Differences from the configured device end validation unless the action allows them;
            // the message is shown on the main thread.
            if (question.IsDifferent && !DeviceValidationDifferenceIsAllowed)
            {
                DoInMainThread(
                    () => FeedbackHandler.Show(
                        question.GetDifferentDenialText(), question.GetDifferences(),
                        PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning,
                        PmcFeedbackBoxAcceptButton.OK));
                Status.IsCancelled = true;
                return false;
            }

            var askForConfigUpdate = true;
            //The UI has to be accessed in main thread
            DoInMainThread(
                () => askForConfigUpdate = AskForConfigUpdate(
                    question, null, m_ImData, -1 /* no index to tick */ ));

            if (!askForConfigUpdate)
            {
                return false;
            }

            return true;
        }

        public override void CloseCommunication()
        {
            // Runs first because it sends a command to the device and needs the connection that
            // the base call closes.
            LeaveRemoteMode();
            base.CloseCommunication();
        }

        protected void ActivateEtu(double step)
        {
            // The ETU ready flag is only current after this read; if it is already set, no command
            // is sent.
            ReadStateAndResult();
            ProgressBarDialog.PerformStep(step);
            var channels = Device.ParameterSetChannels;
            if (channels.Get<IRuntimeInfo>( "TD_STATE_AND_RESULT/TD_DEVICE_STATUS_ETU_READY" ).Value
                .ToBool())
            {
                return;
            }

            var commands = DeviceCommandFactory.CreateActivateEtu( Device );
            // A send that fails is an error and nothing is awaited.
            if (!SendToDevice( commands.Item1, commands.Item2 )) { Status.SetError<ModbusExceptionError>(); return; }
            ProgressBarDialog.PerformStep(step);
            // Progress gets one step before the check, one after the send and one spread over the
            // polling; a timeout sets no error.
            WaitUntilExecuted( step, "TD_STATE_AND_RESULT/TD_DEVICE_STATUS_ETU_CMD_IN_PROGRESS" );
        }

        protected bool CheckDeviceIdentification()
        {
            // Results 0, 1 and 2 are decoded as ASCII vendor, device type and firmware; any call
            // state other than Finished ends validation with that state.
            var deviceInfo = Master.ReadDeviceIdentification(0, 0);
            if (deviceInfo.CallState != CallStateEnum.Finished)
            {
                Status.SetFromCallStateEnum( deviceInfo.CallState );
                return false;
            }

            ProgressBarDialog.PerformStep(1);
            var vendor = System.Text.Encoding.ASCII.GetString(
                deviceInfo.Result[0] );
            var deviceType = System.Text.Encoding.ASCII.GetString(
                deviceInfo.Result[1] );
            var firmware = System.Text.Encoding.ASCII.GetString(
                deviceInfo.Result[2] );
            s_Logger.InfoFormat(
                "Connecting to TD {0}, Vendor: {1}, Device type: {2}, Firmware: {3}", Device.Name,
                vendor, deviceType, firmware );
            // The reported type must be one of those listed for the configured device class;
            // otherwise the device counts as changed.
            if (!TypeId.FromType( Device.GetType() ).GetDeviceTypes().Contains( deviceType ))
            {
                Status.SetError<DeviceChangedError>();
                return false;
            }

            return true;
        }

        protected virtual bool CheckFirmware(DeviceValidationQuestion question)
        {
            return question.CheckFirmware(this, m_ImData, "Firmware");
        }

        protected bool CheckImData()
        {
            var parameter =
                Device.ParameterSetProperties.Get<IDeviceProperty>( "TD_IM0_DATA" );
            var imData = GetIM0Data(parameter);
            m_ImData = imData;
            // A null object fails validation without setting an error here.
            if (imData.IsNullObject)
            {
                return false;
            }

            ProgressBarDialog.PerformStep(1);
            Item variantList;
            // Without a VariantList drop-down any order ID is accepted; with one, an order ID it
            // does not contain gives UnknownMlfbError.
            if (Device.ParameterSet.DictionaryDropDown.TryGetValue( "VariantList", out variantList )
                && ( (DropDownCollection) variantList ).FindItemByValueMember( imData.OrderID )
                == null)
            {
                s_Logger.ErrorFormat( "Unknown MLFB number: {0}", imData.OrderID );
                Status.SetError<UnknownMlfbError>();
                return false;
            }

            return true;
        }

        protected void LeaveRemoteMode()
        {
            ReadStateAndResult();
            // A command is sent only if the flag shows remote mode, and its result is ignored.
            if (!Device.ParameterSetChannels.Get<IRuntimeInfo>( "TD_STATE_AND_RESULT/TD_DEVICE_STATUS_REMOTE_MODE" ).Value.ToBool())
            {
                return;
            }

            var commands = DeviceCommandFactory.CreateLeaveRemoteMode( Device );
            SendToDevice( commands.Item1, commands.Item2 );
        }

        protected void ReadStateAndResult()
        {
            // The flag getters below only read cached child values, so this must run before each
            // of them.
            Device.ParameterSetChannels.Get<IRuntimeInfo>( "TD_STATE_AND_RESULT" )
                .ReadValue();
        }

        protected virtual bool RecoverFromUpdateMode()
        {
            return !m_Updater.IsUpdateMode();
        }

        protected void TraceStateAndResult()
        {
            ReadStateAndResult();
            foreach (var runtimeInfo in Device.ParameterSetChannels
                .Get( "TD_STATE_AND_RESULT_Category" ).GetChildren<IRuntimeInfo>())
            {
                // Logs every child of the state category, using the values just read.
                logger.InfoFormat( "{0} = {1}", runtimeInfo.Name, runtimeInfo.Value );
            }
        }

        public void WaitUntilExecuted(
            double step, string inProgressName, int timeoutInMs = 5 * 1000 )
        {
            // The step is spread over the number of 100 ms polls: the default 5000 ms gives 50
            // polls, so a step of 10 adds 0.2 per poll.
            step /= Convert.ToDouble( timeoutInMs ) / Convert.ToDouble( 100 );
            bool inProgress;
            // Always polls at least once; a timeout that is not a multiple of 100 gets one extra
            // poll, for example 250 ms gives three.
            do
            {
                Thread.Sleep( 100 );
                timeoutInMs -= 100;
                ReadStateAndResult();
                if (step > 0)
                {
                    ProgressBarDialog.PerformStep( step );
                }

                inProgress = Device.ParameterSetChannels.Get<IRuntimeInfo>( inProgressName )
                    .Value.ToBool();
            }
            while (inProgress && timeoutInMs > 0 && !Status.IsStopped);
        }

        protected bool IsDeviceWaitingForAcknowledge()
        {
            // Reflects the last ReadStateAndResult, not a fresh read.
            return
                Device.ParameterSetChannels.Get<IRuntimeInfo>(
                    "TD_STATE_AND_RESULT/TD_DEVICE_STATUS_TEST_RESULT_ACK" ).Value.ToBool();
        }

        protected bool IsDeviceExecutingTest()
        {
            return
                Device.ParameterSetChannels.Get<IRuntimeInfo>(
                    "TD_STATE_AND_RESULT/TD_DEVICE_STATUS_TEST_CMD_IN_PROGRESS" ).Value.ToBool();
        }

        /// <summary>
        /// Reads the IM0 data from the device and applies its firmware version.
        /// </summary>
        internal override void UpdateFirmwareVersionAndVariant()
        {
            // With the toggle active, neither the read nor the firmware update takes place.
            if (FeatureToggle.SkipFWCheck.IsActive)
            {
                return;
            }

            var imData = Device.ParameterSetProperties.Get<IDeviceProperty>( "TD_IM0_DATA" );
            ushort[] transportValue;
            if (!ReceiveFromDevice(new Address(imData), out transportValue))
            {
                Status.SetError<ModbusExceptionError>();
                return;
            }

            // The received words are stored in the property before parsing, so GetIM0Data works on
            // the fresh value.
            imData.TransportValue = transportValue;
            var im = GetIM0Data( imData );
            // Only the major and minor parts of the revision are written to the Firmware property.
            Device.ParameterSetProperties.Get<IProperty>( "Firmware" )
                .SetValue( im.SoftwareRevision.VersionStringMajMin );
        }
    }
}
