using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Dialogs;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;


namespace Siemens.Automation.PMC.Business.Devices.PAC3200T.Action
{
	public class DigitalOutputControl : PAC3200TDeviceAction
	{
		private ChangingDigitalOutputs digitalOutputsDialog;

		private readonly List<IDeviceProperty> m_DigitalOutputProperties = new List<IDeviceProperty>();
		private readonly List<DigitalOutputInstance> m_DigitalBitCrumbs = new List<DigitalOutputInstance>();


		public DigitalOutputControl(Device device, string actionText)
			: base(device, actionText)
		{

		}


		public override void Execute()
		{
			if (!ShowDialog())
				return;

			// An even share per output. An empty collection divides by zero, but the loop then
			// never runs.
			double progress = System.Convert.ToDouble(100) / System.Convert.ToDouble(digitalOutputsDialog.DigitalOutputCollection.Count);

			// Loop to write digital outputs value to PM
			foreach (DigitalOutputInstance digitalOutput in digitalOutputsDialog.DigitalOutputCollection)
			{
				// Unit identifier defined in ModbusPortAddress table of PAC3200
				SendToDeviceNoResponse(new Address(0xEA69), new ActionCommand(digitalOutput.UValue));
				ProgressBarDialog.PerformStep(progress);
			}
		}


		/// <summary>
		/// Adds the DigitalOutputAction property only when it is active and the device reports mode
		/// 2, meaning pulse output.
		/// </summary>
		private void ActiveDigitalOutputs()
		{
			// read out active digital output
			var builderDigital = this.Device.ParameterSetProperties.Get<IDeviceProperty>("DigitalOutputAction");
			if (builderDigital.Active)
			{
				ushort[] bcReadBack;

				if (!ReceiveFromDevice(builderDigital, out bcReadBack))
					return;

				var bitCrumb = builderDigital.GetShadow<IDeviceProperty>();
				// Decoded on a shadow copy so the project value is not overwritten.
				bitCrumb.TransportValue = bcReadBack;

				// 2: is set for pulse and digitalimpuls is defined in manual as pulse
				if (bitCrumb.Value.ToString() == "2")
				{
					m_DigitalOutputProperties.Add(builderDigital);
				}
			}
		}

		private bool ShowDialog()
		{
			ActiveDigitalOutputs();

			// The BinaryOutput selection is read only when a pulse output exists; otherwise the
			// dialog opens with an empty list.
			if (m_DigitalOutputProperties.Count > 0)
			{
				// Read back the comboselection yes/no from BinaryOutput
				var bcSelection = this.Device.ParameterSetChannels.Get<ICompoundElement>("Output_Status/BinaryOutput0_");
				var builderBinaryOut = bcSelection.Compound;
				ushort[] bcReadBack;

				if (!ReceiveFromDevice(builderBinaryOut, out bcReadBack))
					return false;

				// a compund to define if combobox "yes"/"no" is selected for each Binaryoutput
				var intBcReadBack = Properties.TypeConverters.TransportValueConverter.TransportValueToInt32(bcReadBack);
				// The value read back is byte-swapped before being stored in the compound.
				bcSelection.Compound.TransportValue = Properties.TypeConverters.TransportValueConverter.Int32ToTransportValue_BytesSwaped(intBcReadBack);

				// a list to define the pulse output to be displayed in the dialog
				m_DigitalBitCrumbs.Add(new DigitalOutputInstance(bcSelection));
			}

			digitalOutputsDialog = new ChangingDigitalOutputs(m_DigitalBitCrumbs);

			if (digitalOutputsDialog.ShowDialog() != DialogResult.OK)
			{
				// Cancelling the dialog clears the status, so it counts as neither an error nor a
				// cancellation.
				Status.Reset();
				return false;
			}

			return true;
		}
	}

}
