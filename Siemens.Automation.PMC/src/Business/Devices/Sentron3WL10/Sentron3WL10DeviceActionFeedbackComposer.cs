/*
 * Builds the user-facing communication message for 3WL10 device actions, adding an ErrorMessage
 * text that callers set beforehand. The base composer fills text and detail first. The override
 * then appends to or replaces the detail depending on the error on the action's status. The
 * trip-test subclass applies one more rule after that.
 */
using System.Text;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10
{
    internal class Sentron3WL10DeviceActionFeedbackComposer : DeviceActionFeedbackComposer,
                                                              ISentron3WL10DeviceActionFeedbackComposer,
                                                              IDeviceActionFeedbackComposer
    {
        public Sentron3WL10DeviceActionFeedbackComposer(DeviceAction deviceAction)
            : base(deviceAction)
        {
        }

        /// <summary>
        /// Should be set before formatting; if it is null, string.Format inserts an empty string in
        /// its place.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <seealso cref="IDeviceActionFeedbackComposer.FormatCommunicationMessage"/>
        public override void FormatCommunicationMessage(out string text, out string detail)
        {
            base.FormatCommunicationMessage(out text, out detail);
            if (DeviceAction.Status.Error.Is<AccessDeniedError>())
            {
                // For access denied, the extra text is appended to the base detail.
                detail += " " + string.Format(Resource.ProgrammingSource, ErrorMessage);
            }
            else if (DeviceAction.Status.Error.Is<WriteRejectedError>())
            {
                // For a rejected write, the base detail is discarded and replaced.
                detail = string.Format(Resource.ProgrammingError, ErrorMessage);
            }
        }

        /// <summary>
        /// Only stores the text; it appears once FormatCommunicationMessage runs with a matching
        /// error.
        /// </summary>
        public void SetDeviceIsInLocalModeErrorMessage(string mode)
        {
            ErrorMessage = string.Format(
                Resource.ErrMsgDeviceIsInLocalMode_CAT_MESSAGE, mode);
        }
    }

    internal class Sentron3WL10TripTestFeedbackComposer : Sentron3WL10DeviceActionFeedbackComposer
    {
        public Sentron3WL10TripTestFeedbackComposer(DeviceAction deviceAction)
            : base(deviceAction)
        {
        }

        public override void FormatCommunicationMessage(out string text, out string detail)
        {
            base.FormatCommunicationMessage(out text, out detail);
            // For a failed command, the detail from both base levels is replaced by the
            // precondition text and ErrorMessage, each on its own line.
            if (DeviceAction.Status.Error.Is<CommandFailedError>())
            {
                var stb = new StringBuilder();

                stb.AppendLine(Resource.ErrMsgTripTestPreconditionFailed);
                stb.AppendLine(ErrorMessage);
                detail = stb.ToString();
            }
        }
    }
}
