/*
 * On first use, loads a wrapper assembly from the folder of this assembly and exposes its S7EpaApi
 * object through Instance as IS7EpaApi. The wrapper's file name comes from a substring of this
 * assembly's lowercase path, followed by a 64 or 32 suffix chosen by architecture.
 */
namespace CommunicationSettings.CPUtils
{
	using System;
	using System.IO;
	using System.Reflection;
	using Siemens.Common.Trace;

	internal static class S7EpaApiWrapper
	{
		static S7EpaApiWrapper()
		{
			string thisAssemblyPath = Assembly.GetExecutingAssembly().Location.ToLowerInvariant();
			string wrapperName = "";

			thisAssemblyPath = thisAssemblyPath.ToLowerInvariant();
			// Order matters: every earlier name also contains "cputils", so the generic test must
			// stay last. Example: a path containing "sncputils" on AMD64 gives
			// "communicationsettings.sncputils.s7epaapiwrapper64.dll".
			if (thisAssemblyPath.Contains("pcadapterusba2cputils"))
			{
				wrapperName += "communicationsettings.pcadapterusba2cputils.s7epaapiwrapper";
			}
			else if (thisAssemblyPath.Contains("sncputils"))
			{
				wrapperName += "communicationsettings.sncputils.s7epaapiwrapper";
			}
			else if (thisAssemblyPath.Contains("hncputils"))
			{
				wrapperName += "communicationsettings.cputils.s7epaapiwrapper";
			}
			else if (thisAssemblyPath.Contains("opccputils"))
			{
				wrapperName += "communicationsettings.cputils.s7epaapiwrapper";
			}
			else if (thisAssemblyPath.Contains("cputils"))
			{
				wrapperName += "communicationsettings.cputils.s7epaapiwrapper";
			}
			else
			{
				// With no match the name is only "64.dll" or "32.dll", so the load below fails.
				Logger.Log("Error while trying to instantiate s7epaapiwrapper. The assembly " + thisAssemblyPath + " has no compatible wrapper");
			}

			if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
			{
				wrapperName += "64.dll";
			}
			else
			{
				wrapperName += "32.dll";
			}

			var wrapperPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), wrapperName);

			// Any load or creation failure is logged and leaves Instance null. A created object
			// that does not implement IS7EpaApi also yields null through the as cast.
			try
			{
				var asm = Assembly.LoadFrom(wrapperPath);
				object instanceObject = asm.CreateInstance("CommunicationSettings.CPUtils.S7EpaApiWrapper.S7EpaApi");
				Instance = instanceObject as S7Interfaces.IS7EpaApi;
			}
			catch (Exception e)
			{
				Logger.LogError("Excp constructor of S7EpaApiWrapper: "+e.GetType().ToString()+";::"+e.Message);
			}

		}

		public static S7Interfaces.IS7EpaApi Instance
		{
			get;
			private set;
		}
	}
}
