using System;
using Microsoft.Win32;

namespace Siemens.Automation.PMC.PowerConfig
{
	/// <summary>
	/// Settings of the installation read from the current user's registry
	/// (HKEY_CURRENT_USER\Software\Siemens\PMC).
	/// </summary>
	internal class RegistrySettings
	{
		internal const string KeyName = @"Software\Siemens\PMC";

		/// <summary>
		/// Value "AllowInternal" (DWORD, not 0): the internal feature toggles may be switched on.
		/// </summary>
		internal bool AllowInternalFlag { get; private set; }

		internal RegistrySettings LoadFromRegistry()
		{
			try
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyName))
				{
					object value = key?.GetValue("AllowInternal");
					AllowInternalFlag = value != null && Convert.ToInt32(value) != 0;
				}
			}
			catch (Exception)
			{
				AllowInternalFlag = false;
			}
			return this;
		}
	}
}
