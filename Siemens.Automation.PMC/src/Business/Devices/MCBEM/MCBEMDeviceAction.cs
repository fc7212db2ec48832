/*
 * Base class for MCBEM device actions. It validates the connected device by reading its
 * identification data and looking up the order ID in the parameter set's "VariantList". It builds
 * the Modbus TCP master from the device's own communication settings. It also offers a Yes/No
 * confirmation dialog whose text comes from the overridable ConfirmationText property.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.CDC.Modbus;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.MCBEM
{
	public class MCBEMDeviceAction : PacDeviceAction
	{
		public MCBEMDeviceAction(Device device, string text) : base(device, text)
		{
		}

		/// <summary>
		/// Overrides the DeviceAction DeviceValidation() class.
		/// Checks if the device's order number is one of the variants of the opened project.
		/// </summary>
		/// <returns></returns>
		public override bool DeviceValidation()
		{
			IMData im = GetDeviceIM0Data();
			Siemens.Automation.PMC.Business.Properties.DropDownCollection variantList = Device.ParameterSet.GetDropDownCollection("VariantList");
			// Validation passes only when the identification read has finished and its order ID is
			// one of the listed variants. Any other call state also counts as a changed device.
			if (im.CallState == CallStateEnum.Finished && variantList.FindItemByValueMember(im.OrderID) != null)
			{
				return true;
			}
			Status.SetError<DeviceChangedError>();
			return false;
		}

		protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
		{
			// The Modbus address is taken from the device's communication settings and cast to a
			// byte.
			return new CDCModbusTcpMaster((byte)Device.Handle.Communication.ModbusAddress, transport, Device);
		}

		/// <summary>
		/// Shows the confirmation dialog with the configured text.
		/// </summary>
		protected bool ConfirmationDialog()
		{
			String text = ConfirmationText;
			// An empty text skips the dialog and returns false without marking the action
			// cancelled.
			if (text == String.Empty)
			{
				return false;
			}

			DialogResult dr = FeedbackHandler.Show(text, Text, PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK);
			// Any answer other than Yes marks the action cancelled as well as returning false.
			if (dr != DialogResult.Yes)
			{
				Status.IsCancelled = true;
			}
			return dr == DialogResult.Yes;
		}

		protected virtual String ConfirmationText { get; }
	}
}
