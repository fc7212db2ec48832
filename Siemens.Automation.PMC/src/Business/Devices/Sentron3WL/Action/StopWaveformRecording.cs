/*
 * Sends a stop command for waveform A or B to the device's ControlMeteringCommand address, after
 * the write-protection check and the standard confirmation.
 */
using System;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    internal class StopWaveformRecording : Action3WL
    {
        /// <summary>
        /// Must be 'A' or 'B' before Execute, because the default '\0' or any other character makes
        /// Execute throw.
        /// </summary>
        public char WaveformIndex { get; set; }

        public StopWaveformRecording(Device device, string text)
            : base(device, text)
        {
            DisableProgressBar = true;
        }

        protected override bool Confirmation()
        {
            if (!CheckWriteProtection())
            {
                return false;
            }
            return StandardConfirmation();
        }

        public override void Execute()
        {
            ActionCommand action;
            // The index selects the command word: 'A' sends 0x0112 and 'B' sends 0x0113.
            switch (WaveformIndex)
            {
                case 'A':
                    action = new ActionCommand(new ushort[] { 0x0112 });
                    break;
                case 'B':
                    action = new ActionCommand(new ushort[] { 0x0113 });
                    break;
                default:
                    throw new Exception("Wrong index parameter: " + WaveformIndex);
            }

            DeviceCommand command = (DeviceCommand)Device.ParameterSet.DictionaryDeviceCommands[@"ControlMeteringCommand"];

            // The command is sent once, without the timed retry that StartWaveformRecording uses.
            SendToDevice(new Address(command), action);
        }
    }
}
