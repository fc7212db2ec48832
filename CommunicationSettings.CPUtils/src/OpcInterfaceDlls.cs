/*
 * Computes the full paths of the native OPC interface DLLs once, in the static constructor, and
 * holds the handle cache that OpcInterfaceManager's read and write calls share. The base folder is
 * the SIMATIC OAM bin folder under CommonProgramFiles on AMD64 and System32 otherwise, so all
 * paths share one root.
 */
namespace CommunicationSettings.CPUtils
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using Siemens.Common.Trace;

	public static class OpcInterfaceDlls
	{
		public static string DIAG1613;
		public static string DIAGDISP;
		public static string EP5711;
		public static string EP1613;
		public static string EPDIAGEX;
		public static string EP5612;
		public static string EP5613;
		public static string S7_SR;
		public static string SNNETCFG;
		public static string EPPCADAPTERA2;
		/// <summary>
		/// Keyed by the exact path string passed to OpcInterfaceManager, so the same DLL under a
		/// differently written path is loaded and stored again.
		/// </summary>
		public static Dictionary<string, IntPtr> LoadLibraryDict;

		static OpcInterfaceDlls()
		{
			var basePath = string.Empty;
			if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
			{
				basePath = Path.Combine(Environment.GetEnvironmentVariable("CommonProgramFiles"), "Siemens\\Automation\\Simatic OAM\\bin\\");
			}
			else
			{
				basePath = Path.Combine(Environment.GetEnvironmentVariable("SystemRoot"), @"System32");
			}
			Logger.Log("OPC DLLs root path: [{0}] ", basePath);

			DIAG1613 = Path.Combine(basePath, "diag1613.dll");
			EP1613 = Path.Combine(basePath, "ep1613.dll");
			EPDIAGEX = Path.Combine(basePath, "EPDIAGEX.dll");
			DIAGDISP = Path.Combine(basePath, "DIAGDISP.dll");
			EP5711 = Path.Combine(basePath, "EP5711.dll");
			EP5612 = Path.Combine(basePath, "EP5612.dll");
			EP5613 = Path.Combine(basePath, "EP5613.dll");
			S7_SR = Path.Combine(basePath, "S7_SR.dll");
			SNNETCFG = Path.Combine(basePath, "sn_netcfg.dll");
			EPPCADAPTERA2 = Path.Combine(basePath, "epPcAdapA2.dll");
			LoadLibraryDict = new Dictionary<string, IntPtr>();
		}
	}
}
