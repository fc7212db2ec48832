using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CommunicationSettings.CPUtils
{
    /// <summary>Typedefinition of logname method 'PGLogNameCreate' for 32 Bit</summary>
    internal delegate int LogNameCreateDelegate32([MarshalAs(UnmanagedType.LPStr)] string logName);
    /// <summary>Typedefinition of logname method 'PGLogNameCreate' for 64 Bit</summary>
    internal delegate int LogNameCreateDelegate64([MarshalAs(UnmanagedType.LPWStr)] string logName);

    /// <summary>Typedefinition of logname method 'PGLogNameDel' for 32 Bit</summary>
    internal delegate int LogNameDelDelegate32([MarshalAs(UnmanagedType.LPStr)] string logName);
    /// <summary>Typedefinition of logname method 'PGLogNameDel' for 64 Bit</summary>
    internal delegate int LogNameDeleteDelegate64([MarshalAs(UnmanagedType.LPWStr)] string logName);

    /// <summary>Typedefinition of logname method 'PGLogNameGetEnum' for 32 Bit</summary>
    internal delegate int LogNameGetEnumDelegate32(UInt32 index, [MarshalAs(UnmanagedType.LPStr)] StringBuilder logName, ref UInt32 logNameLength);
    /// <summary>Typedefinition of logname method 'PGLogNameGetEnum' for 64 Bit</summary>
    internal delegate int LogNameGetEnumDelegate64(UInt32 index, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder logName, ref UInt32 logNameLength);

    /// <summary>Typedefinition of logname method 'PGLogNameGetLogDevice' for 32 Bit</summary>
    internal delegate int LogNameGetLogDeviceDelegate32([MarshalAs(UnmanagedType.LPStr)] string logName, [MarshalAs(UnmanagedType.LPStr)] StringBuilder logDevice, ref UInt32 logDeviceLength);
    /// <summary>Typedefinition of logname method 'PGLogNameGetLogDevice' for 64 Bit</summary>
    internal delegate int LogNameGetLogDeviceDelegate64([MarshalAs(UnmanagedType.LPWStr)] string logName, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder logDevice, ref UInt32 logDeviceLength);

    /// <summary>Typedefinition of logname method 'PGLogNameGetValue' for 32 Bit</summary>
    internal delegate int LogNameGetValueDelegate32([MarshalAs(UnmanagedType.LPStr)] string logName, [MarshalAs(UnmanagedType.LPStr)] string parameter, [MarshalAs(UnmanagedType.LPStr)] StringBuilder parameterValue, ref UInt32 valueLength);
    /// <summary>Typedefinition of logname method 'PGLogNameGetValue' for 64 Bit</summary>
    internal delegate int LogNameGetValueDelegate64([MarshalAs(UnmanagedType.LPWStr)] string logName, [MarshalAs(UnmanagedType.LPWStr)] string parameter, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder parameterValue, ref UInt32 valueLength);

    /// <summary>Typedefinition of logname method 'PGLogNameSetLogDevice' for 32 Bit</summary>
    internal delegate int LogNameSetLogDeviceDelegate32([MarshalAs(UnmanagedType.LPStr)] string logName, [MarshalAs(UnmanagedType.LPStr)] string logDevice);
    /// <summary>Typedefinition of logname method 'PGLogNameSetLogDevice' for 64 Bit</summary>
    internal delegate int LogNameSetLogDeviceDelegate64([MarshalAs(UnmanagedType.LPWStr)] string logName, [MarshalAs(UnmanagedType.LPWStr)] string logDevice);

    /// <summary>Typedefinition of logname method 'PGLogNameSetValue' for 32 Bit</summary>
    internal delegate int LogNameSetValueDelegate32([MarshalAs(UnmanagedType.LPStr)] string logName, [MarshalAs(UnmanagedType.LPStr)] string parameter, [MarshalAs(UnmanagedType.LPStr)] string value);
    /// <summary>Typedefinition of logname method 'PGLogNameSetValue' for 64 Bit</summary>
    internal delegate int LogNameSetValueDelegate64([MarshalAs(UnmanagedType.LPWStr)] string logName, [MarshalAs(UnmanagedType.LPWStr)] string parameter, [MarshalAs(UnmanagedType.LPWStr)] string value);
}
