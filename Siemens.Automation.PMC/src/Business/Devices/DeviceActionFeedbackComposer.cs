/*
 * Builds the user-facing texts that report the outcome of a device action and shows them in a
 * warning feedback box. Each resource template first goes through FormatNewline, which fills the
 * {DeviceName} placeholder with the device text, and then through string.Format for the numbered
 * arguments. FormatCommunicationMessage picks a headline from the action status. For cancelled,
 * stopped or successful actions it takes the detail from CommunicationMessageDetails, which
 * describes the connection according to the action's interface kind. The ShowCommunicationError
 * overloads return early when DisableCommunicationError is set and otherwise open the box. The
 * parameterless overload calls DoRetry on the action when the user answers Retry.
 */
using log4net;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Profibus;
using Siemens.Automation.PMC.Utils;
using System;
using System.Text;

namespace Siemens.Automation.PMC.Business.Devices
{
     /// <summary>
     /// All message members are expression-bodied, so each access reads the action's current state
     /// rather than a value captured at construction.
     /// </summary>
     public class DeviceActionFeedbackComposer : IDeviceActionFeedbackComposer
    {
        protected static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Dereferences EthernetInterface without a null check; CommunicationMessageDetails only
        /// reads it after testing the interface for null. The arguments fill {0} to {4} as host
        /// address, port, subnet mask, gateway and protocol.
        /// </summary>
        protected virtual string GetTcpCommunicationErrorText => string.Format(FormatNewline(Siemens.Automation.PMC.Properties.Resource.DetailsCommunicationTypeTCP_CAT_MESSAGEDETAILS), DeviceAction.EthernetInterface.HostAddress.ToStorageString(), DeviceAction.EthernetInterface.Port, DeviceAction.EthernetInterface.SubnetMask, DeviceAction.EthernetInterface.Gateway, DeviceAction.EthernetInterface.Protocol.ToDisplayString());
        /// <summary>
        /// Same arguments as the TCP text above, plus the interface's DeviceName as {5}.
        /// </summary>
        protected virtual string GetTcpCommunicationErrorIpDiffText => string.Format(FormatNewline(Siemens.Automation.PMC.Properties.Resource.DetailsCommunicationTypeTCP_IpDiff_CAT_MESSAGEDETAILS), DeviceAction.EthernetInterface.HostAddress.ToStorageString(), DeviceAction.EthernetInterface.Port, DeviceAction.EthernetInterface.SubnetMask, DeviceAction.EthernetInterface.Gateway, DeviceAction.EthernetInterface.Protocol.ToDisplayString(), DeviceAction.EthernetInterface.DeviceName);

        /// <summary>
        /// The action is not checked for null, and every other member dereferences it.
        /// </summary>
        public DeviceActionFeedbackComposer(DeviceAction deviceAction)
        {
            DeviceAction = deviceAction;
        }

        public DeviceAction DeviceAction { get; private set; }
        /// <summary>
        /// Buttons used by the parameterless ShowCommunicationError; assign them before calling it,
        /// or the enum's default value is used.
        /// </summary>
        public PmcFeedbackBoxButton ButtonsOfShowCommunicationError { get; set; }
        public string ActionCannotProcess => string.Format(FormatNewline(Siemens.Automation.PMC.Properties.Resource.ErrorMsgActionCannotProcess_CAT_MESSAGE), DeviceAction.Text);
        public string ActionProcessing => string.Format(FormatNewline(Siemens.Automation.PMC.Properties.Resource.InfoActionProcessing), DeviceAction.Text);
        private string ActionSuccessFull => string.Format(FormatNewline(Siemens.Automation.PMC.Properties.Resource.InfoActionSuccessFull), DeviceAction.Text);
        /// <summary>
        /// The device text fills {0} and the already formatted ActionCannotProcess fills {1}, so
        /// the {DeviceName} replacement runs on both templates.
        /// </summary>
        private string GetIsStoppedMessage() => string.Format(FormatNewline(Siemens.Automation.PMC.Properties.Resource.ErrorMsgStoppedByUser_CAT_MESSAGE), DeviceAction.Device.Text, ActionCannotProcess);
        private string GetIsCancelledMessage() => string.Format(FormatNewline(Siemens.Automation.PMC.Properties.Resource.ErrorMsgCanceledByUser_CAT_MESSAGE), DeviceAction.Device.Text, ActionCannotProcess);

        /// <summary>
        /// Returns null when no branch produces text: Ethernet or serial without an interface
        /// object, Step7 or S7Dos error types not listed, and any other interface kind.
        /// </summary>
        public string CommunicationMessageDetails()
        {
            // Fallback error for when Master is not an IProfibusMaster: Step7 then reports
            // NoConnection, and S7Dos reports the access point description.
            ProfibusError profibusError = new ProfibusError()
            {
                CommunicationError = ProfibusCommunicationErrorType.NoConnection,
                ErrorType = ProfibusErrorType.CommunicationError,
                ErrorCode = ""
            };
            switch (DeviceAction.ComInterfaceEnum)
            {
                case ComInterfaceEnum.Undefined:
                    return FormatNewline(Siemens.Automation.PMC.Properties.Resource.DetailsCommunicationTypeUndefined_CAT_MESSAGEDETAILS);

                case ComInterfaceEnum.Ethernet:
                    if (DeviceAction.EthernetInterface != null)
                    {
                        return GetTcpCommunicationErrorText;
                    }

                    break;

                case ComInterfaceEnum.SerialRS485:
                    if (DeviceAction.RSxxxInterface != null)
                    {
                        if (DeviceAction.RSxxxInterface.ComPort != null)
                        {
                            // With a COM port set, the "COM" property value is matched against the
                            // "CONFIG Communication module" dropdown to name the module; if no
                            // item matches, the module name is empty.
                            var property = DeviceAction.Device.ParameterSetProperties.Get<Business.Properties.IProperty>("COM");

                            if (property != null)
                            {
                                var item = ((Properties.DropDownCollection)DeviceAction.Device.ParameterSet.DictionaryDropDown["CONFIG Communication module"]).FindItemByValueMember(property.Value.ToString());
                                var cmText = item != null ? item.DisplayMember : "";
                                return string.Format(FormatNewline(Siemens.Automation.PMC.Properties.Resource.DetailsCommunicationTypeSerialInclCommMod_CAT_MESSAGEDETAILS),
                                cmText, DeviceAction.RSxxxInterface.ComPort, DeviceAction.RSxxxInterface.Address, DeviceAction.RSxxxInterface.BaudRate.ToDisplayString(), DeviceAction.RSxxxInterface.Format.ToDisplayString(), DeviceAction.RSxxxInterface.Protocol.ToDisplayString());
                            }
                            return string.Format(FormatNewline(Siemens.Automation.PMC.Properties.Resource.DetailsCommunicationTypeSerial_CAT_MESSAGEDETAILS),
                               DeviceAction.RSxxxInterface.ComPort, DeviceAction.RSxxxInterface.Address, DeviceAction.RSxxxInterface.BaudRate.ToDisplayString(), DeviceAction.RSxxxInterface.Format.ToDisplayString(), DeviceAction.RSxxxInterface.Protocol.ToDisplayString());
                        }
                        // A null ComPort means the serial line is reached through a gateway. The
                        // text lists the gateway's Ethernet settings first, then the serial
                        // address, baud rate, format and protocol.
                        return string.Format(FormatNewline(Siemens.Automation.PMC.Properties.Resource.DetailsCommunicationTypeGateway_CAT_MESSAGEDETAILS), DeviceAction.RSxxxInterface.GatewayInterface.DeviceName,
                            DeviceAction.RSxxxInterface.GatewayInterface.HostAddress.ToStorageString(), DeviceAction.RSxxxInterface.GatewayPort, DeviceAction.RSxxxInterface.GatewayInterface.SubnetMask, DeviceAction.RSxxxInterface.GatewayInterface.Gateway, DeviceAction.RSxxxInterface.GatewayInterface.Protocol.ToDisplayString(),
                            DeviceAction.RSxxxInterface.Address, DeviceAction.RSxxxInterface.BaudRate.ToDisplayString(), DeviceAction.RSxxxInterface.Format.ToDisplayString(), DeviceAction.RSxxxInterface.Protocol.ToDisplayString()
                            );
                    }
                    break;

                case ComInterfaceEnum.Step7:
                    var profibusMaster = DeviceAction.Master as IProfibusMaster;
                    if (profibusMaster != null)
                    {
                        profibusError = profibusMaster.LastError;
                    }
                    switch (profibusError.ErrorType)
                    {
                        case ProfibusErrorType.ApiFailed:
                            return Siemens.Automation.PMC.Properties.Resource.ErrorMsgStep7ApiFailed_CAT_MESSAGE;
                        case ProfibusErrorType.CommunicationError:
                            string result = "";
                            // Only NoConnection and Timeout get a headline; other kinds leave
                            // result empty, so the text starts with the newline below.
                            switch (profibusError.CommunicationError)
                            {
                                case ProfibusCommunicationErrorType.NoConnection:
                                    result = Siemens.Automation.PMC.Properties.Resource.ErrorMsgStep7NoConnection_CAT_MESSAGE;
                                    break;
                                case ProfibusCommunicationErrorType.Timeout:
                                    result = Siemens.Automation.PMC.Properties.Resource.ErrorMsgStep7Timeout_CAT_MESSAGE;
                                    break;
                            }
                            // The FDT line names the enum member, for example "Timeout". The Step7
                            // templates skip FormatNewline, so {DeviceName} is not replaced in
                            // them.
                            result = result + "\n" + string.Format(Siemens.Automation.PMC.Properties.Resource.ErrorMsgStep7FdtError_CAT_MESSAGE, Enum.GetName(typeof(ProfibusCommunicationErrorType), profibusError.CommunicationError));
                            return result;
                        case ProfibusErrorType.ErrorCode:
                            return string.Format(Siemens.Automation.PMC.Properties.Resource.ErrorMsgStep7ErrorCode_CAT_MESSAGE, profibusError.ErrorCode);
                        case ProfibusErrorType.InitError:
                            return Siemens.Automation.PMC.Properties.Resource.ErrorMsgStep7InitError_CAT_MESSAGE;
                    }
                    break;

                case ComInterfaceEnum.S7Dos:
                    profibusMaster = DeviceAction.Master as IProfibusMaster;
                    if (profibusMaster != null)
                    {
                        profibusError = profibusMaster.LastError;
                    }
                    // Communication and init errors describe the current S7DOS access point.
                    // ApiFailed reaches the break and yields null.
                    switch (profibusError.ErrorType)
                    {
                        case ProfibusErrorType.CommunicationError:
                        case ProfibusErrorType.InitError:
                            return GetS7DosCommunicationProperties();
                        case ProfibusErrorType.ErrorCode:
                            return string.Format(Siemens.Automation.PMC.Properties.Resource.ErrorMsgProfibusDptErrorCode_CAT_MESSAGE, profibusError.ErrorCode);
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// Undefined and serial interfaces both return the undefined-interface text. Ethernet with
        /// an interface returns the TCP settings with wrongInterfaceName as {5}; everything else
        /// returns null.
        /// </summary>
        public string NotSupportedCommunicationMessageDetails(string wrongInterfaceName)
        {
            switch (DeviceAction.ComInterfaceEnum)
            {
                case ComInterfaceEnum.Undefined:
                case ComInterfaceEnum.SerialRS485:
                    return FormatNewline(Siemens.Automation.PMC.Properties.Resource.DetailsCommunicationTypeUndefined_CAT_MESSAGEDETAILS);

                case ComInterfaceEnum.Ethernet:
                    if (DeviceAction.EthernetInterface != null)
                    {
                        return string.Format(FormatNewline(Siemens.Automation.PMC.Properties.Resource.ErrorMsgDetailsCommunicationTypeTCP_NotSupported_CAT_MESSAGEDETAILS), DeviceAction.EthernetInterface.HostAddress.ToStorageString(), DeviceAction.EthernetInterface.Port, DeviceAction.EthernetInterface.SubnetMask, DeviceAction.EthernetInterface.Gateway, DeviceAction.EthernetInterface.Protocol.ToDisplayString(), wrongInterfaceName);
                    }
                    break;

                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// The literal {DeviceName} is replaced before any string.Format. For example,
        /// "{DeviceName}: {0}" with device text "PAC1" becomes "PAC1: {0}". Without a device the
        /// placeholder stays unchanged. When newLine is true, Environment.NewLine is prepended.
        /// </summary>
        public string FormatNewline(string text, bool newLine = false)
        {
            if (DeviceAction.Device != null)
            {
                text = text.Replace("{DeviceName}", DeviceAction.Device.Text);
            }
            if (newLine)
            {
                text = Environment.NewLine + text;
            }

            return text;
        }

        /// <summary>
        /// Cancelled is tested before stopped, so a status with both flags gets the cancelled
        /// message. Other problems take text and detail from Status.Error, and success also appends
        /// the connection details.
        /// </summary>
        public virtual void FormatCommunicationMessage(out string text, out string detail)
        {
            if (DeviceAction.Status.IsProblematic)
            {
                if (DeviceAction.Status.IsCancelled)
                {
                    text = GetIsCancelledMessage();
                    detail = CommunicationMessageDetails();
                }
                else if (DeviceAction.Status.IsStopped)
                {
                    text = GetIsStoppedMessage();
                    detail = CommunicationMessageDetails();
                }
                else
                {
                    text = DeviceAction.Status.Error.Text;
                    detail = DeviceAction.Status.Error.Details;
                }
            }
            else
            {
                text = ActionSuccessFull;
                detail = CommunicationMessageDetails();
            }
        }

        /// <summary>
        /// Produces two lines: the current access point, then the interface parameters for that
        /// access point. AppendLine leaves a trailing newline.
        /// </summary>
        public string GetS7DosCommunicationProperties()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(
                string.Format(Siemens.Automation.PMC.Properties.Resource.MsgAccessPoint,
                    Automation.PMC.S7DosApi.S7PGPCInterface.GetCurrentAccessPoint()));
            stringBuilder.AppendLine(
                string.Format(Siemens.Automation.PMC.Properties.Resource.MsgS7dosInterfaceParameters,
                    Automation.PMC.S7DosApi.S7PGPCInterface.GetCurrentComInterface(Automation.PMC.S7DosApi.S7PGPCInterface.GetCurrentAccessPoint())));

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Hook for derived composers; this base version returns the given text unchanged.
        /// </summary>
        public virtual string GetWrongOnlineConfig(string defaultText)
        {
            return defaultText;
        }

        /// <summary>
        /// Keeps the headline from FormatCommunicationMessage but replaces the detail with the
        /// write-protection notice and Item2 of GetWriteProtectedInputs. The dialog result is not
        /// used.
        /// </summary>
        public virtual void ShowWriteProtectionError()
        {
            FormatCommunicationMessage(out string text, out string detail);
            detail = string.Format("{0}\n{1}", Siemens.Automation.PMC.Properties.Resource.ErrorMsgWriteProtectedInputs, DeviceAction.GetWriteProtectedInputs().Item2);
            ShowCommunicationError(text, detail, PmcFeedbackBoxButton.OnlineWizardOKDetails);
        }

        public virtual void ShowCommunicationError()
        {
            if (DeviceAction.DisableCommunicationError)
            {
                return;
            }
            // Only Retry triggers DoRetry; any other answer ends the call.
            if (ShowCommunicationError(ButtonsOfShowCommunicationError) == System.Windows.Forms.DialogResult.Retry)
            {
                DeviceAction.DoRetry();
            }
        }

        /// <summary>
        /// When suppressed, this returns OK without showing anything, so callers see an accepted
        /// box.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowCommunicationError(string text, string details, PmcFeedbackBoxButton buttons)
        {
            if (DeviceAction.DisableCommunicationError)
            {
                return System.Windows.Forms.DialogResult.OK;
            }
            if (DeviceAction.ProgressBarDialog != null)
            {
                // Opacity zero hides the progress dialog; the change goes through Invoke onto the
                // dialog's own thread, and nothing here restores the opacity.
                DeviceAction.ProgressBarDialog.Invoke((() => { DeviceAction.ProgressBarDialog.Opacity = 0d; }));
            }
            // The box always uses the Warning icon, OK as accept button and DialogId.Undefined,
            // owned by the device handle.
            return Utils.FeedbackHandler.Show(text, details, buttons, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, DialogId.Undefined, DeviceAction.Device.Handle);
        }

        public System.Windows.Forms.DialogResult ShowCommunicationError(PmcFeedbackBoxButton buttons)
        {
            if (DeviceAction.DisableCommunicationError)
            {
                return System.Windows.Forms.DialogResult.OK;
            }
            // The text is formatted from the status at call time and then passed to the
            // three-argument overload.
            FormatCommunicationMessage(out string text, out string details);
            return ShowCommunicationError(text, details, buttons);
        }
    }
}
