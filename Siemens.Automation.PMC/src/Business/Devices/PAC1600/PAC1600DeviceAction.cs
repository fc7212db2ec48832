/*
 * Drives one meter family over Modbus: it builds the protocol masters, checks that a connected
 * device matches the configured one, and manages the device's display password protection.
 * DeviceValidation reads identification data (IM0), compares its order ID with the configured
 * "Variant", and may ask the user on the main thread before adopting the online values. Password
 * work splits on IsTwoLevelDisplayPassword: those devices use separate user and advanced password
 * registers plus a management flag, others use one general password register. Every write to
 * password registers is followed by SaveParameters, and each outcome is reported through the
 * shared Status object.
 */
using System;
using System.Text;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.PAC1600.Modbus;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Serial;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC1600
{
    public class PAC1600DeviceAction : PacDeviceAction
    {
        /// <summary>
        /// Compared verbatim with the manufacturer ID in the IM0 data; any other text makes
        /// CheckOrderID fail with DeviceChangedError.
        /// </summary>
        protected const string PAC1600ManufacturerID = "Siemens (42)";

        /// <summary>
        /// Fixed register address read directly by IsHigherResolution instead of being looked up in
        /// the parameter set.
        /// </summary>
        protected const ushort REGISTER_ADDRESS_LowerHigherResolution = 12144;

        /// <summary>
        /// Reads the configured "Variant" property, not the device, so it reflects the offline
        /// configuration.
        /// </summary>
        protected string OrderID
        {
            get { return Device.ParameterSetProperties.Get<IProperty>("Variant").Value.ToString(); }
        }

        /// <summary>
        /// True for any order ID other than the three listed.
        /// </summary>
        protected bool NoWriteAccess
        {
            get { return this.OrderID != "7KT1661" && this.OrderID != "7KT1665" && this.OrderID != "7KT1682"; }
        }

        #region ctor

        public PAC1600DeviceAction(Device device, string actionText = "")
            : base(device, actionText)
        {
            // Both flags are on by default, so validation runs and configuration differences are
            // shown to the user before they are applied.
            ValidateDevice = true;
            CheckConfiguration = true;
        }

        #endregion

        public override bool DeviceValidation()
        {
            // Runs first so PasswordProtected reflects the device before any later step relies on
            // it; a false result leaves the flag unchanged rather than clearing it.
            if (this.SetPasswordProtected())
            {
                this.PasswordProtected = true;
            }

            var question = new DeviceValidationQuestion(Device.Text, Text, Device.ParameterSetProperties, null);

            // A failed IM0 read or a manufacturer mismatch ends validation here, before any
            // difference is looked at.
            if (!CheckOrderID(ref question))
            {
                return false;
            }

            if (question.IsDifferent)
            {
                bool updateEdd = true;
                // The question is answered on the main thread because AskForConfigUpdate may show
                // a dialog; updateEdd starts true so a delegate that leaves it untouched does not
                // block validation.
                DoInMainThread(delegate { updateEdd = AskForConfigUpdate(question); });

                if (!updateEdd)
                    return false;
            }

            return true;
        }

        #region DeviceValidation

        private bool CheckOrderID(ref DeviceValidationQuestion question)
        {
            // An IM0 null object means nothing could be read; no status is set here, so the reason
            // stays whatever the read left behind.
            IMData im0 = GetDeviceIM0Data();
            if (im0.IsNullObject)
            {
                return false;
            }

            if (im0.ManufacturerID != PAC1600ManufacturerID)
            {
                Status.SetError<DeviceChangedError>();
                return false;
            }

            // Records whether the online order ID differs from the configured "Variant" value; the
            // caller decides what to do with that difference.
            question.CheckDifference(im0.OrderID, "Variant", "");

            return true;
        }

        public override bool ReceiveFromDevice(IAddress address, out ushort[] data)
        {
            // A null address fails at once without touching Status.
            if (address == null)
            {
                data = null;
                return false;
            }

            if (Master != null)
            {
                // Status is overwritten with this read's call state, so a problematic read both
                // returns false and leaves the error visible to the caller.
                IModbusResponseWithData<ushort[]> result = Master.ReadHoldingRegisters(address);
                Status.SetFromCallStateEnum(result.CallState);

                if (!Status.IsProblematic)
                {
                    data = result.Result;
                    return true;
                }
            }
            // Reached when Master is null or the read was problematic; data is always null on
            // failure.
            data = null;
            return false;
        }

        private bool AskForConfigUpdate(DeviceValidationQuestion question)
        {
            if (question.IsDifferent)
            {
                System.Windows.Forms.DialogResult dialogResult;

                // With CheckConfiguration off the differences are accepted without a dialog, as if
                // the user had answered Yes.
                if (this.CheckConfiguration)
                {
                    dialogResult = FeedbackHandler.Show(question.GetText(), question.GetDetailsText(), PmcFeedbackBoxButton.YesNoDetails, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                }
                else
                {
                    dialogResult = System.Windows.Forms.DialogResult.Yes;
                }

                if (dialogResult == System.Windows.Forms.DialogResult.Yes)
                {
                    // Online values are copied into the question's parameter set before the device
                    // adjusts its parameters to them.
                    question.ApplyOnlineDifferences();
                    Device.AdjustParameter();
                }
                else
                {
                    // Declining marks the action as cancelled rather than failed, and
                    // DeviceValidation then returns false.
                    Status.IsCancelled = true;
                    return false;
                }
            }
            return true;
        }

        #endregion

        public string GetDeviceMLFB()
        {
            IMData im0 = GetDeviceIM0Data();
            // Only a finished IM0 read yields the order ID; any other call state gives an empty
            // string.
            if (im0.CallState == CallStateEnum.Finished)
            {
                return im0.OrderID;
            }

            return "";
        }

        public ushort[] Multiply10(ushort[] dataUshorts)
        {
            // Treats the two registers as one 32-bit value, multiplies by ten and splits it back;
            // for example a value of 25 becomes 250. Any other length returns two zero registers,
            // and a null array throws. No range check is made on the product.
            if (dataUshorts.Length == 2)
            {
                return TransportValueConverter.Int32ToTransportValue(TransportValueConverter.TransportValueToInt32(dataUshorts) * 10);
            }

            return new ushort[2];
        }

        public override IMData GetDeviceIM0Data()
        {            
            return (GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IM0_DATA_ORIG")));
        }

        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            // The passed modbusAddress is always replaced: by the device's configured Modbus
            // address, or by its ExternalIdentifier when the handle is a gateway. Convert.ToByte
            // throws if the value does not fit in 0 to 255.
            modbusAddress = Convert.ToByte(Device.Handle.Communication.ModbusAddress);

            if (Device.Handle.IsUDCGateway)
            {
                modbusAddress = Convert.ToByte(Device.Handle.Communication.ExternalIdentifier);
            }

            return new PAC1600ModbusMaster(new ModbusTcpMaster(modbusAddress, transport));
        }

        protected override ICommunicationMaster CreateSerialMaster(byte modbusAddress, IModbusTransport transport)
        {
            // Serial uses the address it is given, unlike the TCP variant.
            return new PAC1600ModbusMaster(new ModbusSerialMaster(modbusAddress, transport));
        }

        protected override ICommunicationMaster CreateUsbMaster(IModbusTransport transport)
        {
            // USB always talks to unit address 1.
            return new PAC1600ModbusMaster(new ModbusSerialMaster(1, transport));
        }

        protected bool SendCommandMenuCmd(ushort value)
        {
            var command = DeviceCommandFactory.CreateCommandTuple(Device, "CommandMenuCmd", value);

            // Waits for the device's answer, unlike SaveParameters.
            return SendCommand(command, false);
        }

        protected bool SaveParameters()
        {
            // Sends value 5 to the "SaveCmd" address without waiting for a response, so success
            // means only that the send itself worked.
            Tuple<IAddress, ActionCommand> saveCmd = DeviceCommandFactory.CreateCommandTuple(Device, "SaveCmd", (ushort)5);

            return SendCommand(saveCmd, true);            
        }

        protected bool SendCommand(Tuple<IAddress, ActionCommand> commandToSend, bool withNoResponse = false)
        {
            // Any failure, with or without a response, is recorded as ModbusExceptionError.
            bool result = withNoResponse ? this.SendToDeviceNoResponse(commandToSend) : this.SendToDevice(commandToSend);

            if (!result)
            {
                Status.SetError<ModbusExceptionError>();            
            }

            return result;
        }

        protected bool EnableAccessProtection(ushort generalPassword, ushort userLevelPassword = 1000, ushort advancedLevelPassword = 2000)
        {
            // In the two-level branch generalPassword is ignored; without it, userLevelPassword
            // and advancedLevelPassword are ignored.
            if (this.IsTwoLevelDisplayPassword())
            {
                var userCommand =
                    new ActionCommand(new[] {(ushort)userLevelPassword});
                var resultUser = this.Master.WriteMultipleRegisters(this.Device.ParameterSetProperties.Get<IAddress>("UserLevelPassword"), userCommand);

                var visuCommand =
                    new ActionCommand(new[] { (ushort)advancedLevelPassword });
                var resultVisu = this.Master.WriteMultipleRegisters(this.Device.ParameterSetProperties.Get<IAddress>("AdvancedLevelPassword"), visuCommand);

                var prCommand =
                    new ActionCommand(new[] { (ushort)1 });
                var resultPr = this.Master.WriteMultipleRegisters(this.Device.ParameterSetProperties.Get<IAddress>("PasswordManagement"), prCommand);

                // All three writes are sent even if an earlier one fails; because &&
                // short-circuits, SaveParameters runs only when all three finished, and
                // PasswordProtected changes only if the save also succeeded.
                if (resultUser.CallState == CallStateEnum.Finished && resultVisu.CallState == CallStateEnum.Finished && resultPr.CallState == CallStateEnum.Finished  && this.SaveParameters())
                {
                    this.PasswordProtected = true;
                    return true;
                }
            }
            else
            {
                var command =
                    new ActionCommand(new[] {generalPassword});
                var result = this.Master.WriteMultipleRegisters(this.Device.ParameterSetProperties.Get<IAddress>("GeneralPassword"), command);

                if (result.CallState == CallStateEnum.Finished && this.SaveParameters())
                {
                    this.PasswordProtected = true;
                    return true;
                }
            }
            return false;
        }

        protected bool DisableAccessProtection()
        {
            if (this.IsTwoLevelDisplayPassword())
            {
                // Disabling writes a single zero register: the management flag on two-level
                // devices, the general password on others.
                var command =
                    new ActionCommand(new ushort[1]);
                var result = this.Master.WriteMultipleRegisters(this.Device.ParameterSetProperties.Get<IAddress>("PasswordManagement"), command);

                if (result.CallState == CallStateEnum.Finished && this.SaveParameters())
                {
                    this.PasswordProtected = false;
                    return true;
                }
            }
            else
            {
                var command =
                    new ActionCommand(new ushort[1]);
                var result = this.Master.WriteMultipleRegisters(this.Device.ParameterSetProperties.Get<IAddress>("GeneralPassword"), command);

                if (result.CallState == CallStateEnum.Finished && this.SaveParameters())
                {
                    this.PasswordProtected = false;
                    return true;
                }
            }
            return false;
        }

        protected bool ChangePassword(ushort generalPassword, ushort userLevelPassword = 1000, ushort advancedLevelPassword = 2000)
        {
            if (this.IsTwoLevelDisplayPassword())
            {
                var userCommand =
                    new ActionCommand(new[] { (ushort)userLevelPassword });
                var resultUser = this.Master.WriteMultipleRegisters(this.Device.ParameterSetProperties.Get<IAddress>("UserLevelPassword"), userCommand);

                var visuCommand =
                    new ActionCommand(new[] { (ushort)advancedLevelPassword });
                var resultVisu = this.Master.WriteMultipleRegisters(this.Device.ParameterSetProperties.Get<IAddress>("AdvancedLevelPassword"), visuCommand);

                // Unlike EnableAccessProtection, the management flag is not written here, so
                // changing passwords does not switch protection on in the device; only the local
                // flag is set.
                if (resultUser.CallState == CallStateEnum.Finished && resultVisu.CallState == CallStateEnum.Finished && this.SaveParameters())
                {
                    this.PasswordProtected = true;
                    return true;
                }
            }
            else
            {
                var command =
                    new ActionCommand(new[] { (ushort)generalPassword });
                var result = this.Master.WriteMultipleRegisters(this.Device.ParameterSetProperties.Get<IAddress>("GeneralPassword"), command);

                if (result.CallState == CallStateEnum.Finished && this.SaveParameters())
                {
                    this.PasswordProtected = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only reads and returns the state; DeviceValidation is what stores it in
        /// PasswordProtected.
        /// </summary>
        public bool SetPasswordProtected()
        {          
            if (this.IsTwoLevelDisplayPassword())
            {            
                IModbusResponseWithData<ushort[]> result = Master.ReadHoldingRegisters(this.Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordManagement"));
                Status.SetFromCallStateEnum(result.CallState);

                // Two-level devices count as protected when the first management register equals
                // 1.
                if (!Status.IsProblematic && result.Result[0] == 1)
                {
                    return true;
                }            
            }
            else
            {
                IModbusResponseWithData<ushort[]> result = Master.ReadHoldingRegisters(this.Device.ParameterSetProperties.Get<IDeviceProperty>("GeneralPassword"));
                Status.SetFromCallStateEnum(result.CallState);

                // Other devices count as protected when the second register of the general
                // password read is greater than 1, so the read must return at least two registers.
                if (!Status.IsProblematic && result.Result[1] > 1)
                {
                    return true;
                }
            }
            return false;
        }

        internal bool CheckDisplayPassword(string password)
        {
            ushort pwdCheck;

            // Two-level devices check against the advanced password; others against the first
            // password, which for some order IDs is the user level register.
            if (this.IsTwoLevelDisplayPassword())
            {
                pwdCheck = this.getSecondPassword();
            }
            else
            {
                pwdCheck = this.getFirstPassword();
            }

            ushort candidate;
            // An empty password is tried as 11111, the same value the password getters return when
            // their read fails; null is tried as 0. Text that does not parse as a ushort never
            // matches.
            if (ushort.TryParse(password == "" ? "11111" : (password ?? "0"), out candidate) && candidate == pwdCheck)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tries candidates in order, stopping at the first match: the device's stored password,
        /// each saved general password, the password found for the IM0 order and serial numbers,
        /// then a dialog. A matching candidate from a store is copied into Device.Password.
        /// </summary>
        protected bool CheckDisplayPassword()
        {
            //Device is not PasswordProtected
            if (!this.PasswordProtected)
                return true;
            if (this.CheckDisplayPassword(this.Device.Password))
                return true;

            var passwordHandler = new PasswordProtectionHandler(this, true);

            foreach (PasswordSafeValue password in passwordHandler.GetAllGeneralPasswords())
            {
                if (this.CheckDisplayPassword(password.Password))
                {
                    this.Device.Password = password.Password;
                    return true;
                }
            }

            string orderNo = this.Device.PropertiesAccess.GetString("IM0_DATA_ORIG_OrderNumber", "");
            string manufActNo = this.Device.PropertiesAccess.GetString("IM0_DATA_ORIG_SerialNumber", "");

            string xmlPw = passwordHandler.GetPassword(orderNo, manufActNo);

            if (this.CheckDisplayPassword(xmlPw))
            {
                this.Device.Password = xmlPw;
                return true;
            }

            using (var passwordDialog = new PasswordDialog(this, PasswordDialog.State.Default, false))
            {
                // Any answer other than Yes cancels the action without showing the wrong-password
                // warning.
                if (passwordDialog.ShowDialog() != System.Windows.Forms.DialogResult.Yes)
                {
                    Status.IsCancelled = true;
                    return false;
                }

                if (this.CheckDisplayPassword(passwordDialog.Password))
                {
                    // Only a password that matched is handed to the handler, with the user's save
                    // and reuse choices.
                    passwordHandler.SetPassword(passwordDialog.Password, passwordDialog.SavePassword, passwordDialog.ReusePassword);
                    this.Device.Password = passwordDialog.Password;
                    return true;
                }
            }

            // Reached only when the dialog was confirmed but its password did not match.
            FeedbackHandler.Show(Resource.WrongPasswordEntered, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);

            return false;
        }

        public ushort GetRemotePassword()
        {
            // Returns the first register of the read; 0 means the read failed, and cannot be told
            // apart from a stored 0.
            IModbusResponseWithData<ushort[]> result = Master.ReadHoldingRegisters(this.Device.ParameterSetProperties.Get<IDeviceProperty>("RemotePasswordManagement"));
            Status.SetFromCallStateEnum(result.CallState);

            if (!Status.IsProblematic)
            {
                return result.Result[0];
            }

            return 0;
        }

        public ushort GetUserPassword()
        {
            IModbusResponseWithData<ushort[]> result = Master.ReadHoldingRegisters(this.Device.ParameterSetProperties.Get<IDeviceProperty>("UserLevelPassword"));
            Status.SetFromCallStateEnum(result.CallState);

            if (!Status.IsProblematic)
            {
                return result.Result[0];
            }

            return 0;
        }

        public ushort GetAdvancedPassword()
        {
            IModbusResponseWithData<ushort[]> result = Master.ReadHoldingRegisters(this.Device.ParameterSetProperties.Get<IDeviceProperty>("AdvancedLevelPassword"));
            Status.SetFromCallStateEnum(result.CallState);

            if (!Status.IsProblematic)
            {
                return result.Result[0];
            }

            return 0;
        }

        /// <summary>
        /// Two-level devices accept any input. Otherwise, for example, "0042" gives 42 and is
        /// valid, "12345" parses but is 10000 or more and is invalid, "abcd" passes the length
        /// check but fails ushort parsing, and "70000" parses as int but not as ushort.
        /// </summary>
        public override DeviceAction.PasswordValidationResult PasswordValidation(string enteredPassword, int count = 0, int sum = 0)
        {
            if (IsTwoLevelDisplayPassword())
            {
                return DeviceAction.PasswordValidationResult.Valid;
            }
            else
            {
                int a;

                // The input is rejected when it is null or empty, or when it is neither four
                // characters long nor an int.
                if (enteredPassword.IsNullOrEmpty() ||
                    (enteredPassword.Length != 4 && !int.TryParse(enteredPassword, out a)))
                {
                    return DeviceAction.PasswordValidationResult.Invalid;
                }

                ushort pa;
                if (!ushort.TryParse(enteredPassword, out pa))
                {
                    return DeviceAction.PasswordValidationResult.Invalid;
                }

                if (pa >= 1 && pa < 10000)
                {
                    return DeviceAction.PasswordValidationResult.Valid;
                }

                return DeviceAction.PasswordValidationResult.Invalid;
            }
         
        }

        /// <summary>
        /// Accepts exactly the seven listed codes; any other byte returns false.
        /// </summary>
        protected bool IsPac1600DeviceCode(byte deviceCode)
        {
            switch (deviceCode)
            {
                case 0x11:
                    return true;
                case 0x12:
                    return true;
                case 0xE9:
                    return true;
                case 0x13:
                    return true;
                case 0xEA:
                    return true;
                case 0x15:
                    return true;
                case 0x51:
                    return true;
                default:
                    return false;
            }
        }

        public bool IsTwoLevelDisplayPassword()
        {
            IMData im0 = GetDeviceIM0Data();
            // If the IM0 read does not finish, Status gets ModbusExceptionError and the method
            // returns false, so callers then take the single-password path.
            if (im0.CallState == CallStateEnum.Finished)
            {
                var orderId = im0.OrderID;

                // Order IDs are compared exactly; any ID outside these three means single-level.
                if (orderId == "7KT1661" || orderId == "7KT1662" || orderId == "7KT1682")
                    return true;

                return false;
            }
            else
            {
                Status.SetError<ModbusExceptionError>();
                return false;
            }
        }
        
        #region Two Level Password

        public ushort getFirstPassword()
        {
            IMData im0 = GetDeviceIM0Data();
            if (im0.CallState == CallStateEnum.Finished)
            {
                IModbusResponseWithData<ushort[]> result;

                // These two order IDs keep their first password in the user level register; every
                // other ID reads the general password register.
                if (im0.OrderID == "7KT1661" || im0.OrderID == "7KT1682")
                {
                    result = Master.ReadHoldingRegisters(this.Device.ParameterSetProperties.Get<IDeviceProperty>("UserLevelPassword"));
                }
                else
                {
                    result = Master.ReadHoldingRegisters(this.Device.ParameterSetProperties.Get<IDeviceProperty>("GeneralPassword"));
                }
                Status.SetFromCallStateEnum(result.CallState);

                if (!Status.IsProblematic)
                {
                    // Uses the second register of the read, not the first.
                    return result.Result[1];
                }
                // On any failure 11111 is returned, which CheckDisplayPassword matches against an
                // empty password.
                return 11111;

            }
            else
            {
                return 11111;
            }
        }

        public ushort getSecondPassword()
        {
            // Reads the advanced level register with the same rules as getFirstPassword: second
            // register on success, 11111 on failure.
            IModbusResponseWithData<ushort[]> result = Master.ReadHoldingRegisters(this.Device.ParameterSetProperties.Get<IDeviceProperty>("AdvancedLevelPassword"));
            Status.SetFromCallStateEnum(result.CallState);

            if (!Status.IsProblematic)
            {
                return result.Result[1];
            }
            return 11111;
        }

        #endregion

        public bool IsHigherResolution()
        {
            // The cast needs Master to be a PAC1600ModbusMaster; the three factory methods here
            // all produce one.
            IModbusResponse result = ((PAC1600ModbusMaster)this.Master).ReadHoldingRegisters(REGISTER_ADDRESS_LowerHigherResolution, 1);
            Status.SetFromCallStateEnum(result.CallState);

            // Returns false only when the read succeeds and the response bytes at indexes 2 and 3
            // are both zero; a failed read returns true.
            if (!Status.IsProblematic && result.ResponseData[2] == 0 && result.ResponseData[3] == 0)
            {
                return false;
            }
            return true;
        }
    }
}
