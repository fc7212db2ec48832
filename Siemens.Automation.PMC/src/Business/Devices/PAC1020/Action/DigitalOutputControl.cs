using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Dialogs;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC1020.Action
{
    /// <summary>
    /// Device action that lets the user switch the meter's digital outputs: Confirmation reads the
    /// current output status and shows the dialog, Execute writes each chosen output as its own
    /// command.
    /// </summary>
    public class DigitalOutputControl : PAC1020DeviceAction
    {
        //StatusWord behaves like a 32 bit long. In order to send the Data 8bit need to be appended in 2 blocks
        private static readonly string[] DeviceProperties2DO = {"DigitalOutput0.0"};

        private ChangingDigitalOutputs m_DigitalOutputsDialog;

        /// <summary>
        /// Filled only with outputs whose "&lt;name&gt;Action" property equals "1"; outputs with
        /// any other value never reach the dialog.
        /// </summary>
        private readonly List<IParameterSetItem> m_DigitalOutputs = new List<IParameterSetItem>();

        /// <summary>
        /// This list is a kind of cache. It needs to be same order as in the dialog box. Otherwise we need a dialog open event handler for re-binding
        /// </summary>
        private readonly List<DigitalOutputInstance> m_DigitalOutputProperties = new List<DigitalOutputInstance>();

        /// <summary>
        /// This constructor requests the setting from the device and the user.
        /// </summary>
        /// <param name="device">The device (which has the ability to communicate with the device).</param>
        /// <param name="actionText">Text describing the action. Defined in the config-file.</param>
        public DigitalOutputControl([NotNull] Device device, [NotNull] string actionText)
            : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            base.Confirmation();
            ActiveDigitalOutputs(DeviceProperties2DO);

            // The status must be read before the dialog is built, because the dialog's bit
            // elements take their shown state from this compound's transport value.
            ICompound status = Device.ParameterSetChannels.Get<ICompound>("Output_Status_/Output_Status_Device/DO");
            ushort[] statusWord16Bit;
            if (!ReceiveFromDevice(status, out statusWord16Bit))
            {
                Status.SetError<CommandFailedError>();
                return false;
            }

            //LittleEndian 16 bit values
            int valueToSetDO = TransportValueConverter.TransportValueToInt32(statusWord16Bit);
            // The received registers are converted to an Int32 and written back with swapped
            // bytes, so the bit elements read the device's byte order correctly.
            status.TransportValue = TransportValueConverter.Int32ToTransportValue_BytesSwaped(valueToSetDO);

            foreach (IParameterSetItem digitalOutPutItem in m_DigitalOutputs)
            {
                // Pulls the numeric suffix from the property name, e.g. "DigitalOutput0.0" gives
                // "0.0", which selects the compound element "DO0.0".
                Match matchDO = Regex.Match(digitalOutPutItem.Name, @"[0-9]+[.]?[0-9]*");
                ICompoundElement digitalOutputBit = Device.ParameterSetChannels.Get<ICompoundElement>("Output_Status_/Output_Status_Device/DO" + matchDO.Value);
                // Entries are added in the order of m_DigitalOutputs, and the dialog binds to them
                // in that same order.
                m_DigitalOutputProperties.Add(new DigitalOutputInstance(digitalOutputBit));
            }
            m_DigitalOutputsDialog = new ChangingDigitalOutputs(m_DigitalOutputProperties);

            // Any result other than OK, including closing the window, counts as a cancel so that
            // Execute is not run.
            if (!(m_DigitalOutputsDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK))
            {
                Status.IsCancelled = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method enables the DigitalOutputs that will get an activated value
        /// </summary>
        /// <param name="digitalOutputNames">Names of the DigitalOutput properties on the device</param>
        private void ActiveDigitalOutputs(string[] digitalOutputNames)
        {
            foreach (string digitalOutputItemName in digitalOutputNames)
            {
                IParameterSetItem disabledDO = Device.ParameterSetProperties.Get(digitalOutputItemName);
                if (Device.ParameterSetProperties.Get<IProperty>(digitalOutputItemName + "Action").Value.ToString() ==
                    "1")
                    m_DigitalOutputs.Add(disabledDO);
            }
        }

        /// <summary>
        /// This method writes the stored settings (info dialog) to the device.
        /// </summary>
        public override void Execute()
        {
            //this is the percentage value for updating the progress bars DigitalOutputsDialog.DigitalOutputCollection.Count
            double percentageValue = Convert.ToDouble(100) / Convert.ToDouble(m_DigitalOutputsDialog.
                                                                     DigitalOutputCollection.
                                                                     Count);
            // One command per output; each step advances the progress bar by 100 divided by the
            // output count, e.g. 100 for a single output.
            foreach (DigitalOutputInstance digitalOutputInstance in m_DigitalOutputsDialog.DigitalOutputCollection)
            {
                ICompoundElement param = digitalOutputInstance.CustomParam as ICompoundElement;

                ActionCommand actionCommand = GetCommand(param, digitalOutputInstance.UValue);
                SendToDevice(new Address(60009), actionCommand);
                ProgressBarDialog.PerformStep(percentageValue);
            }
        }

        /// <summary>
        /// This method builds up the action command: the state chosen for the given bit element
        /// is ORed into the base value of its digital output and sent as an ushort(16bit).
        /// </summary>
        /// <param name="bitCrumb">Property holding a definition of which Bit is to be set</param>
        /// <param name="theBit">the state the user chose for the output</param>
        /// <returns>a user directed action to be pushed towards the plc</returns>
        private ActionCommand GetCommand(ICompoundElement bitCrumb, ushort theBit)
        {
            // The base value for the output is ORed with the bit value, so for DO0.0 with base
            // 0x0000 the command word equals the bit itself (0 or 1).
            ushort baseOrOffsetDO0;//0x0100

            string bitCrumbName = bitCrumb.Name;
            // Only DO0.0 is recognised; for any other element null is returned.
            if (bitCrumbName == "Output_Status_/Output_Status_Device/DO0.0")
            {
                baseOrOffsetDO0 = 0x0000;
            }
            else
                return null;
            
            baseOrOffsetDO0 = (ushort) (baseOrOffsetDO0 | theBit);
            return new ActionCommand(new ushort[] { baseOrOffsetDO0 });
        }
    }
}
