/*
 * Applies new connection settings to a PAC4200 device as a device action. Execute first refuses to
 * run on a write-protected device reached over S7Dos. It then builds a ChangeConnectionHelper
 * around the ConnectionProperties delegate and reads the current settings. For each bus type found
 * among the properties (RS485, PROFIBUS, PROFINET), it takes the module slot from the property
 * name and writes that bus's parameters, stopping at the first failure. Last, it writes the
 * device's own communication parameters, either through the helper or through a DHCP-capable
 * strategy that reconnects and waits for a reboot.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    /// <summary>
    /// Serializable device action that also implements IConnectionProperties and
    /// IChangeConnectionWithCommand, for which it exposes the fixed address and command below.
    /// </summary>
    [Serializable]
    public class ChangeConnection : PAC4200DeviceAction, IConnectionProperties, IChangeConnectionWithCommand
    {
        #region Fields

        /// <summary>
        /// Recreated on every Execute and used afterwards by WriteDeviceCommParams, so that method
        /// relies on Execute having set it first.
        /// </summary>
        private ChangeConnectionHelper m_ChangeConnectionHelper;
        #endregion

        #region Constants
        /// <summary>
        /// Fixed register address and zero-valued command, handed out unchanged through
        /// ActiavteChangedIpCommandAddress and ActivateChangedIpCommandData.
        /// </summary>
        private readonly IAddress m_ActivateChangedIpCommandAddress = new Address((ushort)65301);
        private readonly ActionCommand m_AcitaveteChangedIpCommandData = new ActionCommand((ushort)0);
        #endregion

        #region Properties
        /// <summary>
        /// Execute invokes this delegate several times and passes it to the helper, so it must be
        /// assigned before Execute runs; each call yields the property list again.
        /// </summary>
        public Func<PropertyGridProperties> ConnectionProperties { get; set;}
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="device">Parent business object</param>
        /// <param name="actionText">Text that is used during execution of this action, e. g. in progress bar. For user feedback.</param>
        public ChangeConnection(Device device, string actionText) :
            base(device, actionText)
        {
            m_DontValidateOnIPCollision = false;
        }
        public IAddress ActiavteChangedIpCommandAddress
        {
            get
            {
                return m_ActivateChangedIpCommandAddress;
            }
        }

        public ActionCommand ActivateChangedIpCommandData
        {
            get
            {
                return m_AcitaveteChangedIpCommandData;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// A cancelled action skips both the parameter-set-changed notification and the base
        /// finalization.
        /// </summary>
        protected override void FinalizeAction()
        {
            if (!Status.IsCancelled)
            {
                Device.TriggerParameterSetChanged();
                base.FinalizeAction();
            }
        }
        /// <summary>
        /// Typically shows a message box indicating a functional issue and asking end-user to confirm 
        /// the following action. Three different behaviors can be selected:
        /// <list type="">
        /// <item>If not wanted: re-implement and simply return true.</item> 
        /// <item>If default behavior is sufficient: Re-use StandardConfirmation().</item> 
        /// <item>If different thing wanted: Implement self.</item> 
        /// </list>
        /// </summary>
        /// <returns>If false, then the current action is cancelled.</returns>
        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        /// <summary>
        /// Implements the main body of the device action.
        /// </summary>
        public override void Execute()
        {
            // The write-protection check is made only for S7Dos; an unknown state (null) is
            // treated as not protected.
            if (Device.GetCommunicationType() == ComInterfaceEnum.S7Dos)
            {
                bool? deviceIsWriteProtectedState = IsDeviceWriteProtected();
                if (deviceIsWriteProtectedState.HasValue && deviceIsWriteProtectedState.Value)
                {
                    Status.SetError<FirmwareWriteProtectionError>();
                    return;
                }
            }

            ProgressBarDialog.SetCurrentProgress(10);

            // A new helper is made on every run, built on the same ConnectionProperties delegate
            // and given this action's CreateCommunication.
            m_ChangeConnectionHelper = new ChangeConnectionHelper(this, ConnectionProperties)
            {
                CreateCommunication = this.CreateCommunication
            };

            // The current settings are read before any bus section runs.
            m_ChangeConnectionHelper.ReadConnectionSettings();
            ProgressBarDialog.SetCurrentProgress(12);
            // The bus sections below are independent, so any combination may run, in the order
            // RS485, PROFIBUS, PROFINET. Each one sets the helper's SlotInfo for its own slot and
            // ends Execute on the first failed write.
            if(ConnectionProperties().Any(x=>x.Name.EndsWith("PacRS485_Address")))
            {
                System.Version deviceFirmwareVersion = new System.Version(Device.FirmwareRevision);
                int baudrateFirmwareDependent =
                    ((BaudRate) ConnectionProperties().First(x => x.Name.EndsWith("PacRS485_BaudRate")).Value).ToValue();
                string supportedFirmware =
                    ((DropDownCollection) Device.ParameterSet.DictionaryDropDown["Baudrate"]).FindItemByValueMember(
                        baudrateFirmwareDependent.ToString()).SupportedFirmware;
                // A null SupportedFirmware allows any firmware; otherwise the device's version
                // text must occur in it, e.g. FirmwareRevision 3.2.1 passes when that text
                // contains 3.2.1.
                if (supportedFirmware != null && !supportedFirmware.Contains(deviceFirmwareVersion.ToString()))
                {
                    Status.SetError<InvalidBaudrateError>();
                    return;
                }
            
                // Five characters from index 2 of the property name form the slot id, and its
                // fifth character is the slot number; e.g. if those characters are Slot2,
                // SlotInfos[2] is used and Slot2 is passed to the writer.
                string slot_id = ConnectionProperties().First(x=>x.Name.EndsWith("PacRS485_Address")).Name.Substring(2, 5);
                m_ChangeConnectionHelper.SlotInfo = SlotInfos[Convert.ToInt32(slot_id.Substring(4))];
                if(!m_ChangeConnectionHelper.WriteRS485CommParams(slot_id))
                {
                    return;
                }
                // Pauses one second after the RS485 write before the next section.
                System.Threading.Thread.Sleep(1000);
            }

            //PROFIBUS
            if (ConnectionProperties().Any(x => x.Name.EndsWith("PROFIBUSAddress")))
            {
                string slot_id = ConnectionProperties().First(x => x.Name.EndsWith("PROFIBUSAddress")).Name.Substring(2, 5);
                m_ChangeConnectionHelper.SlotInfo = SlotInfos[Convert.ToInt32(slot_id.Substring(4))];
                if (!m_ChangeConnectionHelper.WritePBCommParams(slot_id))
                {
                    return;
                }
            }

            //PROFINET
            if (ConnectionProperties().Any(x => x.Name.EndsWith("PROFINET_IPAddress")))
            {
                string slot_id = ConnectionProperties().First(x => x.Name.EndsWith("PROFINET_IPAddress")).Name.Substring(2, 5);
                m_ChangeConnectionHelper.SlotInfo = SlotInfos[Convert.ToInt32(slot_id.Substring(4))];
                if (!m_ChangeConnectionHelper.WritePNCommParams(slot_id,""))
                {
                    return;
                }
            }

            // Starting progress for the device write, passed by reference so the strategy can
            // advance it.
            double progress = 15;
            if (!WriteDeviceCommParams(ref progress))
                return;
            System.Threading.Thread.Sleep(1000);
            ProgressBarDialog.SetCurrentProgress(100);
            
        }


        /// <summary>
        /// Callback the strategy runs once the IP parameters have been sent and applied: after 2
        /// seconds it reconnects, shows 95 percent and waits for the reboot with 90000 as the
        /// limit.
        /// </summary>
        private void ToDoAfterIpParametersSentAndApplied()
        {
            System.Threading.Thread.Sleep((int)2000);
            PrepareCommunication();
            EstablishCommunication();
            ProgressBarDialog.SetCurrentProgress(95);
            WaitForDeviceToReboot(90000);
        }

        private bool WriteDeviceCommParams(ref double progress)
        {
            // When the firmware supports the DHCP parameter, the helper writes the parameters;
            // otherwise the DHCP-capable strategy is used with IP querying and the reconnect
            // callback above.
            if (Device.ParameterSetProperties.Get<IParameterSetItem>("DHCP").FilteredBySupportedFirmware())
            {
                return m_ChangeConnectionHelper.WriteDeviceCommParams();
            }
            else
                return new DhcpCapableDeviceChangeTcpConnectionStrategy(this, new IpQueryingStrategy(this), false).SendAndApplyIpInterfaceParameters(ref progress, ToDoAfterIpParametersSentAndApplied);
        }
        #endregion
    }
}
