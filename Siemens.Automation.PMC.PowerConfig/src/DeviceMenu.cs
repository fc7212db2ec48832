using System.Linq;
using DevExpress.XtraBars;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.PowerConfig
{
	/// <summary>
	/// The Device menu: its items carry the name of a device command in their Tag (a key of the
	/// parameter set's DictionaryCommands). Only the commands the current item's device type has
	/// are shown; a click runs the command on the device (a firmware package's Update firmware after its
	/// parameter page, ParameterControlForm). ViewsMenu does the same for the views.
	/// </summary>
	internal class DeviceMenu
	{
		private readonly BarSubItem m_BarSubItemDevice;
		private IProjectItemHandle m_Handle;

		internal DeviceMenu(BarSubItem barSubItemDevice)
		{
			m_BarSubItemDevice = barSubItemDevice;
		}

		/// <summary>
		/// Hides every link, then shows those whose Tag names a command of the handle's device
		/// type that is not hidden; a sub menu stays visible while one of its links is.
		/// </summary>
		internal void Update(IProjectItemHandle handle)
		{
			m_Handle = handle;
			m_BarSubItemDevice.BeginUpdate();
			try
			{
				UpdateVisibilities(m_BarSubItemDevice);
				UpdateEnabledStates();
			}
			finally
			{
				m_BarSubItemDevice.EndUpdate();
			}
		}

		/// <summary>
		/// A command filtered out by the device's supported tags or firmware stays disabled.
		/// </summary>
		internal void UpdateEnabledStates()
		{
			Device device = m_Handle != null ? m_Handle.GetBody<Device>() : null;
			OnCommands(m_BarSubItemDevice, (item, command) =>
			{
				item.Enabled = device != null && !command.FilteredBySupportedTags(device) && !command.FilteredBySupportedFirmware(device);
			});
		}

		/// <summary>
		/// Runs the command named by the clicked item's tag on the current device; an unknown tag
		/// or no current device is ignored.
		/// </summary>
		internal void OnItemClick(string tag)
		{
			Command command = GetCommand(tag);
			Device device = m_Handle != null ? m_Handle.GetBody<Device>() : null;
			if (command != null && device != null)
			{
				System.Action<DeviceAction> initDeviceAction;
				if (ParameterControlForm.GetParameter(device, command, out initDeviceAction))
				{
					device.CmdDeviceAction(command, initDeviceAction);
				}
			}
		}

		private Command GetCommand(string tag)
		{
			if (m_Handle == null || tag.IsNullOrEmpty())
			{
				return null;
			}

			Item item;
			if (!m_Handle.TypeId.GetParameterSet().DictionaryCommands.TryGetValue(tag, out item))
			{
				return null;
			}
			var command = item as Command;
			return command != null && !command.Hidden && (!command.Internal || FeatureToggle.Internal.IsActive) ? command : null;
		}

		private bool UpdateVisibilities(BarLinkContainerItem container)
		{
			bool anyVisible = false;
			foreach (BarItemLink link in container.ItemLinks.Cast<BarItemLink>().ToList())
			{
				var subItem = link.Item as BarLinkContainerItem;
				bool visible = subItem != null ? UpdateVisibilities(subItem) : GetCommand(link.Item.Tag as string) != null;
				link.Visible = visible;
				anyVisible |= visible;
			}
			return anyVisible;
		}

		private void OnCommands(BarLinkContainerItem container, System.Action<BarItem, Command> action)
		{
			foreach (BarItemLink link in container.ItemLinks.Cast<BarItemLink>().ToList())
			{
				var subItem = link.Item as BarLinkContainerItem;
				if (subItem != null)
				{
					OnCommands(subItem, action);
					continue;
				}
				Command command = GetCommand(link.Item.Tag as string);
				if (command != null)
				{
					action(link.Item, command);
				}
			}
		}
	}
}
