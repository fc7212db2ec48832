using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;

namespace Siemens.Automation.PMC.PowerConfig.Commands
{
	/// <summary>
	/// Switches the temperature unit between Celsius and Fahrenheit; while loading, the parameter
	/// sets are not reset.
	/// </summary>
	public class CommandSetTemperatureUnit : CommandBase
	{
		private readonly IApplication m_Application;
		private readonly TemperatureUnitType m_TemperatureUnitType;
		private readonly bool m_IsLoading;

		public CommandSetTemperatureUnit(IApplication application, TemperatureUnitType temperatureUnitType, bool isLoading)
		{
			m_Application = application;
			m_TemperatureUnitType = temperatureUnitType;
			m_IsLoading = isLoading;
		}

		protected override CommandResult Do()
		{
			m_Application.SetTemeratureUnit(m_TemperatureUnitType, m_IsLoading);

			return CommandResult.Success;
		}
	}
}
