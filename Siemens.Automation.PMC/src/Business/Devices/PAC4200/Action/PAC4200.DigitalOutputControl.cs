/*
 * Lets the user switch the PAC4200's digital outputs by hand. ShowDialog first collects the
 * outputs of the base device and of DIDO modules in slots 1 and 2 whose action setting reads back
 * from the device as 2. It then reads each matching output-status group from the device and hands
 * those outputs to a dialog. Execute goes on only after the dialog returns OK: it turns each
 * dialog entry into one command word, writes it to a single fixed address and advances the
 * progress bar once per entry. m_DigitalOutputsDialog carries the dialog from ShowDialog to
 * Execute, and m_DigitalOutputProperties gathers active outputs across the three
 * ActiveDigitalOutputs calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls.Dialogs;
using Siemens.Automation.PMC.Controls.Dialogs.Factories;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public class DigitalOutputControl : PAC4200DeviceAction
    {
        #region Properties
        /// <summary>
        /// Created in ShowDialog and read by Execute, so it is null until ShowDialog has run.
        /// </summary>
        private IChangingDigitalOutputsDialog m_DigitalOutputsDialog;

        /// <summary>
        /// Filled by ActiveDigitalOutputs with the compounds of outputs whose action reads back as
        /// 2; ShowDialog maps each entry to an output-status channel.
        /// </summary>
        private readonly List<IDeviceProperty> m_DigitalOutputProperties = new List<IDeviceProperty>();

        /// <summary>
        /// Output names of the base device, which ShowDialog checks without any slot tag.
        /// </summary>
        private static readonly string[] m_DeviceProperties2DO = { "DigitalOutput0.0", "DigitalOutput0.1" };

        #endregion

        #region Constructor
        public DigitalOutputControl(Device device, string actionText)
            : base(device, actionText)
        {

        }

        #endregion

        #region Methods
        /// <summary>
        /// The action proceeds only if the write protection check passes.
        /// </summary>
        protected override bool Confirmation()
        {
            return CheckWriteProtection();
        }

        public override void Execute()
        {
            if (!ShowDialog()) return;

            // Each dialog entry gets an equal share of 100, e.g. 4 outputs give steps of 25.
            double step = Convert.ToDouble(100) / Convert.ToDouble(m_DigitalOutputsDialog.DigitalOutputCollection.Count);

            foreach (var item in m_DigitalOutputsDialog.DigitalOutputCollection)
            {
                var command = GetCommand(item);
                SendToDevice(new Address(60009), command);
                ProgressBarDialog.PerformStep(step);
            }
        }

        /// <summary>
        /// For each name, reads the output's action setting from the device and keeps the output's
        /// compound when the value is 2. An empty modulSlot marks base-device outputs; otherwise
        /// the device must carry that slot tag, so outputs of a module that is not present are
        /// never read.
        /// </summary>
        private void ActiveDigitalOutputs(string[] digitalOutputNames, string modulSlot)
        {
            foreach (string s in digitalOutputNames)
            {
                var shadow = Device.ParameterSetProperties.Get<ICompound>(s);

                if (string.IsNullOrEmpty(modulSlot) || Device.Tags.Contains(modulSlot))
                {
                    // Only active digital outpus are added to the output list
                    var crumbAction = Device.ParameterSetProperties.Get<ICompoundElement>(s + "Action");
                    // Null, from a missing element or a failed read, leaves the output out.
                    int? action = ReadOnlineDigitalOutputAction(shadow, crumbAction);
                    if (action != null && action.Value == 2) // action == 2: Automatik
                        m_DigitalOutputProperties.Add(shadow);
                }
            }
        }

        /// <summary>
        /// Builds the command word for one dialog entry. The high byte is chosen from the channel
        /// name and repeats its digits, e.g. DO_4.1 gives 0x41, and the entry's UValue is ORed into
        /// the low bits: with UValue 1, DO_4.1 becomes 0x4100 | 1 = 0x4101. A name not in the list
        /// yields null.
        /// </summary>
        private ActionCommand GetCommand(DigitalOutputInstance crumb)
        {
            ushort temp;
            switch ((crumb.CustomParam as ICompoundElement).Name)
            {
                case "Output_Status/Output_Status_Device/DO_0.0_":
                    temp = 0;
                    break;
                case "Output_Status/Output_Status_Device/DO_0.1_":
                    temp = 256;
                    break;
                case "Output_Status/Output_Status_Slot1/DO_4.0_":
                    temp = 0x4000;
                    break;
                case "Output_Status/Output_Status_Slot1/DO_4.1_":
                    temp = 0x4100;
                    break;
                case "Output_Status/Output_Status_Slot2/DO_8.0_":
                    temp = 0x8000;
                    break;
                case "Output_Status/Output_Status_Slot2/DO_8.1_":
                    temp = 0x8100;
                    break;
                default:
                    return null;
            }

            temp |= crumb.UValue;

            return new ActionCommand(temp);
        }

        /// <summary>
        /// Reads the registers of the whole compound, decodes them through the shadow of the action
        /// element and returns the decoded value as int; null if either argument is null or the
        /// read fails.
        /// </summary>
        private int? ReadOnlineDigitalOutputAction(ICompound item, ICompoundElement crumb)
        {
            if (item != null && crumb != null)
            {
                ushort[] readback;
                if (!ReceiveFromDevice(item, out readback))
                {
                    return null;
                }

                var shadow = crumb.GetShadow<ICompoundElement>();
                shadow.Content = shadow.GetBytes(readback);

                return shadow.Value.ToInt();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Fills the list of active outputs, maps each one to its output-status channel, refreshes
        /// that channel's group from the device and opens the dialog. Returns false if any group
        /// read fails or the dialog is not confirmed with OK, and Execute then sends nothing.
        /// </summary>
        private bool ShowDialog()
        {
            this.ActiveDigitalOutputs(m_DeviceProperties2DO, "");
            this.ActiveDigitalOutputs(new[] { "DigitalOutput4.0", "DigitalOutput4.1" }, "MOD_DIDO_SLOT1");
            this.ActiveDigitalOutputs(new[] { "DigitalOutput8.0", "DigitalOutput8.1" }, "MOD_DIDO_SLOT2");

            // Convert to Dialog Instance
            List<DigitalOutputInstance> list = new List<DigitalOutputInstance>();
            foreach (IDeviceProperty item in m_DigitalOutputProperties)
            {
                // Takes the number from the property name, e.g. DigitalOutput4.0 gives 4.0, which
                // forms the channel key DO_4.0_.
                Match match = Regex.Match(item.Name, @"[0-9]+[.]?[0-9]*");
                // The channel is looked for in the device group first, then slot 1, then slot 2;
                // an output found in none of them is dropped.
                if (this.Device.GetParameterSet().DictionaryChannels.ContainsKey("Output_Status/Output_Status_Device/DO_" + match.Value + "_"))
                {
                    var allDO = Device.ParameterSetChannels.Get<ICompound>("Output_Status/Output_Status_Device/OutputStatusDeviceCompound");

                    // Reads the group compound that holds this output before the output element is
                    // passed to the dialog.
                    if (!ReceiveFromDevice(allDO, out ushort[] readback))
                    {
                        return false;
                    }

                    int intTransportValue = TransportValueConverter.TransportValueToInt32(readback);
                    // The readback is packed into a 32-bit value and stored back with its bytes
                    // swapped.
                    allDO.TransportValue = TransportValueConverter.Int32ToTransportValue_BytesSwaped(intTransportValue);

                    list.Add(new DigitalOutputInstance(Device.ParameterSetChannels.Get<ICompoundElement>("Output_Status/Output_Status_Device/DO_" + match.Value + "_")));
                }
                else if (this.Device.GetParameterSet().DictionaryChannels.ContainsKey("Output_Status/Output_Status_Slot1/DO_" + match.Value + "_"))
                {
                    var allDO = Device.ParameterSetChannels.Get<ICompound>("Output_Status/Output_Status_Slot1/OutputStatusSlot1Compound");

                    if (!ReceiveFromDevice(allDO, out ushort[] readback))
                    {
                        return false;
                    }

                    int intTransportValue = TransportValueConverter.TransportValueToInt32(readback);
                    allDO.TransportValue = TransportValueConverter.Int32ToTransportValue_BytesSwaped(intTransportValue);

                    list.Add(new DigitalOutputInstance(Device.ParameterSetChannels.Get<ICompoundElement>("Output_Status/Output_Status_Slot1/DO_" + match.Value + "_")));
                }
                else if (this.Device.GetParameterSet().DictionaryChannels.ContainsKey("Output_Status/Output_Status_Slot2/DO_" + match.Value + "_"))
                {
                    var allDO = Device.ParameterSetChannels.Get<ICompound>("Output_Status/Output_Status_Slot2/OutputStatusSlot2Compound");

                    if (!ReceiveFromDevice(allDO, out ushort[] readback))
                    {
                        return false;
                    }

                    int intTransportValue = TransportValueConverter.TransportValueToInt32(readback);
                    allDO.TransportValue = TransportValueConverter.Int32ToTransportValue_BytesSwaped(intTransportValue);

                    list.Add(new DigitalOutputInstance(Device.ParameterSetChannels.Get<ICompoundElement>("Output_Status/Output_Status_Slot2/DO_" + match.Value + "_")));
                }
            }

            // A factory registered under DialogFactory is used if present, otherwise the default
            // one.
            var factory = DependencyLookup.Get("DialogFactory") as IDialogFactory
                          ?? new DialogFactory();

            m_DigitalOutputsDialog = factory.CreateChangingDigitalOutputsDialog(list);

            if (m_DigitalOutputsDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                // Cancelling resets the action status before returning false.
                Status.Reset();
                return false;
            }
            return true;
        }
        #endregion
    }
}
