/*
 * Makes a BDS device blink, falling back to the boot address when the device does not answer at
 * its configured address. DeviceValidation probes the "BDS_GLOBAL_STATE" register and sets
 * m_BootloaderMode. StartBlinking later uses that flag to redirect the ping to address 255, so
 * validation has to run before StartBlinking.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    public class SetBlinkingMode : BDSDeviceAction, IBlinkingCommandProvider
    {
        private bool m_BootloaderMode;

        public SetBlinkingMode(Device device, string actionText) : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableConfirmation = true;
        }

        public override bool DeviceValidation()
        {
            ushort[] values;
            m_BootloaderMode = false;
            // If the normal address answers, the base validation decides. Otherwise the same
            // register is read with Modbus address 255 set temporarily, and an answer there
            // switches on bootloader mode.
            if (!ReceiveFromDevice(Device.ParameterSetChannels.Get<IAddress>("BDS_GLOBAL_STATE"), out values))
            {
                m_BootloaderMode = false;
                RunActionWithTemporaryAddress(255, (() => { if (ReceiveFromDevice(Device.ParameterSetChannels.Get<IAddress>("BDS_GLOBAL_STATE"), out values)) { m_BootloaderMode = true; } }));
            }
            // In bootloader mode the base validation is skipped entirely.
            return m_BootloaderMode || base.DeviceValidation();
        }

        public override void Execute()
        {
            if (IsQuiet)
            {
                StartBlinking();
            }
            else
            {
                SetBlinkingBox.Show(Device.Handle, StartBlinking, null);
            }
        }

        public bool StartBlinking()
        {
            var actionCommand = DeviceCommandFactory.CreatePing(Device);

            /* emergency: use boot address in function mode...*/
            if (m_BootloaderMode)
            {
                ((Address)actionCommand.Item1).ModbusAddress = 255;
            }
            // The ping goes to the device address, or to address 255 when validation found
            // bootloader mode.
            return SendToDevice(actionCommand.Item1, actionCommand.Item2);
        }

        // BDS stops blinking themselves.
        public bool StopBlinking()
        {
            // Nothing is sent to the device; true tells the caller that stopping succeeded.
            return true;
        }
    }
}
