/*
 * Validates a breaker device against the project before communication goes on, and builds the
 * communication masters the device uses. DeviceValidation first checks the route to the device: a
 * TD gateway command, nothing for OverTD400, or a BDS gateway connection test otherwise. It then
 * rejects a device in update mode and reads identification registers and IM0 data into one
 * ValidationParams record. That record drives three checks: known ETU firmware only warns, an
 * unsupported variant is an error, and a DeviceValidationQuestion compares device values with
 * project values. Depending on incompatibilities, differences and the user's answers, it either
 * cancels or writes the device values into the project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices.BDS.FlexibleAccess;
using Siemens.Automation.PMC.Business.Devices.MCCB.Action;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Profibus;
using Siemens.Automation.PMC.Protocols.Com32;
using System.Windows.Forms;
using Siemens.Automation.PMC.Runtime;
using log4net;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Devices.MCCB
{
    /// <summary>
    /// Inherits the connection life cycle from PacDeviceAction and overrides validation, IM0 access
    /// and master creation. The progress bar advances one step after reading, one after comparing,
    /// and one after applying or declining.
    /// </summary>
    public class MCCBDeviceAction : PacDeviceAction
    {
        /// <summary>
        /// Values read from the device during one validation run. ReadValidationValues fills them,
        /// CheckConfigurationDifferences compares them, and ApplyConfigurationChanges writes them
        /// to the project. The GetBestOffline methods also set VersionETU and VersionCom here as
        /// the versions to take over.
        /// </summary>
        internal class ValidationParams
        {
            /// <summary>
            /// EFB is set from EFB_AVAILABLE. MMB is set only when EFB is absent, the market value
            /// is 1, and both firmware and route versions reach 4.2.
            /// </summary>
            internal enum xFB
            {
                None = 0, EFB = 1, MMB = 2
            }

            internal int ProductRange;
            internal int FrameSize;
            internal int EtuType;
            internal int In;
            internal int Poles;
            internal int Aic;
            internal xFB xFBEfbAvailable;
            internal bool IsRcdAvailable;
            internal bool IsSeoAvailable;
            internal bool IsPidoAvailable;
            /// <summary>
            /// Module type derived from the COM module's order ID; 0 means no COM IM0 data was
            /// found, and code that reads ImDataCom checks this first.
            /// </summary>
            internal int Com;
            internal IMData ImDataETU;
            internal IMData ImDataCom;
            /// <summary>
            /// Stays null unless GetBestOfflineVersion picked a fallback from FirmwareList;
            /// ApplyConfigurationChanges then prefers it over the read ETU revision.
            /// </summary>
            internal string VersionETU;
            internal string VersionCom;
            /// <summary>
            /// Firmware of the gateway parent, recorded in DeviceValidation only for the matching
            /// PC interface.
            /// </summary>
            internal string VersionBds;
            internal string VersionTd;
            internal string VersionTd400;
        }

        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Assigned by ReadValidationValues through TryGetIm0Data from the COM IM0 property; it
        /// holds the result of that read even when no data was found.
        /// </summary>
        internal IMData ImData;

        /// <summary>
        /// Turns on device validation and configuration checks. CheckConfiguration gates the
        /// warning dialogs in DeviceValidation, and the constructor sets three communication setup
        /// steps.
        /// </summary>
        public MCCBDeviceAction(Device device, string actionText)
            : base(device, actionText)
        {
            ValidateDevice = true;
            CheckConfiguration = true;
            CommunicationSetupSteps = 3;
        }

        /// <summary>
        /// Returns true only when the device may be used with the project, possibly after its
        /// configuration has been taken over. Update mode, failed reads or an unsupported variant
        /// give false with an error. A failed gateway route or a declined dialog gives false with
        /// IsCancelled set. The order matters: the route check comes before any read, the reads
        /// come before the comparisons, and VerifyAction comes before any dialog about differences.
        /// </summary>
        public override bool DeviceValidation()
        {
            var gatewayHandle = Device.Handle.GetGatewayParent();
            var validationParams = new ValidationParams();

            // The interface string picks the route check and which gateway firmware is recorded.
            // OverTD400 does neither, so VersionTd and VersionBds stay null and no gateway
            // compatibility check runs later.
            switch (Device.Handle.Communication.PCInterface)
            {
                case "OverTD":
                    if (!TDDeviceValidation())
                    {
                        return false;
                    }
                    if (gatewayHandle != null)
                    {
                        // Used later by CheckCompatibilityTdEtu and by the 4.2 version gate in
                        // ReadValidationValues.
                        validationParams.VersionTd = gatewayHandle.Communication.Firmware;
                    }
                    break;
                case "OverTD400":
                    break;
                default:
                    if (!BDSDeviceValidation())
                    {
                        return false;
                    }
                    if (gatewayHandle != null)
                    {
                        validationParams.VersionBds = gatewayHandle.Communication.Firmware;
                    }
                    break;
            }

            // A device in update mode ends validation with an error, not a cancel, before any
            // identification register is read.
            if (IsUpdateMode())
            {
                Status.SetError<DeviceActionError.DeviceIsInUpdateModeError>();
                return false;
            }

            // False here covers both a null mandatory register value and an Aic of -1 from the
            // order ID; both are reported as a Modbus exception error.
            if (!ReadValidationValues(validationParams))
            {
                Status.SetError<DeviceActionError.ModbusExceptionError>();
                return false;
            }

            // Unknown ETU firmware only warns and validation continues. The dialog id lets the
            // user suppress the warning, and CheckConfigurationDifferences checks that same id.
            if (CheckConfiguration && !KnownETUFirmware(validationParams))
            {
                DoInMainThread(() => FeedbackHandler.Show(PMC.Properties.Resource.WarningMsgUnknownETUFirmware_CAT_MESSAGE, "",
                    PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning,
                    PmcFeedbackBoxAcceptButton.OK, DialogId.UnknownETUFirmware,
                    null));
            }

            // not supported configuration -> show error, break
            if (!IsSupportedConfiguration(validationParams))
            {
                // Unlike unknown firmware, an unsupported variant stops validation with an error.
                // The read values go to the feedback composer for the wrong-module message.
                Status.SetError<DeviceActionError.WrongHardwareConfigurationError>();
                ((IMCCBDeviceActionFeedbackComposer)FeedbackComposer).FillWrongModuleConfig(validationParams);
                return false;
            }


            // ask user
            var question = CheckConfigurationDifferences(validationParams);
            // The question is built before VerifyAction, so the comparison and its progress step
            // happen even when VerifyAction then fails.
            if (!VerifyAction(validationParams.ImDataETU.OrderID, validationParams.ImDataETU.SerialNumber))
            {
                Status.IsCancelled = true;
                return false;
            }

            var dlgResult = DialogResult.Yes;
            // Incompatibilities are shown only when configuration checking is on and the action is
            // not stopped. When Break is set, no take-over is possible, so the dialog has only OK
            // and the result is forced to Cancel.
            if (CheckConfiguration && question.IsIncompatible && !Status.IsStopped)
            {
                if (question.Break)
                {
                    DoInMainThread(() => FeedbackHandler.Show(question.GetTextIncompatible(),
                        question.GetDetailsTextIncompatible(),
                        PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK));

                    dlgResult = DialogResult.Cancel;
                }
                else
                {
                    // Otherwise the user decides: Yes goes on to the difference check, and any
                    // other answer cancels below.
                    DoInMainThread(() => { dlgResult = FeedbackHandler.Show(question.GetTextIncompatible(), question.GetDetailsTextIncompatible(),
                                                      PmcFeedbackBoxButton.YesNoDetails, PmcFeedbackBoxIcon.Warning,
                                                      PmcFeedbackBoxAcceptButton.OK, DialogId.Incompatibilities3VA,
                                                      null); });
                }
            }

            // Example: Break true sets dlgResult to Cancel, so this branch advances the progress
            // bar once and returns false with IsCancelled set.
            if (dlgResult != DialogResult.Yes)
            {
                if (ProgressBarDialog != null)
                {
                    ProgressBarDialog.PerformStep(1);
                }
                Status.IsCancelled = true;
                return false;
            }

            // Reset to Yes so that the take-over below still runs when differences are not shown.
            // With CheckConfiguration off, differences are applied without asking.
            dlgResult = DialogResult.Yes;
            if (CheckConfiguration && question.IsDifferent && !Status.IsStopped)
            {
                // When differences are not allowed, the user only sees the denial and the list of
                // differences. Validation is then cancelled without a progress step.
                if (!DeviceValidationDifferenceIsAllowed)
                {
                    DoInMainThread(() => FeedbackHandler.Show(question.GetDifferentDenialText(),
                        question.GetDifferences(),
                        PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK));
                    Status.IsCancelled = true;
                    return false;
                }

                DoInMainThread(() => { dlgResult = FeedbackHandler.Show(question.GetText(), question.GetDetailsText(),
                        PmcFeedbackBoxButton.YesNoDetails, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK); });
            }

            if (dlgResult == DialogResult.Yes)
            {
                // Only an actual difference writes the project. With Yes and no difference,
                // validation succeeds without touching parameters or raising ParameterSetChanged.
                if (question.IsDifferent)
                {
                    ApplyConfigurationChanges(validationParams);
                    Device.TriggerParameterSetChanged();
                }
            }
            else
            {
                if (ProgressBarDialog != null)
                {
                    ProgressBarDialog.PerformStep(1);
                }
                Status.IsCancelled = true;
                return false;
            }

            return true;
        }

        public override bool IsInternalNetwork()
        {
            // A device without a gateway parent counts as internal; otherwise the standard action
            // of the gateway device decides.
            return Device.Handle.GatewayParentId == default(ObjectId) || Device.Handle.GetGatewayParent().GetBody<Device>().GetStandardDeviceAction().IsInternalNetwork();
        }

        public override IMData GetDeviceIM0Data()
        {
            // Reads IM0 data from the project property holding the breaker's original IM0 data;
            // ReadValidationValues uses it as the ETU identity.
            return GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IDENT_BREAKER_IM0_DATA_ORIG"));
        }

        /// <summary>
        /// Reads the COM module's IM0 block from the device and stores the raw registers in the
        /// property. On failure it sets a Modbus error and returns without changing the property.
        /// </summary>
        internal override void UpdateFirmwareVersionAndVariant()
        {
            var textProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("COM_ACC_IM0_DATA");
            ushort[] data;
            if (!ReceiveFromDevice(new Address(textProperty), out data))
            {
                Status.SetError<DeviceActionError.ModbusExceptionError>();
                return;
            }
            textProperty.TransportValue = data;
        }

        /// <summary>
        /// True when any catalogue variant matching the six identification values lists the ETU
        /// revision string in its Versions field. That field is split at ';' and each part is
        /// trimmed before comparing, so "X; Y" yields "X" and "Y".
        /// </summary>
        private bool KnownETUFirmware(ValidationParams validationParam)
        {
            return MCCBDevice.FilterVariant(validationParam.ProductRange, validationParam.FrameSize,
                validationParam.EtuType, validationParam.In, validationParam.Poles, validationParam.Aic)
                .Any(variant => variant.Versions.Split(';').Any(version => version.Trim() == validationParam.ImDataETU.SoftwareRevision.VersionStringMajMin));
        }

        /// <summary>
        /// Turns a read code into display text through the property's drop-down list, so messages
        /// show names rather than codes. In is returned as the plain number, and an unlisted
        /// parameter name gives an empty string.
        /// </summary>
        internal string GetValueFromValidationParam(ValidationParams validationParam, string paramName)
        {
            var dropDownListName = Device.ParameterSetProperties.Get<IProperty>(paramName).DropDownListName;
            var collection = (DropDownCollection)Device.ParameterSet.DictionaryDropDown[dropDownListName];

            switch (paramName)
            {
                case "Market": return GetValueFromDDCollection(collection, validationParam.ProductRange.ToString());
                case "FrameSize": return GetValueFromDDCollection(collection, validationParam.FrameSize.ToString());
                case "EtuType": return GetValueFromDDCollection(collection, validationParam.EtuType.ToString());
                case "In": return validationParam.In.ToString();
                case "Poles": return GetValueFromDDCollection(collection, validationParam.Poles.ToString());
                case "Aic": return GetValueFromDDCollection(collection, validationParam.Aic.ToString());
                default: return "";
            }
        }

        private string GetValueFromDDCollection(DropDownCollection collection, string valueMember)
        {
            var ddItem = collection.FindItemByValueMember(valueMember);
            // An unlisted code is shown as the Unknown resource text followed by the code in
            // parentheses, for example the text plus " (7)" for code 7.
            return ddItem != null ? ddItem.Text : Siemens.Automation.PMC.Properties.Resource.Unknown + $" ({valueMember})";
        }

        /// <summary>
        /// When Com32.IsCom32Required is true for the comm server, a Com32 client is created;
        /// otherwise an in-process BDSFlexibleAccessMaster is used. Both address the device by its
        /// Modbus address.
        /// </summary>
        protected override ICommunicationMaster CreateProfibusMaster(string deviceReference, string commServerProgId, int timeout)
        {
            if (Com32.IsCom32Required(commServerProgId))
            {
                return Com32.CreatePcfgClient(typeof(BDSFlexibleAccessMasterCom32), deviceReference, commServerProgId, timeout, Device.Handle.Communication.ModbusAddress);
            }

            return new BDSFlexibleAccessMaster(deviceReference, commServerProgId, timeout)
            {
                SlaveAddress = Device.Handle.Communication.ModbusAddress
            };
        }

        /// <summary>
        /// Profibus master by device GUID, without the Com32 path; the slave address is again the
        /// device's Modbus address.
        /// </summary>
        protected override ICommunicationMaster CreateProfibusMaster(Guid deviceGuid, ProfibusConnectionType connectionType, int profibusAddress, ushort timeout)
        {
            return new BDSFlexibleAccessMaster(deviceGuid, connectionType, profibusAddress, timeout)
            {
                SlaveAddress = Device.Handle.Communication.ModbusAddress
            };
        }

        /// <summary>
        /// The passed modbusAddress is overwritten before use. It becomes the device's Modbus
        /// address, or the external identifier behind a UDC gateway. The acknowledge register comes
        /// from the delayed-acknowledge command status property.
        /// </summary>
        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, Siemens.Automation.PMC.Protocols.Modbus.IModbusTransport transport)
        {
            var registerAddress = Device.ParameterSetProperties.Get<IDeviceProperty>("DELAYED_ACKNOWLEDGE_COMMAND_STATUS_Link").RegisterAddress;
            modbusAddress = Convert.ToByte(Device.Handle.Communication.ModbusAddress);

            if (Device.Handle.IsUDCGateway)
            {
                modbusAddress = Convert.ToByte(Device.Handle.Communication.ExternalIdentifier);
            }

            return new BDSModbusTcpMaster(Convert.ToByte(modbusAddress), transport)
            {
                AcknowledgeRegisterAddress = registerAddress
            };
        }

        /// <summary>
        /// Serial counterpart without the UDC gateway case; the address is always the device's
        /// Modbus address.
        /// </summary>
        protected override ICommunicationMaster CreateSerialMaster(byte modbusAddress, Siemens.Automation.PMC.Protocols.Modbus.IModbusTransport transport)
        {
            var registerAddress = Device.ParameterSetProperties.Get<IDeviceProperty>("DELAYED_ACKNOWLEDGE_COMMAND_STATUS_Link").RegisterAddress;
            var communicationMaster = new BDSModbusSerialMaster(Convert.ToByte(Device.Handle.Communication.ModbusAddress), transport)
            {
                AcknowledgeRegisterAddress = registerAddress
            };
            return communicationMaster;
        }

        /// <summary>
        /// After the base class closes communication, the gateway is sent LeaveRemoteMode. This
        /// happens only when no problem occurred and the master use counter is exactly 1, and that
        /// gateway action skips its own device validation.
        /// </summary>
        public override void CloseCommunication()
        {
            base.CloseCommunication();

            if (!Status.IsProblematic && Device.UseMasterCounter == 1)
            {
                ExecuteGatewayCommand("LeaveRemoteMode", this, x => x.ValidateDevice = false);
            }
        }

        /// <summary>
        /// Runs a named command on the gateway parent when the gateway's parameter set defines it.
        /// It copies this action's progress-bar setting and then applies initDeviceAction. Returns
        /// the command's success, or true when there is no gateway or no such command, so a missing
        /// command never blocks validation.
        /// </summary>
        protected virtual bool ExecuteGatewayCommand(string commandName, MCCBDeviceAction deviceAction, Action<DeviceAction> initDeviceAction = null)
        {
            var gatewayHandle = Device.Handle.GetGatewayParent();

            Item item;
            if (gatewayHandle != null && gatewayHandle.TypeId.GetParameterSet().DictionaryCommands.TryGetValue(commandName, out item))
            {
                var gatewayDevice = gatewayHandle.GetBody<Device>();
                gatewayDevice.CmdDeviceAction((Command)item, x =>
                    {
                        x.DisableProgressBar = deviceAction.DisableProgressBar;
                        if (initDeviceAction != null)
                        {
                            initDeviceAction(x);
                        }
                    });

                return gatewayDevice.CmdDeviceActionSucceed;

            }

            return true;
        }

        /// <summary>
        /// RCD counts as present when the RCD_STATUS channel holds valid data, whatever its value.
        /// </summary>
        protected virtual bool IsRcdAvailable()
        {
            return IsValid("RCD_STATUS");
        }

        /// <summary>
        /// A device with interface "---" is never checked. Otherwise an update helper for the
        /// COM060 system file, built with fresh state objects, asks the device whether it is in
        /// update mode.
        /// </summary>
        protected virtual bool IsUpdateMode()
        {
            if (Device.Handle.Communication.PCInterface == "---")
            {
                return false;
            }

            var updateDevice = new UpdateSnGDeviceFirmwareZip(
                SystemFileDeviceIds.COM060, this, new MccbGlobalState(),
                new MccbFirmwareUpdateState(), new ComAccCanFwVersion(this));

            return updateDevice.IsUpdateMode();
        }

        /// <summary>
        /// Reads one property's registers, stores them as its TransportValue and returns the
        /// decoded value. On a read failure it logs and returns ReadValueDefaultValue, and the
        /// property keeps its previous transport value; callers test the result with IsNull.
        /// </summary>
        protected virtual IParameterSetItemValue ReadValue(string propertyName)
        {
            ushort[] value;
            var property = Device.ParameterSetProperties.Get<IDeviceProperty>(propertyName);

            if (!ReceiveFromDevice(property, out value))
            {
                s_Logger.InfoFormat("DeviceValidation.ReadValue: Received error, device property {0} error = {1}", property.Name, Status.Error);
                return ReadValueDefaultValue(property);
            }

            s_Logger.InfoFormat("DeviceValidation.ReadValue: {0} TransportValue={1}", propertyName, value.ToString(","));
            property.TransportValue = value;
            s_Logger.InfoFormat("DeviceValidation.ReadValue: {0} DeviceProperty.Value={1}", propertyName, property.Value.ToDisplayString());
            return property.Value;
        }

        /// <summary>
        /// Value returned after a failed read; derived classes can override it.
        /// </summary>
        protected virtual IParameterSetItemValue ReadValueDefaultValue(IDeviceProperty deviceProperty)
        {
            return new ParameterSetItemValueInstance();
        }

        /// <summary>
        /// Returns false when the property holds no IM0 data, reported as a null object; imData is
        /// assigned in both cases.
        /// </summary>
        protected virtual bool TryGetIm0Data(string im0DataName, out IMData imData)
        {
            imData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>(im0DataName));
            return !imData.IsNullObject;
        }

        /// <summary>
        /// With a gateway parent, a connection to the gateway is tried on the main thread and a
        /// failure cancels validation. Without a gateway the route is accepted.
        /// </summary>
        private bool BDSDeviceValidation()
        {
            var gatewayHandle = Device.Handle.GetGatewayParent();
            if (gatewayHandle != null)
            {
                var gatewayDevice = (Device)gatewayHandle.GetBody();

                bool connectedGateway = true;
                DoInMainThread(() => connectedGateway = ConnectToGatewayBDS(gatewayDevice));

                if (!connectedGateway)
                {
                    Status.IsCancelled = true;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Connects, reads the connected state and disconnects again, so the test leaves the
        /// gateway channel closed.
        /// </summary>
        protected virtual bool ConnectToGatewayBDS(Device gatewayDevice)
        {
            gatewayDevice.CommunicationChannel.Connect(x => x.DisableProgressBar = DisableProgressBar);

            var isConnected = gatewayDevice.CommunicationChannel.IsAConnectedChannel();

            gatewayDevice.CommunicationChannel.Disconnect();

            return isConnected;
        }

        /// <summary>
        /// For TD routes the gateway must run ActivateETU, and a failing command cancels
        /// validation. If the gateway lacks the command, ExecuteGatewayCommand returns true and
        /// validation continues.
        /// </summary>
        private bool TDDeviceValidation()
        {
            if (!ExecuteGatewayCommand("ActivateETU", this))
            {
                Status.IsCancelled = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the device values into the project on the main thread inside a
        /// SuspendParameterDependencies scope, one raw value after another. AdjustMLFB then runs on
        /// the new set before the scope ends.
        /// </summary>
        private void ApplyConfigurationChanges(ValidationParams validationParam)
        {
            DoInMainThread(() =>
            {
                using (new SuspendParameterDependencies(Device.Handle))
                {
                    Device.ParameterSetProperties.Get<IProperty>("Market").SetValueRaw(validationParam.ProductRange);
                    Device.ParameterSetProperties.Get<IProperty>("FrameSize").SetValueRaw(validationParam.FrameSize);
                    Device.ParameterSetProperties.Get<IProperty>("EtuType").SetValueRaw(validationParam.EtuType);
                    Device.ParameterSetProperties.Get<IProperty>("In").SetValueRaw(validationParam.In);
                    Device.ParameterSetProperties.Get<IProperty>("Poles").SetValueRaw(validationParam.Poles);
                    Device.ParameterSetProperties.Get<IProperty>("Aic").SetValueRaw(validationParam.Aic);
                    Device.ParameterSetProperties.Get<IProperty>("Configuration/xfb").SetValueRaw(validationParam.xFBEfbAvailable);
                    Device.ParameterSetProperties.Get<IProperty>("Configuration/Rcd").SetValueRaw(validationParam.IsRcdAvailable);
                    Device.ParameterSetProperties.Get<IProperty>("Configuration/Seo").SetValueRaw(validationParam.IsSeoAvailable);
                    Device.ParameterSetProperties.Get<IProperty>("Configuration/Pido").SetValueRaw(validationParam.IsPidoAvailable);
                    Device.ParameterSetProperties.Get<IProperty>("Configuration/Com").SetValueRaw(validationParam.Com);

                    // Firmware takes the fallback VersionETU when GetBestOfflineVersion chose one,
                    // else the read ETU revision; with no ETU IM0 data it is left as it was.
                    if (!validationParam.ImDataETU.IsNullObject)
                        Device.ParameterSetProperties.Get<IProperty>("Firmware")
                            .SetValueRaw(validationParam.VersionETU ?? validationParam.ImDataETU.SoftwareRevision.VersionStringMajMin);

                    // ImDataCom is read only when a COM module was found, which a nonzero Com
                    // marks.
                    if (validationParam.Com != 0)
                        Device.ParameterSetProperties.Get<IProperty>("FirmwareCom")
                            .SetValueRaw(validationParam.VersionCom ?? validationParam.ImDataCom.SoftwareRevision.VersionStringMajMin);
                    ((MCCBDevice)Device).AdjustMLFB();
                }
            });

            if (ProgressBarDialog != null)
            {
                ProgressBarDialog.PerformStep(1);
            }
        }

        /// <summary>
        /// Builds the question that DeviceValidation shows. Each CheckDifference compares a read
        /// value with the named project property. The MLFB reference is the first order number
        /// among the matching variants, with '*' turned into '.' for the pattern argument.
        /// </summary>
        private DeviceValidationQuestion CheckConfigurationDifferences(ValidationParams validationParam)
        {
            var versions = MCCBDevice.FilterVariant(validationParam.ProductRange, validationParam.FrameSize, validationParam.EtuType,
                    validationParam.In, validationParam.Poles, validationParam.Aic);
            var reference = MCCBDevice.GetFirstMlfb(versions);
            var question = new DeviceValidationQuestion(Device.Text, Text, Device.ParameterSetProperties);
            question.CheckDifference(reference, "MLFB", reference.Replace('*', '.'));
            question.CheckDifference(validationParam.ProductRange, "Market");
            question.CheckDifference(validationParam.FrameSize, "FrameSize");
            question.CheckDifference(validationParam.EtuType, "EtuType");
            question.CheckDifference(validationParam.In, "In");
            question.CheckDifference(validationParam.Poles, "Poles");
            question.CheckDifference(validationParam.Aic, "Aic");
            question.CheckDifference((int)validationParam.xFBEfbAvailable, "Configuration/xfb");
            question.CheckDifference(validationParam.IsRcdAvailable, "Configuration/Rcd");
            question.CheckDifference(validationParam.IsSeoAvailable, "Configuration/Seo");
            question.CheckDifference(validationParam.IsPidoAvailable, "Configuration/Pido");
            question.CheckDifference(validationParam.Com, "Configuration/Com");

            var reference2 = "";
            // When the user has suppressed the unknown-firmware dialog, a fallback firmware is not
            // compared at first; the step near the end decides it.
            var checkForUnknownFirmware = !KernelSettings.Default.DialogsToIgnore.Contains(DialogId.UnknownETUFirmware);
            var valid = MCCBDevice.IsValidVariant(validationParam.ProductRange, validationParam.FrameSize, validationParam.EtuType,
                validationParam.In, validationParam.Poles, validationParam.Aic, validationParam.ImDataETU.SoftwareRevision.VersionStringMajMin);

            // Example: an ETU revision not listed for the variant gives valid false. The best
            // listed offline version is then compared instead, as text of the form "V read
            // (Unknown => V chosen)".
            if (!valid)
            {
                reference2 = GetBestOfflineVersion(validationParam);
                if (checkForUnknownFirmware)
                {
                    question.CheckDifference(reference2, "Firmware", "");
                }
            }
            else
            {
                question.CheckDifference(validationParam.ImDataETU.SoftwareRevision.VersionStringMajMin, "Firmware", "");
            }
            if (validationParam.Com != 0)
            {
                // When the COM firmware check fails, the last entry of FirmwareComList is
                // proposed. GetBestOfflineComVersion also stores it in VersionCom, so it has to
                // run before the pattern below is built.
                if (!question.CheckFirmware(this, validationParam.ImDataCom, "FirmwareCom"))
                {
                    var reference3 = GetBestOfflineComVersion(validationParam);
                    // The project holds the version the take-over writes, so that version is
                    // what the project's value is matched against.
                    question.CheckDifference(reference3, "FirmwareCom", "^" + System.Text.RegularExpressions.Regex.Escape(validationParam.VersionCom ?? "") + "$");
                }

                // The gateway, COM and ETU compatibility check runs only with a COM module and a
                // recorded BDS gateway version.
                if (validationParam.VersionBds.IsNotNullOrEmpty())
                {
                    question.CheckCompatibilityBdsComEtu(validationParam.VersionBds, validationParam.ImDataCom.SoftwareRevision.VersionStringMajMin, validationParam.ImDataETU.SoftwareRevision.VersionStringMajMin);
                }
            }

            // The TD gateway compatibility check runs only when DeviceValidation recorded a TD
            // firmware version.
            if (validationParam.VersionTd.IsNotNullOrEmpty())
            {
                question.CheckCompatibilityTdEtu(validationParam.VersionTd, validationParam.ImDataETU.SoftwareRevision.VersionStringMajMin);
            }

            // With the dialog suppressed, the fallback firmware is added only when other
            // differences already exist. A firmware-only mismatch then raises no take-over prompt,
            // while a take-over still carries the fallback firmware.
            if (!checkForUnknownFirmware && question.IsDifferent && !string.IsNullOrEmpty(reference2))
            {
                // restore reference2
                question.CheckDifference(reference2, "Firmware", "");
            }

            if (ProgressBarDialog != null)
            {
                ProgressBarDialog.PerformStep(1);
            }

            return question;
        }

        /// <summary>
        /// Proposes the last entry of FirmwareComList, stores it in VersionCom and returns display
        /// text for the difference. Without the list it returns an empty string and VersionCom
        /// stays null.
        /// </summary>
        private string GetBestOfflineComVersion(ValidationParams validationParam)
        {
            string result = "";
            Item item;
            if (Device.ParameterSet.DictionaryDropDown.TryGetValue("FirmwareComList", out item))
            {
                var collection = (DropDownCollection)item;

                // take last version
                var lastItem = (DropDownListItem)collection.Items[collection.Items.Count - 1];
                result = string.Format("V {0} ({2} => V {1})", validationParam.ImDataCom.SoftwareRevision.VersionStringMajMin, lastItem.ValueMember, Siemens.Automation.PMC.Properties.Resource.Unknown);
                validationParam.VersionCom = lastItem.ValueMember;
            }
            return result;
        }

        /// <summary>
        /// Collects every version listed for variants matching the six values, without duplicates.
        /// It then walks FirmwareList from its last entry down and proposes the first entry found
        /// in that set, storing it in VersionETU. Example: entries A, B, C with only A and B in the
        /// set give B. Returns an empty string when nothing matches or the list is missing.
        /// </summary>
        private string GetBestOfflineVersion(ValidationParams validationParam)
        {
            Item item;
            if (Device.ParameterSet.DictionaryDropDown.TryGetValue("FirmwareList", out item))
            {
                var collection = (DropDownCollection)item;

                var fwVersionList = MCCBDevice.FilterVersions(validationParam.ProductRange, validationParam.FrameSize,
                    validationParam.EtuType, validationParam.In, validationParam.Poles, validationParam.Aic);
                var versions = new List<string>();
                fwVersionList.ForEach(x => x.ForEach(str => { if (!versions.Contains(str)) { versions.Add(str); } }));

                // downwards from last known version
                for (int i = collection.Items.Count - 1; i >= 0; i--)
                {
                    if (versions.Contains(((DropDownListItem)collection.Items[i]).ValueMember))
                    {
                        // found
                        var listItem = (DropDownListItem)collection.Items[i];
                        string result = string.Format("V {0} ({2} => V {1})", validationParam.ImDataETU.SoftwareRevision.VersionStringMajMin, listItem.ValueMember, Siemens.Automation.PMC.Properties.Resource.Unknown);
                        validationParam.VersionETU = listItem.ValueMember;
                        return result;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Uses the same six values as KnownETUFirmware but no firmware version, so any firmware
        /// passes this check.
        /// </summary>
        private bool IsSupportedConfiguration(ValidationParams validationParam)
        {
            return MCCBDevice.IsValidVariant(validationParam.ProductRange, validationParam.FrameSize, validationParam.EtuType,
                validationParam.In, validationParam.Poles, validationParam.Aic);
        }

        /// <summary>
        /// Reads the identification registers in a fixed order and fills validationParams. It
        /// returns false at the first null read of frame, ETU type, rated current, poles or EFB
        /// availability, or when the order ID yields no Aic. A null market read is tolerated:
        /// ProductRange becomes 0 and the RCD, SEO and MMB checks are skipped.
        /// </summary>
        private bool ReadValidationValues(ValidationParams validationParams)
        {
            // Market is kept as the raw value: the value 1 rules out RCD and allows the MMB check
            // later.
            var value = ReadValue("IDENT_BREAKER_MARKET");

            var value2 = ReadValue("IDENT_BREAKER_FRAME");
            if (value2.IsNull)
            {
                return false;
            }
            validationParams.FrameSize = value2.ToInt();

            value2 = ReadValue("IDENT_ETU_TYPE");
            if (value2.IsNull)
            {
                return false;
            }
            validationParams.EtuType = value2.ToInt();

            value2 = ReadValue("IDENT_BREAKER_I_RATED_CURRENT");
            if (value2.IsNull)
            {
                return false;
            }
            validationParams.In = value2.ToInt();

            value2 = ReadValue("IDENT_BREAKER_POLES");
            if (value2.IsNull)
            {
                return false;
            }
            validationParams.Poles = value2.ToInt();

            var imDataETU = GetDeviceIM0Data();
            // The product range comes from the first 12 characters of the ETU order ID; the market
            // register only decides whether it is 0.
            validationParams.ProductRange = value.IsNull ? 0 : MCCBDevice.GetProductRangeFromMlfb(imDataETU.OrderID.Substring(0, 12));
            validationParams.Aic = MCCBDevice.GetAicFromMlfb(imDataETU.OrderID);
            // -1 means the order ID gives no Aic, and the read fails.
            if (validationParams.Aic == -1)
            {
                return false;
            }

            // RCD counts only when the market value is readable and not 1 and the RCD_STATUS
            // channel holds valid data.
            validationParams.IsRcdAvailable = !value.IsNull && value.ToInt() != 1 && IsRcdAvailable();
            validationParams.IsSeoAvailable = !value.IsNull && IsSeoAvailable();
            // PIDO is checked whatever the market value.
            validationParams.IsPidoAvailable = IsPidoAvailable();

            // The COM module is optional. If it is absent, Com stays 0 and ImDataCom stays unset.
            // Later code reads ImDataCom only when Com is not 0.
            if (TryGetIm0Data("COM_ACC_IM0_DATA", out ImData))
            {
                validationParams.ImDataCom = ImData;
                validationParams.Com = MCCBDevice.GetComTypeFromComMlfb(ImData.OrderID);
            }

            validationParams.ImDataETU = imDataETU;

            value2 = ReadValue("EFB_AVAILABLE");
            if (value2.IsNull)
            {
                return false;
            }
            // EFB is decided first; MMB is considered below only when EFB is absent.
            validationParams.xFBEfbAvailable = value2.ToBool()
                ? ValidationParams.xFB.EFB
                : ValidationParams.xFB.None;

            // The MMB check needs ETU firmware of at least 4.2, compared as Function then
            // Revision. Function 4 with Revision 1 skips it; 4 with 2, or 5 with 0, enters it.
            if (validationParams.ImDataETU.SoftwareRevision.Function > 4 ||
                (validationParams.ImDataETU.SoftwareRevision.Function == 4 && validationParams.ImDataETU.SoftwareRevision.Revision >= 2))
            {
                // The route must reach 4.2 too. That means the TD gateway version when known (true
                // when unknown), always true for OverTD400, and never for "---". Otherwise the COM
                // module version (or no COM module) decides, together with the BDS gateway version
                // when one was recorded.
                var minimalBdsVersion = false;
                if (Device.Handle.Communication.PCInterface == "OverTD")
                {
                    if (validationParams.VersionTd == null)
                    {
                        minimalBdsVersion = true;
                    }
                    else
                    {
                        // read FW from gateway and check
                        int[] bdsSplit = validationParams.VersionTd.Split('.').Select(x => int.Parse(x)).ToArray();
                        // Example: "4.2.1" splits into 4, 2, 1 and passes, while "4.1" gives 4, 1
                        // and fails.
                        minimalBdsVersion = bdsSplit[0] > 4 || (bdsSplit[0] == 4 && bdsSplit[1] >= 2);
                    }
                }
                else if (Device.Handle.Communication.PCInterface == "OverTD400")
                {
                    minimalBdsVersion = true;
                }
                else if (Device.Handle.Communication.PCInterface != "---")
                {
                    minimalBdsVersion = validationParams.Com == 0 ||
                                      (validationParams.ImDataCom.SoftwareRevision.Function > 4) ||
                                      (validationParams.ImDataCom.SoftwareRevision.Function == 4 && validationParams.ImDataCom.SoftwareRevision.Revision >= 2);
                    // VersionBds is only set in DeviceValidation when a gateway parent exists and
                    // the interface is not OverTD or OverTD400. Without a gateway it stays null
                    // and no gateway version is checked.
                    if (validationParams.VersionBds.IsNotNullOrEmpty())
                    {
                        var bdsSplit = validationParams.VersionBds.Split('.').Select(x => int.Parse(x)).ToArray();
                        // The &= keeps a failed COM check failed, whatever the gateway version.
                        minimalBdsVersion &= bdsSplit[0] > 4 || (bdsSplit[0] == 4 && bdsSplit[1] >= 2);
                    }
                }

                if (minimalBdsVersion)
                {
                    // check MMB!
                    if (validationParams.xFBEfbAvailable == ValidationParams.xFB.None &&
                        !value.IsNull && value.ToInt() == 1)
                    {
                        // An unreadable AFB_AVAILABLE leaves xFB at None rather than failing
                        // validation.
                        value2 = ReadValue("AFB_AVAILABLE");
                        if (!value2.IsNull)
                        {
                            validationParams.xFBEfbAvailable = value2.ToBool()
                                ? ValidationParams.xFB.MMB
                                : ValidationParams.xFB.None;
                        }
                    }
                }
            }

            // Reached only on success, so a failed read gives no progress step here.
            if (ProgressBarDialog != null)
            {
                ProgressBarDialog.PerformStep(1);
            }

            return true;
        }

        /// <summary>
        /// PIDO needs valid data on PIDO_AVAILABLE_Link with a value away from zero; over TD it is
        /// never reported.
        /// </summary>
        private bool IsPidoAvailable()
        {
            if (Device.Handle.Communication.PCInterface == "OverTD")
            {
                return false;
            }
            return IsValidValue("PIDO_AVAILABLE_Link");
        }

        /// <summary>
        /// SEO is reported when the SEO_STATE channel holds valid data, whatever its value, except
        /// over TD.
        /// </summary>
        private bool IsSeoAvailable()
        {
            if (Device.Handle.Communication.PCInterface == "OverTD")
            {
                return false;
            }
            if (Device.ParameterSetChannels.Get<IRuntimeInfo>("SEO_STATE").GetChannelValue().DataTransfer != DataTransfer.ValidData)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks only that the channel holds valid data, not what the value is.
        /// </summary>
        private bool IsValid(string name)
        {
            var channelEventArgs = Device.ParameterSetChannels.Get<IRuntimeInfo>(name).GetChannelValue();
            if (channelEventArgs.DataTransfer == DataTransfer.ValidData)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Valid data with a magnitude above 0.00001 counts as set, so values within 0.00001 of
        /// zero count as unset.
        /// </summary>
        private bool IsValidValue(string name)
        {
            var channelEventArgs = Device.ParameterSetChannels.Get<IRuntimeInfo>(name).GetChannelValue();
            return channelEventArgs.DataTransfer == DataTransfer.ValidData && Math.Abs(channelEventArgs.Value) > 0.00001;
        }
    }
}
