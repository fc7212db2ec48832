/*
 * Wraps functions exported by a native library as managed calls and caches the results of some
 * read calls. The static constructor loads the library once, looks up each export named in the
 * function lists, and stores a typed delegate per name in _map. Every public method then finds its
 * entry by name, calls it with DynamicInvoke, and traces the call and its result through LogStart
 * and LogResult. The getters for log device values, log name values, the log device behind a log
 * name and the log name list first check a shared cache held by EpaApiEvent.evt, and store new
 * native results back into it. The enumeration methods call an indexed native function again and
 * again until it returns a nonzero code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using Siemens.Common.Trace;
using Common = Siemens.Common;
namespace CommunicationSettings.CPUtils
{
  /// <summary>
  /// All state is static and lasts for the whole process. If _map has no entry for a method's
  /// function name, the dictionary indexer throws KeyNotFoundException. That happens when loading
  /// stopped early or when a name could not be resolved.
  /// </summary>
  public static class EpaApiManager
  {      
    /// <summary>
    /// Export names looked up on every platform. Entries that start with '?' are C++ decorated
    /// names. The loader keys them in _map by the plain name between the '?' and the first '@', so
    /// callers look them up as "PGSP_RegSetValue" and "PGSP_RegCopyKeyTyped".
    /// </summary>
    private static List<string> _functionlist  = new List<string> {"LogDeviceDel", "LogDeviceCopy",
        "LogDeviceGetEnum", "LogNameGetEnum", "LogDeviceGetValue", "LogDeviceSetValue",
        "LogDeviceGetNdiValue", "LogDeviceSetNdiValue", "LogNameGetValue", "LogNameSetValue",
        "LogNameGetLogDevice", "LogNameSetLogDevice", "LogNameDelete", "LogNameDel", "LogNameCreate",
        "PGSP_GetParameterMetaData", "PGSP_SetParameterMetaData", "PGSP_RegGetValue",
        "?PGSP_RegSetValue@@YAJPBD00@Z", "?PGSP_RegCopyKeyTyped@@YAJPBD0H@Z","LogDeviceCreateFromDef"};

    /// <summary>
    /// The loader adds these to _functionlist only when PROCESSOR_ARCHITECTURE is AMD64, so other
    /// processes have no _map entries for them.
    /// </summary>
    private static List<string> _functionlist64only  = new List<string> {
      "PGSP_EnumAdapters", "PGSP_BoardGetValueCollection", "PGSP_EnumInstBoard", "PGSP_GetBoardInfoEx", "GetS7DOSVersion"
    };

    /// <summary>
    /// The loader adds these to _functionlist only when PROCESSOR_ARCHITECTURE is not AMD64.
    /// </summary>
    private static List<string> _functionlist32only = new List<string> { "LogDeviceCreate" };

    /// <summary>
    /// Maps each undecorated export name to a delegate bound to the native function. Only the
    /// static constructor fills it, and a name is present only when both its export address and its
    /// delegate type were found.
    /// </summary>
    private static Dictionary<string, Delegate> _map = new Dictionary<string, Delegate>();

    /// <summary>
    /// Reads one parameter of a log device. It uses the cache when it can, and otherwise calls the
    /// native LogDeviceGetValue with a 260-character buffer. error receives the native return code,
    /// or 0 on a cache hit.
    /// </summary>
    public static string GetLogDeviceValue(string logDevice, string parameter, out int error)
    {
      StringBuilder value = new StringBuilder(260);
      uint valueLength = 260;
      // Fast Access: Try to get the result from the log device dictionary
      Siemens.Common.Trace.EpaApiPluginEvtHandler theepaevt = Siemens.Common.Trace.EpaApiEvent.evt;
      string uniqueKeyFromPara = "";
      // The cache is used only when the shared handler exists and its bIsok flag is set. Otherwise
      // every call goes to the native function and nothing is stored.
      bool bDictExist = theepaevt != null && theepaevt.bIsok;
      bool bChangeCounter = false;
      if (bDictExist)
      {
        // A changed counter for the log device category means cached entries may be out of date.
        // In that case the lookup is skipped and the native function is called.
        bChangeCounter = theepaevt.CheckEpaApiManagerEventCounter(Siemens.Common.Trace.EpaApiEvtType.EPAAPI_LOGDEVICE);

        if (!bChangeCounter)
        {
          // The key is built from the function name and both arguments, so reading another
          // parameter of the same device uses a separate entry.
          uniqueKeyFromPara = theepaevt.BuildUniqueKeyFromFctNameAndParams("LogDeviceGetValue", logDevice, parameter);
          object searchres = theepaevt.ReadObjectFromLogDevDict(uniqueKeyFromPara);
          if (searchres!= null)
          { // object has been found in dictionary
              error = 0;
              // Cached values are read back with a string cast. A cached object of any other type
              // becomes null here and is returned as null.
              string resstring = searchres as string;
              Common.Trace.Logger.LOG3Fx(Common.Trace.Logger.I.I_EpaApiPlugIn, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_usermessage, "S7EpaApi -> key = {0}, result = {1}", uniqueKeyFromPara, resstring);
              return resstring;                  
          }
        }
      }
      
      Common.Trace.Logger.LOG3Fx(Common.Trace.Logger.I.I_EpaApiPlugIn, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_usermessage, "S7EpaApi,LogDeviceGetValue: CtrChanged = {0}, bDictExist = {1}", bChangeCounter, bDictExist);

      LogStart("LogDeviceGetValue", parameter);
      // The buffer capacity of 260 is passed by value as valueLength. The native call fills the
      // StringBuilder, and its return code becomes error.
      error = (int)_map["LogDeviceGetValue"].DynamicInvoke(logDevice, parameter, value, valueLength);

      LogResult("LogDeviceGetValue", value, error);

      string strvalue = value.ToString();
      // workaround for title parameter
      if (strvalue == "")
      {
        // If the first call gives an empty string, the call is repeated once with the same buffer.
        // The second call's text and code replace the first ones. An empty result after the retry
        // is returned and cached as it is.
        valueLength = 260;
        LogStart("2_LogDeviceGetValue", parameter);
        error = (int)_map["LogDeviceGetValue"].DynamicInvoke(logDevice, parameter, value, valueLength);
        LogResult("2_LogDeviceGetValue", value, error);
      }

      if(bDictExist)
      {
        // The text that is cached is the final one, after any retry.
        theepaevt.StoreObjectInLogDevDict(uniqueKeyFromPara, value.ToString());
      }
      return value.ToString();
    }
    /// <summary>
    /// Reads parameter metadata through the native call and returns the buffer text even when error
    /// is nonzero.
    /// </summary>
    public static string PgspGetMetaData(string parameter, string folder, string subfolder, string file, out int error)
    {
      // e.g. parameter: "Namespace" & folder: pgsdb & subfolder: edd & file: PGSDB_EDD_MultiCast --> LocalizedName (e.g. "MultiCast-Broadcast-Adresse (NTP)" or "MAC-Adresse (SNMP)") or Namespace
      StringBuilder value = new StringBuilder(260);
      uint bufferSize = 260;
      LogStart("PgspGetMetaData", parameter, folder, subfolder, file);
      // The native argument order is folder, subfolder, file, parameter. This differs from the
      // order of this method's own parameters.
      error = (int)_map["PGSP_GetParameterMetaData"].DynamicInvoke(folder, subfolder, file, parameter, value, bufferSize);
      LogResult("PgspGetMetaData", value, error);
      return value.ToString();
    }
    /// <summary>
    /// Writes parameter metadata. It passes subfolder, file, parameter, value and value type in
    /// that order, with no folder argument.
    /// </summary>
    public static void PgspSetMetaData(string parameter, string subfolder, string file, string value, string valuetype, out int error)
    {
      LogStart("PgspSetMetaData", parameter, subfolder, file, value, valuetype);
      error = (int)_map["PGSP_SetParameterMetaData"].DynamicInvoke(subfolder, file, parameter, value, valuetype);
      LogResult("PgspSetMetaData", error);
    }
    /// <summary>
    /// Reads a registry value through the native call. Key, subkey and parameter are passed
    /// separately, with a 260-character result buffer, and no cache is used.
    /// </summary>
    public static string PgspGetRegKey(string key, string subkey, string parameter, out int error)
    {
      // e.g. key: access point registry key of S7ONLINE & subkey: "14.PC_INTERN.1" & parameter: "" = DefaultName
      StringBuilder value = new StringBuilder(260);
      uint bufferSize = 260;
      LogStart("PGSP_RegGetValue", key, subkey, parameter);
      error = (int)_map["PGSP_RegGetValue"].DynamicInvoke(key, subkey, parameter, value, bufferSize);
      LogResult("PGSP_RegGetValue", value, error);
      return value.ToString();
    }
    /// <summary>
    /// Writes a registry value. Unlike PgspGetRegKey, key and subkey are joined with a backslash
    /// into one path argument: key "K" and subkey "S" become "K\S".
    /// </summary>
    public static void PgspSetRegKey(string key, string subkey, string parameter, string value, out int error)
    {
      // e.g. key: access point registry key of S7ONLINE & subkey: "14.PC_INTERN.1" & parameter: "DefaultName" & value = "xyz"
      error = 0;
      LogStart("PGSP_RegGetValue", key, subkey, parameter, value);
      error = (int)_map["PGSP_RegSetValue"].DynamicInvoke((key + "\\" + subkey), parameter, value);
      LogResult("PgspSetMetaData", error);
    }

    /// <summary>
    /// Reads an NDI parameter of a log device. It follows the same cache-then-native path as
    /// GetLogDeviceValue, but without the retry on an empty result.
    /// </summary>
    public static string GetLogDeviceNdiValue(string logDevice, string parameter, out int error)
    {
      StringBuilder value = new StringBuilder(260);
      uint valueLength = 260;
      string genericFunctionName = "LogDeviceGetNdiValue";
      // If the dedicated export was not mapped, the value is read through LogDeviceGetValue on the
      // device name with "\NDI" appended, so "Dev" becomes "Dev\NDI".
      if (!_map.ContainsKey(genericFunctionName))
      {
        genericFunctionName = "LogDeviceGetValue";
        logDevice = logDevice + "\\NDI";
      }

      // Fast Access: Try to get the result from the log device dictionary
      Siemens.Common.Trace.EpaApiPluginEvtHandler theepaevt = Siemens.Common.Trace.EpaApiEvent.evt;
      string uniqueKeyFromPara = "";
      bool bDictExist = theepaevt != null && theepaevt.bIsok;
      bool bChangeCounter = false;
      if (bDictExist)
      {
        bChangeCounter = theepaevt.CheckEpaApiManagerEventCounter(Siemens.Common.Trace.EpaApiEvtType.EPAAPI_LOGDEVICE);

        if (!bChangeCounter)
        {
          // The key uses the function name and device name that are actually called. A fallback
          // read is therefore keyed by "LogDeviceGetValue" and the name with the suffix.
          uniqueKeyFromPara = theepaevt.BuildUniqueKeyFromFctNameAndParams(genericFunctionName, logDevice, parameter);
          object searchres = theepaevt.ReadObjectFromLogDevDict(uniqueKeyFromPara);
          if (searchres != null)
          { // object has been found in dictionary
            error = 0;
            string resstring = searchres as string;
            Common.Trace.Logger.LOG3Fx(Common.Trace.Logger.I.I_EpaApiPlugIn, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_usermessage, "S7EpaApi -> key = {0}, result = {1}", uniqueKeyFromPara, resstring);
            return resstring;
          }
        }
      }
      
      Common.Trace.Logger.LOG3Fx(Common.Trace.Logger.I.I_EpaApiPlugIn, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_usermessage, "S7EpaApi,GetLogDeviceNdiValue: CtrChanged = {0}, bDictExist = {1}", bChangeCounter, bDictExist);
      LogStart(genericFunctionName, parameter);
      error = (int)_map[genericFunctionName].DynamicInvoke(logDevice, parameter, value, valueLength);

      LogResult(genericFunctionName, value, error);

      if (bDictExist)
      {
        theepaevt.StoreObjectInLogDevDict(uniqueKeyFromPara, value.ToString());
      }
      return value.ToString();
    }
    /// <summary>
    /// Reads one parameter of a log name. It follows the same cache-then-native path as
    /// GetLogDeviceValue, but uses the log name counter and the log name cache.
    /// </summary>
    public static string GetLogNameValue(string logName, string parameter, out int error)
    {
      StringBuilder value = new StringBuilder(260);
      uint valueLength = 260;

      // Fast Access: Try to get the result from the log device dictionary
      Siemens.Common.Trace.EpaApiPluginEvtHandler theepaevt = Siemens.Common.Trace.EpaApiEvent.evt;
      string uniqueKeyFromPara = "";
      bool bDictExist = theepaevt != null && theepaevt.bIsok;
      bool bChangeCounter = false;
      if (bDictExist)
      {
        // Log name reads depend on the log name counter, not the log device counter, so a change
        // that touches only log devices does not skip these cache lookups.
        bChangeCounter = theepaevt.CheckEpaApiManagerEventCounter(Siemens.Common.Trace.EpaApiEvtType.EPAAPI_LOGNAME);

        if (!bChangeCounter)
        {
          uniqueKeyFromPara = theepaevt.BuildUniqueKeyFromFctNameAndParams("LogNameGetValue", logName, parameter);
          object searchres = theepaevt.ReadObjectFromLogNameDict(uniqueKeyFromPara);
          if (searchres != null)
          { // object has been found in dictionary
            error = 0;
            string resstring = searchres as string;
            Common.Trace.Logger.LOG3Fx(Common.Trace.Logger.I.I_EpaApiPlugIn, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_usermessage, "S7EpaApi -> key = {0}, result = {1}", uniqueKeyFromPara, resstring);
            return resstring;
          }
        }
      }
      
      Common.Trace.Logger.LOG3Fx(Common.Trace.Logger.I.I_EpaApiPlugIn, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_usermessage, "S7EpaApi,LogDNameGetValue: CtrChanged = {0}, bDictExist = {1}", bChangeCounter, bDictExist);

      // If not get from dic try again by calling the low level fct
      string genericFunctionName = "LogNameGetValue";
      LogStart("LogNameGetValue", logName, parameter);
      error = (int)_map[genericFunctionName].DynamicInvoke(logName, parameter, value, valueLength);
      LogResult(genericFunctionName, value, error);

      // Update the dictionary
      if(bDictExist)
      {
        theepaevt.StoreObjectInLogNameDict(uniqueKeyFromPara, value.ToString());
      }
      return value.ToString();
    }

    /// <summary>
    /// Returns the log device assigned to a log name. The result is cached in the log name cache
    /// under a key built from the function name and the log name only.
    /// </summary>
    public static string GetLogNameLogDevice(string logName, out int error)
    {
      StringBuilder value = new StringBuilder(260);
      uint valueLength = 260;

      // Fast Access: Try to get the result from the log device dictionary
      Siemens.Common.Trace.EpaApiPluginEvtHandler theepaevt = Siemens.Common.Trace.EpaApiEvent.evt;
      string uniqueKeyFromPara = "";
      bool bDictExist = theepaevt != null && theepaevt.bIsok;
      bool bChangeCounter = false;
      if (bDictExist)
      {
        bChangeCounter = theepaevt.CheckEpaApiManagerEventCounter(Siemens.Common.Trace.EpaApiEvtType.EPAAPI_LOGNAME);

        if (!bChangeCounter)
        {
          uniqueKeyFromPara = theepaevt.BuildUniqueKeyFromFctNameAndParams("LogNameGetLogDevice", logName);
          object searchres = theepaevt.ReadObjectFromLogNameDict(uniqueKeyFromPara);
          if (searchres != null)
          { // object has been found in dictionary
            error = 0;
            string resstring = searchres as string;
            Common.Trace.Logger.LOG3Fx(Common.Trace.Logger.I.I_EpaApiPlugIn, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_usermessage, "S7EpaApi -> key = {0}, result = {1}", uniqueKeyFromPara, resstring);
            return resstring;
          }
        }
      }
      
      Common.Trace.Logger.LOG3Fx(Common.Trace.Logger.I.I_EpaApiPlugIn, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_usermessage, "S7EpaApi,LogNameGetLogDevice: CtrChanged = {0}, bDictExist = {1}", bChangeCounter, bDictExist);

      // If not get from dic try again by calling the low level fct
      LogStart("LogNameGetLogDevice", logName);
      error = (int)_map["LogNameGetLogDevice"].DynamicInvoke(logName, value, valueLength);
      LogResult("LogNameGetLogDevice", value, error);

      // Update the dictionary
      if(bDictExist)
      {
        theepaevt.StoreObjectInLogNameDict(uniqueKeyFromPara, value.ToString());
      }
      return value.ToString();
    }

    /// <summary>
    /// Writes a log device parameter straight through the native call. No cache entry is updated or
    /// removed here.
    /// </summary>
    public static void SetLogDeviceValue(string logDevice, string parameter, string value, out int error)
    {
      LogStart("LogDeviceSetValue", logDevice, parameter, value);
      error = (int)_map["LogDeviceSetValue"].DynamicInvoke(logDevice, parameter, value);
      LogResult("LogDeviceSetValue", error);
    }
    /// <summary>
    /// Writes an NDI parameter. Like GetLogDeviceNdiValue, it falls back to LogDeviceSetValue on
    /// the device name with "\NDI" appended when LogDeviceSetNdiValue is not mapped.
    /// </summary>
    public static void SetLogDeviceNdiValue(string logDevice, string parameter, string value, out int error)
    {
      LogStart("LogDeviceSetNdiValue", logDevice, parameter, value);
      string genericFunctionName = "LogDeviceSetNdiValue";
      if (!_map.ContainsKey(genericFunctionName))
      {
        genericFunctionName = "LogDeviceSetValue";
        logDevice = logDevice + "\\NDI";
      }

      error = (int)_map[genericFunctionName].DynamicInvoke(logDevice, parameter, value);
      LogResult("LogDeviceSetNdiValue", error);
    }
    /// <summary>
    /// Writes a log name parameter. The cache is not touched, and only the parameter and value are
    /// traced.
    /// </summary>
    public static void SetLogNameValue(string logName, string parameter, string value, out int error)
    {
      LogStart("LogNameSetValue", parameter, value);
      error = (int)_map["LogNameSetValue"].DynamicInvoke(logName, parameter, value);
      LogResult("LogNameSetValue", error);
    }
    /// <summary>
    /// Assigns a log device to a log name through the native call, with no change to the cache.
    /// </summary>
    public static void SetLogNameLogDevice(string logName, string logDevice, out int error)
    {
      LogStart("LogNameSetLogDevice", logName, logDevice);
      error = (int)_map["LogNameSetLogDevice"].DynamicInvoke(logName, logDevice);
      LogResult("LogNameSetValue", error);
    }
    public static void CreateLogName(string logName, out int error)
    {
      LogStart("LogNameCreate", logName);
      error = (int)_map["LogNameCreate"].DynamicInvoke(logName);
      LogResult("LogNameCreate", error);
    }

    /// <summary>
    /// Creates a new log device from the definition named by an existing device's "DefLogDevice"
    /// parameter, then marks it deletable and sets its hidden flag. On AMD64 the definition is read
    /// with GetLogDeviceValue and the flags use "true"/"false". Otherwise it is read with
    /// GetLogDeviceNdiValue and the flags use "YES"/"NO". Each step overwrites error, so later
    /// steps run even after a failure and the caller sees only the last code.
    /// </summary>
    public static void CreateLogDeviceWithDefaultValues(string logdevice, string newLogdeviceName, bool isHidden, out int error )
    {
      string logdevicedef;
      if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
      {

        logdevicedef = GetLogDeviceValue(logdevice, "DefLogDevice", out error);
        CreateLogDeviceFromDef64(logdevicedef, newLogdeviceName, out error);
        SetLogDeviceNdiValue(newLogdeviceName, "enable_delete", "true", out error);
        SetLogDeviceNdiValue(newLogdeviceName, "Hidden", isHidden ? "true" : "false", out error);
      }
      else
      {
        // 32Bit
        logdevicedef = GetLogDeviceNdiValue(logdevice, "DefLogDevice", out error);
        CreateLogDeviceFromDef64(logdevicedef, newLogdeviceName, out error);
        SetLogDeviceNdiValue(newLogdeviceName, "enable_delete", "YES", out error);
        SetLogDeviceNdiValue(newLogdeviceName, "Hidden", isHidden ? "YES" : "NO", out error);
      }
    }
    /// <summary>
    /// Creates a log device from a named definition through LogDeviceCreateFromDef. That export is
    /// in the common list, so it is looked up on both architectures.
    /// </summary>
    public static void CreateLogDeviceFromDef64(string logDeviceDef, string newLogDeviceName, out int error )
    {
      LogStart("CreateLogDeviceFromDef", logDeviceDef, newLogDeviceName);
      error = (int)_map["LogDeviceCreateFromDef"].DynamicInvoke(logDeviceDef, newLogDeviceName);
      LogResult("CreateLogDeviceFromDef", error);
    }
    /// <summary>
    /// Calls the same LogDeviceCreateFromDef entry as CreateLogDeviceFromDef64, with the same
    /// arguments.
    /// </summary>
    public static void CreateLogDeviceFromDef32(string logDeviceDef, string newLogDeviceName, out int error )
    {
      LogStart("CreateLogDeviceFromDef", logDeviceDef, newLogDeviceName);
      error = (int) _map["LogDeviceCreateFromDef"].DynamicInvoke(logDeviceDef, newLogDeviceName);
      LogResult("CreateLogDeviceFromDef", error);
    }

    /// <summary>
    /// Creates a log device from a device id and net type through LogDeviceCreate. That export is
    /// added to the list only in processes that are not AMD64.
    /// </summary>
    public static void CreateLogDevice32(string logDeviceName, string deviceId, string netType, out int error )
    {
      LogStart("CreateLogDeviceFromDef", logDeviceName, deviceId);
      error = (int)_map["LogDeviceCreate"].DynamicInvoke(logDeviceName, deviceId, netType);
      LogResult("CreateLogDeviceFromDef", error);
    }
    /// <summary>
    /// Copies one log device to another name through the native call. The cache is not touched.
    /// </summary>
    public static void LogDeviceCopy(string copyFromLogDeviceName, string copyToLogDeviceName, out int error)
    {
      LogStart("LogDeviceCopy", copyFromLogDeviceName, copyToLogDeviceName);
      error = (int)_map["LogDeviceCopy"].DynamicInvoke(copyFromLogDeviceName, copyToLogDeviceName);
      LogResult("LogDeviceCopy", error);
    }
    /// <summary>
    /// Deletes a log name with LogNameDelete when it is mapped, and otherwise with LogNameDel. Both
    /// names are in the common list, so whichever one the library exports gets used.
    /// </summary>
    public static void DeleteLogName(string logName, out int error)
    {
      LogStart("LogNameDel/Delete", logName);
      if(_map.ContainsKey("LogNameDelete") && _map["LogNameDelete"] != null)
      {
        error = (int)_map["LogNameDelete"].DynamicInvoke(logName);
      }
      else
      {
        error = (int)_map["LogNameDel"].DynamicInvoke(logName);
      }
      LogResult("LogNameDel/Delet", error);
    }
    /// <summary>
    /// Lists all log names by index. It uses the log name cache under a key built from
    /// "GetLogNames" and "()", and stores the whole list there as one object.
    /// </summary>
    public static List<string> GetLogNames()
    {
      List<string> logNameList = new List<string>();
      uint i = 0;
      int error = 0;


      // Fast Access: Try to get the result from the log device dictionary
      Siemens.Common.Trace.EpaApiPluginEvtHandler theepaevt = Siemens.Common.Trace.EpaApiEvent.evt;
      string uniqueKeyFromPara = "";
      bool bDictExist = theepaevt != null && theepaevt.bIsok;
      bool bChangeCounter = false;
      if (bDictExist)
      {
        bChangeCounter = theepaevt.CheckEpaApiManagerEventCounter(Siemens.Common.Trace.EpaApiEvtType.EPAAPI_LOGNAME);
        if (!bChangeCounter)
        {
          uniqueKeyFromPara = theepaevt.BuildUniqueKeyFromFctNameAndParams("GetLogNames", "()");
          object searchres = theepaevt.ReadObjectFromLogNameDict(uniqueKeyFromPara);
          if (searchres != null)
          { // object has been found in dictionary
            logNameList = searchres as List<string>;
            Common.Trace.Logger.LOG3Fx(Common.Trace.Logger.I.I_EpaApiPlugIn, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_usermessage, "S7EpaApi -> key = {0}", uniqueKeyFromPara);
            return logNameList;
          }
        }
      }
      
      Common.Trace.Logger.LOG3Fx(Common.Trace.Logger.I.I_EpaApiPlugIn, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_usermessage, "S7EpaApi,GetLogNames(): CtrChanged = {0}, bDictExist = {1}", bChangeCounter, bDictExist);

      // Indexes start at 0 and go up by one per call. The loop stops at the first nonzero return
      // code: names at 0 and 1 and an error at index 2 give a two-item list. A new 260-character
      // buffer for each index keeps one index's text out of the next.
      while (error == 0)
      {
        StringBuilder lognameresult = new StringBuilder(260);
        uint bufferSize = 260;

        error = LogNameGetEnum(i++, lognameresult, ref bufferSize);
        // A name is added whenever the buffer holds text, whatever the return code. Empty results
        // are skipped.
        if (!string.IsNullOrEmpty(lognameresult.ToString()))
        {
          logNameList.Add(lognameresult.ToString());
        }

      }

      if(bDictExist)
      {
        theepaevt.StoreObjectInLogNameDict(uniqueKeyFromPara, logNameList);
      }

      return logNameList;
    }
    /// <summary>
    /// Lists log devices by index, passing a null net type. Unlike GetLogNames it uses no cache,
    /// adds a name only when the call returned 0, and stops at the first nonzero code.
    /// </summary>
    public static List<string> GetLogDevices()
    {
      List<string> logDeviceList = new List<string>();
      int i = 0;
      int error = 0;

      while (error == 0)
      {
        StringBuilder logDeviceResult = new StringBuilder(260);
        uint bufferSize = 260;

        error = LogDeviceGetEnum(null, i++, logDeviceResult, ref bufferSize);
        if (error == 0)
        {
          logDeviceList.Add(logDeviceResult.ToString());
        }
      }
      return logDeviceList;
    }
    public static void LogDeviceDel(string logDeviceName, out int error)
    {
      LogStart("LogDeviceDel");
      error = (int)_map["LogDeviceDel"].DynamicInvoke(logDeviceName);
      LogResult("LogDeviceDel", error);
    }

    public static int LogNameGetEnum(uint index, StringBuilder logName, ref uint logNameLength)
    {
      // The arguments go in an array so that a value the native call writes back through a
      // by-reference parameter lands in args[2]. It is then copied into logNameLength.
      object[] args = new object[] { index, logName, logNameLength };
      LogStart("LogNameGetEnum", index.ToString(), logName.ToString());
      int err = (int)_map["LogNameGetEnum"].DynamicInvoke(args);
      LogResult("LogNameGetEnum", err);
      logNameLength = (uint)args[2]; // must be updated since C# handles value paramters by copy
      return err;

    }
    /// <summary>
    /// Same pattern as LogNameGetEnum, for log devices. The updated count is read back from
    /// args[3].
    /// </summary>
    public static int LogDeviceGetEnum(string netType, int value, StringBuilder logDeviceName, ref uint count)
    {
      object[] args = new object[] { netType, value, logDeviceName, count };
      LogStart("LogDeviceGetEnum", netType, value.ToString());
      int err = (int)_map["LogDeviceGetEnum"].DynamicInvoke(args);
      LogResult("LogNameGetEnum", err);
      count = (uint)args[3]; // must be updated since C# handles value paramters by copy
      return err;
    }

    /// <summary>
    /// Reads one network adapter by index. Names come from two 260-character buffers. On a nonzero
    /// code every output is reset to an empty string or false.
    /// </summary>
    public static int PGSP_EnumAdapters(uint index, out string AdapterName, out string AdapterId, out bool IsSupported)
    {
      StringBuilder tmpAdapterName = new StringBuilder(260);
      uint AdapterNameLength = 260;
      StringBuilder tmpAdapterId = new StringBuilder(260);
      uint AdapterIdLength = 260;
      bool tmpIsSupported = false;

      LogStart("PGSP_EnumAdapters (index)", index.ToString());
      object[] args = new object[] { index, tmpAdapterName, AdapterNameLength, tmpAdapterId, AdapterIdLength, tmpIsSupported };
      int err = (int)_map["PGSP_EnumAdapters"].DynamicInvoke(args);
      // Only the supported flag is read back from the argument array. The lengths at indexes 2 and
      // 4 are not used after the call.
      tmpIsSupported = (bool)args[5];
      LogResult("PGSP_EnumAdapters", err);

      if (err == 0)
      { // worked
        AdapterName = tmpAdapterName.ToString();
        AdapterId = tmpAdapterId.ToString();
        IsSupported = tmpIsSupported;

        Logger.Log("PGSP_EnumAdp: name {0}, id {1}, issupp {2}", AdapterName, AdapterId, tmpIsSupported);
      }
      else
      {
        AdapterName = "";
        AdapterId = "";
        IsSupported = false;
      }
      return err;
    }


    /// <summary>
    /// Reads a named value collection of a board into a list of strings. The native call fills 2000
    /// UTF-16 units, and 4000 is passed as the size, which is the same buffer measured in bytes.
    /// The list stays empty unless the return code is 0.
    /// </summary>
    public static uint PGSP_BoardGetValueCollection(string CollectionName, string BoardName, out List<string> StringList)
    {
      ushort[] string_buffer = new ushort[2000];      
      uint bufferSize = 4000;      

      LogStart("PGSP_BoardGetValueCollection", CollectionName, BoardName);
      uint result = (uint)_map["PGSP_BoardGetValueCollection"].DynamicInvoke(CollectionName, BoardName, string_buffer, bufferSize);
      LogResult("PGSP_BoardGetValueCollection", (int)result);

      List<string> TmpList = new List<string>();

      if (result == 0)
      {
        Logger.LOG2(Logger.I.I_General, Logger.C.c_e_Error, Logger.L.L_Info, "PGSP_BoardGetValueCollection: Collection = {0}, BoardName = {1}, Len = {2}", CollectionName, BoardName, bufferSize);
        if (bufferSize > 0)
        {
          ushort[] tmpstring = string_buffer;
          StringBuilder sb = new StringBuilder();
          // The buffer holds strings that each end in a 0 unit, and two 0 units in a row end the
          // list. For units a,b,0,c,d,0,0: j=1 sees a 0 next and adds "ab", j=2 skips the 0, j=4
          // adds "cd", and j=5 finds two zeros and stops, giving ["ab","cd"].
          for (uint j = 0; (j < bufferSize - 1); j++)
          { 
            if ((tmpstring[j] == 0) && (tmpstring[j + 1] == 0))
              break;            
            if(tmpstring[j]!=0)
              sb.Append(Convert.ToChar(tmpstring[j]));

            if (tmpstring[j + 1] == 0)
            {
              TmpList.Add(sb.ToString());
              Logger.LOG2(Logger.I.I_General, Logger.C.c_e_Error, Logger.L.L_Info, "String found:  {0}", sb);
              sb = null;
              sb = new StringBuilder();
            }
          }
        }        
      }

      StringList = TmpList;
      return result;
    }

    /// <summary>
    /// Reads one installed board by index into six strings and a state value, each string buffer
    /// holding 256 characters. Only the state is read back from the argument array, at index 13,
    /// the last of the fourteen arguments. The strings are returned whatever the return code is.
    /// </summary>
    public static uint PGSP_EnumInstBoard(uint iValue, out string strBoardName, out string strDeviceId, out string strNetType, out string strHardwareId, out string strHardwareInstanceId, out string strBoardMap, out uint state)
    {
      uint strSize = 256;
      uint deviceIdSize = 256;
      uint netTypeSize = 256;
      uint hardwareIdSize = 256;
      uint hardwareInstanceIdSize = 256;
      uint boardMapSize = 256;
      uint t_state = 0x00;

      StringBuilder tmp_strBoardName = new StringBuilder(256);
      StringBuilder tmp_strDeviceId = new StringBuilder(256);
      StringBuilder tmp_strNetType = new StringBuilder(256);
      StringBuilder tmp_strHardwareId = new StringBuilder(256);
      StringBuilder tmp_strHardwareInstanceId = new StringBuilder(256);
      StringBuilder tmp_strBoardMap = new StringBuilder(256);


      LogStart("PGSP_EnumInstBoard", iValue.ToString());
      object[] args = new object[] { iValue, tmp_strBoardName, strSize, tmp_strDeviceId, deviceIdSize, tmp_strNetType,
        netTypeSize, tmp_strHardwareId, hardwareIdSize, tmp_strHardwareInstanceId, hardwareInstanceIdSize, tmp_strBoardMap, boardMapSize, t_state };
      uint result = (uint)_map["PGSP_EnumInstBoard"].DynamicInvoke(args);
      t_state = (uint)args[13];
      LogResult("PGSP_EnumInstBoard", (int)result);

      strBoardName = tmp_strBoardName.ToString();
      strDeviceId = tmp_strDeviceId.ToString();
      strNetType = tmp_strNetType.ToString();
      strHardwareId = tmp_strHardwareId.ToString();
      strHardwareInstanceId = tmp_strHardwareInstanceId.ToString();
      strBoardMap = tmp_strBoardMap.ToString();
      state = t_state;
      return result;

    }

    /// <summary>
    /// Reads board information of the requested type into a 2048-byte buffer, reading the used
    /// length back from args[5]. If the call throws, the exception is traced, the length becomes 0
    /// and the return value keeps its starting value. The returned array is the whole buffer in
    /// every case, so callers need ipAddressBufferLen to know how many bytes are valid.
    /// </summary>
    public static uint PGSP_GetBoardInfoEx(uint infoType, string strBoardName, string strBoardMap, string strHardwareInstanceId, out byte[] ipAddressBuffer, out uint ipAddressBufferLen)
    {
      byte[] tmp_ipAddressBuffer = new byte[2048];
      uint tmp_ipAddressBufferLen = 2048;

      LogStart("PGSP_GetBoardInfoEx", infoType.ToString());
      uint returnvalue = 0xFFFF;
      try
      {
        object[] args = new object[] { infoType, strBoardName, strBoardMap, strHardwareInstanceId, tmp_ipAddressBuffer, tmp_ipAddressBufferLen };
        returnvalue = (uint)_map["PGSP_GetBoardInfoEx"].DynamicInvoke(args);
        tmp_ipAddressBufferLen = (uint)args[5];
      }
      catch (Exception ex)
      {
        tmp_ipAddressBufferLen = 0;
        Common.Trace.Logger.LOG3(Common.Trace.Logger.I.I_EpaApiPlugIn, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_usermessage, "PGSP_GetBoardInfoEx-> excp = {0}", ex.Message);
      }
      LogResult("PGSP_GetBoardInfoEx", (int)returnvalue);
      ipAddressBuffer = tmp_ipAddressBuffer;
      ipAddressBufferLen = tmp_ipAddressBufferLen;
      return returnvalue;
    }

    /// <summary>
    /// Reads version texts from one native call that fills seven slots of 260 UTF-16 units each;
    /// only the first five slots are parsed. Each slot is read up to its first 0 unit and split on
    /// tabs, and its last field becomes the value. An error inside one slot is traced and leaves
    /// that slot's outputs empty, while the other slots are still parsed.
    /// </summary>
    public static uint GetS7DosVersion(out string strS7DOS64, out string strS7DOS, out string strPcIdent, out string strCConn, out string strWindows, out string strWindowsVersion)
    {      
      ushort[] output = new ushort[260 * 7];
      string sS7DOS64 = "";
      string sS7DOS = "";
      string sPcIdent = "";
      string sCConn = "";
      string sWindows = "";
      string sWindowsVersion = "";

      LogStart("GetS7DosVersion");

      uint returnvalue = 0xFFFF;
      try
      {
        returnvalue = (uint)_map["GetS7DOSVersion"].DynamicInvoke(output);

        if (returnvalue == 0)
        {
          int slotOffset = 0;
          // Slot j starts at j*260 units. Slot 0 fills strS7DOS64, 1 strS7DOS, 2 strPcIdent, 3
          // strCConn, and 4 both strWindows and strWindowsVersion.
          for (int j = 0; j < 5; j++)
          {
            try
            {
              ushort[] slotChars = ((IEnumerable<ushort>)output).Skip(slotOffset).Take(260).ToArray();

              StringBuilder sb = new StringBuilder();

              int i;
              // A slot with no 0 unit among its 260 units runs the index past the end of slotChars
              // and throws. The inner catch traces that.
              for (i = 0; slotChars[i] != 0; i++)
              {
                sb.Append(Convert.ToChar(slotChars[i]));
              }

              string stmp = sb.ToString();
              string[] words = stmp.Split('\t');
              int count = words.Count() - 1;
              stmp = words[count];
              int k;
              switch (j)
              {
                case 0:
                  sS7DOS64 = stmp; break;
                case 1:
                  sS7DOS = stmp; break;
                case 2:
                  sPcIdent = stmp; break;
                case 3:
                  sCConn = stmp; break;
                case 4:
                  // For the last slot, all fields before the last one are joined with no separator
                  // into the Windows text: "a\tb\tc" gives "ab" and version "c". A slot with no
                  // tabs leaves the Windows text empty and puts the whole slot into the version.
                  for (k = 0; k < count; k++)
                  {
                    sWindows += words[k];
                  }
                  sWindowsVersion = stmp; break;
              }
            }
            catch (Exception ex)
            {
              Common.Trace.Logger.LOG3(Common.Trace.Logger.I.I_EpaApiPlugIn, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_Logsystem, "*GetS7DosVersion-> excp = {0}", ex.Message);
            }
            slotOffset += 260;
          }
        }
      }
      catch (Exception ex1)
      {
        // If the native call or the cast of its result throws, the return code becomes this fixed
        // value and all outputs stay empty.
        returnvalue = 0xABCD;
        Common.Trace.Logger.LOG3(Common.Trace.Logger.I.I_EpaApiPlugIn, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_Logsystem, "*GetS7DosVersion-> excp1 = {0}", ex1.Message);
      }

      LogResult("GetS7DosVersion", (int)returnvalue);
      

      strS7DOS64 = sS7DOS64;
      strS7DOS = sS7DOS;
      strPcIdent = sPcIdent;
      strCConn = sCConn;
      strWindows = sWindows;
      strWindowsVersion = sWindowsVersion;
      return returnvalue;      
    }

    /// <summary>
    /// Runs once, before any member is first used, so _map is filled (or left partly empty) before
    /// any wrapper runs.
    /// </summary>
    static EpaApiManager()
    {
      LoadS7EpaApiDLL_and_AssociatedFilePtr();     
    }

    /// <summary>
    /// Chooses the library and export list by architecture, loads the library, and maps each export
    /// to a delegate. The lists are extended before the 64-bit path and file checks, so an early
    /// return leaves the lists extended but _map empty.
    /// </summary>
    private static void LoadS7EpaApiDLL_and_AssociatedFilePtr()
    {      
      // Outside AMD64 the bare file name is passed to LoadLibrary, which finds it through the
      // Windows DLL search order.
      string s7dllPath = "s7epaapi.dll";// default path
      // PROCESSOR_ARCHITECTURE is read from the process environment. The same test chooses ptrsize
      // below and the branch in CreateLogDeviceWithDefaultValues, so all of them agree.
      bool is64bitMch = (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64") ? true : false;

      if (is64bitMch)
      {
        s7dllPath = CPUtilities.GetSimaticOAMPath();
        _functionlist.AddRange(_functionlist64only);

        if (string.IsNullOrEmpty(s7dllPath))
        {
          Common.Trace.Logger.LOG3(Common.Trace.Logger.I.I_General, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_Error, "*ENV variable Simatic_OAM not found.");
          return;
        }

        // The 64-bit library is expected under a bin folder of the directory that
        // GetSimaticOAMPath returns.
        s7dllPath = Path.Combine(s7dllPath, @"bin\s7epaapi64x.dll");

        if (!File.Exists(s7dllPath))
        {
          Common.Trace.Logger.LOG3(Common.Trace.Logger.I.I_General, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_Error, "*s7dllPath does not exist.");
          return;
        }
      }
      else
      {
        _functionlist.AddRange(_functionlist32only);
      }

      IntPtr modulePointer = Kernel32.LoadLibrary(s7dllPath);
      string ptrsize = "32";
      if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
      {
        ptrsize = "64";
      }
      for (int i = 0; i < _functionlist.Count; i++)
      {
        string element = _functionlist[i];
        try
        {
          // A zero address is traced but the loop goes on. The name then gets no _map entry
          // because of the check below.
          IntPtr functionpointer = Kernel32.GetProcAddress(modulePointer, element);
          if (functionpointer == IntPtr.Zero)
          {
            Common.Trace.Logger.LOG3(Common.Trace.Logger.I.I_General, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_Raw, "***GetProcAddress failed for fn " + element);
          }
          if (element.StartsWith("?"))
          {
            // The key is the decorated name without its leading '?', cut before the first '@'. In
            // "?PGSP_RegSetValue@@YAJPBD00@Z" the '@' is at index 17, so the 16 characters after
            // the '?' are kept, giving "PGSP_RegSetValue". IndexOf runs on the original string,
            // which is why 1 is subtracted.
            element = element.Substring(1).Substring(0, element.IndexOf('@') - 1);            
          }

          // Delegate types are found by a naming rule: undecorated name + "Delegate" + "32" or
          // "64". For example, "LogDeviceDel" on AMD64 needs
          // CommunicationSettings.CPUtils.LogDeviceDelDelegate64. Type.GetType with no assembly
          // part searches only the executing assembly and mscorlib, so these types must be in this
          // assembly.
          Type t = Type.GetType("CommunicationSettings.CPUtils." + element + "Delegate" + ptrsize);
          if (t != null && functionpointer != IntPtr.Zero)
          {
            _map[element] = Marshal.GetDelegateForFunctionPointer(functionpointer, t); // fill global delegate function map
          }
          else
          {
            Common.Trace.Logger.LOG3(Common.Trace.Logger.I.I_General, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_Raw, "**Could not set fn " + element);
          }
        }
        catch (Exception ex)
        {
          Common.Trace.Logger.LOG3(Common.Trace.Logger.I.I_General, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_Error, "*Could not set fn " + element + " ex: " + ex.Message);
        }
      }
    }

    /// <summary>
    /// Builds one trace line that names the function and its arguments, each in double quotes and
    /// separated by ", ". With no arguments the argument part is empty.
    /// </summary>
    private static void LogStart(string fnName, params string[] args)
    {
      string logstr = "";
      for (int i = 0; i < args.Length; i++)
      {
        if (i != args.Length - 1)
        {
          logstr += "\"" + args[i] + "\", ";
        }
        else
        {
          logstr += "\"" + args[i] + "\")";
        }
      }
      Common.Trace.Logger.LOG3Fb(Common.Trace.Logger.I.I_EpaApiPlugIn, Common.Trace.Logger.C.c_e_Error, Common.Trace.Logger.L.L_usermessage, "S7EpaApi-> Calling " + fnName + " (" + logstr + ")");
    }

    private static void LogResult(string fname, StringBuilder value, int error)
    {
      // A zero code is traced at the user message level and any other code at the log system
      // level. The buffer text is included either way.
      Common.Trace.Logger.L log = error == 0 ? Common.Trace.Logger.L.L_usermessage : Common.Trace.Logger.L.L_Logsystem;
      Common.Trace.Logger.LOG3Fe(Common.Trace.Logger.I.I_EpaApiPlugIn, Common.Trace.Logger.C.c_e_Error, log, "S7EpaApi-> Return " + fname + " " + string.Format(" result=[{0}],error=[{1}]", value.ToString(), error));
    }

    private static void LogResult(string fname, int error)
    {
      // Same level choice, for calls that return only a code.
      Common.Trace.Logger.L log = error == 0 ? Common.Trace.Logger.L.L_usermessage : Common.Trace.Logger.L.L_Logsystem;
      Common.Trace.Logger.LOG3Fe(Common.Trace.Logger.I.I_EpaApiPlugIn, Common.Trace.Logger.C.c_e_Error, log, "S7EpaApi-> Return " + fname + "  error=[{0}]", error);
    }


  }
}
