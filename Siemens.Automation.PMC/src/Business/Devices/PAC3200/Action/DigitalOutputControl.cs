/*
 * Lets the user switch the device's digital outputs. ShowDialog first reads the
 * DigitalOutputAction parameter from the device. Only when it is active and its decoded value is
 * "2" does it read the binary output status channel, swap its bytes and wrap it in a
 * DigitalOutputInstance. The dialog is then shown with whatever instances were collected. Execute
 * sends each instance's UValue to register 0xEA69 without waiting for a reply, splitting the
 * progress bar evenly among them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Dialogs;
using Siemens.Automation.PMC.Controls.Dialogs.Factories;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using NodaTime;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200.Action
{
    public class DigitalOutputControl : PAC3200DeviceAction
    {
        private IChangingDigitalOutputsDialog m_DigitalOutputsDialog;

        /// <summary>
        /// Receives DigitalOutputAction only when the device reports it in mode "2"; ShowDialog
        /// uses a non-empty list as the signal to read the output channel.
        /// </summary>
        private readonly List<IDeviceProperty> m_DigitalOutputProperties = new List<IDeviceProperty>();
        /// <summary>
        /// The instances passed to the dialog factory, which become the dialog's
        /// DigitalOutputCollection.
        /// </summary>
        private readonly List<DigitalOutputInstance> m_DigitalBitCrumbs = new List<DigitalOutputInstance>();

        public DigitalOutputControl(Device device, string actionText)
            : base(device, actionText)
        {
        }

        public override void Execute()
        {    
            if (!ShowDialog()) return;
            // Each send advances the bar by an equal share, for example 100 / 2 = 50 for two
            // outputs.
            double stepWidth = Convert.ToDouble(100) / Convert.ToDouble(m_DigitalOutputsDialog.DigitalOutputCollection.Count);

            foreach (DigitalOutputInstance digitalOutputInstance in m_DigitalOutputsDialog.DigitalOutputCollection)
            {
                SendToDeviceNoResponse(new Address(0xEA69), new ActionCommand(digitalOutputInstance.UValue));
                ProgressBarDialog.PerformStep(stepWidth);
            }
        }

        private void ActiveDigitalOutputs()
        {
            var digitalActionParameter = Device.ParameterSetProperties.Get<IDeviceProperty>("DigitalOutputAction");

            if (digitalActionParameter.Active)
            {
                ushort[] uTransportValue;
                if (!ReceiveFromDevice(digitalActionParameter, out uTransportValue)) return;

                // The received raw value is decoded through the parameter's shadow, and only the
                // decoded text is compared.
                var shadow = digitalActionParameter.GetShadow<IDeviceProperty>();
                shadow.TransportValue = uTransportValue;
                if (shadow.Value.ToString() == "2")
                    m_DigitalOutputProperties.Add(digitalActionParameter);                
            }
        }

        private bool ShowDialog()
        {
            ActiveDigitalOutputs();

            if (m_DigitalOutputProperties.Count > 0)
            {
                var digitalActionParamChannel = Device.ParameterSetChannels.Get<ICompoundElement>("Output_Status/BinaryOutput0_step7");
                var test = digitalActionParamChannel.Compound;

                ushort[] transportValue;
                if (!ReceiveFromDevice(test, out transportValue)) return false;

                // The raw registers are turned into an int and stored back in byte-swapped form
                // before the dialog reads the channel.
                int i = TransportValueConverter.TransportValueToInt32(transportValue);
                digitalActionParamChannel.Compound.TransportValue = TransportValueConverter.Int32ToTransportValue_BytesSwaped(i);

                m_DigitalBitCrumbs.Add(new DigitalOutputInstance(digitalActionParamChannel));
            }

            // A factory registered under "DialogFactory" takes precedence, otherwise the default
            // DialogFactory is used.
            IDialogFactory dialogFactory = DependencyLookup.Get("DialogFactory") as IDialogFactory ?? new DialogFactory();

            m_DigitalOutputsDialog = dialogFactory.CreateChangingDigitalOutputsDialog(m_DigitalBitCrumbs);

            if (m_DigitalOutputsDialog.ShowDialog() != DialogResult.OK)
            {
                // Cancelling marks the action cancelled, and Execute returns without writing
                // anything.
                Status.IsCancelled = true;
                return false;
            }
            return true;
        }
    }
}
