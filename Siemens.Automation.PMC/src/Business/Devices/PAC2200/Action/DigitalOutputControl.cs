/*
 * Lets the user set the PAC2200 digital outputs in one dialog and then writes each value.
 * ShowDialog reads the DigitalOutputAction property; only when its value is 2 does it read the
 * output status compound, swap its bytes and wrap it for the dialog. Execute then sends each
 * output's UValue to one fixed address without waiting for a reply.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Dialogs;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200.Action
{
	public class DigitalOutputControl : PAC2200DeviceAction
	{
		private ChangingDigitalOutputs digitalOutputsDialog;
		private readonly List<IDeviceProperty> m_DigitalOutputProperties = new List<IDeviceProperty>();
		private readonly List<DigitalOutputInstance> m_DigitalBitCrumbs = new List<DigitalOutputInstance>(); 

		public DigitalOutputControl(Device device, string actionText)
			: base(device, actionText) { }

		/// <summary>
		/// Important: All output are setting together (with one common dlg) and sent!!
		/// </summary>
		public override void Execute()
		{
			if (!this.ShowDialog())
			{
				return;
			}

			// Progress is shared evenly, so four outputs give 25 each. With no outputs the
			// quotient is infinite, but the loop never runs.
			var step = (100d / digitalOutputsDialog.DigitalOutputCollection.Count);
			foreach (var output in this.digitalOutputsDialog.DigitalOutputCollection)
			{
				this.SendToDeviceNoResponse(new Address(0xea69), new ActionCommand(output.UValue));
				this.ProgressBarDialog.PerformStep(step);
			}
		}

		private void ActiveDigitalOutputs()
		{
			var property = this.Device.ParameterSetProperties.Get<IDeviceProperty>("DigitalOutputAction");

			// An inactive property or a failed read leaves the list empty. The value is parsed on
			// a shadow copy, so the property itself is untouched.
			if (property.Active)
			{
				ushort[] value;
				if (!this.ReceiveFromDevice(property, out value))
				{
					return;
				}

				var tmp = property.GetShadow<IDeviceProperty>();
				tmp.TransportValue = value;
				if (tmp.Value.ToString() == "2")
					this.m_DigitalOutputProperties.Add(property);
			}
		}

		private bool ShowDialog()
		{
			this.ActiveDigitalOutputs();

			if (this.m_DigitalOutputProperties.Count > 0)
			{
				ICompoundElement outputStatusChannel = this.Device.ParameterSetChannels.Get<ICompoundElement>(@"Output_Status/BinaryOutput0_");
				ICompound subcomp = outputStatusChannel.Compound;
				ushort[] value;
				if (!this.ReceiveFromDevice(subcomp, out value))
				{
					return false;
				}

				var byteValue = TransportValueConverter.TransportValueToInt32(value);
				// The words are read as an Int32 and stored back byte-swapped before the instance
				// is built.
				outputStatusChannel.Compound.TransportValue = TransportValueConverter.Int32ToTransportValue_BytesSwaped(byteValue);
				this.m_DigitalBitCrumbs.Add(new DigitalOutputInstance(outputStatusChannel));
			}

			this.digitalOutputsDialog = new ChangingDigitalOutputs(this.m_DigitalBitCrumbs);

			// Cancel resets Status rather than marking the action cancelled.
			if (this.digitalOutputsDialog.ShowDialog() != DialogResult.OK)
			{
				this.Status.Reset();
				return false;
			}

			return true;
		}
	}
}
