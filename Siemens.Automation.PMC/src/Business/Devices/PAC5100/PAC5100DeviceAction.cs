using log4net;
using System;
using System.Linq;
using System.Reflection;

using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.PAC5100.Modbus;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC5100
{
    public class PAC5100DeviceAction : PacDeviceAction
    {
        #region Fields

        public const string TYPE = "SENTRON PAC";

        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        public PAC5100DeviceAction(Device device, string actionText) : base(device, actionText) { }

       
        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            // WriteCommand comes from the SetParameter device command; the parameter set must
            // contain that key, or the dictionary lookup throws.
            return new PAC5100ModbusTcpMaster(modbusAddress, transport)
            {
                // needed for iPN
                WriteCommand = new Address((DeviceCommand)Device.ParameterSet.DictionaryDeviceCommands["SetParameter"])
            };
        }


        #region Actions

        /// <summary>
        /// Validation runs in a fixed order and stops at the first failure: type, order number,
        /// firmware, serial number, then the collected differences. Returning false with no error
        /// set means a read failed, or the user declined.
        /// </summary>
        public override bool DeviceValidation()
        {
            if (!IsSameType()) { return false; }

            DeviceValidationQuestion question = new DeviceValidationQuestion(Device.Text, Text, Device.ParameterSetProperties);

            // Read and check order number (MLFB) first, because we don`t accept devices with different order number.
            IDeviceProperty orderNumber;
            if (!IsSameVariant(question, out orderNumber)) {
                return false;
            }

            // The shadow copy takes the values read from the device, so the configured firmware
            // property is never overwritten here.
            IDeviceProperty deviceFirmwareVersion = Device.ParameterSetProperties.Get("FirmwareVersion").GetShadow<IDeviceProperty>();

            // Receive firmware version from current device
            ushort[] receivedValues;
            if (!ReceiveFromDevice(deviceFirmwareVersion, out receivedValues)) {
                return false;
            }
            // copy received values
            deviceFirmwareVersion.TransportValue = receivedValues;

            // Check firmware version
            IMData imData = IMData.Create();
            imData.OrderID = orderNumber.Value.ToString();
            // The firmware text is parsed as a version, and only its major and minor parts go into
            // the difference list below.
            imData.SoftwareRevision = PmcVersion.Parse(deviceFirmwareVersion.Value.ToString());

            question.CheckDifference(imData.SoftwareRevision.VersionStringMajMin, "Firmware", "");


            // Check Firmware (for EEM)
            if (!CheckFirmwareAndVariant(question, imData)) {
                Status.SetError<DeviceActionError.UnknownFirmwareError>();
                return false;
            }

            // Read and check serial number, because we don`t accept devices with different serial number
            IDeviceProperty serialNumber = Device.ParameterSetProperties.Get("SerialNumber").GetShadow<IDeviceProperty>();
            // A serial number that cannot be read does not stop validation; the serial check is
            // skipped and the method goes on.
            if (ReceiveFromDevice(serialNumber, out receivedValues)) {

                //copy received values
                serialNumber.TransportValue = receivedValues;

                // Check Serial Number
                if (!VerifyAction(imData.OrderID, serialNumber.Value.ToString())) {
                    Status.IsCancelled = true;
                    return false;
                }
            }

            // Collected differences (variant, firmware) are only offered for acceptance when
            // differences are allowed; otherwise the user is only shown why the device is refused.
            if (question.IsDifferent && !DeviceValidationDifferenceIsAllowed)
            {
                DoInMainThread(delegate
                {
                    FeedbackHandler.Show(question.GetDifferentDenialText(), question.GetDifferences(), Controls.PmcFeedbackBoxButton.OK, Controls.PmcFeedbackBoxIcon.Warning);
                });

                // operation was not successful
                Status.IsCancelled = true;
                return false;
            }

            // The result is set inside the main-thread delegate, so it must be read only after
            // DoInMainThread returns.
            bool returnValue = true;
            DoInMainThread(delegate
            {
                returnValue = AskForConfigUpdate(question, null, imData);
            });

            if (!returnValue)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The out parameter is assigned before the read, so callers get the shadow property even
        /// when false is returned.
        /// </summary>
        protected bool IsSameVariant(DeviceValidationQuestion question, out IDeviceProperty deviceMLFB)
        {
            deviceMLFB = Device.ParameterSetProperties.Get("OrderNumber").GetShadow<IDeviceProperty>();

            // Receive MlfbNumber from current device
            ushort[] receivedValues;
            if (!ReceiveFromDevice(deviceMLFB, out receivedValues)) {
                return false;
            }
            // copy received values
            deviceMLFB.TransportValue = receivedValues;

            // Check Variant
            if (!CheckVariant(deviceMLFB.Value.ToString(), question)) {
                return false;
            }

            return true;
        }

        protected bool IsSameType()
        {
            ushort[] receivedValues;
            IDeviceProperty type = Device.ParameterSetProperties.Get("Type").GetShadow<IDeviceProperty>();
            if (!ReceiveFromDevice(type, out receivedValues)) {
                return false;
            }

            // copy received values
            type.TransportValue = receivedValues;

            // The type must equal TYPE exactly; any other text is treated as a changed device.
            if (type.Value.ToString() != TYPE) {
                Status.SetError<DeviceActionError.DeviceChangedError>();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the <paramref name="orderId"/> if is in device`s variant list.
        /// </summary>
        /// <param name="orderId">order id to check</param>
        /// <param name="question">Provides device MLFB number for comparing by the current connected device. Set this parameter to null if no comparing is needed.</param>
        /// <returns></returns>
        protected override bool CheckVariant(string orderId, DeviceValidationQuestion question)
        {
            //Items is a list of DropDownListItems existing in device parameterSet
            Item items;
            if (Device.ParameterSet.DictionaryDropDown.TryGetValue("VariantList", out items)) {
                // Check if detected MLFB number is part of the listed MLFB numbers
                DropDownListItem requested = ((DropDownCollection)items).FindItemByValueMember(orderId);
                // A hidden list entry is refused just like an unknown order number. If the
                // parameter set has no VariantList, every order number passes.
                if (requested == null || requested.Hidden) {
                    s_Logger.ErrorFormat("PAC5x00 Unknown MLFB number: {0}", orderId);
                    Status.SetError<DeviceActionError.DeviceChangedError>();
                    return false;
                }
            }

            // Passing null skips recording the difference and only checks the order number against
            // the list.
            if (question != null) {
                question.CheckDifference(orderId, "Variant", "");
            }

            return true;
        }

        #endregion
    }
}
