using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Commands;

namespace Siemens.Automation.PMC.PowerConfig.Commands
{
	/// <summary>
	/// Opens the help file named by the help provider at its contents, index or search page.
	/// Without a help file the command fails and nothing is shown.
	/// </summary>
	public class CommandShowHelp : CommandBase
	{
		private readonly Control m_Parent;
		private readonly HelpProvider m_HelpProvider;
		private readonly HelpNavigator m_HelpNavigator;

		public CommandShowHelp(Control parent, HelpProvider helpProvider, HelpNavigator helpNavigator)
		{
			m_Parent = parent;
			m_HelpProvider = helpProvider;
			m_HelpNavigator = helpNavigator;
		}

		protected override CommandResult Do()
		{
			if (string.IsNullOrEmpty(m_HelpProvider.HelpNamespace))
			{
				return CommandResult.Error;
			}

			Help.ShowHelp(m_Parent, m_HelpProvider.HelpNamespace, m_HelpNavigator);

			return CommandResult.Success;
		}
	}
}
