namespace CommunicationSettings.CPUtils.StationPlusExtensions
{
	using System;

	/// <summary>
	/// Represents a structure that encapsulates the station information.
	/// </summary>
	public class StationInfo
	{
		private readonly string m_MacAddress;
		private readonly string m_State;

		/// <summary>
		/// Initializes a new instance of <see cref="StationInfo"/> class.
		/// </summary>
		/// <param name="macAddress">MAC address of a station.</param>
		/// <param name="state">
		/// A state of the station. By now, possible states are: 
		///	<list type="bullet">
		///		<item>
		///			<term>NATIVE_PLUGGED</term>
		///		</item>
		///		<item>
		///			<term>PROJECTED</term>
		///		</item>
		///		<item>
		///			<term>NATIVE_UNPLUGGED</term>
		///		</item>
		///		<item>
		///			<term>NATIVE_MULTIPLE_CONNECTIONS</term>
		///		</item>
		///	</list>
		/// </param>
		/// <exception cref="System.ArgumentNullException">Any of the arguments is <c>NULL</c>.</exception>
		public StationInfo(string macAddress, string state)
		{
			if (string.IsNullOrEmpty(macAddress))
			{
				// The exception's parameter name is set to the argument value itself; an empty
				// string still throws here.
				throw new ArgumentNullException(macAddress);
			}

			if (string.IsNullOrEmpty(state))
			{
				throw new ArgumentNullException(state);
			}

			m_MacAddress = macAddress;
			m_State = state;

			// Both PROJECTED and NATIVE_PLUGGED count as projected; any other state shows the PG
			// mode text.
			IsProjected = state.Equals("PROJECTED", StringComparison.OrdinalIgnoreCase) ||
						  state.Equals("NATIVE_PLUGGED", StringComparison.OrdinalIgnoreCase);
			
			DisplayText = IsProjected ? Siemens.Common.Localization.LocalizationManager.GetString("TEXT_CPGENERAL_CONFIGUREDMODE") : Siemens.Common.Localization.LocalizationManager.GetString("TEXT_CPGENERAL_PGMODE");
		}

		/// <summary>
		/// Gets the MAC address of a station.
		/// </summary>
		public string MacAddress
		{
			get
			{
				return m_MacAddress;
			}
		}

		/// <summary>
		/// Gets the string representation of a station state.
		/// </summary>
		public string State
		{
			get
			{
				return m_State;
			}
		}

		/// <summary>
		/// Indicates if station is in projection mode.
		/// </summary>
		public bool IsProjected
		{
			get;
			private set;
		}

		/// <summary>
		/// Text that should be displayed to user as a station information.
		/// </summary>
		public string DisplayText
		{
			get;
			private set;
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			return DisplayText;
		}
	}
}
