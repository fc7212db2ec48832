/*
 * Wraps an item in a navigation context and, when run, hands it with a navigation command to the
 * project notification service; the command reports success whether or not anything was sent.
 */
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Utils;
using log4net;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Commands
{
	/// <summary>
	/// Moves the current selection or view to an item by sending a notification.
	/// </summary>
	public class CommandSetCurrentItem : CommandBase
	{
		private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private readonly NavigationContext m_NavigationContext;
		private readonly NavigationCommand m_NavigationCommand;

		/// <summary>
		/// A bare handle becomes a context with only Handle set, so navigation uses the default
		/// command.
		/// </summary>
		public CommandSetCurrentItem(IProjectItemHandle handle)
			: this(new NavigationContext {Handle = handle})
		{}

		/// <summary>
		/// The parameterless base constructor applies here, so this command has no name and type
		/// NoChange.
		/// </summary>
		public CommandSetCurrentItem(NavigationContext navigationContext,
			NavigationCommand command = NavigationCommand.Default)
		{
			m_NavigationContext = navigationContext;
			m_NavigationCommand = command;
		}

		protected override CommandResult Do()
		{
			// A null context sends nothing and still returns success.
			if (m_NavigationContext != null)
			{
				// An invalid context is still sent when an explicit navigation command asks for
				// it.
				if (m_NavigationContext.IsValid || m_NavigationCommand != NavigationCommand.Default)
				{
					var notificationHandler = NotificationHandler.Instance.GetService<INotificationHandlerProjectProvider>();
					// Logs "<>" in place of a name when the context holds no handle.
					s_Logger.DebugFormat("SetCurrentItem to: {0}", m_NavigationContext.Handle != null ? m_NavigationContext.Handle.NameAndObjId : "<>");
					notificationHandler.FireSetCurrentContext(m_NavigationContext, m_NavigationCommand);
				}
			}

			return CommandResult.Success;
		}
	}
}
