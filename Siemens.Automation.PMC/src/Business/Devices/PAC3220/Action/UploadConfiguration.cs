/*
 * Reads a device's parameters over Modbus into its parameter set and then post-processes them.
 * Before the read, VerifyAction checks the order and serial numbers through the upload picker.
 * Execute runs a read executor step by step, advancing the progress dialog as it goes, and copies
 * the executor's result into Status. FinalizeAction then converts the numeric on/off color codes
 * into display colors, raises the parameter-changed event and derives the edit status from that
 * same Status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;

using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action {
	public class UploadConfiguration : PAC3220DeviceAction {

		/// <summary>
		/// constructor passes to baseclass
		/// </summary>
		/// <param name="device"></param>
		/// <param name="text"></param>

		public UploadConfiguration(Device device, string text)
			: base(device, text) {
		}

		/// <summary>
		///  Verifies the OrderNumber and SerialNumber
		/// </summary>
		/// <param name="orderNumber"> order number of the device </param>
		/// <param name="serialNumber"> serial number of the device </param>
		/// <returns> true if everything ok </returns>
		protected override bool VerifyAction(string orderNumber, string serialNumber) {
			// The upload proceeds only when the picker's Do returns false, because the result is
			// negated.
			return !UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber).Do();
		}

		/// <summary>
		/// make the callback to upload the parameters
		/// </summary>
		public override void Execute() {
			// only for internal version
			if (FeatureToggle.Internal.IsActive) {
				IModbusResponseWithData<IList<byte[]>> m = Master.ReadDeviceIdentification((byte) 0, (byte) 0);
				// Entry 2 of the identification response is stored as the firmware text; all zero
				// bytes are dropped before ASCII decoding, so NUL padding never reaches the
				// string.
				this.Device.ParameterSetProperties.Get<IProperty>(Properties.PropertiesEnum.DeviceFirmware.ToString()).SetValue(Encoding.ASCII.GetString(((IList<byte[]>) m.Result)[2].Where(x => x != 0x00).ToArray()));
			}

			if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled) {
				logger.Info(CreateDevicePropertyDump(GetDevicePropertiesToBeRead()));
			}

			ICommandExecutor executor = Master.GetExecutor(RequestTypeEnum.Read, this, GetDevicePropertiesToBeRead());

			// The full 100 percent is split evenly across the steps, for example 4 steps give 25
			// per step.
			double delta = Convert.ToDouble(100) / Convert.ToDouble(executor.NumberOfSteps);

			while (executor.Step()) {
				ProgressBarDialog.PerformStep(delta);
			}
			// The Step call that returns false also gets a progress increment here, and
			// SetCurrentProgress then forces the bar to 100 whatever the sum reached.
			ProgressBarDialog.PerformStep(delta);
			ProgressBarDialog.SetCurrentProgress(100, "");

			// If the executor produced no result, Status keeps its previous value, and
			// FinalizeAction later uses it to choose the edit status.
			if (executor.Result.HasValue) {
				this.Status.SetFromCallStateEnum(executor.Result.GetValueOrDefault());
			}
		}

		/// <summary>
		/// Finalize the uploaded parameters for the object
		/// </summary>
		protected override void FinalizeAction() {
			// Runs before the color codes are read, so the codes are taken after the adjustment.
			this.Device.AdjustParameter();

			object colorOn = this.Device.GetProperty<Business.Properties.IProperty>(Business.Properties.PropertiesEnum.Color_on.ToString()).Value.Value;
			object colorOff = this.Device.GetProperty<Business.Properties.IProperty>(Business.Properties.PropertiesEnum.Color_off.ToString()).Value.Value;

			Business.Properties.IProperty propColorOn = this.Device.GetProperty<Business.Properties.IProperty>(Business.Properties.PropertiesEnum.ColorOnProp.ToString());
			Business.Properties.IProperty propColorOff = this.Device.GetProperty<Business.Properties.IProperty>(Business.Properties.PropertiesEnum.ColorOffProp.ToString());

			// Codes 0 to 7 map to Red, Yellow, Orange, Green, Cyan, Blue, Purple and White; any
			// other code, such as 9, falls back to Red, the same as 0. A null value also ends up
			// as Red, because Convert.ToInt32 returns 0 for null.
			switch (Convert.ToInt32(colorOn)) {
				case 0:
					this.Device.SetValue(propColorOn, Color.Red);
					break;
				case 1:
					this.Device.SetValue(propColorOn, Color.Yellow);
					break;
				case 2:
					this.Device.SetValue(propColorOn, Color.Orange);
					break;
				case 3:
					this.Device.SetValue(propColorOn, Color.Green);
					break;
				case 4:
					this.Device.SetValue(propColorOn, Color.Cyan);
					break;
				case 5:
					this.Device.SetValue(propColorOn, Color.Blue);
					break;
				case 6:
					this.Device.SetValue(propColorOn, Color.Purple);
					break;
				case 7:
					this.Device.SetValue(propColorOn, Color.White);
					break;
				default:
					this.Device.SetValue(propColorOn, Color.Red);
					break;
			}


			// Uses the same code-to-color table and the same Red fallback for the off color.
			switch (Convert.ToInt32(colorOff)) {
				case 0:
					this.Device.SetValue(propColorOff, Color.Red);
					break;
				case 1:
					this.Device.SetValue(propColorOff, Color.Yellow);
					break;
				case 2:
					this.Device.SetValue(propColorOff, Color.Orange);
					break;
				case 3:
					this.Device.SetValue(propColorOff, Color.Green);
					break;
				case 4:
					this.Device.SetValue(propColorOff, Color.Cyan);
					break;
				case 5:
					this.Device.SetValue(propColorOff, Color.Blue);
					break;
				case 6:
					this.Device.SetValue(propColorOff, Color.Purple);
					break;
				case 7:
					this.Device.SetValue(propColorOff, Color.White);
					break;
				default:
					this.Device.SetValue(propColorOff, Color.Red);
					break;
			}

			// Raised only once both color properties are written, and before the base finalization
			// runs.
			this.Device.TriggerParameterSetChanged();
			base.FinalizeAction();

			// A problematic upload marks the device Undefined rather than Synchron, so a failed
			// read is never shown as matching the device.
			this.Device.EditStatus = this.Status.IsProblematic ? EditStatusEnum.Undefined : EditStatusEnum.Synchron;
		}

	}
}
