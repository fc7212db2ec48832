/*
 * Switches the device's password protection on or off with one write of six words to the password
 * register. In normal use Prepare reads the current protection state, the
 * PasswordProtectionHandler confirmation collects the choice, and Execute encodes it. When Silent
 * is set, the read and the confirmation are skipped and SetProtection is written as given.
 */
using System;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    [UsedImplicitly]
    public class EnableDisable : PAC3120DeviceAction, IProtectionCommand
    {
        /// <summary>
        /// Start of the six-word block {0, password, 0, password, 0, protection state} written by
        /// Execute.
        /// </summary>
        private const ushort PasswordRegNumber = 65295;

        private readonly PasswordProtectionHandler m_PasswordProtectionHandler;

        public bool Silent { get; set; }
        public ushort SetProtection { get; set; }

        public EnableDisable(Device device, string actionText) : base(device, actionText) 
        {
            m_PasswordProtectionHandler = new PasswordProtectionHandler(this, true);
        }

        protected override bool Confirmation()
        {
            return Silent || m_PasswordProtectionHandler.EnableDisableConfirmation();
        }

        public override bool CheckPasswordRequirement()
        {
            // Silent mode skips the password check entirely.
            if (Silent)
                return true;

            return base.CheckPasswordRequirement();
        }

        public override bool Prepare()
        {
            if (!Silent)
            {
                IModbusResponseWithData<ushort[]> response = FunctionCaller.Read<ushort[]>(Master, Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection"), ModbusFunctionCodes.ReadHoldingRegisters3);
                // Any call state other than Finished fails this step, with the status already set
                // from that state.
                Status.SetFromCallStateEnum(response.CallState);
                if (response.CallState != CallStateEnum.Finished)
                    return false;

                // The second word read decides the flag: any nonzero value means protected.
                PasswordProtected = Convert.ToBoolean(response.Result[1]);
            }
            return true;
        }

        public override void Execute()
        {
            if (!Silent)
            {
                ChangeProtection();
            }
            else
            {
                // An empty or null password is sent as 0; otherwise the text must parse as a
                // 16-bit number.
                ushort passwordValue = string.IsNullOrEmpty(Device.Password) ? (ushort) 0 : Convert.ToUInt16(Device.Password);
                SendToDevice(new Address(PasswordRegNumber),
                    new ActionCommand(new ushort[] {0, passwordValue, 0, passwordValue, 0, SetProtection}));
            }

            ProgressBarDialog.SetCurrentProgress(100d, string.Empty);
        }

        private void ChangeProtection()
        {
            // Protection word: display protection adds 1 and Modbus protection adds 2, so both
            // give 3 and neither gives 0.
            ushort passwordProtectedState = 0;
            if (m_PasswordProtectionHandler.DisplayProtected) passwordProtectedState++;
            if (m_PasswordProtectionHandler.ModbusProtected) passwordProtectedState += 2;

            var passwordValue = Convert.ToUInt16(Device.Password);
            var offset = PasswordRegNumber;
            var modificationValue = new ushort[] { 0, passwordValue, 0, passwordValue, 0, passwordProtectedState };

            SendToDevice(new Address(offset), new ActionCommand(modificationValue));
        }
    }
}
