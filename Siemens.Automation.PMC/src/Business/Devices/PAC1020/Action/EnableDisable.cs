/*
 * Switches password protection on the device. Prepare reads a holding-register value, and Execute
 * writes it back with its bit of value 2 set or cleared, depending on whether that bit was set.
 * Confirmation goes to the password handler, which also runs its post-step after a write is sent.
 */
using System;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.PAC1020.Action
{
    [UsedImplicitly]
    public class EnableDisable : PAC1020DeviceAction
    {
        private readonly PasswordProtectionHandler m_PasswordProtectionHandler;
        private ushort passwordProtectionValue { get; set; }

        public EnableDisable(Device device, string actionText)
            : base(device, actionText)
        {
            m_PasswordProtectionHandler = new PasswordProtectionHandler(this, true);
        }

        protected override bool Confirmation()
        {
            return m_PasswordProtectionHandler.EnableDisableConfirmation();
        }

        public override bool Prepare()
        {
            IModbusResponseWithData<ushort[]> modbusResponseWithData = Master.ReadHoldingRegisters(Device.ParameterSetProperties.Get<IAddress>("PasswordProtection"));
            Status.SetFromCallStateEnum(modbusResponseWithData.CallState);
            if (modbusResponseWithData.CallState != CallStateEnum.Finished)
                return false;
            else
            {
                // The second register is kept whole for Execute, and its bit of value 2 decides
                // PasswordProtected: 3 gives protected, 1 gives unprotected.
                passwordProtectionValue = modbusResponseWithData.Result[1];
                PasswordProtected = (modbusResponseWithData.Result[1] & 2) > 0 ? true : false;
                return true;
            }
        }

        public override void Execute()
        {
            ushort address;
            ushort[] actionCommand;
            if (!PasswordProtected)
            {
                address = 65299;
                // Only 0 or 1 are raised by 2 (1 becomes 3). Any larger value in this branch sends
                // nothing and just completes the progress bar.
                if (passwordProtectionValue <= 1)
                    actionCommand = new ushort[] { 0, Convert.ToUInt16(passwordProtectionValue + 2) };
                else
                {
                    ProgressBarDialog.SetCurrentProgress(100, string.Empty);
                    return;
                }
            }
            else
            {
                // Convert.ToUInt16 throws if the stored password text is not a number from 0 to
                // 65535.
                ushort password = Convert.ToUInt16(Device.Password);
                address = 65295;
                // The password is sent twice, followed by the old value lowered by 2 (3 becomes
                // 1).
                if (passwordProtectionValue > 1)
                    actionCommand = new ushort[] { 0, password, 0, password, 0, Convert.ToUInt16(passwordProtectionValue - 2) };
                else
                {
                    ProgressBarDialog.SetCurrentProgress(100, string.Empty);
                    return;
                }
            }
            SendToDevice(new Address(address), new ActionCommand(actionCommand));
            // This runs only after a write was sent, because both early returns above skip it.
            m_PasswordProtectionHandler.EnableDisablePostExecute();
            ProgressBarDialog.SetCurrentProgress(100, string.Empty);
        }

    }
}
