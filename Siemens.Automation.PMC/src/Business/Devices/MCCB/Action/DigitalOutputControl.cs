using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Dialogs;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
    public class DigitalOutputControl : MCCBDeviceAction
    {
        public DigitalOutputControl(Device device, string actionText)
            : base(device, actionText)
        {

        }


        #region Members

        // The dialog which shows the digital output controls for the user
        private ChangingDigitalOutputs digitalOutputsDialog;

        // A list of tuples, with first being the output property as read from the device.
        // Second is the path of the output state inside the channel properties
        private readonly List<Tuple<IDeviceProperty, string>> m_DigitalOutputProperties = new List<Tuple<IDeviceProperty, string>>();

        // The list of digital output instances for the control dialog
        private readonly List<DigitalOutputInstance> m_DigitalOutputs = new List<DigitalOutputInstance>();


        #endregion

        #region Methods

        public override void Execute()
        {
            // Show the dialog
            if (!ShowDialog())
                return;

            // If the dialog result is OK, write the new output control values to the device
            if (digitalOutputsDialog.DigitalOutputCollection.Count == 0)
            {
                ((System.Windows.Forms.Form)digitalOutputsDialog).Dispose();
                return;
            }

            double step = Convert.ToDouble(100) / Convert.ToDouble(digitalOutputsDialog.DigitalOutputCollection.Count +1);

            Dictionary<string, DeviceCommandFactory.RemoteOutputCommands> outs;

            if (Device.Tags.Contains("EFB"))
            {
                outs = new Dictionary<string, DeviceCommandFactory.RemoteOutputCommands>
                {
                    {"EFB_OUT_0",                     DeviceCommandFactory.RemoteOutputCommands.NoChange},
                    {"EFB_OUT_1",                     DeviceCommandFactory.RemoteOutputCommands.NoChange},
                    {"EFB_OUT_2",                     DeviceCommandFactory.RemoteOutputCommands.NoChange},
                    {"EFB_OUT_3",                     DeviceCommandFactory.RemoteOutputCommands.NoChange}
                };
            }
            else
            {
                outs = new Dictionary<string, DeviceCommandFactory.RemoteOutputCommands>()
                {
                    {"0",  DeviceCommandFactory.RemoteOutputCommands.NoChange},                    
                    {"MMB_OUT_1",  DeviceCommandFactory.RemoteOutputCommands.NoChange},                    
                    {"2",  DeviceCommandFactory.RemoteOutputCommands.NoChange},
                    {"3",  DeviceCommandFactory.RemoteOutputCommands.NoChange}
                };
            }
            foreach (DigitalOutputInstance instance in digitalOutputsDialog.DigitalOutputCollection)
            {
                outs[((IProperty)instance.CustomParam).Name] = instance.Value ? DeviceCommandFactory.RemoteOutputCommands.Activate : DeviceCommandFactory.RemoteOutputCommands.Deactivate;
                ProgressBarDialog.PerformStep(step);
            }
            ((System.Windows.Forms.Form)digitalOutputsDialog).Dispose();

            if (Device.Handle.Communication.PCInterface == "OverTD")
            {
                RunActionWithTemporaryAddress(10, () =>
                {
                    var cmd = DeviceCommandFactory.CreateSetRemoteOutput(Device, outs.Select(x => x.Value).ToArray());
                    SendToDevice(cmd.Item1, cmd.Item2);
                });
            }
            else
            {
                var cmd = DeviceCommandFactory.CreateSetRemoteOutput(Device, outs.Select(x => x.Value).ToArray());
                SendToDevice(cmd.Item1, cmd.Item2);
            }
            ProgressBarDialog.SetCurrentProgress(100);
        }

        /// <summary>
        /// Get all DigitalOutputs which is currently used from device 
        /// </summary>
        private void ActiveDigitalOutputs()
        {
            var names = new Dictionary<string, string>()
            {
                { "EFB_OUT_0", "EFB_IO_STATE/EFB_IO_STATE_M_OUT_0"},
                { "EFB_OUT_1", "EFB_IO_STATE/EFB_IO_STATE_M_OUT_1"},
                { "EFB_OUT_2", "EFB_IO_STATE/EFB_IO_STATE_M_OUT_2"},
                { "EFB_OUT_3", "EFB_IO_STATE/EFB_IO_STATE_M_OUT_3"},
                { "MMB_OUT_1", "MMB_IO_STATE/MMB_IO_STATE_M_OUT_1"}
            };

            foreach (var ioPin in names)
            {
                var prop = (IDeviceProperty)Device.ParameterSetProperties.Get(ioPin.Key).GetShadow();
                if (prop.Filtered())
                    continue;

                ushort[] receivedData;
                if (!ReceiveFromDevice((IAddress)prop, out receivedData)) return;

                prop.TransportValue = receivedData;

                if (prop.Value.ToString() == "21") // IS REMOTE_CMD_Output_Control
                    m_DigitalOutputProperties.Add(new Tuple<IDeviceProperty, string>(prop, ioPin.Value));
            }
        }
      

      

        /// <summary>
        /// Show the dialog the the user can manipulate the digital outputs
        /// The dialog will be shown only if there are current control outputs configured
        /// </summary>
        private bool ShowDialog()
        {
            ActiveDigitalOutputs();

            // if the device is configured to use one of the digital output source -> fill in the return values
            if (m_DigitalOutputProperties.Count > 0)
            {
                ushort[] receivedData;

                IDeviceProperty receivedOutputControlData = null;

                receivedOutputControlData = Device.ParameterSetChannels.Get<IDeviceProperty>(Device.Tags.Contains("EFB")? "EFB_IO_STATE" : "MMB_IO_STATE");

                // receive the read value from the device
                if (!ReceiveFromDevice((IAddress)receivedOutputControlData, out receivedData)) return false;

                foreach (var item in m_DigitalOutputProperties)
                {
                    var compound = Device.ParameterSetChannels.Get<ICompoundElement>(item.Item2);
                    var value = compound.GetBitCrumbValue(receivedData);

                    m_DigitalOutputs.Add(new DigitalOutputInstance { Value = value > 0, Text = compound.Text, CustomParam = item.Item1 });
                }
            }

            // call the digital output control dialog to enable the user to toggle the DigitalOutput values
            digitalOutputsDialog = new ChangingDigitalOutputs(m_DigitalOutputs);
            if (((System.Windows.Forms.Form)digitalOutputsDialog).ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                ((System.Windows.Forms.Form)digitalOutputsDialog).Dispose();
                Status.Reset();
                return false;
            }

            return true;
        }

        #endregion

    }
}
