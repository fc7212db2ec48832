/*
 * Runs a remote RCD trip test on a breaker. Execute first reads the RCD_STATUS compound and sorts
 * the result into a Flags value through TestFlags. A communication problem aborts without a
 * dialog, while an already tripped or unpowered RCD shows a warning and aborts. Otherwise it sends
 * the start command built by DeviceCommandFactory and hands CheckTestResult to PingWithFunction.
 * It then reports success, or reports failure when Status is not already problematic.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
    [UsedImplicitly]
    public class RCDTest : MCCBDeviceAction
    {
        #region Constructors & Destructor

        public RCDTest(Device device, string actionText) : base(device, actionText)
        {
            // Leaving confirmation on makes the user pass StandardConfirmation before the test is
            // sent.
            DisableConfirmation = false;
            DisableProgressBar = true;
        }

        #endregion

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        /// <summary>
        /// Outcome of the status read taken before the test; only Executable lets Execute go on to
        /// send the start command.
        /// </summary>
        private enum Flags
        {
            Executable,
            Tripped,
            NoPower,
            CommunicationError
        }

        public override void Execute()
        {
            var testFlags = TestFlags();
            switch (testFlags)
            {
                case Flags.Tripped:
                    FeedbackHandler.Show(Resource.ErrorMsgRCDAlreadyTripped_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                    return;
                case Flags.NoPower:
                    FeedbackHandler.Show(Resource.ErrorMsgRCDNoPower_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                    return;
                // Returns without a dialog. This covers both a missing RCD_STATUS compound and a
                // problematic Status after the read.
                case Flags.CommunicationError:
                    return;
            }

            var data = DeviceCommandFactory.CreateStartRCDTest(Device);
            SendToDevice(data.Item1, data.Item2);
            if (!PingWithFunction(CheckTestResult))
            {
                // A problematic Status already carries the communication failure, so the extra
                // dialog is shown only when the device simply did not report the trip.
                if (!Status.IsProblematic)
                {
                    FeedbackHandler.Show(Resource.ErrorMsgRCDCouldNotSetToTripped_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                }
                return;
            }
            FeedbackHandler.Show(Resource.RCDSuccessfullyTripped_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);

        }

        private bool CheckTestResult()
        {
            var compound = Device.ParameterSetChannels.Get<ICompound>("RCD_STATUS");
            if (compound != null)
            {
                ushort[] data;
                ReceiveFromDevice(compound, out data);

                var compoundElement = Device.ParameterSetChannels.Get<ICompoundElement>("RCD_STATUS/RCD_STATUS_M_TRIP_TEST_REMOTE_COM");
                // Success needs both a clean read and a nonzero RCD_STATUS_M_TRIP_TEST_REMOTE_COM
                // bit in the first status word.
                return !Status.IsProblematic && compoundElement.GetBitCrumbValue(data[0]) > 0;
            }
            // Without the compound the check always fails.
            return false;
        }

        private Flags TestFlags()
        {
            var compound = Device.ParameterSetChannels.Get<ICompound>("RCD_STATUS");
            if (compound != null)
            {
                ushort[] data;
                ReceiveFromDevice(compound, out data);
                if (Status.IsProblematic)
                {
                    return Flags.CommunicationError;
                }
                // Every bit is taken from the same first word, and any one of the four trip bits
                // counts as tripped.
                var isPowered = Device.ParameterSetChannels.Get<ICompoundElement>("RCD_STATUS/RCD_STATUS_M_INT_SUPPLY").GetBitCrumbValue(data[0]) > 0;
                var isTripped =
                                Device.ParameterSetChannels.Get<ICompoundElement>("RCD_STATUS/RCD_STATUS_M_TRIP_IDN").GetBitCrumbValue(data[0]) > 0 ||
                                Device.ParameterSetChannels.Get<ICompoundElement>("RCD_STATUS/RCD_STATUS_M_TRIP_TEST_BTN").GetBitCrumbValue(data[0]) > 0 ||
                                Device.ParameterSetChannels.Get<ICompoundElement>("RCD_STATUS/RCD_STATUS_M_TRIP_TEST_REMOTE").GetBitCrumbValue(data[0]) > 0 ||
                                Device.ParameterSetChannels.Get<ICompoundElement>("RCD_STATUS/RCD_STATUS_M_TRIP_TEST_REMOTE_COM").GetBitCrumbValue(data[0]) > 0;
                // Tripped takes precedence over missing power. Powered 0 with a trip bit 1 gives
                // Tripped, powered 0 with no trip bit gives NoPower, and powered 1 with no trip
                // bit gives Executable.
                if (!(isPowered || isTripped))
                {
                    return Flags.NoPower;
                }
                if (isTripped)
                {
                    return Flags.Tripped;
                }
                return Flags.Executable;
            }
            return Flags.CommunicationError;
        }
    }
}
