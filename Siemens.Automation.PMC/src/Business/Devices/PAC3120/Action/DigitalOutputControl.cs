/*
 * Lets the user switch the device's digital outputs by hand. Confirmation picks the outputs whose
 * "<name>Action" property reads "2" and reads the output status compound from the device. It then
 * wraps each matching DO_ channel in a DigitalOutputInstance and shows them in a
 * ChangingDigitalOutputs dialog. Execute writes one command per output in that dialog's collection
 * to the output control register. Execute reads the dialog that only Confirmation creates, so
 * Confirmation must have run and returned true first.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Dialogs;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    public class DigitalOutputControl : PAC3120DeviceAction
    {
        /// <summary>
        /// Holding register that receives one command word per output from Execute.
        /// </summary>
        private const ushort OutputStatusDeviceControlRegNumber = 60009;

        private ChangingDigitalOutputs m_DigitalOutputsDialog;

        /// <summary>
        /// Outputs chosen by ActiveDigitalOutputs; this list is only appended to, never cleared
        /// here.
        /// </summary>
        private readonly List<IParameterSetItem> m_DigitalOutputs = new List<IParameterSetItem>();

        private readonly List<DigitalOutputInstance> m_DigitalOutputProperties = new List<DigitalOutputInstance>();

        /// <summary>
        /// Property names checked by ActiveDigitalOutputs; each one is also the prefix of its
        /// "&lt;name&gt;Action" property.
        /// </summary>
        private static readonly string[] DeviceProperties2DO = new[] { "DigitalOutput0.0", "DigitalOutput0.1" };

        public DigitalOutputControl(Device device, string actionText) : base(device, actionText) { }

        protected override bool Confirmation()
        {
            base.Confirmation();  
            // Must run before the loop below, which walks the list this call fills.
            ActiveDigitalOutputs(DeviceProperties2DO);
           
            ICompound tmpStatusCompound = Device.ParameterSetChannels.Get<ICompound>(@"Output_Status/Output_Status_Device/OutputStatusDeviceCompound");
            ushort[] receivedStatusValue;

            // A failed read ends the action with CommandFailedError before any dialog is shown.
            if (!ReceiveFromDevice(tmpStatusCompound, out receivedStatusValue))
            {
                Status.SetError<CommandFailedError>();
                return false;
            }

            var outputValueUsVal = TransportValueConverter.TransportValueToInt32(receivedStatusValue);
            // Stores the received status back in the compound with its bytes swapped by the
            // converter.
            tmpStatusCompound.TransportValue = TransportValueConverter.Int32ToTransportValue_BytesSwaped(outputValueUsVal);

            foreach (var digitalInput in m_DigitalOutputs)
            {
                // Takes the first number with an optional fraction from the name, e.g.
                // "DigitalOutput0.1" gives "0.1", which forms the channel key "DO_0.1_".
                var found = Regex.Match(digitalInput.Name, @"[0-9]+[.]?[0-9]*");
                // Outputs without a matching DO_ channel in the parameter set get no entry in the
                // dialog.
                if (this.Device.GetParameterSet().DictionaryChannels.ContainsKey("Output_Status/Output_Status_Device/DO_" + found.Value + "_"))
                {
                    ICompound outputStatusCompound = Device.ParameterSetChannels.Get<ICompound>(@"Output_Status/Output_Status_Device/OutputStatusDeviceCompound");
                    ushort[] recOutputStatus;
                    if (!ReceiveFromDevice(outputStatusCompound, out recOutputStatus))
                        return false;

                    var outputUsVal = TransportValueConverter.TransportValueToInt32(receivedStatusValue);
                    outputStatusCompound.TransportValue = TransportValueConverter.Int32ToTransportValue_BytesSwaped(outputUsVal);

                    m_DigitalOutputProperties.Add(new DigitalOutputInstance(Device.ParameterSetChannels.Get<ICompoundElement>(@"Output_Status/Output_Status_Device/DO_" + found.Value + "_")));
                }
            }

            m_DigitalOutputsDialog = new ChangingDigitalOutputs(m_DigitalOutputProperties);

            // Any result other than OK marks the action cancelled and stops it before Execute.
            if (m_DigitalOutputsDialog.ShowDialog() != DialogResult.OK)
            {
                Status.IsCancelled = true;
                return false;
            }
            return true;
        }

        private void ActiveDigitalOutputs(string[] digitalOutputNames)
        {
            foreach (string digName in digitalOutputNames)
            {
                IParameterSetItem itemDigital = this.Device.ParameterSetProperties.Get(digName);
                var digAction = this.Device.ParameterSetProperties.Get<IProperty>(digName + "Action");
                if (digAction.Value.ToString() == "2")
                    m_DigitalOutputs.Add(itemDigital);
            }
        }
       

        public override void Execute()
        {
            if (!CheckWriteProtection(WriteProtectionScopes.General))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return;
            }

            // Splits 100 percent evenly over the outputs, e.g. two outputs give 50 per step.
            var progress = (100) / Convert.ToDouble(m_DigitalOutputsDialog.DigitalOutputCollection.Count);

            foreach (var digitalOut in m_DigitalOutputsDialog.DigitalOutputCollection)
            {
                // UValue is the state chosen in the dialog; GetCommand merges it with the output's
                // class bits.
                ActionCommand doCmd = GetCommand(digitalOut.CustomParam as ICompoundElement, digitalOut.UValue);         
                SendToDevice(new Address(OutputStatusDeviceControlRegNumber), doCmd);
                ProgressBarDialog.PerformStep(progress);
            }
        }

        /// <summary>
        /// Builds the single command word: the high byte selects the output and the state is ORed
        /// into the low bits. For example, DO_0.1_ with state 1 gives 0x100 | 1 = 0x101, and
        /// DO_0.0_ with state 1 gives 0x0001. Any other element name gives null.
        /// </summary>
        private ActionCommand GetCommand(ICompoundElement bitCrumb, ushort doState)
        {
            ushort doClass;
            switch (bitCrumb.Name)
            {
              case "Output_Status/Output_Status_Device/DO_0.0_":
                    doClass = 0x00;
                    break;
              case "Output_Status/Output_Status_Device/DO_0.1_":
                    doClass = 0x100;
                    break;
                default:
                    return null;
            }

            doClass |= doState;

            return new ActionCommand(new ushort[] { doClass });
        }

    }
}
