/*
 * Manages the EPROM programmer ("prommer") setup behind the S7EPR_0 log name. It detects whether
 * an external USB programmer or an internal one is present, creates the matching log devices, and
 * reads or writes which of them the LogDevice value of S7EPR_0 points at. External detection reads
 * a driver's Enum Count from the registry and then probes a log device through EpaApiManager.
 * Internal detection calls boolean exports of an EPROM API DLL loaded at run time.
 * IsInternalPrommerConnected stores its result in static fields that InstallInternalDevice and
 * GetSelectedInterface read, so it should run before them, and every platform branch keys on
 * PROCESSOR_ARCHITECTURE being "AMD64".
 */
namespace CommunicationSettings.CPUtils.CPManager
{
	using System;
	using System.IO;
	using System.Runtime.InteropServices;
	using Microsoft.Win32;
	using Siemens.Common.Trace;

	public static class PrommerUtilities
	{
		/// <summary>
		/// Set by IsInternalPrommerConnected to the kind it detected; starts as None.
		/// </summary>
		private static InternalPrommerType internalPrommerType = InternalPrommerType.None;
		private static string _magicInternalPrommerM4LogDevice = "InternalPrommer.EPROM.1";
		/// <summary>
		/// Comma-separated pair of external device names, written as the LogDevice value for
		/// External. GetSelectedInterface compares the stored value with this whole string exactly,
		/// so a reordered or single name reads back as None.
		/// </summary>
		private static string _magicPrommerString = "*_/MCDUSBMC7,*_/MCDUSBMMC";
		private static string _magicInternalPrommerString_M3 = "MCDPG"; // Windows for M3
		private static string _magicInternalPrommerString_M4 = "MCDPG4"; // Windows 64 for M4
		/// <summary>
		/// Starts with the M3 name and is reassigned by IsInternalPrommerConnected;
		/// InstallInternalDevice and GetSelectedInterface use whatever it holds at call time.
		/// </summary>
		private static string _magicInternalPrommerString = _magicInternalPrommerString_M3;

		/// <summary>
		/// If the device is missing, on AMD64 it is created from a definition through
		/// EpaApiManager; elsewhere the definition key is copied from DefaultLogDevices to
		/// LogDevices. The error code from the creation step is not checked.
		/// </summary>
		public static void InstallInternalDevice()
		{
			int error = 0;
			// Check if the internal prommer device is present, return if it's already present.
			EpaApiManager.GetLogDeviceValue(_magicInternalPrommerString, "L4DEVNAME", out error);

			// An error code of 0 from the L4DEVNAME read means the device already exists, so it is
			// never created twice.
			if (error == 0)
			{
				return;
			}

			if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
			{
				// From internal prommer 64, we create a logdevice that points to M4 hardware path. The internal prommer driver is the same.
				EpaApiManager.CreateLogDeviceFromDef64(_magicInternalPrommerString + ".EPROM", _magicInternalPrommerString, out error);
			}
			else
			{
				// HH always uses PG
				DirectDataAccess.CopyRegKey(@"SOFTWARE\SIEMENS\SINEC\DefDevices\DefaultLogDevices", _magicInternalPrommerString, @"SOFTWARE\SIEMENS\SINEC\LogDevices", _magicInternalPrommerString);
			}
		}

		// Install external device
		private static void InstallExternalDevice()
		{
			// IsExternalPrommerAvailable probes only the MC7 device, so both devices are recreated
			// whenever that one is missing; the error results are overwritten and not checked.
			if (!IsExternalPrommerAvailable())
			{
				if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
				{
					int error = 0;
					EpaApiManager.CreateLogDeviceFromDef64("*_/MCDUSBMC7", "*_/mcdusbmc7", out error);
					EpaApiManager.CreateLogDeviceFromDef64("*_/MCDUSBMMC", "*_/mcdusbmmc", out error);
				}
				else
				{
					DirectDataAccess.CopyRegKey(@"SOFTWARE\SIEMENS\SINEC\DefDevices\DefaultLogDevices", "*_/MCDUSBMC7", @"SOFTWARE\SIEMENS\SINEC\LogDevices", "*_/MCDUSBMC7");
					DirectDataAccess.CopyRegKey(@"SOFTWARE\SIEMENS\SINEC\DefDevices\DefaultLogDevices", "*_/MCDUSBMMC", @"SOFTWARE\SIEMENS\SINEC\LogDevices", "*_/MCDUSBMMC");
				}
			}
		}

		/// <summary>
		/// Reports a device when the Count value under the USB driver service's Enum key is above
		/// 0, using the service name with the x64 suffix on AMD64. A missing key or value, or a
		/// Count that is not an int, throws inside the try and yields false.
		/// </summary>
		private static bool IsExternalDeviceConnected()
		{
			bool isConnected = false;
			try
			{
				var registryPath = string.Empty;
				if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
				{
					registryPath = @"SYSTEM\CurrentControlSet\services\s7opusbx64\Enum";
				}
				else
				{
					registryPath = @"SYSTEM\CurrentControlSet\services\s7opusbx\Enum";
				}

				using (var key = Registry.LocalMachine.OpenSubKey(registryPath))
				{
					isConnected = (int)key.GetValue("Count") > 0;
				}
			}
			catch
			{ }
			return isConnected;
		}

		/// <summary>
		/// True only when hardware is connected and the "*_/MCDUSBMC7" log device returns a
		/// non-empty L4DEVNAME with error 0.
		/// </summary>
		public static bool IsExternalPrommerAvailable()
		{
			if (!IsExternalDeviceConnected())
			{
				return false;
			}


			int errCode = 0;
			string logdevice = EpaApiManager.GetLogDeviceValue("*_/MCDUSBMC7", "L4DEVNAME", out errCode);

			if (errCode == 0 && !string.IsNullOrEmpty(logdevice))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Installs the external log devices when hardware is present. If installation throws, the
		/// exception is logged and the result stays false, which also triggers the reset below.
		/// </summary>
		public static bool CheckExternalDeviceConnection()
		{
			bool isConnected = false;
			try
			{
				if (IsExternalDeviceConnected())
				{
					InstallExternalDevice();
					isConnected = true;
				}
			}
			catch (Exception e)
			{
				Logger.Log("Device Check. Device is not connected or exception. e:{0}", e.Message);
			}

			// When external interface is unavailable but it is set in logdevice
			// reset the logdevice to none
			if (!isConnected && GetSelectedInterface() == (int)PrommerInterfaceString.External)
			{
				SetSelectedInterface((int)PrommerInterfaceString.None);
			}

			return isConnected;
		}

		/// <summary>
		/// Writes the LogDevice value of S7EPR_0 for the given PrommerInterfaceString value and
		/// returns true when the EPA call reports error 0. Internal uses the M4 log device name on
		/// AMD64 and the M3 name otherwise.
		/// </summary>
		public static bool SetSelectedInterface(int prommerInterface)
		{
			int errCode = 0;

			switch ((PrommerInterfaceString)prommerInterface)
			{
				case PrommerInterfaceString.None:
					EpaApiManager.SetLogNameValue("S7EPR_0", "LogDevice", "", out errCode);
					break;
				case PrommerInterfaceString.Internal:
					if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
					{
						EpaApiManager.SetLogNameValue("S7EPR_0", "LogDevice", _magicInternalPrommerM4LogDevice, out errCode);
					}
					else
					{
						// M3. HH only uses M3.
						EpaApiManager.SetLogNameValue("S7EPR_0", "LogDevice", _magicInternalPrommerString_M3, out errCode);
					}
					break;
				case PrommerInterfaceString.External:
					EpaApiManager.SetLogNameValue("S7EPR_0", "LogDevice", _magicPrommerString, out errCode);
					break;
				// An unknown value writes nothing; errCode stays 0, so the method returns true.
				default:
					break;
			}

			if (errCode != 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Maps the LogDevice value of S7EPR_0 back to an interface. An exact match with the
		/// external pair gives External, and the current internal name or the M4 log device name
		/// gives Internal. Anything else, including a read error or an empty value, gives None.
		/// Example: after SetSelectedInterface(Internal) on AMD64, the stored M4 log device name
		/// reads back as Internal.
		/// </summary>
		public static int GetSelectedInterface()
		{
			int errCode = 0;

			string logDevice = EpaApiManager.GetLogNameValue("S7EPR_0", "LogDevice", out errCode);

			if (errCode == 0 && logDevice == _magicPrommerString)
			{
				return (int)PrommerInterfaceString.External;
			}
			else if (errCode == 0)
			{
				if (logDevice == _magicInternalPrommerString || logDevice == _magicInternalPrommerM4LogDevice)
				{
					return (int)PrommerInterfaceString.Internal;
				}
			}

			return (int)PrommerInterfaceString.None;
		}

		/// <summary>
		/// On AMD64 loads the 64-bit API DLL from the bin folder under the SIMATIC OAM path;
		/// elsewhere it loads the 32-bit one by bare file name. Callers treat a zero handle as "no
		/// internal programmer".
		/// </summary>
		private static IntPtr GetEpromDll()
		{
			try
			{
				if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
				{
					return Kernel32.LoadLibrary(Path.Combine(CPUtilities.GetSimaticOAMPath(), @"bin\s7epromapi64x.dll"));
				}
				return Kernel32.LoadLibrary("s7epromapi.dll");
			}
			catch
			{
				Logger.LogError("s7epromapi64x dll could not be located");
				return IntPtr.Zero;
			}
		}

		#region Check If Internal Prommer Connected
		/// <summary>
		/// Signature shared by all three exports: no arguments and a boolean result.
		/// </summary>
		private delegate bool PrommerDllCallDelegate();

		/// <summary>
		/// Looks up the named export, wraps it as a delegate and calls it; a failure at any step
		/// returns false instead of throwing. The M3 and M4 checks below follow the same pattern.
		/// </summary>
		private static bool IsInternalPrommerActive()
		{
			var epromDll = GetEpromDll();
			if (epromDll == IntPtr.Zero)
			{
				return false;
			}

			var internalPrommerActiveProc = Kernel32.GetProcAddress(epromDll, @"IsInternalPrommerActive");
			if (internalPrommerActiveProc == IntPtr.Zero)
			{
				return false;
			}

			var isInternalPrommerActiveFunc =
				(PrommerDllCallDelegate)
				Marshal.GetDelegateForFunctionPointer(internalPrommerActiveProc, typeof(PrommerDllCallDelegate));


			if (isInternalPrommerActiveFunc == null)
			{
				return false;
			}

			return isInternalPrommerActiveFunc();
		}

		/// <summary>
		/// M3 is tried first. Because the M3 check itself returns false when M4 is reported, an M4
		/// machine falls through to the second branch.
		/// </summary>
		public static bool IsInternalPrommerConnected()
		{
			if (IsInternalPrommerM3Connected())
			{
				internalPrommerType = InternalPrommerType.M3;
				// M3 log device to hw mapping
				_magicInternalPrommerString = _magicInternalPrommerString_M3;
				return true;
			}
			else if (IsInternalPrommerM4Connected())
			{
				internalPrommerType = InternalPrommerType.M4;
				// M4 log device to hw mapping
				_magicInternalPrommerString = _magicInternalPrommerString_M3;
				return true;
			}
			else
			{
				internalPrommerType = InternalPrommerType.None;
				return false;
			}
		}

		private static bool IsInternalPrommerM3Connected()
		{
			var epromDll = GetEpromDll();
			if (epromDll == IntPtr.Zero)
			{
				return false;
			}

			var internalPrommerM3ActiveProc = Kernel32.GetProcAddress(epromDll, @"IsPgWithInternalPrommer");
			if (internalPrommerM3ActiveProc == IntPtr.Zero)
			{
				return false;
			}

			var isInternalPrommerM3ActiveFunc =
				(PrommerDllCallDelegate)
				Marshal.GetDelegateForFunctionPointer(internalPrommerM3ActiveProc, typeof(PrommerDllCallDelegate));

			if (isInternalPrommerM3ActiveFunc == null)
			{
				return false;
			}
			
			// The M4 test runs first through short-circuit evaluation, so a machine reporting both
			// exports is not classified as M3.
			return !IsInternalPrommerM4Connected() && isInternalPrommerM3ActiveFunc();
		}

		private static bool IsInternalPrommerM4Connected()
		{
			var epromDll = GetEpromDll();
			if (epromDll == IntPtr.Zero)
			{
				return false;
			}

			var internalPrommerM4ActiveProc = Kernel32.GetProcAddress(epromDll, @"IsPGM4");
			if (internalPrommerM4ActiveProc == IntPtr.Zero)
			{
				return false;
			}

			var isInternalPrommerM4ActiveFunc =
				(PrommerDllCallDelegate)
				Marshal.GetDelegateForFunctionPointer(internalPrommerM4ActiveProc, typeof(PrommerDllCallDelegate));

			if (isInternalPrommerM4ActiveFunc == null)
			{
				return false;
			}

			return isInternalPrommerM4ActiveFunc();
		}
		#endregion
	}
}
