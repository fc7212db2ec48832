namespace CommunicationSettings.CPUtils.StationPlusExtensions
{
	using System;
	using Microsoft.Win32;

	/// <summary>
	/// Provides with information about Station+ installation located on a machine.
	/// </summary>
	public static class StationPlusManager
	{
		private static readonly bool _IsV2Installed;

		static StationPlusManager()
		{
			try
			{
				string registryKey = GetRegistryKeyByArchitecture();
				// A missing value defaults to "V1.0", and a missing key makes GetValue return
				// null; either way the result is false.
				var stationPlusVersion = Registry.GetValue(registryKey, @"Release", "V1.0") as string;
				_IsV2Installed = stationPlusVersion != null && stationPlusVersion.StartsWith("V02");
			}
			catch (Exception)
			{
				_IsV2Installed = false;
			}
		}

		/// <summary>
		/// Gets a value whether Station+ with version 2.*.*.* has been installed or not.
		/// </summary>
		public static bool IsV2Installed
		{
			get
			{
				return _IsV2Installed;
			}
		}

		private static string GetRegistryKeyByArchitecture()
		{
			var is64BitProcess = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64";
			// On AMD64 the value is read from the 32-bit registry view under Wow6432Node.
			if (!is64BitProcess)
			{
				return @"HKEY_LOCAL_MACHINE\SOFTWARE\Siemens\Shared Tools\CPMaPlus";
			}

			return @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Siemens\Shared Tools\CPMaPlus";
		}
	}
}
