using System.Runtime.InteropServices;
using System.Text;

namespace CommunicationSettings.CPUtils
{
    /// <summary>Typedefinition of logdevice method 'PGLogDeviceGetEnum' for 32 Bit</summary>
    internal delegate int LogDeviceGetEnumDelegate32(string netType, int value, [MarshalAs(UnmanagedType.LPStr)] StringBuilder logDeviceName, ref uint count);

    /// <summary>Typedefinition of logdevice method 'PGLogDeviceGetEnum' for 64 Bit</summary>
    internal delegate int LogDeviceGetEnumDelegate64([MarshalAs(UnmanagedType.LPWStr)] string netType, int value, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder logDeviceName, ref uint count);

    /// <summary>Typedefinition of logdevice method 'PGLogDeviceCopy' for 32 Bit</summary>
    internal delegate int LogDeviceCopyDelegate32([MarshalAs(UnmanagedType.LPStr)] string copyFromLogDeviceName, [MarshalAs(UnmanagedType.LPStr)] string copyToLogDeviceName);

    /// <summary>Typedefinition of logdevice method 'PGLogDeviceCopy' for 64 Bit</summary>
    internal delegate int LogDeviceCopyDelegate64([MarshalAs(UnmanagedType.LPWStr)] string copyFromLogDeviceName, [MarshalAs(UnmanagedType.LPWStr)] string copyToLogDeviceName);

    /// <summary>Typedefinition of logdevice method 'PGLogDeviceCreate' for 32 Bit</summary>
    internal delegate int LogDeviceCreateDelegate32([MarshalAs(UnmanagedType.LPStr)] string logDevice, [MarshalAs(UnmanagedType.LPStr)] string DeviceId, string cpType);

    /// <summary>Typedefinition of logdevice method 'PGLogDeviceCreateFromDef' for 32 Bit</summary>
    internal delegate int LogDeviceCreateFromDefDelegate32([MarshalAs(UnmanagedType.LPStr)] string logdevice, [MarshalAs(UnmanagedType.LPStr)] string defLogDevice);

    /// <summary>Typedefinition of logdevice method 'PGLogDeviceCreateFromDef' for 64 Bit</summary>
    internal delegate int LogDeviceCreateFromDefDelegate64([MarshalAs(UnmanagedType.LPWStr)] string defLogDevice, [MarshalAs(UnmanagedType.LPWStr)] string logdevice);

    /// <summary>Typedefinition of logdevice method 'PGLogDeviceDel' for 32 Bit</summary>
    internal delegate int LogDeviceDelDelegate32([MarshalAs(UnmanagedType.LPStr)] string logDeviceName);

    /// <summary>Typedefinition of logdevice method 'PGLogDeviceDel' for 64 Bit</summary>
    internal delegate int LogDeviceDelDelegate64([MarshalAs(UnmanagedType.LPWStr)] string logDeviceName);

    /// <summary>Typedefinition of logdevice method 'PGLogDeviceGetNdiValue' for 32 Bit</summary>
    internal delegate int LogDeviceGetNdiValueDelegate32([MarshalAs(UnmanagedType.LPStr)] string logDevice, [MarshalAs(UnmanagedType.LPStr)] string parameter, [MarshalAs(UnmanagedType.LPStr)] StringBuilder value, ref uint valueLength);

    /// <summary>Typedefinition of logdevice method 'PGLogDeviceGetNdiValue' for 64 Bit</summary>
    internal delegate int LogDeviceGetNdiValueDelegate64([MarshalAs(UnmanagedType.LPWStr)] string logDevice, [MarshalAs(UnmanagedType.LPWStr)] string parameter, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder value, ref uint valueLength);

    /// <summary>Typedefinition of logdevice method 'PGLogDeviceGetValue' for 32 Bit</summary>
    internal delegate int LogDeviceGetValueDelegate32([MarshalAs(UnmanagedType.LPStr)] string logDevice, [MarshalAs(UnmanagedType.LPStr)] string parameter, [MarshalAs(UnmanagedType.LPStr)] StringBuilder parameterValue, ref uint valueLength);

    /// <summary>Typedefinition of logdevice method 'PGLogDeviceGetValue' for 64 Bit</summary>
    internal delegate int LogDeviceGetValueDelegate64([MarshalAs(UnmanagedType.LPWStr)] string logDevice, [MarshalAs(UnmanagedType.LPWStr)] string parameter, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder parameterValue, ref uint valueLength);

    /// <summary>Typedefinition of logdevice method 'PGLogDeviceSetNdiValue' for 32 Bit</summary>
    internal delegate int LogDeviceSetNdiValueDelegate32([MarshalAs(UnmanagedType.LPStr)] string logDevice, [MarshalAs(UnmanagedType.LPStr)] string parameter, [MarshalAs(UnmanagedType.LPStr)] string value);

    /// <summary>Typedefinition of logdevice method 'PGLogDeviceSetNdiValue' for 64 Bit</summary>
    internal delegate int LogDeviceSetNdiValueDelegate64([MarshalAs(UnmanagedType.LPWStr)] string logDevice, [MarshalAs(UnmanagedType.LPWStr)] string parameter, [MarshalAs(UnmanagedType.LPWStr)] string value);

    /// <summary>Typedefinition of logdevice method 'PGLogDeviceSetValue' for 32 Bit</summary>
    internal delegate int LogDeviceSetValueDelegate32([MarshalAs(UnmanagedType.LPStr)] string logDevice, [MarshalAs(UnmanagedType.LPStr)] string parameter, [MarshalAs(UnmanagedType.LPStr)] string value);

    /// <summary>Typedefinition of logdevice method 'PGLogDeviceSetValue' for 64 Bit</summary>
    internal delegate int LogDeviceSetValueDelegate64([MarshalAs(UnmanagedType.LPWStr)] string logDevice, [MarshalAs(UnmanagedType.LPWStr)] string parameter, [MarshalAs(UnmanagedType.LPWStr)] string value);

    /// <summary>
    /// Log device kinds used when selecting or creating logical devices. The numeric values are
    /// explicit, so keep them unchanged if they are stored or passed to native code; add new kinds
    /// at the end.
    /// </summary>
    public enum LogDeviceType
    {
        /// <summary>
        /// Zero is the default value of the enum, so an uninitialised field reads as Unknown.
        /// </summary>
        Unknown = 0,
        Profibus = 1,
        Fwl = 2,
        FwlFastLoad = 3,
        /// <summary>
        /// Auto and TcpIpAuto are separate members from Profibus and TcpIp, so code that switches
        /// on the type must handle them on their own.
        /// </summary>
        Auto = 4,
        Mpi = 5,
        Ppi = 6,
        TcpIp = 7,
        Rfc1006 = 8,
        TcpIpAuto = 9,
        Iso = 10,
        /// <summary>
        /// TSadapter and TSadapterIE are distinct values; a check for one does not match the other.
        /// </summary>
        TSadapter = 11,
        TSadapterIE = 12
    }

    /// <summary>
    /// Operating mode with implicit values, GENERAL = 0 and ACCESSPOINT = 1. Inserting a member
    /// before ACCESSPOINT would shift its value.
    /// </summary>
    public enum Mode
    {
        GENERAL,
        ACCESSPOINT
    }
}
