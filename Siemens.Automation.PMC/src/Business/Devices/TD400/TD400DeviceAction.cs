/*
 * Base action for TD400 devices. It validates the connected device and gives subclasses helpers.
 * DeviceValidation runs in order a Modbus read of the device name, the firmware check, the
 * order-number check against the variant list, the factory-passkey check and the user's
 * confirmation on the main thread, and stops at the first failure. Helpers read the ETU power and
 * 3VA connection channels, switch the ETU on with a device command and read the passkey from the
 * device.
 */
using System.Reflection;
using System.Threading;
using log4net;
using Siemens.Automation.PMC.Business.Devices.TD400.Action;
using Siemens.Automation.PMC.Business.Devices.TD400.Action._Helper;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.TD400
{
    public class TD400DeviceAction : PacDeviceAction
    {
        /// <summary>
        /// Built for the TD400 firmware id; this class uses it only to ask whether the device is in
        /// update mode.
        /// </summary>
        private readonly UpdateSnGDeviceFirmwareZip m_Updater;
        public IMData ImData
        {
            get { return m_ImData; }
        }
        /// <summary>
        /// False here; subclasses such as DownloadConfiguration set it to turn on the
        /// factory-passkey check.
        /// </summary>
        protected bool IsDefaultPasskeyChangeRequired { get; set; }

        /// <summary>
        /// Starts as the null object and is filled by CheckImData.
        /// </summary>
        protected IMData m_ImData = IMData.NullData;
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TD400DeviceAction(Device device, string actionText) : base(device, actionText)
        {
            IsDefaultPasskeyChangeRequired = false;
            m_Updater = new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.TD400, this, new TD400GlobalState(), new TD400FirmwareUpdateState(), new TD400FwVersion(this));
        }

        public override bool DeviceValidation()
        {
            if (!CheckDeviceIdentification())
            {
                Status.SetError<DeviceActionError.DeviceChangedError>();
                return false;
            }

            var validationQuestion = new ProfinetModuleCapableDeviceValidationQuestion(Device.Text, Text, Device.ParameterSetProperties, null);
            IMData imData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("TD_IM0_DATA"));
            // The version is function and revision joined by a dot: function 2 and revision 1 give
            // "2.1".
            string version = imData.SoftwareRevision.Function + "." + imData.SoftwareRevision.Revision;

            if (!CheckFirmware(version, validationQuestion))
            {
                return false;
            }

            if (!CheckImData())
            {
                return false;
            }

            if (!CheckDefaultPasskeyChangeIsRequired())
            {
                FeedbackHandler.Show(Resource.ErrorMsgPasskey, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                // The passkey message has already been shown here, and the action is marked quiet
                // before failing.
                IsQuiet = true;
                return false;
            }

            bool askForConfigUpdate = true;
            // The confirmation is asked on the main thread, and its answer comes back through the
            // captured local, which stays true unless the delegate sets it.
            DoInMainThread(delegate
            {
                askForConfigUpdate = AskForConfigUpdate(validationQuestion, null, m_ImData);
            });
            if (!askForConfigUpdate)
            {
                return false;
            }

            return true;
        }

        protected bool CheckDeviceIdentification()
        {
            // A read that does not finish counts as a different device, just as a wrong name does.
            IModbusResponseWithData<ushort[]> response = Master.ReadHoldingRegisters(Device.ParameterSetProperties.Get<IDeviceProperty>("DeviceName"));
            // The device name is decoded from the registers with the reverse text conversion, and
            // only its first five characters are compared. Shorter text is padded with spaces
            // first, so it never matches.
            if (response.CallState != CallStateEnum.Finished || TransportValueConverter.TransportValueToTextReverse(response.Result, 4).PadRight(5).Substring(0, 5) != "TD400")
            {
                return false;
            }
            return true;
        }

        internal override void UpdateFirmwareVersionAndVariant()
        {
            // With this toggle on, the Firmware property keeps whatever value it already had.
            if (FeatureToggle.SkipFWCheck.IsActive)
            {
                return;
            }
            IDeviceProperty firmwareAndOrderIdProperty;

            firmwareAndOrderIdProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("TD_IM0_DATA");
            ushort[] result;
            if (!ReceiveFromDevice(new Address(firmwareAndOrderIdProperty), out result))
            {
                Status.SetError<DeviceActionError.ModbusExceptionError>();
                return;
            }

            // The registers are stored in the property before GetIM0Data decodes it, so the
            // Firmware value comes from this read.
            firmwareAndOrderIdProperty.TransportValue = result;

            IMData imData = GetIM0Data(firmwareAndOrderIdProperty);

            Device.ParameterSetProperties.Get<IProperty>("Firmware").SetValue(imData.SoftwareRevision.VersionStringMajMin);
        }

        protected bool MCCBBreakerConnected()
        {
            // The parent channel is read once and passed to UpdateData, so the sub-channel below
            // decodes from this fresh value through LastValueEventArgs.
            var parameterChannelEtuConnectionState = Device.ParameterSetChannels.Get<IRuntimeInfo>("TD400_ETU_CONNECTION_STATE");
            var eventArgsEtuConnectionState = parameterChannelEtuConnectionState.GetChannelValue();
            parameterChannelEtuConnectionState.UpdateData(eventArgsEtuConnectionState);

            var connection3VA = Device.ParameterSetChannels.Get<IRuntimeInfo>("TD400_ETU_CONNECTION_STATE/3VA_CONNECTION_STATE").ToOnlineValue(parameterChannelEtuConnectionState.LastValueEventArgs, RuntimeDisplayValue.RawValue);

            // Only the raw value "1" returns true; any other value counts as not connected.
            if (connection3VA == "1")
            {
                return true;
            }

            return false;
        }

        protected bool ActivateEtu()
        {
            var parameterChannelEtuActivation = Device.ParameterSetChannels.Get<IRuntimeInfo>("TD400_ETU_POWER_STATE");
            var eventArgsEtuActivation = parameterChannelEtuActivation.GetChannelValue();
            parameterChannelEtuActivation.UpdateData(eventArgsEtuActivation);

            var enable = Device.ParameterSetChannels.Get<IRuntimeInfo>("TD400_ETU_POWER_STATE/Enable").ToOnlineValue(parameterChannelEtuActivation.LastValueEventArgs, RuntimeDisplayValue.RawValue);

            // Only a raw "0" starts activation; any other value is taken as already powered.
            if (enable == "0")
            {
                Item item;
                // Without an ActivateETU command nothing is sent, but the wait below still runs
                // and the method returns true.
                if (Device.GetParameterSet().DictionaryCommands.TryGetValue("ActivateETU", out item))
                {
                    Device.CmdDeviceAction((Command)item, x =>
                    {
                        x.DisableProgressBar = true;
                    });

                    if (!Device.CmdDeviceActionSucceed)
                    {
                        Status.SetError<DeviceActionError.ModbusExceptionError>();
                        return false;
                    }
                }

                // Blocks the calling thread for three seconds after activation before the caller
                // goes on.
                Thread.Sleep(3000);
            }
            return true;
        }

        protected virtual bool RecoverFromUpdateMode()
        {
            // Returns false while the device is in update mode and true otherwise; nothing here
            // takes the device out of update mode.
            if (m_Updater.IsUpdateMode())
            {
                return false;
            }
            return true;
        }

        protected virtual bool CheckFirmware(DeviceValidationQuestion question)
        {
            // Checks against m_ImData, which holds real data only after CheckImData has run.
            return question.CheckFirmware(this, m_ImData, "Firmware");
        }

        protected bool CheckImData()
        {
            m_ImData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("TD_IM0_DATA"));
            // A null I&M0 result fails validation without setting an error status.
            if(m_ImData.IsNullObject)
            {
                return false;
            }

            ProgressBarDialog.PerformStep(1.0);
            Item item;
            // Without a VariantList drop-down the order number is not checked.
            if (Device.ParameterSet.DictionaryDropDown.TryGetValue("VariantList", out item))
            {
                if (((DropDownCollection)item).FindItemByValueMember(m_ImData.OrderID) == null)
                {
                    s_Logger.ErrorFormat("Unknown MLFB number: {0}", m_ImData.OrderID);
                    Status.SetError<DeviceActionError.UnknownMlfbError>();
                    return false;
                }
            }
            return true;
        }

        public override PasswordValidationResult PasskeyValidation(string currentPasskey, int count = 0)
        {
            // The passkey is read from the device on every call; a failed read gives an empty
            // string and sets CommandFailedError.
            if(GetPresentPasskey() == currentPasskey)
            {
                return PasswordValidationResult.Valid;
            }
            else
            {
                return PasswordValidationResult.Invalid;
            }
        }

        public string GetPresentPasskey()
        {
            string presentPasskey = string.Empty;
            IDeviceProperty passkey = Device.ParameterSetProperties.Get<IDeviceProperty>("PassKey");
            if (!ReceiveFromDevice(passkey, out ushort[] transportValue))
            {
                Status.SetError<DeviceActionError.CommandFailedError>();
                return presentPasskey;
            }

            passkey.TransportValue = transportValue;
            presentPasskey = passkey.Value.ToString();
            // Shorter values are left-padded with zeros to six characters, so "4321" becomes
            // "004321"; longer ones stay unchanged.
            if (presentPasskey.Length < 6)
            {
                presentPasskey = presentPasskey.PadLeft(6, '0');
            }

            return presentPasskey;
        }

        private bool CheckDefaultPasskeyChangeIsRequired()
        {
            // When the flag is off, the check always passes.
            if (IsDefaultPasskeyChangeRequired)
            {
                var response = Master.ReadHoldingRegisters(Device.ParameterSetProperties.Get<IDeviceProperty>("PasskeyStatus"));
                // Only a finished read is judged; if the status read fails, the check passes.
                if (response.CallState == CallStateEnum.Finished)
                {
                    var passkeyStatus = response.Result[0];
                    var factoryPasskey = Device.ParameterSetProperties.Get<ICompoundElement>("Factory_Passkey_Factory_PassKey");

                    var deviceCurrentPasskey = GetPresentPasskey();
                    // A status of 1, or a device passkey equal to the factory passkey, returns
                    // false, and DeviceValidation then shows the passkey message and stops.
                    if (passkeyStatus == 1 || deviceCurrentPasskey == factoryPasskey.Value.ToString())
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
