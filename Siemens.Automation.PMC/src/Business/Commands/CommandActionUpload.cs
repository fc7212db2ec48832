/*
 * Uploads the configuration of the device behind each handle, one after another, through the
 * device's UploadConfiguration command. A successful upload copies the communication parameters
 * into the handle and marks it Synchron. A user stop ends the whole run with Canceled.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.DeviceSearch;
using System;
using System.Collections.Generic;
using Resources = Siemens.Automation.PMC.Business.Commands.Resources;

namespace Siemens.Automation.PMC.Business.Commands
{
	public class CommandActionUpload : CommandBase
	{
		private readonly IEnumerable<IProjectItemHandle> m_Handles;
		private readonly Action<DeviceAction> m_InitDeviceAction;

		/// <summary>
		/// Wraps the two flags into an init action that sets them on the DeviceAction before it
		/// runs.
		/// </summary>
		public CommandActionUpload(IEnumerable<IProjectItemHandle> handles, bool checkConfiguration = true, bool disableProgressBar = false)
			: this(handles, x => { x.CheckConfiguration = checkConfiguration; x.DisableProgressBar = disableProgressBar;})
		{
		}
		public CommandActionUpload(IEnumerable<IProjectItemHandle> handles, Action<DeviceAction> initDeviceAction)
			: base(() => Resources.CommandActionUpload_Text, CommandType.Normal)
		{
			m_Handles = handles;
			m_InitDeviceAction = initDeviceAction;
		}

		protected override CommandResult Do()
		{
			foreach (IProjectItemHandle handle in m_Handles)
			{
				Device device = handle.GetBody<Device>();
				// Range adjustment stays off during the upload; if the user stops it, the method
				// switches it back on for that device before it returns.
				device.ParameterValueRangeAdjust = false;
				device.CmdDeviceAction(device.ParameterSet.DictionaryCommands["UploadConfiguration"] as Command, m_InitDeviceAction);

				// Any other failure leaves the handle unchanged and the loop moves on, so the
				// command still ends in Success. Handles uploaded before a user stop keep their
				// upload and status.
				if (device.CmdDeviceActionSucceed)
				{
					SearchDeviceCommunicationParameters.CopyCommunicationParameters(handle);
					handle.EditStatus = EditStatusEnum.Synchron;
				}
				else if (device.CmdDeviceActionStoppedByUser)
				{
					device.ParameterValueRangeAdjust = true;
					return CommandResult.Canceled;
				}

				device.ParameterValueRangeAdjust = true;
			}

			return CommandResult.Success;
		}
	}
}
