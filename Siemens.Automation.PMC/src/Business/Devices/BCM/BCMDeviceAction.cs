/*
 * Base for BCM device actions that reach the device over HTTP. Validation runs in a fixed order:
 * make sure Modbus is enabled, offering to turn it on; read the product, manufacturer and firmware
 * values and compare the first two with fixed expected values; choose the sensor URL by firmware
 * version; compare the sensor count with the project; verify order and serial number; and finally
 * ask whether to adopt the device's sensor count. Reads are delegated to a ReadProperties action
 * run through Device.CmdDeviceAction.
 */
namespace Siemens.Automation.PMC.Business.Devices.BCM
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml.XPath;

    using log4net;

    using Protocols.Http;
    using Protocols.Modbus;

    using Properties;

    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Business.Devices.BCM.Action;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Business.Properties.TypeConverters;
    using Siemens.Automation.PMC.Controls;
    using Siemens.Automation.PMC.Controls.Navigation;
    using Siemens.Automation.PMC.Utils;
    using Siemens.Automation.PMC.Utils.Converter;

    using Resource = Siemens.Automation.PMC.Properties.Resource;
    #endregion

    /// <summary>
    /// Device action for BCM174.
    /// </summary>
    public class BCMDeviceAction : DeviceAction
    {
        public BCMDeviceAction(Device device, string text) : base(device, text)
        {
            // The three setup steps match the three PerformStep calls in DeviceValidation.
            CommunicationSetupSteps = 3;
        }

        /// <summary>
        ///   Validates the Device.
        /// </summary>
        /// <returns>True if validation was successful.</returns>
        public override bool DeviceValidation()
        {
            // Each progress step is guarded because ProgressBarDialog can be null.
            if (ProgressBarDialog != null)
                ProgressBarDialog.PerformStep(1);

            if (!CheckModbusEnabled())
                return false;

            var addresses = new List<IAddress>
                                {
                                    Device.ParameterSetProperties.Get<IAddress>("ProductID"),
                                    Device.ParameterSetProperties.Get<IAddress>("ManufacturerID"),
                                    Device.ParameterSetProperties.Get<IAddress>("Firmware")
                                };

            List<ushort[]> configValues;
            // Any failed read is reported as a broken network.
            if (!TryReadConfigValues(addresses, out configValues))
            {
                Status.SetError<DeviceActionError.NetworkBrokenError>();
                return false;
            }
            // Indexes follow the address list: 0 is the product ID, 1 the manufacturer ID, 2 the
            // firmware. Only the first register of each is used, and either mismatch reports a
            // wrong hardware configuration.
            if (configValues[0][0] != 0x4842)
            {
                Status.SetError<DeviceActionError.WrongHardwareConfigurationError>();
                return false;
            }
            if (configValues[1][0] != 0x5233)
            {
                Status.SetError<DeviceActionError.WrongHardwareConfigurationError>();
                return false;
            }
            // The firmware value chooses which sensor URL later HTTP reads use.
            UpdateReadAddress(configValues[2][0]);

            if (ProgressBarDialog != null)
                ProgressBarDialog.PerformStep(1);

            var question = new DeviceValidationQuestion(Device.Text, Text,
                Device.ParameterSetProperties);

            // Returns 0 when the read fails; on success the question records any difference from
            // the project's SensorCount.
            var sensorCount = ValidateSensorCount(question);

            if (ProgressBarDialog != null)
                ProgressBarDialog.PerformStep(1);

            // A failed connection yields IMData.NullData, which is still passed on to
            // VerifyAction.
            var d = GetDeviceIM0Data();
            if (!VerifyAction(d.OrderID, d.SerialNumber))
            {
                Status.IsCancelled = true;
                return false;
            }

            var askForConfigUpdate = true;
            // The prompt runs on the main thread, and its answer comes back through the captured
            // local.
            DoInMainThread(() =>
            {
                askForConfigUpdate = AskForConfigUpdate(question, sensorCount);
            });
            if (!askForConfigUpdate)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true without asking when the device matches the project. When they differ and
        /// CheckConfiguration is off, the answer defaults to Yes, so the device's count is adopted
        /// silently; a No answer marks the action cancelled.
        /// </summary>
        protected bool AskForConfigUpdate(DeviceValidationQuestion question, int sensorCount)
        {
            if (question.IsDifferent)
            {
                var result = DialogResult.Yes;

                if (CheckConfiguration)
                    result = FeedbackHandler.Show(question.GetText(), question.GetDetailsText(),
                            PmcFeedbackBoxButton.YesNoDetails,
                            PmcFeedbackBoxIcon.Warning,
                            PmcFeedbackBoxAcceptButton.OK);

                if (result == DialogResult.Yes)
                {
                    // Writes the device's count into the project and lets the device adjust
                    // dependent parameters.
                    Device.ParameterSetProperties.Get<IDeviceProperty>("SensorCount")
                        .SetValue(sensorCount);
                    Device.AdjustParameter();
                }
                else
                {
                    Status.IsCancelled = true;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        ///   Gets the device properties to be read.
        /// </summary>
        /// <param name="device"> The device. </param>
        /// <returns> List of device properties </returns>
        public override List<IDeviceProperty> GetDevicePropertiesToBeRead(Device device)
        {
            // Keeps only properties that have an HTTP read URL.
            return base.GetDevicePropertiesToBeRead(device).Where(
                x => !String.IsNullOrEmpty(x.HttpReadUrl)).ToList();
        }

        public override bool CheckPasswordRequirement()
        {
            // Returns false only when connecting fails; otherwise PasswordProtected is taken from
            // the dispatcher, which is disposed when the block ends.
            using (var httpReqDispatcher = HttpRequestDispatcher.Create(Device.Handle.Communication.Tcp.HostAddress.ToDisplayString(), Device.Password))
            {
                if (!httpReqDispatcher.Connect())
                {
                    return false;
                }
                PasswordProtected = httpReqDispatcher.PasswordProtected;
            }
            return true;
        }


        /// <summary>
        /// A failed connection and a connection that is not logged in both count as a rejected
        /// password. On rejection DisableCommunicationError is cleared so the error is shown; on
        /// success its earlier value is restored.
        /// </summary>
        public override PasswordValidationResult PasswordValidation(string enteredPassword, int count = 0, int sum = 0)
        {
            var disError = DisableCommunicationError;
            using (var httpReqDispatcher = HttpRequestDispatcher.Create(Device.Handle.Communication.Tcp.HostAddress.ToDisplayString(), enteredPassword))
            {
                if (!httpReqDispatcher.Connect() || !httpReqDispatcher.LoggedIn)
                {
                    Status.SetError<DeviceActionError.PasswordRejectedError>();
                    DisableCommunicationError = false;
                    return PasswordValidationResult.Invalid;
                }

                Status.SetFromCallStateEnum(CallStateEnum.Finished);
                DisableCommunicationError = disError;
                return PasswordValidationResult.Valid;
            }
        }

        public override IMData GetDeviceIM0Data()
        {
            var hostAddress = Device.Handle.Communication.Tcp.HostAddress.ToDisplayString();
            var httpReqDispatcher = HttpRequestDispatcher.Create(hostAddress, Device.Password);
            if (!httpReqDispatcher.Connect())
                return IMData.NullData;

            var serialNumber = httpReqDispatcher.SerialNumber;
            HttpRequestDispatcher.Release(hostAddress);

            // A fixed prefix plus the serial number is padded with spaces to 54 characters, UTF-8
            // encoded, and converted into the transport form that IMData.Create reads. For
            // example, a string 40 characters long gets 14 spaces, while a longer one is left as
            // is.
            var oId = "   7KT1200            " + serialNumber;
            while (oId.Length < 54)
                oId += " ";

            return IMData.Create(new BigEndianUShortArray(TransportValueConverter.CrumbsToTransportValue(Encoding.UTF8.GetBytes(oId))));
        }

        #region UtilityMethods

        /// <summary>
        /// Checks the Modbus and turn it on if it is off.
        /// </summary>
        /// <returns>True if modbus is enabled.</returns>
        protected bool CheckModbusEnabled(bool askForTurnOn = false)
        {
            // Reads ModbusEnabled through a quiet ReadProperties run over HTTP; the lambda
            // configures the action that CmdDeviceAction creates and keeps a reference to it so
            // Results can be read afterwards.
            Action.ReadProperties action = null;
            Device.CmdDeviceAction(
                (Command)Device.GetParameterSet().DictionaryCommands["ReadProperties"], (x =>
                {
                    action = (Action.ReadProperties)x;
                    action.UseHttpMaster = true;
                    action.ValidateDevice = false;
                    action.DisableCommunicationError = true;
                    action.DisableConfirmation = true;
                    action.DisableProgressBar = true;
                    action.IsQuiet = true;
                    action.Addresses = new List<IAddress>()
                    {
                        Device.ParameterSetProperties.Get<IAddress>("ModbusEnabled")
                    };
                }));

            if (!Device.CmdDeviceActionSucceed)
            {
                Status.SetError<DeviceActionError.NetworkBrokenError>();
                return false;
            }

            // A zero first register means Modbus is off. In quiet mode, unless askForTurnOn is
            // set, the check stops without asking and marks the action finished for mass
            // operations.
            if (action.Results[0][0] == 0)
            {
                if (!askForTurnOn && IsQuiet)
                {
                    Status.IsFinishedForMassOp = true;
                    return false;
                }

                if (FeedbackHandler.Show(Resource.ErrorMsgBCMNoModbus_CAT_MESSAGE, "", PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK) == DialogResult.No)
                {
                    Status.IsCancelled = true;
                    return false;
                }

                // Enables the Modbus TCP server with a form-encoded POST; the write counts only if
                // the returned XML shows server_enabled equal to "1".
                var hostAddress = Device.Handle.Communication.Tcp.HostAddress.ToDisplayString();
                var http = HttpRequestDispatcher.Create(hostAddress, Device.Password);
                if (!http.Connect())
                {
                    return false;
                }

                var addressToModbusOn = Device.ParameterSetProperties.Get<IAddress>("SetModbusOn");
                var body = "context=modbus_tcp&action=set&client_enabled=0&client_comtype=tcp&server_enabled=1&server_comtype=tcp";
                if (!http.Write(addressToModbusOn.HttpWriteUrl, body, "POST",
                    xdoc => (xdoc.XPathSelectElement("/root/server_enabled").Value.Equals("1"))))
                {
                    return false;
                }
                HttpRequestDispatcher.Release(hostAddress);

                // Waits ten seconds after switching Modbus on before validation continues.
                Thread.Sleep(10000);
            }

            return true;
        }

        /// <summary>
        /// Runs ReadProperties with its default settings, which is the non-HTTP path, so
        /// configValues is in address order on success and null on failure.
        /// </summary>
        protected bool TryReadConfigValues(List<IAddress> addresses, out List<ushort[]> configValues)
        {
            Action.ReadProperties action = null;
            configValues = null;

            Device.CmdDeviceAction(
                (Command)Device.GetParameterSet().DictionaryCommands["ReadProperties"], (x =>
                {
                    action = (Action.ReadProperties)x;
                    action.Addresses = addresses;
                }));

            if (!Device.CmdDeviceActionSucceed)
            {
                return false;
            }

            configValues = action.Results;
            return true;
        }

        private int ValidateSensorCount(DeviceValidationQuestion question)
        {
            Action.ReadProperties action = null;
            Device.CmdDeviceAction(
                (Command)Device.GetParameterSet().DictionaryCommands["ReadProperties"], (x =>
                {
                    action = (Action.ReadProperties)x;
                    action.Addresses = new List<IAddress>()
                    {
                        Device.ParameterSetProperties.Get<IAddress>("SensorCount"),
                    };

                    action.UseHttpMaster = true;
                    action.ValidateDevice = false;
                    action.IsQuiet = true;
                }));

            // Any failure or empty result yields 0, and in that case the question is not updated.
            if (!Device.CmdDeviceActionSucceed
                || action.Results.Count < 1 || action.Results[0].Length < 1)
            {
                return 0;
            }

            int sensorNumber = action.Results[0][0];

            question.CheckDifference(sensorNumber, "SensorCount");
            return sensorNumber;
        }

        /// <summary>
        /// Applies only when Master is an HttpMaster: firmware 0x200 or lower maps sensorURL to
        /// SensorURL_1, and anything higher, such as 0x201, maps it to SensorURL_2.
        /// </summary>
        private void UpdateReadAddress(ushort version)
        {
            if (Master is HttpMaster)
            {
                if (version <= 0x200)
                {
                    ((HttpMaster)Master).DefineCustomURL("sensorURL", Device.ParameterSetProperties.Get<IAddress>("SensorURL_1"));
                }
                else
                {
                    ((HttpMaster)Master).DefineCustomURL("sensorURL", Device.ParameterSetProperties.Get<IAddress>("SensorURL_2"));
                }
            }
        }

        #endregion
    }
}
