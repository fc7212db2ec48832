/*
 * Runs device-side checks and writes for this meter over Modbus. DeviceValidation reads the
 * connection type, then the serial number, then optionally the data format from the device, and
 * records each difference from the project in one DeviceValidationQuestion. It then verifies the
 * action against the order number and serial number it found, and asks the user on the main thread
 * whether to take over any differences. SetConnectionParameters writes the five RS485 settings,
 * then commits or discards them.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using log4net;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC1500
{
    public class PAC1500DeviceAction : PacDeviceAction
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Text read from the device's product ID during validation and passed to VerifyAction.
        /// </summary>
        private string m_SerialNumber;

        /// <summary>
        /// Order number of the variant that matches the serial number; it is set only when that
        /// lookup succeeds.
        /// </summary>
        private string m_OrderNumber;

        #region Construction

        public PAC1500DeviceAction(Device device, string actionText) : base(device, actionText)
        {
            CommunicationSetupSteps = 1;
        }

        #endregion

        #region Device Validation

        public override bool DeviceValidation()
        {
            return DeviceValidation(true);
        }

        protected bool DeviceValidation(bool checkDataFormat)
        {

            // One question object collects the differences found by all the steps below, so the
            // user sees them together.
            var question = new DeviceValidationQuestion(Device.Text, Text, Device.ParameterSetProperties);
            // The steps run in a fixed order and stop at the first failure, each leaving its own
            // error in Status; the serial number and order number must be set before VerifyAction
            // uses them.
            if(!ValidateConnectionType(ref question))
            {
                return false;
            }

            if(!ValidateValuesFromSerialNumber(ref question))
            {
                return false;
            }

            if(checkDataFormat && !ValidateDataFormat(ref question))
            {
                return false;
            }

            // A rejected verification is recorded as a cancellation, not as an error.
            if(!VerifyAction(m_OrderNumber, m_SerialNumber))
            {
                Status.IsCancelled = true;
                return false;
            }

            if(question.IsDifferent)
            {
                bool result = true;
                // The dialog must run on the main thread; result starts as true and stays true
                // unless the callback sets it.
                DoInMainThread(() => result = AskForConfigUpdate(question));

                if (!result)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Download

        protected bool SetConnectionParameters(ushort baudrate, ushort parity, ushort stopBit, ushort address, ushort protocol)
        {
            var parameterProperties = Device.ParameterSetProperties;

            // All five registers are written, even if an earlier write did not finish.
            var set1 = Master.WriteSingleRegister(parameterProperties.Get<IAddress>("Slot1_PacRS485_BaudRate"), new ActionCommand(baudrate));
            var set2 = Master.WriteSingleRegister(parameterProperties.Get<IAddress>("Slot1_PacRS485_Parity"),   new ActionCommand(parity  ));
            var set3 = Master.WriteSingleRegister(parameterProperties.Get<IAddress>("Slot1_PacRS485_StopBit"), new ActionCommand(stopBit ));
            var set4 = Master.WriteSingleRegister(parameterProperties.Get<IAddress>("Slot1_PacRS485_Address"), new ActionCommand(address ));
            var set5 = Master.WriteSingleRegister(parameterProperties.Get<IAddress>("Slot1_PacRS485_Protocol"),new ActionCommand(protocol));

            // Reports the state of the first write that did not finish. If set1 finished and set2
            // failed, set2's state is used; if all finished, set5's Finished is used.
            var callState = 
                set1.CallState != CallStateEnum.Finished ? set1.CallState :
                set2.CallState != CallStateEnum.Finished ? set2.CallState :
                set3.CallState != CallStateEnum.Finished ? set3.CallState :
                set4.CallState != CallStateEnum.Finished ? set4.CallState :
                set5.CallState;

            Status.SetFromCallStateEnum(callState);

            if(!Status.IsProblematic)
            {
                // The commit is sent only when all five writes finished, and the six-second wait
                // follows only a successful commit.
                if(CommitChanges())
                {
                    // Give the device time to activate the new settings         
                    Thread.Sleep(6000);

                    return true;
                }
            }
            else
            {
                // DiscardChanges' result is not checked; the method returns false either way.
                DiscardChanges();
            }

            return false;
        }

        #endregion

        #region Verification

        private bool AskForConfigUpdate(DeviceValidationQuestion question)
        {
            if(question.IsDifferent)
            {
                // With CheckConfiguration off, the differences are applied without asking, as if
                // the user had answered Yes.
                var result = CheckConfiguration
                                 ? FeedbackHandler.Show(question.GetText(), question.GetDetailsText(),
                                                        PmcFeedbackBoxButton.YesNoDetails, PmcFeedbackBoxIcon.Warning,
                                                        PmcFeedbackBoxAcceptButton.OK)
                                 : DialogResult.Yes;
                                
                if (result == DialogResult.Yes)
                {
                    question.ApplyOnlineDifferences();
                }
                else
                {
                    // Declining is recorded as a cancellation and stops validation.
                    Status.IsCancelled = true;
                    return false;
                }
            }

            return true;
        }

        private bool CommitChanges()
        {
            // The factory supplies the target address and the command value as a pair.
            var cmd = DeviceCommandFactory.PAC1500.CreateCommitChanges(Device);
            var response = Master.WriteSingleRegister(cmd.Item1, cmd.Item2);
            return response.CallState == CallStateEnum.Finished;
        }

        private bool DiscardChanges()
        {
            var cmd = DeviceCommandFactory.PAC1500.CreateDiscardChanges(Device);
            var response = Master.WriteSingleRegister(cmd.Item1, cmd.Item2);
            return response.CallState == CallStateEnum.Finished;
        }

        private string GetSerialNumber()
        {
            ushort[] receivedValues;

            // Reads the registers at the ProductID address; a failed read sets a Modbus error and
            // yields null, which the caller treats as a failure.
            if (!ReceiveFromDevice(Device.ParameterSetProperties.Get<IAddress>("ProductID"), out receivedValues))
            {
                Status.SetError<ModbusExceptionError>();
                return null;
            }

            // The serial number is a byte range inside that block, located by the ByteOffset and
            // ByteCount of the SerialNumber element.
            var serNoByteArray = TransportValueConverter.TransportValueToCrumbs(receivedValues);    

            var offsetAndCountItem = Device.ParameterSetProperties.Get<ICompoundElement>("SerialNumber");
            return
                TransportValueConverter.CrumbsToText(
                    serNoByteArray.Skip(offsetAndCountItem.ByteOffset).Take(offsetAndCountItem.ByteCount).ToArray());
        }

        private bool ValidateDataFormat(ref DeviceValidationQuestion question)
        {
            ushort[] receivedValues;

            if (!ReceiveFromDevice(Device.ParameterSetProperties.Get<IAddress>("EnvDataFormat"), out receivedValues))
            {
                Status.SetError<ModbusExceptionError>();
                return false;
            }

            // Exactly one register holding 0 or 1 is accepted; anything else counts as corrupted
            // data.
            if(receivedValues == null || receivedValues.Length != 1 || (receivedValues[0] != 0 && receivedValues[0] != 1))
            {
                Status.SetError<CorruptedDataReceivedError>();
                return false;
            }

            question.CheckDifference((int)receivedValues[0], "EnvDataFormat");
      
            return true;
        }

        /// <summary>
        /// Validates the received connection type.
        /// </summary>
        private bool ValidateConnectionType(ref DeviceValidationQuestion question)
        {
            var parameter = Device.ParameterSetProperties.Get<IDeviceProperty>("EnvConnectionType");
            ushort[] receivedValues;

            if (!ReceiveFromDevice((IAddress)parameter, out receivedValues))
            {
                Status.SetError<ModbusExceptionError>();
                return false;
            }

            // Only 0, 1 and 3 are valid codes, and 0 is rejected separately as not connected, so a
            // usable reading is 1 or 3.
            if (receivedValues == null || receivedValues.Length != 1 || (receivedValues[0] != 0 && receivedValues[0] != 1 && receivedValues[0] != 3))
            {
                Status.SetError<CorruptedDataReceivedError>();
                return false;
            }

            if (receivedValues[0] == 0)
            {
                Status.SetError<DeviceNotConnectedError>();
                return false;
            }

            // The received code is stored in the device's EnvConnectionType property, and its
            // value is then compared with the project's ConnectionType.
            parameter.SetValue(receivedValues[0]);
            question.CheckDifference(parameter.Value.ToString(),"ConnectionType");

            return true;
        }


        private bool ValidateValuesFromSerialNumber(ref DeviceValidationQuestion question)
        {
            m_SerialNumber = GetSerialNumber();

            // A failed read has already set the error inside GetSerialNumber.
            if(m_SerialNumber.IsNullOrEmpty())
            {
                return false;
            }

            // The variant is found by the first four characters of the serial number.
            var variant = PAC1500Device.Variants.GetFromSerialNumber(m_SerialNumber);
            if(variant == null)
            {
                s_Logger.ErrorFormat("Unknown serial number: {0}", m_SerialNumber);
                Status.SetError<UnknownMlfbError>();
                return false;
            }

            m_OrderNumber = variant.Mlfb;
            // Only MID and tariff count are compared here; ValidateConnectionType has already
            // checked the connection type.
            question.CheckDifference(variant.Mid, "MID");
            question.CheckDifference(variant.Tariff, "TariffCount");

            return true;
        }

        #endregion
    }
}
