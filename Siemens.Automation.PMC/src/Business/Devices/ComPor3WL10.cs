/*
 * Finds COM ports that belong to USB devices whose bus-reported description is TD420 or TD410 and
 * adds them to a caller's port list. GetCOMPorts first calls GetUSBSerialConverters, which walks
 * present devices of every USB setup class GUID and records each matching device's container ID
 * with its type name. It then walks present devices of the Ports classes and keeps a port only
 * when its container ID equals a recorded one, taking the COM name from the parenthesized end of
 * its name property. GetClassGUIDs resolves class names to GUIDs, IDToStr turns container IDs into
 * comparable strings, and the static constructor fills the property keys both passes use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Has no instance state; all members are static.
    /// </summary>
    [SuppressMessage("ReSharper", "StyleCop.SA1402")]
    internal class ComPor3WL10
    {
        #region Constants and Fields

        /// <summary>
        /// Byte size of the buffer for each property read, passed alongside it as
        /// propertyBufferSize.
        /// </summary>
        private const int BUFFER_SIZE = 1024;

        /// <summary>
        /// Byte length of the UTF-16 null character counted in requiredSize. Example: TD420 is 5
        /// characters, 10 bytes, so requiredSize is 12 and 10 bytes are decoded.
        /// </summary>
        private const int utf16terminatorSize_bytes = 2;

        /// <summary>
        /// Static but not readonly because they are passed by ref, which C# allows for a readonly
        /// field only inside a constructor.
        /// </summary>
        private static DEVPROPKEY DEVPKEY_Device_BusReportedDeviceDesc;
        private static DEVPROPKEY DEVPKEY_Device_Names;
        private static DEVPROPKEY DEVPKEY_Device_ContainerId;

        #endregion

        #region Structs

        /// <summary>
        ///     An SP_DEVINFO_DATA structure defines a device instance that is a member of a device information set.
        /// </summary>
        private struct SP_DEVINFO_DATA
        {
            /// <summary>
            ///     DWORD, size of this structure in bytes
            /// </summary>
            public uint cbSize;

            /// <summary>
            /// Field order and types follow the native layout that setupapi fills; changing them
            /// breaks the marshalling.
            /// </summary>
            public Guid ClassGuid;

            public uint DevInst;
            /// <summary>
            /// Pointer-sized, so Marshal.SizeOf, and with it cbSize, differs between 32- and 64-bit
            /// processes.
            /// </summary>
            public UIntPtr Reserved;
        }

        /// <summary>
        ///     A DEVPROPKEY structure defines a hardware device, software, or compatible device property.
        /// </summary>
        private struct DEVPROPKEY
        {
            /// <summary>
            /// The format GUID and property id together select one device property.
            /// </summary>
            public Guid fmtid;
            public uint pid;
        }

        #endregion

        #region Public Enums

        /// <summary>
        ///     Flags to filter which devices are included in the device information set.
        /// </summary>
        [Flags]
        public enum DiGetClassFlags : uint
        {
            /// <summary>
            ///     Return only the device that is associated with the system default device interface, if one
            ///     is set, for the specified device interface classes
            /// </summary>
            DIGCF_DEFAULT = 0x00000001,

            /// <summary>
            ///     Return only devices that are currently present in a system
            /// </summary>
            DIGCF_PRESENT = 0x00000002,

            /// <summary>
            ///     Return a list of installed devices for all device setup classes or all device interface classes
            /// </summary>
            DIGCF_ALLCLASSES = 0x00000004,

            /// <summary>
            ///     Return only devices that are a part of the current hardware profile
            /// </summary>
            DIGCF_PROFILE = 0x00000008,

            /// <summary>
            ///     Return devices that support device interfaces for the specified device interface classes.
            ///     This flag must be set in the Flags parameter if the Enumerator parameter specifies a device instance ID.
            /// </summary>
            DIGCF_DEVICEINTERFACE = 0x00000010
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Initializes the device property keys
        /// </summary>
        static ComPor3WL10()
        {
            // Runs once before the first static call, so every property read in both passes finds
            // its key filled.
            DEVPKEY_Device_BusReportedDeviceDesc = new DEVPROPKEY
            {
                fmtid = new Guid(0x540b947e, 0x8b40, 0x45bc, 0xa8, 0xa2, 0x6a, 0x0b, 0x89, 0x4c, 0xbd, 0xa2),
                pid = 4
            };

            DEVPKEY_Device_ContainerId = new DEVPROPKEY
            {
                fmtid = new Guid(0x8c7ed206, 0x3f8a, 0x4827, 0xb3, 0xab, 0xae, 0x9e, 0x1f, 0xae, 0xfc, 0x6c),
                pid = 2
            };

            DEVPKEY_Device_Names = new DEVPROPKEY
            {
                fmtid = new Guid(0xa45c254e, 0xdf1c, 0x4efd, 0x80, 0x20, 0x67, 0xd1, 0x46, 0xa8, 0x50, 0xe0),
                pid = 14
            };
        }

        /// <summary>
        /// Frees a set from SetupDiGetClassDevs; both enumeration loops call it from finally.
        /// </summary>
        [DllImport("setupapi.dll", EntryPoint = "SetupDiDestroyDeviceInfoList")]
        private static extern int SetupDiDestroyDeviceInfoList(IntPtr DeviceInfoSet);

        /// <summary>
        /// Fills the struct for the device at MemberIndex and returns false once the index passes
        /// the last device, which ends both loops.
        /// </summary>
        [DllImport("setupapi.dll", EntryPoint = "SetupDiEnumDeviceInfo", SetLastError = true)]
        private static extern bool SetupDiEnumDeviceInfo(
            IntPtr DeviceInfoSet,
            uint MemberIndex,
            ref SP_DEVINFO_DATA DeviceInterfaceData);

        /// <summary>
        /// Enumerator and parent window are passed as 0, so only the class GUID and flags select
        /// devices.
        /// </summary>
        [DllImport("setupapi.dll", EntryPoint = "SetupDiGetClassDevs", SetLastError = true)]
        private static extern IntPtr SetupDiGetClassDevs(ref Guid gClass,
            uint iEnumerator,
            uint hParent,
            DiGetClassFlags nFlags);

        [DllImport("Setupapi", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr SetupDiOpenDevRegKey(
            IntPtr hDeviceInfoSet,
            ref SP_DEVINFO_DATA deviceInfoData,
            uint scope,
            uint hwProfile,
            uint parameterRegistryValueKind,
            uint samDesired);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int RegQueryValueEx(
            IntPtr hKey,
            string lpValueName,
            int lpReserved,
            out uint lpType,
            byte[] lpData,
            ref uint lpcbData);

        [DllImport("advapi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        private static extern int RegCloseKey(IntPtr hKey);

        /// <summary>
        /// The first array element is passed by ref so the native call writes up to
        /// ClassGuidArraySize GUIDs into the array in place; RequiredSize reports how many the name
        /// maps to.
        /// </summary>
        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern bool SetupDiClassGuidsFromName(
            string ClassName,
            ref Guid ClassGuidArray1stItem,
            uint ClassGuidArraySize,
            out uint RequiredSize);

        /// <summary>
        /// Copies one property value into propertyBuffer and reports its full byte length in
        /// requiredSize; flags must be 0.
        /// </summary>
        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern bool SetupDiGetDevicePropertyW(
            IntPtr deviceInfoSet,
            [In] ref SP_DEVINFO_DATA DeviceInfoData,
            [In] ref DEVPROPKEY propertyKey,
            out uint propertyType,
            byte[] propertyBuffer,
            uint propertyBufferSize,
            out uint requiredSize,
            uint flags
        );

        /// <summary>
        /// Appends one entry per matching COM port not already named in devices, so entries passed
        /// in are kept and not duplicated. Returns early, leaving devices unchanged, when no
        /// matching USB device is found or a class lookup or set creation fails.
        /// </summary>
        public static void GetCOMPorts(List<PCInterfacePortData> devices)
        {
            var serialConverters = GetUSBSerialConverters();
            // GetUSBSerialConverters returns null when the class GUID lookup or device enumeration
            // fails, which ends the search here as well.
            if (serialConverters == null || serialConverters.Count == 0)
            {
                return; // no known USB devices are connected
            }

            var guids = GetClassGUIDs("Ports");
            if (guids == null)
            {
                return;
            }

            for (var geti = 0; geti < guids.Length; geti++)
            {
                var deviceInfoSet = SetupDiGetClassDevs(ref guids[geti], 0, 0, DiGetClassFlags.DIGCF_PRESENT);
                if (deviceInfoSet == IntPtr.Zero)
                {
                    return;
                }
                try
                {
                    uint memberIndex = 0;
                    while (true)
                    {
                        // A fresh struct per index with cbSize set, since SetupDiEnumDeviceInfo
                        // needs the size of the struct it fills.
                        var deviceInfoData = new SP_DEVINFO_DATA
                        {
                            cbSize = (uint) Marshal.SizeOf(typeof(SP_DEVINFO_DATA))
                        };

                        if (!SetupDiEnumDeviceInfo(deviceInfoSet, memberIndex, ref deviceInfoData))
                        {
                            break;
                        }
                        var buff = new byte[BUFFER_SIZE];
                        uint propertyRegDataType;
                        uint requiredSize;
                        if (!SetupDiGetDevicePropertyW(deviceInfoSet, ref deviceInfoData, ref DEVPKEY_Device_ContainerId,
                            out propertyRegDataType, buff,
                            BUFFER_SIZE, out requiredSize, 0))
                        {
                            // Every skip advances memberIndex before continue; without it the loop
                            // would read the same device forever.
                            memberIndex++;
                            continue;
                        }

                        // Both lists are built with IDToStr, so a port matches the USB device that
                        // shares its container.
                        var id = IDToStr(buff);

                        if (
                            !serialConverters.Any(x => x.Item1 == id))
                        {
                            memberIndex++;
                            continue;
                        }
                        // Reuses buff, overwriting the container ID bytes, which is why id was
                        // converted first.
                        if (!SetupDiGetDevicePropertyW(deviceInfoSet, ref deviceInfoData, ref DEVPKEY_Device_Names,
                            out propertyRegDataType, buff, BUFFER_SIZE, out requiredSize, 0))
                        {
                            memberIndex++;
                            continue;
                        }
                        var fullName = Encoding.Unicode.GetString(buff, 0, (int) requiredSize - utf16terminatorSize_bytes);
                        // Keeps only the text inside the final parentheses, e.g. a name ending in
                        // (COM3) gives COM3.
                        var comID = fullName.RegexReplace(@"^.*\((.*)\)$", @"$1");
                        // Name is the duplicate key, whether the entry came from this call or was
                        // already in the list.
                        if (devices.All(pt => pt.Name != comID))
                        {
                            // The display text puts the type name first, e.g. TD410 followed by
                            // the full port name.
                            var shortName = serialConverters.First(x => x.Item1 == id).Item2;
                            devices.Add(new PCInterfacePortData(comID, shortName + " " + fullName, CommPortType.COM));
                        }
                        memberIndex++;
                    }
                }
                finally
                {
                    // Runs even when a read or the list throws, so each set built is freed.
                    SetupDiDestroyDeviceInfoList(deviceInfoSet);
                }
            }
        }

        /// <summary>
        /// Returns (container ID string, type name) pairs for present USB devices whose
        /// bus-reported description matches. Returns null if the class GUIDs cannot be found or a
        /// set handle is zero, and an empty list when nothing matches.
        /// </summary>
        private static List<Tuple<string, string>> GetUSBSerialConverters()
        {
            var guids = GetClassGUIDs("USB");
            if (guids == null)
            {
                return null;
            }
            var connectedTD = new List<Tuple<string, string>>();
            for (var geti = 0; geti < guids.Length; geti++)
            {
                var deviceInfoSet = SetupDiGetClassDevs(ref guids[geti], 0, 0, DiGetClassFlags.DIGCF_PRESENT);
                if (deviceInfoSet == IntPtr.Zero)
                {
                    return null;
                }
                try
                {
                    uint memberIndex = 0;
                    while (true)
                    {
                        var deviceInfoData = new SP_DEVINFO_DATA
                        {
                            cbSize = (uint) Marshal.SizeOf(typeof(SP_DEVINFO_DATA))
                        };

                        if (!SetupDiEnumDeviceInfo(deviceInfoSet, memberIndex, ref deviceInfoData))
                        {
                            break;
                        }
                        var buff = new byte[BUFFER_SIZE];
                        uint propertyRegDataType;
                        uint requiredSize;
                        if (!SetupDiGetDevicePropertyW(deviceInfoSet, ref deviceInfoData,
                            ref DEVPKEY_Device_BusReportedDeviceDesc, out propertyRegDataType, buff,
                            BUFFER_SIZE, out requiredSize, 0))
                        {
                            memberIndex++;
                            continue;
                        }
                        var typeName = Encoding.Unicode.GetString(buff, 0,
                            (int) requiredSize - utf16terminatorSize_bytes);
                        // Only these two exact, case-sensitive descriptions are kept.
                        if (typeName != "TD420" && typeName != "TD410")
                        {
                            memberIndex++;
                            continue;
                        }
                        // Reuses buff, overwriting the description bytes already decoded into
                        // typeName.
                        if (!SetupDiGetDevicePropertyW(deviceInfoSet, ref deviceInfoData, ref DEVPKEY_Device_ContainerId,
                            out propertyRegDataType, buff, BUFFER_SIZE, out requiredSize, 0))
                        {
                            memberIndex++;
                            continue;
                        }
                        var t = new Tuple<string, string>(IDToStr(buff), typeName);
                        connectedTD.Add(t);
                        memberIndex++;
                    }
                }
                finally
                {
                    SetupDiDestroyDeviceInfoList(deviceInfoSet);
                }
            }
            return connectedTD;
        }

        /// <summary>
        /// Asks for one GUID first; if the class maps to more, asks again with an array of the
        /// reported size. Returns null when the first call fails for any reason other than a short
        /// array.
        /// </summary>
        private static Guid[] GetClassGUIDs(string className)
        {
            uint requiredSize = 0; // size reported back
            var guids = new Guid[1];
            // Example: a class name mapping to 3 GUIDs makes the first call fail with requiredSize
            // 3, so a 3-element array is allocated and filled.
            if (SetupDiClassGuidsFromName(className, ref guids[0], 1, out requiredSize) || requiredSize > 1)
            {
                if (requiredSize > 1)
                {
                    guids = new Guid[requiredSize];
                    SetupDiClassGuidsFromName(className, ref guids[0], requiredSize, out requiredSize);
                }
            }
            else
            {
                return null;
            }
            return guids;
        }

        /// <summary>
        /// Writes the first 16 bytes, a GUID's size, as uppercase hex without zero padding, e.g.
        /// bytes 0x0A then 0xFF give AFF.
        /// </summary>
        private static string IDToStr(byte[] bytes)
        {
            var id = "";
            for (var i = 0; i < 16; i++)
            {
                id += bytes[i].ToString("X");
            }
            return id;
        }

        #endregion
    }
}
