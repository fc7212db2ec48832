using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;

namespace Siemens.Automation.PMC.PowerConfig.Commands
{
	/// <summary>
	/// Switches the phase names between IEC and UL; while loading, the parameter sets are not
	/// reset.
	/// </summary>
	public class CommandSetPhaseIdentifier : CommandBase
	{
		private readonly IApplication m_Application;
		private readonly PhaseIdentifierType m_PhaseIdentifierType;
		private readonly bool m_IsLoading;

		public CommandSetPhaseIdentifier(IApplication application, PhaseIdentifierType phaseIdentifierType, bool isLoading)
		{
			m_Application = application;
			m_PhaseIdentifierType = phaseIdentifierType;
			m_IsLoading = isLoading;
		}

		protected override CommandResult Do()
		{
			m_Application.SetPhaseIdentifier(m_PhaseIdentifierType, m_IsLoading);

			return CommandResult.Success;
		}
	}
}
