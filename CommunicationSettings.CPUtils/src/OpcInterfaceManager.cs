/*
 * Calls exported functions of native DLLs by file path and entry-point name. Each call passes an
 * action code (1 read, 2 write), an item name and a boxed value that the DLL can fill or change.
 * Both methods follow the same sequence: reuse or load a module handle through the cache in
 * OpcInterfaceDlls, resolve the export, build a delegate for it, call it and log the outcome. The
 * export's status comes back through the out parameter, while load and lookup failures throw.
 */
namespace CommunicationSettings.CPUtils
{
	using System;
	using System.IO;
	using System.Runtime.InteropServices;
	using Siemens.Common.Trace;

	public class OpcInterfaceManager
	{
		 /// <summary>
		 /// Read signature with the value passed by reference, so the DLL receives the initial
		 /// value (null here) and can replace it; the item name is marshaled as an ANSI string.
		 /// </summary>
		 internal delegate int OPCInterfaceFunctionReadDelegate(int action, [MarshalAs(UnmanagedType.LPStr)] string itemName, ref object value);

		 internal delegate int OPCInterfaceFunctionReadDelegateUni(int action, [MarshalAs(UnmanagedType.LPStr)] string itemName, ref object value);

		 /// <summary>
		 /// Same call with an out value, so nothing is passed in and only what the DLL writes comes
		 /// back.
		 /// </summary>
		 internal delegate int OPCInterfaceFunctionReadDelegateUniOut(int action, [MarshalAs(UnmanagedType.LPStr)] string itemName, out object value);

		 /// <summary>
		 /// Write signature; the value is passed by reference, so the DLL may change what the
		 /// caller supplied.
		 /// </summary>
		 internal delegate int OPCInterfaceFunctionWriteDelegate(int action, string itemName, ref object value);

		private enum Actions
		{
			Read = 1,
			Write = 2
		}

		#region Public Members
		/// <summary>
		/// Method to call an function loaded from a dll indicated as parameter. All the way round we operate with fully qualified names to the dlls
		/// Take care that if you use this dll later to another address memory space than it was loaded you need another process required.
		/// </summary>
		public static object ReadFromDll(string dll, string method, string itemName, out int error, bool bUseUniDelegate = true)
		{
			Logger.LogFb(LogLevels.L_INFO, LogCategories.C_EXTERNEVENT, LogItems.I_G, "OPCRead: ReadFromDll, method = {0}, itemName = {1}", method, itemName);

			IntPtr moduleHandle;
			// load dll only if it is not already loaded
			if (OpcInterfaceDlls.LoadLibraryDict.ContainsKey(dll))
			{
				// The cache also stores zero handles, so after a failed load, later calls with the
				// same path go straight to the failure branch without retrying.
				moduleHandle = OpcInterfaceDlls.LoadLibraryDict[dll];
			}
			else
			{
				Logger.Log(LogLevels.L_INFO, LogCategories.C_EXTERNEVENT, LogItems.I_G, "OPCWrite: ReadFromDll, LoadLibrary, store handle: {0}", dll);
				moduleHandle = Kernel32.LoadLibrary(dll);
				OpcInterfaceDlls.LoadLibraryDict[dll] = moduleHandle;
			}

			// The file name is used only in log messages.
			var dllName = Path.GetFileNameWithoutExtension(dll);
			if (moduleHandle == IntPtr.Zero)
			{
				Logger.LogFe(LogLevels.L_INFO, LogCategories.C_EXTERNEVENT, LogItems.I_G, "*OPCRead: LoadLibrary failed for" + dllName);
				// The exception message is empty; the log line above carries the reason.
				throw new Exception("");
			}

			var callAddress = Kernel32.GetProcAddress(moduleHandle, method);
			if (callAddress == IntPtr.Zero)
			{
				Logger.LogFe(LogLevels.L_INFO, LogCategories.C_EXTERNEVENT, LogItems.I_G, "*OPCRead:  GetProcAddress failed for {0}:{1}", dllName, method);
				throw new Exception(""); 
			}

			object value = null;
			Logger.Log(LogLevels.L_INFO, LogCategories.C_EXTERNEVENT, LogItems.I_G, "OPCRead: Calling {0}::{1}({2})", dllName, method, itemName);
			// The default true picks the ref signature; false picks the out signature for exports
			// that only write the value.
			if (bUseUniDelegate)
			{
				var func = (OPCInterfaceFunctionReadDelegateUni)Marshal.GetDelegateForFunctionPointer(callAddress, typeof(OPCInterfaceFunctionReadDelegateUni));
				error = func((int)Actions.Read, itemName, ref value);
			}
			else
			{
				var func = (OPCInterfaceFunctionReadDelegateUniOut)Marshal.GetDelegateForFunctionPointer(callAddress, typeof(OPCInterfaceFunctionReadDelegateUniOut));
				error = func((int)Actions.Read, itemName, out value);
			}

			// On a nonzero error the value is still returned, holding whatever the export left in
			// it, so callers must check error first.
			if (error != 0)
			{
				Logger.LogFe(LogLevels.L_INFO, LogCategories.C_EXTERNEVENT, LogItems.I_G, "**OPCRead: Call failed with error {0}", error);
			}
			else
			{
				Logger.LogFe(LogLevels.L_INFO, LogCategories.C_EXTERNEVENT, LogItems.I_G, "OPCRead: Call result: " + (value != null ? value.ToString() : "return value = null"));
			}
			return value;
		}

		#endregion


		public static object WriteToDll(string dll, string method, string itemName, object value, out int error)
		{
			Logger.LogFb(LogLevels.L_INFO, LogCategories.C_EXTERNEVENT, LogItems.I_G, "OPCWrite: WriteToDll, method = {0}, itemName = {1}", method, itemName); 

			IntPtr moduleHandle;
			if (OpcInterfaceDlls.LoadLibraryDict.ContainsKey(dll))
			{
				moduleHandle = OpcInterfaceDlls.LoadLibraryDict[dll];
			}
			else
			{
				Logger.Log(LogLevels.L_INFO, LogCategories.C_EXTERNEVENT, LogItems.I_G, "OPCWrite: WriteToDll, LoadLibrary, store handle: {0}", dll);
				moduleHandle = Kernel32.LoadLibrary(dll);
				OpcInterfaceDlls.LoadLibraryDict[dll] = moduleHandle;
			}

			var dllName = Path.GetFileNameWithoutExtension(dll);
			if (moduleHandle == IntPtr.Zero)
			{
				Logger.LogFe(LogLevels.L_INFO, LogCategories.C_EXTERNEVENT, LogItems.I_G, "*OPCWrite: LoadLibrary failed for" + dllName);
				throw new Exception("");
			}

			var callAddress = Kernel32.GetProcAddress(moduleHandle, method);
			if (callAddress == IntPtr.Zero)
			{
				Logger.LogFe(LogLevels.L_INFO, LogCategories.C_EXTERNEVENT, LogItems.I_G, "*OPCWrite: GetProcAddress failed for {0}:{1}", dllName, method);
				throw new Exception(""); 
			}

			var func = (OPCInterfaceFunctionWriteDelegate)Marshal.GetDelegateForFunctionPointer(callAddress, typeof(OPCInterfaceFunctionWriteDelegate));
			Logger.Log(LogLevels.L_INFO, LogCategories.C_EXTERNEVENT, LogItems.I_G, "OPCWrite:  Calling {0}::{1}({2})", dllName, method, itemName);
			// The value is passed by ref, so the returned object is its state after the call,
			// which the DLL may have replaced.
			error = func((int)Actions.Write, itemName, ref value);
			if (error != 0)
			{
				Logger.LogFe(LogLevels.L_INFO, LogCategories.C_EXTERNEVENT, LogItems.I_G, "**OPCWrite:  Call failed with error {0}", error);
			}
			else
			{
				Logger.LogFe(LogLevels.L_INFO, LogCategories.C_EXTERNEVENT, LogItems.I_G, "OPCWrite: Call result: " + (value != null ? value.ToString() : "return value = null"));
			}
			return value;
		}

	}
}
