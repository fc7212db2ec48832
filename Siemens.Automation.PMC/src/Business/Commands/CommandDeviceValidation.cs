/*
 * Runs a device action's validation while a project memento records changes. The result is Success
 * when the project changed, SuccessNoChange when it did not, and Error when validation returns
 * false.
 */
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;

using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Commands
{
	internal class CommandDeviceValidation : CommandBase
	{
		private readonly Device m_Device;

		private readonly DeviceAction m_Action;

		public CommandDeviceValidation(DeviceAction action) : base(() => Resources.CommandDeviceValidation_Text, CommandType.Normal)
		{
			m_Device = action.Device;
			m_Action = action;
		}

		protected override CommandResult Do()
		{
			ProjectMemento projectMemento = new ProjectMemento(m_Device.Project.NotificationHandler);
			// Recording ends when the using block is left, after HasChanges has been read.
			using (projectMemento.StartRecording())
			{
				if (m_Action.DeviceValidation())
				{
					return projectMemento.HasChanges ? CommandResult.Success : CommandResult.SuccessNoChange;
				}
			}
			return CommandResult.Error;
		}
	}
}
