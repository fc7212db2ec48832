/*
 * Runs a trip test. Confirmation checks preconditions from device channels before asking the user;
 * Execute sends the test command, waits, and reports from a status bit whether a test trip was
 * recorded. Confirmation refuses with NetworkBrokenError when I_L123_MAX has no usable reading. It
 * refuses with CommandFailedError when that value exceeds 3% of NominalCurrent or when the
 * CB_CLOSED bit reads 0. The outcome is shown in a feedback box in both cases.
 */
using System.Threading;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Protocols;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Runtime;
using Resource = Siemens.Automation.PMC.Properties.Resource;
using FeedbackHandler = Siemens.Automation.PMC.Utils.FeedbackHandler;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Action
{
    public class TripTest : Sentron3WL10DeviceAction
    {
        public TripTest(Device device, string actionText)
            : base(device, actionText)
        {
            WriteAction = true;
        }

        protected override bool Confirmation()
        {
            var nominalMotorCurrentProp = Device.ParameterSetProperties.Get<IProperty>("NominalCurrent");
            var nominalMotorCurrent = nominalMotorCurrentProp.Value.ToFloat();
            var highestValue = Device.ParameterSetChannels.Get<IRuntimeInfo>("I_L123_MAX").GetChannelValue();
            // Only ValidData and InvalidDataNoValue pass; any other transfer state is treated as a
            // broken connection.
            if (highestValue.DataTransfer != DataTransfer.ValidData && highestValue.DataTransfer != DataTransfer.InvalidDataNoValue)
            {
                Status.SetError<NetworkBrokenError>();
                return false;
            }

            // Example: a NominalCurrent of 630 gives a limit of 18.9, so a valid maximum of 20
            // blocks the test. InvalidDataNoValue skips this check, and the message shows the
            // nominal current with at most one decimal.
            if (highestValue.DataTransfer == DataTransfer.ValidData && highestValue.Value > nominalMotorCurrent*0.03)
            {
                ((ISentron3WL10DeviceActionFeedbackComposer)FeedbackComposer).ErrorMessage = string.Format("{0} : {1:##.#}", nominalMotorCurrentProp.Text,
                    nominalMotorCurrent);
                Status.SetError<CommandFailedError>();
                return false;
            }

            var statusGlobal1Runtime =
                Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_GLOBAL_1_DLOG");
            // Refreshes STATUS_GLOBAL_1_DLOG so that LastValueEventArgs holds its current value
            // before the CB_CLOSED bit is read from it. The variable highestValue is reused to
            // hold this value.
            highestValue = statusGlobal1Runtime.GetChannelValue();
            statusGlobal1Runtime.UpdateData(highestValue);

            var cbClosed = Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_GLOBAL_1_DLOG/STATUS_GLOBAL_1_DLOG_BITFIELD_STATUS_GLOBAL_1_DLOG_CB_CLOSED");
            if (cbClosed.ToOnlineValue(statusGlobal1Runtime.LastValueEventArgs, RuntimeDisplayValue.RawValue) == "0")
            {
                Status.SetError<CommandFailedError>();
                return false;
            }
            return StandardConfirmation();
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(25);
            var command = DeviceCommandFactory.CreateTripTest3WL10(Device);
            SendToDevice(command.Item1, command.Item2);
            ProgressBarDialog.PerformStep(50);
            // Waits five seconds after the command, then refreshes STATUS_TRIPS_2_DLOG and reads
            // TEST_TRIPPED. A raw value of 1 shows TripTestSuccess, and any other value shows
            // TripTestFailed.
            Thread.Sleep(5000);

            var statusTrips2Runtime = Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_TRIPS_2_DLOG");
            var updatedValue = statusTrips2Runtime.GetChannelValue();
            statusTrips2Runtime.UpdateData(updatedValue);
            var testTripped =Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_TRIPS_2_DLOG/STATUS_TRIPS_2_DLOG_BITFIELD_STATUS_TRIPS_2_DLOG_TEST_TRIPPED");

            if (testTripped.ToOnlineValue(statusTrips2Runtime.LastValueEventArgs, RuntimeDisplayValue.RawValue) == "1")
                FeedbackHandler.Show(Resource.TripTestSuccess, string.Empty, PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
            else
                FeedbackHandler.Show(Resource.TripTestFailed, string.Empty, PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);

            ProgressBarDialog.PerformStep(100);
        }
    }
}
