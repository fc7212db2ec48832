/*
 * Lets the user switch the device's digital outputs. ShowDialog collects the outputs whose Action
 * setting is "2": two on the base device, plus two per option slot, but only where the device
 * carries that slot's tag. For each of them, ShowDialog reads the matching output-status compound
 * from the device and stores it back byte-swapped. It then shows a dialog built from those
 * outputs. After OK, Execute sends one command per output in the dialog's collection to a single
 * register. Each command combines a per-output value with the output's chosen value.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Dialogs;
using Siemens.Automation.PMC.Controls.Dialogs.Factories;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class DigitalOutputControl : PAC3220DeviceAction
    {
        /// <summary>
        /// Output names on the base device; slot outputs are listed inline in ShowDialog.
        /// </summary>
        private static readonly string[] m_DeviceProperties2DO = new[]
            {
                "DigitalOutput0.0",
                "DigitalOutput0.1"
            };

        private IChangingDigitalOutputsDialog m_DigitalOutputsDialog;
        /// <summary>
        /// Filled by ActiveDigitalOutputs and read by ShowDialog; it is not cleared between calls.
        /// </summary>
        private readonly List<IParameterSetItem> m_DigitalOutputs = new List<IParameterSetItem>();
        private readonly List<IDeviceProperty> m_DigitalOutputProperties = new List<IDeviceProperty>();

        public DigitalOutputControl(Device device, String actionText) :
            base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            // Confirmation succeeds only when the parameterless write-protection check passes.
            return (CheckWriteProtection());
        }

        public override void Execute()
        {
            // A failed status read or a dialog not closed with OK ends the action without sending
            // anything.
            if (!ShowDialog())
            {
                return;
            }

            // Progress is split evenly across the outputs; for example, four outputs give 25 per
            // step.
            double steps = (Convert.ToDouble(100)/Convert.ToDouble(m_DigitalOutputsDialog.DigitalOutputCollection.Count));

            if (!(CheckWriteProtection(WriteProtectionScopes.General)))
            {
                this.Status.SetError<DeviceActionError.FirmwareWriteProtectionError>();
                return;
            }

            // Every output in the dialog's collection is sent, and each send result is ignored.
            foreach (var digitalOutput in m_DigitalOutputsDialog.DigitalOutputCollection)
            {
                var actionCommand = GetCommand(digitalOutput);
                // Send Command
                SendToDevice(new Address(UInt16.Parse("EA69", System.Globalization.NumberStyles.AllowHexSpecifier)), actionCommand);
                ProgressBarDialog.PerformStep(steps);
            }
        }

        /// <summary>
        /// A non-empty modulSlot requires that tag in Device.Tags, otherwise every name is skipped.
        /// An output is kept only when its "&lt;name&gt;Action" property value reads "2".
        /// </summary>
        private void ActiveDigitalOutputs(String[] digitalOutputNames, string modulSlot)
        {
            foreach (var inName in digitalOutputNames)
            {
                if (!string.IsNullOrEmpty(modulSlot) && !this.Device.Tags.Contains(modulSlot))
                {
                    continue;
                }
                var pset = this.Device.ParameterSetProperties.Get(inName);
                if (this.Device.ParameterSetProperties.Get<IDeviceProperty>(inName + "Action").Value.ToString() == "2")
                {
                    m_DigitalOutputs.Add(pset);
                }
            }
        }

        /// <summary>
        /// The high byte comes from the matched channel name and crumb.UValue is ORed in. Example:
        /// DO_0.1_ with UValue 1 gives 0x0100 | 1 = 0x0101. An unknown name returns null.
        /// </summary>
        private ActionCommand GetCommand(DigitalOutputInstance crumb)
        {
            ushort command;

            switch ((crumb.CustomParam as ICompoundElement).Name)
            {
                case ("Output_Status/Output_Status_Device/DO_0.0_"):
                    command = (ushort)(0);
                    break;
                case ("Output_Status/Output_Status_Device/DO_0.1_"):
                    command = (ushort)(0x0100);
                    break;
                case ("Output_Status/Output_Status_Slot1/DO_4.0_"):
                    command = (ushort)(0x4000);
                    break;
                case ("Output_Status/Output_Status_Slot1/DO_4.1_"):
                    command = (ushort)(0x4100);
                    break;
                case ("Output_Status/Output_Status_Slot2/DO_8.0_"):
                    command = (ushort)(0x8000);
                    break;
                case ("Output_Status/Output_Status_Slot2/DO_8.1_"):
                    command = (ushort)(0x8100);
                    break;
                default: return null;
            }
            command |= crumb.UValue;

            return new ActionCommand(new[] { command });
        }

        private bool ShowDialog()
        {
            // Device Properties
            ActiveDigitalOutputs(m_DeviceProperties2DO, "");

            // DO on Slot 1
            ActiveDigitalOutputs(new[]
                {
                    "DigitalOutput4.0",
                    "DigitalOutput4.1"
                }, "MOD_DIDO_SLOT1");

            // DO on Slot 2
            ActiveDigitalOutputs(new[]
                {
                    "DigitalOutput8.0",
                    "DigitalOutput8.1"
                }, "MOD_DIDO_SLOT2");

            var listDigitalOutputInstances = new List<DigitalOutputInstance>();

            foreach (var pSetItem in m_DigitalOutputs)
            {
                // Extracts the first number in the item name; "DigitalOutput4.0" yields "4.0",
                // which forms the channel key "DO_4.0_".
                var matchName = Regex.Match(pSetItem.Name, "[0-9]+[.]?[0-9]*");

                // Channels are looked up in the order device, slot 1, slot 2, and only the first
                // match is used. Items that match none are left out of the dialog.
                if (this.Device.GetParameterSet().DictionaryChannels.ContainsKey("Output_Status/Output_Status_Device/DO_" + matchName.Value + "_"))
                {
                    var comp = this.Device.ParameterSetChannels.Get<ICompound>("Output_Status/Output_Status_Device/OutputStatusDeviceCompound");
                    ushort[] temp;
                    // A failed read aborts the dialog setup and returns false, even when other
                    // outputs were already read.
                    var statusResult = ReceiveFromDevice(comp, out temp);
                    if (!statusResult)
                    {
                        return false;
                    }
                    var intvalue = TransportValueConverter.TransportValueToInt32(temp);
                    // The read value is stored back byte-swapped in the compound before the
                    // element of that compound is wrapped for the dialog.
                    comp.TransportValue = TransportValueConverter.Int32ToTransportValue_BytesSwaped(intvalue);

                    listDigitalOutputInstances.Add(new DigitalOutputInstance(
                        this.Device.ParameterSetChannels.Get<ICompoundElement>("Output_Status/Output_Status_Device/DO_" + matchName.Value + "_")));
                }
                else if (this.Device.GetParameterSet().DictionaryChannels.ContainsKey("Output_Status/Output_Status_Slot1/DO_" + matchName.Value + "_"))
                {
                    var comp = this.Device.ParameterSetChannels.Get<ICompound>("Output_Status/Output_Status_Slot1/OutputStatusSlot1Compound");
                    ushort[] temp;
                    var statusResult = ReceiveFromDevice(comp, out temp);
                    if (!statusResult)
                    {
                        return false;
                    }
                    var intvalue = TransportValueConverter.TransportValueToInt32(temp);
                    comp.TransportValue = TransportValueConverter.Int32ToTransportValue_BytesSwaped(intvalue);
                    listDigitalOutputInstances.Add(new DigitalOutputInstance(
                        this.Device.ParameterSetChannels.Get<ICompoundElement>("Output_Status/Output_Status_Slot1/DO_" + matchName.Value + "_")));
                }
                else if (this.Device.GetParameterSet().DictionaryChannels.ContainsKey("Output_Status/Output_Status_Slot2/DO_" + matchName.Value + "_"))
                {
                    var comp = this.Device.ParameterSetChannels.Get<ICompound>("Output_Status/Output_Status_Slot2/OutputStatusSlot2Compound");
                    ushort[] temp;
                    var statusResult = ReceiveFromDevice(comp, out temp);
                    if (!statusResult)
                    {
                        return false;
                    }
                    var intvalue = TransportValueConverter.TransportValueToInt32(temp);
                    comp.TransportValue = TransportValueConverter.Int32ToTransportValue_BytesSwaped(intvalue);
                    listDigitalOutputInstances.Add(new DigitalOutputInstance(
                        this.Device.ParameterSetChannels.Get<ICompoundElement>("Output_Status/Output_Status_Slot2/DO_" + matchName.Value + "_")));
                }
            }

            // Uses a registered dialog factory when one exists, otherwise a new DialogFactory.
            var dialogFactory = DependencyLookup.Get("DialogFactory") as IDialogFactory ?? new DialogFactory();
            m_DigitalOutputsDialog = dialogFactory.CreateChangingDigitalOutputsDialog(listDigitalOutputInstances);

            if (m_DigitalOutputsDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                // Resets the action status when the dialog is not confirmed.
                Status.Reset();
                return false;
            }
            return true;
        }
    }
}
